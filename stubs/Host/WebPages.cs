// Stand-in for the phone's web view (the browser behind a Xamarin.Forms WebView): it loads the
// view's source over HTTP, following redirects and keeping cookies, raises Navigating (which the
// app may cancel) and Navigated as the phone's web view does, and keeps the loaded page's address,
// title, links and forms (input, select, textarea, submit button), so the screen can print them, a
// tap can follow a link and a filled-in form can be sent as the browser sends it.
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

        public List<WebForm> Forms { get; } = new List<WebForm>();
    }

    public class WebForm
    {
        public string Method { get; set; }

        public string Action { get; set; }

        /// <summary>The submit button's text.</summary>
        public string Submit { get; set; }

        public List<WebField> Fields { get; } = new List<WebField>();
    }

    public class WebField
    {
        /// <summary>input, select or textarea.</summary>
        public string Kind { get; set; }

        public string Name { get; set; }

        public string Value { get; set; }

        /// <summary>A select's options: text and value.</summary>
        public List<KeyValuePair<string, string>> Options { get; } = new List<KeyValuePair<string, string>>();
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

        /// <summary>A tap on a link (or a posted form, with its fields): the web view asks the app first, then opens the address.</summary>
        public static void Follow(WebView web, string href, HttpContent form = null)
        {
            var at = Of(web)?.Url;
            if (at != null ? Uri.TryCreate(new Uri(at), href, out var url) : Uri.TryCreate(href, UriKind.Absolute, out url))
            {
                Navigate(web, url.ToString(), form);
            }
        }

        /// <summary>A tap on a form's submit button: its fields, url-encoded, go to its action by its method.</summary>
        public static void Submit(WebView web, WebForm form)
        {
            var fields = new FormUrlEncodedContent(form.Fields.Select(field => new KeyValuePair<string, string>(field.Name, field.Value)));
            if (string.Equals(form.Method, "post", StringComparison.OrdinalIgnoreCase))
            {
                Follow(web, form.Action, fields);
            }
            else
            {
                Follow(web, form.Action.Split('?')[0] + "?" + fields.ReadAsStringAsync().GetAwaiter().GetResult());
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

        private static void Navigate(WebView web, string url, HttpContent form = null)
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
                // A form is posted once; its redirects are followed with GET, as a browser does.
                var request = new HttpRequestMessage(form == null ? HttpMethod.Get : HttpMethod.Post, url) { Content = form };
                form = null;
                using (var response = Client.Send(request))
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
                page.Links.Add(new KeyValuePair<string, string>(Text(link.Groups[2].Value), WebUtility.HtmlDecode(link.Groups[1].Value)));
            }
            foreach (Match form in Regex.Matches(html ?? string.Empty, "<form ([^>]*)>(.*?)</form>", RegexOptions.IgnoreCase | RegexOptions.Singleline))
            {
                var webForm = new WebForm { Method = Attribute(form.Groups[1].Value, "method"), Action = Attribute(form.Groups[1].Value, "action") ?? string.Empty,
                    Submit = Text(Regex.Match(form.Groups[2].Value, "<button [^>]*>(.*?)</button>", RegexOptions.IgnoreCase | RegexOptions.Singleline).Groups[1].Value) };
                foreach (Match field in Regex.Matches(form.Groups[2].Value, "<(input|select|textarea) ([^>]*)>(?:(.*?)</\\1>)?", RegexOptions.IgnoreCase | RegexOptions.Singleline))
                {
                    var webField = new WebField { Kind = field.Groups[1].Value.ToLowerInvariant(), Name = Attribute(field.Groups[2].Value, "name") };
                    foreach (Match option in Regex.Matches(field.Groups[3].Value, "<option [^>]*value=\"([^\"]*)\"[^>]*>(.*?)</option>", RegexOptions.IgnoreCase | RegexOptions.Singleline))
                    {
                        webField.Options.Add(new KeyValuePair<string, string>(Text(option.Groups[2].Value), WebUtility.HtmlDecode(option.Groups[1].Value)));
                    }
                    // A select starts on its first option, a text area on its content.
                    webField.Value = Attribute(field.Groups[2].Value, "value") ?? webField.Options.FirstOrDefault().Value ?? (webField.Kind == "textarea" ? WebUtility.HtmlDecode(field.Groups[3].Value) : string.Empty);
                    webForm.Fields.Add(webField);
                }
                page.Forms.Add(webForm);
            }
        }

        private static string Attribute(string attributes, string name)
        {
            var value = Regex.Match(attributes, $"\\b{name}=\"([^\"]*)\"", RegexOptions.IgnoreCase);
            return value.Success ? WebUtility.HtmlDecode(value.Groups[1].Value) : null;
        }

        private static string Text(string html) => WebUtility.HtmlDecode(Regex.Replace(html, "<[^>]*>", string.Empty).Trim());
    }
}
