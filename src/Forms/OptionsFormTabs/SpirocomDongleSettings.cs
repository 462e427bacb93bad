using CytaDor.Communication;
using CytaDor.Communication.Messages;
using CytaDor.Communication.MessageListSender;
using CytaDor.Communication.Protocols;
using CytaDor.Devices;
using CytaDor.Devices.DeviceProperties;
using CytaDor.Utilities;
using NLog;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Message = CytaDor.Communication.Messages.Message;

namespace CytaDor.Forms.OptionsFormTabs
{
    /// <summary>
    /// Spirocom dongle settings page for the options form.
    /// </summary>
    public partial class SpirocomDongleSettings : IGarratixUserControl
    {
        /// <summary>
        /// Selected device as a dongle object type, for easy use in this UC.
        /// </summary>
        public SpirocomDongle SelectedSpirocomDongle => selectedDevice as SpirocomDongle;

        /// <summary>
        /// Dictionary over the properties that are used in this UC.
        /// Used to simplify the logic of the UC handling.
        /// </summary>
        private Dictionary<SpirocomDongleProperties, SpirocomDongleSettingsFormProperty> _SpirocomDongleSettingFormPropertyDictionary;

        /// <summary>
        /// Overriding set for the selected device to hook up the property changed event and the data binding of the settings form.
        /// </summary>
        public override Device SelectedDevice
        {
            // The getter just defers to the base, so the dongle cast below always reflects the
            // current device.
            get => base.SelectedDevice;
            set
            {
                // Unhook the old dongle before switching, otherwise it would keep raising
                // PropertyChanged into this page and keep driving the country binding.
                if (SelectedSpirocomDongle != null)
                {
                    SelectedSpirocomDongle.PropertyChanged -= SelectedSpirocomDongle_PropertyChanged;
                    countrySelectGrpBox.ClearDataBinding();
                }
                // From here on SelectedSpirocomDongle is the new device, or null if the new device
                // is not a dongle.
                base.SelectedDevice = value;
                if (SelectedSpirocomDongle != null)
                {
                    SelectedSpirocomDongle.PropertyChanged += SelectedSpirocomDongle_PropertyChanged;
                    // The radio buttons are bound to CurrentConfiguration with OnPropertyChanged,
                    // so picking US or EU writes straight to the dongle object before anything is
                    // sent.
                    countrySelectGrpBox.DataBind(SelectedSpirocomDongle, nameof(SelectedSpirocomDongle.CurrentConfiguration), DataSourceUpdateMode.OnPropertyChanged);
                    EnableSpirocomDongleSettingsForm();
                    EnableDeviceProperties();
                    // The buttons start disabled for a new dongle and are only turned on by a
                    // later EnableCommunicationButtons(true) call.
                    EnableCommunicationButtons(false);
                }
            }
        }

        /// <summary>
        /// Default constructor.
        /// </summary>
        public SpirocomDongleSettings()
        {
            InitializeComponent();
            // Need to create control in order to access UI thread from other places.
            CreateControl();
            _SpirocomDongleSettingFormPropertyDictionary = new Dictionary<SpirocomDongleProperties, SpirocomDongleSettingsFormProperty>();

            // These are the values that Selected takes for each button, and they index
            // ConfigurationValues in SendConfiguration. A new country needs a button here and a
            // matching key there.
            countrySelectGrpBox.AssignValueToRadioButton(rbtnCountryUS.Name, 37);
            countrySelectGrpBox.AssignValueToRadioButton(rbtnCountryEU.Name, 36);

            // Create the dictionary with the different properties. This is used to enable and disable then form depending
            // on which properties are supported for the device.
            CreateSpirocomDongleSettingsPropertyDictionary();
            // The options form may not exist yet during construction, so this call is skipped when
            // there is none.
            GetOptionsForm()?.EnableCommunicationButtons(false);
        }
        
