using System;
using System.Globalization;
using System.IO;
using System.Net;
using Brivevio.Gestor.Forms;
using Brivevio.Gestor.Forms.Interfaces;
using SQLite;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xunit;

namespace Brivevio.Gestor.Tests
{
    /// <summary>Start, login, home, forgot password, accounts, session expiry and push, as a user runs them.</summary>
    public class LoginTests
    {
        [Fact]
        public void Start_shows_the_tenants_login_then_home_for_the_last_user_and_the_account_manager_for_several()
        {
            using var phone = new TestPhone();
            Assert.Contains("=== LoginPage \"\"  bar #273D81", phone.Run("show"));
            phone.LogIn("1001", "ana123");

            phone.Relaunch();
            var home = phone.Run("show");
            Assert.Contains("=== HomePage \"Home\"", home);
            Assert.Contains("Olá, Ana Beatriz Souza", home);

            phone.Steps("tap switch_user.png", "tap Adicionar conta");
            phone.LogIn("1002", "bruno123");
            phone.Relaunch();
            var manager = phone.Run("show");
            Assert.Contains("=== GerenciaContasPage", manager);
            Assert.Contains("1001 - Ana Beatriz Souza", manager);
            Assert.Contains("1002 - Bruno Lima", manager);
        }

        [Fact]
        public void A_student_logs_in_and_reaches_the_portal()
        {
            // a phone set to Portuguese, as the school's users have it
            CultureInfo.DefaultThreadCurrentCulture = new CultureInfo("pt-BR");
            try
            {
                using var phone = new TestPhone();
                Assert.Contains("Entry txtUsuario: \"\" (placeholder RM)", phone.Run("show"));

                var home = phone.LogIn("1001", "ana123");

                // the tenant uses GPS: the position goes beside the address to open, not inside it
                Assert.Contains("/login/logoff.ge?url=" + WebUtility.UrlEncode(Helpers.getHomeUrl(Helpers.UsuarioLogado)) + "&app_lat=-23.1843&app_lon=-46.8542", home);
                Assert.Contains("GET /login/logoff.ge at -23.1843,-46.8542 -> 302", home);
                Assert.Contains("lblName: Olá, Ana Beatriz Souza", home);
                Assert.Contains("imgCarteirinha: credential", home);
                Assert.Contains("senhaCodificada=beec983e1d29e81bde7148cec004bbbc9e1034f5&app=1 200 \"Portal - Ana Beatriz Souza\"", home);
            }
            finally
            {
                CultureInfo.DefaultThreadCurrentCulture = null;
            }
        }

        [Fact]
        public void A_teacher_logs_in_as_professor_and_the_push_token_is_registered()
        {
            using var phone = new TestPhone();
            phone.Run("token push-123");

            Assert.Contains("Entry txtUsuario: \"\" (placeholder Usuário)", phone.Run("tap rdbProfessor"));
            var home = phone.LogIn("prof.carla", "carla123");

            Assert.Contains("POST /login/colaborador.ge loginXML prof.carla -> 200", home);
            Assert.Contains("200 \"Portal - Carla Mendes\"", home);
            Assert.DoesNotContain("imgCarteirinha", home);
            Assert.Equal("push-123", phone.Server.TokensPush["prof.carla"]);
        }

        [Fact]
        public void A_wrong_password_shows_the_servers_refusal_and_an_empty_one_sends_nothing()
        {
            using var phone = new TestPhone();

            var screen = phone.LogIn("1001", "errada");
            Assert.Contains("=== LoginPage", screen);
            Assert.Contains("!! alert \"Aviso\": Unauthorized  [OK]", screen);

            phone.Run("answer OK");
            var empty = phone.Steps("type txtSenha", "tap btnLogin");
            Assert.DoesNotContain("[server]", empty);
            Assert.DoesNotContain("!! alert", empty);
        }

        [Fact]
        public void Forgot_password_opens_the_servers_page_and_not_a_student_opens_the_tenants_site()
        {
            using var phone = new TestPhone();

            var page = phone.Run("tap Esqueci a senha");
            Assert.Contains("=== EsqueciSenhaPage \"Esqueci a Senha\"", page);
            Assert.Contains("/faces/aluno/cadastrarSenha.xhtml 200 \"Cadastrar senha\"", page);
            Assert.Contains("=== LoginPage", phone.Run("tap Cancelar"));

            Assert.Contains("[launcher] open http://www.vendor.example/", phone.Run("tap Não sou aluno"));
        }

