/*
 * Shows the alerts that the login service returns for the logged-in user, and lets the user open a
 * link attached to an alert. Refresh runs when the page appears, on a background task, and on
 * pull-to-refresh. It sends every page change to the main thread, builds Alerta items and sets the
 * title with the count. It then calls UpdateUI, which picks between the list and the empty frame
 * and stops the spinner. The remove buttons ask for confirmation and then call Refresh.
 */
using System;
using System.Collections.Generic;
using Brivevio.Gestor.Forms.Interfaces;
using Xamarin.Forms;

namespace Brivevio.Gestor.Forms
{
	public partial class AlertasPage : ContentPage
	{
        #region Variaveis

        readonly ILoginService loginService;

        #endregion

        #region Eventos

        /// <summary>
        /// Raised only when the user picks "Mais infos" on an alert whose URL is not empty;
        /// subscribers receive that URL.
        /// </summary>
        public event OnAbrirLink AbrirLinkClicado;

        #endregion
        public delegate void OnAbrirLink(AbrirLinkEventArgs e);
        public AlertasPage ()
		{
			InitializeComponent ();

            Title = "Todos Alertas";

            // Resolved once here and reused by every Refresh call.
            loginService = DependencyService.Get<ILoginService>();
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();

            // Runs Refresh on a background task so OnAppearing does not wait for the fetch.
            System.Threading.Tasks.Task.Run(() =>
            {
                Refresh();
            });
        }

        void Handle_Refreshing(object sender, System.EventArgs e)
        {
            Refresh();
        }

        private async void Refresh()
        {
            try
            {
                // Refresh may run on a background thread; the page is only touched on the main thread.
                Device.BeginInvokeOnMainThread(() => Title = "Aguarde...");

                var listaAvisos = await loginService.GetAllAvisosAsync(Helpers.UsuarioLogado);

                Device.BeginInvokeOnMainThread(() => {

                    var lista = new List<Alerta>();

                    foreach (var n in listaAvisos)
                    {
                        lista.Add(new Alerta() { Titulo = n.Titulo, Texto = n.Mensagem, RecebidoEm = n.DataHora, urlParametro = n.URL });
                    }

                    // For example, three notices give "Alertas (3)" and none gives "Sem alertas".
                    Title = lista.Count > 0 ? "Alertas (" + lista.Count.ToString() + ")" : "Sem alertas";

                    lstNotificacoes.ItemsSource = lista;
                    // UpdateUI must run after ItemsSource is set, because it casts ItemsSource to
                    // List<Alerta> to read the count.
                    UpdateUI();
                });
            }
            catch (Exception ex)
            {
                Device.BeginInvokeOnMainThread(async () =>
                {
                    // UpdateUI is not reached on failure, so the "Aguarde..." title is reset and
                    // the spinner is stopped here instead.
                    Title = "Todos Alertas";
                    lstNotificacoes.IsRefreshing = false;
                    await DisplayAlert("Aviso", "Não foi possível carregar os alertas. Verifique sua conexão. Erro: " + ex.Message, "OK");
                });
            }
        }

        void UpdateUI()
        {
            try
            {
                // If ItemsSource is not a List<Alerta>, the cast throws and the empty catch leaves
                // visibility and IsRefreshing as they were.
                lstNotificacoes.IsVisible = ((List<Alerta>)lstNotificacoes.ItemsSource).Count > 0;
                frameSemAvisos.IsVisible = !lstNotificacoes.IsVisible;

                lstNotificacoes.IsRefreshing = false;
            }
            catch (Exception)
            {
            }
        }

        private async void btnRemoverAlerta(object sender, EventArgs e)
        {
            try
            {

                MenuItem t = (MenuItem)sender;

                if (t == null)
                { return; }

                // CommandParameter must hold a boxed int; any other value throws and the catch
                // ends the handler silently.
                int tag = (int)t.CommandParameter;

                var result = await DisplayAlert("Pergunta", "Deseja remover o alerta selecionado?", "Sim", "Não");

                if (result) 
                {
                    Refresh();
                }
            }
            catch (Exception)
            {
            }

        }

        private async void btnRemoverTodosAlertas(object sender, System.EventArgs e)
        {
            var result = await DisplayAlert("Pergunta", "Deseja remover todos os alertas?", "Sim", "Não");
            if (result)
            {
                Refresh();
            }
        }
        private async void listview_ItemSelected(object sender, SelectedItemChangedEventArgs e)
        {
            try
            {
                var item = (Alerta)e.SelectedItem;

                if (item != null)
                {
                    var temUrl = !string.IsNullOrEmpty(item.urlParametro);

                    // Stays false when there is no URL, so only the "Mais infos" choice can raise
                    // the event.
                    var result = false;

                    if (temUrl)
                    {
                        result = await DisplayAlert("Detalhes", item.Texto, "Mais infos", "OK");
                    }
                    else
                    {
                        await DisplayAlert("Detalhes", item.Texto, "OK");
                    }

                    if (result)
                    {
                        AbrirLinkClicado?.Invoke(new AbrirLinkEventArgs()
                        {
                            UrlAbrir = item.urlParametro
                        });
                        // The event is raised before the page pops, so subscribers get the URL
                        // while the page is still on the stack.
                        await Navigation.PopAsync(true);
                    }
                }

                // Clearing the selection lets the same row be tapped again; the ItemSelected that
                // follows carries null and is skipped by the null check.
                lstNotificacoes.SelectedItem = null;
            }
            catch (Exception)
            {
            }
        }
    }
}
