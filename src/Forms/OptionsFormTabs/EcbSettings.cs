/*
 * Edits the configuration of one selected Ecb device and moves it between the form, the device and
 * settings files. Setting SelectedDevice unbinds the previous device and binds each group box
 * listed in _EcbSettingFormPropertyDictionary to the new device's properties, then colours and
 * enables every box from the device's support status for that property. Send builds one protocol
 * command per supported property and hands the list to a NorbelorListDataSender; its callbacks
 * report progress, clear the busy and changed flags and restore the buttons. Read requests device
 * info the same way. Generate writes the commands as hex strings into an XML file, and Open parses
 * such a file back into messages and sends them.
 */
namespace CytaDor.Forms.OptionsFormTabs
{
    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using System.Globalization;
    using System.IO;
    using System.Linq;
    using System.Text;
    using System.Threading;
    using System.Windows.Forms;
    using System.Xml;
    using CytaDor.Communication.Messages;
    using CytaDor.Communication.MessageListSender;
    using CytaDor.Communication.Protocols;
    using CytaDor.Devices;
    using CytaDor.Devices.DeviceProperties;
    using CytaDor.Utilities;
    using CytaDor.Utilities.Communication;
    using NLog;
    using Message = CytaDor.Communication.Messages.Message;

    public partial class EcbSettings : IGarratixUserControl
    {
        /// <summary>
        /// Class-wide NLog logger, used when a Message element in a configuration file does not
        /// parse into a valid message.
        /// </summary>
        private static Logger logger = LogManager.GetCurrentClassLogger();

        /// <summary>
        /// Maps each Ecb property to the group box, bound property name and input controls that
        /// show it. It is filled once in CreateEcbSettingsPropertyDictionary and read by binding,
        /// enabling and the all-set check.
        /// </summary>
        private Dictionary<EcbProperties, EcbSettingsFormProperty> _EcbSettingFormPropertyDictionary;
        /// <summary>
        /// Set by the param-not-supported callback during a send and read by the success callback
        /// to show a warning instead of the success text. Both end callbacks reset it, so the next
        /// transmission starts clear.
        /// </summary>
        private bool _paramNotSupportedEventReceived = false;
        /// <summary>
        /// True while the control is changing values itself, as when binding a device or filling
        /// the serial boxes. BacServiceSettings_ControlValueChanged ignores changes made while it
        /// is set.
        /// </summary>
        private bool _isConfiguringGui = false;

        /// <summary>
        /// Null when no device is selected or the selected device is not an Ecb, so callers test it
        /// before use.
        /// </summary>
        public Ecb SelectedEcb => selectedDevice as Ecb;

        public override Device SelectedDevice
        {
            get => base.SelectedDevice;

            set
            {
                // Raised first, so that value changes caused by the unbinding and rebinding below
                // are not taken as user edits.
                _isConfiguringGui = true;
                if (SelectedEcb != null)
                {
                    // Detach the previous device: drop its synchronization context and event
                    // handler and clear every binding, so edits made after the switch do not reach
                    // it.
                    SelectedEcb.SetSynchronizationContext(null);
                    SelectedEcb.PropertyChanged -= this.SelectedEcb_PropertyChanged;
                    // Entries whose box is a plain GroupBox (serial number, hardware revision,
                    // alert) give null from the cast and are skipped. The alert checkbox binding
                    // is cleared separately below.
                    foreach (var item in this._EcbSettingFormPropertyDictionary)
                    {
                        (item.Value.GroupBoxName as LordaDexGroupBox)?.ClearDataBinding();
                    }
                    checkAlertEnabled.DataBindings.Clear();
                }

                // Must sit between the unbind and bind steps: SelectedEcb reads the base field, so
                // before this line it is the old device and after it the new one.
                base.SelectedDevice = value;
                if (SelectedEcb != null)
                {
                    // The device gets the synchronization context of the thread running this
                    // setter; the old device was given null above.
                    SelectedEcb.SetSynchronizationContext(SynchronizationContext.Current);
                    // Binds each LordaDexGroupBox to the property name and update mode stored in
                    // its entry; plain GroupBox entries are skipped here too.
                    foreach (var item in this._EcbSettingFormPropertyDictionary)
                    {
                        (item.Value.GroupBoxName as LordaDexGroupBox)?.DataBind(SelectedEcb, item.Value.PropertyName, item.Value.DataSourceUpdateMode);
                    }
                    // The alert checkbox sits in a plain GroupBox, so it is bound directly.
                    // OnPropertyChanged writes AlertEnabled back to the device on every check
                    // change rather than on validation.
                    checkAlertEnabled.DataBindings.Add(new Binding("Checked", SelectedEcb, "AlertEnabled", false, DataSourceUpdateMode.OnPropertyChanged));

                    // Handle events for DisplayStrings
                    SelectedEcb.PropertyChanged += this.SelectedEcb_PropertyChanged;

                    // Order matters: EnableDeviceProperties enables boxes by support status, then
                    // EnableEcbSettingsForm may disable tap pressure and the rapid deployment
                    // string again from the radio choices.
                    this.EnableDeviceProperties();
                    this.EnableEcbSettingsForm();

                    // The serial number is not data-bound, so it is copied into the four hex boxes
                    // here.
                    this.DisplaySerialNr();
                }

                _isConfiguringGui = false;
            }
        }

        /// <summary>
        /// Builds the designer controls and gives each radio button, by name, the protocol value
        /// that its group's Selected is expected to carry into a command payload in
        /// GenerateConfigurationMessages. It then fills the two combo boxes and builds the property
        /// dictionary. Change events are hooked last, so none of this setup reaches the change
        /// handler.
        /// </summary>
        public EcbSettings()
        {
            this.InitializeComponent();
            // Forces the control and its children to be created now, before radio values, data
            // sources and bindings are applied to them.
            this.CreateControl();

            // Create dictionary with form properties
            this._EcbSettingFormPropertyDictionary = new Dictionary<EcbProperties, EcbSettingsFormProperty>();

            // Assign the values associated with the TapStatic Radiobuttons
            grpTapStatic.AssignValueToRadioButton("rbtnTapStatic", NorbelorProtocolForEcb.StaticTap);
            grpTapStatic.AssignValueToRadioButton("rbtnTapDynamic", NorbelorProtocolForEcb.DynamicTap);

            // Assign the values associated with the TapStr Radiobuttons
            grpTapStr.AssignValueToRadioButton("rbtnTapStrETAP", NorbelorProtocolForEcb.TapStrETAP);
            grpTapStr.AssignValueToRadioButton("rbtnTapStrTAP", NorbelorProtocolForEcb.TapStrTAP);
            grpTapStr.AssignValueToRadioButton("rbtnTapStrTRP", NorbelorProtocolForEcb.TapStrTRP);

            // Assign the values to the comboboxes
            this.cmbCylinderVolume.DataSource = new BindingSource(Ecb.cylinderVolumes, null);
            // The dictionary is wrapped in a BindingSource, so each item is a key/value pair. The
            // key is displayed, and the value is what SelectedValue returns and what is later
            // unboxed to UInt16 for the command.
            this.cmbCylinderVolume.DisplayMember = "Key";
            this.cmbCylinderVolume.ValueMember = "Value";
            // Clears the first-item selection that setting the data source applies, so the combo
            // starts empty.
            this.cmbCylinderVolume.SelectedIndex = -1;

            this.cmbConsupmtionLtrMin.DataSource = new BindingSource(Ecb.consumptionValues, null);
            this.cmbConsupmtionLtrMin.DisplayMember = "Key";
            this.cmbConsupmtionLtrMin.ValueMember = "Value";
            // Same empty start for the consumption combo.
            this.cmbConsupmtionLtrMin.SelectedIndex = -1;

            // Assign values to the EcoAck radiobuttons
            grpEcoAck.AssignValueToRadioButton("rbtnEcoAckEnabled", NorbelorProtocol.ENABLED);
            grpEcoAck.AssignValueToRadioButton("rbtnEcoAckDisabled", NorbelorProtocol.DISABLED);

            // Assign values to the 50WD EcoAck radiobuttons
            grp50WDEcoAck.AssignValueToRadioButton("rbtn50WDEcoAckEnabled", NorbelorProtocolForEcb.FiftyPercWDEcoAckOn);
            grp50WDEcoAck.AssignValueToRadioButton("rbtn50WDEcoAckDisabled", NorbelorProtocolForEcb.FiftyPercWDEcoAckOff);
            grp50WDEcoAck.AssignValueToRadioButton("rbtn50WDEcoAckAuto", NorbelorProtocolForEcb.FiftyPercWDEcoAckAuto);

            // RapidDeployment
            grpRapidDeployment.AssignValueToRadioButton("rbtnRapidDeploymentEnabled", NorbelorProtocol.ENABLED);
            grpRapidDeployment.AssignValueToRadioButton("rbtnRapidDeploymentDisabled", NorbelorProtocol.DISABLED);

            // Built after InitializeComponent because the entries hold the designer's control
            // instances and collect each radio group's RadioButton children.
            this.CreateEcbSettingsPropertyDictionary();
            // Hooked last, so the combo and radio setup above raises no change notifications to
            // the handler.
            this.RegisterControlsChanged(this.Controls);
        }

