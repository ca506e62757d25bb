using System;
using System.Linq;
using Brivevio.Gestor.Forms;
using Brivevio.Gestor.Server;
using Xunit;

namespace Brivevio.Gestor.Tests
{
    /// <summary>The rules under login and home: the login service, the XML it reads, the saved accounts, the addresses, the encodings.</summary>
    public class LoginRulesTests
    {
        static Usuario Ana => new Usuario { Login = "1001", Senha = "ana123", Tipo = TipoLogin.Aluno };

        [Fact]
        public void The_login_service_reads_the_servers_xml_and_turns_refusals_into_plain_results()
        {
            using var phone = new TestPhone();
            var service = new LoginService();

            var login = service.EfetuaLoginAsync("1001", "ana123", "ana123", TipoLogin.Aluno).Result;
            Assert.True(login.authenticated);
            Assert.Equal("Ana Beatriz Souza", login.completeName);
            Assert.Equal("3", login.qtdMensagemChat);
            Assert.Equal(0x89, login.foto[0]);
            Assert.True(login.exibeCarteirinhaDigital);
            Assert.False(login.exibeIconeAppRetiradaAluno);
            Assert.Equal("2A", login.matriculas.Single().turmas.Single().turma);
            Assert.Null(login.errorMessage);

            // a student's login posted as Professor goes to colaborador.ge, where it is unknown
            var refused = service.EfetuaLoginAsync("1001", "ana123", "ana123", TipoLogin.Professor).Result;
            Assert.Equal("Unauthorized", refused.errorMessage);
            Assert.False(refused.authenticated);

            var wrong = new Usuario { Login = "1001", Senha = "errada", Tipo = TipoLogin.Aluno };
            Assert.Empty(service.GetAllAvisosAsync(wrong).Result);
            Assert.Equal("0", service.GetQtdMensagemChatPorUsuario(wrong).Result);
            Assert.False(service.RegisterTokenAsync(wrong).Result);
            Assert.False(service.UnregisterTokenAsync(wrong).Result);
            Assert.Throws<AggregateException>(() => service.EfetuaLoginAsync("1001", "", "", TipoLogin.Aluno).Result);
        }

        [Fact]
        public void The_account_list_updates_an_account_saved_again_and_marks_one_last_login()
        {
            using var phone = new TestPhone();
            var repository = new UsuarioRespository();

            repository.Insert(new Usuario { Login = "1001", Senha = "velha", NomeUsuario = "Ana", Tipo = TipoLogin.Aluno });
            repository.Insert(new Usuario { Login = "1001", Senha = "ana123", NomeUsuario = "Ana B", Tipo = TipoLogin.Aluno });
            repository.Insert(new Usuario { Login = "ana", Senha = "x", NomeUsuario = "Ana Prof", Tipo = TipoLogin.Professor });
            repository.Insert(new Usuario { Login = "ANA", Senha = "y", NomeUsuario = "Ana Prof 2", Tipo = TipoLogin.Professor });
            var contas = repository.ListarTodos();
            Assert.Equal(2, contas.Count);
            Assert.Equal("ana123", contas.Single(u => u.Tipo == TipoLogin.Aluno).Senha);
            Assert.Equal("ANA", contas.Single(u => u.Tipo == TipoLogin.Professor).Login);

            repository.SetUltimoLogin(contas[0]);
            repository.SetUltimoLogin(contas[1]);
            Assert.Equal(new[] { false, true }, repository.ListarTodos().Select(u => u.UltimoUsuarioLogado));
        }

        [Fact]
        public void Home_chat_and_logoff_addresses_carry_the_user_and_the_sha1_of_the_password()
        {
            using var phone = new TestPhone();
            var servico = phone.Settings.UrlService;
            var sha = "beec983e1d29e81bde7148cec004bbbc9e1034f5";
            var professor = new Usuario { Login = "prof.carla", Senha = "carla123", Tipo = TipoLogin.Professor };
            var shaProf = "8191102daf43b28ce60897470d36276afcf164fe";

            Assert.Equal(servico + "/login/logoff.ge", Helpers.getLogoffUrl());
            Assert.Equal($"{servico}/aluno/loginAuto.faces?ra=1001&senhaCodificada={sha}&app=1", Helpers.getHomeUrl(Ana));
            Assert.Equal($"{servico}/admin?usuario=prof.carla&senhaCodificada={shaProf}&app=1", Helpers.getHomeUrl(professor));
            Assert.Equal($"{servico}/aluno/loginAuto.faces?ra=1001&senhaCodificada={sha}&destino=chat&app=1", Helpers.getChatUrl(Ana));
            Assert.Equal($"{servico}/admin/chat?usuario=prof.carla&senhaCodificada={shaProf}&destino=&app=1", Helpers.getChatUrl(professor));
            Assert.Throws<Exception>(() => Helpers.getHomeUrl(null));
        }

        [Fact]
        public void The_login_encodings_are_what_the_server_opens()
        {
            Assert.Equal("1001", Cripto.AbreLogin(CryptHelper.AESCrypt("1001")));
            Assert.Equal("senha com espaço", Cripto.AbreLogin(CryptHelper.AESCrypt("senha com espaço")));
            Assert.Equal(Cripto.Sha1("ana123"), CryptHelper.CreateSha("ana123"));
            Assert.Equal("beec983e1d29e81bde7148cec004bbbc9e1034f5", CryptHelper.CreateSha("ana123"));
            Assert.Throws<Exception>(() => CryptHelper.AESCrypt(""));
            Assert.Throws<Exception>(() => CryptHelper.CreateSha(null));
        }
    }
}
