using ImageCircle.Forms.Plugin.Abstractions;
using Xamarin.CommunityToolkit.Extensions;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Brivevio;
using Brivevio.Gestor.Forms;
using ZXing.Net.Mobile.Forms;
using ZXing;

namespace Brivevio.Gestor.Forms.UserControls
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class NovaCarteirinhaPage : ContentPage
    {
        public NovaCarteirinhaPage()
        {
            InitializeComponent();
        }
    }
}
