using CytaDor.Communication.Protocols;

namespace CytaDor.ProductionTests
{
    /// <summary>
    /// Test ids sent to the unit as 0x12, 0x43, 0x01, id; the unit echoes the id in its reply.
    /// They are the production test messages of GeneralMessageValues; the light sensor is the
    /// light-to-digital converter of LightToDigitalTest.
    /// </summary>
    enum TestCommand : byte
    {
        PROD_TEST_TALLY_KEY_OFF = GeneralMessageValues.SERVICE_KEY_TEST_OFF_MSG,
        PROD_TEST_DISPLAY_POWER_GET_REED_SWITCH = GeneralMessageValues.DISPLAY_TEST_MSG,
        PROD_TEST_TALLY_KEY = GeneralMessageValues.SERVICE_KEY_TEST_MSG,
        PROD_TEST_RUN_EEPROM = GeneralMessageValues.EEPROM_TEST_MSG,
        PROD_TEST_CALIBRATE_MPL = GeneralMessageValues.PRESSURE_TEST_MSG,
        PROD_TEST_SOUND_OUT = GeneralMessageValues.SOUND_TEST_MSG,
        PROD_TEST_GET_ADSU = GeneralMessageValues.ADSU_TEST_MSG,
        PROD_TEST_RUN_RTC = GeneralMessageValues.RTC_TEST_MSG,
        PROD_TEST_CALIBRATE_LIGHT_SENSOR = GeneralMessageValues.LIGHT_TO_DIGITAL_TEST_MESSAGE,
        PROD_TEST_READ_DIGITAL = GeneralMessageValues.TELEMETRY_LINETEST_DAQ_IN_MSG,
        PROD_TEST_WRITE_DIGITIAL = GeneralMessageValues.TELEMETRY_LINETEST_DAQ_OUT_MSG,
        PROD_TEST_GET_BATTERY_VOLTAGE = GeneralMessageValues.GET_BATT_VOLTAGE
    }

    /// <summary>
    /// Indexes into the fixture's analog input list (DAQController.GetLedVoltage and
    /// GetSoundVoltage). DAQController itself reads ai0 (current, differential) and ai2
    /// (regulator), and UltrasoundTest ai5 and ai12; these take other inputs, leaving out ai4 and
    /// ai8, the second input of a differential ai0 on 8- and 16-input cards.
    /// </summary>
    enum LedConstants
    {
        SOUND1_LED = 1,
        SOUND2_LED = 3,
        SOUND3_LED = 6,
        SOUND4_LED = 7,
        P1_POWER_LED = 9,
        LA_DISPLAY_LED = 10,
        DISPLAY_POWER_LED = 11,
        BATTERY12V_LED = 13
    }

    static class TestConstants
    {
        /// <summary>
        /// Pause in milliseconds between consecutive steps.
        /// </summary>
        public static int SleepBetweenTests { get { return 200; } }

        public static string errMessage = "Connect the test fixture";
    }
}
