using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Threading.Tasks;

using Brivevio.Gestor.Forms.Interfaces;

using Xamarin.Forms;

namespace Brivevio.Gestor.Forms
{
    public static class HttpRequestHelper
    {
        public static async Task<byte[]> DownloadBinary(string url, string token = null)
        {
            try 
            { 
                using (var client = new HttpClient())
                {
                    if (!string.IsNullOrEmpty(token))
                    {
                        client.DefaultRequestHeaders.TryAddWithoutValidation("Content-Type", "application/pdf;charset=UTF-8");
                        client.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Bearer", token);
                    }

                    var response = await client.GetAsync(url);
                    if (!response.IsSuccessStatusCode && response.Headers.Contains("WWW-Authenticate") && response.Headers.TryGetValues("WWW-Authenticate", out IEnumerable<string> output))
                    {
                        var login = await DependencyService.Get<ILoginService>().EfetuaLoginAsync(Helpers.UsuarioLogado.Login.ToUpper(), Helpers.UsuarioLogado.Senha, Helpers.UsuarioLogado.Senha, TipoLogin.Aluno);
                        if (!string.IsNullOrEmpty(token))
                        {
                            client.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Bearer", login.tokenCarteirinhaDigital);
                        }

                        response = await client.GetAsync(url);
                    }

                    return await response.Content.ReadAsByteArrayAsync();

                }
            }
            catch(HttpRequestException)
            {
            }

            return null;
        }

        public static async Task<string> getWebString(string url, string token=null)
		{
			try
			{
				using (var client = new HttpClient())
				{
					if (!string.IsNullOrEmpty(token))
					{
						client.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Bearer", token);
					}

					var response = await client.GetAsync(url);

					if (response.Headers.TryGetValues("WWW-Authenticate", out IEnumerable<string> output))
                    {
						var login = await DependencyService.Get<ILoginService>().EfetuaLoginAsync(Helpers.UsuarioLogado.Login.ToUpper(), Helpers.UsuarioLogado.Senha, Helpers.UsuarioLogado.Senha, TipoLogin.Aluno);
						if (!string.IsNullOrEmpty(token))
						{
							client.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Bearer", login.tokenCarteirinhaDigital);
						}

						response = await client.GetAsync(url);
					}

						
					return await response.Content.ReadAsStringAsync();
				}
			}
			catch (Exception)
			{				
			}

			return string.Empty;
		}
	}
}
