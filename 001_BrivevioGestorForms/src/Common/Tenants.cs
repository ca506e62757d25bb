/*
 * Builds fixed per-school configuration objects for a multi-tenant Xamarin.Forms app. Each nested
 * static class keeps its own private constants and exposes one GetTenant factory that packs those
 * constants, the current platform name from Device.RuntimePlatform and two brand colors parsed by
 * Color.FromHex into a newly constructed Tenant, returned as ITenant. The classes share no state
 * and never call each other, and nothing is cached, so each call yields a separate object. Only
 * two factories do anything after construction: they set a default Location before returning.
 */
using Xamarin.Forms;
using Xamarin.Essentials;
namespace Brivevio.Gestor.Forms.Common
{
    /// <summary>
    /// The outer class holds no members of its own. It only groups the tenant classes, and picking
    /// a tenant means calling one nested class's GetTenant directly.
    /// </summary>
    public static class Tenants
    {
        /// <summary>
        /// Tenant_Escola_BrabeDor sets the pattern the other classes copy: private constants plus a
        /// one-line factory. The factories have no shared helper, so a change to the Tenant
        /// constructor's parameter list has to be made by hand in every class.
        /// </summary>
        public static class Tenant_Escola_BrabeDor
        {
            /// <summary>
            /// NAME is the first constructor argument. Const strings are inlined where they are
            /// used, so an edited value only takes effect after a rebuild.
            /// </summary>
            private const string NAME = "Unidade 01";
            /// <summary>
            /// The base address is passed third and ends with a slash. Every tenant's URL ends with
            /// the same path segment.
            /// </summary>
            private const string URL = "https://tenant01.saas.example/gestaoescolar/";
            private const string THEME = "Default";
            /// <summary>
            /// ENDERECO is declared after URL but passed second, ahead of it. Both are strings, so
            /// swapping them in the call would still compile and silently exchange the two values.
            /// </summary>
            private const string ENDERECO = "RUA A, ENDERECO B";
            /// <summary>
            /// The Android and iOS key constants go in as the 12th and 13th arguments, Android
            /// first. The factory passes both and does not pick one by platform.
            /// </summary>
            private const string APP_CENTER_KEY_ANDROID = "1";
            private const string APP_CENTER_KEY_IOS = "APP_CENTER_IOS_KEY_PLACEHOLDER";

            /// <summary>
            /// URL_HOME_PAGE is passed sixth, right after the logo file name. It is a separate
            /// address from URL and is passed exactly as written.
            /// </summary>
            private const string URL_HOME_PAGE = "https://www.school01.example/";

            /// <summary>
            /// Each call builds a fresh Tenant, so two calls return different instances with equal
            /// contents. Device.RuntimePlatform is read at call time, which gives the platform the
            /// app is running on rather than one fixed at build time.
            /// </summary>
            public static ITenant GetTenant()
            {

                // The arguments in order are NAME, ENDERECO, URL, THEME, logo file, URL_HOME_PAGE,
                // platform, an empty string, true, two colors, Android key, iOS key, the label
                // "RM", a flag and two doubles. FromHex reads "#000088" as red 0, green 0, blue
                // 136 (about 0.53 on the 0 to 1 scale) at full opacity, and the second color is
                // white.
                return new Tenant(NAME, ENDERECO, URL, THEME, "logo.png", URL_HOME_PAGE, Device.RuntimePlatform, "", true, Xamarin.Forms.Color.FromHex("#000088"), Xamarin.Forms.Color.FromHex("#FFFFFF"), APP_CENTER_KEY_ANDROID, APP_CENTER_KEY_IOS, "RM", false, 0d, 0d);
            }
        }

        /// <summary>
        /// Apart from its own NAME, URL and URL_HOME_PAGE, it passes the same arguments as
        /// Tenant_Escola_BrabeDor, including the #000088 and #FFFFFF pair. A color change for one
        /// of these two classes therefore has to be repeated in the other.
        /// </summary>
        public static class Tenant_Nortaria
        {
            private const string NAME = "Unidade 02";
            /// <summary>
            /// Like every URL constant, this is handed to the constructor as is. No trimming or
            /// checking happens in this file.
            /// </summary>
            private const string URL = "https://tenant02.saas.example/gestaoescolar/";
            private const string THEME = "Default";
            private const string ENDERECO = "RUA A, ENDERECO B";
            private const string APP_CENTER_KEY_ANDROID = "1";
            private const string APP_CENTER_KEY_IOS = "APP_CENTER_IOS_KEY_PLACEHOLDER";

            private const string URL_HOME_PAGE = "https://www.school02.example/";

            public static ITenant GetTenant()
            {

                // The flag and the two zero doubles are the values most tenants pass. They are not
                // followed by any SetDefaultLocation call.
                return new Tenant(NAME, ENDERECO, URL, THEME, "logo.png", URL_HOME_PAGE, Device.RuntimePlatform, "", true, Xamarin.Forms.Color.FromHex("#000088"), Xamarin.Forms.Color.FromHex("#FFFFFF"), APP_CENTER_KEY_ANDROID, APP_CENTER_KEY_IOS, "RM", false, 0d, 0d);
            }
        }

        /// <summary>
        /// Tenant_VallaVia introduces the #063F62 primary color, which FromHex reads as red 6,
        /// green 63, blue 98. Its URL_HOME_PAGE uses the http scheme and is passed unchanged.
        /// </summary>
        public static class Tenant_VallaVia
        {
            private const string NAME = "Unidade 03";
            private const string URL = "https://tenant03.saas.example/gestaoescolar/";
            private const string THEME = "Default";
            private const string ENDERECO = "RUA A, ENDERECO B";
            private const string APP_CENTER_KEY_ANDROID = "1";
            private const string APP_CENTER_KEY_IOS = "APP_CENTER_IOS_KEY_PLACEHOLDER";

            private const string URL_HOME_PAGE = "http://www.school03.example/";

            public static ITenant GetTenant()
            {

                // The secondary color stays #FFFFFF, so only the first color argument differs from
                // the two classes above.
                return new Tenant(NAME, ENDERECO, URL, THEME, "logo.png", URL_HOME_PAGE, Device.RuntimePlatform, "", true, Xamarin.Forms.Color.FromHex("#063F62"), Xamarin.Forms.Color.FromHex("#FFFFFF"), APP_CENTER_KEY_ANDROID, APP_CENTER_KEY_IOS, "RM", false, 0d, 0d);
            }
        }

        /// <summary>
        /// Tenant_VelraTro matches Tenant_VallaVia argument for argument except for the identity
        /// constants. It also uses the #063F62 and #FFFFFF colors.
        /// </summary>
        public static class Tenant_VelraTro
        {
            private const string NAME = "Unidade 04";
            private const string URL = "https://tenant04.saas.example/gestaoescolar/";
            private const string THEME = "Default";
            private const string ENDERECO = "RUA A, ENDERECO B";
            private const string APP_CENTER_KEY_ANDROID = "1";
            private const string APP_CENTER_KEY_IOS = "APP_CENTER_IOS_KEY_PLACEHOLDER";

            private const string URL_HOME_PAGE = "https://www.school04.example/";

            public static ITenant GetTenant()
            {

                return new Tenant(NAME, ENDERECO, URL, THEME, "logo.png", URL_HOME_PAGE, Device.RuntimePlatform, "", true, Xamarin.Forms.Color.FromHex("#063F62"), Xamarin.Forms.Color.FromHex("#FFFFFF"), APP_CENTER_KEY_ANDROID, APP_CENTER_KEY_IOS, "RM", false, 0d, 0d);
            }
        }

        /// <summary>
        /// Tenant_CylaVia's primary is #2A3980, which parses to red 42, green 57, blue 128.
        /// Everything else follows the default pattern.
        /// </summary>
        public static class Tenant_CylaVia
        {
            private const string NAME = "Unidade 05";
            private const string URL = "https://tenant05.saas.example/gestaoescolar/";
            private const string THEME = "Default";
            private const string ENDERECO = "RUA A, ENDERECO B";
            private const string APP_CENTER_KEY_ANDROID = "1";
            private const string APP_CENTER_KEY_IOS = "APP_CENTER_IOS_KEY_PLACEHOLDER";

