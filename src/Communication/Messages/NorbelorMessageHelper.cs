/*
 * Factory methods that build Norbelor protocol messages for a USB serial device, plus helpers that
 * read received frames. Every builder starts from CreateConfigurationRequest, so each message
 * carries the Configuration type; the builder then sets the command bytes and, where given, the
 * payload. The update and upload packages join counter, address and data into one payload in that
 * order. GetExpectedMessageSize and IsValidMessageType read raw received bytes, so a caller can
 * tell how many bytes to wait for and whether a frame's type byte is known.
 */
using CytaDor.Communication.Protocols;
using CytaDor.Devices;
using CytaDor.Utilities.Communication;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace CytaDor.Communication.Messages
{
    /// <summary>
    /// Builds Norbelor configuration messages for a USB serial device; every factory here starts
    /// from a Configuration-type message.
    /// </summary>
    public static class NorbelorMessageHelper
    {
        public static NorbelorMessage CreateConfigurationRequest(USBSerialDevice device)
        {
            // The new message has no command or payload yet; the other factories add them through
            // SetCommand and SetPayload.
            return new NorbelorMessage(device) {MessageType = NorbelorMessage.MessageTypes.Configuration};
        }

        public static NorbelorMessage CreateCommand(USBSerialDevice device, byte[] command)
        {
            var norbelorMessage = NorbelorMessageHelper.CreateConfigurationRequest(device);
            norbelorMessage.SetCommand(command.ToList());
            return norbelorMessage;
        }

        public static NorbelorMessage CreateCommandWithPayload(USBSerialDevice device, byte[] command, byte[] payload)
        {
            var norbelorMessage = NorbelorMessageHelper.CreateConfigurationRequest(device);
            norbelorMessage.SetCommand(command.ToList());
            norbelorMessage.SetPayload(payload.ToList());
            return norbelorMessage;
        }

        public static NorbelorMessage CreateCommandWithPayload(USBSerialDevice device, byte[] command, byte payload)
        {
            var norbelorMessage = NorbelorMessageHelper.CreateConfigurationRequest(device);
            norbelorMessage.SetCommand(command.ToList());
            norbelorMessage.SetPayload(payload);
            return norbelorMessage;
        }

        public static NorbelorMessage CreateCommandWithPayload(USBSerialDevice device, byte[] command, sbyte payload)
        {
            var norbelorMessage = NorbelorMessageHelper.CreateConfigurationRequest(device);
            norbelorMessage.SetCommand(command.ToList());
            norbelorMessage.SetPayload(payload);
            return norbelorMessage;
        }

        public static NorbelorMessage CreateCommandWithPayload(USBSerialDevice device, byte[] command, ushort payload)
        {
            var norbelorMessage = NorbelorMessageHelper.CreateConfigurationRequest(device);
            norbelorMessage.SetCommand(command.ToList());
            // BitConverter.GetBytes uses the platform byte order, so on a little-endian machine
            // 0x1234 becomes the payload 0x34, 0x12.
            norbelorMessage.SetPayload(BitConverter.GetBytes(payload).ToList());
            return norbelorMessage;
        }

        public static NorbelorMessage CreateSwUpdateDataPackage(USBSerialDevice device, byte[] packageCounter, byte[] address, byte[] data)
        {
            var norbelorMessage = NorbelorMessageHelper.CreateConfigurationRequest(device);
            // The payload is packageCounter, address and data joined with no separators or length
            // bytes, and their lengths are whatever the caller passes.
            norbelorMessage.SetCommand(NorbelorProtocol.COMMANDS[NorbelorProtocol.NorbelorCommandID.SOFTWARE_UPDATE_PROGRAM_DATA].ToList());
            var payloadList = new List<byte>();
            payloadList.AddRange(packageCounter);
            payloadList.AddRange(address);
            payloadList.AddRange(data);
            norbelorMessage.SetPayload(payloadList.ToList());
            return norbelorMessage;
        }

        public static NorbelorMessage CreateUploadFileDataPackage(USBSerialDevice device, byte[] packageCounter, byte[] data)
        {
            var norbelorMessage = NorbelorMessageHelper.CreateConfigurationRequest(device);
            // Built like the software update package but with no address: the counter bytes are
            // followed directly by the data.
            norbelorMessage.SetCommand(NorbelorProtocol.COMMANDS[NorbelorProtocol.NorbelorCommandID.UPLOAD_FILE_DATA_PACKAGE].ToList());
            var payloadList = new List<byte>();
            payloadList.AddRange(packageCounter);
            payloadList.AddRange(data);
            norbelorMessage.SetPayload(payloadList.ToList());
            return norbelorMessage;
        }
        
        public static RadioTxMessage ConvertToRadioTxMessage(NorbelorMessage message)
        {
            // The whole Norbelor frame from GetBytes becomes the radio message's data, sent
            // through the same device the Norbelor message was built for.
            return new RadioTxMessage(message.senderDevice, message.GetBytes().ToArray());
        }

        public static List<Message> GetNorbelorProtocolHandshakeMessages(USBSerialDevice device)
        {
            // The five queries come in a fixed order: serial number, software version, hardware
            // version, device name, then maximum message size. Each is a bare command with no
            // payload.
            return new List<Message>()
            {
            NorbelorMessageHelper.CreateCommand(device, NorbelorProtocol.COMMANDS[NorbelorProtocol.NorbelorCommandID.GET_SERIAL_NUMBER]),
            NorbelorMessageHelper.CreateCommand(device, NorbelorProtocol.COMMANDS[NorbelorProtocol.NorbelorCommandID.GET_SOFTWARE_VERSION]),
            NorbelorMessageHelper.CreateCommand(device, NorbelorProtocol.COMMANDS[NorbelorProtocol.NorbelorCommandID.GET_HARDWARE_VERSION]),
            NorbelorMessageHelper.CreateCommand(device, NorbelorProtocol.COMMANDS[NorbelorProtocol.NorbelorCommandID.GET_DEVICE_NAME]),
            NorbelorMessageHelper.CreateCommand(device, NorbelorProtocol.COMMANDS[NorbelorProtocol.NorbelorCommandID.GET_MAXIMUM_MESSAGE_SIZE])
        };
        }
        
        public static int GetExpectedMessageSize(List<byte> message)
        {
            // The sizes can be read only once the whole header has arrived; a shorter buffer
            // returns -1, meaning the length is not yet known.
            if(message.Count >= NorbelorMessage.HeaderSizeBytes)
            {
                // Byte 2 holds the payload length and bytes 3 and 4 the command length, which
                // NorbelorBitConverter decodes. For example, payload 4 and command 2 give
                // HeaderSizeBytes + 4 + 2 + 2, the last 2 being the checksum.
                int payloadSize = message[2];
                int commandSize = NorbelorBitConverter.ToUInt16(message.GetRange(3, 2).ToArray());
                int checksumSize = 2;
                return  NorbelorMessage.HeaderSizeBytes + payloadSize + commandSize + checksumSize;                
            }

            return -1;
        }

        public static bool IsValidMessageType(byte messageType)
        {
            // Accepts the Configuration, EnterBootLoader, UpdateProgram and Exit types plus the
            // two reply bytes; any other value returns false.
            switch (messageType)
            {
                case (byte)NorbelorMessage.MessageTypes.Configuration:
                case 0x06: //Ack
                case 0x15: //Nack
                case (byte)NorbelorMessage.MessageTypes.EnterBootLoader:
                case (byte)NorbelorMessage.MessageTypes.UpdateProgram:
                case (byte)NorbelorMessage.MessageTypes.Exit:
                    return true;

                default:
                    return false;
            }
        }
    }
}
