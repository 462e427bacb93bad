/*
 * Lets the user pick and parse a firmware text file, a voice file or an XML configuration file,
 * turn the result into a list of radio messages and send it to the selected Spiro unit through a
 * SpiroMessageListDataSender; the same control shows the unit's current settings and can rename
 * and restart it. Setting SelectedDevice refreshes the name box, the settings readout, which group
 * boxes are enabled and the colouring of each property row. Each Update button parses the path in
 * its text box again before it sends anything. Every send stops polling on the active dongle and
 * stores it in updatingDongle. The sender's events then report progress against that dongle and
 * later resume polling, re-enable the buttons and clear the stored dongle. The static
 * SpirocomDongle.MiwiUnitProtocol is set here when a device is selected and is read back during
 * the firmware country check.
 */
using CytaDor.Communication.DeviceUpdate;
using CytaDor.Communication.MessageListSender;
using CytaDor.Communication.Messages;
using CytaDor.Devices;
using CytaDor.Devices.DeviceProperties;
using CytaDor.Utilities;
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.Xml;
using System.IO;
using Message = CytaDor.Communication.Messages.Message;

namespace CytaDor.Forms
{
    public partial class UpdateSpirocom : IGarratixUserControl
    {
        // File types used when opening a file dialog.
        private enum FileType
        {
            /// <summary>
            /// Picks the extension, filter and title that FileToParseSelected gives the open-file
            /// dialog.
            /// </summary>
            FirmwareFile,
            VoiceFile,
            ConfigurationFile
        }

        /// <summary>
        /// Signature for listeners that receive a firmware UpdatePackage once it is fully built.
        /// </summary>
        public delegate void PrepareFirmwareUpdateEventHandler(IUpdatePackage updatePackage);

        /// <summary>
        /// Raised at the end of ParseFilePrepareUpdate with the finished firmware package, end
        /// packet included, each time a firmware file parses.
        /// </summary>
        public event PrepareFirmwareUpdateEventHandler prepareFirmwareUpdateEvent;

        /// <summary>
        /// Null whenever the selected device is not a SpiroUnit, so every caller that dereferences
        /// it first checks for null or uses the ?. operator.
        /// </summary>
        public SpiroUnit SelectedSpiroDevice => SelectedDevice as SpiroUnit;

        /// <summary>
        /// Selecting a device rebuilds everything on the form that depends on the unit:
        /// Bluetooth-type row visibility, name box, readout, enabled groups and property colours,
        /// in that order.
        /// </summary>
        public override Device SelectedDevice
        {
            get => base.SelectedDevice;
            set
            {
                // The base setter runs first, so SelectedSpiroDevice already returns the new unit
                // when the checks and refresh calls below run.
                base.SelectedDevice = value;

                //This is a fix for removing Bluetooth type setting for a specific project from devices with fw-version so higher or equal to the version they started using it as a radioType
                if (SelectedSpiroDevice != null && !string.IsNullOrEmpty(SelectedSpiroDevice.SoftwareVersion) && SelectedSpiroDevice.SoftwareVersion.Contains("."))
                {
                    var versionComparison = 0;
                    // The text before the first dot is the device-specific prefix. A version that
                    // is empty or has no dot skips this check and leaves the row as it is.
                    var secondPartOfSoftwareIdentifier = SelectedSpiroDevice.SoftwareVersion.Substring(0, SelectedSpiroDevice.SoftwareVersion.IndexOf("."));
                    // The two prefixes "471" and "311" are compared against only the remainder
                    // after the dot. For example, "471.2.5" yields Version 2.5. Any other prefix
                    // parses the whole string, so "3.1.0" yields Version 3.1.0.
                    if (secondPartOfSoftwareIdentifier == "471" || secondPartOfSoftwareIdentifier == "311")
                    {
                        Version deviceSoftwareVersion = new Version(SelectedSpiroDevice.SoftwareVersion.Substring(SelectedSpiroDevice.SoftwareVersion.IndexOf(".") + 1));
                        // CompareTo returns a positive value or zero when the device version is
                        // equal to or newer than the unit's PrymeBlueAsRadioTypeVersion, and a
                        // negative value when it is older.
                        versionComparison = deviceSoftwareVersion.CompareTo(SelectedSpiroDevice.PrymeBlueAsRadioTypeVersion);
                    }
                    else
                    {
                        Version deviceSoftwareVersion = new Version(SelectedSpiroDevice.SoftwareVersion);
                        versionComparison = deviceSoftwareVersion.CompareTo(SelectedSpiroDevice.PrymeBlueAsRadioTypeVersion);
                    }

                    // Equal or newer versions hide both the Bluetooth type caption and its value,
                    // and older versions show them again. Because both branches set Visible,
                    // switching between units of different versions always leaves the rows in the
                    // right state.
                    if (versionComparison >= 0)
                    {
                        lblBluetoothType.Visible = false;
                        lblBluetoothTypeValue.Visible = false;
                    }
                    else
                    {
                        lblBluetoothType.Visible = true;
                        lblBluetoothTypeValue.Visible = true;
                    }

                }

                // DisplayDeviceName runs before the readout so the text box is filled while
                // _isConfiguringGui suppresses the change flag. EnableDeviceProperties runs last
                // because it overwrites readout values for uninitialized or unsupported
                // properties.
                DisplayDeviceName();
                UpdateSettingReadout();
                EnableFormOptions();
                EnableDeviceProperties();

            }
        }


        // Software update package.
        private LinkedList<AddressBlock> addressBlocks;
        // Software voice file update package.
        private LinkedList<VoiceBlock> voiceBlocks;
        // Software configuration file update package.
        private List<byte[]> _configurationCommands;
        /// <summary>
        /// Firmware package built by ParseFilePrepareUpdate. It is set to null at the start of each
        /// parse so DownloadSoftwareFile does nothing after a failed parse.
        /// </summary>
        private UpdatePackage updateSWPackage;
        /// <summary>
        /// Voice package built by ParseVoiceFileUpdate. It is cleared before each parse in the same
        /// way as the firmware package.
        /// </summary>
        private UpdatePackage updateVoicePackage;
        // A local reference to the last sending SpirocomDongle used to detect new downloads.
        private SpirocomDongle updatingDongle;

        
        /// <summary>
        /// Maps each property to its caption label, value label and display name. Only properties
        /// that have an entry here are recoloured by EnableDeviceProperties.
        /// </summary>
        private readonly Dictionary<SpirocomProperties, UpdateSpirocomFormProperty> _updateSpirocomFormPropertyDictionary;

        /// <summary>Set to true on MessageParameterNotSupported event. Then show warning in dialog box if a later received message is type acknowledge.</summary>
        private bool _paramNotSupportedEventReceived;

        /// <summary>Prevent event from being triggered when configuring gui components.</summary>
        private bool _isConfiguringGui;


        /// <summary>
        /// Builds the controls, prepares the empty state used by parsing and the name box, and
        /// fills the property map, which needs the label fields to already exist.
        /// </summary>
        public UpdateSpirocom()
        {
            InitializeComponent();
            // Forces the control and its child controls to be created now rather than when the
            // control is first shown.
            this.CreateControl();

            _paramNotSupportedEventReceived = false;
            _updateSpirocomFormPropertyDictionary = new Dictionary<SpirocomProperties, UpdateSpirocomFormProperty>();
            _configurationCommands = new List<byte[]>();

            // The handler is attached after InitializeComponent, so the designer's initial empty
            // text does not mark the device name as changed.
            tb_deviceName.TextChanged += tb_deviceName_TextChanged;

            CreateUpdateSpirocomPropertyDictionary();
        }