            private const string URL_HOME_PAGE = "https://www.school05.example/";

            public static ITenant GetTenant()
            {

                return new Tenant(NAME, ENDERECO, URL, THEME, "logo.png", URL_HOME_PAGE, Device.RuntimePlatform, "", true, Xamarin.Forms.Color.FromHex("#2A3980"), Xamarin.Forms.Color.FromHex("#FFFFFF"), APP_CENTER_KEY_ANDROID, APP_CENTER_KEY_IOS, "RM", false, 0d, 0d);
            }
        }

        /// <summary>
        /// Tenant_RALDALIN is a third tenant on the #063F62 primary with a white secondary. The
        /// same hex literal appears in several places, so no single edit changes them together.
        /// </summary>
        public static class Tenant_RALDALIN
        {
            private const string NAME = "Unidade 06";
            private const string URL = "https://tenant06.saas.example/gestaoescolar/";
            private const string THEME = "Default";
            private const string ENDERECO = "RUA A, ENDERECO B";
            private const string APP_CENTER_KEY_ANDROID = "1";
            private const string APP_CENTER_KEY_IOS = "APP_CENTER_IOS_KEY_PLACEHOLDER";

            private const string URL_HOME_PAGE = "https://www.school06.example/";

            public static ITenant GetTenant()
            {

                return new Tenant(NAME, ENDERECO, URL, THEME, "logo.png", URL_HOME_PAGE, Device.RuntimePlatform, "", true, Xamarin.Forms.Color.FromHex("#063F62"), Xamarin.Forms.Color.FromHex("#FFFFFF"), APP_CENTER_KEY_ANDROID, APP_CENTER_KEY_IOS, "RM", false, 0d, 0d);
            }
        }

        /// <summary>
        /// Tenant_Absoluto keeps the #063F62 and white colors. Its URL_HOME_PAGE has no trailing
        /// slash, unlike its URL, so the two addresses do not share one shape.
        /// </summary>
        public static class Tenant_Absoluto
        {
            private const string NAME = "Unidade 07";
            private const string URL = "https://tenant07.saas.example/gestaoescolar/";
            private const string THEME = "Default";
            private const string ENDERECO = "RUA A, ENDERECO B";
            private const string APP_CENTER_KEY_ANDROID = "1";
            private const string APP_CENTER_KEY_IOS = "APP_CENTER_IOS_KEY_PLACEHOLDER";

            /// <summary>
            /// The constant is passed to the constructor exactly as written, without a slash added.
            /// </summary>
            private const string URL_HOME_PAGE = "https://www.school07.example";

            public static ITenant GetTenant()
            {

                return new Tenant(NAME, ENDERECO, URL, THEME, "logo.png", URL_HOME_PAGE, Device.RuntimePlatform, "", true, Xamarin.Forms.Color.FromHex("#063F62"), Xamarin.Forms.Color.FromHex("#FFFFFF"), APP_CENTER_KEY_ANDROID, APP_CENTER_KEY_IOS, "RM", false, 0d, 0d);
            }
        }

        /// <summary>
        /// Tenant_TorteRia uses #273D81, which parses to red 39, green 61, blue 129. Several later
        /// tenants reuse this value, some with a different secondary color.
        /// </summary>
        public static class Tenant_TorteRia
        {
            private const string NAME = "Unidade 08 ";
            private const string URL = "https://tenant08.saas.example/gestaoescolar/";
            private const string THEME = "Default";
            private const string ENDERECO = "RUA A, ENDERECO B";
            private const string APP_CENTER_KEY_ANDROID = "1";
            private const string APP_CENTER_KEY_IOS = "APP_CENTER_IOS_KEY_PLACEHOLDER";

            private const string URL_HOME_PAGE = "https://www.school08.example/";

            public static ITenant GetTenant()
            {

                return new Tenant(NAME, ENDERECO, URL, THEME, "logo.png", URL_HOME_PAGE, Device.RuntimePlatform, "", true, Xamarin.Forms.Color.FromHex("#273D81"), Xamarin.Forms.Color.FromHex("#FFFFFF"), APP_CENTER_KEY_ANDROID, APP_CENTER_KEY_IOS, "RM", false, 0d, 0d);
            }
        }

        /// <summary>
        /// Tenant_CalbeRen's primary #AE202A parses to red 174, green 32, blue 42 over the usual
        /// white secondary.
        /// </summary>
        public static class Tenant_CalbeRen
        {
            private const string NAME = "Unidade 09";
            private const string URL = "https://tenant09.saas.example/gestaoescolar/";
            private const string THEME = "Default";
            private const string ENDERECO = "RUA A, ENDERECO B";
            private const string APP_CENTER_KEY_ANDROID = "1";
            private const string APP_CENTER_KEY_IOS = "APP_CENTER_IOS_KEY_PLACEHOLDER";

            private const string URL_HOME_PAGE = "https://www.school09.example/";

            public static ITenant GetTenant()
            {

                return new Tenant(NAME, ENDERECO, URL, THEME, "logo.png", URL_HOME_PAGE, Device.RuntimePlatform, "", true, Xamarin.Forms.Color.FromHex("#AE202A"), Xamarin.Forms.Color.FromHex("#FFFFFF"), APP_CENTER_KEY_ANDROID, APP_CENTER_KEY_IOS, "RM", false, 0d, 0d);
            }
        }

        /// <summary>
        /// Tenant_Alvotec's primary is #ED562B, which gives red 237, green 86, blue 43. All other
        /// arguments are the common defaults.
        /// </summary>
        public static class Tenant_Alvotec
        {
            private const string NAME = "Unidade 10";
            private const string URL = "https://tenant10.saas.example/gestaoescolar/";
            private const string THEME = "Default";
            private const string ENDERECO = "RUA A, ENDERECO B";
            private const string APP_CENTER_KEY_ANDROID = "1";
            private const string APP_CENTER_KEY_IOS = "APP_CENTER_IOS_KEY_PLACEHOLDER";

            private const string URL_HOME_PAGE = "https://www.school10.example/";

            public static ITenant GetTenant()
            {

                return new Tenant(NAME, ENDERECO, URL, THEME, "logo.png", URL_HOME_PAGE, Device.RuntimePlatform, "", true, Xamarin.Forms.Color.FromHex("#ED562B"), Xamarin.Forms.Color.FromHex("#FFFFFF"), APP_CENTER_KEY_ANDROID, APP_CENTER_KEY_IOS, "RM", false, 0d, 0d);
            }
        }

        /// <summary>
        /// Tenant_Aurum's primary #45464E parses to red 69, green 70, blue 78, with a white
        /// secondary.
        /// </summary>
        public static class Tenant_Aurum
        {
            private const string NAME = "Unidade 11";
            private const string URL = "https://tenant11.saas.example/gestaoescolar/";
            private const string THEME = "Default";
            private const string ENDERECO = "RUA A, ENDERECO B";
            private const string APP_CENTER_KEY_ANDROID = "1";
            private const string APP_CENTER_KEY_IOS = "APP_CENTER_IOS_KEY_PLACEHOLDER";

            private const string URL_HOME_PAGE = "https://www.school11.example/";

            public static ITenant GetTenant()
            {

                return new Tenant(NAME, ENDERECO, URL, THEME, "logo.png", URL_HOME_PAGE, Device.RuntimePlatform, "", true, Xamarin.Forms.Color.FromHex("#45464E"), Xamarin.Forms.Color.FromHex("#FFFFFF"), APP_CENTER_KEY_ANDROID, APP_CENTER_KEY_IOS, "RM", false, 0d, 0d);
            }
        }

        /// <summary>
        /// Tenant_Atlantico uses #1E095C (red 30, green 9, blue 92). Its URL_HOME_PAGE uses http
        /// and is passed unchanged.
        /// </summary>
        public static class Tenant_Atlantico
        {
            private const string NAME = "Unidade 12";
            private const string URL = "https://tenant12.saas.example/gestaoescolar/";
            private const string THEME = "Default";
            private const string ENDERECO = "RUA A, ENDERECO B";
            private const string APP_CENTER_KEY_ANDROID = "1";
            private const string APP_CENTER_KEY_IOS = "APP_CENTER_IOS_KEY_PLACEHOLDER";

