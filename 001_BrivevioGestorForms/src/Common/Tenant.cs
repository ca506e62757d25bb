/*
 * Holds one tenant's configuration: service and home-page URLs, theme, logo, description text,
 * push-license flag, brand colors, per-platform App Center keys and the username placeholder.
 * Every value is set once through the constructor and is read-only afterwards. The exceptions are
 * UseGPSLocation, which has a public setter, and the stored location, which SetDefaultLocation can
 * replace. The location comes from the Lat and Lon arguments, so a tenant built without them
 * reports latitude 0 and longitude 0.
 */
using Xamarin.Essentials;
using Xamarin.Forms;


namespace Brivevio.Gestor.Forms.Common
{ 
    public class Tenant : ITenant
    {
        Location PhysicalLocation;

        /// <summary>
        /// When the trailing optional arguments are omitted, the placeholder is "RM", GPS use is
        /// off and the coordinates are 0.0, 0.0.
        /// </summary>
        public Tenant(string nome, string endereco,   string urlService, string thema,
                      string nomeLogo, string uRLHomePage, string plataforma, string textoDescritivo, bool temLicensaPush,
                      Color primaryColor, Color secondaryColor, string appCenterKeyAndroid, string appCenterKeyiOS, string usuarioPlaceHolderText = "RM",
                      bool useGPSLocation = false, double Lat = 0.0, double Lon = 0.0
                      ) {
            Nome = nome;
            Endereco = endereco;
            UrlService = urlService;
            Thema = thema;
            NomeLogo = nomeLogo;
            URLHomePage = uRLHomePage;
            Plataforma = plataforma;
            TextoDescritivo = textoDescritivo;
            TemLicensaPush = temLicensaPush;
            PrimaryColor = primaryColor;
            SecondaryColor = secondaryColor;
            AppCenterKeyAndroid = appCenterKeyAndroid;
            AppCenterKeyiOS = appCenterKeyiOS;
            UseGPSLocation = useGPSLocation;
            UsuarioPlaceHolderText = usuarioPlaceHolderText;
            PhysicalLocation = new Location(Lat, Lon);
        }

        public string Nome { get; private set; }

        public string Endereco { get; private set; }

        public string UrlService { get; private set; }

        public string Thema { get; private set; }

        public string NomeLogo { get; private set; }

        public string URLHomePage { get; private set; }

        public string Plataforma { get; private set; }

        public string TextoDescritivo { get; private set; }

        public bool TemLicensaPush { get; private set; }

        public Color PrimaryColor { get; private set; }

        public Color SecondaryColor { get; private set; }

        public string AppCenterKeyAndroid { get; private set; }

        public string AppCenterKeyiOS { get; private set; }

        public string UsuarioPlaceHolderText { get; private set; }

        public bool UseGPSLocation { get; set; }

        /// <summary>
        /// Returns the stored Location instance itself rather than a copy.
        /// </summary>
        public Location GetLocation()
        {
            return PhysicalLocation;
        }
        /// <summary>
        /// Replaces the whole stored instance, so later GetLocation calls return this object
        /// instead of the one built from the constructor's coordinates.
        /// </summary>
        public void SetDefaultLocation(Location location) {
            PhysicalLocation = location;
        }

    }
}
