using System;
using System.Collections.Generic;
using System.Globalization;
using Badge.Plugin.Abstractions;
using Brivevio.Gestor.Forms;
using Brivevio.Gestor.Forms.UserControls;
using Xamarin.Forms;
using Xunit;

namespace Brivevio.Gestor.Tests
{
    /// <summary>Chat, the unread count on the chat icon and the app badge, and the alerts.</summary>
    public class ChatAlertsTests
    {
        [Fact]
        public void Unread_messages_show_on_the_chat_icon_and_badge_and_the_chat_opens_for_the_user()
        {
            using var phone = new TestPhone();
            var home = phone.LogIn("1001", "ana123");
            Assert.Contains("imgChat: chat_feed.png", home);
            Assert.Contains("[badge] 3", home);

            var chat = phone.Run("tap imgChat");
            Assert.Contains("=== ChatViewPage \"Mensagem\"", chat);
            Assert.Contains("/aluno/loginAuto.faces?ra=1001&senhaCodificada=beec983e1d29e81bde7148cec004bbbc9e1034f5&destino=chat&app=1 200 \"Chat - Ana Beatriz Souza\"", chat);

            // the back button leaves the chat for home, and the app stays in front
            var back = phone.Run("back");
            Assert.Contains("=== HomePage", back);
            Assert.DoesNotContain("goes to the background", back);
        }

        [Fact]
        public void Alerts_come_from_the_server_show_their_details_and_a_link_opens_in_home()
        {
            using var phone = new TestPhone();
            phone.LogIn("1001", "ana123");

            var alertas = phone.Run("tap imgAlertas");
            Assert.Contains("=== AlertasPage \"Alertas (2)\"", alertas);

            // the account manager that home opens over it leaves the alerts where they were
            phone.Phone.Loop.Invoke(() => Helpers.HOME_PAGE.HeaderView_OnChangeAccountClicked());
            Assert.Contains("=== GerenciaContasPage", phone.Run("show"));
            Assert.Contains("=== AlertasPage \"Alertas (2)\"", phone.Run("tap Cancelar"));
            Assert.Contains("Label Reuniao de pais e mestres na sexta-feira as 19h, no auditorio.", alertas);
            Assert.Contains("Label 10/12/2026 19:00", alertas);

            Assert.Contains("!! alert \"Detalhes\": Nao havera aula na segunda-feira.  [OK]", phone.Run("choose lstNotificacoes 2"));
            phone.Run("answer OK");
            Assert.Contains("listNotificacoes 1001 -> 200", phone.Run("refresh lstNotificacoes"));
            Assert.Contains("[Mais infos] [OK]", phone.Run("choose lstNotificacoes 1"));

            var home = phone.Run("answer Mais infos");
            Assert.Contains("=== HomePage", home);
            Assert.Contains("/avisos/reuniao 200 \"Aviso - reuniao\"", home);

            // with the server out of reach, the page stops waiting and says so
            phone.Server.App.StopAsync().Wait();
            var semRede = phone.Run("tap imgAlertas");
            Assert.Contains("=== AlertasPage \"Todos Alertas\"", semRede);
            Assert.Contains("!! alert \"Aviso\": Não foi possível carregar os alertas.", semRede);
        }

        [Fact]
        public void A_user_without_alerts_is_told_there_are_none()
        {
            using var phone = new TestPhone();
            phone.LogIn("1002", "bruno123");

            var alertas = phone.Run("tap imgAlertas");
            Assert.Contains("=== AlertasPage \"Sem alertas\"", alertas);
            Assert.Contains("Label Não existem avisos", alertas);
        }

        sealed class RecordingBadge : IBadge
        {
            public readonly List<string> Calls = new List<string>();
            public void ClearBadge() => Calls.Add("clear");
            public void SetBadge(int badgeNumber) => Calls.Add(badgeNumber.ToString());
        }

        [Fact]
        public void The_unread_count_sets_or_clears_the_badge_and_NAO_USA_means_no_chat()
        {
            using var phone = new TestPhone();
            var badge = new RecordingBadge();
            DependencyService.RegisterSingleton<IBadge>(badge);

            var contador = new ContadorMensagemChatUsuario(new Usuario { Login = "1001", QtdMensagemChat = "2" });
            Assert.True(contador.TemRegistro());
            contador.AtualizaBadge("5");
            contador.AtualizaBadge("0");
            Assert.Equal(new[] { "5", "clear" }, badge.Calls);

            var semChat = new ContadorMensagemChatUsuario(new Usuario { Login = "resp.marcos", QtdMensagemChat = "NAO_USA" });
            Assert.True(semChat.Desligado());
            Assert.False(semChat.TemRegistro());
            semChat.AtualizaBadge("NAO_USA");
            Assert.Equal("clear", badge.Calls[^1]);
            Assert.Equal("0", new ContadorMensagemChatUsuario().ObtemQtdeChat().Result);
        }

        [Fact]
        public void The_chat_icon_is_hidden_for_NAO_USA_plain_for_none_and_marked_for_unread()
        {
            using var phone = new TestPhone();
            HeaderView header = null;
            Image chat = null;
            void Shows(string qtd, bool visible, string image)
            {
                phone.Phone.Loop.Invoke(() => header.SetUser(new Usuario { NomeUsuario = "X", QtdMensagemChat = qtd }));
                phone.Phone.Settle();
                Assert.Equal(visible, chat.IsVisible);
                Assert.Equal(image, ((FileImageSource)chat.Source).File);
            }
            phone.Phone.Loop.Invoke(() => chat = (header = new HeaderView()).FindByName<Image>("imgChat"));

            Shows("0", true, "chat.png");
            Shows("3", true, "chat_feed.png");
            Shows("NAO_USA", false, "chat_feed.png");
        }

        [Fact]
        public void The_notifications_xml_becomes_alerts_with_their_dates()
        {
            var avisos = Helpers.xmlDeserializer_Avisos(
                "<Notificacoes><Notificacao><Titulo>Prova</Titulo><Mensagem>Sexta</Mensagem>" +
                "<DataHora>2026-12-10T19:05:00</DataHora><URL>http://x/prova</URL></Notificacao><Notificacao><Titulo>B</Titulo></Notificacao></Notificacoes>");
            Assert.Equal(2, avisos.Count);
            Assert.Equal(new DateTime(2026, 12, 10, 19, 5, 0), avisos[0].DataHora);
            Assert.Equal("http://x/prova", avisos[0].URL);
            Assert.Empty(Helpers.xmlDeserializer_Avisos("<Notificacoes />"));
            Assert.ThrowsAny<InvalidOperationException>(() => Helpers.xmlDeserializer_Avisos("<Outro />"));

            var conversor = new DateTimeConveter();
            Assert.Equal("10/12/2026 19:05", conversor.Convert(avisos[0].DataHora, typeof(string), null, CultureInfo.InvariantCulture));
            Assert.Equal("", conversor.Convert(null, typeof(string), null, CultureInfo.InvariantCulture));
        }
    }
}
