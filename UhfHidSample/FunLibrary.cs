/*
 * Declares the reader's native entry points through P/Invoke. Byte arrays act as buffers that the
 * native call fills, and most calls take a trailing flagCrc byte. Each call returns success as a
 * bool, except UhfReadInventory, which returns a status code.
 */
using System.Runtime.InteropServices;

namespace UhfHidSample
{
    /// <summary>
    /// The reader's native library (Common.API_Path), one import per call that Common makes.
    /// </summary>
    class FunLibrary
    {
        [DllImport(Common.API_Path)]
        public static extern bool SearchHidDevices(byte[] szDevices, byte[] bLen);

        [DllImport(Common.API_Path)]
        public static extern bool UhfReaderConnect(string sPort, byte flagCrc);

        [DllImport(Common.API_Path)]
        public static extern bool UhfReaderDisconnect(byte flagCrc);

        /// <summary>
        /// After this call, results are polled with UhfReadInventory; UhfSendStopCmd ends the run,
        /// which the poll then reports as 2.
        /// </summary>
        [DllImport(Common.API_Path)]
        public static extern bool UhfStartInventory(byte flgAnti, byte Q, byte flagCrc);

        /// <returns>1: a tag in uUii/uLenUii; 2: inventory stopped</returns>
        [DllImport(Common.API_Path)]
        public static extern int UhfReadInventory(byte[] uLenUii, byte[] uUii);

        [DllImport(Common.API_Path)]
        public static extern bool UhfSendStopCmd(byte flagCrc);

        /// <summary>
        /// The byte arrays passed here (pointer, lengths, UII, error) are output or in/out buffers,
        /// so callers must size them before the call.
        /// </summary>
        [DllImport(Common.API_Path)]
        public static extern bool UhfReadMaxDataFromSingleTag(byte[] pwd, byte bank, byte[] ptr, byte[] datalen, byte[] readdata, byte[] uii, byte[] uiilen, byte[] error, byte flagCrc);

        [DllImport(Common.API_Path)]
        public static extern bool UhfBlockWriteDataToSingleTag(byte[] pwd, byte bank, byte[] ptr, byte cnt, byte[] writedata, byte[] uii, byte[] uiilen, byte[] status, byte[] error, byte[] writelen, byte flagCrc);

        [DllImport(Common.API_Path)]
        public static extern bool UhfGetVersion(byte[] bSerial, byte[] bVersion, byte flagCrc);

        [DllImport(Common.API_Path)]
        public static extern bool UhfGetPower(byte[] uPower, byte flagCrc);

        [DllImport(Common.API_Path)]
        public static extern bool UhfSetPower(byte uPower, byte flagCrc);

        /// <summary>
        /// Each output is a caller-sized buffer: minFre needs two bytes and the rest one each,
        /// while UhfSetFrequency takes the same values directly.
        /// </summary>
        [DllImport(Common.API_Path)]
        public static extern bool UhfGetFrequency(byte[] region, byte[] band, byte[] minFre, byte[] freNumber, byte[] freSpace, byte[] freHop, byte flagCrc);

        [DllImport(Common.API_Path)]
        public static extern bool UhfSetFrequency(byte region, byte band, byte[] minFre, byte freNumber, byte freSpace, byte freHop, byte flagCrc);
    }
}
