/*
 * xUnit tests that drive the mykhmercar.com tool form end to end against pages addressed through
 * Ui.Site. They cover opening the form from the menu, a full Start run, refusals to start, the
 * detail step and stopping it, and request blocking. NoListStep overrides OnBrowserReady, so a
 * test can open the browser without the list step and then run only the detail step on targets it
 * queues itself.
 */
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using Newtonsoft.Json.Linq;
using Xunit;
using ZenviVel.Obsalin.Shared.Core;

namespace Obsalin.Tests
{
    public class ToolFormTests
    {
        /// <summary>The tool form whose Start opens the browser on the stand-in page, but runs no list step.</summary>
        private class NoListStep : FrmMykhmercarCom
        {
            public bool Ready;

            public override Task OnBrowserReady()
            {
                Ready = true;
                return Task.CompletedTask;
            }

            /// <summary>
            /// Gives the form a menu, checks the first list and clicks Start, then pumps events
            /// until the browser reports ready.
            /// </summary>
            public void Start()
            {
                FrmMenu = new FrmMenu();
                Show();
                Ui.Get<TreeView>(this, "SaveToList").Nodes[0].Checked = true;
                Ui.Get<Button>(this, "BtnProses").PerformClick();
                Ui.Pump(() => Ready);
            }

            /// <summary>Starts, queues two stand-in cars, and runs the detail step with that interval in seconds.</summary>
            public void RunDetailStep(int interval)
            {
                // Min and max are equal, so the wait between targets is exactly the given number
                // of seconds.
                Session.Cfg.IntervalDetailMin = Session.Cfg.IntervalDetailMax = interval;
                Start();
                Session.Targets.Add(new LeadTarget("101", "Toyota Camry 2012", Ui.Site("car.html?id=101"), ToolCode, ""));
                Session.Targets.Add(new LeadTarget("102", "Lexus RX 350 2010", Ui.Site("car.html?id=102"), ToolCode, ""));
                // LastProcess is cleared before StartDetailStep is called by name through Ui.Call.
                Session.LastProcess = "";
                Ui.Call(this, "StartDetailStep");
            }
        }

        private static FrmMykhmercarCom OpenFromMenu(FrmMenu menu)
        {
            menu.Show();
            Ui.Get<Button>(menu, "BtnMykhmercarCom").PerformClick();
            return menu.OwnedForms.OfType<FrmMykhmercarCom>().Single();
        }

        [Fact]
        public void MenuOpensToolFormWithTheLists()
        {
            Ui.Fresh();
            using (var menu = new FrmMenu())
            {
                var tool = OpenFromMenu(menu);
                Assert.True(tool.Visible);
                Assert.Same(menu, tool.FrmMenu);
                // The Save to tree is expected to hold two lists, Cars and Dealers.
                Assert.Equal(new[] { "Cars", "Dealers" }, Ui.Get<TreeView>(tool, "SaveToList").Nodes.Cast<TreeNode>().Select(n => n.Text));
            }
        }

        [Fact]
        public void StartRunsTheListStepOnTheStandInPageBackToIdle()
        {
            Ui.Fresh();
            using (var menu = new FrmMenu())
            {
                var tool = OpenFromMenu(menu);
                var start = Ui.Get<Button>(tool, "BtnProses");
                var log = Ui.Get<ListGrid>(tool, "Log").Datas;
                Ui.Get<TreeView>(tool, "SaveToList").Nodes[0].Checked = true;

                start.PerformClick();
                // The button reads Stop as soon as the click returns, and the menu's status line
                // shows the account followed by a fixed status text.
                Assert.Equal(CT.Current.Stop, start.Text);
                Assert.Equal(": 病", Ui.Get<Label>(menu, "LblStatus").Text.Substring(tool.Account.Length));
                // Waits, with a limit of 90, until the run clears IsProcessing.
                Ui.Pump(() => !tool.Session.IsProcessing, 90);

                // Log rows are time, type, message, so this checks that the first message is CT's
                // Starting text.
                Assert.Equal(CT.Current.Starting, log[0][2]);
                Assert.Equal("ㅁㅦㅮㅧ", log[1][1]);
                Assert.Equal(CT.Current.Start, start.Text);
                Assert.True(start.Enabled && Ui.Get<Button>(tool, "BtnOtherOptions").Enabled);
                Assert.False(tool.Session.IsProcessing);
                // After the run the browser is closed, the buttons work again, and the saved JSON
                // holds list id 1 with IsProcessing false.
                Assert.Null(tool.Driver);
                var saved = JObject.Parse(File.ReadAllText(Ui.SessionFile));
                Assert.Equal("1", (string)saved["ListIds"][0]);
                Assert.False((bool)saved["IsProcessing"]);
            }
        }

