/*
 * Edits a Bac device's HUD configuration. There are eight lines, and each has an upper and a lower
 * limit, an enable flag and an Off/On/Flash choice for each of four lamps. Three bound checkboxes
 * cover turn-back, warnings and alarm suppression. Selecting a device binds the checkboxes,
 * colours and enables the group boxes by the device's property support, and unpacks the device's
 * HudSettings bytes into the grid; later PressureUnit, MaxPressure, HudSettings and HardwareType
 * changes keep the form in step. Save packs the grid back into radio messages and sends them
 * through a message-list sender, whose success, failure and reply events update status, progress
 * and the form. Get Settings swaps the normal property handler for one that waits for
 * ConfigurationRead, refills the form and then swaps back, while _isConfiguringGui stops the
 * refill from counting as a user edit.
 */
using CytaDor.Communication;
using CytaDor.Communication.Messages;
using CytaDor.Devices;
using CytaDor.Devices.DeviceProperties;
using CytaDor.Utilities;
using NLog;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Message = CytaDor.Communication.Messages.Message;
using Math = System.Math;

namespace CytaDor.Forms.OptionsFormTabs
{
    public partial class HudSettingsForBac : IGarratixUserControl
    {
        private static Logger logger = LogManager.GetCurrentClassLogger();
        /// <summary>
        /// Maps each HUD-related BacProperties value to the group box holding its controls, so
        /// EnableDeviceProperties can colour and enable each box by the device's support status. It
        /// is filled once in the constructor with four entries.
        /// </summary>
        private Dictionary<BacProperties, BacSettingsFormProperty> _bacHudSettingsFormPropertyDictionary;
        /// <summary>
        /// True while the form is being filled from the device, either during a device switch or
        /// during a settings read. While it is set, BacHudSettings_ControlValueChanged ignores
        /// control events, so loading values does not flag HudSettingsChanged. It is cleared at the
        /// end of the SelectedDevice setter, or when SelectedBac_ConfigurationRead sees the read
        /// finish.
        /// </summary>
        private bool _isConfiguringGui;

        public Bac SelectedBac
        {
            // Null when no device is selected or the selected device is not a Bac, which is why
            // most methods below test it before use.
            get { return SelectedDevice as Bac; }
        }

        public HudSettingsForBac()
        {
            InitializeComponent();
            this.CreateControl();
            _bacHudSettingsFormPropertyDictionary = new Dictionary<BacProperties, BacSettingsFormProperty>();
            // The dictionary must be filled before any device is selected, because the
            // SelectedDevice setter and LoadStrings read it through EnableDeviceProperties.
            CreateBacHudSettingsPropertyDictionary();
            // Hooks every combo box, checkbox and up/down on this control and, recursively, those
            // inside its group boxes, including the top-level default checkbox, so any edit
            // reaches BacHudSettings_ControlValueChanged.
            RegisterControlsChanged(Controls);
            BindingExtensions.FollowBoundSources(showTbInHudCheck, showWarningsInHudCheck, chkNoHudAlarm);
        }

        public override Device SelectedDevice
        {
            set
            {
                // Raised first so that the binding, colouring and value loading below are not
                // counted as user edits by BacHudSettings_ControlValueChanged.
                _isConfiguringGui = true;

                Interaction?.Clear();

                // SelectedBac still returns the previous device here, because base.SelectedDevice
                // has not yet been replaced; its handlers and bindings are detached so it stops
                // driving this form.
                if (SelectedBac != null)
                {
                    SelectedBac.SetSynchronizationContext(null);
                    SelectedBac.PropertyChanged -= SelectedBac_PropertyChanged;
                    // Also removed in case a Get Settings read was still waiting for
                    // ConfigurationRead on the old device, which would otherwise later swap
                    // handlers and clear _isConfiguringGui for it.
                    SelectedBac.PropertyChanged -= SelectedBac_ConfigurationRead;
                    showTbInHudCheck.DataBindings.Clear();
                    showWarningsInHudCheck.DataBindings.Clear();
                    chkNoHudAlarm.DataBindings.Clear();
                }

                base.SelectedDevice = value;

                if (SelectedBac != null)
                {
                    SelectedBac.SetSynchronizationContext(SynchronizationContext.Current);

                    // With OnPropertyChanged, each click writes the new Checked value to the Bac
                    // property at once instead of waiting for the checkbox to lose focus.
                    showTbInHudCheck.DataBindings.Add("Checked", SelectedBac, nameof(SelectedBac.TurnBackInHud), false, DataSourceUpdateMode.OnPropertyChanged);
                    showWarningsInHudCheck.DataBindings.Add("Checked", SelectedBac, nameof(SelectedBac.AlarmInHud), false, DataSourceUpdateMode.OnPropertyChanged);
                    chkNoHudAlarm.DataBindings.Add("Checked", SelectedBac, nameof(SelectedBac.NoHudAlarm), false, DataSourceUpdateMode.OnPropertyChanged);

                    // Colouring runs before the values load. EnableDeviceProperties enables the
                    // HUD group for a supported property, and SetHudValuesToForm may then lock it
                    // again when no line is enabled; the reverse order would leave the grid
                    // editable in default mode.
                    EnableDeviceProperties(SelectedBac);
                    EnableHudServiceSettingsForm(SelectedBac);

                    // Subscribed last, once the form already shows the device's current values, so
                    // no property change is handled for a half-configured form.
                    SelectedBac.PropertyChanged += SelectedBac_PropertyChanged;
                }

                _isConfiguringGui = false;
            }
            get { return base.SelectedDevice; }
        }

        public override void Init(BacMiMDIParent MimdiParent, OptionsFormInteraction ofi)
        {
            base.Init(MimdiParent, ofi);
            // SetupControls also hooks hudSettingsUpDownChange, so the descending-limit rule is
            // enforced only after Init has run.
            SetupControls();
        }

