/*
 * Shows the settings of the selected Ecb as pairs of caption and value labels, and lets the user
 * load an update file and send it to that device. Selecting a device moves the PropertyChanged
 * subscription to it, fills the value labels, and then colours each row by the device's support
 * status for that property. Browse builds an EcbUpdater from a chosen .zip or .srec file and lists
 * its contents. Update Device attaches four updater events, marks the device busy and starts
 * sending. Success, failure and cancel all reset the update controls, unhook and detach the
 * updater, and re-enable the options form's communication buttons.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Threading;
using System.Windows.Forms;

using CytaDor.Communication.DeviceUpdate;
using CytaDor.Devices;
using CytaDor.Devices.DeviceProperties;
using CytaDor.Forms;
using CytaDor.Utilities;

using NLog;

namespace CytaDor.Forms.OptionsFormTabs
{
    public partial class UpdateEcb : IGarratixUserControl
    {
        protected static Logger logger = LogManager.GetCurrentClassLogger();

        /// <summary>
        /// Links each EcbProperties value to its caption and value labels so EnableDeviceProperties
        /// can colour a row per property. It is filled once in the constructor with 19 entries, and
        /// enum values without an entry are skipped.
        /// </summary>
        private Dictionary<EcbProperties, UpdateEcbFormProperty> _updateEcbFormPropertyDictionary;

        /// <summary>
        /// Holds the updater for the currently loaded file. It is null before any file is chosen
        /// and again after DestroyUpdater, so readers use ?. or a null check.
        /// </summary>
        private EcbUpdater _updater;

        /// <summary>
        /// Typed view of the base field; the as-cast yields null both when nothing is selected and
        /// when the device is not an Ecb.
        /// </summary>
        public Ecb SelectedEcb {
            get {
                return selectedDevice as Ecb;
            }
        }

        /// <summary>
        /// Switching devices moves the PropertyChanged subscription, so only the displayed device
        /// can trigger a refresh of these labels.
        /// </summary>
        public override Device SelectedDevice
        {
            get { return this.selectedDevice; }
            set
            {
                // Unhooks from the previous device before replacing it; otherwise that device
                // would keep rewriting this control's labels.
                if (this.selectedDevice != null)
                {
                    this.SelectedEcb.PropertyChanged -= this.SelectedEcb_PropertyChanged;
                }

                // Any non-Ecb value is stored as null, so the refresh block below runs only for an
                // Ecb.
                this.selectedDevice = value as Ecb;

                if (this.selectedDevice != null)
                {
                    this.SelectedEcb.PropertyChanged += this.SelectedEcb_PropertyChanged;
                    // The readout must come before EnableDeviceProperties, because that method
                    // overwrites the value text of Uninitialized and NotSupported rows. Run in the
                    // other order, raw values would replace those markers.
                    this.UpdateSettingReadout();
                    this.EnableFormOptions();
                    this.EnableDeviceProperties();
                }
            }
        }

        #region Constructor
        public UpdateEcb()
        {
            InitializeComponent();
            this.CreateControl();
            // The dictionary is created after InitializeComponent because its entries hold the
            // label instances that call creates; it must exist before
            // CreateUpdateEcbPropertyDictionary adds to it.
            this._updateEcbFormPropertyDictionary = new Dictionary<EcbProperties, UpdateEcbFormProperty>();
            this.CreateUpdateEcbPropertyDictionary();
        }
        #endregion Constructor

        #region Initialization
        /// <summary>
        /// Each entry pairs an enum value with a name string and its two labels; SoftwareVersion
        /// maps to the revision labels. Dictionary.Add throws on a repeated key, so each enum value
        /// may appear only once. A new settings row also needs lines in LoadStrings and
        /// UpdateSettingReadout.
        /// </summary>
        private void CreateUpdateEcbPropertyDictionary()
        {
            this._updateEcbFormPropertyDictionary.Add(EcbProperties.DeviceName, 
                new UpdateEcbFormProperty(EcbProperties.DeviceName, "DeviceName", this.lblDeviceName, this.lblDeviceNameValue));
            this._updateEcbFormPropertyDictionary.Add(EcbProperties.SerialNumber,
                new UpdateEcbFormProperty(EcbProperties.SerialNumber, "SerialNumber", this.lblSerialNumber, this.lblSerialNumberValue));
            this._updateEcbFormPropertyDictionary.Add(EcbProperties.SoftwareVersion,
                new UpdateEcbFormProperty(EcbProperties.SoftwareVersion, "SoftwareVersion", this.lblSoftwareRevision, this.lblSoftwareRevisionValue));
            this._updateEcbFormPropertyDictionary.Add(EcbProperties.HardwareRevision,
                new UpdateEcbFormProperty(EcbProperties.HardwareRevision, "HardwareRevision", this.lblHardwareRevision, this.lblHardwareRevisionValue));
            this._updateEcbFormPropertyDictionary.Add(EcbProperties.TapStatic,
                new UpdateEcbFormProperty(EcbProperties.TapStatic, "TapStatic", this.lblTapStatic, this.lblTapStaticValue));
            this._updateEcbFormPropertyDictionary.Add(EcbProperties.CylinderVolume,
                new UpdateEcbFormProperty(EcbProperties.CylinderVolume, "CylinderVolume", this.lblCylinderVolume, this.lblCylinderVolumeValue));
            this._updateEcbFormPropertyDictionary.Add(EcbProperties.SafetyMargin,
                new UpdateEcbFormProperty(EcbProperties.SafetyMargin, "SafetyMargin", this.lblSafetyMargin, this.lblSafetyMarginValue));
            this._updateEcbFormPropertyDictionary.Add(EcbProperties.LowCylinder,
                new UpdateEcbFormProperty(EcbProperties.LowCylinder, "LowCylinder", this.lblLowCylinder, this.lblLowCylinderValue));
            this._updateEcbFormPropertyDictionary.Add(EcbProperties.LowPressure,
                new UpdateEcbFormProperty(EcbProperties.LowPressure, "LowPressure", this.lblLowPressure, this.lblLowPressureValue));
            this._updateEcbFormPropertyDictionary.Add(EcbProperties.ConsumptionLtrMin,
                new UpdateEcbFormProperty(EcbProperties.ConsumptionLtrMin, "ConsumptionLtrMin", this.lblConsumptionLtrMin, this.lblConsumptionLtrMinValue));
            this._updateEcbFormPropertyDictionary.Add(EcbProperties.TapPressure,
                new UpdateEcbFormProperty(EcbProperties.TapPressure, "TapPressure", this.lblTapPressure, this.lblTapPressureValue));
            this._updateEcbFormPropertyDictionary.Add(EcbProperties.TapStr,
                new UpdateEcbFormProperty(EcbProperties.TapStr, "TapStr", this.lblTapStr, this.lblTapStrValue));
            this._updateEcbFormPropertyDictionary.Add(EcbProperties.Utc,
                new UpdateEcbFormProperty(EcbProperties.Utc, "Utc", this.lblUtc, this.lblUtcValue));
            this._updateEcbFormPropertyDictionary.Add(EcbProperties.EcoAck,
                new UpdateEcbFormProperty(EcbProperties.EcoAck, "EcoAck", this.lblEcoAck, this.lblEcoAckValue));
            this._updateEcbFormPropertyDictionary.Add(EcbProperties.RapidDeployment,
                new UpdateEcbFormProperty(EcbProperties.RapidDeployment, "RapidDeployment", this.lblRapidDeployment, this.lblRapidDeploymentValue));
            this._updateEcbFormPropertyDictionary.Add(EcbProperties.RapidDeploymentString,
                new UpdateEcbFormProperty(EcbProperties.RapidDeploymentString, "RapidDeploymentString", this.lblRapidDeploymentString, this.lblRapidDeploymentStringValue));
            this._updateEcbFormPropertyDictionary.Add(EcbProperties.ReEntryLowCylinder,
                new UpdateEcbFormProperty(EcbProperties.ReEntryLowCylinder, "ReEntryLowCylinder", this.lblReEntryLowCylinder, this.lblReEntryLowCylinderValue));
            this._updateEcbFormPropertyDictionary.Add(EcbProperties.AlertEnabled,
                new UpdateEcbFormProperty(EcbProperties.AlertEnabled, "AlertEnabled", this.lblAlertEnabled, this.lblAlertEnabledValue));
            this._updateEcbFormPropertyDictionary.Add(EcbProperties.FiftyPercWDEcoAck,
                new UpdateEcbFormProperty(EcbProperties.FiftyPercWDEcoAck, "FiftyPercWDEcoAck", this.lblFiftyPercWDEcoAck, this.lblFiftyPercWDEcoAckValue));

        }
        #endregion Initialization

        #region Methods
        /// <summary>
        /// Update Device is turned on only when both a correctly loaded file exists and the caller
        /// allows communication. For example, enable=true with no file gives _updater null, the
        /// comparison is false, and the button stays off.
        /// </summary>
        public override void EnableCommunicationButtons(bool enable)
        {
            Action action = () => 
            {
                // Comparing the nullable result with true treats a missing updater the same as an
                // incorrect file.
                if(this._updater?.CorrectFile == true && enable)
                {
                    this.btnUpdateDevice.Enabled = enable;
                }
                else
                {
                    this.btnUpdateDevice.Enabled = false;
                }
            };
            
            Invoker.Gui(this, action);
        }

        /// <summary>
        /// Resets every caption from the language strings and every value to the NA string. If an
        /// Ecb is selected, real values and row colours are then rebuilt.
        /// </summary>
        public override void LoadStrings()
        {
            this.lblHardwareRevisionValue.Text = OptionManager.GetOptionFormString("NA");
            this.lblSoftwareRevisionValue.Text = OptionManager.GetOptionFormString("NA");
            this.lblSerialNumberValue.Text = OptionManager.GetOptionFormString("NA");
            this.lblHardwareRevision.Text = OptionManager.GetOptionFormString("HardwareRevision");
            this.lblSoftwareRevision.Text = OptionManager.GetOptionFormString("SoftwareRevision");
            this.lblSerialNumber.Text = OptionManager.GetOptionFormString("Serialnumber");
            
            this.lblDeviceName.Text = OptionManager.GetOptionFormString("DeviceName");
            this.lblDeviceNameValue.Text = OptionManager.GetOptionFormString("NA");
            this.lblTapStatic.Text = OptionManager.GetOptionFormString("TapStatic");
            this.lblTapStaticValue.Text = OptionManager.GetOptionFormString("NA");
            // This caption comes from the log-form string set instead of the option-form set used
            // by every other row.
            this.lblCylinderVolume.Text = OptionManager.GetLogFormString("CylinderVolume");
            this.lblCylinderVolumeValue.Text = OptionManager.GetOptionFormString("NA");
            this.lblSafetyMargin.Text = OptionManager.GetOptionFormString("SafetyMargin");
            this.lblSafetyMarginValue.Text = OptionManager.GetOptionFormString("NA");
            this.lblLowCylinder.Text = OptionManager.GetOptionFormString("LowCylinder");
            this.lblLowCylinderValue.Text = OptionManager.GetOptionFormString("NA");
            this.lblLowPressure.Text = OptionManager.GetOptionFormString("LowPressure");
            this.lblLowPressureValue.Text = OptionManager.GetOptionFormString("NA");
            this.lblConsumptionLtrMin.Text = OptionManager.GetOptionFormString("ConsumptionLtrMin");
            this.lblConsumptionLtrMinValue.Text = OptionManager.GetOptionFormString("NA");
            this.lblTapPressure.Text = OptionManager.GetOptionFormString("TapPressure");
            this.lblTapPressureValue.Text = OptionManager.GetOptionFormString("NA");
            this.lblTapStr.Text = OptionManager.GetOptionFormString("TapStr");
            this.lblTapStrValue.Text = OptionManager.GetOptionFormString("NA");
            this.lblAlertEnabled.Text = OptionManager.GetOptionFormString("AlertEnabled");
            this.lblAlertEnabledValue.Text = OptionManager.GetOptionFormString("NA");
            this.lblUtc.Text = OptionManager.GetOptionFormString("Utc");
            this.lblUtcValue.Text = OptionManager.GetOptionFormString("NA");
            this.lblEcoAck.Text = OptionManager.GetOptionFormString("EcoAck50WD");
            this.lblEcoAckValue.Text = OptionManager.GetOptionFormString("NA");
            // The caption is built from two separate strings joined by a single space.
            this.lblFiftyPercWDEcoAck.Text = OptionManager.GetOptionFormString("50WD") + " " + OptionManager.GetOptionFormString("EcoAck");
            this.lblFiftyPercWDEcoAckValue.Text = OptionManager.GetOptionFormString("NA");
            this.lblRapidDeployment.Text = OptionManager.GetOptionFormString("RapidDeployment");
            this.lblRapidDeploymentValue.Text = OptionManager.GetOptionFormString("NA");
            this.lblRapidDeploymentString.Text = OptionManager.GetOptionFormString("RapidDeploymentString");
            this.lblRapidDeploymentStringValue.Text = OptionManager.GetOptionFormString("NA");
            this.lblReEntryLowCylinder.Text = OptionManager.GetOptionFormString("ReEntryLowCylinder");
            this.lblReEntryLowCylinderValue.Text = OptionManager.GetOptionFormString("NA");

            this.grpUpdate.Text = OptionManager.GetOptionFormString("Update");
            this.btnBrowseUpdate.Text = OptionManager.GetOptionFormString("BrowseSoftware");
            this.lblSoftwareUpdate.Text = OptionManager.GetOptionFormString("FileName");
            this.btnUpdateDevice.Text = OptionManager.GetOptionFormString("Softwareupdate");
            this.btnCancelUpdate.Text = OptionManager.GetOptionFormString("SoftwareUpdateCancel");

            this.grpBoxCurrentEcbSettings.Text = OptionManager.GetOptionFormString("ECBSettings");

            // This runs after the NA reset so a selected device's actual values replace the
            // placeholders just written.
            if(this.SelectedEcb != null)
            {
                this.UpdateSettingReadout();
                this.EnableFormOptions();
                this.EnableDeviceProperties();
            }
        }
        
        /// <summary>
        /// Enabling is routed through Invoker.Gui with this control, like the other UI changes in
        /// this class.
        /// </summary>
        private void EnableFormOptions()
        {
            Invoker.Gui(this, this.EnableAllUpdateOptions);
        }

        /// <summary>
        /// The designer starts the settings group disabled; no shown method disables either group
        /// again.
        /// </summary>
        private void EnableAllUpdateOptions()
        {
            this.grpBoxCurrentEcbSettings.Enabled = true;
            this.grpUpdate.Enabled = true;
        }

        /// <summary>
        /// Walks every EcbProperties value and restyles the rows that have an entry. Uninitialized
        /// rows show the Uninitialized text in crimson, NotSupported rows show NA in dark grey, and
        /// Supported rows turn black while keeping the text UpdateSettingReadout wrote. Any other
        /// status leaves the row untouched.
        /// </summary>
        private void EnableDeviceProperties()
        {
            foreach(EcbProperties property in Enum.GetValues(typeof(EcbProperties)))
            {
                // The device check is repeated on every pass, so with no device selected nothing
                // is restyled.
                if (this._updateEcbFormPropertyDictionary.ContainsKey(property) && this.SelectedDevice != null)
                {
                    switch (this.SelectedEcb.IsDevicePropertySupported(property))
                    {
                        case (DevicePropertyStatus.Uninitialized):
                            this._updateEcbFormPropertyDictionary[property].LabelValue.Text = OptionManager.GetOptionFormString("Uninitialized");
                            this._updateEcbFormPropertyDictionary[property].LabelValue.ForeColor = Color.Crimson;
                            this._updateEcbFormPropertyDictionary[property].LabelName.ForeColor = Color.Crimson;
                            break;
                        case (DevicePropertyStatus.NotSupported):
                            this._updateEcbFormPropertyDictionary[property].LabelValue.Text = OptionManager.GetOptionFormString("NA");
                            this._updateEcbFormPropertyDictionary[property].LabelValue.ForeColor = Color.DarkGray;
                            this._updateEcbFormPropertyDictionary[property].LabelName.ForeColor = Color.DarkGray;
                            break;
                        case (DevicePropertyStatus.Supported):
                            this._updateEcbFormPropertyDictionary[property].LabelValue.ForeColor = Color.Black;
                            this._updateEcbFormPropertyDictionary[property].LabelName.ForeColor = Color.Black;
                            break;
                        default:
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// Copies each setting's text from ConvertSettingsToText into its value label without
        /// checking support status. SelectedEcb must be non-null: every shown caller checks for a
        /// device or is only subscribed while one is set.
        /// </summary>
        private void UpdateSettingReadout()
        {
            this.lblDeviceNameValue.Text = this.SelectedEcb.ConvertSettingsToText("DeviceName");
            this.lblSerialNumberValue.Text = this.SelectedEcb.ConvertSettingsToText("SerialNumber");
            this.lblSoftwareRevisionValue.Text = this.SelectedEcb.ConvertSettingsToText("SoftwareVersion");
            this.lblHardwareRevisionValue.Text = this.SelectedEcb.ConvertSettingsToText("HardwareRevision");

            this.lblTapStaticValue.Text = this.SelectedEcb.ConvertSettingsToText("TapStatic");
            this.lblCylinderVolumeValue.Text = this.SelectedEcb.ConvertSettingsToText("CylinderVolume");
            this.lblSafetyMarginValue.Text = this.SelectedEcb.ConvertSettingsToText("SafetyMargin");
            this.lblLowCylinderValue.Text = this.SelectedEcb.ConvertSettingsToText("LowCylinder");
            this.lblLowPressureValue.Text = this.SelectedEcb.ConvertSettingsToText("LowPressure");
            this.lblConsumptionLtrMinValue.Text = this.SelectedEcb.ConvertSettingsToText("ConsumptionLtrMin");
            this.lblTapPressureValue.Text = this.SelectedEcb.ConvertSettingsToText("TapPressure");
            this.lblTapStrValue.Text = this.SelectedEcb.ConvertSettingsToText("TapStr");
            this.lblUtcValue.Text = this.SelectedEcb.ConvertSettingsToText("Utc");
            this.lblEcoAckValue.Text = this.SelectedEcb.ConvertSettingsToText("EcoAck");
            this.lblRapidDeploymentValue.Text = this.SelectedEcb.ConvertSettingsToText("RapidDeployment");
            this.lblRapidDeploymentStringValue.Text = this.SelectedEcb.ConvertSettingsToText("RapidDeploymentString");
            this.lblReEntryLowCylinderValue.Text = this.SelectedEcb.ConvertSettingsToText("ReEntryLowCylinder");
            this.lblAlertEnabledValue.Text = this.SelectedEcb.ConvertSettingsToText("AlertEnabled");
            this.lblFiftyPercWDEcoAckValue.Text = this.SelectedEcb.ConvertSettingsToText("FiftyPercWDEcoAck");
        }

        /// <summary>
        /// Passes the enable state to the owning OptionsForm. This does nothing when no Ecb is
        /// selected or when GetOptionsForm returns null.
        /// </summary>
        private void EnableDisableButtons(bool input)
        {
            if (this.SelectedEcb != null)
            {
                OptionsForm optionsForm = this.GetOptionsForm();
                optionsForm?.EnableCommunicationButtons(input);
            }
        }

        /// <summary>
        /// Returns the update group to its state before a file is loaded. It does not touch
        /// _updater, so callers pair it with DestroyUpdater.
        /// </summary>
        private void DeactivateUpdateOptions()
        {
            Action action = () =>
            {
                this.btnBrowseUpdate.Enabled = true;
                this.btnUpdateDevice.Enabled = false;
                this.btnCancelUpdate.Enabled = false;
                this.txtUpdate.Text = "";
                this.lstFileContents.Items.Clear();
            };

            Invoker.Gui(this, action);
        }

        /// <summary>
        /// Removes the four handlers attached in UpdateDevice, detaches the updater and clears the
        /// field. _updater must be non-null on entry. Afterwards EnableCommunicationButtons keeps
        /// Update Device off until a new file is loaded.
        /// </summary>
        private void DestroyUpdater()
        {
            this._updater.CurrentSenderSuccess -= this.update_OnCurrentSenderSuccess;
            this._updater.UpdateReply -= this.update_OnUpdateReply;
            this._updater.UpdateSuccess -= this.update_OnUpdateSuccess;
            this._updater.UpdateFailure -= this.update_OnUpdateFailure;
            this._updater.Detach();
            this._updater = null;
        }
        #endregion Methods

        #region Eventhandling
        /// <summary>
        /// Only users with Developer authority get the .srec filter in addition to .zip. Cancelling
        /// the dialog changes nothing and leaves any earlier updater in place. On OK a new
        /// EcbUpdater for the selected Ecb is created before the extension is examined.
        /// </summary>
        private void CreateUpdater()
        {
            string fileName = null;

            OpenFileDialog searchUpdateFile = new OpenFileDialog();
            searchUpdateFile.DefaultExt = ".srec";

            if (LogInHandler.CurrentUserHasAuthority(LogInHandler.Authorities.Developer))
            {
                searchUpdateFile.Filter = "Zip Files (*.zip)|*.zip|Srec Files (*.srec)|*.srec";
            }
            else
            {
                searchUpdateFile.Filter = "Zip Files (*.zip)|*.zip";
            }
            

            searchUpdateFile.Title = OptionManager.GetOptionFormString("BrowseSoftwareFile");

            if (searchUpdateFile.ShowDialog() == DialogResult.OK)
            {
                fileName = searchUpdateFile.FileName;
                this._updater = new EcbUpdater(this.SelectedEcb);

                //because EcbUpdater.UpdaterType is different from the UpdateType (Database.DatabaseBase) we do different check here for what type of update
                if (Path.GetExtension(fileName) == ".zip")
                {
                    // On success the status is reset, the button is enabled, the path is shown and
                    // the list is filled. On failure the updater's ErrorMessage is shown.
                    if (this._updater.LoadZipFile(fileName))
                    {
                        Interaction.Clear();
                        Interaction.SetStatusText(OptionManager.GetOptionFormString("UpdateFileLoaded"));
                        this.btnUpdateDevice.Enabled = true;
                        this.txtUpdate.Text = fileName;
                        this._updater.PopulateListView(this.lstFileContents);
                    }
                    else
                    {
                        this.btnUpdateDevice.Enabled = false;
                        LordaDexMessageBox.Show(this._updater.ErrorMessage, OptionManager.GetOptionFormString("PleaseSelectAValidUpdateFile"), MessageBoxButtons.OK, MessageBoxIcon.Error, false);
                    }
                }
                else if (Path.GetExtension(fileName) == ".srec")
                {
                    if (this._updater.LoadSoftwareFile(fileName))
                    {
                        Interaction.Clear();
                        Interaction.SetStatusText(OptionManager.GetOptionFormString("UpdateFileLoaded"));
                        this.btnUpdateDevice.Enabled = true;
                        this.txtUpdate.Text = fileName;
                        this._updater.PopulateListView(this.lstFileContents);
                    }
                    else
                    {
                        this.btnUpdateDevice.Enabled = false;
                        LordaDexMessageBox.Show(this._updater.ErrorMessage, OptionManager.GetOptionFormString("PleaseSelectAValidUpdateFile"), MessageBoxButtons.OK, MessageBoxIcon.Error, false);
                    }
                }
                else
                {
                    // A file with any other extension still has a fresh updater in _updater, and
                    // its ErrorMessage is shown in the box.
                    this.btnUpdateDevice.Enabled = false;
                    LordaDexMessageBox.Show(this._updater.ErrorMessage, OptionManager.GetOptionFormString("PleaseSelectAValidUpdateFile"), MessageBoxButtons.OK, MessageBoxIcon.Error, false);
                }
            }
        }

        /// <summary>
        /// Runs through Invoker.Gui. A missing updater counts as an incorrect file through the ??
        /// false fallback.
        /// </summary>
        private void UpdateDevice()
        {
            Action action = () =>
            {
                if (this._updater?.CorrectFile ?? false)
                {
                    // The options form's buttons are disabled and only Cancel stays usable while
                    // sending. The progress bar is sized from the packet count of the first step.
                    this.EnableDisableButtons(false);
                    this.btnCancelUpdate.Enabled = true;
                    this.btnBrowseUpdate.Enabled = false;
                    Interaction.SetProgressBarStartValues(this._updater.NextStepNumberOfPackets);
                    // Handlers are attached before StartUpdate so events raised as soon as sending
                    // begins are received.
                    this._updater.CurrentSenderSuccess += this.update_OnCurrentSenderSuccess;
                    this._updater.UpdateReply += this.update_OnUpdateReply;
                    this._updater.UpdateSuccess += this.update_OnUpdateSuccess;
                    this._updater.UpdateFailure += this.update_OnUpdateFailure;
                    // The device is flagged busy here; the success, failure and cancel paths clear
                    // this flag again.
                    this._updater.DeviceToUpdate.IsBusy = true;
                    this._updater.StartUpdate();
                }
                else
                {
                    this.DeactivateUpdateOptions();
                    LordaDexMessageBox.Show(OptionManager.GetOptionFormString("PleaseSelectAValidUpdateFile") + "\n" + this._updater.ErrorMessage, false);
                    this.DestroyUpdater();
                }
            };

            Invoker.Gui(this, action);
        }

        /// <summary>
        /// Called when one sending stage finishes. It shows the stage result and blocks the raising
        /// thread for 2000 ms, then resizes the progress bar for the next stage's message count.
        /// The next-step text is shown only when it is non-empty.
        /// </summary>
        private void update_OnCurrentSenderSuccess(object sender, int remainingDevices, int messagesToSendNextStep, string successString, string nextStepString)
        {
            Interaction.Clear();
            Interaction.SetStatusSuccess(successString);
            Thread.Sleep(2000);
            Interaction.SetProgressBarStartValues(messagesToSendNextStep);
            if (nextStepString != "")
            {
                Interaction.SetStatusText(nextStepString);
            }
        }

        private void update_OnSoftwareUpdateFailure(object sender, string failString)
        {
            Interaction.SetStatusFailed(failString);
            this.EnableDisableButtons(true);
            this.DeactivateUpdateOptions();
            this.DestroyUpdater();
        }

        /// <summary>
        /// DestroyUpdater sets _updater to null, so the device is taken from the sender rather than
        /// the field.
        /// </summary>
        private void update_OnUpdateSuccess(object sender, string successString)
        {
            Interaction.SetStatusSuccess(successString);
            this.EnableDisableButtons(true);
            this.DeactivateUpdateOptions();
            this.DestroyUpdater();

            //Get device to update_success
            object device = (sender as Updater)?.DeviceToUpdate;
            // The is-test also rejects null; when the sender is not an Updater the device's busy
            // flag stays set and its info is not re-read.
            if(device != null && device is Ecb)
            {
                (device as Ecb).IsBusy = false;
                (device as Ecb).GetDeviceInfo();
            }
        }

        /// <summary>
        /// Updates the remaining-packet count and progress bar. Replies that arrive after the
        /// updater is destroyed, or while it is not Updating, are ignored.
        /// </summary>
        private void update_OnUpdateReply(object sender, int remainingMessagesToSend, string currentPhase)
        {
            if (this._updater != null && this._updater.Updating)
            {
                Interaction.SetStatusText(OptionManager.GetOptionFormString("PackagesRemaining") + ": " + remainingMessagesToSend.ToString());
                Interaction.UpdateProgressbarValuesLeft(remainingMessagesToSend);
            }
        }

        /// <summary>
        /// Performs the same cleanup as success but does not re-read device info; the controls are
        /// reset before the failure text is shown.
        /// </summary>
        private void update_OnUpdateFailure(object sender, string failString)
        {
            this.DeactivateUpdateOptions();
            this.DestroyUpdater();
            Interaction.SetStatusFailed(failString);
            this.EnableDisableButtons(true);

            //Get device to update_success
            object device = (sender as Updater)?.DeviceToUpdate;
            if (device != null && device is Ecb)
            {
                (device as Ecb).IsBusy = false;
            }
        }

        /// <summary>
        /// Two separate Invoker.Gui calls keep the order readout first, colouring second, so status
        /// markers are not overwritten.
        /// </summary>
        private void SelectedEcb_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            Invoker.Gui(this, this.UpdateSettingReadout);
            Invoker.Gui(this, this.EnableDeviceProperties);
        }

        /// <summary>
        /// Without a selected Ecb the Browse click does nothing.
        /// </summary>
        private void btn_browse_update_Click(object sender, EventArgs e)
        {
            if (this.SelectedEcb != null)
                this.CreateUpdater();

        }

        /// <summary>
        /// The update starts directly only for a selected Ecb with no unsaved settings. Otherwise
        /// the user is asked Yes/No, and with no Ecb selected the prompt still appears. Choosing No
        /// only posts the cancelled status.
        /// </summary>
        private void btn_update_device_Click(object sender, EventArgs e)
        {
            if (this.SelectedEcb != null && !this.SelectedEcb.AnySettingsChanged)
            {
                this.UpdateDevice();
            }
            else if (LordaDexMessageBox.Show(OptionManager.GetOptionFormString("WarningUnsavedChanges"), OptionManager.GetOptionFormString("Softwareupdate"), MessageBoxButtons.YesNo, MessageBoxIcon.Warning, false) == DialogResult.Yes)
            {
                this.UpdateDevice();
            }
            else
            {
                Interaction.SetStatusFailed(OptionManager.GetOptionFormString("UploadCanceled"));
            }

        }

        /// <summary>
        /// Cancel is ignored when no updater exists. StopUpdate is called while the event handlers
        /// are still attached, and DestroyUpdater removes them afterwards.
        /// </summary>
        private void btnCancelUpdate_Click(object sender, EventArgs e)
        {
            if (this._updater != null)
            {
                this._updater.StopUpdate();
                // The busy flag is cleared here directly, because the cancel path raises none of
                // the success or failure handlers shown in this class.
                this._updater.DeviceToUpdate.IsBusy = false;
                this.DeactivateUpdateOptions();
                this.DestroyUpdater();
                this.EnableDisableButtons(true);
                Interaction.Clear();
                Interaction.SetStatusFailed(OptionManager.GetOptionFormString("UploadCanceled"));
            }
        }
        #endregion
    }
}
