using System.Drawing;
using System.Windows.Forms;
using Sunny.UI;

namespace Obsalin
{
    partial class FrmIndonetworkCoIdSetting
    {
        private void InitializeComponent()
        {
            this.Tab1 = new UITabControl { Size = new Size(480, 420) };
            this.TabOptions = new TabPage();
            this.TabFilters = new TabPage();
            this.LblLogin = new UILabel { Location = new Point(10, 10) };
            this.LblUsername = new UILabel { Location = new Point(20, 38) };
            this.Username = new UITextBox { Location = new Point(140, 35), Width = 220 };
            this.LblPassword = new UILabel { Location = new Point(20, 68) };
            this.Password = new UITextBox { Location = new Point(140, 65), Width = 220, PasswordChar = '*' };
            this.LblOptions = new UILabel { Location = new Point(10, 100) };
            this.IsSaveOnlyHasPhone = new UICheckBox { Location = new Point(20, 122), AutoSize = true };
            this.LblPhoneFormat = new UILabel { Location = new Point(20, 153), Text = "Phone format" };
            this.PhoneFormat = new UIComboBox { Location = new Point(140, 150), Width = 220, DropDownStyle = ComboBoxStyle.DropDownList };
            this.LblFilterPhoneInitial = new UILabel { Location = new Point(20, 183), Text = "Phone prefixes" };
            this.FilterPhoneInitial = new UITextBox { Location = new Point(140, 180), Width = 220 };
            this.FilterPhoneInitialInfo = new UILabel { Location = new Point(140, 207) };
            this.LblInterval = new UILabel { Location = new Point(10, 240) };
            this.LblIntervalList = new UILabel { Location = new Point(20, 268) };
            this.IntervalListMin = new UITextBox { Location = new Point(140, 265), Width = 50 };
            this.LblIntervalListTo = new UILabel { Location = new Point(195, 268), Text = "-" };
            this.IntervalListMax = new UITextBox { Location = new Point(210, 265), Width = 50 };
            this.LblSecond1 = new UILabel { Location = new Point(265, 268) };
            this.LblIntervalNextPage = new UILabel { Location = new Point(20, 298) };
            this.IntervalNextPageMin = new UITextBox { Location = new Point(140, 295), Width = 50 };
            this.LblIntervalNextPageTo = new UILabel { Location = new Point(195, 298), Text = "-" };
            this.IntervalNextPageMax = new UITextBox { Location = new Point(210, 295), Width = 50 };
            this.LblSecond2 = new UILabel { Location = new Point(265, 298) };
            this.LblIntervalDetail = new UILabel { Location = new Point(20, 328) };
            this.IntervalDetailMin = new UITextBox { Location = new Point(140, 325), Width = 50 };
            this.LblIntervalDetailTo = new UILabel { Location = new Point(195, 328), Text = "-" };
            this.IntervalDetailMax = new UITextBox { Location = new Point(210, 325), Width = 50 };
            this.LblSecond3 = new UILabel { Location = new Point(265, 328) };
            this.BtnReset = new UISymbolButton { Location = new Point(20, 360), AutoSize = true };
            this.LblFilterUrls = new UILabel { Location = new Point(10, 10) };
            this.FilterUrls = new UITextBox { Location = new Point(10, 35), Size = new Size(450, 150), Multiline = true };

            this.PhoneFormat.Items.AddRange(new object[] { "+{{855}} 12 345 678", "{{0}}12 345 678", "{{855}}12345678" });
            this.TabOptions.Controls.AddRange(new Control[] {
                this.LblLogin, this.LblUsername, this.Username, this.LblPassword, this.Password, this.LblOptions,
                this.IsSaveOnlyHasPhone, this.LblPhoneFormat, this.PhoneFormat, this.LblFilterPhoneInitial,
                this.FilterPhoneInitial, this.FilterPhoneInitialInfo, this.LblInterval, this.LblIntervalList,
                this.IntervalListMin, this.LblIntervalListTo, this.IntervalListMax, this.LblSecond1, this.LblIntervalNextPage,
                this.IntervalNextPageMin, this.LblIntervalNextPageTo, this.IntervalNextPageMax, this.LblSecond2, this.LblIntervalDetail,
                this.IntervalDetailMin, this.LblIntervalDetailTo, this.IntervalDetailMax, this.LblSecond3, this.BtnReset });
            this.TabFilters.Controls.AddRange(new Control[] { this.LblFilterUrls, this.FilterUrls });
            this.Tab1.TabPages.AddRange(new[] { this.TabOptions, this.TabFilters });

            this.Load += new System.EventHandler(this.FrmIndonetworkCoIdSetting_Load);
            this.PhoneFormat.SelectedIndexChanged += new System.EventHandler(this.PhoneFormat_SelectedIndexChanged);
            this.FilterPhoneInitial.TextChanged += new System.EventHandler(this.FilterPhoneInitial_TextChanged);
            this.IsSaveOnlyHasPhone.CheckedChanged += new System.EventHandler(this.IsSaveOnlyHasPhone_CheckedChanged);
            this.BtnReset.Click += new System.EventHandler(this.BtnReset_Click);
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);

            this.ClientSize = new Size(480, 465);
            this.Controls.Add(this.Tab1);
            this.StartPosition = FormStartPosition.CenterParent;
        }
    }
}
