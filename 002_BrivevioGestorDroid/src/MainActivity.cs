/*
 * Starts the Android app. A launcher splash activity passes the launch intent's extras on to
 * MainActivity and closes itself. MainActivity then initialises the platform libraries, registers
 * the Android implementations of the shared interfaces, restores the push token and loads the
 * Forms App. Push data arrives as intent extras. At a cold start they choose which App constructor
 * runs. While the activity is already running, OnNewIntent hands the URL to the home page through
 * MessagingCenter.
 */
using Android.App;
using Android.Content.PM;
using Android.OS;
using Android.Content;
using System.Threading.Tasks;
using AppPermissionService;
using Badge.Plugin.Abstractions;
using Brivevio.Gestor.Forms;
using Brivevio.Gestor.Forms.Common;
using Brivevio.Gestor.Forms.Interfaces;
using ImageCircle.Forms.Plugin.Droid;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace Brivevio.Gestor.Droid
{
    [Activity(Theme = "@style/MyTheme.Splash", LaunchMode = LaunchMode.SingleTop, Label = "DomusSapiens", Icon = "@drawable/logo", MainLauncher = true, Exported = true, NoHistory = true)]
    public class SplashActivity : Activity
    {
        /// <summary>
        /// NoHistory plus Finish keeps the splash out of the back stack. PutExtras copies the push
        /// keys (url, login, tipo) so that MainActivity's OnCreate can read them from its own
        /// Intent.
        /// </summary>
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            var mainIntent = new Intent(this, typeof(MainActivity));
            mainIntent.PutExtras(Intent);
            StartActivity(mainIntent);
            Finish();
        }

        protected override void OnResume()
        {
            base.OnResume();
            var task = new Task(() =>
            {
                System.Threading.Tasks.Task.Delay(5000);
            });

            task.ContinueWith(t =>
            {
                StartActivity(new Intent(Android.App.Application.Context, typeof(MainActivity)));
            }, TaskScheduler.FromCurrentSynchronizationContext());

            task.Start();
        }
    }

    [Activity(Theme = "@style/MainTheme", LaunchMode = LaunchMode.SingleTop, Label = "DomusSapiens", Icon = "@drawable/logo",
        ConfigurationChanges = ConfigChanges.ScreenSize | ConfigChanges.Orientation | ConfigChanges.UiMode | ConfigChanges.ScreenLayout | ConfigChanges.SmallestScreenSize)]
    public class MainActivity : global::Xamarin.Forms.Platform.Android.FormsAppCompatActivity
    {
        // Keys of the push notification's data that the system hands to SplashActivity as extras.
        const string PUSH_URL = "url";
        const string PUSH_LOGIN = "login";
        const string PUSH_TIPO = "tipo";

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            // Essentials must be initialised before SecureStorage is read below. Forms must be
            // initialised before DependencyService and LoadApplication are used.
            Xamarin.Essentials.Platform.Init(this, savedInstanceState);
            global::Xamarin.Forms.Forms.Init(this, savedInstanceState);
            global::ZXing.Net.Mobile.Forms.Android.Platform.Init();
            ImageCircleRenderer.Init();

            // These registrations come before LoadApplication so that App and its pages can
            // resolve the interfaces when they are built.
            DependencyService.Register<IDatabasePath, DataBasePath_Implementation>();
            DependencyService.Register<IClearCookies, ClearCookiesImplementation_Droid>();
            DependencyService.Register<IBadge, AndroidBadgeImplementation>();
            DependencyService.Register<IGpsDependencyService, GpsDependencyService_Droid>();
            DependencyService.Register<IPermissionService, PermissionService_Droid>();

            // written by PushNotificationFirebaseMessagingService.OnNewToken
            var token = Task.Run(() => SecureStorage.GetAsync("TOKEN")).Result;
            // Task.Run(...).Result blocks until the stored value is read. A null result means no
            // token has been saved yet, and Helpers.TOKEN keeps its current value.
            if (token != null)
                Helpers.TOKEN = token;

            var tenant = Tenants.Tenant_Demo.GetTenant();
            var url = Intent?.GetStringExtra(PUSH_URL);
            // A missing or empty url extra means a normal launch, not one from a notification.
            if (string.IsNullOrEmpty(url))
            {
                LoadApplication(new App(tenant));
            }
            else
            {
                // The parse ignores case. If the tipo extra is missing or unrecognised, tipo stays
                // default(TipoLogin) and the result is ignored, so the url is still opened.
                System.Enum.TryParse(Intent.GetStringExtra(PUSH_TIPO), true, out TipoLogin tipo);
                LoadApplication(new App(tenant, url, Intent.GetStringExtra(PUSH_LOGIN), tipo));
            }
        }

        /// <summary>
        /// With LaunchMode.SingleTop, a new launch reaches this already running instance here
        /// instead of creating another activity.
        /// </summary>
        protected override void OnNewIntent(Intent intent)
        {
            base.OnNewIntent(intent);

            var url = intent?.GetStringExtra(PUSH_URL);
            // A url that arrives before the home page exists is dropped, because there is no
            // sender for the message.
            if (string.IsNullOrEmpty(url) || Helpers.HOME_PAGE == null)
                return;

            // The url is stored in the static first so that a "MudaWebView" subscriber can read it
            // when the message is delivered.
            Helpers.URL_ABRIR_PUSH = url;
            MessagingCenter.Send(Helpers.HOME_PAGE, "MudaWebView");
        }

        /// <summary>
        /// Forwards the result to Essentials and ZXing so that permission requests they started can
        /// complete.
        /// </summary>
        public override void OnRequestPermissionsResult(int requestCode, string[] permissions, Permission[] grantResults)
        {
            Xamarin.Essentials.Platform.OnRequestPermissionsResult(requestCode, permissions, grantResults);
            global::ZXing.Net.Mobile.Android.PermissionsHandler.OnRequestPermissionsResult(requestCode, permissions, grantResults);
            base.OnRequestPermissionsResult(requestCode, permissions, grantResults);
        }
    }

    public enum TelaAbertura
    {
        TelaPrincipal,
        TelaWebView
    }
}