        public override void LoadStrings()
        {
            defaultHudSettingsCheckBox.Text = OptionManager.GetOptionFormString("DefaultSettings");
            hudSettingsGroup.Text = OptionManager.GetOptionFormString("HUDSettings");
            lineNumberLable.Text = OptionManager.GetOptionFormString("LineNumber");
            // Only checkboxes whose names contain "enableHudLineCheck" are relabelled, which picks
            // out the eight per-line enable boxes in the group.
            foreach (Control control in hudSettingsGroup.Controls)
            {
                if (control is CheckBox && control.Name.Contains("enableHudLineCheck"))
                {
                    control.Text = OptionManager.GetOptionFormString("Enable");
                }
            }

            upperLimitLabel.Text = OptionManager.GetOptionFormString("UpperLimit");
            lowerLimitLabel.Text = OptionManager.GetOptionFormString("LowerLimit");
            labelGreen.Text = OptionManager.GetOptionFormString("Green");
            // Both yellow columns share one translated word, with " 1" and " 2" appended.
            labelYellow1.Text = OptionManager.GetOptionFormString("Yellow") + " 1";
            labelYellow2.Text = OptionManager.GetOptionFormString("Yellow") + " 2";
            labelRed.Text = OptionManager.GetOptionFormString("Red");

            showTbInHudCheck.Text = OptionManager.GetOptionFormString("ShowTurnBackInHUD");
            showWarningsInHudCheck.Text = OptionManager.GetOptionFormString("ShowWarningsInHUD");
            saveHudSettingsButton.Text = OptionManager.GetOptionFormString("Save");
            getHudSettingsButton.Text = OptionManager.GetOptionFormString("GetSettings");

            // Refreshes the unit labels and hardware locks for the selected device; this also
            // reloads the grid from the device's HudSettings bytes.
            if (SelectedBac != null)
            {
                EnableDeviceProperties(SelectedBac);
                EnableHudServiceSettingsForm(SelectedBac);
            }

        }
        public override void EnableCommunicationButtons(bool enable)
        {
            Invoker.Gui(this, () =>
            {
                // A busy device overrides the caller's request. Both buttons stay disabled while a
                // save is in progress, because saveHudSettingsButton_Click sets IsBusy before
                // transmitting and only the completion handlers clear it.
                if (SelectedDevice != null && SelectedDevice.IsBusy)
                {
                    enable = false;
                }

                saveHudSettingsButton.Enabled = enable;
                getHudSettingsButton.Enabled = enable;
            });
        }


        private void RegisterControlsChanged(Control.ControlCollection controls)
        {
            // Group boxes are descended into; other container types are not, so controls inside
            // them would not be hooked.
            foreach (Control control in controls)
            {
                if (control is ComboBox)
                {
                    ((ComboBox)control).SelectedIndexChanged += this.BacHudSettings_ControlValueChanged;
                }
                else if (control is CheckBox)
                {
                    ((CheckBox)control).CheckedChanged += this.BacHudSettings_ControlValueChanged;
                }
                else if (control is NumericUpDown)
                {
                    ((NumericUpDown)control).ValueChanged += this.BacHudSettings_ControlValueChanged;
                }
                else if (control is GroupBox)
                {
                    RegisterControlsChanged(control.Controls);
                }
            }
        }

        private void BacHudSettings_ControlValueChanged(object sender, EventArgs e)
        {
            // Nothing is marked until the device's configuration has been read. Edits made while
            // _isConfiguringGui is set count only when the device is reading from a file, so
            // loading a file into the form still flags the HUD settings as changed.
            if (SelectedBac != null && SelectedBac.ConfigurationRead)
            {
                if (!_isConfiguringGui || SelectedBac.IsReadingFromFile)
                {
                    SelectedBac.HudSettingsChanged = true;
                }
            }
        }

        private void CreateBacHudSettingsPropertyDictionary()
        {
            // HudSettings owns the whole line grid, while each of the three checkbox properties
            // owns its own small group box.
            _bacHudSettingsFormPropertyDictionary.Add(BacProperties.HudSettings, new BacSettingsFormProperty(BacProperties.HudSettings, nameof(SelectedBac.HudSettings), hudSettingsGroup));
            _bacHudSettingsFormPropertyDictionary.Add(BacProperties.NoHudAlarm, new BacSettingsFormProperty(BacProperties.NoHudAlarm, nameof(CytaDor.Devices.Bac.NoHudAlarm), grpAlarm));
            _bacHudSettingsFormPropertyDictionary.Add(BacProperties.TurnBackInHud, new BacSettingsFormProperty(BacProperties.TurnBackInHud, nameof(SelectedBac.TurnBackInHud), grpTurnBack));
            _bacHudSettingsFormPropertyDictionary.Add(BacProperties.AlarmInHud, new BacSettingsFormProperty(BacProperties.AlarmInHud, nameof(SelectedBac.AlarmInHud), grpWarnings));
        }

        private void EnableDeviceProperties(Bac bac)
        {
            // Requests for any device other than the selected one are ignored, so a device that is
            // no longer selected never repaints the form.
            if (bac != null && bac == SelectedBac)
            {
                // Enumerates every BacProperties value but acts only on the four mapped ones.
                foreach (BacProperties property in Enum.GetValues(typeof(BacProperties)))
                {
                    if (_bacHudSettingsFormPropertyDictionary.ContainsKey(property))
                    {
                        // A status outside these three cases leaves the box's colour and Enabled
                        // state unchanged.
                        switch (bac.IsDevicePropertySupported(property))
                        {
                            // Uninitialized is shown in crimson but stays editable, matching
                            // DeviceSupportsProperty, which still builds messages for it.
                            case DevicePropertyStatus.Uninitialized:
                                _bacHudSettingsFormPropertyDictionary[property].GroupBoxName.ForeColor = System.Drawing.Color.Crimson;
                                _bacHudSettingsFormPropertyDictionary[property].GroupBoxName.Enabled = true;
                                break;
                            case DevicePropertyStatus.NotSupported:
                                _bacHudSettingsFormPropertyDictionary[property].GroupBoxName.ForeColor = System.Drawing.Color.DarkGray;
                                _bacHudSettingsFormPropertyDictionary[property].GroupBoxName.Enabled = false;
                                break;

                            case DevicePropertyStatus.Supported:
                                _bacHudSettingsFormPropertyDictionary[property].GroupBoxName.ForeColor = System.Drawing.Color.Black;
                                _bacHudSettingsFormPropertyDictionary[property].GroupBoxName.Enabled = true;
                                break;

                        }
                    }
                }
            }
        }