        /// <summary>
        /// Registers every property row that the settings box can colour. Each row pairs the
        /// property key with a display name and the caption and value labels created by the
        /// designer.
        /// </summary>
        private void CreateUpdateSpirocomPropertyDictionary()
        {
            _updateSpirocomFormPropertyDictionary.Add(SpirocomProperties.DeviceName, new UpdateSpirocomFormProperty(SpirocomProperties.DeviceName, "DeviceName", lblDeviceName, lblDeviceNameValue));
            _updateSpirocomFormPropertyDictionary.Add(SpirocomProperties.SerialNumber, new UpdateSpirocomFormProperty(SpirocomProperties.SerialNumber, "SerialNumber", lblSerialNumber, lblSerialNumberValue));
            _updateSpirocomFormPropertyDictionary.Add(SpirocomProperties.SwProtocol, new UpdateSpirocomFormProperty(SpirocomProperties.SwProtocol, "SwProtocol", lblSwProtocol, lblSwProtocolValue));
            _updateSpirocomFormPropertyDictionary.Add(SpirocomProperties.SwVersion, new UpdateSpirocomFormProperty(SpirocomProperties.SwVersion, "SwVersion", lblSwRevision, lblSwRevisionValue));
            _updateSpirocomFormPropertyDictionary.Add(SpirocomProperties.DeviceType, new UpdateSpirocomFormProperty(SpirocomProperties.DeviceType, "SwBuildType", lblSwBuildType, lblSwBuildTypeValue));
            _updateSpirocomFormPropertyDictionary.Add(SpirocomProperties.HwRevision, new UpdateSpirocomFormProperty(SpirocomProperties.HwRevision, "HwRevision", lblHwRevision, lblHwRevisionValue));
            _updateSpirocomFormPropertyDictionary.Add(SpirocomProperties.ConnectionType, new UpdateSpirocomFormProperty(SpirocomProperties.ConnectionType, "ConnectionTypeSetting", lblConnectionType, lblConnectionTypeValue));
            _updateSpirocomFormPropertyDictionary.Add(SpirocomProperties.BluetoothFwVersion, new UpdateSpirocomFormProperty(SpirocomProperties.BluetoothFwVersion, "Bluetooth FW Version", lblBtFwVersion, lblBtFwVersionValue));
            _updateSpirocomFormPropertyDictionary.Add(SpirocomProperties.LockedGroup, new UpdateSpirocomFormProperty(SpirocomProperties.LockedGroup, "LockedGroup", lblLockedGroup, lblLockedGroupValue));
            _updateSpirocomFormPropertyDictionary.Add(SpirocomProperties.MuteMic, new UpdateSpirocomFormProperty(SpirocomProperties.MuteMic, "MuteMic", lblMuteMic, lblMuteMicValue));
            _updateSpirocomFormPropertyDictionary.Add(SpirocomProperties.VpuSetting, new UpdateSpirocomFormProperty(SpirocomProperties.VpuSetting, "VpuSetting", lblVpu, lblVpuValue));
            _updateSpirocomFormPropertyDictionary.Add(SpirocomProperties.VpuAmpSetting, new UpdateSpirocomFormProperty(SpirocomProperties.VpuAmpSetting, "VpuAmpSetting", lblVpuAmp, lblVpuAmpValue));
            _updateSpirocomFormPropertyDictionary.Add(SpirocomProperties.RadioType, new UpdateSpirocomFormProperty(SpirocomProperties.RadioType, "RadioType", lblRadioType, lblRadioTypeValue));
            _updateSpirocomFormPropertyDictionary.Add(SpirocomProperties.TeamTalk, new UpdateSpirocomFormProperty(SpirocomProperties.TeamTalk, "TeamTalk", lblTeamTalk, lblTeamTalkValue));
            _updateSpirocomFormPropertyDictionary.Add(SpirocomProperties.BluetoothType, new UpdateSpirocomFormProperty(SpirocomProperties.BluetoothType, "BluetoothType", lblBluetoothType, lblBluetoothTypeValue));
            _updateSpirocomFormPropertyDictionary.Add(SpirocomProperties.CountrySelection, new UpdateSpirocomFormProperty(SpirocomProperties.CountrySelection, "CountrySelection", lblCountrySelection, lblCountrySelectionValue));
            _updateSpirocomFormPropertyDictionary.Add(SpirocomProperties.TurnOffTime, new UpdateSpirocomFormProperty(SpirocomProperties.TurnOffTime, "TurnOffTime", lblTurnOffTime, lblTurnOffTimeValue));
            // The display name for the leader group row is "SixteenToL1", matching the designer's
            // default caption text.
            _updateSpirocomFormPropertyDictionary.Add(SpirocomProperties.LeaderGroup, new UpdateSpirocomFormProperty(SpirocomProperties.LeaderGroup, "SixteenToL1", lblLeaderGroup, lblLeaderGroupValue));
            _updateSpirocomFormPropertyDictionary.Add(SpirocomProperties.VolumeControl, new UpdateSpirocomFormProperty(SpirocomProperties.VolumeControl, "VolumeControl", lblVolumeControl, lblVolumeControlValue));
        }

        /// <summary>
        /// Colours each mapped property row according to the unit's support status for it. An
        /// uninitialized property shows the "Uninitialized" string in crimson, and an unsupported
        /// one shows "NA" in dark grey. A supported property only turns black and keeps the value
        /// UpdateSettingReadout wrote.
        /// </summary>
        private void EnableDeviceProperties()
        {
            foreach (SpirocomProperties spirocomProperty in Enum.GetValues(typeof(SpirocomProperties)))
            {
                // Checks every enum value and skips those without a label row. It also skips all
                // values when no Spiro unit is selected.
                if (!_updateSpirocomFormPropertyDictionary.ContainsKey(spirocomProperty) || SelectedSpiroDevice == null)
                {
                    continue;
                }

                // With the unit known to be non-null here, this expression reduces to "not
                // UsesByteProtocol", so units on the string protocol are left uncoloured.
                if (!SelectedSpiroDevice?.UsesByteProtocol ?? false)
                {
                    continue;
                }

                switch (SelectedSpiroDevice.IsDevicePropertySupported(spirocomProperty))
                {
                    // Both the value text and the colour are replaced, so the readout value for
                    // this property is hidden until the status changes.
                    case DevicePropertyStatus.Uninitialized:
                        _updateSpirocomFormPropertyDictionary[spirocomProperty].LabelValue.Text = OptionManager.GetOptionFormString("Uninitialized");
                        _updateSpirocomFormPropertyDictionary[spirocomProperty].LabelValue.ForeColor = Color.Crimson;
                        _updateSpirocomFormPropertyDictionary[spirocomProperty].LabelName.ForeColor = Color.Crimson;
                        break;
                    case DevicePropertyStatus.NotSupported:
                        _updateSpirocomFormPropertyDictionary[spirocomProperty].LabelValue.Text = OptionManager.GetOptionFormString("NA");
                        _updateSpirocomFormPropertyDictionary[spirocomProperty].LabelValue.ForeColor = Color.DarkGray;
                        _updateSpirocomFormPropertyDictionary[spirocomProperty].LabelName.ForeColor = Color.DarkGray;
                        break;
                    case DevicePropertyStatus.Supported:
                        _updateSpirocomFormPropertyDictionary[spirocomProperty].LabelValue.ForeColor = Color.Black;
                        _updateSpirocomFormPropertyDictionary[spirocomProperty].LabelName.ForeColor = Color.Black;
                        break;
                    // Unknown status values leave the row exactly as it was.
                    default:
                        break;
                }
            }
        }