            private const string URL_HOME_PAGE = "http://www.school12.example/";

            public static ITenant GetTenant()
            {

                return new Tenant(NAME, ENDERECO, URL, THEME, "logo.png", URL_HOME_PAGE, Device.RuntimePlatform, "", true, Xamarin.Forms.Color.FromHex("#1E095C"), Xamarin.Forms.Color.FromHex("#FFFFFF"), APP_CENTER_KEY_ANDROID, APP_CENTER_KEY_IOS, "RM", false, 0d, 0d);
            }
        }

        /// <summary>
        /// Tenant_Carrossel's primary #1F0B5C (red 31, green 11, blue 92) is close to
        /// Tenant_Atlantico's but is a separate literal.
        /// </summary>
        public static class Tenant_Carrossel
        {
            private const string NAME = "Unidade 13";
            private const string URL = "https://tenant13.saas.example/gestaoescolar/";
            private const string THEME = "Default";
            private const string ENDERECO = "RUA A, ENDERECO B";
            private const string APP_CENTER_KEY_ANDROID = "1";
            private const string APP_CENTER_KEY_IOS = "APP_CENTER_IOS_KEY_PLACEHOLDER";

            private const string URL_HOME_PAGE = "https://www.school13.example/";

            public static ITenant GetTenant()
            {

                return new Tenant(NAME, ENDERECO, URL, THEME, "logo.png", URL_HOME_PAGE, Device.RuntimePlatform, "", true, Xamarin.Forms.Color.FromHex("#1F0B5C"), Xamarin.Forms.Color.FromHex("#FFFFFF"), APP_CENTER_KEY_ANDROID, APP_CENTER_KEY_IOS, "RM", false, 0d, 0d);
            }
        }

        /// <summary>
        /// Tenant_ElteRia repeats Tenant_TorteRia's #273D81 and #FFFFFF pair. Only the identity
        /// constants set the two apart.
        /// </summary>
        public static class Tenant_ElteRia
        {
            private const string NAME = "Unidade 14";
            private const string URL = "https://tenant14.saas.example/gestaoescolar/";
            private const string THEME = "Default";
            private const string ENDERECO = "RUA A, ENDERECO B";
            private const string APP_CENTER_KEY_ANDROID = "1";
            private const string APP_CENTER_KEY_IOS = "APP_CENTER_IOS_KEY_PLACEHOLDER";

            private const string URL_HOME_PAGE = "https://www.school14.example/";

            public static ITenant GetTenant()
            {

                return new Tenant(NAME, ENDERECO, URL, THEME, "logo.png", URL_HOME_PAGE, Device.RuntimePlatform, "", true, Xamarin.Forms.Color.FromHex("#273D81"), Xamarin.Forms.Color.FromHex("#FFFFFF"), APP_CENTER_KEY_ANDROID, APP_CENTER_KEY_IOS, "RM", false, 0d, 0d);
            }
        }

        /// <summary>
        /// Tenant_GaldeTix is the first class whose second color is not white. It passes #0A4523
        /// (red 10, green 69, blue 35) after a primary of #1E6A35 (red 30, green 106, blue 53).
        /// </summary>
        public static class Tenant_GaldeTix
        {
            private const string NAME = "Unidade 15";
            private const string URL = "https://tenant15.saas.example/gestaoescolar/";
            private const string THEME = "Default";
            private const string ENDERECO = "RUA A, ENDERECO B";
            private const string APP_CENTER_KEY_ANDROID = "1";
            private const string APP_CENTER_KEY_IOS = "APP_CENTER_IOS_KEY_PLACEHOLDER";

            private const string URL_HOME_PAGE = "https://www.school15.example/";

            public static ITenant GetTenant()
            {

                return new Tenant(NAME, ENDERECO, URL, THEME, "logo.png", URL_HOME_PAGE, Device.RuntimePlatform, "", true, Xamarin.Forms.Color.FromHex("#1E6A35"), Xamarin.Forms.Color.FromHex("#0A4523"), APP_CENTER_KEY_ANDROID, APP_CENTER_KEY_IOS, "RM", false, 0d, 0d);
            }
        }

        /// <summary>
        /// Tenant_Presbiteriano keeps the #0A4523 secondary with primary #1A5C34, which gives red
        /// 26, green 92, blue 52.
        /// </summary>
        public static class Tenant_Presbiteriano
        {
            private const string NAME = "Unidade 16";
            private const string URL = "https://tenant16.saas.example/gestaoescolar/";
            private const string THEME = "Default";
            private const string ENDERECO = "RUA A, ENDERECO B";
            private const string APP_CENTER_KEY_ANDROID = "1";
            private const string APP_CENTER_KEY_IOS = "APP_CENTER_IOS_KEY_PLACEHOLDER";

            private const string URL_HOME_PAGE = "https://www.school16.example/";

            public static ITenant GetTenant()
            {

                return new Tenant(NAME, ENDERECO, URL, THEME, "logo.png", URL_HOME_PAGE, Device.RuntimePlatform, "", true, Xamarin.Forms.Color.FromHex("#1A5C34"), Xamarin.Forms.Color.FromHex("#0A4523"), APP_CENTER_KEY_ANDROID, APP_CENTER_KEY_IOS, "RM", false, 0d, 0d);
            }
        }

        /// <summary>
        /// Tenant_VALTATIA is the one tenant that passes "logoMenu.jpeg" instead of "logo.png" as
        /// the fifth argument. If that file is renamed, this literal must be renamed with it.
        /// </summary>
        public static class Tenant_VALTATIA
        {
            private const string NAME = "Unidade 17";
            private const string URL = "https://tenant17.saas.example/gestaoescolar/";
            private const string THEME = "Default";
            private const string ENDERECO = "RUA A, ENDERECO B";
            private const string APP_CENTER_KEY_ANDROID = "1";
            private const string APP_CENTER_KEY_IOS = "APP_CENTER_IOS_KEY_PLACEHOLDER";

            private const string URL_HOME_PAGE = "http://www.school17.example";

            public static ITenant GetTenant()
            {

                // FromHex reads hex digits in either case, so the lowercase "#1c4666" gives red
                // 28, green 70, blue 102. The secondary is the same #0A4523 used by the two
                // classes above.
                return new Tenant(NAME, ENDERECO, URL, THEME, "logoMenu.jpeg", URL_HOME_PAGE, Device.RuntimePlatform, "", true, Xamarin.Forms.Color.FromHex("#1c4666"), Xamarin.Forms.Color.FromHex("#0A4523"), APP_CENTER_KEY_ANDROID, APP_CENTER_KEY_IOS, "RM", false, 0d, 0d);
            }
        }

        /// <summary>
        /// Tenant_WeltaTor's primary #015830 parses to red 1, green 88, blue 48, and it shares the
        /// #0A4523 secondary.
        /// </summary>
        public static class Tenant_WeltaTor
        {
            private const string NAME = "Unidade 18";
            /// <summary>
            /// The URL constant is handed to the constructor exactly as written.
            /// </summary>
            private const string URL = " https://tenant18.saas.example/gestaoescolar/";
            private const string THEME = "Default";
            private const string ENDERECO = "RUA A, ENDERECO B";
            private const string APP_CENTER_KEY_ANDROID = "1";
            private const string APP_CENTER_KEY_IOS = "APP_CENTER_IOS_KEY_PLACEHOLDER";

            private const string URL_HOME_PAGE = "https://www.school18.example/";

            public static ITenant GetTenant()
            {

                return new Tenant(NAME, ENDERECO, URL, THEME, "logo.png", URL_HOME_PAGE, Device.RuntimePlatform, "", true, Xamarin.Forms.Color.FromHex("#015830"), Xamarin.Forms.Color.FromHex("#0A4523"), APP_CENTER_KEY_ANDROID, APP_CENTER_KEY_IOS, "RM", false, 0d, 0d);
            }
        }

