using System.Collections.Generic;

namespace CytaDor.Utilities.Communication
{
    /// <summary>
    /// Byte order conversions for the Norbelor protocol. Multi-byte fields go on the wire little
    /// endian (least significant byte first), whatever the byte order of the machine.
    /// </summary>
    public static class NorbelorBitConverter
    {
        /// <summary>
        /// 0x1234 gives {0x34, 0x12}.
        /// </summary>
        public static List<byte> GetBytesLittleEndian(ushort value)
        {
            return new List<byte> { (byte)value, (byte)(value >> 8) };
        }

        /// <summary>
        /// Four bytes, so 0x12345678 gives {0x78, 0x56, 0x34, 0x12}.
        /// </summary>
        public static List<byte> GetBytesLittleEndian(int value)
        {
            return GetBytesLittleEndian((uint)value);
        }

        /// <summary>
        /// 0x12345678 gives {0x78, 0x56, 0x34, 0x12}.
        /// </summary>
        public static List<byte> GetBytesLittleEndian(uint value)
        {
            return new List<byte> { (byte)value, (byte)(value >> 8), (byte)(value >> 16), (byte)(value >> 24) };
        }

        /// <summary>
        /// 0x1234 gives {0x12, 0x34}.
        /// </summary>
        public static List<byte> GetBytesBigEndian(ushort value)
        {
            return new List<byte> { (byte)(value >> 8), (byte)value };
        }

        /// <summary>
        /// Reads the first two bytes little endian, so {0x34, 0x12} gives 0x1234. Needs at least
        /// two bytes; any further bytes are ignored.
        /// </summary>
        public static ushort ToUInt16(byte[] bytes)
        {
            return (ushort)(bytes[0] | bytes[1] << 8);
        }

        /// <summary>
        /// Reads the first four bytes little endian, so {0x78, 0x56, 0x34, 0x12} gives 0x12345678.
        /// Needs at least four bytes; any further bytes are ignored.
        /// </summary>
        public static uint ToUInt32(byte[] bytes)
        {
            return (uint)(bytes[0] | bytes[1] << 8 | bytes[2] << 16 | bytes[3] << 24);
        }

        /// <summary>
        /// Same as ToUInt32.
        /// </summary>
        public static uint LittleEndianToUint32(byte[] bytes)
        {
            return ToUInt32(bytes);
        }
    }
}
