using CytaDor.Devices;
using CytaDor.Forms;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace CytaDor
{
    #region ENUMS

    //Enum with functions used to clear the Ext Flash on a BacCarc
    enum BacExternalFlashCommandsEnum
    {
        Invalidate,
        Clear,
        ClearRuntime,
    }

    /// <summary>
    /// Structure for a date and time of an action.
    /// </summary>
    public struct FULL_DATE_TIME_STRUCT
    {
        public byte year;
        public byte month;
        public byte date;
        public byte hour;
        public byte minute;
        public byte second;
    }

    /// <summary>
    /// Struct with user data.
    /// </summary>
    public struct USER_DATA
    {
        public byte[] Name;
        public byte[] Company;
        public byte[] Title;
        public byte UserInfoValide;
    }

    /// <summary>
    /// Struct for a header of a log.
    /// </summary>
    public struct LOG_HEADER
    {
        public byte LogHeaderIdentifier;
        public FULL_DATE_TIME_STRUCT ActionStartTime;
        public USER_DATA UserName;
    }

    /// <summary>
    /// Struct for an event contained in the log.
    /// </summary>
    public struct LOG_EVENT
    {
        /// <summary>
        /// With a 1-byte identifier and two ushorts this matches LOG_EVENT_SIZE of 5 bytes.
        /// </summary>
        public byte LogEventIdentifier;
        public ushort timeOffset;
        public ushort data;
    }

    /// <summary>
    /// Struct for the start time of the log.
    /// Used when there is too much time from the previous event/time stamp.
    /// </summary>
    public struct LOG_FULL_TIME_STAMP
    {
        /// <summary>
        /// Identifier plus six date bytes gives LOG_TIMESTAMP_SIZE of 7 bytes.
        /// </summary>
        public byte LogEventIdentifier;
        public FULL_DATE_TIME_STRUCT TimeStamp;
    }
    #endregion

    #region Delegates
    public delegate void UpdateSpirocom1aFwEventHandler();
    public delegate void SelectDeviceEventHandler(object sender, Device selectedDevice);
    public delegate void ChangedLanguageEventHandler(object sender, CultureInfo culture);
    public delegate void LogEventEvent(bool sucess);
    public delegate void DeviceCheckedChangedEventHandler(object sender, List<MiWiFriend> checkedDevices);
    public delegate void MultplFileTrsferStrtStpEvtHndler(object sender, bool transferOngoing);
    #endregion

    /// <summary>
    /// Device.DeviceType values, as OptionsForm.ShowRelatedTabs tells them apart. The radio
    /// transceiver reports a BAC (the sensor unit, formerly SCU) as 1.
    /// </summary>
    public static class EDeviceType
    {
        public const byte BAC = 1;
        public const byte Ecb = 5;
    }

    /// <summary>
    /// Constants for the different display strings to be printed on ZPLIII-labels.
    /// </summary>
    public static class DisplayOrder
    {
        public const byte DO_NOT_PRINT = 0x00;
        public const byte PRINT_PRESSURE = 0x01;
        public const byte PRINT_REMAINING_TIME = 0x02;
        public const byte PRINT_TEMP = 0x03;
        public const byte PRINT_PRESSURE_BAR_GRAPH = 0x04;
        public const byte PRINT_TAP_PRESSURE = 0x05;
    }

    /// <summary>
    /// Constants for Info regarding the B-log.
    /// </summary>
    public static class LogInfo
    {
        public const byte LOG_EVENT_SIZE = 5; //bytes
        public const byte HEADER_SIZE = 59; //bytes
        public const byte LOG_TIMESTAMP_SIZE = 7; //bytes
    }

    /// <summary>
    /// Constants for the different log events and notifications.
    /// </summary>
    public static class LogEventID
    {
        /// <summary>
        /// Values 997 to 999 are above the byte range, so they can never clash with a one-byte
        /// event ID read from a log.
        /// </summary>
        public const int EVENT_NOTIFICATION = 999;
        public const int EVENT_UNKNOWN = 998;
        public const int EVENT_SERVICE = 997;

        public const byte EVENT_PRESSURE = 0x00;
        public const byte EVENT_ERR_NOT_FULL = 0x01;
        public const byte EVENT_ERR_LOW_BAT = 0x02;
        public const byte EVENT_ERR_LEAKAGE = 0x04;
        public const byte EVENT_ERR_CAPACITY = 0x05;

        public const byte EVENT_ALARM_LOW_PRESS = 0x06;
        public const byte EVENT_ALARM_INTERNAL_EVAC = 0x07;
        public const byte EVENT_SETTINGS_CHANGED = 0x08; //Not zero terminated!
        public const byte EVENT_STARTED = 0x0A;
        public const byte EVENT_STOPPED = 0x0B;

        public const byte EVENT_PASS_ACTIVATED = 0x0D;
        public const byte EVENT_PASS_DEACTIVATED = 0x0E;
        public const byte EVENT_PRE_ALARM = 0x0F; //Not zero terminated!
        public const byte EVENT_ALARM_RESET = 0x11;
        public const byte EVENT_ALARM_TEMP = 0x12;
        public const byte EVENT_ALARM_EXTERNAL_EVAC = 0x13;
        public const byte EVENT_ALARM_NO_MOVE = 0x14;
        public const byte EVENT_ALARM_PANIC = 0x15;

        public const byte EVENT_BATTERY_LEVEL = 0x16; //Not zero terminated!
        public const byte EVENT_ERROR_ADSU = 0x17;
        public const byte EVENT_ERROR_TALLY = 0x18;
        public const byte EVENT_ERROR_PANIC_BUTTON = 0x19;
        public const byte EVENT_SHORT_TEST = 0x1A;
        public const byte EVENT_FULL_TEST = 0x1B;
        public const byte EVENT_TIME_COUNTER_OVERFLOW = 0x1C;
        public const byte EVENT_EXT_EVAC_ACKED = 0x1D;
        public const byte EVENT_LOW_BAT = 0x1E;
        public const byte EVENT_TEMP = 0x1F;
        /// <summary>
        /// EVENT_ERROR_EVAC and EVENT_TEMP_RAW share 0x20, so a switch over these constants cannot
        /// hold both as cases.
        /// </summary>
        public const byte EVENT_ERROR_EVAC = 0x20;
        public const byte EVENT_TEMP_RAW = 0x20;
        public const byte EVENT_ETAP_SET = 0x26;
        public const byte EVENT_TRUNBACK = 0x27;
        public const byte EVENT_ETAP_ACK = 0x28;
        public const byte EVENT_OS_SURVEILLANCE_RESET = 0x29; // OS restarted because of OS surveillance
        public const byte EVENT_TIME = 0x2A;
        public const byte EVENT_DATE = 0x2B;
        public const byte EVENT_TIMESTAMP_2 = 0x2C;

        public const byte EVENT_75_GRAPH = 0x2D;
        public const byte EVENT_25_GRAPH = 0x2E;
        public const byte EVENT_HUD_ACK = 0x2F;
        public const byte LOG_USER_INFO_0 = 0x30; //Comment is deprecated in the spec
        public const byte LOG_USER_INFO_1 = 0x31; //Comment is deprecated in the spec
        public const byte LOG_USER_INFO_2 = 0x32; //Comment is deprecated in the spec
        public const byte LOG_USER_INFO_3 = 0x33; //Comment is deprecated in the spec
        /// <summary>
        /// LOG_USER_INFO_4 to LOG_USER_INFO_7 share 0x34 to 0x37 with the deprecated events below,
        /// so a decoder has to pick one meaning for those IDs.
        /// </summary>
        public const byte LOG_USER_INFO_4 = 0x34; //Comment is deprecated in the spec
        public const byte LOG_USER_INFO_5 = 0x35; //Comment is deprecated in the spec
        public const byte LOG_USER_INFO_6 = 0x36; //Comment is deprecated in the spec
        public const byte LOG_USER_INFO_7 = 0x37; //Comment is deprecated in the spec
        public const byte LOG_USER_INFO_8 = 0x38; //Comment is deprecated in the spec
        public const byte LOG_USER_INFO_9 = 0x39; //Comment is deprecated in the spec
        public const byte LOG_USER_INFO_10 = 0x3A; //Comment is deprecated in the spec
        public const byte LOG_USER_INFO_11 = 0x3B; //Comment is deprecated in the spec
        public const byte LOG_USER_INFO_12 = 0x3C; //Comment is deprecated in the spec
        public const byte LOG_USER_INFO_13 = 0x3D; //Comment is deprecated in the spec

        // Start of depricated events (52-55 in ZPLII wasn't the same has in ZPLIII -> catching Telemetry issue)
        public const byte EVENT_MAX_PRESSURE_deprecated = 0x34;
        public const byte EVENT_100_GRAPH_deprecated = 0x35;
        public const byte EVENT_50_GRAPH_deprecated = 0x36;
        public const byte EVENT_35_GRAPH_deprecated = 0x37;
        // End of depricated events

        public const byte EVENT_LOG_EXTENSION = 0x40;
        public const byte EVENT_LOW_VOL = 0x41;
        public const byte EVENT_BATTERY_LEVEL_2 = 0x42;
        public const byte EVENT_TEST_RESULT_ACK = 0x43;
        public const byte EVENT_PRESSURIZED_HIBERNATE = 0x44;
        public const byte EVENT_START_FROM_HIBERNATE = 0x45;
        public const byte EVENT_TAP_RESET = 0x46;
        public const byte EVENT_HUD_CONNECTION_LOST = 0x47;
        public const byte EVENT_HUD_LINKED_MAGNET = 0x48;
        public const byte EVENT_HUD_LINKED_LIST = 0x49;
        public const byte EVENT_HUD_LINK_ERASED = 0x4A;

        public const byte EVENT_SERVICE_SETTINGS_CHANGED = 0x4B;
        public const byte EVENT_SERVICE_LOG_DOWNLOADED = 0x4C;
        public const byte EVENT_SERVICE_LOG_CLEARED = 0x4D;
        public const byte EVENT_SERVICE_SOFTWARE_UPDATED = 0x4E;
        public const byte EVENT_PRESSURE_CONSUMPTION_ADJUSTED = 0x4F;
        public const byte EVENT_ENTERED_REMAP_TO_OVERWRITE = 0x50;

        public const byte EVENT_UNDEFINED_STATE = 0x51;
        public const byte EVENT_UNDEFINED_IDLE_STATE = 0x52;
        public const byte EVENT_UNDEFINED_STATE_MACHINE = 0x53;
        public const byte EVENT_UNINTENCIONALLY_ENTERED_FLASH_WRITER = 0x54;
        public const byte EVENT_UNINTENCIONALLY_ENTERED_EXT_FLASH_WRITER = 0x55;
        public const byte EVENT_EXTERNAL_WITHDRAW_ACKED = 0x56;
        public const byte EVENT_ALARM_EXTERNAL_WITHDRAW_ACTIVATED = 0x57;
        public const byte EVENT_MAX_PRESSURE = 0x58;

        public const byte EVENT_100_GRAPH = 0x59;
        public const byte EVENT_50_GRAPH = 0x5A;
        public const byte EVENT_35_GRAPH = 0x5B;
        public const byte EVENT_ALARM_INTERNAL_WITHDRAW = 0x5C;
        public const byte EVENT_FAULTY_PRESSURE_SENSOR = 0x5D;
        public const byte EVENT_TIME_SET_FROM_TELEMETRY = 0x5E;
        public const byte EVENT_INTERNAL_WITHDRAW_ACKED_FROM_TELEMETRY = 0x5F;
        public const byte EVENT_ALERT_RECIEVED_TELEMETRY = 0x60;
        public const byte EVENT_ALERT_ACKED = 0x61;       

        /// <summary>
        /// 0xFE and 0xA5 are not event codes like the others: they mark a missing stop event and
        /// the start of a log header.
        /// </summary>
        public const byte LOG_STOP_EVENT_MISSING = 0xFE; // 254
        public const byte LOG_HEADER_ID = 0xA5;
    }

    public enum MacTabState
    {
        UnInitialized,
        Disabled,
        ManualMacEnabled,
        MacFromFile
    }
}