        /// <summary>
        /// In Tenant_TalleVik the Android key is a named text constant instead of the short "1"
        /// most classes pass. Its colors are #FC7508 (red 252, green 117, blue 8) and #0E3B86 (red
        /// 14, green 59, blue 134).
        /// </summary>
        public static class Tenant_TalleVik
        {
            private const string NAME = "Unidade 19";
            private const string URL = "https://tenant19.saas.example/gestaoescolar/";
            private const string THEME = "Default";
            private const string ENDERECO = "RUA A, ENDERECO B";
            /// <summary>
            /// This value goes in as the 12th argument, in the same slot the other classes fill
            /// with their own Android key.
            /// </summary>
            private const string APP_CENTER_KEY_ANDROID = "APP_CENTER_ANDROID_KEY_PLACEHOLDER";
            private const string APP_CENTER_KEY_IOS = "APP_CENTER_IOS_KEY_PLACEHOLDER";

            private const string URL_HOME_PAGE = "https://www.school19.example/";

            public static ITenant GetTenant()
            {

                return new Tenant(NAME, ENDERECO, URL, THEME, "logo.png", URL_HOME_PAGE, Device.RuntimePlatform, "", true, Xamarin.Forms.Color.FromHex("#FC7508"), Xamarin.Forms.Color.FromHex("#0E3B86"), APP_CENTER_KEY_ANDROID, APP_CENTER_KEY_IOS, "RM", false, 0d, 0d);
            }
        }

        /// <summary>
        /// Tenant_EvvaNia keeps the named Android key and the #0E3B86 secondary. Its primary is
        /// #221E80, which gives red 34, green 30, blue 128.
        /// </summary>
        public static class Tenant_EvvaNia
        {
            private const string NAME = "Unidade 20";
            private const string URL = "https://tenant20.saas.example/gestaoescolar/";
            private const string THEME = "Default";
            private const string ENDERECO = "RUA A, ENDERECO B";
            private const string APP_CENTER_KEY_ANDROID = "APP_CENTER_ANDROID_KEY_PLACEHOLDER";
            private const string APP_CENTER_KEY_IOS = "APP_CENTER_IOS_KEY_PLACEHOLDER";

            private const string URL_HOME_PAGE = "https://www.school20.example/";
            public static ITenant GetTenant()
            {

                return new Tenant(NAME, ENDERECO, URL, THEME, "logo.png", URL_HOME_PAGE, Device.RuntimePlatform, "", true, Xamarin.Forms.Color.FromHex("#221E80"), Xamarin.Forms.Color.FromHex("#0E3B86"), APP_CENTER_KEY_ANDROID, APP_CENTER_KEY_IOS, "RM", false, 0d, 0d);
            }
        }

        /// <summary>
        /// Tenant_VeldeMex passes #F07128 (red 240, green 113, blue 40) first and #2B2A63 (red 43,
        /// green 42, blue 99) second. Tenant_SolmeLix later uses #F07128 as its secondary instead.
        /// </summary>
        public static class Tenant_VeldeMex
        {

            private const string NAME = "Unidade 21";
            private const string URL = "https://tenant21.saas.example/gestaoescolar/";
            private const string THEME = "Default";
            private const string ENDERECO = "RUA A, ENDERECO B";
            private const string APP_CENTER_KEY_ANDROID = "APP_CENTER_ANDROID_KEY_PLACEHOLDER";
            private const string APP_CENTER_KEY_IOS = "APP_CENTER_IOS_KEY_PLACEHOLDER";

            private const string URL_HOME_PAGE = "https://www.school21.example/";
            public static ITenant GetTenant()
            {

                return new Tenant(NAME, ENDERECO, URL, THEME, "logo.png", URL_HOME_PAGE, Device.RuntimePlatform, "", true, Xamarin.Forms.Color.FromHex("#F07128"), Xamarin.Forms.Color.FromHex("#2B2A63"), APP_CENTER_KEY_ANDROID, APP_CENTER_KEY_IOS, "RM", false, 0d, 0d);
            }
        }

        /// <summary>
        /// Tenant_MiveLia goes back to the #273D81 and white pair but keeps the named Android key
        /// from the classes just above.
        /// </summary>
        public static class Tenant_MiveLia
        {

            private const string NAME = "Unidade 22";
            private const string URL = "https://tenant22.saas.example/gestaoescolar/";
            private const string THEME = "Default";
            private const string ENDERECO = "RUA A, ENDERECO B";
            private const string APP_CENTER_KEY_ANDROID = "APP_CENTER_ANDROID_KEY_PLACEHOLDER";
            private const string APP_CENTER_KEY_IOS = "APP_CENTER_IOS_KEY_PLACEHOLDER";

            private const string URL_HOME_PAGE = "http://www.school22.example/";
            public static ITenant GetTenant()
            {

                return new Tenant(NAME, ENDERECO, URL, THEME, "logo.png", URL_HOME_PAGE, Device.RuntimePlatform, "", true, Xamarin.Forms.Color.FromHex("#273D81"), Xamarin.Forms.Color.FromHex("#FFFFFF"), APP_CENTER_KEY_ANDROID, APP_CENTER_KEY_IOS, "RM", false, 0d, 0d);
            }
        }

        /// <summary>
        /// Tenant_Belralin is the only class that replaces "RM" with "Usuário". Along with
        /// Tenant_Demo, it is one of the two that pass true as the 15th argument.
        /// </summary>
        public static class Tenant_Belralin
        {

            private const string NAME = "Unidade 23";
            private const string URL = "https://tenant23.saas.example/gestaoescolar/";
            private const string THEME = "Default";
            private const string ENDERECO = "RUA A, ENDERECO B";
            private const string APP_CENTER_KEY_ANDROID = "APP_CENTER_ANDROID_KEY_PLACEHOLDER";
            private const string APP_CENTER_KEY_IOS = "APP_CENTER_IOS_KEY_PLACEHOLDER";

            private const string URL_HOME_PAGE = "https://www.school23.example";
            public static ITenant GetTenant()
            {
                // The flag is true here but both doubles stay 0d, and no SetDefaultLocation call
                // follows. This shows that the flag and the coordinates are set independently of
                // each other.
                return new Tenant(NAME, ENDERECO, URL, THEME, "logo.png", URL_HOME_PAGE, Device.RuntimePlatform, "", true, Xamarin.Forms.Color.FromHex("#273D81"), Xamarin.Forms.Color.FromHex("#FFFFFF"), APP_CENTER_KEY_ANDROID, APP_CENTER_KEY_IOS, "Usuário", true, 0d, 0d);
            }
        }

        /// <summary>
        /// Tenant_Demo is one of two factories that supply real coordinates and then also set a
        /// default Location. Its NAME is the one that does not follow the "Unidade" numbering.
        /// </summary>
        public static class Tenant_Demo
        {

            private const string NAME = "Sistema Demonstração";
            private const string URL = "https://demo.saas.example/gestaoescolar/";
            private const string THEME = "Default";
            private const string ENDERECO = "RUA A, ENDERECO B";
            private const string APP_CENTER_KEY_ANDROID = "APP_CENTER_ANDROID_KEY_PLACEHOLDER";
            private const string APP_CENTER_KEY_IOS = "APP_CENTER_IOS_KEY_PLACEHOLDER";

            private const string URL_HOME_PAGE = "http://www.vendor.example/";
            public static ITenant GetTenant()
            {
                // The local is typed Tenant rather than ITenant so that SetDefaultLocation can be
                // called on it before it is returned. The last two arguments repeat the latitude
                // and longitude used on the next line.
                Tenant tenant = new Tenant(NAME, ENDERECO, URL, THEME, "logo.png", URL_HOME_PAGE, Device.RuntimePlatform, "", true, Xamarin.Forms.Color.FromHex("#273D81"), Xamarin.Forms.Color.FromHex("#FFFFFF"), APP_CENTER_KEY_ANDROID, APP_CENTER_KEY_IOS, "RM", true, -23.184317277749507, -46.854219243985995);
                // The Xamarin.Essentials Location constructor takes latitude first, then
                // longitude, matching the order of the constructor's last two arguments. The same
                // numbers appear twice, so editing one copy without the other leaves them
                // disagreeing.
                tenant.SetDefaultLocation(new Location(-23.184317277749507, -46.854219243985995));
                // The location is set before the return, so a caller never receives this tenant
                // without it.
                return tenant;
            }
        }

