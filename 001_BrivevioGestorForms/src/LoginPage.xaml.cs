/*
 * A Xamarin.Forms login screen that signs a user in through the ILoginService from
 * DependencyService and saves the result in the local UsuarioRespository. Its constructors set the
 * page up for one of several entry paths: manual entry, adding an account, re-login after a
 * password change, an expired session, or an automatic login with credentials already stored. For
 * an automatic login, configuraAcessoUsuario fills the fields and sets LoginAutomatico, and a
 * background Task running WaitToken calls EfetuaLogin on the main thread. EfetuaLogin then picks
 * where to go next from _sessaoExpiradaorigem, _adicionaConta and usedForSenhaAlterada, in that
 * order.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Brivevio.Gestor.Forms.Interfaces;
using Brivevio.Gestor.Forms.Paginas;
using Brivevio.Gestor.Forms.PermissionsHelper;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.PlatformConfiguration;
using Xamarin.Forms.PlatformConfiguration.iOSSpecific;

namespace Brivevio.Gestor.Forms
{
    public partial class LoginPage : ContentPage
    {
        /// <summary>
        /// Raised only in add-account mode, after the modal page has been popped.
        /// </summary>
        public event Action OnContaAdicionada;
        /// <summary>
        /// Raised with the newly saved user before the page pops itself, when the page was opened
        /// with usedForSenhaAlterada set.
        /// </summary>
        public event Action<Usuario> OnSenhaAlterar;
        Task _taskToken;
        /// <summary>
        /// Filled only from a stored user's UrlAbrirPush, and copied into the Usuario that
        /// EfetuaLogin saves, so a manual login saves null here.
        /// </summary>
        string _url;
        bool LoginAutomatico;
        bool _adicionaConta;
        /// <summary>
        /// A value of 0 means a normal login. Any value above 0 makes OnAppearing start the
        /// auto-login. A value of 1 also makes a successful login refresh the home page instead of
        /// navigating to it.
        /// </summary>
        int _sessaoExpiradaorigem;
        readonly ILoginService loginService;
        private TipoLogin _selectedTipoAcesso;
        private bool usedForSenhaAlterada;

        /// <summary>
        /// Pre-fills only the login and leaves the password empty, and starts no auto-login task,
        /// so the user must type the password and press the button.
        /// </summary>
        public LoginPage(Usuario usuario, bool usedForSenhaAlterada = false)
        {
            InitializeComponent();
            this.On<iOS>().SetModalPresentationStyle(UIModalPresentationStyle.OverFullScreen);
            loginService = DependencyService.Get<ILoginService>();
            imgLogo.Source = App.CurrentTenant.NomeLogo;
            txtUsuario.Text = usuario.Login;
            txtSenha.Text = "";
            txtUsuario.Placeholder = App.CurrentTenant.UsuarioPlaceHolderText;
            this.usedForSenhaAlterada = usedForSenhaAlterada;
        }

        /// <summary>
        /// Signs nobody in here. It picks a stored user and routes to Home, either the one marked
        /// as last logged in or the only stored user. With no users, or several users and none
        /// marked, the page stays open for manual entry.
        /// </summary>
        public LoginPage()
        {
            InitializeComponent();
            loginService = DependencyService.Get<ILoginService>();
            imgLogo.Source = App.CurrentTenant.NomeLogo;
            txtUsuario.Placeholder = App.CurrentTenant.UsuarioPlaceHolderText;

            using var usuarioRepository = new UsuarioRespository();

            var usuarioLogado = usuarioRepository.ListarTodos()
                .Where(a => a.UltimoUsuarioLogado)
                .FirstOrDefault();

            if (usuarioLogado != null)
            {
                Helpers.UsuarioLogado = usuarioLogado;
                Shell.Current.GoToAsync($"//Home?openChangeAccounts=true");
            }
            else
            {
                int totalUsuario = usuarioRepository.ListarTodos().Count;

                if (totalUsuario == 0)
                    return;

                if (totalUsuario == 1)
                {
                    Helpers.UsuarioLogado = usuarioRepository.ListarTodos().FirstOrDefault();
                    Shell.Current.GoToAsync($"//Home?openChangeAccounts=true");
                }
            }
        }

        public LoginPage(bool AdicionaConta = false)
        {
            InitializeComponent();
            loginService = DependencyService.Get<ILoginService>();
            txtUsuario.Placeholder = App.CurrentTenant.UsuarioPlaceHolderText;
            imgLogo.Source = App.CurrentTenant.NomeLogo;
            _adicionaConta = AdicionaConta;
            _sessaoExpiradaorigem = 0;
            btnCancelar.IsVisible = AdicionaConta;
            btnNaoSouAluno.IsVisible = !AdicionaConta;
            // WaitToken only queues its work onto the main thread, so LoginAutomatico is read when
            // that queued callback runs, not when the task starts.
            _taskToken = new Task(WaitToken);
            _taskToken.Start();

            // In add-account mode, stored credentials are never loaded, so the form stays empty
            // and manual.
            if (!_adicionaConta)
            {

                var usuarioRepository = new UsuarioRespository();

                var usuarioLogado = usuarioRepository.ListarTodos()
                    .Where(a => a.UltimoUsuarioLogado)
                    .FirstOrDefault();

                if (usuarioLogado == null)
                {
                    usuarioRepository.Dispose();
                    return;
                }

                usuarioRepository.Dispose();
                configuraAcessoUsuario(usuarioLogado);
            }
        }

        public LoginPage(Usuario usuarioLogado)
        {
            InitializeComponent();
            loginService = DependencyService.Get<ILoginService>();
            imgLogo.Source = App.CurrentTenant.NomeLogo;
            txtUsuario.Placeholder = App.CurrentTenant.UsuarioPlaceHolderText;
            _adicionaConta = false;
            _sessaoExpiradaorigem = 0;
            btnCancelar.IsVisible = false;
            btnEsqueciSenha.IsVisible = false;
            btnNaoSouAluno.IsVisible = false;
            configuraAcessoUsuario(usuarioLogado);
            _taskToken = new Task(WaitToken);
            _taskToken.Start();
        }

        public LoginPage(Usuario usuarioLogado, int sessaoExpiradaorigem)
        {
            InitializeComponent();
            loginService = DependencyService.Get<ILoginService>();
            imgLogo.Source = App.CurrentTenant.NomeLogo;
            txtUsuario.Placeholder = App.CurrentTenant.UsuarioPlaceHolderText;
            _sessaoExpiradaorigem = sessaoExpiradaorigem;
            _adicionaConta = false;
            btnCancelar.IsVisible = false;
            btnEsqueciSenha.IsVisible = false;
            btnNaoSouAluno.IsVisible = false;
            configuraAcessoUsuario(usuarioLogado);
            // A nonzero origin defers the auto-login to OnAppearing, which starts the same task
            // once the page is shown.
            if (sessaoExpiradaorigem == 0)
            {
                _taskToken = new Task(WaitToken);
                _taskToken.Start();
            }
        }

        /// <summary>
        /// Setting IsChecked on the radio buttons can raise their CheckedChanged handlers, and
        /// those handlers are the only writers of _selectedTipoAcesso, which EfetuaLogin sends as
        /// the access type. This method also hides the input controls behind the wait panel until
        /// EfetuaLogin's finally shows them again.
        /// </summary>
        private void configuraAcessoUsuario(Usuario usuario)
        {
            _url = usuario.UrlAbrirPush;
            rdbProfessor.IsChecked = usuario.Tipo == TipoLogin.Professor;
            rdbAluno.IsChecked = usuario.Tipo == TipoLogin.Aluno;
            txtUsuario.Text = usuario.Login;
            txtSenha.Text = usuario.Senha;
            LoginAutomatico = true;
            stControles.IsVisible = !LoginAutomatico;
            stAguarde.IsVisible = LoginAutomatico;
        }

        /// <summary>
        /// Runs on both checking and unchecking, since e.Value is not read.
        /// </summary>
        void rdbAluno_CheckedChanged(System.Object sender, Xamarin.Forms.CheckedChangedEventArgs e)
        {
            _selectedTipoAcesso = TipoLogin.Aluno;
            ChangePlaceholderText();
        }

        void rdbProfessor_CheckedChanged(System.Object sender, Xamarin.Forms.CheckedChangedEventArgs e)
        {
            _selectedTipoAcesso = TipoLogin.Professor;
            ChangePlaceholderText();
        }

        /// <summary>
        /// Aluno gets the tenant's placeholder text and Professor gets the fixed text "Usuário". If
        /// neither button is checked, the placeholder is left as it is.
        /// </summary>
        private void ChangePlaceholderText()
        {
            if (rdbAluno.IsChecked)
                txtUsuario.Placeholder = App.CurrentTenant.UsuarioPlaceHolderText;

            if (rdbProfessor.IsChecked)
                txtUsuario.Placeholder = "Usuário";
        }

        void WaitToken()
        {
            Device.BeginInvokeOnMainThread(() =>
            {
                // In add-account mode nothing is submitted automatically, even if LoginAutomatico
                // was set.
                if (LoginAutomatico && !_adicionaConta)
                {
                    btnLogin.IsEnabled = false;
                    EfetuaLogin();
                }
                btnLogin.IsEnabled = true;
                btnLogin.Text = "Entrar";
            });
        }
        void btnLogin_Clicked(object sender, System.EventArgs e)
        {
            EfetuaLogin();
        }

        void btnCancelar_Clicked(object sender, System.EventArgs e)
        {
            Navigation.PopModalAsync();
        }
        void btnEsqueciSenha_Clicked(object sender, System.EventArgs e)
        {
            Navigation.PushModalAsync(new EsqueciSenhaPage());
        }

        async void btnNaoSouAluno_Clicked(object sender, System.EventArgs e)
        {
            await Launcher.OpenAsync(App.CurrentTenant.URLHomePage);
        }


        /// <summary>
        /// The same password value is trimmed and sent to EfetuaLoginAsync in both the second and
        /// third argument. A non-empty errorMessage stops the flow with an alert, and nothing is
        /// saved.
        /// </summary>
        async void EfetuaLogin()
        {
            try
            {
                await RequestPermissions.CheckReadingAndWritingAsync();
                await RequestPermissions.OnCheckPermissionNotifications();

                // Taken from the radio selection rather than from a stored user's Tipo.
                TipoLogin acessoTipo = _selectedTipoAcesso;

                wait.IsVisible = true;
                var result = await loginService.EfetuaLoginAsync(txtUsuario.Text.Trim(), txtSenha.Text.Trim(), txtSenha.Text.Trim(), acessoTipo);
                if (!String.IsNullOrEmpty(result.errorMessage))
                {
                    wait.IsVisible = false;
                    await DisplayAlert("Aviso", result.errorMessage, "OK");
                    return;
                }
                Usuario item = new Usuario()
                {
                    NomeUsuario = result.completeName,
                    Tipo = acessoTipo,
                    Login = txtUsuario.Text.Trim(),
                    Senha = txtSenha.Text.Trim(),
                    Foto = result.foto,
                    UrlAbrirPush = _url,
                    TokenCarteirinha = result.tokenCarteirinhaDigital,
                    QtdMensagemChat = result.qtdMensagemChat,
                    ExibeCarteirinha = result.exibeCarteirinhaDigital,
                    ExibeIconeAppRetiradaAluno = result.exibeIconeAppRetiradaAluno
                };

                // Kept globally for the session, and set before the user is saved.
                App.matriculasUsuarioLogado = result.matriculas;

                using UsuarioRespository dao = new UsuarioRespository();
                dao.Insert(item);
                // Token registration runs only for a normal login, and is skipped on every
                // expired-session re-login.
                if (_sessaoExpiradaorigem == 0)
                {
                    await RegistraTokenAluno(item);
                }

                dao.SetUltimoLogin(item);
                ClearUI();
                // The origin is checked before the add-account and password-change flags, so an
                // expired-session login never pops the page or raises either event.
                if (_sessaoExpiradaorigem == 1)
                {
                    Helpers.HOME_PAGE.Refresh(item);
                }
                else if (_adicionaConta)
                {
                    await Navigation.PopModalAsync();
                    OnContaAdicionada?.Invoke();
                }
                else if (usedForSenhaAlterada)
                {
                    Helpers.UsuarioLogado = item;

                    OnSenhaAlterar?.Invoke(item);

                    await Navigation.PopModalAsync();
                }
                else
                {
                    Helpers.UsuarioLogado = item;
                    await Shell.Current.GoToAsync($"//Home");
                }



            }
            catch (Exception)
            {
                // A failure while checking permissions, logging in, saving or navigating only
                // hides the wait indicator and shows no message. The finally block still brings
                // the controls back.
                wait.IsVisible = false;
            }
            finally
            {
                // The expired-session origin holds for one login, so OnAppearing starts it only once.
                _sessaoExpiradaorigem = 0;
                stControles.IsVisible = true;
                stAguarde.IsVisible = false;
            }
        }

        protected async override void OnAppearing()
        {
            // Example: a page built with origin 1 starts WaitToken here the first time it appears.
            // After EfetuaLogin's finally resets the origin to 0, later appearances start nothing.
            if (_sessaoExpiradaorigem > 0)
            {
                _taskToken = new Task(WaitToken);
                _taskToken.Start();
            }
        }

        /// <summary>
        /// The returned string is always empty, so callers await this method only so that
        /// registration finishes before SetUltimoLogin runs.
        /// </summary>
        async Task<string> RegistraTokenAluno(Usuario item)
        {
            await loginService.RegisterTokenAsync(item);
            return string.Empty;
        }

        /// <summary>
        /// Empties both credential fields after a successful login, so a reused page instance does
        /// not keep the password on screen.
        /// </summary>
        void ClearUI()
        {
            wait.IsVisible = false;
            txtUsuario.Text = "";
            txtSenha.Text = "";
        }
    }
}
