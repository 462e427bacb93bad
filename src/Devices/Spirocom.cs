/*
 * Models a Spirocom headset on top of the shared SpiroUnit behaviour. The constructor records
 * whether the unit speaks the byte protocol and fills the property-support table, where most
 * entries start as NotSupported. GetDeviceInfo sends a fixed list of read requests through a list
 * sender, and the replies come back through HandleDeviceRxData. That method first runs the shared
 * handling and then handles the two settings added here, volume control and leader group, storing
 * values and marking properties as supported or not. ConvertSettingsToText turns stored bytes into
 * display strings, and ShutDownAndRemove asks before discarding unsaved changes.
 */
using System.Collections.Generic;
using CytaDor.Communication;
using CytaDor.Communication.Messages;
using CytaDor.Communication.Messages.SpirocomMessages;
using CytaDor.Devices.DeviceProperties;
using CytaDor.Utilities;
using static CytaDor.Communication.Messages.SpiroMessages;

namespace CytaDor.Devices
{
    public class Spirocom : SpiroUnit
    {
        /// <summary>
        /// Raw leader-group byte from the last acknowledged LeaderGroup request;
        /// ConvertSettingsToText understands only 0x00 and 0x01.
        /// </summary>
        private byte _leaderGroupSetting;
        /// <summary>
        /// Raw volume-control byte from the last acknowledged VolumeControl request; 0x00 and 0x01
        /// map to Disabled and Enabled.
        /// </summary>
        private byte _volumeControlSetting;

        protected override string DisplayName => "Spirocom";

        /// <summary>
        /// The setter raises a property change on every assignment, even if the value is the same,
        /// so bound views refresh after each reply.
        /// </summary>
        public byte LeaderGroupSetting
        {
            get { return _leaderGroupSetting; }
            set
            {
                _leaderGroupSetting = value;
                NotifyPropertyChanged(nameof(LeaderGroupSetting));
            }
        }

        public byte VolumeControlSetting
        {
            get { return _volumeControlSetting; }
            set
            {
                _volumeControlSetting = value;
                NotifyPropertyChanged(nameof(VolumeControlSetting));
            }
        }

        /// <summary>
        /// Only units that use the byte protocol offer a configuration file; the answer follows the
        /// constructor argument.
        /// </summary>
        public override bool SupportsConfigurationFile
        {
            get { return UsesByteProtocol; }
        }

        /// <summary>
        /// The base constructor runs first, then the protocol flag is set, then the property table
        /// is built.
        /// </summary>
        public Spirocom(SpirocomDongle parentDongle, bool usesByteProtocol) : base(parentDongle)
        {
            UsesByteProtocol = usesByteProtocol;
            // A unit without the byte protocol counts as read at once. A byte-protocol unit is
            // marked read in this file only when the VolumeControl request, the last one in
            // GetDeviceInfoMessages, is answered with either an ack or a nack.
            ConfigurationRead = !usesByteProtocol;

            CreateSpirocomPropertyDictionary();
        }

