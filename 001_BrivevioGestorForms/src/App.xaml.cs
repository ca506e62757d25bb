/*
 * Starts the Xamarin.Forms app for one tenant. Each constructor registers services, forces the
 * light theme, stores the tenant, creates the local SQLite tables, applies the tenant colors and
 * installs the shell. Static fields hold state that pages share: the tenant, a single HeaderView,
 * the enrollments from the last re-login and a GPS distance limit. OnSleep saves the pause time in
 * secure storage. OnResume compares it with a 15-minute limit and, once the limit is passed, opens
 * the account manager or logs the stored user in again. AtualizaBadge repeats the login call to
 * refresh the unread chat count shown in the header and on the home page.
 */
using Brivevio.Gestor.Forms.Common;
using Brivevio.Gestor.Forms.Interfaces;
using Brivevio.Gestor.Forms.UserControls;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using SQLite;
using System.Threading.Tasks;
using Xamarin.Essentials;
using System;
using Brivevio.Gestor.Forms.Services;
using System.Diagnostics;
using System.Net;
using System.IO;
using System.Collections.Generic;
using CancellationTokenSource = System.Threading.CancellationTokenSource;
using System.Globalization;

[assembly: XamlCompilation(XamlCompilationOptions.Compile)]

namespace Brivevio.Gestor.Forms
{
    public partial class App : Xamarin.Forms.Application
    {
        private const int defaultTimespan = 1; // 1 minutes
        /// <summary>
        /// Set by both constructors before InitializeTenantPaint reads its colors, so that order
        /// has to stay.
        /// </summary>
        public static ITenant CurrentTenant;
        /// <summary>
        /// Replaced by each constructor; the session handlers below all work on this one instance.
        /// </summary>
        public static HeaderView headerView = null;
        /// <summary>
        /// Written only by EfetuaLoginForNoUserActivity, from the enrollments in a successful login
        /// result.
        /// </summary>
        public static List<matricula> matriculasUsuarioLogado = null;
        private static Stopwatch stopWatch = new Stopwatch();
        /// <summary>
        /// Starting limit. GetTextFromUri replaces it with the downloaded value, or with 0.05 on
        /// any failure.
        /// </summary>
        public static double MAX_DISTANCE_GPS_METERS = 0.07;

        public App(ITenant tenant)
        {
            this.RegisterDependencies();
            Xamarin.Forms.Application.Current.UserAppTheme = OSAppTheme.Light;
            CurrentTenant = tenant;
            InitializeComponent();
            InicializaDB();
            InitializeTenantPaint();
            MainPage = new AppShell();

            headerView = new HeaderView();

        }

        /// <summary>
        /// Reads the remote text file synchronously and parses the whole body as a double with the
        /// invariant culture, so "0.07" parses the same on any device locale. A network error, an
        /// empty body or a bad format all fall into the catch and set the fallback.
        /// </summary>
        public void GetTextFromUri()
        {
            try
            {
                HttpWebRequest request = (HttpWebRequest)WebRequest.Create("https://storage.example/configs/distance.txt");
                request.UserAgent = "Hej";

                using (var sr = new StreamReader(request.GetResponse().GetResponseStream()))
                {
                  
                    MAX_DISTANCE_GPS_METERS = double.Parse(sr.ReadToEnd(), CultureInfo.InvariantCulture);
               
                }
            }
            catch 
            {  
                MAX_DISTANCE_GPS_METERS = 0.05;
            }

        }

        /// <summary>
        /// Returns Granted at once. On iOS a Denied status is returned without asking again. In
        /// every other case the system request is shown and the user's answer is returned.
        /// </summary>
        public async static Task<PermissionStatus> CheckAndRequestLocationPermission()
        {
            var status = await Permissions.CheckStatusAsync<Permissions.LocationWhenInUse>();
            if (status == PermissionStatus.Granted)
                return status;

            if (status == PermissionStatus.Denied && DeviceInfo.Platform == DevicePlatform.iOS)
            {
                // Prompt the user to turn on in settings
                // On iOS once a permission has been denied it may not be requested again from the application
                return status;
            }

            if (Permissions.ShouldShowRationale<Permissions.LocationWhenInUse>())
            {
                // Prompt the user with additional information as to why the permission is needed
            }

            status = await Permissions.RequestAsync<Permissions.LocationWhenInUse>();

            return status;
        }

