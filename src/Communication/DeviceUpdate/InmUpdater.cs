using System;
using System.IO;
using System.Linq;
using Ionic.Zip;
using CytaDor.Devices;
using CytaDor.Forms;
using CytaDor.Communication.Messages;

namespace CytaDor.Communication.DeviceUpdate
{
    /// <summary>
    /// Class handling updating a LordaDex-facilitated unit
    /// </summary>
    class InmUpdater : ISoftwareUpdater
    {
        /// <summary>
        /// Tracks the two-step update: display firmware first, then the main unit's.
        /// </summary>
        private inmUpdateStates _inmUpdateState;
        private string _filePath;
        private MiWiFriend _device;
        private OptionsFormInteraction _interaction;
        private SwSender _sender;
        private bool _canCancelUpdate;

        public event EndOfSoftwareUpdateEventHandler OnSoftwareUpdateDone;
        public event CanCancelUpdateChangedEventHandler OnCanCancelUpdateChanged;

        private void InvokeOnCanCancelUpdateChanged(bool canCancelUpdate)
        {
            // Stored before the event fires, so handlers reading CanCancelUpdate see the new
            // value.
            _canCancelUpdate = canCancelUpdate;
            OnCanCancelUpdateChanged?.Invoke(_canCancelUpdate, _device);
        }

        /// <summary>
        /// Property for checking if an update can be cancelled
        /// </summary>
        public bool CanCancelUpdate
        {
            get
            {
                return _canCancelUpdate;
            }
        }

        /// <summary>
        /// Extract the main unit software file from the update archive
        /// </summary>
        /// <param name="filePath"></param>
        /// <returns></returns>
        public static Stream AsStream(string filePath)
        {
            using (var zip = ZipFile.Read(filePath))
            {
                MemoryStream stream = new MemoryStream();
                // The returned stream is a copy in memory, so it stays readable after the archive
                // is disposed.
                zip["BacSw.bsf"].Extract(stream);
                stream.Position = 0;
                return stream;
            }
        }

        /// <summary>
        /// Cancels the update if possible
        /// </summary>
        public void CancelUpdate()
        {
            _sender?.CancelMessageDataSender();
            InvokeOnCanCancelUpdateChanged(false);
            // Setting Cancelled sends AdvanceInmUpdateState to its default branch, which reports
            // the cancel rather than starting the main unit update.
            _inmUpdateState = inmUpdateStates.Cancelled;
        }

        public void StartUpdate(string filepath, MiWiFriend device, OptionsFormInteraction interaction)
        {
            _filePath = filepath;
            _device = device;
            _interaction = interaction;
            _inmUpdateState = inmUpdateStates.NotStarted;
            UpdateFromInm();
        }

        //Unzip and calls update on the for uC update file
        private void UpdateFromInm()
        {
            // Runs once for the display step and again for the main unit step; any other state
            // extracts nothing.
            using (var zip = ZipFile.Read(_filePath))
            {
                MemoryStream stream = new MemoryStream();
                switch (_inmUpdateState)
                {
                    case inmUpdateStates.NotStarted:
                        zip["DduSw.bsf"].Extract(stream);
                        _inmUpdateState = inmUpdateStates.UpdateDdu;
                        break;
                    case inmUpdateStates.UpdateDduVerified:
                        _inmUpdateState = inmUpdateStates.UpdateBac;
                        zip["BacSw.bsf"].Extract(stream);
                        break;
                }

                //Fall-through check due to uninitialized _inmUpdateState
                if (_inmUpdateState == 0)
                {
                    return;
                }

                // Rewind after extraction so the packager reads the file from its start.
                stream.Position = 0;
                _sender = SoftwareUpdateUtilities.UpdateUnit(stream, _device, _interaction);
                _sender.OnEndOfSoftwareUpdate += Sender_OnEndOfSoftwareUpdate;
                _sender.OnVerifyingSoftware += Sender_OnVerifyingSoftware;
                _sender.Start();

                // Cancelling is allowed only once sending has started; verification turns it off
                // again.
                InvokeOnCanCancelUpdateChanged(true);
            }
        }

        /// <summary>
        /// Unregister actions related to updating.
        /// </summary>
        /// <param name="success"></param>
        /// <param name="device"></param>
        private void Sender_OnEndOfSoftwareUpdate(bool success, Device device)
        {
            if (success)
            {
                // After the display step succeeds, the main unit step waits for a message from the
                // rebooted display instead of starting at once.
                if (_inmUpdateState == inmUpdateStates.UpdateDdu)
                {
                    _device.Dongle.MessageReceived += SwUpdateDisplayDoneHandler; // wait for display to reboot before verifying with update Bac
                }
                else
                {
                    OnSoftwareUpdateDone?.Invoke(success, device);
                }
            }
            else
            {
                OnSoftwareUpdateDone?.Invoke(success, device);
            }

            // Handlers are removed and the sender dropped so the next step's sender does not
            // report twice, and a later cancel does not reach this one.
            _sender.OnEndOfSoftwareUpdate -= Sender_OnEndOfSoftwareUpdate;
            _sender.OnVerifyingSoftware -= Sender_OnVerifyingSoftware;
            _sender = null;
        }

        /// <summary>
        /// Invoke the current state to give clients the opportunity to cancel the update
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Sender_OnVerifyingSoftware(object sender, EventArgs e)
        {
            InvokeOnCanCancelUpdateChanged(false);
        }

        private void SwUpdateDisplayDoneHandler(object sender, Message message)
        {
            byte[] sentenceBeginPattern = new byte[] { 0x12, 0x38, 0x09, 0x07 };
            // Matches only messages whose payload starts with the display's update header; other
            // traffic is ignored and the handler stays attached.
            if (sentenceBeginPattern.SequenceEqual(message.Payload.Take(sentenceBeginPattern.Length)))
            {
                // Detached before advancing so the next update step cannot trigger it again.
                _device.Dongle.MessageReceived -= SwUpdateDisplayDoneHandler;
                AdvanceInmUpdateState();
            }
        }

        /// <summary>
        /// There are 2 distinct unit updates. To prevent async issues, we perform the uC update first, and verify that its ok.
        /// When the uC is verified, we launch the actual main processor software update. The update states are used to track
        /// the current state.
        /// </summary>
        private void AdvanceInmUpdateState()
        {
            switch (_inmUpdateState)
            {
                case inmUpdateStates.UpdateDdu:
                    _inmUpdateState = inmUpdateStates.UpdateDduVerified;
                    UpdateFromInm();
                    break;
                case inmUpdateStates.UpdateBac:
                    _inmUpdateState = inmUpdateStates.UpdateBacVerified;
                    break;
                default:
                    // Cancelled, or any other state, starts no further step; only a cancel is
                    // reported to the user.
                    if (_inmUpdateState == inmUpdateStates.Cancelled)
                    {
                        _interaction.SetStatusFailed(OptionManager.GetOptionFormString("UploadCanceled"));
                    }
                    break;
            }
        }
    }
}
