/*
 * Builds the payload of one device setting: a one-byte setting ID plus a byte list that each
 * constructor seeds from a typed value, which AddFloat or AddUint16 can then extend. Multi-byte
 * numbers are stored least significant byte first.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace CytaDor.Devices.DeviceProperties
{
    public class Setting
    {
        #region Properties (2)

        /// <summary>
        /// Returns a new array on each read, so changes to it do not reach the stored bytes.
        /// </summary>
        public byte[] Data
        {
            get
            {
                return data.ToArray();
            }
        }

        public byte SettingID { get; set; }

        #endregion Properties

        #region Constructors (7)

        public Setting(byte _settingID)
        {
            SettingID = _settingID;
            data = new List<byte>();
        }

        public Setting(byte _settingID, byte settingsData)
        {
            data = new List<byte>();
            data.Add(settingsData);
            SettingID = _settingID;
        }

        /// <summary>
        /// Copies the bytes one by one, so later changes to the caller's array are not seen; a null
        /// array throws.
        /// </summary>
        public Setting(byte _settingID, byte[] settingsData)
        {
            data = new List<byte>();

            foreach (var b in settingsData)
            {
                data.Add(b);
            }

            SettingID = _settingID;
        }

        /// <summary>
        /// Least significant byte first: 0x12345678 is stored as 78 56 34 12.
        /// </summary>
        public Setting(byte _settingID, uint settingsData)
        {
            data = new List<byte>();
            SettingID = _settingID;

            data.Add((byte)((settingsData & 0x000000FF) >> 0));
            data.Add((byte)((settingsData & 0x0000FF00) >> 8));
            data.Add((byte)((settingsData & 0x00FF0000) >> 16));
            data.Add((byte)((settingsData & 0xFF000000) >> 24));
        }

        public Setting(byte _settingID, float settingData)
        {
            data = new List<byte>();
            SettingID = _settingID;
            AddFloat(settingData);
        }

        /// <summary>
        /// Stores raw UTF-8 bytes with no length prefix or terminator; an empty string leaves the
        /// payload empty.
        /// </summary>
        public Setting(byte _settingID, string settingsData)
        {
            data = new List<byte>();
            data.AddRange(Encoding.UTF8.GetBytes(settingsData));
            SettingID = _settingID;
        }

        public Setting(byte _settingID, bool settingsData)
        {
            data = new List<byte>();
            data.Add(settingsData ? (byte)0x01 : (byte)0x00);
            SettingID = _settingID;
        }

        #endregion Constructors

        #region Methods (2)

        /// <summary>
        /// BitConverter follows the host's byte order, so the bytes are reversed on a big-endian
        /// host to keep the payload little-endian; 1.0f appends 00 00 80 3F either way.
        /// </summary>
        public void AddFloat(float f)
        {
            var floatByteArray = BitConverter.GetBytes(f);

            if (!BitConverter.IsLittleEndian)
            {
                data.AddRange(floatByteArray.Reverse());
            }
            else
            {
                data.AddRange(floatByteArray);
            }
        }

        public void AddUint16(ushort u)
        {
            data.Add((byte)((u & 0x00FF) >> 0));
            data.Add((byte)((u & 0xFF00) >> 8));
        }

        #endregion Methods

        private List<byte> data;
    }
}
