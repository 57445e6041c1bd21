/*
 * Covers the failure paths: a tag file that does not exist, a tag line without user data, and
 * frequency setting with and without a chosen region. Each test opens the main window through
 * ReaderWindow, acts on it, and disposes it to stop any loop and disconnect.
 */
using System.Windows.Forms;
using Xunit;
using static UhfHidSample.Tests.ReaderWindow;

namespace UhfHidSample.Tests
{
    /// <summary>The error paths and rules that the jobs rest on.</summary>
    public class ErrorPathTests
    {
        [Fact]
        public void ADeviceThatCannotBeReadFailsToConnect()
        {
            using (ReaderWindow reader = new ReaderWindow(null))
                reader.WaitFor("connect fail");
        }

        [Fact]
        public void ATagWithoutUserMemoryFailsToReadAndWriteUser()
        {
            // The line holds only a UII and a TID, with no third field, so the tag has no user
            // data to read or write.
            using (ReaderWindow reader = new ReaderWindow("E28011606000020A1B2C3D03 E2801160200074CF085F0303"))
            {
                reader.Click("BtReadUser");
                reader.WaitFor("read USER fail, error is memory overflow or  PC is not supported");
                // The second click stops the read loop, and WaitForLoopEnd waits for its thread so
                // the write click starts a loop of its own.
                reader.Click("BtReadUser");
                WaitForLoopEnd();
                reader.Click("BtWriteUser");
                reader.WaitFor("write USER fail, error is memory overflow or  PC is not supported");
            }
        }

        [Fact]
        public void ARegionWithAFixedPlanReadsBackItsPlan()
        {
            using (ReaderWindow reader = new ReaderWindow("E28011606000020A1B2C3D01 E2801160200074CF085F0301"))
                reader.WithSettings(dialog =>
                {
                    // Choosing the first region and hop entry sends that plan, and the log then
                    // shows the plan the reader reads back.
                    Find<ComboBox>(dialog, "CbFre").SelectedIndex = 0;
                    Find<ComboBox>(dialog, "CbHop").SelectedIndex = 0;
                    Find<Button>(dialog, "BtSetFre").PerformClick();
                    Assert.Contains("frequency is 920.125 - 924.875 MHz", Find<TextBox>(dialog, "TbShow").Text);
                });
        }

        [Fact]
        public void SetFrequencySendsNothingWhileNoRegionIsChosen()
        {
            using (ReaderWindow reader = new ReaderWindow("E28011606000020A1B2C3D01 E2801160200074CF085F0301"))
            {
                // Common.SetFrequency stores a plan with minFre 0x70 0xC6 and 0x10 channels
                // directly, so no dialog region matches it when the dialog opens.
                reader.WaitFor("connect success");
                // A plan that matches none of the dialog's regions: none is chosen when it opens.
                Assert.True(Common.SetFrequency(0x04, 0x01, new byte[] { 0x70, 0xC6 }, 0x10, 0x04, 0x00));
                reader.WithSettings(dialog =>
                {
                    Assert.Equal(-1, Find<ComboBox>(dialog, "CbFre").SelectedIndex);
                    // With CbFre at -1, the click only logs a failure.
                    Find<Button>(dialog, "BtSetFre").PerformClick();
                    Assert.EndsWith("set frequency fail\r\n", Find<TextBox>(dialog, "TbShow").Text);
                });
                byte[] minFre = new byte[2], number = new byte[1], one = new byte[1];
                // The single-byte buffer is reused for the four fields that are not checked;
                // minFre and the channel count must still equal what was set before, so nothing
                // was sent.
                Assert.True(Common.GetFrequency(one, one, minFre, number, one, one));
                Assert.Equal(new byte[] { 0x70, 0xC6, 0x10 }, new byte[] { minFre[0], minFre[1], number[0] });
            }
        }
    }
}
