/*
 * Groups the byte codes of a device message protocol into named constants. A report type selects
 * the message family; command, subtype, config ID and test codes are only read within that family.
 * The same number is reused across groups, for example 0x01 or 0x04, so a byte's meaning comes
 * from the group it is read against, not from its value alone. A few names within a group also
 * share a value, so a C# switch cannot take both as case labels, because duplicate constant case
 * values do not compile.
 */
namespace CytaDor.Communication.Protocols
{
    /// <summary>
    /// Constants only. Not expected to be instantiated.
    /// </summary>
    public class GeneralMessageValues
    {
        //Reports messagetypes

        public const byte USER_REPORT_TYPE = 0x12;
        /// <summary>
        /// Report type codes sit in the 0x35–0x38 range, apart from the user report at 0x12, and
        /// CONFIGURE_REPORT has the same byte as TEST_ERROR further down.
        /// </summary>
        public const byte BAC_DATA_REPORT = 0x35;
        public const byte HUD_DATA_REPORT = 0x36;
        public const byte CONFIGURE_REPORT = 0x38;

        //-----------------
        //user report
        //commands

        //protocol version 1
        public const byte GET_EEPROM = 0x01;
        /// <summary>
        /// Version 1 commands run 0x01–0x04, and the later versions continue the count at 0x06,
        /// 0x07, 0x08, then 0x0A and up.
        /// </summary>
        public const byte EEPROM_DATA = 0x02;
        public const byte SET_MAC_ADDRESS = 0x03;
        public const byte SET_EEPROM = 0x04;

        //protocol version 2
        public const byte GET_CONFIGS = 0x06;
        public const byte SET_CONFIGS = 0x07;
        /// <summary>
        /// BAC_ID is zero, the same byte as REPLY and DEVICE_TYPE_SERVICE_HOST.
        /// </summary>
        public const byte BAC_ID = 0;

        //protocol version 4
        public const byte SET_RTC = 0x08;

        //config ID's
        public const byte PASS_SENSITIVITY = 1;
        /// <summary>
        /// Config IDs start at 1 and keep counting across the hardware groups below, so a new ID
        /// needs the next free number rather than one restarted per group.
        /// </summary>
        public const byte PIEZO_RESONANCE_FREQ = 2;
        public const byte TURN_BACK_LEVEL = 3;
        public const byte LOW_AIR_WARN_LEVEL = 4;
        public const byte MAX_PRESSURE = 5;
        public const byte DISPLAY_DATA_ORDER = 6;
        public const byte SENSOR_EQ_VALUES = 7;
        public const byte HUD_SETTINGS = 8;

        //HW3 (Tetris)
        public const byte UNIT_NAME = 9;
        public const byte LAST_SERVICE_DATE = 10;       // Same call as PRODUCTION_DATE
        public const byte TOTAL_RUN_TIME = 11;
        public const byte RUN_TIME_SINCE_LAST_SERVICE = 12;
        public const byte DYNAMC_TB_LEVEL = 13;
        /// <summary>
        /// The IDs continue without gaps from 9 to 26 in this block.
        /// </summary>
        public const byte ALARM_IN_HUD = 14;
        public const byte TURN_BACK_IN_HUD = 15;
        public const byte EVAC_ALARM_ENABLED = 16;
        public const byte HUD_ENABLED = 17;
        public const byte TALLY_ENABLED = 18;
        public const byte PASS_ENABLED = 19;
        public const byte TEMP_ALARM_ENABLED = 20;
        public const byte TEMP_UNIT_IN_F = 21;
        public const byte PRESSURE_UNIT_PSI = 22;
        public const byte LOW_PRESS_WARN_MUTE_ENABLED = 23;
        public const byte SAVE_CONFIGS_TO_NON_VOLATILE_MEM = 24;
        public const byte REM_TIME_TO_LOW_AIR_WARN = 25;
        public const byte LOW_AIR_WARNING = 26;

