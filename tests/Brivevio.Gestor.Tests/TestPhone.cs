using System;
using System.Reflection;
using System.IO;
using System.Net;
using System.Net.Sockets;
using Brivevio.Gestor.Forms;
using Brivevio.Gestor.Host;
using Brivevio.Gestor.Server;
using Xamarin.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Brivevio.Gestor.Tests
{
    /// <summary>
    /// The school server on a free port with its own copy of the data, and the app started on the phone
    /// stand-in exactly as the host starts it, in a fresh device folder.
    /// </summary>
    public sealed class TestPhone : IDisposable
    {
        public SchoolServer Server { get; }
        public Phone Phone { get; private set; }
        public PhoneSettings Settings { get; }
        public string DataFile { get; }
        readonly string folder;

        public TestPhone(Action<PhoneSettings> configure = null)
        {
            folder = Path.Combine(Path.GetTempPath(), "brivevio-test-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            DataFile = Path.Combine(folder, "data.json");
            File.Copy(Path.Combine(AppContext.BaseDirectory, "data.json"), DataFile);
            var url = $"http://127.0.0.1:{FreePort()}";
            Server = SchoolServer.Start(url, DataFile);
            Settings = new PhoneSettings
            {
                DataFolder = Path.Combine(folder, "device"),
                UrlService = url + "/",
                UrlApiQrCode = url + "/api/QRCode",
                Location = "-23.1843,-46.8542",
                Permissions = "all",
                Gps = "on",
            };
            configure?.Invoke(Settings);
            Launch();
        }

        /// <summary>Starts the app again on the same device, as a new process would.</summary>
        public void Relaunch()
        {
            Phone.Dispose();
            Launch();
        }

        void Launch()
        {
            // what a new process starts without: the registered platform classes and the app's statics
            foreach (var name in new[] { "DependencyImplementations", "DependencyTypes" })
            {
                var registrations = typeof(DependencyService).GetField(name, BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
                registrations.GetType().GetMethod("Clear").Invoke(registrations, null);
            }
            Helpers.UsuarioLogado = null;
            Helpers.HOME_PAGE = null;
            Helpers.URL_ABRIR_PUSH = null;
            Helpers.TOKEN = "";
            Phone = Phone.Start(Settings);
        }

        public string Run(string command) => Phone.Run(command);

        /// <summary>Runs the commands in order and returns the last screen.</summary>
        public string Steps(params string[] commands)
        {
            string screen = null;
            foreach (var command in commands)
                screen = Run(command);
            return screen;
        }

        public string LogIn(string login, string password, bool professor = false) => Steps(
            professor ? "tap rdbProfessor" : "show", $"type txtUsuario {login}", $"type txtSenha {password}", "tap btnLogin");

        static int FreePort()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            var port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }

        public void Dispose()
        {
            Phone?.Dispose();
            Server.App.StopAsync().GetAwaiter().GetResult();
            try { Directory.Delete(folder, true); } catch (IOException) { }
        }
    }
}
