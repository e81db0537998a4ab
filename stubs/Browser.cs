// Stand-in for the WebView2 browser and its DevTools driver (WebView2's runtime is Windows-only):
// Debian's Chromium, headless, driven through PuppeteerSharp. With BGNEKRETNINE_SITE naming a folder,
// requests to the site's host are answered from that folder and other outside requests are aborted.
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using Microsoft.Web.WebView2.Core;
using PuppeteerSharp;
using WebView2.DevTools.Dom;

namespace Obsalin.Web
{
    public class WebView2Browser
    {
        public const string SiteHost = "600subotica.rs";

        private readonly string site = Environment.GetEnvironmentVariable("BGNEKRETNINE_SITE");
        private Regex[] filters = new Regex[0];
        private CoreWebView2WebResourceContext filterContext;
        private Task<IPage> page;
        private volatile bool navigating;

        public string Html { get; private set; } = "";
        public WebView2DevToolsContext Driver { get; private set; }
        public WebView2Browser WebView => this;
        public bool IsBusy => navigating;

        private Task<IPage> Page => page ??= Launch();

        public Task InitBrowser() => Page;

        private async Task<IPage> Launch()
        {
            var chromium = await Puppeteer.LaunchAsync(new LaunchOptions
            {
                Headless = true,
                ExecutablePath = "/usr/bin/chromium",
                Args = new[] { "--no-sandbox", "--disable-gpu", "--no-first-run", "--disable-background-networking", "--disable-component-update", "--disable-sync" },
            }).ConfigureAwait(false);
            var p = (await chromium.PagesAsync().ConfigureAwait(false)).FirstOrDefault() ?? await chromium.NewPageAsync().ConfigureAwait(false);
            await p.SetRequestInterceptionAsync(true).ConfigureAwait(false);
            p.Request += async (s, e) => await Answer(e.Request);
            p.RequestFailed += (s, e) => { if (e.Request.IsNavigationRequest) navigating = false; };
            p.Load += async (s, e) => { navigating = false; await ReadHtml(p); };
            return p;
        }

        private async Task Answer(IRequest request)
        {
            try
            {
                var uri = new Uri(request.Url);
                if (request.IsNavigationRequest && request.Frame?.ParentFrame == null) navigating = true;
                if (filters.Any(f => f.IsMatch(request.Url)) && (filterContext == CoreWebView2WebResourceContext.All || filterContext.ToString() == request.ResourceType.ToString()))
                    await request.AbortAsync();
                else if (site != null && uri.Host == SiteHost)
                    await request.RespondAsync(FromSite(uri));
                else if (site != null && uri.Scheme.StartsWith("http"))
                    await request.AbortAsync();
                else
                    await request.ContinueAsync();
            }
            catch (Exception ex)
            {
                Console.Error.WriteLine($"[browser] {request.Url}: {ex.Message}");
            }
        }

        /// <summary>Path → file; a folder → its index.html; a path without extension → .html.</summary>
        private ResponseData FromSite(Uri uri)
        {
            var path = Path.Combine(Path.GetFullPath(site), Uri.UnescapeDataString(uri.AbsolutePath).TrimStart('/'));
            if (Directory.Exists(path)) path = Path.Combine(path, "index.html");
            else if (Path.GetExtension(path) == "") path += ".html";
            if (!File.Exists(path)) return new ResponseData { Status = HttpStatusCode.NotFound, Body = "Not found", ContentType = "text/plain" };
            var type = Path.GetExtension(path) == ".js" ? "text/javascript" : "text/html; charset=utf-8";
            return new ResponseData { Status = HttpStatusCode.OK, Body = File.ReadAllText(path), ContentType = type };
        }

        private async Task ReadHtml(IPage p)
        {
            try { Html = await p.GetContentAsync(); }
            catch (Exception) { }
        }

        public async Task InitDriver(string url = "")
        {
            Driver = new WebView2DevToolsContext(await Page);
            if (url != "") await NavigateAndWaitAsync(url, 30000);
        }

        /// <summary>True when the page loaded; false when it failed, was aborted or timed out.</summary>
        public async Task<bool> NavigateAndWaitAsync(string url, int timeout)
        {
            navigating = true;
            try
            {
                var p = await Page;
                var response = await p.GoToAsync(url, timeout);
                await ReadHtml(p);
                return response?.Ok == true;
            }
            catch (Exception)
            {
                return false;
            }
            finally
            {
                navigating = false;
            }
        }

        /// <summary>The script's result as JSON text, "null" when it has none or fails, as WebView2 gives it.</summary>
        public async Task<string> ExecuteScriptAsync(string js)
        {
            try
            {
                var p = await Page;
                var result = await p.EvaluateExpressionAsync<string>($"JSON.stringify((0, eval)({Newtonsoft.Json.JsonConvert.SerializeObject(js)}))");
                await ReadHtml(p);
                return result ?? "null";
            }
            catch (Exception)
            {
                return "null";
            }
        }

        public void Stop() => _ = ExecuteScriptAsync("window.stop();");

        public void InitFilterUrl(string[] patterns, CoreWebView2WebResourceContext context)
        {
            filterContext = context;
            filters = patterns.Where(p => p != "")
                .Select(p => new Regex("^" + Regex.Escape(p).Replace("\\*", ".*") + "$", RegexOptions.IgnoreCase)).ToArray();
        }

        public async Task ClearBrowsingDataAsync()
        {
            var client = (await Page).Client;
            await client.SendAsync("Network.clearBrowserCache");
            await client.SendAsync("Network.clearBrowserCookies");
        }

        public void DisposeBrowser()
        {
            var launched = page;
            page = null;
            Driver = null;
            if (launched == null) return;
            try { Task.Run(async () => await (await launched).Browser.CloseAsync()).Wait(10000); }
            catch (AggregateException) { }
        }
    }
}

namespace WebView2.DevTools.Dom
{
    /// <summary>The DevTools context over the browser's page; once disposed it drives nothing.</summary>
    public class WebView2DevToolsContext
    {
        /// <summary>
        /// This stub wraps a PuppeteerSharp page, while the real WebView2 DevTools context is
        /// created from a CoreWebView2 through CreateDevToolsContextAsync.
        /// </summary>
        public WebView2DevToolsContext(IPage page) { Page = page; }

        public IPage Page { get; private set; }

        /// <summary>
        /// In this stub, disposing only drops the page, and the headless browser runs on until
        /// DisposeBrowser. The real context's DisposeAsync releases its DevTools connection.
        /// </summary>
        public Task DisposeAsync()
        {
            Page = null;
            return Task.CompletedTask;
        }
    }
}
