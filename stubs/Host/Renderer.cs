// Stand-in for the phone: what Xamarin.Forms' Android renderers do that the app's code relies on.
// After every piece of main-thread work it creates the Shell's current page, marks the shown pages as
// on screen (so that alerts are shown), sends appearing and disappearing when the top page changes,
// keeps the alerts and action sheets waiting for an answer, loads what each WebView is given, and
// refuses, as Android does, a change to a shown view made off the main thread.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Runtime.CompilerServices;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace Brivevio.Gestor.Host
{
    public sealed class Renderer : IDisposable
    {
        readonly MainLoop loop;
        readonly ConditionalWeakTable<WebView, WebViewSource> loaded = new ConditionalWeakTable<WebView, WebViewSource>();
        readonly ConditionalWeakTable<Element, object> watched = new ConditionalWeakTable<Element, object>();
        Page shown;

        public Application App { get; }

        /// <summary>Alerts (AlertArguments) and action sheets (ActionSheetArguments) not answered yet.</summary>
        public List<object> Dialogs { get; } = new List<object>();

        /// <summary>What each WebView shows: its address, status and title, or its HTML text.</summary>
        public ConditionalWeakTable<WebView, string> WebState { get; } = new ConditionalWeakTable<WebView, string>();

        public Renderer(Application app, MainLoop loop)
        {
            App = app;
            this.loop = loop;
            MessagingCenter.Subscribe<Page, AlertArguments>(this, Page.AlertSignalName, (page, alert) => Dialogs.Add(alert));
            MessagingCenter.Subscribe<Page, ActionSheetArguments>(this, Page.ActionSheetSignalName, (page, sheet) => Dialogs.Add(sheet));
            app.MainPage.IsPlatformEnabled = true;
            loop.AfterWork = Pass;
            Pass();
        }

        /// <summary>The pages on screen, bottom first: the Shell's navigation stack, then the modal pages.</summary>
        public IReadOnlyList<Page> Pages()
        {
            var pages = new List<Page>();
            if (App.MainPage is Shell shell && shell.CurrentItem?.CurrentItem is ShellSection section)
            {
                var root = (section.CurrentItem as IShellContentController)?.Page;
                if (root != null)
                    pages.Add(root);
                pages.AddRange(section.Stack.Where(p => p != null && p != root));
            }
            pages.AddRange(App.MainPage.Navigation.ModalStack);
            return pages;
        }

        public Page Top => Pages().LastOrDefault();

        void Pass()
        {
            if (App.MainPage is Shell shell && shell.CurrentItem?.CurrentItem?.CurrentItem is ShellContent content)
                ((IShellContentController)content).GetOrCreateContent();

            var pages = Pages();
            foreach (var page in pages)
            {
                page.IsPlatformEnabled = true;
                foreach (var element in Tree.All(page).Concat(Shell.GetTitleView(page) is View title ? Tree.All(title) : Enumerable.Empty<Element>()))
                    if (!watched.TryGetValue(element, out _))
                    {
                        watched.Add(element, null);
                        element.PropertyChanged += OffMainThread;
                    }
            }

            var top = pages.LastOrDefault();
            if (top != shown)
            {
                var previous = shown;
                shown = top;
                (previous as IPageController)?.SendDisappearing();
                (top as IPageController)?.SendAppearing();
            }

            foreach (var web in pages.SelectMany(p => Tree.All(p)).OfType<WebView>())
                Load(web);
        }

        /// <summary>Android's views may only be touched from the main thread: a renderer that draws a
        /// change made on another thread throws to the code that made it.</summary>
        void OffMainThread(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            if (loop.IsMainThread)
                return;
            var message = $"CalledFromWrongThreadException: {sender.GetType().Name}.{e.PropertyName} changed off the main thread";
            Console.WriteLine($"[app] {message}");
            throw new InvalidOperationException(message);
        }

        void Load(WebView web)
        {
            var source = web.Source;
            if (source == null || (loaded.TryGetValue(web, out var last) && ReferenceEquals(last, source)))
                return;
            loaded.AddOrUpdate(web, source);
            var controller = (IWebViewController)web;

            if (source is HtmlWebViewSource html)
            {
                WebState.AddOrUpdate(web, "html: " + WebLoader.Text(html.Html));
                controller.SendNavigated(new WebNavigatedEventArgs(WebNavigationEvent.NewPage, source, "", WebNavigationResult.Success));
                return;
            }

            var url = (source as UrlWebViewSource)?.Url;
            var navigating = new WebNavigatingEventArgs(WebNavigationEvent.NewPage, source, url);
            controller.SendNavigating(navigating);
            if (navigating.Cancel)
            {
                WebState.AddOrUpdate(web, "cancelled " + url);
                return;
            }
            Console.WriteLine($"[web] open {url}");
            WebState.AddOrUpdate(web, "loading " + url);
            var busy = loop.Busy();
            Task.Run(async () =>
            {
                var (state, final, ok) = await WebLoader.Fetch(url);
                loop.Post(() =>
                {
                    if (!loaded.TryGetValue(web, out var current) || !ReferenceEquals(current, source))
                        return;
                    Console.WriteLine($"[web] {state}");
                    WebState.AddOrUpdate(web, state);
                    controller.SendNavigated(new WebNavigatedEventArgs(WebNavigationEvent.NewPage, source, final,
                        ok ? WebNavigationResult.Success : WebNavigationResult.Failure));
                });
                busy.Dispose();
            });
        }

        public void Dispose()
        {
            MessagingCenter.Unsubscribe<Page, AlertArguments>(this, Page.AlertSignalName);
            MessagingCenter.Unsubscribe<Page, ActionSheetArguments>(this, Page.ActionSheetSignalName);
            loop.AfterWork = null;
        }
    }

    /// <summary>The browser's network part: follows redirects, keeps cookies, reads the page title. No script runs.</summary>
    static class WebLoader
    {
        static CookieContainer cookies = new CookieContainer();

        public static void ClearCookies() => cookies = new CookieContainer();

        public static async Task<(string state, string final, bool ok)> Fetch(string url)
        {
            if (!Uri.TryCreate(url, UriKind.Absolute, out var uri) || (uri.Scheme != "http" && uri.Scheme != "https"))
                return (url, url, true);
            try
            {
                using (var client = new HttpClient(new HttpClientHandler { CookieContainer = cookies }) { Timeout = TimeSpan.FromSeconds(10) })
                using (var response = await client.GetAsync(uri))
                {
                    var body = await response.Content.ReadAsStringAsync();
                    var title = Regex.Match(body, "<title>(.*?)</title>", RegexOptions.Singleline | RegexOptions.IgnoreCase).Groups[1].Value;
                    var final = response.RequestMessage.RequestUri.ToString();
                    return ($"{final} {(int)response.StatusCode} \"{title}\"", final, response.IsSuccessStatusCode);
                }
            }
            catch (Exception e) when (e is HttpRequestException || e is TaskCanceledException)
            {
                return ($"{url} failed: {e.Message}", url, false);
            }
        }

        public static string Text(string html) =>
            Regex.Replace(Regex.Replace(html ?? "", "<[^>]+>", " "), @"\s+", " ").Trim();
    }
}
