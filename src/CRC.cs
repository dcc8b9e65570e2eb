using System;

namespace DSULogger
{
    /// <summary>
    /// CRC-16/CCITT-FALSE: polynomial 0x1021, initial value 0xFFFF, no reflection, no final XOR.
    /// </summary>
    public static class CRC
    {
        public static UInt16 CalcCRC16(ref byte[] data, int start, int length)
        {
            UInt16 crc = 0xFFFF;
            for (int i = start; i < start + length; i++)
            {
                crc ^= (UInt16)(data[i] << 8);
                for (int bit = 0; bit < 8; bit++)
                {
                    crc = ((crc & 0x8000) != 0) ? (UInt16)((crc << 1) ^ 0x1021) : (UInt16)(crc << 1);
                }
            }
            return crc;
        }
    }
}
