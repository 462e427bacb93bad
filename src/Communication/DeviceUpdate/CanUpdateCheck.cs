using CytaDor.Communication.Messages;
using CytaDor.Communication.MessageListSender;
using CytaDor.Devices;
using CytaDor.Utilities;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Windows.Forms;
using Message = CytaDor.Communication.Messages.Message;

namespace CytaDor.Communication.DeviceUpdate
{
    /// <summary>
    /// Checks a sensor for stored log data before a firmware update and lets the user decide
    /// whether to go on; other device types always pass.
    /// </summary>
    class CanUpdateCheck
    {
        private IMiwiUnit _unit;
        private TaskCompletionSource<bool> _canStartDownload;

        /// <summary>
        /// Constructor, setting fields needed to check unit for log
        /// </summary>
        /// <param name="unit"></param>
        public CanUpdateCheck(IMiwiUnit unit)
        {
            _unit = unit;
        }

        /// <summary>
        ///     Determines if the unit has unresolved logs. If it does, the user is given the 
        /// choice to proceed or not.
        /// </summary>
        /// <returns></returns>
        public async Task<bool> CanUpdate()
        {
            if (_unit.DeviceType == EDeviceType.BAC)
            {
                return await GetLogSizeAndProcced(_unit);
            }

            return true;
        }

        /// <summary>
        /// Request log size from an unit and determines if we can proceed with the firmware update
        /// based on wether or not the unit has log data
        /// </summary>
        /// <param name="unit"></param>
        /// <returns></returns>
        private async Task<bool> GetLogSizeAndProcced(IMiwiUnit unit)
        {
            // A new completion source per request, so a reply to an earlier request cannot
            // complete this one.
            _canStartDownload = new TaskCompletionSource<bool>();

            var messageList = new List<Message>();

            var bacMsg = new RadioTxMessage(unit);
            bacMsg.AddByte(18);
            bacMsg.AddByte(69);
            bacMsg.AddByte(1);
            messageList.Add(bacMsg);

            var getLogSizeSender = new BacMessageListDataSender(unit, messageList, OptionManager.GetOptionFormString("SoftwareUploadFailed"), "");
            getLogSizeSender.MsgListSendReply += GetLogSizeSuccess;
            getLogSizeSender.MsgListSendFail += GetLogSizeFailed;
            getLogSizeSender.StartTransmission();

            // Completes only when one of the two handlers sets a result; a reply that is not a
            // log size reply stops the update.
            await _canStartDownload.Task;
            return _canStartDownload.Task.Result;
        }

        /// <summary>
        /// Method to call if the sender fails it's send attempt
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="nrOfSentMessages"></param>
        /// <param name="failString"></param>
        private void GetLogSizeFailed(object sender, int nrOfSentMessages, string failString)
        {
            // TrySetResult keeps a late failure from overriding a result that was already set.
            _canStartDownload.TrySetResult(false);
        }

        /// <summary>
        /// Method to call if the sender was able to successfully send a request for the unit log size
        /// </summary>
        /// <param name="receivedData"></param>
        /// <param name="remainingMessagesToSend"></param>
        private void GetLogSizeSuccess(object sender, byte[] receivedData, int remainingMessagesToSend)
        {
            // Only a log size reply of at least six bytes (the handler reads up to index 5) lets
            // the update go on; any other reply stops it.

            if (receivedData != null && receivedData.Length >= 6 && receivedData[0] == 0x45 && receivedData[1] == 0x01)
            {
                // Log size is little-endian in bytes 2 to 5, e.g. 10 00 00 00 gives 16.
                uint logSize = (uint)(receivedData[5] << 24 | receivedData[4] << 16 | receivedData[3] << 8 | receivedData[2]);

                if(logSize > 0) // Display warning to user about log data if there is any data, allow user to end update
                {
                    // Only a Yes answer lets the update go on; any other answer stops it.
                    DialogResult containsLogDataResult = LordaDexMessageBox.Show(OptionManager.GetOptionFormString("containsLogData"), "", MessageBoxButtons.YesNo, false);
                    _canStartDownload.TrySetResult(containsLogDataResult == DialogResult.Yes);
                }
                else
                {
                    _canStartDownload.TrySetResult(true); // proceed with update, no log data on unit
                }
            }
            else
            {
                _canStartDownload.TrySetResult(false);
            }
        }
    }
}