        /// <summary>
        /// Each key is added once with its starting status and the settings name that
        /// ConvertSettingsToText and the logging use. Statuses change later through
        /// UpdateDevicePropertyDictionary as replies arrive.
        /// </summary>
        private void CreateSpirocomPropertyDictionary()
        {
            // SerialNumber and SwProtocol are the only entries that start as Supported; all others
            // wait for the device to confirm them.
            _devicePropertySupported.Add(SpirocomProperties.SerialNumber,
                new DeviceProperty(SpirocomProperties.SerialNumber, DevicePropertyStatus.Supported, "SerialNumber"));
            _devicePropertySupported.Add(SpirocomProperties.SwVersion,
                new DeviceProperty(SpirocomProperties.SwVersion, DevicePropertyStatus.NotSupported, "SwVersion"));
            _devicePropertySupported.Add(SpirocomProperties.DeviceName,
                new DeviceProperty(SpirocomProperties.DeviceName, DevicePropertyStatus.NotSupported, "DeviceName"));
            _devicePropertySupported.Add(SpirocomProperties.VpuSetting,
                new DeviceProperty(SpirocomProperties.VpuSetting, DevicePropertyStatus.NotSupported, "VpuSetting"));
            _devicePropertySupported.Add(SpirocomProperties.VpuAmpSetting,
                new DeviceProperty(SpirocomProperties.VpuAmpSetting, DevicePropertyStatus.NotSupported,
                    "VpuAmpSetting"));
            _devicePropertySupported.Add(SpirocomProperties.ConnectionType,
                new DeviceProperty(SpirocomProperties.ConnectionType, DevicePropertyStatus.NotSupported,
                    "ConnectionTypeSetting"));
            _devicePropertySupported.Add(SpirocomProperties.BluetoothFwVersion,
                new DeviceProperty(SpirocomProperties.BluetoothFwVersion, DevicePropertyStatus.NotSupported,
                    "BluetoothFwVersion"));
            _devicePropertySupported.Add(SpirocomProperties.LockedGroup,
                new DeviceProperty(SpirocomProperties.LockedGroup, DevicePropertyStatus.NotSupported,
                    "LockedGroupSetting"));
            _devicePropertySupported.Add(SpirocomProperties.MuteMic,
                new DeviceProperty(SpirocomProperties.MuteMic, DevicePropertyStatus.NotSupported, "MuteMicSetting"));
            _devicePropertySupported.Add(SpirocomProperties.DeviceType,
                new DeviceProperty(SpirocomProperties.DeviceType, DevicePropertyStatus.NotSupported, "DeviceType"));
            _devicePropertySupported.Add(SpirocomProperties.HwRevision,
                new DeviceProperty(SpirocomProperties.HwRevision, DevicePropertyStatus.NotSupported, "HwRevision"));
            _devicePropertySupported.Add(SpirocomProperties.SwProtocol,
                new DeviceProperty(SpirocomProperties.SwProtocol, DevicePropertyStatus.Supported, "SwProtocol"));
            _devicePropertySupported.Add(SpirocomProperties.RadioType,
                new DeviceProperty(SpirocomProperties.RadioType, DevicePropertyStatus.NotSupported,
                    "RadioTypeSetting"));
            _devicePropertySupported.Add(SpirocomProperties.TeamTalk,
                new DeviceProperty(SpirocomProperties.TeamTalk, DevicePropertyStatus.NotSupported, "TeamTalkSetting"));
            _devicePropertySupported.Add(SpirocomProperties.BluetoothType,
                new DeviceProperty(SpirocomProperties.BluetoothType, DevicePropertyStatus.NotSupported,
                    "BluetoothTypeSetting"));
            _devicePropertySupported.Add(SpirocomProperties.CountrySelection,
                new DeviceProperty(SpirocomProperties.CountrySelection, DevicePropertyStatus.NotSupported,
                    "CountrySelectionSetting"));
            _devicePropertySupported.Add(SpirocomProperties.TurnOffTime,
                new DeviceProperty(SpirocomProperties.TurnOffTime, DevicePropertyStatus.NotSupported,
                    "TurnOffTimeSetting"));
            // The names LeaderGroupSetting and VolumeControlSetting are the same strings handled
            // in ConvertSettingsToText and passed to LogUnsuportedProperty.
            _devicePropertySupported.Add(SpirocomProperties.LeaderGroup,
                new DeviceProperty(SpirocomProperties.LeaderGroup, DevicePropertyStatus.NotSupported,
                    "LeaderGroupSetting"));
            _devicePropertySupported.Add(SpirocomProperties.VolumeControl,
                new DeviceProperty(SpirocomProperties.VolumeControl, DevicePropertyStatus.NotSupported,
                    "VolumeControlSetting"));
        }

