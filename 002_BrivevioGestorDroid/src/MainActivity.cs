using Android.App;
using Android.Content.PM;
using Android.OS;
using Android.Content;
using System.Threading.Tasks;

namespace Brivevio.Gestor.Droid
{
    [Activity(Theme = "@style/MyTheme.Splash", LaunchMode = LaunchMode.SingleTop, Label = "DomusSapiens", Icon = "@drawable/logo", MainLauncher = true, Exported = true, NoHistory = true)]
    public class SplashActivity : Activity
    {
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

    public enum TelaAbertura
    {
        TelaPrincipal,
        TelaWebView
    }
}