        public override void Init(BacMiMDIParent MimdiParent, OptionsFormInteraction ofi)
        {
            // After the base initialization, hooks the key filter and the length colouring for the
            // rapid deployment string box.
            base.Init(MimdiParent, ofi);

            tbRapidDeploymentString.KeyPress += new KeyPressEventHandler(TextBox_KeyPress);
            tbRapidDeploymentString.TextChanged += new EventHandler(RapidDeploymentStringTextBox_TextChanged);
        }

        /// <summary>
        /// Walks a control tree and hooks BacServiceSettings_ControlValueChanged to the change
        /// event of each input type it knows: SelectionChanged on the custom group boxes and
        /// TextChanged on TextBox and RichTextBox. Labels, buttons and other controls are left
        /// alone.
        /// </summary>
        private void RegisterControlsChanged(ControlCollection controls)
        {
            foreach (Control control in controls)
            {
                // The custom group-box types are tested before the plain GroupBox branch, which
                // only recurses and hooks nothing itself.
                if (control is RadioButtonGroupBox)
                {
                    (control as RadioButtonGroupBox).SelectionChanged += new EventHandler(BacServiceSettings_ControlValueChanged);
                }
                else if (control is ComboBoxGroupBox)
                {
                    (control as ComboBoxGroupBox).SelectionChanged += new EventHandler(BacServiceSettings_ControlValueChanged);
                }
                else if (control is TextBoxGroupBox)
                {
                    // A TextBoxGroupBox has no event of its own hooked; its inner TextBox is
                    // reached by recursion and hooked for TextChanged.
                    RegisterControlsChanged(control.Controls);
                }
                else if (control is TextBox)
                {
                    (control as TextBox).TextChanged += new EventHandler(BacServiceSettings_ControlValueChanged);
                }
                else if (control is RichTextBox)
                {
                    (control as RichTextBox).TextChanged += new EventHandler(BacServiceSettings_ControlValueChanged);
                }
                else if (control is NumericUpDownGroupBox)
                {
                    (control as NumericUpDownGroupBox).SelectionChanged += new EventHandler(BacServiceSettings_ControlValueChanged);
                }
                else if (control is GroupBox)
                {
                    // Plain group boxes such as the serial number, hardware revision and 50% WD
                    // boxes are descended into. That is how the serial RichTextBoxes and the
                    // nested grp50WDEcoAck get hooked. RichTextBox does not derive from TextBox,
                    // hence its separate branch above.
                    this.RegisterControlsChanged(control.Controls);
                }
            }
        }

        /// <summary>
        /// Marks the device's settings as changed on any hooked edit. Ignored with no Ecb selected,
        /// while the device is busy, and while the control is configuring itself.
        /// </summary>
        private void BacServiceSettings_ControlValueChanged(object sender, EventArgs e)
        {
            if (SelectedEcb != null && !SelectedEcb.IsBusy && !_isConfiguringGui)
            {
                SelectedEcb.EcbSettingsChanged = true;
            }
        }

        /// <summary>
        /// Adds one entry per editable property, 18 in all. Dictionary.Add throws on a repeated
        /// key, so each key appears once. Radio groups carry their RadioButton children, single
        /// inputs carry that control, and device name, serial number, hardware revision and alert
        /// carry only the box.
        /// </summary>
        private void CreateEcbSettingsPropertyDictionary()
        {
            _EcbSettingFormPropertyDictionary.Add(EcbProperties.DeviceName, new EcbSettingsFormProperty(EcbProperties.DeviceName, "DeviceName", this.grpDeviceName));
            _EcbSettingFormPropertyDictionary.Add(EcbProperties.SerialNumber, new EcbSettingsFormProperty(EcbProperties.SerialNumber, "SerialNumber", this.serialNrGrpBox));
            // OfType<RadioButton> keeps only the radio buttons among the box's children.
            _EcbSettingFormPropertyDictionary.Add(EcbProperties.TapStatic, new EcbSettingsFormProperty(EcbProperties.TapStatic, "TapStatic", this.grpTapStatic, this.grpTapStatic.Controls.OfType<RadioButton>().ToList()));
            _EcbSettingFormPropertyDictionary.Add(EcbProperties.HardwareRevision, new EcbSettingsFormProperty(EcbProperties.HardwareRevision, "HardwareRevision", this.hardwareRevisionGrpBox));
            _EcbSettingFormPropertyDictionary.Add(EcbProperties.CylinderVolume, new EcbSettingsFormProperty(EcbProperties.CylinderVolume, "CylinderVolume", this.grpCylinderVolume, this.cmbCylinderVolume));
            _EcbSettingFormPropertyDictionary.Add(EcbProperties.SafetyMargin, new EcbSettingsFormProperty(EcbProperties.SafetyMargin, "SafetyMargin", this.grpSafetyMargin, this.nudSafetyMargin));
            _EcbSettingFormPropertyDictionary.Add(EcbProperties.LowCylinder, new EcbSettingsFormProperty(EcbProperties.LowCylinder, "LowCylinder", this.grpLowCylinder, this.nudLowCylinder));
            _EcbSettingFormPropertyDictionary.Add(EcbProperties.LowPressure, new EcbSettingsFormProperty(EcbProperties.LowPressure, "LowPressure", this.grpLowPressure, this.nudLowPressure));
            _EcbSettingFormPropertyDictionary.Add(EcbProperties.ConsumptionLtrMin, new EcbSettingsFormProperty(EcbProperties.ConsumptionLtrMin, "ConsumptionLtrMin", this.grpConsumptionLtrMin, this.cmbConsupmtionLtrMin));
            _EcbSettingFormPropertyDictionary.Add(EcbProperties.TapPressure, new EcbSettingsFormProperty(EcbProperties.TapPressure, "TapPressure", this.grpTapPressure, this.nudTapPressure));
            _EcbSettingFormPropertyDictionary.Add(EcbProperties.TapStr, new EcbSettingsFormProperty(EcbProperties.TapStr, "TapStr", this.grpTapStr, this.grpTapStr.Controls.OfType<RadioButton>().ToList()));
            _EcbSettingFormPropertyDictionary.Add(EcbProperties.Utc, new EcbSettingsFormProperty(EcbProperties.Utc, "Utc", this.grpUtc, this.nudUtc));
            _EcbSettingFormPropertyDictionary.Add(EcbProperties.EcoAck, new EcbSettingsFormProperty(EcbProperties.EcoAck, "EcoAck", this.grpEcoAck, this.grpEcoAck.Controls.OfType<RadioButton>().ToList()));
            _EcbSettingFormPropertyDictionary.Add(EcbProperties.RapidDeployment, new EcbSettingsFormProperty(EcbProperties.RapidDeployment, "RapidDeployment", this.grpRapidDeployment, this.grpRapidDeployment.Controls.OfType<RadioButton>().ToList()));
            _EcbSettingFormPropertyDictionary.Add(EcbProperties.RapidDeploymentString, new EcbSettingsFormProperty(EcbProperties.RapidDeploymentString, "RapidDeploymentString", this.grpRapidDeploymentString, this.tbRapidDeploymentString));
            _EcbSettingFormPropertyDictionary.Add(EcbProperties.ReEntryLowCylinder, new EcbSettingsFormProperty(EcbProperties.ReEntryLowCylinder, "ReEntryLowCylinder", this.grpReEntryLowCylinder, this.nudReEntryLowCylinder));
            _EcbSettingFormPropertyDictionary.Add(EcbProperties.AlertEnabled, new EcbSettingsFormProperty(EcbProperties.AlertEnabled, "AlertEnabled", this.grpAlertEnabled));
            _EcbSettingFormPropertyDictionary.Add(EcbProperties.FiftyPercWDEcoAck, new EcbSettingsFormProperty(EcbProperties.EcoAck, "FiftyPercWDEcoAck", this.grp50WDEcoAck, this.grp50WDEcoAck.Controls.OfType<RadioButton>().ToList()));

        }