        private void EnableHudServiceSettingsForm(Bac bac)
        {
            if (bac != null && bac == SelectedBac)
            {
                // Values load first, then the unit labels, then the hardware check, which may
                // override the loaded default state and the turn-back checkbox on non-GarraTix
                // hardware.
                SetHudValuesToForm(bac);
                SetHudSettingsPressureLabels(bac);
                CheckDependingCheckBoxesAndRadios();
            }
        }

        /// <summary>
        /// Sets the Up/Down ranges for the HUD settings controls. The limits of the Up/Down boxes is from 0 -> Max
        /// </summary>
        private void SetupControls()
        {

            foreach (Control control in hudSettingsGroup.Controls)
            {
                // Replaces the 65535 maximum set in InitializeComponent with 32767, so every limit
                // fits the UInt16 cast in GenerateConfigurationMessages. An upper value read back
                // above this range falls to 0 in SetHudValuesToForm.
                if (control is NumericUpDown)
                {
                    (control as NumericUpDown).Maximum = 32767;
                    (control as NumericUpDown).Minimum = 0;
                    (control as NumericUpDown).Value = 0;
                    (control as NumericUpDown).ValueChanged += new EventHandler(hudSettingsUpDownChange);
                }
                // Index 0 is "Off" in every lamp box.
                if (control is ComboBox)
                {
                    (control as ComboBox).SelectedIndex = 0;
                }
            }

        }

        ///*------------------------------------------------------------------------------
        /// <summary>    
        /// Function : DeviceSupportsProperty
        /// Summary : Returns true if the given property is supported by the connected device or if its uninitialized
        /// </summary>
        private bool DeviceSupportsProperty(BacProperties property)
        {
            // Uninitialized counts as supported, so messages are still built for a property whose
            // support has not yet been determined.
            return (SelectedBac.IsDevicePropertySupported(property) != DevicePropertyStatus.NotSupported);
        }

