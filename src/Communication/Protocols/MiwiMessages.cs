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
}
