// Stand-in for the phone's web view (the browser behind a Xamarin.Forms WebView): it loads the
// view's source over HTTP, following redirects and keeping cookies, raises Navigating (which the
// app may cancel) and Navigated as the phone's web view does, and keeps the loaded page's address,
// title and links, so the screen can print them and a tap can follow a link.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Runtime.CompilerServices;
using System.Text.RegularExpressions;
using Xamarin.Forms;

namespace CymeVel.Host
{
    public class WebPage
    {
        public WebViewSource Source { get; set; }

        public string Url { get; set; }

        public string Title { get; set; }

        public List<KeyValuePair<string, string>> Links { get; } = new List<KeyValuePair<string, string>>();
    }

    public static class WebPages
    {
        private static readonly ConditionalWeakTable<WebView, WebPage> Loaded = new ConditionalWeakTable<WebView, WebPage>();
        private static readonly HttpClient Client = new HttpClient(new HttpClientHandler { AllowAutoRedirect = false, CookieContainer = new CookieContainer() });

        /// <summary>The page a web view shows, or null before it has loaded.</summary>
        public static WebPage Of(WebView web) => Loaded.TryGetValue(web, out var page) ? page : null;

        /// <summary>Loads every web view under the element (shown or not) whose source changed; true if one did.</summary>
        public static bool LoadNew(Element element)
        {
            var started = false;
            if (element is WebView web && web.Source != null && Of(web)?.Source != web.Source)
            {
                Load(web);
                started = true;
            }
            foreach (var child in ((IElementController)element)?.LogicalChildren ?? Enumerable.Empty<Element>())
            {
                started |= LoadNew(child);
            }
            return started;
        }

        /// <summary>A tap on a link: the web view asks the app first, then opens the address.</summary>
        public static void Follow(WebView web, string href)
        {
            var at = Of(web)?.Url;
            if (at != null ? Uri.TryCreate(new Uri(at), href, out var url) : Uri.TryCreate(href, UriKind.Absolute, out url))
            {
                Navigate(web, url.ToString());
            }
        }

        private static void Load(WebView web)
        {
            var source = web.Source;
            Loaded.AddOrUpdate(web, new WebPage { Source = source });
            if (source is HtmlWebViewSource html)
            {
                // Html given in place is shown at once; the app hears only of the links it follows.
                Read(Of(web), html.Html);
            }
            else if (source is UrlWebViewSource page)
            {
                Navigate(web, page.Url);
            }
        }

        private static void Navigate(WebView web, string url)
        {
            var controller = (IWebViewController)web;
            for (var hop = 0; hop < 10; hop++)
            {
                var navigating = new WebNavigatingEventArgs(WebNavigationEvent.NewPage, new UrlWebViewSource { Url = url }, url);
                controller.SendNavigating(navigating);
                // This phone reaches only the app's own server, on this machine.
                if (navigating.Cancel || !url.StartsWith("http", StringComparison.OrdinalIgnoreCase) || !new Uri(url).IsLoopback)
                {
                    return;
                }
                using (var response = Client.Send(new HttpRequestMessage(HttpMethod.Get, url)))
                {
                    if (response.Headers.Location != null)
                    {
                        url = new Uri(new Uri(url), response.Headers.Location).ToString();
                        continue;
                    }
                    var page = new WebPage { Source = web.Source, Url = url };
                    Read(page, response.Content.ReadAsStringAsync().GetAwaiter().GetResult());
                    Loaded.AddOrUpdate(web, page);
                    controller.SendNavigated(new WebNavigatedEventArgs(WebNavigationEvent.NewPage, new UrlWebViewSource { Url = url }, url,
                        response.IsSuccessStatusCode ? WebNavigationResult.Success : WebNavigationResult.Failure));
                    return;
                }
            }
        }

        private static void Read(WebPage page, string html)
        {
            page.Title = WebUtility.HtmlDecode(Regex.Match(html ?? string.Empty, "<title>(.*?)</title>", RegexOptions.IgnoreCase | RegexOptions.Singleline).Groups[1].Value.Trim());
            foreach (Match link in Regex.Matches(html ?? string.Empty, "<a [^>]*href=\"([^\"]*)\"[^>]*>(.*?)</a>", RegexOptions.IgnoreCase | RegexOptions.Singleline))
            {
                page.Links.Add(new KeyValuePair<string, string>(WebUtility.HtmlDecode(Regex.Replace(link.Groups[2].Value, "<[^>]*>", string.Empty).Trim()), WebUtility.HtmlDecode(link.Groups[1].Value)));
            }
        }
    }
}