        ///*------------------------------------------------------------------------------
        /// <summary>    
        /// Function : GenerateConfigurationMessages
        /// Summary : Adds properties and associated values to messages to be able to send a complete parameter update 
        /// </summary>
        public List<Message> GenerateConfigurationMessages()
        {
            // Builds up to four property messages plus one closing message. For example, a device
            // that does not support NoHudAlarm but supports the other three gets four messages in
            // total.
            List<Message> messages = new List<Message>();

            // HUD Settings
            if (DeviceSupportsProperty(BacProperties.HudSettings))
            {
                var settingsMessage = new RadioTxMessage(selectedDevice as IMiwiUnit);
                settingsMessage.AddByte(0x12); //Write BAC settings. 
                settingsMessage.AddByte(0x38);//Offset for BAC settings
                settingsMessage.AddByte(0x7);//grupp (HUD Settings)
                settingsMessage.AddByte(8);//ID
                for (int i = 1; i <= 8; i++)//Contains 6 bytes for each property. 
                {
                    // These stay 0 if no control with the expected name is found, so a missing
                    // control sends zeros for its field.
                    UInt16 upperValue = 0;
                    UInt16 lowerValue = 0;
                    byte limits = 0;
                    byte hudLines = 0;
                    foreach (Control control in hudSettingsGroup.Controls)
                    {
                        if (control is ComboBox)
                        {
                            // The low nibble holds On: green 0x08, yellow 1 0x04, yellow 2 0x02,
                            // red 0x01. Flash sets the same bit plus the bit four places higher
                            // (0x80, 0x40, 0x20, 0x10). Green Flash with red On gives 0x88 | 0x01
                            // = 0x89. Text other than "On" or "Flash" leaves the lamp's bits
                            // clear.
                            if (control.Name.CompareTo("greenCombo" + i) == 0)
                            {
                                switch (((ComboBox)control).Text)
                                {
                                    case "Off":
                                        break;
                                    case "On":
                                        limits |= 0x08;
                                        break;
                                    case "Flash":
                                        limits |= 0x88;
                                        break;
                                }
                            }
                            if (control.Name.CompareTo("yellow1Combo" + i) == 0)
                            {
                                switch (((ComboBox)control).Text)
                                {
                                    case "Off":
                                        break;
                                    case "On":
                                        limits |= 0x04;
                                        break;
                                    case "Flash":
                                        limits |= 0x44;
                                        break;
                                }
                            }
                            if (control.Name.CompareTo("yellow2Combo" + i) == 0)
                            {
                                switch (((ComboBox)control).Text)
                                {
                                    case "Off":
                                        break;
                                    case "On":
                                        limits |= 0x02;
                                        break;
                                    case "Flash":
                                        limits |= 0x22;
                                        break;
                                }
                            }
                            if (control.Name.CompareTo("redCombo" + i) == 0)
                            {
                                switch (((ComboBox)control).Text)
                                {
                                    case "Off":
                                        break;
                                    case "On":
                                        limits |= 0x01;
                                        break;
                                    case "Flash":
                                        limits |= 0x11;
                                        break;
                                }
                            }
                        }
                        // A checked enable box sets the line's flag byte to 1; otherwise it stays
                        // 0.
                        if (control is CheckBox && control.Name.CompareTo("enableHudLineCheck" + i) == 0 && ((CheckBox)control).Checked)
                        {
                            hudLines = 1;
                        }
                        if (control is NumericUpDown)
                        {
                            // The 0..32767 range set by SetupControls keeps every value inside
                            // UInt16.
                            if (control.Name.CompareTo("upperHudUpDown" + i) == 0) { upperValue = (UInt16)((NumericUpDown)control).Value; }
                            if (control.Name.CompareTo("lowerHudUpDown" + i) == 0) { lowerValue = (UInt16)((NumericUpDown)control).Value; }
                        }
                    }
                    // Each limit is sent low byte first. An upper value of 1000 (0x03E8) sends
                    // 0xE8 and then 0x03.
                    settingsMessage.AddByte((byte)((upperValue & 0x00FF)));
                    settingsMessage.AddByte((byte)((upperValue & 0xFF00) >> 8));
                    settingsMessage.AddByte((byte)((lowerValue & 0x00FF)));
                    settingsMessage.AddByte((byte)((lowerValue & 0xFF00) >> 8));
                    settingsMessage.AddByte(limits);
                    settingsMessage.AddByte(hudLines);
                }
                messages.Add(settingsMessage);
            }

            //HUD Turn Back Enabled
            if (DeviceSupportsProperty(BacProperties.TurnBackInHud))
            {
                // Same four-byte header with ID 15, followed by one byte: 1 if the turn-back
                // checkbox is checked, else 0.
                var tbeMessage = new RadioTxMessage(selectedDevice as IMiwiUnit);
                tbeMessage.AddByte(0x12); //Write BAC settings. 
                tbeMessage.AddByte(0x38);//Offset for BAC settings
                tbeMessage.AddByte(0x7);//grupp (HUD Settings)
                tbeMessage.AddByte(15);//ID
                if (showTbInHudCheck.Checked)
                {
                    tbeMessage.AddByte(1);
                }
                else
                {
                    tbeMessage.AddByte(0);
                }
                messages.Add(tbeMessage);
            }
            //Alarm in HUD 
            if (DeviceSupportsProperty(BacProperties.AlarmInHud))
            {
                // ID 14, followed by one byte: 1 if the warnings checkbox is checked, else 0.
                var aihMessage = new RadioTxMessage(selectedDevice as IMiwiUnit);
                aihMessage.AddByte(0x12); //Write BAC settings. 
                aihMessage.AddByte(0x38);//Offset for BAC settings
                aihMessage.AddByte(0x7);//grupp (HUD Settings)
                aihMessage.AddByte(14);//ID
                if (showWarningsInHudCheck.Checked)
                {
                    aihMessage.AddByte(1);
                }
                else
                {
                    aihMessage.AddByte(0);
                }
                messages.Add(aihMessage);
            }

            // No HUD Alarm
            if (DeviceSupportsProperty(BacProperties.NoHudAlarm))
            {
                var nhamsg = new RadioTxMessage(selectedDevice as IMiwiUnit);
                nhamsg.AddByte(0x12); //Write BAC settings. 
                nhamsg.AddByte(0x38);//Offset for BAC settings
                nhamsg.AddByte(0x7);//Grupp (HUD Settings)
                nhamsg.AddByte(54);//ID
                // Convert.ToByte on a bool gives 1 for true and 0 for false, the same encoding as
                // the two messages above.
                nhamsg.AddByte(Convert.ToByte(chkNoHudAlarm.Checked));
                messages.Add(nhamsg);
            }

            // Added on every call, whatever the property support, as the last message in the list.
            // It carries the header with ID 24 and no value byte.
            var activeMessage = new RadioTxMessage(selectedDevice as IMiwiUnit);
            activeMessage.AddByte(0x12); //Write BAC settings. 
            activeMessage.AddByte(0x38);//Offset for BAC settings
            activeMessage.AddByte(0x7);//Grupp (HUD Settings)
            activeMessage.AddByte(24);//ID
            messages.Add(activeMessage);

            return messages;
        }

