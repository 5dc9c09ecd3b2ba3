using System.Collections.Generic;
using System.ComponentModel;
using System.Threading.Tasks;

namespace ZenleNia
{
    /// <summary>
    /// Holds the locations found in the last searched box.
    /// </summary>
    public class LocationController : Controller<LocationController>, INotifyPropertyChanged
    {
        /// <summary>
        /// The contiguous United States.
        /// </summary>
        public static readonly BoundingBox BOUNDS_USA = new BoundingBox { northernlat = 49.4, southernlat = 24.4, westernlong = -125.0, easternlong = -66.9 };

        IEnumerable<Location> locations;

        public event PropertyChangedEventHandler PropertyChanged;

        public IEnumerable<Location> Locations
        {
            get { return locations; }
            private set
            {
                locations = value;
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(Locations)));
            }
        }

        /// <summary>
        /// Asks the service for the locations inside the box and raises Locations; the demo cards
        /// make no call and find none.
        /// </summary>
        public async Task SearchBox(double westernlong, double northernlat, double easternlong, double southernlat)
        {
            if (Singleton<UserController>.Instance.MockModeEnabled)
            {
                Locations = new List<Location>();
                return;
            }

            var response = await Api.GetLocationsInBox(northernlat, southernlat, westernlong, easternlong);
            Locations = response?.d?.results;
        }
    }
}
