/*
 * Passes badge requests from the shared code's IBadge to the Badge plugin's CrossBadge. Any
 * exception is caught and only its message is logged, so a badge failure never reaches the caller.
 */
using Android.Util;
using Badge.Plugin;
using Badge.Plugin.Abstractions;


namespace Brivevio.Gestor.Droid
{
    public class AndroidBadgeImplementation : IBadge
    {
        public AndroidBadgeImplementation()
        {

        }

        /// <summary>
        /// The members are implemented explicitly, so they can only be called through an IBadge
        /// reference, such as the one DependencyService hands out.
        /// </summary>
        void IBadge.ClearBadge()
        {
            try
            {
                CrossBadge.Current.ClearBadge();
            }
            catch (System.Exception ex)
            {
                Log.Error("Badge error on clear: ", ex.Message);

            }
        }

        void IBadge.SetBadge(int badgeNumber)
        {
            try
            {
                CrossBadge.Current.SetBadge(badgeNumber);
            }
            catch (System.Exception ex)
            {
                Log.Error("Badge error on set: ", ex.Message);
            }
        }
    }
}
