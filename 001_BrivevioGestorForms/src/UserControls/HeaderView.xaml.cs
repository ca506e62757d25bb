/*
 * A header bar for the app's pages. It shows a greeting with the logged-in user's name, a chat
 * icon that reflects the user's message count, and a spinner. It also has tappable icons that push
 * the alerts, chat, student card and QR code pages onto the Shell navigation stack. Its
 * account-change and URL-open actions are raised as events for the hosting page to handle. Most UI
 * updates go through the main-thread dispatcher, so callers can use the public methods from
 * background work.
 */
using System;
using Brivevio.Gestor.Forms.Interfaces;
using Xamarin.Essentials;
using Xamarin.Forms;
using Permissions = Xamarin.Essentials.Permissions;

namespace Brivevio.Gestor.Forms.UserControls
{
    public partial class HeaderView : ContentView
    {
        /// <summary>
        /// Exposed read-only through ContadorMensagemChatUsuario; nothing in this class assigns it,
        /// so it stays null unless set elsewhere.
        /// </summary>
        private ContadorMensagemChatUsuario _contadorMensagemChatUsuario;
        public event Action OnChangeAccountClicked;
        public event Action<string> AbreUrlClicado;

        /// <summary>
        /// Runs whenever Title changes and copies the new value into lblName on the main thread; a
        /// null value clears the label.
        /// </summary>
        private static void OnTitleChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var control = bindable as HeaderView;
            control.lblName.Dispatcher.BeginInvokeOnMainThread(() => control.lblName.Text = newValue?.ToString());
        }

        public static readonly BindableProperty TitleProperty = BindableProperty.Create("Title", typeof(string),
            typeof(HeaderView), null, propertyChanged: OnTitleChanged);

        public string Title
        {
            get { return (string)GetValue(TitleProperty); }
            set { SetValue(TitleProperty, value); }
        }


        public HeaderView()
        {
            InitializeComponent();

            // Shows the chat icon for the current user right away, so the header is correct before
            // UpdateUI or SetUser is called.
            if (Helpers.UsuarioLogado != null)
            {
                ChangeImage(Helpers.UsuarioLogado.QtdMensagemChat);
            }
        }

        public void SetWaiting(bool isWaiting)
        {
            wait.Dispatcher.BeginInvokeOnMainThread(() => wait.IsVisible = isWaiting);
        }

        public ContadorMensagemChatUsuario ContadorMensagemChatUsuario
        {
            get { return _contadorMensagemChatUsuario; }
        }

        /// <summary>
        /// Refreshes the icon and greeting from Helpers.UsuarioLogado and stops the spinner; it
        /// does nothing when no user is logged in.
        /// </summary>
        public void UpdateUI()
        {
            if (Helpers.UsuarioLogado == null)
                return;

            ChangeImage(Helpers.UsuarioLogado.QtdMensagemChat);
            lblName.Text = "Olá, " + Helpers.UsuarioLogado.NomeUsuario;
            wait.IsRunning = false;
        }

        private async void OpenAlertas_Tapped(object sender, EventArgs e)
        {
            var page = new AlertasPage();
            // Relays link clicks from the alerts page through AbreUrlClicado, so the page hosting
            // the header decides how to open the URL.
            page.AbrirLinkClicado += AlertasPage_AbrirLinkClicado;
            await Shell.Current.Navigation.PushAsync(page);
        }

        private void AlertasPage_AbrirLinkClicado(AbrirLinkEventArgs e)
        {
            AbreUrlClicado?.Invoke(e.UrlAbrir);
        }

        private async void OpenChat_Tapped(object sender, EventArgs e)
        {
            var page = new ChatViewPage();
            await Shell.Current.Navigation.PushAsync(page);
        }
        private void TapGestureRecognizer_Tapped(object sender, EventArgs e)
        {
            OnChangeAccountClicked?.Invoke();
        }

