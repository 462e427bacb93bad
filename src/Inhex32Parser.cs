/*
 * Reads an Intel HEX file into a flat byte image that starts at a given flash start address, fills
 * gaps with 0xFF and computes a CRC-16 over that image. The constructor does all the work. It
 * loads every line, then runs createMCUMemoryCopy, which turns each line into a HexFileLine
 * through getLine and follows the data, end, segment and linear address records. Finally it folds
 * every image byte into the CRC. Bytes at or above flash start plus flash size are also collected
 * as two-character hex strings in configByteList, and for devices other than id "257" they stay in
 * the image as well. Callers read the results afterwards through the get methods and
 * isParsedToEnd.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CytaDor.Utilities.Communication;
using CytaDor.Utilities;
using NLog;

namespace CytaDor
{
    internal class Inhex32Parser
    {
        /// <summary>
        /// Device id whose bytes above the flash range go only to configByteList and never into the
        /// image.
        /// </summary>
        private const string hudDeviceId = "257";
        private UInt32 McuFlashSize;
        private UInt32 McuFlashStart;
        private string DeviceId;
        private List<string> FileList;
        private string FileName;
        private System.IO.FileStream hexFileStream;
        private System.IO.StreamReader hexFileReader;
        private static Logger logger = LogManager.GetCurrentClassLogger();

        /// <summary>
        /// getProgramDataList hands out this same list, not a copy.
        /// </summary>
        public List<byte> memoryByteList;
        public List<string> configByteList;

        private UInt16 CRC;
        private bool ParsedToEnd;

        public Inhex32Parser(string fileName, UInt32 mcuFlashSize, UInt32 flashStart, string deviceId)
        {
            McuFlashSize = mcuFlashSize;
            McuFlashStart = flashStart;
            FileName = fileName;
            DeviceId = deviceId;

            FileList = new List<string>();
            memoryByteList = new List<byte>();
            configByteList = new List<string>();

            // FileMode.Open throws if the file does not exist, so construction fails before any
            // parsing.
            hexFileStream = new System.IO.FileStream(FileName, System.IO.FileMode.Open);
            hexFileReader = new System.IO.StreamReader(hexFileStream);

            // The loop is bounded by the file length in bytes; once all lines are read, the null
            // that ReadLine returns at end of file ends it.
            for (int i = 0; i < hexFileStream.Length; i++)
            {
                string lineString = hexFileReader.ReadLine();
                if (lineString == null)
                {
                    break;
                }
                FileList.Add(lineString);
            }

            hexFileStream.Close();
            hexFileReader.Close();

            // A malformed line or missing end record still leaves a partial image that gets its
            // CRC; isParsedToEnd tells the caller so.
            ParsedToEnd = createMCUMemoryCopy();

            /* crc calculation */
            this.CRC = 0;
            // The CRC starts at 0 and chains each byte through ComputeCRC in image order, so the
            // 0xFF gap-fill bytes are included.
            Crc16 crc16 = new Crc16();

            for (int i = 0; i < memoryByteList.Count(); i++)
            {
                this.CRC = crc16.ComputeCRC(this.CRC, memoryByteList[i]);
            }
        }

        public List<byte> getProgramDataList()
        {
            return memoryByteList;
        }

        public UInt16 getCRC()
        {
            return this.CRC;
        }

        public bool isParsedToEnd()
        {
            return ParsedToEnd;
        }

        private bool createMCUMemoryCopy()
        {
            // upperAddress comes from type 04 records and extendedAddressOffset from type 02
            // records; each stays in force for all later data records until a record of the same
            // type replaces it.
            UInt16 upperAddress = 0;
            UInt16 lowerAddress = 0;
            UInt32 mcuMemoryAddress = 0;
            // Address that the next image byte belongs at; the first byte of the image corresponds
            // to McuFlashStart.
            UInt32 flashMemLocation = McuFlashStart;
            UInt32 extendedAddressOffset = 0;
            bool parserDone = false;

            for (int i = 0; i < FileList.Count(); i++)
            {
                HexFileLine line = getLine(i);

                if (line == null)
                {
                    // A line that getLine rejects stops parsing at once, and the bytes gathered so
                    // far stay in the list.
                    return false;
                }

                // Other record types, such as 03 or 05, match no case and are ignored.
                switch (line.RecordType)
                {
                    case "00":
                        UInt16 numberOfBytes = UInt16.Parse(line.ByteCount, System.Globalization.NumberStyles.AllowHexSpecifier);
                        lowerAddress = UInt16.Parse(line.Address, System.Globalization.NumberStyles.AllowHexSpecifier);

                        // Example: after a 04 record with data 0001, a data record at address 2000
                        // lands at 0x00012000; a 02 record with data 1000 instead adds 0x10000 to
                        // the 16-bit address.
                        mcuMemoryAddress = (((UInt32)upperAddress << 16) | lowerAddress) + extendedAddressOffset;

                        // Gap fill: with flash start 0x0C00, a first data record at 0x0C10 adds
                        // sixteen 0xFF bytes, so each image index stays tied to its address.
                        if (mcuMemoryAddress < McuFlashSize + McuFlashStart)
                        {
                            while (flashMemLocation != mcuMemoryAddress)
                            {
                                memoryByteList.Add(0xFF);
                                flashMemLocation++;
                            }
                        }

                        // The range test below uses the record's start address for every byte, so
                        // each record is placed as a whole by where it begins.
                        for (int byteIndex = 0; byteIndex < (numberOfBytes); byteIndex++)
                        {
                            if (mcuMemoryAddress < McuFlashSize + McuFlashStart)
                            {
                                memoryByteList.Add(byte.Parse(line.Data.Substring(byteIndex * 2, 2), System.Globalization.NumberStyles.AllowHexSpecifier));
                                flashMemLocation++;
                            }
                            else if (mcuMemoryAddress >= McuFlashSize + McuFlashStart && DeviceId != hudDeviceId)
                            {                                    
                                // Above the flash range, non-HUD devices keep the byte in the
                                // image and also record it as config text; for the HUD id the next
                                // branch sends it only to configByteList.
                                memoryByteList.Add(byte.Parse(line.Data.Substring(byteIndex * 2, 2), System.Globalization.NumberStyles.AllowHexSpecifier));
                                configByteList.Add(line.Data.Substring(byteIndex * 2, 2));                              
                                flashMemLocation++;
                            }
                            else
                            {
                                configByteList.Add(line.Data.Substring(byteIndex * 2, 2));
                            }
                        }

                        break;

                    case "01":
                        // The end-of-file record stops the loop and is the only way the method
                        // returns true; lines after it are never read.
                        parserDone = true;

                        break;
                    case "02":

                        // Extended segment address: the 16-bit value times 16, so data 1000 adds
                        // 0x10000 to later addresses.
                        extendedAddressOffset = uint.Parse(line.Data, System.Globalization.NumberStyles.AllowHexSpecifier) << 4;

                        break;
                    case "04":

                        // Extended linear address: the upper 16 bits of the addresses of later
                        // data records.
                        upperAddress = UInt16.Parse(line.Data, System.Globalization.NumberStyles.AllowHexSpecifier);
                        
                        break;
                }

                if (parserDone == true)
                    break;
            }

            return parserDone;
        }

        private HexFileLine getLine(int lineNumberInList)
        {
            string fileLine = FileList[lineNumberInList];

            if (!fileLine.StartsWith(":"))
            {
                return null;
            }

            // Eleven characters is the shortest record: the colon, 2 count, 4 address, 2 type and
            // 2 checksum characters, with no data.
            if (fileLine.Length < 11)
            {
                return null;
            }

            string byteCount, address, recordType, data, checkSum;

            try
            {
                byteCount = fileLine.Substring(1, 2);
                address = fileLine.Substring(3, 4);
                recordType = fileLine.Substring(7, 2);
                // Data is byteCount pairs of hex digits starting at index 9; a count longer than
                // the line makes Substring throw, which lands in the catch.
                data = fileLine.Substring(9, 2 * int.Parse(byteCount, System.Globalization.NumberStyles.AllowHexSpecifier));
                // The checksum is the last two characters and is stored in the HexFileLine as
                // read.
                checkSum = fileLine.Substring(fileLine.Length - 2);
            }
            catch (Exception e)
            {
                logger.Error(e);
                // A parse failure is logged and shown to the user, then reported to
                // createMCUMemoryCopy as null.
                LordaDexMessageBox.Show("Corrupt file format", false);
                return null;
            }

            HexFileLine line = new HexFileLine(byteCount, address, recordType, data, checkSum);

            return line;
        }

        public int getByteCount()
        {
            return memoryByteList.Count();
        }

        public byte getDataByte(int startAddress)
        {
            byte[] data = getDataArray(startAddress, 1);

            // Null and empty data both map to 0xFF, the same value used for unprogrammed gaps.
            if (data == null)
                return 0xFF;

            if (data.Count() > 0)
                return data[0];
            else
                return 0xFF;
        }

        public byte[] getDataArray(int startAddress, int length)
        {
            // A start at or past the end returns null rather than an empty array.
            if (startAddress >= memoryByteList.Count)
                return null;

            // Clamps reads that run off the end: with 10 bytes, start 8 and length 5 give a 2-byte
            // array.
            if (startAddress + length >= memoryByteList.Count)
                length = memoryByteList.Count - startAddress;

            byte[] returnBytes = new byte[length];
            memoryByteList.CopyTo(startAddress, returnBytes, 0, length);
            return returnBytes;
        }

        public List<string> getConfigDataList()
        {
            return configByteList;
        }
    }

    /// <summary>
    /// One parsed record, with each field kept as the hex text cut from the line.
    /// </summary>
    internal class HexFileLine
    {
        #region Constructor

        /// <summary>
        /// parameterized constructor to initialise the fields.
        /// </summary>
        /// <param name="byteCount"></param>
        /// <param name="address"></param>
        /// <param name="recordeType"></param>
        /// <param name="data"></param>
        /// <param name="checksum"></param>
        public HexFileLine(string byteCount, string address, string recordeType, string data, string checksum)
        {
            ByteCount = byteCount;
            Address = address;
            RecordType = recordeType;
            Data = data;
            CheckSum = checksum;
        }

        #endregion

        #region Public Fields

        #region ByteCount

        /// <summary>
        /// This field represents a ByteCount of object.
        /// </summary>
        public string ByteCount;

        #endregion

        #region Address

        /// <summary>
        /// This field represents a Address of object.
        /// </summary>
        public string Address;

        #endregion

        #region RecordType

        /// <summary>
        /// This field represents a RecordType of object.
        /// </summary>
        public string RecordType;

        #endregion

        #region Data

        /// <summary>
        /// This field represents a Data of object.
        /// </summary>
        public string Data;

        #endregion

        #region CheckSum

        /// <summary>
        /// This field represents a CheckSum of object.
        /// </summary>
        public string CheckSum;

        #endregion

        #endregion

        #region Public Method

        /// <summary>
        /// This method combines to object and returns string type.
        /// </summary>
        /// <returns>String</returns>
        public string getFullString()
        {
            // Joins the fields without the leading colon.
            return ByteCount + Address + RecordType + Data + CheckSum;
        }

        #endregion
    }


}
