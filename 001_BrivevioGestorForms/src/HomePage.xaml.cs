/*
 * Shows the portal in a WebView for the logged-in user. Each target URL is URL-encoded into the
 * `url` query parameter of the logoff URL, and a location suffix is added when the tenant uses
 * GPS. The constructor wires the WebView and header events and subscribes to the "MudaWebView"
 * message. It then starts two background tasks: one loads the home page through Refresh, and the
 * other checks the saved accounts and then sets Helpers.HOME_PAGE. Refresh first tests whether the
 * stored credentials still authenticate, and if they don't it opens LoginPage. A pending push URL
 * is opened after the home page loads. After each load, Web_Navigated reads a meta tag to detect
 * an expired session.
 */
using System;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Threading.Tasks;
using Brivevio.Gestor.Forms.Interfaces;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using Xamarin.Forms.Xaml;
using Xamarin.Forms.Xaml.Diagnostics;


namespace Brivevio.Gestor.Forms
{
    public class ParametrosPush
    {
        public string Test { get; set; }
    }
    [QueryProperty(nameof(OpenChangeAccounts), nameof(OpenChangeAccounts))]
	public partial class HomePage : ContentPage
    {
        /// <summary>
        /// Created only if a user is logged in when the page is built; otherwise it stays null. It
        /// is exposed read-only by the ContadorMensagemChatUsuario property.
        /// </summary>
        private ContadorMensagemChatUsuario _contadorMensagemChatUsuario;
        bool? openChangeAccounts;
        /// <summary>
        /// Set-only; Shell fills it from the OpenChangeAccounts query parameter named in the class
        /// attribute.
        /// </summary>
        public bool? OpenChangeAccounts 
        {
           set {
                openChangeAccounts = value; 
                    }
        }

        public HomePage()
        {
            InitializeComponent();
            try
            {
                web.Navigated += Web_Navigated;

                web.Navigating += Web_Navigating;
#pragma warning disable RCS1210 // Return completed task instead of returning null.
                // Refresh is async void, so it returns at its first await; the counter below can
                // be created before the home page has loaded.
                Task.Run(() =>
                {
                    //Monta a UI
                    Refresh(Helpers.UsuarioLogado);
                    if (Helpers.UsuarioLogado != null)
                    {
                        _contadorMensagemChatUsuario = new ContadorMensagemChatUsuario(Helpers.UsuarioLogado);
                    }
                });
#pragma warning restore RCS1210 // Return completed task instead of returning null.

                // The subscription is tied to this instance and only accepts messages whose sender
                // is a HomePage.
                AssinarMensagem();

                App.headerView.OnChangeAccountClicked += HeaderView_OnChangeAccountClicked;

                //Adiciona o Header na página
                Shell.SetTitleView(this, App.headerView);

                //Define o ícone de "Aguardando" no Header.
                App.headerView.SetWaiting(true);

                App.headerView.AbreUrlClicado += HeaderView_AbreUrlClicado;

                // The waiting icon set just above is cleared as soon as this task starts, before
                // the account list is read.
                Task.Run(() =>
                {
                    App.headerView.SetWaiting(false);
                    UsuarioRespository repository = new UsuarioRespository();

                    //Se tem mais de 1 conta salva, abre a página de gerenciar contas.
                    var allUsers = repository.ListarTodos();
                    if(allUsers.Count > 1)
                    {
                        // Device.StartTimer runs the callback on the main thread; returning false
                        // makes it fire only once, two seconds later.
                        Device.StartTimer(TimeSpan.FromSeconds(2), () => {
                            HeaderView_OnChangeAccountClicked();
                            return false; // runs again, or false to stop
                        });
 
                    }


                    // Only set after the account check has run.
                    Helpers.HOME_PAGE = this;
                });

            }
            catch (Exception){

            }
        }

        public async Task<bool> VerificaSeTrocouASenha(Usuario usuario)
        {
          // The stored password is passed in two argument positions. A login that does not
          // authenticate is treated as a password change: authenticated true gives false, so the
          // home page loads.
          bool result =  (await DependencyService.Get<ILoginService>().EfetuaLoginAsync(usuario.Login, usuario.Senha, usuario.Senha, usuario.Tipo)).authenticated;

            return !result;
        }

        private void HeaderView_AbreUrlClicado(string obj)
        {
            // A malformed or relative string makes the Uri constructor throw; the exception is
            // swallowed and the page stays unchanged.
            try
            {
                Uri myURL = new Uri(obj);

                web.Source = myURL;

                //Adiciona Web na Página
                Content = web;
            }
            catch (Exception){
                                   
            }
        }

