/*
 * Reads QR codes with a ZXing scanner view and turns each scan into a request for the logged-in
 * user's student list. The scanned text is passed through Aes256CbcEncrypter.Decrypt and split on
 * ';'. Its first two parts are re-encrypted and sent as the tid and origin headers, and the page
 * keeps them in fields. It shows the returned students, all checked. Confirming later posts the
 * checked students' ra values with the same saved headers, so a scan has to get that far before
 * confirmation can post. OnAppearing picks between the onboarding panel and the scanner panel.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Windows.Input;
using Newtonsoft.Json;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using ZXing;
using ZXing.Mobile;

namespace Brivevio.Gestor.Forms.Pages
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class SaidaQRCodePage : ContentPage
	{

	/// <summary>
	/// Base address for both calls: the scan request appends the user's login and solicitaSaida,
	/// and confirmation appends GeraFilaPorAlunos.
	/// </summary>
	public static string UrlApiQRCode = "https://api.school-app.example/api/QRCode";
	public ICommand ScanCommand { get; set; }
        public bool IsLoading { get; set; }
        /// <summary>
        /// tid and origin stay empty until a scan decodes, and btnConfirmar refuses to post while
        /// either is empty. They are set before the request is sent, so a 404 or 500 reply still
        /// leaves them filled.
        /// </summary>
        string tid = "";
        string origin = "";
        public SaidaQRCodePage()
		{
			InitializeComponent();

			// Any exception during scanner setup is swallowed, so the page is still constructed.
			try
			{
                // Button_Clicked removes this handler before closing the page, so a late scan
                // result cannot reach a page that is going away.
                zxing.OnScanResult += Zxing_OnScanResult;

                // Limits decoding to QR codes and also tries harder and inverted images, with
                // short delays between analysed frames and scans.
                var options = new ZXing.Mobile.MobileBarcodeScanningOptions
                {
                    AutoRotate = false,
                    TryHarder = true,
                    TryInverted = true,
                    DelayBetweenAnalyzingFrames = 5,
                    DelayBetweenContinuousScans = 5,
                    PossibleFormats = new List<BarcodeFormat> { BarcodeFormat.QR_CODE }
                };
                zxing.Options = options;

                // XAML bindings resolve against the page itself.
                BindingContext = this;
            }
			catch (Exception ex)
			{
			}
		}

        /// <summary>
        /// Scanning is paused while a result is handled. The finally block restarts it unless a
        /// student list was shown.
        /// </summary>
        async void Zxing_OnScanResult(ZXing.Result result)
        {
            var alunosListados = false;
            try
            {

                // Turned off first so further frames do not raise more results while this one is
                // still being handled.
                zxing.IsScanning = false;

                // Returning here still runs finally, which restarts scanning because
                // alunosListados is false.
                if (string.IsNullOrEmpty(result.Text))
                {
                    await DisplayAlert("Aviso", "QR Code Inválido", "OK");
                    return;
                }

                // Visual changes go through the main thread because this handler may run off the
                // UI thread.
                Device.BeginInvokeOnMainThread(async () =>
                {
                    zxing.IsVisible = false;
                    stkAguarde.IsVisible = true;
                });

                using (HttpClient client = new HttpClient())
                {
                    // For example, a decrypted "A;B" yields t = Encrypt("A") and o = Encrypt("B").
                    // Text without ';' makes texto[1] throw, and the catch shows the error alert.
                    var texto = Aes256CbcEncrypter.Decrypt(result.Text).Split(';');
                    var t = Aes256CbcEncrypter.Encrypt(texto[0]);
                    var o = Aes256CbcEncrypter.Encrypt(texto[1]);
                    client.DefaultRequestHeaders.Add("tid", t);
                    client.DefaultRequestHeaders.Add("origin", o);

                    tid = t;
                    origin = o;

                    string url = $"{UrlApiQRCode}/{Helpers.UsuarioLogado.Login}/solicitaSaida";
                    var response = await client.GetAsync(url);

                    // A 500 reply is reported as an unrecognised code and a 404 reply as a student
                    // not found. Both return through finally, which resumes scanning.
                    if (response.StatusCode == HttpStatusCode.InternalServerError)
                    {
                        Device.BeginInvokeOnMainThread(async () =>
                        {
                            await DisplayAlert("Aviso", "QR Code não reconhecido.", "OK");

                            zxing.IsVisible = true;
                            stkAguarde.IsVisible = false;
                        });

                        return;
                    }

                    if (response.StatusCode == HttpStatusCode.NotFound)
                    {
                        Device.BeginInvokeOnMainThread(async () =>
                        {
                            try
                            {
                                // Scanning is stopped, and a second queued main-thread block
                                // restores the scanner view and switches scanning back on after
                                // the alert.
                                zxing.IsScanning = false;

                                Device.BeginInvokeOnMainThread(async () =>
                                {
                                    await DisplayAlert("Aviso", "O aluno selecionado ainda não foi encontrado no sistema da Escola Ágil.", "OK");

                                    stkAlunos.IsVisible = false;
                                    stkAguarde.IsVisible = false;
                                    zxing.IsVisible = true;

                                    zxing.IsScanning = true;
                                });
                            }
                            catch (Exception)
                            {
                                zxing.IsScanning = false;
                            }
                        });

                        return;
                    }

                    // Every status other than 500 and 404 is read as a JSON list of students.
                    stkAlunos.Dispatcher.BeginInvokeOnMainThread(async () =>
                    {
                        stkAlunos.IsVisible = true;
                    });

                    var responseString = await response.Content.ReadAsStringAsync();

                    List<SelecionaAlunoModel> alunos = JsonConvert.DeserializeObject<List<SelecionaAlunoModel>>(responseString);

                    // All returned students start selected, so confirming without tapping sends
                    // every one of them.
                    alunos.ForEach(a => a.IsChecked = true);

                    stkAlunos.Dispatcher.BeginInvokeOnMainThread(() =>
                    {
                        stkAguarde.IsVisible = false;
                    });

                    lstAlunos.Dispatcher.BeginInvokeOnMainThread(() =>
                    {
                        lstAlunos.ItemsSource = alunos;
                    });

                    // alunosListados keeps the finally block from restarting the scanner while the
                    // list is on screen.
                    zxing.IsScanning = false;
                    alunosListados = true;
                }
            }
            catch (Exception ex)
            {
                // The alert shows the exception message, clears the list and brings the scanner
                // back. The return still passes through finally, which resumes scanning.
                zxing.IsScanning = false;
                Device.BeginInvokeOnMainThread(async () =>
                {
                    await DisplayAlert("Aviso", $"Aconteceu um erro ao ler o QRCode: {ex.Message}", "Tentar novamente");
                    lstAlunos.ItemsSource = null;
                    stkAguarde.IsVisible = false;
                    zxing.IsVisible = true;
                });

                return;
            }
            finally
            {
                // Scanning resumes after a refused or failed code, not once the students are listed.
                zxing.IsScanning = !alunosListados;
            }
        }

        /// <summary>
        /// Close: scanning stops, the scan handler is unsubscribed, and the modal is popped without
        /// awaiting.
        /// </summary>
        void Button_Clicked(object sender, System.EventArgs e)
        {
            try
            {
                zxing.IsScanning = false;
                zxing.OnScanResult -= Zxing_OnScanResult;
                Shell.Current.Navigation.PopModalAsync();
            }
            catch (Exception ex)
            {
                zxing.IsScanning = false;
            }
        }

        async void btnConfirmar_Clicked(object sender, System.EventArgs e)
        {
            try
            {
                // Guards against posting before any scan has produced header values.
                if (string.IsNullOrEmpty(tid) || string.IsNullOrEmpty(origin))
                {
                    await DisplayAlert("Aviso", "Erro ao tentar ler o enviar os dados para a escola. Tente novamente", "OK");
                    return;
                }

                // If ItemsSource is null, for example after a 404 scan, Where throws and the catch
                // offers a retry.
                var alunosSelecionados = ((List<SelecionaAlunoModel>)lstAlunos.ItemsSource).Where(a => a.IsChecked);
                Console.WriteLine($"Clicado {alunosSelecionados.Count()}");

                using (HttpClient client = new HttpClient())
                {
                    client.DefaultRequestHeaders.Add("tid", tid);
                    client.DefaultRequestHeaders.Add("origin", origin);

                    string url = UrlApiQRCode + "/GeraFilaPorAlunos";

                    // The body is a JSON array of the checked students' ra values; two checked
                    // students with ra 1 and 2 give [1,2] in their JSON form.
                    var buff = new StringContent(JsonConvert.SerializeObject(alunosSelecionados.Select(a => a.ra).ToList()), System.Text.Encoding.UTF8, "application/json");

                    HttpResponseMessage response = await client.PostAsync(url, buff);
                    // A non-2xx status throws into the catch. Of the 2xx codes, only 201 and 200
                    // change the screen.
                    response.EnsureSuccessStatusCode();
                    string content = await response.Content.ReadAsStringAsync();

                    if (response.StatusCode == HttpStatusCode.Created)
                    {
                        await DisplayAlert("Sucesso", "Tudo certo! Já notificamos a escola que você chegou. Só aguardar.", "OK");

                        stkJaSolicitado.Dispatcher.BeginInvokeOnMainThread(async () =>
                        {
                            stkJaSolicitado.IsVisible = true;
                            stkAlunos.IsVisible = false;
                        });
                    }

                    if (response.StatusCode == HttpStatusCode.OK)
                    {
                        // On 200 the server's own response text is shown as the message, and the
                        // view then switches to the already-requested panel.
                        await DisplayAlert("Aviso", content, "OK");
                        stkJaSolicitado.Dispatcher.BeginInvokeOnMainThread(async () =>
                        {
                            stkJaSolicitado.IsVisible = true;
                            stkAlunos.IsVisible = false;
                        });
                    }

                }
            }
            catch (Exception ex)
            {
                // Choosing "Tentar novamente" re-runs the whole handler without awaiting it, and
                // "Cancelar" stops.
                var b = await DisplayAlert("Aviso", $"Não conseguimos avisar a escola.", "Tentar novamente", "Cancelar");
                if (b == false) return;

                btnConfirmar_Clicked(this, EventArgs.Empty);
            }
        }

        void ByPassQRCodeTest_Tapped(object sender, System.EventArgs e)
        {
        }

        /// <summary>
        /// Tapping a student toggles its IsChecked. A selected item that is not a
        /// SelecionaAlunoModel makes aluno null, and the resulting exception is swallowed.
        /// </summary>
        void lstAlunos_SelectionChanged(object sender, Xamarin.Forms.SelectionChangedEventArgs e)
        {
            try
            {
                if (e.CurrentSelection.Any())
                {
                    var aluno = e.CurrentSelection[0] as SelecionaAlunoModel;
                    aluno.IsChecked = !aluno.IsChecked;
                }
            }
            catch (Exception ex)
            {
            }
        }

        /// <summary>
        /// Leaves onboarding and shows the scanner panel.
        /// </summary>
        void btnContinuar_Onboarding(object sender, EventArgs e)
        {
            stkOnBoarding.IsVisible = false;
            stkChamada.IsVisible = true;
        }

        protected override void OnAppearing()
        {
            // Onboarding is shown when Xamarin.Essentials reports the first launch of the current
            // build; otherwise the scanner panel is shown directly.
            stkOnBoarding.IsVisible = VersionTracking.IsFirstLaunchForCurrentBuild;
            stkChamada.IsVisible = !stkOnBoarding.IsVisible;
        }
    }
}
