// Stand-in for the SunnyUI control library (Sunny.UI), which no package registry serves here:
// thin classes on Windows Forms with only the members that this project calls.
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace Sunny.UI
{
    public class UIForm : Form
    {
        /// <summary>
        /// Unlike SunnyUI, whose dialog dims the owner when showMask is true, this stub ignores
        /// showMask and shows a plain modal form titled Warning with the message and one OK button.
        /// </summary>
        public void ShowWarningDialog(string message, bool showMask = false)
        {
            using (var dialog = new Form { Text = "Warning", ClientSize = new Size(360, 120), StartPosition = FormStartPosition.CenterParent })
            {
                dialog.Controls.Add(new Label { Text = message, Dock = DockStyle.Fill, TextAlign = ContentAlignment.MiddleCenter });
                dialog.Controls.Add(new Button { Text = "OK", DialogResult = DialogResult.OK, Dock = DockStyle.Bottom });
                dialog.ShowDialog(this);
            }
        }
    }

    public class UIEditForm : UIForm
    {
        protected readonly Button btnOK = new Button { Text = "OK", DialogResult = DialogResult.OK, Anchor = AnchorStyles.Bottom | AnchorStyles.Right };
        protected readonly Button btnCancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel, Anchor = AnchorStyles.Bottom | AnchorStyles.Right };

        protected override void OnLoad(EventArgs e)
        {
            btnOK.Location = new Point(ClientSize.Width - 170, ClientSize.Height - 35);
            btnCancel.Location = new Point(ClientSize.Width - 85, ClientSize.Height - 35);
            Controls.AddRange(new Control[] { btnOK, btnCancel });
            AcceptButton = btnOK;
            CancelButton = btnCancel;
            base.OnLoad(e);
        }
    }

    public class UITabControl : TabControl { }

    public class UITextBox : TextBox { }

    public class UILabel : Label
    {
        public UILabel() => AutoSize = true;
    }

    public class UISymbolButton : Button { }

    public class UICheckBox : CheckBox { }

    public class UIComboBox : ComboBox { }

    public class UIProcessBar : ProgressBar { }

    /// <summary>The tree combo: its Text names the checked nodes, empty when none.</summary>
    public class UIComboTreeView : TreeView
    {
        public UIComboTreeView() => CheckBoxes = true;

        public override string Text
        {
            get => string.Join("; ", ZenviVel.Obsalin.Shared.TreeviewHelper.Descendants(Nodes).Where(n => n.Checked).Select(n => n.Text));
            set { }
        }
    }

    public class BaseConfig<T> where T : new()
    {
        public static T Current { get; } = new T();
    }
}
