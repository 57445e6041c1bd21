/*
 * Wraps the native reader library's calls for the sample form and runs the background loops that
 * drive a reader. Each wrapper forwards its arguments, adds the shared flagCrc byte and returns
 * the native boolean result. The read and write wrappers first pack the word address into the
 * two-byte form the library takes. The loop methods run on the worker thread kept in EPCThread and
 * repeat while LoopEnable stays true. Because they run off the UI thread, they hand every message
 * and button-label change to the form through BeginInvoke on MainForm. The hex helpers turn tag
 * bytes into uppercase text for display.
 */
using System;
using System.Text;
using System.Threading;



namespace UhfHidSample  
{
    class Common
    {
        /// <summary>
        /// delegate
        /// </summary>     
        public delegate void AddShow(string txt);
        public delegate void ChangeBtLable(string name, string txt);

        /// <summary>
        /// Name of the native reader library that FunLibrary imports from.
        /// </summary>
        public const string API_Path = "UhfReaderHid_API.dll";  //API路径

        #region args
        public static bool Enabel_flg = false;
        /// <summary>
        /// Passed as the last argument of every native call made in this class.
        /// </summary>
        public static byte flagCrc = 0x01;
        /// <summary>
        /// Q value that Main hands to Inventory when it starts an inventory.
        /// </summary>
        public static byte bQ = 0x03;
        /// <summary>
        /// Stop flag shared by the UI thread and the worker. It is set true just before a loop
        /// thread starts, and cleared either by a stop button or by GetUiiThread when the reader
        /// reports that the inventory stopped. Loops check it only after each attempt, so at least
        /// one attempt always runs.
        /// </summary>
        public static bool LoopEnable = false;   //循环读标签
        static public System.IntPtr hCom;      //串口
        /// <summary>
        /// Set by Main_Load once a device is found; every worker loop dereferences it to reach the
        /// form.
        /// </summary>
        public static Main MainForm = null;
        /// <summary>
        /// Single slot for the running worker loop; Main starts a new loop only when this is null
        /// or its thread is no longer alive.
        /// </summary>
        public static Thread EPCThread = null;  //盘点EPC线程
        
        #endregion

        #region 数据转换函数
        /// <summary>
        /// Parses pairs of hex digits into OutPutByte, which must hold at least InputStr.Length / 2
        /// bytes. An odd trailing digit is ignored, and a non-hex pair throws FormatException from
        /// Convert.ToByte. Example: "0A1B" writes 0x0A, 0x1B.
        /// </summary>
        public static void HexStringToBytes(string InputStr, byte[] OutPutByte)
        {
            if (InputStr.Length == 0)
                return;
            for (int i = 0; i < InputStr.Length / 2; i++)
                OutPutByte[i] = Convert.ToByte(InputStr.Substring(i * 2, 2), 16);
        }

        public static byte HexStringToByte(string InputStr)
        {
            // Any length other than two yields 0, the same value that "00" returns.
            if (InputStr.Length != 2)
                return 0;
            return Convert.ToByte(InputStr, 16);
            
        }

        /// <summary>
        /// Builds uppercase hex from the first ConvertLen bytes, two digits per byte, so the result
        /// has 2 * ConvertLen characters. Each nibble is formatted on its own so leading zeros
        /// survive: 0x0A gives "0" + "a", uppercased to "0A". A ConvertLen larger than the array
        /// throws inside the loop, and the whole result is replaced by an empty string. ConvertLen
        /// 0 also gives an empty string.
        /// </summary>
        public static string BytesToHexString(byte[] InPutByte, int ConvertLen)
        {
            string returnStr = "";
            try
            {
                for (int i = 0; i < ConvertLen; i++)
                {
                    returnStr += Convert.ToString((InPutByte[i] >> 4), 16);
                    returnStr += Convert.ToString((InPutByte[i] & 0x0F), 16);
                }
                return returnStr.ToUpper();
            }
            catch (Exception)
            {
                return "";
            }
        }

