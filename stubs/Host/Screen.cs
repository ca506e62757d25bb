// Stand-in for the phone: the screen as text. It lists what is visible on the top page (and its Shell
// title view), numbered so that a command can name an element by number, x:Name or text. List items
// are drawn from the list's item template, with the item as binding context, as a renderer would.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Text;
using System.Threading;
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using ZXing.Net.Mobile.Forms;

namespace Brivevio.Gestor.Host
{
    static class Tree
    {
        static readonly ConditionalWeakTable<object, Dictionary<object, View>> realized = new ConditionalWeakTable<object, Dictionary<object, View>>();

        /// <summary>The views a renderer would make for a list's items, kept while the items stay the same.</summary>
        public static IEnumerable<(object item, View view)> Items(VisualElement list)
        {
            var source = list is ListView lv ? lv.ItemsSource : (list as ItemsView)?.ItemsSource;
            var template = list is ListView l ? l.ItemTemplate : (list as ItemsView)?.ItemTemplate;
            if (source == null || template == null)
                yield break;
            var views = realized.GetValue(source, _ => new Dictionary<object, View>());
            foreach (var item in source.Cast<object>().ToList())
            {
                if (!views.TryGetValue(item, out var view))
                {
                    var content = template.CreateContent();
                    view = content is ViewCell cell ? cell.View : (View)content;
                    view.BindingContext = item;
                    view.Parent = list;
                    views[item] = view;
                }
                yield return (item, view);
            }
        }

        public static IEnumerable<Element> Children(Element element)
        {
            switch (element)
            {
                case ListView list:
                    return Items(list).Select(i => (Element)i.view);
                case ItemsView items:
                    var views = Items(items).Select(i => (Element)i.view).ToList();
                    return views.Count == 0 && items.EmptyView is View empty ? new[] { empty } : views;
                default:
                    return ((IElementController)element).LogicalChildren;
            }
        }

        public static IEnumerable<Element> All(Element root)
        {
            yield return root;
            foreach (var child in Children(root))
                foreach (var e in All(child))
                    yield return e;
        }
    }

    public sealed class Screen
    {
        readonly Renderer renderer;
        readonly List<Element> numbered = new List<Element>();
        readonly Dictionary<Element, string> names = new Dictionary<Element, string>();
        readonly Dictionary<StreamImageSource, string> streams = new Dictionary<StreamImageSource, string>();

        public Screen(Renderer renderer) => this.renderer = renderer;

        public string Render()
        {
            numbered.Clear();
            names.Clear();
            var page = renderer.Top;
            var text = new StringBuilder();
            if (page == null)
                return "=== (no page)\n";
            var bar = renderer.App.Resources.TryGetValue("PrimaryColor", out var color) ? $"  bar {Hex((Color)color)}" : "";
            var background = page.BackgroundColor.IsDefault ? "" : $"  background {Hex(page.BackgroundColor)}";
            text.AppendLine($"=== {page.GetType().Name} \"{page.Title}\"{bar}{background}");
            var title = Shell.GetTitleView(page);
            if (title != null && title.IsVisible)
                Write(text, title, 1, "header ");
            Write(text, page, 1, "");
            foreach (var dialog in renderer.Dialogs)
            {
                if (dialog is AlertArguments alert)
                    text.AppendLine($"!! alert \"{alert.Title}\": {alert.Message}  [{string.Join("] [", new[] { alert.Accept, alert.Cancel }.Where(b => b != null))}]");
                else if (dialog is ActionSheetArguments sheet)
                    text.AppendLine($"!! choose \"{sheet.Title}\": [{string.Join("] [", sheet.Buttons.Concat(new[] { sheet.Destruction, sheet.Cancel }).Where(b => b != null))}]");
            }
            return text.ToString();
        }

        void Write(StringBuilder text, Element element, int depth, string prefix)
        {
            if (element is VisualElement visual && !visual.IsVisible)
                return;
            Name(element);
            var line = Describe(element);
            if (line != null)
            {
                numbered.Add(element);
                text.Append(new string(' ', depth * 2)).Append($"[{numbered.Count}] {prefix}{line}").AppendLine();
            }
            var listItems = element is ListView || element is ItemsView;
            var n = 0;
            foreach (var child in Tree.Children(element))
            {
                if (listItems && !(child is VisualElement v && v == (element as ItemsView)?.EmptyView))
                    text.Append(new string(' ', depth * 2 + 2)).AppendLine($"-- item {++n} of {NameOf(element).TrimEnd(':', ' ')}");
                Write(text, child, listItems ? depth + 2 : depth, prefix);
            }
        }

        /// <summary>x:Name: the fields that XAML generates on the page or view that declares the element.</summary>
        void Name(Element element)
        {
            if (!(element is Page || element is ContentView))
                return;
            foreach (var field in element.GetType().GetFields(BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public))
                if (field.DeclaringType.Assembly != typeof(Element).Assembly && field.GetValue(element) is Element named && !names.ContainsKey(named))
                    names[named] = field.Name;
        }

