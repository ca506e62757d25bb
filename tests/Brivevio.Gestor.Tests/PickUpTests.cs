using System;
using System.Text;
using Brivevio.Gestor.Forms;
using Brivevio.Gestor.Host;
using Brivevio.Gestor.Server;
using Newtonsoft.Json;
using Xunit;
using ZXing.Net.Mobile.Forms;

namespace Brivevio.Gestor.Tests
{
    /// <summary>A guardian announces a pick-up by scanning the school's QR code.</summary>
    public class PickUpTests
    {
        static string Qr(string tid, string origin) => Aes256CbcEncrypter.Encrypt(tid + ";" + origin);

        static TestPhone Guardian(Action<PhoneSettings> configure = null)
        {
            var phone = new TestPhone(configure);
            var home = phone.LogIn("resp.marcos", "marcos123", professor: true);
            Assert.Contains("imgQrCode: qrcode", home);
            Assert.DoesNotContain("imgChat", home);
            return phone;
        }

        [Fact]
        public void Scanning_the_schools_code_lists_the_children_and_confirming_queues_the_checked_ones()
        {
            using var phone = Guardian();
            Assert.Contains("Button Continuar", phone.Run("tap imgQrCode"));
            Assert.Contains("Camera zxing: scanning", phone.Run("tap Continuar"));

            var alunos = phone.Run("scan " + Qr("escola-centro", "portaria-principal"));
            Assert.Contains("Label Ana Beatriz Souza", alunos);
            Assert.Contains("Label Pedro Souza", alunos);
            Assert.Equal(2, alunos.Split("CheckBox [x]").Length - 1);
            // the list stays: the camera stops once the students are listed
            Assert.False(((ZXingScannerView)phone.Phone.Renderer.Top.FindByName("zxing")).IsScanning);
            Assert.Contains("CheckBox [ ]", phone.Run("choose lstAlunos 2"));

            var sucesso = phone.Run("tap CONFIRMAR");
            Assert.Contains("POST /api/QRCode/GeraFilaPorAlunos escola-centro [1001] -> 201", sucesso);
            Assert.Contains("!! alert \"Sucesso\": Tudo certo! Já notificamos a escola que você chegou. Só aguardar.", sucesso);
            Assert.Contains("Label Já notificamos a escola que você chegou.", phone.Run("answer OK"));

            phone.Steps("tap Fechar", "tap imgQrCode", "tap Continuar", "scan " + Qr("escola-centro", "portaria-principal"), "tap 9");
            var jaAvisado = phone.Run("tap CONFIRMAR");
            Assert.Contains("[1001] -> 200", jaAvisado);
            Assert.Contains("!! alert \"Aviso\": Os alunos selecionados ja estao na fila de saida.", jaAvisado);
        }

        [Fact]
        public void Codes_that_do_not_open_unknown_schools_and_guardians_without_children_there_are_refused()
        {
            using var phone = Guardian();
            phone.Steps("tap imgQrCode", "tap Continuar");

            Assert.Contains("!! alert \"Aviso\": Aconteceu um erro ao ler o QRCode: Error decrypting:", phone.Run("scan nao-e-um-qr"));
            Assert.Contains("Camera zxing: scanning", phone.Run("answer Tentar novamente"));
            Assert.Contains("!! alert \"Aviso\": QR Code não reconhecido.", phone.Run("scan " + Qr("escola-x", "portaria")));
            phone.Run("answer OK");
            var semFilhos = phone.Run("scan " + Qr("escola-norte", "portaria-norte"));
            Assert.Contains("solicitaSaida -> 404", semFilhos);
            Assert.Contains("!! alert \"Aviso\": O aluno selecionado ainda não foi encontrado no sistema da Escola Ágil.", semFilhos);
            Assert.Contains("Camera zxing: scanning", phone.Run("answer OK"));

            // closed while a scanned code is still being looked up
            phone.Phone.Loop.Invoke(() =>
            {
                Commands.Run(phone.Phone, "scan " + Qr("escola-centro", "portaria-principal"));
                Commands.Run(phone.Phone, "tap Fechar");
            });
            var fechado = phone.Run("show");
            Assert.Contains("solicitaSaida -> 200", fechado);
            Assert.Contains("=== HomePage", fechado);
            Assert.DoesNotContain("[app] unhandled", fechado);
        }

        [Fact]
        public void A_tenant_without_a_set_position_opens_the_page_from_the_coordinates_it_was_built_with()
        {
            using var phone = Guardian(s => s.Tenant = "Tenant_Belralin");
            var pagina = phone.Run("tap imgQrCode");
            Assert.Contains("=== SaidaQRCodePage", pagina);
            Assert.DoesNotContain("[app] unhandled", pagina);
        }

        [Theory]
        [InlineData("none", "all", "Não implementado para este Tenant", null)]
        [InlineData("off", "all", "É necessário habilitar sua localização.", "[settings] the location settings screen opens")]
        [InlineData("on", "StorageRead,StorageWrite", "O aplicativo não permissão de uso da sua localização.", "[settings] the app's settings screen opens")]
        public void Without_gps_or_location_permission_the_page_does_not_open(string gps, string permissions, string alert, string settings)
        {
            using var phone = Guardian(s => { s.Gps = gps; s.Permissions = permissions; });

            Assert.Contains($"!! alert \"Aviso\": {alert}", phone.Run("tap imgQrCode"));
            var depois = phone.Run("answer OK");
            Assert.Contains("=== HomePage", depois);
            if (settings != null)
                Assert.Contains(settings, depois);
        }

        [Fact]
        public void The_codes_encryption_round_trips_and_the_server_checks_its_mac()
        {
            var texto = Aes256CbcEncrypter.Encrypt("escola-centro;portaria-principal");
            Assert.NotEqual(texto, Aes256CbcEncrypter.Encrypt("escola-centro;portaria-principal"));
            Assert.Equal("escola-centro;portaria-principal", Aes256CbcEncrypter.Decrypt(texto));
            Assert.Equal("escola-centro;portaria-principal", Cripto.AbreQrCode(texto));
            Assert.Equal("tid;origin", Aes256CbcEncrypter.Decrypt(Cripto.FechaQrCode("tid;origin")));

            var campos = JsonConvert.DeserializeObject<System.Collections.Generic.Dictionary<string, string>>(Encoding.UTF8.GetString(Convert.FromBase64String(texto)));
            campos["mac"] = new string('0', 64);
            var adulterado = Convert.ToBase64String(Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(campos)));
            Assert.Null(Cripto.AbreQrCode(adulterado));
            Assert.Null(Cripto.AbreQrCode("nao-e-um-qr"));
            Assert.Throws<Exception>(() => Aes256CbcEncrypter.Decrypt("nao-e-um-qr"));
        }
    }
}
