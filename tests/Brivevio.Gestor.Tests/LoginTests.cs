using Xunit;

namespace Brivevio.Gestor.Tests
{
    public class LoginTests
    {
        [Fact]
        public void A_student_logs_in_and_reaches_the_portal()
        {
            using var phone = new TestPhone();
            Assert.Contains("Entry txtUsuario: \"\" (placeholder RM)", phone.Run("show"));

            var home = phone.LogIn("1001", "ana123");

            Assert.Contains("=== HomePage \"Home\"  bar #273D81", home);
            Assert.Contains("lblName: Olá, Ana Beatriz Souza", home);
            Assert.Contains("200 \"Portal - Ana Beatriz Souza\"", home);
        }

        [Fact]
        public void A_wrong_password_shows_the_servers_refusal()
        {
            using var phone = new TestPhone();

            var screen = phone.LogIn("1001", "errada");

            Assert.Contains("=== LoginPage", screen);
            Assert.Contains("!! alert \"Aviso\": Unauthorized  [OK]", screen);
        }
    }
}
