/*
 * Models an InCom unit reached through a Spirocom dongle, built on the shared spiro unit behaviour
 * with the byte protocol switched on. The constructor fills the table of properties the unit can
 * report, marking only two as supported. GetDeviceInfo takes the fixed list of query messages from
 * GetDeviceInfoMessages and hands it to a list sender, which reports back through success and
 * failure handlers; incoming configuration data goes through HandleDeviceRxData and the common
 * settings logic. ConvertSettingsToText turns setting names into display text, and
 * ShutDownAndRemove asks before discarding unsaved changes.
 */
using System.Collections.Generic;
using NLog;
using System.Windows.Forms;
using CytaDor.Utilities;
using CytaDor.Communication;
using CytaDor.Communication.Messages;
using CytaDor.Communication.Messages.SpirocomMessages;
using CytaDor.Communication.MessageListSender;
using CytaDor.Devices.DeviceProperties;
using Message = CytaDor.Communication.Messages.Message;


namespace CytaDor.Devices
{
    public class InCom : SpiroUnit
    {
        #region Get/Set

        /// <summary>
        /// Property returns a string representing the type of tx
        /// </summary>
        protected override string DisplayName
        {
            get { return "InCom"; }
        }

        /// <summary>
        /// Returns true unconditionally for every InCom unit.
        /// </summary>
        public override bool SupportsConfigurationFile
        {
            get
            {
                return true;
            }
        }

        #endregion

        #region Constructors
        /// <summary>
        /// The dongle goes to the base constructor first; the protocol flag and the property table
        /// are set only afterwards, and CreateInComPropertyDictionary only adds to
        /// _devicePropertySupported, so the base class must already have created it.
        /// </summary>
        public InCom(SpirocomDongle parentDongle)
           : base(parentDongle)
        {
            //'Lordadex' uses old byte protocol
            UsesByteProtocol = true;
            CreateInComPropertyDictionary();
        }
        #endregion

        #region Create properties
        /// <summary>
        /// The Incom spirocom unit supports a range of options
        /// </summary>
        private void CreateInComPropertyDictionary()
        {
            //Dictionary containing supported properties.
            _devicePropertySupported.Add(SpirocomProperties.SerialNumber,
                new DeviceProperty(SpirocomProperties.SerialNumber,
                DevicePropertyStatus.Supported, "SerialNumber"));
            // Of the seventeen entries added in this method, only SerialNumber and SwProtocol are
            // marked Supported; every other one, starting with this one, is NotSupported, and each
            // entry also carries a text name as its third argument.
            _devicePropertySupported.Add(SpirocomProperties.SwVersion,
                new DeviceProperty(SpirocomProperties.SwVersion,
                DevicePropertyStatus.NotSupported, "SwVersion"));
            _devicePropertySupported.Add(SpirocomProperties.DeviceName,
                new DeviceProperty(SpirocomProperties.DeviceName,
                DevicePropertyStatus.NotSupported, "DeviceName"));
            _devicePropertySupported.Add(SpirocomProperties.VpuSetting,
                new DeviceProperty(SpirocomProperties.VpuSetting,
                DevicePropertyStatus.NotSupported, "VpuSetting"));
            _devicePropertySupported.Add(SpirocomProperties.VpuAmpSetting,
                new DeviceProperty(SpirocomProperties.VpuAmpSetting,
                DevicePropertyStatus.NotSupported, "VpuAmpSetting"));
            _devicePropertySupported.Add(SpirocomProperties.ConnectionType,
                new DeviceProperty(SpirocomProperties.ConnectionType,
                DevicePropertyStatus.NotSupported, "ConnectionTypeSetting"));
            _devicePropertySupported.Add(SpirocomProperties.BluetoothFwVersion,
                new DeviceProperty(SpirocomProperties.BluetoothFwVersion,
                DevicePropertyStatus.NotSupported, "BluetoothFwVersion"));
            _devicePropertySupported.Add(SpirocomProperties.LockedGroup,
                new DeviceProperty(SpirocomProperties.LockedGroup,
                DevicePropertyStatus.NotSupported, "LockedGroupSetting"));
            _devicePropertySupported.Add(SpirocomProperties.MuteMic,
                new DeviceProperty(SpirocomProperties.MuteMic,
                DevicePropertyStatus.NotSupported, "MuteMicSetting"));
            // The "DeviceType" name given here is the same text that ConvertSettingsToText tests
            // for.
            _devicePropertySupported.Add(SpirocomProperties.DeviceType,
                 new DeviceProperty(SpirocomProperties.DeviceType,
                DevicePropertyStatus.NotSupported, "DeviceType"));
            _devicePropertySupported.Add(SpirocomProperties.HwRevision,
                 new DeviceProperty(SpirocomProperties.HwRevision,
                DevicePropertyStatus.NotSupported, "HwRevision"));
            // Second of the two properties marked Supported.
            _devicePropertySupported.Add(SpirocomProperties.SwProtocol,
                 new DeviceProperty(SpirocomProperties.SwProtocol,
                DevicePropertyStatus.Supported, "SwProtocol"));
            _devicePropertySupported.Add(SpirocomProperties.RadioType,
                 new DeviceProperty(SpirocomProperties.RadioType,
                DevicePropertyStatus.NotSupported, "RadioTypeSetting"));
            _devicePropertySupported.Add(SpirocomProperties.TeamTalk,
                 new DeviceProperty(SpirocomProperties.TeamTalk,
                DevicePropertyStatus.NotSupported, "TeamTalkSetting"));
            _devicePropertySupported.Add(SpirocomProperties.BluetoothType,
                 new DeviceProperty(SpirocomProperties.BluetoothType,
                DevicePropertyStatus.NotSupported, "BluetoothTypeSetting"));
            _devicePropertySupported.Add(SpirocomProperties.CountrySelection,
                 new DeviceProperty(SpirocomProperties.CountrySelection,
                DevicePropertyStatus.NotSupported, "CountrySelectionSetting"));
            // Last entry; a further property for this unit needs another entry of the same shape
            // here.
            _devicePropertySupported.Add(SpirocomProperties.TurnOffTime,
                 new DeviceProperty(SpirocomProperties.TurnOffTime,
                DevicePropertyStatus.NotSupported, "TurnOffTimeSetting"));
        }
        #endregion

