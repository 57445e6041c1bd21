using System;
using System.IO;
using System.Linq;
using System.Runtime.ExceptionServices;
using System.Text.RegularExpressions;
using System.Threading;
using System.Windows.Forms;

namespace UhfHidSample.Tests
{
    /// <summary>
    /// Opens the program's main window on a reader whose field holds the given tags (a tag file
    /// named by UHF_HID_DEVICES), as the program starts; closing it disconnects the reader.
    /// </summary>
    sealed class ReaderWindow : IDisposable
    {
        readonly string dir = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
        public readonly Main Main = new Main();

        /// <param name="tags">the tag file's lines; null names a file that doesn't exist</param>
        public ReaderWindow(params string[] tags)
        {
            Directory.CreateDirectory(dir);
            string file = Path.Combine(dir, "tags.txt");
            if (tags != null)
                File.WriteAllLines(file, tags);
            Environment.SetEnvironmentVariable("UHF_HID_DEVICES", file);
            Main.Show();
        }

        public string Log => Find<RichTextBox>(Main, "RichTBShow").Text;

        public static T Find<T>(Control parent, string name) where T : Control => (T)parent.Controls.Find(name, true).Single();

        public void Click(string button) => Find<Button>(Main, button).PerformClick();

        /// <summary>Pumps messages until the log matches the pattern, and returns the match.</summary>
        public Match WaitFor(string pattern)
        {
            Match match = null;
            Until(() => (match = Regex.Match(Log, pattern)).Success, "log to match " + pattern + ", log:\n" + Log);
            return match;
        }

        public static void Until(Func<bool> condition, string what)
        {
            DateTime end = DateTime.Now.AddSeconds(10);
            while (!condition())
            {
                if (DateTime.Now > end)
                    throw new TimeoutException("waited for " + what);
                Application.DoEvents();
                Thread.Sleep(10);
            }
        }

        public static void WaitForLoopEnd() => Until(() => Common.EPCThread == null || !Common.EPCThread.IsAlive, "the reader loop to end");

        /// <summary>Clicks "settings" and runs the body on the open dialog, then closes it.</summary>
        public void WithSettings(Action<UHF_Reader.Settings> body)
        {
            ExceptionDispatchInfo failure = null;
            bool opened = false;
            using (System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 50 })
            {
                timer.Tick += (sender, e) =>
                {
                    UHF_Reader.Settings dialog = Application.OpenForms.OfType<UHF_Reader.Settings>().FirstOrDefault();
                    if (dialog == null)
                        return;
                    timer.Stop();
                    opened = true;
                    try { body(dialog); }
                    catch (Exception ex) { failure = ExceptionDispatchInfo.Capture(ex); }
                    dialog.Close();
                };
                timer.Start();
                Click("BtSettings");
            }
            failure?.Throw();
            Xunit.Assert.True(opened, "the settings dialog opened");
        }

        public void Dispose()
        {
            // A loop left running ends before the window that it logs to closes.
            Common.LoopEnable = false;
            Common.SendStopCmd();
            WaitForLoopEnd();
            Application.DoEvents();
            Main.Close();
            Main.Dispose();
            Directory.Delete(dir, true);
        }
    }
}
