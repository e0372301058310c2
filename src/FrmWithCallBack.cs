/*
 * Base form for a scraping tool: it owns a Browser bound to itself, keeps an AppSession that is
 * loaded from and saved to a per-tool JSON file, and writes rows to the Log grid. Once the browser
 * has opened its page it calls OnBrowserReady, which by default runs SimpleScrapeProcess for
 * subclasses to override.
 */
using System;
using System.IO;
using System.Threading.Tasks;
using System.Windows.Forms;
using GarbeVia.Webdriver.Helpers;
using Newtonsoft.Json;
using Obsalin.Shared;
using Sunny.UI;
using ZenviVel.Obsalin.Shared.Core;

namespace Obsalin
{
    /// <summary>Base of a tool form: its session, its browser and its log.</summary>
    public class FrmWithCallBack : UIForm
    {
        protected ListGrid Log;

        public FrmWithCallBack() => Browser = new Browser(this);

        public AppSession Session { get; set; } = new AppSession();
        public int ToolId { get; set; }
        public string ToolCode { get; set; }
        public string UrlUtama { get; set; }
        public bool IsDevelopment { get; set; }
        public string Account { get; set; }
        public FrmMenu FrmMenu { get; set; }
        public Browser Browser { get; }
        public PuppeteerSharp.IPage Driver { get; set; }

        /// <summary>
        /// The file is ApplicationData/Obsalin/&lt;ToolCode&gt;.json, and a null ToolCode gives the
        /// name .json.
        /// </summary>
        private string SessionFile => Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "Obsalin", ToolCode + ".json");

        protected override void OnLoad(EventArgs e)
        {
            if (File.Exists(SessionFile))
                Session = JsonConvert.DeserializeObject<AppSession>(File.ReadAllText(SessionFile));
            base.OnLoad(e);
        }

        /// <summary>
        /// A subclass must set Log before any call. The row is time, type, message, with an empty
        /// time when withTime is false.
        /// </summary>
        public void AddLog(string message, string type, bool withTime) =>
            Log.AddData(withTime ? DateTime.Now.ToString("HH:mm:ss") : "", type, message);

        public void SaveSession(bool withLog)
        {
            Directory.CreateDirectory(Path.GetDirectoryName(SessionFile));
            File.WriteAllText(SessionFile, JsonConvert.SerializeObject(Session, Formatting.Indented));
            if (withLog) AddLog(SessionFile, "Saved", true);
        }

        /// <summary>Ends the run and closes the browser.</summary>
        public virtual void StopScrape() => _ = Browser.Close();

        /// <summary>The browser calls this back once it has opened UrlUtama.</summary>
        public virtual Task OnBrowserReady() => SimpleScrapeProcess();

        protected virtual Task SimpleScrapeProcess() => Task.CompletedTask;
    }
}
