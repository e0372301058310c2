using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Sunny.UI;
using ZenviVel.Obsalin.Shared.Core;
using Timer = System.Windows.Forms.Timer;

namespace Obsalin
{
    partial class FrmMykhmercarCom
    {
        private IContainer components;
        private UIComboBox Category;
        private UITextBox LimitResults;
        private UIComboTreeView SaveToList;
        private UISymbolButton BtnAddList;
        private UISymbolButton BtnRefreshList;
        private UISymbolButton BtnOtherOptions;
        private UISymbolButton BtnActions;
        private UISymbolButton BtnProses;
        private UISymbolButton BtnContinue;
        private UISymbolButton BtnExportToExcel;
        private UICheckBox IsDebug;
        private UICheckBox IsLoadImages;
        private UIProcessBar Progres;
        private UILabel Waiting;
        private Timer TimerWaiting;
        private Timer timerSaveSetting;
        private Timer timerSaveToDb;
        private ListGrid Result;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new Container();
            var panel = new FlowLayoutPanel { Dock = DockStyle.Top, AutoSize = true };
            this.Category = new UIComboBox();
            this.LimitResults = new UITextBox { Text = "10", Width = 50 };
            this.SaveToList = new UIComboTreeView { Height = 60 };
            this.BtnAddList = new UISymbolButton { Text = "Add list", AutoSize = true };
            this.BtnRefreshList = new UISymbolButton { Text = "Refresh lists", AutoSize = true };
            this.BtnOtherOptions = new UISymbolButton { Text = "Options", AutoSize = true };
            this.BtnActions = new UISymbolButton { Text = "Actions", AutoSize = true };
            this.BtnProses = new UISymbolButton { Text = "Start", AutoSize = true };
            this.BtnContinue = new UISymbolButton { Text = "Continue", AutoSize = true, Visible = false };
            this.BtnExportToExcel = new UISymbolButton { Text = "Export to Excel", AutoSize = true, Visible = false };
            this.IsDebug = new UICheckBox { Text = "Debug", AutoSize = true };
            this.IsLoadImages = new UICheckBox { Text = "Load images", AutoSize = true };
            this.Progres = new UIProcessBar { Visible = false };
            this.Waiting = new UILabel { Text = "Waiting...", Visible = false };
            this.TimerWaiting = new Timer(this.components);
            this.timerSaveSetting = new Timer(this.components) { Interval = 60000 };
            this.timerSaveToDb = new Timer(this.components);
            this.Log = new ListGrid { Dock = DockStyle.Bottom, Height = 160 };
            this.Result = new ListGrid { Dock = DockStyle.Fill };

            panel.Controls.AddRange(new Control[] {
                new UILabel { Text = "Category" }, this.Category, new UILabel { Text = "Limit" }, this.LimitResults,
                new UILabel { Text = "Save to" }, this.SaveToList, this.BtnAddList, this.BtnRefreshList, this.IsDebug,
                this.IsLoadImages, this.BtnOtherOptions, this.BtnActions, this.BtnProses, this.BtnContinue,
                this.BtnExportToExcel, this.Progres, this.Waiting });
            this.Log.Columns.Add("Time", 70);
            this.Log.Columns.Add("Type", 70);
            this.Log.Columns.Add("Message", 600);
            this.Result.Columns.Add("Id", 100);
            this.Result.Columns.Add("Name", 300);
            this.Result.Columns.Add("Url", 400);

            this.BtnProses.Click += new System.EventHandler(this.BtnProses_Click);
            this.BtnOtherOptions.Click += new System.EventHandler(this.BtnOtherOptions_Click);
            this.timerSaveSetting.Tick += new System.EventHandler(this.timerSaveSetting_Tick);

            this.ClientSize = new Size(900, 600);
            this.Controls.Add(this.Result);
            this.Controls.Add(this.Log);
            this.Controls.Add(panel);
            this.Text = "mykhmercar.com";
        }
    }
}