        /// <summary>
        /// Tenant_Dravatix starts the #A2D71C secondary (red 162, green 215, blue 28), paired here
        /// with the #273D81 primary.
        /// </summary>
        public static class Tenant_Dravatix
        {

            private const string NAME = "Unidade 25";
            private const string URL = "https://tenant25.saas.example/gestaoescolar/";
            private const string THEME = "Default";
            private const string ENDERECO = "RUA A, ENDERECO B";
            private const string APP_CENTER_KEY_ANDROID = "1";
            private const string APP_CENTER_KEY_IOS = "APP_CENTER_IOS_KEY_PLACEHOLDER";

            private const string URL_HOME_PAGE = "http://www.school25.example/";
            public static ITenant GetTenant()
            {

                // The Android key for this class is back to the shared "1" value, as in most of
                // the classes that follow.
                return new Tenant(NAME, ENDERECO, URL, THEME, "logo.png", URL_HOME_PAGE, Device.RuntimePlatform, "", true, Xamarin.Forms.Color.FromHex("#273D81"), Xamarin.Forms.Color.FromHex("#A2D71C"), APP_CENTER_KEY_ANDROID, APP_CENTER_KEY_IOS, "RM", false, 0d, 0d);
            }
        }

        /// <summary>
        /// Tenant_SYLATRA uses the same colors as Tenant_Dravatix. Its URL_HOME_PAGE has no "www"
        /// prefix and uses http.
        /// </summary>
        public static class Tenant_SYLATRA
        {

            private const string NAME = "Unidade 26";
            private const string URL = "https://tenant26.saas.example/gestaoescolar/";
            private const string THEME = "Default";
            private const string ENDERECO = "RUA A, ENDERECO B";
            private const string APP_CENTER_KEY_ANDROID = "1";
            private const string APP_CENTER_KEY_IOS = "APP_CENTER_IOS_KEY_PLACEHOLDER";

            private const string URL_HOME_PAGE = "http://school26.example/";
            public static ITenant GetTenant()
            {

                return new Tenant(NAME, ENDERECO, URL, THEME, "logo.png", URL_HOME_PAGE, Device.RuntimePlatform, "", true, Xamarin.Forms.Color.FromHex("#273D81"), Xamarin.Forms.Color.FromHex("#A2D71C"), APP_CENTER_KEY_ANDROID, APP_CENTER_KEY_IOS, "RM", false, 0d, 0d);
            }
        }

        /// <summary>
        /// Tenant_FenviZo copies Tenant_Dravatix's #273D81 and #A2D71C pair and all the default
        /// arguments.
        /// </summary>
        public static class Tenant_FenviZo
        {

            private const string NAME = "Unidade 27";
            private const string URL = "https://tenant27.saas.example/gestaoescolar/";
            private const string THEME = "Default";
            private const string ENDERECO = "RUA A, ENDERECO B";
            private const string APP_CENTER_KEY_ANDROID = "1";
            private const string APP_CENTER_KEY_IOS = "APP_CENTER_IOS_KEY_PLACEHOLDER";

            private const string URL_HOME_PAGE = "http://www.school27.example/";
            public static ITenant GetTenant()
            {

                return new Tenant(NAME, ENDERECO, URL, THEME, "logo.png", URL_HOME_PAGE, Device.RuntimePlatform, "", true, Xamarin.Forms.Color.FromHex("#273D81"), Xamarin.Forms.Color.FromHex("#A2D71C"), APP_CENTER_KEY_ANDROID, APP_CENTER_KEY_IOS, "RM", false, 0d, 0d);
            }
        }

        /// <summary>
        /// Tenant_LanveTor is the last of the #273D81 and #A2D71C group. Its home page has no
        /// trailing slash.
        /// </summary>
        public static class Tenant_LanveTor
        {
            private const string NAME = "Unidade 28";
            private const string URL = "https://tenant28.saas.example/gestaoescolar/";
            private const string THEME = "Default";
            private const string ENDERECO = "RUA A, ENDERECO B";
            private const string APP_CENTER_KEY_ANDROID = "1";
            private const string APP_CENTER_KEY_IOS = "APP_CENTER_IOS_KEY_PLACEHOLDER";

            private const string URL_HOME_PAGE = "http://school28.example";
            public static ITenant GetTenant()
            {

                return new Tenant(NAME, ENDERECO, URL, THEME, "logo.png", URL_HOME_PAGE, Device.RuntimePlatform, "", true, Xamarin.Forms.Color.FromHex("#273D81"), Xamarin.Forms.Color.FromHex("#A2D71C"), APP_CENTER_KEY_ANDROID, APP_CENTER_KEY_IOS, "RM", false, 0d, 0d);
            }
        }

        /// <summary>
        /// Tenant_FentaFen introduces the #0E1930 primary (red 14, green 25, blue 48) with the
        /// #A2D71C secondary. Most of the remaining classes repeat this exact pair.
        /// </summary>
        public static class Tenant_FentaFen
        {

            private const string NAME = "Unidade 29";
            private const string URL = "https://tenant29.saas.example/gestaoescolar/";
            private const string THEME = "Default";
            private const string ENDERECO = "RUA A, ENDERECO B";
            private const string APP_CENTER_KEY_ANDROID = "1";
            private const string APP_CENTER_KEY_IOS = "APP_CENTER_IOS_KEY_PLACEHOLDER";

            private const string URL_HOME_PAGE = "http://www.school29.example/";
            public static ITenant GetTenant()
            {

                return new Tenant(NAME, ENDERECO, URL, THEME, "logo.png", URL_HOME_PAGE, Device.RuntimePlatform, "", true, Xamarin.Forms.Color.FromHex("#0E1930"), Xamarin.Forms.Color.FromHex("#A2D71C"), APP_CENTER_KEY_ANDROID, APP_CENTER_KEY_IOS, "RM", false, 0d, 0d);
            }
        }
        /// <summary>
        /// Tenant_ColegioDorroTra matches Tenant_FentaFen in every argument except NAME, URL and
        /// URL_HOME_PAGE.
        /// </summary>
        public static class Tenant_ColegioDorroTra
        {

            private const string NAME = "Unidade 30";
            private const string URL = "https://tenant30.saas.example/gestaoescolar/";
            private const string THEME = "Default";
            private const string ENDERECO = "RUA A, ENDERECO B";
            private const string APP_CENTER_KEY_ANDROID = "1";
            private const string APP_CENTER_KEY_IOS = "APP_CENTER_IOS_KEY_PLACEHOLDER";

            private const string URL_HOME_PAGE = "https://school30.example/";
            public static ITenant GetTenant()
            {

                return new Tenant(NAME, ENDERECO, URL, THEME, "logo.png", URL_HOME_PAGE, Device.RuntimePlatform, "", true, Xamarin.Forms.Color.FromHex("#0E1930"), Xamarin.Forms.Color.FromHex("#A2D71C"), APP_CENTER_KEY_ANDROID, APP_CENTER_KEY_IOS, "RM", false, 0d, 0d);
            }
        }

        /// <summary>
        /// Tenant_ColegioJaldania is also on the #0E1930 and #A2D71C pair with default settings.
        /// Its home page omits the trailing slash.
        /// </summary>
        public static class Tenant_ColegioJaldania
        {

            private const string NAME = "Unidade 31";
            private const string URL = "https://tenant31.saas.example/gestaoescolar/";
            private const string THEME = "Default";
            private const string ENDERECO = "RUA A, ENDERECO B";
            private const string APP_CENTER_KEY_ANDROID = "1";
            private const string APP_CENTER_KEY_IOS = "APP_CENTER_IOS_KEY_PLACEHOLDER";

            private const string URL_HOME_PAGE = "http://www.school31.example";
            public static ITenant GetTenant()
            {

                return new Tenant(NAME, ENDERECO, URL, THEME, "logo.png", URL_HOME_PAGE, Device.RuntimePlatform, "", true, Xamarin.Forms.Color.FromHex("#0E1930"), Xamarin.Forms.Color.FromHex("#A2D71C"), APP_CENTER_KEY_ANDROID, APP_CENTER_KEY_IOS, "RM", false, 0d, 0d);
            }
        }


