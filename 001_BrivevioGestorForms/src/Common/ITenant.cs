/*
 * Exposes read-only branding, service endpoint and platform settings for one tenant, together with
 * GPS behaviour where a location can be read and a default location supplied.
 */
using Xamarin.Essentials;
using Xamarin.Forms;

namespace Brivevio.Gestor.Forms.Common
{
    public interface ITenant
    {
        string Nome { get; }
        string Endereco { get; }
        string UrlService { get; }
        string Thema { get; }
        string NomeLogo { get; }
        string URLHomePage { get; }
        string Plataforma { get; }
        string TextoDescritivo { get; }

        bool TemLicensaPush { get; }
        /// <summary>
        /// Color here is Xamarin.Forms.Color, imported at the top of the file.
        /// </summary>
        Color PrimaryColor { get; }
        Color SecondaryColor { get; }

        //AppCenter
        string AppCenterKeyAndroid { get; }
        string AppCenterKeyiOS { get; }

        //Login Page
        string UsuarioPlaceHolderText { get; }

        //GPS
        bool UseGPSLocation { get; }
        Location GetLocation();

        void SetDefaultLocation(Location location);
    }
}
