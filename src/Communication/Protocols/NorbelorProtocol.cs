using System.Collections.Generic;

namespace CytaDor.Communication.Protocols
{
    /// <summary>
    /// Constants only. Not expected to be instantiated.
    /// </summary>
    public static class NorbelorProtocol
    {
        /// <summary>
        /// These IDs are lookup keys into COMMANDS only; their numeric values are never sent on the
        /// wire.
        /// </summary>
        public enum NorbelorCommandID
        {
            GET_SERIAL_NUMBER,
            GET_SOFTWARE_VERSION,
            GET_HARDWARE_VERSION,
            GET_DEVICE_NAME,
            GET_DEVICE_TYPE,
            GET_MAXIMUM_MESSAGE_SIZE,
            SET_DEVICE_NAME,
            SET_SERIAL_NUMBER,
            SOFTWARE_UPDATE_START,
            SOFTWARE_UPDATE_CONFIGURATION_HARDWARE_TYPE,
            SOFTWARE_UPDATE_CONFIGURATION_HARDWARE_VERSION,
            SOFTWARE_UPDATE_CONFIGURATION_SOFTWARE_VERSION,
            SOFTWARE_UPDATE_CONFIGURATION_NUMBER_PACKAGES,
            SOFTWARE_UPDATE_CONFIGURATION_DOWNLOAD_LENGTH,
            SOFTWARE_UPDATE_CONFIGURATION_PROGRAM_CRC,
            SOFTWARE_UPDATE_PROGRAM_START,
            SOFTWARE_UPDATE_PROGRAM_DATA, 
            SOFTWARE_UPDATE_END,
            SOFTWARE_UPDATE_VERIFY,
            SOFTWARE_UPDATE_VERIFY_DONE,
            UPLOAD_FILE_START,
            UPLOAD_FILE_INFO_FILE_TYPE,
            UPLOAD_FILE_INFO_FILE_SIZE,
            UPLOAD_FILE_INFO_NUMBER_PACKAGES,
            UPLOAD_FILE_INFO_FILE_CRC,
            UPLOAD_FILE_INFO_SOFTWARE_VERSION,
            UPLOAD_FILE_INFO_HARDWARE_TYPE,
            UPLOAD_FILE_INFO_HARDWARE_VERSION,
            UPLOAD_FILE_DATA_TRANSFER_START,
            UPLOAD_FILE_DATA_PACKAGE,
            UPLOAD_FILE_DATA_PACKAGE_RESEND,
            UPLOAD_FILE_END,
            UPLOAD_FILE_VERIFY_START,
            UPLOAD_FILE_VERIFY_DONE,
            REBOOT,
            TURN_OFF,
        };

        /// <summary>
        /// Messages are 64 bytes unless a larger size is negotiated, up to 1024;
        /// GET_MAXIMUM_MESSAGE_SIZE queries the device limit.
        /// </summary>
        public const int DefaultMessageSize = 0x40;
        public const int MaximumProtocolMessageSize = 0x400;

        #region Message size acutal used bytes
        /// <summary>
        /// These counts of bytes actually used per package are separate from the message size and
        /// must match what the device expects for each packet.
        /// </summary>
        public const int SoftwarePackageUsedBytes = 16;
        public const int UploadFilePackageUsedBytes = 11;
        #endregion

        /// <summary>
        /// For messages with a subcommand that has a get or a set parameter.
        /// </summary>
        public const byte GET = 0x01;
        /// <summary>
        /// SET is 0x00 and GET is 0x01, so a zeroed trailing byte in a command reads as a set
        /// request.
        /// </summary>
        public const byte SET = 0x00;

        public const byte FALSE = 0x00;
        public const byte TRUE = 0x01;

        public const byte ENABLED = 0x01;
        public const byte DISABLED = 0x00;

        public const byte FFByte = 0xFF;

        /// <summary>
        /// The receipt of the message is acknowledged.
        /// For example, when all payload data has been integrity checked and validated.
        /// </summary>
        public const byte Ack = 0x06;

        /// <summary>
        /// Something went wrong. 
        /// This message will not be retried in the protocol.
        /// </summary>
        public const byte Error = 0x15;

        /// <summary>
        /// The Norbelor command or a subcommand is unsupported.
        /// </summary>
        public const byte Unsupported = 0x16;

        /// <summary>
        /// Used for sending messages to all units at once.
        /// </summary>
        public const byte Broadcast = 0xFE;

        /// <summary>
        /// A certain task is being performed.
        /// </summary>
        public const byte Busy = 0xEE;

