using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using NLog;

namespace CytaDor.Utilities.Communication.Srec
{
    /// <summary>
    /// Reads a Motorola S-record file into its list of non-empty lines and checks every record:
    /// known type, byte count and checksum. CorrectFile is false when the file is empty, cannot be
    /// read or holds a bad record.
    /// </summary>
    public class SrecHexParser
    {
        private static Logger logger = LogManager.GetCurrentClassLogger();

        /// <summary>
        /// Address field length in bytes for each record type; S4 is reserved and so not accepted.
        /// </summary>
        private static readonly Dictionary<char, int> AddressLengths = new Dictionary<char, int>
        {
            { '0', 2 }, { '1', 2 }, { '2', 3 }, { '3', 4 }, { '5', 2 }, { '6', 3 }, { '7', 4 }, { '8', 3 }, { '9', 2 }
        };

        public List<string> FileList { get; } = new List<string>();
        public bool CorrectFile { get; private set; }

        public void LoadFile(string fileName)
        {
            try
            {
                using (Stream stream = File.OpenRead(fileName))
                {
                    LoadFile(stream);
                }
            }
            catch (Exception e)
            {
                logger.Error(e);
                FileList.Clear();
                CorrectFile = false;
            }
        }

        /// <summary>
        /// Lines are trimmed and blank lines are left out, so FileList holds only records.
        /// </summary>
        public void LoadFile(Stream stream)
        {
            FileList.Clear();
            using (StreamReader reader = new StreamReader(stream))
            {
                string lineString;
                while ((lineString = reader.ReadLine()) != null)
                {
                    lineString = lineString.Trim();
                    if (lineString.Length > 0)
                    {
                        FileList.Add(lineString);
                    }
                }
            }

            CorrectFile = FileList.Count > 0 && Enumerable.Range(0, FileList.Count).All(i => GetLine(i) != null);
        }

        /// <summary>
        /// Returns null for an index outside the list or a line that is not a valid record. A record
        /// is "S", the type digit, the byte count, then that many bytes as hex: the big-endian
        /// address (2, 3 or 4 bytes by type), the data and the checksum, which is the ones'
        /// complement of the low byte of the sum of the count, address and data bytes.
        /// </summary>
        public SrecHexFileLine GetLine(int lineNumberInList)
        {
            if (lineNumberInList < 0 || lineNumberInList >= FileList.Count)
            {
                return null;
            }

            string fileLine = FileList[lineNumberInList];
            int addressLength;
            if (fileLine.Length < 4 || fileLine.Length % 2 != 0 || fileLine[0] != 'S' || !AddressLengths.TryGetValue(fileLine[1], out addressLength))
            {
                logger.Error("Not an S-record at line " + lineNumberInList + ": " + fileLine);
                return null;
            }

            // Count, address, data and checksum bytes.
            byte[] bytes = new byte[(fileLine.Length - 2) / 2];
            try
            {
                for (int i = 0; i < bytes.Length; i++)
                {
                    bytes[i] = byte.Parse(fileLine.Substring(2 + 2 * i, 2), NumberStyles.AllowHexSpecifier);
                }
            }
            catch (FormatException e)
            {
                logger.Error("Not a hex S-record at line " + lineNumberInList + ": " + fileLine);
                logger.Error(e);
                return null;
            }

            if (bytes[0] != bytes.Length - 1 || bytes[0] < addressLength + 1)
            {
                logger.Error("Wrong byte count in S-record at line " + lineNumberInList + ": " + fileLine);
                return null;
            }

            int sum = 0;
            for (int i = 0; i < bytes.Length - 1; i++)
            {
                sum += bytes[i];
            }
            if ((byte)~sum != bytes[bytes.Length - 1])
            {
                logger.Error("Wrong checksum in S-record at line " + lineNumberInList + ": " + fileLine);
                return null;
            }

            int address = 0;
            for (int i = 1; i <= addressLength; i++)
            {
                address = unchecked((address << 8) | bytes[i]);
            }

            byte[] data = new byte[bytes.Length - 2 - addressLength];
            Array.Copy(bytes, 1 + addressLength, data, 0, data.Length);

            return new SrecHexFileLine(fileLine.Substring(0, 2), address, data);
        }
    }
}