        /// <summary>
        /// Tenant_ZenlaLix passes the same shared arguments as Tenant_FentaFen, including "RM",
        /// false and zero coordinates.
        /// </summary>
        public static class Tenant_ZenlaLix
        {
            private const string NAME = "Unidade 32";
            private const string URL = "https://tenant32.saas.example/gestaoescolar/";
            private const string THEME = "Default";
            private const string ENDERECO = "RUA A, ENDERECO B";
            private const string APP_CENTER_KEY_ANDROID = "1";
            private const string APP_CENTER_KEY_IOS = "APP_CENTER_IOS_KEY_PLACEHOLDER";

            private const string URL_HOME_PAGE = "http://www.school32.example/";
            public static ITenant GetTenant()
            {

                return new Tenant(NAME, ENDERECO, URL, THEME, "logo.png", URL_HOME_PAGE, Device.RuntimePlatform, "", true, Xamarin.Forms.Color.FromHex("#0E1930"), Xamarin.Forms.Color.FromHex("#A2D71C"), APP_CENTER_KEY_ANDROID, APP_CENTER_KEY_IOS, "RM", false, 0d, 0d);
            }
        }

        /// <summary>
        /// Tenant_ZenreMex is another copy of the Tenant_FentaFen pattern. Because the color
        /// literals are duplicated, a palette change means editing each class.
        /// </summary>
        public static class Tenant_ZenreMex
        {

            private const string NAME = "Unidade 33";
            private const string URL = "https://tenant33.saas.example/gestaoescolar/";
            private const string THEME = "Default";
            private const string ENDERECO = "RUA A, ENDERECO B";
            private const string APP_CENTER_KEY_ANDROID = "1";
            private const string APP_CENTER_KEY_IOS = "APP_CENTER_IOS_KEY_PLACEHOLDER";

            private const string URL_HOME_PAGE = "http://www.school33.example/";
            public static ITenant GetTenant()
            {

                return new Tenant(NAME, ENDERECO, URL, THEME, "logo.png", URL_HOME_PAGE, Device.RuntimePlatform, "", true, Xamarin.Forms.Color.FromHex("#0E1930"), Xamarin.Forms.Color.FromHex("#A2D71C"), APP_CENTER_KEY_ANDROID, APP_CENTER_KEY_IOS, "RM", false, 0d, 0d);
            }
        }

        /// <summary>
        /// Tenant_QuareMex follows the same pattern with the #0E1930 primary and #A2D71C secondary.
        /// </summary>
        public static class Tenant_QuareMex
        {

            private const string NAME = "Unidade 34";
            private const string URL = "https://tenant34.saas.example/gestaoescolar/";
            private const string THEME = "Default";
            private const string ENDERECO = "RUA A, ENDERECO B";
            private const string APP_CENTER_KEY_ANDROID = "1";
            private const string APP_CENTER_KEY_IOS = "APP_CENTER_IOS_KEY_PLACEHOLDER";

            private const string URL_HOME_PAGE = "http://www.school34.example/";
            public static ITenant GetTenant()
            {

                return new Tenant(NAME, ENDERECO, URL, THEME, "logo.png", URL_HOME_PAGE, Device.RuntimePlatform, "", true, Xamarin.Forms.Color.FromHex("#0E1930"), Xamarin.Forms.Color.FromHex("#A2D71C"), APP_CENTER_KEY_ANDROID, APP_CENTER_KEY_IOS, "RM", false, 0d, 0d);
            }
        }

        /// <summary>
        /// Tenant_ColegioDordaVan has the shared colors, and its URL_HOME_PAGE has neither "www"
        /// nor a trailing slash.
        /// </summary>
        public static class Tenant_ColegioDordaVan
        {

            private const string NAME = "Unidade 35";
            private const string URL = "https://tenant35.saas.example/gestaoescolar/";
            private const string THEME = "Default";
            private const string ENDERECO = "RUA A, ENDERECO B";
            private const string APP_CENTER_KEY_ANDROID = "1";
            private const string APP_CENTER_KEY_IOS = "APP_CENTER_IOS_KEY_PLACEHOLDER";

            private const string URL_HOME_PAGE = "http://school35.example";
            public static ITenant GetTenant()
            {

                return new Tenant(NAME, ENDERECO, URL, THEME, "logo.png", URL_HOME_PAGE, Device.RuntimePlatform, "", true, Xamarin.Forms.Color.FromHex("#0E1930"), Xamarin.Forms.Color.FromHex("#A2D71C"), APP_CENTER_KEY_ANDROID, APP_CENTER_KEY_IOS, "RM", false, 0d, 0d);
            }
        }

        /// <summary>
        /// Tenant_DorsaVio breaks the #0E1930 run with the lowercase primary "#ffa726", which
        /// parses to red 255, green 167, blue 38. It keeps the #A2D71C secondary.
        /// </summary>
        public static class Tenant_DorsaVio
        {

            private const string NAME = "Unidade 36";
            private const string URL = "https://tenant36.saas.example/gestaoescolar/";
            private const string THEME = "Default";
            private const string ENDERECO = "RUA A, ENDERECO B";
            private const string APP_CENTER_KEY_ANDROID = "1";
            private const string APP_CENTER_KEY_IOS = "APP_CENTER_IOS_KEY_PLACEHOLDER";

            private const string URL_HOME_PAGE = "http://www.school36.example";
            public static ITenant GetTenant()
            {

                return new Tenant(NAME, ENDERECO, URL, THEME, "logo.png", URL_HOME_PAGE, Device.RuntimePlatform, "", true, Xamarin.Forms.Color.FromHex("#ffa726"), Xamarin.Forms.Color.FromHex("#A2D71C"), APP_CENTER_KEY_ANDROID, APP_CENTER_KEY_IOS, "RM", false, 0d, 0d);
            }
        }

        /// <summary>
        /// Tenant_LorvoZo is back on #0E1930 and #A2D71C. Its home page uses https without "www".
        /// </summary>
        public static class Tenant_LorvoZo
        {

            private const string NAME = "Unidade 37";
            private const string URL = "https://tenant37.saas.example/gestaoescolar/";
            private const string THEME = "Default";
            private const string ENDERECO = "RUA A, ENDERECO B";
            private const string APP_CENTER_KEY_ANDROID = "1";
            private const string APP_CENTER_KEY_IOS = "APP_CENTER_IOS_KEY_PLACEHOLDER";

            private const string URL_HOME_PAGE = "https://school37.example/";
            public static ITenant GetTenant()
            {

                return new Tenant(NAME, ENDERECO, URL, THEME, "logo.png", URL_HOME_PAGE, Device.RuntimePlatform, "", true, Xamarin.Forms.Color.FromHex("#0E1930"), Xamarin.Forms.Color.FromHex("#A2D71C"), APP_CENTER_KEY_ANDROID, APP_CENTER_KEY_IOS, "RM", false, 0d, 0d);
            }
        }

        /// <summary>
        /// Tenant_Episteme repeats the Tenant_FentaFen arguments apart from its identity constants.
        /// </summary>
        public static class Tenant_Episteme
        {

            private const string NAME = "Unidade 38";
            private const string URL = "https://tenant38.saas.example/gestaoescolar/";
            private const string THEME = "Default";
            private const string ENDERECO = "RUA A, ENDERECO B";
            private const string APP_CENTER_KEY_ANDROID = "1";
            private const string APP_CENTER_KEY_IOS = "APP_CENTER_IOS_KEY_PLACEHOLDER";

            private const string URL_HOME_PAGE = "https://www.school38.example/";
            public static ITenant GetTenant()
            {

                return new Tenant(NAME, ENDERECO, URL, THEME, "logo.png", URL_HOME_PAGE, Device.RuntimePlatform, "", true, Xamarin.Forms.Color.FromHex("#0E1930"), Xamarin.Forms.Color.FromHex("#A2D71C"), APP_CENTER_KEY_ANDROID, APP_CENTER_KEY_IOS, "RM", false, 0d, 0d);
            }
        }

        /// <summary>
        /// Tenant_ColegioQuadeBex uses the #0E1930 and #A2D71C pair with all default flags and
        /// coordinates.
        /// </summary>
        public static class Tenant_ColegioQuadeBex
        {

