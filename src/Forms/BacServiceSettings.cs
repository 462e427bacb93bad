/*
 * Binds a service-settings panel of radio groups, numeric boxes, text boxes and check boxes to the
 * selected Bac device, and flags the device as changed when the user edits it. The constructor
 * ties each radio button to the number it stands for, builds the property dictionary and hooks the
 * editable controls to one change handler. Setting SelectedDevice first detaches bindings and
 * event handlers from the outgoing Bac, then swaps the device, then binds and subscribes to the
 * new one, all while _isConfiguringGui is true. The change handler checks that flag, the device
 * state and the user's authority to decide whether to set BacIdChanged or ServiceSettingsChanged.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using CytaDor.Devices;
using CytaDor.Properties;
using CytaDor.Utilities;
using CytaDor.Devices.DeviceProperties;
using System.Threading;
using Microsoft.CSharp.RuntimeBinder;

namespace CytaDor.Forms
{
    public partial class BacServiceSettings : IGarratixUserControl
    {
        /// <summary>
        /// Maps each Bac property to the form entry whose GroupBoxName, PropertyName and
        /// DataSourceUpdateMode drive binding. The SelectedDevice setter walks it twice: once to
        /// clear bindings on the old device and once to bind the new one. A property missing from
        /// it is therefore never bound through this path.
        /// </summary>
        private Dictionary<BacProperties, BacSettingsFormProperty>
            _bacServiceSettingsFormPropertyDictionary;

        /// <summary>
        /// True only while the SelectedDevice setter rebuilds the panel, so control events raised
        /// by that rebinding are not taken as user edits; BacServiceSettings_ControlValueChanged
        /// ignores them unless the device is reading from file.
        /// </summary>
        private bool _isConfiguringGui;

        private IContainer components;
        private RadioButtonGroupBox grpTempUnit;
        private RadioButton rbtnTempUnitF;
        private RadioButton rbtnTempUnitC;
        private RadioButtonGroupBox grpEvacAlarm;
        private RadioButton rbtnEvacAlarmNo;
        private RadioButton rbtnEvacAlarmYes;
        private RadioButtonGroupBox grpTelemetry;
        private RadioButton rbtnTelemetryOther;
        private RadioButton rbtnTelemetryNFPA;
        private RadioButtonGroupBox grpHudConnection;
        private RadioButton rbtnHudConnectionList;
        private RadioButton rbtnHudConnectionMagnet;
        private RadioButtonGroupBox grpSetTimeFromUnit;
        private RadioButton rbtnSetTimeFromUnitNo;
        private RadioButton rbtnSetTimeFromUnitYes;
        private RadioButtonGroupBox grpDoubleClick;
        private RadioButton rbtnDoubleClickDisabled;
        private RadioButton rbtnDoubleClickEnabled;
        private RadioButtonGroupBox grpTally;
        private RadioButton rbtnTallyPassDisabled;
        private RadioButton rbtnTallyPassOnly;
        private RadioButton rbtnTallyEnabled;
        private Label label5;
        private CheckBox checkDynamicTBL;
        private CheckBox Etap50WdCheck;
        private RadioButtonGroupBox grpDisplayRemainingTime;
        private RadioButton rbtnDisplayRemainingTimeTo0Pressure;
        private RadioButton rbtnDisplayRemainingTimeToLowAir;
        private GroupBox grpSystemTests;
        private RadioButtonGroupBox grpShowTestOk;
        private RadioButton rbtnShowTestOkNo;
        private RadioButton rbtnShowTestOkYes;
        private RadioButtonGroupBox grpFullTestEnabled;
        private RadioButton rbtnFullTestEnabledNo;
        private RadioButton rbtnFullTestEnabledYes;
        private RadioButtonGroupBox grpShortTestEnabled;
        private RadioButton rbtnShortTestEnabledNo;
        private RadioButton rbtnShortTestEnabledYes;
        private NumericUpDownGroupBox grpCylinderNotFullLevelShortTest;
        private NumericUpDown nudCylinderNotFullLevelShortTest;
        private NumericUpDownGroupBox grpCylinderNotFullLevelFullTest;
        private NumericUpDown nudCylynderNotFullLevelFullTest;
        private Label lblCylinderNotFullLevelShortTest;
        private Label lblCylinderNotFullLevelFullTest;
        private TextBoxGroupBox grpDeviceTime;
        private TextBox txtDeviceTime;
        private Button btnSetCustomTime;
        private RadioButtonGroupBox grpWashMode;
        private RadioButton rbtnWashModeDisabled;
        private RadioButton rbtnWashModeEnabled;
        private GroupBox grpWarnings;
        private GroupBox grpTemperatureAlarm;
        private GroupBox grpLowAirWarning;
        private RadioButtonGroupBox grpLowAirWarningEnabled;
        private RadioButton rbtnLowAirWarningEnabledNo;
        private RadioButton rbtnLowAirWarningEnabledYes;
        private NumericUpDownGroupBox grpLowAirWarningLevel;
        private Label lblLowAirWarningLevel;
        private NumericUpDown nudLowAirWarningLevel;
        private RadioButtonGroupBox grpMutableLowAirWarning;
        private RadioButton rbtnMutableLowAirWarningNo;
        private RadioButton rbtnMutableLowAirWarningYes;
        private RadioButtonGroupBox grpLowAirWarningVolume;
        private RadioButton rbtnLowAirWarningVolumeLow;
        private RadioButton rbtnLowAirWarningVolumeNormal;
        private NumericUpDownGroupBox grpTempAlarmLevel;
        private Label lblTemperatureAlarmLevel;
        private NumericUpDown nudTempAlarmLevel;
        private RadioButtonGroupBox grpTempAlarmEnabled;
        private RadioButton rbtnTempAlarmEnabledNo;
        private RadioButton rbtnTempAlarmEnabledYes;
        private RadioButtonGroupBox grpAcousticNotifyAlarm;
        private RadioButton rbtnAcousticNotifyAlarmNo;
        private RadioButton rbtnAcousticNotifyAlarmYes;
        private RadioButtonGroupBox grpEnableReducedVolume;
        private RadioButton rbtnEnableReducedVolumeNo;
        private RadioButton rbtnEnableReducedVolumeYes;
        private TextBoxGroupBox grpDeviceName;
        private TextBox txtDeviceName;
        private NumericUpDownGroupBox grpBacId;
        private NumericUpDown nudBacId;
        private TextBoxGroupBox grpTotalRunTime;
        private TextBox txtTotalRunTime;
        private TextBoxGroupBox grpRunTimeSinceLastService;
        private TextBox txtRunTimeSinceLastService;
        private RadioButtonGroupBox grpDateFormat;
        private RadioButton rbtnDateFormatUS;
        private RadioButton rbtnDateFormatEuropean;
        private DateTimePicker deviceTimeDateTimePicker;
        private Button btnCalibrateClock;
        private Button btnClearLinkedDevices;
        private Button SetServiceTimeButton;
        private Button btnSaveServiceSettings;
        private Button btnGetServiceSettings;
        private GroupBox pressValueGroup;
        private RadioButton radioDispPress5;
        private RadioButton radioDispPress4;
        private RadioButton radioDispPressOff;
        private RadioButton radioDispPress3;
        private RadioButton radioDispPress2;
        private RadioButton radioDispPress1;
        private GroupBox remTimeGroup;
        private RadioButton radioDispRemT5;
        private RadioButton radioDispRemT4;
        private RadioButton radioDispRemTOff;
        private RadioButton radioDispRemT3;
        private RadioButton radioDispRemT2;
        private RadioButton radioDispRemT1;
        private GroupBox tempGroup;
        private RadioButton radioDispTemp5;
        private RadioButton radioDispTemp4;
        private RadioButton radioDispTempOff;
        private RadioButton radioDispTemp3;
        private RadioButton radioDispTemp2;
        private RadioButton radioDispTemp1;
        private GroupBox pressGraphGroup;
        private RadioButton radioPressGraph5;
        private RadioButton radioPressGraph4;
        private RadioButton radioPressGraphOff;
        private RadioButton radioPressGraph3;
        private RadioButton radioPressGraph2;
        private RadioButton radioPressGraph1;
        private GroupBox groupDisplayTAP;
        private CheckBox reqAckForTAPCheckBox;
        private Label maxNrOfTapRefsLable;
        private NumericUpDown nrOfTapRefsUpDown;
        private CheckBox TapRefEnabledCheck;
        private RadioButton radioDispTAP5;
        private RadioButton radioDispTAP4;
        private RadioButton radioDispTAPOff;
        private RadioButton radioDispTAP3;
        private RadioButton radioDispTAP2;
        private RadioButton radioDispTAP1;
        private DisplayOrderGroupBox grpDisplayOrder;
        private NumericUpDownGroupBox grpNrOfTapRefs;
        private TextBoxGroupBox grpTurnBackLevelText;
        private TextBox txtTurnBackLevel;
        private RadioButtonGroupBox grpLogo;
        private RadioButton rbtnLordatorLogo;
        private RadioButton rbtnNorbelorLogo;
        private RadioButtonGroupBox grpLowAirWarningTextEnabled;
        private RadioButton rbtnLowAirWarningTextEnabledNo;
        private RadioButton rbtnLowAirWarningTextEnabledYes;

        public Bac SelectedBac
        {
            // Yields null when no device is selected or the selected device is not a Bac, which
            // every null check in this class relies on.
            get => SelectedDevice as Bac;
        }

        public override Device SelectedDevice
        {
            get => base.SelectedDevice;
            // Order matters: SelectedBac reads base.SelectedDevice, so everything above the base
            // assignment acts on the outgoing device and everything after it acts on the incoming
            // one. If the detaching were moved below that assignment, the old Bac would stay bound
            // and subscribed.
            set
            {
                // Set before anything else, so the binding clears, value writes and rebinding
                // below don't mark either device as changed.
                _isConfiguringGui = true;
                Interaction?.Clear();

                if (SelectedBac != null)
                {
                    //detach event handlers for old bac 
                    SelectedBac.SetSynchronizationContext(null);
                    // Each handler removed here is added again below for the new device; removing
                    // first keeps a single subscription per event when the panel is pointed at
                    // several devices in turn.
                    GarraTixSettings.Default.SettingChanging -= Default_SettingChanging;
                    SelectedBac.PropertyChanged -= SelectedBac_PropertyChanged;
                    SelectedBac.PropertyChanged -= SelectedBac_ConfigurationRead;
                    txtTurnBackLevel.TextChanged -= TxtTurnBackLevel_TextChanged;
                    checkDynamicTBL.CheckedChanged -= checkDynamicTBL_CheckedChanged;
                    txtRunTimeSinceLastService.TextChanged -= RunTimeSinceLastServiceChanged;
                    txtTotalRunTime.TextChanged -= RunTimeChanged;
                    nudCylynderNotFullLevelFullTest.ValueChanged -= NudCylynderNotFullLevelFullTest_ValueChanged;
                    nudCylinderNotFullLevelShortTest.ValueChanged -= NudCylinderNotFullLevelShortTest_ValueChanged;
                    rbtnFullTestEnabledYes.CheckedChanged -= RbtnFullTestEnabledYes_CheckedChanged;

                    // Only group boxes that derive from LordaDexGroupBox carry a binding. Other
                    // entries are skipped through the null-conditional cast.
                    foreach (var keyValuePair in _bacServiceSettingsFormPropertyDictionary)
                        (keyValuePair.Value.GroupBoxName as LordaDexGroupBox)?.ClearDataBinding();

                    // These four check boxes are bound directly rather than through the
                    // dictionary, so their bindings are cleared here and re-added by hand below.
                    Etap50WdCheck.DataBindings.Clear();
                    checkDynamicTBL.DataBindings.Clear();
                    reqAckForTAPCheckBox.DataBindings.Clear();
                    TapRefEnabledCheck.DataBindings.Clear();

                    // The warnings belong to the outgoing device; CheckIfWarningsNeeded runs again
                    // for the new one.
                    SettingsNeedWarnings.Clear();

                    // When PressureUnit is above zero, the three numeric boxes are read as psi,
                    // converted to bar and written back to the outgoing Bac. By this point its
                    // bindings have already been cleared, so the values last shown reach the
                    // device in bar.
                    if (SelectedBac.PressureUnit > 0)
                    {
                        SelectedBac.CylinderNotFullPreEntry = Utility.ConvertPsiToBar((float) (float) nudCylinderNotFullLevelShortTest.Value);
                        SelectedBac.CylinderNotFullLevel = Utility.ConvertPsiToBar((float) (float) nudCylynderNotFullLevelFullTest.Value);
                        SelectedBac.LowAirWarningLevel = Utility.ConvertPsiToBar((float) (float) nudLowAirWarningLevel.Value);

                    }

                }

                //set selected device
                base.SelectedDevice = value;
                // From here on SelectedBac is the new device. When value is null or not a Bac, the
                // panel stays unbound and only the flag is reset.
                if (SelectedBac != null)
                {
                    // Attach event handlers for new bac
                    SelectedBac.SetSynchronizationContext(SynchronizationContext.Current);
                    // Runs before the dictionary bindings are made, so the numeric boxes are set
                    // up before they take values from the new device.
                    ResetNumericUpdowns();
                    // Group boxes not derived from LordaDexGroupBox are skipped by the cast, as in
                    // the clearing loop above.
                    foreach (var keyValuePair in _bacServiceSettingsFormPropertyDictionary)
                        (keyValuePair.Value.GroupBoxName as LordaDexGroupBox)?.DataBind(SelectedBac,
                            keyValuePair.Value.PropertyName, keyValuePair.Value.DataSourceUpdateMode);

                    // formattingEnabled is false, and OnPropertyChanged pushes each Checked change
                    // to the Bac at once rather than on validation.
                    Etap50WdCheck.DataBindings.Add(new Binding("Checked", SelectedBac, "Etap50WDEnabled", false,
                        DataSourceUpdateMode.OnPropertyChanged));
                    checkDynamicTBL.DataBindings.Add(new Binding("Checked", SelectedBac, "DynamicTurnBackLevel", false,
                        DataSourceUpdateMode.OnPropertyChanged));
                    reqAckForTAPCheckBox.DataBindings.Add(new Binding("Checked", SelectedBac, "EtapRefAck", false,
                        DataSourceUpdateMode.OnPropertyChanged));
                    TapRefEnabledCheck.DataBindings.Add(new Binding("Checked", SelectedBac, "EtapRefEnabled", false,
                        DataSourceUpdateMode.OnPropertyChanged));
                    // These handlers are attached only after the bindings above have been added.
                    txtRunTimeSinceLastService.TextChanged += RunTimeSinceLastServiceChanged;
                    txtTotalRunTime.TextChanged += RunTimeChanged;
                    txtTurnBackLevel.TextChanged += TxtTurnBackLevel_TextChanged;
                    checkDynamicTBL.CheckedChanged += checkDynamicTBL_CheckedChanged;
                    nudCylynderNotFullLevelFullTest.ValueChanged += NudCylynderNotFullLevelFullTest_ValueChanged;
                    nudCylinderNotFullLevelShortTest.ValueChanged += NudCylinderNotFullLevelShortTest_ValueChanged;
                    rbtnFullTestEnabledYes.CheckedChanged += RbtnFullTestEnabledYes_CheckedChanged;

                    // Both calls run while _isConfiguringGui is still true, so any control changes
                    // they cause are not counted as edits.
                    EnableDeviceProperties(SelectedBac);
                    EnableBacServiceSettingsForm(SelectedBac);

                    // Subscribed last, after the controls have been bound and enabled for the new
                    // device.
                    SelectedBac.PropertyChanged += SelectedBac_PropertyChanged;
                    GarraTixSettings.Default.SettingChanging += Default_SettingChanging;
                    // The picker starts at the local time each time a Bac is selected.
                    deviceTimeDateTimePicker.Value = DateTime.Now;

                    //Check for all settings that should have a warning
                    CheckIfWarningsNeeded();

                }
                // Cleared even when no Bac was selected, so later control events are again judged
                // as user edits.
                _isConfiguringGui = false;
            }
        }

        // Puts in the HUD's that we know are supported for each version of the DDU
        public Dictionary<Version, Version> _minimumRequiredDDUVersion = new Dictionary<Version, Version>()
        {
            {new Version(), new Version() },
            {new Version(2,14,0), new Version(2,1,0) }
        };

        /// <summary>
        /// Holds the warning ids for the current device; it is emptied each time the selected
        /// device changes.
        /// </summary>
        List<SettingsWarningId> SettingsNeedWarnings = new List<SettingsWarningId>();

        /// <summary>
        /// Call order matters. The designer controls must exist before radio values are assigned.
        /// Those values and the dictionary must be in place before handlers are registered and
        /// before any device is selected.
        /// </summary>
        public BacServiceSettings()
        {
            InitializeComponent();
            // Forces the control and its visible children to be created now rather than when first
            // shown.
            CreateControl();

            _bacServiceSettingsFormPropertyDictionary = new Dictionary<BacProperties, BacSettingsFormProperty>();
            // Each call ties a radio button, by name, to the number its group box reports for it.
            // Most groups use 1 for the affirmative choice and 0 for the other, but tally uses 1
            // for enabled, 0 for pass only and 2 for disabled.
            grpTally.AssignValueToRadioButton("rbtnTallyEnabled", 1);
            grpTally.AssignValueToRadioButton("rbtnTallyPassOnly", 0);
            grpTally.AssignValueToRadioButton("rbtnTallyPassDisabled", 2);
            grpEvacAlarm.AssignValueToRadioButton("rbtnEvacAlarmYes", 1);
            grpEvacAlarm.AssignValueToRadioButton("rbtnEvacAlarmNo", 0);
            grpLowAirWarningEnabled.AssignValueToRadioButton("rbtnLowAirWarningEnabledYes", 1);
            grpLowAirWarningEnabled.AssignValueToRadioButton("rbtnLowAirWarningEnabledNo", 0);
            // Reversed against the other yes/no groups: Yes stands for 0 and No for 1.
            grpLowAirWarningTextEnabled.AssignValueToRadioButton("rbtnLowAirWarningTextEnabledYes", 0);
            grpLowAirWarningTextEnabled.AssignValueToRadioButton("rbtnLowAirWarningTextEnabledNo", 1);
            grpMutableLowAirWarning.AssignValueToRadioButton("rbtnMutableLowAirWarningYes", 1);
            grpMutableLowAirWarning.AssignValueToRadioButton("rbtnMutableLowAirWarningNo", 0);
            grpLowAirWarningVolume.AssignValueToRadioButton("rbtnLowAirWarningVolumeNormal", 1);
            grpLowAirWarningVolume.AssignValueToRadioButton("rbtnLowAirWarningVolumeLow", 0);
            grpDisplayRemainingTime.AssignValueToRadioButton("rbtnDisplayRemainingTimeToLowAir", 1);
            grpDisplayRemainingTime.AssignValueToRadioButton("rbtnDisplayRemainingTimeTo0Pressure", 0);
            grpTempUnit.AssignValueToRadioButton("rbtnTempUnitF", 1);
            grpTempUnit.AssignValueToRadioButton("rbtnTempUnitC", 0);
            grpShortTestEnabled.AssignValueToRadioButton("rbtnShortTestEnabledYes", 1);
            grpShortTestEnabled.AssignValueToRadioButton("rbtnShortTestEnabledNo", 0);
            grpFullTestEnabled.AssignValueToRadioButton("rbtnFullTestEnabledYes", 1);
            grpFullTestEnabled.AssignValueToRadioButton("rbtnFullTestEnabledNo", 0);
            grpHudConnection.AssignValueToRadioButton("rbtnHudConnectionMagnet", 1);
            grpHudConnection.AssignValueToRadioButton("rbtnHudConnectionList", 0);
            grpWashMode.AssignValueToRadioButton("rbtnWashModeEnabled", 1);
            grpWashMode.AssignValueToRadioButton("rbtnWashModeDisabled", 0);
			// The two logo choices map to 140 and 157 rather than to 0 and 1.
			grpLogo.AssignValueToRadioButton("rbtnNorbelorLogo", 140);
			grpLogo.AssignValueToRadioButton("rbtnLordatorLogo", 157);
            grpTelemetry.AssignValueToRadioButton("rbtnTelemetryNFPA", 1);
            grpTelemetry.AssignValueToRadioButton("rbtnTelemetryOther", 0);
            grpDoubleClick.AssignValueToRadioButton("rbtnDoubleClickEnabled", 1);
            grpDoubleClick.AssignValueToRadioButton("rbtnDoubleClickDisabled", 0);
            grpSetTimeFromUnit.AssignValueToRadioButton("rbtnSetTimeFromUnitYes", 1);
            grpSetTimeFromUnit.AssignValueToRadioButton("rbtnSetTimeFromUnitNo", 0);
            grpShowTestOk.AssignValueToRadioButton("rbtnShowTestOkYes", 1);
            grpShowTestOk.AssignValueToRadioButton("rbtnShowTestOkNo", 0);
            grpEnableReducedVolume.AssignValueToRadioButton("rbtnEnableReducedVolumeYes", 1);
            grpEnableReducedVolume.AssignValueToRadioButton("rbtnEnableReducedVolumeNo", 0);
            grpDateFormat.AssignValueToRadioButton("rbtnDateFormatUS", 1);
            grpDateFormat.AssignValueToRadioButton("rbtnDateFormatEuropean", 0);
            grpAcousticNotifyAlarm.AssignValueToRadioButton("rbtnAcousticNotifyAlarmYes", 1);
            grpAcousticNotifyAlarm.AssignValueToRadioButton("rbtnAcousticNotifyAlarmNo", 0);
            grpTempAlarmEnabled.AssignValueToRadioButton("rbtnTempAlarmEnabledYes", 1);
            grpTempAlarmEnabled.AssignValueToRadioButton("rbtnTempAlarmEnabledNo",0);
            
            // Filled before RegisterControlsChanged and before any SelectedDevice assignment,
            // since the setter iterates it.
            CreateBacServiceSettingsPropertyDictionary();
            // Hooks the editable controls found in the tree to
            // BacServiceSettings_ControlValueChanged.
            RegisterControlsChanged(Controls);
            // TapRefEnabledCheck is also subscribed to the change handler directly.
            TapRefEnabledCheck.CheckedChanged += BacServiceSettings_ControlValueChanged;
            // Called on the same four check boxes that the SelectedDevice setter binds by hand.
            BindingExtensions.FollowBoundSources(Etap50WdCheck, checkDynamicTBL, reqAckForTAPCheckBox, TapRefEnabledCheck);
        }

        /// <summary>
        /// Walks the control tree recursively and subscribes one handler to the change event of
        /// each editable control. Matching stops at the first type test that succeeds. A
        /// RadioButtonGroupBox or NumericUpDownGroupBox gets one SelectionChanged subscription and
        /// its children are not visited. TextBoxGroupBox, DisplayOrderGroupBox and plain GroupBox
        /// are descended into. Labels, buttons, date pickers and other types get nothing.
        /// Reordering the tests could change which branch a derived group box reaches.
        /// </summary>
        private void RegisterControlsChanged(Control.ControlCollection controls)
        {
            foreach (Control control in controls)
            {
                if (control is RadioButtonGroupBox box)
                {
                    box.SelectionChanged += BacServiceSettings_ControlValueChanged;
                }
                else if (control is DisplayOrderGroupBox)
                {
                    // Descends so that the contained controls, rather than the box itself, report
                    // changes.
                    RegisterControlsChanged(control.Controls);
                }
                else if (control is RadioButton button)
                {
                    button.CheckedChanged += BacServiceSettings_ControlValueChanged;
                }
                else if (control is TextBoxGroupBox)
                {
                    RegisterControlsChanged(control.Controls);
                }
                else if (control is TextBox box1)
                {
                    box1.TextChanged += BacServiceSettings_ControlValueChanged;
                }
                else if (control is CheckBox box2)
                {
                    box2.CheckedChanged += BacServiceSettings_ControlValueChanged;
                }
                else if (control is NumericUpDownGroupBox box3)
                {
                    box3.SelectionChanged += BacServiceSettings_ControlValueChanged;
                }
                else if (control is NumericUpDown nupDwn)
                {
                    nupDwn.ValueChanged += BacServiceSettings_ControlValueChanged;
                }
                else if (control is GroupBox)
                {
                    // Plain group boxes such as grpWarnings and grpSystemTests are treated as
                    // containers only, so only their children are hooked.
                    RegisterControlsChanged(control.Controls);
                }
                
            }
        }

        /// <summary>
        /// Marks the selected Bac as edited only when every condition holds. A Bac must be selected
        /// and its configuration read. The change must not come from rebinding, unless the device
        /// is reading from file. The sender must be enabled, and the user must have ServiceSettings
        /// authority. A change to nudBacId sets BacIdChanged; a change to any other control sets
        /// ServiceSettingsChanged. Neither flag is reset here.
        /// </summary>
        private void BacServiceSettings_ControlValueChanged(object sender, EventArgs e)
        {
            if (SelectedBac != null)
            {
                // Before the configuration has been read, control changes are not counted.
                if (SelectedBac.ConfigurationRead)
                {
                    // While the device is reading from file, changes count even during rebinding,
                    // so values loaded from a file mark the device as changed.
                    if (!_isConfiguringGui || SelectedBac.IsReadingFromFile)
                    {
                        // Changes raised by disabled controls are ignored.
                        if ((sender as Control).Enabled)
                        {
                            // Without ServiceSettings authority, the change stays on screen but
                            // the device is not flagged.
                            if (LogInHandler.CurrentUserHasAuthority(LogInHandler.Authorities.ServiceSettings))
                            {
                                // The Bac id has its own flag, kept apart from the other service
                                // settings.
                                if (sender == nudBacId)
                                    SelectedBac.BacIdChanged = true;
                                else
                                    SelectedBac.ServiceSettingsChanged = true;
                            }
                        }
                    }
                }
            }
        }
        
        /// <summary>
        /// Adds nothing to the base initialisation.
        /// </summary>
        public override void Init(BacMiMDIParent MimdiParent, OptionsFormInteraction ofi)
        {
            base.Init(MimdiParent, ofi);
        }
    }
}