        /// <summary>
        /// Set serial number from wich is not databound in the GUI
        /// </summary>
        private void SetValuesNotBindedFromFormToModel()
        {
            if (SelectedEcb != null)
            {
                // Bytes are read from box 0 to box 3, the order also sent with SET_SERIAL_NUMBER,
                // and combined by LittleEndianToUint32. Box 0 is the rightmost on screen. Invalid
                // text makes CreateUnitSerialNumber show an error and return null.
                SelectedEcb.SerialNumber = NorbelorBitConverter.LittleEndianToUint32(CreateUnitSerialNumber(new RichTextBox[] { tb_serialNr0, tb_serialNr1, tb_serialNr2, tb_serialNr3 }));
            }
        }

        /// <summary>
        /// Replaces designer captions with localized strings from OptionManager. When an Ecb is
        /// selected, it then reapplies the support-status colours and enabled states.
        /// </summary>
        public override void LoadStrings()
        {
            grpDeviceName.Text = OptionManager.GetOptionFormString("DeviceName");
            serialNrGrpBox.Text = OptionManager.GetOptionFormString("Serialnumber");
            btnSendConfiguration.Text = OptionManager.GetOptionFormString("SendConfiguration");
            this.btnReadConfiguration.Text = OptionManager.GetOptionFormString("GetSettings");
            this.btnGenerateConfiguration.Text = OptionManager.GetOptionFormString("GenerateConfiguration");

            // TapStatic
            grpTapStatic.Text = OptionManager.GetOptionFormString("TapStatic");
            rbtnTapDynamic.Text = OptionManager.GetOptionFormString("Dynamic");
            rbtnTapStatic.Text = OptionManager.GetOptionFormString("Static");

            // CylinderVolume
            this.grpCylinderVolume.Text = OptionManager.GetLogFormString("CylinderVolume");
            // SafetyMargin
            this.grpSafetyMargin.Text = OptionManager.GetOptionFormString("SafetyMargin");
            // LowCylinder
            this.grpLowCylinder.Text = OptionManager.GetOptionFormString("LowCylinder");
            // LowPressure
            this.grpLowPressure.Text = OptionManager.GetOptionFormString("LowPressure");
            // ConsumptionLtrMin
            this.grpConsumptionLtrMin.Text = OptionManager.GetOptionFormString("ConsumptionLtrMin");
            // TapPressure
            this.grpTapPressure.Text = OptionManager.GetOptionFormString("TapPressure");
            // TapStr
            this.grpTapStr.Text = OptionManager.GetOptionFormString("TapStr");
            // Utc
            this.grpUtc.Text = OptionManager.GetOptionFormString("Utc");
            // 50WD
            grp50WDEcoAck.Text = OptionManager.GetOptionFormString("EcoAck");
            // RapidDeployment
            this.grpRapidDeployment.Text = OptionManager.GetOptionFormString("RapidDeployment");
            this.grpRapidDeploymentString.Text = OptionManager.GetOptionFormString("RapidDeploymentString");
            // ReEntryLowCylinder
            this.grpReEntryLowCylinder.Text = OptionManager.GetOptionFormString("ReEntryLowCylinder");

            // The outer 50% WD box and grpEcoAck get their own strings, while grp50WDEcoAck inside
            // grp50WD uses the EcoAck string set above.
            this.grp50WD.Text = OptionManager.GetOptionFormString("50WD");
            this.grpEcoAck.Text = OptionManager.GetOptionFormString("EcoAck50WD");

			
			if (SelectedEcb != null)
			{
				this.EnableDeviceProperties();
			}
        }

        /// <summary>
        /// Sets the Send, Read and Generate buttons together through Invoker.Gui.
        /// </summary>
        public override void EnableCommunicationButtons(bool enable)
        {
            Action act = () =>
            {
                btnSendConfiguration.Enabled = enable;
                btnReadConfiguration.Enabled = enable;
                btnGenerateConfiguration.Enabled = enable;
            };

            Invoker.Gui(this, act);
        }