        /// <summary>
        /// Reapplies every localised caption and resets every value label to the "NA" string. If a
        /// unit is selected, it then runs the same refresh sequence as the SelectedDevice setter so
        /// the real values replace the placeholders.
        /// </summary>
        public override void LoadStrings()
        {
            // Update all texts in options form.
            grpbSoftwareUpdate.Text = OptionManager.GetOptionFormString("Softwareupdate");
            btnBrowseSoftware.Text = OptionManager.GetOptionFormString("BrowseSoftware");
            lblSoftwareUpdate.Text = OptionManager.GetOptionFormString("FileName");
            btnUpdateSoftware.Text = OptionManager.GetOptionFormString("Softwareupdate");
            grpbVoiceUpdate.Text = OptionManager.GetOptionFormString("VoiceFile");
            lblVoiceUpdate.Text = OptionManager.GetOptionFormString("FileName");
            btnSendVoice.Text = OptionManager.GetOptionFormString("UpdateVoiceFile");
            btnBrowseVoice.Text = OptionManager.GetOptionFormString("BrowseVoiceFile");
            lblConfiguration.Text = OptionManager.GetOptionFormString("FileName");
            grpbConfiguration.Text = OptionManager.GetOptionFormString("ConfigurationFile");
            btnLoadConfiguration.Text = OptionManager.GetOptionFormString("LoadConfiguration");
            btnBrowseConfiguration.Text = OptionManager.GetOptionFormString("BrowseConfiguration");
            grpBoxCurrentSpirocomSettings.Text = OptionManager.GetOptionFormString("SpirocomSettings");

            lblBtFwVersionValue.Text = OptionManager.GetOptionFormString("NA");
            lblBtFwVersion.Text = OptionManager.GetOptionFormString("BluetothSoftwareVersion");
            lblVpuAmpValue.Text = OptionManager.GetOptionFormString("NA");
            lblVpuAmp.Text = OptionManager.GetOptionFormString("VpuAmpLevel");
            lblMuteMic.Text = OptionManager.GetOptionFormString("MuteMic");
            lblMuteMicValue.Text = OptionManager.GetOptionFormString("NA");
            lblLockedGroup.Text = OptionManager.GetOptionFormString("LockedGroup");
            lblLockedGroupValue.Text = OptionManager.GetOptionFormString("NA");
            lblVpuValue.Text = OptionManager.GetOptionFormString("NA");

            lblConnectionType.Text = OptionManager.GetOptionFormString("ConnectionType");
            lblHwRevisionValue.Text = OptionManager.GetOptionFormString("NA");
            lblSwBuildType.Text = OptionManager.GetOptionFormString("SoftwareBuildType");
            lblSwProtocolValue.Text = OptionManager.GetOptionFormString("NA");
            lblSwRevisionValue.Text = OptionManager.GetOptionFormString("NA");
            lblSerialNumberValue.Text = OptionManager.GetOptionFormString("NA");
            lblConnectionTypeValue.Text = OptionManager.GetOptionFormString("NA");
            lblVpu.Text = OptionManager.GetOptionFormString("VPU");

            lblHwRevision.Text = OptionManager.GetOptionFormString("HardwareRevision");
            lblSwBuildTypeValue.Text = OptionManager.GetOptionFormString("NA");
            lblSwRevision.Text = OptionManager.GetOptionFormString("SoftwareRevision");
            lblSwProtocol.Text = OptionManager.GetOptionFormString("SoftwareProtocol");
            lblSerialNumber.Text = OptionManager.GetOptionFormString("Serialnumber");
            lblDeviceName.Text = OptionManager.GetOptionFormString("DeviceName");
            lblDeviceNameValue.Text = OptionManager.GetOptionFormString("NA");

            lblTeamTalk.Text = OptionManager.GetOptionFormString("TeamTalk");
            lblTeamTalkValue.Text = OptionManager.GetOptionFormString("NA");
            lblRadioType.Text = OptionManager.GetOptionFormString("RadioType");
            lblRadioTypeValue.Text = OptionManager.GetOptionFormString("NA");
            lblBluetoothType.Text = OptionManager.GetOptionFormString("BluetoothType");
            lblBluetoothTypeValue.Text = OptionManager.GetOptionFormString("NA");
            lblCountrySelection.Text = OptionManager.GetOptionFormString("CountrySelection");
            lblCountrySelectionValue.Text = OptionManager.GetOptionFormString("NA");
            lblTurnOffTime.Text = OptionManager.GetOptionFormString("TurnOffTime");
            lblTurnOffTimeValue.Text = OptionManager.GetOptionFormString("NA");
            deviceNameGrpBox.Text = OptionManager.GetOptionFormString("DeviceName");
            btnSaveAndRestart.Text = OptionManager.GetOptionFormString("SaveRestartDevice");
            lblLeaderGroup.Text = OptionManager.GetOptionFormString("LeaderGroup");
            lblLeaderGroupValue.Text = OptionManager.GetOptionFormString("NA");
            lblVolumeControl.Text = OptionManager.GetOptionFormString("VolumeControl");
            lblVolumeControlValue.Text = OptionManager.GetOptionFormString("NA");

            if (SelectedSpiroDevice != null)
            {
                DisplayDeviceName();
                UpdateSettingReadout();
                EnableFormOptions();
                EnableDeviceProperties();
            }
        }

        /// <summary>
        /// With a unit selected, the request goes to the options form returned by GetOptionsForm
        /// and is skipped if that returns null. Without a unit, this control's own
        /// EnableCommunicationButtons is used, which itself does nothing when no device is
        /// selected.
        /// </summary>
        private void EnableDisableButtons(bool input)
        {
            if (SelectedSpiroDevice != null)
                GetOptionsForm()?.EnableCommunicationButtons(input);
            else
                EnableCommunicationButtons(input);
        }

        /// <summary>
        /// Runs the group-box enabling through Invoker.Gui so it is applied on the control's GUI
        /// thread.
        /// </summary>
        private void EnableFormOptions()
        {
            Invoker.Gui(this, EnableAllUpdateOptionsForSpirocomDevices);
        }

        /// <summary>
        /// Fills each value label by passing a setting key to ConvertSettingsToText. Byte-protocol
        /// units get real values, while string-protocol units get "NA" everywhere. With no unit
        /// selected, nothing changes.
        /// </summary>
        private void UpdateSettingReadout()
        {
            if (SelectedSpiroDevice != null)
            {
                if (SelectedSpiroDevice.UsesByteProtocol)
                {
                    // These keys differ from the display names in the property map. For example,
                    // "LockedGroupSetting" is used here where the map uses "LockedGroup". The
                    // turn-off time value is not refreshed here, so it keeps whatever text it last
                    // had.
                    lblDeviceNameValue.Text = SelectedSpiroDevice.ConvertSettingsToText("DeviceName");
                    lblSerialNumberValue.Text = SelectedSpiroDevice.ConvertSettingsToText("SerialNumber");
                    lblSwProtocolValue.Text = SelectedSpiroDevice.ConvertSettingsToText("SwProtocol");
                    lblSwRevisionValue.Text = SelectedSpiroDevice.ConvertSettingsToText("SwVersion");
                    lblSwBuildTypeValue.Text = SelectedSpiroDevice.ConvertSettingsToText("DeviceType");
                    lblHwRevisionValue.Text = SelectedSpiroDevice.ConvertSettingsToText("HwRevision");
                    lblConnectionTypeValue.Text = SelectedSpiroDevice.ConvertSettingsToText("ConnectionTypeSetting");
                    lblBtFwVersionValue.Text = SelectedSpiroDevice.ConvertSettingsToText("BluetoothFwVersion");
                    lblLockedGroupValue.Text = SelectedSpiroDevice.ConvertSettingsToText("LockedGroupSetting");
                    lblMuteMicValue.Text = SelectedSpiroDevice.ConvertSettingsToText("MuteMicSetting");
                    lblVpuValue.Text = SelectedSpiroDevice.ConvertSettingsToText("VpuSetting");
                    lblVpuAmpValue.Text = SelectedSpiroDevice.ConvertSettingsToText("VpuAmpSetting");
                    lblTeamTalkValue.Text = SelectedSpiroDevice.ConvertSettingsToText("TeamTalkSetting");
                    lblRadioTypeValue.Text = SelectedSpiroDevice.ConvertSettingsToText("RadioTypeSetting");
                    lblBluetoothTypeValue.Text = SelectedSpiroDevice.ConvertSettingsToText("BluetoothTypeSetting");
                    lblCountrySelectionValue.Text = SelectedSpiroDevice.ConvertSettingsToText("CountrySelectionSetting");
                    lblLeaderGroupValue.Text = SelectedSpiroDevice.ConvertSettingsToText("LeaderGroupSetting");
                    lblVolumeControlValue.Text = SelectedSpiroDevice.ConvertSettingsToText("VolumeControlSetting");
                }
                else
                {
                    lblDeviceNameValue.Text = OptionManager.GetOptionFormString("NA");
                    lblSerialNumberValue.Text = OptionManager.GetOptionFormString("NA");
                    lblSwProtocolValue.Text = OptionManager.GetOptionFormString("NA");
                    lblSwRevisionValue.Text = OptionManager.GetOptionFormString("NA");
                    lblSwBuildTypeValue.Text = OptionManager.GetOptionFormString("NA");
                    lblHwRevisionValue.Text = OptionManager.GetOptionFormString("NA");
                    lblConnectionTypeValue.Text = OptionManager.GetOptionFormString("NA");
                    lblBtFwVersionValue.Text = OptionManager.GetOptionFormString("NA");
                    lblLockedGroupValue.Text = OptionManager.GetOptionFormString("NA");
                    lblMuteMicValue.Text = OptionManager.GetOptionFormString("NA");
                    lblVpuValue.Text = OptionManager.GetOptionFormString("NA");
                    lblVpuAmpValue.Text = OptionManager.GetOptionFormString("NA");
                    lblTeamTalkValue.Text = OptionManager.GetOptionFormString("NA");
                    lblRadioTypeValue.Text = OptionManager.GetOptionFormString("NA");
                    lblBluetoothTypeValue.Text = OptionManager.GetOptionFormString("NA");
                    lblCountrySelectionValue.Text = OptionManager.GetOptionFormString("NA");
                    lblLeaderGroupValue.Text = OptionManager.GetOptionFormString("NA");
                    lblVolumeControlValue.Text = OptionManager.GetOptionFormString("NA");
                }
            }
        }

