/*
 * Builds, serialises and parses Norbelor frames exchanged with a USBSerialDevice. A frame is a
 * five-byte header (message type, sequence number, command length byte, two payload length bytes),
 * then the command bytes, the payload bytes and a two-byte CRC. Outgoing messages get their fields
 * from SetCommand and SetPayload, which keep the length fields in step; Send then stamps a
 * sequence number and writes GetBytes, which rebuilds the body and recomputes the CRC. Incoming
 * buffers go through CreateMessageFromList, which checks the CRC, copies the fields and runs the
 * same check IsValid uses.
 */
using System.Collections.Generic;
using System.Linq;
using CytaDor.Devices;
using CytaDor.Utilities.Communication;
using NLog;
using NorbelorBitConverter = CytaDor.Utilities.Communication.NorbelorBitConverter;

namespace CytaDor.Communication.Messages
{
    public class NorbelorMessage : Message
    {
        private byte _commandSizeByte;
        private List<byte> _command;
        private List<byte> _payload;
        private byte[] _payloadSizeBytes = new byte[2];

        /// <summary>
        /// Type, sequence number, command size and the two payload size bytes; command bytes
        /// therefore start at index 5, as CreateMessageFromList reads them.
        /// </summary>
        public static int HeaderSizeBytes => 5;

        /// <summary>
        /// 0xFF means no type has been set; CheckValidity rejects any message still holding it.
        /// </summary>
        public byte MessageType { get; set; } = 0xFF;

        public int CommandSizeInt
        {
            // Always derived from the current Command list (0 when it is null); the private setter
            // stores nothing, so only the list decides this value and CheckValidity compares it
            // against CommandSizeByte.
            get => Command?.Count() ?? 0;
            private set { }
        }
        public byte CommandSizeByte
        {
            get => _commandSizeByte;
            private set => SetCommandSize(value);
        }
        public int PayloadSizeInt
        {
            // As with CommandSizeInt, taken from the Payload list, never from the two size bytes.
            get => Payload?.Count() ?? 0;
            private set { }
        }
        public byte[] PayloadSizeAsByteArray
        {
            get => _payloadSizeBytes;
            private set => SetPayloadSize(value.ToList());
        }
        public List<byte> Command
        {
            get => _command;
            private set => SetCommand(value);
        }
        public override List<byte> Payload
        {
            get => _payload;
            // Routes through SetPayload, so assigning a list copies it and updates the size bytes.
            set => SetPayload(value);
        }

        /// <summary>
        /// Only refreshed by CalculateCRC (through GetBytes) or by parsing; after fields change the
        /// old value stays, so IsValid checks the new body against a stale CRC until GetBytes runs.
        /// </summary>
        public byte[] Crc16 = new byte[2];

        /// <summary>
        /// Recomputed on every read, and each read rebuilds messageData as a side effect.
        /// </summary>
        public bool IsValid => CheckValidity();

        protected static Logger logger = LogManager.GetCurrentClassLogger();

        /// <summary>
        /// senderDevice may be null for parsed messages; CreateMessageFromList then uses a
        /// 1024-byte limit, but Send and ReSend need a device.
        /// </summary>
        public NorbelorMessage(USBSerialDevice device)
        {
            senderDevice = device;
            messageData = new List<byte>();
        }