        //HW6 (Spirocom)
        public const byte SHORT_TEST_ENABLED = 27;
        /// <summary>
        /// 29 is skipped here, with no ID between FULL_TEST_ENABLED at 28 and
        /// SHOW_TEST_OK_AFTER_TEST at 30.
        /// </summary>
        public const byte FULL_TEST_ENABLED = 28;
        public const byte SHOW_TEST_OK_AFTER_TEST = 30;
        public const byte TEMP_ALARM_LEVEL = 31;
        public const byte PLAY_SOUND_ON_TURNBACK = 32;
        public const byte LOW_VOLUME_MODE_ENABLE = 33;
       
         //User report VER4
        public const byte US_DATE_FORMAT = 34;
        public const byte PRODUCTION_DATE = 35;
        public const byte TIME = 36;
        public const byte CLEAR_USER = 37;
        public const byte CLEAR_LINKED_DEVICE_LIST = 38;
        public const byte USER = 39;
        public const byte CYLINDER_NOT_FULL_BAR = 40;
        public const byte ETAP_REF_ENABLED = 41;
        public const byte ETAP_50WD_ENABLED = 42;
        /// <summary>
        /// This group fills IDs 34–49 in order.
        /// </summary>
        public const byte MAX_NR_OF_TAP_REFs = 43;
        public const byte CYLINDER_NOT_FULL_PRE_ENTRY = 44;
        public const byte HW_PROFILE_ID = 45;
        public const byte ETAP_REF_ACK = 46;
        public const byte GET_LANGUAGE = 47;
        public const byte AUTOCONNECT = 48;
        public const byte USE_HUD = 49;

        //HW3 (Tetris)
        public const byte PRE_ALARM_START_TIME = 51;
        public const byte HUD_LED_ALWAYS_ON = 52;
        public const byte SOUND_TOGGLE_LEFT_RIGHT_BOTH = 53;
        /// <summary>
        /// HUD_NAME fills the gap at 50, even though it is declared after 51–53.
        /// </summary>
        public const byte HUD_NAME = 50;

        /// <summary>
        /// This run continues the IDs from 54 to 58.
        /// </summary>
        public const byte NO_HUD_ALARM = 54;
        public const byte MAGNET_CONNECTION = 55;
        public const byte POSSIBLE_TO_SET_TIME_FROM_BAC = 56;
        public const byte GET_LANGUAGE_NAME = 57;
        public const byte LOW_PRESS_WARN_VOLUME = 58;
        /// <summary>
        /// These two, 0 and 1, lie outside the 1-upward ID count above and share bytes with BAC_ID
        /// and PASS_SENSITIVITY.
        /// </summary>
        public const byte LOW_VOLUME = 0;
        public const byte NORMAL_VOLUME = 1;

        //HW3
        public const byte NUMBER_OF_LOCALIZED_STRINGS = 59;

        //HW6 (Spirocom)
        public const byte WASHMODE_ENABLED = 60;
        /// <summary>
        /// No ID is declared for 62 or 64 in this block.
        /// </summary>
        public const byte DOUBLE_CLICK_ENABLED = 61;
        public const byte TELEMETRY_NFPA_OTHER = 63;
        public const byte LOGO = 65;
        /// <summary>
        /// These two values, 140 and 157, lie far above every other config ID.
        /// </summary>
        public const byte SYMBOL_NORBELOR_LOGO = 140;
        public const byte SYMBOL_LORDATOR_LOGO = 157;
        public const byte LOW_AIR_WARN_TEXT_ENABLED = 66;
        /// <summary>
        /// YES is 0x00 and NO is 0x01, the reverse of TRUE and FALSE in NorbelorProtocol, so a
        /// plain boolean byte would read backwards here.
        /// </summary>
        public const byte LOW_AIR_WARN_TEXT_ENABLED_YES = 0x00;
        public const byte LOW_AIR_WARN_TEXT_ENABLED_NO = 0x01;
        public const byte USERNAME_SET_BY_HUD = 67;
        public const byte DDU_SOFTWARE_VERSION = 68;

