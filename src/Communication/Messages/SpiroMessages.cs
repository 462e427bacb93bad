using CytaDor.Communication.Messages.SpirocomMessages;
using CytaDor.Communication.Protocols;
using CytaDor.Devices;
using CytaDor.Utilities.Communication;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using static CytaDor.Communication.Protocols.SpirocomProtocol;

namespace CytaDor.Communication.Messages
{
    //Contains everything we know about Spirocom Messages
    //Decode Incomming Messages
    //Encode Outgoing
    public static class SpiroMessages
    {
        /// <summary>
        /// The broadcast address is four zero bytes.
        /// </summary>
        public static EUIObject BroadCastEUI { get { return SpiroMessages.broadCastEUI; } }
        private static EUIObject broadCastEUI = new EUIObject(new byte[]{ 0, 0, 0, 0 });

        /// <summary>
        /// First command byte of a Spirocom byte-protocol frame (frame byte 8): the setting group.
        /// These are the SpirocomProtocol groups the settings forms write to, so a Spirocom reads
        /// leader group at 05.0A and volume control at 01.03, where SpirocomSettings writes them.
        /// </summary>
        public enum CommandSubgroup : byte
        {
            SoftwareConfigurationMessage = SpirocomProtocol.Info,
            RadioSetting = SpirocomProtocol.AudioSettings,
            MmuControl = SpirocomProtocol.Options,
        }

        /// <summary>
        /// Third command byte, echoed in the reply. Request (0x01, SpirocomProtocol.GET) asks for a
        /// value and its reply carries it; Get (0x00, SpirocomProtocol.SET) is the echo in the
        /// reply to a write, which carries no value.
        /// </summary>
        public enum GetSetCommand : byte
        {
            Get = SpirocomProtocol.SET,
            Request = SpirocomProtocol.GET,
        }

        /// <summary>
        /// Keys in CommandSubgroup.SoftwareConfigurationMessage. The source gives no key for
        /// VpuPower, VpuAmp and CapsenseBasedOnOff; they take the next keys after the info keys
        /// 0x00-0x08.
        /// </summary>
        public enum SwConfigMsg : byte
        {
            SerialNumber = SpirocomProtocol.SerialNumber,
            SwVersion = SpirocomProtocol.SwRevision,
            DeviceName = SpirocomProtocol.DeviceName,
            VpuPower = 0x09,
            VpuAmp = 0x0A,
            CapsenseBasedOnOff = 0x0B,
        }

        /// <summary>
        /// Keys in CommandSubgroup.RadioSetting. The source gives no key for RadioType and
        /// ProtocolInformation; they take the next keys after VolumeControl.
        /// </summary>
        public enum RadioSettingSetting : byte
        {
            TeamTalkInformation = SpirocomProtocol.TeamTalk,
            VolumeControl = SpirocomProtocol.VolumeControl,
            RadioType = 0x04,
            ProtocolInformation = 0x05,
        }

        /// <summary>
        /// Keys in CommandSubgroup.MmuControl (the options group). startOTA is the key MockInCom
        /// reads in the update group (ChuckTheProtocol.MmuControl), where 0x00 is the firmware
        /// update UpdateSpirocom starts with 02.00.00; it shares 0x00 with LockedGroup of the
        /// other group. The source gives no key for HwRevision and DeviceType; they take keys
        /// the options group does not use.
        /// </summary>
        public enum MMUCommands : byte
        {
            LockedGroup = SpirocomProtocol.LockedGroup,
            MicMuteStatus = SpirocomProtocol.MuteMic,
            CountrySelection = SpirocomProtocol.CountrySelection,
            HwRevision = 0x05,
            DeviceType = 0x06,
            LeaderGroup = SpirocomProtocol.LeaderGroup,
            TurnOffTime = SpirocomProtocol.TurnOffTime,
            startOTA = SpirocomProtocol.FwUpdate,
        }

        /// <summary>
        /// The frame bytes MockInCom answers: the group at byte 8 as InCom and the settings forms
        /// send it, and the ack/nack byte (byte 6) of its reply.
        /// </summary>
        public enum ChuckTheProtocol : byte
        {
            SwProtocolConfiguration = SpirocomProtocol.Info,
            MmuControl = SpirocomProtocol.Update,
            BluetoothSetting = SpirocomProtocol.Save,
            RadioSetting = SpirocomProtocol.PowerOptions,
            SetMuteMicSetting = SpirocomProtocol.Options,
            Reply = SpirocomProtocol.AckByte,
            NoResponse = SpirocomProtocol.NackByte,
        }