        #region Methods

	    /// <summary>
        /// Handles device setting dependingent on the DeviceType specified in teh data message.
        /// 
        /// </summary>
        /// <param name="message">Message containing setting data and DeviceType. </param>
        public override void HandleDeviceRxData(RxConfigurationMessage message)
        {
            // InCom adds no type-specific parsing: every incoming configuration message is handled
            // by the common settings routine inherited from the base class.
            HandleCommonSettings(message);
        }

        public override void GetDeviceInfo()
        {
            // The same list that GetDeviceInfoMessages returns publicly, so both paths send
            // identical queries.
            List<Message> transmissionList = GetDeviceInfoMessages();

            // The sender is given this unit and the whole list; since this method returns void,
            // the outcome arrives only through the handlers attached below.
            SpiroMessageListDataSender listSender = new SpiroMessageListDataSender(this, transmissionList);
            // Both handlers are attached before StartTransmission, so an outcome reported during
            // the start call itself is not lost.
            listSender.MsgListSendFail += this.GetDeviceInfoFail;
            listSender.MsgListSendSuccess += this.GetDeviceInfoSendSuccess;
            listSender.StartTransmission();
        }

        /// <summary>
        /// Builds fifteen queries, each a three-byte command wrapped by CreateSpiroCommand and then
        /// addressed to this unit by CreateSpiroRadioTxMessage; they are added in a fixed order and
        /// the list is returned as built.
        /// </summary>
        public override List<Message> GetDeviceInfoMessages()
        {
            var messages = new List<Message>();
            messages.Add(SpiroMessages.CreateSpiroRadioTxMessage(this,
                                                          SpiroMessages.CreateSpiroCommand(new byte[] { 0x00, 0x04, 0x01 })));
            messages.Add(SpiroMessages.CreateSpiroRadioTxMessage(this,
                                                          SpiroMessages.CreateSpiroCommand(new byte[] { 0x00, 0x01, 0x01 })));
            messages.Add(SpiroMessages.CreateSpiroRadioTxMessage(this,
                                                          SpiroMessages.CreateSpiroCommand(new byte[] { 0x00, 0x05, 0x01 })));
            messages.Add(SpiroMessages.CreateSpiroRadioTxMessage(this,
                                                          SpiroMessages.CreateSpiroCommand(new byte[] { 0x00, 0x02, 0x01 })));
            messages.Add(SpiroMessages.CreateSpiroRadioTxMessage(this,
                                                          SpiroMessages.CreateSpiroCommand(new byte[] { 0x00, 0x03, 0x01 })));
            messages.Add(SpiroMessages.CreateSpiroRadioTxMessage(this,
                                                          SpiroMessages.CreateSpiroCommand(new byte[] { 0x00, 0x06, 0x01 })));
            // The commands come in groups sharing the same first byte: six, then three, then six.
            messages.Add(SpiroMessages.CreateSpiroRadioTxMessage(this,
                                              SpiroMessages.CreateSpiroCommand(new byte[] { 0x01, 0x00, 0x01 })));
            messages.Add(SpiroMessages.CreateSpiroRadioTxMessage(this,
                                              SpiroMessages.CreateSpiroCommand(new byte[] { 0x01, 0x01, 0x01 })));
            messages.Add(SpiroMessages.CreateSpiroRadioTxMessage(this,
                                              SpiroMessages.CreateSpiroCommand(new byte[] { 0x01, 0x02, 0x01 })));
            messages.Add(SpiroMessages.CreateSpiroRadioTxMessage(this,
                                              SpiroMessages.CreateSpiroCommand(new byte[] { 0x05, 0x00, 0x01 })));
            messages.Add(SpiroMessages.CreateSpiroRadioTxMessage(this,
                                              SpiroMessages.CreateSpiroCommand(new byte[] { 0x05, 0x01, 0x01 })));
            messages.Add(SpiroMessages.CreateSpiroRadioTxMessage(this,
                                              SpiroMessages.CreateSpiroCommand(new byte[] { 0x05, 0x02, 0x01 })));
            messages.Add(SpiroMessages.CreateSpiroRadioTxMessage(this,
                                              SpiroMessages.CreateSpiroCommand(new byte[] { 0x05, 0x03, 0x01 })));
            messages.Add(SpiroMessages.CreateSpiroRadioTxMessage(this,
                                              SpiroMessages.CreateSpiroCommand(new byte[] { 0x05, 0x04, 0x01 })));
            messages.Add(SpiroMessages.CreateSpiroRadioTxMessage(this,
                                              SpiroMessages.CreateSpiroCommand(new byte[] { 0x05, 0x0B, 0x01 })));
            
            // A new list is built on every call, so a caller may change it without affecting later
            // calls.
            return messages;
        }
        