        /// <summary>
        /// Same nibble-by-nibble formatting as BytesToHexString, applied to one byte, e.g. 0x05
        /// gives "05".
        /// </summary>
        public static string ByteToHexString(byte InputByte)
        {
            string returnStr = "";
            try
            {
                returnStr += Convert.ToString((InputByte >> 4), 16);
                returnStr += Convert.ToString((InputByte & 0x0F), 16);
                return returnStr.ToUpper();
            }
            catch (Exception)
            {
                return "";
            }
        }
        #endregion

        #region 连接
        /// <summary>
        /// Asks the native library for HID devices; it fills a 256-byte buffer with names separated
        /// by '|' and writes the count into bLen. The whole buffer is decoded as ASCII and split,
        /// and the first bLen[0] pieces are copied, so hidDevices needs at least that many slots.
        /// The count is returned even when the search fails, and it stays 0 unless the native call
        /// writes it.
        /// </summary>
        public static int SearchHids(ref string[] hidDevices)  // 搜索HID设备
        {
            byte[] szDevices =new byte[256];
            byte[] bLen =new byte[1];
            string[] szSn = new string [32];
            if (FunLibrary.SearchHidDevices(szDevices, bLen))
            {
                string str = System.Text.ASCIIEncoding.ASCII.GetString(szDevices);
                szSn = str.Split('|');
                for (int i = 0; i < bLen[0]; i++)
                {
                    hidDevices[i] = szSn[i];
                }
            }
            return bLen[0];
        }

