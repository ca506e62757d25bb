using Android.Content;
using Android.Locations;
using Brivevio.Gestor.Forms.Interfaces;

namespace Brivevio.Gestor.Droid
{
    public class GpsDependencyService_Droid : IGpsDependencyService
    {
        public bool IsGpsTurnedOn()
        {
            var locationManager = (LocationManager)Android.App.Application.Context.GetSystemService(Context.LocationService);
            return locationManager.IsProviderEnabled(LocationManager.GpsProvider);
        }

        public void OpenSettings()
        {
            var intent = new Intent(Android.Provider.Settings.ActionLocationSourceSettings);
            intent.AddFlags(ActivityFlags.NewTask);
            Android.App.Application.Context.StartActivity(intent);
        }
    }
}