        private void  AssinarMensagem()
        {
            MessagingCenter.Subscribe<HomePage>(this, "MudaWebView", (sender) =>
            {
                NavegaWebViewDadosDoPush();
            });
        }

        public ContadorMensagemChatUsuario ContadorMensagemChatUsuario { get { return _contadorMensagemChatUsuario; } }

        /// <summary>
        /// URL_ABRIR_PUSH is read and cleared before the location await. A second call made during
        /// that await finds it empty and does nothing.
        /// </summary>
        private async void NavegaWebViewDadosDoPush()
        {
            // The push URL is opened once, after the home page, and then cleared.
            if (!string.IsNullOrEmpty(Helpers.URL_ABRIR_PUSH))
            {
                var urlBase = Helpers.getLogoffUrl();
                var url = urlBase + "?url=" + WebUtility.UrlEncode(Helpers.URL_ABRIR_PUSH);
                Helpers.URL_ABRIR_PUSH = null;


                try
                {
                    // The location text is appended directly after the encoded URL. If GetLocation
                    // throws, the URL is used without it.
                    url = url + (App.CurrentTenant.UseGPSLocation ? await HelpersLocation.LocationHelper.GetLocation() : string.Empty);

                }
                catch (Exception)
                {

                }


                Uri myURL = new Uri(url);

                web.Source = myURL;

                //Adiciona Web na Página
                Content = web;

            }
        }

        /// <summary>
        /// Each call builds a new GerenciaContasPage, subscribes to its two events and shows it
        /// modally.
        /// </summary>
        public void HeaderView_OnChangeAccountClicked()
        {
            try
            {
                GerenciaContasPage gerenciarPage = new GerenciaContasPage(false);
                gerenciarPage.OnUsuarioTrocado += GerenciarPage_OnUsuarioTrocado;
                gerenciarPage.ContaDeletada += GerenciarPage_ContaDeletada;
                Shell.Current.Navigation.PushModalAsync(gerenciarPage);
            }
            catch (Exception){

            }
        }

        /// <summary>
        /// Reloads the WebView for the chosen account and shows that account in the header.
        /// </summary>
        private void GerenciarPage_OnUsuarioTrocado(Usuario obj)
        {
            Refresh(obj);

            App.headerView.SetUser(obj);
        }

        /// <summary>
        /// Shows placeholder HTML, clears the logged-in user and hides all three toolbar icons, so
        /// no account stays selected.
        /// </summary>
        private void GerenciarPage_ContaDeletada(DeletaContaEventArgs e)
        {
            ResetaWebView();

            //Reseta usuário logado.
            Helpers.UsuarioLogado = null;

            App.headerView.ChangeToolbarIconsVisibility(false, false, false);
        }

        /// <summary>
        /// Besides emptying the toolbar, it also clears the logged-in user.
        /// </summary>
        public void ClearToolBar()
        {
            ToolbarItems.Clear();
            Helpers.UsuarioLogado = null;
        }

        public void ResetaWebView()
        {
            HtmlWebViewSource html = new HtmlWebViewSource();
            html.Html = @"<html><body>
							  <h1>Conta removida</h1>
							  <p>Adicione uma nova conta ou selecione uma existente para continuar</p>
							  </body></html>";
            this.Title = "Selecione uma conta";

            web.Source = html;
        }

        public async void Refresh(Usuario usuarioLogado)
        {
            try
            {
                // With no user there is nothing to load, and the page is left as it is.
                if(usuarioLogado == null)
                {
                    return;
                }
                // Refresh can run from a background task, so the page is only touched on the main thread.
                Device.BeginInvokeOnMainThread(() => Title = "Home");
                var urlBase = Helpers.getLogoffUrl();
                //Mostrar a home
                var url = urlBase + "?url=" + WebUtility.UrlEncode(Helpers.getHomeUrl(usuarioLogado));

                try
                {
                    // The location is fetched before the credential check, so GPS tenants pay for
                    // it even when LoginPage is shown instead.
                    url = url + (App.CurrentTenant.UseGPSLocation ? await HelpersLocation.LocationHelper.GetLocation() : string.Empty);

                }
                catch (Exception)
                {

                }

                // If the credentials fail, LoginPage is pushed after one second and the WebView is
                // not loaded; Login_OnSenhaAlterar loads the home page once the password is
                // changed.
                var trocouASenha = await VerificaSeTrocouASenha(usuarioLogado);

                //Se foi necessario trocar a senha, navego na página.
                if (trocouASenha)
                {
                    Device.StartTimer(TimeSpan.FromSeconds(1), () => {
                        LoginPage login = new LoginPage(usuarioLogado,true);
                        login.OnSenhaAlterar += Login_OnSenhaAlterar;
                        Shell.Current.Navigation.PushModalAsync(login);                        
                        return false;
                    });
                    return;      
                }
                else
                {
                    // The home page is set first and the push check runs afterward, so a pending
                    // push URL replaces the home page.
                    Device.BeginInvokeOnMainThread(() =>
                    {
                        //Navega para url configurada.
                        web.Source = new Uri(url);

                        //Adiciona Web na Página
                        Content = web;

                        //Verifica se é uma requisição Push e abre a URL que veio na Página.
                        NavegaWebViewDadosDoPush();
                    });
                }
            }
            catch (Exception ex)
            {
                // Any other failure, including the login call, ends in an alert showing the
                // exception message.
                Device.BeginInvokeOnMainThread(() => DisplayAlert("Aviso", "Aconteceu um erro ao carregar a página inicial. Verifique sua conexão. Erro: " + ex.Message, "OK"));
            }
        }