        /// <summary>
        /// 连接设备 传入串口名称
        /// </summary>
        /// <param name="sPort"></param>
        /// <returns></returns>
        public static bool  ConnectRLM(string sPort)
        {
            // Main_Load passes the first name that SearchHids returned.
            if (FunLibrary.UhfReaderConnect(sPort, flagCrc) == true)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// 断开连接
        /// </summary>
        /// <returns>true: ok; false:error</returns>
        public static bool DisConnectRLM()
        {
            if (FunLibrary.UhfReaderDisconnect(flagCrc) == true)
            {
                return true;

            }
            else
            {
                return false;
            }
        }

 

        /// <summary>
        ///识别命令
        /// </summary>
        /// <returns></returns>
        public static bool Inventory(byte flgAnti, byte Q)
        {
            // Only starts an inventory on the reader; GetUiiThread then collects tags through
            // ReadInventory. flgAnti and Q are passed through unchanged.
            if (FunLibrary.UhfStartInventory(flgAnti, Q, flagCrc) == true)  // 开始识别
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        public static int ReadInventory(byte[] uLenUii, byte[] uUii)
        {
            // Fills uLenUii with the UII length and uUii with its bytes. GetUiiThread treats a
            // return of 1 as a tag read and 2 as the reader reporting that the inventory stopped.
            return FunLibrary.UhfReadInventory(uLenUii, uUii);  // 读EPC
        }

        public static void SendStopCmd()
        {
            // Does not end GetUiiThread directly: that loop ends when ReadInventory later returns
            // 2.
            FunLibrary.UhfSendStopCmd(flagCrc);
        }

        /// <summary>
        ///  Change lable
        /// </summary>
        /// <param name="name"></param>
        /// <param name="txt"></param>
        public static void ChangeLable(string name, string txt)
        {
            // Runs on the UI thread through BeginInvoke from the worker loops. The name must match
            // one of the four button names exactly; any other name changes nothing. The texts set
            // here are the same strings that Main's click handlers compare against to tell start
            // from stop.
            if (name == "BtInventory")
            {
                MainForm.BtInventory.Text = txt;
                MainForm.BtInventory.Refresh();
            }

            if (name == "BtReadTid")
            {
                MainForm.BtReadTid.Text = txt;
                MainForm.BtReadTid.Refresh();
            }

            if (name == "BtReadUser")
            {
                MainForm.BtReadUser.Text = txt;
                MainForm.BtReadUser.Refresh();
            }

            if (name == "BtWriteUser")
            {
                MainForm.BtWriteUser.Text = txt;
                MainForm.BtWriteUser.Refresh();
            }


        }
        #endregion

        #region 读标签数据
        /// <summary>
        /// 读数据
        /// </summary>
        /// <param name="Pwd">访问密码</param>
        /// <param name="bank">选择存储区 00：RESERVED 01：EPC 02：TID 03：USER </param>
        /// <param name="addr">起始地址</param>
        /// <param name="datalen">读多少 长度</param>
        /// <param name="readdata">读出数据缓存</param>
        /// <param name="uii">UII缓存</param>
        /// <param name="uiilen">UII长度</param>
        /// <param name="error">错误信息</param>
        /// <returns></returns>
        public static bool ReadDataSingleNoCnt(byte[] Pwd, byte bank, int addr, byte[] datalen, byte[] readdata, byte[] uii, byte[] uiilen, byte[] error)
        {
            byte[] ad = new byte[2];
            // Word addresses up to 127 fit in one byte, with ad[1] left at 0. Larger ones take two
            // bytes: the high bits with 0x80 set as a marker, then the low seven bits. Example:
            // addr 200 gives ad[0] = (200 >> 7) | 0x80 = 0x81 and ad[1] = 200 & 0x7F = 0x48.
            if (addr > 127)
            {
                ad[0] = (byte)((addr >> 7) | 0x80);
                ad[1] = (byte)(addr & 0x7f);
            }
            else
            {
                ad[0] = (byte)(addr);
            }
            // On return, datalen holds the read length high byte first and readdata the data. uii
            // and uiilen hold the tag's UII, and error holds a code that the read loops map to
            // messages.
            if (FunLibrary.UhfReadMaxDataFromSingleTag(Pwd, bank, ad, datalen, readdata, uii, uiilen, error, flagCrc) == true)
            {
                return true;
            }
            else
            {
                return false;
            }
        }
        #endregion

        #region 写标签数据
        /// <summary>
        /// 写多字节数据
        /// </summary>
        /// <param name="pwd">访问密码</param>
        /// <param name="bank">选择存储区 00：RESERVED 01：EPC 02：TID 03：USER </param>
        /// <param name="addr">起始地址</param>
        /// <param name="cnt">几字节</param>
        /// <param name="writedata">写数据缓存</param>
        /// <param name="Uii">UII缓存</param>
        /// <param name="uiilen">UII长度缓存</param>
        /// <param name="error">错误信息</param>
        /// <param name="writelen">写成功几字节</param>
        /// <returns></returns>
        public static bool WriteMultiDataSingle(byte[] pwd, byte bank, int addr, byte cnt, byte[] writedata, byte[] Uii, byte[] uiilen, byte[] error, byte[] writelen)
        {
            byte[] buffer = new byte[1];
            byte[] ad = new byte[2];
            // Same address packing as ReadDataSingleNoCnt, e.g. addr 200 becomes 0x81, 0x48.
            if (addr > 127)
            {
                ad[0] = (byte)((addr >> 7) | 0x80);    /* 字地址的高位  */
                ad[1] = (byte)(addr & 0x7f);           /* 字地址的低位  */
            }
            else
            {
                ad[0] = (byte)(addr);              /* 字地址的低位  */
            }
            // Logs a fixed eight bytes whatever cnt is, so a writedata shorter than eight bytes
            // makes the logged data empty.
            System.Console.WriteLine("data:" + BytesToHexString(writedata, 2 * 4));

            // buffer is a one-byte argument whose contents are not read afterwards.
            if (FunLibrary.UhfBlockWriteDataToSingleTag(pwd, bank, ad, cnt, writedata, Uii, uiilen, buffer, error, writelen, flagCrc) == true)
                return true;
            return false;
        }
        #endregion

        /// <summary>
        /// BtVersion_Click passes six- and three-byte arrays and reads them back at those sizes.
        /// </summary>
        public static bool GetVersion(byte[] bSerial,byte[] bVersion)
        {
            if (FunLibrary.UhfGetVersion(bSerial, bVersion, flagCrc) == true)
            {               
                return (true);
            }
            return false;
        }

        public static bool GetPower(byte[] Power)
        {
            if (FunLibrary.UhfGetPower(Power, flagCrc) == true)
            {
                return true;
            }
            return false;
        }

        public static bool SetPower(byte power)
        {
            if (FunLibrary.UhfSetPower(power, flagCrc) == true)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Reads the frequency plan: region, band flag (0: 50 kHz step unit, else 125 kHz), lowest
        /// frequency (2 bytes), channel count, channel spacing in step units, hop mode.
        /// </summary>
        public static bool GetFrequency(byte[] FreRegion, byte[] FreBand, byte[] MinFre, byte[] FreNumber, byte[] FreSpace, byte[] FreHop)
        {
            if (FunLibrary.UhfGetFrequency(FreRegion, FreBand, MinFre, FreNumber, FreSpace, FreHop, flagCrc) == true)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Takes the same fields that GetFrequency returns, with MinFre as the two-byte lowest
        /// frequency.
        /// </summary>
        public static bool SetFrequency(byte region, byte Band, byte[] MinFre, byte FreNumber, byte FreSpace, byte FreHop)
        {
            if (FunLibrary.UhfSetFrequency(region, Band, MinFre, FreNumber, FreSpace, FreHop, flagCrc) == true)
            {
                return true;
            }
            return false;
        }


        #region BackFunc
        //继续读取
        public static void GetUiiThread()
        {
            // Worker loop started by BtInventory_Click after Inventory succeeds, and each pass
            // polls ReadInventory. On 1 it beeps and posts the UII as hex. On 2 it posts the stop,
            // restores the button text and clears LoopEnable. Any other value just polls again.
            // uUii has 255 bytes, the most a one-byte length can describe.
            string str = "";
            byte[] uUiiLen = new byte[1];
            byte[] uUii = new byte[255];
            Common.AddShow addShow = new Common.AddShow(MainForm.AddToShow);
            Common.ChangeBtLable changeLable = new Common.ChangeBtLable(ChangeLable);
            int ret = 0;
            do
            {

                str = "";

                ret = ReadInventory(uUiiLen, uUii);  // 读EPC

                if (ret == 1)
                {
                    System.Media.SystemSounds.Asterisk.Play();
                    // Example: uUiiLen[0] = 12 gives a 24-character hex UII.
                    str = Common.BytesToHexString(uUii, uUiiLen[0]);
                    MainForm.BeginInvoke(addShow, new object[] { "UII:" + str });
                }
                else if (ret == 2)
                {
                    MainForm.BeginInvoke(addShow, new object[] { "inventory stopped" });
                    MainForm.BeginInvoke(changeLable, new object[] { "BtInventory", "inventory" });
                    // Cleared here rather than by the UI, because the stop button only sends a
                    // command; this is what ends the loop.
                    Common.LoopEnable = false;
                }
            } while (Common.LoopEnable);


            // When started from Main, EPCThread holds this loop's own thread, so the loop ends by
            // aborting itself.
            if (Common.EPCThread != null)
                Common.EPCThread.Abort();
        }


        //读数据
        public static void ReadTidThread()
        {
            // Worker loop for BtReadTid_Click. Each pass reads the TID bank (2) from word 0 with
            // the fixed Pwd and reports success or a mapped error. When LoopEnable is cleared, it
            // posts the stop and restores the button text.
            byte[] Pwd = new byte[] { 0x00, 0x00, 0x00, 0x00 };  //访问密码
            byte bank = 2;  //选择存储区 //00：RESERVED 01：EPC 02：TID 03：USER
            int addr = 0;  //起始地址
            byte[] datalen = new byte[2];  //长度
            byte[] readdata = new byte[256];   //读出数据缓存

            byte[] uii = new byte[64];  //UII缓存
            byte[] uiilen = new byte[1];  //UII长度
            byte[] error = new byte[1];//错误信息

            string dataStr = "";
            string uiiStr = "";
            string errorstr = "";


            Common.AddShow addShow = new Common.AddShow(MainForm.AddToShow);
            Common.ChangeBtLable changeLable = new Common.ChangeBtLable(ChangeLable);

            do
            {
                if (ReadDataSingleNoCnt(Pwd, bank, addr, datalen, readdata, uii, uiilen, error) == true)
                {
                    System.Media.SystemSounds.Asterisk.Play();

                    // datalen is a big-endian byte count: {0x00, 0x0C} gives 12 bytes, shown as 24
                    // hex digits. A count above readdata's 256 bytes makes BytesToHexString return
                    // an empty string.
                    dataStr = Common.BytesToHexString(readdata, (datalen[0] << 8) + datalen[1]);
                    uiiStr = Common.BytesToHexString(uii, uiilen[0]);

                    MainForm.BeginInvoke(addShow, new object[] { "read TID success，UII:" + uiiStr + "，TID:" + dataStr + "" });
                }
                else
                {
                    // Codes 0x03, 0x04 and 0x0B get their own messages; every other value is
                    // reported as other error.
                    if (error[0] == 0x03)
                    {
                        errorstr = "memory overflow or  PC is not supported";
                    }
                    else if (error[0] == 0x04)
                    {
                        errorstr = "memory bank is locked";
                    }
                    else if (error[0] == 0x0B)
                    {
                        errorstr = "electricity shortage";
                    }
                    else
                    {
                        errorstr = "other error";
                    }

                    MainForm.BeginInvoke(addShow, new object[] { "read TID fail, error is " + errorstr + "" });
                }
            } while (Common.LoopEnable);
            // Posted after the loop ends, so these messages are queued behind every result the
            // loop posted.
            MainForm.BeginInvoke(addShow, new object[] { "reading TID stopped" });
            MainForm.BeginInvoke(changeLable, new object[] { "BtReadTid", "read TID" });

            if (Common.EPCThread != null)
                Common.EPCThread.Abort();
        }

        //读数据
        public static void ReadUserThread()
        {
            // Same loop as ReadTidThread, but on the USER bank (3), with its own messages and
            // BtReadUser restored at the end.
            byte[] Pwd = new byte[] { 0x00, 0x00, 0x00, 0x00 };  //访问密码
            byte bank = 3;  //选择存储区 //00：RESERVED 01：EPC 02：TID 03：USER
            int addr = 0;  //起始地址
            byte[] datalen = new byte[2];  //长度
            byte[] readdata = new byte[256];   //读出数据缓存

            byte[] uii = new byte[64];  //UII缓存
            byte[] uiilen = new byte[1];  //UII长度
            byte[] error = new byte[1];//错误信息

            string dataStr = "";
            string uiiStr = "";
            string errorstr = "";

            Common.AddShow addShow = new Common.AddShow(MainForm.AddToShow);
            Common.ChangeBtLable changeLable = new Common.ChangeBtLable(ChangeLable);

            do
            {

                if (ReadDataSingleNoCnt(Pwd, bank, addr, datalen, readdata, uii, uiilen, error) == true)
                {
                    System.Media.SystemSounds.Asterisk.Play();

                    dataStr = Common.BytesToHexString(readdata, (datalen[0] << 8) + datalen[1]);
                    uiiStr = Common.BytesToHexString(uii, uiilen[0]);

                    MainForm.BeginInvoke(addShow, new object[] { "read USER success, UII:" + uiiStr + ", USER:" + dataStr + "" });
                }
                else
                {
                    if (error[0] == 0x03)
                    {
                        errorstr = "memory overflow or  PC is not supported";
                    }
                    else if (error[0] == 0x04)
                    {
                        errorstr = "memory bank is locked";
                    }
                    else if (error[0] == 0x0B)
                    {
                        errorstr = "electricity shortage";
                    }
                    else
                    {
                        errorstr = "other error";
                    }

                    MainForm.BeginInvoke(addShow, new object[] { "read USER fail, error is " + errorstr + "" });
                }

            } while (Common.LoopEnable);
            MainForm.BeginInvoke(addShow, new object[] { "reading USER stopped" });
            MainForm.BeginInvoke(changeLable, new object[] { "BtReadUser", "read USER" });

            if (Common.EPCThread != null)
                Common.EPCThread.Abort();
        }

        //写数据
        public static void WriteUserThread()
        {
            // Worker loop for BtWriteUser_Click. Each pass fills writedata with fresh random bytes
            // and writes them to the USER bank (3) at word 0. It reports the UII and data, or a
            // mapped error, until LoopEnable is cleared.
            byte[] Pwd = new byte[] { 0x00, 0x00, 0x00, 0x00 };  //访问密码
            byte bank = 3;  //选择存储区 //00：RESERVED 01：EPC 02：TID 03：USER
            int addr = 0;  //起始地址
            // wcnt is passed as cnt; the data shown is wcnt << 1 = 8 bytes, the full size of
            // writedata.
            byte wcnt = 4;
            
            byte[] uii = new byte[64];  //UII缓存
            byte[] uiilen = new byte[1];  //UII长度
            byte[] error = new byte[1];//错误信息
            byte[] writelen = new byte[2];  //写成功几字节

            string dataStr = "";
            string uiiStr = "";
            string errorstr = "";

            Common.AddShow addShow = new Common.AddShow(MainForm.AddToShow);
            Common.ChangeBtLable changeLable = new Common.ChangeBtLable(ChangeLable);
            System.Random rd = new Random();
            byte[] writedata = new byte[8];
            do
            {
                // New random content on every pass, so each successful write shows different data.
                rd.NextBytes(writedata);

                Console.WriteLine("random1 = " + BytesToHexString(writedata, (wcnt << 1)));

                if (WriteMultiDataSingle(Pwd, bank, addr, wcnt, writedata, uii, uiilen, error, writelen) == true)  //写多字节USER数据
                {
                    System.Media.SystemSounds.Asterisk.Play();

                    uiiStr = Common.BytesToHexString(uii, uiilen[0]);
                    dataStr = Common.BytesToHexString(writedata, (wcnt << 1));
                    Console.WriteLine("random2 = " + BytesToHexString(writedata, (wcnt << 1)));

                    MainForm.BeginInvoke(addShow, new object[] { "write USER success, UII:" + uiiStr + ", data is " + dataStr + "" });

                }
                else
                {
                    if (error[0] == 0x03)
                    {
                        errorstr = "memory overflow or  PC is not supported";
                    }
                    else if (error[0] == 0x04)
                    {
                        errorstr = "memory bank is locked";
                    }
                    else if (error[0] == 0x0B)
                    {
                        errorstr = "electricity shortage";
                    }
                    else
                    {
                        errorstr = "other error";
                    }

                    MainForm.BeginInvoke(addShow, new object[] { "write USER fail, error is " + errorstr + "" });
                }

            } while (Common.LoopEnable);
            MainForm.BeginInvoke(addShow, new object[] { "writing USER stopped" });
            MainForm.BeginInvoke(changeLable, new object[] { "BtWriteUser", "write USER" });
            // As in the other loops, the thread aborts itself through EPCThread after restoring
            // the button.
            if (Common.EPCThread != null)
                Common.EPCThread.Abort();
        }
        #endregion
    }
}
