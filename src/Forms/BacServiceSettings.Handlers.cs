/*
 * Keeps the BAC service settings controls consistent with each other, converts shown pressure and
 * temperature values when units change, and sends time, clock and clear commands to the selected
 * BAC. A send disables the communication buttons, builds a list of RadioTxMessage objects, and
 * hands it to a BacMessageListDataSender. The sender's reply handler advances the progress bar and
 * feeds received bytes to the BAC; its success and fail handlers detach themselves and re-enable
 * the buttons only if the target is still the selected BAC. Reading settings swaps the BAC's
 * PropertyChanged handler for a read-completion handler and swaps it back afterwards, with
 * _isConfiguringGui raised around programmatic updates. The unit labels next to the numeric boxes
 * record which unit the boxes currently hold.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;
using CytaDor.Communication.Messages;
using CytaDor.Communication.MessageListSender;
using CytaDor.Devices;
using CytaDor.Devices.DeviceProperties;
using CytaDor.Forms;
using CytaDor.Utilities;
using Message = CytaDor.Communication.Messages.Message;
using BacTypes = CytaDor.BAC_HW_ID;
using Math = System.Math;

namespace CytaDor.Forms
{
    public partial class BacServiceSettings : IGarratixUserControl
    {
        /// <summary>
        /// Applies the rules that tie dependent groups to their parent radio buttons or checkbox.
        /// When a group is disabled, its radios are forced to the No or Normal choice, so a locked
        /// group never keeps an active option. It also resets the low air warning level for certain
        /// hardware types. All changes run in one action passed to Invoker.Gui, and nothing happens
        /// for a null BAC or a BAC other than SelectedBac.
        /// </summary>
        private void CheckDependingCheckBoxesAndRadios(Devices.Bac bac)
        {
            if ((bac != null) && (bac == SelectedBac))
            {
                Action guiUpdate = () =>
                {
                    //Turn back level
                    if (checkDynamicTBL.Checked)
                    {
                        // With dynamic turn back level on, the text box is locked and shows the
                        // localized word instead of a number. Turning it off here only unlocks the
                        // box. The text is restored in checkDynamicTBL_CheckedChanged.
                        txtTurnBackLevel.Enabled = false;
                        txtTurnBackLevel.Text = OptionManager.GetOptionFormString("Dynamic");
                    }
                    else
                    {
                        txtTurnBackLevel.Enabled = true;
                    }

                    //Cylinder not full level
                    grpCylinderNotFullLevelFullTest.Enabled = rbtnFullTestEnabledYes.Checked;
                    // Each cylinder-not-full group follows only its own test-enabled radio. Their
                    // values are left as they are when the group is disabled.
                    grpCylinderNotFullLevelShortTest.Enabled = rbtnShortTestEnabledYes.Checked;

                    //Show test ok
                    grpShowTestOk.Enabled = rbtnShortTestEnabledYes.Checked;

                    // Show test ok depends on the short test. Disabling the short test also forces
                    // this answer to No.
                    if (!grpShowTestOk.Enabled)
                    {
                        rbtnShowTestOkNo.Checked = true;
                    }

                    //Temperature Alarm
                    grpTempAlarmLevel.Enabled = rbtnTempAlarmEnabledYes.Checked;

                    //Low Air Warning
                    bool lowAirWarning = rbtnLowAirWarningEnabledYes.Checked && !bac.HardwareType.ContainsAny((byte)BacTypes.ALP1, (byte)BacTypes.ALP1TW, (byte)BacTypes.ALP2TW);
                    // For ALP1, ALP1TW and ALP2TW hardware this flag is false even when the
                    // warning radio is Yes. Those devices cannot edit the level or mutable groups,
                    // and get a computed level below instead.
                    grpLowAirWarningLevel.Enabled = lowAirWarning;

                    grpMutableLowAirWarning.Enabled = lowAirWarning;

                    if (!grpMutableLowAirWarning.Enabled)
                    {
                        rbtnMutableLowAirWarningNo.Checked = true;
                    }

                    // Unlike the level group, the volume group depends only on the radio and not
                    // on the hardware type.
                    grpLowAirWarningVolume.Enabled = rbtnLowAirWarningEnabledYes.Checked;

                    if (!grpLowAirWarningVolume.Enabled)
                    {
                        rbtnLowAirWarningVolumeNormal.Checked = true;
                    }

                    //Low Air Warning Level Default when switching between LAP-1, LAP-1C, LAP-2
                    if (bac.HardwareType.ContainsAny((byte)BacTypes.ALP1, (byte)BacTypes.ALP1TW, (byte)BacTypes.ALP2TW))
                    {
                        // The level is a share of the device maximum: 35 percent for ALP1TW and
                        // ALP2TW, 25 percent for ALP1. For MaxPressure 300, that gives 105 or 75.
                        // This runs on every call for these types, so it overwrites any value
                        // already in the box.
                        float newLowAirWarningLevel;
                        if (bac.HardwareType.ContainsAny((byte)BacTypes.ALP1TW, (byte)BacTypes.ALP2TW))
                        {
                            newLowAirWarningLevel = bac.MaxPressure * 35 / 100;
                        }
                        else
                        {
                            newLowAirWarningLevel = bac.MaxPressure * 25 / 100;
                        }

                        // PressureUnit above zero means the box is in psi, the same test
                        // PressureChanged uses. The level is converted before the comparison, and
                        // a value at or above Maximum is replaced by Maximum. There is no check
                        // against Minimum.
                        if (bac.PressureUnit > 0)
                        {
                            if ((decimal)Utility.ConvertBarToPsi(newLowAirWarningLevel) < nudLowAirWarningLevel.Maximum)
                            {
                                nudLowAirWarningLevel.Value = (decimal)Utility.ConvertBarToPsi(newLowAirWarningLevel);
                            }
                            else
                            {
                                nudLowAirWarningLevel.Value = nudLowAirWarningLevel.Maximum;
                            }
                        }
                        else
                        {
                            //Bac has Bar if it is not High pressure
                            if ((decimal)(newLowAirWarningLevel) < nudLowAirWarningLevel.Maximum)
                            {
                                // In bar the computed level is used as is, with the same capping
                                // at Maximum as the psi path.
                                nudLowAirWarningLevel.Value = (decimal)(newLowAirWarningLevel);
                            }
                            else
                            {
                                nudLowAirWarningLevel.Value = nudLowAirWarningLevel.Maximum;
                            }
                        }
                    }

                    //Low Air Warning Text
                    if (DeviceSupportsProperty(BacProperties.LowAirWarningTextEnabled))
                    {
                        // When the device supports the text option, its group follows the low air
                        // warning radio. Turning the warning off also forces the text option to
                        // No.
                        if (rbtnLowAirWarningEnabledYes.Checked)
                        {
                            grpLowAirWarningTextEnabled.Enabled = true;
                        }
                        else
                        {
                            grpLowAirWarningTextEnabled.Enabled = false;
                            rbtnLowAirWarningTextEnabledNo.Checked = true;
                        }
                    }
                    else
                    {
                        // A device without the property always gets No, whatever the warning radio
                        // says.
                        rbtnLowAirWarningTextEnabledNo.Checked = true;
                    }

                    //Evac Alarm
                    grpEvacAlarm.Enabled = rbtnTallyEnabled.Checked;
                    // The evac alarm follows the tally radio and falls back to No when the tally
                    // is off.
                    if (!grpEvacAlarm.Enabled)
                    {
                        rbtnEvacAlarmNo.Checked = true;
                    }
                };
                Invoker.Gui(this, guiUpdate);
            }
        }
        /// <summary>
        /// Sets the temperature unit label from the radios without converting the value. If neither
        /// radio is checked, the label stays as it is. Because TemperatureUnitChanged compares
        /// against this label, calling this first makes a later unit change skip conversion.
        /// </summary>
        private void SetTemperatureLabels()
        {
            if (rbtnTempUnitC.Checked)
            {
                lblTemperatureAlarmLevel.Text = "C";
            }
            else if (rbtnTempUnitF.Checked)
            {
                lblTemperatureAlarmLevel.Text = "F";
            }
        }
        /// <summary>
        /// Converts the temperature alarm value when the unit radios switch. The label's old text
        /// tells which unit the box held. A conversion happens only when the old label lacks the
        /// new unit letter, so repeated calls with the same unit leave the value alone. The new
        /// value is clamped into the box's range before it is assigned.
        /// </summary>
        private void TemperatureUnitChanged()
        {
            Action guiUpdate = () =>
            {
                if (rbtnTempUnitC.Checked)
                {
                    string tempAlarmCaption = lblTemperatureAlarmLevel.Text;
                    lblTemperatureAlarmLevel.Text = "C";
                    // The old caption lacks "C", so the box held Fahrenheit and is converted to
                    // Celsius.
                    if (!tempAlarmCaption.Contains("C"))
                    {
                        try
                        {
                            float valueInC = Utility.ConvertFtoC((float)nudTempAlarmLevel.Value);
                            // NumericUpDown.Value throws when set outside Minimum..Maximum.
                            // Clamping first means an extreme converted value lands on the nearest
                            // bound instead of failing.
                            if ((decimal)valueInC > nudTempAlarmLevel.Maximum)
                            {
                                valueInC = (float)nudTempAlarmLevel.Maximum;
                            }
                            else if ((decimal)valueInC < nudTempAlarmLevel.Minimum)
                            {
                                valueInC = (float)nudTempAlarmLevel.Minimum;
                            }
                            nudTempAlarmLevel.Value = (decimal)valueInC;
                        }
                        catch (Exception ex)
                        {
                            // Any failure in conversion or assignment is shown with its stack
                            // trace and logged. The box then falls back to 60 in Celsius.
                            LordaDexMessageBox.Show($"{ex.Message}{Environment.NewLine}{ex.StackTrace}", true);
                            logger.Error(ex);

                            nudTempAlarmLevel.Value = 60;
                        }
                    }
                }
                else if (rbtnTempUnitF.Checked)
                {
                    string tempAlarmCaption = lblTemperatureAlarmLevel.Text;
                    lblTemperatureAlarmLevel.Text = "F";
                    if (!tempAlarmCaption.Contains("F"))
                    {
                        try
                        {
                            float valueInF = Utility.ConvertCtoF((float)nudTempAlarmLevel.Value);
                            if ((decimal)valueInF > nudTempAlarmLevel.Maximum)
                            {
                                valueInF = (float)nudTempAlarmLevel.Maximum;
                            }
                            else if ((decimal)valueInF < nudTempAlarmLevel.Minimum)
                            {
                                valueInF = (float)nudTempAlarmLevel.Minimum;
                            }
                            nudTempAlarmLevel.Value = (decimal)valueInF;
                        }
                        catch (Exception ex)
                        {
                            LordaDexMessageBox.Show($"{ex.Message}{Environment.NewLine}{ex.StackTrace}", true);
                            logger.Error(ex);

                            // The Fahrenheit fallback passes the same 60 through ConvertCtoF, so
                            // both branches fall back to one temperature.
                            nudTempAlarmLevel.Value = (decimal)Utility.ConvertCtoF(60);
                        }
                    }
                }
            };
            Invoker.Gui(this, guiUpdate);
        }
        /// <summary>
        /// Shows the TAP display group only when the culture is en-GB. For any other culture the
        /// group is hidden and its controls are reset.
        /// </summary>
        private void HideRegionSpecificFeatures(CultureInfo culture)
        {
            Invoker.Gui(this,
                        () =>
                        {
                            if (culture.Equals(CultureInfo.GetCultureInfo("en-GB")))
                            {
                                groupDisplayTAP.Show();
                            }
                            else
                            {
                                // Hidden TAP controls are set to off, unchecked and zero, so
                                // settings built from them carry no active TAP options while the
                                // group is hidden.
                                groupDisplayTAP.Hide();
                                TapRefEnabledCheck.Checked = false;
                                reqAckForTAPCheckBox.Checked = false;
                                radioDispTAPOff.Checked = true;
                                nrOfTapRefsUpDown.Value = 0;
                            }
                        });
        }
        /// <summary>
        /// Sends the date and time chosen in the picker to the selected BAC as a single message.
        /// The fixed leading bytes and the constants 10 and 1 around the time fields are sent as
        /// written.
        /// </summary>
        private void SetServiceTime()
        {
            GetOptionsForm().EnableCommunicationButtons(false);

            DateTime newTime = deviceTimeDateTimePicker.Value;
            var messageList = new List<Message>();

            var message = new RadioTxMessage(SelectedBac);
            message.AddByte(0x12);
            message.AddByte(0x38);
            message.AddByte(0x07);
            message.AddByte(10);
            message.AddByte((byte)newTime.Second);
            message.AddByte((byte)newTime.Minute);
            message.AddByte((byte)newTime.Hour);
            // Casting DayOfWeek gives 0 for Sunday up to 6 for Saturday.
            message.AddByte((byte)newTime.DayOfWeek);
            message.AddByte((byte)newTime.Day);
            message.AddByte((byte)newTime.Month);
            // The year is sent in one byte as its offset from 2000.
            message.AddByte((byte)(newTime.Year - 2000));
            message.AddByte(1);
            messageList.Add(message);

            // The two localized strings reach the handlers as failureText and successText.
            var settingsDataSender = new BacMessageListDataSender(SelectedBac,
                                                                  messageList,
                                                                  OptionManager.GetApplicationMessageString("FailedToSetServiceTime"),
                                                                  OptionManager.GetApplicationMessageString("ServiceTimeWasSet"));
            // The fail and success handlers detach all three handlers again, so each sender holds
            // them only until it finishes.
            settingsDataSender.MsgListSendFail += new OnMessageListSendFail(SettingsDataSender_MsgListSendFail);
            settingsDataSender.MsgListSendSuccess += new OnMessageListSendSuccess(SettingsDataSender_MsgListSendSuccess);
            settingsDataSender.MsgListSendReply += new OnMessageListSendReply(SettingsDataSender_Reply);
            settingsDataSender.StartTransmission();

            // The progress bar starts from the number of queued messages. SettingsDataSender_Reply
            // then counts it down with the remaining number.
            Interaction.SetProgressBarStartValues(messageList.Count);
        }
        /// <summary>
        /// Sends the PC's current local time to the selected BAC, followed by a second fixed
        /// message in the same list. The time fields use the same order as SetServiceTime, but
        /// without the leading 10 and trailing 1.
        /// </summary>
        private void SetTime()
        {
            GetOptionsForm().EnableCommunicationButtons(false);

            var messageList = new List<Message>();

            var message = new RadioTxMessage(SelectedBac);
            message.AddByte(0x12);
            message.AddByte(0x38);
            message.AddByte(0x08);
            message.AddByte((byte)DateTime.Now.Second);
            message.AddByte((byte)DateTime.Now.Minute);
            message.AddByte((byte)DateTime.Now.Hour);
            message.AddByte((byte)DateTime.Now.DayOfWeek);
            message.AddByte((byte)DateTime.Now.Day);
            message.AddByte((byte)DateTime.Now.Month);
            message.AddByte((byte)(DateTime.Now.Year - 2000));
            messageList.Add(message);

            // The second message goes into the same list, so it is sent after the time message by
            // the same sender.
            message = new RadioTxMessage(SelectedBac);
            message.AddByte(0x12);
            message.AddByte(0x38);
            message.AddByte(0x06);
            message.AddByte(36);
            messageList.Add(message);

            var settingsDataSender = new BacMessageListDataSender(SelectedBac,
                                                                  messageList,
                                                                  OptionManager.GetApplicationMessageString("FailedToSetTime"),
                                                                  OptionManager.GetApplicationMessageString("TimeWasSetToDevice"));
            settingsDataSender.MsgListSendFail += new OnMessageListSendFail(SettingsDataSender_MsgListSendFail);
            settingsDataSender.MsgListSendSuccess += new OnMessageListSendSuccess(SettingsDataSender_MsgListSendSuccess);
            settingsDataSender.MsgListSendReply += new OnMessageListSendReply(SettingsDataSender_Reply);
            settingsDataSender.StartTransmission();

            Interaction.SetProgressBarStartValues(messageList.Count);
        }
        /// <summary>
        /// Raises the maximums of the pressure and temperature boxes to wide fixed limits. Setting
        /// NumericUpDown.Value above Maximum throws, so these limits let larger values be assigned.
        /// PressureChanged later narrows the pressure maximums to the device's own maximum.
        /// </summary>
        private void ResetNumericUpdowns()
        {
            nudLowAirWarningLevel.Maximum = 4500;
            nudCylinderNotFullLevelShortTest.Maximum = 4500;
            nudCylynderNotFullLevelFullTest.Maximum = 4500;
            nudTempAlarmLevel.Maximum = 500;
        }
        /// <summary>
        /// Adds entries to the shared SettingsNeedWarnings collection when the device clock is off
        /// or the DDU software is older than required, then passes the whole collection to
        /// SettingsWarningNotice.
        /// </summary>
        private void CheckIfWarningsNeeded()
        {
            // The device time must lie strictly inside five minutes either side of now. If now is
            // 10:00, 09:56 passes, while 09:55 or 10:05 adds the time warning.
            var roundedNow = DateTime.Now.AddMinutes(-5);
            var toleranceLimit = DateTime.Now.AddMinutes(5);

            if (!((SelectedBac.DeviceTime > roundedNow) && (SelectedBac.DeviceTime < toleranceLimit)))
            {
                SettingsNeedWarnings.Add(SettingsWarningId.SetTimeWarning);
            }

            Version minimumRequiredDDUVersionForConnectedBacDevice;
            try
            {
                // Picks the entry with the highest key that is not above the BAC software version.
                // With keys 1.0 and 2.0 and software 1.5, the entry for 1.0 is used.
                minimumRequiredDDUVersionForConnectedBacDevice = _minimumRequiredDDUVersion.Where(x => x.Key <= new Version(SelectedBac.SoftwareVersion)).OrderByDescending(x => x.Key).First().Value;
            }
            catch (Exception ex)
            {
                logger.Error(ex);
                // An unparsable software version, or no key at or below it, lands here. The
                // fallback is an empty Version, which a parsed DDU version is never below, so no
                // DDU warning is added.
                minimumRequiredDDUVersionForConnectedBacDevice = new Version();
            }

            if (SelectedBac.DDUSoftwareVersion < minimumRequiredDDUVersionForConnectedBacDevice)
            {
                SettingsNeedWarnings.Add(SettingsWarningId.DDUSoftwareTooOld);
            }

            SettingsWarningNotice(SettingsNeedWarnings);
        }

        /// <summary>
        /// Sends one fixed message to the selected BAC. No handlers are attached and the
        /// communication buttons are not disabled, so the only feedback is the progress bar. The
        /// status texts are single spaces.
        /// </summary>
        private void btnCalibrateClock_Click(object sender, EventArgs e)
        {
            var messageList = new List<Message>();

            var message = new RadioTxMessage(SelectedBac);
            message.AddByte(0x12);
            message.AddByte(0x38);
            message.AddByte(0x0A);
            messageList.Add(message);

            var settingsDataSender = new BacMessageListDataSender(SelectedBac,
                                                                  messageList,
                                                                  " ",
                                                                  " ");
            settingsDataSender.StartTransmission();

            Interaction.SetProgressBarStartValues(messageList.Count);
        }

        /// <summary>
        /// Queues two messages with the same fixed leading bytes, differing only in the last byte:
        /// 38 first, then 37. The sender transmits them in list order.
        /// </summary>
        private void btnClearLinkedDevices_Click(object sender, EventArgs e)
        {
            GetOptionsForm().EnableCommunicationButtons(false);

            var messageList = new List<Message>();

            var message = new RadioTxMessage(SelectedBac);
            message.AddByte(0x12);
            message.AddByte(0x38);
            message.AddByte(0x07);
            message.AddByte(38);
            messageList.Add(message);

            message = new RadioTxMessage(SelectedBac);
            message.AddByte(0x12);
            message.AddByte(0x38);
            message.AddByte(0x07);
            message.AddByte(37);
            messageList.Add(message);

            var settingsDataSender = new BacMessageListDataSender(SelectedBac,
                                                                  messageList,
                                                                  OptionManager.GetApplicationMessageString("FailedToEraseConnectedDevices"),
                                                                  OptionManager.GetApplicationMessageString("ConnectedDevicesWereErased"));
            settingsDataSender.MsgListSendFail += new OnMessageListSendFail(SettingsDataSender_MsgListSendFail);
            settingsDataSender.MsgListSendSuccess += new OnMessageListSendSuccess(SettingsDataSender_MsgListSendSuccess);
            settingsDataSender.MsgListSendReply += new OnMessageListSendReply(SettingsDataSender_Reply);
            settingsDataSender.StartTransmission();

            Interaction.SetProgressBarStartValues(messageList.Count);
        }

        /// <summary>
        /// Ends a failed send. It detaches every handler this control may have attached, including
        /// SetSettingsSuccess, marks the target BAC as no longer busy, and shows the failure text.
        /// The communication buttons come back only if the target is still the selected BAC.
        /// </summary>
        private void SettingsDataSender_MsgListSendFail(object sender, int nrOfSentMessages, string failureText)
        {
            Bac bac = null;
            if (sender is BacMessageListDataSender)
            {
                var dataSender = sender as BacMessageListDataSender;
                dataSender.MsgListSendFail -= new OnMessageListSendFail(SettingsDataSender_MsgListSendFail);
                dataSender.MsgListSendSuccess -= new OnMessageListSendSuccess(SettingsDataSender_MsgListSendSuccess);
                dataSender.MsgListSendSuccess -= new OnMessageListSendSuccess(SetSettingsSuccess);
                dataSender.MsgListSendReply -= new OnMessageListSendReply(SettingsDataSender_Reply);

                if ((dataSender.TargetDevice != null) && dataSender.TargetDevice is Bac)
                {
                    bac = dataSender.TargetDevice as Bac;
                    bac.IsBusy = false;
                }
            }

            Interaction.SetStatusFailed(failureText);

            // If the sender was not a BacMessageListDataSender, bac stays null, and the buttons
            // come back only when no BAC is selected.
            if (bac == SelectedBac)
            {
                GetOptionsForm().EnableCommunicationButtons(true);
            }
        }

        /// <summary>
        /// Ends a successful send. It detaches this control's handlers, raises the BAC's
        /// display-string notification so listeners can refresh, and clears its busy flag. Then it
        /// shows the success text and re-enables the buttons if the target is still selected.
        /// </summary>
        private void SettingsDataSender_MsgListSendSuccess(object sender, int nrOfSentMessages, string successText)
        {
            Bac bac = null;
            if (sender is BacMessageListDataSender)
            {
                var dataSender = sender as BacMessageListDataSender;

                dataSender.MsgListSendFail -= new OnMessageListSendFail(SettingsDataSender_MsgListSendFail);
                dataSender.MsgListSendSuccess -= new OnMessageListSendSuccess(SettingsDataSender_MsgListSendSuccess);
                dataSender.MsgListSendReply -= new OnMessageListSendReply(SettingsDataSender_Reply);

                if ((dataSender.TargetDevice != null) && dataSender.TargetDevice is Bac)
                {
                    bac = dataSender.TargetDevice as Bac;
                    bac.InvokeDisplaystringChanged(bac);
                    bac.IsBusy = false;
                }
            }

            Interaction.SetStatusSuccess(successText);

            if (bac == SelectedBac)
            {
                GetOptionsForm().EnableCommunicationButtons(true);
            }
        }

        /// <summary>
        /// A second success handler for sends that write settings. It clears the BAC's changed
        /// flags, detaches itself, and, if that BAC is still selected, refreshes the enabled
        /// properties and dependent controls. The fail handler also removes it, so it is dropped on
        /// either outcome.
        /// </summary>
        private void SetSettingsSuccess(object sender, int remainingMessagesToSend, string sucessString)
        {
            if (sender is BacMessageListDataSender)
            {
                var dataSender = sender as BacMessageListDataSender;
                Bac bac = null;

                if ((dataSender.TargetDevice != null) && dataSender.TargetDevice is Bac)
                {
                    bac = dataSender.TargetDevice as Bac;
                    bac.BacIdChanged = false;
                    bac.ServiceSettingsChanged = false;
                }

                dataSender.MsgListSendSuccess -= new OnMessageListSendSuccess(SetSettingsSuccess);

                // The captured bac is compared with SelectedBac inside the action, so a selection
                // change before the action runs skips the refresh.
                Invoker.Gui(this,
                            () =>
                            {
                                if ((bac != null) && (bac == SelectedBac))
                                {
                                    EnableDeviceProperties(bac);
                                    CheckDependingCheckBoxesAndRadios(bac);
                                }
                            });
            }
        }

        /// <summary>
        /// Runs for each reply. It sets the progress bar from the number of messages still to send,
        /// then passes the received bytes to the target BAC, which handles the reply data itself.
        /// </summary>
        private void SettingsDataSender_Reply(object sender, byte[] receivedData, int remainingMessagesToSend)
        {
            Interaction.UpdateProgressbarValuesLeft(remainingMessagesToSend);

            if (sender is BacMessageListDataSender)
            {
                var dataSender = sender as BacMessageListDataSender;
                if ((dataSender.TargetDevice != null) && dataSender.TargetDevice is Devices.Bac)
                {
                    var selectedBac = dataSender.TargetDevice as Devices.Bac;
                    selectedBac?.HandleDeviceRxData(receivedData, false);
                }
            }
        }
        /// <summary>
        /// Reacts to property changes of the selected BAC once a settings read has finished.
        /// Pressure and temperature unit changes start the matching conversions. GrayOutDevice and
        /// ConfigurationReadError are ignored, and any other property reapplies the dependent
        /// control rules.
        /// </summary>
        private void SelectedBac_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            Bac bac = sender as Bac;
            if ((bac != null) && (bac == SelectedBac))
            {
                if (e.PropertyName == "PressureUnit")
                {
                    // The BAC is passed as sender because PressureChanged acts only when its
                    // sender is the selected BAC.
                    PressureChanged(bac, null);
                }
                else if (e.PropertyName == "TemperatureUnitInFahrenheit")
                {
                    // TemperatureUnitChanged reads the unit radios, not the BAC property, so it
                    // converts according to whatever the radios show.
                    TemperatureUnitChanged();
                }
                else if (e.PropertyName == "GrayOutDevice")
                {
                    // Do Nothing
                }
                else if (e.PropertyName == "ConfigurationReadError")
                {
                    // Do Nothing
                }
                else
                {
                    CheckDependingCheckBoxesAndRadios(bac);
                }
            }
        }
        /// <summary>
        /// Attached only while GetSettings is reading. When ConfigurationRead turns true, it
        /// reports the result, swaps itself out for the normal handler, and fills the form for the
        /// selected BAC under _isConfiguringGui. In between, it keeps the progress bar in step with
        /// the BAC's remaining message count.
        /// </summary>
        private void SelectedBac_ConfigurationRead(object sender, PropertyChangedEventArgs e)
        {
            Bac bac = sender as Bac;
            if (e.PropertyName == "ConfigurationRead")
            {
                if (bac.ConfigurationRead)
                {
                    if (bac == SelectedBac)
                    {
                        _isConfiguringGui = true;
                        GetOptionsForm().EnableCommunicationButtons(true);
                    }

                    // Zero remaining messages means every request was answered. Anything left over
                    // is reported as a failed request.
                    if (bac.RemainingMessagestoSend == 0)
                    {
                        Interaction.SetStatusSuccess(OptionManager.GetApplicationMessageString("SettingsRequestCompleted"));
                    }
                    else
                    {
                        Interaction.SetStatusFailed(OptionManager.GetApplicationMessageString("SettingsRequestFailed"));
                    }

                    // Restores the subscription GetSettings removed, so later property changes go
                    // to the normal handler.
                    bac.PropertyChanged -= new PropertyChangedEventHandler(SelectedBac_ConfigurationRead);
                    bac.PropertyChanged += new PropertyChangedEventHandler(SelectedBac_PropertyChanged);

                    if (bac == SelectedBac)
                    {
                        EnableDeviceProperties(bac);
                        EnableBacServiceSettingsForm(bac);
                        // The TextChanged handler removed in GetSettings is attached again before
                        // _isConfiguringGui drops. This way text set while filling the form does
                        // not reach it.
                        txtTurnBackLevel.TextChanged += new EventHandler(TxtTurnBackLevel_TextChanged);
                        _isConfiguringGui = false;
                    }
                }
            }
            else if (e.PropertyName == "RemainingMessagestoSend")
            {
                Interaction.UpdateProgressbarValuesLeft(bac.RemainingMessagestoSend);
            }
        }

        /// <summary>
        /// A BAC that allows it reads settings at once. Otherwise the user must first confirm that
        /// unsaved changes will be lost, and a refusal is reported as a canceled request.
        /// </summary>
        private void btnGetServiceSettings_Click(object sender, EventArgs e)
        {
            if ((SelectedBac != null) && SelectedBac.CanGetSettings)
            {
                GetSettings();
            }
            else
            {
                // When SelectedBac is null the question is still shown with no list of affected
                // tabs. Confirming then does nothing.
                if (LordaDexMessageBox.Show(OptionManager.GetOptionFormString("WarningUnsavedChanges") + SelectedBac?.GetMessageForAffectedTabsChanged(),
                                          OptionManager.GetOptionFormString("GetSettings"),
                                          MessageBoxButtons.YesNo,
                                          MessageBoxIcon.Exclamation,
                                          false) == DialogResult.Yes)
                {
                    GetSettings();
                }
                else
                {
                    Interaction.SetStatusFailed(OptionManager.GetOptionFormString("GetSettingsCanceled"));
                }
            }
        }

        /// <summary>
        /// Starts a full settings read from the selected BAC. The order matters: the normal
        /// property handler and the turn back level handler are detached first, so values arriving
        /// during the read do not trigger dependency updates. Only then is the read-completion
        /// handler attached and the request sent.
        /// </summary>
        private void GetSettings()
        {
            if (SelectedBac == null)
                return;
            SelectedBac.PropertyChanged -= new PropertyChangedEventHandler(SelectedBac_PropertyChanged);

            txtTurnBackLevel.TextChanged -= new EventHandler(TxtTurnBackLevel_TextChanged);

            SelectedBac.PropertyChanged += new PropertyChangedEventHandler(SelectedBac_ConfigurationRead);

            GetOptionsForm().EnableCommunicationButtons(false);
            Interaction.SetStatusText(OptionManager.GetApplicationMessageString("RequestingServiceSettings"));

            SelectedBac?.GetAllSettings();
            // RemainingMessagestoSend is read after GetAllSettings, so the progress bar starts
            // from the number of requests that call queued.
            Interaction.SetProgressBarStartValues(SelectedBac.RemainingMessagestoSend);
        }

        /// <summary>
        /// Shows the BAC's total run time as the count split into whole sixties and a remainder.
        /// </summary>
        private void RunTimeChanged(object sender, EventArgs e)
        {
            if (SelectedBac != null)
            {
                // For an integer count, 125 gives "2:5", with no zero padding of the remainder.
                var runTimeString = (SelectedBac.RunTime / 60) + ":" + (SelectedBac.RunTime - (60 * (SelectedBac.RunTime / 60)));
                txtTotalRunTime.Text = runTimeString;
            }
        }

        /// <summary>
        /// Same formatting as RunTimeChanged, applied to the run time since the last service.
        /// </summary>
        private void RunTimeSinceLastServiceChanged(object sender, EventArgs e)
        {
            if (SelectedBac != null)
            {
                var runTimeString = (SelectedBac.RuntimeSinceLastService / 60) + ":" + (SelectedBac.RuntimeSinceLastService - (60 * (SelectedBac.RuntimeSinceLastService / 60)));
                txtRunTimeSinceLastService.Text = runTimeString;
            }
        }

        /// <summary>
        /// Converts the three pressure boxes when the selected BAC's pressure unit changes, and
        /// keeps their maximums at the device's maximum pressure. Each box's label records its
        /// current unit. A box is converted only when its old label lacks the new unit. Otherwise
        /// only Maximum is refreshed and the value is clamped when the BAC's stored level exceeds
        /// it.
        /// </summary>
        private void PressureChanged(object sender, EventArgs e)
        {
            Action guiUpdate = () =>
            {
                if (sender != null && sender is Bac)
                {
                    if (sender == SelectedBac)
                    {
                        var bac = sender as Bac;
                        if (bac.PressureUnit > 0)
                        {
                            string lowAirWarningLabelCaption = lblLowAirWarningLevel.Text;
                            lblLowAirWarningLevel.Text = "psi";
                            if (!lowAirWarningLabelCaption.Contains("psi"))
                            {
                                // In psi the value is converted from bar, and Maximum is set to
                                // the device maximum in psi before assignment, so the larger psi
                                // number fits.
                                var valueInPsi = (decimal)Utility.ConvertBarToPsi((float)nudLowAirWarningLevel.Value);
                                nudLowAirWarningLevel.Maximum = (decimal)Utility.ConvertBarToPsi(bac.MaxPressure);
                                if (valueInPsi < nudLowAirWarningLevel.Minimum)
                                {
                                    nudLowAirWarningLevel.Value = nudLowAirWarningLevel.Minimum;
                                }
                                else if (valueInPsi > nudLowAirWarningLevel.Maximum)
                                {
                                    nudLowAirWarningLevel.Value = nudLowAirWarningLevel.Maximum;
                                }
                                else
                                {
                                    // Only the in-range assignment is flagged as programmatic. The
                                    // clamped assignments run without the flag.
                                    _isConfiguringGui = true;
                                    nudLowAirWarningLevel.Value = valueInPsi;
                                    _isConfiguringGui = false;
                                }
                            }
                            else
                            {
                                // The box already holds psi, so only Maximum is refreshed from the
                                // device maximum.
                                nudLowAirWarningLevel.Maximum = (decimal)Utility.ConvertBarToPsi(bac.MaxPressure);
                                if ((decimal)bac.LowAirWarningLevel > nudLowAirWarningLevel.Maximum)
                                {
                                    nudLowAirWarningLevel.Value = (decimal)Utility.ConvertBarToPsi(bac.MaxPressure);
                                }
                            }

                            string cylinderNotFullLabelCaption = lblCylinderNotFullLevelFullTest.Text;
                            lblCylinderNotFullLevelFullTest.Text = "psi";
                            if (!cylinderNotFullLabelCaption.Contains("psi"))
                            {
                                nudCylynderNotFullLevelFullTest.Maximum = (decimal)Utility.ConvertBarToPsi(bac.MaxPressure);
                                // Cylinder-not-full values are rounded to whole psi, while the low
                                // air warning value keeps its fraction.
                                var valueInPsi = (int)Math.Round(Utility.ConvertBarToPsi((float)nudCylynderNotFullLevelFullTest.Value));
                                // The comparison is strict, so a value equal to Maximum takes the
                                // else branch and ends up with the same value.
                                if (valueInPsi < nudCylynderNotFullLevelFullTest.Maximum)
                                {
                                    _isConfiguringGui = true;
                                    nudCylynderNotFullLevelFullTest.Value = valueInPsi;
                                    _isConfiguringGui = false;
                                }
                                else
                                {
                                    nudCylynderNotFullLevelFullTest.Value = nudCylynderNotFullLevelFullTest.Maximum;
                                }
                            }
                            else
                            {
                                nudCylynderNotFullLevelFullTest.Maximum = (decimal)Utility.ConvertBarToPsi(bac.MaxPressure);
                                if ((decimal)bac.CylinderNotFullLevel > nudCylynderNotFullLevelFullTest.Maximum)
                                {
                                    nudCylynderNotFullLevelFullTest.Value = (decimal)Utility.ConvertBarToPsi(bac.MaxPressure);
                                }
                            }

                            string preEntryLabelCaption = lblCylinderNotFullLevelShortTest.Text;
                            lblCylinderNotFullLevelShortTest.Text = "psi";

                            if (!preEntryLabelCaption.Contains("psi"))
                            {
                                nudCylinderNotFullLevelShortTest.Maximum = (decimal)Utility.ConvertBarToPsi(bac.MaxPressure);
                                var valueInPsi = (int)Math.Round(Utility.ConvertBarToPsi((float)nudCylinderNotFullLevelShortTest.Value));
                                if (valueInPsi < nudCylinderNotFullLevelShortTest.Maximum)
                                {
                                    _isConfiguringGui = true;
                                    nudCylinderNotFullLevelShortTest.Value = valueInPsi;
                                    _isConfiguringGui = false;
                                }
                                else
                                {
                                    nudCylinderNotFullLevelShortTest.Value = nudCylinderNotFullLevelShortTest.Maximum;
                                }
                            }
                            else
                            {
                                nudCylinderNotFullLevelShortTest.Maximum = (decimal)Utility.ConvertBarToPsi(bac.MaxPressure);
                                if ((decimal)bac.CylinderNotFullPreEntry > nudCylinderNotFullLevelShortTest.Maximum)
                                {
                                    nudCylinderNotFullLevelShortTest.Value = (decimal)Utility.ConvertBarToPsi(bac.MaxPressure);
                                }
                            }
                        }
                        else
                        {
                            string lowAirWarningLabelCaption = lblLowAirWarningLevel.Text;
                            lblLowAirWarningLevel.Text = "bar";
                            if (!lowAirWarningLabelCaption.Contains("bar"))
                            {
                                _isConfiguringGui = true;
                                // The value is converted before Maximum is lowered. Setting
                                // NumericUpDown.Maximum below Value pulls Value down to it, so the
                                // reverse order would clip the psi number before conversion.
                                nudLowAirWarningLevel.Value = (decimal)Utility.ConvertPsiToBar((float)nudLowAirWarningLevel.Value);
                                nudLowAirWarningLevel.Maximum = (decimal)bac.MaxPressure;
                                _isConfiguringGui = false;
                            }
                            else
                            {
                                nudLowAirWarningLevel.Maximum = (decimal)bac.MaxPressure;
                                if (bac.LowAirWarningLevel > bac.MaxPressure)
                                {
                                    nudLowAirWarningLevel.Value = (decimal)bac.MaxPressure;
                                }
                            }

                            string cylinderNotFullLabelCaption = lblCylinderNotFullLevelFullTest.Text;
                            lblCylinderNotFullLevelFullTest.Text = "bar";
                            if (!cylinderNotFullLabelCaption.Contains("bar"))
                            {
                                _isConfiguringGui = true;
                                // As in the psi branch, cylinder-not-full levels are rounded to
                                // whole units after conversion to bar.
                                nudCylynderNotFullLevelFullTest.Value = (decimal)(int)Math.Round(Utility.ConvertPsiToBar((float)nudCylynderNotFullLevelFullTest.Value));
                                nudCylynderNotFullLevelFullTest.Maximum = (decimal)bac.MaxPressure;
                                _isConfiguringGui = false;
                            }
                            else
                            {
                                nudCylynderNotFullLevelFullTest.Maximum = (decimal)bac.MaxPressure;
                                if (bac.CylinderNotFullLevel > bac.MaxPressure)
                                {
                                    nudCylynderNotFullLevelFullTest.Value = (decimal)bac.MaxPressure;
                                }
                            }

                            string preEntryLabelCaption = lblCylinderNotFullLevelShortTest.Text;
                            lblCylinderNotFullLevelShortTest.Text = "bar";

                            if (!preEntryLabelCaption.Contains("bar"))
                            {
                                _isConfiguringGui = true;
                                nudCylinderNotFullLevelShortTest.Value = (decimal)(int)Math.Round(Utility.ConvertPsiToBar((float)nudCylinderNotFullLevelShortTest.Value));
                                nudCylinderNotFullLevelShortTest.Maximum = (decimal)bac.MaxPressure;
                                _isConfiguringGui = false;
                            }
                            else
                            {
                                nudCylinderNotFullLevelShortTest.Maximum = (decimal)bac.MaxPressure;
                                if (bac.CylinderNotFullPreEntry > bac.MaxPressure)
                                {
                                    nudCylinderNotFullLevelShortTest.Value = (decimal)bac.MaxPressure;
                                }
                            }
                        }
                    }
                }
            };
            Invoker.Gui(this, guiUpdate);
        }

        /// <summary>
        /// Handles the dynamic turn back level checkbox. Checking it locks the text box with the
        /// localized word, and unchecking unlocks it and resets it to "50", whatever value was
        /// there before the box was checked.
        /// </summary>
        private void checkDynamicTBL_CheckedChanged(object sender, EventArgs e)
        {
            Action guiUpdate = () =>
            {
                // The handler detaches itself while it sets Checked, so the assignment inside
                // cannot call it again. It is attached again at the end of the action.
                checkDynamicTBL.CheckedChanged -= new EventHandler(checkDynamicTBL_CheckedChanged);
                if (checkDynamicTBL.Checked)
                {
                    txtTurnBackLevel.Enabled = false;
                    txtTurnBackLevel.Text = OptionManager.GetOptionFormString("Dynamic");
                    checkDynamicTBL.Checked = true;
                }
                else
                {
                    txtTurnBackLevel.Enabled = true;
                    txtTurnBackLevel.Text = "50";
                    checkDynamicTBL.Checked = false;
                }
                checkDynamicTBL.CheckedChanged += new EventHandler(checkDynamicTBL_CheckedChanged);
            };
            Invoker.Gui(this, guiUpdate);
        }
    }
}
