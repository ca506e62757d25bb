using System.IO;
using System.Linq;
using System.Text;
using Brivevio.Gestor.Forms;
using Brivevio.Gestor.Forms.Services;
using Brivevio.Gestor.Forms.UserControls;
using Xamarin.Forms;
using Xunit;

namespace Brivevio.Gestor.Tests
{
    /// <summary>The student card from the header's icon, its download, and the services under it.</summary>
    public class CardTests
    {
        [Fact]
        public void The_card_shows_the_servers_data_flips_and_downloads_the_pdf_to_share()
        {
            using var phone = new TestPhone();
            phone.LogIn("1001", "ana123");

            var card = phone.Run("tap imgCarteirinha");
            Assert.Contains("=== CarteiraEstudandePage \"\"  bar #273D81  background #1F2D60", card);
            Assert.Contains("imgFoto: image (73 bytes)", card);
            Assert.Contains("txtNomeCompleto: Ana Beatriz Souza", card);
            Assert.Contains("txtUnidade: Unidade Centro", card);
            Assert.Contains("txtNomeCurso: Ensino Medio - 2o ano", card);
            Assert.Contains("titleTurma,txtTurma: TURMA 2A", card);
            Assert.Contains("titlePeriodo,txtPeriodo: PERÍODO Manha", card);
            Assert.Contains("titleCPF,txtCPF: CPF 123.456.789-00", card);
            Assert.Contains("titleSitu,txtSituacaoCurso: SITUAÇÃO ATIVO", card);
            Assert.Contains("titleRM,txtRMAlunoVerso: RM 1001", card);
            Assert.Contains("lblRodape: Valida ate 31/12/2026", card);
            Assert.Contains("QR code imgQrCode: \"" + phone.Settings.UrlService + "carteirinha/validar/501\"", card);
            Assert.Matches(@"lblDataHora: \d\d/\d\d/\d{4} \d\d:\d\d:\d\d", card);

            var back = phone.Run("tap btnQrCode");
            Assert.Contains("QR code imgQrCodeRA: \"1001\"", back);
            Assert.DoesNotContain("btnDownload", back);
            Assert.Contains("btnDownload", phone.Run("tap btnQrCode"));

            var shared = phone.Run("tap btnDownload");
            var pdf = Path.Combine(phone.Settings.DataFolder, "cache", "carteirinha Ensino Medio.pdf");
            Assert.Contains($"[share] Carteirinha Estudante: {Path.GetFullPath(pdf)}", shared);
            Assert.StartsWith("%PDF", Encoding.ASCII.GetString(File.ReadAllBytes(pdf), 0, 4));
            Assert.Contains("=== HomePage", phone.Run("tap btnFechar"));
        }

        [Fact]
        public void With_two_enrolments_one_is_chosen_a_download_only_card_shows_the_png_and_cancel_closes()
        {
            using var phone = new TestPhone();
            phone.LogIn("1002", "bruno123");

            Assert.Contains("!! choose \"Selecione um a opcão\": [Tecnico em Informatica - Modulo 2] [Ingles - Nivel 3] [Cancelar]", phone.Run("tap imgCarteirinha"));
            var semFoto = phone.Run("answer Tecnico em Informatica - Modulo 2");
            Assert.Contains("imgFoto: no_pic", semFoto);
            Assert.Contains("txtNomeCompleto: Bruno Lima", semFoto);
            Assert.Contains("background #7A1F3D", semFoto);
            phone.Run("tap btnFechar");

            phone.Run("tap imgCarteirinha");
            var png = phone.Run("answer Ingles - Nivel 3");
            Assert.Contains("GET /services/carteirinhadigital/rest/carteirinha PNG 602 -> 200", png);
            Assert.Matches(@"modeloCarteirinha: image \(\d+ bytes\)", png);
            Assert.Contains("background #1F2D60", png);
            Assert.DoesNotContain("btnQrCode", png);
            phone.Run("tap btnFechar");

            phone.Run("tap imgCarteirinha");
            Assert.Contains("=== HomePage", phone.Run("answer Cancelar"));
        }

        [Fact]
        public void A_server_error_is_reported_and_the_card_closes()
        {
            using var phone = new TestPhone();
            phone.LogIn("1001", "ana123");
            File.WriteAllText(phone.DataFile, "{ broken");

            var error = phone.Run("tap imgCarteirinha");
            Assert.Matches("GET /services/carteirinhadigital/rest/matriculascomcarteirinha .* -> 500", error);
            Assert.Contains("!! alert \"Aviso\": Aconteceu um erro ao tentar baixar a sua carteirinha.  [OK]", error);
            Assert.Contains("=== HomePage", phone.Run("answer OK"));
        }

        [Fact]
        public void The_new_card_page_when_opened_loads_and_fills_the_same_card()
        {
            using var phone = new TestPhone();
            phone.LogIn("1001", "ana123");

            phone.Phone.Loop.Invoke(() => Shell.Current.Navigation.PushModalAsync(new NovaCarteirinhaPage()));
            var card = phone.Run("show");
            Assert.Contains("=== NovaCarteirinhaPage", card);
            Assert.Contains("txtMatricula: 1001", card);
            Assert.Contains("txtNomeCompleto: Ana Beatriz Souza", card);
            Assert.Contains("txtNomeCurso: Ensino Medio - 2o ano", card);
            Assert.Contains("QR code imgQrCode: \"" + phone.Settings.UrlService + "carteirinha/validar/501\"", card);
            Assert.Contains("QR code imgQrCodeRA: \"1001\"", phone.Run("tap flipedView"));
        }

        [Fact]
        public void The_card_service_calls_the_servers_addresses_and_logs_in_again_when_its_token_is_stale()
        {
            using var phone = new TestPhone();
            phone.LogIn("1001", "ana123");
            var service = new CarteirinhaEscolarService();
            var senha = CryptHelper.CreateSha("ana123");
            var stale = Helpers.UsuarioLogado.TokenCarteirinha;

            var cursos = service.ObtemMatriculasAsync("1001", senha, stale).Result;
            Assert.Equal(501, cursos.dados.Single().idMatricula);
            var carteirinha = service.ObtemCarteirinhaAsync(senha, "501", "stale").Result;
            Assert.Equal("Ana Beatriz Souza", carteirinha.dados.dadosAluno.nome);
            Assert.StartsWith("%PDF", Encoding.ASCII.GetString(service.DownloadFileAsync("501", senha, "stale").Result, 0, 4));
            Assert.Equal(0x89, service.DownloadFileAsync("501", senha, "stale", "PNG").Result[0]);

            var log = phone.Run("show");
            Assert.Contains("GET /services/carteirinhadigital/rest/matriculascomcarteirinha -> 401", log);
            Assert.Contains("GET /services/carteirinhadigital/rest/matriculascomcarteirinha -> 200", log);
            Assert.Contains("GET /services/carteirinhadigital/rest/carteirinha PNG 501 -> 200", log);
            Assert.Equal(4, log.Split('\n').Count(l => l.Contains("loginXML 1001 -> 200")));

            // a wrong password is refused without WWW-Authenticate: no new login, the refusal is returned
            Assert.Null(service.ObtemCarteirinhaAsync("errada", "501", stale).Result);
            Assert.DoesNotContain("loginXML", phone.Run("show"));
        }
    }
}
