using System.Collections.Generic;
using System.Linq;

namespace CytaDor.Utilities.Communication.Srec
{
    /// <summary>
    /// One checked record of a Motorola S-record file: its type ("S0".."S9"), its address and its
    /// data field, both as hex text and as bytes.
    /// </summary>
    public class SrecHexFileLine
    {
        private readonly byte[] _dataBytes;

        public SrecHexFileLine(string recordType, int address, byte[] dataBytes)
        {
            RecordType = recordType;
            Address = address;
            _dataBytes = dataBytes;
            Data = string.Concat(dataBytes.Select(b => b.ToString("X2")));
        }

        public string RecordType { get; }
        public int Address { get; }

        /// <summary>
        /// The data field as uppercase hex text, two characters per byte.
        /// </summary>
        public string Data { get; }
        public int DataNumBytes { get { return _dataBytes.Length; } }

        public IEnumerable<byte> GetDataBytes()
        {
            return _dataBytes;
        }
    }
}
