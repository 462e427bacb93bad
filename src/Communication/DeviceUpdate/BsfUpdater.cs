/*
 * Runs a device software update from a file path: it opens the file as a stream and passes it,
 * with the device and form interaction, to SoftwareUpdateUtilities.UpdateUnit, which returns the
 * sender that performs the transfer. Once the sender starts, OnCanCancelUpdateChanged is raised
 * with true, and it is raised with false on cancel or when verification begins. The end result is
 * passed on through OnSoftwareUpdateDone, and then the sender is detached and dropped.
 */
using CytaDor.Devices;
using CytaDor.Forms;
using System;
using System.IO;

namespace CytaDor.Communication.DeviceUpdate
{
    class BsfUpdater : ISoftwareUpdater
    {
        private SwSender sender;
        private MiWiFriend device;
        private bool _canCancelUpdate;

        public event EndOfSoftwareUpdateEventHandler OnSoftwareUpdateDone;
        public event CanCancelUpdateChangedEventHandler OnCanCancelUpdateChanged;

        /// <summary>
        /// The flag is stored before the event is raised, so handlers that read CanCancelUpdate see
        /// the new value.
        /// </summary>
        private void InvokeOnCanCancelUpdateChanged(bool canCancelUpdate)
        {
            _canCancelUpdate = canCancelUpdate;
            if (OnCanCancelUpdateChanged != null)
            {
                OnCanCancelUpdateChanged(_canCancelUpdate, this.device);
            }
        }

        public bool CanCancelUpdate
        {
            get { return _canCancelUpdate; }
        }

        public static Stream AsStream(string filePath)
        {
            Stream bsfStream = File.OpenRead(filePath);
            return bsfStream;
        }

        public void CancelUpdate()
        {
            // The null-conditional call lets cancel run before any start or after the sender has
            // been dropped; the flag still becomes false.
            sender?.CancelMessageDataSender();
            InvokeOnCanCancelUpdateChanged(false);
        }

        public void StartUpdate(string filepath, MiWiFriend device, OptionsFormInteraction interaction)
        {
            Stream bsf_stream = File.OpenRead(filepath);
            this.device = device;
            sender = SoftwareUpdateUtilities.UpdateUnit(bsf_stream, device, interaction);
            // Handlers are attached before Start, so events raised during or right after starting
            // are received.
            sender.OnEndOfSoftwareUpdate += Sender_OnEndOfSoftwareUpdate;
            sender.OnVerifyingSoftware += Sender_OnVerifyingSoftware;
            sender.Start();
            InvokeOnCanCancelUpdateChanged(true);
        }

        private void Sender_OnEndOfSoftwareUpdate(bool success, Device device)
        {
            if (OnSoftwareUpdateDone != null)
            {
                OnSoftwareUpdateDone(success, device);
            }

            // With the sender detached and set to null, a later CancelUpdate no longer touches
            // this transfer, and the next StartUpdate builds a fresh sender.
            sender.OnEndOfSoftwareUpdate -= Sender_OnEndOfSoftwareUpdate;
            sender.OnVerifyingSoftware -= Sender_OnVerifyingSoftware;
            sender = null;
        }

        private void Sender_OnVerifyingSoftware(object sender, EventArgs e)
        {
            InvokeOnCanCancelUpdateChanged(false);
        }
    }
}