        /// <summary>
        /// Creates the settings form property dictionary.
        /// </summary>
        private void CreateSpirocomDongleSettingsPropertyDictionary()
        {
            // Assign all the properties that are used in this UC to their UI representations in order to make logic easier and less manual.
            _SpirocomDongleSettingFormPropertyDictionary.Add(SpirocomDongleProperties.Configuration, new SpirocomDongleSettingsFormProperty(SpirocomDongleProperties.Configuration, nameof(SelectedSpirocomDongle.CurrentConfiguration), countrySelectGrpBox, countrySelectGrpBox.Controls.OfType<RadioButton>().ToList()));
            
        }
        /// <summary>
        /// Enables all the device properties.
        /// </summary>
        private void EnableDeviceProperties()
        {
            // Only enum values that have an entry in the dictionary are touched, so adding a
            // property to the enum alone changes nothing in the UI.
            foreach (SpirocomDongleProperties property in Enum.GetValues(typeof(SpirocomDongleProperties)))
            {
                if (_SpirocomDongleSettingFormPropertyDictionary.ContainsKey(property) && SelectedSpirocomDongle != null)
                {
                    switch (SelectedSpirocomDongle.IsDevicePropertySupported(property))
                    {
                        // An uninitialized property stays editable but is shown in crimson with
                        // nothing checked, so the user must make a choice.
                        case DevicePropertyStatus.Uninitialized:
                            _SpirocomDongleSettingFormPropertyDictionary[property].GroupBoxName.ForeColor = Color.Crimson;
                            _SpirocomDongleSettingFormPropertyDictionary[property].GroupBoxName.Enabled = true;
                            _SpirocomDongleSettingFormPropertyDictionary[property].UncheckRadioButton();
                            break;

                        case DevicePropertyStatus.NotSupported:
                            _SpirocomDongleSettingFormPropertyDictionary[property].GroupBoxName.ForeColor = Color.DarkGray;
                            _SpirocomDongleSettingFormPropertyDictionary[property].GroupBoxName.Enabled = false;
                            _SpirocomDongleSettingFormPropertyDictionary[property].UncheckRadioButton();
                            break;

                        // On Error the group box keeps whatever colour and enabled state it had
                        // before.
                        case DevicePropertyStatus.Error:
                            break;

                        // A supported property keeps its current radio selection, which is the
                        // bound value from the dongle.
                        case DevicePropertyStatus.Supported:
                            _SpirocomDongleSettingFormPropertyDictionary[property].GroupBoxName.ForeColor = Color.Black;
                            _SpirocomDongleSettingFormPropertyDictionary[property].GroupBoxName.Enabled = true;
                            break;
                    }
                }
            }
        }
        /// <summary>
        /// Loads all the strings in this UC from the <see cref="OptionManager"/>.
        /// </summary>
        public override void LoadStrings()
        {
            countrySelectGrpBox.Text = OptionManager.GetOptionFormString("CountrySelection");
            btnReadConfiguration.Text = OptionManager.GetOptionFormString("GetSettings");
            btnSendConfiguration.Text = OptionManager.GetOptionFormString("SendConfiguration");
            // The dongle colours and states are reapplied only when a device is selected, because
            // EnableDeviceProperties needs a dongle to query.
            if (SelectedDevice != null)
            {
                EnableDeviceProperties();
            }
        }
        /// <summary>
        /// Enables the communication buttons in this UC.
        /// </summary>
        public override void EnableCommunicationButtons(bool enable)
        {
            bool reallyEnable = enable;
            // Only an explicit false from the dongle forces the buttons off. A null dongle or true
            // passes the caller's value through.
            if (SelectedSpirocomDongle?.SupportsConfiguration == false)
            {
                reallyEnable = false;
            }
            Action action = () =>
            {
                btnSendConfiguration.Enabled = reallyEnable;
                btnReadConfiguration.Enabled = reallyEnable;
            };
            // Callers include the PropertyChanged handler and the send callbacks, so the button
            // changes are marshalled to the UI thread.
            Invoker.Gui(this, action);
        }
        /// <summary>
        /// Reads the dongle info.
        /// </summary>
        public void GetDongleInfo()
        {
            logger.Debug("SpirocomDongleSettingsGetDongleInfo");
            // Detection and polling are stopped so their traffic does not interleave with the info
            // request. Both success and failure handlers turn them back on.
            SelectedSpirocomDongle.detectionEnabled = false;
            SelectedSpirocomDongle.IsPolling = false;
            GetOptionsForm()?.EnableCommunicationButtons(false);
            Interaction.SetStatusText(OptionManager.GetOptionFormString("GetSettings"));
            // Unlike SendConfiguration, this call does not set progress bar start values.
            NorbelorListDataSender msgListSender = new NorbelorListDataSender(SelectedSpirocomDongle, SelectedSpirocomDongle.GetDongleInfoMessages(), OptionManager.GetOptionFormString("FailedLoadConfiguration"), OptionManager.GetOptionFormString("LoadConfigurationSuccess"));
            msgListSender.MsgListSendFail += update_MsgListSendFail;
            msgListSender.MsgListSendSuccess += update_MsgListSendSuccess;
            msgListSender.StartTransmission();
        }