        /// <summary>
        /// Runs the same startup sequence as the first constructor, but first stores the push URL
        /// in Helpers so it is set before the UI is built.
        /// </summary>
        public App(ITenant tenant, string urlBrowser, string loginPushed, TipoLogin tipoLogin)
        {
            this.RegisterDependencies();
            Xamarin.Forms.Application.Current.UserAppTheme = OSAppTheme.Light;

            CurrentTenant = tenant;
            Helpers.URL_ABRIR_PUSH = urlBrowser;
            InitializeComponent();
            InicializaDB();
            InitializeTenantPaint();
            MainPage = new AppShell();
            var tmpHeader = new HeaderView();
            tmpHeader.AbreUrlClicado += TmpHeader_AbreUrlClicado;
            headerView = new HeaderView();
        }

        private void TmpHeader_AbreUrlClicado(string obj)
        {

        }

        private void RegisterDependencies()
        {
            DependencyService.Register<ILoginService, LoginService>();
            DependencyService.Register<ICarteirinhaEscola, CarteirinhaEscolarService>();
        }
        /// <summary>
        /// Clears the pending push URL before closing the top modal page, so it is not opened
        /// again.
        /// </summary>
        private static void FecharCommand()
        {
            Helpers.URL_ABRIR_PUSH = null;
            Current.MainPage.Navigation.PopModalAsync(true);
        }
        private static void AbreTelaLogin()
        {
            Current.MainPage.Navigation.PopModalAsync(true);

        }



        /// <summary>
        /// Runs after InitializeComponent, so the tenant values replace anything the application
        /// resources held under these two keys.
        /// </summary>
        private void InitializeTenantPaint()
        {
            Resources.Remove("PrimaryColor");
            Resources.Remove("SecondaryColor");

            Resources["PrimaryColor"] = CurrentTenant.PrimaryColor;
            Resources["SecondaryColor"] = CurrentTenant.SecondaryColor;
        }

        private void InicializaDB()
        {

            // The directory comes from the platform's IDatabasePath service; the file name is
            // fixed.
            var filePath = Path.Combine(DependencyService.Get<IDatabasePath>().DiretorioDb, "Brivevio.db3");
            var connection = new SQLiteConnection(filePath);
            // CreateTable only adds tables or columns that are missing, so existing users and
            // alerts survive every start.
            connection.CreateTable<Usuario>();
            connection.CreateTable<Alerta>();
            connection.Close();

        }

        #region Ciclo de vida

        protected override void OnStart()
        {
            AtualizaBadge();
        }

        protected async override void OnSleep()
        {
            // Stored with the current culture's ToString and read back in OnResume with
            // DateTime.Parse, so both calls depend on the same culture setting.
            await SecureStorage.SetAsync("PauseDate", System.DateTime.Now.ToString());
            AtualizaBadge();
        }