        public bool CreateMessageFromList(List<byte> dataArray)
        {
            bool isValidMessage = false;
            try
            {
                if (senderDevice != null)
                {
                    // Exceeding the limit is only logged; parsing continues below.
                    if (dataArray.Count > senderDevice.NorbelorMessageSize)
                    {
                        logger.Error("Error creating NorbelorMessage: recieved buffer size is bigger than device maxSize");
                    }
                }
                else if (dataArray.Count > 1024)
                {
                    logger.Error("Error creating NorbelorMessage: recieved buffer size is bigger than device maxSize");
                }
                // Checked over the whole buffer before any field is read, through the virtual
                // check, so a dongle message applies its reversed CRC order. A buffer shorter than
                // two bytes makes GetRange throw, which the catch turns into a false result.
                if (!IsMessageChecksumValid(dataArray))
                {
                    logger.Error("Error creating NorbelorMessage: CRC check failure!");
                }
                else
                {
                    MessageType = dataArray[0];
                    SequenceNumber = dataArray[1];
                    SetCommandSize(dataArray[2]);
                    SetPayloadSize(dataArray.GetRange(3, 2));
                    Crc16 = dataArray.GetRange(dataArray.Count - 2, 2).ToArray();
                    // Command and payload are only taken when not already set, so calling this on
                    // a message that already holds them keeps the old lists while the header
                    // fields are overwritten. With a zero command length the command stays null,
                    // and CheckValidity then fails because it needs at least one command byte.
                    // Example: size byte 3 copies bytes 5 to 7.
                    if (_command == null && CommandSizeByte > 0)
                    {
                        _command = new List<byte>();
                        _command = dataArray.GetRange(5, CommandSizeByte);
                    }
                    if (_payload == null && NorbelorBitConverter.ToUInt16(PayloadSizeAsByteArray) > 0)
                    {
                        _payload = new List<byte>();
                        // The length is read with System.BitConverter in the machine's byte order,
                        // while the check above uses NorbelorBitConverter.
                        _payload = dataArray.GetRange(5 + CommandSizeInt, System.BitConverter.ToInt16(PayloadSizeAsByteArray, 0));
                    }

                    // Rebuilds the body from the parsed fields and checks it with the received
                    // CRC, so buffer bytes that are neither header, command, payload nor dongle
                    // padding leave the check comparing a different body than the one the CRC was
                    // taken over.
                    isValidMessage = CheckValidity();
                }

            }
            catch (System.Exception exceptionHandle)
            {
                logger.Error("Error creating NorbelorMessage: Exception while parsing the buffer");
                logger.Error(exceptionHandle);
            }
            return isValidMessage;
        }
        public void SetCommandSize(byte commandSize)
        {
            _commandSizeByte = commandSize;
            CommandSizeInt = _commandSizeByte;
        }
        public void SetPayloadSize(List<byte> payloadSize)
        {
            // Takes the first two bytes of the list; a list shorter than two makes GetRange throw
            // ArgumentException.
            _payloadSizeBytes = payloadSize.GetRange(0, 2).ToArray();
            PayloadSizeInt = NorbelorBitConverter.ToUInt16(_payloadSizeBytes);
        }
        public void SetCommand(List<byte> command)
        {
            // The size byte is the first byte GetBytesLittleEndian returns for the count; a
            // command longer than 255 bytes can't be described by one byte, and CheckValidity then
            // fails because CommandSizeByte no longer equals CommandSizeInt. The list is copied,
            // so later edits to the caller's list don't reach the message.
            SetCommandSize(NorbelorBitConverter.GetBytesLittleEndian(command.Count)[0]);
            _command = new List<byte>(command);
        }
        public void SetPayload(List<byte> payload)
        {
            // Only the first two bytes of the encoded count reach SetPayloadSize; the list is
            // copied.
            SetPayloadSize(NorbelorBitConverter.GetBytesLittleEndian(payload.Count).ToList());
            _payload = new List<byte>(payload);
        }
        public void SetPayload(byte payload)
        {
            SetPayloadSize(NorbelorBitConverter.GetBytesLittleEndian(1).ToList());
            _payload = new List<byte>();
            _payload.Add(payload);
        }
        public void SetPayload(sbyte payload)
        {
            SetPayloadSize(NorbelorBitConverter.GetBytesLittleEndian(1).ToList());
            _payload = new List<byte>();
            // The cast keeps the bit pattern in the default unchecked context, so -1 is sent as
            // 0xFF.
            _payload.Add((byte)payload);
        }

        public override void Send()
        {
            logger.Debug("NorbelorMessage::Send");
            // The sequence number is set before GetBytes because the CRC covers it; a null
            // senderDevice throws here.
            SequenceNumber = senderDevice.GetNextNorbelorSequenceNumber();
            senderDevice.Write(GetBytes().ToArray());
        }

        public override void ReSend()
        {
            logger.Debug("NorbelorMessage::Resend");
            // Unlike Send this does not ask for the next sequence number, taking the device's
            // GetNorbelorSequenceNumber instead, and the CRC is recomputed with it.
            SequenceNumber = senderDevice.GetNorbelorSequenceNumber();
            senderDevice.Write(GetBytes().ToArray());
        }
        private bool CheckValidity()
        {
            FillMessageData();
            // The CRC part compares the body just rebuilt by FillMessageData, which overrides may
            // pad, with the stored Crc16 rather than a freshly computed one.
            return (MessageType != 0xFF &&
                    CommandSizeInt > 0 &&
                    CommandSizeByte == CommandSizeInt &&
                    NorbelorBitConverter.ToUInt16(PayloadSizeAsByteArray) == PayloadSizeInt &&
                IsMessageChecksumValid(messageData.Concat(Crc16).ToList()));
        }