        string NameOf(Element element) => names.TryGetValue(element, out var name) ? name + ": " : "";

        string Describe(Element element)
        {
            var name = NameOf(element);
            switch (element)
            {
                case Label label:
                    var spans = label.FormattedText?.Spans.Select(s => s.Text) ?? new[] { label.Text };
                    var spanNames = label.FormattedText?.Spans.Where(s => names.ContainsKey(s)).Select(s => names[s]).ToList();
                    if (spanNames?.Count > 0)
                        name = string.Join(",", spanNames) + ": ";
                    return $"Label {name}{string.Concat(spans).Replace("\n", " ").Trim()}";
                case Entry entry:
                    var value = entry.IsPassword ? new string('*', entry.Text?.Length ?? 0) : entry.Text;
                    return $"Entry {name}\"{value}\" (placeholder {entry.Placeholder})";
                case RadioButton radio:
                    return $"RadioButton {name}({(radio.IsChecked ? "x" : " ")}) {radio.Content}";
                case CheckBox check:
                    return $"CheckBox {name}[{(check.IsChecked ? "x" : " ")}]";
                case Button button:
                    var image = button.ImageSource == null ? "" : $" (image {Source(button.ImageSource)})";
                    var state = button.IsEnabled ? "" : " (disabled)";
                    var bg = button.BackgroundColor.IsDefault ? "" : $" bg {Hex(button.BackgroundColor)}";
                    return $"Button {name}{button.Text}{image}{state}{bg}";
                case ZXingBarcodeImageView code:
                    return $"QR code {name}\"{code.BarcodeValue}\"";
                case ZXingScannerView scanner:
                    return $"Camera {name}{(scanner.IsScanning ? "scanning" : "stopped")}";
                case Image picture:
                    return $"Image {name}{Source(picture.Source)}" + (GestureTap(picture) ? " (tap)" : "");
                case WebView web:
                    return $"WebView {name}" + (renderer.WebState.TryGetValue(web, out var shown) ? shown : "(empty)");
                case ListView list:
                    return $"List {name.TrimEnd(' ', ':')}" + (list.IsRefreshing ? " (refreshing)" : "");
                case ItemsView items:
                    return $"List {name.TrimEnd(' ', ':')}";
                case ActivityIndicator busy:
                    return busy.IsRunning ? $"Busy {name}..." : null;
                case View view when GestureTap(view):
                    return $"{view.GetType().Name} {name}(tap)";
                default:
                    return null;
            }
        }

        static bool GestureTap(View view) => view.GestureRecognizers.OfType<TapGestureRecognizer>().Any();

        string Source(ImageSource source)
        {
            switch (source)
            {
                case null:
                    return "(none)";
                case FileImageSource file:
                    return file.File;
                case StreamImageSource stream:
                    if (!streams.TryGetValue(stream, out var text))
                    {
                        using (var data = stream.Stream(CancellationToken.None).Result)
                        using (var copy = new MemoryStream())
                        {
                            data?.CopyTo(copy);
                            text = $"image ({copy.Length} bytes)";
                        }
                        streams[stream] = text;
                    }
                    return text;
                default:
                    return source.ToString();
            }
        }

        static string Hex(Color color) =>
            $"#{(int)(color.R * 255):X2}{(int)(color.G * 255):X2}{(int)(color.B * 255):X2}";

        /// <summary>The element a command names: a number of the last screen shown, or an x:Name or a text on the screen now, with #k for the k-th match.</summary>
        public Element Find(string target)
        {
            if (int.TryParse(target, out var number))
                return number >= 1 && number <= numbered.Count ? numbered[number - 1] : throw new ArgumentException($"no element [{target}] on the screen");
            Render();
            var occurrence = 1;
            var hash = target.LastIndexOf('#');
            if (hash > 0 && int.TryParse(target.Substring(hash + 1), out var k))
            {
                occurrence = k;
                target = target.Substring(0, hash);
            }
            var matches = numbered.Where(e => (names.TryGetValue(e, out var n) && n == target) || Texts(e).Contains(target)).ToList();
            return matches.Count >= occurrence ? matches[occurrence - 1] : throw new ArgumentException($"no \"{target}\" on the screen");
        }

        static IEnumerable<string> Texts(Element element)
        {
            switch (element)
            {
                case Button b: return new[] { b.Text, (b.ImageSource as FileImageSource)?.File };
                case Label l: return new[] { l.Text, l.FormattedText?.ToString() };
                case Entry e: return new[] { e.Placeholder };
                case RadioButton r: return new[] { r.Content?.ToString() };
                case Image i: return new[] { (i.Source as FileImageSource)?.File };
                default: return Array.Empty<string>();
            }
        }
    }
}
