/*
 * Edits a Bac device's user name, team, network ID, repeater numbers and two flags, binds those
 * fields to the selected Bac, and sends or reads them over radio. The SelectedDevice setter moves
 * bindings, the synchronization context and handlers from the old Bac to the new one. Edits raise
 * BacUserSettings_ControlValueChanged, which marks the Bac's user settings as changed. Saving
 * builds messages with GenerateConfigurationMessages and hands them to a BacMessageListDataSender,
 * whose success, failure and reply handlers unsubscribe, clear IsBusy and re-enable the buttons.
 * Reading calls GetAllSettings and waits for ConfigurationRead through PropertyChanged. The shared
 * _isConfiguringGui flag keeps rebinding and reading from counting as user edits.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Windows.Forms;
using System.Drawing;
using NLog;
using CytaDor.Devices;
using CytaDor.Devices.DeviceProperties;
using CytaDor.Communication;
using CytaDor.Communication.MessageListSender;
using CytaDor.Communication.Messages;
using CytaDor.Utilities;
using Message = CytaDor.Communication.Messages.Message;

namespace CytaDor.Forms.OptionsFormTabs
{
    public partial class BacUserSettings : IGarratixUserControl
    {
        /// <summary>
        /// One logger is shared by all instances of this control.
        /// </summary>
        private static Logger logger = LogManager.GetCurrentClassLogger();
        /// <summary>
        /// Maps each of the four properties shown on this tab to its group box and input control;
        /// the setter and EnableDeviceProperties act only on properties found here.
        /// </summary>
        private Dictionary<BacProperties, BacSettingsFormProperty> _bacUserSettingsFormPropertyDictionary;

        /// <summary>
        /// True while bindings are being rebuilt or settings are being read, so value changes
        /// during that time are not treated as user edits.
        /// </summary>
        private bool _isConfiguringGui;

        public BacUserSettings()
        {
            // InitializeComponent must run first, because the dictionary and the handler
            // registration below use the controls it creates.
            InitializeComponent();
            CreateControl();
            _bacUserSettingsFormPropertyDictionary = new Dictionary<BacProperties, BacSettingsFormProperty>();
            CreateBacUserSettingsPropertyDictionary();
            // Hooks the change-tracking handler onto every text box, check box and numeric box,
            // including those nested in group boxes; Init later adds the length and key filters.
            RegisterControlsChanged(Controls);
            BindingExtensions.FollowBoundSources(GetOnlyIdCheckBox, SetUserNameCheckBox);
        }

        /// <summary>
        /// Returns null both when nothing is selected and when the selected device is not a Bac.
        /// </summary>
        public Bac SelectedBac { get { return selectedDevice != null ? selectedDevice as Bac : null; } }

        public override Device SelectedDevice
        {
            get { return selectedDevice; }
            set
            {
                // Set before the old bindings are cleared and the new ones added, because adding a
                // binding pushes Bac values into the controls and would otherwise set
                // UserSettingsChanged.
                _isConfiguringGui = true;
                if (Interaction != null)
                    Interaction.Clear();
                if (SelectedBac != null)
                {
                    // The old Bac loses the synchronization context and the read handler, so an
                    // unfinished read on it no longer updates this tab.
                    SelectedBac.SetSynchronizationContext(null);
                    SelectedBac.PropertyChanged -= SelectedBac_ConfigurationRead;
                    foreach (var bacUserSettingsFormProperty in _bacUserSettingsFormPropertyDictionary)
                        if (bacUserSettingsFormProperty.Value.GroupBoxName is LordaDexGroupBox)
                            (bacUserSettingsFormProperty.Value.GroupBoxName as LordaDexGroupBox)
                                .ClearDataBinding();
                    GetOnlyIdCheckBox.DataBindings.Clear();
                    SetUserNameCheckBox.DataBindings.Clear();
                }
                base.SelectedDevice = value;
                if (SelectedBac != null)
                {
                    // Uses the context of the thread running the setter, normally the UI thread,
                    // so the new Bac can raise its events on it.
                    SelectedBac.SetSynchronizationContext(SynchronizationContext.Current);
                    foreach (var bacUserSettingsFormProperty in _bacUserSettingsFormPropertyDictionary)
                        if (bacUserSettingsFormProperty.Value.GroupBoxName is LordaDexGroupBox)
                            (bacUserSettingsFormProperty.Value.GroupBoxName as LordaDexGroupBox)
                                .DataBind(SelectedBac, bacUserSettingsFormProperty.Value.PropertyName, DataSourceUpdateMode.OnPropertyChanged);

                    // Both check boxes are bound two-way with OnPropertyChanged, so a click writes
                    // GetOnlyId or UsernameNotSetByHud to the Bac at once.
                    GetOnlyIdCheckBox.DataBindings.Add(new Binding("Checked", SelectedBac, "GetOnlyId", false, DataSourceUpdateMode.OnPropertyChanged));
                    SetUserNameCheckBox.DataBindings.Add(new Binding("Checked", SelectedBac, "UsernameNotSetByHud", false, DataSourceUpdateMode.OnPropertyChanged));

                    EnableDeviceProperties(SelectedBac);
                    EnableUserSettingsForm();
                }
                _isConfiguringGui = false;
            }
        }

        public override void Init(BacMiMDIParent MimdiParent, OptionsFormInteraction ofi)
        {
            // Must be called once after construction; without it the user name box never follows
            // its check box and neither text box gets the length colouring or the key filter.
            base.Init(MimdiParent, ofi);
            SetUserNameCheckBox.CheckedChanged += SetUserNameCheckBox_CheckedChanged;
            TeamTextBox.TextChanged += TextBox_TextChanged;
            TeamTextBox.KeyPress += userInfoLine1TextBox_KeyPress;
            userInfoLine1TextBox.TextChanged += TextBox_TextChanged;
            userInfoLine1TextBox.KeyPress += userInfoLine1TextBox_KeyPress;
        }

        public override void LoadStrings()
        {
            // Replaces the designer texts with strings from OptionManager, then refreshes the
            // group-box states, because those depend on the Bac.
            userNameLable.Text = OptionManager.GetOptionFormString("UserName");
            teamLable.Text = OptionManager.GetOptionFormString("Team");
            getUserButton.Text = OptionManager.GetOptionFormString("GetSettings");
            saveUserButton.Text = OptionManager.GetOptionFormString("Save");
            lblNetworkID.Text = OptionManager.GetOptionFormString("NetworkID");
            lblRepeater.Text = OptionManager.GetOptionFormString("Repeater");
            grpTelemetryFields.Text = OptionManager.GetOptionFormString("TelemetryFields");
            SetUserNameCheckBox.Text = OptionManager.GetOptionFormString("SetUserNameCheckBox");
            GetOnlyIdCheckBox.Text = OptionManager.GetOptionFormString("GetOnlyIdCheckBox");
            if (SelectedBac != null)
            {
                EnableDeviceProperties(SelectedBac);
                EnableUserSettingsForm();
            }
        }

        public override void EnableCommunicationButtons(bool enable)
        {
            // A busy selected device forces the buttons off even when enable is true; IsBusy is
            // cleared by the send handlers before they re-enable the buttons.
            Invoker.Gui(this, () =>
            {
                if (SelectedDevice != null)
                    if (SelectedDevice.IsBusy)
                        enable = false;
                saveUserButton.Enabled = enable;
                getUserButton.Enabled = enable;
            });
        }


        #region ControlValueChanged event handling

        /// <summary>
        /// Helper function, recursive. Registers the value changed handler on all text boxes, check boxes and
        /// numeric up/downs, including those inside group boxes.
        /// </summary>
        /// <param name="controls"></param>
        private void RegisterControlsChanged(Control.ControlCollection controls)
        {
            // A NumericUpDown matches before the GroupBox test, so its inner controls are never
            // visited.
            foreach (Control control in controls)
            {
                if (control is TextBox)
                    (control as TextBox).TextChanged += BacUserSettings_ControlValueChanged;
                else if (control is CheckBox)
                    (control as CheckBox).CheckedChanged += BacUserSettings_ControlValueChanged;
                else if (control is NumericUpDown)
                    (control as NumericUpDown).ValueChanged += BacUserSettings_ControlValueChanged;
                else if (control is GroupBox)
                {
                    // Traverse all controls within the GroupBox
                    RegisterControlsChanged(control.Controls);
                }
            }
        }

        /// <summary>
        /// Sets the user settings changed flag when a value changes after the configuration has been read,
        /// unless the GUI is being configured (changes made while reading from file still count).
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BacUserSettings_ControlValueChanged(object sender, EventArgs e)
        {
            // Before the first configuration read nothing is marked. During GUI configuration a
            // change counts only while the Bac is reading from a file.
            if (SelectedBac != null && SelectedBac.ConfigurationRead)
                if (!_isConfiguringGui || SelectedBac.IsReadingFromFile)
                    SelectedBac.UserSettingsChanged = true;
        }
        #endregion

        private void CreateBacUserSettingsPropertyDictionary()
        {
            // Every entry except Repeater names its input control and update mode; the Repeater
            // entry has only its group box.
            this._bacUserSettingsFormPropertyDictionary.Add(BacProperties.User,
                new BacSettingsFormProperty(BacProperties.User, "User", grpUserName, userInfoLine1TextBox, DataSourceUpdateMode.OnPropertyChanged));
            this._bacUserSettingsFormPropertyDictionary.Add(BacProperties.Team,
                new BacSettingsFormProperty(BacProperties.Team, "Team", grpTeam, TeamTextBox, DataSourceUpdateMode.OnPropertyChanged));
            this._bacUserSettingsFormPropertyDictionary.Add(BacProperties.Repeater,
                new BacSettingsFormProperty(BacProperties.Repeater, "Repeater", grpRepeater));
            this._bacUserSettingsFormPropertyDictionary.Add(BacProperties.NetworkId,
                new BacSettingsFormProperty(BacProperties.NetworkId, "NetworkId", grpNetwork, numericUpDownID, DataSourceUpdateMode.OnPropertyChanged));
        }

        private void EnableDeviceProperties(Bac bac)
        {
            // The check against SelectedBac makes calls from late send or read events for a Bac
            // that is no longer selected do nothing.
            if (bac != null && bac == SelectedBac)
            {
                // Walks every enum value but changes only the four in the dictionary. A status
                // other than the three handled leaves the group box as it was.
                foreach (BacProperties bacProperty in Enum.GetValues(typeof(BacProperties)))
                {
                    if (_bacUserSettingsFormPropertyDictionary.ContainsKey(bacProperty))
                    {
                        switch (bac.IsDevicePropertySupported(bacProperty))
                        {
                            case DevicePropertyStatus.Uninitialized:
                                // An uninitialized property stays editable but is shown in
                                // crimson.
                                _bacUserSettingsFormPropertyDictionary[bacProperty].GroupBoxName.ForeColor = Color.Crimson;
                                _bacUserSettingsFormPropertyDictionary[bacProperty].GroupBoxName.Enabled = true;
                                break;
                            case DevicePropertyStatus.NotSupported:
                                _bacUserSettingsFormPropertyDictionary[bacProperty].GroupBoxName.ForeColor = Color.DarkGray;
                                _bacUserSettingsFormPropertyDictionary[bacProperty].GroupBoxName.Enabled = false;
                                break;
                            case DevicePropertyStatus.Supported:
                                _bacUserSettingsFormPropertyDictionary[bacProperty].GroupBoxName.ForeColor = Color.Black;
                                _bacUserSettingsFormPropertyDictionary[bacProperty].GroupBoxName.Enabled = true;
                                break;
                        }
                    }
                }
            }
        }

        private void EnableUserSettingsForm()
        {

        }

        /// <summary>
        /// Uninitialized counts as supported here; only NotSupported returns false. SelectedBac
        /// must not be null.
        /// </summary>
        private bool DeviceSupportsProperty(BacProperties property)
        {
            if (SelectedBac.IsDevicePropertySupported(property) != DevicePropertyStatus.NotSupported)
                return true;
            return false;
        }

        /// <summary>
        /// Always returns two messages: first the combined user, team and parameter block, then the
        /// set-user-name flag. The header bytes of each are written as they stand.
        /// </summary>
        public List<Message> GenerateConfigurationMessages(bool includeUsername)
        {
            var returnMessageList = new List<Message>();

            // Trimming comes first, so the length check and the padding below both use the trimmed
            // text, and the text boxes show the trimmed value afterwards.
            TrimTextBoxesText();

            // Text longer than 16 characters only triggers the cropped-text notice; the loop below
            // copies just the first 16 characters.
            if (! CheckTextBoxTextLength(userInfoLine1TextBox) || ! CheckTextBoxTextLength(TeamTextBox))
                LordaDexMessageBox.Show(OptionManager.GetOptionFormString("UserTextCropped"), false);

            var bytesUserData = new byte[16];
            var bytesTeamData = new byte[16];
            var userParameters = new byte[7];

            // Each field is filled to exactly 16 bytes, padded with 0x20 (ASCII space). For
            // example, "Alice" gives its 5 characters followed by 11 spaces. Each char is cast to
            // byte, so only its low 8 bits are kept.
            for (var i = 0; i < 16; i++)
            {
                // Username
                if (DeviceSupportsProperty(BacProperties.User) && userInfoLine1TextBox.Enabled && includeUsername)
                {
                    // The user name is sent only if the property is supported, the box is enabled
                    // (it follows SetUserNameCheckBox) and includeUsername is true; otherwise 16
                    // spaces are sent.
                    if (userInfoLine1TextBox.Text.Length > i)
                        bytesUserData[i] = (byte)userInfoLine1TextBox.Text[i];
                    else
                        bytesUserData[i] = 0x20;
                }
                else
                    bytesUserData[i] = 0x20;

                // Team
                if (DeviceSupportsProperty(BacProperties.Team))
                {
                    if (TeamTextBox.Text.Length > i)
                        bytesTeamData[i] = (byte)TeamTextBox.Text[i];
                    else
                        bytesTeamData[i] = 0x20;
                }
                else
                    bytesTeamData[i] = 0x20;
            }

            // ENIG network ID
            if (DeviceSupportsProperty(BacProperties.NetworkId) && DeviceSupportsProperty(BacProperties.Repeater))
            {
                // The designer limits these boxes to 0–99, so each value fits in one byte. Byte 5
                // is always zero and byte 6 carries the GetOnlyId check box as 1 or 0.
                userParameters[0] = (byte)numericUpDownID.Value;
                userParameters[1] = (byte)numericUpDownR1.Value;
                userParameters[2] = (byte)numericUpDownR2.Value;
                userParameters[3] = (byte)numericUpDownR3.Value;
                userParameters[4] = (byte)numericUpDownR4.Value;
                userParameters[5] = 0x00;
                if(GetOnlyIdCheckBox.Checked)
                    userParameters[6] = 1;
                else
                    userParameters[6] = 0;
            }
            else
            {
                // If either NetworkId or Repeater is unsupported, all 7 parameter bytes are spaces
                // instead of values.
                for (int i = 0; i < 7; i++)
                    userParameters[i] = 0x20;
            }

            // ALL USER SETTINGS
            RadioTxMessage tempRadioMessageUserSettings = new RadioTxMessage(SelectedBac);
            tempRadioMessageUserSettings.AddByte(0x12);
            tempRadioMessageUserSettings.AddByte(0x38);
            tempRadioMessageUserSettings.AddByte(0x07);
            tempRadioMessageUserSettings.AddByte(0x27);

            // The payload order is 16 user bytes, 16 team bytes, then 7 parameter bytes: 39 bytes
            // after the four header bytes.
            tempRadioMessageUserSettings.AddDataArray(bytesUserData); // User data
            tempRadioMessageUserSettings.AddDataArray(bytesTeamData); // Team data
            tempRadioMessageUserSettings.AddDataArray(userParameters); // ENIG network ID

            returnMessageList.Add(tempRadioMessageUserSettings);

            // USER
            tempRadioMessageUserSettings = new RadioTxMessage(SelectedBac);
            tempRadioMessageUserSettings.AddByte(0x12);
            tempRadioMessageUserSettings.AddByte(0x38);
            tempRadioMessageUserSettings.AddByte(0x07);
            tempRadioMessageUserSettings.AddByte(0x43);
            // The second message ends with a single flag byte, 0x01 when SetUserNameCheckBox is
            // checked and 0x00 otherwise.
            if (SetUserNameCheckBox.Checked)
                tempRadioMessageUserSettings.AddByte(0x01);
            else
                tempRadioMessageUserSettings.AddByte(0x00);

            returnMessageList.Add(tempRadioMessageUserSettings);


            return returnMessageList;
        }

        private void TrimTextBoxesText()
        {
            userInfoLine1TextBox.Text = userInfoLine1TextBox.Text.Trim();
            TeamTextBox.Text = TeamTextBox.Text.Trim();
        }

        private bool CheckTextBoxTextLength(TextBox textBox)
        {
            // 16 matches the fixed field width used in GenerateConfigurationMessages.
            if (textBox.Text.Length > 16)
                return false;
            return true;
        }

        private void TextBox_TextChanged(object sender, EventArgs e)
        {
            TextBox textBox = sender as TextBox;
            // A red background warns that the text will be cropped on save; it returns to the
            // window colour once the text is 16 characters or fewer.
            if (CheckTextBoxTextLength(textBox))
                textBox.BackColor = SystemColors.Window;
            else
                textBox.BackColor = Color.Red;
        }

        private void userInfoLine1TextBox_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Marking the key as handled drops it. Whitespace, letters, digits and backspace (8)
            // pass through, and every other typed character is rejected.
            e.Handled = !Char.IsWhiteSpace(e.KeyChar) && !Char.IsLetterOrDigit(e.KeyChar) && e.KeyChar != 8;
        }

        private void SetUserNameCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            // The enabled state also decides whether GenerateConfigurationMessages sends the typed
            // user name or spaces.
            userInfoLine1TextBox.Enabled = SetUserNameCheckBox.Checked;
        }

        private void SettingsDataSender_MsgListSendSuccess(object sender, int nrOfSentMessages, string successText)
        {
            Bac bac = null;
            if (sender is BacMessageListDataSender)
            {
                var dataSender = sender as BacMessageListDataSender;
                // All three handlers are removed so this one-time sender no longer calls back into
                // this control.
                dataSender.MsgListSendFail -= SettingsDataSender_MsgListSendFail;
                dataSender.MsgListSendSuccess -= SettingsDataSender_MsgListSendSuccess;
                dataSender.MsgListSendReply -= SettingsDataSender_Reply;

                if (dataSender.TargetDevice != null && dataSender.TargetDevice is Bac)
                {
                    bac = dataSender.TargetDevice as Bac;
                    // Only a successful send clears UserSettingsChanged; the failure handler
                    // clears IsBusy but leaves the changed flag set.
                    bac.UserSettingsChanged = false;
                    bac.IsBusy = false;
                }
            }
            Interaction.SetStatusSuccess(successText);
            // Status is always reported, but the group boxes and buttons are refreshed only when
            // the Bac that finished is still the selected one.
            if (bac == SelectedBac)
            {
                Invoker.Gui(this, () =>
                {
                    EnableDeviceProperties(bac);
                });
                GetOptionsForm().EnableCommunicationButtons(true);
            }
        }

        private void SettingsDataSender_MsgListSendFail(object sender, int nrOfSentMessages, string failureText)
        {
            Bac bac = null;
            if (sender is BacMessageListDataSender)
            {
                var dataSender = sender as BacMessageListDataSender;
                dataSender.MsgListSendFail -= SettingsDataSender_MsgListSendFail;
                dataSender.MsgListSendSuccess -= SettingsDataSender_MsgListSendSuccess;
                dataSender.MsgListSendReply -= SettingsDataSender_Reply;

                if (dataSender.TargetDevice != null && dataSender.TargetDevice is Bac)
                {
                    bac = dataSender.TargetDevice as Bac;
                    bac.IsBusy = false;
                }
            }
            Interaction.SetStatusFailed(failureText);
            if (bac == SelectedBac)
            {
                Invoker.Gui(this, () =>
                {
                    EnableDeviceProperties(bac);
                });
                GetOptionsForm().EnableCommunicationButtons(true);
            }
        }

        private void SettingsDataSender_Reply(object sender, byte[] receivedData, int remainingMessagesToSend)
        {
            // Each reply updates the progress bar with the remaining message count, and the
            // received bytes are passed to the Bac's own receive handling.
            Interaction.UpdateProgressbarValuesLeft(remainingMessagesToSend);
            if (sender is BacMessageListDataSender)
            {
                var dataSender = sender as BacMessageListDataSender;
                if (dataSender.TargetDevice != null && dataSender.TargetDevice is Bac)
                {
                    var bac = dataSender.TargetDevice as Bac;
                    bac?.HandleDeviceRxData(receivedData, false);
                }
            }
        }

        private void SelectedBac_ConfigurationRead(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            var bac = sender as Bac;
            // Other property names are ignored except RemainingMessagestoSend, which drives the
            // progress bar.
            if (e.PropertyName == "ConfigurationRead")
            {
                // Remove handler as it's being used on another bac as well
                if (bac.ConfigurationRead)
                {
                    if (bac == SelectedBac)
                        GetOptionsForm().EnableCommunicationButtons(true);
                    // A read counts as completed only if no messages remain to be sent when
                    // ConfigurationRead turns true; any remaining count is reported as a failure.
                    if (bac.RemainingMessagestoSend == 0)
                        Interaction.SetStatusSuccess(OptionManager.GetApplicationMessageString("SettingsRequestCompleted"));
                    else
                        Interaction.SetStatusFailed(OptionManager.GetApplicationMessageString("SettingsRequestFailed"));
                    bac.PropertyChanged -= SelectedBac_ConfigurationRead;
                    if (bac == SelectedBac)
                    {
                        EnableDeviceProperties(bac);
                        // Ends the configuring state that GetSettings began, but only for the
                        // selected Bac; the SelectedDevice setter resets it when the selection
                        // changes.
                        _isConfiguringGui = false;
                    }
                }
            }
            else if (e.PropertyName == "RemainingMessagestoSend")
                Interaction.UpdateProgressbarValuesLeft(bac.RemainingMessagestoSend);
        }

        private void saveUserButton_Click(object sender, EventArgs e)
        {
            if (SelectedBac == null)
                return;
            // Always includes the user name; whether it is actually filled still depends on
            // support and on the enabled state of the box.
            var messages
 = GenerateConfigurationMessages(true);
            var settingsDataSender = new BacMessageListDataSender(selectedDevice, messages, "Failed to set user", "User was stored to device");
            // Handlers are attached before StartTransmission, so no success, failure or reply
            // event is missed.
            settingsDataSender.MsgListSendFail += SettingsDataSender_MsgListSendFail;
            settingsDataSender.MsgListSendSuccess += SettingsDataSender_MsgListSendSuccess;
            settingsDataSender.MsgListSendReply += SettingsDataSender_Reply;

            GetOptionsForm().EnableCommunicationButtons(false);

            Interaction.SetStatusText(OptionManager.GetApplicationMessageString("RequestingUserInformation"));
            Interaction.SetProgressBarStartValues(messages.Count);
            // Marks the Bac busy so EnableCommunicationButtons keeps the buttons off until a send
            // handler clears it.
            SelectedBac.IsBusy = true;
            settingsDataSender.StartTransmission();
        }

        private void getUserButton_Click(object sender, EventArgs e)
        {
            // When CanGetSettings is false, the user must confirm in a dialog that lists the
            // affected tabs. If no Bac is selected, the dialog still appears, but GetSettings then
            // returns at once.
            if (SelectedBac != null && SelectedBac.CanGetSettings)
                GetSettings();
            else
                if (LordaDexMessageBox.Show(OptionManager.GetOptionFormString("WarningUnsavedChanges") +
                                           SelectedBac?.GetMessageForAffectedTabsChanged(), OptionManager.GetOptionFormString("GetSettings"),
                    MessageBoxButtons.YesNo, MessageBoxIcon.Warning, false) == DialogResult.Yes)
                GetSettings();
            else
                Interaction.SetStatusFailed(OptionManager.GetOptionFormString("GetSettingsCanceled"));
        }

        private void GetSettings()
        {
            if (SelectedBac == null)
                return;
            // Values that arrive during the read change the controls; this flag keeps those
            // changes from marking the settings as edited, unless the Bac is reading from a file.
            _isConfiguringGui = true;
            GetOptionsForm().EnableCommunicationButtons(false);
            // The handler is attached before GetAllSettings starts, and it detaches itself once
            // ConfigurationRead turns true.
            SelectedBac.PropertyChanged += SelectedBac_ConfigurationRead;
            Interaction.SetStatusText(OptionManager.GetApplicationMessageString("RequestingUserInformation"));
            SelectedBac?.GetAllSettings();
            // The progress bar starts from the count read after GetAllSettings has been called.
            Interaction.SetProgressBarStartValues(SelectedBac.RemainingMessagestoSend);
        }

    }
}
