using CytaDor.Communication;
using CytaDor.Communication.DeviceUpdate.SpirocomDongle;
using CytaDor.Communication.Messages;
using CytaDor.Communication.MessageListSender;
using CytaDor.Communication.Protocols;
using CytaDor.Devices;
using CytaDor.Utilities;
using NLog;
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;

namespace CytaDor.Forms.OptionsFormTabs.SpirocomTabs
{
    public partial class SpirocomDongleUpdate : IGarratixUserControl
    {
        /// <summary>
        /// Selected device as a dongle object type, for easy use in this UC.
        /// </summary>
        public SpirocomDongle SelectedSpirocomDongle => selectedDevice as SpirocomDongle;
        /// <summary>
        /// Default constructor.
        /// </summary>
        public SpirocomDongleUpdate()
        {
            InitializeComponent();
            btnUpdateSoftware.Enabled = false;
            btnCancel.Enabled = false;
        }
        /// <summary>
        /// Loads all the strings in this UC from the <see cref="OptionManager"/>.
        /// </summary>
        public override void LoadStrings()
        {
            grpbSoftwareUpdate.Text = OptionManager.GetOptionFormString("Softwareupdate");
            lblSoftwareUpdate.Text = OptionManager.GetOptionFormString("FileName");
            btnBrowseSoftware.Text = OptionManager.GetOptionFormString("BrowseSoftware");
            btnUpdateSoftware.Text = OptionManager.GetOptionFormString("Softwareupdate");
            btnCancel.Text = OptionManager.GetOptionFormString("Cancel");
        }
        /// <summary>
        /// Enables the correct communication buttons in this UC. 
        /// </summary>
        public override void EnableCommunicationButtons(bool enable)
        {
            Action action = () =>
            {
                // While an update runs, only Cancel follows the enable flag. Browse and Update
                // stay off so the file and the transfer cannot be restarted mid-flash.
                if (UpdateSpirocomDongleSoftware.IsUpdating)
                {
                    btnBrowseSoftware.Enabled = false;
                    btnUpdateSoftware.Enabled = false;
                    btnCancel.Enabled = enable;
                    return;
                }
                btnBrowseSoftware.Enabled = enable;
                // Update is switched on only when communication is enabled and a valid file is
                // loaded, and switched off otherwise.
                if (enable && !string.IsNullOrEmpty(txtSoftwareUpdate.Text) && File.Exists(txtSoftwareUpdate.Text) && UpdateSpirocomDongleSoftware.ValidateFirmware(txtSoftwareUpdate.Text))
                {
                    btnUpdateSoftware.Enabled = enable;
                }
                else
                {
                    btnUpdateSoftware.Enabled = false;
                }
                btnCancel.Enabled = false;
            };
            Invoker.Gui(this, action);
        }
        /// <summary>
        /// Opens a file dialog that lets the user browse the hex files for the software and selects it.
        /// </summary>
        /// <returns>The selected software file path.</returns>
        private string UpdateSoftwareFileSelect()
        {
            // Null means the dialog was cancelled. Callers treat null as no selection.
            string updateFile = null;
            OpenFileDialog updateSoftwareFile = new OpenFileDialog();
            updateSoftwareFile.DefaultExt = ".hex";
            updateSoftwareFile.Filter = OptionManager.GetOptionFormString("SoftwareFiles") + " (*.hex)|*.hex";
            updateSoftwareFile.Title = OptionManager.GetOptionFormString("BrowseSoftwareFile");
            if (updateSoftwareFile.ShowDialog() == DialogResult.OK)
            {
                updateFile = updateSoftwareFile.FileName;
            }
            return updateFile;
        }

