/*
 * Wraps content in the fixed 36-byte frame a Spirocom dongle takes: two start bytes, the content,
 * 0xff padding up to index 33, then a CRC16 over those 34 bytes stored high byte first.
 */
using CytaDor.Utilities.Communication;
using System;

namespace CytaDor.Communication.Messages
{
    public static class SpircomFormatter
    {
        private const int DEVICE_REQUEST_MESSAGE_LENGTH = 36;
        private const int CRC16_LENGTH = 2;
               
        public static int DeviceRequestMessageLength { get { return DEVICE_REQUEST_MESSAGE_LENGTH; } }
        public static int Crc16Length { get { return CRC16_LENGTH; } }

        public static byte[] FormatForSpirocomDongle(byte[] content)
        {
            byte[] outputMessage = new byte[DeviceRequestMessageLength - CRC16_LENGTH];
            byte[] returnValue = new byte[DeviceRequestMessageLength];
            
            // Content may take at most 32 bytes, which is the 34 bytes before the CRC less the two
            // start bytes; longer content throws.
            if (content.Length > (DeviceRequestMessageLength - CRC16_LENGTH - 2)) { throw new Exception("Spirocom Message exceeded maximum size!"); }

            outputMessage[0] = (byte)0xff;
            outputMessage[1] = (byte)0xee;

            // copy the SpirocomContent to our outputMessage buffer
            for (int i = 0; i < content.Length; i++)
            {
                outputMessage[i + 2] = content[i];
            }

            // deal with what is left
            for (int i = content.Length + 2; i < DeviceRequestMessageLength - CRC16_LENGTH; i++)
            {
                // For example, with 10 content bytes, indexes 2 to 11 hold the content and indexes
                // 12 to 33 are set to 0xff.
                outputMessage[i] = (byte)0xff;
            }

            // now copy the full array
            Array.Copy(outputMessage, returnValue, DeviceRequestMessageLength - CRC16_LENGTH);

            // now add the crc16 calculation on the end
            ushort crc = Crc16.CreateCRC16(outputMessage, 33800);
            // RxSpirocomMessage.IsChecksumValid reads these two bytes back high byte first.
            returnValue[DeviceRequestMessageLength - CRC16_LENGTH] = (byte)(crc >> 8);
            returnValue[DeviceRequestMessageLength - CRC16_LENGTH + 1] = (byte)(0xff & crc);
            return returnValue;
        }
    }
}
