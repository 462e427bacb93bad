using CytaDor.Communication.Messages;
using System.ComponentModel.DataAnnotations;

namespace CytaDor.Devices
{
    /// <summary>
    /// Enum used to identify the unit type of a MiwiUnit
    /// </summary>
    public enum MiwiDeviceTypes
    {
        Undefined = 0,
        SpiroCom = 1,
        InCom = 2
    }

    /// <summary>
    /// Device.DeviceType bytes of the Spirocom dongle and the units it creates; OptionsForm
    /// shows the Spirocom, InCom and dongle tabs for these numbers.
    /// </summary>
    public static class CarWashType
    {
        public const byte Spirocom = 6;
        public const byte InCom = 7;
        public const byte SpirocomDongle = 8;
    }

    /// <summary>
    /// Protocol type used by MIWI unit
    /// </summary>
    public enum MiwiUnitProtocolType
    {
        ByteProtocol,
        StringProtocol
    }
}
