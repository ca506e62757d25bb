/*
 * Fetches a student's digital school card data and files from the current tenant's service base
 * URL. Each method builds a REST URL with escaped query values and passes it with the token to
 * HttpRequestHelper. It then returns the raw bytes or deserializes the JSON text with
 * Newtonsoft.Json. Exceptions are rethrown unchanged to the caller.
 */
using System;
using System.Threading.Tasks;
using Newtonsoft.Json;
using Brivevio.Gestor.Forms.Interfaces;

namespace Brivevio.Gestor.Forms.Services
{
    public class CarteirinhaEscolarService : ICarteirinhaEscola
    {
        public CarteirinhaEscolarService()
        {
        }
        public async Task<byte[]> DownloadFileAsync(string matricula, string senha, string token, string tipo = "PDF")
        {
            try
            {
                // A null matricula, senha or tipo is sent as an empty query value, and tipo
                // defaults to PDF. The path is appended with no separator, so UrlService must end
                // in '/' for this URL to be well formed.
                return await HttpRequestHelper.DownloadBinary(App.CurrentTenant.UrlService + $"services/carteirinhadigital/rest/carteirinha?matricula={Uri.EscapeDataString(matricula ?? string.Empty)}&senha={Uri.EscapeDataString(senha ?? string.Empty)}&tipo={Uri.EscapeDataString(tipo ?? string.Empty)}", token);
            }
            
            catch (Exception)
            {
                throw;
            }
        }
        public async Task<byte[]> DownloadQRCode(string url, string token)
        {
            try
            {
                // The url is inserted as-is after a '/' separator, so it must already be a
                // relative path with any needed escaping applied.
                return await HttpRequestHelper.DownloadBinary($"{App.CurrentTenant.UrlService}/{url}", token);
            }

            catch (Exception)
            {
                throw;
            }
        }
        public async Task<Carteirinha> ObtemCarteirinhaAsync(string senha, string matricula, string token)
        {
            try
            {
                return JsonConvert.DeserializeObject<Carteirinha>(await HttpRequestHelper.getWebString(App.CurrentTenant.UrlService + $"services/carteirinhadigital/rest/matriculacomcarteirinha?matricula={Uri.EscapeDataString(matricula ?? string.Empty)}&senha={Uri.EscapeDataString(senha ?? string.Empty)}", token));
            }
            catch (Exception)
            {
                throw;
            }

        }
        public async Task<Cursos> ObtemMatriculasAsync(string rmAluno, string senha, string token)
        {
            try
            {
                // ToUpper is called on rmAluno, so it must be non-null. The value is upper-cased
                // before escaping, so "ab12" is sent as "AB12".
                var resp = await HttpRequestHelper.getWebString(App.CurrentTenant.UrlService + $"services/carteirinhadigital/rest/matriculascomcarteirinha?senha={Uri.EscapeDataString(senha ?? string.Empty)}&rmlogado={Uri.EscapeDataString(rmAluno.ToUpper())}", token);
                // A null or empty body returns null instead of a Cursos object, so callers have to
                // check for null.
                if (String.IsNullOrEmpty(resp))
                {
                    return null;
                }
                return JsonConvert.DeserializeObject<Cursos>(resp);
            }
            catch (Exception)
            {
                throw;
            }
        }
    }
}
