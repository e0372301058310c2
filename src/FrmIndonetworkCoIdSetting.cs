/*
 * Edits the session's AppSettings through a tabbed dialog. On load, SetCfg copies the config into
 * the controls, then SdhInit is set and the phone-prefix preview is built once. The phone format,
 * save-only-has-phone and prefix handlers write to Session.Cfg as soon as they run, while the OK
 * handler fills blank interval boxes with defaults, parses and stores every field, and stamps
 * Session.LastUpdate. Reset only reloads the controls from a new AppSettings, so the login,
 * interval and URL values reach Session.Cfg only through OK.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Obsalin.Shared;
using Sunny.UI;

namespace Obsalin
{
    /// <summary>
    /// Indonetwork.co.id setting form
    /// </summary>
    public partial class FrmIndonetworkCoIdSetting : UIEditForm
    {
        /// <summary>
        /// Shared session whose Cfg object this form changes in place rather than through a copy.
        /// </summary>
        private AppSession Session;
        /// <summary>
        /// Stays false until Load has run SetCfg, so the text and selection handlers skip
        /// rebuilding the preview while the controls are first being filled.
        /// </summary>
        private bool SdhInit = false;

        private System.ComponentModel.IContainer components = null;
        private UITabControl Tab1;
        private TabPage TabOptions;
        private TabPage TabFilters;
        private UITextBox FilterUrls;
        private UILabel LblFilterUrls;
        private UILabel LblSecond1;
        private UITextBox IntervalListMin;
        private UILabel LblIntervalList;
        private UILabel LblIntervalListTo;
        private UITextBox IntervalListMax;
        private UILabel LblIntervalNextPageTo;
        private UITextBox IntervalNextPageMax;
        private UILabel LblSecond2;
        private UITextBox IntervalNextPageMin;
        private UILabel LblIntervalNextPage;
        private UILabel LblIntervalDetailTo;
        private UITextBox IntervalDetailMax;
        private UILabel LblSecond3;
        private UITextBox IntervalDetailMin;
        private UILabel LblIntervalDetail;
        private UISymbolButton BtnReset;
        private UITextBox Password;
        private UILabel LblPassword;
        private UITextBox Username;
        private UILabel LblUsername;
        private UILabel LblLogin;
        private UILabel LblInterval;
        private UILabel LblOptions;
        private UICheckBox IsSaveOnlyHasPhone;
        private UILabel FilterPhoneInitialInfo;
        private UITextBox FilterPhoneInitial;
        private UILabel LblPhoneFormat;
        private UILabel LblFilterPhoneInitial;
        private UIComboBox PhoneFormat;

        public FrmIndonetworkCoIdSetting(AppSession session)
        {
            InitializeComponent();
            this.Session = session;
            // Tab pages take the form's back color so they blend with it.
            this.TabOptions.BackColor = this.BackColor;
            this.TabFilters.BackColor = this.BackColor;


            App.TranslateForms.Add(this);
            TranslateForm();
        }


        private void PhoneFormat_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Stored right away, not deferred to OK, and the preview is rebuilt only after
            // initialization.
            Session.Cfg.PhoneFormat = PhoneFormat.Text;
            if (SdhInit == true) this.SetFilterPhoneInitial();
        }

        private void FrmIndonetworkCoIdSetting_Load(object sender, EventArgs e)
        {
            // Order matters: SetCfg fills the controls with SdhInit still false, then the flag is
            // raised and the preview is built one time with the final values.
            SetCfg(this.Session.Cfg);
            this.SdhInit = true;
            this.SetFilterPhoneInitial();
        }

        private void BtnReset_Click(object sender, EventArgs e)
        {
            // Loads the defaults of a new AppSettings into the controls only; the values are saved
            // when OK runs.
            SetCfg(new AppSettings());
        }

        private void IsSaveOnlyHasPhone_CheckedChanged(object sender, EventArgs e)
        {
            Session.Cfg.IsSaveOnlyHasPhone = IsSaveOnlyHasPhone.Checked;
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            // Records how far the method got (0 = phone fields, 2 = defaults, 3 = saving) so the
            // log entry shows where an exception came from.
            int debugStep = 0;
            try
            {
                Session.Cfg.PhoneFormat = PhoneFormat.Text;
                Session.Cfg.FilterPhoneInitial = FilterPhoneInitial.Text;

                debugStep = 2;
                // Blank boxes get default seconds before parsing, so Convert.ToInt32 never sees
                // empty text; a blank list minimum, for example, is saved as 20. Non-numeric text
                // still throws and is handled by the catch below.
                if (IntervalListMin.Text == "")
                {
                    IntervalListMin.Text = "20";
                }
                if (IntervalListMax.Text == "")
                {
                    IntervalListMax.Text = "25";
                }
                if (IntervalNextPageMin.Text == "")
                {
                    IntervalNextPageMin.Text = "30";
                }
                if (IntervalNextPageMax.Text == "")
                {
                    IntervalNextPageMax.Text = "90";
                }
                if (IntervalDetailMin.Text == "")
                {
                    IntervalDetailMin.Text = "3";
                }
                if (IntervalDetailMax.Text == "")
                {
                    IntervalDetailMax.Text = "5";
                }
                // Right(1) is compared with a comma and Left(Length - 1) keeps all but one
                // character, so "a.com,b.com," is saved as "a.com,b.com".
                if (FilterUrls.Text.Right(1) == ",")
                {
                    FilterUrls.Text = this.FilterUrls.Text.Left(this.FilterUrls.Text.Length - 1);
                }
                //save
                debugStep = 3;
                Session.Cfg.Username = Username.Text;
                // Stored encrypted; SetCfg reverses this with DecryptRSA when the form is filled.
                Session.Cfg.Password = Password.Text.EncryptRSA("");
                Session.Cfg.IsSaveOnlyHasPhone = IsSaveOnlyHasPhone.Checked;
                Session.Cfg.IntervalListMin = Convert.ToInt32(IntervalListMin.Text);
                Session.Cfg.IntervalListMax = Convert.ToInt32(IntervalListMax.Text);
                Session.Cfg.IntervalNextPageMin = Convert.ToInt32(IntervalNextPageMin.Text);
                Session.Cfg.IntervalNextPageMax = Convert.ToInt32(IntervalNextPageMax.Text);
                Session.Cfg.IntervalDetailMin = Convert.ToInt32(IntervalDetailMin.Text);
                Session.Cfg.IntervalDetailMax = Convert.ToInt32(IntervalDetailMax.Text);
                Session.Cfg.FilterUrls = FilterUrls.Text;

                // Reached only when every assignment above succeeded.
                Session.LastUpdate = DateTime.Now;
            }
            catch (Exception ex)
            {
                App.Debug(
                    $"debugStep:{debugStep} - " + ex.Message,
                    "MykhmercarComSetting::btnOK_Click"
                );
                // Resetting DialogResult to None stops the dialog closing with an OK result, so
                // the user can correct the input after the warning.
                DialogResult = DialogResult.None;
                ShowWarningDialog(ex.Message);
            }
        }

        private void FilterPhoneInitial_TextChanged(object sender, EventArgs e)
        {
            //use func
            if (SdhInit == true) this.SetFilterPhoneInitial();
        }

        /**
         * Set Config from Class instance 
         */
        public void SetCfg(AppSettings cfg)
        {
            //login
            Username.Text = cfg.Username;
            // Cleared first so that, when the config has no stored password, the box does not keep
            // earlier text; the decrypted value is set further down.
            Password.Text = ""; //hide pass
            
            //Filter pre phone
            FilterPhoneInitial.Text = cfg.FilterPhoneInitial;
            // FindStringExact returns -1 when no item matches, which leaves the combo box with no
            // selection.
            PhoneFormat.SelectedIndex = PhoneFormat.FindStringExact(cfg.PhoneFormat);

            if (string.IsNullOrEmpty(cfg.Password) == false) Password.Text = cfg.Password.DecryptRSA("");
            IsSaveOnlyHasPhone.Checked = cfg.IsSaveOnlyHasPhone;
            //options
            IntervalListMin.Text = cfg.IntervalListMin.ToString();
            IntervalListMax.Text = cfg.IntervalListMax.ToString();
            IntervalNextPageMin.Text = cfg.IntervalNextPageMin.ToString();
            IntervalNextPageMax.Text = cfg.IntervalNextPageMax.ToString();
            IntervalDetailMin.Text = cfg.IntervalDetailMin.ToString();
            IntervalDetailMax.Text = cfg.IntervalDetailMax.ToString();
            //filters
            FilterUrls.Text = cfg.FilterUrls;
        }


        /// <summary>
        /// Translate Controls Text
        /// </summary>
        public void TranslateForm()
        {
            // The form caption and the options tab both use the Options text.
            var ct = CT.Current;
            this.Text = ct.Options;
            this.TabOptions.Text = ct.Options;
            this.TabFilters.Text = ct.Filters;
            this.LblLogin.Text = ct.Login;
            this.LblUsername.Text = ct.Username;
            this.LblPassword.Text = ct.Password;
            this.LblOptions.Text = ct.Options;
            this.IsSaveOnlyHasPhone.Text = ct.IsSaveOnlyHasPhone;
            this.LblInterval.Text = ct.Interval;
            this.LblIntervalList.Text = ct.GetList;
            this.LblIntervalNextPage.Text = ct.NextPage;
            this.LblIntervalDetail.Text = ct.GetDetail;
            this.LblSecond1.Text = ct.Seconds;
            this.LblSecond2.Text = ct.Seconds;
            this.LblSecond3.Text = ct.Seconds;
            this.LblFilterUrls.Text = ct.FilterBlockedUrls;
            this.BtnReset.Text = ct.ResetDefault;
        }

        /// <summary>
        /// set filter pre phone result
        /// </summary>
        public void SetFilterPhoneInitial()
        {
            string phoneInitialResult = "";
            try
            {
                // Plus signs are removed and the cleaned list is stored, so "+62,+63" becomes
                // "62,63" in both the box and Session.Cfg.
                FilterPhoneInitial.Text = FilterPhoneInitial.Text.Replace("+", "");
                Session.Cfg.FilterPhoneInitial = FilterPhoneInitial.Text;
                if (!string.IsNullOrEmpty(PhoneFormat.Text) && !string.IsNullOrEmpty(FilterPhoneInitial.Text))
                {
                    // The part of the phone format that GetBetween returns for the "{{" and "}}"
                    // markers is put in front of every prefix.
                    string phoneInitialResultString = StringHelper.GetBetween(PhoneFormat.Text, "{{", "}}");
                    if (string.IsNullOrEmpty(FilterPhoneInitial.Text) == false)
                    {
                        // Each comma-separated prefix becomes an item ending in " ,", and the
                        // items are joined with ","; with prefixes "62,63" and extracted part R
                        // the result is "R62 ,,R63 ,".
                        var prefixes = FilterPhoneInitial.Text.Split(',');
                        var prefixTexts = new List<string>();
                        foreach( var prefix in prefixes)
                        {
                            prefixTexts.Add(phoneInitialResultString + prefix + " ,");
                        }
                        phoneInitialResult = string.Join(",", prefixTexts);
                    }
                }
            }
            catch (Exception ex)
            {
                // Errors are only logged; the preview below is still written, empty in that case.
                App.Debug(ex.Message, "FrmIndonetworkCoIdSetting::SetFilterPhoneInitial");
            }
            // Written on every call, so when the format or the prefixes are empty only "| " and
            // the translated text remain.
            FilterPhoneInitialInfo.Text = phoneInitialResult + "| " + CT.Current.PhoneInitial;
        }

        protected override void Dispose(bool disposing)
        {
            // Standard WinForms dispose pattern: designer components are released only on explicit
            // disposal, then the base form cleans up.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
