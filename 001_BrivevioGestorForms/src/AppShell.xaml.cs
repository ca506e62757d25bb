using Xamarin.Forms;

namespace Brivevio.Gestor.Forms
{
    public partial class AppShell : Shell
    {
        public AppShell()
        {
            InitializeComponent();
        }
    }
}
