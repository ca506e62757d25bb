/*
 * Checks storage read and write permission, asks the user when it is missing, and returns whether
 * access ends up granted. On Android, when the platform service reports an SDK level of 33 or
 * higher, the service's media-image read result replaces the storage result. This happens in both
 * the check step and the request step. The two other methods start the media-image or notification
 * prompts and ignore any outcome or exception.
 */
using System;
using System.Threading.Tasks;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace Brivevio.Gestor.Forms.PermissionsHelper
{
    public static class RequestPermissions
    {
        public static async Task<bool> CheckReadingAndWritingAsync()
        {
            // Both statuses are checked before any prompt, so a user who already granted access is
            // not asked again.
            var statusRead = await Permissions.CheckStatusAsync<Permissions.StorageRead>().ConfigureAwait(false);
            var statusWrite = await Permissions.CheckStatusAsync<Permissions.StorageWrite>().ConfigureAwait(false);

            var granted = statusRead == PermissionStatus.Granted && statusWrite == PermissionStatus.Granted;


            if (DeviceInfo.Platform == DevicePlatform.Android)
            {
                var service = DependencyService.Get<AppPermissionService.IPermissionService>();
                if (service != null)
                {
                    var version = service.GetSDKInt();
                    // From SDK 33 up, the media-image check overrides the storage result. For
                    // example, if storage is granted but media images are not, the method moves on
                    // to the request step.
                    if (version >= 33)
                    {
                        granted = await service.CheckOnlyMediaImagesRead();
                    }
                }
            }

            if (!granted)
            {
                statusRead = PermissionStatus.Denied;
                statusWrite = PermissionStatus.Denied;
                // Write is only requested after read is granted. A denied read therefore leaves
                // write at Denied, and granted stays false.
                statusRead = await Permissions.RequestAsync<Permissions.StorageRead>();

                if (statusRead == PermissionStatus.Granted)
                {
                    statusWrite = await Permissions.RequestAsync<Permissions.StorageWrite>();
                }

                if (statusRead == PermissionStatus.Granted && statusWrite == PermissionStatus.Granted)
                {
                    granted = true;
                }

                if (DeviceInfo.Platform == DevicePlatform.Android)
                {
                    var service = DependencyService.Get<AppPermissionService.IPermissionService>();
                    if (service != null)
                    {
                        var version = service.GetSDKInt();
                        if (version >= 33)
                        {
                            // On SDK 33 and above, this request result alone decides the return
                            // value, whatever the storage requests above returned.
                            granted = await service.CheckAndRequestMediaImagesRead();
                        }
                    }
                }
            }
            return granted;
        }

        public static async void OnCheckPermissionMediaImages()
        {
            try
            {
                // The boolean result is discarded, since only the prompt matters to callers of
                // this method.
                await RequestPermissions.CheckReadingAndWritingAsync();
            }
            catch (Exception ex)
            {

            }

        }

        public static async Task OnCheckPermissionNotifications()
        {
            try
            {
                // The implementation comes from the Xamarin.Forms DependencyService registered for
                // the platform.
                var service = DependencyService.Get<AppPermissionService.IPermissionService>();
                await service.CheckAndRequestPostNotifications();
            }
            catch (Exception ex)
            {

            }

        }
    }

}