        /// <summary>
        /// Enables the settings group box. Notice that no radio buttons are checked when calling this function.
        /// </summary>
        private void EnableSpirocomDongleSettingsForm()
        {
            countrySelectGrpBox.Enabled = true;
        }

        /// <summary>
        /// Checks if the device for this object supports a selected property. Gets the answer from the device itself.
        /// </summary>
        /// <param name="property">Property to look for.</param>
        /// <returns>True if supported, else false.</returns>
        private bool DeviceSupportsProperty(SpirocomDongleProperties property)
        {
            // Uninitialized and Error count as supported here, so only an explicit NotSupported
            // excludes the property.
            if (SelectedSpirocomDongle.IsDevicePropertySupported(property) != DevicePropertyStatus.NotSupported)
            {
                return true;
            }
            return false;
        }
        
        /// <summary>
        /// Checks if any group box needs information but has no radio button checked.
        /// </summary>
        /// <returns>True if all selected and supported fields have a radio button checked, else false.</returns>
        private bool AllValidPropertiesSet()
        {
            foreach (SpirocomDongleProperties property in Enum.GetValues(typeof(SpirocomDongleProperties)))
            {
                if (_SpirocomDongleSettingFormPropertyDictionary.ContainsKey(property) && SelectedSpirocomDongle != null)
                {
                    switch (SelectedSpirocomDongle.IsDevicePropertySupported(property))
                    {
                        // Uninitialized and Error need a choice just as Supported does, since
                        // SendConfiguration sends all three. One unchecked group box of any of
                        // them blocks the whole send.
                        case DevicePropertyStatus.Uninitialized:
                        case DevicePropertyStatus.Supported:
                        case DevicePropertyStatus.Error:
                            if (_SpirocomDongleSettingFormPropertyDictionary[property].IsGroupBoxRadioButtonUnchecked())
                            {
                                return false;
                            }
                            break;
                        case DevicePropertyStatus.NotSupported:
                            break;
                    }
                }
            }
            // This also returns true when no dongle is selected or the dictionary is empty.
            return true;
        }

        /// <summary>
        /// Sends the dongle configuration based on what has been selected in the UI.
        /// </summary>
        private void SendConfiguration()
        {
            if (AllValidPropertiesSet())
            {
                // Create an empty List that we will and the different messages to. Remakes this every time since we otherwise will add
                // messages to the same list.
                List<Message> messages = new List<Message>();
                if (DeviceSupportsProperty(SpirocomDongleProperties.Configuration))
                {
                    // Selected is used directly as a key into ConfigurationValues. It starts at 0
                    // from the designer, but AllValidPropertiesSet has already required a checked
                    // button.
                    NorbelorDongleMessage commandWithPayload = NorbelorDongleMessageHelper.CreateCommandWithPayload(SelectedSpirocomDongle, NorbelorProtocolForSpirocom.COMMANDS[NorbelorProtocolForSpirocom.SpirocomDongleCommandID.SET_SETTINGS], NorbelorProtocolForSpirocom.ConfigurationValues[countrySelectGrpBox.Selected].ToArray());
                    // This overrides the payload size recorded for the message with two fixed
                    // bytes.
                    commandWithPayload.SetPayloadSize(new List<byte>() {
                        0x09,
                        0x00});
                    messages.Add(commandWithPayload);
                }
                // If the only property is NotSupported, the list stays empty, nothing is sent, and
                // the buttons and polling are left as they were.
                if (messages.Count > 0)
                {
                    NorbelorListDataSender msgListSender = new NorbelorListDataSender(SelectedSpirocomDongle, messages, OptionManager.GetOptionFormString("SettingsUploadFailed"), OptionManager.GetOptionFormString("SettingsUploadCompleted"));
                    msgListSender.MsgListSendFail += update_MsgListSendFail;
                    msgListSender.MsgListSendSuccess += update_MsgListSendSuccess;
                    // This is done only after the handlers are attached and just before
                    // transmission, so the buttons are not disabled for a send that never starts.
                    GetOptionsForm()?.EnableCommunicationButtons(false);
                    SelectedSpirocomDongle.detectionEnabled = false;
                    SelectedSpirocomDongle.IsPolling = false;
                    Interaction.SetStatusText(OptionManager.GetOptionFormString("ChangingSettings"));
                    // The progress bar is sized to the number of messages, which is currently at
                    // most one.
                    Interaction.SetProgressBarStartValues(messages.Count);
                    msgListSender.StartTransmission();
                }
            }
            else
            {
                Interaction.SetStatusWarning(OptionManager.GetOptionFormString("ChooseAnOptionForAllSetting"));
            }
        }
        
