/*
 * Starts or stops a scrape run from one button. When the button shows the stop label, the run is
 * halted. Otherwise the handler requires a save list, copies the form settings into the shared
 * Session, clears the log and results, resets the counters, locks the inputs, starts the save
 * timers, saves the session and then initializes the browser driver. A step counter records how
 * far setup got, so any exception is logged with that stage before the run is stopped.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Web;
using System.Windows.Forms;
using Sunny.UI;
using static Obsalin.MykhmercarCom.Properties.Resources;
using GarbeVia.Webdriver.Helpers;
using AngleSharp.Html.Parser;
using Microsoft.Web.WebView2.Core;
using Newtonsoft.Json;
using Serenity.Services;
using ZenviVel.Obsalin.Shared;
using ZenviVel.Obsalin.Shared.Core;
using Formatting = Newtonsoft.Json.Formatting;

namespace Obsalin
{
    public partial class FrmMykhmercarCom : FrmWithCallBack
    {
        private async void BtnProses_Click(object sender, EventArgs e)
        {
            // The value of step is raised after each stage so the catch block can report which
            // stage threw.
            int step = 0;
            try
            {
                // The button works as a toggle, because its text is switched to the Stop label
                // further down once a run begins.
                if (BtnProses.Text == BaseConfig<CT>.Current.Stop)
                {
                    StopScrape();
                    return;
                }
                step = 1;
                // If the list selector has no text, the click ends with a warning before anything
                // is reset or disabled.
                if (string.IsNullOrEmpty(SaveToList.Text))
                {
                    ShowWarningDialog(BaseConfig<CT>.Current.SelectListBeforeStart, false);
                    return;
                }
                step = 2;
                BtnProses.Enabled = false;
                step = 3;
                Session.Category = Category.Text;
                // Convert.ToInt32 throws on non-numeric text, and that exception is caught below
                // and logged with its step number.
                Session.TargetLimit = Convert.ToInt32(LimitResults.Text);
                Session.IsDebug = IsDebug.Checked;
                Session.IsLoadImage = IsLoadImages.Checked;
                step = 4;
                Session.LastProcess = NewProcessId();
                Log.ClearData();
                Result.ClearData();
                AddLog(BaseConfig<CT>.Current.Starting, global::Module1.SERT("蕍蕪蕢蕫", 1413383428), true);
                FrmMenu.SetAccountStatus(Account, global::Module1.SERT("病", 376272373));
                Session.Targets.Clear();
                // One specific limit value is replaced with another before the limit is read into
                // Session again.
                if (LimitResults.Text == global::Module1.SERT("転", 1513721554))
                    LimitResults.Text = global::Module1.SERT("뀙뀘", 1858842664);
                Session.SearchKeyword = "";
                Session.Category = Category.Text;
                Session.TargetLimit = Convert.ToInt32(LimitResults.Text);
                // Two passes over the checked nodes store node names in ListIds and display texts
                // in ListIdsStr.
                Session.ListIds = TreeviewHelper.Descendants(SaveToList.Nodes).Where(n => n.Checked).Select(n => n.Name).ToList();
                Session.ListIdsStr = TreeviewHelper.Descendants(SaveToList.Nodes).Where(n => n.Checked).Select(n => n.Text).ToList();
                Session.IsDebug = IsDebug.Checked;
                Category.Enabled = LimitResults.Enabled = SaveToList.Enabled = BtnAddList.Enabled =
                    BtnRefreshList.Enabled = BtnOtherOptions.Enabled = BtnActions.Enabled = false;
                Progres.Visible = false;
                BtnExportToExcel.Visible = Result.Datas.Count > 0;
                // The page and scroll counters restart at 1 and scrolling is re-enabled, so the
                // run begins from the first page.
                Session.Page = Session.ScrollKe = 1;
                Session.IsProcessing = true;
                Session.IsStopScroll = false;
                BtnProses.Text = BaseConfig<CT>.Current.Stop;
                Session.JmlInsert = Session.JmlUpdate = Session.JmlIgnored = 0;
                step = 5;
                timerSaveSetting.Enabled = timerSaveToDb.Enabled = true;
                Session.LastUpdate = DateTime.Now;
                SaveSession(false);
                step = 6;
                InitFilterUrl();
                // The driver is initialized only after the session is saved and the filter URL is
                // prepared.
                await Browser.InitDriver();
            }
            catch (Exception ex)
            {
                AddLog(string.Format("Terjadi kesalahan: ({0}).{1}", step, ex.Message), global::Module1.SERT("칊칽칽칠칽", 1381158415), true);
                // Any setup failure ends in StopScrape, which is the same call the stop toggle
                // makes.
                StopScrape();
            }
        }
    }

    public class RequestPost
    {
        public string url { get; set; }
        public string id { get; set; }
        public string text { get; set; }
        public string type { get; set; }
    }

    public class DataList
    {
        public string Name { get; set; }
        public string Url { get; set; }
        public string Location { get; set; }
    }
}
