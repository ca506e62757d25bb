// Stand-in for the Xam.Plugins.Forms.ImageCircle package, which is not served on this machine: an
// Image that a platform renderer would clip to a circle.
using Xamarin.Forms;

namespace ImageCircle.Forms.Plugin.Abstractions
{
    public class CircleImage : Image
    {
    }
}
