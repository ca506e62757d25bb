/*
 * Implements the shared IClearCookies contract by removing every cookie held by Android's WebView
 * CookieManager singleton.
 */
using Android.Webkit;
using Brivevio.Gestor.Forms;
using Brivevio.Gestor.Forms.Interfaces;
using Xamarin.Forms;

namespace Brivevio.Gestor.Droid
{
    public class ClearCookiesImplementation_Droid : IClearCookies
    {

        public ClearCookiesImplementation_Droid()
        {

        }

        public void Clear()
        {
            var cookieManager = CookieManager.Instance;
            cookieManager.RemoveAllCookie();
        }
    }
}
