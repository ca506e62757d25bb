/*
 * Shows a student ID card for the logged-in user. The constructor shows the spinner, sizes both QR
 * codes, resolves the card service and starts LoadCarteirinhas on a background task.
 * LoadCarteirinhas fetches the user's enrollments, lets the user pick one when there are several,
 * and fetches that card. It then either fills the flippable card view or shows a downloaded PNG.
 * The chosen enrollment and the token stay in fields, so the PDF download button only works after
 * loading has chosen an enrollment. Every UI change made off the UI thread is marshalled back with
 * BeginInvokeOnMainThread.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using ImageCircle.Forms.Plugin.Abstractions;
using Brivevio;
using Brivevio.Gestor.Forms;
using Brivevio.Gestor.Forms.Interfaces;
using Brivevio.Gestor.Forms.Services;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.PlatformConfiguration;
using Xamarin.Forms.PlatformConfiguration.AndroidSpecific;
using Xamarin.Forms.Xaml;
using ZXing.Net.Mobile.Forms;
using ZXing;

namespace Brivevio.Gestor.Forms.UserControls
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class NovaCarteirinhaPage : ContentPage
    {
        /// <summary>
        /// Resolved once through DependencyService, so a platform implementation of
        /// ICarteirinhaEscola must be registered.
        /// </summary>
        private readonly ICarteirinhaEscola carteirinhaService;

        /// <summary>
        /// Set after the card is fetched; FillCarteirinha reads the QR url from this field rather
        /// than from its argument.
        /// </summary>
        private Carteirinha _carteirinha;
        /// <summary>
        /// The enrollment picked during loading, which supplies idMatricula and the course name to
        /// both download paths.
        /// </summary>
        private Dado _cursoSelecionado;
        /// <summary>
        /// Copied from the logged user so Button_Clicked can reuse it without reading the user
        /// again.
        /// </summary>
        private string _token;

        public NovaCarteirinhaPage()
        {
            InitializeComponent();

            // The spinner doubles as a busy flag: TapGestureRecognizer_Tapped refuses to flip the
            // card while it is running.
            wait.IsVisible = true;
            wait.IsRunning = true;

            // The front QR code is drawn at 150x150 and the back RA code at 250x250.
            imgQrCode.BarcodeOptions = new ZXing.Common.EncodingOptions
            {
                Height = 150,
                Width = 150
            };

            imgQrCodeRA.BarcodeOptions = new ZXing.Common.EncodingOptions
            {
                Height = 250,
                Width = 250
            };

            carteirinhaService = DependencyService.Get<ICarteirinhaEscola>();

            // Runs off the UI thread; because LoadCarteirinhas is async void, it catches its own
            // exceptions.
            Task.Run(() => LoadCarteirinhas());
        }

        /// <summary>
        /// Network calls run on the calling background thread, and all UI work is posted into one
        /// main-thread block with its own error handling.
        /// </summary>
        private async void LoadCarteirinhas()
        {
            try
            {
                var aluno = Helpers.UsuarioLogado;

                _token = aluno.TokenCarteirinha;

                // The password is sent as a SHA hash, and the same hash is reused for the card
                // request and the PNG download.
                var senhaSha1 = CryptHelper.CreateSha(Helpers.UsuarioLogado.Senha);

                string login = Helpers.UsuarioLogado.Login.ToUpper();

                var matriculas = await carteirinhaService
                    .ObtemMatriculasAsync(login, senhaSha1,
                    aluno.TokenCarteirinha);

                // These labels are shown in the action sheet, and the user's choice is matched
                // back to an enrollment by text.
                var arrayOfMatriculas = matriculas.dados
                     .Select(a => a.CursoSerieformatado)
                     .ToArray();

                Device.BeginInvokeOnMainThread(async () =>
                {
                    try
                    {
                        wait.IsRunning = false;

                        string action = string.Empty;

                        //se tiver mais que uma matricula então mostre o dialogo
                        if (arrayOfMatriculas.Count() > 1)
                        {
                            //Pergunte qual curso o aluno deseja ver
                            action = await DisplayActionSheet("Selecione um a opcão",
                                "Cancelar", null, arrayOfMatriculas);
                        }
                        else
                        {
                            // A single enrollment is picked without asking; with no enrollments
                            // this gives null, which leads to leaving the page below.
                            action = arrayOfMatriculas.FirstOrDefault();
                        }

                        stkBody.Opacity = 1;

                        //o aluno clicou em cancelar ou não selecionou nenhum
                        if (string.IsNullOrEmpty(action) || action.Equals("Cancelar"))
                        {
                            // Cancel, a dismissed sheet or an empty enrollment list all leave the
                            // page here.
                            await Shell.Current.Navigation.PopAsync();
                            return;
                        }
                        // The match uses the text before the first '-', trimmed: a label "Direito
                        // - 3 ano" gives "Direito", and the first enrollment whose curso starts
                        // with it is chosen.
                        wait.IsRunning = true;

                        //pega o aluno selecionado
                        var aluSelect = matriculas.dados.FirstOrDefault(a =>
                            a.curso.StartsWith(action.Split(new char[] { '-' })[0].Trim()));

                        if (aluSelect is null)
                            return;

                        _cursoSelecionado = aluSelect;

                        //carrega a carteirinha
                        Carteirinha doc = await carteirinhaService
                            .ObtemCarteirinhaAsync(senhaSha1, aluSelect.idMatricula.ToString(), aluno.TokenCarteirinha);

                        // A missing card stops the spinner and offers only the close button.
                        if (doc is null)
                        {
                            await DisplayAlert("Aviso", "Erro ao tentar obter a carteirinha", "OK");
                            wait.IsRunning = false;
                            //botçao fechar
                            btnFechar.IsVisible = true;
                            return;
                        }

                        // Must be stored before FillCarteirinha runs, because its QR callback
                        // reads this field.
                        _carteirinha = doc;

                        //seta a cor de fundo de acordo com a cor da faculdade
                        var corFundo = (doc.dados.corCarteirinha ?? "#d3d3d3");
                        // Falls back to light gray when the school has no card colour.
                        BackgroundColor = Color.FromHex(corFundo);

                        // View-only fills the card, download-only shows a server-rendered PNG, and
                        // both or neither fall through to filling the card.
                        if (doc.dados.visualiza && !doc.dados.download)
                        {
                            FillCarteirinha(doc);

                            //para aqui quando visualiza
                            return;
                        }
                        else if (doc.dados.download && !doc.dados.visualiza)
                        {
                            try
                            {
                                // The flippable card is hidden and a static image takes its place.
                                flipedView.IsVisible = false;

                                byte[] bytes = await carteirinhaService
                                .DownloadFileAsync(_cursoSelecionado.idMatricula.ToString(),
                                senhaSha1,
                                aluno.TokenCarteirinha,
                                "PNG");

                                // The factory creates a new stream each time the source is read,
                                // so the byte array can be decoded more than once.
                                var imageSource = ImageSource.FromStream(() => new MemoryStream(bytes));

                                modeloCarteirinha.Source = imageSource;
                            }
                            catch (Exception ex)
                            {
                                await DisplayAlert("Aviso",
                                "Aconteceu um erro ao tentar baixar a sua carteirinha. Verifique sua conexão. Erro: " + ex.Message, "OK");
                            }

                            // Reached on both success and failure, so the download and close
                            // buttons appear either way.
                            wait.IsRunning = false;
                            btnDownload.IsVisible = true;
                            modeloCarteirinha.IsVisible = true;

                            //botçao fechar
                            btnFechar.IsVisible = true;

                            return;
                        }
                        else
                        {
                            FillCarteirinha(doc);
                        }
                    }
                    catch (Exception ex)
                    {
                        //botçao fechar
                        btnFechar.IsVisible = true;

                        await DisplayAlert("Aviso",
                        "Aconteceu um erro ao tentar baixar a sua carteirinha. Verifique sua conexão. Erro: " + ex.Message, "OK");
                    }
                });

            }
            catch (Exception)
            {
                // Catches failures before the UI block, such as fetching enrollments; the user is
                // told, and the top modal page is closed.
                Device.BeginInvokeOnMainThread(async () =>
                {
                    await DisplayAlert("Aviso",
                    "Aconteceu um erro ao tentar baixar a sua carteirinha.", "OK");


                   btnFechar.IsVisible = true;

                     await Shell.Current.Navigation.PopModalAsync(true);

                    return;

                });
            }

        }

        /// <summary>
        /// Copies the card's student and enrollment fields into the front and back labels, then
        /// starts a one-second clock.
        /// </summary>
        private void FillCarteirinha(Carteirinha doc)
        {
            try
            {
                if (doc is null)
                    return;

                // Posted to the main thread because this method is also reached from the
                // main-thread block in LoadCarteirinhas.
                imgQrCode.Dispatcher.BeginInvokeOnMainThread(() =>
                {
                    imgQrCode.BarcodeValue = _carteirinha.dados.url;
                    imgQrCode.IsVisible = true;
                });

                txtMatricula.Text = doc.dados.dadosMatricula.rm;

                byte[] byteArray;

                // An empty photo uses the "no_pic" image; text that is not valid base64 throws and
                // is reported by the catch below.
                byteArray = string.IsNullOrEmpty(doc.dados.dadosAluno.foto)
                    ? null
                    : Convert.FromBase64String(doc.dados.dadosAluno.foto);

                if (byteArray is null)
                {
                    imgFoto.Source = "no_pic";
                    imgFotoVerso.Source = "no_pic";
                }
                else
                {
                    Device.BeginInvokeOnMainThread(()=>
                    {
                        // Both sides share one byte array, each with its own stream factory.
                        imgFoto.Source =   ImageSource.FromStream(() => new MemoryStream(byteArray));

                        imgFotoVerso.Source = ImageSource.FromStream(() => new MemoryStream(byteArray));

                        
                    });
                }

                txtNomeCompleto.Text = doc.dados.dadosAluno.nome;

                txtUnidade.Text = doc.dados.dadosMatricula.unidadeEnsino;

                txtDataNascimento.Text = doc.dados.dadosAluno.nascimento;

                // Missing CPF and status values are shown as "-" and "---" instead of blank
                // labels.
                txtCPF.Text = doc.dados.dadosAluno.cpf ?? "-";

                txtNomeCurso.Text = $"{doc.dados.dadosMatricula.curso} - " +
                     $"{doc.dados.dadosMatricula.serie}";

                txtTurma.Text = doc.dados.dadosMatricula.turma;

                txtPeriodo.Text = doc.dados.dadosMatricula.turno;
                imgQrCode.IsVisible = true;

                txtSituacaoCurso.Text = doc.dados.dadosMatricula.situacao
                    ?? "---";

                txtSituacaoCursoVerso.Text = doc.dados.dadosMatricula.situacao
                    ?? "---";

                txtRMAlunoVerso.Text = $"RM: {doc.dados.dadosMatricula.rm}";

                lblRodape.Text = doc.dados.rodape;

                // Here the download button follows the card's download flag, so cards with both
                // flags set can still be downloaded as PDF.
                btnDownload.IsVisible = doc.dados.download;

                txtNomeCompletoAlunoVerso.Text = doc.dados.dadosAluno.nome;

                // The back QR code encodes the rm value, while the front one encodes the card url.
                imgQrCodeRA.BarcodeValue = doc.dados.dadosMatricula.rm;

                wait.IsRunning = false;

                // The timer repeats while the callback returns true, so the clock stops once this
                // page is no longer in the modal stack.
                Device.StartTimer(TimeSpan.FromSeconds(1), () =>
                {
                    lblDataHora.Dispatcher.BeginInvokeOnMainThread(() =>
                    {
                        lblDataHora.Text = DateTime.Now.ToString("dd/MM/yyyy HH:mm:ss")
                    ?? "";
                    });
                    // The clock ticks while the card is open.
                    return Shell.Current.Navigation.ModalStack.Contains(this);
                });


            }
            catch (Exception ex)
            {
                // DisplayAlert is not awaited because this method is synchronous.
                DisplayAlert("Aviso", "Aconteceu um erro ao tentar preencher a sua carteirinha. Erro: " + ex.Message, "OK");
                return;
            }
            finally
            {
                // Runs on every exit, including the early return for a null card, so the close
                // button always appears.
                btnFechar.IsVisible = true;
            }

        }

        /// <summary>
        /// Flips the card between its two sides, but only once loading has finished.
        /// </summary>
        private void TapGestureRecognizer_Tapped(object sender, EventArgs e)
        {
            if (wait.IsRunning)
                return;

            flipedView.Dispatcher.BeginInvokeOnMainThread(() =>
            {
                flipedView.IsFlipped = !flipedView.IsFlipped;
            });
        }

        /// <summary>
        /// Both close handlers pop the top modal page with animation.
        /// </summary>
        private async void Close_Tapped(object sender, EventArgs e) => 
            await Shell.Current.Navigation.PopModalAsync(true);

       

        private async void CloseForm_Tapped(object sender, EventArgs e) => 
            await Shell.Current.Navigation.PopModalAsync(true);

        /// <summary>
        /// Downloads the card as a PDF into the cache folder and opens the system share sheet.
        /// </summary>
        private async void Button_Clicked(object sender, EventArgs e)
        {
            try
            {
                btnDownload.IsEnabled = false;

                lblBaixando.Text = "Baixando...Aguarde";

                wait.IsRunning = true;

                var senhaSha1 = CryptHelper.CreateSha(Helpers.UsuarioLogado.Senha);

                var bytes = await carteirinhaService
                    .DownloadFileAsync(_cursoSelecionado.idMatricula.ToString(),
                    senhaSha1,
                    _token,
                    "PDF");

                // Characters not allowed in file names split the course name and are replaced by
                // '_': "Curso A/B" becomes "carteirinha Curso A_B.pdf".
                var filename = "carteirinha " + string.Join("_", _cursoSelecionado.curso.Split(Path.GetInvalidFileNameChars())) + ".pdf";
                // The same course always maps to the same cache path, so a new download overwrites
                // the old file.
                var file = Path.Combine(FileSystem.CacheDirectory, filename);

                File.WriteAllBytes(file, bytes);
                wait.IsRunning = false;
                lblBaixando.Text = string.Empty;
                btnDownload.IsEnabled = true;

                await Share.RequestAsync(new ShareFileRequest
                {
                    Title = "Carteirinha Estudante",
                    File = new ShareFile(file)
                });

            }
            catch (Exception ex)
            {
                btnDownload.IsEnabled = true;
                await DisplayAlert("Aviso",
                    "Erro ao tentar baixar sua carteirinha. Tente novamente!" +
                    ex.Message, "OK");
            }
            finally
            {
                // Resets the label and re-enables the button on both the success and the error
                // path.
                lblBaixando.Text = string.Empty;
                btnDownload.IsEnabled = true;
            }

        }
    }
}