        protected virtual void FillMessageData()
        {
            // Clearing first lets repeated calls give the same result: each call rebuilds header,
            // command and payload from the current fields in wire order.
            messageData.Clear();
            messageData.Add(MessageType);
            messageData.Add(SequenceNumber);
            messageData.Add(CommandSizeByte);
            messageData.AddRange(PayloadSizeAsByteArray);

            if (CommandSizeInt > 0)
            {
                messageData.AddRange(Command);
            }
            if (PayloadSizeInt > 0)
            {
                messageData.AddRange(Payload);
            }
        }

        protected virtual void CalculateCRC()
        {
            FillMessageData();
            ushort crc = CytaDor.Utilities.Communication.Crc16.CreateCRC16(messageData.ToArray(), 0x8408); // Calculate the CRC
            // The CRC covers everything FillMessageData produced and is stored in
            // GetBytesLittleEndian order, which IsMessageChecksumValid reads back as it stands.
            Crc16 = NorbelorBitConverter.GetBytesLittleEndian(crc).ToArray();
        }

        public List<byte> GetBytes()
        {
            // Every call recomputes the CRC and returns a new list, so changes to Command or
            // Payload made after an earlier call are reflected.
            CalculateCRC();
            List<byte> toReturn = new List<byte>();
            toReturn.AddRange(messageData);
            toReturn.AddRange(Crc16);
            return toReturn;
        }
        public bool IsValidConfigurationMessage()
        {
            // IsValid is checked first, and it needs a non-empty command, so Command[0] is only
            // read when it exists.
            return IsValid && (Command[0] == 0x00 || Command[0] == 0x01 || Command[0] == 0x07 || Command[0] == 0x08 || Command[0] == 0x06);
        }
        public bool IsValidSoftwareUpdateMessage()
        {
            return IsValid && Command[0] == 0x03;
        }
        public bool IsValidUploadFileMessage()
        {
            return IsValid && Command[0] == 0x04;
        }
        /// <summary>
        /// The last two bytes are the CRC, read in NorbelorBitConverter order. A list shorter than
        /// two bytes throws.
        /// </summary>
        protected virtual bool IsMessageChecksumValid(List<byte> message)
        {
            bool isValideMessage = false;
            byte[] toCeck = message.GetRange(0, message.Count - 2).ToArray();
            byte[] crcArray = message.GetRange(message.Count - 2, 2).ToArray();

            ushort crcResult = CytaDor.Utilities.Communication.Crc16.CreateCRC16(toCeck, 0x8408);
            ushort crc = NorbelorBitConverter.ToUInt16(crcArray);

            if (crcResult == crc)
            {
                isValideMessage = true;
            }

            return isValideMessage;
        }

        /// <summary>
        /// Message type bytes. Every request the helpers build is a Configuration message; the
        /// replies use the NorbelorProtocol Ack, Unsupported and Error bytes that the list senders
        /// read.
        /// </summary>
        public static class MessageTypes
        {
            public const byte Configuration = Protocols.NorbelorProtocol.NormalPackage;
            public const byte Request = Configuration;
            public const byte EnterBootLoader = 0x01;
            public const byte UpdateProgram = 0x02;
            public const byte Exit = 0x03;
            public const byte SuccessfullReply = Protocols.NorbelorProtocol.Ack;
            public const byte ErrorDeviceNotSupported = Protocols.NorbelorProtocol.Unsupported;
            public const byte ErrorMessageNotTranslated = Protocols.NorbelorProtocol.Error;
        }

        /// <summary>
        /// First command byte (group) of the commands Ecb sends.
        /// </summary>
        public enum CommandType
        {
            Device = Protocols.NorbelorProtocol.Info,
            Hud = Protocols.NorbelorProtocol.Settings,
            System = Protocols.NorbelorProtocol.SoftwareUpdate,
            CloseDevice = Protocols.NorbelorProtocol.PowerOptions,
        }

        /// <summary>
        /// Third command byte: read (GET) or write (SET).
        /// </summary>
        public enum RW
        {
            Read = Protocols.NorbelorProtocol.GET,
            Write = Protocols.NorbelorProtocol.SET,
        }