        //protocol version 3
        public const byte CALIBRATE_CLOCK = 0x0A;
        /// <summary>
        /// EXTERNAL_FLASH is the command, and the values from 0x01 to 0x09 below are its subtypes
        /// and result codes, not further commands.
        /// </summary>
        public const byte EXTERNAL_FLASH = 0x0B;
        public const byte EXTERNAL_FLASH_READ = 0x01;
        public const byte EXTERNAL_FLASH_READ_FAILED_BAD_ADDRESS = 0x02;
        public const byte EXTERNAL_FLASH_READ_FAILED_RANGE_TO_BIG = 0x03;
        public const byte EXTERNAL_FLASH_READ_SUCESS = 0x04;
        public const byte EXTERNAL_FLASH_ERASE = 0x05;
        public const byte EXTERNAL_FLASH_ERASE_SUCESS = 0x06;
        public const byte EXTERNAL_FLASH_ERASE_FAILED_BAD_SECTOR = 0x07;
        public const byte EXTERNAL_FLASH_GET_MAX_DATASIZE = 0x08;
        public const byte SW_UPDATE_DISPLAY = 0x09;

        //-----------------
        //windows bac -> bac
        public const byte SW_UPDATE = 0x05;

        //subtypes
        public const byte SW_UPDATE_START = 0x01;
        /// <summary>
        /// Subtypes of SW_UPDATE start again at 0x01.
        /// </summary>
        public const byte SW_UPDATE_END = 0x02;
        public const byte SW_PACKET = 0x03;

        //parts
        public const byte PROGRAM_DATA = 0x01;

        /// <summary>
        /// CONFIG_DATA and SW_RESEND_PACKET both hold 0x04.
        /// </summary>
        public const byte CONFIG_DATA = 0x04;

        /// <summary>
        /// The codes 0x04–0x07 here overlap the values of the version 1 and 2 commands, such as
        /// SET_EEPROM at 0x04.
        /// </summary>
        public const byte SW_RESEND_PACKET = 0x04;
        public const byte EEPROM_WRITE_ERROR = 0x05;

        public const byte VERIFY_SW_IN_EEPROM = 0x06;

        public const byte SW_UPDATE_DONE = 0x07;

        /// <summary>
        /// LANGUAGE_CONFIGURATION takes 0x0C, the next command code after EXTERNAL_FLASH at 0x0B.
        /// </summary>
        public const byte LANGUAGE_CONFIGURATION = 0x0C;

        //subtypes
        public const byte START_TRANSLATION_TRANSFER = 0x00;
        /// <summary>
        /// Translation subtypes start at 0x00, unlike the other subtype lists here, which start at
        /// 0x01.
        /// </summary>
        public const byte GET_TRANSLATION = 0x01;
        public const byte END_OF_TRANSLATION = 0x02;
        public const byte SET_TRANSLATION = 0x03;
        public const byte GET_SINGLE_TRANSLATION = 0x04;
        public const byte RESUME_TRANSLATION_DOWNLOAD = 0x05; //don't use this


        //-----------------
        //bac2bac pair request
        //these two can be used between devices to check connection status
        public const byte CONNECTION_REPORT = 0x39;

        //subtype
        public const byte ARE_U_ALIVE = 0x01;
        /// <summary>
        /// No connection subtype is declared for 0x07.
        /// </summary>
        public const byte I_AM_ALIVE = 0x02;
        public const byte REMEMBER_ME = 0x03;
        public const byte CAN_WE_MATE = 0x04;
        public const byte MATING_ACCEPTED = 0x05;
        public const byte MATING_DENIED = 0x06;
        public const byte WELCOME_BACK = 0x08;
        public const byte WE_ARE_NOT_LINKED = 0x09;
        

        //-----------------
        //device info
        public const byte DEVICE_INFO_REPORT = 0x41;

        //subtypes
        public const byte WHO_ARE_YOU = 0x01;

        //-----------------
        //channel report
        public const byte CHANGE_CHANNEL_REPORT = 0x42;

        //-----------------
        //production testing
        public const byte PRODUCTION_TEST_REPORT = 0x43;


        /// <summary>
        /// PREFORM_PRODUCTION_TEST and TEST_SOUND are both 0x01.
        /// </summary>
        public const byte PREFORM_PRODUCTION_TEST = 0x01;

        public const byte TEST_SOUND = 0x01;

        /// <summary>
        /// The full and pre alarm tests take 0x02 and 0x03, after TEST_SOUND.
        /// </summary>
        public const byte TEST_FULL_ALARM = 0x02;
        public const byte TEST_PRE_ALARM = 0x03;

