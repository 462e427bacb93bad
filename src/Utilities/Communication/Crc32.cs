namespace CytaDor.Utilities.Communication
{
    /// <summary>
    /// The usual CRC-32 (reflected polynomial 0xEDB88320). ComputeCrc(Seed, data) gives the
    /// standard value, so "123456789" gives 0xCBF43926.
    /// </summary>
    public class Crc32
    {
        private const uint Polynomial = 0xEDB88320;

        /// <summary>
        /// Start value for ComputeCrc.
        /// </summary>
        public uint Seed { get; } = 0xFFFFFFFF;

        /// <summary>
        /// Runs the data through the CRC register starting at seed and returns the register
        /// inverted.
        /// </summary>
        /// <param name="seed">Start value of the register, normally Seed</param>
        /// <param name="data">Bytes to check</param>
        public uint ComputeCrc(uint seed, byte[] data)
        {
            uint crc = seed;
            foreach (byte b in data)
            {
                crc ^= b;
                for (int bit = 0; bit < 8; bit++)
                {
                    crc = (crc & 1) != 0 ? (crc >> 1) ^ Polynomial : crc >> 1;
                }
            }
            return ~crc;
        }
    }
}