        /// <summary>
        /// Enables the group boxes to match the unit's protocol and records that protocol in the
        /// static SpirocomDongle.MiwiUnitProtocol. With no Spiro unit selected, neither branch runs
        /// and both the boxes and the static value stay as they were.
        /// </summary>
        private void EnableAllUpdateOptionsForSpirocomDevices()
        {
            if (SelectedSpiroDevice?.UsesByteProtocol ?? false)
            {
                grpbSoftwareUpdate.Enabled = true;
                grpbConfiguration.Enabled = true;
                grpbVoiceUpdate.Enabled = true;
                grpBoxCurrentSpirocomSettings.Enabled = true;
                deviceNameGrpBox.Enabled = true;


                // This static value is shared beyond this control. CheckSoftwareVersionCountry
                // reads it to decide whether to check for a country mismatch.
                SpirocomDongle.MiwiUnitProtocol = MiwiUnitProtocolType.ByteProtocol;
            }

            // The comparison with false is needed because a null unit yields null, which must not
            // enter this branch.
            if (SelectedSpiroDevice?.UsesByteProtocol == false)
            {

                grpbSoftwareUpdate.Enabled = false;
                // String-protocol units keep only the voice file group enabled. Firmware,
                // configuration, settings readout and device naming are all disabled.
                grpbVoiceUpdate.Enabled = true;
                grpBoxCurrentSpirocomSettings.Enabled = false;
                grpbConfiguration.Enabled = false;
                deviceNameGrpBox.Enabled = false;

                SpirocomDongle.MiwiUnitProtocol = MiwiUnitProtocolType.StringProtocol;

            }
        }


        /// <summary>
        /// Applies the request on the GUI thread. A busy device forces every button off whatever
        /// enable asks for, and with no device selected nothing changes at all.
        /// </summary>
        public override void EnableCommunicationButtons(bool enable)
        {
            Action representation = (() =>
            {
                if (SelectedDevice != null)
                {
                    if (!SelectedDevice.IsBusy)
                    {
                        btnBrowseSoftware.Enabled = enable;
                        btnBrowseVoice.Enabled = enable;
                        btnBrowseConfiguration.Enabled = enable;
                        btnUpdateSoftware.Enabled = enable;
                        btnSendVoice.Enabled = enable;
                        btnLoadConfiguration.Enabled = enable;
                        btnSaveAndRestart.Enabled = enable;
                    }
                    else
                    {
                        btnBrowseSoftware.Enabled = false;
                        btnBrowseVoice.Enabled = false;
                        btnBrowseConfiguration.Enabled = false;
                        btnUpdateSoftware.Enabled = false;
                        btnSendVoice.Enabled = false;
                        btnLoadConfiguration.Enabled = false;
                        btnSaveAndRestart.Enabled = false;
                    }
                }
            });

            Invoker.Gui(this, representation);
        }

        /// <summary>
        /// Shows the unit's name in the text box, or clears and disables the name group for other
        /// units. _isConfiguringGui is raised around the update so tb_deviceName_TextChanged does
        /// not flag the name as edited.
        /// </summary>
        private void DisplayDeviceName()
        {
            _isConfiguringGui = true;

            if (SelectedSpiroDevice?.UsesByteProtocol ?? false)
            {
                Action representation = (() =>
                {
                    tb_deviceName.Text = SelectedSpiroDevice.DeviceName;
                });

                Invoker.Gui(this, representation);
            }
            else
            {
                Action representation = (() =>
                {
                    tb_deviceName.Clear();
                    deviceNameGrpBox.Enabled = false;
                });

                Invoker.Gui(this, representation);
            }

            _isConfiguringGui = false;
        }

        /// <summary>
        /// Builds the zero-terminated name payload. The caller's bytes are used only when the text
        /// box is non-empty and passes IsDeviceNameAscii. For example, "Team A" becomes 54 65 61 6D
        /// 20 41 00. An empty box or an invalid name sends "Spirocom" plus the terminator instead.
        /// </summary>
        private byte[] CreateDeviceName(byte[] deviceNameInput)
        {
            List<byte> deviceNameByteList = new List<byte>();
            // Encoding.ASCII replaces characters it cannot encode with '?'. For example, "Blå"
            // becomes "Bl?", which is offered to the user as a replacement.
            var convertedDeviceName = Encoding.ASCII.GetString(Encoding.ASCII.GetBytes(tb_deviceName.Text));

            if (!String.IsNullOrEmpty(tb_deviceName.Text))
            {
                if (IsDeviceNameAscii(tb_deviceName.Text))
                {
                    deviceNameByteList.AddRange(deviceNameInput);
                    deviceNameByteList.Add(0);
                    tb_deviceName.ForeColor = Color.Black;
                }
                else
                {
                    // The fallback name is used even if the user accepts the replacement text
                    // below. The replacement only changes the text box for the next save.
                    deviceNameByteList.AddRange(Encoding.ASCII.GetBytes("Spirocom"));
                    deviceNameByteList.Add(0);
                    tb_deviceName.ForeColor = Color.Crimson;
                    // The message box shows the localised warning followed by the converted name
                    // on a new line. Only an OK result copies that converted name into the text
                    // box.
                    var result = LordaDexMessageBox.Show(OptionManager.GetOptionFormString("SpirocomInvalidDeviceName") + " ? \n" + convertedDeviceName, false);
                    if (result == DialogResult.OK)
                    {
                        tb_deviceName.Text = convertedDeviceName;
                    }
                }
            }
            else
            {
                deviceNameByteList.AddRange(Encoding.ASCII.GetBytes("Spirocom"));
                deviceNameByteList.Add(0);
            }
            return deviceNameByteList.ToArray();
        }

        /// <summary>
        /// Returns true only if every character's low byte is printable, from 0x20 (space) through
        /// 0x7E ('~'). An empty string returns true because the loop never runs.
        /// </summary>
        private bool IsDeviceNameAscii(string name)
        {
            bool result = true;

            foreach (var character in name.ToArray())
            {
                var charAsciiValue = (byte)character;

                // Not Acsii if outside span: 0x20 (Space) - 0x7E (~)
                if (charAsciiValue < 0x20 || charAsciiValue > 0x7E)
                {
                    result = false;
                    break;
                }
            }
            return result;
        }

