/*
 * Imitates a dongle behind a serial port. SendData routes 24-byte frames to Write and reports any
 * other frame through InvokeMiwiMessageSent. Write parses a 24-byte frame as a
 * NorbelorDongleMessage. For the get-settings, set-settings, software-revision and
 * enter-update-mode commands, it places a reply in buffer that repeats the request's sequence
 * number and command, and sets BytesToRead to its length. Frames of other lengths are put back
 * into buffer unchanged. A 24-byte frame with any other command leaves buffer and BytesToRead as
 * they were. Every Write ends by calling port_DataReceived.
 */
using CytaDor.Communication.Messages;
using CytaDor.Communication.Protocols;
using CytaDor.Devices;
using CytaDor.Utilities.Communication;
using System.Collections.Generic;
using System.Linq;
using MessageTypes = CytaDor.Communication.Protocols.NorbelorProtocol.MessageTypes;

namespace CytaDor.Communication.LordaDexSerialPort
{
    class SpirocomDongleMockSerialPort : LordaDexMockSerialPort
    {
        /// <summary>
        /// The mock's current settings byte: GET_SETTINGS returns it as the payload, and
        /// SET_SETTINGS replaces it.
        /// </summary>
        private byte Configuration = 0x25;
        private List<byte> SwRevision = new List<byte>() { 0x30, 0x0032, 0x2e, 0x30, 0x30, 0x2e, 0x30, 0x30 };

        public SpirocomDongleMockSerialPort() :
            base()
        {
        }
        /// <summary>
        /// Only 24-byte frames reach the mocked replies; any other length only raises the sent
        /// event.
        /// </summary>
        public override void SendData(byte[] data)
        {
            if (data.Length == 24)
            {
                Write(data, 0, data.Length);
                return;
            }
            InvokeMiwiMessageSent(this, data);
        }

        public override void Write(byte[] data, int index, int length)
        {
            if (length == 24)
            {
                NorbelorDongleMessage mes = new NorbelorDongleMessage(null);
                mes.CreateMessageFromList(data.ToList());
                if (mes.Command.SequenceEqual(NorbelorProtocolForSpirocom.COMMANDS[NorbelorProtocolForSpirocom.SpirocomDongleCommandID.GET_SETTINGS]))
                {
                    NorbelorDongleMessage message = new NorbelorDongleMessage(null);
                    message.MessageType = (byte)MessageTypes.ANSWER;
                    message.SequenceNumber = mes.SequenceNumber;
                    message.SetCommand(mes.Command);
                    message.SetPayload(Configuration);
                    buffer = message.GetBytes().ToArray();
                    BytesToRead = buffer.Length;
                }
                else if (mes.Command.SequenceEqual(NorbelorProtocolForSpirocom.COMMANDS[NorbelorProtocolForSpirocom.SpirocomDongleCommandID.SET_SETTINGS]))
                {

                    // The new setting is taken from the third payload byte and then used to index
                    // ConfigurationValues for the reply, so it must be a valid index there.
                    Configuration = mes.Payload[2];

                    NorbelorDongleMessage message = new NorbelorDongleMessage(null);
                    message.MessageType = (byte)MessageTypes.ANSWER;
                    message.SequenceNumber = mes.SequenceNumber;
                    message.SetCommand(mes.Command);
                    message.SetPayload(NorbelorProtocolForSpirocom.ConfigurationValues[Configuration].ToList());
                    buffer = message.GetBytes().ToArray();
                    BytesToRead = buffer.Length;
                }
                else if (mes.Command.SequenceEqual(NorbelorProtocolForSpirocom.COMMANDS[NorbelorProtocolForSpirocom.SpirocomDongleCommandID.GET_INFO_SWREVISION]))
                {
                    NorbelorDongleMessage message = new NorbelorDongleMessage(null);
                    message.MessageType = (byte)MessageTypes.ANSWER;
                    message.SequenceNumber = mes.SequenceNumber;
                    message.SetCommand(mes.Command);
                    message.SetPayload(SwRevision);
                    buffer = message.GetBytes().ToArray();
                    BytesToRead = buffer.Length;
                }
                else if (mes.Command.SequenceEqual(NorbelorProtocolForSpirocom.COMMANDS[NorbelorProtocolForSpirocom.SpirocomDongleCommandID.ENTER_SOFTWARE_UPDATE_MODE]))
                {
                    NorbelorDongleMessage message = new NorbelorDongleMessage(null);
                    // The update-mode reply uses the DATA message type and carries no payload,
                    // unlike the three ANSWER replies above.
                    message.MessageType = (byte)MessageTypes.DATA;
                    message.SequenceNumber = mes.SequenceNumber;
                    message.SetCommand(mes.Command);
                    buffer = message.GetBytes().ToArray();
                    BytesToRead = buffer.Length;
                }
            }
            else
            {
                // Frames that are not 24 bytes long are looped back as received, with BytesToRead
                // set to the given length.
                buffer = data;
                BytesToRead = length;
            }
            port_DataReceived(this, null);
        }
    }
}
