using System;
using System.Net;
using System.Xml;
using System.Xml.Serialization;
using System.Collections.Generic;
using System.IO;
using Xamarin.Forms;
using Xamarin.Essentials;
using System.Globalization;

namespace Brivevio.Gestor.Forms
{
	public static class Helpers
	{
		public static Usuario UsuarioLogado;
        public static string URL_ABRIR_PUSH { get; set; }
        public static bool MENSAGEM_FORCA_LOGIN;
		public static HomePage HOME_PAGE;

		public static string getLogoffUrl()
		{
			return string.Format("{0}/login/logoff.ge", App.CurrentTenant.UrlService);
		}

		public static string getHomeUrl(Usuario usuario)
		{
			if (usuario == null) { throw new System.Exception("Você esta tentando entrar com um usuário inválido."); }
			var urlAccess = usuario.Tipo == TipoLogin.Aluno ? "/aluno/loginAuto.faces?" : "/admin?";
            var corpo = usuario.Tipo == TipoLogin.Aluno ? "ra" : "usuario";
            var pass = CryptHelper.CreateSha(usuario.Senha);
            var url = String.Format("{0}{1}={2}&senhaCodificada={3}&app=1", urlAccess, corpo, usuario.Login, pass);
			return App.CurrentTenant.UrlService + url;
		}

		public static string getChatUrl(Usuario usuario)
		{
			if (usuario == null) { throw new System.Exception("Você esta tentando entrar com um usuário inválido."); }
			var urlAccess = usuario.Tipo == TipoLogin.Aluno ? "/aluno/loginAuto.faces?" : "/admin/chat?";
			var corpo = usuario.Tipo == TipoLogin.Aluno ? "ra" : "usuario";
			var pass = CryptHelper.CreateSha(usuario.Senha);
			var destino = usuario.Tipo == TipoLogin.Aluno ? "chat" : "";
			var url = String.Format("{0}{1}={2}&senhaCodificada={3}&destino={4}&app=1", urlAccess, corpo, usuario.Login, pass, destino);
			return App.CurrentTenant.UrlService + url;
		}

		public static string getUrlAvisos(Usuario usuario)
		{
			var urlAccess = usuario.Tipo == TipoLogin.Aluno ? "/aluno.ge" : "/colaborador.ge";
			var corpo = usuario.Tipo == TipoLogin.Aluno ? "ra" : "usuario";
			var pass = CryptHelper.CreateSha(usuario.Senha);
			var tokenInfo = WebUtility.UrlEncode(TOKEN);
			var url = String.Format("/login{0}?action=listNotificacoes&{1}={2}&senha={3}&token={4}&plataforma={5}", urlAccess, corpo, usuario.Login, pass, tokenInfo, App.CurrentTenant.Plataforma);
			return App.CurrentTenant.UrlService + url;
		}

		public static login xmlDeserializer_Login(string xml)
		{
			try
			{
				login listaLogados = null;
				using (StringReader reader = new StringReader(xml))
				using (XmlReader xmlReader = XmlReader.Create(reader, new XmlReaderSettings { DtdProcessing = DtdProcessing.Ignore, XmlResolver = null }))
				{
					XmlSerializer deser = new XmlSerializer(typeof(login));
					listaLogados = (login)deser.Deserialize(xmlReader);
				}

				return listaLogados;

			}
			catch (Exception ex)
			{
				throw ex;
			}
		}

		public static List<Notificacao> xmlDeserializer_Avisos(string xml)
		{
			try
			{
				List<Notificacao> listaAvisos = null;
				XmlRootAttribute xRoot = new XmlRootAttribute();
                xRoot.ElementName = "Notificacoes";
                xRoot.IsNullable = true;
                using (StringReader reader = new StringReader (xml))
				using (XmlReader xmlReader = XmlReader.Create(reader, new XmlReaderSettings { DtdProcessing = DtdProcessing.Ignore, XmlResolver = null }))
				{
                    XmlSerializer deser = new XmlSerializer(typeof(List<Notificacao>), xRoot);
					listaAvisos = (List<Notificacao>)deser.Deserialize(xmlReader);
				}

				return listaAvisos;

			}
			catch (Exception ex)
			{
				throw ex;
			}
		}

		public static Color InverseColor(string hexcolor)
		{
			// Ajust-Param
			var hex = hexcolor.Replace("#", "");
			bool is6digit = hex.Length > 3;
			// Read-RGB
			var r = is6digit ? int.Parse(hex.Substring(0, 2), NumberStyles.HexNumber) : int.Parse(hex.Substring(0, 1), NumberStyles.HexNumber) * 17;
			var g = is6digit ? int.Parse(hex.Substring(2, 2), NumberStyles.HexNumber) : int.Parse(hex.Substring(1, 1), NumberStyles.HexNumber) * 17;
			var b = is6digit ? int.Parse(hex.Substring(4, 2), NumberStyles.HexNumber) : int.Parse(hex.Substring(2, 1), NumberStyles.HexNumber) * 17;
			// Invert-Param
			var ir = 255 - r;
			var ig = 255 - g;
			var ib = 255 - b;
			// Return-Invert
			return Color.FromRgb(ir, ig, ib);
		}

