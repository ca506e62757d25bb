using System.Globalization;
using System.Threading.Tasks;
using Xamarin.Essentials;

namespace Brivevio.Gestor.Forms.HelpersLocation
{
    /// <summary>
    /// Returns the device's last known coordinates as a query-string fragment, or an empty string
    /// when permission is not granted or no cached fix exists.
    /// </summary>
    public static class LocationHelper
    {
        public static async Task<string> GetLocation()
        {
            // Only checks the permission; it never prompts.
            var permissionStatus = await Permissions.CheckStatusAsync<Permissions.LocationWhenInUse>();

            if (permissionStatus != PermissionStatus.Granted)
                return "";

            var location = await Geolocation.GetLastKnownLocationAsync();
            
            if (location == null) return "";

            // Invariant culture keeps a dot as the decimal separator on every device locale, e.g.
            // "&app_lat=-23.5&app_lon=-46.6".
            string coords = string.Format(CultureInfo.InvariantCulture, "&app_lat={0}&app_lon={1}", location.Latitude, location.Longitude);

            return coords;
        }
    }
}