        /// <summary>
        /// Treats an uninitialized property as supported. Only an explicit NotSupported status
        /// returns false.
        /// </summary>
        private bool DeviceSupportsProperty(SpirocomProperties property)
        {
            if (SelectedSpiroDevice.IsDevicePropertySupported(property) != DevicePropertyStatus.NotSupported)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Sends the new device name, when the unit supports it, followed by one fixed command
        /// message. It starts the transfer with buttons disabled and unsupported-property logging
        /// on. Units not on the byte protocol get nothing.
        /// </summary>
        private void SaveAndRestartDevice()
        {
            if (SelectedSpiroDevice?.UsesByteProtocol ?? false)
            {
                List<Message> messageList = new List<Message>();
                
                if (DeviceSupportsProperty(SpirocomProperties.DeviceName))
                {
                    // The name message's payload comes from CreateDeviceName, which may replace
                    // the typed name with "Spirocom" and show a dialog before the send starts.
                    messageList.Add(SpiroMessages.CreateSpiroRadioTxMessage(SelectedSpiroDevice, SpiroMessages.CreateSpiroCommand(new byte[] { 0x00, 0x06, 0x00 }), CreateDeviceName(System.Text.Encoding.ASCII.GetBytes(tb_deviceName.Text))));
                }

                // This fixed command is always the last message in the list, so it is sent after
                // the optional name change.
                messageList.Add(SpiroMessages.CreateSpiroRadioTxMessage(SelectedSpiroDevice, SpiroMessages.CreateSpiroCommand(new byte[] { 0x03, 0x00, 0x00 }), (byte)0x00));

                // The three strings are the failure, success and not-supported texts that the
                // sender passes back through its events.
                SpiroMessageListDataSender messageListSender = new SpiroMessageListDataSender(SelectedSpiroDevice, messageList, OptionManager.GetOptionFormString("FailedSettingsChange"), OptionManager.GetOptionFormString("RestartingChangedSettings"), OptionManager.GetOptionFormString("ConfigNotSupported"));
                messageListSender.MsgListSendFail += update_MsgListSendFail;
                messageListSender.MsgListSendReply += update_MsgListSendReply;
                messageListSender.MsgListSendSuccess += update_MsgListSendSuccess;
                // Subscribing here lets update_MsgListSendParamNotSupported set the warning flag,
                // which is cleared again by the success or failure handler.
                messageListSender.MsgListSendParamNotSupported += update_MsgListSendParamNotSupported;

                GetOptionsForm()?.EnableCommunicationButtons(false);
                SelectedSpiroDevice?.EnableUnsupportedPropertyLog(true);

                Interaction.SetStatusText(OptionManager.GetOptionFormString("ChangingSettings"));
                // The progress bar starts at the message count, which is 1 or 2 depending on
                // whether the name message was included.
                Interaction.SetProgressBarStartValues(messageList.Count);

                messageListSender.StartTransmission();
            }
        }

        /// <summary>
        /// Public way to open the dialog and load a configuration file in one step. Nothing happens
        /// if the dialog is cancelled.
        /// </summary>
        public void OpenConfigurationFile()
        {
            string fileNamePath;
            if (FileToParseSelected(FileType.ConfigurationFile, out fileNamePath))
            {
                LoadConfigurationFile(fileNamePath);
            }
        }

        /// <summary>
        /// Sends a configuration file only after it exists and parses into at least one command. If
        /// the unit has unsaved setting changes, the user must confirm before anything is sent. A
        /// missing file shows a message box, and a declined confirmation sets a failed status
        /// instead.
        /// </summary>
        private void LoadConfigurationFile(string filePath)
        {
            if (File.Exists(filePath))
            {
                if (ConfigurationFileParsingOk(filePath))
                {
                    // This condition is true when no unit is selected or when the unit reports no
                    // unsaved changes.
                    if ((SelectedSpiroDevice != null && !SelectedSpiroDevice.AnySettingsChanged) || SelectedSpiroDevice == null)
                    {
                        DownloadConfigurationFile();
                    }
                    else
                    {
                        // The warning lists the unit's pending changes, taken from
                        // GetMessageForDeviceSettingsChanged, after the localised text.
                        var result = LordaDexMessageBox.Show(OptionManager.GetOptionFormString("WarningUnsavedChanges") + SelectedSpiroDevice?.GetMessageForDeviceSettingsChanged(), OptionManager.GetOptionFormString("LoadConfiguration"), MessageBoxButtons.YesNo, MessageBoxIcon.Warning);
                        if (result == DialogResult.Yes)
                        {
                            DownloadConfigurationFile();
                        }
                        else
                        {
                            Interaction.SetStatusFailed(OptionManager.GetOptionFormString("LoadConfigurationCanceled"));
                        }
                    }
                }
            }
            else
            {
                LordaDexMessageBox.Show(OptionManager.GetOptionFormString("PleaseSelectAValidConfigurationFile"), false);
            }
        }

        /// <summary>
        /// Shows an open-file dialog set up for the given file type. It returns true with the
        /// chosen path on OK, and false with a null path otherwise.
        /// </summary>
        private bool FileToParseSelected(FileType fileType, out string filePath)
        {
            bool result = false;
            filePath = null;
            OpenFileDialog openFileDialog = new OpenFileDialog();

            switch (fileType)
            {
                case FileType.FirmwareFile:
                    openFileDialog.DefaultExt = ".txt";
                    openFileDialog.Filter = OptionManager.GetOptionFormString("SoftwareFiles") + " (*.txt)|*.txt";
                    openFileDialog.Title = OptionManager.GetOptionFormString("BrowseSoftwareFile");
                    if (openFileDialog.ShowDialog() == DialogResult.OK)
                    {
                        result = true;
                        filePath = openFileDialog.FileName;
                    }
                    break;
                case FileType.VoiceFile:
                    openFileDialog.DefaultExt = ".vce";
                    openFileDialog.Filter = OptionManager.GetOptionFormString("VoiceFiles") + " (*.vce)|*.vce";
                    openFileDialog.Title = OptionManager.GetOptionFormString("BrowseVoiceFile");
                    if (openFileDialog.ShowDialog() == DialogResult.OK)
                    {
                        result = true;
                        filePath = openFileDialog.FileName;
                    }
                    break;
                case FileType.ConfigurationFile:
                    openFileDialog.DefaultExt = ".inmsp";
                    // The filter pattern "*.inmsp*" also matches extensions that only start with
                    // "inmsp".
                    openFileDialog.Filter = OptionManager.GetOptionFormString("LordaDexSettingConfiguration") + " (*.inmsp)|*.inmsp*";
                    openFileDialog.Title = OptionManager.GetOptionFormString("BrowseConfigurationFile");
                    if (openFileDialog.ShowDialog() == DialogResult.OK)
                    {
                        result = true;
                        filePath = openFileDialog.FileName;
                    }
                    break;
            }
            return result;
        }

        /// <summary>
        /// Reads and parses a firmware file and mirrors its path into the firmware text box. It
        /// returns false, after a message box, if reading or parsing throws.
        /// </summary>
        private bool FwFileParsingOk(string fileNamePath)
        {
            bool fileOk = false;
            try
            {
                // Clearing the package first means a failed parse cannot leave an older package
                // behind for DownloadSoftwareFile to send.
                updateSWPackage = null;
                string selectedFile = fileNamePath;
                txtSoftwareUpdate.Text = selectedFile;
                // The name is the text after the last backslash, or the whole path if there is
                // none. ParseFilePrepareUpdate uses it in the package description, and the country
                // check uses it too.
                string selectedFileName = selectedFile.Substring(selectedFile.LastIndexOf("\\") + 1);
                string selectedFileContent = File.ReadAllText(selectedFile);
                ParseFilePrepareUpdate(selectedFileName, selectedFileContent);
                fileOk = true;

                Interaction.Clear();
                Interaction.SetStatusText(OptionManager.GetOptionFormString("SoftwareFileLoaded"));

                // Runs only after a successful parse, and handles its own exceptions, so it cannot
                // turn a good file into a failed one.
                CheckSoftwareVersionCountry(selectedFileName);
            }
            catch (Exception)
            {
                LordaDexMessageBox.Show(OptionManager.GetOptionFormString("PleaseSelectAValidSoftwareFile"), false);
                fileOk = false;
            }

            return fileOk;
        }

        /// <summary>
        /// Warns when a firmware file name contains "471" or "311" as a separate token but the
        /// selected device's major version number differs. For example, the device version
        /// "471.2.5" has major 471, and the name "Spiro_311-v2.txt" splits into Spiro, 311, v2 and
        /// txt, which shows the _US warning.
        /// </summary>
        private void CheckSoftwareVersionCountry(string filename)
        {
            // popup warning when switching software version between 471 and 311
            try
            {
                // The check runs only while the static protocol is ByteProtocol, which
                // EnableAllUpdateOptionsForSpirocomDevices sets when a byte-protocol unit is
                // selected.
                if (SpirocomDongle.MiwiUnitProtocol == MiwiUnitProtocolType.ByteProtocol)
                {
                    if (string.IsNullOrEmpty(SelectedDevice.SoftwareVersion))
                    {
                        Console.WriteLine("Selected device software version is null or empty");
                        return;
                    }
                    var version = new Version(SelectedDevice.SoftwareVersion);
                    string deviceSpecificPart = version.Major.ToString();

                    if (string.IsNullOrEmpty(filename))
                    {
                        Console.WriteLine("Software update filename is null or empty");
                        return;
                    }
                    // Splitting on underscore, hyphen, dot and space means "471" must appear as a
                    // whole token. A name like "v4711" does not match.
                    string[] words = filename.Split(new char[] { '_', '-', '.', ' ' }, StringSplitOptions.RemoveEmptyEntries);
                    if (words != null && words.Length > 0)
                    {
                        if (words.Contains("471") || words.Contains("311"))
                        {
                            if (words.Contains("471") && deviceSpecificPart != "471")
                            {
                                LordaDexMessageBox.Show(OptionManager.GetOptionFormString("SoftwareUploadCountryWarning_EU"), false);
                            }
                            else if (words.Contains("311") && deviceSpecificPart != "311")
                            {
                                LordaDexMessageBox.Show(OptionManager.GetOptionFormString("SoftwareUploadCountryWarning_US"), false);
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Any exception here, such as a device version that does not parse, is shown in a
                // message box together with its stack trace.
                LordaDexMessageBox.Show(ex.Message + System.Environment.NewLine + ex.StackTrace, true);
            }
        }

        /// <summary>
        /// Sends the parsed firmware package. It stops polling on the active dongle, records that
        /// dongle for progress reporting, marks the unit busy and starts the transfer. If no
        /// package was prepared, it returns at once.
        /// </summary>
        private void DownloadSoftwareFile()
        {
            if (updateSWPackage == null)
            {
                return;
            }

            // The dongle is stored in updatingDongle before sending, because the reply handler
            // only reports progress for the dongle stored there.
            SpirocomDongle activeDongle = MiMDIParent.GetSpirocomDongle();
            updatingDongle = activeDongle;
            activeDongle.IsPolling = false;

            List<Message> updateSWListMessages = new List<Message>();

            if (SelectedSpiroDevice?.UsesByteProtocol ?? false)
            {
                // Byte-protocol units get one fixed command message ahead of the firmware packets.
                updateSWListMessages.Add(SpiroMessages.CreateSpiroRadioTxMessage(SelectedSpiroDevice, SpiroMessages.CreateSpiroCommand(new byte[] { 0x02, 0x00, 0x00 }), (byte)0x00));
            }

            // Add all packages from the loaded update file.
            updateSWListMessages.AddRange(SpiroMessages.CreateMsgListFromUploadPackage(updateSWPackage, activeDongle));
            SpiroMessageListDataSender messageListDataSender = new SpiroMessageListDataSender(SelectedSpiroDevice, updateSWListMessages, OptionManager.GetOptionFormString("SoftwareUploadFailed"), OptionManager.GetOptionFormString("SoftwareUploadComplete"), OptionManager.GetOptionFormString("ConfigNotSupported"));
            // Connect events.
            messageListDataSender.MsgListSendFail += update_MsgListSendFail;
            messageListDataSender.MsgListSendReply += update_MsgListSendReply;
            messageListDataSender.MsgListSendSuccess += update_MsgListSendSuccess;

            Interaction.SetStatusText(OptionManager.GetOptionFormString("UploadingSoftware"));
            // The progress bar starts from the package's packet count, not from the size of the
            // message list.
            Interaction.SetProgressBarStartValues(updateSWPackage.Packets.Count);

            EnableDisableButtons(false);
            if (SelectedSpiroDevice != null)
            {
                SelectedSpiroDevice.IsBusy = true;
            }
            // Start transmission.
            messageListDataSender.StartTransmission();
        }

        /// <summary>
        /// Turns the firmware file text into a numbered packet list. Each address block is named
        /// under the sequence number of its first packet, and a firmware end packet is added last.
        /// </summary>
        private void ParseFilePrepareUpdate(string fileName, string fileContent)
        {
            // Generate address blocks that incorporates maximum number of bytes in each element block.
            addressBlocks = FirmwareFileParser.Parse(fileContent);

            // Create update package used for generating messages. 
            string str = OptionManager.GetOptionFormString("FirmwareFile") + " " + fileName + " " + OptionManager.GetOptionFormString("isPreparedForUpdate");
            updateSWPackage = new UpdatePackage(str);

            // Sequence numbers run on across all blocks. If the first element block yields 3
            // packets numbered from 0, the next element block starts at 3.
            int pktSeqNr = 0;
            // Go through all address blocks.
            foreach (AddressBlock block in addressBlocks)
            {
                // Get starting address of the first element block.
                int startAddress = block.ElementBlocks.ElementAt(0).StartAddress;
                // Use texts from options form in this step.
                string format = OptionManager.GetOptionFormString("AddressBlock") + ": " + Utility.ByteArrayToHexString(BitConverter.GetBytes(startAddress));
                // The block name shows the start address of its first element block, converted to
                // hex from BitConverter's bytes, which follow the machine's byte order.
                updateSWPackage.addNameOfBlock(pktSeqNr, string.Format(format));

                foreach (AddressElementBlock elementBlock in block.ElementBlocks)
                {
                    // Prepare multiple data packages.
                    LinkedList<byte[]> packets = SpiroCommunication.CreateFirmwareDataPackets((ushort)pktSeqNr, elementBlock.ElementsAsArray);
                    // Add to packages to update package.
                    updateSWPackage.addPackets(packets);
                    // Update sequence number for next element.
                    pktSeqNr += packets.Count;  // increment as count (instead of count-1), next package has a new fresh nr.
                }
            }

            // Finish up by adding the FirmwareEnd package.
            byte[] packet = SpiroCommunication.CreateFirmwareEndPacket();
            updateSWPackage.addPacket(packet);
            // Listeners are notified only after the end packet is added, so they receive the
            // complete package.
            prepareFirmwareUpdateEvent?.Invoke(updateSWPackage);
        }

        /// <summary>
        /// Sends the parsed voice package in the same way as DownloadSoftwareFile, with its own
        /// fixed command message first for byte-protocol units. It returns at once if no package
        /// was prepared.
        /// </summary>
        private void DownloadVoiceFile()
        {
            if (updateVoicePackage == null)
            {
                return;
            }

            SpirocomDongle activeDongle = MiMDIParent.GetSpirocomDongle();
            updatingDongle = activeDongle;
            activeDongle.IsPolling = false;

            List<Message> updateVoiceListMessages = new List<Message>();
            if (SelectedSpiroDevice?.UsesByteProtocol ?? false)
            {
                updateVoiceListMessages.Add(SpiroMessages.CreateSpiroRadioTxMessage(SelectedSpiroDevice, SpiroMessages.CreateSpiroCommand(new byte[] { 0x02, 0x01, 0x00 }), (byte)0x00));
            }

            // Add all packages from the loaded update file.
            updateVoiceListMessages.AddRange(SpiroMessages.CreateMsgListFromUploadPackage(updateVoicePackage, activeDongle));
            SpiroMessageListDataSender messageListDataSender = new SpiroMessageListDataSender(SelectedSpiroDevice, updateVoiceListMessages, OptionManager.GetOptionFormString("failedVoiceUpdate"), OptionManager.GetOptionFormString("successfullVoiceUpdate"), OptionManager.GetOptionFormString("ConfigNotSupported"));
            // Connect events.
            messageListDataSender.MsgListSendFail += update_MsgListSendFail;
            messageListDataSender.MsgListSendReply += update_MsgListSendReply;
            messageListDataSender.MsgListSendSuccess += update_MsgListSendSuccess;

            Interaction.SetStatusText(OptionManager.GetOptionFormString("UploadingVoiceFileToUnit"));
            Interaction.SetProgressBarStartValues(updateVoicePackage.Packets.Count);

            EnableDisableButtons(false);
            if (SelectedSpiroDevice != null)
                SelectedSpiroDevice.IsBusy = true;

            // Start transmission.
            messageListDataSender.StartTransmission();
        }

        /// <summary>
        /// Reads and parses a voice file and mirrors its path into the voice text box. It returns
        /// false after showing a message box if reading or parsing throws, and the package stays
        /// null in that case.
        /// </summary>
        private bool VoiceFileParsingOk(string fileNamePath)
        {
            bool fileOk = false;
            updateVoicePackage = null;
            try
            {
                string selectedFile = fileNamePath;
                txtVoiceFilePath.Text = selectedFile;
                string selectedFileName = selectedFile.Substring(selectedFile.LastIndexOf("\\") + 1);
                string selectedFileContent = File.ReadAllText(selectedFile);
                ParseVoiceFileUpdate(selectedFileName, selectedFileContent);
                fileOk = true;
                Interaction.Clear();
                Interaction.SetStatusText(OptionManager.GetOptionFormString("VoiceFileLoaded"));

            }
            catch (Exception)
            {
                LordaDexMessageBox.Show(OptionManager.GetOptionFormString("PleaseSelectAValidVoiceFile"), false);
            }
            return fileOk;
        }

        /// <summary>
        /// Builds the voice package: the size packets first, then one numbered data packet per
        /// voice element block, then a voice end packet.
        /// </summary>
        private void ParseVoiceFileUpdate(string fileName, string fileContent)
        {
            // Generate voice element blocks that incorporates maximum number of bytes in each element block.
            voiceBlocks = VoiceFileParser.Parse(fileContent);

            // Get the amount of voice elements inside the voice blocks.
            int amountOfVoices = 0;
            int amountOfVoiceElements = 0;
            foreach (VoiceBlock block in voiceBlocks)
            {
                amountOfVoices += block.Size;
                amountOfVoiceElements += block.VoiceElementBlocks.Count;
            }

            // Create update package used for generating messages.
            string str = OptionManager.GetOptionFormString("VoiceFile") + " " + fileName + " " + OptionManager.GetOptionFormString("isPreparedForUpdate");
            updateVoicePackage = new UpdatePackage(str);

            // Create the first message with the sizes of the files.
            LinkedList<int> voiceSizes = new LinkedList<int>();
            // One size is queued per voice block, in file order, so the size packets list the
            // blocks in the same order the data packets follow.
            foreach (VoiceBlock block in voiceBlocks)
            {
                voiceSizes.AddLast(block.Size);
            }
            LinkedList<byte[]> sizePackets = SpiroCommunication.CreateVoiceSizePackets(voiceSizes);
            updateVoicePackage.addPackets(sizePackets);

            // Data packets start at 2. For example, voice blocks with 3 and 2 element blocks give
            // packets 2 to 4, with the first block's name stored at 2, and packets 5 and 6, with
            // the second block's name stored at 5.
            ushort pktSeqNr = 2; // Starting at 2 because 0 and 1 packets are special in the SPIROCOM protocol.

            // Go through all voice blocks.
            foreach (VoiceBlock block in voiceBlocks)
            {
                updateVoicePackage.addNameOfBlock((int)pktSeqNr, block.Sound);
                // Go through all voice sub blocks.
                foreach (VoiceElementBlock elementBlock in block.VoiceElementBlocks)
                {
                    byte[] packet = SpiroCommunication.CreateVoiceDataPacket(pktSeqNr, elementBlock.ElementsAsBytes);
                    updateVoicePackage.addPacket(packet);

                    pktSeqNr++;
                }
            }

            // Finish up by adding the VoiceEnd package.
            byte[] voicePacket = SpiroCommunication.CreateVoiceEndPacket();
            updateVoicePackage.addPacket(voicePacket);
        }

        /// <summary>
        /// Collects the text of every Message element in the XML file as a reversed byte array. It
        /// returns true only if at least one message was found, and shows a message box on an empty
        /// or unreadable file.
        /// </summary>
        private bool ConfigurationFileParsingOk(string fileNamePath)
        {
            bool fileOk = false;
            try
            {
                // The list is cleared first, so a failed or empty parse never sends commands from
                // an earlier file.
                _configurationCommands.Clear();

                string selectedFile = fileNamePath;
                txtConfiguration.Text = selectedFile;

                // Start read XML file
                XmlTextReader reader = new XmlTextReader(selectedFile);
                // DTDs are ignored and no resolver is set, so the reader does not fetch external
                // resources while parsing.
                reader.DtdProcessing = DtdProcessing.Ignore;
                reader.XmlResolver = null;
                while (reader.Read())
                {
                    // ReadInnerXml moves the reader past the element it consumed. The inner loop
                    // therefore keeps reading for as long as the next node is also a Message
                    // element.
                    while (reader.Name == "Message")
                    {
                        // Convert from Hex string to byte array
                        byte[] outArray = Utility.convertHexStringToByteArray(reader.ReadInnerXml());
                        // Reverse it do be able to send in correct order
                        Array.Reverse(outArray);
                        // Each array is reversed before it is stored, so its last parsed byte
                        // comes first in the command sent to the unit.
                        _configurationCommands.Add(outArray);
                    }
                }
                // End read XML file


                if (_configurationCommands.Count > 0)
                {
                    fileOk = true;
                    Interaction.Clear();
                    Interaction.SetStatusText(OptionManager.GetOptionFormString("ConfigurationSelected"));
                }
                else
                {
                    LordaDexMessageBox.Show(OptionManager.GetOptionFormString("PleaseSelectAValidConfigurationFileNoMessages"), false);
                }
            }
            catch (Exception)
            {
                LordaDexMessageBox.Show(OptionManager.GetOptionFormString("PleaseSelectAValidConfigurationFile"), false);
            }
            return fileOk;
        }

        /// <summary>
        /// Wraps each stored command in a radio message and sends the list. Completion goes to
        /// update_MsgListCommandSendSuccess, which can report unsupported properties.
        /// </summary>
        private void DownloadConfigurationFile()
        {
            List<Message> updateConfigurationListMessages = new List<Message>();
            SpirocomDongle activeDongle = MiMDIParent.GetSpirocomDongle();
            updatingDongle = activeDongle;
            activeDongle.IsPolling = false;
            foreach (byte[] element in _configurationCommands)
            {
                // Commands are wrapped only for byte-protocol units. For any other unit the list
                // stays empty.
                if (SelectedSpiroDevice?.UsesByteProtocol ?? false)
                {
                    updateConfigurationListMessages.Add(SpiroMessages.CreateSpiroRadioTxMessage(SelectedSpiroDevice, element));
                }
            }

            // Logging of unsupported properties is switched on before the transfer starts, and the
            // success or failure handlers switch it off again.
            SelectedSpiroDevice?.EnableUnsupportedPropertyLog(true);

            SpiroMessageListDataSender messageListDataSender = new SpiroMessageListDataSender(SelectedSpiroDevice, updateConfigurationListMessages, OptionManager.GetOptionFormString("FailedLoadConfiguration"), OptionManager.GetOptionFormString("SuccesfullConfigurationLoading"), OptionManager.GetOptionFormString("ConfigNotSupported"));
            // Connect events.
            messageListDataSender.MsgListSendFail += update_MsgListSendFail;
            messageListDataSender.MsgListSendReply += update_MsgListSendReply;
            messageListDataSender.MsgListSendSuccess += update_MsgListCommandSendSuccess;
            messageListDataSender.MsgListSendParamNotSupported += update_MsgListSendParamNotSupported;

            Interaction.SetStatusText(OptionManager.GetOptionFormString("LoadingConfiguration"));
            Interaction.SetProgressBarStartValues(updateConfigurationListMessages.Count);

            EnableDisableButtons(false);
            if (SelectedSpiroDevice != null)
                SelectedSpiroDevice.IsBusy = true;

            // Start transmission.
            messageListDataSender.StartTransmission();
        }

        /// <summary>
        /// Event triggered if text in the device name text box is changed.
        /// </summary>
        private void tb_deviceName_TextChanged(object sender, EventArgs e)
        {
            // Edits are flagged only for Spirocom units, and never while DisplayDeviceName is
            // filling the box.
            if (SelectedSpiroDevice != null && SelectedSpiroDevice is Spirocom && !_isConfiguringGui)
            {
                (SelectedSpiroDevice as Spirocom).DeviceNameChanged = true;
            }
        }

        /// <summary>
        /// Completion handler for firmware, voice and save-and-restart transfers. It shows the
        /// success text, disables the unit, resets its changed settings and removes it. It then
        /// re-enables the buttons, resumes polling on the dongle and clears updatingDongle if it
        /// was the dongle that sent.
        /// </summary>
        private void update_MsgListSendSuccess(object sender, int remainingMessagesToSend, string sucessString)
        {
            MessagesListSender msgListSender = sender as MessagesListSender;
            SpirocomDongle spiroDongle = (sender as MessagesListSender)?.TargetDongle as SpirocomDongle;
            SpiroUnit spiroUnit = msgListSender?.TargetDevice as SpiroUnit;
            Interaction.SetStatusSuccess(sucessString);

            if (spiroUnit != null)
            { 
                spiroUnit.Enabled = false;
                spiroUnit.ResetSettingChanged();
            }

            _paramNotSupportedEventReceived = false;
            EnableDisableButtons(true);

            if (spiroUnit != null)
                spiroUnit.Remove();
            if (spiroDongle != null)
            {
                spiroDongle.IsPolling = true;
                if (spiroDongle == updatingDongle)
                {
                    updatingDongle = null;
                }
            }
        }

        /// <summary>
        /// Completion handler for configuration transfers. If any reply during the transfer
        /// reported an unsupported parameter, it shows a warning and a dialog listing the unit's
        /// unsupported properties instead of the success text. Cleanup then matches
        /// update_MsgListSendSuccess, and unsupported-property logging is switched off.
        /// </summary>
        private void update_MsgListCommandSendSuccess(object sender, int remainingMessagesToSend, string sucessString)
        {
            MessagesListSender msgListSender = sender as MessagesListSender;
            SpiroUnit spiroUnit = (sender as MessagesListSender)?.TargetDevice as SpiroUnit;
            SpirocomDongle spiroDongle = msgListSender?.TargetDongle as SpirocomDongle;

            // The flag is set by update_MsgListSendParamNotSupported during this transfer and is
            // reset below, so it never carries into the next transfer.
            if (_paramNotSupportedEventReceived == true)
            {
                Interaction.SetStatusWarning(OptionManager.GetOptionFormString("ConfigNotSupported"));
                LordaDexMessageBox.Show(spiroUnit?.GetUnsupportedProperties(), OptionManager.GetOptionFormString("ConfigNotSupported"), MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1, (MessageBoxOptions)0, false);
            }
            else
            {
                Interaction.SetStatusSuccess(sucessString);
            }

            if (spiroUnit != null)
            {
                spiroUnit.Enabled = false;
                spiroUnit.ResetSettingChanged();
            }
            spiroUnit?.EnableUnsupportedPropertyLog(false);

            _paramNotSupportedEventReceived = false;
            EnableDisableButtons(true);

            if (spiroUnit != null)
                spiroUnit.Remove();
            if (spiroDongle != null)
            {
                spiroDongle.IsPolling = true;
                if (spiroDongle == updatingDongle)
                {
                    updatingDongle = null;
                }
            }
        }

        /// <summary>
        /// Shows the remaining message count and moves the progress bar. It acts only when the
        /// sender's dongle is the one stored in updatingDongle by the three download methods.
        /// </summary>
        private void update_MsgListSendReply(object sender, byte[] receivedData, int remainingMessagesToSend)
        {
            if (sender is SpiroMessageListDataSender)
            {
                var sendingClient = sender as SpiroMessageListDataSender;
                if (sendingClient.TargetDongle != null && sendingClient.TargetDongle is SpirocomDongle)
                {
                    var spirocomDongle = sendingClient.TargetDongle as SpirocomDongle;
                    if (updatingDongle != null && spirocomDongle == updatingDongle)
                    {
                        Interaction.SetStatusText(OptionManager.GetOptionFormString("PackagesRemaining") + ": " + remainingMessagesToSend.ToString());
                        Interaction.UpdateProgressbarValuesLeft(remainingMessagesToSend);
                    }
                }
            }
        }

        /// <summary>
        /// Shows the failure text and re-enables the buttons. It then clears the unit's busy flag
        /// and logging, resumes dongle polling, releases updatingDongle and resets the
        /// unsupported-parameter flag. Unlike the success path, the unit is not removed.
        /// </summary>
        private void update_MsgListSendFail(object sender, int nrOfSentMessages, string failString)
        {
            Interaction.SetStatusFailed(failString);
            EnableDisableButtons(true);
            SpiroUnit spiroUnit = (sender as MessagesListSender)?.TargetDevice as SpiroUnit;
            SpirocomDongle spirocomDongle = (sender as MessagesListSender)?.TargetDongle as SpirocomDongle;
            spiroUnit?.EnableUnsupportedPropertyLog(false);

            if (spiroUnit != null)
            {
                spiroUnit.IsBusy = false;
            }

            if (spirocomDongle != null)
            {
                spirocomDongle.IsPolling = true;
                if (spirocomDongle == updatingDongle)
                {
                    updatingDongle = null;
                }
            }
            _paramNotSupportedEventReceived = false;
        }

        /// <summary>
        /// Records that the unit rejected a parameter, for update_MsgListCommandSendSuccess to
        /// report later, and still advances the progress display. It acts only for the dongle in
        /// updatingDongle.
        /// </summary>
        private void update_MsgListSendParamNotSupported(object sender, byte[] receivedData, int remainingMessagesToSend)
        {
            if (sender is SpiroMessageListDataSender)
            {
                var sendingClient = sender as SpiroMessageListDataSender;
                if (sendingClient.TargetDongle != null && sendingClient.TargetDongle is SpirocomDongle)
                {
                    var spirocomDongle = sendingClient.TargetDongle as SpirocomDongle;
                    if (updatingDongle != null && spirocomDongle == updatingDongle)
                    {
                        _paramNotSupportedEventReceived = true;
                        Interaction.SetStatusText(OptionManager.GetOptionFormString("PackagesRemaining") + ": " + remainingMessagesToSend.ToString());
                        Interaction.UpdateProgressbarValuesLeft(remainingMessagesToSend);
                    }
                }
            }
        }

        //-----------------------------------------------------
        // Events corresponding to the buttons on the form.
        //-----------------------------------------------------
        private void btn_browse_software_Click(object sender, EventArgs e)
        {
            string fileNamePath;
            const FileType fileType = FileType.FirmwareFile;
            // Picking a file parses it at once, which fills the path box, builds the package and
            // runs the country check. Sending still waits for the Update button.
            if (FileToParseSelected(fileType, out fileNamePath))
            {
                FwFileParsingOk(fileNamePath);
            }
        }

        private void btn_update_software_Click(object sender, EventArgs e)
        {
            // The path in the text box is checked and parsed again here, so edits to the box or to
            // the file since browsing are picked up.
            if (File.Exists(txtSoftwareUpdate.Text))
            {
                if (FwFileParsingOk(txtSoftwareUpdate.Text))
                {
                    // Sends at once when no unit is selected or the unit has no unsaved changes.
                    // Otherwise the user must confirm first.
                    if ((SelectedSpiroDevice != null && !SelectedSpiroDevice.AnySettingsChanged) || SelectedSpiroDevice == null)
                    {
                        DownloadSoftwareFile();
                    }
                    else
                    {
                        var result = LordaDexMessageBox.Show(OptionManager.GetOptionFormString("WarningUnsavedChanges") + SelectedSpiroDevice?.GetMessageForDeviceSettingsChanged(), OptionManager.GetOptionFormString("Softwareupdate"), MessageBoxButtons.YesNo, MessageBoxIcon.Warning);
                        if (result == DialogResult.Yes)
                        {
                            DownloadSoftwareFile();
                        }
                        else
                        {
                            Interaction.SetStatusFailed(OptionManager.GetOptionFormString("UploadCanceled"));
                        }
                    }
                }
            }
            else
            {
                LordaDexMessageBox.Show(OptionManager.GetOptionFormString("PleaseSelectAValidSoftwareFile"), false);
            }
        }

        private void btnBrowseVoice_Click(object sender, EventArgs e)
        {
            string fileNamePath;
            FileType fileType = FileType.VoiceFile;
            if (FileToParseSelected(fileType, out fileNamePath))
            {
                // Picking a file parses it and fills the voice path box. Sending waits for the
                // Update Voice File button.
                VoiceFileParsingOk(fileNamePath);
            }
        }

        private void btnSendVoice_Click(object sender, EventArgs e)
        {
            if (File.Exists(txtVoiceFilePath.Text))
            {
                // The voice file is parsed again from the text box path before each send, with the
                // same unsaved-changes confirmation as firmware.
                if (VoiceFileParsingOk(txtVoiceFilePath.Text))
                {
                    if ((SelectedSpiroDevice != null && !SelectedSpiroDevice.AnySettingsChanged) || SelectedSpiroDevice == null)
                    {
                        DownloadVoiceFile();
                    }
                    else
                    {
                        var result = LordaDexMessageBox.Show(OptionManager.GetOptionFormString("WarningUnsavedChanges") + SelectedSpiroDevice?.GetMessageForDeviceSettingsChanged(), OptionManager.GetOptionFormString("UpdateVoiceFile"), MessageBoxButtons.YesNo, MessageBoxIcon.Warning);
                        if (result == DialogResult.Yes)
                        {
                            DownloadVoiceFile();
                        }
                        else
                        {
                            Interaction.SetStatusFailed(OptionManager.GetOptionFormString("UploadCanceled"));
                        }
                    }
                }
            }
            else
            {
                LordaDexMessageBox.Show(OptionManager.GetOptionFormString("PleaseSelectAValidVoiceFile"), false);
            }
        }

        private void btnBrowseConfiguration_Click(object sender, EventArgs e)
        {
            string filenamePath;
            FileType fileType = FileType.ConfigurationFile;
            if (FileToParseSelected(fileType, out filenamePath))
            {
                // Browsing parses the file and fills the command list. Loading parses it again
                // through LoadConfigurationFile before sending.
                ConfigurationFileParsingOk(filenamePath);
            }
        }

        private void btnLoadConfiguration_Click(object sender, EventArgs e)
        {
            LoadConfigurationFile(txtConfiguration.Text);
        }

        /// <summary>
        /// Confirmation depends on UnitSettingsChanged and SerialNumberChanged rather than
        /// AnySettingsChanged. A pending device-name edit alone therefore saves without a prompt.
        /// </summary>
        private void btnSaveAndRestart_Click(object sender, EventArgs e)
        {
            if (SelectedSpiroDevice != null)
            {
                if (!SelectedSpiroDevice.UnitSettingsChanged && !SelectedSpiroDevice.SerialNumberChanged)
                {
                    SaveAndRestartDevice();
                }
                else
                {

                    var result = LordaDexMessageBox.Show(OptionManager.GetOptionFormString("WarningUnsavedChanges") + SelectedSpiroDevice.GetMessageForDeviceSettingsChanged(), OptionManager.GetOptionFormString("SaveRestartDevice"), MessageBoxButtons.YesNo, MessageBoxIcon.Warning);
                    if (result == DialogResult.Yes)
                    {
                        SaveAndRestartDevice();
                    }
                    else
                    {
                        // Declining leaves the unit untouched and only reports the cancellation in
                        // the status area.
                        Interaction.SetStatusFailed(OptionManager.GetOptionFormString("SaveRestartDeviceCanceled"));
                    }
                }
            }
        }
    }
}
