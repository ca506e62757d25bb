/*
 * Declares an asynchronous permission contract in which notifications and image, video and audio
 * media reads each get a check-only method and a check-and-request method returning bool.
 */
using System.Threading.Tasks;

namespace AppPermissionService
{
    public interface IPermissionService
    {
        Task<bool> CheckAndRequestPostNotifications();
        Task<bool> CheckOnlyPostNotifications();
        Task<bool> CheckAndRequestMediaImagesRead();
        Task<bool> CheckOnlyMediaImagesRead();
        Task<bool> CheckAndRequestMediaVideoRead();
        Task<bool> CheckOnlyMediaVideoRead();
        Task<bool> CheckAndRequestMediaAudioRead();
        Task<bool> CheckOnlyMediaAudioRead();

        int GetSDKInt();
    }
}