		public static string Luminosidade(string hexColor)
		{

			var hex = hexColor.Replace("#", "");
			bool is6digit = hex.Length > 3;
			// Read-RGB
			var r = is6digit ? int.Parse(hex.Substring(0, 2), NumberStyles.HexNumber) : int.Parse(hex.Substring(0, 1), NumberStyles.HexNumber) * 17;
			var g = is6digit ? int.Parse(hex.Substring(2, 2), NumberStyles.HexNumber) : int.Parse(hex.Substring(1, 1), NumberStyles.HexNumber) * 17;
			var b = is6digit ? int.Parse(hex.Substring(4, 2), NumberStyles.HexNumber) : int.Parse(hex.Substring(2, 1), NumberStyles.HexNumber) * 17;

			if (((r * 299) + (g * 587) + (b * 114)) / 1000 > 128)
			{
				return ChangeColorBrightness(Color.FromHex(hexColor), 0.4f).ToHex();
			}
			else
			{
				return ChangeColorBrightness(Color.FromHex(hexColor), 0.8f).ToHex();
			}
		}
		public static string Luminosidade(string hexColor, float amount)
		{
			var hex = hexColor.Replace("#", "");
			bool is6digit = hex.Length > 3;
			// Read-RGB
			var r = is6digit ? int.Parse(hex.Substring(0, 2), NumberStyles.HexNumber) : int.Parse(hex.Substring(0, 1), NumberStyles.HexNumber) * 17;
			var g = is6digit ? int.Parse(hex.Substring(2, 2), NumberStyles.HexNumber) : int.Parse(hex.Substring(1, 1), NumberStyles.HexNumber) * 17;
			var b = is6digit ? int.Parse(hex.Substring(4, 2), NumberStyles.HexNumber) : int.Parse(hex.Substring(2, 1), NumberStyles.HexNumber) * 17;

			if (((r * 299) + (g * 587) + (b * 114)) / 1000 > 128)
			{
				return ChangeColorBrightness(Color.FromHex(hexColor), amount).ToHex();
			}
			else
			{
				return ChangeColorBrightness(Color.FromHex(hexColor), amount).ToHex();
			}
		}


		public static string Luminosidade(string hexColor, float Light, float Dark)
		{
			var hex = hexColor.Replace("#", "");
			bool is6digit = hex.Length > 3;
			// Read-RGB
			var r = is6digit ? int.Parse(hex.Substring(0, 2), NumberStyles.HexNumber) : int.Parse(hex.Substring(0, 1), NumberStyles.HexNumber) * 17;
			var g = is6digit ? int.Parse(hex.Substring(2, 2), NumberStyles.HexNumber) : int.Parse(hex.Substring(1, 1), NumberStyles.HexNumber) * 17;
			var b = is6digit ? int.Parse(hex.Substring(4, 2), NumberStyles.HexNumber) : int.Parse(hex.Substring(2, 1), NumberStyles.HexNumber) * 17;

			if (((r * 299) + (g * 587) + (b * 114)) / 1000 > 128)
			{
				return ChangeColorBrightness(Color.FromHex(hexColor), Light).ToHex();
			}
			else
			{
				return ChangeColorBrightness(Color.FromHex(hexColor), Dark).ToHex();
			}
		}

		/// <summary>
		/// Creates color with corrected brightness.
		/// </summary>
		/// <param name="color">Color to correct.</param>
		/// <param name="correctionFactor">The brightness correction factor. Must be between -1 and 1. 
		/// Negative values produce darker colors.</param>
		/// <returns>
		/// Corrected <see cref="Color"/> structure.
		/// </returns>
		public static Color ChangeColorBrightness(Color color, float correctionFactor)
		{
			float red = (float)color.R;
			float green = (float)color.G;
			float blue = (float)color.B;

			if (correctionFactor < 0)
			{
				correctionFactor = 1 + correctionFactor;
				red *= correctionFactor;
				green *= correctionFactor;
				blue *= correctionFactor;
			}
			else
			{
				red = (255 - red) * correctionFactor + red;
				green = (255 - green) * correctionFactor + green;
				blue = (255 - blue) * correctionFactor + blue;
			}

			return Color.FromRgb((int)red, (int)green, (int)blue);
		}

        public static string TOKEN ="";
	}
}
