/*
 * Groups small service contracts covering student card data and downloads, cookie clearing, the
 * database directory, GPS state and settings, and login with push-token registration and notice
 * queries.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Brivevio.Gestor.Forms.Interfaces
{
    public interface ICarteirinhaEscola
    {
        Task<Cursos> ObtemMatriculasAsync(string rmAluno, string senha, string token);
        /// <summary>
        /// Argument order differs from ObtemMatriculasAsync because senha comes before matricula
        /// here, so callers must match this order.
        /// </summary>
        Task<Carteirinha> ObtemCarteirinhaAsync(string senha, string matricula, string token);

        //Converte para Byte[]
        Task<byte[]> DownloadFileAsync(string matricula, string senha, string token, string tipo = "PDF");

        //Retorna QRCode
        Task<byte[]> DownloadQRCode(string url, string token);
    }

    public interface IClearCookies
    {
        void Clear();
    }

    public interface IDatabasePath
    {
        string DiretorioDb { get; }
    }

    public interface IGpsDependencyService
    {
        bool IsGpsTurnedOn();
        void OpenSettings();
    }

    public interface ILoginService
    {
        /// <summary>
        /// Takes both senha and pass, and TipoLogin selects Professor or Aluno.
        /// </summary>
        Task<login> EfetuaLoginAsync(string usuario, string senha, string pass, TipoLogin tipoLogin);
        Task<bool> RegisterTokenAsync(Usuario usuarioLogado);
        Task<bool> UnregisterTokenAsync(Usuario usuarioLogado);
        Task<string> GetQtdMensagemChatPorUsuario(Usuario usuarioLogado);
        Task<List<Notificacao>> GetAllAvisosAsync(Usuario usuarioLogado);
    }
}
