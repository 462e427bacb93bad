namespace CytaDor.Communication.Protocols
{
    /// <summary>
    /// Message type bytes carried over the radio link.
    /// </summary>
    internal static class MiWiMessages
    {
        public const byte FILE_TRANSFER_START = (byte)80;
        public const byte FILE_TRANSFER_DATA = (byte)81;
        public const byte FILE_TRANSFER_END = (byte)82;
        public const byte FILE_TRANSFER_SINGLE_PACKET = (byte)83;

        /// <summary>
        /// Shares the value 18 with SYNC_RESULT, so a switch cannot list both as separate cases.
        /// </summary>
        public const byte USER_REPORT_TYPE = (byte)18;

        /// <summary>
        /// Status message sent when announcing an spirocom unit.
        /// </summary>
        public const byte I_AM_AVAILABLE = (byte)6;

        public const byte RTC_REPORT = (byte)16;
        public const byte SYNC_CLOCK = (byte)17;
        public const byte SYNC_RESULT = (byte)18;
    }

    /// <summary>
    /// Bytes of a relayed line transaction reply, as BacMessageListDataSender reads them. DATA_SEND
    /// is the ACK byte a unit's reply carries after the 0x12 relay byte (12 40 ..., as
    /// BacLogDataSender reads it), IModeReply (0x25) and DATA (0x38, the settings payload type) are
    /// the values its comments show; the others are not in the source and are only distinct.
    /// </summary>
    internal static class LineTransactionProtocol
    {
        public const byte DATA_SEND = GeneralMessageValues.ACK;
        public const byte IModeReply = 0x25;
        public const byte DATA = 0x38;
        public const byte ASK_WING = 0xF0;
        public const byte IModeEnable = 0xF1;
        public const byte RESEND = 0xF2;
        public const byte IModeEnableReply = 0xF3;
        public const byte IModeNotSupported = 0xF4;
        public const byte LOW_BATT = 0xF5;
        public const byte LOW_BATT_REG = 0xF6;
    }

    /// <summary>
    /// I-mode bytes of a BAC reply. The statuses are the IModeDiag (0x05) and IModeOpMode Off
    /// (0x09) bytes shown in BacMessageListDataSender; the replies are only distinct.
    /// </summary>
    internal static class MiWiProtocol
    {
        public enum BacIModeStatus
        {
            LowBattery = 0x05,
            Off = 0x09,
        }

        public enum BacIModeReply
        {
            RESEND = 0xF8,
            EndList = 0xF9,
        }
    }

    /// <summary>
    /// Relay bytes of a reply passed on over the air. RELAY_RF3_SECOND_BYTE is the 0x12 that begins
    /// every unit command and reply (12 40 ..., BacLogDataSender); the preface is only distinct.
    /// </summary>
    internal static class AirspaceProtocol
    {
        public const byte RELAY_RF3_SECOND_BYTE = 0x12;
        public const byte MANUFACTURER_PREFACE = 0xFB;
    }
}
