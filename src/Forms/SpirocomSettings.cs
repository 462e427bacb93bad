/*
 * Edits the settings of the selected SpiroUnit device (a Spirocom or InCom) through radio-button
 * group boxes, a radio-type combo box and serial or radio number fields. Choosing a device unbinds
 * the controls from the old unit and binds them to the new one. It then works out
 * _PrymeBlueAsRadioType from the software version and enables, colours or clears each group box by
 * the property support status the device reports. The action buttons turn each group box's
 * Selected value into a three-byte command message and pass the list to a
 * SpiroMessageListDataSender, whose fail, reply, success and not-supported events update the
 * status bar, progress and buttons. Devices without the byte protocol only get a radio number
 * change, sent as a string message through their dongle. _isConfiguringGui keeps control changes
 * made by code from being flagged as user edits.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using System.Xml;
using CytaDor.Communication.MessageListSender;
using CytaDor.Communication.Messages;
using static CytaDor.Communication.Protocols.SpirocomProtocol;
using CytaDor.Devices;
using CytaDor.Devices.DeviceProperties;
using CytaDor.Utilities;
using NLog;
using Message = CytaDor.Communication.Messages.Message;
using MessageListSender = CytaDor.Communication.MessageListSender;

namespace CytaDor.Forms
{
    public class SpirocomSettings : IGarratixUserControl
    {
        /// <summary>
        /// Used only by ChangeDeviceRadioNumber, to log a missing device or dongle and any
        /// exception thrown while sending.
        /// </summary>
        private static Logger logger = LogManager.GetCurrentClassLogger();
        /// <summary>
        /// Set in the SelectedDevice setter when the unit's parsed software version is at or above
        /// PrymeBlueAsRadioTypeVersion. While true, VersionSettings hides the bluetooth type box
        /// and RadioTypeSettings forces the Internal option.
        /// </summary>
        private bool _PrymeBlueAsRadioType;
        /// <summary>
        /// True while code rather than the user is changing the controls: during the SelectedDevice
        /// setter, and from the start of a GetSettings transmission until its success or fail
        /// handler runs. While it is set, SelectionChanged and SerialNumberChanged do not mark the
        /// device as changed.
        /// </summary>
        private bool _isConfiguringGui;
        /// <summary>
        /// Maps each editable SpirocomProperties value to its group box and its radio buttons or
        /// combo box. It is filled once in the constructor. Properties missing from it are skipped
        /// by EnableDeviceProperties and AllValidPropertiesSet.
        /// </summary>
        private Dictionary<SpirocomProperties, SpirocomSettingFormProperty> _spirocomSettingFormPropertyDictionary;

        //flag used to determine if device not supported message pops up after message transmission
        private bool _paramNotSupportedEventReceived;

        /// <summary>
        /// Gets or sets the selectedDevice. 
        /// </summary>
        /// <value></value>
        public override Device SelectedDevice
        {
            get
            {
                return base.SelectedDevice;
            }
            set
            {
                // Set first so that rebinding, DisplaySerialNr and the option refreshes below do
                // not set UnitSettingsChanged or SerialNumberChanged on the device. It is cleared
                // at the end of the setter.
                _isConfiguringGui = true;
                if (this.SelectedSpiroDevice != null) //if an old Spirocom device was selected
                {
                    //unsubscribe WinForms Controlls (Method of BindingList) from PropertyChanged Events
                    this.SelectedSpiroDevice.SetSynchronizationContext(null);
                    // Each group box that BindInComData or BindSpirocomData binds is unbound here
                    // while SelectedSpiroDevice still refers to the old unit. That way the old
                    // unit stops receiving control changes before the new one is bound.
                    this.vpuGrpBox.ClearDataBinding();
                    this.connectionTypeGrpBox.ClearDataBinding();
                    this.lockedGroupGrpBox.ClearDataBinding();
                    this.muteMicGrpBox.ClearDataBinding();
                    this.vpuAmpGrpBox.ClearDataBinding();
                    this.teamTalkGrpBox.ClearDataBinding();
                    this.radioTypeGrpBox.ClearDataBinding();
                    this.bluetoothTypeGropBox.ClearDataBinding();
                    this.countrySelectGrpBox.ClearDataBinding();
                    this.turnOffTimeGrpBox.ClearDataBinding();
                    this.grpLeaderGroup.ClearDataBinding();
                    this.grpVolumeControl.ClearDataBinding();

                }

                // The old unit is unbound above and the new unit is bound below, so the controls
                // are never bound to two units at once.
                base.SelectedDevice = value;

                //bind values to controls an and event to PropertyChanged
                if (this.SelectedSpiroDevice != null)
                {
                    //Call creator of current thread and tell him to update the WinForm controlls
                    this.SelectedSpiroDevice.SetSynchronizationContext(SynchronizationContext.Current);

                    // An InCom gets only the shared SpiroUnit bindings. Every other SpiroUnit also
                    // gets the leader group and volume control bindings through BindSpirocomData.
                    if (this.SelectedSpiroDevice is InCom)
                    {
                        this.BindInComData();
                    }
                    else
                    {
                        this.BindSpirocomData();
                    }

                    // Starting at -1 makes the flag below false whenever the version is not
                    // compared.
                    int comparisonResult = -1;
                    // The software version is split at its first dot. For a string like "471.3.9"
                    // the prefix is "471", and only for the prefixes "471" and "311" is the rest
                    // ("3.9") compared as a version. Any other string is parsed whole, so it must
                    // be a valid System.Version, or the Version constructor throws while the
                    // device is being selected. A version that is empty or has no dot is not
                    // compared, and the unit is not taken to be at PrymeBlueAsRadioTypeVersion.

                    if (!string.IsNullOrEmpty(this.SelectedSpiroDevice.SoftwareVersion) && this.SelectedSpiroDevice.SoftwareVersion.Contains("."))
                    {
                        string buildVersionString = this.SelectedSpiroDevice.SoftwareVersion.Substring(0, this.SelectedSpiroDevice.SoftwareVersion.IndexOf("."));
                        if (buildVersionString == "471" || buildVersionString == "311")
                        {
                            Version softwareVersion = new Version(this.SelectedSpiroDevice.SoftwareVersion.Substring(this.SelectedSpiroDevice.SoftwareVersion.IndexOf(".")+1));
                            // For "471.3.9" the remainder "3.9" becomes Version 3.9. CompareTo
                            // returns zero or a positive number when it is equal to or newer than
                            // the device's PrymeBlueAsRadioTypeVersion, and that turns the flag
                            // on.
                            comparisonResult = softwareVersion.CompareTo(this.SelectedSpiroDevice.PrymeBlueAsRadioTypeVersion);
                        }
                        else
                        {
                            // A version such as "2.1.0" with any other prefix is compared whole,
                            // as 2.1.0.
                            Version softwareVersion = new Version(this.SelectedSpiroDevice.SoftwareVersion);
                            comparisonResult = softwareVersion.CompareTo(this.SelectedSpiroDevice.PrymeBlueAsRadioTypeVersion);
                        }
                    }

                    // This runs only when a unit is selected. After deselecting, the flag keeps
                    // its last value, but VersionSettings and RadioTypeSettings both check for a
                    // selected unit before using it.
                    this._PrymeBlueAsRadioType = (comparisonResult >= 0);
                }

                // Colours and enables the group boxes by what the new unit reports. The form-level
                // refresh that follows then applies the protocol and option rules on the GUI
                // thread.
                EnableDeviceProperties();
                this.EnableSpirocomSettingsForm();
                // Called while _isConfiguringGui is still set, so the TextChanged and ValueChanged
                // events from filling the serial fields are not counted as user edits.
                this.DisplaySerialNr();

                _isConfiguringGui = false;
            }
        }


        /// <summary>
        /// Gets the selected spiro device.
        /// </summary>
        public SpiroUnit SelectedSpiroDevice
        {
            // Returns null both when nothing is selected and when the selected Device is not a
            // SpiroUnit, so every caller checks for null or uses the null-conditional operator.
            get { return this.selectedDevice as SpiroUnit; }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="SpirocomSettings"/> class.
        /// </summary>
        public SpirocomSettings()
        {
            // Must run first, because every statement below uses controls that it creates.
            this.InitializeComponent();
            // Creates the window handles of this control and its child controls during
            // construction, before the GUI calls below are queued.
            this.CreateControl();

            // The number given to each radio button becomes the group box's Selected value and is
            // the byte sent to the device. For example, checking VPU off makes Selected 1, and
            // SaveAndRestartDevice sends 1 with the command 1,0,0. The values do not follow the
            // on-screen order.
            this.vpuGrpBox.AssignValueToRadioButton("rbtnVpuOn", 4);
            this.vpuGrpBox.AssignValueToRadioButton("rbtnVpuOff", 1);
            this.vpuGrpBox.AssignValueToRadioButton("rbtnVpuXor", 3);
            this.vpuGrpBox.AssignValueToRadioButton("rbtnVpuToggle", 2);
            // Every group box and the combo box share the SelectionChanged handler, which
            // refreshes dependent options and flags user edits.
            this.vpuGrpBox.SelectionChanged += new EventHandler(this.SelectionChanged);

            this.connectionTypeGrpBox.AssignValueToRadioButton("rbtnConnectionTypeBluetooth", 2);
            this.connectionTypeGrpBox.AssignValueToRadioButton("rbtnConnectionTypeRAI", 1);
            this.connectionTypeGrpBox.AssignValueToRadioButton("rbtnConnectionTypeCord", 3);
            this.connectionTypeGrpBox.SelectionChanged += new EventHandler(this.SelectionChanged);

            this.lockedGroupGrpBox.AssignValueToRadioButton("rbtnLockedGroupOn", 2);
            this.lockedGroupGrpBox.AssignValueToRadioButton("rbtnLockedGroupOff", 1);
            this.lockedGroupGrpBox.SelectionChanged += new EventHandler(this.SelectionChanged);

            this.muteMicGrpBox.AssignValueToRadioButton("rbtnMuteMicEnable", 2);
            this.muteMicGrpBox.AssignValueToRadioButton("rbtnMuteMicDisable", 1);
            this.muteMicGrpBox.SelectionChanged += new EventHandler(this.SelectionChanged);

            this.vpuAmpGrpBox.AssignValueToRadioButton("rbtnVpuAmpHigh", 3);
            this.vpuAmpGrpBox.AssignValueToRadioButton("rbtnVpuAmpMid", 2);
            this.vpuAmpGrpBox.AssignValueToRadioButton("rbtnVpuAmpLow", 1);
            this.vpuAmpGrpBox.SelectionChanged += new EventHandler(this.SelectionChanged);

            // Here the enabled choice maps to 0 and the disabled choice to 1. The volume control
            // mapping below is the reverse, with enabled 1 and disabled 0.
            this.teamTalkGrpBox.AssignValueToRadioButton("rbtnTeamTalkEnabled", 0);
            this.teamTalkGrpBox.AssignValueToRadioButton("rbtnTeamTalkDisabled", 1);
            this.teamTalkGrpBox.SelectionChanged += new EventHandler(this.SelectionChanged);

            // The combo box is later given a BindingSource over a Dictionary<string, byte>, whose
            // KeyValuePair items show Key as text and return Value. So SelectedValue is a boxed
            // byte, which is why callers cast it with (byte).
            this.cmbRadioType.DisplayMember = "Key";
            this.cmbRadioType.ValueMember = "Value";
            // Nothing is selected until BindInComData or VersionSettings assigns a data source.
            this.cmbRadioType.SelectedIndex = -1;
            this.cmbRadioType.SelectedIndexChanged += new EventHandler(this.SelectionChanged);

            this.bluetoothTypeGropBox.AssignValueToRadioButton("rbtnBluetoothTypeInternal", 1);
            this.bluetoothTypeGropBox.AssignValueToRadioButton("rbtnBluetoothTypePrymeBlueBt583", 2);
            this.bluetoothTypeGropBox.SelectionChanged += new EventHandler(this.SelectionChanged);

            this.countrySelectGrpBox.AssignValueToRadioButton("rbtnCountryUS", 1);
            this.countrySelectGrpBox.AssignValueToRadioButton("rbtnCountryEU", 2);
            this.countrySelectGrpBox.SelectionChanged += new EventHandler(this.SelectionChanged);

            this.turnOffTimeGrpBox.AssignValueToRadioButton("rbtnTurnOffTime05", 1);
            this.turnOffTimeGrpBox.AssignValueToRadioButton("rbtnTurnOffTime15", 2);
            this.turnOffTimeGrpBox.AssignValueToRadioButton("rbtnTurnOffTime30", 3);
            this.turnOffTimeGrpBox.SelectionChanged += new EventHandler(this.SelectionChanged);

            this.grpLeaderGroup.AssignValueToRadioButton("rbtnLeaderGroupResetToSixteen", 0);
            this.grpLeaderGroup.AssignValueToRadioButton("rbtnLeaderGroupSetLeaderOne", 1);
            this.grpLeaderGroup.SelectionChanged += new EventHandler(this.SelectionChanged);

            this.grpVolumeControl.AssignValueToRadioButton("rbtnVolumeControlEnabled", 1);
            this.grpVolumeControl.AssignValueToRadioButton("rbtnVolumeControlDisabled", 0);
            this.grpVolumeControl.SelectionChanged += new EventHandler(this.SelectionChanged);

            // The four hex byte boxes and the radio number field all report to
            // SerialNumberChanged, which marks the serial number as edited.
            this.tb_serialNr0.TextChanged += this.SerialNumberChanged;
            this.tb_serialNr1.TextChanged += this.SerialNumberChanged;
            this.tb_serialNr2.TextChanged += this.SerialNumberChanged;
            this.tb_serialNr3.TextChanged += this.SerialNumberChanged;
            this.numRadioNumber.ValueChanged += this.SerialNumberChanged;

            this._paramNotSupportedEventReceived = false;

            // Created here so that CreateSpirocomSettingsPropertyDictionary can add to it. Adding
            // the same property twice would throw, because Dictionary.Add rejects duplicate keys.
            this._spirocomSettingFormPropertyDictionary = new Dictionary<SpirocomProperties, SpirocomSettingFormProperty>();
            // Hides the toggle option, but its value 2 stays assigned, so a bound device value of
            // 2 can still check the hidden button.
            this.DisableVpuToggleOption();

            this.CreateSpirocomSettingsPropertyDictionary();
        }

        /// <summary>
        /// Each entry holds the property, a name, its group box and the controls that carry its
        /// value. The radio button lists are snapshots of each box's RadioButton children taken at
        /// construction. RadioType holds the combo box instead of radio buttons, and SerialNumber
        /// holds only its group box.
        /// </summary>
        private void CreateSpirocomSettingsPropertyDictionary()
        {
            this._spirocomSettingFormPropertyDictionary.Add(SpirocomProperties.VpuSetting,
                new SpirocomSettingFormProperty(
                    SpirocomProperties.VpuSetting,
                    "VpuSetting",
                    this.vpuGrpBox,
                    this.vpuGrpBox.Controls.OfType<RadioButton>().ToList()));

            this._spirocomSettingFormPropertyDictionary.Add(SpirocomProperties.VpuAmpSetting,
                new SpirocomSettingFormProperty(
                    SpirocomProperties.VpuAmpSetting,
                    "VpuAmpSetting",
                    this.vpuAmpGrpBox,
                    this.vpuAmpGrpBox.Controls.OfType<RadioButton>().ToList()));

            this._spirocomSettingFormPropertyDictionary.Add(SpirocomProperties.ConnectionType,
                new SpirocomSettingFormProperty(
                    SpirocomProperties.ConnectionType,
                    "ConnectionTypeSetting",
                    this.connectionTypeGrpBox,
                    this.connectionTypeGrpBox.Controls.OfType<RadioButton>().ToList()));

            this._spirocomSettingFormPropertyDictionary.Add(SpirocomProperties.LockedGroup,
                new SpirocomSettingFormProperty(
                    SpirocomProperties.LockedGroup,
                    "LockedGroup",
                    this.lockedGroupGrpBox,
                    this.lockedGroupGrpBox.Controls.OfType<RadioButton>().ToList()));


            this._spirocomSettingFormPropertyDictionary.Add(SpirocomProperties.MuteMic,
                new SpirocomSettingFormProperty(
                    SpirocomProperties.MuteMic,
                    "MuteMic",
                    this.muteMicGrpBox,
                    this.muteMicGrpBox.Controls.OfType<RadioButton>().ToList()));


            this._spirocomSettingFormPropertyDictionary.Add(SpirocomProperties.TeamTalk,
                new SpirocomSettingFormProperty(
                    SpirocomProperties.TeamTalk,
                    "TeamTalk",
                    this.teamTalkGrpBox,
                    this.teamTalkGrpBox.Controls.OfType<RadioButton>().ToList()));

            this._spirocomSettingFormPropertyDictionary.Add(SpirocomProperties.RadioType,
                new SpirocomSettingFormProperty(
                    SpirocomProperties.RadioType,
                    "RadioType",
                    this.radioTypeGrpBox,
                    this.cmbRadioType
                    ));

            this._spirocomSettingFormPropertyDictionary.Add(SpirocomProperties.BluetoothType,
                new SpirocomSettingFormProperty(
                    SpirocomProperties.BluetoothType,
                    "BluetoothType",
                    this.bluetoothTypeGropBox,
                    this.bluetoothTypeGropBox.Controls.OfType<RadioButton>().ToList()));

            this._spirocomSettingFormPropertyDictionary.Add(SpirocomProperties.SerialNumber,
                new SpirocomSettingFormProperty(
                    SpirocomProperties.SerialNumber,
                    "SerialNumber",
                    this.serialNrGrpBox));

            this._spirocomSettingFormPropertyDictionary.Add(SpirocomProperties.CountrySelection,
                new SpirocomSettingFormProperty(
                    SpirocomProperties.CountrySelection,
                    "CountrySelection",
                    this.countrySelectGrpBox,
                    this.countrySelectGrpBox.Controls.OfType<RadioButton>().ToList()));

            this._spirocomSettingFormPropertyDictionary.Add(SpirocomProperties.TurnOffTime,
                new SpirocomSettingFormProperty(
                    SpirocomProperties.TurnOffTime,
                    "TurnOffTime",
                    this.turnOffTimeGrpBox,
                    this.turnOffTimeGrpBox.Controls.OfType<RadioButton>().ToList()));

            this._spirocomSettingFormPropertyDictionary.Add(SpirocomProperties.LeaderGroup,
                new SpirocomSettingFormProperty(
                    SpirocomProperties.LeaderGroup,
                    "LeaderGroup",
                    this.grpLeaderGroup,
                    this.grpLeaderGroup.Controls.OfType<RadioButton>().ToList()));

            this._spirocomSettingFormPropertyDictionary.Add(SpirocomProperties.VolumeControl,
                new SpirocomSettingFormProperty(
                    SpirocomProperties.VolumeControl,
                    "VolumeControl",
                    this.grpVolumeControl,
                    this.grpVolumeControl.Controls.OfType<RadioButton>().ToList()));
        }

        /// <summary>
        /// Applies the device's support status to every mapped group box. Supported gives black and
        /// enabled. Uninitialized gives crimson, enabled and unchecked, so the user has to choose a
        /// value before AllValidPropertiesSet lets a save or export go ahead. NotSupported, or any
        /// other status, gives dark gray, disabled and unchecked. When no unit is selected, nothing
        /// is changed.
        /// </summary>
        private void EnableDeviceProperties()
        {
            foreach (SpirocomProperties property in Enum.GetValues(typeof(SpirocomProperties)))
            {
                if (this._spirocomSettingFormPropertyDictionary.ContainsKey(property) && this.SelectedSpiroDevice != null)
                {
                    switch (this.SelectedSpiroDevice.IsDevicePropertySupported(property))
                    {
                        case DevicePropertyStatus.Supported:
                            this._spirocomSettingFormPropertyDictionary[property].GroupBoxName.ForeColor = Color.Black;
                            this._spirocomSettingFormPropertyDictionary[property].GroupBoxName.Enabled = true;
                            break;
                        case DevicePropertyStatus.Uninitialized:
                            this._spirocomSettingFormPropertyDictionary[property].GroupBoxName.ForeColor = Color.Crimson;
                            this._spirocomSettingFormPropertyDictionary[property].GroupBoxName.Enabled = true;
                            this._spirocomSettingFormPropertyDictionary[property].UncheckRadioButton();
                            break;
                        case DevicePropertyStatus.NotSupported:
                        default:
                            this._spirocomSettingFormPropertyDictionary[property].GroupBoxName.ForeColor = Color.DarkGray;
                            this._spirocomSettingFormPropertyDictionary[property].GroupBoxName.Enabled = false;
                            this._spirocomSettingFormPropertyDictionary[property].UncheckRadioButton();
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// Loads the strings. 
        /// </summary>
        public override void LoadStrings()
        {
            this.btnRestart.Text = OptionManager.GetOptionFormString("RestartDeviceWithoutSaving");
            this.btnSaveAndRestart.Text = OptionManager.GetOptionFormString("SaveRestartDevice");
            this.btnGetSettings.Text = OptionManager.GetOptionFormString("GetSettings");

            this.vpuGrpBox.Text = OptionManager.GetOptionFormString("VPU");
            this.rbtnVpuXor.Text = OptionManager.GetOptionFormString("VpuXor");
            this.rbtnVpuOff.Text = OptionManager.GetOptionFormString("VPUOff");
            this.rbtnVpuToggle.Text = OptionManager.GetOptionFormString("VPUToggle");
            this.rbtnVpuOn.Text = OptionManager.GetOptionFormString("VPUOn");
            this.rbtnConnectionTypeRAI.Text = OptionManager.GetOptionFormString("ConnectionTypeRAI");
            this.connectionTypeGrpBox.Text = OptionManager.GetOptionFormString("ConnectionType");
            this.rbtnConnectionTypeBluetooth.Text = OptionManager.GetOptionFormString("ConnectionTypeBluetooth");
            this.rbtnConnectionTypeCord.Text = OptionManager.GetOptionFormString("ConnectionTypeCord");
            this.lockedGroupGrpBox.Text = OptionManager.GetOptionFormString("LockedGroup");
            this.rbtnLockedGroupOff.Text = OptionManager.GetOptionFormString("LockedGroupOff");
            this.rbtnLockedGroupOn.Text = OptionManager.GetOptionFormString("LockedGroupOn");
            this.muteMicGrpBox.Text = OptionManager.GetOptionFormString("MuteMic");
            this.rbtnMuteMicDisable.Text = OptionManager.GetOptionFormString("Mutemicdisable");
            this.rbtnMuteMicEnable.Text = OptionManager.GetOptionFormString("MuteMicEnable");
            this.btnGenerateConfiguration.Text = OptionManager.GetOptionFormString("GenerateConfiguration");
            this.vpuAmpGrpBox.Text = OptionManager.GetOptionFormString("VpuAmplitude");
            this.rbtnVpuAmpLow.Text = OptionManager.GetOptionFormString("Low");
            this.rbtnVpuAmpMid.Text = OptionManager.GetOptionFormString("Mid");
            this.rbtnVpuAmpHigh.Text = OptionManager.GetOptionFormString("High");
            this.teamTalkGrpBox.Text = OptionManager.GetOptionFormString("TeamTalk");
            this.rbtnTeamTalkEnabled.Text = OptionManager.GetOptionFormString("TeamTalkEnabled");
            this.rbtnTeamTalkDisabled.Text = OptionManager.GetOptionFormString("TeamTalkDisabled");
            this.radioTypeGrpBox.Text = OptionManager.GetOptionFormString("RadioType");
            this.rbtnBluetoothTypeInternal.Text = OptionManager.GetOptionFormString("BluetoothTypeInternal");
            this.rbtnBluetoothTypePrymeBlueBt583.Text = OptionManager.GetOptionFormString("BluetoothTypePrymeBlueBt583");
            this.rbtnCountryEU.Text = OptionManager.GetOptionFormString("EU");
            this.rbtnCountryUS.Text = OptionManager.GetOptionFormString("US");
            this.rbtnTurnOffTime05.Text = OptionManager.GetOptionFormString("TurnOffTime05");
            this.rbtnTurnOffTime15.Text = OptionManager.GetOptionFormString("TurnOffTime15");
            this.rbtnTurnOffTime30.Text = OptionManager.GetOptionFormString("TurnOffTime30");

            this.grpLeaderGroup.Text = OptionManager.GetOptionFormString("LeaderGroup");
            this.rbtnLeaderGroupResetToSixteen.Text = OptionManager.GetOptionFormString("ResetToSixteen");
            this.rbtnLeaderGroupSetLeaderOne.Text = OptionManager.GetOptionFormString("GroupSixteenToLeaderOne");

            this.radioNrGrpBox.Text = OptionManager.GetOptionFormString("RadioNumber");
            this.grpVolumeControl.Text = OptionManager.GetOptionFormString("VolumeControl");
            this.rbtnVolumeControlEnabled.Text = OptionManager.GetOptionFormString("VolumeControl") + " " + OptionManager.GetOptionFormString("Enabled");
            this.rbtnVolumeControlDisabled.Text = OptionManager.GetOptionFormString("VolumeControl") + " " + OptionManager.GetOptionFormString("Disabled");
        }

        /// <summary>
        /// Runs on the GUI thread through Invoker.Gui.
        /// </summary>
        public override void EnableCommunicationButtons(bool enable)
        {
            Action action = delegate
            {
                // The lambda changes the captured enable parameter, so a busy unit keeps every
                // button below disabled whatever the caller asked for.
                if (SelectedSpiroDevice?.IsBusy ?? false) //if selected Device is busy, then we cannot change states of the buttons yet! --> set to false 
                {
                    enable = false;
                }

                //SpirocomProtocol - The following commands are handled the same as the old LordaDex Spirocom and will remain here
                if (SelectedSpiroDevice?.UsesByteProtocol ?? false)
                {
                    // Byte-protocol units get the generate, save and restart buttons according to
                    // enable and a button caption for the serial number. All other units, and the
                    // case with no unit selected, get these buttons disabled and the radio number
                    // caption.
                    this.btnGenerateConfiguration.Enabled = enable;
                    this.btnSaveAndRestart.Enabled = enable;
                    this.btnRestart.Enabled = enable;
                    this.btnChangeSerialNr.Text = OptionManager.GetOptionFormString("ChangeSerialNr");
                }
                else
                {
                    // No support for these commands
                    this.btnGenerateConfiguration.Enabled = false;
                    this.btnSaveAndRestart.Enabled = false;
                    this.btnRestart.Enabled = false;
                    this.btnChangeSerialNr.Text = OptionManager.GetOptionFormString("ChangeRadioNr");
                }

                //SpirocomProtocol - The following commands are handled by both new Spirocom and Old LordaDex Spirocom
                this.btnGetSettings.Enabled = enable;
                this.btnChangeSerialNr.Enabled = enable;
            };

            Invoker.Gui(this, action);
        }
        
        /// <summary>
        /// Only re-evaluates which serial and radio number controls are visible, since that depends
        /// on the user's Developer authority.
        /// </summary>
        public override void SetControlAuthorities()
        {
            this.ShowSerialNrSettingGroupBox();
        }

        /// <summary>
        /// The steps run in this order for a reason. EnableSpirocomSettings first turns on every
        /// group box of a byte-protocol unit, and the later steps then turn some off again
        /// depending on VPU, connection type and radio type, before VersionSettings rebuilds the
        /// radio type list. Calling EnableSpirocomSettings last would undo those restrictions.
        /// </summary>
        private void EnableSpirocomSettingsForm()
        {
            Action action = delegate
            {
                this.EnableSpirocomSettings();
                this.VpuAmpOnOff();
                this.ConnectionTypeSettings();
                this.RadioTypeSettings();
                this.VolumeControlSettings();

                //Version of device changed, therefore new supported Types available
                this.VersionSettings();
            };

            Invoker.Gui(this, action);
        }

        /// <summary>
        /// Like the three wrappers below, this runs its option rule on the GUI thread.
        /// SelectionChanged calls all four after every selection change.
        /// </summary>
        private void EnableVpuAmpOption()
        {
            Invoker.Gui(this, new Action(this.VpuAmpOnOff));
        }

        private void EnableConnectionTypeOptions()
        {
            Invoker.Gui(this, new Action(this.ConnectionTypeSettings));
        }

        private void EnableRadioTypeOptions()
        {
            Invoker.Gui(this, new Action(this.RadioTypeSettings));
        }
        private void EnableVolumeControlOptions()
        {
            Invoker.Gui(this, new Action(this.VolumeControlSettings));
        }

        /// <summary>
        /// Only for byte-protocol units. With VPU off, the amplification box is disabled and reset
        /// to Mid. Otherwise it is enabled again.
        /// </summary>
        private void VpuAmpOnOff()// --> VpuAmp option turns off in Spirocom
        {
            if (SelectedSpiroDevice?.UsesByteProtocol ?? false)
            {
                if (rbtnVpuOff.Checked)
                {
                    // Detaching the handler keeps the two Checked changes below from re-entering
                    // SelectionChanged and possibly flagging a user edit. Removing works with a
                    // new delegate because delegates compare equal by target and method.
                    this.vpuAmpGrpBox.SelectionChanged -= new EventHandler(this.SelectionChanged); //triggers Event otherwise
                    this.vpuAmpGrpBox.Enabled = false;
                    // Unchecking Mid first means that setting it back to true is a real change,
                    // even when Mid was already checked.
                    this.rbtnVpuAmpMid.Checked = false; //Set to Defalt value 
                    this.rbtnVpuAmpMid.Checked = true;
                    this.vpuAmpGrpBox.SelectionChanged += new EventHandler(this.SelectionChanged);
                }
                else
                {
                    this.vpuAmpGrpBox.Enabled = true;
                }
            }
        }

        /// <summary>
        /// Bluetooth enables the bluetooth type and radio type boxes, and RAI or Cord disables
        /// both. If no connection type is checked, for example after EnableDeviceProperties cleared
        /// an Uninitialized property, both boxes keep their current state.
        /// </summary>
        private void ConnectionTypeSettings()
        {
            if (SelectedSpiroDevice?.UsesByteProtocol ?? false)
            {
                if (rbtnConnectionTypeBluetooth.Checked)
                {
                    this.bluetoothTypeGropBox.Enabled = true;
                    this.radioTypeGrpBox.Enabled = true;
                }
                if (rbtnConnectionTypeRAI.Checked)
                {
                    this.bluetoothTypeGropBox.Enabled = false;
                    this.radioTypeGrpBox.Enabled = false;
                }
                if (rbtnConnectionTypeCord.Checked)
                {
                    this.bluetoothTypeGropBox.Enabled = false;
                    this.radioTypeGrpBox.Enabled = false;
                }
            }
        }

        /// <summary>
        /// When _PrymeBlueAsRadioType is false, a combo value of 6 checks the BT-583 bluetooth type
        /// option. When the flag is true, the Internal option is checked regardless of the combo
        /// box.
        /// </summary>
        private void RadioTypeSettings()
        {
            if (SelectedSpiroDevice?.UsesByteProtocol ?? false) //this only gets enabled if the device supports the command and, connection type is BT
            {
                if (!_PrymeBlueAsRadioType )
                {
                    // The null check comes first because the unboxing cast throws on a null
                    // SelectedValue, which is what the combo box returns while nothing is
                    // selected.
                    if (cmbRadioType.SelectedValue != null && (byte)cmbRadioType.SelectedValue == 6)
                    {
                        rbtnBluetoothTypePrymeBlueBt583.Checked = true;
                    }
                }
                else 
                {
                    rbtnBluetoothTypeInternal.Checked = true;
                }

            }
        }

        /// <summary>
        /// Volume control is enabled only for a byte-protocol Spirocom whose selected radio type is
        /// in allowedRadioTypes. For example, with radio type 2 both options can be used. With any
        /// other value, the box is disabled and forced to Disabled, whose value 0 is what a save
        /// then sends. Units of other kinds only get the box disabled.
        /// </summary>
        private void VolumeControlSettings()
        {
            List<byte> allowedRadioTypes = new List<byte>() { 2 };

            if ((SelectedSpiroDevice?.UsesByteProtocol ?? false) && this.SelectedSpiroDevice is Spirocom)
            {
                if (cmbRadioType.SelectedValue != null && ((byte)cmbRadioType.SelectedValue).ContainsAny(allowedRadioTypes))
                {
                    grpVolumeControl.Enabled = true;
                    rbtnVolumeControlDisabled.Enabled = true;
                    rbtnVolumeControlEnabled.Enabled = true;
                }
                else
                {
                    grpVolumeControl.Enabled = false;
                    rbtnVolumeControlDisabled.Checked = true;
                    rbtnVolumeControlDisabled.Enabled = false;
                    rbtnVolumeControlEnabled.Enabled = false;
                }
            }
            else
            {
                grpVolumeControl.Enabled = false;
            }
        }

        /// <summary>
        /// Picks the InCom or Spirocom radio type table and its minimum-version table. It keeps a
        /// type only if its minimum version is at or below the unit's build version, which is the
        /// software version with the major part set to 0. For example, "3211.3.9" gives build
        /// 0.3.9, so a type that needs 0.3.5 is kept and one that needs 0.4.0 is dropped. With no
        /// unit selected, the null check fails the InCom test, so the full Spirocom table is
        /// returned.
        /// </summary>
        private Dictionary<string, byte> SelectAllowedRadioTypes(SpiroUnit selectedSpiroDevice)
        {
            Dictionary<string, byte> selectableRadioTypes;
            Dictionary<byte, Version> radioTypesVersionRestriction;

            if (selectedSpiroDevice is InCom)
            {
                selectableRadioTypes = InCom.InComRadioTypes;
                radioTypesVersionRestriction = InCom.InComRadioTypesVersion;
            }
            else
            {
                selectableRadioTypes = Spirocom.SpirocomRadioTypes;
                radioTypesVersionRestriction = Spirocom.SpirocomRadioTypesVersion;
            }

            Dictionary<string, byte> allowedRadioTypes;
            if (selectedSpiroDevice != null)
            {
                allowedRadioTypes = new Dictionary<string, byte>();

                //Device build version is contained in build field s3 3211.3.9
                
                Version deviceVersion = new Version(selectedSpiroDevice.SoftwareVersion);

                Version deviceBuildVersion = new Version(0,deviceVersion.Minor,deviceVersion.Build);

                foreach (var radioType in selectableRadioTypes)
                {
                     // Every value in the radio type table needs an entry in the version table, or
                     // this indexer throws KeyNotFoundException.
                     if (radioTypesVersionRestriction[radioType.Value] <= deviceBuildVersion)
                     {
                         allowedRadioTypes.Add(radioType.Key,radioType.Value);
                     }
                }
            }
            else
            {
                allowedRadioTypes = selectableRadioTypes; //if no device selected - return full list
            }

            return allowedRadioTypes;
        }

        //changes available options for radiotype and bluetoothtype
        private void VersionSettings()
        {
            if (this.SelectedSpiroDevice != null)
            {
                if (this._PrymeBlueAsRadioType)
                {
                    this.bluetoothTypeGropBox.Visible = false;
                    this.rbtnBluetoothTypeInternal.Checked = true;
                }
                else
                {
                    this.bluetoothTypeGropBox.Visible = true;

                    var allowedRadioTypes = this.SelectAllowedRadioTypes(this.SelectedSpiroDevice);

                    if (allowedRadioTypes.ContainsKey(OptionManager.GetOptionFormString("BluetoothTypePrymeBlueBt583")))
                    {
                        allowedRadioTypes.Remove(OptionManager.GetOptionFormString("BluetoothTypePrymeBlueBt583"));
                    }

                    this.cmbRadioType.DataSource = new BindingSource(allowedRadioTypes, null);
                }
            }
        }

        /// <summary>
        /// Counts Uninitialized as supported, so such a property is still sent. There is no null
        /// check, so callers must have a selected unit. Its only callers run after a
        /// UsesByteProtocol check that needs one.
        /// </summary>
        private bool DeviceSupportsProperty(SpirocomProperties property)
        {
            var status = this.SelectedSpiroDevice.IsDevicePropertySupported(property);
            return status != DevicePropertyStatus.NotSupported;
        }

        /// <summary>
        /// Returns false as soon as a mapped property that is Supported or Uninitialized has no
        /// choice made in its group box. For example, after EnableDeviceProperties clears an
        /// Uninitialized TeamTalk, saving and exporting are refused until the user picks a value.
        /// With no unit selected it returns true.
        /// </summary>
        private bool AllValidPropertiesSet()
        {
            foreach (SpirocomProperties property in Enum.GetValues(typeof(SpirocomProperties)))
            {
                if (this._spirocomSettingFormPropertyDictionary.ContainsKey(property) && this.SelectedSpiroDevice != null)
                {
                    var status = this.SelectedSpiroDevice.IsDevicePropertySupported(property);
                    if (((status == DevicePropertyStatus.Supported) ||
                        (status == DevicePropertyStatus.Uninitialized)) &&
                        this._spirocomSettingFormPropertyDictionary[property].IsGroupBoxRadioButtonUnchecked())
                    {
                        return false;
                    }
                }
            }

            return true;
        }

        /// <summary>
        /// Builds one message per property the unit supports, each a three-byte command plus the
        /// value byte from its control, in a fixed order with the save command last. So even a unit
        /// that supports none of them gets one save message. It then wires the sender's four
        /// events, disables communication buttons, enables the unsupported-property log, sizes the
        /// progress bar to the message count and marks the unit busy before starting the
        /// transmission.
        /// </summary>
        private void SaveAndRestartDevice()
        {
            if (SelectedSpiroDevice?.UsesByteProtocol ?? false)
            {
                if (this.AllValidPropertiesSet())
                {
                    List<Message> msgs = new List<Message>();

                    // 0.04 enable RAI (0.04.radioid.01)
                    if (this.DeviceSupportsProperty(SpirocomProperties.ConnectionType))
                    {
                        msgs.Add(SpiroMessages.CreateSpiroRadioTxMessage(
                             this.SelectedSpiroDevice,
                             SpiroMessages.CreateSpiroCommand(new[] { (byte)0, (byte)4, (byte)0 }),
                             (byte)this.connectionTypeGrpBox.Selected));
                    }

                    //  SpirocomProtocol - The following commands are handled the same as the old LordaDex Spirocom and will remain here
                    // 01 VPU on//off/xor/toggle   (01.00.00.xx)
                    if (this.DeviceSupportsProperty(SpirocomProperties.VpuSetting))
                    {
                        msgs.Add(SpiroMessages.CreateSpiroRadioTxMessage(
                             this.SelectedSpiroDevice,
                             SpiroMessages.CreateSpiroCommand(new[] { (byte)1, (byte)0, (byte)0 }),
                             (byte)this.vpuGrpBox.Selected));
                    }


                    // 02 VPU amplification  (01.01.00.xx)
                    if (this.DeviceSupportsProperty(SpirocomProperties.VpuAmpSetting))
                    {
                        msgs.Add(SpiroMessages.CreateSpiroRadioTxMessage(
                             this.SelectedSpiroDevice,
                             SpiroMessages.CreateSpiroCommand(new[] { (byte)1, (byte)1, (byte)0 }),
                             (byte)this.vpuAmpGrpBox.Selected));
                    }

                    // 03 VPU teamtalk etc (01.02.00.xx)
                    if (this.DeviceSupportsProperty(SpirocomProperties.TeamTalk))
                    {
                        msgs.Add(SpiroMessages.CreateSpiroRadioTxMessage(
                             this.SelectedSpiroDevice,
                             SpiroMessages.CreateSpiroCommand(new[] { (byte)1, (byte)2, (byte)0 }),
                             (byte)this.teamTalkGrpBox.Selected));
                    }

                    // 04 enable crypto? (05.00.00.xx)
                    if (this.DeviceSupportsProperty(SpirocomProperties.LockedGroup))
                    {
                        msgs.Add(SpiroMessages.CreateSpiroRadioTxMessage(
                            this.SelectedSpiroDevice,
                            SpiroMessages.CreateSpiroCommand(new[] { (byte)5, (byte)0, (byte)0 }),
                            (byte)this.lockedGroupGrpBox.Selected));
                    }

                    // 05 disable mute mic? (05.01.00.xx)
                    if (this.DeviceSupportsProperty(SpirocomProperties.MuteMic))
                    {
                        msgs.Add(SpiroMessages.CreateSpiroRadioTxMessage(
                            this.SelectedSpiroDevice,
                            SpiroMessages.CreateSpiroCommand(new[] { (byte)5, (byte)1, (byte)0 }),
                            (byte)this.muteMicGrpBox.Selected));
                    }

                    // 06 RadioType (05.02.00.xx)    
                    if (this.DeviceSupportsProperty(SpirocomProperties.RadioType))
                    {
                        // The unboxing cast needs a selected radio type. A null SelectedValue
                        // would throw here.
                        msgs.Add(SpiroMessages.CreateSpiroRadioTxMessage(
                            this.SelectedSpiroDevice,
                            SpiroMessages.CreateSpiroCommand(new[] { (byte)5, (byte)2, (byte)0 }),
                            (byte)this.cmbRadioType.SelectedValue));
                    }

                    //07 BluetoothType
                    if (this.DeviceSupportsProperty(SpirocomProperties.BluetoothType))
                    {
                        msgs.Add(SpiroMessages.CreateSpiroRadioTxMessage(
                            this.SelectedSpiroDevice,
                            SpiroMessages.CreateSpiroCommand(new[] { (byte)5, (byte)3, (byte)0 }),
                            (byte)this.bluetoothTypeGropBox.Selected));
                    }

                    //08 Country
                    if (this.DeviceSupportsProperty(SpirocomProperties.CountrySelection))
                    {
                        msgs.Add(SpiroMessages.CreateSpiroRadioTxMessage(
                            this.SelectedSpiroDevice,
                            SpiroMessages.CreateSpiroCommand(new[] { (byte)5, (byte)4, (byte)0 }),
                            (byte)this.countrySelectGrpBox.Selected));
                    }

                    //09 TurnOffTime
                    if (this.DeviceSupportsProperty(SpirocomProperties.TurnOffTime))
                    {
                        msgs.Add(SpiroMessages.CreateSpiroRadioTxMessage(
                            this.SelectedSpiroDevice,
                            SpiroMessages.CreateSpiroCommand(new[] { (byte)5, (byte)11, (byte)0 }),
                            (byte)this.turnOffTimeGrpBox.Selected));
                    }

                    //10 LeaderGroup
                    if (this.DeviceSupportsProperty(SpirocomProperties.LeaderGroup))
                    {
                        msgs.Add(SpiroMessages.CreateSpiroRadioTxMessage(
                            this.SelectedSpiroDevice,
                            SpiroMessages.CreateSpiroCommand(new[] { (byte)5, (byte)10, (byte)0 }),
                            (byte)this.grpLeaderGroup.Selected));
                    }
                    //11 VolumeControl
                    if (this.DeviceSupportsProperty(SpirocomProperties.VolumeControl))
                    {
                        msgs.Add(SpiroMessages.CreateSpiroRadioTxMessage(
                            this.SelectedSpiroDevice,
                            SpiroMessages.CreateSpiroCommand(new[] { (byte)1, (byte)3, (byte)0 }),
                            (byte)this.grpVolumeControl.Selected));
                    }

                    // 0.03 SAVE!
                    msgs.Add(SpiroMessages.CreateSpiroRadioTxMessage(
                        this.SelectedSpiroDevice,
                        SpiroMessages.CreateSpiroCommand(new[] { (byte)3, (byte)0, (byte)0 }),
                        (byte)0x00));  //<-- always 0 (not 00FF000x)                      

                    // The three strings are the status texts for failure, for success and for
                    // parameters the unit does not support. The sender passes the first two back
                    // to update_MsgListSendFail and update_MsgListSendSuccess.
                    MessageListSender.SpiroMessageListDataSender messageListSender = new MessageListSender.SpiroMessageListDataSender(this.SelectedSpiroDevice, msgs, OptionManager.GetOptionFormString("FailedSettingsChange"), OptionManager.GetOptionFormString("RestartingChangedSettings"), OptionManager.GetOptionFormString("ConfigNotSupported"));
                    messageListSender.MsgListSendFail += (new MessageListSender.OnMessageListSendFail(this.update_MsgListSendFail));
                    messageListSender.MsgListSendReply += (new MessageListSender.OnMessageListSendReply(this.update_MsgListSendReply));
                    messageListSender.MsgListSendSuccess += (new MessageListSender.OnMessageListSendSuccess(this.update_MsgListSendSuccess));
                    messageListSender.MsgListSendParamNotSupported += (new MessageListSender.OnMessageListSendNotSupported(this.update_MsgListSendParamNotSupported));

                    this.GetOptionsForm()?.EnableCommunicationButtons(false);
                    this.SelectedSpiroDevice?.EnableUnsupportedPropertyLog(true);
                    Interaction.SetStatusText(OptionManager.GetOptionFormString("ChangingSettings"));
                    Interaction.SetProgressBarStartValues(msgs.Count);

                    // Set before StartTransmission so that EnableCommunicationButtons keeps the
                    // buttons disabled until a handler finishes. Only update_MsgListSendFail
                    // clears the flag again. The success handler instead disables and removes the
                    // unit.
                    this.SelectedSpiroDevice.IsBusy = true;
                    messageListSender.StartTransmission();
                }
                else
                {
                    Interaction.SetStatusWarning(OptionManager.GetOptionFormString("ChooseAnOptionForAllSetting"));
                }
            }
        }

        /// <summary>
        /// Sends the single restart command 4,0,0 with value 0 and no save. It does not mark the
        /// unit busy and does not listen for not-supported replies. Because it shares
        /// update_MsgListSendSuccess, a successful restart also disables and removes the unit from
        /// the form's selection.
        /// </summary>
        private void RestartDevice()
        {
            if (SelectedSpiroDevice?.UsesByteProtocol ?? false)
            {
                List<Message> msgs = new List<Message>();
                msgs.Add(SpiroMessages.CreateSpiroRadioTxMessage(
                     this.SelectedSpiroDevice,
                     SpiroMessages.CreateSpiroCommand(new[] { (byte)4, (byte)0, (byte)0 }),
                     (byte)0x00));   //<-- always 0 (not 00FF000x) 

                MessageListSender.SpiroMessageListDataSender messageListSender = new MessageListSender.SpiroMessageListDataSender(this.SelectedSpiroDevice, msgs, OptionManager.GetOptionFormString("FailedRestart"), OptionManager.GetOptionFormString("SucessRestart"), OptionManager.GetOptionFormString("ConfigNotSupported"));
                messageListSender.MsgListSendFail += (new MessageListSender.OnMessageListSendFail(this.update_MsgListSendFail));
                messageListSender.MsgListSendReply += (new MessageListSender.OnMessageListSendReply(this.update_MsgListSendReply));
                messageListSender.MsgListSendSuccess += (new MessageListSender.OnMessageListSendSuccess(this.update_MsgListSendSuccess));

                this.GetOptionsForm()?.EnableCommunicationButtons(false);
                this.SelectedSpiroDevice?.EnableUnsupportedPropertyLog(true);
                Interaction.SetStatusText(OptionManager.GetOptionFormString("RestartNoSave"));
                Interaction.SetProgressBarStartValues(msgs.Count);

                messageListSender.StartTransmission();
            }
        }

        /// <summary>
        /// Produces the same commands in the same order as SaveAndRestartDevice, but includes every
        /// property whether or not the unit supports it. That gives twelve setting messages plus
        /// the final save, thirteen in all. GenerateConfiguration writes their payloads to a file
        /// instead of sending them.
        /// </summary>
        private List<RadioTxMessage> GenerateConfigurationSettings()
        {
            List<RadioTxMessage> msgs = new List<RadioTxMessage>();

            // 0.04 enable RAI (0.04.radioid.01)
            msgs.Add(SpiroMessages.CreateSpiroRadioTxMessage(
                     this.SelectedSpiroDevice,
                     SpiroMessages.CreateSpiroCommand(new[] { (byte)0, (byte)4, (byte)0 }),
                     (byte)this.connectionTypeGrpBox.Selected));

            // 01 VPU on//off/xor/toggle   (01.00.00.xx)
            msgs.Add(SpiroMessages.CreateSpiroRadioTxMessage(
                     this.SelectedSpiroDevice,
                     SpiroMessages.CreateSpiroCommand(new[] { (byte)1, (byte)0, (byte)0 }),
                     (byte)this.vpuGrpBox.Selected));

            // 02 VPU amplification  (01.01.00.xx)
            msgs.Add(SpiroMessages.CreateSpiroRadioTxMessage(
                     this.SelectedSpiroDevice,
                     SpiroMessages.CreateSpiroCommand(new[] { (byte)1, (byte)1, (byte)0 }),
                     (byte)this.vpuAmpGrpBox.Selected));

            // 03 VPU teamtalk etc (01.02.00.xx)
            msgs.Add(SpiroMessages.CreateSpiroRadioTxMessage(
                     this.SelectedSpiroDevice,
                     SpiroMessages.CreateSpiroCommand(new[] { (byte)1, (byte)2, (byte)0 }),
                     (byte)this.teamTalkGrpBox.Selected));

            // 04 enable crypto? (05.00.00.xx)
            msgs.Add(SpiroMessages.CreateSpiroRadioTxMessage(
                this.SelectedSpiroDevice,
                SpiroMessages.CreateSpiroCommand(new[] { (byte)5, (byte)0, (byte)0 }),
                (byte)this.lockedGroupGrpBox.Selected));

            // 05 disable mute mic? (05.01.00.xx)
            msgs.Add(SpiroMessages.CreateSpiroRadioTxMessage(
                this.SelectedSpiroDevice,
                SpiroMessages.CreateSpiroCommand(new[] { (byte)5, (byte)1, (byte)0 }),
                (byte)this.muteMicGrpBox.Selected));

            // 06 RadioType (05.02.00.xx)               
            msgs.Add(SpiroMessages.CreateSpiroRadioTxMessage(
                this.SelectedSpiroDevice,
                SpiroMessages.CreateSpiroCommand(new[] { (byte)5, (byte)2, (byte)0 }),
                (byte)this.cmbRadioType.SelectedValue));

            //07 BluetoothType
            msgs.Add(SpiroMessages.CreateSpiroRadioTxMessage(
                this.SelectedSpiroDevice,
                SpiroMessages.CreateSpiroCommand(new[] { (byte)5, (byte)3, (byte)0 }),
                (byte)this.bluetoothTypeGropBox.Selected));

            //08 Country
            msgs.Add(SpiroMessages.CreateSpiroRadioTxMessage(
                this.SelectedSpiroDevice,
                SpiroMessages.CreateSpiroCommand(new[] { (byte)5, (byte)4, (byte)0 }),
                (byte)this.countrySelectGrpBox.Selected));

            //09 TurnOffTime
            msgs.Add(SpiroMessages.CreateSpiroRadioTxMessage(
                this.SelectedSpiroDevice,
                SpiroMessages.CreateSpiroCommand(new[] { (byte)5, (byte)11, (byte)0 }),
                (byte)this.turnOffTimeGrpBox.Selected));

            //10 LeaderGroup
            msgs.Add(SpiroMessages.CreateSpiroRadioTxMessage(
                this.SelectedSpiroDevice,
                SpiroMessages.CreateSpiroCommand(new[] { (byte)5, (byte)10, (byte)0 }),
                (byte)this.grpLeaderGroup.Selected));
            //11 VolumeControl
            msgs.Add(SpiroMessages.CreateSpiroRadioTxMessage(
                this.SelectedSpiroDevice,
                SpiroMessages.CreateSpiroCommand(new[] { (byte)1, (byte)3, (byte)0 }),
                (byte)this.grpVolumeControl.Selected));

            // 0.03 SAVE!
            msgs.Add(SpiroMessages.CreateSpiroRadioTxMessage(
                this.SelectedSpiroDevice,
                SpiroMessages.CreateSpiroCommand(new[] { (byte)3, (byte)0, (byte)0 }),
                (byte)0x00)); //<-- always 0 (not 00FF000x) 

            return msgs;
        }

        /// <summary>
        /// Disables communication buttons and, for byte-protocol units, requests the device info
        /// messages. While the request runs, the unit is marked busy and _isConfiguringGui is set,
        /// so values arriving through the bindings are not taken as user edits. Only the fail and
        /// success events are wired, so the progress bar is not advanced per reply. For other units
        /// only the radio number display is refreshed.
        /// </summary>
        private void GetSettings()
        {
            if (this.SelectedSpiroDevice != null)
            {
                this.GetOptionsForm()?.EnableCommunicationButtons(false);

                if (this.SelectedSpiroDevice.UsesByteProtocol)
                {
                    // get settings command
                    List<Message> msgs = this.SelectedSpiroDevice.GetDeviceInfoMessages();

                    MessageListSender.SpiroMessageListDataSender messageListSender = new MessageListSender.SpiroMessageListDataSender(
                        this.SelectedSpiroDevice, msgs, OptionManager.GetOptionFormString("GetSettingsFailed"), OptionManager.GetOptionFormString("GetSettingsSuccess"), OptionManager.GetOptionFormString("ConfigNotSupported"));
                    messageListSender.MsgListSendFail += (new MessageListSender.OnMessageListSendFail(this.getSettings_MsgListSendFail));
                    messageListSender.MsgListSendSuccess += (new MessageListSender.OnMessageListSendSuccess(this.getSettings_MsgListSendSuccess));

                    Interaction.SetStatusText(OptionManager.GetOptionFormString("GetSettings"));
                    Interaction.SetProgressBarStartValues(msgs.Count());

                    //disable changing the device settings from the gui while get config is running
                    this._isConfiguringGui = true;
                    this.SelectedSpiroDevice.IsBusy = true;


                    // send settings change command
                    messageListSender.StartTransmission();
                }

                // Runs right after StartTransmission without waiting for the getSettings handlers.
                // Those handlers re-enable the buttons and clear _isConfiguringGui themselves.
                this.DisplaySerialNr();
                this.GetOptionsForm()?.EnableCommunicationButtons(true);
            }
        }
        /// <summary>
        /// Refuses to export until AllValidPropertiesSet passes. It then asks for a file and writes
        /// an XML document with a LordaDexSettingsFile root and one Message element per generated
        /// message. Any exception from the dialog, message building or saving is caught and only a
        /// generic error box is shown, without the exception details.
        /// </summary>
        public void GenerateConfiguration()
        {
            if (this.AllValidPropertiesSet())
            {
                // Present the Save dialog
                FileDialog dlg = new SaveFileDialog();
                dlg.DefaultExt = "inmsp";  //Spirocom LordaDex Setting Profile
                dlg.FileName = "LordaDexSettings";
                dlg.Filter = OptionManager.GetOptionFormString("LordaDexSettingConfiguration") + " |*.inmsp|All Files|*.*";

                dlg.Title = OptionManager.GetOptionFormString("SaveLordaDexSettingConfiguration");

                try
                {
                    if (dlg.ShowDialog() == DialogResult.OK && dlg.FileName != null)
                    {
                        List<RadioTxMessage> msgs = new List<RadioTxMessage>();
                        // Inserting at msgs.Count into the empty list simply appends all generated
                        // messages.
                        msgs.InsertRange(msgs.Count, this.GenerateConfigurationSettings());

                        XmlDocument doc = new XmlDocument();

                        XmlNode docNode = doc.CreateXmlDeclaration("1.0", "UTF-8", null);
                        doc.AppendChild(docNode);

                        XmlElement rootNode = doc.CreateElement("LordaDexSettingsFile");
                        doc.AppendChild(rootNode);

                        foreach (var msg in msgs)
                        {
                            List<byte> msgPayload = msg.Payload;
                            XmlElement messageElement = doc.CreateElement("Message");
                            XmlText textNode;

                            // Each payload byte becomes two uppercase hex digits with no
                            // separators, so the bytes 0x0A and 0xFF give "0AFF".
                            string hexPayload = "";
                            foreach (byte data in msgPayload)
                            {
                                hexPayload += string.Format("{0:X2}", data);
                            }

                            textNode = doc.CreateTextNode(hexPayload);

                            messageElement.AppendChild(textNode);
                            rootNode.AppendChild(messageElement);
                        }

                        doc.Save(dlg.FileName);
                        Interaction.SetStatusSuccess(OptionManager.GetOptionFormString("ConfigurationCreated"));
                    }
                }
                catch (Exception)
                {
                    LordaDexMessageBox.Show(OptionManager.GetOptionFormString("ConfigurationCreatedError"), false);
                }
            }
            else
            {
                Interaction.SetStatusWarning(OptionManager.GetOptionFormString("ChooseAnOptionForAllSetting"));
            }
        }

        /// <summary>
        /// Enables the control when spirocom onform controll is enabled and a device is connected. 
        /// </summary>
        public void EnableSpirocomSettings()
        {
            if (this.SelectedSpiroDevice != null)
            {
                if (this.SelectedSpiroDevice.UsesByteProtocol)
                {
                    this.vpuGrpBox.Enabled = true;
                    this.connectionTypeGrpBox.Enabled = true;
                    this.lockedGroupGrpBox.Enabled = true;
                    this.muteMicGrpBox.Enabled = true;
                    this.vpuAmpGrpBox.Enabled = true;
                    this.radioTypeGrpBox.Enabled = true;
                    this.teamTalkGrpBox.Enabled = true;
                    this.bluetoothTypeGropBox.Enabled = true;
                    this.countrySelectGrpBox.Enabled = true;
                    this.turnOffTimeGrpBox.Enabled = true;
                    this.grpLeaderGroup.Enabled = true;
                    this.grpVolumeControl.Enabled = true;

                    this.serialNrGrpBox.Visible = true;
                    this.radioNrGrpBox.Visible = false;
                }
                else
                {
                    // No support for these commands
                    this.btnGenerateConfiguration.Enabled = false;
                    this.btnSaveAndRestart.Enabled = false;
                    this.btnRestart.Enabled = false;
                    this.btnGetSettings.Enabled = false;
                    this.serialNrGrpBox.Visible = false;
                    this.radioNrGrpBox.Visible = true;
                }
            }
            else
            {
                this.btnChangeSerialNr.Enabled = false;
                this.btnGenerateConfiguration.Enabled = false;
                this.btnSaveAndRestart.Enabled = false;
                this.btnRestart.Enabled = false;
                this.btnGetSettings.Enabled = false;
                this.serialNrGrpBox.Visible = false;
                this.radioNrGrpBox.Visible = false;
            }
        }

        private void DisableVpuToggleOption()
        {
            Action action = delegate { this.rbtnVpuToggle.Visible = false; };

            Invoker.Gui(this, action);
        }

        /// <summary>
        /// Called when a serial byte box gets focus. Selecting all of its text makes typing replace
        /// both hex digits.
        /// </summary>
        private void SelectTextInRTB(RichTextBox rtb)
        {
            rtb.Select(0, rtb.TextLength);
        }

        /// <summary>
        /// Binds the fields shared by all SpiroUnits, then the two properties that only Spirocom
        /// has.
        /// </summary>
        private void BindSpirocomData()
        {
            this.BindInComData();
            // With OnPropertyChanged, every change to the control's bound value is written to the
            // unit at once, not only when focus leaves the control.
            this.grpLeaderGroup.DataBind(this.SelectedSpiroDevice, nameof(Spirocom.LeaderGroupSetting), DataSourceUpdateMode.OnPropertyChanged);
            this.grpVolumeControl.DataBind(this.SelectedSpiroDevice, nameof(Spirocom.VolumeControlSetting), DataSourceUpdateMode.OnPropertyChanged);
        }
        private void BindInComData()
        {
            // The combo box gets its filtered list before the radio type box is bound, so the
            // bound value can be matched against the entries.
            this.cmbRadioType.DataSource = new BindingSource(this.SelectAllowedRadioTypes(this.SelectedSpiroDevice), null);
            this.vpuGrpBox.DataBind(this.SelectedSpiroDevice, nameof(SpiroUnit.VpuSetting), DataSourceUpdateMode.OnPropertyChanged);
            this.connectionTypeGrpBox.DataBind(this.SelectedSpiroDevice, nameof(SpiroUnit.ConnectionTypeSetting), DataSourceUpdateMode.OnPropertyChanged);
            this.lockedGroupGrpBox.DataBind(this.SelectedSpiroDevice, nameof(SpiroUnit.LockedGroupSetting), DataSourceUpdateMode.OnPropertyChanged);
            this.muteMicGrpBox.DataBind(this.SelectedSpiroDevice, nameof(SpiroUnit.MuteMicSetting), DataSourceUpdateMode.OnPropertyChanged);
            this.vpuAmpGrpBox.DataBind(this.SelectedSpiroDevice, nameof(SpiroUnit.VpuAmpSetting), DataSourceUpdateMode.OnPropertyChanged);
            this.teamTalkGrpBox.DataBind(this.SelectedSpiroDevice, nameof(SpiroUnit.TeamTalkSetting), DataSourceUpdateMode.OnPropertyChanged);
            this.radioTypeGrpBox.DataBind(this.SelectedSpiroDevice, nameof(SpiroUnit.RadioTypeSetting), DataSourceUpdateMode.OnPropertyChanged);
            this.bluetoothTypeGropBox.DataBind(this.SelectedSpiroDevice, nameof(SpiroUnit.BluetoothTypeSetting), DataSourceUpdateMode.OnPropertyChanged);
            this.countrySelectGrpBox.DataBind(this.SelectedSpiroDevice, nameof(SpiroUnit.CountrySelectionSetting), DataSourceUpdateMode.OnPropertyChanged);
            this.turnOffTimeGrpBox.DataBind(this.SelectedSpiroDevice, nameof(SpiroUnit.TurnOffTimeSetting), DataSourceUpdateMode.OnPropertyChanged);
        }

        /// <summary>
        /// Changes the spiro device serial nr.
        /// 
        /// Creates the Spirocom setup command and adds it to the output queue. 
        /// </summary>
        private void ChangeSpiroDeviceSerialNr()
        {
            if (this.SelectedSpiroDevice != null)
            {
                if (this.SelectedSpiroDevice.UsesByteProtocol)
                {
                    // The order tb_serialNr3 to tb_serialNr0 matches DisplaySerialNr, which fills
                    // tb_serialNr3 from element 0 of the serial number bytes.
                    if(this.CreateUnitSerialNumber(new []{tb_serialNr3,tb_serialNr2,tb_serialNr1,tb_serialNr0}) != null)
                    { 
                        ChangeDeviceSerialNumber();
                    }
                }
                else
                {
                    this.ChangeDeviceRadioNumber();
                }
            }
        }

        /// <summary>
        /// Called for every group box selection and for combo box index changes.
        /// </summary>
        private void SelectionChanged(object sender, EventArgs e)
        {
            // Switching radio buttons raises events for both the unchecked and the newly checked
            // button, and this line drops the unchecked one. A sender that is not a RadioButton
            // yields null, and null == false is false, so it passes through.
            if ((sender as RadioButton)?.Checked == false)
            {
                return;
            }
            if (selectedDevice == null)
            {
                return;
            }

            this.EnableVpuAmpOption();
            this.EnableConnectionTypeOptions();
            this.EnableRadioTypeOptions();
            this.EnableVolumeControlOptions();

            // Only user edits made after the unit's configuration has been read are flagged. That
            // stops the values filled in while binding or reading settings from being reported as
            // unsaved changes.
            if (this.SelectedSpiroDevice != null && 
                this.SelectedSpiroDevice.ConfigurationRead && 
                !this._isConfiguringGui)
            {
                this.SelectedSpiroDevice.UnitSettingsChanged = true;
            }
        }

        /// <summary>
        /// Same rule as SelectionChanged, for the serial number boxes and the radio number field.
        /// </summary>
        private void SerialNumberChanged(object sender, EventArgs e)
        {
            if (this.SelectedSpiroDevice != null &&
                this.SelectedSpiroDevice.ConfigurationRead &&
                !this._isConfiguringGui)
            {
                this.SelectedSpiroDevice.SerialNumberChanged = true;
            }
        }

        /// <summary>
        /// Sends two messages: the serial number command 0,0,0 carrying the four parsed bytes, then
        /// the save command 3,0,0 with value 0xFF. The save in SaveAndRestartDevice uses value 0
        /// instead. The unit is not marked busy, and not-supported replies are not handled here.
        /// </summary>
        private void ChangeDeviceSerialNumber()
        {
            if (SelectedSpiroDevice?.UsesByteProtocol ?? false)
            {
                List<Message> msgs = new List<Message>();

                // sync word. 1 byte.  00
                // serial nr.  4 bytes.
                // checksum.   1 byte. xor over all bytes above and not included the sync word.
                msgs.Add(SpiroMessages.CreateSpiroRadioTxMessage(
                    this.SelectedSpiroDevice,
                    SpiroMessages.CreateSpiroCommand(new[] { (byte)0, (byte)0, (byte)0 }),
                    this.CreateUnitSerialNumber(new[] { tb_serialNr3, tb_serialNr2, tb_serialNr1, tb_serialNr0 })));

                // saveword
                msgs.Add(SpiroMessages.CreateSpiroRadioTxMessage(
                    this.SelectedSpiroDevice,
                    SpiroMessages.CreateSpiroCommand(new[] { (byte)3, (byte)0, (byte)0 }),
                    (byte)0xFF));

                MessageListSender.SpiroMessageListDataSender messageListSender = new MessageListSender.SpiroMessageListDataSender(this.SelectedSpiroDevice, msgs, OptionManager.GetOptionFormString("FailedSerialNrChange"), OptionManager.GetOptionFormString("SuccessfullSerialNrChange"), OptionManager.GetOptionFormString("ConfigNotSupported"));
                messageListSender.MsgListSendFail += (new MessageListSender.OnMessageListSendFail(this.update_MsgListSendFail));
                messageListSender.MsgListSendReply += (new MessageListSender.OnMessageListSendReply(this.update_MsgListSendReply));
                messageListSender.MsgListSendSuccess += (new MessageListSender.OnMessageListSendSuccess(this.update_MsgListSendSuccess));

                this.GetOptionsForm()?.EnableCommunicationButtons(false);
                this.SelectedSpiroDevice?.EnableUnsupportedPropertyLog(true);
                Interaction.SetStatusText(OptionManager.GetOptionFormString("ChangingSerialNr"));
                Interaction.SetProgressBarStartValues(msgs.Count);

                messageListSender.StartTransmission();
            }
        }

        /// <summary>
        /// Only for units without the byte protocol that have a dongle. The NumericUpDown value is
        /// cast to uint and sent as a decimal string with the RADIO_NR message ID, so 1234 is sent
        /// as "1234". Any exception is shown with its stack trace and logged. The finally block
        /// reports failure for every path that did not send, including a byte-protocol unit with a
        /// dongle, which gets no log entry.
        /// </summary>
        private void ChangeDeviceRadioNumber()
        {
            bool success = false;
            try
            {
                if (this.SelectedSpiroDevice != null)
                {
                    if(this.SelectedSpiroDevice.SpiroDongle != null) { 
                        if (!this.SelectedSpiroDevice.UsesByteProtocol)
                        {
                            uint radioNr = (uint)this.numRadioNumber.Value;

                            this.SelectedSpiroDevice.SpiroDongle.SendSpirocomStringMessage(
                                SpircomMessageID.RADIO_NR,
                                radioNr.ToString());


                            // The new number has been sent, so the edit is no longer pending.
                            this.SelectedSpiroDevice.SerialNumberChanged = false;
                            success = true;
                        }
                    }
                    else
                    {
                        logger.Error("Cannot change RadioNR: selectedSpiroDevice.SpiroDongle is null");
                    }
                }
                else
                {
                    logger.Error("Cannot change RadioNR: selectedSpiroDevice is null");
                }
            }
            catch (Exception ex)
            {
                LordaDexMessageBox.Show(ex.Message + Environment.NewLine + ex.StackTrace,true);
                logger.Error(ex);
            }
            finally
            {
                if (success)
                {
                    Interaction.SetStatusSuccess("SuccessfullRadioNrChange");
                }
                else
                {
                    Interaction.SetStatusFailed("FailedRadioNrChange");
                }
            }
        }
        /// <summary>
        /// Users with Developer authority first get both number boxes and the change button shown.
        /// The unit-specific rules below then decide which number box stays visible. The change
        /// button is made visible nowhere else, so other users never see it.
        /// </summary>
        private void ShowSerialNrSettingGroupBox() //shows RadioNr Setting For Pryme Blue Bluetooth device
        {
            Action action = delegate
            {
                if (LogInHandler.CurrentUserHasAuthority(LogInHandler.Authorities.Developer))
                {
                    this.serialNrGrpBox.Visible = true;
                    this.radioNrGrpBox.Visible = true;
                    this.btnChangeSerialNr.Visible = true;
                }

                if (this.SelectedSpiroDevice != null)
                {
                    if (SelectedSpiroDevice?.UsesByteProtocol ?? false)
                    {
                        this.serialNrGrpBox.Visible = true;
                        this.radioNrGrpBox.Visible = false;
                    }
                    else
                    {
                        this.serialNrGrpBox.Visible = false;
                        this.radioNrGrpBox.Visible = true;
                    }
                }
                else
                {
                    this.serialNrGrpBox.Visible = false;
                    this.radioNrGrpBox.Visible = false;
                }
            };
            Invoker.Gui(this, action);
        }

        /// <summary>
        /// First applies the visibility rules. A byte-protocol unit then has its 32-bit
        /// SerialNumber split into four bytes shown as two-digit hex, and the radio number is
        /// zeroed. For example, the bytes 0x12, 0x34, 0x56, 0x78 fill tb_serialNr3 to tb_serialNr0
        /// with "12", "34", "56", "78". Other units have the hex boxes emptied and the radio number
        /// set to SerialNumber.
        /// </summary>
        private void DisplaySerialNr()
        {
            this.ShowSerialNrSettingGroupBox();

            if (this.SelectedSpiroDevice != null)
            {
                if (SelectedSpiroDevice.UsesByteProtocol)
                {
                    Action action = delegate
                    {
                        byte[] serialNrBytes = Utility.Uint32ToByteArray(this.SelectedSpiroDevice.SerialNumber);
                        this.tb_serialNr3.Text = serialNrBytes[0].ToString("X2");
                        this.tb_serialNr2.Text = serialNrBytes[1].ToString("X2");
                        this.tb_serialNr1.Text = serialNrBytes[2].ToString("X2");
                        this.tb_serialNr0.Text = serialNrBytes[3].ToString("X2");

                        this.numRadioNumber.Value = 0;
                    };

                    Invoker.Gui(this, action);
                }
                else
                {
                    Action action = delegate
                    {
                        this.tb_serialNr3.Clear();
                        this.tb_serialNr2.Clear();
                        this.tb_serialNr1.Clear();
                        this.tb_serialNr0.Clear();

                        this.numRadioNumber.Value = this.SelectedSpiroDevice.SerialNumber;



                        // Setting numRadioNumber.Value raises ValueChanged and so
                        // SerialNumberChanged, which can set this flag when _isConfiguringGui is
                        // false. Clearing it afterwards stops the displayed value from counting as
                        // an unsaved edit.
                        this.SelectedSpiroDevice.SerialNumberChanged = false;
                    };

                    Invoker.Gui(this, action);
                }
            }
        }

        /// <summary>
        /// Parses the boxes in the order given and returns their bytes in that order. At the first
        /// box that fails, it shows an InvalidSerialNumber message, turns that box red and returns
        /// null. Boxes parsed before it are turned black, and boxes after it are left as they were.
        /// For example "7F" gives 0x7F, while an empty box or "G1" fails.
        /// </summary>
        private byte[] CreateUnitSerialNumber(params RichTextBox[] serialNrBytes)
        {
            List<byte> data = new List<byte>();

            foreach (var b in serialNrBytes)
            {
                byte serialNrByte;
                if (this.ValidateAndConvertSerialNrByte(b.Text, out serialNrByte))
                {
                    data.Add(serialNrByte);
                    b.ForeColor = Color.Black;
                }
                else
                {
                    LordaDexMessageBox.Show(OptionManager.GetOptionFormString("InvalidSerialNumber"), false);
                    b.ForeColor = Color.Red;
                    return null;
                }
            }

            return data.ToArray();
        }

        /// <summary>
        /// Parses the text as hex with the invariant culture. Surrounding white space is allowed,
        /// but a "0x" prefix is not. The boxes take at most two characters, so any valid input
        /// falls in 00 to FF. When parsing fails, outdata is set to 0xA5 and the method returns
        /// false.
        /// </summary>
        private bool ValidateAndConvertSerialNrByte(string serialNrByte, out byte outdata)
        {
            bool success = byte.TryParse(serialNrByte, NumberStyles.HexNumber, CultureInfo.InvariantCulture, out outdata);
            if (!success)
            {
                outdata = 0xA5;
            }
            return success;

        }

        #region EventHandling
        /// <summary>
        /// Goes straight to the change when neither the device name nor the unit settings have
        /// unsaved edits. Otherwise it asks for confirmation, with a caption that depends on the
        /// protocol. Declining reports the change as canceled in the status bar.
        /// </summary>
        private void btnChangeSerialNr_Click(object sender, EventArgs e)
        {
            if (this.SelectedSpiroDevice != null)
            {
                if (!this.SelectedSpiroDevice.DeviceNameChanged && !this.SelectedSpiroDevice.UnitSettingsChanged)
                {
                    this.ChangeSpiroDeviceSerialNr();
                }
                else if (LordaDexMessageBox.Show(
                    OptionManager.GetOptionFormString("WarningUnsavedChanges") + this.SelectedSpiroDevice.GetMessageForDeviceSettingsChanged(),
                    (this.SelectedSpiroDevice.UsesByteProtocol) ? OptionManager.GetOptionFormString("ChangeSerialNr") : OptionManager.GetOptionFormString("ChangeRadioNr"),
                    MessageBoxButtons.YesNo,
                    MessageBoxIcon.Exclamation,
                    false) == DialogResult.Yes)
                {
                    this.ChangeSpiroDeviceSerialNr();
                }
                else
                {
                    Interaction.SetStatusFailed((this.SelectedSpiroDevice.UsesByteProtocol) ? OptionManager.GetOptionFormString("ChangeSerialNrCanceled") : OptionManager.GetOptionFormString("ChangeRadioNrCanceled"));
                }
            }
        }

        /// <summary>
        /// Like the three handlers below, this selects the whole box content on focus so the user
        /// overwrites both digits.
        /// </summary>
        private void tb_serialNr3_Enter(object sender, EventArgs e)
        {
            this.SelectTextInRTB(this.tb_serialNr3);
        }

        private void tb_serialNr2_Enter(object sender, EventArgs e)
        {
            this.SelectTextInRTB(this.tb_serialNr2);
        }

        private void tb_serialNr1_Enter(object sender, EventArgs e)
        {
            this.SelectTextInRTB(this.tb_serialNr1);
        }

        private void tb_serialNr0_Enter(object sender, EventArgs e)
        {
            this.SelectTextInRTB(this.tb_serialNr0);
        }

        /// <summary>
        /// Handles the MsgListSendSuccess event of the update control.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="remainingMessagesToSend">The remaining messages to send.</param>
        /// <param name="sucessString">The sucess string.</param>
        private void update_MsgListSendSuccess(object sender, int remainingMessagesToSend, string sucessString)
        {
            var selectedSpiroDevice = (sender as MessagesListSender)?.TargetDevice as SpiroUnit;                    
            if (this._paramNotSupportedEventReceived)
            {
                Interaction.SetStatusWarning(OptionManager.GetOptionFormString("ConfigNotSupported"));
                LordaDexMessageBox.Show(selectedSpiroDevice?.GetUnsupportedProperties(), OptionManager.GetOptionFormString("ConfigNotSupported"), MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1, 0, false);
            }
            else
            {
                Interaction.SetStatusSuccess(sucessString);
            }

            if (selectedSpiroDevice != null)
            {
                selectedSpiroDevice.Enabled = false;
                selectedSpiroDevice.ResetSettingChanged();
            }

            selectedSpiroDevice?.EnableUnsupportedPropertyLog(false);
            this._paramNotSupportedEventReceived = false;
            this.GetOptionsForm()?.EnableCommunicationButtons(true);

            selectedSpiroDevice?.Remove();
        }

        /// <summary>
        /// Handles the MsgListSendReply event of the update control.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="receivedData">The received data.</param>
        /// <param name="remainingMessagesToSend">The remaining messages to send.</param>
        private void update_MsgListSendReply(object sender, byte[] receivedData, int remainingMessagesToSend)
        {
            Interaction.SetStatusText(OptionManager.GetOptionFormString("PackagesRemaining") + ": " + remainingMessagesToSend);
            Interaction.UpdateProgressbarValuesLeft(remainingMessagesToSend);
        }

        /// <summary>
        /// Handles the MsgListSendFail event of the update control.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="nrOfSentMessages">The remaining messages to send.</param>
        /// <param name="failString">The fail string.</param>
        private void update_MsgListSendFail(object sender, int nrOfSentMessages, string failString)
        {
            var selectedSpiroDevice = (sender as MessagesListSender)?.TargetDevice as SpiroUnit;
            if (selectedSpiroDevice != null)
            {
                selectedSpiroDevice.IsBusy = false;
            }

            Interaction.SetStatusFailed(failString);
            selectedSpiroDevice?.EnableUnsupportedPropertyLog(false);
            this._paramNotSupportedEventReceived = false;
            this.GetOptionsForm()?.EnableCommunicationButtons(true);
        }

        /// <summary>
        /// Only records that some parameter was refused. The success handler shows the summary once
        /// transmission ends. Progress is advanced just like for a normal reply.
        /// </summary>
        private void update_MsgListSendParamNotSupported(object sender, byte[] receivedData, int remainingMessagesToSend)
        {
            this._paramNotSupportedEventReceived = true;
            Interaction.SetStatusText(OptionManager.GetOptionFormString("PackagesRemaining") + ": " + remainingMessagesToSend);
            Interaction.UpdateProgressbarValuesLeft(remainingMessagesToSend);
        }

        /// <summary>
        /// Ends a GetSettings read. The busy flag is cleared and the result or not-supported
        /// warning reported. The unit is kept, unlike in update_MsgListSendSuccess.
        /// _isConfiguringGui is cleared, and then both change flags are reset so values loaded from
        /// the unit do not count as unsaved edits.
        /// </summary>
        private void getSettings_MsgListSendSuccess(object sender, int remainingMessagesToSend, string sucessString)
        {
            var selectedSpiroDevice = (sender as MessagesListSender)?.TargetDevice as SpiroUnit;
            if (selectedSpiroDevice != null)
            {
                selectedSpiroDevice.IsBusy = false;
            }

            if (this._paramNotSupportedEventReceived)
            {
                Interaction.SetStatusWarning(OptionManager.GetOptionFormString("ConfigNotSupported"));
                LordaDexMessageBox.Show(selectedSpiroDevice?.GetUnsupportedProperties(), OptionManager.GetOptionFormString("ConfigNotSupported"), MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1, 0, false);
            }
            else
            {
                Interaction.SetStatusSuccess(sucessString);
            }

            selectedSpiroDevice?.EnableUnsupportedPropertyLog(false);
            this._paramNotSupportedEventReceived = false;
            this.GetOptionsForm()?.EnableCommunicationButtons(true);
            this._isConfiguringGui = false;
            if (selectedSpiroDevice != null)
            {
                selectedSpiroDevice.SerialNumberChanged = false;
                selectedSpiroDevice.UnitSettingsChanged = false;
            }
        }
        /// <summary>
        /// Like update_MsgListSendFail, but also clears _isConfiguringGui, which GetSettings set.
        /// The change flags are not reset, because nothing was loaded.
        /// </summary>
        private void getSettings_MsgListSendFail(object sender, int nrOfSentMessages, string failString)
        {
            var selectedSpiroDevice = (sender as MessagesListSender)?.TargetDevice as SpiroUnit;
            if (selectedSpiroDevice != null)
            {
                selectedSpiroDevice.IsBusy = false;
            }
            Interaction.SetStatusFailed(failString);
            selectedSpiroDevice?.EnableUnsupportedPropertyLog(false);
            this._paramNotSupportedEventReceived = false;
            this.GetOptionsForm()?.EnableCommunicationButtons(true);
            this._isConfiguringGui = false;

        }

        private void btnGenerateConfiguration_Click(object sender, EventArgs e)
        {
            this.GenerateConfiguration();
        }

        /// <summary>
        /// Asks for confirmation whenever any setting of the unit is unsaved, since a restart
        /// without saving discards them. Declining leaves the status bar unchanged.
        /// </summary>
        private void btnRestart_Click(object sender, EventArgs e)
        {
            if (this.SelectedSpiroDevice != null)
            {
                if (!this.SelectedSpiroDevice.AnySettingsChanged)
                {
                    this.RestartDevice();
                }
                else if (LordaDexMessageBox.Show(OptionManager.GetOptionFormString("WarningUnsavedChanges") + this.SelectedSpiroDevice.GetMessageForDeviceSettingsChanged(),
                    OptionManager.GetOptionFormString("RestartDeviceWithoutSaving"),
                    MessageBoxButtons.YesNo,
                    MessageBoxIcon.Exclamation,
                    false) == DialogResult.Yes)
                {
                    this.RestartDevice();
                }
            }
        }

        /// <summary>
        /// Only a pending device name change triggers the warning here. Unsaved unit settings need
        /// no prompt, because this path sends the current control values to the unit.
        /// </summary>
        private void btnSaveAndRestart_Click(object sender, EventArgs e)
        {
            if (this.SelectedSpiroDevice != null)
            {
                if (!this.SelectedSpiroDevice.DeviceNameChanged)
                {
                    this.SaveAndRestartDevice();
                }
                else if (LordaDexMessageBox.Show(OptionManager.GetOptionFormString("WarningUnsavedChanges") + this.SelectedSpiroDevice.GetMessageForDeviceSettingsChanged(),
                    OptionManager.GetOptionFormString("SaveRestartDevice"),
                    MessageBoxButtons.YesNo,
                    MessageBoxIcon.Exclamation,
                    false) == DialogResult.Yes)
                {
                    this.SaveAndRestartDevice();
                }
                else
                {
                    Interaction.SetStatusFailed(OptionManager.GetOptionFormString("SaveRestartDeviceCanceled"));
                }
            }
        }

        /// <summary>
        /// Reading settings overwrites the controls through the bindings, so pending unit setting
        /// or serial number edits must be confirmed first.
        /// </summary>
        private void btnGetSettings_Click(object sender, EventArgs e)
        {
            if (this.SelectedSpiroDevice != null)
            {
                if (!this.SelectedSpiroDevice.UnitSettingsChanged && !this.SelectedSpiroDevice.SerialNumberChanged)
                {
                    this.GetSettings();
                }
                else if (LordaDexMessageBox.Show(OptionManager.GetOptionFormString("WarningUnsavedChanges") + this.SelectedSpiroDevice.GetMessageForDeviceSettingsChanged(),
                    OptionManager.GetOptionFormString("GetSettings"),
                    MessageBoxButtons.YesNo,
                    MessageBoxIcon.Exclamation,
                    false) == DialogResult.Yes)
                {
                    this.GetSettings();
                }
                else
                {
                    Interaction.SetStatusFailed(OptionManager.GetOptionFormString("GetSettingsCanceled"));
                }
            }
        }
        #endregion

        #region Component Designer generated code

        /// <summary>
        /// Disposed in Dispose when disposing is true.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Button btnSaveAndRestart;
        private System.Windows.Forms.Button btnRestart;
        /// <summary>
        /// Like the other RadioButtonGroupBox fields, it exposes Selected, the value the
        /// constructor assigned to its checked radio button. The save and export paths send that
        /// value as the setting byte.
        /// </summary>
        private CytaDor.Utilities.RadioButtonGroupBox vpuGrpBox;
        private System.Windows.Forms.RadioButton rbtnVpuXor;
        private System.Windows.Forms.RadioButton rbtnVpuOff;
        private System.Windows.Forms.RadioButton rbtnVpuToggle;
        private System.Windows.Forms.RadioButton rbtnVpuOn;
        private CytaDor.Utilities.RadioButtonGroupBox connectionTypeGrpBox;
        private System.Windows.Forms.RadioButton rbtnConnectionTypeRAI;
        private System.Windows.Forms.RadioButton rbtnConnectionTypeBluetooth;
        private CytaDor.Utilities.RadioButtonGroupBox lockedGroupGrpBox;
        private System.Windows.Forms.RadioButton rbtnLockedGroupOff;
        private System.Windows.Forms.RadioButton rbtnLockedGroupOn;
        private CytaDor.Utilities.RadioButtonGroupBox muteMicGrpBox;
        private System.Windows.Forms.RadioButton rbtnMuteMicDisable;
        private System.Windows.Forms.RadioButton rbtnMuteMicEnable;
        private System.Windows.Forms.Button btnGenerateConfiguration;
        private CytaDor.Utilities.RadioButtonGroupBox vpuAmpGrpBox;
        private System.Windows.Forms.RadioButton rbtnVpuAmpMid;
        private System.Windows.Forms.RadioButton rbtnVpuAmpHigh;
        private System.Windows.Forms.RadioButton rbtnVpuAmpLow;
        private CytaDor.Utilities.RadioButtonGroupBox teamTalkGrpBox;
        private System.Windows.Forms.RadioButton rbtnTeamTalkDisabled;
        private System.Windows.Forms.RadioButton rbtnTeamTalkEnabled;
        private System.Windows.Forms.GroupBox serialNrGrpBox;
        /// <summary>
        /// One of four two-character hex boxes. tb_serialNr3 shows element 0 of the serial number
        /// bytes and tb_serialNr0 shows element 3.
        /// </summary>
        private System.Windows.Forms.RichTextBox tb_serialNr3;
        private System.Windows.Forms.RichTextBox tb_serialNr2;
        private System.Windows.Forms.RichTextBox tb_serialNr1;
        private System.Windows.Forms.RichTextBox tb_serialNr0;
        private System.Windows.Forms.Button btnChangeSerialNr;
        private CytaDor.Utilities.RadioButtonGroupBox bluetoothTypeGropBox;
        private System.Windows.Forms.RadioButton rbtnBluetoothTypePrymeBlueBt583;
        private System.Windows.Forms.RadioButton rbtnBluetoothTypeInternal;
        private System.Windows.Forms.RadioButton rbtnConnectionTypeCord;
        private CytaDor.Utilities.RadioButtonGroupBox countrySelectGrpBox;
        private System.Windows.Forms.RadioButton rbtnCountryEU;
        private System.Windows.Forms.RadioButton rbtnCountryUS;
        private CytaDor.Utilities.RadioButtonGroupBox grpLeaderGroup;
        private System.Windows.Forms.RadioButton rbtnLeaderGroupResetToSixteen;
        private System.Windows.Forms.RadioButton rbtnLeaderGroupSetLeaderOne;
        /// <summary>
        /// Filled from the Dictionary&lt;string, byte&gt; chosen by SelectAllowedRadioTypes. Its
        /// SelectedValue is the radio type byte sent with command 5,2,0.
        /// </summary>
        private System.Windows.Forms.ComboBox cmbRadioType;
        private CytaDor.Utilities.ComboBoxGroupBox radioTypeGrpBox;
        private System.Windows.Forms.GroupBox radioNrGrpBox;
        /// <summary>
        /// Holds the radio number used by units without the byte protocol. For byte-protocol units
        /// it is set to 0 by DisplaySerialNr.
        /// </summary>
        private System.Windows.Forms.NumericUpDown numRadioNumber;
        private System.Windows.Forms.Button btnGetSettings;
        private System.Windows.Forms.RadioButton rbtnTurnOffTime30;
        private System.Windows.Forms.RadioButton rbtnTurnOffTime15;
        private System.Windows.Forms.RadioButton rbtnTurnOffTime05;
        private CytaDor.Utilities.RadioButtonGroupBox turnOffTimeGrpBox;
        private CytaDor.Utilities.RadioButtonGroupBox grpVolumeControl;
        private System.Windows.Forms.RadioButton rbtnVolumeControlEnabled;
        private System.Windows.Forms.RadioButton rbtnVolumeControlDisabled;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // Releases the container's components only on an explicit dispose, then lets the base
            // class release the control.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Creates and lays out every control. All setting group boxes start disabled, except the
        /// turn-off time box and the radio number box. The serial number box and the change button
        /// start hidden, and each serial box takes at most two characters. Several options start
        /// checked, for example VPU on, Bluetooth and Internal, until binding replaces them with
        /// the unit's values.
        /// </summary>
        private void InitializeComponent()
        {
            this.btnRestart = new System.Windows.Forms.Button();
            this.btnSaveAndRestart = new System.Windows.Forms.Button();
            this.vpuGrpBox = new CytaDor.Utilities.RadioButtonGroupBox();
            this.rbtnVpuXor = new System.Windows.Forms.RadioButton();
            this.rbtnVpuOff = new System.Windows.Forms.RadioButton();
            this.rbtnVpuToggle = new System.Windows.Forms.RadioButton();
            this.rbtnVpuOn = new System.Windows.Forms.RadioButton();
            this.connectionTypeGrpBox = new CytaDor.Utilities.RadioButtonGroupBox();
            this.rbtnConnectionTypeCord = new System.Windows.Forms.RadioButton();
            this.rbtnConnectionTypeRAI = new System.Windows.Forms.RadioButton();
            this.rbtnConnectionTypeBluetooth = new System.Windows.Forms.RadioButton();
            this.lockedGroupGrpBox = new CytaDor.Utilities.RadioButtonGroupBox();
            this.rbtnLockedGroupOff = new System.Windows.Forms.RadioButton();
            this.rbtnLockedGroupOn = new System.Windows.Forms.RadioButton();
            this.muteMicGrpBox = new CytaDor.Utilities.RadioButtonGroupBox();
            this.rbtnMuteMicDisable = new System.Windows.Forms.RadioButton();
            this.rbtnMuteMicEnable = new System.Windows.Forms.RadioButton();
            this.btnGenerateConfiguration = new System.Windows.Forms.Button();
            this.vpuAmpGrpBox = new CytaDor.Utilities.RadioButtonGroupBox();
            this.rbtnVpuAmpLow = new System.Windows.Forms.RadioButton();
            this.rbtnVpuAmpMid = new System.Windows.Forms.RadioButton();
            this.rbtnVpuAmpHigh = new System.Windows.Forms.RadioButton();
            this.teamTalkGrpBox = new CytaDor.Utilities.RadioButtonGroupBox();
            this.rbtnTeamTalkDisabled = new System.Windows.Forms.RadioButton();
            this.rbtnTeamTalkEnabled = new System.Windows.Forms.RadioButton();
            this.serialNrGrpBox = new System.Windows.Forms.GroupBox();
            this.tb_serialNr3 = new System.Windows.Forms.RichTextBox();
            this.tb_serialNr2 = new System.Windows.Forms.RichTextBox();
            this.tb_serialNr1 = new System.Windows.Forms.RichTextBox();
            this.tb_serialNr0 = new System.Windows.Forms.RichTextBox();
            this.btnChangeSerialNr = new System.Windows.Forms.Button();
            this.bluetoothTypeGropBox = new CytaDor.Utilities.RadioButtonGroupBox();
            this.rbtnBluetoothTypePrymeBlueBt583 = new System.Windows.Forms.RadioButton();
            this.rbtnBluetoothTypeInternal = new System.Windows.Forms.RadioButton();
            this.countrySelectGrpBox = new CytaDor.Utilities.RadioButtonGroupBox();
            this.rbtnCountryEU = new System.Windows.Forms.RadioButton();
            this.rbtnCountryUS = new System.Windows.Forms.RadioButton();
            this.grpLeaderGroup = new CytaDor.Utilities.RadioButtonGroupBox();
            this.rbtnLeaderGroupSetLeaderOne = new System.Windows.Forms.RadioButton();
            this.rbtnLeaderGroupResetToSixteen = new System.Windows.Forms.RadioButton();
            this.cmbRadioType = new System.Windows.Forms.ComboBox();
            this.radioTypeGrpBox = new CytaDor.Utilities.ComboBoxGroupBox();
            this.radioNrGrpBox = new System.Windows.Forms.GroupBox();
            this.numRadioNumber = new System.Windows.Forms.NumericUpDown();
            this.btnGetSettings = new System.Windows.Forms.Button();
            this.rbtnTurnOffTime05 = new System.Windows.Forms.RadioButton();
            this.rbtnTurnOffTime15 = new System.Windows.Forms.RadioButton();
            this.rbtnTurnOffTime30 = new System.Windows.Forms.RadioButton();
            this.turnOffTimeGrpBox = new CytaDor.Utilities.RadioButtonGroupBox();
            this.grpVolumeControl = new CytaDor.Utilities.RadioButtonGroupBox();
            this.rbtnVolumeControlEnabled = new System.Windows.Forms.RadioButton();
            this.rbtnVolumeControlDisabled = new System.Windows.Forms.RadioButton();
            this.vpuGrpBox.SuspendLayout();
            this.connectionTypeGrpBox.SuspendLayout();
            this.lockedGroupGrpBox.SuspendLayout();
            this.muteMicGrpBox.SuspendLayout();
            this.vpuAmpGrpBox.SuspendLayout();
            this.teamTalkGrpBox.SuspendLayout();
            this.serialNrGrpBox.SuspendLayout();
            this.bluetoothTypeGropBox.SuspendLayout();
            this.countrySelectGrpBox.SuspendLayout();
            this.grpLeaderGroup.SuspendLayout();
            this.radioTypeGrpBox.SuspendLayout();
            this.radioNrGrpBox.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numRadioNumber)).BeginInit();
            this.turnOffTimeGrpBox.SuspendLayout();
            this.grpVolumeControl.SuspendLayout();
            this.SuspendLayout();
            // 
            // btnRestart
            // 
            this.btnRestart.Enabled = false;
            this.btnRestart.Location = new System.Drawing.Point(724, 424);
            this.btnRestart.Name = "btnRestart";
            this.btnRestart.Size = new System.Drawing.Size(158, 23);
            this.btnRestart.TabIndex = 15;
            this.btnRestart.Text = "Restart Device without saving";
            this.btnRestart.UseVisualStyleBackColor = true;
            this.btnRestart.Click += new System.EventHandler(this.btnRestart_Click);
            // 
            // btnSaveAndRestart
            // 
            this.btnSaveAndRestart.Enabled = false;
            this.btnSaveAndRestart.Location = new System.Drawing.Point(724, 394);
            this.btnSaveAndRestart.Name = "btnSaveAndRestart";
            this.btnSaveAndRestart.Size = new System.Drawing.Size(158, 23);
            this.btnSaveAndRestart.TabIndex = 12;
            this.btnSaveAndRestart.Text = "Save and Restart Device";
            this.btnSaveAndRestart.UseVisualStyleBackColor = true;
            this.btnSaveAndRestart.Click += new System.EventHandler(this.btnSaveAndRestart_Click);
            // 
            // vpuGrpBox
            // 
            this.vpuGrpBox.Controls.Add(this.rbtnVpuXor);
            this.vpuGrpBox.Controls.Add(this.rbtnVpuOff);
            this.vpuGrpBox.Controls.Add(this.rbtnVpuToggle);
            this.vpuGrpBox.Controls.Add(this.rbtnVpuOn);
            this.vpuGrpBox.Enabled = false;
            this.vpuGrpBox.Location = new System.Drawing.Point(3, 3);
            this.vpuGrpBox.Name = "vpuGrpBox";
            this.vpuGrpBox.Selected = 0;
            this.vpuGrpBox.Size = new System.Drawing.Size(162, 115);
            this.vpuGrpBox.TabIndex = 17;
            this.vpuGrpBox.TabStop = false;
            this.vpuGrpBox.Text = "VPU";
            // 
            // rbtnVpuXor
            // 
            this.rbtnVpuXor.AutoSize = true;
            this.rbtnVpuXor.Location = new System.Drawing.Point(6, 67);
            this.rbtnVpuXor.Name = "rbtnVpuXor";
            this.rbtnVpuXor.Size = new System.Drawing.Size(143, 17);
            this.rbtnVpuXor.TabIndex = 7;
            this.rbtnVpuXor.Text = "VPU xor Teamtalk toggle";
            this.rbtnVpuXor.UseVisualStyleBackColor = true;
            // 
            // rbtnVpuOff
            // 
            this.rbtnVpuOff.AutoSize = true;
            this.rbtnVpuOff.Location = new System.Drawing.Point(6, 42);
            this.rbtnVpuOff.Name = "rbtnVpuOff";
            this.rbtnVpuOff.Size = new System.Drawing.Size(62, 17);
            this.rbtnVpuOff.TabIndex = 5;
            this.rbtnVpuOff.Text = "VPU off";
            this.rbtnVpuOff.UseVisualStyleBackColor = true;
            // 
            // rbtnVpuToggle
            // 
            this.rbtnVpuToggle.AutoSize = true;
            this.rbtnVpuToggle.Location = new System.Drawing.Point(6, 92);
            this.rbtnVpuToggle.Name = "rbtnVpuToggle";
            this.rbtnVpuToggle.Size = new System.Drawing.Size(79, 17);
            this.rbtnVpuToggle.TabIndex = 6;
            this.rbtnVpuToggle.Text = "VPU toggle";
            this.rbtnVpuToggle.UseVisualStyleBackColor = true;
            // 
            // rbtnVpuOn
            // 
            this.rbtnVpuOn.AutoSize = true;
            this.rbtnVpuOn.Checked = true;
            this.rbtnVpuOn.Location = new System.Drawing.Point(6, 19);
            this.rbtnVpuOn.Name = "rbtnVpuOn";
            this.rbtnVpuOn.Size = new System.Drawing.Size(62, 17);
            this.rbtnVpuOn.TabIndex = 4;
            this.rbtnVpuOn.TabStop = true;
            this.rbtnVpuOn.Text = "VPU on";
            this.rbtnVpuOn.UseVisualStyleBackColor = true;
            // 
            // connectionTypeGrpBox
            // 
            this.connectionTypeGrpBox.Controls.Add(this.rbtnConnectionTypeCord);
            this.connectionTypeGrpBox.Controls.Add(this.rbtnConnectionTypeRAI);
            this.connectionTypeGrpBox.Controls.Add(this.rbtnConnectionTypeBluetooth);
            this.connectionTypeGrpBox.Enabled = false;
            this.connectionTypeGrpBox.Location = new System.Drawing.Point(180, 3);
            this.connectionTypeGrpBox.Margin = new System.Windows.Forms.Padding(4);
            this.connectionTypeGrpBox.Name = "connectionTypeGrpBox";
            this.connectionTypeGrpBox.Padding = new System.Windows.Forms.Padding(4);
            this.connectionTypeGrpBox.Selected = 0;
            this.connectionTypeGrpBox.Size = new System.Drawing.Size(162, 115);
            this.connectionTypeGrpBox.TabIndex = 18;
            this.connectionTypeGrpBox.TabStop = false;
            this.connectionTypeGrpBox.Text = "Connection Type";
            // 
            // rbtnConnectionTypeCord
            // 
            this.rbtnConnectionTypeCord.AutoSize = true;
            this.rbtnConnectionTypeCord.Location = new System.Drawing.Point(6, 67);
            this.rbtnConnectionTypeCord.Margin = new System.Windows.Forms.Padding(5);
            this.rbtnConnectionTypeCord.Name = "rbtnConnectionTypeCord";
            this.rbtnConnectionTypeCord.Size = new System.Drawing.Size(47, 17);
            this.rbtnConnectionTypeCord.TabIndex = 6;
            this.rbtnConnectionTypeCord.Text = "Cord";
            this.rbtnConnectionTypeCord.UseVisualStyleBackColor = true;
            // 
            // rbtnConnectionTypeRAI
            // 
            this.rbtnConnectionTypeRAI.AutoSize = true;
            this.rbtnConnectionTypeRAI.Location = new System.Drawing.Point(6, 42);
            this.rbtnConnectionTypeRAI.Margin = new System.Windows.Forms.Padding(4);
            this.rbtnConnectionTypeRAI.Name = "rbtnConnectionTypeRAI";
            this.rbtnConnectionTypeRAI.Size = new System.Drawing.Size(43, 17);
            this.rbtnConnectionTypeRAI.TabIndex = 5;
            this.rbtnConnectionTypeRAI.Text = "RAI";
            this.rbtnConnectionTypeRAI.UseVisualStyleBackColor = true;
            // 
            // rbtnConnectionTypeBluetooth
            // 
            this.rbtnConnectionTypeBluetooth.AutoSize = true;
            this.rbtnConnectionTypeBluetooth.Checked = true;
            this.rbtnConnectionTypeBluetooth.Location = new System.Drawing.Point(6, 19);
            this.rbtnConnectionTypeBluetooth.Margin = new System.Windows.Forms.Padding(4);
            this.rbtnConnectionTypeBluetooth.Name = "rbtnConnectionTypeBluetooth";
            this.rbtnConnectionTypeBluetooth.Size = new System.Drawing.Size(70, 17);
            this.rbtnConnectionTypeBluetooth.TabIndex = 4;
            this.rbtnConnectionTypeBluetooth.TabStop = true;
            this.rbtnConnectionTypeBluetooth.Text = "Bluetooth";
            this.rbtnConnectionTypeBluetooth.UseVisualStyleBackColor = true;
            // 
            // lockedGroupGrpBox
            // 
            this.lockedGroupGrpBox.Controls.Add(this.rbtnLockedGroupOff);
            this.lockedGroupGrpBox.Controls.Add(this.rbtnLockedGroupOn);
            this.lockedGroupGrpBox.Enabled = false;
            this.lockedGroupGrpBox.Location = new System.Drawing.Point(361, 3);
            this.lockedGroupGrpBox.Name = "lockedGroupGrpBox";
            this.lockedGroupGrpBox.Selected = 0;
            this.lockedGroupGrpBox.Size = new System.Drawing.Size(162, 115);
            this.lockedGroupGrpBox.TabIndex = 19;
            this.lockedGroupGrpBox.TabStop = false;
            this.lockedGroupGrpBox.Text = "Locked group";
            // 
            // rbtnLockedGroupOff
            // 
            this.rbtnLockedGroupOff.AutoSize = true;
            this.rbtnLockedGroupOff.Location = new System.Drawing.Point(6, 42);
            this.rbtnLockedGroupOff.Name = "rbtnLockedGroupOff";
            this.rbtnLockedGroupOff.Size = new System.Drawing.Size(106, 17);
            this.rbtnLockedGroupOff.TabIndex = 5;
            this.rbtnLockedGroupOff.Text = "Locked group off";
            this.rbtnLockedGroupOff.UseVisualStyleBackColor = true;
            // 
            // rbtnLockedGroupOn
            // 
            this.rbtnLockedGroupOn.AutoSize = true;
            this.rbtnLockedGroupOn.Checked = true;
            this.rbtnLockedGroupOn.Location = new System.Drawing.Point(6, 19);
            this.rbtnLockedGroupOn.Name = "rbtnLockedGroupOn";
            this.rbtnLockedGroupOn.Size = new System.Drawing.Size(106, 17);
            this.rbtnLockedGroupOn.TabIndex = 4;
            this.rbtnLockedGroupOn.TabStop = true;
            this.rbtnLockedGroupOn.Text = "Locked group on";
            this.rbtnLockedGroupOn.UseVisualStyleBackColor = true;
            // 
            // muteMicGrpBox
            // 
            this.muteMicGrpBox.Controls.Add(this.rbtnMuteMicDisable);
            this.muteMicGrpBox.Controls.Add(this.rbtnMuteMicEnable);
            this.muteMicGrpBox.Enabled = false;
            this.muteMicGrpBox.Location = new System.Drawing.Point(544, 3);
            this.muteMicGrpBox.Name = "muteMicGrpBox";
            this.muteMicGrpBox.Selected = 0;
            this.muteMicGrpBox.Size = new System.Drawing.Size(162, 115);
            this.muteMicGrpBox.TabIndex = 20;
            this.muteMicGrpBox.TabStop = false;
            this.muteMicGrpBox.Text = "Mute mic";
            // 
            // rbtnMuteMicDisable
            // 
            this.rbtnMuteMicDisable.AutoSize = true;
            this.rbtnMuteMicDisable.Location = new System.Drawing.Point(6, 42);
            this.rbtnMuteMicDisable.Name = "rbtnMuteMicDisable";
            this.rbtnMuteMicDisable.Size = new System.Drawing.Size(104, 17);
            this.rbtnMuteMicDisable.TabIndex = 5;
            this.rbtnMuteMicDisable.Text = "Mute mic disable";
            this.rbtnMuteMicDisable.UseVisualStyleBackColor = true;
            // 
            // rbtnMuteMicEnable
            // 
            this.rbtnMuteMicEnable.AutoSize = true;
            this.rbtnMuteMicEnable.Checked = true;
            this.rbtnMuteMicEnable.Location = new System.Drawing.Point(6, 19);
            this.rbtnMuteMicEnable.Name = "rbtnMuteMicEnable";
            this.rbtnMuteMicEnable.Size = new System.Drawing.Size(103, 17);
            this.rbtnMuteMicEnable.TabIndex = 4;
            this.rbtnMuteMicEnable.TabStop = true;
            this.rbtnMuteMicEnable.Text = "Mute mic enable";
            this.rbtnMuteMicEnable.UseVisualStyleBackColor = true;
            // 
            // btnGenerateConfiguration
            // 
            this.btnGenerateConfiguration.Enabled = false;
            this.btnGenerateConfiguration.Location = new System.Drawing.Point(724, 365);
            this.btnGenerateConfiguration.Name = "btnGenerateConfiguration";
            this.btnGenerateConfiguration.Size = new System.Drawing.Size(158, 23);
            this.btnGenerateConfiguration.TabIndex = 21;
            this.btnGenerateConfiguration.Text = "Generate Configuration";
            this.btnGenerateConfiguration.UseVisualStyleBackColor = true;
            this.btnGenerateConfiguration.Click += new System.EventHandler(this.btnGenerateConfiguration_Click);
            // 
            // vpuAmpGrpBox
            // 
            this.vpuAmpGrpBox.Controls.Add(this.rbtnVpuAmpLow);
            this.vpuAmpGrpBox.Controls.Add(this.rbtnVpuAmpMid);
            this.vpuAmpGrpBox.Controls.Add(this.rbtnVpuAmpHigh);
            this.vpuAmpGrpBox.Enabled = false;
            this.vpuAmpGrpBox.Location = new System.Drawing.Point(3, 124);
            this.vpuAmpGrpBox.Name = "vpuAmpGrpBox";
            this.vpuAmpGrpBox.Selected = 0;
            this.vpuAmpGrpBox.Size = new System.Drawing.Size(162, 135);
            this.vpuAmpGrpBox.TabIndex = 21;
            this.vpuAmpGrpBox.TabStop = false;
            this.vpuAmpGrpBox.Text = "VPU Amplification";
            // 
            // rbtnVpuAmpLow
            // 
            this.rbtnVpuAmpLow.AutoSize = true;
            this.rbtnVpuAmpLow.Location = new System.Drawing.Point(6, 65);
            this.rbtnVpuAmpLow.Name = "rbtnVpuAmpLow";
            this.rbtnVpuAmpLow.Size = new System.Drawing.Size(45, 17);
            this.rbtnVpuAmpLow.TabIndex = 6;
            this.rbtnVpuAmpLow.Text = "Low";
            this.rbtnVpuAmpLow.UseVisualStyleBackColor = true;
            // 
            // rbtnVpuAmpMid
            // 
            this.rbtnVpuAmpMid.AutoSize = true;
            this.rbtnVpuAmpMid.Location = new System.Drawing.Point(6, 42);
            this.rbtnVpuAmpMid.Name = "rbtnVpuAmpMid";
            this.rbtnVpuAmpMid.Size = new System.Drawing.Size(42, 17);
            this.rbtnVpuAmpMid.TabIndex = 5;
            this.rbtnVpuAmpMid.Text = "Mid";
            this.rbtnVpuAmpMid.UseVisualStyleBackColor = true;
            // 
            // rbtnVpuAmpHigh
            // 
            this.rbtnVpuAmpHigh.AutoSize = true;
            this.rbtnVpuAmpHigh.Checked = true;
            this.rbtnVpuAmpHigh.Location = new System.Drawing.Point(6, 19);
            this.rbtnVpuAmpHigh.Name = "rbtnVpuAmpHigh";
            this.rbtnVpuAmpHigh.Size = new System.Drawing.Size(47, 17);
            this.rbtnVpuAmpHigh.TabIndex = 4;
            this.rbtnVpuAmpHigh.TabStop = true;
            this.rbtnVpuAmpHigh.Text = "High";
            this.rbtnVpuAmpHigh.UseVisualStyleBackColor = true;
            // 
            // teamTalkGrpBox
            // 
            this.teamTalkGrpBox.Controls.Add(this.rbtnTeamTalkDisabled);
            this.teamTalkGrpBox.Controls.Add(this.rbtnTeamTalkEnabled);
            this.teamTalkGrpBox.Enabled = false;
            this.teamTalkGrpBox.Location = new System.Drawing.Point(361, 124);
            this.teamTalkGrpBox.Name = "teamTalkGrpBox";
            this.teamTalkGrpBox.Selected = 0;
            this.teamTalkGrpBox.Size = new System.Drawing.Size(162, 135);
            this.teamTalkGrpBox.TabIndex = 22;
            this.teamTalkGrpBox.TabStop = false;
            this.teamTalkGrpBox.Text = "Team Talk";
            // 
            // rbtnTeamTalkDisabled
            // 
            this.rbtnTeamTalkDisabled.AutoSize = true;
            this.rbtnTeamTalkDisabled.Location = new System.Drawing.Point(6, 42);
            this.rbtnTeamTalkDisabled.Name = "rbtnTeamTalkDisabled";
            this.rbtnTeamTalkDisabled.Size = new System.Drawing.Size(117, 17);
            this.rbtnTeamTalkDisabled.TabIndex = 5;
            this.rbtnTeamTalkDisabled.Text = "TeamTalk Disabled";
            this.rbtnTeamTalkDisabled.UseVisualStyleBackColor = true;
            // 
            // rbtnTeamTalkEnabled
            // 
            this.rbtnTeamTalkEnabled.AutoSize = true;
            this.rbtnTeamTalkEnabled.Checked = true;
            this.rbtnTeamTalkEnabled.Location = new System.Drawing.Point(6, 19);
            this.rbtnTeamTalkEnabled.Name = "rbtnTeamTalkEnabled";
            this.rbtnTeamTalkEnabled.Size = new System.Drawing.Size(115, 17);
            this.rbtnTeamTalkEnabled.TabIndex = 4;
            this.rbtnTeamTalkEnabled.TabStop = true;
            this.rbtnTeamTalkEnabled.Text = "TeamTalk Enabled";
            this.rbtnTeamTalkEnabled.UseVisualStyleBackColor = true;
            // 
            // serialNrGrpBox
            // 
            this.serialNrGrpBox.Controls.Add(this.tb_serialNr3);
            this.serialNrGrpBox.Controls.Add(this.tb_serialNr2);
            this.serialNrGrpBox.Controls.Add(this.tb_serialNr1);
            this.serialNrGrpBox.Controls.Add(this.tb_serialNr0);
            this.serialNrGrpBox.Enabled = false;
            this.serialNrGrpBox.Location = new System.Drawing.Point(724, 3);
            this.serialNrGrpBox.Name = "serialNrGrpBox";
            this.serialNrGrpBox.Size = new System.Drawing.Size(162, 59);
            this.serialNrGrpBox.TabIndex = 23;
            this.serialNrGrpBox.TabStop = false;
            this.serialNrGrpBox.Text = "Serial number";
            this.serialNrGrpBox.Visible = false;
            // 
            // tb_serialNr3
            // 
            this.tb_serialNr3.Location = new System.Drawing.Point(6, 19);
            this.tb_serialNr3.MaxLength = 2;
            this.tb_serialNr3.Name = "tb_serialNr3";
            this.tb_serialNr3.Size = new System.Drawing.Size(30, 24);
            this.tb_serialNr3.TabIndex = 4;
            this.tb_serialNr3.Text = "";
            this.tb_serialNr3.Enter += new System.EventHandler(this.tb_serialNr3_Enter);
            // 
            // tb_serialNr2
            // 
            this.tb_serialNr2.Location = new System.Drawing.Point(44, 19);
            this.tb_serialNr2.MaxLength = 2;
            this.tb_serialNr2.Name = "tb_serialNr2";
            this.tb_serialNr2.Size = new System.Drawing.Size(30, 24);
            this.tb_serialNr2.TabIndex = 5;
            this.tb_serialNr2.Text = "";
            this.tb_serialNr2.Enter += new System.EventHandler(this.tb_serialNr2_Enter);
            // 
            // tb_serialNr1
            // 
            this.tb_serialNr1.Location = new System.Drawing.Point(81, 19);
            this.tb_serialNr1.MaxLength = 2;
            this.tb_serialNr1.Name = "tb_serialNr1";
            this.tb_serialNr1.Size = new System.Drawing.Size(30, 24);
            this.tb_serialNr1.TabIndex = 6;
            this.tb_serialNr1.Text = "";
            this.tb_serialNr1.Enter += new System.EventHandler(this.tb_serialNr1_Enter);
            // 
            // tb_serialNr0
            // 
            this.tb_serialNr0.Location = new System.Drawing.Point(118, 19);
            this.tb_serialNr0.MaxLength = 2;
            this.tb_serialNr0.Name = "tb_serialNr0";
            this.tb_serialNr0.Size = new System.Drawing.Size(30, 24);
            this.tb_serialNr0.TabIndex = 7;
            this.tb_serialNr0.Text = "";
            this.tb_serialNr0.Enter += new System.EventHandler(this.tb_serialNr0_Enter);
            // 
            // btnChangeSerialNr
            // 
            this.btnChangeSerialNr.Enabled = false;
            this.btnChangeSerialNr.Location = new System.Drawing.Point(724, 336);
            this.btnChangeSerialNr.Name = "btnChangeSerialNr";
            this.btnChangeSerialNr.Size = new System.Drawing.Size(158, 23);
            this.btnChangeSerialNr.TabIndex = 24;
            this.btnChangeSerialNr.Text = "Change serial number";
            this.btnChangeSerialNr.UseVisualStyleBackColor = true;
            this.btnChangeSerialNr.Visible = false;
            this.btnChangeSerialNr.Click += new System.EventHandler(this.btnChangeSerialNr_Click);
            // 
            // bluetoothTypeGropBox
            // 
            this.bluetoothTypeGropBox.Controls.Add(this.rbtnBluetoothTypePrymeBlueBt583);
            this.bluetoothTypeGropBox.Controls.Add(this.rbtnBluetoothTypeInternal);
            this.bluetoothTypeGropBox.Enabled = false;
            this.bluetoothTypeGropBox.Location = new System.Drawing.Point(180, 291);
            this.bluetoothTypeGropBox.Name = "bluetoothTypeGropBox";
            this.bluetoothTypeGropBox.Selected = 0;
            this.bluetoothTypeGropBox.Size = new System.Drawing.Size(162, 135);
            this.bluetoothTypeGropBox.TabIndex = 23;
            this.bluetoothTypeGropBox.TabStop = false;
            this.bluetoothTypeGropBox.Text = "Bluetooth Type";
            // 
            // rbtnBluetoothTypePrymeBlueBt583
            // 
            this.rbtnBluetoothTypePrymeBlueBt583.AutoSize = true;
            this.rbtnBluetoothTypePrymeBlueBt583.Location = new System.Drawing.Point(6, 42);
            this.rbtnBluetoothTypePrymeBlueBt583.Name = "rbtnBluetoothTypePrymeBlueBt583";
            this.rbtnBluetoothTypePrymeBlueBt583.Size = new System.Drawing.Size(116, 17);
            this.rbtnBluetoothTypePrymeBlueBt583.TabIndex = 5;
            this.rbtnBluetoothTypePrymeBlueBt583.Text = "Pryme Blue BT-583";
            this.rbtnBluetoothTypePrymeBlueBt583.UseVisualStyleBackColor = true;
            // 
            // rbtnBluetoothTypeInternal
            // 
            this.rbtnBluetoothTypeInternal.AutoSize = true;
            this.rbtnBluetoothTypeInternal.Checked = true;
            this.rbtnBluetoothTypeInternal.Location = new System.Drawing.Point(6, 19);
            this.rbtnBluetoothTypeInternal.Name = "rbtnBluetoothTypeInternal";
            this.rbtnBluetoothTypeInternal.Size = new System.Drawing.Size(60, 17);
            this.rbtnBluetoothTypeInternal.TabIndex = 4;
            this.rbtnBluetoothTypeInternal.TabStop = true;
            this.rbtnBluetoothTypeInternal.Text = "Internal";
            this.rbtnBluetoothTypeInternal.UseVisualStyleBackColor = true;
            // 
            // countrySelectGrpBox
            // 
            this.countrySelectGrpBox.Controls.Add(this.rbtnCountryEU);
            this.countrySelectGrpBox.Controls.Add(this.rbtnCountryUS);
            this.countrySelectGrpBox.Enabled = false;
            this.countrySelectGrpBox.Location = new System.Drawing.Point(544, 124);
            this.countrySelectGrpBox.Name = "countrySelectGrpBox";
            this.countrySelectGrpBox.Selected = 0;
            this.countrySelectGrpBox.Size = new System.Drawing.Size(162, 135);
            this.countrySelectGrpBox.TabIndex = 22;
            this.countrySelectGrpBox.TabStop = false;
            this.countrySelectGrpBox.Text = "Country Selection";
            // 
            // rbtnCountryEU
            // 
            this.rbtnCountryEU.AutoSize = true;
            this.rbtnCountryEU.Location = new System.Drawing.Point(6, 42);
            this.rbtnCountryEU.Name = "rbtnCountryEU";
            this.rbtnCountryEU.Size = new System.Drawing.Size(40, 17);
            this.rbtnCountryEU.TabIndex = 5;
            this.rbtnCountryEU.Text = "EU";
            this.rbtnCountryEU.UseVisualStyleBackColor = true;
            // 
            // rbtnCountryUS
            // 
            this.rbtnCountryUS.AutoSize = true;
            this.rbtnCountryUS.Checked = true;
            this.rbtnCountryUS.Location = new System.Drawing.Point(6, 19);
            this.rbtnCountryUS.Name = "rbtnCountryUS";
            this.rbtnCountryUS.Size = new System.Drawing.Size(40, 17);
            this.rbtnCountryUS.TabIndex = 4;
            this.rbtnCountryUS.TabStop = true;
            this.rbtnCountryUS.Text = "US";
            this.rbtnCountryUS.UseVisualStyleBackColor = true;
            // 
            // grpLeaderGroup
            // 
            this.grpLeaderGroup.Controls.Add(this.rbtnLeaderGroupSetLeaderOne);
            this.grpLeaderGroup.Controls.Add(this.rbtnLeaderGroupResetToSixteen);
            this.grpLeaderGroup.Enabled = false;
            this.grpLeaderGroup.Location = new System.Drawing.Point(3, 291);
            this.grpLeaderGroup.Name = "grpLeaderGroup";
            this.grpLeaderGroup.Selected = 0;
            this.grpLeaderGroup.Size = new System.Drawing.Size(162, 135);
            this.grpLeaderGroup.TabIndex = 23;
            this.grpLeaderGroup.TabStop = false;
            this.grpLeaderGroup.Text = "SixteenToL1";
            // 
            // rbtnLeaderGroupSetLeaderOne
            // 
            this.rbtnLeaderGroupSetLeaderOne.AutoSize = true;
            this.rbtnLeaderGroupSetLeaderOne.Location = new System.Drawing.Point(6, 42);
            this.rbtnLeaderGroupSetLeaderOne.Name = "rbtnLeaderGroupSetLeaderOne";
            this.rbtnLeaderGroupSetLeaderOne.Size = new System.Drawing.Size(89, 17);
            this.rbtnLeaderGroupSetLeaderOne.TabIndex = 1;
            this.rbtnLeaderGroupSetLeaderOne.TabStop = true;
            this.rbtnLeaderGroupSetLeaderOne.Text = "16ToLeader1";
            this.rbtnLeaderGroupSetLeaderOne.UseVisualStyleBackColor = true;
            // 
            // rbtnLeaderGroupResetToSixteen
            // 
            this.rbtnLeaderGroupResetToSixteen.AutoSize = true;
            this.rbtnLeaderGroupResetToSixteen.Location = new System.Drawing.Point(6, 19);
            this.rbtnLeaderGroupResetToSixteen.Name = "rbtnLeaderGroupResetToSixteen";
            this.rbtnLeaderGroupResetToSixteen.Size = new System.Drawing.Size(78, 17);
            this.rbtnLeaderGroupResetToSixteen.TabIndex = 0;
            this.rbtnLeaderGroupResetToSixteen.TabStop = true;
            this.rbtnLeaderGroupResetToSixteen.Text = "ResetTo16";
            this.rbtnLeaderGroupResetToSixteen.UseVisualStyleBackColor = true;
            // 
            // cmbRadioType
            // 
            this.cmbRadioType.FormattingEnabled = true;
            this.cmbRadioType.Location = new System.Drawing.Point(4, 19);
            this.cmbRadioType.Margin = new System.Windows.Forms.Padding(2);
            this.cmbRadioType.Name = "cmbRadioType";
            this.cmbRadioType.Size = new System.Drawing.Size(154, 21);
            this.cmbRadioType.TabIndex = 25;
            // 
            // radioTypeGrpBox
            // 
            this.radioTypeGrpBox.Controls.Add(this.cmbRadioType);
            this.radioTypeGrpBox.Enabled = false;
            this.radioTypeGrpBox.Location = new System.Drawing.Point(180, 125);
            this.radioTypeGrpBox.Margin = new System.Windows.Forms.Padding(2);
            this.radioTypeGrpBox.Name = "radioTypeGrpBox";
            this.radioTypeGrpBox.Padding = new System.Windows.Forms.Padding(2);
            this.radioTypeGrpBox.SelectedValue = null;
            this.radioTypeGrpBox.Size = new System.Drawing.Size(162, 134);
            this.radioTypeGrpBox.TabIndex = 26;
            this.radioTypeGrpBox.TabStop = false;
            this.radioTypeGrpBox.Text = "Radio Type";
            // 
            // radioNrGrpBox
            // 
            this.radioNrGrpBox.Controls.Add(this.numRadioNumber);
            this.radioNrGrpBox.Location = new System.Drawing.Point(724, 125);
            this.radioNrGrpBox.Name = "radioNrGrpBox";
            this.radioNrGrpBox.Size = new System.Drawing.Size(162, 58);
            this.radioNrGrpBox.TabIndex = 27;
            this.radioNrGrpBox.TabStop = false;
            this.radioNrGrpBox.Text = "Radio number";
            // 
            // numRadioNumber
            // 
            this.numRadioNumber.Location = new System.Drawing.Point(6, 20);
            this.numRadioNumber.Maximum = new decimal(new int[] {
            -1,
            0,
            0,
            0});
            this.numRadioNumber.Name = "numRadioNumber";
            this.numRadioNumber.Size = new System.Drawing.Size(120, 20);
            this.numRadioNumber.TabIndex = 1;
            // 
            // btnGetSettings
            // 
            this.btnGetSettings.Location = new System.Drawing.Point(724, 454);
            this.btnGetSettings.Name = "btnGetSettings";
            this.btnGetSettings.Size = new System.Drawing.Size(158, 23);
            this.btnGetSettings.TabIndex = 28;
            this.btnGetSettings.Text = "Get Settings";
            this.btnGetSettings.UseVisualStyleBackColor = true;
            this.btnGetSettings.Click += new System.EventHandler(this.btnGetSettings_Click);
            // 
            // rbtnTurnOffTime05
            // 
            this.rbtnTurnOffTime05.AutoSize = true;
            this.rbtnTurnOffTime05.Location = new System.Drawing.Point(6, 19);
            this.rbtnTurnOffTime05.Name = "rbtnTurnOffTime05";
            this.rbtnTurnOffTime05.Size = new System.Drawing.Size(53, 17);
            this.rbtnTurnOffTime05.TabIndex = 0;
            this.rbtnTurnOffTime05.TabStop = true;
            this.rbtnTurnOffTime05.Text = " 5 min";
            this.rbtnTurnOffTime05.UseVisualStyleBackColor = true;
            // 
            // rbtnTurnOffTime15
            // 
            this.rbtnTurnOffTime15.AutoSize = true;
            this.rbtnTurnOffTime15.Location = new System.Drawing.Point(6, 42);
            this.rbtnTurnOffTime15.Name = "rbtnTurnOffTime15";
            this.rbtnTurnOffTime15.Size = new System.Drawing.Size(56, 17);
            this.rbtnTurnOffTime15.TabIndex = 1;
            this.rbtnTurnOffTime15.TabStop = true;
            this.rbtnTurnOffTime15.Text = "15 min";
            this.rbtnTurnOffTime15.UseVisualStyleBackColor = true;
            // 
            // rbtnTurnOffTime30
            // 
            this.rbtnTurnOffTime30.AutoSize = true;
            this.rbtnTurnOffTime30.Location = new System.Drawing.Point(6, 65);
            this.rbtnTurnOffTime30.Name = "rbtnTurnOffTime30";
            this.rbtnTurnOffTime30.Size = new System.Drawing.Size(56, 17);
            this.rbtnTurnOffTime30.TabIndex = 2;
            this.rbtnTurnOffTime30.TabStop = true;
            this.rbtnTurnOffTime30.Text = "30 min";
            this.rbtnTurnOffTime30.UseVisualStyleBackColor = true;
            // 
            // turnOffTimeGrpBox
            // 
            this.turnOffTimeGrpBox.Controls.Add(this.rbtnTurnOffTime30);
            this.turnOffTimeGrpBox.Controls.Add(this.rbtnTurnOffTime05);
            this.turnOffTimeGrpBox.Controls.Add(this.rbtnTurnOffTime15);
            this.turnOffTimeGrpBox.Location = new System.Drawing.Point(361, 291);
            this.turnOffTimeGrpBox.Name = "turnOffTimeGrpBox";
            this.turnOffTimeGrpBox.Selected = 0;
            this.turnOffTimeGrpBox.Size = new System.Drawing.Size(162, 135);
            this.turnOffTimeGrpBox.TabIndex = 30;
            this.turnOffTimeGrpBox.TabStop = false;
            this.turnOffTimeGrpBox.Text = "Turn off time";
            // 
            // grpVolumeControl
            // 
            this.grpVolumeControl.Controls.Add(this.rbtnVolumeControlEnabled);
            this.grpVolumeControl.Controls.Add(this.rbtnVolumeControlDisabled);
            this.grpVolumeControl.Enabled = false;
            this.grpVolumeControl.Location = new System.Drawing.Point(544, 291);
            this.grpVolumeControl.Name = "grpVolumeControl";
            this.grpVolumeControl.Selected = 0;
            this.grpVolumeControl.Size = new System.Drawing.Size(162, 135);
            this.grpVolumeControl.TabIndex = 23;
            this.grpVolumeControl.TabStop = false;
            this.grpVolumeControl.Text = "Volume Control";
            // 
            // rbtnVolumeControlEnabled
            // 
            this.rbtnVolumeControlEnabled.AutoSize = true;
            this.rbtnVolumeControlEnabled.Location = new System.Drawing.Point(6, 42);
            this.rbtnVolumeControlEnabled.Name = "rbtnVolumeControlEnabled";
            this.rbtnVolumeControlEnabled.Size = new System.Drawing.Size(138, 17);
            this.rbtnVolumeControlEnabled.TabIndex = 5;
            this.rbtnVolumeControlEnabled.Text = "Volume Control Enabled";
            this.rbtnVolumeControlEnabled.UseVisualStyleBackColor = true;
            // 
            // rbtnVolumeControlDisabled
            // 
            this.rbtnVolumeControlDisabled.AutoSize = true;
            this.rbtnVolumeControlDisabled.Checked = true;
            this.rbtnVolumeControlDisabled.Location = new System.Drawing.Point(6, 19);
            this.rbtnVolumeControlDisabled.Name = "rbtnVolumeControlDisabled";
            this.rbtnVolumeControlDisabled.Size = new System.Drawing.Size(140, 17);
            this.rbtnVolumeControlDisabled.TabIndex = 4;
            this.rbtnVolumeControlDisabled.TabStop = true;
            this.rbtnVolumeControlDisabled.Text = "Volume Control Disabled";
            this.rbtnVolumeControlDisabled.UseVisualStyleBackColor = true;
            // 
            // SpirocomSettings
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.grpVolumeControl);
            this.Controls.Add(this.turnOffTimeGrpBox);
            this.Controls.Add(this.btnGetSettings);
            this.Controls.Add(this.radioNrGrpBox);
            this.Controls.Add(this.radioTypeGrpBox);
            this.Controls.Add(this.grpLeaderGroup);
            this.Controls.Add(this.countrySelectGrpBox);
            this.Controls.Add(this.bluetoothTypeGropBox);
            this.Controls.Add(this.teamTalkGrpBox);
            this.Controls.Add(this.btnGenerateConfiguration);
            this.Controls.Add(this.vpuAmpGrpBox);
            this.Controls.Add(this.muteMicGrpBox);
            this.Controls.Add(this.lockedGroupGrpBox);
            this.Controls.Add(this.connectionTypeGrpBox);
            this.Controls.Add(this.vpuGrpBox);
            this.Controls.Add(this.btnRestart);
            this.Controls.Add(this.btnSaveAndRestart);
            this.Controls.Add(this.btnChangeSerialNr);
            this.Controls.Add(this.serialNrGrpBox);
            this.Name = "SpirocomSettings";
            this.Size = new System.Drawing.Size(1040, 560);
            this.vpuGrpBox.ResumeLayout(false);
            this.vpuGrpBox.PerformLayout();
            this.connectionTypeGrpBox.ResumeLayout(false);
            this.connectionTypeGrpBox.PerformLayout();
            this.lockedGroupGrpBox.ResumeLayout(false);
            this.lockedGroupGrpBox.PerformLayout();
            this.muteMicGrpBox.ResumeLayout(false);
            this.muteMicGrpBox.PerformLayout();
            this.vpuAmpGrpBox.ResumeLayout(false);
            this.vpuAmpGrpBox.PerformLayout();
            this.teamTalkGrpBox.ResumeLayout(false);
            this.teamTalkGrpBox.PerformLayout();
            this.serialNrGrpBox.ResumeLayout(false);
            this.bluetoothTypeGropBox.ResumeLayout(false);
            this.bluetoothTypeGropBox.PerformLayout();
            this.countrySelectGrpBox.ResumeLayout(false);
            this.countrySelectGrpBox.PerformLayout();
            this.grpLeaderGroup.ResumeLayout(false);
            this.grpLeaderGroup.PerformLayout();
            this.radioTypeGrpBox.ResumeLayout(false);
            this.radioNrGrpBox.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.numRadioNumber)).EndInit();
            this.turnOffTimeGrpBox.ResumeLayout(false);
            this.turnOffTimeGrpBox.PerformLayout();
            this.grpVolumeControl.ResumeLayout(false);
            this.grpVolumeControl.PerformLayout();
            this.ResumeLayout(false);
        }

        #endregion
    }
}
