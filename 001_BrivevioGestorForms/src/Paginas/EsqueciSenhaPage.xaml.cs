/*
 * Modal page that shows the current tenant's password-registration web page, keeping a wait
 * indicator and the "Aguarde..." title until navigation completes.
 */
using System;
using Xamarin.Forms;

namespace Brivevio.Gestor.Forms.Paginas
{
    public partial class EsqueciSenhaPage : ContentPage
    {
        public EsqueciSenhaPage()
        {
            InitializeComponent();

            wait.IsVisible = true;
            Title = "Aguarde...";

            var endereco = $"{App.CurrentTenant.UrlService}/faces/aluno/cadastrarSenha.xhtml";

            webEsqueciSenha.Source = endereco;

            // This fires after every navigation, including later link clicks, and each time resets
            // the title and hides the indicator.
            webEsqueciSenha.Navigated += WebEsqueciSenha_Navigated;
        }

        private void WebEsqueciSenha_Navigated(object sender, WebNavigatedEventArgs e)
        {
            Title = "Esqueci a Senha";
            wait.IsVisible = false;
        }

        private void Button_Clicked(object sender, EventArgs e)
        {
            // Closes this page by popping it, animated, off the modal stack.
            Navigation.PopModalAsync(true);
        }
    }
}
