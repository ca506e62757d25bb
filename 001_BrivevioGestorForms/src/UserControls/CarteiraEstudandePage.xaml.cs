/*
 * Shows a student ID card for the logged-in user. The constructor starts loading on a background
 * task, which fetches the user's enrollments and lets the user pick one, or takes the only one. It
 * then fetches the card for that enrollment and, on the main thread, shows it in one of three
 * modes chosen by the card's visualiza and download flags. FillCarteirinha writes the card fields
 * and QR codes into the view and starts a one-second clock. Button_Clicked reuses the enrollment
 * and token stored during loading to download a PDF and share it, and TapGestureRecognizer_Tapped
 * flips the card between front and back.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using ImageCircle.Forms.Plugin.Abstractions;
using Brivevio.Gestor.Forms.Effects;
using Brivevio.Gestor.Forms.Interfaces;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Brivevio.Gestor.Forms.UserControls;

[XamlCompilation(XamlCompilationOptions.Compile)]
public partial class CarteiraEstudandePage : ContentPage
{
    /// <summary>
    /// Resolved in the constructor; the enrollment, card and file-download calls all go through it.
    /// </summary>
    private readonly ICarteirinhaEscola carteirinhaService;

    /// <summary>
    /// Set once a non-null card arrives; FillCarteirinha's QR closure reads its url instead of the
    /// doc parameter, so it must be assigned before FillCarteirinha runs.
    /// </summary>
    private Carteirinha _carteirinha;
    /// <summary>
    /// The enrollment chosen from the sheet; Button_Clicked reads its idMatricula and curso, so
    /// downloading depends on loading having set it.
    /// </summary>
    private Dado _cursoSelecionado;
    /// <summary>
    /// Cleared only in view-only mode (visualiza without download), so flipping back to the front
    /// doesn't bring the download button back.
    /// </summary>
    private bool _mostraDownload = true;
    /// <summary>
    /// Kept so Button_Clicked can pass the same token without going back to the logged-in user.
    /// </summary>
    private string _token;

    public CarteiraEstudandePage()
    {
        InitializeComponent();
        carteirinhaService = DependencyService.Get<ICarteirinhaEscola>();

        stkAguarde.IsVisible = true;

        // Both QR images render at 250 by 250, configured before any BarcodeValue is assigned.
        imgQrCode.BarcodeOptions = new ZXing.Common.EncodingOptions
        {
            Height = 250,
            Width = 250
        };

        imgQrCodeRA.BarcodeOptions = new ZXing.Common.EncodingOptions
        {
            Height = 250,
            Width = 250
        };

        // Loading runs off the UI thread, which is why every view change inside LoadCarteirinhas
        // is marshalled with BeginInvokeOnMainThread.
        Task.Run(LoadCarteirinhas);
    }


    /// <summary>
    /// async void, so no exception reaches the caller; the outer catch alerts and closes the page
    /// instead.
    /// </summary>
    private async void LoadCarteirinhas()
    {
        try
        {
            var aluno = Helpers.UsuarioLogado;

            _token = aluno.TokenCarteirinha;


            // Service calls receive the SHA hash of the stored password; Button_Clicked recomputes
            // the same hash.
            var senhaSha1 = CryptHelper.CreateSha(Helpers.UsuarioLogado.Senha);


            var login = Helpers.UsuarioLogado.Login.ToUpper();

            var matriculas = await carteirinhaService.ObtemMatriculasAsync(login, senhaSha1, aluno.TokenCarteirinha);

            // Display strings for the choice sheet; the chosen string is later matched back to an
            // enrollment by its prefix.
            var arrayOfMatriculas = matriculas.dados.Select(a => a.CursoSerieformatado).ToArray();


            Device.BeginInvokeOnMainThread(async () =>
            {
                try
                {
                    lblTextoAguarde.Text = "Selecione uma opção abaixo";
                    wait.IsRunning = false;

                    var action = string.Empty;

                    // With one enrollment no sheet is shown; with none, FirstOrDefault yields null
                    // and the page is popped below.
                    if (arrayOfMatriculas.Count() > 1)
                    {
                        action = await DisplayActionSheet("Selecione um a opcão", "Cancelar", null, arrayOfMatriculas);
                    }
                    else
                    {
                        action = arrayOfMatriculas.FirstOrDefault();
                    }


                    // Null comes from an empty list or a dismissed sheet; "Cancelar" is the
                    // sheet's cancel button text.
                    if (string.IsNullOrEmpty(action) || action.Equals("Cancelar"))
                    {
                        await Shell.Current.Navigation.PopAsync();
                        return;
                    }

                    lblTextoAguarde.Text = "Gerando sua carteirinha";
                    wait.IsRunning = true;

                    // The text before the first hyphen, trimmed, is matched as a prefix of curso:
                    // choosing "Direito - 2ª série" gives the key "Direito", and the first
                    // enrollment whose curso starts with it is taken, so courses sharing that
                    // prefix resolve to the earliest one.
                    var matriculaSelecionada = matriculas.dados.FirstOrDefault(a => a.curso.StartsWith(action.Split('-')[0].Trim()));


                    // No match returns with the waiting text shown and the spinner running.
                    if (matriculaSelecionada == null)
                        return;

                    _cursoSelecionado = matriculaSelecionada;
                    var doc = await carteirinhaService.ObtemCarteirinhaAsync(senhaSha1,
                        matriculaSelecionada.idMatricula.ToString(), aluno.TokenCarteirinha);

                    if (doc == null)
                    {
                        lblTextoAguarde.Text = "Erro ao tentar obter a carteirinha";
                        wait.IsRunning = false;
                        return;
                    }

                    _carteirinha = doc;

                    // Card color from the server, with a fixed hex fallback; it tints the page
                    // background and the field titles.
                    var hexColor = doc.dados.corCarteirinha ?? "#1F2D60";

                    BackgroundColor = Color.FromHex(hexColor);
                    txtNomeCompleto.TextColor = txtUnidade.TextColor = txtNomeCurso.TextColor = Color.FromHex("#fff");

                    titleCPF.TextColor = titleNasci.TextColor = titlePeriodo.TextColor = titleRM.TextColor = titleSitu.TextColor = titleTurma.TextColor = Color.FromHex(hexColor);

                    // View-only shows the rendered card with the QR button and no download;
                    // download-only shows a server-rendered PNG instead; any other combination,
                    // both flags or neither, shows the rendered card with every button.
                    if (doc.dados.visualiza && !doc.dados.download)
                    {
                        FillCarteirinha(doc);
                        btnQrCode.IsVisible = true;
                        _mostraDownload = false;
                    }

                    else if (doc.dados.download && !doc.dados.visualiza)
                    {
                        try
                        {
                            var bytes =
                                await carteirinhaService.DownloadFileAsync(
                                    _cursoSelecionado.idMatricula.ToString(),
                                    senhaSha1, aluno.TokenCarteirinha, "PNG");

                            // The factory opens a fresh stream over the same bytes each time the
                            // image source is read.
                            var imageSource = ImageSource.FromStream(() => new MemoryStream(bytes));

                            stkAguarde.IsVisible = false;
                            modeloCarteirinha.Source = imageSource;
                        }
                        catch (Exception e)
                        {
                            await DisplayAlert("Aviso",
                                "Aconteceu um erro ao tentar baixar a sua carteirinha. Verifique sua conexão. Erro: " +
                                e.Message, "OK");
                        }

                        // Reached whether or not the PNG download threw, so the frame and buttons
                        // appear either way.
                        lblTextoAguarde.Text = string.Empty;
                        wait.IsRunning = false;
                        btnDownload.Margin = new Thickness(15, 0, 0, 5);
                        btnDownload.IsVisible = true;
                        frameModeloCarteirinha.BackgroundColor = Color.FromHex(hexColor);
                        frameModeloCarteirinha.IsVisible = true;
                        modeloCarteirinha.IsVisible = true;
                        btnFechar.IsVisible = true;
                    }
                    else
                    {
                        // Only this branch makes stkBodyCarteirinha visible itself before filling.
                        stkBodyCarteirinha.IsVisible = true;
                        btnDownload.IsVisible = true;
                        btnQrCode.IsVisible = true;
                        btnFechar.IsVisible = true;
                        FillCarteirinha(doc);
                    }
                }
                catch (Exception e)
                {
                    await DisplayAlert("Aviso",
                        "Aconteceu um erro ao tentar baixar a sua carteirinha. Verifique sua conexão. Erro: " +
                        e.Message, "OK");
                }
            });
        }
        catch (Exception e)
        {
            // Catches failures before the main-thread block, such as reading the user or fetching
            // enrollments.
            Device.BeginInvokeOnMainThread(async () =>
            {
                await DisplayAlert("Aviso",
                    "Aconteceu um erro ao tentar baixar a sua carteirinha.", "OK");

                await Shell.Current.Navigation.PopModalAsync();
            });
        }
    }

    /// <summary>
    /// Called from LoadCarteirinhas inside its main-thread block; a null doc leaves the view
    /// untouched.
    /// </summary>
    private void FillCarteirinha(Carteirinha doc)
    {
        try
        {
            if (doc == null)
                return;

            imgQrCode.Dispatcher.BeginInvokeOnMainThread(() =>
            { 
                imgQrCode.BarcodeValue = _carteirinha.dados.url;

                imgQrCode.IsVisible = true;
            });

            // The photo arrives as Base64; null or empty gives the no_pic placeholder, and
            // malformed Base64 throws into the catch below.
            var byteArray = string.IsNullOrEmpty(doc.dados.dadosAluno.foto) ? null : Convert.FromBase64String(doc.dados.dadosAluno.foto);

            if (byteArray == null)
            {
                imgFoto.Source = "no_pic";
            }
            else
            {


                Device.BeginInvokeOnMainThread(() =>
                {
                    imgFoto.Source = ImageSource.FromStream(() => new MemoryStream(byteArray));
                }
);
            }

            txtNomeCompleto.Text = doc.dados.dadosAluno.nome;

            txtUnidade.Text = doc.dados.dadosMatricula.unidadeEnsino;


            txtDataNascimento.Text = doc.dados.dadosAluno.nascimento;
            // Missing values get placeholders: "-" for CPF, "---" for situation, empty for RM.
            txtCPF.Text = doc.dados.dadosAluno.cpf ?? "-";
            txtNomeCurso.Text = doc.dados.dadosMatricula.curso + " - " + doc.dados.dadosMatricula.serie;
            txtTurma.Text = doc.dados.dadosMatricula.turma;
            txtPeriodo.Text = doc.dados.dadosMatricula.turno;
            imgQrCode.IsVisible = true;
            
            txtSituacaoCurso.Text = doc.dados.dadosMatricula.situacao?.ToUpper() ?? "---";
            txtRMAlunoVerso.Text = doc.dados.dadosMatricula.rm ?? "";

            lblRodape.Text = doc.dados.rodape;


            btnDownload.IsVisible = doc.dados.download;
            lblTextoAguarde.Text = "";

            // The second QR code encodes the same RM written to txtRMAlunoVerso.
            imgQrCodeRA.BarcodeValue = doc.dados.dadosMatricula.rm;


            wait.IsRunning = false;
            stkAguarde.IsVisible = false;

            // The callback repeats every second while it returns true and stops the timer once it
            // returns false.
            Device.StartTimer(TimeSpan.FromSeconds(1), () =>
            {
                lblDataHora.Dispatcher.BeginInvokeOnMainThread(() => { lblDataHora.Text = DateTime.Now.ToString("dd/MM/yyyy HH:mm:ss") ?? ""; });
                
                // The clock ticks while the card is open.
                return Shell.Current.Navigation.ModalStack.Contains(this);
            });
        }
        catch (Exception ex)
        {
            // Not awaited; the method returns while the alert shows.
            DisplayAlert("Aviso", "Aconteceu um erro ao tentar preencher a sua carteirinha. Erro: " + ex.Message, "OK");
        }
    }

    private void CloseForm_Tapped(object sender, EventArgs e)
    {
        // Not awaited; any navigation error is not observed here.
        Shell.Current.Navigation.PopAsync();
    }


    private async void Button_Clicked(object sender, EventArgs e)
    {
        try
        {
            btnDownload.IsEnabled = false;
            lblTextoAguarde.Text = "Baixando...Aguarde";
            wait.IsRunning = true;
            stkAguarde.IsVisible = true;

            var senhaSha1 = CryptHelper.CreateSha(Helpers.UsuarioLogado.Senha);

            var bytes = await carteirinhaService.DownloadFileAsync(_cursoSelecionado.idMatricula.ToString(), senhaSha1,
                _token, "PDF");

            // Splitting on invalid file-name characters and joining with underscores replaces each
            // such character, so a curso of "A/B" becomes "carteirinha A_B.pdf" where '/' is
            // invalid.
            var fileName = "carteirinha " + string.Join("_", _cursoSelecionado.curso.Split(Path.GetInvalidFileNameChars())) + ".pdf";

            var localFilePath = Path.Combine(FileSystem.CacheDirectory, fileName);

            // Overwrites any earlier file of the same name in the cache directory.
            File.WriteAllBytes(localFilePath, bytes);

            wait.IsRunning = false;
            stkAguarde.IsVisible = false;
            lblTextoAguarde.Text = string.Empty;
            btnDownload.IsEnabled = true;

            // Busy state is cleared before sharing so the page is usable while the sheet is open;
            // finally repeats the reset for the error path.
            await Share.RequestAsync(new ShareFileRequest
            {
                Title = "Carteirinha Estudante",
                File = new ShareFile(localFilePath)
            });
        }
        catch (Exception ex)
        {
            await DisplayAlert("Aviso",
                "Erro ao tentar baixar sua carteirinha. Tente novamente!" + ex.Message, "OK");
        }
        finally
        {
            wait.IsRunning = false;
            stkAguarde.IsVisible = false;
            lblTextoAguarde.Text = string.Empty;
            btnDownload.IsEnabled = true;
        }
    }

    private void TapGestureRecognizer_Tapped(object sender, EventArgs e)
    {
        // The back side hides download and shows a back-arrow icon on the QR button; the front
        // restores the QR icon.
        flipedView.Dispatcher.BeginInvokeOnMainThread(() =>
        { 
            flipedView.IsFlipped = !flipedView.IsFlipped;

            if (flipedView.IsFlipped)
            {
                btnDownload.IsVisible = false;

                if (btnQrCode.Content is Image imgBack)
                    imgBack.Source = ImageSource.FromFile("arrowBack");
            }
            else
            {
                // Download reappears only if view-only mode didn't clear _mostraDownload.
                if (_mostraDownload)
                    btnDownload.IsVisible = true;

                if (btnQrCode.Content is Image imgQr)
                    imgQr.Source = ImageSource.FromFile("qrcode");
            }
        });
    }
}
