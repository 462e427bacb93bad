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
    /// Protocol type used by MIWI unit
    /// </summary>
    public enum MiwiUnitProtocolType
    {
        ByteProtocol,
        StringProtocol
    }
}
