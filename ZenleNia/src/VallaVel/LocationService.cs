using System.Threading.Tasks;
using Plugin.Permissions;
using Plugin.Permissions.Abstractions;
using ZenleNia;

namespace VallaVel
{
    public class LocationService : ILocationService
    {
        /// <summary>
        /// True once location permission is granted, asking for it when it is not yet.
        /// </summary>
        public async Task<bool> RequestLocation()
        {
            var status = await CrossPermissions.Current.CheckPermissionStatusAsync(Permission.Location);
            if (status != PermissionStatus.Granted)
            {
                var results = await CrossPermissions.Current.RequestPermissionsAsync(Permission.Location);
                status = results[Permission.Location];
            }
            return status == PermissionStatus.Granted;
        }
    }
}
