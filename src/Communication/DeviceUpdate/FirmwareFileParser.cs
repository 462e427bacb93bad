/*
 * Parses firmware text in which each token is separated by whitespace. A token is either a
 * two-hex-digit data byte, an "@" followed by four hex digits that sets the address, or "q", which
 * ends the data. Each address token closes the previous AddressBlock and starts a new one. Data
 * bytes are added at a running address that goes up by one per byte. The returned list holds the
 * closed blocks in file order. Only the last block then has its trailing padding-only chunks
 * removed.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace CytaDor.Communication.DeviceUpdate
{
    public class FirmwareFileParser
    {
        public static LinkedList<AddressBlock> Parse(string fileContent)
        {
            char[] charArray = new char[] { ' ', '\n', '\t', '\r' }; 
            // Splitting on each whitespace character leaves empty tokens between separators; the
            // length check below skips them.
            string[] lines = fileContent.Split(charArray);

            AddressBlock addressBlock = null;
            LinkedList<AddressBlock> list = new LinkedList<AddressBlock>();

            int byteIndex = 0;

            foreach (string line in lines)
            {
                string trimmedLine = line.Trim();
                if (trimmedLine.Length > 0)
                {
                    // A two-character token is read as one data byte and stored at the running
                    // address byteIndex.
                    if (trimmedLine.Length == 2)
                    {
                        // we have a hex digit
                        trimmedLine.Trim();
                        byte digit = (byte)Utility.HexToUshort(trimmedLine);
                        addressBlock.addElement(byteIndex, digit);
                        byteIndex++;
                    }
                    else if (trimmedLine.Length == 5 && trimmedLine.StartsWith("@"))
                    {
                        // we have an address
                        string addressString = trimmedLine.Substring(1, 4);
                        Utility.convertHexStringToByteArray(trimmedLine);
                        // The running address jumps to the value after "@", and later bytes count
                        // up from it.
                        byteIndex = Utility.HexToUshort(addressString);
                        if (addressBlock != null)
                        {
                            int startAddress = addressBlock.CurrentElementBlock.StartAddress;
                            int addedElements = addressBlock.CurrentElementBlock.AddedElements;
                            // This is the gap between where the previous block's data ends and the
                            // new address. For example, a chunk that starts at 0x1000 and holds
                            // 0x20 bytes ends at 0x1020, so "@1030" gives 0x10 padding bytes.
                            int diffAddress = byteIndex - (startAddress + addedElements);
                            if (diffAddress > 0)
                            {
                                addressBlock.addPaddingElements(diffAddress);
                            }
                            // Closing moves the partly filled current chunk into ElementBlocks, so
                            // its bytes are kept when the block is stored.
                            addressBlock.closeElementBlock(byteIndex);
                            list.AddLast(addressBlock);
                        }
                        addressBlock = new AddressBlock(byteIndex);
                    }
                    else if (trimmedLine.Length == 1 && trimmedLine.StartsWith("q"))
                    {
                        // On "q" the open block is closed and stored, and any text after it is
                        // ignored.
                        if (addressBlock != null)
                        {
                            addressBlock.closeElementBlock(byteIndex); 
                            list.AddLast(addressBlock);
                        }
                        addressBlock = null;
                        break;
                    }
                }
            }

            // Only the final block is trimmed; padding-only chunks in earlier blocks stay.
            AddressBlock lastAddressBlock = list.LastOrDefault();
            if (lastAddressBlock != null)
            {
                lastAddressBlock.removePaddedElementBlocks();
            }
            return list;
        }
    }
}