        protected async override void OnResume()
        {
            try
            {
                var pauseDate = await SecureStorage.GetAsync("PauseDate");

                if (!string.IsNullOrWhiteSpace(pauseDate))
                {
                    var now = System.DateTime.Now;
                    var pause = System.DateTime.Parse(pauseDate);

                    // A pause of 20 minutes passes this check and 14 minutes does not; the alert
                    // comes first, before any navigation.
                    if (now.Subtract(pause).TotalMinutes >= 15)
                    {
                        await Application.Current.MainPage.
                          DisplayAlert("Aviso", "Sessão expirada. Acesse novamente", "OK");
                        // Returning here leaves PauseDate in storage, so the session check runs
                        // again on the next resume.
                        if (Shell.Current.CurrentPage is GerenciaContasPage)
                        {
                            return;
                        }
                        // remove data pausa                    
                        SecureStorage.Remove("PauseDate");
                        // With more than one stored user, the current page is closed and the
                        // account manager opens as a modal; with one user or none, the stored
                        // credentials are used to log in again.
                        var dao = new UsuarioRespository();
                        //Caso tenha mais de um usuario abre a tela de gerenciaContas se nao loga novamente com o usuario
                        if (dao.ListarTodos().Count > 1)
                        {
                            if (Shell.Current.CurrentPage is CarteiraEstudandePage)
                                await Shell.Current.Navigation.PopModalAsync();
                            else if(!(Shell.Current.CurrentPage is HomePage))
                                await Shell.Current.Navigation.PopAsync();

                            // Gives the earlier pop time to finish before the modal page is pushed
                            // over the shell.
                            await Task.Delay(300);

                            var gerenciarPage = new GerenciaContasPage(true);
                            // These handlers refresh the home page and header after a user switch,
                            // or reset them after an account is deleted.
                            gerenciarPage.OnUsuarioTrocado += GerenciarPage_OnUsuarioTrocado;
                            gerenciarPage.ContaDeletada += GerenciarPage_ContaDeletada;
                            await Shell.Current.Navigation.PushModalAsync(gerenciarPage);
                            return;
                        }
                        else
                        {
                            await EfetuaLoginForNoUserActivity();
                        }
                    }
                }


                // remove data pausa                    
                SecureStorage.Remove("PauseDate");

                // Reached when the session has not expired or after a re-login, but not after the
                // account manager path, which returns early.
                AtualizaBadge();

                // Registers the push token again on every resume while a user is logged in.
                if (Helpers.UsuarioLogado != null)
                {
                    await DependencyService.Get<ILoginService>()                        
                         .RegisterTokenAsync(Helpers.UsuarioLogado);
                }
            }
            catch (Exception ex)
            {
            }
        }