        public void SetHudValuesToForm(Bac bac)
        {
            if (bac != null && bac == SelectedBac)
            {
                // Detached so that setting the default box below does not run
                // defaultHudSettingsCheckBox_CheckedChanged, which would zero the grid just
                // loaded. The finally block reattaches it even if loading throws.
                this.defaultHudSettingsCheckBox.CheckedChanged -= new System.EventHandler(this.defaultHudSettingsCheckBox_CheckedChanged);
                try
                {
                    // Counts lines whose enable flag is set; zero enabled lines puts the form into
                    // default mode.
                    byte check = 0;
                    for (int i = 1; i <= 8; i++)
                    {
                        byte[] hudSettingsByteArray = new byte[6];
                        Array.Copy(bac.HudSettings, (i - 1) * 6, hudSettingsByteArray, 0, hudSettingsByteArray.Length);

                        // Rebuilds the low-byte-first pair written by
                        // GenerateConfigurationMessages: bytes 0xE8 and 0x03 give 0x03E8, which is
                        // 1000.
                        UInt16 upperValue = (UInt16)((hudSettingsByteArray[1] << 8) | (hudSettingsByteArray[0]));
                        UInt16 lowerValue = (UInt16)((hudSettingsByteArray[3] << 8) | (hudSettingsByteArray[2]));
                        byte limits = (hudSettingsByteArray[4]);
                        byte hudLines = (hudSettingsByteArray[5]);

                        // Each Value assignment to an up/down below fires hudSettingsUpDownChange.
                        // As lines load from 1 to 8, a value that breaks the descending order with
                        // an earlier line is therefore pulled down.
                        foreach (Control ctrl in this.hudSettingsGroup.Controls)
                        {
                            string ctrlName = ctrl.Name;
                            // ComboBoxes

                            if (ctrl is ComboBox)
                            {
                                // Green lim
                                if (ctrlName.CompareTo("greenCombo" + i) == 0)
                                {
                                    // The flash bit is tested before the on bit, so a lamp shows
                                    // Flash whenever its high-nibble bit is set, even if the on
                                    // bit is clear. For limits 0x89, green is Flash, both yellows
                                    // are Off and red is On.
                                    if ((limits & 0x80) > 0)
                                    {
                                        this.Invoke((MethodInvoker)delegate { ((ComboBox)ctrl).SelectedIndex = 2; });//Flash
                                    }
                                    else if ((limits & 0x08) > 0)
                                    {
                                        this.Invoke((MethodInvoker)delegate { ((ComboBox)ctrl).SelectedIndex = 1; });//On
                                    }
                                    else
                                    {
                                        this.Invoke((MethodInvoker)delegate { ((ComboBox)ctrl).SelectedIndex = 0; });//Off
                                    }
                                }
                                // Yellow1 lim
                                if (ctrlName.CompareTo("yellow1Combo" + i) == 0)
                                {
                                    if ((limits & 0x40) > 0)
                                    {
                                        this.Invoke((MethodInvoker)delegate { ((ComboBox)ctrl).SelectedIndex = 2; });//Flash
                                    }
                                    else if ((limits & 0x04) > 0)
                                    {
                                        this.Invoke((MethodInvoker)delegate { ((ComboBox)ctrl).SelectedIndex = 1; });//On
                                    }
                                    else
                                    {
                                        this.Invoke((MethodInvoker)delegate { ((ComboBox)ctrl).SelectedIndex = 0; });//Off
                                    }
                                }
                                // Yellow2 lim
                                if (ctrlName.CompareTo("yellow2Combo" + i) == 0)
                                {
                                    if ((limits & 0x20) > 0)
                                    {
                                        this.Invoke((MethodInvoker)delegate { ((ComboBox)ctrl).SelectedIndex = 2; });// Flash
                                    }
                                    else if ((limits & 0x02) > 0)
                                    {
                                        this.Invoke((MethodInvoker)delegate { ((ComboBox)ctrl).SelectedIndex = 1; });//On
                                    }
                                    else
                                    {
                                        this.Invoke((MethodInvoker)delegate { ((ComboBox)ctrl).SelectedIndex = 0; });//Off
                                    }
                                }
                                // Red lim
                                if (ctrlName.CompareTo("redCombo" + i) == 0)
                                {
                                    if ((limits & 0x10) > 0)
                                    {
                                        this.Invoke((MethodInvoker)delegate { ((ComboBox)ctrl).SelectedIndex = 2; });//Flash
                                    }
                                    else if ((limits & 0x01) > 0)
                                    {
                                        this.Invoke((MethodInvoker)delegate { ((ComboBox)ctrl).SelectedIndex = 1; });//On
                                    }
                                    else
                                    {
                                        this.Invoke((MethodInvoker)delegate { ((ComboBox)ctrl).SelectedIndex = 0; });//Off
                                    }
                                }
                            }

                            // Checkboxes
                            if (ctrl is CheckBox && ctrlName.CompareTo("enableHudLineCheck" + i) == 0)
                            {
                                // Any nonzero flag byte counts as enabled, not only 1.
                                if (hudLines > 0)
                                {
                                    this.Invoke((MethodInvoker)delegate { ((CheckBox)ctrl).Checked = true; });
                                    check += 1;
                                }
                                else
                                {
                                    this.Invoke((MethodInvoker)delegate { ((CheckBox)ctrl).Checked = false; });
                                }
                            }
                            // Values
                            if (ctrl is NumericUpDown)
                            {
                                if (ctrlName.CompareTo("upperHudUpDown" + i) == 0)
                                {
                                    var numeric = (NumericUpDown)ctrl;
                                    // An upper value outside the box's range is replaced by the
                                    // minimum, 0, whereas the lower value below is clamped to the
                                    // nearer bound. A stored 40000 gives upper 0 but lower 32767.
                                    if (upperValue < numeric.Minimum || upperValue > numeric.Maximum)
                                    {
                                        Invoker.Gui(numeric, () => { numeric.Value = numeric.Minimum; });
                                    }
                                    else
                                    {
                                        Invoker.Gui(numeric, () => { numeric.Value = upperValue; });
                                    }
                                }
                                if (ctrlName.CompareTo("lowerHudUpDown" + i) == 0)
                                {
                                    this.Invoke((MethodInvoker)delegate 
                                    {
                                    var numeric = (NumericUpDown)ctrl;
                                    numeric.Value = Math.Min(Math.Max((decimal)lowerValue, numeric.Minimum), numeric.Maximum);
                                    });
                                }
                            }

                        }
                    }
                    // With no enabled line, the default box is checked and the grid is locked.
                    // Because the handler is detached, the loaded values are not zeroed.
                    if (check == 0)
                    {
                        Invoker.Gui(this, () => 
                    {
                        defaultHudSettingsCheckBox.Checked = true;
                        hudSettingsGroup.Enabled = false;
                    });
                }
                else
                {
                        Invoker.Gui(this, () =>
                        {
                            defaultHudSettingsCheckBox.Checked = false;
                            hudSettingsGroup.Enabled = true;  
                        });
                    }

                }
                catch (Exception e)
                {
                    // Shows the exception to the user and logs it; controls already set before the
                    // failure keep their new values.
                    LordaDexMessageBox.Show(e.Message + Environment.NewLine + e.StackTrace, true);
                    logger.Error("Exception handled at SetHudValuesToForm");
                    logger.Error(e);
                }
                finally
                {
                    this.defaultHudSettingsCheckBox.CheckedChanged += new System.EventHandler(this.defaultHudSettingsCheckBox_CheckedChanged);
                }
            }

        }

