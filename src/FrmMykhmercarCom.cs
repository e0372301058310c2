/*
 * Runs the detail step of a scrape of the site in UrlUtama, visiting each queued target in an
 * embedded browser and adding it to Result. The constructor fills the SaveToList nodes from
 * lists.json. When the browser reports ready during a run, OnBrowserReady clears
 * Session.LastProcess and calls StartDetailStep, which locks the controls, starts the save timers
 * and launches GetDetail. GetDetail ends through StopScrape, which goes through SetIdle to unlock
 * the controls and save the session.
 */
using AngleSharp;
using AngleSharp.Html.Dom;
using Microsoft.Web.WebView2.Core;
using Microsoft.Web.WebView2.DevToolsProtocolExtension;
using Microsoft.Web.WebView2.WinForms;
using Newtonsoft.Json;
using Obsalin;
using Sunny.UI;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using Timer = System.Windows.Forms.Timer;

namespace Obsalin
{
    public partial class FrmMykhmercarCom : FrmWithCallBack
    {
        public FrmMykhmercarCom()
        {
            InitializeComponent();
            ToolId = 1;
            ToolCode = "mykhmercar.com";
            // The OBSALIN_SITE_URL environment variable, when set, takes the place of the default
            // site address.
            UrlUtama = Environment.GetEnvironmentVariable("OBSALIN_SITE_URL") ?? "https://www.mykhmercar.com";
            // lists.json is read from the application's base directory at construction, and each
            // key and value becomes one SaveToList node.
            var lists = JsonConvert.DeserializeObject<Dictionary<string, string>>(File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "lists.json")));
            foreach (var list in lists)
                SaveToList.Nodes.Add(list.Key, list.Value);
        }

        #region Methods   

        /// <summary>Marks the run that start begins; StartDetailStep runs the detail step once the list step has cleared it.</summary>
        private string NewProcessId() => DateTime.Now.ToString("yyyyMMddHHmmss");

        public override async Task OnBrowserReady()
        {
            await base.OnBrowserReady();
            // Outside a run the browser becoming ready does nothing; clearing LastProcess lets
            // StartDetailStep pass its check.
            if (!Session.IsProcessing) return;
            Session.LastProcess = "";
            StartDetailStep();
        }

        /// <summary>Opens each queued target in turn, waits the detail interval and adds it to Result.</summary>
        private async void GetDetail()
        {
            // Exceptions are caught here because this method is async void and is started without
            // being awaited.
            try
            {
                Progres.Maximum = Session.Targets.Count;
                Progres.Value = 0;
                var random = new Random();
                // ToList works on a copy, so changes to Session.Targets during the awaits do not
                // break the loop.
                foreach (var target in Session.Targets.ToList())
                {
                    // A stop is seen only between targets, and returning here skips the StopScrape
                    // call at the end.
                    if (!Session.IsProcessing) return;
                    await Driver.GoToAsync(target.Url);
                    Waiting.Visible = true;
                    // The maximum gets +1 because Random.Next excludes its upper bound, so min 3
                    // and max 5 wait 3, 4 or 5 seconds (3000 to 5000 ms).
                    await Task.Delay(random.Next(Session.Cfg.IntervalDetailMin, Session.Cfg.IntervalDetailMax + 1) * 1000);
                    Waiting.Visible = false;
                    Result.AddData(target.ExtId, target.Name, target.Url);
                    IncreaseProgress();
                }
            }
            catch (Exception ex)
            {
                AddLog(ex.Message, "Error", true);
            }
            StopScrape();
        }

        public override void StopScrape()
        {
            // SetIdle saves the session itself, so the idle state is stored before the base
            // StopScrape runs.
            StopWaiting();
            SetIdle();
            base.StopScrape();
        }

        private void BtnOtherOptions_Click(object sender, EventArgs e)
        {
            using (var frm = new FrmIndonetworkCoIdSetting(Session))
                if (frm.ShowDialog(this) == DialogResult.OK) SaveSession(false);
        }

        /// <summary>
        /// This timer is on only between StartDetailStep and SetIdle, so saving happens at
        /// intervals only during a run.
        /// </summary>
        private void timerSaveSetting_Tick(object sender, EventArgs e) => SaveSession(false);

        private void StartDetailStep()
        {
            BtnContinue.Visible = false;          
            // The setup runs only when LastProcess is empty.
            if (Session.LastProcess == "")
            {
                Category.Enabled = false;
                LimitResults.Enabled = false;
                SaveToList.Enabled = false;
                BtnOtherOptions.Enabled = false;
                BtnActions.Enabled = false;
                Progres.Visible = true;
                BtnExportToExcel.Visible = false;
                Session.IsProcessing = true;                
                Session.IsStopScroll = true;

                BtnProses.Text = BaseConfig<CT>.Current.Stop;
                BtnProses.Enabled = true;
                timerSaveSetting.Enabled = true;
                timerSaveToDb.Enabled = true;
                
                // Not awaited: GetDetail runs while this method returns.
                GetDetail();
            }
        }
        private void StopWaiting()
        {
            TimerWaiting.Stop();
            Waiting.Visible = false;
        }
        private void InitFilterUrl()
        {
            if (string.IsNullOrEmpty(Session.Cfg.FilterUrls) == false)
            {
                // The filter list is stored as one string joined by a fixed separator, and an
                // empty or null value installs no filter.
                var urls = Session.Cfg.FilterUrls.Split("꽺", StringSplitOptions.None);
                Browser.InitFilterUrl(urls, CoreWebView2WebResourceContext.All);
            }
        }
        private void SetIdle()
        {          
            Session.IsStopScroll = true;
            Session.IsProcessing = false;

            Category.Enabled = true;
            LimitResults.Enabled = true;
            SaveToList.Enabled = true;
            BtnAddList.Enabled = true;
            BtnRefreshList.Enabled = true;
            BtnOtherOptions.Enabled = true;
            BtnActions.Enabled = true;

            BtnProses.Text = BaseConfig<CT>.Current.Start;
            BtnProses.Enabled = true;

            Progres.Visible = false;
            // Export is offered only when the run produced at least one result.
            BtnExportToExcel.Visible = Result.Datas.Count > 0;

            timerSaveSetting.Enabled = false;
            timerSaveToDb.Enabled = false;
            
            Session.LastUpdate = DateTime.Now;
            SaveSession(false);
        }
        private void IncreaseProgress()
        {
            // Progres.Maximum is the target count, so this reaches the maximum after the last
            // target.
            Progres.Value++;
        }

        #endregion
    }
}
