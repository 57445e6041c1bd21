/*
 * Drives each button of the main window and of the settings dialog and checks the log text it
 * produces. Each tag line holds a UII, a TID and user data, and the logged UII carries a 3000
 * prefix before the line's UII hex. Every test opens a ReaderWindow, clicks buttons, and waits
 * until the log matches a regex. Disposing the window stops any running loop and disconnects,
 * which the version check after closing relies on.
 */
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using Xunit;
using static UhfHidSample.Tests.ReaderWindow;

namespace UhfHidSample.Tests
{
    /// <summary>One test for each job of the program, on the reader stand-in.</summary>
    public class JobTests
    {
        /// <summary>
        /// Tag1 holds 16 bytes of user data (32 hex digits) and Tag2 holds 8 bytes (16 hex digits),
        /// the length the write test's regex expects.
        /// </summary>
        const string Tag1 = "E28011606000020A1B2C3D01 E2801160200074CF085F0301 00112233445566778899AABBCCDDEEFF";
        const string Tag2 = "E28011606000020A1B2C3D02 E2801160200074CF085F0302 FFEEDDCCBBAA9988";

        [Fact]
        public void StartConnectsAndClosingDisconnects()
        {
            using (ReaderWindow reader = new ReaderWindow(Tag1))
                reader.WaitFor("connect success");
            // After dispose the reader is disconnected, so reading the version has to fail.
            Assert.False(Common.GetVersion(new byte[6], new byte[3]));
        }

        [Fact]
        public void InventoryLogsEachTagUntilStopped()
        {
            using (ReaderWindow reader = new ReaderWindow(Tag1, Tag2))
            {
                reader.Click("BtInventory");
                reader.WaitFor("UII:3000E28011606000020A1B2C3D01");
                reader.WaitFor("UII:3000E28011606000020A1B2C3D02");
                // While the inventory runs, the button reads "stop"; after the second click the
                // label returns asynchronously, so the test polls for it with Until.
                Assert.Equal("stop", reader.Main.BtInventory.Text);
                reader.Click("BtInventory");
                reader.WaitFor("inventory stopped");
                Until(() => reader.Main.BtInventory.Text == "inventory", "the inventory label");
            }
        }

        [Fact]
        public void ReadTidLogsTheTagsUiiAndTid()
        {
            using (ReaderWindow reader = new ReaderWindow(Tag1))
            {
                reader.Click("BtReadTid");
                reader.WaitFor("read TID success，UII:3000E28011606000020A1B2C3D01，TID:E2801160200074CF085F0301");
            }
        }

        [Fact]
        public void ReadUserLogsTheTagsUserData()
        {
            using (ReaderWindow reader = new ReaderWindow(Tag1))
            {
                reader.Click("BtReadUser");
                reader.WaitFor("read USER success, UII:3000E28011606000020A1B2C3D01, USER:00112233445566778899AABBCCDDEEFF");
            }
        }

        [Fact]
        public void WriteUserWritesWhatReadUserThenShows()
        {
            using (ReaderWindow reader = new ReaderWindow(Tag2))
            {
                reader.Click("BtWriteUser");
                reader.WaitFor("write USER success, UII:3000E28011606000020A1B2C3D02");
                reader.Click("BtWriteUser");
                reader.WaitFor("writing USER stopped");
                WaitForLoopEnd();
                // The loop may write once more before it stops: the last write is on the tag.
                string data = Regex.Matches(reader.Log, "data is ([0-9A-F]{16})").Cast<Match>().Last().Groups[1].Value;
                reader.Click("BtReadUser");
                reader.WaitFor("read USER success, UII:3000E28011606000020A1B2C3D02, USER:" + data);
            }
        }

        [Fact]
        public void VersionShowsSerialAndFirmware()
        {
            using (ReaderWindow reader = new ReaderWindow(Tag1))
            {
                reader.Click("BtVersion");
                // The serial appears as 12 hex digits, which are the six bytes of the buffer
                // GetVersion fills, and the firmware appears as three dotted numbers from its
                // three-byte buffer.
                reader.WaitFor(@"hardware version:[0-9A-F]{12}\s+software version:\d+\.\d+\.\d+");
            }
        }

        [Fact]
        public void ClearEmptiesTheLog()
        {
            using (ReaderWindow reader = new ReaderWindow(Tag1))
            {
                // The test waits for the connect message first, so that no later connect output
                // lands in the log after the clear.
                reader.WaitFor("connect success");
                reader.Click("BtClear");
                Assert.Equal("", reader.Log);
            }
        }

        [Fact]
        public void SettingsShowsThePowerAndFrequencyPlanOnOpen()
        {
            using (ReaderWindow reader = new ReaderWindow(Tag1))
                reader.WithSettings(dialog =>
                {
                    // Opening the dialog reads the power and the frequency plan from the reader
                    // and selects the matching region and hop entries.
                    Assert.Equal("30", Find<TextBox>(dialog, "TbPower").Text);
                    Assert.Contains("read power success, power is 30dBm", Find<TextBox>(dialog, "TbShow").Text);
                    Assert.Contains("frequency is 902.750 - 927.750 MHz", Find<TextBox>(dialog, "TbShow").Text);
                    Assert.Equal("FCC 902-928 MHz", Find<ComboBox>(dialog, "CbFre").Text);
                    Assert.Equal("Random", Find<ComboBox>(dialog, "CbHop").Text);
                });
        }

        [Fact]
        public void SetPowerSetsWhatTheSliderShows()
        {
            using (ReaderWindow reader = new ReaderWindow(Tag1))
                reader.WithSettings(dialog =>
                {
                    TrackBar slider = Find<TrackBar>(dialog, "trackBarPower");
                    // The box shows the slider value plus ten: a value of 15 gives "25", which the
                    // set and the readback must keep.
                    slider.Value = 15;
                    // Setting Value does not raise Scroll, so the protected OnScroll is invoked to
                    // run the dialog's scroll handler.
                    typeof(TrackBar).GetMethod("OnScroll", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(slider, new object[] { System.EventArgs.Empty });
                    Assert.Equal("25", Find<TextBox>(dialog, "TbPower").Text);
                    Find<Button>(dialog, "BtSetPower").PerformClick();
                    Assert.Contains("set power success\r\nread power success, power is 25dBm", Find<TextBox>(dialog, "TbShow").Text);
                    Assert.Equal("25", Find<TextBox>(dialog, "TbPower").Text);
                });
        }

        [Fact]
        public void SetFrequencySetsA50KilohertzPlan()
        {
            using (ReaderWindow reader = new ReaderWindow(Tag1))
                reader.WithSettings(dialog =>
                {
                    // Region index 5 with hop index 1 gives a readback spanning 917.300 to 920.900
                    // MHz, 3.6 MHz wide.
                    Find<ComboBox>(dialog, "CbFre").SelectedIndex = 5;
                    Find<ComboBox>(dialog, "CbHop").SelectedIndex = 1;
                    Find<Button>(dialog, "BtSetFre").PerformClick();
                    Assert.Contains("set frequency success\r\nread frequency success, \r\nfrequency is 917.300 - 920.900 MHz", Find<TextBox>(dialog, "TbShow").Text);
                });
        }
    }
}
