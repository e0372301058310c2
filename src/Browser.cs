/*
 * Launches a visible Chromium through PuppeteerSharp, gives its first tab to the owning form as
 * Driver, opens the form's UrlUtama and then calls the form's OnBrowserReady. Request blocking is
 * set up only at launch, from patterns that InitFilterUrl must have added before that. Close
 * resets the form's Driver and the patterns and shuts Chromium.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using Microsoft.Web.WebView2.Core;
using Obsalin;
using PuppeteerSharp;

namespace GarbeVia.Webdriver.Helpers
{
    /// <summary>The tool form's browser: Chromium driven through PuppeteerSharp, in place of the WebView2 host.</summary>
    public class Browser
    {
        private readonly FrmWithCallBack _form;
        private readonly List<Tuple<Regex, CoreWebView2WebResourceContext>> _filters = new List<Tuple<Regex, CoreWebView2WebResourceContext>>();
        private IBrowser _browser;

        public Browser(FrmWithCallBack form) => _form = form;

        /// <summary>Chromium's path: the setting OBSALIN_CHROMIUM, else Debian's.</summary>
        public static string ExecutablePath { get; } = Environment.GetEnvironmentVariable("OBSALIN_CHROMIUM") ?? "/usr/bin/chromium";

        /// <summary>Opens the browser on the form's UrlUtama, then calls the form back.</summary>
        public async Task InitDriver()
        {
            _browser = await Puppeteer.LaunchAsync(new LaunchOptions
            {
                ExecutablePath = ExecutablePath,
                Headless = false,
                Args = new[] { "--no-sandbox", "--disable-gpu", "--no-first-run", "--disable-background-networking", "--disable-component-update", "--disable-sync", "--disable-quic" }
            });
            var page = (await _browser.PagesAsync()).First();
            if (_filters.Count > 0)
            {
                await page.SetRequestInterceptionAsync(true);
                page.Request += async (sender, e) =>
                {
                    // Aborts a request when a filter matches its URL and the filter's context is
                    // All or has the same name, ignoring case, as Puppeteer's resource type. Every
                    // other request is continued, because with interception on it would otherwise
                    // stay pending.
                    if (_filters.Any(f => f.Item1.IsMatch(e.Request.Url) && (f.Item2 == CoreWebView2WebResourceContext.All ||
                        string.Equals(f.Item2.ToString(), e.Request.ResourceType.ToString(), StringComparison.OrdinalIgnoreCase))))
                        await e.Request.AbortAsync();
                    else
                        await e.Request.ContinueAsync();
                };
            }
            _form.Driver = page;
            await page.GoToAsync(_form.UrlUtama);
            await _form.OnBrowserReady();
        }

        /// <summary>Blocks the requests whose URL matches a pattern (* stands for any text) in that resource context.</summary>
        public void InitFilterUrl(string[] urls, CoreWebView2WebResourceContext context)
        {
            foreach (var url in urls)
                _filters.Add(Tuple.Create(new Regex("^" + Regex.Escape(url).Replace("\\*", ".*") + "$", RegexOptions.IgnoreCase), context));
        }

        public async Task Close()
        {
            // The fields are cleared before the await, so a second Close finds no browser to
            // close.
            var browser = _browser;
            _browser = null;
            _form.Driver = null;
            _filters.Clear();
            if (browser != null) await browser.CloseAsync();
        }
    }
}