        //0x42 -0x61 reserved for test messages
        public const byte SERVICE_KEY_TEST_OFF_MSG = 0xC2;
        /// <summary>
        /// RESET_DEVICE holds 0xC6, the same byte as TEST_3_3_V in the HW15 group.
        /// </summary>
        public const byte RESET_DEVICE = 0xC6;
        public const byte TEST_NOT_APPLICABLE = 0xC7;       // Test function not a valid for this unit

        //static const HW3 versions
        public const byte DISPLAY_TEST_MSG = 0xCA;
        public const byte HUD_TEST_MSG = 0xCB;
        public const byte SERVICE_KEY_TEST_MSG = 0xCC;
        /// <summary>
        /// The HW3 test codes run upward from 0xCA.
        /// </summary>
        public const byte CURRENT_TEST_MSG = 0xCD;
        public const byte EEPROM_TEST_MSG = 0xCE;
        public const byte PRESSURE_TEST_MSG = 0xCF;
        public const byte SOUND_TEST_MSG = 0xD0;
        /// <summary>
        /// ADSU_TEST_MSG and ACCELEROMETER_TEST_MSG are both 0xD1, so a received 0xD1 matches
        /// either name.
        /// </summary>
        public const byte ADSU_TEST_MSG = 0xD1;
        public const byte ACCELEROMETER_TEST_MSG = 0xD1;
        public const byte RTC_TEST_MSG = 0xD2;
        public const byte SYSTEM_TEST_MSG = 0xD3;
        public const byte CHECK_ALL_LEDS_MSG = 0xD4;
        public const byte CHECK_ALL_LEDS_OFF_MSG = 0xD5;
        public const byte CHECK_IO_MSG = 0xD6;
        /// <summary>
        /// This entry ends the HW3 run at 0xD7.
        /// </summary>
        public const byte CHECK_OTHER_INTERNAL_TESTE_MSG = 0xD7;

        // HW15
        public const byte TEST_3_3_V = 0xC6;

        /// <summary>
        /// The calibration codes continue the test numbering from 0xD8 to 0xDB.
        /// </summary>
        public const byte CALIB_SET_ZERO_PRESSURE = 0xD8;
        public const byte CALIB_SET_ALARM_PRESSURE = 0xD9;
        public const byte CALIB_SET_FULL_PRESSURE = 0xDA;
        public const byte CALIB_STORE_CALIBRATION = 0xDB;

        //telemetry linetest return messages for DAQ tool
        public const byte TELEMETRY_LINETEST_DAQ_IN_MSG = 0xE8;
        /// <summary>
        /// The line test codes take 0xE8 and 0xE9, just below TEMP_TEST_MSG at 0xEA.
        /// </summary>
        public const byte TELEMETRY_LINETEST_DAQ_OUT_MSG = 0xE9;

        //SDK2 hud-tests
        public const byte ROTATE_LEDS_RED = 0xEB;
        public const byte ROTATE_LEDS_YELLOW = 0xEC;
        /// <summary>
        /// TEST_BUTTONS is 0xEE, the same byte as DEVICE_TYPE_UNKNOWN and NorbelorProtocol.Busy,
        /// while 0xED is not declared.
        /// </summary>
        public const byte TEST_BUTTONS = 0xEE;

        public const byte TEST_DISP_LED_RED = 0xEF;
        public const byte TEST_DISP_LED_YELLOW = 0xF0;
        public const byte TEST_DISP_BACKLIGHT_RED = 0xF1;
        public const byte TEST_DISP_BACKLIGHT_YELLOW = 0xF2;

        /// <summary>
        /// ENABLE_ULTRASOUND is declared before GET_BATT_VOLTAGE although its code is one higher.
        /// </summary>
        public const byte ENABLE_ULTRASOUND = 0xF4;
        public const byte GET_BATT_VOLTAGE = 0xF3;   
                            //Note: Requires a full backlight test message to have been
                            //run previously to have correct battery
                            //voltage measured.  e.g. Gain has not been set by Full 
                            //backlight test in order to set up the converters.

        public const byte CHECK_BAT_VOLTAGE = 0xF6;
        /// <summary>
        /// CHECK_IC_VOLTAGE at 0xF5 is listed after CHECK_BAT_VOLTAGE at 0xF6, so these codes are
        /// not in declaration order.
        /// </summary>
        public const byte CHECK_IC_VOLTAGE = 0xF5;
        public const byte CHECK_P1_PWR = 0xF7;
        public const byte LIGHT_TO_DIGITAL_TEST_MESSAGE = 0xF8;