        /// <summary>
        /// Sends the given messages to the dongle to initiate the dongle software update.
        /// </summary>
        private void SendSoftwareModeMessage()
        {
            // The updater is static and shared, so it is pointed at this page and its status
            // interaction before each run.
            UpdateSpirocomDongleSoftware.OptionsFormInteraction = Interaction;
            UpdateSpirocomDongleSoftware.OptionsForm = this;
            SelectedSpirocomDongle.detectionEnabled = false;
            SelectedSpirocomDongle.IsPolling = false;
            // Only the failure handler is attached. On success this page does not restore polling
            // or the buttons, so the updater is left to carry the flash on from bootloader mode.
            NorbelorListDataSender MsgListSender = new NorbelorListDataSender(SelectedSpirocomDongle, SelectedSpirocomDongle.GetDongleSoftwareUpdateModeMessages(), OptionManager.GetOptionFormString("SoftwareUploadFailed"), OptionManager.GetOptionFormString("SoftwareUploadComplete"), OptionManager.GetOptionFormString("ConfigNotSupported"));
            MsgListSender.MsgListSendFail += update_MsgListSendFail;
            Interaction.SetStatusText(OptionManager.GetOptionFormString("UploadingSoftware"));
            EnableDisableButtons(false);
            // Bootloader mode is set before transmission starts, and the failure handler clears
            // it.
            SelectedSpirocomDongle.BootLoaderMode = true;
            MsgListSender.StartTransmission();
        }
        /// <summary>
        /// Enables or disables the correct buttons for sending / cancel messages in this UC.
        /// </summary>
        /// <param name="input"></param>
        private void EnableDisableButtons(bool input)
        {
            if (SelectedSpirocomDongle != null)
            {
                GetOptionsForm()?.EnableCommunicationButtons(input);
            }
        }
        /// <summary>
        /// Updates the UC depending on failed message update event.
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
            // This clears bootloader mode on the dongle that sent the failure, not the current
            // selection.
            if (dongle != null)
            {
                dongle.BootLoaderMode = false;
            }
        }
        /// <summary>
        /// Controls the firmware update button greying out depending on if the text entered is a valid firmware file.
        /// </summary>
        /// <param name="sender">Sender of the event.</param>
        /// <param name="e">Event arguments.</param>
        private void tbSoftwareUpdate_TextChanged(object sender, EventArgs e)
        {
            // This runs on every keystroke, so each edit re-validates the typed path on disk.
            btnUpdateSoftware.Enabled = (File.Exists(txtSoftwareUpdate.Text) && UpdateSpirocomDongleSoftware.ValidateFirmware(txtSoftwareUpdate.Text));
        }
        /// <summary>
        /// Controls the functioning of the button to browse for software update files.
        /// </summary>
        /// <param name="sender">Sender of the event.</param>
        /// <param name="e">Event arguments.</param>
        private void btnBrowseSoftware_Click(object sender, EventArgs e)
        {
            string updateFile = UpdateSoftwareFileSelect();
            if (updateFile != null)
            {
                // A chosen file that fails validation is not put in the text box, so the previous
                // path is kept.
                if (UpdateSpirocomDongleSoftware.ValidateFirmware(updateFile))
                {
                    txtSoftwareUpdate.Text = updateFile;
                    Interaction.Clear();
                    Interaction.SetStatusText(OptionManager.GetOptionFormString("SoftwareFileLoaded"));
                }
                else
                {
                    MessageBox.Show(OptionManager.GetOptionFormString("PleaseSelectAValidSoftwareFile"));
                }
            }
        }
        /// <summary>
        /// Controls the functioning of the update software button that first checks for a valid firmware file and then sends start update to the dongle.
        /// </summary>
        /// <param name="sender">Sender of the event.</param>
        /// <param name="e">Event arguments.</param>
        private void btnUpdateSoftware_Click(object sender, EventArgs e)
        {
            // The file is validated again because it may have changed or been removed since it was
            // picked.
            if (UpdateSpirocomDongleSoftware.ValidateFirmware(txtSoftwareUpdate.Text))
            {
                SendSoftwareModeMessage();
                // These are set after SendSoftwareModeMessage, so they override the button states
                // it just applied through EnableDisableButtons(false).
                btnUpdateSoftware.Enabled = false;
                btnCancel.Enabled = true;
            }
            else
            {
                MessageBox.Show(OptionManager.GetOptionFormString("PleaseSelectAValidSoftwareFile"));
            }
        }

        /// <summary>
        /// Cancels the update. What is actually cancelled depends on the state of the updater.
        /// </summary>
        /// <param name="sender">Sender of the event.</param>
        /// <param name="e">Event arguments.</param>
        private void btnCancel_Click(object sender, EventArgs e)
        {
            UpdateSpirocomDongleSoftware.CancelUpdate();
        }
    }
}
