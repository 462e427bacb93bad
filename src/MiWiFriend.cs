/*
 * Represents one radio unit tied to a Dongle. It keeps the unit's EUI, its serial-based DeviceID,
 * its name and its version strings, and derives display text and feature flags from them.
 * AskForNameAndSerialMiWiDevice sends two get-setting requests through a BacMessageListDataSender
 * and sets IsBusy. NameIdReplied fills Name and DeviceID from the replies, and NameIdSuccess or
 * NameIdFailed then detaches the three handlers and finishes. On success a HUD unit is marked as
 * read, while a BAC unit goes on to GetAllSettings. Setting messages share a three-byte prefix
 * ahead of the setting id, and shutdown sends a fixed four-byte frame before the unit is removed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

// Own namespaces
using CytaDor.Devices;
using CytaDor.Communication.MessageListSender;
using System.ComponentModel;
using System.Threading;
using CytaDor.Communication.Messages;
using CytaDor.Utilities;
using Message = CytaDor.Communication.Messages.Message;
using DeviceProperties = CytaDor.Devices.DeviceProperties;

namespace CytaDor
{
    public class MiWiFriend : IMiwiUnit
    {
        #region Constructor

        public MiWiFriend(EUIObject eui, Dongle dong)
        {
            EUI = eui;
            Dongle = dong;
        }

        public MiWiFriend(Dongle dong)
        {
            // An empty EUI of length 0 stands until one is set.
            EUI = new EUIObject();
            Dongle = dong;
        }

        #endregion

        #region Properties

        public string Title;

        public string Company;

        public byte MiWiComProtocol;

        public string HwVersion;

        public string Language { get; set; }

        public bool SupportLanguage
        {
            get
            {
                try
                {
                    // Version needs at least two numeric parts: "2.0.5" gives false and "2.1"
                    // gives true, while null or text such as "2" fails to parse and gives false.
                    return new Version(SoftwareVersion) >= new Version(2, 1);
                }
                catch
                {
                    return false;
                }
            }
        }

        private string _name = "";

        public string Name
        {
            get { return _name; }

            set
            {
                _name = value;
                // Setting Name raises a change notification; Title, Company and the version fields
                // do not.
                NotifyPropertyChanged("Name");
            }
        }

        private uint _serialNumber;
        public uint SerialNumber
        {
            get
            {
                return _serialNumber;
            }
            set
            {
                _serialNumber = value;
                // Setting SerialNumber also sets DeviceID to its decimal text, which raises the
                // DeviceID notification.
                DeviceID = value.ToString();
            }
        }

        public bool TimerEnabled = true;
        public bool TwoByteTempPre = false;
        public bool NameingCompatible = false;

        protected bool _macAddressChanged = false;
        public bool MacAddressChanged
        {
            get
            {
                return _macAddressChanged;
            }
            set
            {
                _macAddressChanged = value;
            }
        }

        protected string _deviceID;

        public string DeviceID
        {
            get
            {
                if (_deviceID == null)
                {
                    // An unset DeviceID reads as "4294967295", the same text that a serial of
                    // uint.MaxValue would give; IsDeviceIdInitialized tells the two apart.
                    return uint.MaxValue.ToString();
                }
                else
                {
                    return _deviceID;
                }
            }
            set
            {
                uint outValue;
                // Only text that parses as a uint is stored; null or non-numeric values are
                // ignored, and the previous id stays.
                if (uint.TryParse(value, out outValue))
                {
                    _deviceID = value;
                    NotifyPropertyChanged("DeviceID");
                }
            }
        }

        public bool IsDeviceIdInitialized
        {
            get
            {
                // True once any valid DeviceID has been assigned, since the setter never stores
                // null.
                return (_deviceID != null);
            }
        }

        public virtual bool CanGetSettings
        {
            get
            {
                return false;
            }
        }

        public override string DisplayString
        {
            get
            {
                string str = "";
                string serialNumberString = "";

                // Device type 1 gets the Bac prefix and type 4 the Hud prefix; other types get
                // none.
                if (DeviceType == 1)
                    str += "Bac: ";
                else if (DeviceType == 4)
                    str += "Hud: ";

                if (OptionManager.GetDeviceNameViewSettings())
                {
                    // Trims NUL bytes and whitespace from both ends of the name before showing it.
                    if (Name != null)
                        str += OptionManager.GetOptionFormString("DeviceName") + ":" + this.Name.Trim(new char[] { '\0', ' ', '\t', '\n', '\r' }) + " ";
                }

                if (OptionManager.GetEUIViewSettings())
                {
                    if (EUI != null)
                        str += OptionManager.GetOptionFormString("EUI") + ": " + this.EUI.ToString() + " ";
                }

                if (OptionManager.GetSerialNumberViewSettings())
                {
                    // The id is shown only once it is set, so the 4294967295 placeholder never
                    // appears; with only ids enabled and DeviceID 123, a BAC shows "Bac: " plus
                    // the Id label plus ":123 ".
                    if (IsDeviceIdInitialized)
                    {
                        serialNumberString = OptionManager.GetOptionFormString("Id");
                        serialNumberString += ":" + this.DeviceID + " ";
                    }
                }

                str += serialNumberString;
                return str;
            }
        }

        public override bool SupportsConfigurationFile
        {
            // Only device type 1 supports a configuration file.
            get { return this.DeviceType == 1; }
        }

        protected override int MessageTimeoutTime
        {
            get { return 12000; }
        }

        #endregion

        #region public methodes

        public bool CompareSoftwareVersions(string RequiredSoftware)
        {

            // let's compare versions.
            // have to verify that only valid version numbers with decimal are used
            string devSoftware = SoftwareVersion;

            // sanity check that only valid numbers and decimals in the Software.
            foreach (char c in devSoftware)
            {
                if ((c < '0' || c > '9') && c != '.')
                {
                    return false;
                }
            }

            Version reqDevice = new Version(RequiredSoftware);
            Version SoftwareDevice = new Version(SoftwareVersion);

            int versionResult = reqDevice.CompareTo(SoftwareDevice);

            // required is more.
            if (versionResult > 0)
            {
                Device.logger.Debug("Required Software is greater");
                return false;
            }
            else if (versionResult < 0)
            {
                Device.logger.Debug("Device Software is greater");
                return true;
            }
            else
            {
                Device.logger.Debug("Software Versions are equal");
                return true;
            }
        }

        /// <summary>
        /// Logic to check if the current MiWiFriend is compatible with the given options
        /// Currently supports the naming option
        /// </summary>
        public void CheckMiWiFriendCompatibilites()
        {
            // Configure what options should be available
            CheckifNamingCompatible();
        }

        public bool IsHud()
        {
            return this.HwVersion == "HUD";
        }

        public bool IsBac()
        {
            // Five hardware strings count as BAC, and the match is exact and case-sensitive.
            return this.HwVersion == "S7" || this.HwVersion == "S8" || this.HwVersion == "S9" || this.HwVersion == "BAC" || this.HwVersion == "SG2";
        }

        private void CheckifNamingCompatible()
        {

            if (IsBac() && this.SoftwareVersion != null)
            {
                // All BAC V2 are compatible - V2 to V8
                NameingCompatible = true;
            }
            else if (HwVersion == "HUD" && DeviceType == 4 && this.SoftwareVersion != null)
            {
                NameingCompatible = CompareSoftwareVersions("1.1.7.0");
            }
        }

        /// <summary>
        /// Disable radio query of unit
        /// </summary>
        public void DisableTimer()
        {
            TimerEnabled = false;
        }

        /// <summary>
        /// Enable radio query of unit
        /// </summary>
        public void EnableTimer()
        {
            TimerEnabled = true;
        }
        #endregion

        #region  Settings list

        /// <summary>
        /// Two get-setting requests: setting 0 for the serial and 9 for the name; replies are
        /// matched in NameIdReplied.
        /// </summary>
        public List<Message> AskForNameAndSerialMiWiDeviceMessage()
        {
            // Replies to these requests come back starting with 0x38, 0x06 and the setting id,
            // which is how NameIdReplied tells the serial from the name.
            List<Message> settingcommands = new List<Message>();

            // Ask for serial number

            RadioTxMessage radioxMessageSerial = new RadioTxMessage(this);
            radioxMessageSerial.AddByte((byte)(0x12));
            radioxMessageSerial.AddByte((byte)(0x38));
            radioxMessageSerial.AddByte((byte)(0x06)); // get setting
            radioxMessageSerial.AddByte((byte)(0)); // Serial ID
            settingcommands.Add(radioxMessageSerial);

            // Ask for name

            RadioTxMessage radioxMessageName = new RadioTxMessage(this);
            radioxMessageName.AddByte((byte)(0x12));
            radioxMessageName.AddByte((byte)(0x38));
            radioxMessageName.AddByte((byte)(0x06)); // get setting
            radioxMessageName.AddByte((byte)(9)); // Device name
            settingcommands.Add(radioxMessageName);


            return settingcommands;
        }

        #endregion

        #region Get name and system ID

        public void AskForNameAndSerialMiWiDevice()
        {
            // Because of operator precedence the ternary picks the whole string, so a HUD logs
            // just "Hud" and the EUI is logged only for other units.
            Device.logger.Debug(this.IsHud() ? "Hud" : "Bac::AskForNameAndSerialMiWiDevice::EUI:" + this.EUI);
            BacMessageListDataSender communication = new BacMessageListDataSender(this, AskForNameAndSerialMiWiDeviceMessage(),"","");

            // Handlers are attached before StartTransmission; NameIdSuccess and NameIdFailed each
            // detach all three.
            communication.MsgListSendFail += new OnMessageListSendFail(NameIdFailed);
            communication.MsgListSendReply += new OnMessageListSendReply(NameIdReplied);
            communication.MsgListSendSuccess += new OnMessageListSendSuccess(NameIdSuccess);
            // IsBusy is set here and cleared by the first matching reply, by failure, or for a HUD
            // by success.
            IsBusy = true;
            communication.StartTransmission();
        }
        #endregion

        #region Settings mangament

        /// <summary>
        /// Container for all settings that can be sent to the device. SettingsSet can only send one at a time.
        /// 
        /// </summary>
        /// <param name="settings"></param>
        public List<Message> SettingsSetToRadioxTx(DeviceProperties.Setting[] settings)
        {
            List<Message> settingcommands = new List<Message>();

            // One message per setting, each carrying the setting id and its data after the
            // set-setting byte, so the list is as long as the array.
            foreach (DeviceProperties.Setting setting in settings)
            {
                RadioTxMessage radioxMessage = new RadioTxMessage(this);
                radioxMessage.AddByte((byte)(0x12));
                radioxMessage.AddByte((byte)(0x38));
                radioxMessage.AddByte((byte)(0x07)); // set setting
                radioxMessage.AddByte(setting.SettingID); // Setting ID
                radioxMessage.AddDataArray(setting.Data);

                settingcommands.Add(radioxMessage);
            }

            return settingcommands;
        }

        /// <summary>
        /// Get a single setting from the connected MiWi-Device. Used to support both BAC and HUD.
        /// </summary>
        /// <param name="settings"></param>
        public List<RadioTxMessage> SettingsGetToRadioxTx(DeviceProperties.Setting[] settings)
        {
            List<RadioTxMessage> settingcommands = new List<RadioTxMessage>();

            foreach (DeviceProperties.Setting setting in settings)
            {
                RadioTxMessage radioxMessage = new RadioTxMessage(this);
                radioxMessage.AddByte((byte)(0x12));
                radioxMessage.AddByte((byte)(0x38));
                radioxMessage.AddByte((byte)(0x06)); // Get setting
                radioxMessage.AddByte(setting.SettingID);
                // Get requests also append the setting's Data after the id, as set requests do.
                radioxMessage.AddDataArray(setting.Data);

                settingcommands.Add(radioxMessage);
            }

            return settingcommands;
        }

        public void SendTurnOff()
        {
            // Blocks the calling thread for half a second before sending.
            Thread.Sleep(500);
            List<byte> radioxMessage = new List<byte>();
            radioxMessage.Add((byte)(0x12));
            radioxMessage.Add((byte)(0x43));
            radioxMessage.Add((byte)(0x01));
            radioxMessage.Add((byte)(0xC6));
            // Sent with Send rather than through a message list sender, then the unit is removed
            // right away.
            new RadioTxMessage(this, radioxMessage.ToArray()).Send();

            Remove();
        }

        public override bool ShutDownAndRemove()
        {
            try
            {
                ResetSettingChanged();
                List<byte> radioxMessage = new List<byte>();
                radioxMessage.Add((byte)(0x12));
                radioxMessage.Add((byte)(0x43));
                radioxMessage.Add((byte)(0x01));
                radioxMessage.Add((byte)(0xC6));
                new RadioTxMessage(this, radioxMessage.ToArray()).Send();

                // Remove communication in the dongle
                RemoveFromDongle();
                // The unit is removed from the dongle first, then removed itself.
                Remove();
            }
            catch (Exception ex)
            {
                // Any exception from sending or removal is shown with its stack trace and logged,
                // and the method still returns true.
                LordaDexMessageBox.Show(ex.Message + Environment.NewLine + ex.StackTrace, true);
                logger.Error(ex);
            }

            return true;
        }

        public virtual string GetMessageForAffectedTabsChanged()
        {
            return string.Empty;
        }

        #endregion


        #region Private methodes



        private void NameIdReplied(object sender, byte[] receivedData, int remainingMessagesToSend)
        {
            if (sender is BacMessageListDataSender)
            {
                // The target is read from the sender rather than taken as this, and a target that
                // is not a MiWiFriend is only logged.
                var miwifriend = (sender as BacMessageListDataSender).TargetDevice as MiWiFriend;

                if (miwifriend != null)                
                {
                    // Device name
                    if (0x38 == receivedData[0] && 0x06 == receivedData[1] && 0x09 == receivedData[2])
                    {
                        // Each byte from index 3 on becomes one char; TrimEnd later removes only
                        // trailing whitespace, so NUL or 0xFF padding stays in the string.
                        string strName = "";
                        bool hasValidCharacters = false;
                        for (int i = 3; i < receivedData.Length; i++)
                        {
                            strName += ((char)receivedData[i]).ToString();

                            // A name made only of 0xFF bytes counts as unset and becomes null.
                            if (receivedData[i] != 255)
                            {
                                hasValidCharacters = true;
                            }
                        }

                        if (hasValidCharacters)
                        {
                            strName = strName.TrimEnd();
                        }
                        else
                        {
                            // Name accepts null, and DisplayString then leaves the name out.
                            strName = null;
                        }
                        
                        miwifriend.Name = strName;
                    }
                    // Serial number
                    else if (0x38 == receivedData[0] && 0x06 == receivedData[1] && receivedData[2] == 0x00)
                    {
                        // Little-endian: bytes 3 to 6 reading 01 00 00 00 give serial 1, and 78 56
                        // 34 12 give 0x12345678.
                        UInt32 serialNumber = (UInt32)(((UInt32)receivedData[6] << 24) | ((UInt32)receivedData[5] << 16) | ((UInt32)receivedData[4] << 8) | (receivedData[3]));

                        string deviceId;
                        if (serialNumber == UInt32.MaxValue)
                        {
                            // An all-0xFF serial maps to null, which the DeviceID setter ignores,
                            // so the previous id is kept.
                            deviceId = null;
                        }
                        else
                        {
                            deviceId = serialNumber.ToString();
                        }
                        miwifriend.DeviceID = deviceId;
                    }

                    // If asked for name and serial number, the unit is busy so set back to false when received
                    IsBusy = false;
                }
                else
                {
                    logger.Error("MiWiFriend Communication Reply: Device is null");
                }
                
            }
        }

        private void NameIdSuccess(object sender, int remainingMessagesToSend, string sucessString)
        {
            // Remove event handlers to not have multiple handlers on the same function
            if (sender is BacMessageListDataSender)
            {
                Device.logger.Debug(this.IsHud() ? "Hud" : "Bac::NameIdSuccess::EUI:" + this.EUI);
                ((BacMessageListDataSender)sender).MsgListSendFail -= NameIdFailed;
                ((BacMessageListDataSender)sender).MsgListSendReply -= NameIdReplied;
                ((BacMessageListDataSender)sender).MsgListSendSuccess -= NameIdSuccess;

                // Success for a HUD ends here; the cast to Hud assumes that a unit reporting HUD
                // hardware is a Hud instance, and the cast to Bac below makes the same assumption
                // for BAC.
                if (this.IsHud())
                {
                    ConfigurationRead = true;
                    IsBusy = false;
                    ((Hud)this).ServiceSettingsChanged = false;
                    DisplayStringChanged();
                }
                else if (this.IsBac())
                {
                    ((Bac)this).GetAllSettings();
                }
            }
        }

        private void NameIdFailed(object sender, int remainingMessagesToSend, string sucessString)
        {
            // Remove event handlers to not have multiple handlers on the same function
            if (sender is BacMessageListDataSender)
            {
                Device.logger.Debug(this.IsHud() ? "Hud" : "Bac::NameIdFailed::EUI:" + this.EUI);
                ((BacMessageListDataSender)sender).MsgListSendFail -= NameIdFailed;
                ((BacMessageListDataSender)sender).MsgListSendReply -= NameIdReplied;
                ((BacMessageListDataSender)sender).MsgListSendSuccess -= NameIdSuccess;

                // MiWiFriend don't reply
                logger.Error("MiWiFriend: Communication failed");
                // Failure marks the configuration as unread with an error and clears IsBusy, so
                // the unit is not left busy.
                ConfigurationRead = false;
                ConfigurationReadError = true;
                IsBusy = false;
            }
            
        }

        #endregion
    }
}
