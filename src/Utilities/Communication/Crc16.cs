namespace CytaDor.Utilities.Communication
{
    /// <summary>
    /// CRC-16 over the reflected (least significant bit first) form of a polynomial, such as
    /// 0x8408, the reflected CCITT polynomial 0x1021.
    /// </summary>
    public class Crc16
    {
        /// <summary>
        /// Polynomial of ComputeCRC, the reflected CCITT polynomial.
        /// </summary>
        private const ushort Polynomial = 0x8408;

        /// <summary>
        /// Starts at 0xFFFF and has no final XOR; with 0x8408 this is CRC-16/MCRF4XX, so
        /// "123456789" gives 0x6F91.
        /// </summary>
        /// <param name="data">Bytes to check</param>
        /// <param name="poly">Reflected polynomial</param>
        public static ushort CreateCRC16(byte[] data, ushort poly)
        {
            ushort crc = 0xFFFF;
            foreach (byte b in data)
            {
                crc = Update(crc, b, poly);
            }
            return crc;
        }

        /// <summary>
        /// Adds one byte to a running CRC over polynomial 0x8408. The caller gives the start value
        /// and nothing is XORed at the end, so starting at 0 gives CRC-16/KERMIT: "123456789"
        /// gives 0x2189.
        /// </summary>
        /// <param name="crc">CRC so far</param>
        /// <param name="b">Next byte</param>
        public ushort ComputeCRC(ushort crc, byte b)
        {
            return Update(crc, b, Polynomial);
        }

        private static ushort Update(ushort crc, byte b, ushort poly)
        {
            crc ^= b;
            for (int bit = 0; bit < 8; bit++)
            {
                crc = (crc & 1) != 0 ? (ushort)((crc >> 1) ^ poly) : (ushort)(crc >> 1);
            }
            return crc;
        }
    }
}