        private void GerenciarPage_OnUsuarioTrocado(Usuario obj)
        {
            try
            {               
                // If the current page is not a HomePage the cast gives null, Refresh throws, and
                // the catch skips the header update.
                var homePage = Shell.Current.CurrentPage as HomePage;
                homePage.Refresh(obj);

                headerView.SetUser(obj);
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Expects the current page to be the HomePage. It clears the logged-in user and hides all
        /// three toolbar icons.
        /// </summary>
        private void GerenciarPage_ContaDeletada(DeletaContaEventArgs e)
        { 
            var homePage = Shell.Current.CurrentPage as HomePage;
            homePage.ResetaWebView();
            Helpers.UsuarioLogado = null;
            headerView.ChangeToolbarIconsVisibility(false, false, false);
        }

        public async void ShowGerenciamentoDeContas()
        {
        }

        /// <summary>
        /// Shows the waiting indicator and posts the navigation back to the home page to the main
        /// thread. That navigation is not awaited, so the login request starts alongside it. The
        /// stored login and password are trimmed and sent, with the password passed twice as in
        /// AtualizaBadge. A null result or an error message shows an alert and stops. The finally
        /// block always hides the waiting indicator.
        /// </summary>
        private async Task EfetuaLoginForNoUserActivity()
        {
            try
            {
                headerView.SetWaiting(true);
                //Primeiro troca a page para regenerar a aba carteirinha, se nao da erro no webview do carteirinha dps que loga novamente
                Device.BeginInvokeOnMainThread(async () =>
                {
                    if (Shell.Current.CurrentPage is CarteiraEstudandePage)
                        await Shell.Current.Navigation.PopModalAsync();
                    else if (!(Shell.Current.CurrentPage is HomePage))
                        await Shell.Current.Navigation.PopAsync();

                    return;
                });

                var loginResult = await DependencyService.Get<ILoginService>()
                 .EfetuaLoginAsync(
                     Helpers.UsuarioLogado.Login.Trim(),
                     Helpers.UsuarioLogado.Senha.Trim(),
                     Helpers.UsuarioLogado.Senha.Trim(),
                     Helpers.UsuarioLogado.Tipo);

                if (loginResult == null)
                {
                    await MainPage.DisplayAlert("Aviso", "Erro no seu login. Verifique seu usuário e senha e tente novamente!", "OK");
                    return;
                }
                else
                {
                    if (!string.IsNullOrEmpty(loginResult.errorMessage))
                    {
                        await MainPage.DisplayAlert("Aviso", loginResult.errorMessage, "OK");
                        return;
                    }

                    // A new Usuario is built from the server reply plus the stored login, password
                    // and type, then inserted into the local database.
                    var usuarioLogado = new Usuario
                    {
                        NomeUsuario = loginResult.completeName,
                        Tipo = Helpers.UsuarioLogado.Tipo,
                        Login = Helpers.UsuarioLogado.Login.Trim(),
                        Senha = Helpers.UsuarioLogado.Senha.Trim(),
                        Foto = loginResult.foto,
                        UrlAbrirPush = string.Empty,
                        TokenCarteirinha = loginResult.tokenCarteirinhaDigital,
                        QtdMensagemChat = loginResult.qtdMensagemChat,
                        ExibeCarteirinha = loginResult.exibeCarteirinhaDigital
                    };
                    matriculasUsuarioLogado = loginResult.matriculas;
                    var dao = new UsuarioRespository();
                    dao.Insert(usuarioLogado);

                    //Registra token
                    await DependencyService.Get<ILoginService>()
                           .RegisterTokenAsync(usuarioLogado);

                    // Posted to the main thread because it changes the header, the home page and
                    // the shared Helpers.UsuarioLogado. Helpers.UsuarioLogado is switched only
                    // after the header and home page are refreshed.
                    Device.BeginInvokeOnMainThread(async () =>
                    {
                        dao.SetUltimoLogin(usuarioLogado);
                        headerView.SetUser(usuarioLogado);
                        //Insere o login logado 
                        Helpers.HOME_PAGE.Refresh(usuarioLogado);
                        Helpers.UsuarioLogado = usuarioLogado;
                        AtualizaBadge();
                    });
                }

            }
            catch (Exception)
            {


            }
            finally
            {
                headerView.SetWaiting(false);
            }
        }

        /// <summary>
        /// Declared async void, so callers cannot await it; OnStart, OnSleep and OnResume call it
        /// and move on. When a user is logged in, it sends a full login to read the current chat
        /// count. It updates the header and badge only when the home page and its counter already
        /// exist. Any exception is swallowed.
        /// </summary>
        public async void AtualizaBadge()
        {
            try
            {
                if (Helpers.UsuarioLogado != null)
                {
                    var loginResult = await DependencyService.Get<ILoginService>()
                                     .EfetuaLoginAsync(
                                         Helpers.UsuarioLogado.Login,
                                         Helpers.UsuarioLogado.Senha,
                                         Helpers.UsuarioLogado.Senha,
                                         Helpers.UsuarioLogado.Tipo);


                    Helpers.UsuarioLogado.QtdMensagemChat = loginResult.qtdMensagemChat;
                }
                var dadosPage = Helpers.HOME_PAGE;
                if (dadosPage == null)
                    return;



                if (dadosPage.ContadorMensagemChatUsuario == null)
                    return;
                // The header takes the user object whose QtdMensagemChat was just refreshed.
                headerView.SetUser(Helpers.UsuarioLogado);
                headerView.UpdateUI();

                // Redraws the badge from the counter's own RetornoOriginal value.
                dadosPage.ContadorMensagemChatUsuario
                    .AtualizaBadge(dadosPage.ContadorMensagemChatUsuario.RetornoOriginal);
            }
            catch (Exception)
            {
            }
        }

        #endregion
    }
}