        /// <summary>
        /// Keys MockInCom answers in ChuckTheProtocol.SwProtocolConfiguration: serial number
        /// (the mock's EUI), software version and device name.
        /// </summary>
        public enum SoftwareProtocolConfiguration : byte
        {
            SetPacketError = SpirocomProtocol.SerialNumber,
            UpdateMode = SpirocomProtocol.SwRevision,
            SetDeviceName = SpirocomProtocol.DeviceName,
        }

        public enum SetPacketError : byte
        {
            SetMockEUI = SpirocomProtocol.SET,
            GetMockEUI = SpirocomProtocol.GET,
        }

        public enum SetDeviceName : byte
        {
            Set = SpirocomProtocol.SET,
            Request = SpirocomProtocol.GET,
        }

        public enum SetRequestSetting : byte
        {
            Set = SpirocomProtocol.SET,
            Request = SpirocomProtocol.GET,
        }

        /// <summary>
        /// 0x00 is both Save WithRestart and PowerOptions Reboot.
        /// </summary>
        public enum SetCommandSubCommand : byte
        {
            SetCommand = SpirocomProtocol.WithRestart,
        }

        public enum UpdateMode : byte
        {
            RequestTxREC = SpirocomProtocol.GET,
        }

        //Message to device
        public static byte [] GetStringMessage(SpircomMessageID id)        
        {
            if (!COMMANDS.ContainsKey(id))
            {
                throw new Exception("Spirocom messageID is not defined in command struct");
            }

            // Commands are ASCII text framed like any other Spirocom message, so the text must fit
            // within 32 bytes.
            return SpircomFormatter.FormatForSpirocomDongle(System.Text.Encoding.ASCII.GetBytes(COMMANDS[id].Message));
        }

        public static byte[] GetStringMessage(SpircomMessageID id, string value)
        {
            if (!COMMANDS.ContainsKey(id))
            {
                throw new Exception("Spirocom messageID is not defined in command struct");
            }

            // Value is appended after a single space; the combined text is also limited to 32
            // bytes.
            return SpircomFormatter.FormatForSpirocomDongle(System.Text.Encoding.ASCII.GetBytes(COMMANDS[id].Message + " " + value));
        }


