/*
 * Names the command codes sent to the dongle.
 */
namespace CytaDor.Communication.Protocols
{
    public enum DongleMessages
    {
        REQUEST_PIC_TIME = 65,
        SEND_DATA = 66,
        REMOVE_CONNECTION = 67,
        /// <summary>
        /// SYNC_TIMERS is 83, yet the other codes sit between 65 and 87, so the list is not in
        /// value order.
        /// </summary>
        SYNC_TIMERS = 83,
        PIN_CONFIG = 69,
        GET_DEVICE_TYPE = 75,
        SEND_ROUND_TRIP_MESSAGE = 77,
        REQUEST_CONNECTED_DEVICES = 71,
        SET_DONGLE_MAC_ADDRESS = 84,
        GET_DONGLE_MAC_ADDRESS = 85,
        UPDATE_DONGLE = 72,
        GET_SW_VERSION = 86,
        GARRATIX_SHUTTING_DOWN = 87
    }
}