	/// <summary>
        /// Conversion table for InCom devices.
        /// Used when displaying properties.
        /// </summary>
        /// <param name="s"></param>
        /// <returns></returns>
        public override string ConvertSettingsToText(string s)
        {
            string tempString = null;
            // A null name fails the first test and goes to the common converter, as does every
            // name other than "DeviceType".
            if (s != null && s == "DeviceType")
            {
                // A SpirocomDeviceType of 4 shows as "InCom"; any other value shows the text
                // OptionManager returns for "NotAvailable".
                tempString = SpirocomDeviceType == 4 ? "InCom" : OptionManager.GetOptionFormString("NotAvailable");
            }
            else
            {
                tempString = ConvertCommonSettingsToText(s);
            }
            
            return tempString;
        }

        public override bool ShutDownAndRemove()
        {
            bool returnValue = false;
            if (this.AnySettingsChanged)
            {
                // The prompt shows the unit's EUI, the unsaved-changes warning and the list of
                // changed settings; answering No returns false and leaves the unit and its flags
                // as they were.
                if (LordaDexMessageBox.Show(string.Format("InCom {0}\n {1}", EUI,
                                        OptionManager.GetOptionFormString("WarningUnsavedChanges") + GetMessageForDeviceSettingsChanged()),
                                        OptionManager.GetOptionFormString("ShutDown"),
                                        MessageBoxButtons.YesNo,
                                        MessageBoxIcon.Warning, false) == DialogResult.Yes)
                {
                    // Flags are cleared before the base call, so they end up cleared even if the
                    // base shutdown then returns false.
                    ResetSettingChanged();
                    returnValue = base.ShutDownAndRemove();
                }
            }
            else
            {
                // Nothing is pending, so the base shutdown runs without asking the user.
                returnValue = base.ShutDownAndRemove();
            }

            return returnValue;
        }

        #endregion
    }
}