            private const string NAME = "Unidade 39";
            private const string URL = "https://tenant39.saas.example/gestaoescolar/";
            private const string THEME = "Default";
            private const string ENDERECO = "RUA A, ENDERECO B";
            private const string APP_CENTER_KEY_ANDROID = "1";
            private const string APP_CENTER_KEY_IOS = "APP_CENTER_IOS_KEY_PLACEHOLDER";

            private const string URL_HOME_PAGE = "http://www.school39.example/";
            public static ITenant GetTenant()
            {

                return new Tenant(NAME, ENDERECO, URL, THEME, "logo.png", URL_HOME_PAGE, Device.RuntimePlatform, "", true, Xamarin.Forms.Color.FromHex("#0E1930"), Xamarin.Forms.Color.FromHex("#A2D71C"), APP_CENTER_KEY_ANDROID, APP_CENTER_KEY_IOS, "RM", false, 0d, 0d);
            }
        }

        /// <summary>
        /// Tenant_SydeVo follows the same shared pattern, so only its three identity constants set
        /// it apart.
        /// </summary>
        public static class Tenant_SydeVo
        {

            private const string NAME = "Unidade 40";
            private const string URL = "https://tenant40.saas.example/gestaoescolar/";
            private const string THEME = "Default";
            private const string ENDERECO = "RUA A, ENDERECO B";
            private const string APP_CENTER_KEY_ANDROID = "1";
            private const string APP_CENTER_KEY_IOS = "APP_CENTER_IOS_KEY_PLACEHOLDER";

            private const string URL_HOME_PAGE = "http://www.school40.example/";
            public static ITenant GetTenant()
            {

                return new Tenant(NAME, ENDERECO, URL, THEME, "logo.png", URL_HOME_PAGE, Device.RuntimePlatform, "", true, Xamarin.Forms.Color.FromHex("#0E1930"), Xamarin.Forms.Color.FromHex("#A2D71C"), APP_CENTER_KEY_ANDROID, APP_CENTER_KEY_IOS, "RM", false, 0d, 0d);
            }
        }


        /// <summary>
        /// Tenant_ColegioCalnoNo, like its neighbours, passes zero coordinates and makes no
        /// SetDefaultLocation call.
        /// </summary>
        public static class Tenant_ColegioCalnoNo
        {

            private const string NAME = "Unidade 41";
            private const string URL = "https://tenant41.saas.example/gestaoescolar/";
            private const string THEME = "Default";
            private const string ENDERECO = "RUA A, ENDERECO B";
            private const string APP_CENTER_KEY_ANDROID = "1";
            private const string APP_CENTER_KEY_IOS = "APP_CENTER_IOS_KEY_PLACEHOLDER";

            private const string URL_HOME_PAGE = "http://www.school41.example/";
            public static ITenant GetTenant()
            {

                return new Tenant(NAME, ENDERECO, URL, THEME, "logo.png", URL_HOME_PAGE, Device.RuntimePlatform, "", true, Xamarin.Forms.Color.FromHex("#0E1930"), Xamarin.Forms.Color.FromHex("#A2D71C"), APP_CENTER_KEY_ANDROID, APP_CENTER_KEY_IOS, "RM", false, 0d, 0d);
            }
        }

        /// <summary>
        /// Tenant_ColegioWeltetra is identical in shape to the surrounding #0E1930 classes.
        /// </summary>
        public static class Tenant_ColegioWeltetra
        {

            private const string NAME = "Unidade 42";
            private const string URL = "https://tenant42.saas.example/gestaoescolar/";
            private const string THEME = "Default";
            private const string ENDERECO = "RUA A, ENDERECO B";
            private const string APP_CENTER_KEY_ANDROID = "1";
            private const string APP_CENTER_KEY_IOS = "APP_CENTER_IOS_KEY_PLACEHOLDER";

            private const string URL_HOME_PAGE = "http://www.school42.example/";
            public static ITenant GetTenant()
            {

                return new Tenant(NAME, ENDERECO, URL, THEME, "logo.png", URL_HOME_PAGE, Device.RuntimePlatform, "", true, Xamarin.Forms.Color.FromHex("#0E1930"), Xamarin.Forms.Color.FromHex("#A2D71C"), APP_CENTER_KEY_ANDROID, APP_CENTER_KEY_IOS, "RM", false, 0d, 0d);
            }
        }

        /// <summary>
        /// Tenant_BrariTix continues the same pattern, with "RM" and false in the 14th and 15th
        /// places.
        /// </summary>
        public static class Tenant_BrariTix
        {

            private const string NAME = "Unidade 43";
            private const string URL = "https://tenant43.saas.example/gestaoescolar/";
            private const string THEME = "Default";
            private const string ENDERECO = "RUA A, ENDERECO B";
            private const string APP_CENTER_KEY_ANDROID = "1";
            private const string APP_CENTER_KEY_IOS = "APP_CENTER_IOS_KEY_PLACEHOLDER";

            private const string URL_HOME_PAGE = "http://www.school43.example/";
            public static ITenant GetTenant()
            {

                return new Tenant(NAME, ENDERECO, URL, THEME, "logo.png", URL_HOME_PAGE, Device.RuntimePlatform, "", true, Xamarin.Forms.Color.FromHex("#0E1930"), Xamarin.Forms.Color.FromHex("#A2D71C"), APP_CENTER_KEY_ANDROID, APP_CENTER_KEY_IOS, "RM", false, 0d, 0d);
            }
        }

        /// <summary>
        /// Tenant_Obdavel's primary is #E5590D, which parses to red 229, green 89, blue 13, over
        /// the #A2D71C secondary.
        /// </summary>
        public static class Tenant_Obdavel
        {

            private const string NAME = "Unidade 44";
            private const string URL = "https://tenant44.saas.example/gestaoescolar/";
            private const string THEME = "Default";
            private const string ENDERECO = "RUA A, ENDERECO B";
            private const string APP_CENTER_KEY_ANDROID = "1";
            private const string APP_CENTER_KEY_IOS = "APP_CENTER_IOS_KEY_PLACEHOLDER";

            private const string URL_HOME_PAGE = "https://school44.example";
            public static ITenant GetTenant()
            {

                return new Tenant(NAME, ENDERECO, URL, THEME, "logo.png", URL_HOME_PAGE, Device.RuntimePlatform, "", true, Xamarin.Forms.Color.FromHex("#E5590D"), Xamarin.Forms.Color.FromHex("#A2D71C"), APP_CENTER_KEY_ANDROID, APP_CENTER_KEY_IOS, "RM", false, 0d, 0d);
            }
        }

        /// <summary>
        /// Tenant_SolroRia's primary #254E7F gives red 37, green 78, blue 127. The rest matches its
        /// neighbours.
        /// </summary>
        public static class Tenant_SolroRia
        {

            private const string NAME = "Unidade 45";
            private const string URL = "https://tenant45.saas.example/gestaoescolar/";
            private const string THEME = "Default";
            private const string ENDERECO = "RUA A, ENDERECO B";
            private const string APP_CENTER_KEY_ANDROID = "1";
            private const string APP_CENTER_KEY_IOS = "APP_CENTER_IOS_KEY_PLACEHOLDER";

            private const string URL_HOME_PAGE = "https://school45.example";
            public static ITenant GetTenant()
            {

                return new Tenant(NAME, ENDERECO, URL, THEME, "logo.png", URL_HOME_PAGE, Device.RuntimePlatform, "", true, Xamarin.Forms.Color.FromHex("#254E7F"), Xamarin.Forms.Color.FromHex("#A2D71C"), APP_CENTER_KEY_ANDROID, APP_CENTER_KEY_IOS, "RM", false, 0d, 0d);
            }
        }

        /// <summary>
        /// Tenant_BraveVan goes back to the #0E1930 and #A2D71C pair with the default remaining
        /// arguments.
        /// </summary>
        public static class Tenant_BraveVan
        {

            private const string NAME = "Unidade 46";
            private const string URL = "https://tenant46.saas.example/gestaoescolar/";
            private const string THEME = "Default";
            private const string ENDERECO = "RUA A, ENDERECO B";
            private const string APP_CENTER_KEY_ANDROID = "1";
            private const string APP_CENTER_KEY_IOS = "APP_CENTER_IOS_KEY_PLACEHOLDER";