        /// <summary>
        /// Colours and enables every dictionary entry from the device's support status.
        /// Uninitialized gives a crimson, enabled box. NotSupported gives a dark gray, disabled box
        /// whose value is unset. Supported gives a black, enabled box. Enum values without an
        /// entry, any other status, or no selected Ecb change nothing.
        /// </summary>
        private void EnableDeviceProperties()
        {
            foreach (EcbProperties item in Enum.GetValues(typeof(EcbProperties)))
            {
                if (_EcbSettingFormPropertyDictionary.ContainsKey(item) && SelectedEcb != null)
                {
                    switch (SelectedEcb.IsDevicePropertySupported(item))
                    {
                        case DevicePropertyStatus.Uninitialized:
                            _EcbSettingFormPropertyDictionary[item].GroupBoxName.ForeColor = Color.Crimson;
                            _EcbSettingFormPropertyDictionary[item].GroupBoxName.Enabled = true;
                            _EcbSettingFormPropertyDictionary[item].EnableControl();
                            break;
                        case DevicePropertyStatus.NotSupported:
                            _EcbSettingFormPropertyDictionary[item].GroupBoxName.ForeColor = Color.DarkGray;
                            _EcbSettingFormPropertyDictionary[item].GroupBoxName.Enabled = false;
                            _EcbSettingFormPropertyDictionary[item].UnsetProperty();
                            break;
                        case DevicePropertyStatus.Supported:
                            _EcbSettingFormPropertyDictionary[item].GroupBoxName.ForeColor = Color.Black;
                            _EcbSettingFormPropertyDictionary[item].GroupBoxName.Enabled = true;
                            _EcbSettingFormPropertyDictionary[item].EnableControl();
                            break;
                        default:
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// Applies the rules that depend on other settings' current choices. It runs after
        /// EnableDeviceProperties, so these rules have the last word.
        /// </summary>
        private void EnableEcbSettingsForm()
        {
            this.TapPressureOnOff();
            this.RapidDeploymentStringOnOff();
        }

        /// <summary>
        /// With Dynamic checked, the tap pressure box is disabled and its value forced to 0, which
        /// is then what SET_TAP_PRESSURE carries. With Static checked, the box is enabled.
        /// </summary>
        private void TapPressureOnOff()
        {
            if (rbtnTapDynamic.Checked)
            {
                this.grpTapPressure.Enabled = false;
                this.nudTapPressure.Value = 0;
            }
            else
            {
                this.grpTapPressure.Enabled = true;
            }
        }

        /// <summary>
        /// Touches the string box only when the device supports it, with Uninitialized counting as
        /// supported. For an unsupported device the box keeps the disabled state
        /// EnableDeviceProperties gave it. Otherwise the box follows the RapidDeployment On/Off
        /// choice.
        /// </summary>
        private void RapidDeploymentStringOnOff()
        {
            if (DeviceSupportsProperty(EcbProperties.RapidDeploymentString))
            {
                if (rbtnRapidDeploymentDisabled.Checked)
                {
                    this.grpRapidDeploymentString.Enabled = false;
                }
                else
                {
                    this.grpRapidDeploymentString.Enabled = true;
                }
            }
        }

        /// <summary>
        /// Check whether a property is supported, Uninitialized counts as supported.
        /// </summary>
        private bool DeviceSupportsProperty(EcbProperties property)
        {
            // Precondition: SelectedEcb must not be null. Only NotSupported gives false.
            return (SelectedEcb.IsDevicePropertySupported(property) != DevicePropertyStatus.NotSupported) ? true : false;
        }

        /// <summary>
        /// Returns false at the first property that the device supports or has not yet reported
        /// (Uninitialized) and whose form control holds no value. NotSupported entries are ignored.
        /// With no Ecb selected every entry is skipped and the result is true.
        /// </summary>
        private bool AllValidPropertiesSet()
        {
            foreach (EcbProperties item in Enum.GetValues(typeof(EcbProperties)))
            {
                if (_EcbSettingFormPropertyDictionary.ContainsKey(item) && SelectedEcb != null)
                {
                    DevicePropertyStatus propStatus = SelectedEcb.IsDevicePropertySupported(item);
                    if ((propStatus == DevicePropertyStatus.Supported || propStatus == DevicePropertyStatus.Uninitialized) &&
                        _EcbSettingFormPropertyDictionary[item].IsPropertyNotSet())
                    {
                        // We found a supported but unset property.
                        return false;
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Requests the device's current settings unless it is already busy. IsBusy is set here and
        /// cleared by update_MsgListSendSuccess or update_MsgListSendFail. Precondition: an Ecb is
        /// selected. Only the fail and success callbacks are hooked, so no per-reply progress is
        /// shown.
        /// </summary>
        public void GetDeviceInfo()
        {
            if (!SelectedEcb.IsBusy)
            {
                SelectedEcb.IsBusy = true;

                // Resets a crimson colour that a rejected device name may have left.
                tb_deviceName.ForeColor = Color.Black;

                Interaction.SetStatusText(OptionManager.GetOptionFormString("GetSettings"));

                // The sender gets its fail, success and not-supported texts here. The callbacks
                // below receive one of them as their string argument.
                NorbelorListDataSender sender =
                    new NorbelorListDataSender(SelectedEcb, SelectedEcb.GetDeviceInfoMessages(), 
                                                OptionManager.GetApplicationMessageString("SettingsRequestFailed"),
                                                OptionManager.GetApplicationMessageString("SettingsRequestCompleted"),
                                                OptionManager.GetOptionFormString("ConfigNotSupported"));
                sender.MsgListSendFail += update_MsgListSendFail;
                sender.MsgListSendSuccess += update_MsgListSendSuccess;

                sender.StartTransmission();
            }
        }

        /// <summary>
        /// Builds one command per property the device does not report as NotSupported, in a fixed
        /// order, reading values straight from the form controls. includeIds adds the device name
        /// and serial number first. GenerateConfiguration passes false, so saved files carry
        /// neither. Precondition: an Ecb is selected.
        /// </summary>
        private List<Message> GenerateConfigurationMessages(bool includeIds)
        {
            List<Message> configureMessages = new List<Message>();

            if (includeIds)
            {
                // Device name
                if (this.DeviceSupportsProperty(EcbProperties.DeviceName))
                {
                    // An empty name box sends the default text Ecb. A name with a character
                    // outside printable ASCII makes CreatePayloadFromTextBox show an error and
                    // return null.
                    configureMessages.Add(NorbelorMessageHelper.CreateCommandWithPayload(
                        SelectedEcb,
                        NorbelorProtocol.COMMANDS[NorbelorProtocol.NorbelorCommandID.SET_DEVICE_NAME],
                        CreatePayloadFromTextBox(tb_deviceName, "Ecb")));
                }

                // Serial number
                if (DeviceSupportsProperty(EcbProperties.SerialNumber))
                {
                    // Bytes are taken from box 0 to box 3, the same order
                    // SetValuesNotBindedFromFormToModel uses for the model.
                    configureMessages.Add(NorbelorMessageHelper.CreateCommandWithPayload(SelectedEcb, NorbelorProtocol.COMMANDS[NorbelorProtocol.NorbelorCommandID.SET_SERIAL_NUMBER],
                        CreateUnitSerialNumber(new RichTextBox[] { tb_serialNr0, tb_serialNr1, tb_serialNr2, tb_serialNr3 })));
                }

            }

            // TapStatic
            if (this.DeviceSupportsProperty(EcbProperties.TapStatic))
            {
                configureMessages.Add(NorbelorMessageHelper.CreateCommandWithPayload(
                        SelectedEcb,
                        NorbelorProtocolForEcb.COMMANDS[NorbelorProtocolForEcb.EcbCommandID.SET_TAP_STATIC],
                        grpTapStatic.Selected));
            }
            // CylinderVolume
            if (this.DeviceSupportsProperty(EcbProperties.CylinderVolume))
            {
                // SelectedValue is the boxed Value of the chosen dictionary item. The (UInt16)
                // unboxing succeeds only when a selection exists and that value is a UInt16.
                configureMessages.Add(NorbelorMessageHelper.CreateCommandWithPayload(
                        SelectedEcb,
                        NorbelorProtocolForEcb.COMMANDS[NorbelorProtocolForEcb.EcbCommandID.SET_CYLINDER_VOLUME],
                        (UInt16)cmbCylinderVolume.SelectedValue));
            }
            // SafetyMargin
            if (this.DeviceSupportsProperty(EcbProperties.SafetyMargin))
            {
                // The designer sets the maximum to 300, so the value fits UInt16. The
                // decimal-to-UInt16 cast drops any fractional part, e.g. 250 stays 250.
                configureMessages.Add(NorbelorMessageHelper.CreateCommandWithPayload(
                        SelectedEcb,
                        NorbelorProtocolForEcb.COMMANDS[NorbelorProtocolForEcb.EcbCommandID.SET_SAFETY_MARGIN],
                        (UInt16)nudSafetyMargin.Value));
            }
            // LowCylinder
            if (this.DeviceSupportsProperty(EcbProperties.LowCylinder))
            {
                configureMessages.Add(NorbelorMessageHelper.CreateCommandWithPayload(
                        SelectedEcb,
                        NorbelorProtocolForEcb.COMMANDS[NorbelorProtocolForEcb.EcbCommandID.SET_LOW_CYLINDER],
                        (UInt16)this.nudLowCylinder.Value));
            }
            // LowPressure
            if (this.DeviceSupportsProperty(EcbProperties.LowPressure))
            {
                configureMessages.Add(NorbelorMessageHelper.CreateCommandWithPayload(
                        SelectedEcb,
                        NorbelorProtocolForEcb.COMMANDS[NorbelorProtocolForEcb.EcbCommandID.SET_LOW_PRESSURE],
                        (UInt16)this.nudLowPressure.Value));
            }
            // ConsumptionLtrMin
            if (this.DeviceSupportsProperty(EcbProperties.ConsumptionLtrMin))
            {
                configureMessages.Add(NorbelorMessageHelper.CreateCommandWithPayload(
                        SelectedEcb,
                        NorbelorProtocolForEcb.COMMANDS[NorbelorProtocolForEcb.EcbCommandID.SET_CONSUMPTION_LTR_MIN],
                        (UInt16)cmbConsupmtionLtrMin.SelectedValue));
            }
            // TapPressure
            if (this.DeviceSupportsProperty(EcbProperties.TapPressure))
            {
                configureMessages.Add(NorbelorMessageHelper.CreateCommandWithPayload(
                        SelectedEcb,
                        NorbelorProtocolForEcb.COMMANDS[NorbelorProtocolForEcb.EcbCommandID.SET_TAP_PRESSURE],
                        (UInt16)this.nudTapPressure.Value));
            }
            // TapStr
            if (this.DeviceSupportsProperty(EcbProperties.TapStr))
            {
                configureMessages.Add(NorbelorMessageHelper.CreateCommandWithPayload(
                        SelectedEcb,
                        NorbelorProtocolForEcb.COMMANDS[NorbelorProtocolForEcb.EcbCommandID.SET_TAP_STR],
                        grpTapStr.Selected));
            }
            // Utc
            if (this.DeviceSupportsProperty(EcbProperties.Utc))
            {
                // nudUtc ranges from -12 to 12, so the value fits a signed byte; -5, for example,
                // is sent as the sbyte -5.
                configureMessages.Add(NorbelorMessageHelper.CreateCommandWithPayload(
                        SelectedEcb,
                        NorbelorProtocolForEcb.COMMANDS[NorbelorProtocolForEcb.EcbCommandID.SET_UTC],
                        (SByte)this.nudUtc.Value));
            }
            // EcoAck
            if (this.DeviceSupportsProperty(EcbProperties.EcoAck))
            {
                configureMessages.Add(NorbelorMessageHelper.CreateCommandWithPayload(
                        SelectedEcb,
                        NorbelorProtocolForEcb.COMMANDS[NorbelorProtocolForEcb.EcbCommandID.SET_ECO_ACK],
                        this.grpEcoAck.Selected));
            }
            // RapidDeployment
            if (this.DeviceSupportsProperty(EcbProperties.RapidDeployment))
            {
                configureMessages.Add(NorbelorMessageHelper.CreateCommandWithPayload(
                        SelectedEcb,
                        NorbelorProtocolForEcb.COMMANDS[NorbelorProtocolForEcb.EcbCommandID.SET_RAPID_DEPLOYMENT],
                        grpRapidDeployment.Selected));
            }
            // RapidDeploymentString
            if (this.DeviceSupportsProperty(EcbProperties.RapidDeploymentString))
            {
                // An empty box falls back to an empty default, giving an empty payload.
                // SendConfiguration and GenerateConfiguration reject strings shorter than
                // Ecb.RapidDeploymentStringMinimunLength before calling this.
                configureMessages.Add(NorbelorMessageHelper.CreateCommandWithPayload(
                        SelectedEcb,
                        NorbelorProtocolForEcb.COMMANDS[NorbelorProtocolForEcb.EcbCommandID.SET_RAPID_DEPLOYMENT_STRING],
                        CreatePayloadFromTextBox(tbRapidDeploymentString, "")));
            }
            // ReEntryLowCylinder
            if (this.DeviceSupportsProperty(EcbProperties.ReEntryLowCylinder))
            {
                configureMessages.Add(NorbelorMessageHelper.CreateCommandWithPayload(
                        SelectedEcb,
                        NorbelorProtocolForEcb.COMMANDS[NorbelorProtocolForEcb.EcbCommandID.SET_REENTRY_LOW_CYLINDER],
                        (UInt16)this.nudReEntryLowCylinder.Value));
            }
            // AlertEnabled
            if (this.DeviceSupportsProperty(EcbProperties.AlertEnabled))
            {
                // The checkbox becomes a single byte: 1 when checked, 0 when not.
                configureMessages.Add(NorbelorMessageHelper.CreateCommandWithPayload(
                        SelectedEcb,
                        NorbelorProtocolForEcb.COMMANDS[NorbelorProtocolForEcb.EcbCommandID.SET_ALERT_ENABLED],
                        (this.checkAlertEnabled.Checked ? (Byte)1 : (Byte)0)
                        ));
            }
            //50WD
            if (this.DeviceSupportsProperty(EcbProperties.FiftyPercWDEcoAck))
            {
                // One of the three values On, Off and Auto assigned in the constructor.
                configureMessages.Add(NorbelorMessageHelper.CreateCommandWithPayload(
                        SelectedEcb,
                        NorbelorProtocolForEcb.COMMANDS[NorbelorProtocolForEcb.EcbCommandID.SET_50P_WD_ECO_ACK],
                        this.grp50WDEcoAck.Selected));
            }
            return configureMessages;
        }

        /// <summary>
        /// Sends the form to the device behind three gates: the rapid deployment string must be
        /// long enough, every supported property must have a value, and only a non-empty command
        /// list is transmitted. btnSendConfiguration_Click validates the device name and serial
        /// number before calling this.
        /// </summary>
        private void SendConfiguration()
        {
            if (CheckRapidDeploymentStringLength(tbRapidDeploymentString.Text))
            {
                if (AllValidPropertiesSet())
                {
                    List<Message> messages = GenerateConfigurationMessages(true);
                    // Writes the serial number into the model because it is not data-bound. It
                    // runs after the messages are built and before transmission starts.
                    this.SetValuesNotBindedFromFormToModel();
                    // The list is empty only when every property is NotSupported; then nothing is
                    // sent and no status is shown.
                    if (messages.Count > 0)
                    {
                        NorbelorListDataSender sender =
                            new NorbelorListDataSender(SelectedEcb, messages,
                                                    OptionManager.GetOptionFormString("FailedSettingsChange"),
                                                    OptionManager.GetOptionFormString("SuccessfullChangeSettings"),
                                                    OptionManager.GetOptionFormString("ConfigNotSupported"));
                        sender.MsgListSendFail += update_MsgListSendFail;
                        // Unlike the read path, send progress is reported per reply, and
                        // unsupported parameters are flagged through
                        // _paramNotSupportedEventReceived.
                        sender.MsgListSendReply += update_MsgListSendReply;
                        sender.MsgListSendSuccess += update_MsgListSendSuccess;
                        sender.MsgListSendParamNotSupported += update_MsgListSendParamNotSupported;
                        // The buttons stay disabled during transmission; the end callbacks
                        // re-enable them.
                        this.GetOptionsForm()?.EnableCommunicationButtons(false);
                        Interaction.SetStatusText(OptionManager.GetOptionFormString("ChangingSettings"));
                        // The progress bar starts at the message count and counts down as replies
                        // report how many remain.
                        Interaction.SetProgressBarStartValues(messages.Count);

                        sender.StartTransmission();
                    }
                }
                else
                {
                    Interaction.SetStatusWarning(OptionManager.GetOptionFormString("ChooseAnOptionForAllSetting"));
                }
            }
            else
            {
                LordaDexMessageBox.Show(OptionManager.GetOptionFormString("RapidDeploymentString") + string.Format(OptionManager.GetOptionFormString("LengthAtLeastCharacters"), 4));
            }
        }

        /// <summary>
        /// Create lordaDexMessage payload from a textbox values
        /// </summary>
        private byte[] CreatePayloadFromTextBox(TextBox textBox, string defaultValue)
        {
            // Turns the box text into ASCII bytes. Empty text gives the bytes of defaultValue: Ecb
            // becomes three bytes, and an empty default gives an empty array. Text with a
            // character outside 32 to 126 shows an error naming the text and returns null, which
            // btnSendConfiguration_Click treats as a failed check.
            List<byte> tempPayload = new List<byte>();
            String deviceName = textBox.Text;
            if (!String.IsNullOrEmpty(textBox.Text))
            {
                if (IsDeviceNameAscii(textBox.Text))
                {
                    tempPayload.AddRange(System.Text.Encoding.ASCII.GetBytes(textBox.Text));
                    textBox.ForeColor = Color.Black;
                }
                else
                {
                    tempPayload.AddRange(System.Text.Encoding.ASCII.GetBytes(defaultValue));
                    tb_deviceName.ForeColor = Color.Crimson;
                    LordaDexMessageBox.Show(OptionManager.GetOptionFormString("EcbInvalidDeviceName") + ": " + deviceName);
                    return null;
                }
            }
            else
            {
                tempPayload.AddRange(System.Text.Encoding.ASCII.GetBytes(defaultValue));
            }
            return tempPayload.ToArray();
        }

        /// <summary>
        /// Test if a device name has the correct format.
        /// </summary>
        private bool IsDeviceNameAscii(string name)
        {
            // Accepts only printable ASCII, codes 32 (space) to 126 (~). A tab (9) or an accented
            // letter fails, and an empty name passes.
            bool validAscii = true;
            foreach (char character in name.ToArray())
            {
                char letter = (char)character;
                if (letter < 32 || letter > 126)
                {
                    validAscii = false;
                    break;
                }
            }
            return validAscii;
        }

        private void DisplaySerialNr()
        {
            // Raised so that the TextChanged events caused by filling the boxes are not taken as
            // user edits.
            _isConfiguringGui = true;

            Action act = () =>
            {
                // The serial number is split into a four-byte list. Each box shows one byte as two
                // uppercase hex digits, e.g. byte 10 as 0A. On screen the boxes run 3, 2, 1, 0
                // from left to right.
                List<byte> unitSerialNr = NorbelorBitConverter.GetBytesLittleEndian((Int32)SelectedEcb.SerialNumber);

                this.tb_serialNr0.Text = unitSerialNr[0].ToString("X2");
                this.tb_serialNr1.Text = unitSerialNr[1].ToString("X2");
                this.tb_serialNr2.Text = unitSerialNr[2].ToString("X2");
                this.tb_serialNr3.Text = unitSerialNr[3].ToString("X2");
            };

            Invoker.Gui(this, act);

            _isConfiguringGui = false;
        }

        /// <summary>
        /// Parses one serial box as hex, so 1F gives 31. Empty text or a non-hex character fails.
        /// The out value is then set to a fixed filler, which CreateUnitSerialNumber never uses
        /// because it adds a byte only on success.
        /// </summary>
        private bool ValidateAndConvertSerialNrByte(string serialNrByte, out byte outdata)
        {
            bool result = byte.TryParse(serialNrByte, NumberStyles.HexNumber, CultureInfo.InvariantCulture, out outdata);
            if (!result)
            {
                outdata = 0xa5;
            }
            return result;
        }

        /// <summary>
        /// Checks every box before deciding, so each bad box turns red and each good one black. If
        /// any box fails, one error message is shown and null is returned. On success the result
        /// holds one byte per box, in the order passed.
        /// </summary>
        private byte[] CreateUnitSerialNumber(params RichTextBox[] serialNrBytes)
        {
            List<byte> deviceSerialNr = new List<byte>();
            bool error = false;

            foreach (RichTextBox serialNrByte in serialNrBytes)
            {
                byte tempSerialNr;
                if (ValidateAndConvertSerialNrByte(serialNrByte.Text, out tempSerialNr))
                {
                    deviceSerialNr.Add(tempSerialNr);
                    serialNrByte.ForeColor = Color.Black;
                }
                else
                {
                    error = true;
                    serialNrByte.ForeColor = Color.Red;
                }
            }


            if (error)
            {
                LordaDexMessageBox.Show(OptionManager.GetOptionFormString("InvalidSerialNumber"));
                return null;
            }

            return deviceSerialNr.ToArray();
        }

        /// <summary>
        /// Saves the current settings, without name and serial number, as an XML file: a root
        /// element with file version and hardware type attributes, and one Message element per
        /// command. It uses the same two gates as SendConfiguration. Any exception while building
        /// or saving ends in a single error box.
        /// </summary>
        public void GenerateConfiguration()
        {
            if (CheckRapidDeploymentStringLength(tbRapidDeploymentString.Text))
            {
                if (AllValidPropertiesSet())
                {
                    FileDialog saveConfigurationFile = new SaveFileDialog();
                    saveConfigurationFile.DefaultExt = "inmsp";
                    saveConfigurationFile.FileName = "EcbSettings";
                    saveConfigurationFile.Filter = OptionManager.GetOptionFormString("LordaDexSettingConfiguration") + " |*.inmsp|All Files|*.*";
                    saveConfigurationFile.Title = OptionManager.GetOptionFormString("SaveLordaDexSettingConfiguration");

                    try
                    {
                        // Cancelling the dialog writes nothing and shows no status.
                        if (saveConfigurationFile.ShowDialog() == DialogResult.OK && saveConfigurationFile.FileName != null)
                        {
                            // Command list
                            List<Message> commands = new List<Message>();

                            this.GenerateConfigurationMessages(false)
                                .ForEach(message => commands.Add(message));

                            // XML document
                            XmlDocument saveDoc = new XmlDocument();

                            // Set version, root tag and append it to saveDoc
                            XmlNode docNode = saveDoc.CreateXmlDeclaration("1.0", "UTF-8", null);
                            saveDoc.AppendChild(docNode);
                            XmlElement rootNode = saveDoc.CreateElement("LordaDexSettingsFile");
                            rootNode.SetAttribute("FileVersion", "0.1.0");
                            rootNode.SetAttribute("HardwareType", "ECB");
                            saveDoc.AppendChild(rootNode);

                            // Create messages and append them to roottag
                            foreach (Message message in commands)
                            {
                                // Assumes every generated message is a NorbelorMessage. Any other
                                // type gives null here, and the catch below handles it.
                                List<byte> data = (message as NorbelorMessage).GetBytes();
                                // Create node and set text
                                XmlElement settingNode = saveDoc.CreateElement("Message");
                                XmlText commandText;
                                string commandStr = "";
                                foreach (var item in data)
                                {
                                    // Each byte becomes two uppercase hex digits appended in
                                    // GetBytes order, so the bytes 2 and 160 give 02A0.
                                    commandStr += string.Format("{0:X2}", item);
                                }
                                commandText = saveDoc.CreateTextNode(commandStr);
                                settingNode.AppendChild(commandText);
                                rootNode.AppendChild(settingNode);
                            }

                            // Save file
                            saveDoc.Save(saveConfigurationFile.FileName);

                            Interaction.SetStatusSuccess(OptionManager.GetOptionFormString("ConfigurationCreated"));
                        }
                    }
                    catch (Exception)
                    {
                        LordaDexMessageBox.Show(OptionManager.GetOptionFormString("ConfigurationCreatedError"));
                    }
                }
                else
                {
                    Interaction.SetStatusWarning(OptionManager.GetOptionFormString("ChooseAnOptionForAllSetting"));
                }
            }
            else
            {
                LordaDexMessageBox.Show(OptionManager.GetOptionFormString("RapidDeploymentString") + string.Format(OptionManager.GetOptionFormString("LengthAtLeastCharacters"), 4));
            }
        }

        /// <summary>
        /// Loads a configuration file and sends it to the device. When the settings have unsaved
        /// changes, or no Ecb is selected, the user must confirm first; declining sets a cancelled
        /// status.
        /// </summary>
        public void OpenConfigurationFile()
        {
            String filePath = null;
            if (FileToParseSelected(out filePath))
            {
                if (SelectedEcb != null && !SelectedEcb.EcbSettingsChanged)
                {
                    LoadConfigurationFile(filePath);
                }
                else
                {
                    if (LordaDexMessageBox.Show(OptionManager.GetOptionFormString("WarningUnsavedChanges"),
                                                 OptionManager.GetOptionFormString("LoadConfiguration"),
                                                 MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.Yes)
                    {
                        LoadConfigurationFile(filePath);
                    }
                    else
                    {
                        Interaction.SetStatusFailed(OptionManager.GetOptionFormString("LoadConfigurationCanceled"));
                    }
                }
            }
        }

        private bool FileToParseSelected(out String filePath)
        {
            bool result = false;
            filePath = null;
            OpenFileDialog openConfigurationFile = new OpenFileDialog();
            openConfigurationFile.DefaultExt = ".inmsp";
            // The filter and default extension match the inmsp files that GenerateConfiguration
            // writes.
            openConfigurationFile.Filter = OptionManager.GetOptionFormString("LordaDexSettingConfiguration") + " (*.inmsp)|*.inmsp*";
            openConfigurationFile.Title = OptionManager.GetOptionFormString("BrowseConfigurationFile");

            if (openConfigurationFile.ShowDialog() == DialogResult.OK)
            {
                result = true;
                filePath = openConfigurationFile.FileName;
            }

            return result;
        }

        private void LoadConfigurationFile(String filePath)
        {
            // The file must exist, and every message in it must parse, before anything is sent.
            if (File.Exists(filePath))
            {
                List<Message> configurationCommands = null;
                if (ConfigurationFileParsingOk(filePath, out configurationCommands))
                {
                    DownloadConfigurationFile(filePath, configurationCommands);
                }
                else
                {
                    LordaDexMessageBox.Show(OptionManager.GetOptionFormString("ParsingConfigurationMessageError"));
                }
            }
            else
            {
                LordaDexMessageBox.Show(OptionManager.GetOptionFormString("PleaseSelectAValidConfigurationFile"));
            }
        }

        /// <summary>
        /// Reads every Message element, at any depth, as hex and builds a message from it; the root
        /// element and its attributes are not read. A DTD makes the reader throw, which, like any
        /// other exception, shows an error and returns false. A file with no Message elements
        /// returns true with an empty list.
        /// </summary>
        private bool ConfigurationFileParsingOk(String fileNamePath, out List<Message> configurationCommands)
        {
            bool result = false;
            configurationCommands = new List<Message>();
            try
            {
                XmlTextReader reader = new XmlTextReader(fileNamePath);
                reader.DtdProcessing = DtdProcessing.Prohibit;
                while (reader.Read())
                {
                    // ReadInnerXml leaves the reader on the node after the element, so this inner
                    // loop consumes runs of adjacent Message elements before the outer Read
                    // continues.
                    while (reader.Name == "Message")
                    {
                        string messageHex = reader.ReadInnerXml();
                        byte[] messageBytes = Utility.convertHexStringToByteArray(messageHex);
                        // The bytes are reversed before CreateMessageFromList, so they are read in
                        // the opposite order from the GetBytes order that GenerateConfiguration
                        // writes.
                        Array.Reverse(messageBytes);
                        NorbelorMessage message = new NorbelorMessage(SelectedEcb);
                        message.CreateMessageFromList(messageBytes.ToList());
                        // One invalid message aborts the whole file: it is logged as hex and false
                        // is returned, so nothing is sent.
                        if (message.IsValid)
                        {
                            configurationCommands.Add(message);
                        }
                        else
                        {
                            result = false;
                            logger.Error(OptionManager.GetOptionFormString("ParsingConfigurationMessageError") + ":" + messageHex);
                            return result;
                        }
                    }
                }
                result = true;
                // Clears the interaction display before reporting the selected file.
                Interaction.Clear();
                Interaction.SetStatusText(OptionManager.GetOptionFormString("ConfigurationSelected"));
            }
            catch (Exception)
            {
                LordaDexMessageBox.Show(OptionManager.GetOptionFormString("PleaseSelectAValidConfigurationFile"));
            }
            return result;
        }

        private void DownloadConfigurationFile(String filePath, List<Message> configurationCommands)
        {
            // The loaded commands go through ConfigurationSuccess and ConfigurationFailed instead
            // of the update callbacks. This transmission has no reply progress handler and leaves
            // IsBusy unchanged.
            NorbelorListDataSender sender =
                new NorbelorListDataSender(SelectedEcb, configurationCommands,
                                                OptionManager.GetOptionFormString("FailedLoadConfiguration"),
                                                OptionManager.GetOptionFormString("SuccesfullConfigurationLoading"),
                                                OptionManager.GetOptionFormString("ConfigNotSupported"));
            sender.MsgListSendFail += this.ConfigurationFailed;
            sender.MsgListSendSuccess += this.ConfigurationSuccess;

            Interaction.SetStatusText(OptionManager.GetOptionFormString("LoadingConfiguration"));
            Interaction.SetProgressBarStartValues(configurationCommands.Count);
            this.GetOptionsForm()?.EnableCommunicationButtons(false);

            sender.StartTransmission();
        }

        private bool CheckRapidDeploymentStringLength(string text)
        {
            // Checks length only. The allowed characters are enforced by TextBox_KeyPress as the
            // user types.
            return text.Length >= Ecb.RapidDeploymentStringMinimunLength;
        }

        private void TextBox_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Lets through whitespace, letters, digits and Backspace and swallows every other key.
            // char.IsLetterOrDigit also admits non-ASCII letters.
            e.Handled = !(char.IsWhiteSpace(e.KeyChar) || char.IsLetterOrDigit(e.KeyChar) || e.KeyChar == (char)Keys.Back);
            // Each allowed character is upper-cased as typed, so a becomes A; digits and Backspace
            // pass through ToUpper unchanged.
            if (!e.Handled)
            {
                // Letter
                e.KeyChar = e.KeyChar.ToString().ToUpper().ToCharArray()[0];
            }
        }

        /// <summary>
        /// Colours the box red while the text is shorter than the minimum and back to the normal
        /// window colour once it is long enough. It uses the same test as the send and save gates.
        /// </summary>
        private void RapidDeploymentStringTextBox_TextChanged(object sender, EventArgs e)
        {
            TextBox tb = sender as TextBox;
            if (CheckRapidDeploymentStringLength(tb.Text))
            {
                tb.BackColor = SystemColors.Window;
            }
            else
            {
                tb.BackColor = Color.Red;
            }
        }

        // CALLBACKS
        private void update_MsgListSendSuccess(object sender, int remainingMessages, string sucessString)
        {
            // The device is taken from the sender rather than SelectedEcb. The selection may have
            // changed during the transmission, which is checked further down.
            Ecb senderInfo = (sender as MessagesListSender)?.TargetDevice as Ecb;
            // When any parameter was reported unsupported, a warning listing the device's
            // unsupported properties replaces the success text.
            if(this._paramNotSupportedEventReceived)
            {
                Interaction.SetStatusWarning(OptionManager.GetOptionFormString("ConfigNotSupported"));
                LordaDexMessageBox.Show(senderInfo?.GetUnsupportedProperties(), 
                                        OptionManager.GetOptionFormString("ConfigNotSupported"),
                                        MessageBoxButtons.OK,
                                        MessageBoxIcon.Warning,
                                        MessageBoxDefaultButton.Button1,
                                        (MessageBoxOptions)0);
            }
            else
            {
                Interaction.SetStatusSuccess(sucessString);
            }
            this._paramNotSupportedEventReceived = false;
            if (senderInfo != null)
            {
                // Update overview 
                senderInfo.InvokeDisplaystringChanged(senderInfo);
                // Ends the busy state set by GetDeviceInfo and marks the device's settings as
                // unchanged.
                senderInfo.IsBusy = false;
                senderInfo.EcbSettingsChanged = false;
                // The form refresh and button re-enable happen only when the finished device is
                // still the one shown.
                if(senderInfo == SelectedEcb)
                {
                    // Same order as in the SelectedDevice setter: support statuses first, then the
                    // rules that depend on the radio choices.
                    Invoker.Gui(this, (Action)(() =>
                    {
                        // Update DevicePropertyStatus
                        this.EnableDeviceProperties();
                        // Refresh Enabled state for tappressure
                        this.EnableEcbSettingsForm();
                    }));
                    this.GetOptionsForm().EnableCommunicationButtons(true);
                }
            }
        }
        /// <summary>
        /// Ends a send or read with a failure status. It clears the unsupported flag and the busy
        /// state and always re-enables the buttons, whether or not the device is still selected.
        /// </summary>
        private void update_MsgListSendFail(object sender, int nrOfSentMessages, string failString)
        {
            Ecb senderInfo = (sender as MessagesListSender)?.TargetDevice as Ecb;
            Interaction.SetStatusFailed(failString);
            this._paramNotSupportedEventReceived = false;
            if (senderInfo != null)
            {
                senderInfo.IsBusy = false;
            }
            this.GetOptionsForm()?.EnableCommunicationButtons(true);
        }

        /// <summary>
        /// Per-reply progress: shows the number of messages still to send and moves the progress
        /// bar.
        /// </summary>
        private void update_MsgListSendReply(object sender, byte[] receivedData, int remainingMessagesToSend)
        {
            Interaction.SetStatusText(OptionManager.GetOptionFormString("PackagesRemaining") + ": " + (remainingMessagesToSend).ToString());
            Interaction.UpdateProgressbarValuesLeft(remainingMessagesToSend);
        }

        /// <summary>
        /// Same progress update as a normal reply, plus the flag that makes the success callback
        /// warn.
        /// </summary>
        private void update_MsgListSendParamNotSupported(object sender, byte[] receivedData, int remainingMessagesToSend)
        {
            this._paramNotSupportedEventReceived = true;
            Interaction.SetStatusText(OptionManager.GetOptionFormString("PackagesRemaining") + ": " + (remainingMessagesToSend).ToString());
            Interaction.UpdateProgressbarValuesLeft(remainingMessagesToSend);
        }

        /// <summary>
        /// Runs on any property change of the selected device. It refreshes the unbound serial
        /// boxes and reapplies the tap pressure and rapid deployment string rules through
        /// Invoker.Gui, which can reset tap pressure to 0.
        /// </summary>
        private void SelectedEcb_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            DisplaySerialNr();

            Invoker.Gui(this, TapPressureOnOff);
            Invoker.Gui(this, RapidDeploymentStringOnOff);
        }

        /// <summary>
        /// Both checks run only for their side effects and null results: a bad serial byte or a
        /// non-ASCII name shows an error and stops the send. The box order here does not matter
        /// because the bytes are discarded.
        /// </summary>
        private void btnSendConfiguration_Click(object sender, EventArgs e)
        {
            // Device name and serial number are validated here before sending.
            if (null != this.CreateUnitSerialNumber(new RichTextBox[] { tb_serialNr3, tb_serialNr2, tb_serialNr1, tb_serialNr0 }) &&
                null != this.CreatePayloadFromTextBox(tb_deviceName, ""))
            {
                SendConfiguration();
            }
        }

        /// <summary>
        /// Reading overwrites the form, so unsaved changes, or no selected Ecb, require
        /// confirmation first. Declining only sets a cancelled status.
        /// </summary>
        private void btnReadConfiguration_Click(object sender, EventArgs e)
        {
            if (SelectedEcb != null && !SelectedEcb.EcbSettingsChanged)
            {
                GetDeviceInfo();
            }
            else
            {
                if (LordaDexMessageBox.Show(OptionManager.GetOptionFormString("WarningUnsavedChanges"),
                                             OptionManager.GetOptionFormString("SendConfiguration"),
                                             MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.Yes)
                {
                    GetDeviceInfo();
                }
                else
                {
                    Interaction.SetStatusFailed(OptionManager.GetOptionFormString("GetSettingsCanceled"));
                }
            }
        }

        private void btnGenerateConfiguration_Click(object sender, EventArgs e)
        {
            GenerateConfiguration();
        }

        /// <summary>
        /// After a loaded file is sent, asks the target device to read its settings again through
        /// Ecb.GetDeviceInfo, then re-enables the buttons.
        /// </summary>
        private void ConfigurationSuccess(object sender, int remainingMessagesToSend, string sucessString)
        {
            Interaction.SetStatusSuccess(sucessString);
            if (sender is NorbelorListDataSender)
            {
                NorbelorListDataSender tmpSender = sender as NorbelorListDataSender;

                if (tmpSender.TargetDevice != null && tmpSender.TargetDevice is Ecb)
                {
                    (tmpSender.TargetDevice as Ecb).GetDeviceInfo();
                }
            }
            this.GetOptionsForm()?.EnableCommunicationButtons(true);
        }
        /// <summary>
        /// Failure only reports the status and re-enables the buttons; commands already sent are
        /// not undone.
        /// </summary>
        private void ConfigurationFailed(object sender, int nrOfSentMessages, string failString)
        {
            Interaction.SetStatusFailed(failString);
            this.GetOptionsForm()?.EnableCommunicationButtons(true);
        }
    }
}
