/*
 * Test helpers that run the app's forms on the test's own thread and inspect them through
 * reflection. The static constructor points the config folder and site address at temporary and
 * stub locations before any helper is used. Fresh clears the saved session and installs a Windows
 * Forms context, and Pump spins the message loop until a condition holds; Await and WhenShown
 * depend on that loop.
 */
using System;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Obsalin.Tests
{
    /// <summary>Drives the forms on the test's thread: its message loop, the forms' private controls, the stand-in site.</summary>
    internal static class Ui
    {
        static Ui()
        {
            // On Unix, ApplicationData follows XDG_CONFIG_HOME, so SessionFile resolves under the
            // temp folder.
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", Path.Combine(Path.GetTempPath(), "obsalin-tests"));
            Environment.SetEnvironmentVariable("OBSALIN_SITE_URL", Site("index.html"));
        }

        public static string SessionFile => Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "Obsalin", "mykhmercar.com.json");

        /// <summary>
        /// AbsoluteUri escapes '?' in file paths, so restoring it lets a page like "a.html?x=1"
        /// keep its query.
        /// </summary>
        public static string Site(string page) =>
            new Uri(Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../../../stubs/site", page))).AbsoluteUri.Replace("%3F", "?");

        /// <summary>A new session: no saved file, and the forms' async work comes back to this thread.</summary>
        public static void Fresh()
        {
            File.Delete(SessionFile);
            // Async continuations post here and run only while Pump drains the loop.
            SynchronizationContext.SetSynchronizationContext(new WindowsFormsSynchronizationContext());
        }

        public static T Get<T>(object owner, string field)
        {
            // Private fields declared on base classes are not returned for a derived type, so each
            // base type is searched in turn.
            for (var type = owner.GetType(); type != null; type = type.BaseType)
            {
                var info = type.GetField(field, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public);
                if (info != null) return (T)info.GetValue(owner);
            }
            throw new MissingFieldException(field);
        }

        public static void Call(object owner, string method) =>
            typeof(FrmMykhmercarCom).GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(owner, null);

        public static void Pump(Func<bool> done, int seconds = 60)
        {
            var end = DateTime.Now.AddSeconds(seconds);
            while (!done())
            {
                // Fails the test once the deadline passes.
                Assert.True(DateTime.Now < end, "timed out");
                Application.DoEvents();
                Thread.Sleep(20);
            }
        }

        public static void Await(Task task)
        {
            Pump(() => task.IsCompleted);
            // Rethrows the task's exception without wrapping it.
            task.GetAwaiter().GetResult();
        }

        /// <summary>Acts on the first open form that matches, once it shows (a modal dialog included).</summary>
        public static void WhenShown(Func<Form, bool> match, Action<Form> act)
        {
            var timer = new System.Windows.Forms.Timer { Interval = 100 };
            timer.Tick += (sender, e) =>
            {
                foreach (Form form in Application.OpenForms)
                {
                    if (!form.Visible || !match(form)) continue;
                    // Disposing first stops further ticks, so act runs once even if it blocks in a
                    // modal loop.
                    timer.Dispose();
                    act(form);
                    return;
                }
            };
            timer.Start();
        }
    }
}