        public void SetHudSettingsPressureLabels(Bac bac)
        {
            if (bac != null && bac == SelectedBac)
            {
                foreach (var c in this.hudSettingsGroup.Controls)
                {
                    // All sixteen unit labels, beside both the upper and lower boxes, get the
                    // currently selected pressure unit text; the bac argument only guards against
                    // a device that is no longer selected.
                    if (c is Label lbl && lbl.Name.Contains("lblHudSettingsPressure"))
                    {
                        lbl.Text = OptionManager.GetSelectedPressureUnit();
                    }
                }
            }
        }

        private void defaultHudSettingsCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            Invoker.Gui(this, () =>
            {
                // Checking the box zeroes every limit, sets every lamp to Off, clears every enable
                // box in the group and locks it. Unchecking only unlocks the group, so the zeroed
                // values remain until edited or read again.
                if (defaultHudSettingsCheckBox.Checked)
                {
                    // Only hudSettingsGroup's own controls are reset; the turn-back, warning and
                    // alarm checkboxes sit in other group boxes and are untouched.
                    foreach (var control in hudSettingsGroup.Controls)
                    {
                        if (control is NumericUpDown)
                        {
                            ((NumericUpDown)control).Value = 0;
                        }
                        if (control is ComboBox)
                        {
                            ((ComboBox)control).SelectedIndex = 0;
                        }
                        if (control is CheckBox)
                        {
                            ((CheckBox)control).Checked = false;
                        }
                    }
                    hudSettingsGroup.Enabled = false;
                }
                else
                {
                    hudSettingsGroup.Enabled = true;
                }
            });
        }

        private void hudSettingsUpDownChange(object sender, EventArgs e)
        {
            // Keeps all limits in one descending chain, upper1 ≥ lower1 ≥ upper2 ≥ lower2 ≥ … ≥
            // upper8 ≥ lower8. It walks the pairs top to bottom and lowers any value that exceeds
            // its predecessor to that predecessor. With upper1 500, lower1 600 and upper2 700,
            // lower1 becomes 500 and then upper2 becomes 500. Raising a later box above its
            // predecessor is pulled straight back, so only earlier boxes can push later ones down.
            if (lowerHudUpDown1.Value > upperHudUpDown1.Value)
            {
                // Both branches set the value to the bound; the else branch covers a bound of 0.
                // Each assignment fires ValueChanged again and re-enters this handler.
                if (upperHudUpDown1.Value > 0)
                {
                    lowerHudUpDown1.Value = upperHudUpDown1.Value;
                }
                else
                {
                    lowerHudUpDown1.Value = 0;
                }
            }
            if (upperHudUpDown2.Value > lowerHudUpDown1.Value)
            {
                if (lowerHudUpDown1.Value > 0)
                {
                    upperHudUpDown2.Value = lowerHudUpDown1.Value;
                }
                else
                {
                    upperHudUpDown2.Value = 0;
                }
            }
            if (lowerHudUpDown2.Value > upperHudUpDown2.Value)
            {
                if (upperHudUpDown2.Value > 0)
                {
                    lowerHudUpDown2.Value = upperHudUpDown2.Value;
                }
                else
                {
                    lowerHudUpDown2.Value = 0;
                }
            }
            if (upperHudUpDown3.Value > lowerHudUpDown2.Value)
            {
                if (lowerHudUpDown2.Value > 0)
                {
                    upperHudUpDown3.Value = lowerHudUpDown2.Value;
                }
                else
                {
                    upperHudUpDown3.Value = 0;
                }
            }
            if (lowerHudUpDown3.Value > upperHudUpDown3.Value)
            {
                if (upperHudUpDown3.Value > 0)
                {
                    lowerHudUpDown3.Value = upperHudUpDown3.Value;
                }
                else
                {
                    lowerHudUpDown3.Value = 0;
                }
            }
            if (upperHudUpDown4.Value > lowerHudUpDown3.Value)
            {
                if (lowerHudUpDown3.Value > 0)
                {
                    upperHudUpDown4.Value = lowerHudUpDown3.Value;
                }
                else
                {
                    upperHudUpDown4.Value = 0;
                }
            }
            if (lowerHudUpDown4.Value > upperHudUpDown4.Value)
            {
                if (upperHudUpDown4.Value > 0)
                {
                    lowerHudUpDown4.Value = upperHudUpDown4.Value;
                }
                else
                {
                    lowerHudUpDown4.Value = 0;
                }
            }
            if (upperHudUpDown5.Value > lowerHudUpDown4.Value)
            {
                if (lowerHudUpDown4.Value > 0)
                {
                    upperHudUpDown5.Value = lowerHudUpDown4.Value;
                }
                else
                {
                    upperHudUpDown5.Value = 0;
                }
            }
            if (lowerHudUpDown5.Value > upperHudUpDown5.Value)
            {
                if (upperHudUpDown5.Value > 0)
                {
                    lowerHudUpDown5.Value = upperHudUpDown5.Value;
                }
                else
                {
                    lowerHudUpDown5.Value = 0;
                }
            }
            if (upperHudUpDown6.Value > lowerHudUpDown5.Value)
            {
                if (lowerHudUpDown5.Value > 0)
                {
                    upperHudUpDown6.Value = lowerHudUpDown5.Value;
                }
                else
                {
                    upperHudUpDown6.Value = 0;
                }
            }
            if (lowerHudUpDown6.Value > upperHudUpDown6.Value)
            {
                if (upperHudUpDown6.Value > 0)
                {
                    lowerHudUpDown6.Value = upperHudUpDown6.Value;
                }
                else
                {
                    lowerHudUpDown6.Value = 0;
                }
            }
            if (upperHudUpDown7.Value > lowerHudUpDown6.Value)
            {
                if (lowerHudUpDown6.Value > 0)
                {
                    upperHudUpDown7.Value = lowerHudUpDown6.Value;
                }
                else
                {
                    upperHudUpDown7.Value = 0;
                }
            }
            if (lowerHudUpDown7.Value > upperHudUpDown7.Value)
            {
                if (upperHudUpDown7.Value > 0)
                {
                    lowerHudUpDown7.Value = upperHudUpDown7.Value;
                }
                else
                {
                    lowerHudUpDown7.Value = 0;
                }
            }
            if (upperHudUpDown8.Value > lowerHudUpDown7.Value)
            {
                if (lowerHudUpDown7.Value > 0)
                {
                    upperHudUpDown8.Value = lowerHudUpDown7.Value;
                }
                else
                {
                    upperHudUpDown8.Value = 0;
                }
            }
            if (lowerHudUpDown8.Value > upperHudUpDown8.Value)
            {
                if (upperHudUpDown8.Value > 0)
                {
                    lowerHudUpDown8.Value = upperHudUpDown8.Value;
                }
                else
                {
                    lowerHudUpDown8.Value = 0;
                }
            }
        }