        /// <summary>
        /// Second command byte of a Device command.
        /// </summary>
        public enum DeviceCommand
        {
            DeviceSerialnumber = Protocols.NorbelorProtocol.SerialNumber,
            DeviceSoftwareversion = Protocols.NorbelorProtocol.SoftwareVersion,
            DeviceHWRevision = Protocols.NorbelorProtocol.HardwareVersion,
            DeviceName = Protocols.NorbelorProtocol.DeviceName,
            DeviceMessageSize = Protocols.NorbelorProtocol.MaximumMessageSize,
        }

        /// <summary>
        /// Second command byte of a Hud command: the setting keys of NorbelorProtocolForEcb.
        /// Onoffsetting is the tap static (on/off) setting.
        /// </summary>
        public enum HudCommand
        {
            Onoffsetting = Protocols.NorbelorProtocolForEcb.TapStatic,
            CylinderVolume = Protocols.NorbelorProtocolForEcb.CylinderVolume,
            Safetymargin = Protocols.NorbelorProtocolForEcb.SafetyMargin,
            LowestAllowedCylinder = Protocols.NorbelorProtocolForEcb.LowCylinder,
            LowestAllowedPressure = Protocols.NorbelorProtocolForEcb.LowPressure,
            ConsumptionLtrMin = Protocols.NorbelorProtocolForEcb.ConsumptionLtrMin,
            TapPressureSensitivity = Protocols.NorbelorProtocolForEcb.TapPressure,
            FiftyPercEcoAck = Protocols.NorbelorProtocolForEcb.FiftyPercWDEcoAck,
            TapStr = Protocols.NorbelorProtocolForEcb.TapStr,
            UTC = Protocols.NorbelorProtocolForEcb.Utc,
            EcoAck = Protocols.NorbelorProtocolForEcb.EcoAckFFWdraw,
            RapidDeployment = Protocols.NorbelorProtocolForEcb.RapidDeployment,
            RapidDeploymentString = Protocols.NorbelorProtocolForEcb.RapidDeploymentString,
            ReEntryLowCylinder = Protocols.NorbelorProtocolForEcb.ReEntryLowCylinder,
            EnableAlerts = Protocols.NorbelorProtocolForEcb.AlertEnabled,
        }

        /// <summary>
        /// Second command byte of a System (software update) command. Status is the software
        /// packet, whose reply echoes the package counter.
        /// </summary>
        public enum SystemCommand
        {
            Status = Protocols.NorbelorProtocol.SoftwarePacket,
            SoftwareVerify = Protocols.NorbelorProtocol.SoftwareVerify,
        }

        /// <summary>
        /// Third command byte of SoftwareVerify: Erase starts the verification, Verify asks for
        /// its result.
        /// </summary>
        public enum SoftwareVerify
        {
            Erase = Protocols.NorbelorProtocol.SoftwareVerifyStart,
            Verify = Protocols.NorbelorProtocol.SoftwareVerifyDone,
        }

        /// <summary>
        /// Second command byte of a CloseDevice (power options) command.
        /// </summary>
        public enum CloseDevice
        {
            Reset = Protocols.NorbelorProtocol.Reboot,
            Shutdown = Protocols.NorbelorProtocol.TurnOff,
        }
    }

    public static class NorbelorDongleMessageHelper
    {
        public static NorbelorDongleMessage CreateConfigurationRequest(USBSerialDevice device)
        {
            // A new dongle message with type 0x00 and no command; it fails IsValid until a command
            // is set, and gets its sequence number only when sent.
            return new NorbelorDongleMessage(device) { MessageType = 0x00 };
        }
        public static NorbelorDongleMessage CreateCommand(USBSerialDevice device, byte[] command)
        {
            NorbelorDongleMessage toCreate = CreateConfigurationRequest(device);
            // A null command array throws on ToList.
            toCreate.SetCommand(command.ToList());

            return toCreate;
        }
        public static NorbelorDongleMessage CreateCommandWithPayload(USBSerialDevice device, byte[] command, byte[] payload)
        {
            NorbelorDongleMessage toCreate = CreateConfigurationRequest(device);
            toCreate.SetCommand(command.ToList());
            // An empty payload array gives zero size bytes, and FillMessageData then writes no
            // payload bytes.
            toCreate.SetPayload(payload.ToList());

            return toCreate;
        }
    }
}
