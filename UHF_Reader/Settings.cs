/*
 * Reads the reader's output power and frequency settings through Common when the dialog loads,
 * shows them in the slider and combo boxes, and writes new values back when a button is clicked.
 * The slider holds power as an offset: positions 0 to 20 stand for 10 to 30 dBm, so 10 is added on
 * every write and subtracted on every read. Each write is followed by a 200 ms pause and a
 * read-back, so the controls show the values the reader returns. Every outcome is appended to the
 * read-only log box through AddTxt.
 */
using System;
using System.Windows.Forms;
using System.Threading;
using UhfHidSample;

namespace UHF_Reader
{
    public partial class Settings : Form
    {
        public Settings()
        {
            InitializeComponent();
        }

        private void Settings_Load(object sender, EventArgs e)
        {
            //power
            byte[] Power = new byte[1];
           
            if(Common.GetPower(Power))
            {
                TbPower.Text = Convert.ToString(Power[0]);
                // The slider only accepts 0 to 20, so the reported power must lie between 10 and
                // 30 dBm for this assignment to succeed.
                trackBarPower.Value = Power[0] - 10;
                AddTxt("read power success, power is " + Power[0] + "dBm");
            }
            else
            {
                AddTxt("read power fail");
            }
            // Blocks the UI thread for 200 ms between the power request and the frequency request.
            Thread.Sleep(200);
            //frequency
            byte[] FreRegion = new byte[1];
            byte[] MinFre = new byte[2];
            byte[] FreBand = new byte[1];
            byte[] FreNumber = new byte[1];
            byte[] FreSpace = new byte[1];
            byte[] FreHop = new byte[1];
            // Each single-element array receives one byte of the reply, and MinFre receives the
            // two packed start-frequency bytes.
            if(Common.GetFrequency(FreRegion, FreBand, MinFre, FreNumber, FreSpace, FreHop))
            {
                int minFreMhz = 0;

                int minFreKhz = 0;
                int spanKhz = 0;

                int maxFreMhz = 0;
                int maxFreKhz = 0;

                // The top 3 bits of MinFre[1] extend MinFre[0] to form the whole MHz value, and
                // its low 5 bits count steps above that. For the bytes 0x70 and 0xC6, 0x70 << 3 is
                // 896 and 0xC6 >> 5 is 6, giving 902 MHz.
                minFreMhz = (MinFre[0] << 3) + (MinFre[1] >> 5);

                // The step unit depends on this flag: 50 kHz when it is 0, otherwise 125 kHz. With
                // 125 kHz and 6 steps, minFreKhz = 750, so the lower edge reads 902.750 MHz.
                if (FreBand[0] == 0)
                {
                    minFreKhz = 50 * (MinFre[1] & 0x1F);
                    // The span covers FreNumber - 1 gaps between FreNumber channels, each gap
                    // being FreSpace steps wide. For Korea (0x72, 0xA6, 7 channels, spacing 12),
                    // the span is 50 * 12 * 6 = 3600 kHz, running from 917.300 to 920.900 MHz.
                    spanKhz = 50 * FreSpace[0] * (FreNumber[0] - 1);
                }
                else
                {
                    minFreKhz = 125 * (MinFre[1] & 0x1F);
                    spanKhz = 125 * FreSpace[0] * (FreNumber[0] - 1);
                }

                // Carries whole thousands of kHz into the MHz part. For FCC, 750 + 125 * 4 * 50 =
                // 25750 kHz, so 902 + 25 = 927 MHz, and the remainder of 750 gives 927.750.
                maxFreMhz = minFreMhz + (minFreKhz + spanKhz) / 1000;

                maxFreKhz = (minFreKhz + spanKhz) % 1000;

                string FreRange;

                // The kHz parts are written with three digits, so 50 kHz shows as ".050". The region
                // strings compared below match this exact text.
                FreRange = minFreMhz + "." + minFreKhz.ToString("D3") + " - " + maxFreMhz + "." + maxFreKhz.ToString("D3") + " MHz";

                AddTxt("read frequency success, \r\nfrequency is " + FreRange);

                // A hop byte of 0 selects Random and 1 selects Ascending. Any other value falls
                // through to Descending, matching the item order in CbHop.
                if (FreHop[0] == 0x00)
                {
                    CbHop.SelectedIndex = 0;
                }
                else if (FreHop[0] == 0x01)
                {
                    CbHop.SelectedIndex = 1;
                }
                else
                {
                    CbHop.SelectedIndex = 2;
                }

                //frequency region
                if (FreRegion[0] == 0x00)
                {
                    CbFre.SelectedIndex = 0;
                }
                else if (FreRegion[0] == 0x01)
                {
                    CbFre.SelectedIndex = 1;
                }
                else if (FreRegion[0] == 0x02)
                {
                    CbFre.SelectedIndex = 2;
                }
                else if (FreRange == "902.750 - 927.750 MHz")
                {
                    CbFre.SelectedIndex = 3;
                }
                else if (FreRange == "922.750 - 927.750 MHz")
                {
                    CbFre.SelectedIndex = 4;
                }
                else if (FreRange == "917.300 - 920.900 MHz")
                {
                    CbFre.SelectedIndex = 5;
                }
                else if (FreRange == "902.750 - 906.750 MHz")
                {
                    CbFre.SelectedIndex = 6;
                }
                else if (FreRange == "915.750 - 927.750 MHz")
                {
                    CbFre.SelectedIndex = 7;
                }
            }
            else
            {
                AddTxt("read frequency fail");
            }
        }

