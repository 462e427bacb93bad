using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using CytaDor.Communication.DeviceUpdate;
using CytaDor.Communication.MessageListSender;
using CytaDor.Communication.Messages;
using CytaDor.Devices;
using CytaDor.Utilities;
using Message = CytaDor.Communication.Messages.Message;

namespace CytaDor.Forms
{
    /// <summary>
    /// Updates the firmware of an old Spirocom ("1a") unit, which only speaks the string protocol
    /// and so does not show up under the dongle. The .txt firmware file is parsed and packed as in
    /// UpdateSpirocom and sent raw through the Spirocom dongle, one packet per acknowledge.
    /// </summary>
    public partial class UpdateSpirocom1aFwForm : Form
    {
        private static NLog.Logger logger = NLog.LogManager.GetCurrentClassLogger();
        private BacMiMDIParent _parent;
        private SpirocomDongle _updatingDongle;
        private SpiroMessageListDataSender _sender;

        public UpdateSpirocom1aFwForm()
        {
            InitializeComponent();
            // Creating the handle here lets Invoker.Gui reach the controls from the sender thread.
            this.CreateControl();
        }

        public void Init(BacMiMDIParent parent)
        {
            _parent = parent;
            loadStrings();
        }

        private void loadStrings()
        {
            this.Text = OptionManager.GetOptionFormString("UpdateSoftwareSpirocom");
            fileNameLabel.Text = OptionManager.GetOptionFormString("FirmwareFile");
            browseButton.Text = OptionManager.GetOptionFormString("BrowseSoftware");
            updateButton.Text = OptionManager.GetOptionFormString("Softwareupdate");
        }

        private void browseButton_Click(object sender, EventArgs e)
        {
            OpenFileDialog openFileDialog = new OpenFileDialog();
            openFileDialog.DefaultExt = ".txt";
            openFileDialog.Filter = OptionManager.GetOptionFormString("SoftwareFiles") + " (*.txt)|*.txt";
            openFileDialog.Title = OptionManager.GetOptionFormString("BrowseSoftwareFile");
            if (openFileDialog.ShowDialog(this) == DialogResult.OK)
            {
                fileNameTextBox.Text = openFileDialog.FileName;
            }
        }

        /// <summary>
        /// Builds the firmware packets as UpdateSpirocom does: data packets per element block with
        /// a running sequence number, then the firmware end packet.
        /// </summary>
        private static UpdatePackage CreateFirmwarePackage(string fileContent)
        {
            UpdatePackage package = new UpdatePackage(OptionManager.GetOptionFormString("FirmwareFile"));
            int pktSeqNr = 0;
            foreach (AddressBlock block in FirmwareFileParser.Parse(fileContent))
            {
                foreach (AddressElementBlock elementBlock in block.ElementBlocks)
                {
                    LinkedList<byte[]> packets = SpiroCommunication.CreateFirmwareDataPackets((ushort)pktSeqNr, elementBlock.ElementsAsArray);
                    package.addPackets(packets);
                    pktSeqNr += packets.Count;
                }
            }
            package.addPacket(SpiroCommunication.CreateFirmwareEndPacket());
            return package;
        }

        private void updateButton_Click(object sender, EventArgs e)
        {
            UpdatePackage package;
            try
            {
                package = CreateFirmwarePackage(File.ReadAllText(fileNameTextBox.Text));
            }
            catch (Exception ex)
            {
                logger.Error(ex);
                LordaDexMessageBox.Show(OptionManager.GetOptionFormString("PleaseSelectAValidSoftwareFile"), false);
                return;
            }

            SpirocomDongle dongle = _parent?.GetSpirocomDongle();
            if (dongle == null)
            {
                LordaDexMessageBox.Show(OptionManager.GetOptionFormString("NoDeviceChosen"), false);
                return;
            }

            // Polling stops while the packets are sent and starts again when the transfer ends.
            _updatingDongle = dongle;
            dongle.IsPolling = false;
            List<Message> messages = SpiroMessages.CreateMsgListFromUploadPackage(package, dongle).Cast<Message>().ToList();
            _sender = new SpiroMessageListDataSender(null, messages, OptionManager.GetOptionFormString("SoftwareUploadFailed"), OptionManager.GetOptionFormString("SoftwareUploadComplete"), OptionManager.GetOptionFormString("ConfigNotSupported"));
            _sender.MsgListSendReply += sender_MsgListSendReply;
            _sender.MsgListSendSuccess += sender_MsgListSendSuccess;
            _sender.MsgListSendFail += sender_MsgListSendFail;

            progressBar.Maximum = messages.Count;
            progressBar.Value = 0;
            statusLabel.Text = OptionManager.GetOptionFormString("UploadingSoftware");
            browseButton.Enabled = false;
            updateButton.Enabled = false;
            _sender.StartTransmission();
        }

        private void sender_MsgListSendReply(object sender, byte[] receivedData, int remainingMessagesToSend)
        {
            Invoker.Gui(this, () =>
            {
                progressBar.Value = System.Math.Max(0, System.Math.Min(progressBar.Maximum, progressBar.Maximum - remainingMessagesToSend));
                statusLabel.Text = OptionManager.GetOptionFormString("PackagesRemaining") + ": " + remainingMessagesToSend;
            });
        }

        private void sender_MsgListSendSuccess(object sender, int remainingMessagesToSend, string sucessString)
        {
            EndTransfer(sucessString, true);
        }

        private void sender_MsgListSendFail(object sender, int nrOfSentMessages, string failString)
        {
            EndTransfer(failString, false);
        }

        private void EndTransfer(string status, bool success)
        {
            DetachSender();
            Invoker.Gui(this, () =>
            {
                if (success)
                {
                    progressBar.Value = progressBar.Maximum;
                }
                statusLabel.Text = status;
                browseButton.Enabled = true;
                updateButton.Enabled = true;
            });
        }

        /// <summary>
        /// Unhooks the sender's events and lets the dongle poll again.
        /// </summary>
        private void DetachSender()
        {
            if (_sender != null)
            {
                _sender.MsgListSendReply -= sender_MsgListSendReply;
                _sender.MsgListSendSuccess -= sender_MsgListSendSuccess;
                _sender.MsgListSendFail -= sender_MsgListSendFail;
                _sender = null;
            }
            if (_updatingDongle != null)
            {
                _updatingDongle.IsPolling = true;
                _updatingDongle = null;
            }
        }

        /// <summary>
        /// Closing during a transfer stops it, so the sender no longer reports to a closed form.
        /// </summary>
        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            SpiroMessageListDataSender running = _sender;
            DetachSender();
            running?.Stop();
            base.OnFormClosing(e);
        }
    }
}