        private void getHudSettingsButton_Click(object sender, EventArgs e)
        {
            // When the device reports it can get settings, the read starts straight away.
            // Otherwise the user must confirm a warning about unsaved changes, with the text from
            // GetMessageForAffectedTabsChanged appended.
            if (SelectedBac != null && SelectedBac.CanGetSettings)
            {
                GetSettings();
                return;
            }

            if (LordaDexMessageBox.Show(OptionManager.GetOptionFormString("WarningUnsavedChanges") + SelectedBac?.GetMessageForAffectedTabsChanged(), OptionManager.GetOptionFormString("GetSettings"), MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.Yes)
            {
                GetSettings();
            }
            else
            {
                // Declining leaves the form unchanged and reports the cancellation as a failed
                // status.
                Interaction.SetStatusFailed(OptionManager.GetOptionFormString("GetSettingsCanceled"));
            }
        }

        private void GetSettings()
        {
            if (SelectedBac == null)
                return;
            // Held true until SelectedBac_ConfigurationRead sees the read complete, so values
            // arriving during the read do not mark the HUD settings as changed.
            _isConfiguringGui = true;
            GetOptionsForm().EnableCommunicationButtons(false);
            // For the length of the read, the normal handler is swapped for
            // SelectedBac_ConfigurationRead, which reverses the swap once ConfigurationRead turns
            // true.
            SelectedBac.PropertyChanged -= SelectedBac_PropertyChanged;
            SelectedBac.PropertyChanged += SelectedBac_ConfigurationRead;
            Interaction.SetStatusText(OptionManager.GetApplicationMessageString("RequestingFactorySettings"));
            SelectedBac?.GetAllSettings();
            // Read after GetAllSettings so the progress bar starts from the number of queued
            // requests.
            Interaction.SetProgressBarStartValues(SelectedBac.RemainingMessagestoSend);
        }

        private void CheckDependingCheckBoxesAndRadios()
        {
            Action updateGuiControls = () =>
            {
                // Only GarraTix hardware may edit the line grid or turn-back display. Other
                // hardware is forced to defaults with turn-back off, and both controls are locked.
                if (SelectedBac.HardwareType != BAC_HW_ID.GarraTix)
                {
                    // Setting Checked here fires defaultHudSettingsCheckBox_CheckedChanged, which
                    // zeroes and locks the grid. The checkbox is then disabled so the user cannot
                    // leave default mode.
                    if (!defaultHudSettingsCheckBox.Checked)
                    {
                        defaultHudSettingsCheckBox.Checked = true;
                    }
                    defaultHudSettingsCheckBox.Enabled = false;
                    if (showTbInHudCheck.Checked)
                    {
                        // Through the OnPropertyChanged binding, this also clears the device's
                        // TurnBackInHud.
                        showTbInHudCheck.Checked = false;
                    }
                    showTbInHudCheck.Enabled = false;
                }
                else
                {
                    defaultHudSettingsCheckBox.Enabled = true;
                    showTbInHudCheck.Enabled = true;
                }
            };

            Invoker.Gui(this, updateGuiControls);
        }

        private void SelectedBac_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            if (sender != null && sender is Bac && sender == SelectedBac)
            {
                var bac = sender as Bac;
                // A unit or maximum pressure change only relabels the unit labels. A HudSettings
                // change reloads the whole grid and reapplies the hardware rules, and a
                // HardwareType change reapplies only the GarraTix lock. GrayOutDevice and
                // ConfigurationReadError produce no action here.
                if (e.PropertyName == nameof(bac.PressureUnit) || e.PropertyName == nameof(bac.MaxPressure))
                {
                    SetHudSettingsPressureLabels(bac);
                }
                else if (e.PropertyName == nameof(bac.GrayOutDevice) ||
                        e.PropertyName == nameof(bac.ConfigurationReadError))
                {
                }
                else if (e.PropertyName == nameof(bac.HudSettings))
                {
                    EnableHudServiceSettingsForm(bac);
                }
                else if (e.PropertyName == nameof(bac.HardwareType))
                {
                    CheckDependingCheckBoxesAndRadios();
                }
            }
        }

        private void saveHudSettingsButton_Click(object sender, EventArgs e)
        {
            if (SelectedBac == null)
                return;
            // Messages are built from the current controls and passed to the device's
            // UpdateSettings before transmission begins.
            var settingsMessages
 = GenerateConfigurationMessages();
            (selectedDevice as Bac).UpdateSettings(settingsMessages);
            var settingsSender = new Communication.MessageListSender.BacMessageListDataSender(selectedDevice, settingsMessages, OptionManager.GetApplicationMessageString("FailedToUploadHUDSettings"), OptionManager.GetApplicationMessageString("HUDSettingsUploadCompleted"));
            // All three handlers are attached before StartTransmission so no sender event is
            // missed; each completion handler detaches them again.
            settingsSender.MsgListSendFail += SettingsDataSender_MsgListSendFail;
            settingsSender.MsgListSendSuccess += SettingsDataSender_MsgListSendSuccess;
            settingsSender.MsgListSendReply += SettingsDataSender_Reply;
            GetOptionsForm().EnableCommunicationButtons(false);
            Interaction.SetStatusText(OptionManager.GetApplicationMessageString("SendingHUDSettings"));
            Interaction.SetProgressBarStartValues(settingsMessages.Count);
            // IsBusy keeps EnableCommunicationButtons from re-enabling Save and Get Settings until
            // a completion handler clears it.
            SelectedBac.IsBusy = true;
            settingsSender.StartTransmission();
        }