            private const string URL_HOME_PAGE = "https://www.school46.example/";
            public static ITenant GetTenant()
            {

                return new Tenant(NAME, ENDERECO, URL, THEME, "logo.png", URL_HOME_PAGE, Device.RuntimePlatform, "", true, Xamarin.Forms.Color.FromHex("#0E1930"), Xamarin.Forms.Color.FromHex("#A2D71C"), APP_CENTER_KEY_ANDROID, APP_CENTER_KEY_IOS, "RM", false, 0d, 0d);
            }
        }

        /// <summary>
        /// Tenant_SYVAZA is another default #0E1930 tenant, and its home page has no "www" prefix.
        /// </summary>
        public static class Tenant_SYVAZA
        {

            private const string NAME = "Unidade 47";
            private const string URL = "https://tenant47.saas.example/gestaoescolar/";
            private const string THEME = "Default";
            private const string ENDERECO = "RUA A, ENDERECO B";
            private const string APP_CENTER_KEY_ANDROID = "1";
            private const string APP_CENTER_KEY_IOS = "APP_CENTER_IOS_KEY_PLACEHOLDER";

            private const string URL_HOME_PAGE = "https://school47.example/";
            public static ITenant GetTenant()
            {

                return new Tenant(NAME, ENDERECO, URL, THEME, "logo.png", URL_HOME_PAGE, Device.RuntimePlatform, "", true, Xamarin.Forms.Color.FromHex("#0E1930"), Xamarin.Forms.Color.FromHex("#A2D71C"), APP_CENTER_KEY_ANDROID, APP_CENTER_KEY_IOS, "RM", false, 0d, 0d);
            }
        }

        /// <summary>
        /// Tenant_GARVATOR, like Tenant_Demo, passes real coordinates and then sets a default
        /// Location. Unlike Tenant_Demo, it passes false as the 15th argument.
        /// </summary>
        public static class Tenant_GARVATOR
        {

            private const string NAME = "Unidade 48";
            private const string URL = "https://tenant48.saas.example/gestaoescolar/";
            private const string THEME = "Default";
            private const string ENDERECO = "RUA A, ENDERECO B";
            private const string APP_CENTER_KEY_ANDROID = "1";
            private const string APP_CENTER_KEY_IOS = "APP_CENTER_IOS_KEY_PLACEHOLDER";

            private const string URL_HOME_PAGE = "https://www.school48.example";
            public static ITenant GetTenant()
            {

                // Typing the local as Tenant makes the following SetDefaultLocation call possible.
                // The two doubles must stay equal to those on the next line.
                Tenant tenant = new Tenant(NAME, ENDERECO, URL, THEME, "logo.png", URL_HOME_PAGE, Device.RuntimePlatform, "", true, Xamarin.Forms.Color.FromHex("#0E1930"), Xamarin.Forms.Color.FromHex("#A2D71C"), APP_CENTER_KEY_ANDROID, APP_CENTER_KEY_IOS, "RM", false, -23.68192244644069, -46.6201005472379);
                // This Location is built from the same latitude and longitude passed to the
                // constructor, so both copies must change together.
                tenant.SetDefaultLocation(new Location(-23.68192244644069, -46.6201005472379));
                return tenant;
            }
        }

        /// <summary>
        /// Tenant_MivoVex is the only class whose iOS key differs from the value the others pass.
        /// Otherwise it follows the #0E1930 and #A2D71C pattern.
        /// </summary>
        public static class Tenant_MivoVex
        {
            private const string NAME = "Unidade 49";
            private const string URL = "https://tenant49.saas.example/gestaoescolar/";
            private const string THEME = "Default";
            private const string ENDERECO = "RUA A, ENDERECO B";
            private const string APP_CENTER_KEY_ANDROID = "1";
            /// <summary>
            /// This value goes in as the 13th argument, after the Android key.
            /// </summary>
            private const string APP_CENTER_KEY_IOS = "2";

            private const string URL_HOME_PAGE = "https://school49.example";
            public static ITenant GetTenant()
            {

                return new Tenant(NAME, ENDERECO, URL, THEME, "logo.png", URL_HOME_PAGE, Device.RuntimePlatform, "", true, Xamarin.Forms.Color.FromHex("#0E1930"), Xamarin.Forms.Color.FromHex("#A2D71C"), APP_CENTER_KEY_ANDROID, APP_CENTER_KEY_IOS, "RM", false, 0d, 0d);
            }
        }

        /// <summary>
        /// Tenant_WelneLin uses a named Android key and the colors #1F3779 (red 31, green 55, blue
        /// 121) and #727272, a grey with 114 in each channel.
        /// </summary>
        public static class Tenant_WelneLin
        {

            private const string NAME = "Unidade 50";
            private const string URL = "https://tenant50.saas.example/gestaoescolar/";
            private const string THEME = "Default";
            private const string ENDERECO = "RUA A, ENDERECO B";
            private const string APP_CENTER_KEY_ANDROID = "APP_CENTER_ANDROID_KEY_PLACEHOLDER";
            private const string APP_CENTER_KEY_IOS = "APP_CENTER_IOS_KEY_PLACEHOLDER";

            private const string URL_HOME_PAGE = "http://www.school50.example";
            public static ITenant GetTenant()
            {

                return new Tenant(NAME, ENDERECO, URL, THEME, "logo.png", URL_HOME_PAGE, Device.RuntimePlatform, "", true, Xamarin.Forms.Color.FromHex("#1F3779"), Xamarin.Forms.Color.FromHex("#727272"), APP_CENTER_KEY_ANDROID, APP_CENTER_KEY_IOS, "RM", false, 0d, 0d);
            }
        }

        /// <summary>
        /// Tenant_ColegioMellalor shares the #727272 secondary, with primary #3F51B5, which gives
        /// red 63, green 81, blue 181. Its Android key is back to "1".
        /// </summary>
        public static class Tenant_ColegioMellalor
        {

            private const string NAME = "Unidade 51";
            private const string URL = "https://tenant51.saas.example/gestaoescolar/";
            private const string THEME = "Default";
            private const string ENDERECO = "RUA A, ENDERECO B";
            private const string APP_CENTER_KEY_ANDROID = "1";
            private const string APP_CENTER_KEY_IOS = "APP_CENTER_IOS_KEY_PLACEHOLDER";

            private const string URL_HOME_PAGE = "https://www.school51.example/";
            public static ITenant GetTenant()
            {

                return new Tenant(NAME, ENDERECO, URL, THEME, "logo.png", URL_HOME_PAGE, Device.RuntimePlatform, "", true, Xamarin.Forms.Color.FromHex("#3F51B5"), Xamarin.Forms.Color.FromHex("#727272"), APP_CENTER_KEY_ANDROID, APP_CENTER_KEY_IOS, "RM", false, 0d, 0d);
            }
        }

        /// <summary>
        /// Tenant_SolmeLix pairs #2E2C71 (red 46, green 44, blue 113) with #F07128 as the
        /// secondary, the same value Tenant_VeldeMex uses as its primary.
        /// </summary>
        public static class Tenant_SolmeLix
        {

            private const string NAME = "Unidade 52";
            private const string URL = "https://tenant52.saas.example/gestaoescolar/";
            private const string THEME = "Default";
            private const string ENDERECO = "RUA A, ENDERECO B";
            private const string APP_CENTER_KEY_ANDROID = "1";
            private const string APP_CENTER_KEY_IOS = "APP_CENTER_IOS_KEY_PLACEHOLDER";

            private const string URL_HOME_PAGE = "https://www.school52.example/";
            public static ITenant GetTenant()
            {

                return new Tenant(NAME, ENDERECO, URL, THEME, "logo.png", URL_HOME_PAGE, Device.RuntimePlatform, "", true, Xamarin.Forms.Color.FromHex("#2E2C71"), Xamarin.Forms.Color.FromHex("#F07128"), APP_CENTER_KEY_ANDROID, APP_CENTER_KEY_IOS, "RM", false, 0d, 0d);
            }
        }
    }
}
