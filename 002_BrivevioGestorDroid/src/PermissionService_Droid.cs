using System.Threading.Tasks;
using Android.OS;
using AppPermissionService;
using Xamarin.Essentials;

namespace Brivevio.Gestor.Droid
{
    /// <summary>
    /// Runtime permissions that Android 13 (SDK 33) added: notifications and media reads. Older
    /// versions grant them at install. Requests go through Xamarin.Essentials, which MainActivity
    /// hands the results to.
    /// </summary>
    public class PermissionService_Droid : IPermissionService
    {
        const int TIRAMISU = 33;

        class RuntimePermission : Permissions.BasePlatformPermission
        {
            readonly string permission;

            public RuntimePermission(string permission)
            {
                this.permission = permission;
            }

            public override (string androidPermission, bool isRuntime)[] RequiredPermissions =>
                new[] { (permission, true) };
        }

        async Task<bool> Check(string permission)
        {
            if (GetSDKInt() < TIRAMISU)
                return true;
            return await new RuntimePermission(permission).CheckStatusAsync() == PermissionStatus.Granted;
        }

        async Task<bool> CheckAndRequest(string permission)
        {
            if (await Check(permission))
                return true;
            var status = await MainThread.InvokeOnMainThreadAsync(() => new RuntimePermission(permission).RequestAsync());
            return status == PermissionStatus.Granted;
        }

        public Task<bool> CheckAndRequestPostNotifications() => CheckAndRequest("android.permission.POST_NOTIFICATIONS");

        public Task<bool> CheckOnlyPostNotifications() => Check("android.permission.POST_NOTIFICATIONS");

        public Task<bool> CheckAndRequestMediaImagesRead() => CheckAndRequest("android.permission.READ_MEDIA_IMAGES");

        public Task<bool> CheckOnlyMediaImagesRead() => Check("android.permission.READ_MEDIA_IMAGES");

        public Task<bool> CheckAndRequestMediaVideoRead() => CheckAndRequest("android.permission.READ_MEDIA_VIDEO");

        public Task<bool> CheckOnlyMediaVideoRead() => Check("android.permission.READ_MEDIA_VIDEO");

        public Task<bool> CheckAndRequestMediaAudioRead() => CheckAndRequest("android.permission.READ_MEDIA_AUDIO");

        public Task<bool> CheckOnlyMediaAudioRead() => Check("android.permission.READ_MEDIA_AUDIO");

        public int GetSDKInt() => (int)Build.VERSION.SdkInt;
    }
}
