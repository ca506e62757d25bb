/*
 * Sends credential-bearing POST requests to the current tenant's login service and turns the
 * replies into a login result, a notification list, a chat count string or a success flag. Each
 * public method except the constructor routes through DoRequest with its own action name. Callers
 * check only the HTTP status: a non-OK reply becomes an error login, an empty list, "0" or false,
 * while an OK body is deserialized or handed back. The requests block the calling thread, even in
 * the Task-returning methods.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Threading.Tasks;
using Brivevio.Gestor.Forms.Entidades;
using Brivevio.Gestor.Forms.Interfaces;
using Newtonsoft.Json;
using System.Net.Http;
using System.Xml.Serialization;

namespace Brivevio.Gestor.Forms
{
    public class LoginService : ILoginService
    {
        public LoginService()
        {
            
        }

        /// <summary>
        /// On a non-OK status, this returns a login whose errorMessage is the status name, for
        /// example "Unauthorized" for a 401. Otherwise the XML body is deserialized.
        /// </summary>
        public async Task<login> EfetuaLoginAsync(string usuario, string senha, string pass, TipoLogin tipoLogin)
        {
            (string, HttpStatusCode) resultado;
            login l = null;
            try
            {
                resultado = DoRequest(usuario, senha, senha, tipoLogin, "loginXML");
                if (resultado.Item2 != HttpStatusCode.OK)
                {
                    l = new login();
                    l.errorMessage = resultado.Item2.ToString();
                    return l;
                }                    
                
                return Helpers.xmlDeserializer_Login(resultado.Item1);                                
            }
            catch (Exception ex)
            {
                throw ex;
            }            
        }

        /// <summary>
        /// A non-OK status yields an empty list instead of an exception. An OK body goes to the
        /// notification XML deserializer.
        /// </summary>
        public async Task<List<Notificacao>> GetAllAvisosAsync(Usuario usuarioLogado)
        {
            (string, HttpStatusCode) resultado;
            try
            {
                resultado = DoRequest(usuarioLogado.Login, usuarioLogado.Senha, usuarioLogado.Senha, usuarioLogado.Tipo, "listNotificacoes");
                if (resultado.Item2 != HttpStatusCode.OK)
                    return new List<Notificacao>();

                return Helpers.xmlDeserializer_Avisos(resultado.Item1);
            }
            catch (Exception ex)
            {
                throw ex;
            }            
        }        

        /// <summary>
        /// The raw response body is returned unparsed as the count, or "0" on a non-OK status. The
        /// work runs synchronously and is then wrapped in a completed Task.
        /// </summary>
        public Task<string> GetQtdMensagemChatPorUsuario(Usuario usuarioLogado)
        {
            (string, HttpStatusCode) resultado;
            resultado = DoRequest(usuarioLogado.Login, usuarioLogado.Senha, usuarioLogado.Senha, usuarioLogado.Tipo, "countMensagensChat");
            if (resultado.Item2 != HttpStatusCode.OK)
                return Task.FromResult("0");

            return Task.FromResult(resultado.Item1);
        }

        /// <summary>
        /// The result is true only for status 200, and the response body is ignored.
        /// </summary>
        public Task<bool> RegisterTokenAsync(Usuario usuarioLogado)
        {
            (string, HttpStatusCode) resultado;
            resultado = DoRequest(usuarioLogado.Login, usuarioLogado.Senha, usuarioLogado.Senha, usuarioLogado.Tipo, "registerMobile");
            if (resultado.Item2 != HttpStatusCode.OK)
                return Task.FromResult(false);

            return Task.FromResult(true);
        }

        /// <summary>
        /// As with registration, only status 200 gives true.
        /// </summary>
        public Task<bool> UnregisterTokenAsync(Usuario usuarioLogado)
        {
            (string, HttpStatusCode) resultado;
            resultado = DoRequest(usuarioLogado.Login, usuarioLogado.Senha, usuarioLogado.Senha, usuarioLogado.Tipo, "unregisterMobile");
            if (resultado.Item2 != HttpStatusCode.OK)
                return Task.FromResult(false);

            return Task.FromResult(true);
        }


        /// <summary>
        /// Each call creates a new HttpClient and disposes of it afterwards. Trim on a null user
        /// name or password throws NullReferenceException.
        /// </summary>
        private (string, HttpStatusCode) DoRequest(string usuario, string senha, string pass, TipoLogin tipoLogin, string action)
        {
            try
            {
                using (HttpClient client = new HttpClient())
                {
                    // The password goes out twice: as a SHA hash in senha and as AES ciphertext in
                    // pass.
                    LoginModel login = new LoginModel
                    {
                        usuario = CryptHelper.AESCrypt(usuario.Trim()),
                        senha = CryptHelper.CreateSha(senha.Trim()),
                        pass = CryptHelper.AESCrypt(senha.Trim()),
                        action = action,
                        token = Helpers.TOKEN,
                        foto = "1"
                    };

                    // Any login type other than Aluno maps to colaborador.ge.
                    string user_method = tipoLogin == TipoLogin.Aluno ? "aluno.ge" : "colaborador.ge";

                    // With tipoLogin Aluno, the URI is UrlService followed by "/login/aluno.ge".
                    string uri = App.CurrentTenant.UrlService + "/login" + "/" + user_method;
                    // GetAwaiter().GetResult() blocks until the response arrives and rethrows
                    // failures directly rather than wrapped in an AggregateException.
                    HttpResponseMessage result = client.PostAsync(uri, new StringContent(JsonConvert.SerializeObject(login))).GetAwaiter().GetResult();

                    // The body is read for every status, but callers use it only when the status
                    // is OK.
                    return (result.Content.ReadAsStringAsync().GetAwaiter().GetResult(), result.StatusCode);
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
    }
}
