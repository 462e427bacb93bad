/*
 * Event handlers for a device settings control. A turn-back level typed into the text box is
 * clamped to 0–100. The short-test not-full level is held at or below the full-test level. A
 * change to the Region setting hides features for that region. The settings are uploaded as a list
 * of configuration messages followed by one fixed save message, with handlers for failure, success
 * and replies attached before sending starts.
 */
using CytaDor.Communication;
using CytaDor.Communication.Messages;
using CytaDor.Communication.MessageListSender;
using CytaDor.Devices;
using CytaDor.Forms;
using CytaDor.Utilities;
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;
using NLog;
using Message = CytaDor.Communication.Messages.Message;

namespace CytaDor.Forms
{
    public partial class BacServiceSettings : IGarratixUserControl
    {
        private void TxtTurnBackLevel_TextChanged(object sender, EventArgs e)
        {
            // The localized "Dynamic" string is a valid entry, so it is left as typed and not
            // parsed.
            if (txtTurnBackLevel.Text != OptionManager.GetOptionFormString("Dynamic"))
            {
                ushort result;
                // Empty text, as left while the user clears or retypes the level, stays as it is.
                // Other text that does not parse (letters, a sign or a number beyond the ushort
                // range) becomes 0, and the box is then overwritten with "0".
                if (txtTurnBackLevel.Text.Length == 0)
                    return;
                if (!ushort.TryParse(txtTurnBackLevel.Text, out result))
                    result = 0;

                // Values above 100 are capped, so typing "250" leaves "100" in the box. Writing
                // the parsed value back also normalizes leading zeros: "007" becomes "7".
                if (result > 100)
                    result = 100;
                txtTurnBackLevel.Text = result.ToString();
            }
        }

        private void NudCylynderNotFullLevelFullTest_ValueChanged(object sender, EventArgs e)
        {
            // While the controls are being filled from loaded data, the clamp is skipped so the
            // order in which the two values are loaded cannot change the loaded short-test value.
            if (!_isConfiguringGui)
            {
                if (nudCylinderNotFullLevelShortTest.Value > nudCylynderNotFullLevelFullTest.Value)
                    nudCylinderNotFullLevelShortTest.Value = nudCylynderNotFullLevelFullTest.Value;
            }
        }

        private void NudCylinderNotFullLevelShortTest_ValueChanged(object sender, EventArgs e)
        {
            // The short-test level is capped only when the full test is enabled. With full 60 and
            // short 80, short becomes 60.
            if (rbtnFullTestEnabledYes.Checked)
            {
                if (nudCylinderNotFullLevelShortTest.Value > nudCylynderNotFullLevelFullTest.Value)
                    nudCylinderNotFullLevelShortTest.Value = nudCylynderNotFullLevelFullTest.Value;
            }
        }

        private void RbtnFullTestEnabledYes_CheckedChanged(object sender, EventArgs e)
        {
            // Switching the full test on applies the same cap at once, so a short-test value left
            // too high while the full test was off is lowered.
            if (rbtnFullTestEnabledYes.Checked)
            {
                if (nudCylinderNotFullLevelShortTest.Value > nudCylynderNotFullLevelFullTest.Value)
                    nudCylinderNotFullLevelShortTest.Value = nudCylynderNotFullLevelFullTest.Value;
            }
        }

        private void Default_SettingChanging(object sender, SettingChangingEventArgs e)
        {
            if (this.SelectedBac != null
                && e.SettingName == "Region")
            {
                // The new value is cast with as, so a value that is not a CultureInfo arrives here
                // as null.
                HideRegionSpecificFeatures((e.NewValue as CultureInfo));
            }
        }

        private void SetServiceTimeButton_Click(object sender, EventArgs e)
        {
            SetServiceTime();
        }

        private void btnSetCustomTime_Click(object sender, EventArgs e)
        {
            SetTime();
        }

        private void btnSaveServiceSettings_Click(object sender, EventArgs e)
        {
            this.GetOptionsForm().EnableCommunicationButtons(false);
            List<Message> messages = GenerateConfigurationMessages(true);

            // This fixed save message is added after the configuration messages, so it is sent
            // last.
            RadioTxMessage saveMessage = new RadioTxMessage(this.SelectedBac);
            saveMessage.AddByte(18);
            saveMessage.AddByte(56);
            saveMessage.AddByte(7);
            saveMessage.AddByte(24);
            messages.Add(saveMessage);

            BacMessageListDataSender settingsDataSender = new BacMessageListDataSender(this.SelectedBac, messages,
                OptionManager.GetOptionFormString("SettingsUploadFailed"),
                OptionManager.GetOptionFormString("SettingsUploadCompleted"));
            settingsDataSender.MsgListSendFail += new OnMessageListSendFail(SettingsDataSender_MsgListSendFail);
            settingsDataSender.MsgListSendSuccess += new OnMessageListSendSuccess(SettingsDataSender_MsgListSendSuccess);
            // Both success handlers run when the whole list has been sent.
            settingsDataSender.MsgListSendSuccess += new OnMessageListSendSuccess(SetSettingsSuccess);
            settingsDataSender.MsgListSendReply += new OnMessageListSendReply(SettingsDataSender_Reply);

            // The device is marked busy before transmission starts.
            this.SelectedBac.IsBusy = true;
            settingsDataSender.StartTransmission();
            Interaction.SetStatusText(OptionManager.GetApplicationMessageString("SendingServiceSettings"));
            // The progress bar counts every message in the list, including the save message.
            Interaction.SetProgressBarStartValues(messages.Count);
        }

        protected override void Dispose(bool disposing)
        {
            // Child components are disposed only on an explicit Dispose call, not from a
            // finalizer.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }

}
