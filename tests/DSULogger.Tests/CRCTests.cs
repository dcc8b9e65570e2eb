/*
 * Checks CalcCRC16 on the ASCII digits 1 to 9, expecting the CRC-16/CCITT-FALSE check value
 * 0x29B1.
 */
using System.Text;
using Xunit;

namespace DSULogger.Tests
{
    public class CRCTests
    {
        [Fact]
        public void CheckValueOfCcittFalse()
        {
            byte[] data = Encoding.ASCII.GetBytes("123456789");
            Assert.Equal(0x29B1, CRC.CalcCRC16(ref data, 0, data.Length));
        }
    }
}
