/*
 * Shows and edits a Bac device's factory settings in a WinForms panel, and runs the radio
 * exchanges that read, save, reset and erase them. Selecting a device binds its properties to
 * group boxes through a property-to-control map. Each Save, Get or flash action starts a
 * BacMessageListDataSender whose fail, success and reply events come back to handlers here, which
 * update status, progress and the device's IsBusy flag. After a successful save, the chosen
 * language can be uploaded through the static BacLanguageTransmission events. A shared
 * _isConfiguringGui flag stops changes the code makes to controls from marking the device as
 * edited.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using CytaDor.Communication;
using CytaDor.Communication.MessageListSender;
using CytaDor.Communication.Messages;
using CytaDor.Devices;
using CytaDor.Devices.DeviceProperties;
using CytaDor.Language.BacLanguage;
using CytaDor.Language.BacLanguage.StorageObjects;
using CytaDor.Utilities;
using NLog;
using Message = CytaDor.Communication.Messages.Message;

namespace CytaDor.Forms
{
    /// <summary>
    /// User control for the factory settings tab. GenerateConfigurationMessages reads values
    /// straight from the designer controls declared at the end of the class, not from the bound
    /// device.
    /// </summary>
    public class BacFactorySettings :  IGarratixUserControl
    {
        /// <summary>
        /// Class-wide logger. It is written to only in ReadExternalFlash, when a reply lacks a
        /// usable Bac target.
        /// </summary>
        private static Logger logger = LogManager.GetCurrentClassLogger();

        #region Fields

        /// <summary>
        /// Maps each BacProperties value shown on this tab to its group box, bound property name
        /// and input controls. It is filled once in the constructor, then read by the
        /// SelectedDevice setter for binding and by EnableDeviceProperties for support colouring.
        /// </summary>
        private Dictionary<BacProperties, BacSettingsFormProperty> _bacFactorySettingsFormPropertyDictionary;

        /// <summary>
        /// Target file of a flash dump. It is set in ReadExternalFlashStart and shared with every
        /// later ReadExternalFlashReply of that read, each of which appends a line.
        /// </summary>
        private string ExternalFlashfilename;

        /// <summary>
        /// True while the code itself changes controls: on device switch, on button refresh and
        /// while downloaded settings are applied. BacFactorySettings_ControlValueChanged ignores
        /// events in that window unless the device is reading from a file, so such changes set no
        /// changed flags.
        /// </summary>
        private bool _isConfiguringGui;

        #endregion

        /// <summary>
        /// Typed view of the base selection. It is null both when nothing is selected and when the
        /// selected device is not a Bac, so every null check on it covers both cases.
        /// </summary>
        public Bac SelectedBac
        {
            get { return selectedDevice as Bac; }
            
        }

        /// <summary>
        /// Setting a device tears down the old device's bindings and handlers before the base value
        /// is assigned, then rebinds and re-subscribes for the new one. _isConfiguringGui brackets
        /// the whole swap so binding pushes do not mark settings changed.
        /// </summary>
        public override Device SelectedDevice
        {
            get { return base.SelectedDevice; }
            
            set
            {
                _isConfiguringGui = true;

                // Interaction comes from the base class and may still be null before Init, hence
                // the null-conditional call.
                Interaction?.Clear();

                #region Clean up last device

                if (SelectedBac != null)
                {
                    // Detaching the context and both PropertyChanged handlers stops the previous
                    // device pushing updates into this tab. Both handlers are removed because
                    // GetSettings may have swapped one for the other.
                    SelectedBac.SetSynchronizationContext(null);
                    SelectedBac.PropertyChanged -= SelectedBac_PropertyChanged;
                    SelectedBac.PropertyChanged -= SelectedBac_ConfigurationRead;

                    // These two handlers are re-added only at the end of setup, so removing them
                    // here avoids duplicate subscriptions across switches.
                    cmbLanguage.SelectedValueChanged -= SelectedLanguageChanged;
                    txtTotalRunTime.TextChanged -= RunTimeChanged;

                    foreach (KeyValuePair<BacProperties, BacSettingsFormProperty> pair in _bacFactorySettingsFormPropertyDictionary)
                    {
                        // Calibration K and M are skipped because they are bound directly to their
                        // up-down controls, not through the group box.
                        if (pair.Key.ContainsAny(BacProperties.CalibrationKValue, BacProperties.CalibrationMValue))
                        {
                            continue;
                        }

                        (pair.Value.GroupBoxName as LordaDexGroupBox)?.ClearDataBinding();
                    }
                     
                    // Removing the direct Value bindings releases the old device before new
                    // bindings to the same property names are added.
                    nudCalibrationK.DataBindings.Clear();
                    nudCalibrationM.DataBindings.Clear();

                    // An empty name that is not among the combo items takes the not-found branch
                    // of SetLanguageToGui. That branch clears the combo selection and the
                    // alternative translations list.
                    SetLanguageToGui(SelectedBac, "");
                }

                #endregion

                // From here on SelectedBac refers to the new device, or is null.
                base.SelectedDevice = value;

                #region Setup new device

                if (SelectedBac != null)
                {
                    // Hands the new device the synchronization context of the thread setting this
                    // property; the old device was given null above.
                    SelectedBac.SetSynchronizationContext(SynchronizationContext.Current);
                    // Binds each mapped group box to the same-named device property with the
                    // update mode stored in the map. An entry whose group box is not the bindable
                    // group-box type is skipped by the as-cast.
                    foreach (KeyValuePair<BacProperties, BacSettingsFormProperty> pair in _bacFactorySettingsFormPropertyDictionary)
                    {
                        if (pair.Key.ContainsAny(BacProperties.CalibrationKValue, BacProperties.CalibrationMValue))
                        {
                            continue;
                        }

                        (pair.Value.GroupBoxName as LordaDexGroupBox)?.DataBind(SelectedBac, pair.Value.PropertyName, pair.Value.DataSourceUpdateMode);
                    }

                    // Formatting is off and the mode is OnPropertyChanged, so each up-down change
                    // is written to the device at once.
                    nudCalibrationK.DataBindings.Add(new Binding("Value", SelectedBac, "CalibrationKValue", false,
                                                                    DataSourceUpdateMode.OnPropertyChanged));
                        nudCalibrationM.DataBindings.Add(new Binding("Value", SelectedBac, "CalibrationMValue", false,
                                                                    DataSourceUpdateMode.OnPropertyChanged));

                    // Order matters: support colouring comes first, then checkbox-driven enabling
                    // and run-time text, then the language display, all before the change handlers
                    // below are attached.
                    EnableDeviceProperties(SelectedBac);

                    EnableBacFactorySettingsForm();

                    SetLanguageToGui(SelectedBac, SelectedBac.LanguageName);
 
                    // Device and control change handlers are attached last, so changes made during
                    // the setup above on this thread do not reach them.
                    SelectedBac.PropertyChanged += SelectedBac_PropertyChanged;

                    cmbLanguage.SelectedValueChanged += SelectedLanguageChanged;
                    txtTotalRunTime.TextChanged += RunTimeChanged;

                    if (LanguagesAreAvailable())
                    {
                        chkLanguageEnabled.Checked = true;
                    }
                }
                #endregion

                // Change tracking is back on, so later user edits set BacIdChanged or
                // FactorySettingsChanged.
                _isConfiguringGui = false;
            }
        }

        #region Constructor
        /// <summary>
        /// Builds the designer controls, creates handles, gives each radio button the value its
        /// group reports as Selected, and fills the property map. Init must still be called
        /// afterwards, since it wires the change handlers and loads the language list.
        /// </summary>
        public BacFactorySettings()
        {
            InitializeComponent();

            // Forces the control and its handles to be created now rather than on first display.
            CreateControl();

            // Max pressure values are stored in bar; the two psi buttons carry their psi figure
            // converted by Utility.ConvertPsiToBar. The pressure unit itself is sent separately as
            // the PressureUnit setting.
            grpMaxPressure.AssignValueToRadioButton("rbtn200Bar", 200);
            grpMaxPressure.AssignValueToRadioButton("rbtn300Bar", 300);
            grpMaxPressure.AssignValueToRadioButton("rbtn2216Psi", Utility.ConvertPsiToBar(2216f));
            grpMaxPressure.AssignValueToRadioButton("rbtn4500Psi", Utility.ConvertPsiToBar(4500f));

            // The hardware-type buttons carry the BAC_HW_ID byte, which is sent
            // unchanged in GenerateConfigurationMessages.
            grpHardwareType.AssignValueToRadioButton("rbtnBacV5", BAC_HW_ID.BAC_V5);
            grpHardwareType.AssignValueToRadioButton("rbtnS7", BAC_HW_ID.S7);
            grpHardwareType.AssignValueToRadioButton("rbtnS8", BAC_HW_ID.S8);
            grpHardwareType.AssignValueToRadioButton("rbtnS9", BAC_HW_ID.S9);

            // The map must exist before any device is assigned, because the SelectedDevice setter
            // iterates it without a null check.
            _bacFactorySettingsFormPropertyDictionary = new Dictionary<BacProperties, BacSettingsFormProperty>();
            CreateBacFactorySettingsPropertyDictionary();
            BindingExtensions.FollowBoundSources(nudCalibrationK, nudCalibrationM);
        }

        #endregion

        /// <summary>
        /// One-time wiring after construction. Each checkbox state is set before CheckboxChecked is
        /// hooked, so those assignments do not fire it. It then loads the language names and seeds
        /// the UTC offset from the machine clock.
        /// </summary>
        public override void Init(BacMiMDIParent MimdiParent, OptionsFormInteraction ofi)
        {
            base.Init(MimdiParent, ofi);

            chkCalibrationValuesEnabled.Checked = false;
            chkCalibrationValuesEnabled.CheckedChanged += CheckboxChecked;
            chkLanguageEnabled.Checked = true;
            chkLanguageEnabled.CheckedChanged += CheckboxChecked;

            var languagesXml = new BacLanguages();
          
            // Combo items are the language names from BacLanguages. SetLanguageToGui later finds a
            // device's LanguageName in this list by exact IndexOf match.
            cmbLanguage.Items.AddRange(languagesXml.GetLanguageNames().ToArray());

            // Local time minus UTC gives the zone offset, of which only the Hours component is
            // kept: a +5:30 zone yields 5 and a -3:30 zone yields -3.
            utcOffsetUpDown.Value = DateTime.Now.Subtract(DateTime.UtcNow).Hours;

            // Runs last so the values set above are not seen as edits. Every control it reaches
            // then reports to BacFactorySettings_ControlValueChanged.
            RegisterControlsChanged(Controls);
        }

        /// <summary>
        /// Walks the control tree and hooks the change event that matches each control's type.
        /// RadioButtonGroupBox is tested in its own if, so it can still match a later test. The
        /// remaining tests form a chain where only the first match applies, so any specialised
        /// group box listed before GroupBox is not recursed into, even if it derives from GroupBox.
        /// </summary>
        private void RegisterControlsChanged(Control.ControlCollection controls)
        {
            foreach (Control con in controls)
            {
                if (con is RadioButtonGroupBox)
                {
                    (con as RadioButtonGroupBox).SelectionChanged += BacFactorySettings_ControlValueChanged;
                }

                if (con is RadioButton)
                {
                    (con as RadioButton).CheckedChanged += BacFactorySettings_ControlValueChanged;
                }
                else if (con is TextBoxGroupBox)
                {
                    (con as TextBoxGroupBox).TextChanged += BacFactorySettings_ControlValueChanged;
                }
                else if (con is NumericUpDownGroupBox)
                {
                    (con as NumericUpDownGroupBox).SelectionChanged += BacFactorySettings_ControlValueChanged;
                }
                else if (con is NumericUpDown)
                {
                    (con as NumericUpDown).ValueChanged += BacFactorySettings_ControlValueChanged;
                }
                else if (con is ComboBox)
                {
                    (con as ComboBox).SelectedIndexChanged += BacFactorySettings_ControlValueChanged;
                }
                else if (con is CheckBox)
                {
                    (con as CheckBox).CheckedChanged += BacFactorySettings_ControlValueChanged;
                }
                else if (con is GroupBox)
                {
                    // Only group boxes that matched none of the earlier tests are searched. This
                    // is how the checkboxes, up-downs and combo inside the calibration and
                    // language groups get hooked.
                    RegisterControlsChanged(con.Controls);
                }
            }
        }

        /// <summary>
        /// Marks the selected device as edited, but only when three gates all hold. The device's
        /// configuration must have been read. The change must not be programmatic, unless the
        /// device is loading from a file. The user must hold FactoryServices authority. Otherwise
        /// the event is ignored.
        /// </summary>
        void BacFactorySettings_ControlValueChanged(object sender, EventArgs e)
        {
            if (SelectedBac != null && SelectedBac.ConfigurationRead)
            {
                if (!_isConfiguringGui || SelectedBac.IsReadingFromFile)
                {
                    if (
                        LogInHandler.CurrentUserHasAuthority(LogInHandler.Authorities
                                                                .FactoryServices))
                    {
                        //Only change ID change flag if the sender is a bac ID, otherwise the general flag.
                        if (sender == nudBacId)
                        {
                            // A serial-number edit sets only BacIdChanged and returns, leaving
                            // FactorySettingsChanged as it was.
                            SelectedBac.BacIdChanged = true;
                            return;
                        }
                        SelectedBac.FactorySettingsChanged = true;
                    }
                }
            }

        }

        /// <summary>
        /// Makes changes in the alternative translations list count as factory setting edits.
        /// PopulateAlternativeStrings detaches it while refilling the list.
        /// </summary>
        private void AlternativeLanguagesSelectedIndexChanged(object sender, EventArgs e)
        {
            BacFactorySettings_ControlValueChanged(sender, e);
        }

        /// <summary>
        /// Each entry names its Bac property by string, so the string must match a public Bac
        /// property for binding to work. Both calibration entries share grpCalibrationValues, and
        /// DeviceTime has a group box but no input control. Dictionary.Add throws on a repeated
        /// key, so each property may appear only once.
        /// </summary>
        private void CreateBacFactorySettingsPropertyDictionary()
        {
            _bacFactorySettingsFormPropertyDictionary
                .Add(BacProperties.HardwareType, 
                     new BacSettingsFormProperty(BacProperties.HardwareType, "HardwareType", grpHardwareType, grpHardwareType.Controls.OfType<RadioButton>().ToList(),
                                                 DataSourceUpdateMode.OnPropertyChanged));
            _bacFactorySettingsFormPropertyDictionary
                .Add(BacProperties.PassSensitivity, 
                     new BacSettingsFormProperty(BacProperties.PassSensitivity, "PassSensitivity", grpPassSensitivity, nudPassSensitivity,
                                                 DataSourceUpdateMode.OnPropertyChanged));
            _bacFactorySettingsFormPropertyDictionary
                .Add(BacProperties.MaxPressure, 
                     new BacSettingsFormProperty(BacProperties.MaxPressure, "MaxPressure", grpMaxPressure, grpMaxPressure.Controls.OfType<RadioButton>().ToList(),
                                                 DataSourceUpdateMode.OnPropertyChanged));
            _bacFactorySettingsFormPropertyDictionary
                .Add(BacProperties.CalibrationMValue, 
                     new BacSettingsFormProperty(BacProperties.CalibrationMValue, "CalibrationMValue", grpCalibrationValues, nudCalibrationM,
                                                 DataSourceUpdateMode.OnPropertyChanged));
            _bacFactorySettingsFormPropertyDictionary
                .Add(BacProperties.CalibrationKValue, 
                     new BacSettingsFormProperty(BacProperties.CalibrationKValue, "CalibrationKValue", grpCalibrationValues, nudCalibrationK,
                                                 DataSourceUpdateMode.OnPropertyChanged));
            _bacFactorySettingsFormPropertyDictionary
                .Add(BacProperties.RunTime, 
                     new BacSettingsFormProperty(BacProperties.RunTime, "RunTime", grpTotalRunTime, txtTotalRunTime,
                                                 DataSourceUpdateMode.OnPropertyChanged));
            _bacFactorySettingsFormPropertyDictionary
                .Add(BacProperties.DeviceTime, 
                     new BacSettingsFormProperty(BacProperties.DeviceTime, "DeviceTime", grpDeviceTime));
            _bacFactorySettingsFormPropertyDictionary
                .Add(BacProperties.LanguageName, 
                     new BacSettingsFormProperty(BacProperties.LanguageName, "LanguageName", grpLanguage, cmbLanguage,
                                                 DataSourceUpdateMode.OnPropertyChanged));
            _bacFactorySettingsFormPropertyDictionary
                .Add(BacProperties.SerialNumber, 
                     new BacSettingsFormProperty(BacProperties.SerialNumber, "SerialNumber", grpBacId, nudBacId,
                                                 DataSourceUpdateMode.OnPropertyChanged));
        }

        /// <summary>
        /// Writes the serial number from nudBacId to the device, casting the decimal to uint.
        /// btnSaveFactorySettings_Click calls it after the messages are built, so the serial-number
        /// setting is taken from the control itself.
        /// </summary>
        private void SetValuesNotBindedFromFormToModel()
        {
            if (SelectedBac != null)
            {
                SelectedBac.SerialNumber = (uint) nudBacId.Value;
            }
        }

        /// <summary>
        /// Reloads captions from OptionManager, then re-applies per-property colouring and enabling
        /// for the current device.
        /// </summary>
        public override void LoadStrings()
        {
            grpBacId.Text = OptionManager.GetOptionFormString("bacID");
            grpPassSensitivity.Text = OptionManager.GetOptionFormString("PassSensitivity");
            grpCalibrationValues.Text = OptionManager.GetOptionFormString("CalibrationValues");
            chkCalibrationValuesEnabled.Text = OptionManager.GetOptionFormString("StoreValuesToBACOnSave");
            grpTotalRunTime.Text = OptionManager.GetOptionFormString("TotalRunTime");
            grpDeviceTime.Text = OptionManager.GetOptionFormString("DeviceTime");
            utcOffsetLable.Text = OptionManager.GetOptionFormString("UTCOffset");
            btnSaveFactorySettings.Text = OptionManager.GetOptionFormString("Save");
            btnGetFactorySettings.Text = OptionManager.GetOptionFormString("GetSettings");
            grpLanguage.Text = OptionManager.GetOptionFormString("LanguageStr");
            chkLanguageEnabled.Text = OptionManager.GetOptionFormString("UpdateLanguage");

            if (SelectedBac != null)
            {
                EnableDeviceProperties(SelectedBac);
            }
        }

        #region Methods

        /// <summary>
        /// Overriding community buttons enabled, to allow diabling of
        /// clear, read and invalidate buttons for older devices.
        /// </summary>
        /// <param name="enable"></param>
        public override void EnableCommunicationButtons(bool enable)
        {
            // The work runs through Invoker.Gui, so callers on any thread can use this method. The
            // lambda captures the enable argument and may override it.
            Action action = () =>
                {
                    // A busy device forces every button off, whatever the caller asked.
                    if (SelectedDevice != null && SelectedDevice.IsBusy)
                    {
                        enable = false;
                    }
                    btnGetFactorySettings.Enabled = enable;
                    btnResetTotalRunTime.Enabled = enable;
                    btnSaveFactorySettings.Enabled = enable;
                    if (SelectedBac != null && SelectedBac.CompareVersion(new Version(1, 7, 0, 0)) >= 0)
                    {
                        btnClearFlash.Enabled = enable;
                        btnReadFlash.Enabled = enable;
                        btnClearRuntime.Enabled = enable;
                        btnInvalidateExternalFlash.Enabled = enable;
                    }

                    // Raised because unticking chkLanguageEnabled and clearing the combo below
                    // fire change events that must not mark the device edited.
                    _isConfiguringGui = true;
                    if (LanguagesAreAvailable())
                    {
                        chkLanguageEnabled.Enabled = enable;

						//
						// This is the repair which is needed to prevent current translation to be invalidated
						//
                        if (string.IsNullOrEmpty(SelectedBac.LanguageName))
                        {
                            // With no stored language, the box is unticked, so a save followed by
                            // the language chain uploads nothing.
                            chkLanguageEnabled.Checked = false;
                        }

                        // The combo and alternatives list follow the checkbox: they track the
                        // enable argument only while it is ticked, and are disabled otherwise.
                        if (chkLanguageEnabled.Checked)
                        {
                            cmbLanguage.Enabled = enable;
                            ctrlAlternativeTranslations.Enabled = enable;
                        }
                        else
                        {
                            cmbLanguage.Enabled = false;
                            ctrlAlternativeTranslations.Enabled = false;
                        }
                    }
                    else
                    {
                        chkLanguageEnabled.Checked = false;
                        grpLanguage.Enabled = false;

                        // clear translation data
                        cmbLanguage.SelectedIndex = -1;
                        PopulateAlternativeStrings(null);
                    }
                    _isConfiguringGui = false;
                };
            Invoker.Gui(this, action);
        }

        /// <summary>
        /// Colours and enables each mapped group box by the device's reported support.
        /// Uninitialized gives crimson, enabled, value unset. NotSupported gives dark grey,
        /// disabled, value unset. Supported gives black, enabled, control enabled. A null device,
        /// or one other than the selected one, changes nothing.
        /// </summary>
        private void EnableDeviceProperties(Bac bac)
        {
            if (bac != null)
            {
                if (bac != SelectedBac)
                {
                    return;
                }

                // Iterates the whole enum but acts only on keys present in the map, so properties
                // without a control on this tab are skipped.
                foreach (BacProperties property in Enum.GetValues(typeof(BacProperties)))
                {
                    if (_bacFactorySettingsFormPropertyDictionary.ContainsKey(property))
                    {
                        switch (SelectedBac.IsDevicePropertySupported(property))
                        {
                            case DevicePropertyStatus.Uninitialized
                                :
                                    _bacFactorySettingsFormPropertyDictionary[property].GroupBoxName.ForeColor =
                                    Color.Crimson;
                                    _bacFactorySettingsFormPropertyDictionary[property].GroupBoxName.Enabled = true;
                                    _bacFactorySettingsFormPropertyDictionary[property].UnsetProperty();
                                break;
                            case DevicePropertyStatus.NotSupported
                                :
                                    _bacFactorySettingsFormPropertyDictionary[property].GroupBoxName.ForeColor =
                                        Color.DarkGray;
                                    _bacFactorySettingsFormPropertyDictionary[property].GroupBoxName.Enabled = false;
                                    _bacFactorySettingsFormPropertyDictionary[property].UnsetProperty();
                                break;
                            case DevicePropertyStatus.Supported
                                :
                                    _bacFactorySettingsFormPropertyDictionary[property].GroupBoxName.ForeColor =
                                        Color.Black;
                                    _bacFactorySettingsFormPropertyDictionary[property].GroupBoxName.Enabled = true;
                                    _bacFactorySettingsFormPropertyDictionary[property].EnableControl();
                                break;
                            
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Returns true for both Supported and Uninitialized; only NotSupported leaves a setting
        /// out of GenerateConfigurationMessages. SelectedBac must be non-null.
        /// </summary>
        private bool DeviceSupportsProperty(BacProperties property)
        {
            if (SelectedBac.IsDevicePropertySupported(property) != DevicePropertyStatus.NotSupported)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Re-derives control enabling from the checkboxes and device version, then redraws the
        /// run-time text. It is called on device selection and on every device property change.
        /// </summary>
        private void EnableBacFactorySettingsForm()
        {
            CalibrationValuesEnabled();
            LanguagesEnabled();
            // RunTimeChanged is reused here as a refresh; it ignores its arguments.
            RunTimeChanged(this, null);
        }

        /// <summary>
        /// The same checkbox also decides whether GenerateConfigurationMessages sends the
        /// calibration values.
        /// </summary>
        private void CalibrationValuesEnabled()
        {
            nudCalibrationK.Enabled = chkCalibrationValuesEnabled.Checked;
            nudCalibrationM.Enabled = chkCalibrationValuesEnabled.Checked;
        }

        private bool LanguagesAreAvailable()
        {
            return SelectedBac != null && SelectedBac.CompareVersion(new Version(2, 1, 0, 0)) >= 0;
        }

        /// <summary>
        /// The combo and alternatives list are usable only when languages are available and the
        /// store checkbox is both enabled and ticked.
        /// </summary>
        private void LanguagesEnabled()
        {

            grpLanguage.Enabled = LanguagesAreAvailable();
            cmbLanguage.Enabled = LanguagesAreAvailable() && chkLanguageEnabled.Enabled && chkLanguageEnabled.Checked;
            ctrlAlternativeTranslations.Enabled = LanguagesAreAvailable() && chkLanguageEnabled.Enabled && chkLanguageEnabled.Checked;
        }

        /// <summary>
        /// Shows a device's language in the combo and loads its alternative translations, or clears
        /// both when the name is not listed. Null inputs, or a device that is no longer selected,
        /// are ignored. The work is posted through Invoker.Gui on the combo.
        /// </summary>
        public void SetLanguageToGui(Bac bac, string language)
        {
            if (bac == null || language == null || bac != SelectedBac)
            {
                return;
            }

            // Exact item match; -1 when the name is not listed.
            var index = cmbLanguage.Items.IndexOf(language);
            if (index >= 0)
            {
                Invoker.Gui(cmbLanguage,
                    new Action(() =>
                    {
                        //  WARNING: The order of these two Selection changes is vital as for some reason the
                        //           index is reset to -1 after the PopulateAlternativeStrings() functions reads 
                        //           the strings.  As long as the selectedIndex is set before the Strings are 
                        //           read everything Works.
                        cmbLanguage.SelectedIndex = index;
                        PopulateAlternativeStrings(language);

                        // Ensure that any pending selections are transferred to the alt txt info box
                        if (SelectedBac.PendingTranslationSelections.Count > 0)
                        {
                            foreach (Translation pendingTranslationSelection in SelectedBac.PendingTranslationSelections)
                            {
                                ctrlAlternativeTranslations.AddPendingSelection(pendingTranslationSelection);
                            }
                            ctrlAlternativeTranslations.ApplyPendingSelections();
                        }
                    }));
            }
            else
            {
                Invoker.Gui(cmbLanguage,
                    new Action(() =>
                    {
                        // The index is -1 here, which clears the combo selection.
                        cmbLanguage.SelectedIndex = index;

                        ctrlAlternativeTranslations.Clear();

                    }));
            }

        }

        public void SetLanguageToGuiFromFile(LanguageTranslation languageTranslation)
        {
            if (SelectedBac != null && SelectedBac.CompareVersion(new Version(2, 1, 0, 0)) >= 0)
            {
                // Check to see if the languages is being changed, if it was already selected apply the alternative 
                // selections otherwise just let the language selection load the alternative selections
                var SkipApplyPendingSelection = (cmbLanguage.SelectedItem != null && (cmbLanguage.SelectedItem as string) != languageTranslation.Name);

                SetLanguageToGui(SelectedBac, languageTranslation.Name);

                #region Read Alternative Settings
                if (languageTranslation != null)
                {
                    foreach (Translation translation in languageTranslation.Translations)
                    {
                        ctrlAlternativeTranslations.AddPendingSelection(translation);
                    }

                    // Apply any Pending Selections
                    if (!SkipApplyPendingSelection)
                    {
                        ctrlAlternativeTranslations.ApplyPendingSelections();
                    }
                }
                #endregion
            }
        }

        #endregion

        /// <summary>
        /// Only the language combo gets a tooltip from this tab.
        /// </summary>
        public override void SetTooltip(ToolTip toolTip)
        {
            toolTip.SetToolTip(cmbLanguage, OptionManager.GetOptionFormString("LanguageSettingTooltip"));
        }

        /// <summary>
        /// Read all Alternative Texts and match them with the chosen language and all those Active Texts,
        /// for which alternatives exist.  Then populate the Alternative Text CheckedListBox with those
        /// alternatives.
        /// </summary>
        /// <param name="LanguageName"> Name of Language to populate with </param>
        private async void PopulateAlternativeStrings(string LanguageName)
        {
            // The method is async void, so callers such as SetLanguageToGui return before the list
            // is refilled. The code after the await resumes on the caller's synchronization
            // context when there is one.
            BacLanguages languagesXml = new BacLanguages();

            if (languagesXml.LanguageFileExists(LanguageName))
            {
                // Load selected language
                var selectedLanguageTranslation = await languagesXml.LoadLanguageXml(LanguageName);

                // Clear any selections from the CheckedListBox
                ctrlAlternativeTranslations.SelectedIndexChanged -= AlternativeLanguagesSelectedIndexChanged;
                // The change handler is detached first, so clearing and refilling the list do not
                // mark the device edited; it is reattached at the end.
                ctrlAlternativeTranslations.Clear();

                foreach (var translation in selectedLanguageTranslation.Translations)
                {
                    // Only Alternative Texts available for this translation
                    if (translation.AlternativeText != null && translation.AlternativeText.Any())
                    {
                        // Both a null and an empty AlternativeText collection leave the
                        // translation out of the list.
                        ctrlAlternativeTranslations.Add(translation);
                    }
                }
                // Applies selections queued through AddPendingSelection before or during the
                // refill, such as those from SetLanguageToGuiFromFile.
                ctrlAlternativeTranslations.ApplyPendingSelections();
                ctrlAlternativeTranslations.SelectedIndexChanged += AlternativeLanguagesSelectedIndexChanged;


            }
            else
            {
                // With no language file, the list is cleared and the handler stays detached until
                // a later successful load reattaches it.
                ctrlAlternativeTranslations.SelectedIndexChanged -= AlternativeLanguagesSelectedIndexChanged;
                ctrlAlternativeTranslations.Clear();
            }
        }

        /// <summary>
        /// First step of a flash dump: it asks for a target file, writes a header line, then sends
        /// a single request. The reply to that request goes to ReadExternalFlash, which builds the
        /// range reads.
        /// </summary>
        private void ReadExternalFlashStart()
        {
            SaveFileDialog dlg = new SaveFileDialog();
            dlg.InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
            
            dlg.Filter = "Text Files (*.txt)|*.txt|All Files (*.*)|*.*";

            if (dlg.ShowDialog(this) == DialogResult.OK)
            {
                ExternalFlashfilename = dlg.FileName;

                // Deleting first and then opening with append set to false both leave the file
                // holding only the header line.
                if (File.Exists(ExternalFlashfilename))
                {
                    File.Delete(ExternalFlashfilename);
                }


                // Each later data reply appends one line after this header.
                using (System.IO.StreamWriter file = new System.IO.StreamWriter(ExternalFlashfilename, false))
                {
                    file.WriteLine("[BAC External flash]");
                }

            
                List<Message> msgs = new List<Message> { };
                RadioTxMessage msg;

                // Number of bytes to read
                msg = new RadioTxMessage(SelectedBac);
                msg.AddByte(0x12);
                msg.AddByte(0x38);
                msg.AddByte(0x0B); //External falsh command
                msg.AddByte(0x08); // read sub command
                msgs.Add(msg);

                // This sender carries only the size request; its reply handler starts a second
                // sender for the data.
                var Sender = new BacMessageListDataSender(
                    SelectedBac, msgs,
                    OptionManager.GetOptionFormString("FailedReadExternalFlash"),
                    OptionManager.GetOptionFormString("SuccesReadExternalFlash"));

                // No success handler is attached to this first sender. ReadExternalFlash disables
                // the buttons, and the second sender's success or fail handler restores them.
                Sender.MsgListSendReply += ReadExternalFlash;
                Sender.MsgListSendFail += SettingsDataSender_MsgListSendFail;
                Sender.StartTransmission();
            }
        }

        /// <summary>
        /// Cleans the bac flash memory, the first 20 blockts are only invalidated.
        /// </summary>
        /// <param name="command">Clean of invalidate command.</param>
        /// <param name="resetDevice">If the device is to be reseted after the operation.</param>
        private void ClearBacExternalFlashMemory(BacExternalFlashCommandsEnum command, bool resetDevice)
        {
            // Despite its name, byteNr is the exclusive end sector: one message goes out per
            // sector from sectorStart up to byteNr minus one. For example, a start of 3 and a
            // count of 8 send sectors 3 to 7, which is five messages.
            int byteNr;
            byte sectorStart;
            
            
            switch (command)
            {
                // Invalidate and Clear both begin at sector 0 and differ only in the end sector.
                // ClearRuntime runs from its own first sector to the full count.
                case BacExternalFlashCommandsEnum.Invalidate:
                    byteNr = Bac.BacExternalFlashSectorsForInvalidate;
                    sectorStart = 0;
                    break;
                case BacExternalFlashCommandsEnum.Clear:
                    byteNr = Bac.BacExternalFlashSectors;
                    sectorStart = 0;
                    break;
                case BacExternalFlashCommandsEnum.ClearRuntime:
                    byteNr = Bac.BacExternalFlashSectors;
                    sectorStart = Bac.BacClearRuntimeFirstSectorToErase;
                    break;
                // Any other command yields zero and returns below with no traffic.
                default:
                    byteNr = 0;
                    sectorStart = 0;
                    break;
            }

            // No reason to clear zero sectors
            if (byteNr == 0) return;

            // Returning before the buttons are disabled leaves the form untouched when nothing is
            // selected.
            if (SelectedBac == null) return;
            GetOptionsForm()?.EnableCommunicationButtons(false);

            List<Message> msgs = new List<Message>();
            
            // Sectors to clear
            for (byte n = sectorStart; n < byteNr; n++)
            {
                // Each message carries its sector number as the final byte.
                RadioTxMessage msg = new RadioTxMessage(SelectedBac);
                msg.AddByte(0x12);
                msg.AddByte(0x38);
                msg.AddByte(0x0B); //External falsh command
                msg.AddByte(0x05); // invalidate sub command
                msg.AddByte(n);
                msgs.Add(msg);
            }

            BacMessageListDataSender Sender = new BacMessageListDataSender(
                SelectedBac, msgs,
                OptionManager.GetOptionFormString("FailedEraseExternalFlash"),
                OptionManager.GetOptionFormString("SuccessEraseExternalFlash"));
            // A reset request selects the success handler that refreshes the form and then turns
            // the device off.
            if (resetDevice)
            {
                Sender.MsgListSendSuccess += SettingsDataSender_MsgListSendSuccessWithReset;
            }
            else
            {
                Sender.MsgListSendSuccess += SettingsDataSender_MsgListSendSuccess;
            }
            Sender.MsgListSendFail += SettingsDataSender_MsgListSendFail;
            // Invoke runs the progress update on this control's thread, whatever thread raises the
            // reply.
            Sender.MsgListSendReply +=
                delegate(object o, byte[] data, int messagesToSend)
                {
                    Invoke(new MethodInvoker(
                               () =>
                                   {
                                       Interaction.UpdateProgressbarValuesLeft(messagesToSend);
                                   }));
                };
            // The progress start value is byteNr, the end sector.
            Interaction.SetProgressBarStartValues(byteNr);
            Sender.StartTransmission();
        }

        /// <summary>
        /// Sends a zeroing write followed by a read request in one list. Replies reach the device
        /// through SettingsDataSender_Reply, and the generic success and fail handlers restore the
        /// buttons.
        /// </summary>
        private void ResetRunTime()
        {
            // Buttons stay disabled until the success or fail handler re-enables them.
            GetOptionsForm().EnableCommunicationButtons(false);

            List<Message> msgs = new List<Message>();
            RadioTxMessage msg = new RadioTxMessage(SelectedBac);

            //Set all to 0
            msg.AddByte(0x12);
            msg.AddByte(0x38);
            msg.AddByte(0x07);
            msg.AddByte(0x0B);
            msg.AddByte(0x00);
            msg.AddByte(0x00);
            msg.AddByte(0x00);
            msg.AddByte(0x00);

            msgs.Add(msg);

            msg = new RadioTxMessage(SelectedBac);

            //Request get
            msg.AddByte(0x12);
            msg.AddByte(0x38);
            msg.AddByte(0x06);
            msg.AddByte(0x0B);

            msgs.Add(msg);

            BacMessageListDataSender Sender = new BacMessageListDataSender(SelectedBac, msgs,
                OptionManager.GetApplicationMessageString("FailedToResetRunTime"),
                OptionManager.GetApplicationMessageString("RuntimeWasReseted"));

            Sender.MsgListSendFail += SettingsDataSender_MsgListSendFail;
            Sender.MsgListSendSuccess += SettingsDataSender_MsgListSendSuccess;
            Sender.MsgListSendReply += SettingsDataSender_Reply;

            Sender.StartTransmission();

            // The progress counts the two messages in the list.
            Interaction.SetProgressBarStartValues(msgs.Count);
        }

        /// <summary>
        /// Builds the settings list from the controls, not from the device model. Each setting is
        /// included only if its property is not reported NotSupported, and the serial number only
        /// when includeIds is true. A final Save setting closes the list, and the device turns the
        /// array into radio messages.
        /// </summary>
        public List<Message> GenerateConfigurationMessages(bool includeIds)
        {
            List<Setting> settingsList = new List<Setting>();

            if (DeviceSupportsProperty(BacProperties.PressureUnit))
            {
                // The unit flag is 1 when either psi button is checked and 0 otherwise, so 200 Bar
                // and 300 Bar both send 0.
                byte enablePsi = (rbtn2216Psi.Checked || rbtn4500Psi.Checked) ? (byte) 0x01 : (byte) 0x00;
                settingsList.Add(new Setting((byte) SettingTypes.PressureUnit, enablePsi));
            }

            if (DeviceSupportsProperty(BacProperties.PassSensitivity))
            {
                settingsList.Add(new Setting((byte) SettingTypes.PassSensitivity, (byte) nudPassSensitivity.Value));
            }
            
            if (includeIds && DeviceSupportsProperty(BacProperties.SerialNumber))
            {
                settingsList.Add(new Setting((byte) SettingTypes.SerialNumber, (uint) nudBacId.Value));
            }

            if (DeviceSupportsProperty(BacProperties.MaxPressure))
            {
                // Selected holds the bar value assigned in the constructor, for example 300 when
                // 300 Bar is checked.
                settingsList.Add(new Setting((byte) SettingTypes.MaxPressure, grpMaxPressure.Selected));
            }

            if (DeviceSupportsProperty(BacProperties.HardwareType))
            {
                // Sends the BAC_HW_ID value assigned to the checked hardware button.
                settingsList.Add(new Setting((byte) SettingTypes.HardwareType, grpHardwareType.Selected));
            }

            // Calibration is sent only when the store checkbox is ticked and neither K nor M is
            // reported NotSupported.
            if (chkCalibrationValuesEnabled.Checked && DeviceSupportsProperty(BacProperties.CalibrationKValue) &&
                DeviceSupportsProperty(BacProperties.CalibrationMValue))
            {
                // M is packed as a 16-bit unsigned value before K, which follows as a float taken
                // from the seven-decimal up-down. The field order inside the setting is fixed by
                // this sequence.
                ushort CalibrationM = (ushort)(nudCalibrationM.Value);


                Setting CalibrationValues = new Setting((byte) SettingTypes.CalibrationValues);
                CalibrationValues.AddUint16(CalibrationM);
                CalibrationValues.AddFloat((float)nudCalibrationK.Value);
                settingsList.Add(CalibrationValues);
            }
            
            // Saves the settings 
            settingsList.Add(new Setting((byte) SettingTypes.Save));

            // SelectedBac must be non-null here.
            return SelectedBac.SettingsSetToRadioxTx(settingsList.ToArray());
        }

        /// <summary>
        /// Handles the sending of the chosen language to the BAC.  Reads the description,
        /// missing translations and alternative translations and transmits the resulting
        /// translations to the BAC.
        /// </summary>
        /// <param name="language">The chosen language</param>
        /// <param name="bac"></param>
        private async void SendBacLanguage(string language, Bac bac)
        {
            // Async void language upload. It loads the description, the chosen language and the
            // defaults, then finds missing entries and refuses on a string-count mismatch. It then
            // lets the user fill gaps, overlays the alternative selections, sorts, and starts the
            // transfer. Early exits clear IsBusy and re-enable buttons, because the preceding
            // settings save left the device busy.
            var languages = new BacLanguages();

            if (languages.LanguageFileExists(language))
            {

                // Load Language description
               
                Interaction.StatusBox.BackColor = Color.Empty;
                // Status text and disabled buttons are set before the awaits, so the form shows
                // the upload state while the files load.
                Interaction.SetStatusText(OptionManager.GetOptionFormString("UpdateLanguage"));
                GetOptionsForm()?.EnableCommunicationButtons(false);

                var description = await languages.LoadDescriptionXml();

                // Load Language tralsnation (translations and description)

                var chosenlanguage = await languages.LoadLanguageXml(language);

                var defaultTranslations = await languages.LoadDefaultLanguageXml();
               

                //  Handle missing or misaligned translations
                var missing = languages.GetMissingTranslations(description, chosenlanguage, defaultTranslations);
                // The upload is refused when the description file holds fewer strings than the
                // device expects. In that case IsBusy and the buttons are reset on this path.
                if (description.Descriptions.Count < (bac?.NumberOfLocalizedStrings ?? 0))
                {
                    LordaDexMessageBox.Show(OptionManager.GetOptionFormString("NumberOfBacStringsMissmatch"), false);
                    bac.IsBusy = false;
                    GetOptionsForm()?.EnableCommunicationButtons(true);
                }
                else
                {
                    if (missing.Count > 0)
                    {
                        // The editor starts from the description and the missing entries. On OK,
                        // each modified entry replaces the text of the translation with the same
                        // Name, or is added when none exists.
                        var editor = new TranslationsEditor(description, missing);
                        if (editor.ShowDialog(this) == DialogResult.OK)
                        {
                            foreach (var entry in editor.ModifiedTranslations)
                            {
                                var translation = chosenlanguage.Translations.Find(t => t.Name == entry.Name);
                                if (translation != null)
                                {
                                    translation.Text = entry.Text;
                                }
                                else
                                {
                                    chosenlanguage.Add(entry);
                                }
                            }
                        }
                        else
                        {
                            // Cancelling aborts only the language upload; the settings save that
                            // preceded it is not undone here.
                            Interaction.SetStatusFailed(OptionManager.GetOptionFormString("UploadLanguageCanceled"));
                            bac.IsBusy = false;
                            GetOptionsForm().EnableCommunicationButtons(true);
                            return;
                        }
                        editor.Dispose();
                    }

                    // Apply any alternative translation selections

                    var alternativeSelections = ctrlAlternativeTranslations.GetTranslations();
                    if (alternativeSelections.Any())
                    {
                        foreach (var change in alternativeSelections)
                        {
                            chosenlanguage.Translations.Find(t => t.Name == change.Name).Text = change.Text;
                        }
                    }

                    // Sorts translations into description order by the index of the matching
                    // description Name; a translation with no match gets -1 and sorts first. For
                    // example, with description order A, B, C, the translations C, X, A become X,
                    // A, C.
                    chosenlanguage.Translations =
                        chosenlanguage.Translations.OrderBy(t => description.Descriptions.FindIndex(d => d.Name == t.Name)).ToList();

                    //  Transmit to BAC
                    BacLanguageTransmission.Transferfailed += BacLanguageTransmission_Transferfailed;
                    BacLanguageTransmission.TransferReply += BacLanguageTransmission_TransferReply;
                    BacLanguageTransmission.TransferSuccess += BacLanguageTransmission_TransferSuccess;

                    BacLanguageTransmission.StartLanguageTransmission(language, chosenlanguage, bac);

                    Interaction.SetStatusText(OptionManager.GetOptionFormString("UpdatingLanguage"));
                    // The progress maximum equals the translation count; TransferReply then moves
                    // the bar by string id.
                    Interaction.SetProgressBarStartValues(chosenlanguage.Translations.Count);
                }
            }
            else
            {
                // With no language file, the device is freed and the buttons are restored under a
                // failure status.
                bac.IsBusy = false;
                GetOptionsForm()?.EnableCommunicationButtons(true);
                Interaction.SetStatusFailed(OptionManager.GetOptionFormString("LanguageDoesNotExist"));
            }
        }

        /// <summary>
        /// Returns the offset as text from the up-down, whose designer range is -23 to 23 whole
        /// hours.
        /// </summary>
        public string GetUTCOffset()
        {
            return utcOffsetUpDown.Value.ToString();
        }

        /// <summary>
        /// NumericUpDown throws ArgumentOutOfRangeException for a value outside its range.
        /// </summary>
        public void SetUTCOffset(decimal offset)
        {
            utcOffsetUpDown.Value = offset;
        }

        /// <summary>
        /// Returns the live control itself, so callers act on the list shown on this tab.
        /// </summary>
        public GuiElements.BacLanguageUserControls.AlternativeTranslations GetControlAlternativeSelections()
        {
            return ctrlAlternativeTranslations;
        }

        #region Command SenderReply Handling

        /// <summary>
        /// Handles the reply to the size request. Byte 3 gives the chunk size, the flash is split
        /// into BacExternalFlashSize divided by that chunk frames, and each frame is requested by
        /// start and end offset. With a chunk of 64, frame 2 covers 128 to 192, sent as 80 00 00 00
        /// C0 00 00 00.
        /// </summary>
        private void ReadExternalFlash(object o, byte[] receivedData, int remainingMessagesToSend)
        {
            List<Message> msgs = new List<Message>();
            GetOptionsForm().EnableCommunicationButtons(false);
            RadioTxMessage msg;

            // The chunk size is a single reply byte, so it is at most 255.
            var byteNr = receivedData[3];
            var frames = Bac.BacExternalFlashSize / byteNr;

            if (o is BacMessageListDataSender)
            {
                var messageDataSender = o as BacMessageListDataSender;
                if (messageDataSender.TargetDevice != null && messageDataSender.TargetDevice is Bac)
                {
                    var bac = messageDataSender.TargetDevice as Bac;
                    if (bac != null)
                    {
                        for (int i = 0; i < frames; i++)
                        {
                            // Start offset
                            var start = (uint) (byteNr*i);
                            var endto = byteNr + start;

                            msg = new RadioTxMessage(bac);
                            msg.AddByte(0x12);
                            msg.AddByte(0x38);
                            msg.AddByte(0x0B); //External falsh command
                            msg.AddByte(0x01); // Write Range sub command
                            // Offsets go least significant byte first, start then end, four bytes
                            // each.
                            msg.AddByte((byte) start);
                            msg.AddByte((byte) (start >> 8));
                            msg.AddByte((byte) (start >> 16));
                            msg.AddByte((byte) (start >> 24));
                            msg.AddByte((byte) endto);
                            msg.AddByte((byte) (endto >> 8));
                            msg.AddByte((byte) (endto >> 16));
                            msg.AddByte((byte) (endto >> 24));

                            msgs.Add(msg);
                        }
                        var Sender = new BacMessageListDataSender(bac, msgs,
                            OptionManager.GetOptionFormString("FailedReadExternalFlash"),
                            OptionManager.GetOptionFormString("SuccesReadExternalFlash"));

                        Sender.MsgListSendFail += SettingsDataSender_MsgListSendFail;
                        Sender.MsgListSendSuccess += SettingsDataSender_MsgListSendSuccess;
                        Sender.MsgListSendReply += ReadExternalFlashReply;

                        // The progress start equals the frame count, which is also the message
                        // count.
                        Interaction.SetProgressBarStartValues(frames);

                        Sender.StartTransmission();
                    }
                    else
                    {
                        // Each failure path logs, then reuses the generic fail handler, so status
                        // and buttons are restored as for any failed send.
                        logger.Error("ReadExternalFlash: ListDataSender BAC is null");
                        SettingsDataSender_MsgListSendFail(o, frames,
                            OptionManager.GetOptionFormString("FailedReadExternalFlash"));
                        return;
                    }
                }
                else
                {
                    logger.Error("ReadExternalFlash: ListDataSender target device is null or is not a BAC");
                    SettingsDataSender_MsgListSendFail(o, frames,
                        OptionManager.GetOptionFormString("FailedReadExternalFlash"));
                    return;
                }
            }
            else
            {
                logger.Error("ReadExternalFlash: ListDataSender is not null a BacMessageListDataSender");
                SettingsDataSender_MsgListSendFail(o, frames, OptionManager.GetOptionFormString("FailedReadExternalFlash"));
                return;
            }
        }

        #endregion

        #region Overriding base functions

        /// <summary>
        /// Clear Runtime is visible only to users with Developer authority;
        /// EnableCommunicationButtons still governs whether it is enabled.
        /// </summary>
        public override void SetControlAuthorities()
        {
            btnClearRuntime.Visible = LogInHandler.CurrentUserHasAuthority(LogInHandler.Authorities.Developer);
        }


        #endregion

        /// <summary>
        /// Delegate for handling the Text Changed event on Language Selection control.
        /// </summary>
        /// <param name="sender">The source of the event (object which gerenated the event).</param>
        /// <param name="e">Event arguments associated with the event.</param>
        private void SelectedLanguageChanged(object sender, EventArgs e)
        {
            // Pushes the combo choice to the device only when LanguageName is Supported and an
            // item is selected. Clearing the combo to -1 therefore never empties the device's
            // language.
            if (SelectedBac.IsDevicePropertySupported(BacProperties.LanguageName) == DevicePropertyStatus.Supported && 
                cmbLanguage.SelectedIndex != -1)
            {
                SelectedBac.LanguageName = cmbLanguage.SelectedItem as string;
            }
        }

        #region Events 


        #region Button Click Handlers
        /// <summary>
        /// Ensures ReadExternalFlashStart, which shows a dialog owned by this control, runs on this
        /// control's thread.
        /// </summary>
        private void btnReadFlash_Click(object sender, EventArgs e)
        {
            if (InvokeRequired)
            {
                Invoke(new MethodInvoker(ReadExternalFlashStart));
            }
            else
            {
                ReadExternalFlashStart();
            }
        }

        /// <summary>
        /// Drops the first four reply bytes and writes the rest as one line of uppercase hex
        /// without separators; for example, bytes 0A 1B become 0A1B.
        /// </summary>
        private void ReadExternalFlashReply(object sender, byte[] receivedData, int remainingMessagesToSend)
        {
            Interaction.UpdateProgressbarValuesLeft(remainingMessagesToSend);

            using (System.IO.StreamWriter file = new System.IO.StreamWriter(ExternalFlashfilename, true))
            {
                file.WriteLine(BitConverter.ToString(receivedData.Skip(4).ToArray()).Replace("-", string.Empty));
            }
        }

        /// <summary>
        /// Handles a failed message list transmission. Unsubscribes the sender events and re-enables the buttons.
        /// </summary>
        /// <param name="sender"> The source of the event (object which gerenated the event). </param>
        /// <param name="nrOfSentMessages">Number of messages which has been sent by the sender in total.</param>
        /// <param name="failureText">The text explaining why the operation failed.</param>
        private void SettingsDataSender_MsgListSendFail(object sender, int nrOfSentMessages, string failureText)
        {

            // The sender may be null, as when a language transfer fails, and then only the status
            // text is shown.
            Bac dataSenderBac = null;
            
            //Get the bac that failed
            if (sender is BacMessageListDataSender)
            {
                BacMessageListDataSender dataSender = sender as BacMessageListDataSender;

                //Remove events that are sendt to the sender.
                dataSender.MsgListSendFail -= SettingsDataSender_MsgListSendFail;
                dataSender.MsgListSendSuccess -= SettingsDataSender_MsgListSendSuccess;
                dataSender.MsgListSendSuccess -= SetSettingsOnSuccess;
                dataSender.MsgListSendReply -= SettingsDataSender_Reply;
                
                if (dataSender.TargetDevice != null && dataSender.TargetDevice is Bac)
                {
                    dataSenderBac = dataSender.TargetDevice as Bac;
                    // IsBusy is cleared for any Bac target, whether or not it is still selected.
                    dataSenderBac.IsBusy = false;
                }
            }
            
            Interaction.SetStatusFailed(failureText);

            // Buttons are restored only when the failing device is still selected, so a failure on
            // another device does not unlock this tab.
            if (dataSenderBac != null && dataSenderBac == SelectedBac)
            {
                GetOptionsForm()?.EnableCommunicationButtons(true);
            }
        }

        /// <summary>
        /// Handles a successful message list transmission. Unsubscribes the sender events and re-enables the buttons.
        /// </summary>
        /// <param name="sender"> The source of the event (object which gerenated the event). </param>
        /// <param name="nrOfSentMessages">Number of messages which has been sent by the sender in total.</param>
        /// <param name="successText">The text explaining success.</param>
        private void SettingsDataSender_MsgListSendSuccess(object sender, int nrOfSentMessages, string successText)
        {
            // Mirrors the fail handler, with a success status.
            Bac dataSenderBac = null;

            if (sender is BacMessageListDataSender)
            {
                BacMessageListDataSender dataSender = sender as BacMessageListDataSender;

                //Remove events that are sendt to the sender.
                dataSender.MsgListSendFail -= SettingsDataSender_MsgListSendFail;
                dataSender.MsgListSendSuccess -= SettingsDataSender_MsgListSendSuccess;
                dataSender.MsgListSendReply -= SettingsDataSender_Reply;

                if (dataSender.TargetDevice != null && dataSender.TargetDevice is Bac)
                {
                    dataSenderBac = dataSender.TargetDevice as Bac;
                    dataSenderBac.IsBusy = false;
                }
            }

            Interaction.SetStatusSuccess(successText);

            if (dataSenderBac != null && dataSenderBac == SelectedBac)
            {
                GetOptionsForm()?.EnableCommunicationButtons(true);
            }
        }

        /// <summary>
        /// Handles a successful upload of the factory settings and starts the language upload when enabled.
        /// </summary>
        /// <param name="sender"> The source of the event (object which gerenated the event). </param>
        /// <param name="nrOfSentMessages">Number of messages which has been sent by the sender in total.</param>
        /// <param name="successText">The text explaining success.</param>
        private void SettingsDataSender_MsgListSendSuccess_SendLanguage(object sender, int nrOfSentMessages, string successText)
        {
            // Runs after a settings save. It clears both changed flags and calls
            // DisplayStringChanged. If storing languages is ticked and the device is still
            // selected, it chains the language upload, and the device stays busy through it.
            // Otherwise IsBusy is cleared here.
            Bac dataSenderBac = null;

            //Get the device the send succeded on,
            if (sender is BacMessageListDataSender)
            {
                BacMessageListDataSender dataSender = sender as BacMessageListDataSender;

                // remove old settings send complete event and subscribe to language transmission.
                dataSender.MsgListSendFail -= SettingsDataSender_MsgListSendFail;
                dataSender.MsgListSendSuccess -= SettingsDataSender_MsgListSendSuccess_SendLanguage;
                dataSender.MsgListSendReply -= SettingsDataSender_Reply;

                if (dataSender.TargetDevice != null && dataSender.TargetDevice is Bac)
                {
                    dataSenderBac = dataSender.TargetDevice as Bac;
                    dataSenderBac.DisplayStringChanged();
                }
            }

            Interaction.SetStatusSuccess(successText);

            if (dataSenderBac != null)
            {
                dataSenderBac.BacIdChanged = false;
                dataSenderBac.FactorySettingsChanged = false;

                if (chkLanguageEnabled.Checked)
                {
                    //Only update language on active device

                    if (dataSenderBac != null && dataSenderBac == SelectedBac)
                    {
                        // The upload starts on the GUI thread with the combo's current item.
                        Invoker.Gui(this, new Action(() =>
                        {
                            string selectedItem = cmbLanguage.SelectedItem as string;
                            SendBacLanguage(selectedItem, dataSenderBac);
                        }));
                    }
                    else
                    {
                        // A device that is no longer selected gets no language upload; only its
                        // busy flag is cleared.
                        dataSenderBac.IsBusy = false;
                    }
                }
                else
                {
                    dataSenderBac.IsBusy = false;

                    if (dataSenderBac != null && dataSenderBac == SelectedBac)
                    {
                        GetOptionsForm()?.EnableCommunicationButtons(true);
                    }
                }
            }
        }

        /// <summary>
        /// Handles a successful flash operation and turns the device off afterwards.
        /// </summary>
        /// <param name="sender"> The source of the event (object which gerenated the event). </param>
        /// <param name="nrOfSentMessages">Number of messages which has been sent by the sender in total.</param>
        /// <param name="successText">The text explaining success.</param>
        private void SettingsDataSender_MsgListSendSuccessWithReset(object sender, int nrOfSentMessages, string successText)
        {

            // The form is refreshed only for the selected device, while the turn-off request goes
            // to any Bac target.
            Bac dataSenderBac = null;

            if (sender is BacMessageListDataSender)
            {
                BacMessageListDataSender dataSender = sender as BacMessageListDataSender;

                //Remove events that are sendt to the sender.
                dataSender.MsgListSendFail -= SettingsDataSender_MsgListSendFail;
                dataSender.MsgListSendSuccess -= SettingsDataSender_MsgListSendSuccessWithReset;
                dataSender.MsgListSendReply -= SettingsDataSender_Reply;

                if (dataSender.TargetDevice != null && dataSender.TargetDevice is Bac)
                {
                    dataSenderBac = dataSender.TargetDevice as Bac;
                }
            }

            Interaction.SetStatusSuccess(successText);

            if (dataSenderBac != null && dataSenderBac == SelectedBac)
            {
                Invoker.Gui(this, new Action(() =>
                { EnableDeviceProperties(dataSenderBac); }));
                GetOptionsForm()?.EnableCommunicationButtons(true); 
            }

            // Turn-off is sent after the success status and refresh; for the Factory Reset and
            // Clear Runtime buttons this follows the erase.
            dataSenderBac?.SendTurnOff();
        }

        /// <summary>
        /// Updates progress, then forwards the reply data to the target device.
        /// </summary>
        private void SettingsDataSender_Reply(object sender, byte[] receivedData, int remainingMessagesToSend)
        {
            Interaction.UpdateProgressbarValuesLeft(remainingMessagesToSend);

            if (sender is BacMessageListDataSender)
            {
                BacMessageListDataSender dataSender = sender as BacMessageListDataSender;
                if (dataSender.TargetDevice != null && dataSender.TargetDevice is Bac)
                {
                    var bac = dataSender.TargetDevice as Bac;
                    // Reply data goes to the device's own receive handling with the flag false,
                    // which is how read requests inside a settings list reach the Bac.
                    bac?.HandleDeviceRxData(receivedData, false);
                }
            }
        }

        /// <summary>
        /// Button Click event handler for Invalidate External Flash button. Allows the user to mark the external flash as invalid. 
        /// </summary>
        /// <param name="sender"> The source of the event (object which gerenated the event). </param>
        /// <param name="e"> Event arguments associated with the event </param>
        private void btnInvalidateExternalFlash_Click(object sender, EventArgs e)
        {
            // Invalidates the leading sectors without turning the device off.
            ClearBacExternalFlashMemory(BacExternalFlashCommandsEnum.Invalidate, false);
        }

        /// <summary>
        /// Button Click event handler for Clear Flash button. Allows the user to set the bac to default. 
        /// </summary>
        /// <param name="sender"> The source of the event (object which gerenated the event). </param>
        /// <param name="e"> Event arguments associated with the event </param>
        private void btnClearFlash_Click(object sender, EventArgs e)
        {
            // Erases every sector from 0, then turns the device off.
            ClearBacExternalFlashMemory(BacExternalFlashCommandsEnum.Clear, true);
        }

        /// <summary>
        /// Button Click event handler for Clear Runtime button. Allows the user to erase the runtime sectors of the external flash. 
        /// </summary>
        /// <param name="sender"> The source of the event (object which gerenated the event). </param>
        /// <param name="e"> Event arguments associated with the event </param>
        private void btnClearRuntime_Click(object sender, EventArgs e)
        {
            // Erases from the first runtime sector to the end, then turns the device off.
            ClearBacExternalFlashMemory(BacExternalFlashCommandsEnum.ClearRuntime, true);
        }

        /// <summary>
        /// Button Click event handler for Reset Total Run Time button. Allows the user to set the Total Run Time to 0
        /// (zero). 
        /// </summary>
        /// <param name="sender"> The source of the event (object which gerenated the event). </param>
        /// <param name="e"> Event arguments associated with the event </param>
        private void btnResetTotalRunTime_Click(object sender, EventArgs e)
        {
            ResetRunTime();
        }
        #endregion

        #region Bac Language Transmission Events


        /// <summary>
        /// Successful transmission of Bac Language.
        /// </summary>
        /// <param name="miwiUnit">The BAC miwiUnit the transmission was made to.</param>
        private void BacLanguageTransmission_TransferSuccess(IMiwiUnit miwiUnit, ushort stringId, string translation)
        {
            // Sets progress to its maximum, frees the device, refreshes the form if the device is
            // still selected, then drops the static subscriptions.
            Interaction.SetStatusSuccess(OptionManager.GetOptionFormString("SuccessSetLanguage"));
            Interaction.SetProgressBarStartValues(Interaction.ProgressBar.Maximum);
            if (miwiUnit != null && miwiUnit is Bac)
            {
                Bac bac = miwiUnit as Bac;
                bac.IsBusy = false;
                
                if (bac == SelectedBac)
                {
                    Invoker.Gui(this, new Action(() =>
                    {
                        EnableDeviceProperties(bac);
                    }));
                    
                    GetOptionsForm()?.EnableCommunicationButtons(true);
                }
            }

            BacLanguageTransmission.Transferfailed -= BacLanguageTransmission_Transferfailed;
            BacLanguageTransmission.TransferReply -= BacLanguageTransmission_TransferReply;
            BacLanguageTransmission.TransferSuccess -= BacLanguageTransmission_TransferSuccess;
        }

        /// <summary>
        /// Handles the transmission reply by updating the progress bar.
        /// </summary>
        /// <param name="miwiUnit">The BAC miwiUnit the transmission was made to.</param>
        /// <param name="stringId">Unused but present for consistency</param>
        /// <param name="translation">Unused but present for consistency</param>
        private void BacLanguageTransmission_TransferReply(IMiwiUnit miwiUnit, ushort stringId, string translation)
        {
            // Clamps the bar: with a maximum of 300, a stringId of 350 shows 300 and 120 shows
            // 120.
            Invoker.Gui(Interaction.ProgressBar, new Action(() =>
            { Interaction.UpdateProgressbar(stringId >= Interaction.ProgressBar.Maximum ? Interaction.ProgressBar.Maximum : stringId);}));

        } // Transfer Reply

        /// <summary>
        /// Failure of the transmission of Bac Language.
        /// </summary>
        /// <param name="miwiUnit">The BAC miwiUnit the transmission was made to.</param>
        private void BacLanguageTransmission_Transferfailed(IMiwiUnit miwiUnit, ushort identifier, string translation)
        {
            if (miwiUnit != null && miwiUnit is Bac)
            {
                ((Bac)miwiUnit).IsBusy = false;

                if ((Bac) miwiUnit == SelectedBac)
                {
                    GetOptionsForm()?.EnableCommunicationButtons(true);

                }
            }

            // The null sender makes the fail handler only show the failure text; the busy flag and
            // buttons were already handled above.
            SettingsDataSender_MsgListSendFail(null, 0, OptionManager.GetOptionFormString("FailedSendBacLanguage"));

            BacLanguageTransmission.Transferfailed -= BacLanguageTransmission_Transferfailed;
            BacLanguageTransmission.TransferReply -= BacLanguageTransmission_TransferReply;
            BacLanguageTransmission.TransferSuccess -= BacLanguageTransmission_TransferSuccess;

        } // TransferFailed

        #endregion

        /// <summary>
        /// Button Click event handler for Get button. Allows user to download BAC settings.
        /// </summary>
        /// <param name="sender"> The source of the event (object which gerenated the event). </param>
        /// <param name="e"> Event arguments associated with the event. </param>
        private void btnGetFactorySettings_Click(object sender, EventArgs e)
        {
            // Downloads without asking when the device reports CanGetSettings; otherwise it warns
            // about unsaved changes and lists the affected tabs. With no Bac selected, the warning
            // still appears, and GetSettings then returns at once.
            if (SelectedBac != null && SelectedBac.CanGetSettings)
            {
                GetSettings();
            }
            else
            {
                if (LordaDexMessageBox.Show(OptionManager.GetOptionFormString("WarningUnsavedChanges")+SelectedBac?.GetMessageForAffectedTabsChanged(),
                                          OptionManager.GetOptionFormString("GetSettings"), MessageBoxButtons.YesNo,
                                          MessageBoxIcon.Warning, false) == DialogResult.Yes)
                {
                    GetSettings();
                }
                else
                {
                    Interaction.SetStatusFailed(OptionManager.GetOptionFormString("GetSettingsCanceled"));
                }
            }
        }

        /// <summary>
        /// Swaps the device's PropertyChanged handler to SelectedBac_ConfigurationRead for the
        /// download; that handler swaps it back once ConfigurationRead becomes true. The progress
        /// start is read after GetAllSettings has queued the requests.
        /// </summary>
        private void GetSettings()
        {
            if (SelectedBac == null) return;
            SelectedBac.PropertyChanged -= SelectedBac_PropertyChanged;
            SelectedBac.PropertyChanged += SelectedBac_ConfigurationRead;

            GetOptionsForm().EnableCommunicationButtons(false);

            Interaction.SetStatusText(OptionManager.GetApplicationMessageString("RequestingFactorySettings"));

            SelectedBac?.GetAllSettings();
            Interaction.SetProgressBarStartValues(SelectedBac.RemainingMessagestoSend);
        }

        private void SelectedBac_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "LanguageName" || e.PropertyName == "PendingTranslationSelections")
            {
                SetLanguageToGui(sender as Bac, (sender as Bac).LanguageName);
            }
            EnableBacFactorySettingsForm();
        }

        /// <summary>
        /// When ConfigurationRead turns true, it raises _isConfiguringGui so the pushed values set
        /// no changed flags, reports the outcome and restores the normal handler. It then refreshes
        /// the form and lowers the flag, but only for the selected device. RemainingMessagestoSend
        /// changes move the progress bar.
        /// </summary>
        private void SelectedBac_ConfigurationRead(object sender, PropertyChangedEventArgs e)
        {
            Bac dataSenderBac = sender as Bac;

            if (e.PropertyName == "ConfigurationRead") //Settings was downloaded
            {
                if (dataSenderBac.ConfigurationRead)
                {
                    if (dataSenderBac == SelectedBac)
                    {
                        _isConfiguringGui = true;
                        GetOptionsForm().EnableCommunicationButtons(true);
                    }

                    // A nonzero RemainingMessagestoSend at this point is reported as a failed
                    // request.
                    if (dataSenderBac.RemainingMessagestoSend == 0)
                    {
                        Interaction.SetStatusSuccess(OptionManager.GetApplicationMessageString("SettingsRequestCompleted"));
                    }
                    else
                    {
                        Interaction.SetStatusFailed(OptionManager.GetApplicationMessageString("SettingsRequestFailed"));
                    }

                    dataSenderBac.PropertyChanged -= SelectedBac_ConfigurationRead;
                    dataSenderBac.PropertyChanged += SelectedBac_PropertyChanged;

                    if (dataSenderBac == SelectedBac)
                    {
                        EnableDeviceProperties(dataSenderBac);
                        SetLanguageToGui(dataSenderBac, dataSenderBac.LanguageName);
                        CalibrationValuesEnabled();
                        LanguagesEnabled();
                        _isConfiguringGui = false;
                    }
                }
            }
            else if (e.PropertyName == "RemainingMessagestoSend")
            {
                Interaction.UpdateProgressbarValuesLeft(dataSenderBac.RemainingMessagestoSend);
            }
        }

        /// <summary>
        /// Button Click event handler for Save button. Allows the user to save changed setting back to device. 
        /// </summary>
        /// <param name="sender"> The source of the event (object which gerenated the event). </param>
        /// <param name="e"> Event arguments associated with the event </param>
        private void btnSaveFactorySettings_Click(object sender, EventArgs e)
        {
            // Save sequence: the configuration messages with serial number, then four time-related
            // messages, all sent as one list. The device is marked busy before sending, and the
            // success handler chains the language upload.
            GetOptionsForm()?.EnableCommunicationButtons(false);
            List<Message> messageList = GenerateConfigurationMessages(true);

            SetValuesNotBindedFromFormToModel();

            //Add time to the save.
            DateTime timestamp = DateTime.UtcNow.AddHours((double)(utcOffsetUpDown.Value));
            
            // Device time is UTC shifted by the offset up-down, so 13:05 UTC with offset 2 sends
            // hour 15. The fields are second, minute, hour, DayOfWeek (Sunday 0 to Saturday 6),
            // day, month, then year minus 2000 as one byte.
            RadioTxMessage msgTime = new RadioTxMessage(SelectedBac);
            msgTime.AddByte(0x12);
            msgTime.AddByte(0x38);
            msgTime.AddByte(0x08);
            msgTime.AddByte((byte)timestamp.Second);
            msgTime.AddByte((byte)timestamp.Minute);
            msgTime.AddByte((byte)timestamp.Hour);
            msgTime.AddByte((byte)timestamp.DayOfWeek);
            msgTime.AddByte((byte)timestamp.Day);
            msgTime.AddByte((byte)timestamp.Month);
            msgTime.AddByte((byte)(timestamp.Year - 2000));
            
            messageList.Add(msgTime);

            // The second message repeats the same timestamp fields between its own prefix bytes
            // and a trailing 0x01.
            msgTime = new RadioTxMessage(SelectedBac);
            msgTime.AddByte(0x12);
            msgTime.AddByte(0x38);
            msgTime.AddByte(0x07);
            msgTime.AddByte(0x0a);
            msgTime.AddByte((byte)timestamp.Second);
            msgTime.AddByte((byte)timestamp.Minute);
            msgTime.AddByte((byte)timestamp.Hour);
            msgTime.AddByte((byte)timestamp.DayOfWeek);
            msgTime.AddByte((byte)timestamp.Day);
            msgTime.AddByte((byte)timestamp.Month);
            msgTime.AddByte((byte)(timestamp.Year - 2000));
            msgTime.AddByte(0x01);
            
            messageList.Add(msgTime);

            // Two short requests end the list; their replies reach the device through
            // SettingsDataSender_Reply.
            msgTime = new RadioTxMessage(SelectedBac);
            msgTime.AddByte(0x12);
            msgTime.AddByte(0x38);
            msgTime.AddByte(0x06);
            msgTime.AddByte(0x24);
            messageList.Add(msgTime);


            msgTime = new RadioTxMessage(SelectedBac);
            msgTime.AddByte(0x12);
            msgTime.AddByte(0x38);
            msgTime.AddByte(0x06);
            msgTime.AddByte(0x0B);
            messageList.Add(msgTime);

            BacMessageListDataSender senderSetFactorySettings = new 
                BacMessageListDataSender(SelectedBac, messageList, OptionManager.GetApplicationMessageString("FailedToSetFactorySettings"),
                                         OptionManager.GetApplicationMessageString("FactorySettingsUploadCompleted"));

            // There are two success handlers: the language chain clears flags and may start the
            // upload, and SetSettingsOnSuccess refreshes property colouring. The fail handler also
            // detaches SetSettingsOnSuccess.
            senderSetFactorySettings.MsgListSendFail += SettingsDataSender_MsgListSendFail;
            senderSetFactorySettings.MsgListSendSuccess += SettingsDataSender_MsgListSendSuccess_SendLanguage;
            senderSetFactorySettings.MsgListSendSuccess += SetSettingsOnSuccess;
            senderSetFactorySettings.MsgListSendReply += SettingsDataSender_Reply;

            // IsBusy is set before the transmission starts. It is cleared by the fail handler, the
            // language chain or the language transfer handlers.
            SelectedBac.IsBusy = true;
            senderSetFactorySettings.StartTransmission();
            Interaction.SetStatusText(OptionManager.GetApplicationMessageString("SendingFactorySettings"));
            Interaction.SetProgressBarStartValues(messageList.Count);
        }

        /// <summary>
        /// Refreshes the device properties on the form after the settings were saved to the device.
        /// </summary>
        /// <param name="sender"> The source of the event (object which gerenated the event). </param>
        /// <param name="remainingMessagesToSend">Number of messages reported by the sender.</param>
        /// <param name="sucessString">The text explaining success.</param>
        private void SetSettingsOnSuccess(object sender, int remainingMessagesToSend, string sucessString)
        {
            // Unsubscribes itself, then refreshes colouring on the GUI thread only when the sender
            // targeted the selected Bac.
            Device device;
            
            //Get the device the send succeded on,
            if (sender is BacMessageListDataSender)
            {
                BacMessageListDataSender dataSender = sender as BacMessageListDataSender;
                dataSender.MsgListSendSuccess -= SetSettingsOnSuccess;

                device = dataSender.TargetDevice;

                if (device != null && device is Bac && device == SelectedBac)
                {
                    Invoker.Gui(this, new Action(() =>
                    {
                        EnableDeviceProperties(device as Bac);
                    }));
                }
            }
        }

        /// <summary>
        /// Delegate for handling the Change event on any Checkbox control. 
        /// </summary>
        /// <param name="sender"> The source of the event (object which gerenated the event). </param>
        /// <param name="e"> Event arguments associated with the event </param>
        private void CheckboxChecked(object sender, EventArgs e)
        {
            // Uses the base field directly, so any selected device passes this check.
            if (selectedDevice == null) return;
            CalibrationValuesEnabled();
            LanguagesEnabled();
        }

        /// <summary>
        /// Formats RunTime as its quotient and remainder by 60, without padding; if RunTime is an
        /// integer, 125 gives 2:5. The text is set through Invoker.Gui.
        /// </summary>
        private void RunTimeChanged(object sender, EventArgs e)
        {
            if (SelectedBac != null)
            {
                string runTime = (SelectedBac.RunTime/60).ToString() + ":" +
                                   (SelectedBac.RunTime - 60*(SelectedBac.RunTime/60)).ToString();

                Invoker.Gui(this, new Action(() => { txtTotalRunTime.Text = runTime; }));
            }
        }
        #endregion

        #region Component Designer generated code

        /// <summary>
        /// No component is added to this container in InitializeComponent, so it stays null and
        /// Dispose's null check skips it.
        /// </summary>
        private IContainer components;
        private RadioButtonGroupBox grpHardwareType;
        private RadioButton rbtnS8;
        private RadioButton rbtnS7;
        private RadioButton rbtnBacV5;
        private NumericUpDownGroupBox grpPassSensitivity;
        private NumericUpDown nudPassSensitivity;
        private RadioButtonGroupBoxFloat grpMaxPressure;
        private RadioButton rbtn4500Psi;
        private RadioButton rbtn2216Psi;
        private RadioButton rbtn300Bar;
        private RadioButton rbtn200Bar;
        /// <summary>
        /// The designer Maximum is built from int[] {-2,0,0,0}, whose low word read as unsigned is
        /// 4294967294.
        /// </summary>
        private NumericUpDown nudBacId;
        private NumericUpDownGroupBox grpBacId;
        private GroupBox grpCalibrationValues;
        private CheckBox chkCalibrationValuesEnabled;
        /// <summary>
        /// Both calibration maxima use a low word of -1, which is 4294967295 unsigned; K
        /// additionally shows 7 decimal places.
        /// </summary>
        private NumericUpDown nudCalibrationM;
        private NumericUpDown nudCalibrationK;
        private Label label2;
        private Label label1;
        private TextBox txtTotalRunTime;
        private Button btnResetTotalRunTime;
        private Button btnClearRuntime;
        private Button btnReadFlash;
        private Button btnInvalidateExternalFlash;
        private Button btnClearFlash;
        private Button btnGetFactorySettings;
        private Button btnSaveFactorySettings;
        private TextBoxGroupBox grpDeviceTime;
        private TextBox txtDeviceTime;
        private Label utcOffsetLable;
        /// <summary>
        /// The sign bit in the fourth int of its Minimum makes that bound -23. The designer value
        /// of 1 is replaced in Init.
        /// </summary>
        private NumericUpDown utcOffsetUpDown;
        private TextBoxGroupBox grpTotalRunTime;
        private GroupBox grpLanguage;
        private GuiElements.BacLanguageUserControls.AlternativeTranslations ctrlAlternativeTranslations;
        private ComboBox cmbLanguage;
        private CheckBox chkLanguageEnabled;
        private RadioButton rbtnS9;

        /// <summary>
        /// Releases the components container when there is one, then the base control.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout. Radio buttons are added to their group boxes here, which lets the
        /// constructor's OfType&lt;RadioButton&gt; lists and AssignValueToRadioButton find them.
        /// The flash buttons, the Clear Runtime button and the calibration up-downs start disabled,
        /// and chkLanguageEnabled starts checked.
        /// </summary>
        private void InitializeComponent()
        {
            this.grpHardwareType = new CytaDor.Utilities.RadioButtonGroupBox();
            this.rbtnS9 = new System.Windows.Forms.RadioButton();
            this.rbtnS8 = new System.Windows.Forms.RadioButton();
            this.rbtnS7 = new System.Windows.Forms.RadioButton();
            this.rbtnBacV5 = new System.Windows.Forms.RadioButton();
            this.grpPassSensitivity = new CytaDor.Utilities.NumericUpDownGroupBox();
            this.nudPassSensitivity = new System.Windows.Forms.NumericUpDown();
            this.grpMaxPressure = new CytaDor.Utilities.RadioButtonGroupBoxFloat();
            this.rbtn4500Psi = new System.Windows.Forms.RadioButton();
            this.rbtn2216Psi = new System.Windows.Forms.RadioButton();
            this.rbtn300Bar = new System.Windows.Forms.RadioButton();
            this.rbtn200Bar = new System.Windows.Forms.RadioButton();
            this.nudBacId = new System.Windows.Forms.NumericUpDown();
            this.grpBacId = new CytaDor.Utilities.NumericUpDownGroupBox();
            this.grpCalibrationValues = new System.Windows.Forms.GroupBox();
            this.chkCalibrationValuesEnabled = new System.Windows.Forms.CheckBox();
            this.nudCalibrationM = new System.Windows.Forms.NumericUpDown();
            this.nudCalibrationK = new System.Windows.Forms.NumericUpDown();
            this.label2 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.txtTotalRunTime = new System.Windows.Forms.TextBox();
            this.btnResetTotalRunTime = new System.Windows.Forms.Button();
            this.btnClearRuntime = new System.Windows.Forms.Button();
            this.btnReadFlash = new System.Windows.Forms.Button();
            this.btnInvalidateExternalFlash = new System.Windows.Forms.Button();
            this.btnClearFlash = new System.Windows.Forms.Button();
            this.btnGetFactorySettings = new System.Windows.Forms.Button();
            this.btnSaveFactorySettings = new System.Windows.Forms.Button();
            this.grpDeviceTime = new CytaDor.Utilities.TextBoxGroupBox();
            this.utcOffsetLable = new System.Windows.Forms.Label();
            this.utcOffsetUpDown = new System.Windows.Forms.NumericUpDown();
            this.txtDeviceTime = new System.Windows.Forms.TextBox();
            this.grpTotalRunTime = new CytaDor.Utilities.TextBoxGroupBox();
            this.grpLanguage = new System.Windows.Forms.GroupBox();
            this.chkLanguageEnabled = new System.Windows.Forms.CheckBox();
            this.cmbLanguage = new System.Windows.Forms.ComboBox();
            this.ctrlAlternativeTranslations = new CytaDor.Forms.GuiElements.BacLanguageUserControls.AlternativeTranslations();
            this.grpHardwareType.SuspendLayout();
            this.grpPassSensitivity.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudPassSensitivity)).BeginInit();
            this.grpMaxPressure.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudBacId)).BeginInit();
            this.grpBacId.SuspendLayout();
            this.grpCalibrationValues.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudCalibrationM)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudCalibrationK)).BeginInit();
            this.grpDeviceTime.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.utcOffsetUpDown)).BeginInit();
            this.grpTotalRunTime.SuspendLayout();
            this.grpLanguage.SuspendLayout();
            this.SuspendLayout();
            // 
            // grpHardwareType
            // 
            this.grpHardwareType.Controls.Add(this.rbtnS9);
            this.grpHardwareType.Controls.Add(this.rbtnS8);
            this.grpHardwareType.Controls.Add(this.rbtnS7);
            this.grpHardwareType.Controls.Add(this.rbtnBacV5);
            this.grpHardwareType.Location = new System.Drawing.Point(226, 120);
            this.grpHardwareType.Name = "grpHardwareType";
            this.grpHardwareType.Selected = 0;
            this.grpHardwareType.Size = new System.Drawing.Size(120, 114);
            this.grpHardwareType.TabIndex = 3;
            this.grpHardwareType.TabStop = false;
            this.grpHardwareType.Text = "Hardware Type";
            // 
            // rbtnS9
            // 
            this.rbtnS9.AutoSize = true;
            this.rbtnS9.Location = new System.Drawing.Point(17, 89);
            this.rbtnS9.Name = "rbtnS9";
            this.rbtnS9.Size = new System.Drawing.Size(38, 17);
            this.rbtnS9.TabIndex = 3;
            this.rbtnS9.TabStop = true;
            this.rbtnS9.Text = "S9";
            this.rbtnS9.UseVisualStyleBackColor = true;
            // 
            // rbtnS8
            // 
            this.rbtnS8.AutoSize = true;
            this.rbtnS8.Location = new System.Drawing.Point(17, 66);
            this.rbtnS8.Name = "rbtnS8";
            this.rbtnS8.Size = new System.Drawing.Size(38, 17);
            this.rbtnS8.TabIndex = 2;
            this.rbtnS8.TabStop = true;
            this.rbtnS8.Text = "S8";
            this.rbtnS8.UseVisualStyleBackColor = true;
            // 
            // rbtnS7
            // 
            this.rbtnS7.AutoSize = true;
            this.rbtnS7.Location = new System.Drawing.Point(16, 43);
            this.rbtnS7.Name = "rbtnS7";
            this.rbtnS7.Size = new System.Drawing.Size(38, 17);
            this.rbtnS7.TabIndex = 1;
            this.rbtnS7.TabStop = true;
            this.rbtnS7.Text = "S7";
            this.rbtnS7.UseVisualStyleBackColor = true;
            // 
            // rbtnBacV5
            // 
            this.rbtnBacV5.AutoSize = true;
            this.rbtnBacV5.Location = new System.Drawing.Point(16, 19);
            this.rbtnBacV5.Name = "rbtnBacV5";
            this.rbtnBacV5.Size = new System.Drawing.Size(60, 17);
            this.rbtnBacV5.TabIndex = 0;
            this.rbtnBacV5.TabStop = true;
            this.rbtnBacV5.Text = "Bac V5";
            this.rbtnBacV5.UseVisualStyleBackColor = true;
            // 
            // grpPassSensitivity
            // 
            this.grpPassSensitivity.Controls.Add(this.nudPassSensitivity);
            this.grpPassSensitivity.Location = new System.Drawing.Point(226, 62);
            this.grpPassSensitivity.Name = "grpPassSensitivity";
            this.grpPassSensitivity.SelectedValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.grpPassSensitivity.Size = new System.Drawing.Size(120, 52);
            this.grpPassSensitivity.TabIndex = 4;
            this.grpPassSensitivity.TabStop = false;
            this.grpPassSensitivity.Text = "Pass Sensitivity";
            // 
            // nudPassSensitivity
            // 
            this.nudPassSensitivity.Location = new System.Drawing.Point(16, 19);
            this.nudPassSensitivity.Maximum = new decimal(new int[] {
            30,
            0,
            0,
            0});
            this.nudPassSensitivity.Name = "nudPassSensitivity";
            this.nudPassSensitivity.Size = new System.Drawing.Size(47, 20);
            this.nudPassSensitivity.TabIndex = 0;
            // 
            // grpMaxPressure
            // 
            this.grpMaxPressure.Controls.Add(this.rbtn4500Psi);
            this.grpMaxPressure.Controls.Add(this.rbtn2216Psi);
            this.grpMaxPressure.Controls.Add(this.rbtn300Bar);
            this.grpMaxPressure.Controls.Add(this.rbtn200Bar);
            this.grpMaxPressure.Location = new System.Drawing.Point(226, 237);
            this.grpMaxPressure.Name = "grpMaxPressure";
            this.grpMaxPressure.Selected = 0F;
            this.grpMaxPressure.Size = new System.Drawing.Size(120, 120);
            this.grpMaxPressure.TabIndex = 5;
            this.grpMaxPressure.TabStop = false;
            this.grpMaxPressure.Text = "Max Pressure";
            // 
            // rbtn4500Psi
            // 
            this.rbtn4500Psi.AutoSize = true;
            this.rbtn4500Psi.Location = new System.Drawing.Point(16, 90);
            this.rbtn4500Psi.Name = "rbtn4500Psi";
            this.rbtn4500Psi.Size = new System.Drawing.Size(66, 17);
            this.rbtn4500Psi.TabIndex = 3;
            this.rbtn4500Psi.TabStop = true;
            this.rbtn4500Psi.Text = "4500 Psi";
            this.rbtn4500Psi.UseVisualStyleBackColor = true;
            // 
            // rbtn2216Psi
            // 
            this.rbtn2216Psi.AutoSize = true;
            this.rbtn2216Psi.Location = new System.Drawing.Point(16, 66);
            this.rbtn2216Psi.Name = "rbtn2216Psi";
            this.rbtn2216Psi.Size = new System.Drawing.Size(66, 17);
            this.rbtn2216Psi.TabIndex = 2;
            this.rbtn2216Psi.TabStop = true;
            this.rbtn2216Psi.Text = "2216 Psi";
            this.rbtn2216Psi.UseVisualStyleBackColor = true;
            // 
            // rbtn300Bar
            // 
            this.rbtn300Bar.AutoSize = true;
            this.rbtn300Bar.Location = new System.Drawing.Point(16, 43);
            this.rbtn300Bar.Name = "rbtn300Bar";
            this.rbtn300Bar.Size = new System.Drawing.Size(62, 17);
            this.rbtn300Bar.TabIndex = 1;
            this.rbtn300Bar.TabStop = true;
            this.rbtn300Bar.Text = "300 Bar";
            this.rbtn300Bar.UseVisualStyleBackColor = true;
            // 
            // rbtn200Bar
            // 
            this.rbtn200Bar.AutoSize = true;
            this.rbtn200Bar.Location = new System.Drawing.Point(16, 20);
            this.rbtn200Bar.Name = "rbtn200Bar";
            this.rbtn200Bar.Size = new System.Drawing.Size(62, 17);
            this.rbtn200Bar.TabIndex = 0;
            this.rbtn200Bar.TabStop = true;
            this.rbtn200Bar.Text = "200 Bar";
            this.rbtn200Bar.UseVisualStyleBackColor = true;
            // 
            // nudBacId
            // 
            this.nudBacId.Location = new System.Drawing.Point(16, 19);
            this.nudBacId.Maximum = new decimal(new int[] {
            -2,
            0,
            0,
            0});
            this.nudBacId.Name = "nudBacId";
            this.nudBacId.Size = new System.Drawing.Size(123, 20);
            this.nudBacId.TabIndex = 0;
            // 
            // grpBacId
            // 
            this.grpBacId.Controls.Add(this.nudBacId);
            this.grpBacId.Location = new System.Drawing.Point(226, 3);
            this.grpBacId.Name = "grpBacId";
            this.grpBacId.SelectedValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.grpBacId.Size = new System.Drawing.Size(151, 53);
            this.grpBacId.TabIndex = 6;
            this.grpBacId.TabStop = false;
            this.grpBacId.Text = "Bac ID";
            // 
            // grpCalibrationValues
            // 
            this.grpCalibrationValues.Controls.Add(this.chkCalibrationValuesEnabled);
            this.grpCalibrationValues.Controls.Add(this.nudCalibrationM);
            this.grpCalibrationValues.Controls.Add(this.nudCalibrationK);
            this.grpCalibrationValues.Controls.Add(this.label2);
            this.grpCalibrationValues.Controls.Add(this.label1);
            this.grpCalibrationValues.Location = new System.Drawing.Point(630, 3);
            this.grpCalibrationValues.Name = "grpCalibrationValues";
            this.grpCalibrationValues.Size = new System.Drawing.Size(257, 65);
            this.grpCalibrationValues.TabIndex = 67;
            this.grpCalibrationValues.TabStop = false;
            this.grpCalibrationValues.Text = "Calibration Values";
            // 
            // chkCalibrationValuesEnabled
            // 
            this.chkCalibrationValuesEnabled.AutoSize = true;
            this.chkCalibrationValuesEnabled.Location = new System.Drawing.Point(12, 15);
            this.chkCalibrationValuesEnabled.Name = "chkCalibrationValuesEnabled";
            this.chkCalibrationValuesEnabled.Size = new System.Drawing.Size(171, 17);
            this.chkCalibrationValuesEnabled.TabIndex = 69;
            this.chkCalibrationValuesEnabled.Text = "Store Values To BAC On Save";
            this.chkCalibrationValuesEnabled.UseVisualStyleBackColor = true;
            // 
            // nudCalibrationM
            // 
            this.nudCalibrationM.Enabled = false;
            this.nudCalibrationM.Location = new System.Drawing.Point(166, 38);
            this.nudCalibrationM.Maximum = new decimal(new int[] {
            -1,
            0,
            0,
            0});
            this.nudCalibrationM.Name = "nudCalibrationM";
            this.nudCalibrationM.Size = new System.Drawing.Size(74, 20);
            this.nudCalibrationM.TabIndex = 68;
            // 
            // nudCalibrationK
            // 
            this.nudCalibrationK.DecimalPlaces = 7;
            this.nudCalibrationK.Enabled = false;
            this.nudCalibrationK.Location = new System.Drawing.Point(42, 38);
            this.nudCalibrationK.Maximum = new decimal(new int[] {
            -1,
            0,
            0,
            0});
            this.nudCalibrationK.Name = "nudCalibrationK";
            this.nudCalibrationK.Size = new System.Drawing.Size(84, 20);
            this.nudCalibrationK.TabIndex = 67;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(134, 41);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(26, 13);
            this.label2.TabIndex = 2;
            this.label2.Text = "X + ";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(14, 40);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(26, 13);
            this.label1.TabIndex = 0;
            this.label1.Text = "P = ";
            // 
            // txtTotalRunTime
            // 
            this.txtTotalRunTime.Enabled = false;
            this.txtTotalRunTime.Location = new System.Drawing.Point(12, 19);
            this.txtTotalRunTime.Name = "txtTotalRunTime";
            this.txtTotalRunTime.Size = new System.Drawing.Size(125, 20);
            this.txtTotalRunTime.TabIndex = 63;
            // 
            // btnResetTotalRunTime
            // 
            this.btnResetTotalRunTime.Location = new System.Drawing.Point(12, 48);
            this.btnResetTotalRunTime.Name = "btnResetTotalRunTime";
            this.btnResetTotalRunTime.Size = new System.Drawing.Size(125, 24);
            this.btnResetTotalRunTime.TabIndex = 58;
            this.btnResetTotalRunTime.Text = "Reset Total Run Time";
            this.btnResetTotalRunTime.UseVisualStyleBackColor = true;
            this.btnResetTotalRunTime.Click += new System.EventHandler(this.btnResetTotalRunTime_Click);
            // 
            // btnClearRuntime
            // 
            this.btnClearRuntime.Enabled = false;
            this.btnClearRuntime.Location = new System.Drawing.Point(630, 295);
            this.btnClearRuntime.Name = "btnClearRuntime";
            this.btnClearRuntime.Size = new System.Drawing.Size(82, 35);
            this.btnClearRuntime.TabIndex = 89;
            this.btnClearRuntime.Text = "Clear Runtime";
            this.btnClearRuntime.UseVisualStyleBackColor = true;
            this.btnClearRuntime.Click += new System.EventHandler(this.btnClearRuntime_Click);
            // 
            // btnReadFlash
            // 
            this.btnReadFlash.Enabled = false;
            this.btnReadFlash.Location = new System.Drawing.Point(630, 254);
            this.btnReadFlash.Name = "btnReadFlash";
            this.btnReadFlash.Size = new System.Drawing.Size(82, 35);
            this.btnReadFlash.TabIndex = 88;
            this.btnReadFlash.Text = "Read External Flash";
            this.btnReadFlash.UseVisualStyleBackColor = true;
            this.btnReadFlash.Click += new System.EventHandler(this.btnReadFlash_Click);
            // 
            // btnInvalidateExternalFlash
            // 
            this.btnInvalidateExternalFlash.Enabled = false;
            this.btnInvalidateExternalFlash.Location = new System.Drawing.Point(718, 254);
            this.btnInvalidateExternalFlash.Name = "btnInvalidateExternalFlash";
            this.btnInvalidateExternalFlash.Size = new System.Drawing.Size(82, 35);
            this.btnInvalidateExternalFlash.TabIndex = 86;
            this.btnInvalidateExternalFlash.Text = "Invalidate External Flash";
            this.btnInvalidateExternalFlash.UseVisualStyleBackColor = true;
            this.btnInvalidateExternalFlash.Click += new System.EventHandler(this.btnInvalidateExternalFlash_Click);
            // 
            // btnClearFlash
            // 
            this.btnClearFlash.Enabled = false;
            this.btnClearFlash.Location = new System.Drawing.Point(805, 254);
            this.btnClearFlash.Name = "btnClearFlash";
            this.btnClearFlash.Size = new System.Drawing.Size(82, 35);
            this.btnClearFlash.TabIndex = 87;
            this.btnClearFlash.Text = "Factory Reset";
            this.btnClearFlash.UseVisualStyleBackColor = true;
            this.btnClearFlash.Click += new System.EventHandler(this.btnClearFlash_Click);
            // 
            // btnGetFactorySettings
            // 
            this.btnGetFactorySettings.Location = new System.Drawing.Point(806, 385);
            this.btnGetFactorySettings.Name = "btnGetFactorySettings";
            this.btnGetFactorySettings.Size = new System.Drawing.Size(82, 34);
            this.btnGetFactorySettings.TabIndex = 85;
            this.btnGetFactorySettings.Text = "Get Settings";
            this.btnGetFactorySettings.UseVisualStyleBackColor = true;
            this.btnGetFactorySettings.Click += new System.EventHandler(this.btnGetFactorySettings_Click);
            // 
            // btnSaveFactorySettings
            // 
            this.btnSaveFactorySettings.Location = new System.Drawing.Point(806, 345);
            this.btnSaveFactorySettings.Name = "btnSaveFactorySettings";
            this.btnSaveFactorySettings.Size = new System.Drawing.Size(82, 34);
            this.btnSaveFactorySettings.TabIndex = 84;
            this.btnSaveFactorySettings.Text = "Save";
            this.btnSaveFactorySettings.UseVisualStyleBackColor = true;
            this.btnSaveFactorySettings.Click += new System.EventHandler(this.btnSaveFactorySettings_Click);
            // 
            // grpDeviceTime
            // 
            this.grpDeviceTime.Controls.Add(this.utcOffsetLable);
            this.grpDeviceTime.Controls.Add(this.utcOffsetUpDown);
            this.grpDeviceTime.Controls.Add(this.txtDeviceTime);
            this.grpDeviceTime.Location = new System.Drawing.Point(630, 163);
            this.grpDeviceTime.Name = "grpDeviceTime";
            this.grpDeviceTime.SelectedValue = "";
            this.grpDeviceTime.Size = new System.Drawing.Size(257, 85);
            this.grpDeviceTime.TabIndex = 91;
            this.grpDeviceTime.TabStop = false;
            this.grpDeviceTime.Text = "Device Time";
            // 
            // utcOffsetLable
            // 
            this.utcOffsetLable.AutoSize = true;
            this.utcOffsetLable.Location = new System.Drawing.Point(9, 53);
            this.utcOffsetLable.Name = "utcOffsetLable";
            this.utcOffsetLable.Size = new System.Drawing.Size(60, 13);
            this.utcOffsetLable.TabIndex = 82;
            this.utcOffsetLable.Text = "UTC Offset";
            // 
            // utcOffsetUpDown
            // 
            this.utcOffsetUpDown.Location = new System.Drawing.Point(75, 51);
            this.utcOffsetUpDown.Maximum = new decimal(new int[] {
            23,
            0,
            0,
            0});
            this.utcOffsetUpDown.Minimum = new decimal(new int[] {
            23,
            0,
            0,
            -2147483648});
            this.utcOffsetUpDown.Name = "utcOffsetUpDown";
            this.utcOffsetUpDown.Size = new System.Drawing.Size(45, 20);
            this.utcOffsetUpDown.TabIndex = 81;
            this.utcOffsetUpDown.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            // 
            // txtDeviceTime
            // 
            this.txtDeviceTime.Location = new System.Drawing.Point(12, 19);
            this.txtDeviceTime.Name = "txtDeviceTime";
            this.txtDeviceTime.ReadOnly = true;
            this.txtDeviceTime.Size = new System.Drawing.Size(125, 20);
            this.txtDeviceTime.TabIndex = 0;
            // 
            // grpTotalRunTime
            // 
            this.grpTotalRunTime.Controls.Add(this.txtTotalRunTime);
            this.grpTotalRunTime.Controls.Add(this.btnResetTotalRunTime);
            this.grpTotalRunTime.Location = new System.Drawing.Point(630, 75);
            this.grpTotalRunTime.Name = "grpTotalRunTime";
            this.grpTotalRunTime.SelectedValue = null;
            this.grpTotalRunTime.Size = new System.Drawing.Size(257, 82);
            this.grpTotalRunTime.TabIndex = 92;
            this.grpTotalRunTime.TabStop = false;
            this.grpTotalRunTime.Text = "Total Run Time";
            // 
            // grpLanguage
            // 
            this.grpLanguage.Controls.Add(this.chkLanguageEnabled);
            this.grpLanguage.Controls.Add(this.cmbLanguage);
            this.grpLanguage.Controls.Add(this.ctrlAlternativeTranslations);
            this.grpLanguage.Location = new System.Drawing.Point(3, 3);
            this.grpLanguage.Name = "grpLanguage";
            this.grpLanguage.Size = new System.Drawing.Size(202, 551);
            this.grpLanguage.TabIndex = 93;
            this.grpLanguage.TabStop = false;
            this.grpLanguage.Text = "Language";
            // 
            // chkLanguageEnabled
            // 
            this.chkLanguageEnabled.AutoSize = true;
            this.chkLanguageEnabled.Checked = true;
            this.chkLanguageEnabled.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkLanguageEnabled.Location = new System.Drawing.Point(7, 15);
            this.chkLanguageEnabled.Name = "chkLanguageEnabled";
            this.chkLanguageEnabled.Size = new System.Drawing.Size(102, 17);
            this.chkLanguageEnabled.TabIndex = 85;
            this.chkLanguageEnabled.Text = "Store Language";
            this.chkLanguageEnabled.UseVisualStyleBackColor = true;
            // 
            // cmbLanguage
            // 
            this.cmbLanguage.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbLanguage.FormattingEnabled = true;
            this.cmbLanguage.Location = new System.Drawing.Point(6, 38);
            this.cmbLanguage.Name = "cmbLanguage";
            this.cmbLanguage.Size = new System.Drawing.Size(190, 21);
            this.cmbLanguage.TabIndex = 84;
            // 
            // ctrlAlternativeTranslations
            // 
            this.ctrlAlternativeTranslations.Location = new System.Drawing.Point(7, 72);
            this.ctrlAlternativeTranslations.Name = "ctrlAlternativeTranslations";
            this.ctrlAlternativeTranslations.Size = new System.Drawing.Size(189, 473);
            this.ctrlAlternativeTranslations.TabIndex = 83;
            // 
            // BacFactorySettings
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.grpLanguage);
            this.Controls.Add(this.grpTotalRunTime);
            this.Controls.Add(this.grpDeviceTime);
            this.Controls.Add(this.btnClearRuntime);
            this.Controls.Add(this.btnReadFlash);
            this.Controls.Add(this.btnInvalidateExternalFlash);
            this.Controls.Add(this.btnClearFlash);
            this.Controls.Add(this.btnGetFactorySettings);
            this.Controls.Add(this.btnSaveFactorySettings);
            this.Controls.Add(this.grpCalibrationValues);
            this.Controls.Add(this.grpBacId);
            this.Controls.Add(this.grpMaxPressure);
            this.Controls.Add(this.grpPassSensitivity);
            this.Controls.Add(this.grpHardwareType);
            this.Name = "BacFactorySettings";
            this.Size = new System.Drawing.Size(945, 662);
            this.grpHardwareType.ResumeLayout(false);
            this.grpHardwareType.PerformLayout();
            this.grpPassSensitivity.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.nudPassSensitivity)).EndInit();
            this.grpMaxPressure.ResumeLayout(false);
            this.grpMaxPressure.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudBacId)).EndInit();
            this.grpBacId.ResumeLayout(false);
            this.grpCalibrationValues.ResumeLayout(false);
            this.grpCalibrationValues.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudCalibrationM)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudCalibrationK)).EndInit();
            this.grpDeviceTime.ResumeLayout(false);
            this.grpDeviceTime.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.utcOffsetUpDown)).EndInit();
            this.grpTotalRunTime.ResumeLayout(false);
            this.grpTotalRunTime.PerformLayout();
            this.grpLanguage.ResumeLayout(false);
            this.grpLanguage.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion
    }
}
