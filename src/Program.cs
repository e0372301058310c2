/*
 * Runs the Windows Forms message loop with FrmMenu as the main window, so closing the menu ends
 * the application.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Obsalin
{
    internal static class Program
    {
        [STAThread]
        private static void Main()
        {
            Application.EnableVisualStyles();
            Application.Run(new FrmMenu());
        }
    }

    /// <summary>The main window: opens the tools and shows their accounts' status.</summary>
    public class FrmMenu : Form
    {
        private readonly Button BtnMykhmercarCom = new Button { Text = "mykhmercar.com", AutoSize = true, Location = new Point(12, 12) };
        private readonly Label LblStatus = new Label { AutoSize = true, Location = new Point(12, 50) };

        public FrmMenu()
        {
            Text = "Obsalin";
            ClientSize = new Size(320, 90);
            Controls.AddRange(new Control[] { BtnMykhmercarCom, LblStatus });
            // Each click opens a new tool form that the menu owns, linked back to the menu and
            // given the Windows user name as its Account.
            BtnMykhmercarCom.Click += (sender, e) => new FrmMykhmercarCom { FrmMenu = this, Account = Environment.UserName }.Show(this);
        }

        /// <summary>
        /// Writes "account: status" into the label, so acct and busy give "acct: busy".
        /// </summary>
        public void SetAccountStatus(string account, string status) => LblStatus.Text = account + ": " + status;
    }
}
