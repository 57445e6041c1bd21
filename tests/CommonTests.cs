using UhfHidSample;
using Xunit;

// The tests open forms and share the one reader, so they run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace UhfHidSample.Tests
{
    public class CommonTests
    {
        [Fact]
        public void BytesToHexStringKeepsLeadingZeros()
        {
            Assert.Equal("0AF3", Common.BytesToHexString(new byte[] { 0x0A, 0xF3 }, 2));
        }

        [Fact]
        public void HexStringToBytesTakesTwoDigitsPerByte()
        {
            byte[] bytes = new byte[2];
            Common.HexStringToBytes("0A1b", bytes);
            Assert.Equal(new byte[] { 0x0A, 0x1B }, bytes);
        }

        [Fact]
        public void BytesToHexStringGivesEmptyForALengthPastTheArray()
        {
            Assert.Equal("", Common.BytesToHexString(new byte[] { 0x0A }, 2));
        }
    }
}