        [Fact]
        public void StartWithoutAListOrWithABadLimitLeavesTheFormIdle()
        {
            Ui.Fresh();
            using (var tool = new FrmMykhmercarCom())
            {
                tool.Show();
                string warning = null;
                Ui.WhenShown(f => f.Text == "Warning", f =>
                {
                    warning = f.Controls.OfType<Label>().Single().Text;
                    f.Close();
                });

                Ui.Get<Button>(tool, "BtnProses").PerformClick();

                // Without a checked list the click only shows the warning: no log row, no saved
                // session, and Start stays enabled.
                Assert.Equal(CT.Current.SelectListBeforeStart, warning);
                Assert.True(Ui.Get<Button>(tool, "BtnProses").Enabled);
                Assert.Empty(Ui.Get<ListGrid>(tool, "Log").Datas);
                Assert.False(tool.Session.IsProcessing);
                Assert.False(File.Exists(Ui.SessionFile));

                Ui.Get<TreeView>(tool, "SaveToList").Nodes[0].Checked = true;
                Ui.Get<TextBox>(tool, "LimitResults").Text = "ten";
                Ui.Get<Button>(tool, "BtnProses").PerformClick();

                // A limit that is not a number gives a single log row whose message starts with a
                // fixed error text and code (3), and the form goes back to idle.
                Assert.StartsWith("Terjadi kesalahan: (3).", Ui.Get<ListGrid>(tool, "Log").Datas.Single()[2]);
                Assert.True(Ui.Get<Button>(tool, "BtnProses").Enabled);
                Assert.Equal(CT.Current.Start, Ui.Get<Button>(tool, "BtnProses").Text);
                Assert.False(tool.Session.IsProcessing);
            }
        }

        [Fact]
        public void DetailStepOpensEachQueuedTargetThenIdles()
        {
            Ui.Fresh();
            using (var tool = new NoListStep())
            {
                // Interval 0 lets the two targets run back to back, and the test waits until the
                // form drops its Driver.
                tool.RunDetailStep(0);
                Ui.Pump(() => tool.Driver == null);

                Assert.Equal(new[] { "101", "102" }, Ui.Get<ListGrid>(tool, "Result").Datas.Select(row => row[0]));
                // The progress bar counts the opened targets, so it ends at 2, and a session file
                // is written.
                Assert.Equal(2, Ui.Get<ProgressBar>(tool, "Progres").Value);
                Assert.Equal(CT.Current.Start, Ui.Get<Button>(tool, "BtnProses").Text);
                Assert.False(tool.Session.IsProcessing);
                Assert.True(File.Exists(Ui.SessionFile));
            }
        }

        [Fact]
        public void StopDuringTheDetailStepEndsTheRunAndKeepsTheResults()
        {
            Ui.Fresh();
            using (var tool = new NoListStep())
            {
                tool.RunDetailStep(1);
                var result = Ui.Get<ListGrid>(tool, "Result").Datas;
                // With a one-second interval the Waiting label shows between targets, and clicking
                // the button, now labelled Stop, ends the run after the first car.
                Ui.Pump(() => Ui.Get<Label>(tool, "Waiting").Visible);

                Ui.Get<Button>(tool, "BtnProses").PerformClick();
                Ui.Pump(() => result.Count == 1);

                // The row already gathered is kept, the browser is closed, and the button reads
                // Start again.
                Assert.Equal("101", result.Single()[0]);
                Assert.Null(tool.Driver);
                Assert.False(tool.Session.IsProcessing);
                Assert.Equal(CT.Current.Start, Ui.Get<Button>(tool, "BtnProses").Text);
            }
        }

        [Fact]
        public void RequestMatchingABlockedPatternIsNotLoaded()
        {
            Ui.Fresh();
            using (var tool = new NoListStep())
            {
                // This is set before Start because blocking is set up only when the browser
                // launches. *id=102 blocks car 102 but not car 101.
                tool.Session.Cfg.FilterUrls = "*id=102";
                tool.Start();
                try
                {
                    Ui.Await(tool.Driver.GoToAsync(Ui.Site("car.html?id=101")));
                    var loaded = tool.Driver.EvaluateExpressionAsync<string>("document.getElementById('car').textContent");
                    Ui.Await(loaded);
                    Assert.Equal("Car 101", loaded.Result);
                    // The aborted navigation makes GoToAsync throw a PuppeteerException.
                    Assert.ThrowsAny<PuppeteerSharp.PuppeteerException>(() => Ui.Await(tool.Driver.GoToAsync(Ui.Site("car.html?id=102"))));
                }
                finally
                {
                    // Closes the browser even when an assertion fails.
                    Ui.Await(tool.Browser.Close());
                }
            }
        }
    }
}