        /// <summary>
        /// True only when every byte is 0x06; an empty list also returns true.
        /// </summary>
        public static bool IsFwOrVoiceUpdateAckUsingStringProtocol(List<byte> message)
        {
            foreach (byte b in message)
            {
                if (b != (byte)0x06)
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Checks bytes 10-19 only; the list must hold at least 20 bytes or an index exception is
        /// thrown.
        /// </summary>
        public static bool IsCmdAckUsingStringProtocol(List<byte> message)
        {
            for(int i = 10; i < 20; i++)
            {
                if(message[i] != (byte)0x06)
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Checks up to 23 bytes from offset 11, the configuration payload area; a shorter list
        /// checks fewer bytes.
        /// </summary>
        public static bool IsDataAckUsingStringProtocol(List<byte> message)
        {
            foreach(byte b in message.Skip(11).Take(23).ToArray())
            {
                if(b != (byte)0x06)
                {
                    return false;
                }
            }

            return true;
        }

        public static List<RadioTxMessage> CreateMsgListFromUploadPackage(Communication.DeviceUpdate.UpdatePackage updatePackage, SpirocomDongle dong)
        {
            List<RadioTxMessage> msgList = new List<RadioTxMessage>();

            foreach (byte[] packet in updatePackage.Packets)
            {
                // Packets are sent as given, unframed, which is why RawMessage is true.
                RadioTxMessage msgToAdd = new RadioTxMessage(dong, packet);
                msgToAdd.RawMessage = true;
                msgList.Add(msgToAdd);
            }

            return msgList;

        }

        public static RadioTxMessage CreateSpiroRadioTxMessage(SpiroUnit unit, List<byte> cmdList, byte data)
        {
            List<byte> fullList = new List<byte>();

            fullList.AddRange(cmdList);
            fullList.Add(data);

            return new RadioTxMessage(unit, fullList.ToArray());
        }

        public static RadioTxMessage CreateSpiroRadioTxMessage(SpiroUnit unit, List<byte> cmdList, params byte[] data)
        {
            List<byte> fullList = new List<byte>();

            fullList.AddRange(cmdList);
            fullList.AddRange(data);

            return new RadioTxMessage(unit, fullList.ToArray());
        }

        public static RadioTxMessage CreateSpiroRadioTxMessage(SpiroUnit unit, byte[] cmdArray)
        {
            return new RadioTxMessage(unit, cmdArray) { RawMessage = false };
        }

        public static List<byte> CreateSpiroCommand(params byte[] commands)
        {
            List<byte> cmdList = new List<byte>();

            foreach (byte cmd in commands)
            {
                cmdList.Add(cmd);
            }

            return cmdList;
        }

        // Decoding
        public static RxSpirocomMessage TranslateBufferToSpirocomMessage(List<byte> buffer, Dongle dongel)
        {
            RxSpirocomMessage spircomMsg = null;

            if (IsConfigurationMessage(buffer))
            {          
                spircomMsg = CreateSpirocomConfigurationMessage(buffer, dongel);
            }
            else if (IsSoftwareUpdateMessage(buffer))
            {
                spircomMsg = CreateSpirocomUpdateMessage(buffer, dongel);
            }
            else if (IsVoiceUpdateMessage(buffer))
            {
                spircomMsg = CreateSpirocomUpdateMessage(buffer, dongel);
            }
            return spircomMsg;
        }

        /// <summary>
        /// Reply frame layout: marker, EUI, ack/nak byte, 0xFF, command, then one payload byte; it
        /// is padded with 0xFF to 34 bytes and followed by a big-endian CRC to give 36.
        /// </summary>
        public static List<byte> CreateSpirocomProtocolReply(byte[] eui, byte ackNak, byte[] command, byte payload)
        {
            List<byte> spirocomMessage = new List<byte>();
            byte PAYLOAD_FILL_VALUE = ackNak;

            spirocomMessage.Add(0xff);
            spirocomMessage.Add(0xee);
            spirocomMessage.AddRange(eui);
            spirocomMessage.Add(ackNak);
            spirocomMessage.Add(0xff);
            spirocomMessage.AddRange(command);
            spirocomMessage.Add(payload);
            // With a payload present, padding is always 0xFF.
            PAYLOAD_FILL_VALUE = 0xff;

            while (spirocomMessage.Count < 34)
            {
                spirocomMessage.Add(PAYLOAD_FILL_VALUE);
            }

            ushort crc16 = Crc16.CreateCRC16(spirocomMessage.ToArray(), 33800);

            spirocomMessage.Add((byte)(crc16 >> 8));
            spirocomMessage.Add((byte)(0xff & crc16));

            return spirocomMessage;
        }

        public static List<byte> CreateSpirocomProtocolReply(byte[] eui, byte ackNak, byte[] command, byte[] payload)
        {
            List<byte> spirocomMessage = new List<byte>();
            byte PAYLOAD_FILL_VALUE = ackNak;

            spirocomMessage.Add(0xff);
            spirocomMessage.Add(0xee);
            spirocomMessage.AddRange(eui);
            spirocomMessage.Add(ackNak);
            spirocomMessage.Add(0xff);
            spirocomMessage.AddRange(command);

            // With no payload, padding repeats the ack/nak byte instead of 0xFF.
            if (payload != null) 
            {     
                spirocomMessage.AddRange(payload);
                PAYLOAD_FILL_VALUE = 0xff;
            }

            while (spirocomMessage.Count < 34)
            {
                spirocomMessage.Add(PAYLOAD_FILL_VALUE);
            }

            ushort crc16 = Crc16.CreateCRC16(spirocomMessage.ToArray(), 33800);

            spirocomMessage.Add((byte)(crc16 >> 8));
            spirocomMessage.Add((byte)(0xff & crc16));

            return spirocomMessage;
        }


        /// <summary>
        /// Update reply starts with 0x06, has no 0xFF 0xEE marker, and is padded with 0x06 to 34
        /// bytes before the CRC.
        /// </summary>
        public static List<byte> CreateSpirocomProtocolUpdateReply(byte[] eui, byte mode, byte status, byte[] sequenceNumber)
        {
            List<byte> msg = new List<byte>();

            msg.Add(0x06);
            msg.Add(mode);
            msg.AddRange(sequenceNumber);
            msg.Add(status);
            msg.AddRange(eui);

            while (msg.Count < 34)
            {
                msg.Add(0x06);
            }

            ushort crc16 = Crc16.CreateCRC16(msg.ToArray(), 33800);
            msg.Add((byte)(crc16 >> 8));
            msg.Add((byte)(0xff & crc16));

            return msg;
        }

        private static bool IsConfigurationMessage(List<byte> buffer)
        {
            // Byte 6 is the ack/nak slot, matching the layout built by
            // CreateSpirocomProtocolReply.
            return (buffer[0] == 0xff && buffer[1] == 0xee && (buffer[6] == 0x06 || buffer[6] == 0x15));
        }

        private static RxConfigurationMessage CreateSpirocomConfigurationMessage(List<byte> buffer, Dongle dongel)
        {
            EUIObject _eui = new EUIObject(buffer.Skip(2).Take(4).ToArray());
            List<byte> _command = buffer.Skip(8).Take(3).ToList();
            List<byte> _payload = buffer.Skip(11).Take(23).ToList();
            // Reads bytes 34-35; the CRC value is stored high byte first.
            ushort _crc16 = NorbelorBitConverter.ToUInt16(buffer.Skip(34).Take(2).ToArray());

            return new RxConfigurationMessage(buffer, dongel)
            {
                Command = _command,
                Payload = _payload, 
                IsAck = buffer[6] == 0x06,
                IsNack = buffer[6] == 0x15,
                Eui = _eui,
                Crc = _crc16,
            };
        }

        private static bool IsSoftwareUpdateMessage(List<byte> buffer)
        {
            return ((buffer[0] == 0x06 && buffer[1]==0x02));
        }

        private static bool IsVoiceUpdateMessage(List<byte> buffer)
        {
            return ((buffer[0] == 0x06 && buffer[1] == 0x01));
        }

        private static RxUpdateMessage CreateSpirocomUpdateMessage(List<byte> buffer, Dongle dongel)
        {
            // Sequence number is big-endian: bytes 0x01, 0x02 give 258.
            ushort _updateSequenceNumber = (ushort)((buffer[2]<<8) + buffer[3]);
            byte _state = buffer[4];
            EUIObject _eui = new EUIObject(buffer.Skip(5).Take(4).ToArray());
            List<byte> _payload = buffer.Skip(9).Take(25).ToList();
            ushort _crc16 = NorbelorBitConverter.ToUInt16(buffer.Skip(34).Take(2).ToArray());

            RxUpdateMessage updateMessage = new RxUpdateMessage(buffer, dongel)
            {
                IsSoftwareUpdateMessage = (buffer[1] == 0x02),
                IsVoiceUpdateMessage = (buffer[1] == 0x01),
                UpdateSequenceNumber = _updateSequenceNumber,
                SoftwareUpdateState = _state,
                Eui = _eui,
                Payload = _payload,
                Crc = _crc16,
            };
            return updateMessage;
        }
    }

    /// <summary>
    /// The three command bytes of a configuration reply as SpiroUnit reads them: group, key, and
    /// the echoed read/write byte. The numbers are the SpirocomProtocol ones that InCom sends.
    /// </summary>
    public static class SpirocomConstants
    {
        public const byte SETTINGS_COMMON = SpirocomProtocol.Info;
        public const byte SETTINGS_USER = SpirocomProtocol.AudioSettings;
        public const byte SETTINGS_BLUETOOTH = SpirocomProtocol.Options;

        /// <summary>
        /// Echo of a write: the reply only tells whether the unit has the setting.
        /// </summary>
        public const byte GET = (byte)SpiroMessages.GetSetCommand.Get;
        /// <summary>
        /// Echo of a read request (SpirocomProtocol.GET): the reply carries the value.
        /// </summary>
        public const byte SET = (byte)SpiroMessages.GetSetCommand.Request;

        // SETTINGS_COMMON keys
        public const byte SERIAL_NUMBER = SpirocomProtocol.SerialNumber;
        public const byte SW_VERSION = SpirocomProtocol.SwRevision;
        public const byte HW_REVISION = SpirocomProtocol.HwRevision;
        public const byte DEVICE_TYPE = SpirocomProtocol.DeviceType;
        public const byte CONNECTION_TYPE = SpirocomProtocol.ConnectionType;
        public const byte BLUETOOTH_FW_VERSION = SpirocomProtocol.BluetoothFwVersion;
        public const byte DEVICE_NAME = SpirocomProtocol.DeviceName;
        public const byte SW_PROTOCOL = SpirocomProtocol.SwProtcolVersion;
        /// <summary>
        /// The broadcast device id, which tells Spirocom BT, legacy Spirocom and InCom apart.
        /// </summary>
        public const byte DEVICE_TYPE_IN_COM = SpirocomProtocol.BroadcastDeviceId;

        // SETTINGS_USER keys
        public const byte VPU_SETTING = SpirocomProtocol.Vpu;
        public const byte VPU_AMP_SETTING = SpirocomProtocol.VpuAmplification;
        public const byte TEAM_TALK = SpirocomProtocol.TeamTalk;

        // SETTINGS_BLUETOOTH keys
        public const byte LOCKED_GROUP = SpirocomProtocol.LockedGroup;
        public const byte MUTE_MIC = SpirocomProtocol.MuteMic;
        public const byte RADIO_TYPE = SpirocomProtocol.RadioType;
        public const byte BLUETOOTH_TYPE = SpirocomProtocol.BluetoothType;
        public const byte COUNTRY_SELECTION = SpirocomProtocol.CountrySelection;
        public const byte TURN_OFF_TIME = SpirocomProtocol.TurnOffTime;

        /// <summary>
        /// Whole command, written like the reboot 04.00.00 that SpirocomSettings sends.
        /// </summary>
        public static readonly byte[] TURN_OFF = { SpirocomProtocol.PowerOptions, SpirocomProtocol.TurnOff, SpirocomProtocol.SET };
    }
}