        /// <summary>
        /// TEST_ERROR at 0x38 lies well below the other production test codes.
        /// </summary>
        public const byte TEST_ERROR = 0x38;

        /// <summary>
        /// TEMP_TEST_MSG fills 0xEA, between the line test codes and the LED rotation codes.
        /// </summary>
        public const byte TEMP_TEST_MSG = 0xEA;
        //static const end
        public const byte CHECK_WHUD_MSG = 0xC9;

        //subtype
        public const byte PRODUCTION_TEST_RESULT = 0x02;

        //-----------------
        //logging
        public const byte LOG_REPORT = 0x45;

        //subtype
        public const byte GET_LOG_SIZE = 0x01;
        /// <summary>
        /// Log subtypes run 0x01–0x07 in order.
        /// </summary>
        public const byte CLEAR_LOG = 0x02;
        public const byte GET_LOG_OBJECTS_FROM_DATE = 0x03;
        public const byte GET_NEXT_LOG_OBJECTS = 0x04;
        public const byte GET_NEXT_LOG_OBJECTS_2 = 0x05;
        public const byte GET_PREVIOUS_LOG_OBJECTS = 0x06;
        public const byte CLEAR_LOG_NEED_SERVICE = 0x07;

        //-----------------
        //read memory data
        public const byte READ_MEMORY_DATA = 0x44;

        //-----------------
        //enumeration
        public const byte DEVICE_TYPE_UNKNOWN = 0xEE;
        /// <summary>
        /// DEVICE_TYPE_UNKNOWN at 0xEE is kept far above the small numbers of the real device
        /// types, so it cannot collide with them.
        /// </summary>
        public const byte DEVICE_TYPE_NLIGHT = 11;
        public const byte DEVICE_TYPE_SPIROCOM_DONGLE_BOOTLOADER_MODE = 10;    //DEPRECATED an ADSU in bootloader mode does have a specific device type defined below: DEVICE_TYPE_SPIROCOM_DONGLE or DEVICE_TYPE_SPIROCOM_DONGLE_BOOTLOADER_MODE.
        public const byte DEVICE_TYPE_ECB = 5;
        public const byte DEVICE_TYPE_ECB_SECONDARY_BOARD = 3;
        public const byte DEVICE_TYPE_INCOM = 7;
        /// <summary>
        /// Device type values span 0 to 12, but 1 is declared below as DEVICE_TYPE_BAC and no value
        /// is declared for 9.
        /// </summary>
        public const byte DEVICE_TYPE_SPIROCOM = 6;            // Also used for ADSU with Spirocom SW
        public const byte DEVICE_TYPE_SPIROCOM_DONGLE = 8;     // Also used for ADSU with Primary SW
        public const byte DEVICE_TYPE_HUD = 4;
        public const byte DEVICE_TYPE_SOL = 2;
        public const byte DEVICE_TYPE_SERVICE_HOST = 0;

        //-----------------
        //protocol
        public const byte MIWI_COM_PROTOCOL = 1;

        //-----------------
        //The type should be read from the EEPROM. This defines are only to
        //inform the host (wBAC) what BAC type that is connected
        public const byte DEVICE_TYPE_BAC = 0x01;
        /// <summary>
        /// DEVICE_TYPE_DDU continues the device numbering after DEVICE_TYPE_NLIGHT at 11.
        /// </summary>
        public const byte DEVICE_TYPE_DDU = 12;

        //-----------------
        //misc
        public const byte CORRECT = 0xA5;        //correct the seq number and CRC
        /// <summary>
        /// ACK here is 0x40, unlike NorbelorProtocol.Ack at 0x06, so replies from the two protocols
        /// cannot be checked against the same constant.
        /// </summary>
        public const byte ACK = 0x40;
        public const byte ERROR = 0xFF;
        public const byte REPLY = 0x00;

        /// <summary>
        /// Every member is const, and so is static, which means callers read them through the class
        /// name and an instance adds nothing.
        /// </summary>
        public GeneralMessageValues() { }
    }
}