        /// <summary>
        /// Handles one configuration reply. Command[0] is the subgroup, Command[1] the setting and
        /// Command[2] the get/set/request kind. Only RadioSetting.VolumeControl and
        /// MmuControl.LeaderGroup are handled here; everything else is left to
        /// HandleCommonSettings.
        /// </summary>
        public override void HandleDeviceRxData(Communication.Messages.SpirocomMessages.RxConfigurationMessage message)
        {
            // Runs before the switch so that shared properties are updated for every reply,
            // including those this method also handles.
            HandleCommonSettings(message);

            switch (message.Command[0])
            {
                case (byte) CommandSubgroup.RadioSetting:
                    if (message.Command[1] == (byte) RadioSettingSetting.VolumeControl)
                    {
                        switch (message.Command[2])
                        {
                            // An acked request holds the current value in Payload[0]: it is
                            // stored, which notifies the views, and passed to EvaluateInput. A
                            // nack marks the property as NotSupported.
                            case (byte) GetSetCommand.Request:
                                if (message.IsAck)
                                {
                                    VolumeControlSetting = message.Payload[0];
                                    EvaluateInput(SpirocomProperties.VolumeControl, message.Payload[0]);
                                }
                                else if (message.IsNack)
                                {
                                    UpdateDevicePropertyDictionary(SpirocomProperties.VolumeControl,
                                        DevicePropertyStatus.NotSupported);
                                }
                                // Set whether the reply was an ack, a nack or neither, so a
                                // missing feature does not leave the configuration unread.
                                ConfigurationRead = true;
                                break;
                            // A Get ack confirms the property is Supported. A Get nack marks it
                            // NotSupported and logs the setting name; replies that are neither
                            // leave the table unchanged.
                            case (byte) GetSetCommand.Get:
                                if (message.IsAck)
                                {
                                    UpdateDevicePropertyDictionary(SpirocomProperties.VolumeControl,
                                        DevicePropertyStatus.Supported);
                                }
                                else if (message.IsNack)
                                {
                                    UpdateDevicePropertyDictionary(SpirocomProperties.VolumeControl,
                                        DevicePropertyStatus.NotSupported);
                                    LogUnsuportedProperty("VolumeControlSetting");
                                }
                                break;
                        }
                    }
                    break;
                // Mirrors the volume-control handling for the leader group, except that a request
                // reply does not set ConfigurationRead.
                case (byte) CommandSubgroup.MmuControl:
                    if (message.Command[1] == (byte) MMUCommands.LeaderGroup)
                    {
                        switch (message.Command[2])
                        {
                            case (byte) GetSetCommand.Request:
                                if (message.IsAck)
                                {
                                    LeaderGroupSetting = message.Payload[0];
                                    EvaluateInput(SpirocomProperties.LeaderGroup, message.Payload[0]);
                                }
                                else if (message.IsNack)
                                {
                                    UpdateDevicePropertyDictionary(SpirocomProperties.LeaderGroup,
                                        DevicePropertyStatus.NotSupported);
                                }
                                break;
                            case (byte) GetSetCommand.Get:
                                if (message.IsAck)
                                {
                                    UpdateDevicePropertyDictionary(SpirocomProperties.LeaderGroup,
                                        DevicePropertyStatus.Supported);
                                }
                                else if (message.IsNack)
                                {
                                    UpdateDevicePropertyDictionary(SpirocomProperties.LeaderGroup,
                                        DevicePropertyStatus.NotSupported);
                                    LogUnsuportedProperty("LeaderGroupSetting");
                                }
                                break;
                        }
                    }
                    break;
            }

            
        }

        /// <summary>
        /// Builds the request list, subscribes the shared fail and success handlers and starts
        /// sending. Replies are not handled here; they arrive later through HandleDeviceRxData.
        /// </summary>
        public override void GetDeviceInfo()
        {
            var messages = GetDeviceInfoMessages();

            //Not using the BluetoothEnabled setting here to validate whether the messages are valid or not as we will be forcing to try all the messages in the list no matter what
            //as the non supported messages of the list will be ignored at the reception level    
            var deviceMessageSender = new Communication.MessageListSender.SpiroMessageListDataSender(this, messages, null, null, null);
            // Both handlers are attached before StartTransmission so that a fast completion or
            // failure cannot be missed.
            deviceMessageSender.MsgListSendFail += GetDeviceInfoFail;
            deviceMessageSender.MsgListSendSuccess += GetDeviceInfoSendSuccess;
            deviceMessageSender.StartTransmission();
        }

