/*
 * Turns the service-settings form into device configuration messages and keeps the form in step
 * with the selected BAC. GenerateConfigurationMessages reads each control whose property the
 * device reports as Supported. It converts psi to bar and Fahrenheit to Celsius where the display
 * shows those units, then passes the settings to the device object to build messages. The pressure
 * labels written by SetPressures double as the unit record: the word "psi" in their text is what
 * later triggers conversion back to bar. UI changes are queued through Invoker.Gui, and the
 * methods taking a bac ignore any instance other than SelectedBac.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using CytaDor.Devices;
using CytaDor.Devices.DeviceProperties;
using CytaDor.Utilities;
using Math = System.Math;

namespace CytaDor.Forms
{
    partial class BacServiceSettings
    {
        /// <summary>
        /// Builds one Setting per device property that the selected device reports as
        /// Supported, then hands the whole array to
        /// SelectedBac.SettingsSetToRadioxTx. A property that is still Uninitialized is left out
        /// entirely rather than sent with a default value. When includeIds is false, the device
        /// name and identity are never included.
        /// </summary>
        public List<CytaDor.Communication.Messages.Message> GenerateConfigurationMessages(bool includeIds)
        {
            // Settings are collected in a fixed order and returned as one array; each block is
            // guarded, so a property whose status is not Supported adds nothing to the list.
            List<Setting> settings = new List<Setting>();
            if (DeviceSupportsProperty(BacProperties.DisplayOrderArray))
            {
                settings.Add(new Setting((byte)Parameters.DisplayOrderArray, grpDisplayOrder.SelectedArray));
            }
            if (DeviceSupportsProperty(BacProperties.EtapRefAck))
            {
                settings.Add(new Setting((byte)Parameters.EtapRefAck, reqAckForTAPCheckBox.Checked));
            }
            if (DeviceSupportsProperty(BacProperties.Etap50WDEnabled))
            {
                settings.Add(new Setting((byte)Parameters.Etap50WDEnabled, Etap50WdCheck.Checked));
            }
            if (DeviceSupportsProperty(BacProperties.EtapRefEnabled))
            {
                settings.Add(new Setting((byte)Parameters.EtapRefEnabled, TapRefEnabledCheck.Checked));
            }
            if (DeviceSupportsProperty(BacProperties.MaxNumberOfTapRefs))
            {
                // The NumericUpDown decimal is cast straight to byte, so any fractional part is
                // dropped.
                settings.Add(new Setting((byte)Parameters.MaxNumberOfTapRefs, (byte)nrOfTapRefsUpDown.Value));
            }
            if (DeviceSupportsProperty(BacProperties.TallyEnabled))
            {
                // One radio group drives two properties. Traced through both blocks: Selected 0
                // sends Tally enabled and Pass disabled, 1 sends Tally disabled and Pass disabled,
                // and 2 sends Tally enabled and Pass enabled.
                settings.Add(new Setting((byte)Parameters.TallyEnabled, grpTally.Selected == 1 ? (byte)DisabledHex.Disabled : (byte)DisabledHex.Enabled));
            }
            if (DeviceSupportsProperty(BacProperties.PassEnabled))
            {
                settings.Add(new Setting((byte)Parameters.PassEnabled, grpTally.Selected == 2 ? (byte)DisabledHex.Enabled : (byte)DisabledHex.Disabled));
            }
            if (DeviceSupportsProperty(BacProperties.LowAirWarningLevel))
            {
                // The control holds the value in whatever unit the display shows; it is converted
                // back to bar below when the label reads psi.
                float lowAirWarningLevel = (float)grpLowAirWarningLevel.SelectedValue;
                // The unit is detected from label text, so label and value must be set together,
                // as SetPressures does; any label text without "psi" is treated as bar.
                if (lblLowAirWarningLevel.Text.Contains("psi"))
                {
                    lowAirWarningLevel = Utility.ConvertPsiToBar(lowAirWarningLevel);
                }
                settings.Add(new Setting((byte)Parameters.LowAirWarningLevel, lowAirWarningLevel));
            }
            if (DeviceSupportsProperty(BacProperties.EvacAlarmEnabled))
            {
                settings.Add(new Setting((byte)Parameters.EvacAlarmEnabled, grpEvacAlarm.Selected));
            }
            if (DeviceSupportsProperty(BacProperties.DynamicTurnBackLevel))
            {
                settings.Add(new Setting((byte)Parameters.DynamicTurnBackLevel, checkDynamicTBL.Checked));
            }
            if (DeviceSupportsProperty(BacProperties.TurnBackLevel))
            {
                // Starts at 0, which is also what gets sent if parsing fails.
                int turnBackLevel = 0;
                if (checkDynamicTBL.Checked)
                {
                    // With dynamic turn-back checked, the fixed value 255 is sent and the text box
                    // is not read.
                    turnBackLevel = 255;
                }
                else
                {
                    // TryParse sets turnBackLevel to 0 when the text is not an integer, so "abc"
                    // sends 0.
                    Int32.TryParse(grpTurnBackLevelText.SelectedValue, out turnBackLevel);
                }
                // The byte cast keeps only the low eight bits, so a parsed 300 would be sent as
                // 44.
                settings.Add(new Setting((byte)Parameters.TurnBackLevel, (byte)turnBackLevel));
            }
            if (DeviceSupportsProperty(BacProperties.LowAirWarning))
            {
                settings.Add(new Setting((byte)Parameters.LowAirWarning, grpLowAirWarningEnabled.Selected));
            }
            if (DeviceSupportsProperty(BacProperties.LowAirWarningTextEnabled))
            {
                settings.Add(new Setting((byte)Parameters.LowAirWarningTextEnabled, grpLowAirWarningTextEnabled.Selected));
            }
            if (DeviceSupportsProperty(BacProperties.LowAirWarningMuteEnabled))
            {
                settings.Add(new Setting((byte)Parameters.LowAirWarningMuteEnabled, grpMutableLowAirWarning.Selected));
            }
            if (DeviceSupportsProperty(BacProperties.LowAirWarningVolume))
            {
                settings.Add(new Setting((byte)Parameters.LowAirWarningVolume, grpLowAirWarningVolume.Selected));
            }
            if (DeviceSupportsProperty(BacProperties.RemainingTimeToLowAirWarning))
            {
                // The BacProperties member checked and the Parameters member written do not always
                // share a name, as here and for MagnetConnection and TelemetryNFPA; the pairing is
                // fixed only by these blocks.
                settings.Add(new Setting((byte)Parameters.DisplayRemainingTime, grpDisplayRemainingTime.Selected));
            }
            if (DeviceSupportsProperty(BacProperties.TemperatureUnitInFahrenheit))
            {
                settings.Add(new Setting((byte)Parameters.TempUnit, grpTempUnit.Selected));
            }
            if (DeviceSupportsProperty(BacProperties.ShortTestEnabled))
            {
                settings.Add(new Setting((byte)Parameters.ShortTestEnabled, grpShortTestEnabled.Selected));
            }
            if (DeviceSupportsProperty(BacProperties.FullTestEnabled))
            {
                settings.Add(new Setting((byte)Parameters.FullTestEnabled, grpFullTestEnabled.Selected));
            }
            if (DeviceSupportsProperty(BacProperties.MagnetConnection))
            {
                settings.Add(new Setting((byte)Parameters.MagnetConnectionEnabled, grpHudConnection.Selected));
            }
            if (DeviceSupportsProperty(BacProperties.WashmodeEnabled))
            {
                settings.Add(new Setting((byte)Parameters.WashmodeEnabled, grpWashMode.Selected));
            }
            if (DeviceSupportsProperty(BacProperties.Logo))
            {
                settings.Add(new Setting((byte)Parameters.Logo, grpLogo.Selected));
            }
            if (DeviceSupportsProperty(BacProperties.TelemetryNFPA))
            {
                settings.Add(new Setting((byte)Parameters.Telemetry, grpTelemetry.Selected));
            }
            if (DeviceSupportsProperty(BacProperties.DoubleClickEnabled))
            {
                settings.Add(new Setting((byte)Parameters.DoubleClick, grpDoubleClick.Selected));
            }
            if (DeviceSupportsProperty(BacProperties.SetTimeFromBac))
            {
                settings.Add(new Setting((byte)Parameters.SetTimeFromBacWhenMagnetPlacedInHUD, grpSetTimeFromUnit.Selected));
            }
            if (DeviceSupportsProperty(BacProperties.CylinderNotFullLevel))
            {
                // As with the low-air level, the value is converted to bar when the full-test
                // label shows psi.
                float cylinderfull = (float)grpCylinderNotFullLevelFullTest.SelectedValue;
                if (lblCylinderNotFullLevelFullTest.Text.Contains("psi"))
                {
                    cylinderfull = Utility.ConvertPsiToBar(cylinderfull);
                }
                // OLD CMD LAYOUT
                if (SelectedBac.SwVersion < new Version(1, 6, 12, 0))
                {
                    ushort cylinderfullFixedPoint = (ushort)cylinderfull;
                    // Built with the tag-only constructor and then filled through AddUint16, so
                    // the payload carries the 16-bit value rather than a float.
                    Setting s = new Setting((byte)Parameters.CylinderNotFullLevel);
                    s.AddUint16(cylinderfullFixedPoint);
                    settings.Add(s);
                }
                else
                {
                    settings.Add(new Setting((byte)Parameters.CylinderNotFullLevel, cylinderfull));
                }
            }
            if (DeviceSupportsProperty(BacProperties.CylinderNotFullPreEntry))
            {
                // Same unit conversion and version split as the full-test level, applied to the
                // pre-entry control.
                float cylinderpre = (float)grpCylinderNotFullLevelShortTest.SelectedValue;
                if (lblCylinderNotFullLevelShortTest.Text.Contains("psi"))
                {
                    cylinderpre = Utility.ConvertPsiToBar(cylinderpre);
                }
                // OLD CMD LAYOUT
                if (SelectedBac.SwVersion < new Version(1, 6, 12, 0))
                {
                    // Truncated in the same way: 8.9 bar is sent as 8.
                    ushort cylinderpreFixedPoint = (ushort)cylinderpre;
                    Setting s = new Setting((byte)Parameters.CylinderNotFullPreEntry);
                    s.AddUint16(cylinderpreFixedPoint);
                    settings.Add(s);
                }
                else
                {
                    settings.Add(new Setting((byte)Parameters.CylinderNotFullPreEntry, cylinderpre));
                }
            }

            if (DeviceSupportsProperty(BacProperties.Name) & includeIds)
            {
                // The name text is sent with a NUL character appended after it.
                settings.Add(new Setting((byte)Parameters.DeviceName, grpDeviceName.SelectedValue + "\0"));
            }
            if (DeviceSupportsProperty(BacProperties.SerialNumber) & includeIds)
            {
                // The decimal from nudBacId is cast to uint, dropping any fraction.
                settings.Add(new Setting((byte)Parameters.DeviceIdentity, (uint)nudBacId.Value));
            }
            if (DeviceSupportsProperty(BacProperties.LowVolumeModeEnabled))
            {
                settings.Add(new Setting((byte)Parameters.EnableReducedVolume, grpEnableReducedVolume.Selected));
            }
            if (DeviceSupportsProperty(BacProperties.USDateFormat))
            {
                settings.Add(new Setting((byte)Parameters.DateFormat, grpDateFormat.Selected));
            }
            if (DeviceSupportsProperty(BacProperties.PlaySoundOnTurnback))
            {
                settings.Add(new Setting((byte)Parameters.PlaySoundOnTurnback, grpAcousticNotifyAlarm.Selected));
            }
            if (DeviceSupportsProperty(BacProperties.TemperatureAlarmLevel))
            {
                // In both branches the value sent is in Celsius; only its encoding depends on the
                // software version.
                if (SelectedBac.SwVersion < new Version(1, 6, 12, 0))
                {
                    ushort tempAlarmLevel = 0;
                    // A Fahrenheit display is converted with Utility.ConvertFtoC and then
                    // truncated by the ushort cast, so a converted 60.6 is sent as 60.
                    if (rbtnTempUnitF.Checked)
                        tempAlarmLevel = (ushort)Utility.ConvertFtoC((float)grpTempAlarmLevel.SelectedValue);
                    else
                        tempAlarmLevel = (ushort)grpTempAlarmLevel.SelectedValue;
                    Setting s = new Setting((byte)(Parameters.TempertureAlarmLevel));
                    s.AddUint16(tempAlarmLevel);
                    settings.Add(s);
                }
                else
                {
                    // The newer layout keeps the fractional part of the converted value.
                    float tempAlarmLevel = (float)grpTempAlarmLevel.SelectedValue;
                    if (rbtnTempUnitF.Checked)
                        tempAlarmLevel = Utility.ConvertFtoC(tempAlarmLevel);
                    settings.Add(new Setting((byte)Parameters.TempertureAlarmLevel, tempAlarmLevel));
                }
            }
            if (DeviceSupportsProperty(BacProperties.TemperatureAlarmEnabled))
            {
                settings.Add(new Setting((byte)Parameters.TempertureAlarmEnabled, grpTempAlarmEnabled.Selected));
            }
            if (DeviceSupportsProperty(BacProperties.ShowTestOk))
            {
                settings.Add(new Setting((byte)Parameters.ShowTestOk, grpShowTestOk.Selected));
            }

            // The final message list comes from SelectedBac.SettingsSetToRadioxTx; an empty array
            // is still passed when no property is Supported.
            return SelectedBac.SettingsSetToRadioxTx(settings.ToArray());
        }

        /// <summary>
        /// Sets each caption from OptionManager form strings by key. When a device is selected, it
        /// then reapplies property colouring and enabling and the dependent-control checks.
        /// </summary>
        public override void LoadStrings()
        {
            btnCalibrateClock.Text = OptionManager.GetOptionFormString("calibrateClock");

            grpDisplayOrder.Text = OptionManager.GetOptionFormString("DisplayOrder");

            pressValueGroup.Text = OptionManager.GetOptionFormString("PressureValue");
            pressGraphGroup.Text = OptionManager.GetOptionFormString("PressureBarGraph");
            remTimeGroup.Text = OptionManager.GetOptionFormString("RemainingTime");
            tempGroup.Text = OptionManager.GetOptionFormString("Temperature");

            groupDisplayTAP.Text = OptionManager.GetOptionFormString("ETAP");
            Etap50WdCheck.Text = OptionManager.GetOptionFormString("ETAP50WD");
            reqAckForTAPCheckBox.Text = OptionManager.GetOptionFormString("ReqAckTapRef");
            TapRefEnabledCheck.Text = OptionManager.GetOptionFormString("TAP_REF_X");
            maxNrOfTapRefsLable.Text = OptionManager.GetOptionFormString("MaxNrOfTapRefsPoints");

            grpShowTestOk.Text = OptionManager.GetOptionFormString("ShowTestOk");
            grpTempUnit.Text = OptionManager.GetOptionFormString("TemperatureUnit");
            grpEvacAlarm.Text = OptionManager.GetOptionFormString("EvacAlarm");
            grpTally.Text = OptionManager.GetOptionFormString("Tally");
            rbtnTallyEnabled.Text = OptionManager.GetOptionFormString("TallyEnabled");
            rbtnTallyPassOnly.Text = OptionManager.GetOptionFormString("PassOnly");
            rbtnTallyPassDisabled.Text = OptionManager.GetOptionFormString("PassDisabled");

            grpTurnBackLevelText.Text = OptionManager.GetOptionFormString("TurnBackLevel");
            checkDynamicTBL.Text = OptionManager.GetOptionFormString("Dynamic");
            grpDisplayRemainingTime.Text = OptionManager.GetOptionFormString("DisplayRemainingTimeTo");
            rbtnDisplayRemainingTimeToLowAir.Text = OptionManager.GetOptionFormString("LowAirWarningLevel");
            rbtnDisplayRemainingTimeTo0Pressure.Text = OptionManager.GetOptionFormString("ZeroPercentPressure");
            grpSystemTests.Text = OptionManager.GetOptionFormString("SystemTests");
            grpShortTestEnabled.Text = OptionManager.GetOptionFormString("ShortTestEnabled");
            // The shared "Yes" and "No" keys serve many radio pairs, so one string change shows in
            // every such group.
            rbtnShortTestEnabledYes.Text = OptionManager.GetOptionFormString("Yes");
            rbtnShortTestEnabledNo.Text = OptionManager.GetOptionFormString("No");
            grpFullTestEnabled.Text = OptionManager.GetOptionFormString("FullTestEnabled");
            rbtnFullTestEnabledYes.Text = OptionManager.GetOptionFormString("Yes");
            rbtnFullTestEnabledNo.Text = OptionManager.GetOptionFormString("No");
            grpCylinderNotFullLevelFullTest.Text = OptionManager.GetOptionFormString("CylinderNotFullLevel");
            grpCylinderNotFullLevelShortTest.Text = OptionManager.GetOptionFormString("CylinderNotFullLevelPreEntry");

            grpDeviceTime.Text = OptionManager.GetOptionFormString("DeviceTime");
            btnSetCustomTime.Text = OptionManager.GetOptionFormString("SetTime");

            grpWarnings.Text = OptionManager.GetOptionFormString("Warnings");
            grpLowAirWarning.Text = OptionManager.GetOptionFormString("LowAirWarning");
            grpLowAirWarningEnabled.Text = OptionManager.GetOptionFormString("LowAirWarningEnabled");
            rbtnLowAirWarningEnabledYes.Text = OptionManager.GetOptionFormString("Yes");
            rbtnLowAirWarningEnabledNo.Text = OptionManager.GetOptionFormString("No");
            grpMutableLowAirWarning.Text = OptionManager.GetOptionFormString("MutableLowAirWarning");
            rbtnMutableLowAirWarningYes.Text = OptionManager.GetOptionFormString("Yes");
            rbtnMutableLowAirWarningNo.Text = OptionManager.GetOptionFormString("No");
            grpLowAirWarningVolume.Text = OptionManager.GetOptionFormString("LowAirWarningVolume");
            rbtnLowAirWarningVolumeNormal.Text = OptionManager.GetOptionFormString("Normal");
            rbtnLowAirWarningVolumeLow.Text = OptionManager.GetOptionFormString("Low");
            grpLowAirWarningLevel.Text = OptionManager.GetOptionFormString("LowAirWarningLevel");
            grpLowAirWarningTextEnabled.Text = OptionManager.GetOptionFormString("LowAirWarningTextEnabled");
            rbtnLowAirWarningTextEnabledYes.Text = OptionManager.GetOptionFormString("Yes");
            rbtnLowAirWarningTextEnabledNo.Text = OptionManager.GetOptionFormString("No");

            grpTemperatureAlarm.Text = OptionManager.GetOptionFormString("TemperatureAlarm");
            grpTempAlarmEnabled.Text = OptionManager.GetOptionFormString("TemperatureAlarmEnabled");
            rbtnTempAlarmEnabledYes.Text = OptionManager.GetOptionFormString("Yes");
            rbtnTempAlarmEnabledNo.Text = OptionManager.GetOptionFormString("No");
            grpTempAlarmLevel.Text = OptionManager.GetOptionFormString("TemperatureAlarmLevel");

            grpEnableReducedVolume.Text = OptionManager.GetOptionFormString("EnableReducedSPL");
            rbtnEnableReducedVolumeYes.Text = OptionManager.GetOptionFormString("Yes");
            rbtnEnableReducedVolumeNo.Text = OptionManager.GetOptionFormString("No");

            grpAcousticNotifyAlarm.Text = OptionManager.GetOptionFormString("AcousticNotifyAlarms");
            rbtnAcousticNotifyAlarmYes.Text = OptionManager.GetOptionFormString("Yes");
            rbtnAcousticNotifyAlarmNo.Text = OptionManager.GetOptionFormString("No");

            grpDeviceName.Text = OptionManager.GetOptionFormString("DeviceName");
            grpBacId.Text = OptionManager.GetOptionFormString("bacID");
            grpTotalRunTime.Text = OptionManager.GetOptionFormString("TotalRunTime");
            grpRunTimeSinceLastService.Text = OptionManager.GetOptionFormString("RunTimeSinceLastService");

            grpDateFormat.Text = OptionManager.GetOptionFormString("DateFormat");
            rbtnDateFormatEuropean.Text = OptionManager.GetOptionFormString("European");
            rbtnDateFormatUS.Text = OptionManager.GetOptionFormString("US");
            btnClearLinkedDevices.Text = OptionManager.GetOptionFormString("ClearConnectedDevices");
            SetServiceTimeButton.Text = OptionManager.GetOptionFormString("SetServiceTime");
            btnSaveServiceSettings.Text = OptionManager.GetOptionFormString("Save");
            btnGetServiceSettings.Text = OptionManager.GetOptionFormString("GetSettings");

            grpHudConnection.Text = OptionManager.GetOptionFormString("HudConnectBy");
            rbtnHudConnectionList.Text = OptionManager.GetOptionFormString("list");
            rbtnHudConnectionMagnet.Text = OptionManager.GetOptionFormString("magnet");

            grpWashMode.Text = OptionManager.GetOptionFormString("Washmode");
            rbtnWashModeEnabled.Text = OptionManager.GetOptionFormString("Enabled");
            rbtnWashModeDisabled.Text = OptionManager.GetOptionFormString("Disabled");

            grpLogo.Text = OptionManager.GetOptionFormString("logo");
            rbtnNorbelorLogo.Text = OptionManager.GetOptionFormString("norbelorLogo");
            rbtnLordatorLogo.Text = OptionManager.GetOptionFormString("LordatorLogo");

            grpDoubleClick.Text = OptionManager.GetOptionFormString("DoubleClickEnabled");
            rbtnDoubleClickEnabled.Text = OptionManager.GetOptionFormString("Enabled");
            rbtnDoubleClickDisabled.Text = OptionManager.GetOptionFormString("Disabled");

            grpTelemetry.Text = OptionManager.GetOptionFormString("Telemetry");
            rbtnTelemetryNFPA.Text = OptionManager.GetOptionFormString("NFPA");
            rbtnTelemetryOther.Text = OptionManager.GetOptionFormString("Other");

            //Enable property to make groups grey to show that property is unsupported
            if (SelectedBac != null)
            {
                // Runs only with a selected device, because both calls work from that device's
                // property state.
                EnableDeviceProperties(SelectedBac);
                CheckDependingCheckBoxesAndRadios(SelectedBac);
            }
        }

        public override void EnableCommunicationButtons(bool enable)
        {
            // The busy check sits inside the action, so it is evaluated when Invoker.Gui runs it.
            // A busy SelectedDevice forces every communication button off even when enable is
            // true.
            Action EnableCommButton = () =>
            {
                if ((SelectedDevice != null) && (SelectedDevice.IsBusy))
                {
                    enable = false;
                }
                // All six buttons always take the same value.
                btnCalibrateClock.Enabled = enable;
                btnClearLinkedDevices.Enabled = enable;
                btnGetServiceSettings.Enabled = enable;
                btnSaveServiceSettings.Enabled = enable;
                btnSetCustomTime.Enabled = enable;
                SetServiceTimeButton.Enabled = enable;
            };
            // Queues the button changes onto the control's UI thread through Invoker.Gui.
            Invoker.Gui(this, EnableCommButton);
        }

        #region private
        /// <summary>
        /// Walks every BacProperties value and styles only those that have an entry in
        /// _bacServiceSettingsFormPropertyDictionary. A status other than the three handled cases
        /// leaves the group untouched.
        /// </summary>
        private void EnableDeviceProperties(CytaDor.Devices.Bac bac)
        {
            // Uses reference equality, so a null bac or any instance other than SelectedBac does
            // nothing.
            if ((bac != null) && (object.ReferenceEquals(bac, SelectedBac)))
            {
                foreach (BacProperties property in Enum.GetValues(typeof(BacProperties)))
                {
                    if (_bacServiceSettingsFormPropertyDictionary.ContainsKey(property))
                    {
                        switch (bac.IsDevicePropertySupported(property))
                        {
                            // Uninitialized keeps the group enabled but marks it crimson and
                            // unsets its control.
                            case DevicePropertyStatus.Uninitialized:
                                _bacServiceSettingsFormPropertyDictionary[property].GroupBoxName.ForeColor = Color.Crimson;
                                _bacServiceSettingsFormPropertyDictionary[property].GroupBoxName.Enabled = true;
                                _bacServiceSettingsFormPropertyDictionary[property].UnsetProperty();
                                break;
                            // NotSupported greys the group out, disables it and unsets its
                            // control.
                            case DevicePropertyStatus.NotSupported:                               
                                _bacServiceSettingsFormPropertyDictionary[property].GroupBoxName.ForeColor = Color.DarkGray;
                                _bacServiceSettingsFormPropertyDictionary[property].GroupBoxName.Enabled = false;
                                _bacServiceSettingsFormPropertyDictionary[property].UnsetProperty();
                                break;
                            // Supported restores black text and enables both the group and its
                            // control.
                            case DevicePropertyStatus.Supported:
                                _bacServiceSettingsFormPropertyDictionary[property].GroupBoxName.ForeColor = Color.Black;
                                _bacServiceSettingsFormPropertyDictionary[property].GroupBoxName.Enabled = true;
                                _bacServiceSettingsFormPropertyDictionary[property].EnableControl();
                                break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Returns true only for Supported; both Uninitialized and NotSupported return
        /// false. GenerateConfigurationMessages relies on this, so a NotSupported property is left
        /// out. SelectedBac must not be null when this is called.
        /// </summary>
        private bool DeviceSupportsProperty(BacProperties property)
        {
            if(SelectedBac.IsDevicePropertySupported(property) == DevicePropertyStatus.Supported)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Enables the form if called about with the current selected bac.
        /// </summary>
        /// <param name="bac"></param>
        private void EnableBacServiceSettingsForm(CytaDor.Devices.Bac bac)
        {
            if ((bac != null) && (object.ReferenceEquals(bac, SelectedBac)))
            {
                // The run-time handlers are called directly with this and a null event argument,
                // so they must accept null.
                RunTimeChanged(this, null);
                RunTimeSinceLastServiceChanged(this, null);
                // Region-specific features are hidden according to
                // GarraTixSettings.Default.Region.
                HideRegionSpecificFeatures(GarraTixSettings.Default.Region);
                SetTemperatureLabels();
                // SetPressures repeats the SelectedBac check and queues its control updates
                // through Invoker.Gui.
                SetPressures(bac);
                CheckDependingCheckBoxesAndRadios(bac);
            }
        }

        /// <summary>
        /// Shows one warning box per code, in list order, on a new thread. An empty list starts no
        /// thread, and codes other than SetTimeWarning and DDUSoftwareTooOld are skipped.
        /// </summary>
        private void SettingsWarningNotice(List<SettingsWarningId> Warningcodes)
        {
            if (Warningcodes.Any())
            {
                // The thread is started and not joined, so the method returns before any box is
                // closed.
                Thread warningnotiser = new Thread(delegate()
                {
                    try
                    {
                        foreach (SettingsWarningId code in Warningcodes)
                        {
                            switch (code)
                            {
                                case SettingsWarningId.SetTimeWarning:
                                    // The message body joins two strings with a blank line between
                                    // them.
                                    LordaDexMessageBox.Show(OptionManager.GetApplicationMessageString("AdvisedSetTime") + "\n\n" + OptionManager.GetApplicationMessageString("FoundUnderLog"),
                                    OptionManager.GetApplicationMessageString("SetTimeWarning"),
                                    MessageBoxButtons.OK,
                                    MessageBoxIcon.Warning,
                                    false);
                                    break;
                                case SettingsWarningId.DDUSoftwareTooOld:
                                    LordaDexMessageBox.Show(OptionManager.GetApplicationMessageString("DDUSoftwareTooOld"),
                                    OptionManager.GetApplicationMessageString("DDUSoftwareVersion"),
                                    MessageBoxButtons.OK,
                                    MessageBoxIcon.Warning,
                                    false);
                                    break;
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        // The loop sits inside the try, so an exception is logged and the
                        // remaining codes in the list are not shown.
                        logger.Error(ex);
                    }
                });
                warningnotiser.Start();
            }
        }

        /// <summary>
        /// Sets all pressure labels to the pressure unit the Hud specifies and sets the values for the pressure dependent numericUpdowns 
        /// </summary>
        /// <param name="bac"></param>
        private void SetPressures(Bac bac)
        {
            // Device pressures are held in bar and converted only for display; a bac that is not
            // SelectedBac is ignored.
            if ((bac != null) && (object.ReferenceEquals(bac, SelectedBac)))
            {
                Action SetBacPressures;
                // Any PressureUnit above zero takes the psi branch; zero or below takes the bar
                // branch.
                if (bac.PressureUnit > 0) //1 and 2 are the values of psi
                {
                    SetBacPressures = delegate()
                    {
                        #region LowAirWarningLevel
                        // This label text is the unit marker that GenerateConfigurationMessages
                        // reads back.
                        lblLowAirWarningLevel.Text = "psi";
                        // Maximum is set before Value because NumericUpDown throws
                        // ArgumentOutOfRangeException for a Value outside Minimum to Maximum.
                        nudLowAirWarningLevel.Maximum = (decimal)Utility.ConvertBarToPsi(bac.MaxPressure);
                        decimal newValue = (decimal)Utility.ConvertBarToPsi(bac.LowAirWarningLevel);
                        // Clamped at both ends: a converted 4400 with Maximum 4350 becomes 4350,
                        // and a value below Minimum becomes Minimum.
                        newValue = newValue > nudLowAirWarningLevel.Minimum ? newValue : nudLowAirWarningLevel.Minimum;
                        newValue = newValue < nudLowAirWarningLevel.Maximum ? newValue : nudLowAirWarningLevel.Maximum;
                        nudLowAirWarningLevel.Value = newValue;
                        #endregion
                        #region CylinnderAt100 
                        lblCylinderNotFullLevelFullTest.Text = "psi";
                        nudCylynderNotFullLevelFullTest.Maximum = (decimal)Utility.ConvertBarToPsi(bac.MaxPressure);
                        // Rounded to whole psi, so 2900.6 becomes 2901; it is capped only at
                        // Maximum, not at Minimum.
                        int psiValue = (int)Math.Round(Utility.ConvertBarToPsi(bac.CylinderNotFullLevel));
                        if (psiValue < nudCylynderNotFullLevelFullTest.Maximum)
                            nudCylynderNotFullLevelFullTest.Value = psiValue;
                        else
                            nudCylynderNotFullLevelFullTest.Value = nudCylynderNotFullLevelFullTest.Maximum;
                        #endregion
                        #region cylinderAtpreEntry
                        lblCylinderNotFullLevelShortTest.Text = "psi";
                        nudCylinderNotFullLevelShortTest.Maximum = (decimal)Utility.ConvertBarToPsi(bac.MaxPressure);
                        psiValue = (int)Math.Round(Utility.ConvertBarToPsi(bac.CylinderNotFullPreEntry));
                        if (psiValue < nudCylinderNotFullLevelShortTest.Maximum)
                        {
                            // While the full test is enabled, the pre-entry level is held to the
                            // full-test level. For example, full test 3000 with pre-entry 3200
                            // gives 3000. This uses the full-test value set just above, so that
                            // region must run first.
                            if (psiValue > nudCylynderNotFullLevelFullTest.Value && rbtnFullTestEnabledYes.Checked)
                                nudCylinderNotFullLevelShortTest.Value = nudCylynderNotFullLevelFullTest.Value;
                            else
                                nudCylinderNotFullLevelShortTest.Value = psiValue;
                        }
                        else
                            nudCylinderNotFullLevelShortTest.Value = nudCylinderNotFullLevelShortTest.Maximum;
                        #endregion
                    };
                }
                else
                {
                    SetBacPressures = delegate()
                    {
                        #region LowAirWarningLevel
                        lblLowAirWarningLevel.Text = "bar";
                        // The bar branch uses device values unrounded and caps them only at
                        // Maximum.
                        nudLowAirWarningLevel.Maximum = (decimal)bac.MaxPressure;
                        if ((decimal)bac.LowAirWarningLevel < nudLowAirWarningLevel.Maximum)
                            nudLowAirWarningLevel.Value = (decimal)bac.LowAirWarningLevel;
                        else
                            nudLowAirWarningLevel.Value = nudLowAirWarningLevel.Maximum;
                        #endregion
                        #region CylinnderAt100
                        lblCylinderNotFullLevelFullTest.Text = "bar";
                        nudCylynderNotFullLevelFullTest.Maximum = (decimal)bac.MaxPressure;
                        if ((decimal)bac.CylinderNotFullLevel < nudCylynderNotFullLevelFullTest.Maximum)
                            nudCylynderNotFullLevelFullTest.Value = (decimal)bac.CylinderNotFullLevel;
                        else
                            nudCylynderNotFullLevelFullTest.Value = nudCylynderNotFullLevelFullTest.Maximum;
                        #endregion
                        #region cylinderAtpreEntry
                        lblCylinderNotFullLevelShortTest.Text = "bar";
                        nudCylinderNotFullLevelShortTest.Maximum = (decimal)bac.MaxPressure;
                        if ((decimal)bac.CylinderNotFullPreEntry < nudCylinderNotFullLevelShortTest.Maximum)
                        {
                            // The same full-test cap as in the psi branch, applied to bar values.
                            if((decimal)bac.CylinderNotFullPreEntry > nudCylynderNotFullLevelFullTest.Value && rbtnFullTestEnabledYes.Checked)
                                nudCylinderNotFullLevelShortTest.Value = nudCylynderNotFullLevelFullTest.Value;
                            else 
                                nudCylinderNotFullLevelShortTest.Value = (decimal)bac.CylinderNotFullPreEntry;
                        }
                        else
                            nudCylinderNotFullLevelShortTest.Value = nudCylinderNotFullLevelShortTest.Maximum;
                        #endregion
                    };
                }
                // All label and value updates run in one action, so a label's unit and its
                // control's number change together.
                Invoker.Gui(this, SetBacPressures);
            }
        }
        #endregion
    }
}
