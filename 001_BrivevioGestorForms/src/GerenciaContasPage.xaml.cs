/*
 * Shows the accounts kept in the local user repository and lets the user add one, switch to one or
 * delete one. Adding opens a login page modally and refreshes the list when that page reports a
 * new account. Switching clears cookies, logs in again with the stored credentials, saves the
 * returned profile, registers its token, marks it as the last login, updates global state and
 * raises OnUsuarioTrocado. Deleting unregisters the token, removes the account and its alerts,
 * raises ContaDeletada and closes the modal.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.Threading.Tasks;

using Xamarin.Forms;
using Xamarin.Essentials;
using Brivevio.Gestor.PCL;
using Brivevio.Gestor.Forms.Interfaces;

namespace Brivevio.Gestor.Forms
{
    public partial class GerenciaContasPage : ContentPage
    {
        public delegate void OnContaDeleted(DeletaContaEventArgs e);

        /// <summary>
        /// Invoked with a null check, so the page works with no subscribers attached.
        /// </summary>
        public event OnContaDeleted ContaDeletada;
        /// <summary>
        /// Invoked without a null check in Button_Clicked, so a handler must be attached before an
        /// account is switched to.
        /// </summary>
        public event Action<Usuario> OnUsuarioTrocado;

        private readonly ILoginService loginService;
        public GerenciaContasPage(bool hideCancelButton = false)
        {
            InitializeComponent();

            loginService = DependencyService.Get<ILoginService>();
            RefreshList();

            // Passing true for hideCancelButton hides the cancel button.
            btnCancelar.Dispatcher.BeginInvokeOnMainThread(() => btnCancelar.IsVisible = !hideCancelButton);
        }

        private void RefreshList()
        {
            using UsuarioRespository dao = new UsuarioRespository();
            // Reloads every stored user and replaces the list source; this runs at construction,
            // after an account is added and after a delete.
            var usuarios = dao.ListarTodos();
            lstContas.ItemsSource = usuarios;
        }

        private async void btnAdicionar_Contas(object sender, EventArgs e)
        {
            LoginPage paginaLogin = new LoginPage(true);
            // The handler is attached before the login page is shown, so the list refreshes when
            // that page reports a new account.
            paginaLogin.OnContaAdicionada += PaginaLogin_OnContaAdicionada;
            await Navigation.PushModalAsync(paginaLogin);
        }

        private void PaginaLogin_OnContaAdicionada()
        {
            Device.BeginInvokeOnMainThread(() => RefreshList());
        }

        private async void btnCancelar_Clicked(object sender, EventArgs e)
        {
            try
            {
                // Any exception thrown while popping the modal is ignored.
                await Navigation.PopModalAsync();
            }
            catch (Exception) { }
        }

        void Handle_ItemSelected(object sender, SelectedItemChangedEventArgs e)
        {
            // Clearing the selection stops the tapped row from staying highlighted, so the same
            // row can be tapped again.
            lstContas.SelectedItem = null;
        }

        async void Button_Clicked(object sender, EventArgs e)
        {
            Button button = (Button)sender;
            // CommandParameter must hold a boxed int UsuarioId, or the cast throws.
            int idAluno = (int)button.CommandParameter;

            using (var dao = new UsuarioRespository())
            {
                // If no stored user has this id, usuario is null and reading its Login below
                // throws, which the catch block shows as an alert.
                var usuario = dao.ListarTodos().Where(a => a.UsuarioId == idAluno).FirstOrDefault();
                if (await DisplayAlert("Acessar conta", "Deseja acessar essa conta?", "Sim", "Não"))
                {
                    LimparCookies();
                    try
                    {
                        var login = await loginService.EfetuaLoginAsync(usuario.Login, usuario.Senha, usuario.Senha, usuario.Tipo);

                        // A non-empty errorMessage shows an alert and returns before anything is
                        // saved or changed.
                        if (!string.IsNullOrEmpty(login.errorMessage))
                        {
                            await DisplayAlert("Aviso", login.errorMessage, "OK");
                            return;
                        }

                        await Shell.Current.Navigation.PopAsync();
                        // The new record takes the credentials and Tipo from the stored account
                        // and the rest from the login response.
                        Usuario usuarioLogado = new Usuario() { NomeUsuario = login.completeName, Tipo = usuario.Tipo, Login = usuario.Login, Senha = usuario.Senha, Foto = login.foto, QtdMensagemChat = login.qtdMensagemChat, TokenCarteirinha = login.tokenCarteirinhaDigital, ExibeCarteirinha = login.exibeCarteirinhaDigital, ExibeIconeAppRetiradaAluno = login.exibeIconeAppRetiradaAluno };
                        dao.Insert(usuarioLogado);

                        await RegistraTokenAluno(usuarioLogado);

                        // This runs only after token registration succeeds; if registration
                        // throws, the last login and global user are left unchanged.
                        dao.SetUltimoLogin(usuarioLogado);

                        Helpers.UsuarioLogado = usuarioLogado;
                        App.matriculasUsuarioLogado = login.matriculas;
                        OnUsuarioTrocado(usuarioLogado);

                        Device.BeginInvokeOnMainThread(() => App.headerView.SetWaiting(false));
                    }
                    catch (Exception ex)
                    {
                        App.headerView.SetWaiting(false);
                        await DisplayAlert("Aviso", $"Aconteceu um erro : {ex.Message}", "Ok");
                    }
                }
            }
        }

        private static void LimparCookies()
        {
            DependencyService.Get<IClearCookies>().Clear();
        }

        /// <summary>
        /// Always returns an empty string, which the caller ignores.
        /// </summary>
        private async Task<string> RegistraTokenAluno(Usuario usuario)
        {
            await DependencyService.Get<ILoginService>().RegisterTokenAsync(usuario);
            return string.Empty;
        }

        private async void menuExcluir_Clicked(object sender, EventArgs e)
        {
            Button menu = (Button)sender;
            int idAluno = (int)menu.CommandParameter;

            using (var dao = new UsuarioRespository())
            {
                var usuario = dao.ListarTodos().Where(a => a.UsuarioId == idAluno).FirstOrDefault();

                if (usuario == null)
                {
                    // Thrown from an async void handler and not caught in this method.
                    throw new Exception("Usuário Inválido");
                }

                if (await DisplayAlert("Pergunta", $"Deseja realmente excluir o usuário: {usuario.NomeUsuario} ?", "Sim", "Não"))
                {
                    wait.IsVisible = true;
                    try
                    {
                        await DependencyService.Get<ILoginService>().UnregisterTokenAsync(usuario);
                        // Removes the "user" key whichever account is being deleted.
                        SecureStorage.Remove("user");

                        dao.Delete(usuario);

                        AlertaDao daoAlerta = new AlertaDao();
                        daoAlerta.DeleteAll(usuario);
                        daoAlerta.Dispose();

                        wait.IsVisible = false;

                        RefreshList();

                        ContaDeletada?.Invoke(new DeletaContaEventArgs() { UsuarioDeletado = usuario });
                        Helpers.HOME_PAGE?.ClearToolBar();
                        // The modal closes only on success; on failure the list is refreshed and
                        // the page stays open.
                        await Navigation.PopModalAsync();
                    }
                    catch (Exception ex)
                    {
                        await DisplayAlert("Aviso", $"Aconteceu um erro : {ex.Message}", "Ok");
                        wait.IsVisible = false;

                        RefreshList();
                    }
                }
                dao.Dispose();
            }
        }
    }
}