        private void SettingsDataSender_MsgListSendSuccess(object sender, int nrOfSentMessages, string successText)
        {
            Bac selectedBac = null;
            if (sender is Communication.MessageListSender.BacMessageListDataSender)
            {
                var dataSender = sender as Communication.MessageListSender.BacMessageListDataSender;
                dataSender.MsgListSendFail -= SettingsDataSender_MsgListSendFail;
                dataSender.MsgListSendSuccess -= SettingsDataSender_MsgListSendSuccess;
                dataSender.MsgListSendReply -= SettingsDataSender_Reply;

                // The device is taken from the sender rather than from SelectedBac, because
                // another device may have been selected during sending; the sending device's flags
                // are reset either way.
                if (dataSender.TargetDevice != null && dataSender.TargetDevice is Bac)
                {
                    selectedBac = dataSender.TargetDevice as Bac;
                    // Only success clears HudSettingsChanged; the failure handler leaves it set,
                    // so the edits still count as unsaved.
                    selectedBac.HudSettingsChanged = false;
                    selectedBac.IsBusy = false;
                }
            }

            Interaction.SetStatusSuccess(successText);

            // The form is refreshed and the buttons re-enabled only if the sending device is still
            // the selected one.
            if (selectedBac != null && selectedBac == SelectedBac)
            {
                Invoker.Gui(this, () => 
                {
                    EnableDeviceProperties(selectedBac);
                    SetHudValuesToForm(selectedBac);
                });
                GetOptionsForm().EnableCommunicationButtons(true);
            }
        }

        private void SettingsDataSender_MsgListSendFail(object sender, int nrOfSentMessages, string failureText)
        {
            Bac selectedBac = null;
            if (sender is Communication.MessageListSender.BacMessageListDataSender)
            {
                var dataSender = sender as Communication.MessageListSender.BacMessageListDataSender;
                dataSender.MsgListSendFail -= SettingsDataSender_MsgListSendFail;
                dataSender.MsgListSendSuccess -= SettingsDataSender_MsgListSendSuccess;
                dataSender.MsgListSendReply -= SettingsDataSender_Reply;
                if (dataSender.TargetDevice != null && dataSender.TargetDevice is Bac)
                {
                    selectedBac = dataSender.TargetDevice as Bac;
                    // IsBusy is cleared as on success, but HudSettingsChanged is left as it was.
                    selectedBac.IsBusy = false;
                }
            }

            Interaction.SetStatusFailed(failureText);

            if (selectedBac != null && selectedBac == SelectedBac)
            {
                Invoker.Gui(this, () => 
                {
                    EnableDeviceProperties(selectedBac);
                    // Reloads the grid from the device's HudSettings bytes, in the same order as
                    // the success path.
                    SetHudValuesToForm(selectedBac);
                });
                GetOptionsForm().EnableCommunicationButtons(true);
            }
        }

        private void SettingsDataSender_Reply(object sender, byte[] receivedData, int remainingMessagesToSend)
        {
            // Each reply advances the progress bar, and its bytes are handed to the target Bac's
            // HandleDeviceRxData, so the device object processes the answer to every message.
            Interaction.UpdateProgressbarValuesLeft(remainingMessagesToSend);

            if (sender is Communication.MessageListSender.BacMessageListDataSender)
            {
                var dataSender = sender as Communication.MessageListSender.BacMessageListDataSender;
                if (dataSender.TargetDevice != null && dataSender.TargetDevice is Bac)
                {
                    (dataSender.TargetDevice as Bac)?.HandleDeviceRxData(receivedData, false);
                }
            }
        }

        private void SelectedBac_ConfigurationRead(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            if (sender != null && sender is Bac)
            {
                var bac = sender as Bac;
                // Only ConfigurationRead and RemainingMessagestoSend are handled; other property
                // changes are ignored while the read runs.
                if (e.PropertyName == nameof(bac.ConfigurationRead))
                {
                    if (bac.ConfigurationRead)
                    {
                        if (bac == SelectedBac)
                        {
                            GetOptionsForm().EnableCommunicationButtons(true);
                        }

                        // Success is reported only when no requests remain outstanding; a read
                        // that completes with messages still queued is reported as failed.
                        if (bac.RemainingMessagestoSend == 0)
                        {
                            Interaction.SetStatusSuccess(OptionManager.GetApplicationMessageString("SettingsRequestCompleted"));
                        }
                        else
                        {
                            Interaction.SetStatusFailed(OptionManager.GetApplicationMessageString("SettingsRequestFailed"));
                        }

                        if (bac == SelectedBac)
                        {
                            EnableHudServiceSettingsForm(bac);
                        }

                        // Restores the normal handler for the device that finished reading,
                        // undoing the swap made in GetSettings.
                        bac.PropertyChanged -= SelectedBac_ConfigurationRead;
                        bac.PropertyChanged += SelectedBac_PropertyChanged;

                        // Cleared only after EnableHudServiceSettingsForm above, so that reload
                        // does not flag HudSettingsChanged.
                        if (bac == SelectedBac)
                        {
                            _isConfiguringGui = false;
                        }
                    }
                }
                else if (e.PropertyName == nameof(bac.RemainingMessagestoSend))
                {
                    Interaction.UpdateProgressbarValuesLeft(bac.RemainingMessagestoSend);
                }
            }
        }
    }
}
