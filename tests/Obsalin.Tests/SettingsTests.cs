/*
 * xUnit tests of the options dialog, opened either from a tool form's Options button or built
 * directly on a new AppSession. They check what OK writes into Session.Cfg, the live phone-prefix
 * preview, Reset, and that a reopened tool form shows the saved login.
 */
using System.Windows.Forms;
using Obsalin.Shared;
using Xunit;

namespace Obsalin.Tests
{
    public class SettingsTests
    {
        private static void ShowOptions(FrmMykhmercarCom tool, System.Action<Form> act)
        {
            // The handler is registered before the click, so it is in place when the dialog
            // appears.
            Ui.WhenShown(f => f is FrmIndonetworkCoIdSetting, act);
            Ui.Get<Button>(tool, "BtnOtherOptions").PerformClick();
        }

        [Fact]
        public void OptionsSaveIntoTheSessionAndThePasswordComesBackAfterRestart()
        {
            Ui.Fresh();
            using (var tool = new FrmMykhmercarCom())
            {
                tool.Show();
                ShowOptions(tool, f =>
                {
                    Ui.Get<TextBox>(f, "Username").Text = "dealer";
                    Ui.Get<TextBox>(f, "Password").Text = "s3cret";
                    Ui.Get<TextBox>(f, "IntervalDetailMax").Text = "9";
                    Ui.Get<CheckBox>(f, "IsSaveOnlyHasPhone").Checked = true;
                    Ui.Get<Button>(f, "btnOK").PerformClick();
                });
                Assert.Equal("dealer", tool.Session.Cfg.Username);
                // The password is kept only in encrypted form, and decrypting with an empty key
                // name gives the typed text back.
                Assert.NotEqual("s3cret", tool.Session.Cfg.Password);
                Assert.Equal("s3cret", tool.Session.Cfg.Password.DecryptRSA(""));
                Assert.Equal(9, tool.Session.Cfg.IntervalDetailMax);
                Assert.True(tool.Session.Cfg.IsSaveOnlyHasPhone);
            }

            // A second tool form is expected to show the username and the plain password, so OK
            // must have saved the session and the dialog must decrypt it.
            using (var reopened = new FrmMykhmercarCom())
            {
                reopened.Show();
                string username = null, password = null;
                ShowOptions(reopened, f =>
                {
                    username = Ui.Get<TextBox>(f, "Username").Text;
                    password = Ui.Get<TextBox>(f, "Password").Text;
                    f.Close();
                });
                Assert.Equal("dealer", username);
                Assert.Equal("s3cret", password);
            }
        }

        private static FrmIndonetworkCoIdSetting Dialog(AppSession session)
        {
            Ui.Fresh();
            var dialog = new FrmIndonetworkCoIdSetting(session);
            dialog.Show();
            return dialog;
        }

        [Fact]
        public void OkGivesEmptyIntervalsTheFormsDefaultsAndDropsATrailingComma()
        {
            var session = new AppSession();
            using (var dialog = Dialog(session))
            {
                foreach (var name in new[] { "IntervalListMin", "IntervalListMax", "IntervalNextPageMin", "IntervalNextPageMax", "IntervalDetailMin", "IntervalDetailMax" })
                    Ui.Get<TextBox>(dialog, name).Text = "";
                Ui.Get<TextBox>(dialog, "FilterUrls").Text = "*ads*,*track*,";
                Ui.Get<Button>(dialog, "btnOK").PerformClick();
            }
            var cfg = session.Cfg;
            // With every interval box empty, OK is expected to store 20 to 25, 30 to 90 and 3 to 5
            // for the list, next-page and detail intervals.
            Assert.Equal(new[] { 20, 25, 30, 90, 3, 5 }, new[] { cfg.IntervalListMin, cfg.IntervalListMax, cfg.IntervalNextPageMin, cfg.IntervalNextPageMax, cfg.IntervalDetailMin, cfg.IntervalDetailMax });
            // Only the last comma is removed: *ads*,*track*, becomes *ads*,*track*.
            Assert.Equal("*ads*,*track*", cfg.FilterUrls);
        }

        [Fact]
        public void PreviewJoinsTheFormatsPrefixWithEachPrefixWithoutPlus()
        {
            var session = new AppSession();
            using (var dialog = Dialog(session))
            {
                Ui.Get<ComboBox>(dialog, "PhoneFormat").SelectedIndex = 0;
                Ui.Get<TextBox>(dialog, "FilterPhoneInitial").Text = "+12,15";

                // Format 0 carries 855 in braces, and +12,15 loses its plus signs. Each prefix
                // becomes 85512 or 85515 followed by a space and a comma, the pieces are joined
                // with commas, and "| " plus the CT text ends the preview.
                Assert.Equal("85512 ,,85515 ,| " + CT.Current.PhoneInitial, Ui.Get<Label>(dialog, "FilterPhoneInitialInfo").Text);
                // The change reaches the session at once, before any OK, with the plus removed.
                Assert.Equal("12,15", session.Cfg.FilterPhoneInitial);
                Assert.Equal("+{{855}} 12 345 678", session.Cfg.PhoneFormat);
            }
        }

        [Fact]
        public void ResetFillsTheFieldsWithTheDefaults()
        {
            var defaults = new AppSettings();
            using (var dialog = Dialog(new AppSession()))
            {
                Ui.Get<TextBox>(dialog, "Username").Text = "dealer";
                Ui.Get<TextBox>(dialog, "IntervalListMax").Text = "50";
                Ui.Get<TextBox>(dialog, "FilterUrls").Text = "*ads*";
                Ui.Get<Button>(dialog, "BtnReset").PerformClick();

                // Reset is expected to put the AppSettings defaults into the fields, not merely
                // undo the typed values.
                Assert.Equal(defaults.Username, Ui.Get<TextBox>(dialog, "Username").Text);
                Assert.Equal(defaults.IntervalListMax.ToString(), Ui.Get<TextBox>(dialog, "IntervalListMax").Text);
                Assert.Equal(defaults.FilterUrls, Ui.Get<TextBox>(dialog, "FilterUrls").Text);
            }
        }
    }
}