        /// <summary>
        /// Returns 17 read requests, each a three-byte command of subgroup, setting and
        /// GetSetCommand.Request wrapped for radio transmission with a final argument of 0. The
        /// order decides the order of replies, and a byte-protocol unit counts as configured only
        /// after the final VolumeControl reply.
        /// </summary>
        public override List<Message> GetDeviceInfoMessages()
        {
            var messages = new List<Message>();
            // The first six entries query the software configuration group: version, serial
            // number, name, capsense, VPU amplifier and VPU power.
            messages.Add(
                SpiroMessages.CreateSpiroRadioTxMessage(this,
                    SpiroMessages.CreateSpiroCommand(new byte[]
                    {
                        (byte) CommandSubgroup.SoftwareConfigurationMessage,
                        (byte) SwConfigMsg.SwVersion,
                        (byte) GetSetCommand.Request
                    }), 0));
            messages.Add(
                SpiroMessages.CreateSpiroRadioTxMessage(this,
                    SpiroMessages.CreateSpiroCommand(new byte[]
                    {
                        (byte) CommandSubgroup.SoftwareConfigurationMessage,
                        (byte) SwConfigMsg.SerialNumber,
                        (byte) GetSetCommand.Request
                    }), 0));
            messages.Add(
                SpiroMessages.CreateSpiroRadioTxMessage(this,
                    SpiroMessages.CreateSpiroCommand(new byte[]
                    {
                        (byte) CommandSubgroup.SoftwareConfigurationMessage,
                        (byte) SwConfigMsg.DeviceName,
                        (byte) GetSetCommand.Request
                    }), 0));
            messages.Add(
                SpiroMessages.CreateSpiroRadioTxMessage(this,
                    SpiroMessages.CreateSpiroCommand(new byte[]
                    {
                        (byte) CommandSubgroup.SoftwareConfigurationMessage,
                        (byte) SwConfigMsg.CapsenseBasedOnOff,
                        (byte) GetSetCommand.Request
                    }), 0));
            messages.Add(
                SpiroMessages.CreateSpiroRadioTxMessage(this,
                    SpiroMessages.CreateSpiroCommand(new byte[]
                    {
                        (byte) CommandSubgroup.SoftwareConfigurationMessage,
                        (byte) SwConfigMsg.VpuAmp,
                        (byte) GetSetCommand.Request
                    }), 0));
            messages.Add(
                SpiroMessages.CreateSpiroRadioTxMessage(this,
                    SpiroMessages.CreateSpiroCommand(new byte[]
                    {
                        (byte) CommandSubgroup.SoftwareConfigurationMessage,
                        (byte) SwConfigMsg.VpuPower,
                        (byte) GetSetCommand.Request
                    }), 0));
            // The radio-setting group follows: radio type, protocol information and team-talk
            // information.
            messages.Add(
                SpiroMessages.CreateSpiroRadioTxMessage(this,
                    SpiroMessages.CreateSpiroCommand(new byte[]
                    {
                        (byte) CommandSubgroup.RadioSetting,
                        (byte) RadioSettingSetting.RadioType,
                        (byte) GetSetCommand.Request
                    }), 0));
            messages.Add(
                SpiroMessages.CreateSpiroRadioTxMessage(this,
                    SpiroMessages.CreateSpiroCommand(new byte[]
                    {
                        (byte) CommandSubgroup.RadioSetting,
                        (byte) RadioSettingSetting.ProtocolInformation,
                        (byte) GetSetCommand.Request
                    }), 0));

            messages.Add(
                SpiroMessages.CreateSpiroRadioTxMessage(this,
                    SpiroMessages.CreateSpiroCommand(new byte[]
                    {
                        (byte) CommandSubgroup.RadioSetting,
                        (byte) RadioSettingSetting.TeamTalkInformation,
                        (byte) GetSetCommand.Request
                    }), 0));
            // The MMU-control group follows: device type, mic mute, locked group, turn-off time,
            // country, hardware revision and leader group.
            messages.Add(
                SpiroMessages.CreateSpiroRadioTxMessage(this,
                    SpiroMessages.CreateSpiroCommand(new byte[]
                    {
                        (byte) CommandSubgroup.MmuControl,
                        (byte) MMUCommands.DeviceType,
                        (byte) GetSetCommand.Request
                    }), 0));
            messages.Add(
                SpiroMessages.CreateSpiroRadioTxMessage(this,
                    SpiroMessages.CreateSpiroCommand(new byte[]
                    {
                        (byte) CommandSubgroup.MmuControl,
                        (byte) MMUCommands.MicMuteStatus,
                        (byte) GetSetCommand.Request
                    }), 0));
            messages.Add(
                SpiroMessages.CreateSpiroRadioTxMessage(this,
                    SpiroMessages.CreateSpiroCommand(new byte[]
                    {
                        (byte) CommandSubgroup.MmuControl,
                        (byte) MMUCommands.LockedGroup,
                        (byte) GetSetCommand.Request
                    }), 0));
            messages.Add(
                SpiroMessages.CreateSpiroRadioTxMessage(this,
                    SpiroMessages.CreateSpiroCommand(new byte[]
                    {
                        (byte) CommandSubgroup.MmuControl,
                        (byte) MMUCommands.TurnOffTime,
                        (byte) GetSetCommand.Request
                    }), 0));
            messages.Add(
                SpiroMessages.CreateSpiroRadioTxMessage(this,
                    SpiroMessages.CreateSpiroCommand(new byte[]
                    {
                        (byte) CommandSubgroup.MmuControl,
                        (byte) MMUCommands.CountrySelection,
                        (byte) GetSetCommand.Request
                    }), 0));
            messages.Add(
                SpiroMessages.CreateSpiroRadioTxMessage(this,
                    SpiroMessages.CreateSpiroCommand(new byte[]
                    {
                        (byte) CommandSubgroup.MmuControl,
                        (byte) MMUCommands.HwRevision,
                        (byte) GetSetCommand.Request
                    }), 0));
            messages.Add(
                SpiroMessages.CreateSpiroRadioTxMessage(this,
                    SpiroMessages.CreateSpiroCommand(new byte[]
                    {
                        (byte) CommandSubgroup.MmuControl,
                        (byte) MMUCommands.LeaderGroup,
                        (byte) GetSetCommand.Request
                    }), 0));
            // Kept last because its reply is the one that sets ConfigurationRead in
            // HandleDeviceRxData.
            messages.Add(
                SpiroMessages.CreateSpiroRadioTxMessage(this,
                    SpiroMessages.CreateSpiroCommand(new byte[]
                    {
                        (byte) CommandSubgroup.RadioSetting,
                        (byte) RadioSettingSetting.VolumeControl,
                        (byte) GetSetCommand.Request
                    }), 0));

            // A new list is built on every call, so callers may change it without affecting later
            // requests.
            return messages;
        }

