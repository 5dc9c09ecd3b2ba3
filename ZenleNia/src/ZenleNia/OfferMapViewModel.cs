/*
 * Holds the offer, the map's visible region and the offer's locations there as bindable
 * properties. Each set of VisibleRegion starts a fetch for that region's bounding box, which
 * replaces Locations when it completes.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Xamarin.Forms.Maps;

namespace ZenleNia
{
    /// <summary>
    /// The locations of one offer inside the map's visible region, fetched whenever the region
    /// changes.
    /// </summary>
    public class OfferMapViewModel : ViewModel
    {
        Offer offer;
        MapSpan visibleRegion;
        List<OfferLocation> locations = new List<OfferLocation>();

        public Offer Offer
        {
            get { return offer; }
            set { SetProperty(ref offer, value); }
        }

        public MapSpan VisibleRegion
        {
            get { return visibleRegion; }
            set
            {
                SetProperty(ref visibleRegion, value);
                // The fetch is started, not awaited, so the setter returns before Locations
                // changes; it runs even when the region is unchanged.
                UpdateLocations();
            }
        }

        public List<OfferLocation> Locations
        {
            get { return locations; }
            set { SetProperty(ref locations, value); }
        }

        public async Task UpdateLocations()
        {
            var user = Singleton<UserController>.Instance;
            // With no offer, no region, or the demo cards, nothing is fetched and Locations keeps
            // its current value.
            if (Offer == null || VisibleRegion == null || user.MockModeEnabled)
            {
                return;
            }

            var response = await Singleton<NetworkManager>.Instance.KickbackApi.GetLocationsForOfferInBox(user.CardnumberStripped, Offer.TriggerId, VisibleRegion.GetBoundingBox());
            // A null response or null Data gives an empty list, never null.
            Locations = response?.Data ?? new List<OfferLocation>();
        }
    }
}
