using AngleSharp;
using AngleSharp.Html.Dom;
using Microsoft.Web.WebView2.Core;
using Microsoft.Web.WebView2.DevToolsProtocolExtension;
using Microsoft.Web.WebView2.WinForms;
using Newtonsoft.Json;
using Obsalin;
using Sunny.UI;
using System;
using System.Threading;
using System.Windows.Forms;
using Timer = System.Windows.Forms.Timer;

namespace Obsalin
{
    public partial class FrmMykhmercarCom : FrmWithCallBack
    {
        #region Methods   

        private void Enable()
        {
            BtnContinue.Visible = false;          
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
                
                GetDetail();
            }
        }
        private void Unable()
        {
            TimerWaiting.Stop();
            Waiting.Visible = false;
        }
        private void InitFilterUrl()
        {
            if (string.IsNullOrEmpty(Session.Cfg.FilterUrls) == false)
            {
                var urls = Session.Cfg.FilterUrls.Split("꽺", StringSplitOptions.None);
                Browser.InitFilterUrl(urls, CoreWebView2WebResourceContext.All);
            }
        }
        private void Executing()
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
            BtnExportToExcel.Visible = Result.Datas.Count > 0;

            timerSaveSetting.Enabled = false;
            timerSaveToDb.Enabled = false;
            
            Session.LastUpdate = DateTime.Now;
            SaveSession(false);
        }
        private void IncreaseProgress()
        {
            Progres.Value++;
        }

        #endregion
    }
}