        /// <summary>
        /// Builds the same home URL as Refresh, but without the location suffix.
        /// </summary>
        private void Login_OnSenhaAlterar(Usuario obj)
        {
            var urlBase = Helpers.getLogoffUrl();
            //Mostrar a home
            var url = urlBase + "?url=" + WebUtility.UrlEncode(Helpers.getHomeUrl(obj));

            Device.BeginInvokeOnMainThread(() =>
            {   
                web.Source = new Uri(url);

                //Adiciona Web na Página
                Content = web;
            });
        }

        /// <summary>
        /// Reads the portal's brivevio_pagina meta tag after each load. Pages without the tag give
        /// an empty result or throw, and either way nothing happens.
        /// </summary>
        private async void Web_Navigated(object sender, WebNavigatedEventArgs e)
        {
            //Se for do tipo login
            WebView w = (WebView)Content;

            try
            {
                // The returned value is compared by substring after lowercasing. For example, a
                // tag value "LoginPage" contains "login" and triggers the redirect.
                var pagina = await w.EvaluateJavaScriptAsync("document.querySelector('meta[name=\"brivevio_pagina\"]').content");

                if (!string.IsNullOrEmpty(pagina))
                {
                    //Sessão expirada
                    if (pagina.ToLower().Contains("login") || pagina.ToLower().Contains("expirada") || pagina.ToLower().Contains("errorpage"))
                    {
                        HtmlWebViewSource html = new HtmlWebViewSource();
                        html.Html = @"<html><body>
							  <p>Sessão expirada. Por favor, aguarde...</p>
							  </body></html>";

                        // The placeholder HTML replaces the portal page before the app navigates
                        // to the absolute "//Login" route.
                        w.Source = html;
                        await Shell.Current.GoToAsync("//Login");
                    }
                }
            }
            catch (Exception)
            {

            }
        }

        private void Web_Navigating(object sender, WebNavigatingEventArgs e)
        {
            // Only absolute URLs containing the downloadDevice marker are handed to the system
            // launcher and cancelled in the WebView; all others load normally.
            if(Uri.IsWellFormedUriString(e.Url, UriKind.Absolute))
            {
                if (e.Url.Contains("downloadDevice=downloadDevice"))
                {
                    // The launcher call is not awaited; the WebView navigation is cancelled right
                    // away.
                    Launcher.OpenAsync(new Uri(e.Url));
                    e.Cancel = true;
                }
            }
        }

        /// <summary>
        /// Returning true consumes the hardware back button, so it never leaves this page.
        /// </summary>
        protected override bool OnBackButtonPressed()
        {
            //Não faz nada.
            return true;
        }

        /// <summary>
        /// Runs on every appearance. It asks for location permission when the tenant uses GPS. With
        /// a logged-in user, it then reattaches the header, fetches the chat count with a new
        /// counter, stores it on the user and refreshes the header.
        /// </summary>
        protected override async void OnAppearing()
        {
            //Verificar localização
            if (App.CurrentTenant.UseGPSLocation)
            {
                await App.CheckAndRequestLocationPermission();
            }
            if (Helpers.UsuarioLogado != null)
            {
                //Adiciona o Header na página
                Shell.SetTitleView(this, App.headerView);

                ContadorMensagemChatUsuario contador = new ContadorMensagemChatUsuario();

                var qtde = await contador.ObtemQtdeChat();

                Helpers.UsuarioLogado.QtdMensagemChat = qtde;

                App.headerView.SetUser(Helpers.UsuarioLogado);
            }
        }

    }
}