        private void BtSetPower_Click(object sender, EventArgs e)
        {
            byte[] read_Power = new byte[1];
            // Converts the slider position back to dBm, so position 0 is sent as 10 and position
            // 20 as 30.
            byte power = Convert.ToByte(trackBarPower.Value + 10);

            if (Common.SetPower(power))
            {
                AddTxt("set power success");
                Thread.Sleep(200);
                // The power is read back after the write, so the text box and slider show what the
                // reader reports rather than what was requested.
                if (Common.GetPower(read_Power))
                {
                    TbPower.Text = Convert.ToString(read_Power[0]);
                    trackBarPower.Value = read_Power[0] - 10;
                    AddTxt("read power success, power is " + read_Power[0] + "dBm");
                }
                else
                {
                    AddTxt("read power fail");
                }
            }
            else
            {
                AddTxt("set power fail");
            }
        }

        private void BtSetFre_Click(object sender, EventArgs e)
        {
            int FreRegion = CbFre.SelectedIndex;
            // SelectedIndex is -1 when nothing is chosen: nothing is sent until both are chosen.
            if (FreRegion < 0 || CbHop.SelectedIndex < 0)
            {
                AddTxt("set frequency fail");
                return;
            }
            // The combo index is sent as the hop byte, so 0, 1 and 2 line up with the decoding in
            // Settings_Load.
            byte FreHop = (byte)CbHop.SelectedIndex;

            byte region = 0x04;
            byte[] MinFre = new byte[2];
            byte Band = 0x01;
            byte FreNumber = 0x15;
            byte FreSpace = 0x02;
            byte[] getFreRegion = new byte[1];
            byte[] getBand = new byte[1];
            byte[] getFreNumber = new byte[1];               //Operating frequency point
            byte[] getFreSpace = new byte[1];
            byte[] getHop = new byte[1];

            #region initial parameter setting
            // The case numbers must stay in step with the item order in CbFre.
            switch (FreRegion)
            {
                // For the first three regions the region code is the only difference; band,
                // channel count, spacing and both start bytes are all sent as zero.
                case 0://China 920~925MHz
                    region = 0x00;
                    Band = 0x00;
                    FreNumber = 0x00;
                    FreSpace = 0x00;
                    MinFre[0] = 0x00;
                    MinFre[1] = 0x00;

                    break;
                case 1://China 840~845MHz
                    region = 0x01;
                    Band = 0x00;
                    FreNumber = 0x00;
                    FreSpace = 0x00;
                    MinFre[0] = 0x00;
                    MinFre[1] = 0x00;

                    break;
                case 2://ETSI 865~868MHz
                    region = 0x02;
                    Band = 0x00;
                    FreNumber = 0x00;
                    FreSpace = 0x00;
                    MinFre[0] = 0x00;
                    MinFre[1] = 0x00;
                    break;
                // These bytes decode to 902.750 MHz with 51 channels spaced 4 × 125 kHz apart,
                // which ends at 927.750 MHz. That result matches the FCC string checked in
                // Settings_Load.
                case 3://FCC 902~928MHz
                    region = 0x04;
                    Band = 0x01;
                    FreNumber = 0x33;
                    FreSpace = 0x04;
                    MinFre[0] = 0x70;
                    MinFre[1] = 0xC6;
                    break;
                case 4://Taiwan 922~928MHz
                    region = 0x04;
                    Band = 0x01;
                    FreNumber = 0x0B;
                    FreSpace = 0x04;
                    MinFre[0] = 0x73;
                    MinFre[1] = 0x46;
                    break;
                // This is the only region here that uses 50 kHz steps (Band 0). Its bytes decode
                // to 917.300 - 920.900 MHz.
                case 5://Korea 917~921MHz
                    region = 0x04;
                    Band = 0x00;
                    FreNumber = 0x07;
                    FreSpace = 0x0C;
                    MinFre[0] = 0x72;
                    MinFre[1] = 0xA6;
                    break;
                case 6://Brazil 902~907MHz
                    region = 0x04;
                    Band = 0x01;
                    FreNumber = 0x09;
                    FreSpace = 0x04;
                    MinFre[0] = 0x70;
                    MinFre[1] = 0xC6;
                    break;
                // Decodes as 912 + 3 = 915 MHz plus 6 × 125 kHz, giving 915.750 MHz. With 25
                // channels spaced 500 kHz apart, the range reaches 927.750 MHz.
                case 7://Brazil 915~928MHz
                    region = 0x04;
                    Band = 0x01;
                    FreNumber = 0x19;
                    FreSpace = 0x04;
                    MinFre[0] = 0x72;
                    MinFre[1] = 0x66;
                    break;
            }
            #endregion
            
            if (Common.SetFrequency(region, Band, MinFre, FreNumber, FreSpace, FreHop))
            {
                AddTxt("set frequency success");
                Thread.Sleep(200);
                // MinFre is reused here, so the read overwrites the bytes that were just sent.
                if (Common.GetFrequency(getFreRegion, getBand, MinFre, getFreNumber, getFreSpace, getHop))
                {
                    int minFreMhz = 0;

                    int minFreKhz = 0;
                    int spanKhz = 0;

                    int maxFreMhz = 0;
                    int maxFreKhz = 0;

                    // This decodes the returned range the same way Settings_Load does, but the
                    // result is only logged and no combo selection is changed.
                    minFreMhz = (MinFre[0] << 3) + (MinFre[1] >> 5);
                    if (getBand[0] == 0x00)
                    {
                        minFreKhz = 50 * (MinFre[1] & 0x1F);
                        spanKhz = 50 * getFreSpace[0] * (getFreNumber[0] - 1);
                    }
                    else
                    {
                        minFreKhz = 125 * (MinFre[1] & 0x1F);
                        spanKhz = 125 * getFreSpace[0] * (getFreNumber[0] - 1);
                    }
                    maxFreMhz = minFreMhz + (minFreKhz + spanKhz) / 1000;

                    maxFreKhz = (minFreKhz + spanKhz) % 1000;

                    string FreRange = minFreMhz + "." + minFreKhz.ToString("D3") + " - " + maxFreMhz + "." + maxFreKhz.ToString("D3") + " MHz";
                    AddTxt("read frequency success, \r\nfrequency is " + FreRange);
                }
                else
                {
                    AddTxt("read frequency fail");
                }
            }
            else
            {
                AddTxt("set frequency fail");
            }
        }

        private void trackBarPower_Scroll(object sender, EventArgs e)
        {
            // Only updates the displayed dBm while dragging. Nothing reaches the reader until the
            // set power button is clicked.
            TbPower.Text = Convert.ToString(trackBarPower.Value + 10);
        }

        private void AddTxt(string txt)
        {
            // Each message ends with CRLF, so the next call starts on a new line of the multiline
            // box.
            TbShow.AppendText(txt + "\r\n");
        }
    }
}
