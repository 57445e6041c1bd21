/*
 * Main form of the sample. On load it finds HID readers, connects to the first one and registers
 * itself as Common.MainForm so that worker loops can post to it. Each operation button toggles on
 * its own text: in its start state it launches one Common loop in EPCThread with LoopEnable set,
 * and in its stop state it asks that loop to end. The loops post results and restore button texts
 * through BeginInvoke, which lands in AddToShow and Common.ChangeLable. Closing the form
 * disconnects the reader.
 */
using System;
using System.Windows.Forms;
using System.Threading;

namespace UhfHidSample
{
    public partial class Main : Form
    {
        public Main()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Runs once when the form loads. It looks for HID devices and connects to the first one
        /// found. If none are found, the form is closed.
        /// </summary>
        private void Main_Load(object sender, EventArgs e)
        {
            string[] hids = new string[32];
            int len = Common.SearchHids(ref hids);
            if(len==0)
            {
                MessageBox.Show("no hid devices");
                Close();
                return;
            }
            // Set before any button can start a worker, since every worker loop posts through
            // MainForm.
            Common.MainForm = this;
            bool connected = Common.ConnectRLM(hids[0]); //连接
            if (connected == true)
            {
                AddToShow("connect success");
            }
            else
            {
                AddToShow("connect fail");
            }
        }

        private void BtInventory_Click(object sender, EventArgs e)
        {
            // The button text doubles as the start/stop state. Common.ChangeLable writes back this
            // exact string, so the two must change together.
            if (BtInventory.Text == "inventory")
            {
                if (Common.EPCThread != null && Common.EPCThread.IsAlive)
                    return;
                // The worker starts only after the reader accepts the inventory command, with
                // anti-collision flag 0x01 and Q from Common.bQ.
                if (Common.Inventory(0x01, Common.bQ))
                {
                    BtInventory.Text = "stop";
                    Common.LoopEnable = true;
                    Common.EPCThread = new Thread(Common.GetUiiThread);
                    Common.EPCThread.IsBackground = true;
                    Common.EPCThread.Start();
                    AddToShow("inventory opened");
                }
                else
                {
                    AddToShow("inventory fail");
                    BtInventory.Text = "inventory";
                }
            }
            else
            {
                // Only sends the stop command. GetUiiThread restores the text and clears
                // LoopEnable when the reader reports the stop, so the button shows stop until then
                // and a second click resends the command.
                Common.SendStopCmd();
            }           
        }

        private void BtReadTid_Click(object sender, EventArgs e)
        {
            if (BtReadTid.Text == "read TID")
            {
                if (Common.EPCThread != null && Common.EPCThread.IsAlive)
                    return;
                AddToShow("reading TID");
                BtReadTid.Text = "stop";
                Common.LoopEnable = true;
                // EPCThread is shared by every loop, so a loop starts only when no other runs.
                Common.EPCThread = new Thread(Common.ReadTidThread);
                Common.EPCThread.IsBackground = true;
                Common.EPCThread.Start();
            }
            else
            {
                // The loop finishes its current read before checking the flag, then restores the
                // button text itself.
                Common.LoopEnable = false;
            }
        }

        private void BtReadUser_Click(object sender, EventArgs e)
        {
            if (BtReadUser.Text == "read USER")
            {
                if (Common.EPCThread != null && Common.EPCThread.IsAlive)
                    return;
                AddToShow("reading USER");
                BtReadUser.Text = "stop";
                Common.LoopEnable = true;
                Common.EPCThread = new Thread(Common.ReadUserThread);
                Common.EPCThread.IsBackground = true;
                Common.EPCThread.Start();
            }
            else
            {
                Common.LoopEnable = false;
            }
        }

        private void BtWriteUser_Click(object sender, EventArgs e)
        {
            if (BtWriteUser.Text == "write USER")
            {
                if (Common.EPCThread != null && Common.EPCThread.IsAlive)
                    return;
                AddToShow("writing USER");
                BtWriteUser.Text = "stop";
                Common.LoopEnable = true;
                Common.EPCThread = new Thread(Common.WriteUserThread);
                Common.EPCThread.IsBackground = true;
                Common.EPCThread.Start();
            }
            else
            {
                Common.LoopEnable = false;
            }
        }

        private void BtVersion_Click(object sender, EventArgs e)
        {
            string versionInfo = "";
            byte[] bSerial = new byte[6];
            byte[] bVersion = new byte[3];
            if ( Common.GetVersion(bSerial,bVersion))
            {
                // The serial is shown as twelve hex digits and the version as dotted decimal, e.g.
                // bytes 1, 2, 3 give 1.2.3.
                versionInfo = versionInfo + "hardware version:" + Common.BytesToHexString(bSerial, 6) + "\n"
                            + "software version:" + bVersion[0].ToString()+"."+ bVersion[1].ToString() + "."+bVersion[2].ToString() + "\n";
                AddToShow("product information:\n" + versionInfo);
            }

            else
            {
                AddToShow("read version fail");
            }
        }

        /// <summary>
        /// Touches the RichTextBox, so it must run on the UI thread; worker loops reach it only
        /// through BeginInvoke.
        /// </summary>
        public void AddToShow(string str)
        {
            RichTBShow.AppendText(str + "\r\n");
            RichTBShow.ScrollToCaret();
        }

        private void BtClear_Click(object sender, EventArgs e)
        {
            RichTBShow.Clear();
        }

        private void BtSettings_Click(object sender, EventArgs e)
        {
            // Modal settings dialog, disposed when it closes.
            using (UHF_Reader.Settings settings = new UHF_Reader.Settings())
            {
                settings.ShowDialog(this);
            }
        }

        private void Main_FormClosed(object sender, FormClosedEventArgs e)
        {
            // Sends the disconnect whatever state the loops are in, and ignores the result.
            Common.DisConnectRLM();
        }
    }
}
