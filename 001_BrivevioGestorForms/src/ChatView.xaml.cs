/*
 * Shows the logged-in user's chat site in a WebView built in code and watches its navigation.
 * Links marked downloadDevice open through the system launcher instead of the view. After each
 * load a meta tag is read, and login, expiry or error values swap in a waiting notice and push a
 * modal login page. Pressing back blanks the view and removes the page.
 */
using System;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace Brivevio.Gestor.Forms
{
	public partial class ChatViewPage : ContentPage
	{

		async void Web_Navigated(object sender, WebNavigatedEventArgs e)
		{

			var usuario = Helpers.UsuarioLogado;

			WebView w = (WebView)Content;

			try
			{
				// Reads the page's brivevio_pagina meta tag. Any failure goes to the catch and
				// leaves the page unchanged.
				var resultado = await w.EvaluateJavaScriptAsync("document.querySelector('meta[name=\"brivevio_pagina\"]').content");

				if (!string.IsNullOrEmpty(resultado))
				{
					//Sessão expirada
					if (resultado.ToLower().Contains("login") || resultado.ToLower().Contains("expirada") || resultado.ToLower().Contains("errorpage"))
					{
						w.Source = new HtmlWebViewSource { Html = "<html><body>\r\n\t\t\t\t\t\t\t  <p>Sessão expirada. Por favor, aguarde...</p>\r\n\t\t\t\t\t\t\t  </body></html>" };
						LoginPage _loginPage = new LoginPage(usuario, 2);
						await Navigation.PushModalAsync(_loginPage);
					}
				}

				return;

			}
			catch (System.Exception) { return; }
			finally
			{
				IsBusy = false;
			}
		}


		void Web_Navigating(object sender, WebNavigatingEventArgs e)
		{

			if (Uri.IsWellFormedUriString(e.Url, UriKind.Absolute))
			{
				if (e.Url.Contains("downloadDevice=downloadDevice"))
				{
					Launcher.OpenAsync(new Uri(e.Url));
					// Cancelling keeps the WebView from also loading the download URL.
					e.Cancel = true;
					return;
				}
			}

			return;
		}

		public ChatViewPage()
		{
			InitializeComponent();
			this.Title = "Mensagem";
			var usuario = Helpers.UsuarioLogado;


			string url = Helpers.getChatUrl(usuario);

			web = new WebView() { Source = url };

			web.Navigating += Web_Navigating;

			web.Navigated += Web_Navigated;

			Content = web;
			this.BindingContext = this;

			NavigationPage.SetIconColor(this, Color.FromHex("#000000"));

			return;
		}

		public void DesligaWeb()
		{

			web.Source = "about:blank";

		}


		protected override bool OnBackButtonPressed()
		{

			DesligaWeb();

			Navigation.RemovePage(this);

			return true;

		}

	}
}
