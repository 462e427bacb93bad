/*
 * Lets the user read and write a HUD's name and serial number over the device link. Selecting a
 * device binds the group boxes to the HUD's properties through a dictionary. The check boxes
 * choose which values get sent. "Set to device" builds one radio message per checked value and
 * hands the list to a BacMessageListDataSender, whose success, failure and reply events update the
 * status bar and free the device. "Get Settings" asks the HUD for its name and serial, then waits
 * for its ConfigurationRead property to change. Edit-tracking handlers are detached while a read
 * is in flight, so incoming values do not mark the form as changed.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using CytaDor.Devices;
using CytaDor.Devices.DeviceProperties;
using CytaDor.Communication;
using CytaDor.Communication.MessageListSender;
using CytaDor.Communication.Messages;
using CytaDor.Utilities;
using System.Threading;
using NLog;
using Message = CytaDor.Communication.Messages.Message;

namespace CytaDor.Forms
{
    public partial class HudServiceSettings : IGarratixUserControl
    {
        private static Logger logger = LogManager.GetCurrentClassLogger();
        /// <summary>
        /// Maps each HUD property to its group box, editor control, bound property name and update
        /// mode; SelectedDevice walks it to bind and unbind.
        /// </summary>
        private Dictionary<HudProperties, HudSettingsFormProperty> _hudServiceSettingsFormPropertyDictionary;

        public Hud SelectedHud
        {
            get { return SelectedDevice as Hud; }
        }

        public override Device SelectedDevice
        {
            get { return base.SelectedDevice; }
            // Order matters here: the old HUD is unhooked (sync context, edit handlers, bindings)
            // before the base setter swaps the device, and the new one is hooked after. Skipping
            // the unbind would leave controls writing into a HUD that is no longer shown.
            set
            {
                Interaction?.Clear();
                if (SelectedHud != null)
                {
                    SelectedHud.SetSynchronizationContext(null);
                    UnregisterControlsChanged();
                    foreach (var row in _hudServiceSettingsFormPropertyDictionary)
                    {
                        (row.Value.GroupBoxName as LordaDexGroupBox)?.ClearDataBinding();
                    }
                }

                base.SelectedDevice = value;
                if (SelectedHud != null)
                {
                    // Gives the HUD the UI thread's context, captured here on the UI thread, for
                    // raising its changes.
                    SelectedHud.SetSynchronizationContext(SynchronizationContext.Current);
                    foreach (var row in _hudServiceSettingsFormPropertyDictionary)
                    {
                        (row.Value.GroupBoxName as LordaDexGroupBox)?.DataBind(SelectedHud,
                            row.Value.PropertyName, row.Value.DataSourceUpdateMode);
                    }
                    EnableDeviceProperties();
                    EnableHudServiceSettingsForm();
                    // Edit handlers are attached last, so the values that binding pushes into the
                    // controls do not set ServiceSettingsChanged.
                    RegisterControlsChanged();
                }
            }
        }

        public HudServiceSettings()
        {
            InitializeComponent();
            CreateControl();

            // Built after InitializeComponent because the entries hold references to the
            // designer-created controls.
            _hudServiceSettingsFormPropertyDictionary = new Dictionary<HudProperties,HudSettingsFormProperty>();
            CreateHudServiceSettingsPropertyDictionary();
        }

        public override void Init(BacMiMDIParent MimdiParent, OptionsFormInteraction ofi)
        {
            base.Init(MimdiParent, ofi);
            // The text box and spinner start disabled in the designer and only become editable
            // through these check boxes.
            chkDeviceName.CheckedChanged += checkBoxHudName_CheckedChanged;
            chkSerialNumber.CheckedChanged += checkBoxHudID_CheckedChanged;
        }

        private void RegisterControlsChanged()
        {
            txtDeviceName.TextChanged += HubServiceSettings_ControlValueChanged;
            nudSerialNumber.ValueChanged += HubServiceSettings_ControlValueChanged;
        }

        private void UnregisterControlsChanged()
        {
            txtDeviceName.TextChanged -= HubServiceSettings_ControlValueChanged;
            nudSerialNumber.ValueChanged -= HubServiceSettings_ControlValueChanged;
        }

        /// <summary>
        /// Marks the HUD dirty only after a configuration has been read and only for users with the
        /// ServiceSettings authority. btnGetSettings_Click uses the flag to warn before overwriting
        /// unsaved edits.
        /// </summary>
        private void HubServiceSettings_ControlValueChanged(object sender, EventArgs e)
        {
            if (SelectedHud != null && SelectedHud.ConfigurationRead &&
                LogInHandler.CurrentUserHasAuthority(LogInHandler.Authorities.ServiceSettings))
            {
                SelectedHud.ServiceSettingsChanged = true;
            }
        }

        private void CreateHudServiceSettingsPropertyDictionary()
        {
            _hudServiceSettingsFormPropertyDictionary.Add(HudProperties.Name,
                            new HudSettingsFormProperty(HudProperties.Name, "Name", grpDeviceName,
                            txtDeviceName, DataSourceUpdateMode.OnPropertyChanged));
            _hudServiceSettingsFormPropertyDictionary.Add(HudProperties.SerialNumber,
                            new HudSettingsFormProperty(HudProperties.SerialNumber, "DeviceID", grpSerialNumber,
                            nudSerialNumber, DataSourceUpdateMode.OnPropertyChanged));
        }

        /// <summary>
        /// Copies the editor values straight into the HUD; the uint cast relies on the spinner
        /// having no fractional or negative range.
        /// </summary>
        private void SetValuesNotBindedFromFormToModel()
        {
            if (SelectedHud != null)
            {
                SelectedHud.SerialNumber = (uint)nudSerialNumber.Value;
                SelectedHud.Name = txtDeviceName.Text;
            }
        }

        /// <summary>
        /// Returns an empty list when neither box is checked, and btnSetHudName_Click then sends
        /// nothing. The serial message is also skipped when its check box is hidden. The includeIds
        /// argument is not read.
        /// </summary>
        private List<Message> GenerateConfigurationMessages(bool includeIds)
        {
            var messages = new List<Message>();
            if (chkSerialNumber.Checked || chkDeviceName.Checked)
            {
                if (chkSerialNumber.Checked && chkSerialNumber.Visible)
                {
                    RadioTxMessage radioTxMessage = new RadioTxMessage(SelectedHud);
                    radioTxMessage.AddByte((byte)0x12); // cmd
                    radioTxMessage.AddByte((byte)0x38);
                    radioTxMessage.AddByte((byte)0x07);
                    radioTxMessage.AddByte((byte)0x00);
                    // The serial is written lowest byte first. For example, 0x01020304 becomes 04
                    // 03 02 01.
                    radioTxMessage.AddByte((byte)((uint)nudSerialNumber.Value & 0xFF));
                    radioTxMessage.AddByte((byte)(((uint)nudSerialNumber.Value >> 8) & 0xFF));
                    radioTxMessage.AddByte((byte)(((uint)nudSerialNumber.Value >> 16) & 0xFF));
                    radioTxMessage.AddByte((byte)(((uint)nudSerialNumber.Value >> 24) & 0xFF));
                    messages.Add(radioTxMessage);
                }
                if (chkDeviceName.Checked)
                {
                    string name;
                    RadioTxMessage radioTxMessage = new RadioTxMessage(SelectedHud);
                    radioTxMessage.AddByte((byte)0x12); // cmd
                    radioTxMessage.AddByte((byte)0x38);
                    radioTxMessage.AddByte((byte)0x07);
                    radioTxMessage.AddByte((byte)0x09);
                    name = txtDeviceName.Text;
                    // The name field is always 16 bytes: "HUD1" gives H U D 1 followed by 12
                    // spaces, and a longer name is cut to 16. Each char is cast to a byte, keeping
                    // only its low 8 bits.
                    for (int i = 0; i < 16; i++)
                    {
                        if (i < name.Length)
                            radioTxMessage.AddByte((byte)name[i]);
                        else
                            radioTxMessage.AddByte((byte)' ');
                    }
                    // Fills the message out with 23 zero bytes after the name.
                    for (int i = 0; i < 23; i++)
                    {
                        radioTxMessage.AddByte((byte)00);
                    }
                    messages.Add(radioTxMessage);
                }
            }
            return messages;
        }

        /// <summary>
        /// Replaces the designer captions with the strings for the current language.
        /// </summary>
        public override void LoadStrings()
        {
            grpDeviceName.Text = OptionManager.GetOptionFormString("Name");
            btnSetHudName.Text = OptionManager.GetOptionFormString("Save");
            btnGetSettings.Text = OptionManager.GetOptionFormString("GetSettings");
            if (SelectedHud != null)
            {
                EnableDeviceProperties();
            }
        }

        public override void EnableCommunicationButtons(bool enable)
        {
            Action action = () =>
            {
                // Each button is enabled only when enable is true and no busy device is selected.
                // A null device counts as not busy.
                btnSetHudName.Enabled = (SelectedDevice == null || !SelectedDevice.IsBusy) && enable != false;
                btnGetSettings.Enabled = (SelectedDevice == null || !SelectedDevice.IsBusy) && enable != false;
            };
            // The state is applied through Invoker.Gui, with this control passed in, rather than
            // set here directly.
            Invoker.Gui(this, action);
        }

        // ------------------- FUNCTIONS WITH CALLS ----------------- //
        private void EnableDeviceProperties()
        {
        }

        /// <summary>
        /// Unchecking both boxes disables both editors through the CheckedChanged handlers, so a
        /// newly selected HUD starts with nothing queued to send.
        /// </summary>
        private void EnableHudServiceSettingsForm()
        {
            chkDeviceName.Checked = false;
            chkSerialNumber.Checked = false;
        }

        /// <summary>
        /// Detaches all three handlers from this sender so the instance is not left holding the
        /// control. It also clears IsBusy and re-enables the buttons on the whole options form.
        /// </summary>
        private void SettingsDataSender_MsgListSendFail(object sender, int nrOfSentMessages, string failureText)
        {
            if (sender is BacMessageListDataSender)
            {
                (sender as BacMessageListDataSender).MsgListSendFail -= new OnMessageListSendFail(SettingsDataSender_MsgListSendFail);
                (sender as BacMessageListDataSender).MsgListSendSuccess -= new OnMessageListSendSuccess(SettingsDataSender_MsgListSendSuccess);
                (sender as BacMessageListDataSender).MsgListSendReply -= new OnMessageListSendReply(SettingsDataSender_Reply);
                Device device = (sender as BacMessageListDataSender).TargetDevice;
                if (device != null)
                    device.IsBusy = false;
            }
            Interaction.SetStatusFailed(failureText);
            GetOptionsForm().EnableCommunicationButtons(true);
        }

        /// <summary>
        /// Same cleanup as on failure, plus clearing the dirty flag, since the device now holds the
        /// sent values. It also raises the device's display-string change.
        /// </summary>
        private void SettingsDataSender_MsgListSendSuccess(object sender, int nrOfSentMessages, string successText)
        {
            if (sender is BacMessageListDataSender)
            {
                (sender as BacMessageListDataSender).MsgListSendFail -= new OnMessageListSendFail(SettingsDataSender_MsgListSendFail);
                (sender as BacMessageListDataSender).MsgListSendSuccess -= new OnMessageListSendSuccess(SettingsDataSender_MsgListSendSuccess);
                (sender as BacMessageListDataSender).MsgListSendReply -= new OnMessageListSendReply(SettingsDataSender_Reply);
                Device device = (sender as BacMessageListDataSender).TargetDevice;
                if (device != null)
                {
                    device.IsBusy = false;
                    device.InvokeDisplaystringChanged(device);
                }
            }
            if (SelectedHud != null)
            {
                SelectedHud.ServiceSettingsChanged = false;
            }
            Interaction.SetStatusSuccess(successText);
            GetOptionsForm().EnableCommunicationButtons(true);
        }

        /// <summary>
        /// Passes the count of messages still to send to the progress bar, which was seeded with
        /// the full list length when sending began.
        /// </summary>
        private void SettingsDataSender_Reply(object sender, byte[] receivedData, int remainingMessagesToSend)
        {
            Interaction.UpdateProgressbarValuesLeft(remainingMessagesToSend);
        }

        // ------------------ BUTTON EVENTS / USER INTERACTION ------------------ // 
        private void btnSetHudName_Click(object sender, EventArgs e)
        {
            if (SelectedHud == null)
                return;
            List<Message> messages = GenerateConfigurationMessages(true);

            if (messages.Count > 0)
            {
                // The buttons stay disabled until the sender's success or failure handler
                // re-enables them.
                GetOptionsForm().EnableCommunicationButtons(false);

                BacMessageListDataSender settingsDataSender = new BacMessageListDataSender(SelectedHud, messages, OptionManager.GetOptionFormString("SettingsUploadFailed"), OptionManager.GetOptionFormString("SettingsUploadCompleted"));
                settingsDataSender.MsgListSendFail += new OnMessageListSendFail(SettingsDataSender_MsgListSendFail);
                settingsDataSender.MsgListSendSuccess += new OnMessageListSendSuccess(SettingsDataSender_MsgListSendSuccess);
                settingsDataSender.MsgListSendReply += new OnMessageListSendReply(SettingsDataSender_Reply);
                // IsBusy is set before transmission starts, so EnableCommunicationButtons keeps
                // the buttons off while the list is in flight.
                SelectedHud.IsBusy = true;
                settingsDataSender.StartTransmission();
                Interaction.SetStatusText(OptionManager.GetApplicationMessageString("SendingServiceSettings"));
                Interaction.SetProgressBarStartValues(messages.Count);
            }
        }

        /// <summary>
        /// Reacts only to the ConfigurationRead property, and ignores other property changes. It
        /// unsubscribes itself, so each GetSettings call gets exactly one status report. It also
        /// re-attaches the edit handlers that GetSettings removed.
        /// </summary>
        private void SelectedHud_ConfigurationRead(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "ConfigurationRead")
            {
                if (SelectedHud.ConfigurationRead)
                {
                    Interaction.SetStatusSuccess(OptionManager.GetApplicationMessageString("SettingsRequestCompleted"));
                }
                else
                {
                    Interaction.SetStatusFailed(OptionManager.GetApplicationMessageString("SettingsRequestFailed"));
                }
                GetOptionsForm().EnableCommunicationButtons(true);
                SelectedHud.PropertyChanged -= SelectedHud_ConfigurationRead;
                EnableDeviceProperties();
                RegisterControlsChanged();
            }
        }

        private void btnGetSettings_Click(object sender, EventArgs e)
        {
            // With no unsaved edits, the settings are fetched without a prompt. Otherwise the user
            // must confirm discarding the edits. With no HUD selected the prompt still appears,
            // but GetSettings then returns at once.
            if (SelectedHud != null && !SelectedHud.ServiceSettingsChanged)
            {
                GetSettings();
                return;
            }
            if (LordaDexMessageBox.Show(OptionManager.GetOptionFormString("WarningUnsavedChanges") +
                    SelectedHud?.GetMessageForAffectedTabsChanged(), OptionManager.GetOptionFormString("GetSettings"), MessageBoxButtons.YesNo,
                    MessageBoxIcon.Warning, false) == DialogResult.Yes)
            {
                GetSettings();
            }
            else
            {
                Interaction.SetStatusFailed(OptionManager.GetOptionFormString("GetSettingsCanceled"));
            }
        }

        /// <summary>
        /// The edit handlers are removed before the request, so the values that arrive do not set
        /// the dirty flag. SelectedHud_ConfigurationRead restores them once ConfigurationRead
        /// changes.
        /// </summary>
        private void GetSettings()
        {
            if (SelectedHud == null)
                return;
            UnregisterControlsChanged();

            // Subscribed before the request is sent, so a quick response is not missed.
            SelectedHud.PropertyChanged += SelectedHud_ConfigurationRead;
            GetOptionsForm().EnableCommunicationButtons(false);
            Interaction.SetStatusText(OptionManager.GetApplicationMessageString("RequestingServiceSettings"));
            SelectedHud?.AskForNameAndSerialMiWiDevice();
        }

        private void checkBoxHudID_CheckedChanged(object sender, EventArgs e)
        {
            nudSerialNumber.Enabled = chkSerialNumber.Checked;
        }

        private void checkBoxHudName_CheckedChanged(object sender, EventArgs e)
        {
            txtDeviceName.Enabled = chkDeviceName.Checked;
        }
    }
}
