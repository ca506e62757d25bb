// Stand-in for the phone: does on this machine what MainActivity does on Android (register the
// platform classes, read the push token, pick the tenant, load the App), then plays the screen.
// Settings come from the environment (see README); the tests build them in code.
using System;
using System.Globalization;
using System.Linq;
using System.IO;
using System.Text;
using System.Threading.Tasks;
using AppPermissionService;
using Badge.Plugin;
using Badge.Plugin.Abstractions;
using Brivevio.Gestor.Droid;
using Brivevio.Gestor.Forms;
using Brivevio.Gestor.Forms.Common;
using Brivevio.Gestor.Forms.Interfaces;
using Brivevio.Gestor.Forms.Pages;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace Brivevio.Gestor.Host
{
    public sealed class PhoneSettings
    {
        public string DataFolder = Setting("BRIVEVIO_DATA", "data");
        public string Tenant = Setting("BRIVEVIO_TENANT", "Tenant_Demo");
        public string UrlService = Setting("BRIVEVIO_URL_SERVICE", "http://127.0.0.1:5080/");
        public string UrlApiQrCode = Setting("BRIVEVIO_URL_API_QRCODE", "http://127.0.0.1:5080/api/QRCode");
        public string Location = Setting("BRIVEVIO_LOCATION", "-23.1843,-46.8542");
        public string Permissions = Setting("BRIVEVIO_PERMISSIONS", "all");
        /// <summary>on, off (the GPS is switched off) or none (no GPS service registered).</summary>
        public string Gps = Setting("BRIVEVIO_GPS", "on");
        public int SdkInt = int.Parse(Setting("BRIVEVIO_SDK_INT", "33"), CultureInfo.InvariantCulture);
        /// <summary>Set when the app is opened from a push notification that carries a URL.</summary>
        public string PushUrl, PushLogin;
        public TipoLogin PushTipo = TipoLogin.Aluno;

        static string Setting(string name, string fallback) => Environment.GetEnvironmentVariable(name) ?? fallback;
    }

    public sealed class Phone : IDisposable
    {
        static readonly TeeWriter output = TeeWriter.Install();

        public PhoneSettings Settings { get; }
        public MainLoop Loop { get; } = new MainLoop();
        public App App { get; private set; }
        public Renderer Renderer { get; private set; }
        public Screen Screen { get; private set; }

        Phone(PhoneSettings settings) => Settings = settings;

        public static Phone Start(PhoneSettings settings)
        {
            HttpTracker.Install();
            var phone = new Phone(settings);
            // The device's files: Xamarin.Essentials' stand-in keeps its own there, and the app's folder
            // (SpecialFolder.Personal, where DataBasePath_Implementation puts the database) is
            // $HOME/Documents for .NET on Linux.
            Directory.CreateDirectory(Path.Combine(settings.DataFolder, "Documents"));
            Environment.SetEnvironmentVariable("BRIVEVIO_DATA", Path.GetFullPath(settings.DataFolder));
            Environment.SetEnvironmentVariable("HOME", Path.GetFullPath(settings.DataFolder));
            Environment.SetEnvironmentVariable("BRIVEVIO_LOCATION", settings.Location);
            Environment.SetEnvironmentVariable("BRIVEVIO_PERMISSIONS", settings.Permissions);
            phone.Loop.Invoke(phone.OnCreate);
            phone.Settle();
            return phone;
        }

        /// <summary>MainActivity.OnCreate's part.</summary>
        void OnCreate()
        {
            Device.PlatformServices = new PlatformServices(Loop);
            Device.SetIdiom(TargetIdiom.Phone);
            DependencyService.Register<ISystemResourcesProvider, SystemResources>();
            DependencyService.Register<IDatabasePath, DataBasePath_Implementation>();
            DependencyService.RegisterSingleton<IClearCookies>(new ClearCookies());
            DependencyService.RegisterSingleton<IBadge>(CrossBadge.Current);
            if (Settings.Gps != "none")
                DependencyService.RegisterSingleton<IGpsDependencyService>(new Gps(Settings));
            DependencyService.RegisterSingleton<IPermissionService>(new PermissionService(Settings));

            var token = SecureStorage.GetAsync("TOKEN").Result;
            if (token != null)
                Helpers.TOKEN = token;
            SaidaQRCodePage.UrlApiQRCode = Settings.UrlApiQrCode;

            var tenant = new LocalTenant(Settings.Tenant, Settings.UrlService);
            App = Settings.PushUrl == null
                ? new App(tenant)
                : new App(tenant, Settings.PushUrl, Settings.PushLogin, Settings.PushTipo);
            Renderer = new Renderer(App, Loop);
            Screen = new Screen(Renderer);
            App.SendStart();
        }

        public void Settle() => Loop.WaitSettled(TimeSpan.FromSeconds(20));

        /// <summary>Runs one command as the user would, waits for the app to settle and returns what it
        /// printed meanwhile followed by the screen.</summary>
        public string Run(string command)
        {
            string error = null;
            try
            {
                Commands.Run(this, command);
            }
            catch (Exception e)
            {
                error = e.InnerException?.Message ?? e.Message;
            }
            Settle();
            var printed = output.Take();
            return printed + (error == null ? "" : $"?? {error}\n") + Show();
        }

        public string Show()
        {
            string text = null;
            Loop.Invoke(() => text = Screen.Render());
            return text;
        }

        /// <summary>PushNotificationFirebaseMessagingService.OnNewToken's part.</summary>
        public void NewPushToken(string token)
        {
            SecureStorage.SetAsync("TOKEN", token);
            Helpers.TOKEN = token;
        }

        /// <summary>MainActivity.OnNewIntent's part: a push with a URL opened while the app runs.</summary>
        public void PushOpened(string url)
        {
            Helpers.URL_ABRIR_PUSH = url;
            if (Helpers.HOME_PAGE != null)
                MessagingCenter.Send(Helpers.HOME_PAGE, "MudaWebView");
        }

        public void Dispose()
        {
            Renderer?.Dispose();
            Loop.Dispose();
            output.Take();
        }
    }

    /// <summary>The school's tenant as built into the app, with its address pointed at a server of this machine.</summary>
    sealed class LocalTenant : ITenant
    {
        readonly ITenant tenant;

        public LocalTenant(string name, string urlService)
        {
            var type = typeof(Tenants).GetNestedType(name) ?? throw new ArgumentException($"no tenant {name} in Tenants");
            tenant = (ITenant)type.GetMethod("GetTenant").Invoke(null, null);
            UrlService = urlService;
        }

        public string UrlService { get; }
        public string Nome => tenant.Nome;
        public string Endereco => tenant.Endereco;
        public string Thema => tenant.Thema;
        public string NomeLogo => tenant.NomeLogo;
        public string URLHomePage => tenant.URLHomePage;
        public string Plataforma => tenant.Plataforma;
        public string TextoDescritivo => tenant.TextoDescritivo;
        public bool TemLicensaPush => tenant.TemLicensaPush;
        public Color PrimaryColor => tenant.PrimaryColor;
        public Color SecondaryColor => tenant.SecondaryColor;
        public string AppCenterKeyAndroid => tenant.AppCenterKeyAndroid;
        public string AppCenterKeyiOS => tenant.AppCenterKeyiOS;
        public string UsuarioPlaceHolderText => tenant.UsuarioPlaceHolderText;
        public bool UseGPSLocation => tenant.UseGPSLocation;
        public Xamarin.Essentials.Location GetLocation() => tenant.GetLocation();
        public void SetDefaultLocation(Xamarin.Essentials.Location location) => tenant.SetDefaultLocation(location);
    }

    sealed class ClearCookies : IClearCookies
    {
        public void Clear()
        {
            WebLoader.ClearCookies();
            Console.WriteLine("[cookies] cleared");
        }
    }

    sealed class Gps : IGpsDependencyService
    {
        readonly PhoneSettings settings;

        public Gps(PhoneSettings settings) => this.settings = settings;

        public bool IsGpsTurnedOn() => settings.Gps == "on";

        public void OpenSettings() => Console.WriteLine("[settings] the location settings screen opens");
    }

    /// <summary>Android's runtime permissions by SDK level: notifications from 33, media reads from 33.</summary>
    sealed class PermissionService : IPermissionService
    {
        readonly PhoneSettings settings;

        public PermissionService(PhoneSettings settings) => this.settings = settings;

        bool Granted(string permission) =>
            settings.Permissions.Split(',').Select(p => p.Trim()).Any(p => p == "all" || p == permission);

        Task<bool> Check(string permission, int fromSdk) => Task.FromResult(settings.SdkInt < fromSdk || Granted(permission));

        async Task<bool> Request(string permission, int fromSdk)
        {
            var granted = await Check(permission, fromSdk);
            if (settings.SdkInt >= fromSdk)
                Console.WriteLine($"[permission] {permission} asked: {(granted ? "Granted" : "Denied")}");
            return granted;
        }

        public Task<bool> CheckAndRequestPostNotifications() => Request("PostNotifications", 33);
        public Task<bool> CheckOnlyPostNotifications() => Check("PostNotifications", 33);
        public Task<bool> CheckAndRequestMediaImagesRead() => Request("ReadMediaImages", 33);
        public Task<bool> CheckOnlyMediaImagesRead() => Check("ReadMediaImages", 33);
        public Task<bool> CheckAndRequestMediaVideoRead() => Request("ReadMediaVideo", 33);
        public Task<bool> CheckOnlyMediaVideoRead() => Check("ReadMediaVideo", 33);
        public Task<bool> CheckAndRequestMediaAudioRead() => Request("ReadMediaAudio", 33);
        public Task<bool> CheckOnlyMediaAudioRead() => Check("ReadMediaAudio", 33);
        public int GetSDKInt() => settings.SdkInt;
    }

    /// <summary>Console output of the app, the stand-ins and the server is kept and shown with the step under way.</summary>
    sealed class TeeWriter : TextWriter
    {
        readonly StringBuilder captured = new StringBuilder();

        public static TeeWriter Install()
        {
            var tee = new TeeWriter();
            Console.SetOut(TextWriter.Synchronized(tee));
            return tee;
        }

        public override Encoding Encoding => Encoding.UTF8;

        public override void Write(char value)
        {
            lock (captured)
                captured.Append(value);
        }

        /// <summary>What was written since the last call.</summary>
        public string Take()
        {
            lock (captured)
            {
                var text = captured.ToString();
                captured.Clear();
                return text;
            }
        }
    }
}
