/*
 * Android renderer for a Forms flyout page. It only passes the Context to FlyoutPageRenderer's
 * constructor and forwards OnElementChanged to the base, so it adds no behaviour of its own.
 */
using Android.Content;
using Android.Widget;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;

namespace Brivevio.Gestor.Droid.Dependencies
{
    public class CustomFlyoutPageRenderes : FlyoutPageRenderer
    {
        public CustomFlyoutPageRenderes(Context context) : base(context)
        {

        }

        protected override void OnElementChanged(VisualElement oldElement, VisualElement newElement)
        {
            base.OnElementChanged(oldElement, newElement);
        }
    }
}