        /// <summary>
        /// Maps a setting name to display text. Device type, leader group and volume control are
        /// decoded here, and any other name goes to the shared converter. Values outside the listed
        /// cases give the NotAvailable option string, never null from these three branches.
        /// </summary>
        public override string ConvertSettingsToText(string s)
        {
            string response = null;
            switch (s)
            {
                case "DeviceType":

                    // Reads the device type held by the base class; codes 1 to 4 map to fixed
                    // strings that are not looked up through OptionManager.
                    switch (SpirocomDeviceType)
                    {
                        case 0x01:
                            response = "RAI";
                            break;
                        case 0x02:
                            response = "TWR";
                            break;
                        case 0x03:
                            response = "Generic";
                            break;
                        case 0x04:
                            response = "SpiroCom";
                            break;
                        default:
                            response = OptionManager.GetOptionFormString("NotAvailable");
                            break;
                    }
                    break;
                case "LeaderGroupSetting":
                    // For example, a stored 0x01 returns the GroupSixteenToLeaderOne option string
                    // and 0x00 returns ResetToSixteen; 0x02 falls to NotAvailable.
                    switch (LeaderGroupSetting)
                    {
                        case 0x00:
                            response = OptionManager.GetOptionFormString("ResetToSixteen");
                            break;
                        case 0x01:
                            response = OptionManager.GetOptionFormString("GroupSixteenToLeaderOne");
                            break;
                        default:
                            response = OptionManager.GetOptionFormString("NotAvailable");
                            break;
                    }
                    break;
                case "VolumeControlSetting":
                    // 0x00 shows Disabled and 0x01 shows Enabled; any other byte, including a
                    // value never read, shows NotAvailable.
                    switch (VolumeControlSetting)
                    {
                        case 0x00:
                            response = OptionManager.GetOptionFormString("Disabled");
                            break;
                        case 0x01:
                            response = OptionManager.GetOptionFormString("Enabled");
                            break;
                        default:
                            response = OptionManager.GetOptionFormString("NotAvailable");
                            break;
                    }
                    break;
                default:
                    // Names not handled above, including ones the shared converter does not know,
                    // get whatever ConvertCommonSettingsToText returns.
                    response = ConvertCommonSettingsToText(s);
                    break;
            }
            return response;
        }

        /// <summary>
        /// Returns false without removing anything if the user declines to discard changes;
        /// otherwise it returns the base result.
        /// </summary>
        public override bool ShutDownAndRemove()
        {
            var iReturn = false;
            if (AnySettingsChanged)
            {
                // The prompt shows the EUI, the unsaved-changes warning and the list of changed
                // settings, with Yes/No buttons and a warning icon.
                if (LordaDexMessageBox.Show(
                        string.Format("Spirocom {0}\n {1}", EUI,
                            OptionManager.GetOptionFormString("WarningUnsavedChanges") + GetMessageForDeviceSettingsChanged()),
                        OptionManager.GetOptionFormString("ShutDown"),
                        System.Windows.Forms.MessageBoxButtons.YesNo, System.Windows.Forms.MessageBoxIcon.Warning, false) ==
                    System.Windows.Forms.DialogResult.Yes)
                {
                    // Change flags are cleared before the base shutdown runs, so it starts with no
                    // pending changes.
                    ResetSettingChanged();
                    iReturn = base.ShutDownAndRemove();
                }
            }
            else
            {
                // With no pending changes, the unit is shut down at once without a prompt.
                iReturn = base.ShutDownAndRemove();
            }

            return iReturn;
        }
    }
}