        [Fact]
        public void A_password_changed_on_the_server_is_asked_again_and_then_home_loads()
        {
            using var phone = new TestPhone();
            phone.LogIn("1001", "ana123");
            File.WriteAllText(phone.DataFile, File.ReadAllText(phone.DataFile)
                .Replace("beec983e1d29e81bde7148cec004bbbc9e1034f5", CryptHelper.CreateSha("nova456")));

            phone.Relaunch();
            var login = phone.Run("wait 1.5");
            Assert.Contains("=== LoginPage", login);
            Assert.Contains("Entry txtUsuario: \"1001\"", login);

            var home = phone.Steps("type txtSenha nova456", "tap Entrar");
            Assert.Contains("=== HomePage \"Home\"", home);
            Assert.Contains($"senhaCodificada={CryptHelper.CreateSha("nova456")}&app=1 200 \"Portal - Ana Beatriz Souza\"", home);
        }

        [Fact]
        public void Accounts_are_switched_deleted_with_their_alerts_and_cancelled()
        {
            using var phone = new TestPhone();
            phone.LogIn("1001", "ana123");
            phone.Steps("tap switch_user.png", "tap Adicionar conta");
            phone.LogIn("prof.carla", "carla123", professor: true);
            Assert.Contains("=== HomePage", phone.Run("tap Cancelar"));

            phone.Steps("tap switch_user.png", "tap Selecionar#2");
            var switched = phone.Run("answer Sim");
            Assert.Contains("=== HomePage \"Home\"", switched);
            Assert.Contains("Olá, Carla Mendes", switched);
            Assert.Contains("200 \"Portal - Carla Mendes\"", switched);

            phone.Phone.Loop.Invoke(() => new Brivevio.Gestor.PCL.AlertaDao().Insert(new Alerta { Titulo = "t", Texto = "x", Destinatario = "1001" }));
            phone.Steps("tap switch_user.png", "tap remove#1");
            var removed = phone.Run("answer Sim");
            Assert.Contains("unregisterMobile 1001 -> 200", removed);
            Assert.Contains("=== HomePage \"Selecione uma conta\"", removed);
            Assert.Contains("html: Conta removida", removed);
            using (var db = new SQLiteConnection(Path.Combine(DependencyService.Get<IDatabasePath>().DiretorioDb, "Brivevio.db3")))
            {
                Assert.Equal(0, db.Table<Alerta>().Count(a => a.Destinatario == "1001"));
                Assert.Equal(new[] { "prof.carla" }, db.Table<Usuario>().ToList().ConvertAll(u => u.Login));
            }

            phone.Run("tap switch_user.png");
            Assert.Contains("=== HomePage", phone.Run("tap Cancelar"));
        }

        static void PauseMinutesAgo(int minutes) =>
            SecureStorage.SetAsync("PauseDate", DateTime.Now.AddMinutes(-minutes).ToString()).Wait();

        [Fact]
        public void A_session_resumed_after_15_minutes_expires_and_logs_in_again()
        {
            using var phone = new TestPhone();
            phone.LogIn("1001", "ana123");

            phone.Run("sleep");
            PauseMinutesAgo(14);
            Assert.DoesNotContain("!! alert", phone.Run("resume"));

            phone.Run("sleep");
            PauseMinutesAgo(15);
            Assert.Contains("!! alert \"Aviso\": Sessão expirada. Acesse novamente  [OK]", phone.Run("resume"));
            var again = phone.Run("answer OK");
            Assert.Contains("loginXML 1001 -> 200", again);
            Assert.Contains("=== HomePage \"Home\"", again);
        }

        [Fact]
        public void A_session_expired_with_several_accounts_opens_the_account_manager()
        {
            using var phone = new TestPhone();
            phone.LogIn("1001", "ana123");
            phone.Steps("tap switch_user.png", "tap Adicionar conta");
            phone.LogIn("1002", "bruno123");
            phone.Run("tap Cancelar");

            phone.Run("sleep");
            PauseMinutesAgo(20);
            phone.Run("resume");
            var manager = phone.Run("answer OK");
            Assert.Contains("=== GerenciaContasPage", manager);
            Assert.DoesNotContain("btnCancelar", manager);
        }

        [Fact]
        public void Opened_from_a_push_with_a_url_home_opens_it_through_the_logoff_page()
        {
            using var phone = new TestPhone();
            phone.LogIn("1001", "ana123");
            var url = phone.Settings.UrlService + "avisos/prova?turma=2A";

            phone.Settings.PushUrl = url;
            phone.Relaunch();
            var home = phone.Run("show");
            Assert.Contains("/login/logoff.ge?url=" + WebUtility.UrlEncode(url), home);
            Assert.Contains("\"Aviso - prova\"", home);
        }
    }
}
