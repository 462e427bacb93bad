/*
 * Names the single-byte codes of messages coming from the dongle. They are const bytes, not enum
 * members, so they compare with a received byte without a cast.
 */
namespace CytaDor.Communication.Protocols
{
    public static class FromDongleMessaes
    {
        /// <summary>
        /// The codes start at 2, and no constant here uses 0 or 1.
        /// </summary>
        public const byte I_AM_A_PC_NODE = (byte)2; 
        public const byte NEW_DEVICE = (byte)3;
        public const byte MSG_ADDED_TO_MIWI_BUFFER = (byte)4;
        public const byte MIWI_BUFFER_FULL = (byte)5;
        public const byte DATA_PACKET = (byte)6; 
        public const byte TIME_MESSAGE = (byte)7;
        /// <summary>
        /// No constant here has the value 8.
        /// </summary>
        public const byte ROUND_TRIP_TIME = (byte)9;
        public const byte BAD_INPUT = (byte)10; 
        public const byte MESSAGE_TIMEOUT = (byte)11; 
        public const byte SYNC_MESSAGE_SENT = (byte)12; 
        public const byte MSG_SEND_SUCCESS = (byte)13; 
        public const byte MSG_SEND_FAIL = (byte)14; 
        public const byte MIWI_BUFFER_EMPTY = (byte)15; 
        public const byte USART_OERR = (byte)16; 
        /// <summary>
        /// No constant here has the value 17, so the codes run 2 to 7, 9 to 16 and 18 to 23.
        /// </summary>
        public const byte ANSWER_DONGLE_MAC_ADDRESS = (byte)18; 
        public const byte DONGLE_MAC_ADDRESS_SET = (byte)19; 
        public const byte UPDATE_STARTED = (byte)20; 
        public const byte WORKING_BOOTLOADER = (byte)21;
        public const byte DONGLE_SW_VERSION = (byte)22;
        public const byte REMOVE_CONNECTION_SUCCESS = (byte)23;

    }
}
