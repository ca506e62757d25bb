using ImageCircle.Forms.Plugin.Abstractions;
using Brivevio.Gestor.Forms.Interfaces;
using Brivevio.Gestor.Forms.Services;
using Xamarin.Forms;
using Xamarin.Forms.PlatformConfiguration;
using Xamarin.Forms.PlatformConfiguration.AndroidSpecific;
using Xamarin.Forms.Xaml;

namespace Brivevio.Gestor.Forms.UserControls
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class NovaCarteirinhaPage : ContentPage
    {
        public NovaCarteirinhaPage()
        {
            InitializeComponent();

            wait.IsVisible = true;
            wait.IsRunning = true;
        }
    }
}
