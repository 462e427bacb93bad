using System.ComponentModel;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Json;
using System.Windows.Forms;
using CytaDor.Devices;
using CytaDor.Utilities;

namespace CytaDor
{
    [DataContract(Name = "SpecialXDeviceConfigParam", IsReference = true)]
    public class SpecialXDeviceConfigParam : INotifyPropertyChanged
    {
        /// <summary>
        /// /Primary unit: 1
        /// Secondary unit: 2
        /// </summary>
        [DataMember]
        public byte DeviceType;
        [DataMember]
        public byte HwId;
        [DataMember]
        public ushort McuFlashSize;
        [DataMember]
        public ushort McuFlashStart; // start address of MCU flash memory

        /// <summary>
        /// Defaults describe a primary unit on S7 hardware with the flash start below.
        /// </summary>
        public SpecialXDeviceConfigParam()
        {
            DeviceType = 1;
            HwId = (byte)BAC_HW_ID.S7;
            // McuFlashSize is a ushort, so a size above 65535 would be truncated by this cast.
            McuFlashSize = (ushort)McuFlashSizes.S8_S9;// construktoren
            McuFlashStart = (ushort)S7_S8_S9_McuFlashStart;
        }

        [DataMember]
        public const uint HUD_McuFlashStart = 0x0C00; // start address of MCU flash memory

        [DataMember]
        public const int S7_S8_S9_McuFlashStart = 0x0C00; // start address of MCU flash memory

        public event PropertyChangedEventHandler PropertyChanged;
    }

    /// <summary>
    /// The source gives no MCU flash size; S8_S9 is the 64 KB space above
    /// S7_S8_S9_McuFlashStart, which fits the ushort McuFlashSize.
    /// </summary>
    public static class McuFlashSizes
    {
        public const int S8_S9 = 0xF400;
    }

    [DataContract(Name = "SpecialXDeviceConfigParamCollection", IsReference = true)]
    public class SpecialXDeviceConfigParamCollection : DataTable<SpecialXDeviceConfigParam>
    {
        
    }
}