        /// <summary>
        /// Reply types as the list senders read them: Ack and Unsupported let the list go on,
        /// Error is resent.
        /// </summary>
        public const byte MessageTypeAckID = Ack;
        public const byte MessageTypeErrorID = Error;
        public const byte MessageTypeUnsupportedID = Unsupported;

        /// <summary>
        /// Reply types as Ecb reads them: DATA carries the value, NACK means not supported.
        /// </summary>
        public enum MessageType
        {
            DATA = Ack,
            NACK = Unsupported,
        }

        /// <summary>
        /// Reply types as NLight reads them, the same bytes as MessageType.
        /// </summary>
        public enum NorbelorMessageType
        {
            RESPONSE = Ack,
            RESPONSE_NOT_SUPPORTED = Unsupported,
        }

        /// <summary>
        /// Third byte of a get or set command, which the reply echoes.
        /// </summary>
        public enum NorbelorCommandType
        {
            GET = NorbelorProtocol.GET,
            SET = NorbelorProtocol.SET,
        }

        /// <summary>
        /// Third command byte of a reply as Ecb reads it: the echoed GET carries the value, the
        /// echoed SET only tells whether the setting is supported (as NLight reads SET replies).
        /// </summary>
        public enum CommandPropertyID
        {
            CPROP_Value = GET,
            CPROP_Details = SET,
        }

        /// <summary>
        /// Reply types of the software update. TIMEOUT is the Busy answer to a verify-done query
        /// while the device is still verifying (NorbelorFileUploadSender reads it as 238).
        /// </summary>
        public static class RadioProtocolMessageType
        {
            public const byte ACK = Ack;
            public const byte TIMEOUT = Busy;
            public const byte DIAGNOSTICS_REPLY = 0x07;
        }

        /// <summary>
        /// First payload byte of a DIAGNOSTICS_REPLY.
        /// </summary>
        public enum DiagnosticsTypes
        {
            SOFTWARE_UPDATE_DIAG = SoftwareUpdate,
        }

        /// <summary>
        /// Message types the mock ports read and answer with: requests are NormalPackage, answers
        /// use the reply types above.
        /// </summary>
        public static class MessageTypes
        {
            public const byte SERVICE_MODE_REQUEST = NormalPackage;
            public const byte SERVICE_MODE_RESPONSE = Ack;
            public const byte ANSWER = Ack;
            public const byte DATA = Ack;
            public const byte UNKNOWN_COMMAND = Unsupported;
            public const byte ERROR = Error;
            /// <summary>
            /// Busy, so the upload sender asks again until verification is done.
            /// </summary>
            public const byte UPDATE_ERROR = Busy;
        }



        /// <summary>
        /// Message type 0.
        /// </summary>
        public const byte NormalPackage = 0x00;

        #region Info command and subcommands
        public const byte Info = 0x00;
        // Subcommands
        public const byte SerialNumber = 0x00;
        public const byte SoftwareVersion = 0x01;
        public const byte HardwareVersion = 0x02;
        public const byte DeviceType = 0x03;
        public const byte DeviceName = 0x04;
        public const byte MaximumMessageSize = 0x05;
        #endregion

        #region Settings command
        public const byte Settings = 0x01;
        #endregion

        #region Options command
        public const byte Options = 0x02;
        #endregion

        #region SoftwareUpdate command and subcommands
        public const byte SoftwareUpdate = 0x03;
        // Subcommands
        public const byte SoftwareUpdateStart = 0x00;
        public const byte SoftwareUpdateEnd = 0x01;
        public const byte SoftwarePacket = 0x02;
        // SoftwarePacket message type subcommands
        public const byte ProgramData = 0x01;
        /// <summary>
        /// SoftwareUpdateProgramStart (0x03) is sent right after SoftwareUpdate as a subcommand,
        /// not inside a SoftwarePacket.
        /// </summary>
        public const byte SoftwareUpdateProgramStart = 0x03;
        public const byte ConfigData = 0x04;

        // SoftwareStart/SoftwareConfigurationData message type subcommands
        public const byte SoftwareUpdateVersion = 0x01;
        public const byte SoftwareUpdateHardwareVersion = 0x02;
        public const byte NumberOfPackages = 0x03;
        public const byte DownloadLength = 0x04;
        public const byte ProgramCRC = 0x05;
        public const byte SoftwareUpdateDeviceType = 0x06;