        /// <summary>
        /// Calling ChangeToolbarIconsVisibility clears lblName right away, but when this runs on
        /// the main thread the greeting queued just before runs after that clear, so the name still
        /// shows.
        /// </summary>
        public void SetUser(Usuario usuario)
        {
            ChangeImage(usuario.QtdMensagemChat);
            this.lblName.Dispatcher.BeginInvokeOnMainThread(() => lblName.Text = "Olá, " + usuario.NomeUsuario);
            ChangeToolbarIconsVisibility(true, usuario.ExibeCarteirinha, usuario.ExibeIconeAppRetiradaAluno);
        }

        /// <summary>
        /// Maps the message count to the icon. Null or "NAO_USA" hides it, "0" shows chat.png, and
        /// any other value, e.g. "3", shows chat_feed.png. Exceptions are swallowed, so a failed
        /// update leaves the icon unchanged.
        /// </summary>
        private void ChangeImage(string qtdMensagemChat)
        {
            try
            {
                //se não for none mostra o chat
                this.imgChat.Dispatcher.BeginInvokeOnMainThread(() => this.imgChat.IsVisible = (qtdMensagemChat?.Equals("NAO_USA") == false));

                if (qtdMensagemChat != null && !"NAO_USA".Equals(qtdMensagemChat))
                {
                    //se algum totalizador maior que 0 troca o icone
                    var imgChat = "0".Equals(qtdMensagemChat) ? "chat.png" : "chat_feed.png";
                    this.imgChat.Source = imgChat;
                }
            }
            catch (Exception)
            {
            }
        }

        public void ChangeToolbarIconsVisibility(bool show, bool showCarteirinha, bool showIconeRetiraAluno)
        {
            // This clear happens synchronously, while the icon visibility changes are queued to
            // the main thread.
            lblName.Text = string.Empty;

            Device.BeginInvokeOnMainThread(() =>
            {
                this.imgAlertas.IsVisible = show;
                this.imgCarteirinha.IsVisible = showCarteirinha;
                this.imgQrCode.IsVisible = showIconeRetiraAluno;
            });
        }

        private void OpenCarteirinha_Tapped(object sender, EventArgs e)
        {
            Shell.Current.Navigation.PushModalAsync(new CarteiraEstudandePage());
        }

        private void CloseForm_Tapped(object sender, EventArgs e)
        {
            Shell.Current.Navigation.PopAsync();
        }

        /// <summary>
        /// Each check stops the flow with an alert: first the platform GPS service must be
        /// registered, then GPS must be on, then location permission must be granted. Only after
        /// all three does it read the location and open the QR code exit page.
        /// </summary>
        private async void OpenSaidaAgil_Tapped(object sender, EventArgs e)
        {
            var gps = Xamarin.Forms.DependencyService.Get<IGpsDependencyService>();
            if (gps == null)
            {
                await Application.Current.MainPage.DisplayAlert("Aviso", "Não implementado para este Tenant", "OK");
                return;
            }

            if (!gps.IsGpsTurnedOn())
            {
                await Application.Current.MainPage.DisplayAlert("Aviso", "É necessário habilitar sua localização.", "OK");
                // Sends the user to the device settings so they can switch GPS on; the tap must be
                // repeated afterwards.
                gps.OpenSettings();
                return;
            }
            var status = await Permissions.RequestAsync<Permissions.LocationWhenInUse>();
            if (status != PermissionStatus.Granted)
            {
                await Application.Current.MainPage.DisplayAlert("Aviso", "O aplicativo não permissão de uso da sua localização. É necessário permitir para usar esta função.", "OK");
                // The permission is denied at this point, so the app's settings screen is opened
                // for the user to grant it manually.
                AppInfo.ShowSettingsUI();
                return;
            }

            var location = await Xamarin.Essentials.Geolocation.GetLocationAsync();
            double distancia = Math.Round(Location.CalculateDistance(new Location(App.CurrentTenant.GetLocation()), location, DistanceUnits.Kilometers), 2);
            double maxdistance = Math.Round(App.MAX_DISTANCE_GPS_METERS, 2);
            await Shell.Current.Navigation.PushModalAsync(new Pages.SaidaQRCodePage());
        }
    }
}