        private static NLog.Logger logger = LogManager.GetCurrentClassLogger();
        /// <summary>
        /// Local function that updates the UC on successful message send.
        /// </summary>
        /// <param name="sender">Sender of the event.</param>
        /// <param name="remainingMessages">Remaining messages to send.</param>
        /// <param name="message">Message to show in status label. Default = "".</param>
        private void update_MsgListSendSuccess(object sender, int remainingMessages, string message = "")
        {
            // The dongle is taken from the sender, not from SelectedSpirocomDongle, so polling
            // resumes on the device that was actually addressed even if the selection has changed
            // meanwhile.
            SpirocomDongle dongle = (sender as MessagesListSender)?.TargetDevice as SpirocomDongle;
            Interaction.SetStatusSuccess(message);
            if (dongle != null)
            {
                dongle.detectionEnabled = true;
                dongle.SetupPolling();
            }
            GetOptionsForm()?.EnableCommunicationButtons(true);
        }
        /// <summary>
        /// Local function that updates the UC on failed message send.
        /// </summary>
        /// <param name="sender">Sender of the event.</param>
        /// <param name="remainingMessages">Remaining messages to send.</param>
        /// <param name="message">Message to show in status label. Default = "".</param>
        private void update_MsgListSendFail(object sender, int remainingMessages, string message = "")
        {
            SpirocomDongle dongle = (sender as MessagesListSender)?.TargetDevice as SpirocomDongle;
            Interaction.SetStatusFailed(message);
            if (dongle != null)
            {
                dongle.detectionEnabled = true;
                dongle.SetupPolling();
            }
            GetOptionsForm()?.EnableCommunicationButtons(true);
        }
        /// <summary>
        /// Updates the UC depending on the device property changed event.
        /// </summary>
        /// <param name="sender">Sender of the event.</param>
        /// <param name="e">Event arguments.</param>
        private void SelectedSpirocomDongle_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Events from a dongle that is no longer selected are ignored.
            if (sender == SelectedSpirocomDongle)
            {
                if (e.PropertyName == nameof(SelectedSpirocomDongle.SupportsConfiguration))
                {
                    EnableCommunicationButtons(SelectedSpirocomDongle.SupportsConfiguration);
                }
                // This event can arrive off the UI thread, so the control updates are marshalled.
                Invoker.Gui(this, EnableDeviceProperties);
            }
        }
        /// <summary>
        /// Send the dongle configuration.
        /// </summary>
        /// <param name="sender">Sender of the event.</param>
        /// <param name="e">Event arguments.</param>
        private void btnSendConfiguration_Click(object sender, EventArgs e)
        {
            SendConfiguration();
        }
        /// <summary>
        /// Gets the dongle configuration.
        /// </summary>
        /// <param name="sender">Sender of the event.</param>
        /// <param name="e">Event arguments.</param>
        private void btnReadConfiguration_Click(object sender, EventArgs e)
        {
            GetDongleInfo();
        }
    }
}