        // Other subcommands
        public const byte SoftwareResendPacket = 0x05;
        public const byte SoftwareVerify = 0x06;
        // Subcommands
        public const byte SoftwareVerifyStart = 0x01;
        public const byte SoftwareVerifyDone = 0x02;
        #endregion

        #region Upload file information
        public const byte UploadFile = 0x04;
        // Subcommands
        public const byte UploadFileStart = 0x01;
        public const byte UploadInfo = 0x02;
        // Sub-subcommands
        public const byte FileType = 0x01;
        /// <summary>
        /// SREC is the only file type value defined here.
        /// </summary>
        public const byte SREC = 0x01;

        public const byte Filesize = 0x02;

        public const byte UploadFileNumberOfPackages = 0x03;

        public const byte FileCrc = 0x04;

        /// <summary>
        /// The SREC info subcommands start at 0x20 so they do not collide with file info values
        /// 0x01 to 0x04.
        /// </summary>
        public const byte SrecSoftwareVersion = 0x20;
        public const byte SrecHardwareType = 0x21;
        public const byte SrecHardwareVersion = 0x22;

        /// <summary>
        /// Upload subcommand 0x04 means UploadFileEnd, while inside UploadInfo 0x04 means FileCrc;
        /// the nesting level decides which one applies.
        /// </summary>
        public const byte UploadFileStartDataTransfer = 0x03;
        public const byte UploadFileEnd = 0x04;
        public const byte UploadDataPackage = 0x05;
        public const byte UploadFileResendPacket = 0x06;
        public const byte UploadFileVerify = 0x07;
        // Subcommand
        public const byte UploadFileVerifyStart = 0x01;
        public const byte UploadFileVerifyDone = 0x02;


        #region Power not entirely used
        public const byte Save = 0x05;

        public const byte PowerOptions = 0x06;
        // Subcommands
        public const byte Reboot = 0x00;
        public const byte TurnOff = 0x01;

        public const byte EnterService = 0x02;
        #endregion
        #endregion

