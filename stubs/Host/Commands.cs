// Stand-in for the phone: the user's hands. Each command does what a touch, the keyboard, the camera,
// the back button or the system would do through Xamarin.Forms' renderer entry points.
using System;
using System.Linq;
using System.Threading;
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using ZXing;
using ZXing.Net.Mobile.Forms;

namespace Brivevio.Gestor.Host
{
    public static class Commands
    {
        public const string Help = @"commands (a target is a [number] of the screen, an x:Name or a text; text#2 is its second match):
  type <target> <text>    type into an entry (replaces its text)
  tap <target>            press a button, tap an image or frame, check a radio button, toggle a check box
  choose <list> <n>       choose the n-th item of a list (a list's [number] or x:Name)
  refresh <list>          pull a list down to refresh it
  answer <button>         answer the alert or action sheet on screen with one of its buttons
  scan <text>             show the camera a QR code that holds this text
  back                    press the back button
  sleep | resume          send the app to the background / bring it back
  token <value>           the push service hands the app a new token
  push <url>              open a push notification that carries this URL while the app runs
  wait <seconds>          let time pass
  show | help | quit";

        public static void Run(Phone phone, string line)
        {
            var words = line.Trim().Split(' ', 2, StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0)
                return;
            var rest = words.Length > 1 ? words[1] : "";
            switch (words[0])
            {
                case "show":
                    return;
                case "help":
                    Console.WriteLine(Help);
                    return;
                case "wait":
                    Thread.Sleep(TimeSpan.FromSeconds(double.Parse(rest, System.Globalization.CultureInfo.InvariantCulture)));
                    return;
                case "token":
                    phone.Loop.Invoke(() => phone.NewPushToken(rest));
                    return;
                case "push":
                    phone.Loop.Invoke(() => phone.PushOpened(rest));
                    return;
                case "sleep":
                    phone.Loop.Invoke(() => phone.App.SendSleep());
                    return;
                case "resume":
                    phone.Loop.Invoke(() => phone.App.SendResume());
                    return;
                case "back":
                    phone.Loop.Invoke(() =>
                    {
                        if (!phone.App.MainPage.SendBackButtonPressed())
                            Console.WriteLine("[app] back: the app goes to the background");
                    });
                    return;
            }
            phone.Loop.Invoke(() => OnScreen(phone, words[0], rest));
        }

        static void OnScreen(Phone phone, string verb, string rest)
        {
            var screen = phone.Screen;
            switch (verb)
            {
                case "type":
                    var parts = rest.Split(' ', 2);
                    var entry = screen.Find(parts[0]) as Entry ?? throw new ArgumentException($"{parts[0]} is not an entry");
                    ((IElementController)entry).SetValueFromRenderer(Entry.TextProperty, parts.Length > 1 ? parts[1] : "");
                    break;
                case "tap":
                    Tap(screen.Find(rest));
                    break;
                case "choose":
                    var args = rest.Split(' ');
                    var list = screen.Find(args[0]);
                    var item = Tree.Items((VisualElement)list).ElementAt(int.Parse(args[1]) - 1).item;
                    if (list is ListView listView)
                        listView.SelectedItem = item;
                    else
                        ((SelectableItemsView)list).SelectedItem = item;
                    break;
                case "refresh":
                    var refreshing = screen.Find(rest) as ListView ?? throw new ArgumentException($"{rest} is not a list");
                    if (refreshing.IsPullToRefreshEnabled)
                    {
                        refreshing.IsRefreshing = true;
                        ((IListViewController)refreshing).SendRefreshing();
                    }
                    break;
                case "answer":
                    Answer(phone.Renderer, rest);
                    break;
                case "scan":
                    var camera = Tree.All(phone.Renderer.Top).OfType<ZXingScannerView>().FirstOrDefault(c => c.IsVisible)
                        ?? throw new ArgumentException("no camera on the screen");
                    if (!camera.RaiseScanResult(new Result(rest, null, null, BarcodeFormat.QR_CODE)))
                        Console.WriteLine("[camera] not scanning");
                    break;
                default:
                    throw new ArgumentException($"unknown command {verb} (help lists them)");
            }
        }

        static void Tap(Element element)
        {
            switch (element)
            {
                case Button button when button.IsEnabled:
                    ((IButtonController)button).SendClicked();
                    return;
                case RadioButton radio:
                    ((IElementController)radio).SetValueFromRenderer(RadioButton.IsCheckedProperty, true);
                    return;
                case CheckBox check:
                    ((IElementController)check).SetValueFromRenderer(CheckBox.IsCheckedProperty, !check.IsChecked);
                    return;
                case View view when view.GestureRecognizers.OfType<TapGestureRecognizer>().Any():
                    foreach (var tap in view.GestureRecognizers.OfType<TapGestureRecognizer>().ToList())
                        tap.SendTapped(view);
                    return;
                default:
                    throw new ArgumentException("nothing happens when that is tapped");
            }
        }

        static void Answer(Renderer renderer, string button)
        {
            var dialog = renderer.Dialogs.FirstOrDefault() ?? throw new ArgumentException("no alert on the screen");
            if (dialog is AlertArguments alert)
            {
                if (button != alert.Accept && button != alert.Cancel)
                    throw new ArgumentException($"the alert has no button {button}");
                renderer.Dialogs.Remove(alert);
                alert.SetResult(button == alert.Accept);
            }
            else if (dialog is ActionSheetArguments sheet)
            {
                if (!sheet.Buttons.Contains(button) && button != sheet.Cancel && button != sheet.Destruction)
                    throw new ArgumentException($"the action sheet has no option {button}");
                renderer.Dialogs.Remove(sheet);
                sheet.SetResult(button);
            }
        }
    }
}