        /// <summary>
        /// Each value is the command prefix in send order: command, subcommand and, where present,
        /// a third selector byte. Entries have two or three bytes, so senders must use the array
        /// length rather than a fixed size.
        /// </summary>
        public static readonly Dictionary<NorbelorCommandID, byte[]> COMMANDS = new Dictionary<NorbelorCommandID, byte[]>
        {
             {NorbelorCommandID.GET_SERIAL_NUMBER, new byte[]{Info, SerialNumber, GET}},
             {NorbelorCommandID.GET_SOFTWARE_VERSION, new byte[]{Info, SoftwareVersion, GET}},
             {NorbelorCommandID.GET_HARDWARE_VERSION, new byte[]{Info, HardwareVersion, GET}},
             {NorbelorCommandID.GET_DEVICE_NAME, new byte[]{Info, DeviceName, GET}},
             {NorbelorCommandID.GET_DEVICE_TYPE, new byte[]{Info, DeviceType, GET}},
             {NorbelorCommandID.GET_MAXIMUM_MESSAGE_SIZE, new byte[]{Info, MaximumMessageSize, GET}},
             {NorbelorCommandID.SET_DEVICE_NAME, new byte[]{Info, DeviceName, SET}},
             {NorbelorCommandID.SET_SERIAL_NUMBER, new byte[]{Info, SerialNumber, SET}},
             {NorbelorCommandID.SOFTWARE_UPDATE_START, new byte[]{SoftwareUpdate, SoftwareUpdateStart}},
             {NorbelorCommandID.SOFTWARE_UPDATE_CONFIGURATION_HARDWARE_TYPE, new byte[]{SoftwareUpdate, ConfigData, 0x06}},
             {NorbelorCommandID.SOFTWARE_UPDATE_CONFIGURATION_HARDWARE_VERSION, new byte[]{SoftwareUpdate, ConfigData, 0x02}},
             {NorbelorCommandID.SOFTWARE_UPDATE_CONFIGURATION_SOFTWARE_VERSION, new byte[]{SoftwareUpdate, ConfigData, 0x01}},
             {NorbelorCommandID.SOFTWARE_UPDATE_CONFIGURATION_NUMBER_PACKAGES, new byte[]{SoftwareUpdate, ConfigData, NumberOfPackages}},
             {NorbelorCommandID.SOFTWARE_UPDATE_CONFIGURATION_DOWNLOAD_LENGTH, new byte[]{SoftwareUpdate, ConfigData, 0x04}},
             {NorbelorCommandID.SOFTWARE_UPDATE_CONFIGURATION_PROGRAM_CRC, new byte[]{SoftwareUpdate, ConfigData, 0x05}},
             {NorbelorCommandID.SOFTWARE_UPDATE_PROGRAM_START, new byte[]{SoftwareUpdate, SoftwareUpdateProgramStart}},
             {NorbelorCommandID.SOFTWARE_UPDATE_PROGRAM_DATA, new byte[]{SoftwareUpdate, SoftwarePacket, ProgramData}},
             {NorbelorCommandID.SOFTWARE_UPDATE_END, new byte[]{SoftwareUpdate, SoftwareUpdateEnd}},
             {NorbelorCommandID.SOFTWARE_UPDATE_VERIFY, new byte[]{SoftwareUpdate, SoftwareVerify, SoftwareVerifyStart}},
             {NorbelorCommandID.SOFTWARE_UPDATE_VERIFY_DONE, new byte[]{SoftwareUpdate, SoftwareVerify, SoftwareVerifyDone}},

             {NorbelorCommandID.UPLOAD_FILE_START, new byte[]{UploadFile, UploadFileStart}},
             {NorbelorCommandID.UPLOAD_FILE_INFO_FILE_TYPE, new byte[]{UploadFile, UploadInfo, FileType}},
             {NorbelorCommandID.UPLOAD_FILE_INFO_FILE_SIZE, new byte[]{UploadFile, UploadInfo, Filesize}},
             {NorbelorCommandID.UPLOAD_FILE_INFO_NUMBER_PACKAGES, new byte[]{UploadFile, UploadInfo, UploadFileNumberOfPackages}},
             {NorbelorCommandID.UPLOAD_FILE_INFO_FILE_CRC, new byte[]{UploadFile, UploadInfo, FileCrc}},
             {NorbelorCommandID.UPLOAD_FILE_INFO_SOFTWARE_VERSION, new byte[]{UploadFile, UploadInfo, SrecSoftwareVersion}},
             {NorbelorCommandID.UPLOAD_FILE_INFO_HARDWARE_TYPE, new byte[]{UploadFile, UploadInfo, SrecHardwareType}},
             {NorbelorCommandID.UPLOAD_FILE_INFO_HARDWARE_VERSION, new byte[]{UploadFile, UploadInfo, SrecHardwareVersion}},
             {NorbelorCommandID.UPLOAD_FILE_DATA_TRANSFER_START, new byte[]{UploadFile, UploadFileStartDataTransfer}},
             {NorbelorCommandID.UPLOAD_FILE_DATA_PACKAGE, new byte[]{UploadFile, UploadDataPackage}},
             {NorbelorCommandID.UPLOAD_FILE_DATA_PACKAGE_RESEND, new byte[]{UploadFile, UploadFileResendPacket}},
             {NorbelorCommandID.UPLOAD_FILE_END, new byte[]{UploadFile, UploadFileEnd}}, 
             {NorbelorCommandID.UPLOAD_FILE_VERIFY_START, new byte[]{UploadFile, UploadFileVerify, UploadFileVerifyStart}}, 
             {NorbelorCommandID.UPLOAD_FILE_VERIFY_DONE, new byte[]{UploadFile, UploadFileVerify, UploadFileVerifyDone}},
             {NorbelorCommandID.REBOOT, new byte[]{PowerOptions, Reboot}},
             {NorbelorCommandID.TURN_OFF, new byte[]{PowerOptions, TurnOff}},
        };

        #region Protocol message offsets and sizes
        /// <summary>
        /// Frame header: type at 0, sequence at 1, command size at 2, a two-byte payload size at 3
        /// to 4, and the command at 5. For example, a three-byte command with a ten-byte payload
        /// plus the CRC takes 5+3+10+2 = 20 bytes.
        /// </summary>
        public const int MessageTypeStart = 0;
        public const int MessageTypeLength = 1;

        public const int SequenceNumberStart = 1;
        public const int SequenceNumberLength = 1;

        public const int CommandSizeStart = 2;
        public const int CommandSizeLength = 1;

        public const int PayloadSizeStart = 3;
        /// <summary>
        /// The two-byte payload size field allows payloads beyond 255 bytes, which the 0x400
        /// maximum message size needs.
        /// </summary>
        public const int PayloadSizeLength = 2;

        public const int CommandStart = 5;

        /// <summary>
        /// The two CRC bytes are counted in the total frame size, so the data that fits is the
        /// message size minus header and CRC.
        /// </summary>
        public const int CrcLength = 2;
        #endregion
    }
}
