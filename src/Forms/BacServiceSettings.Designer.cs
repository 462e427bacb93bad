namespace CytaDor.Forms
{
	public partial class BacServiceSettings : IGarratixUserControl
	{
		private void InitializeComponent()
		{
			this.grpTempUnit = new CytaDor.Utilities.RadioButtonGroupBox();
			this.rbtnTempUnitF = new System.Windows.Forms.RadioButton();
			this.rbtnTempUnitC = new System.Windows.Forms.RadioButton();
			this.grpEvacAlarm = new CytaDor.Utilities.RadioButtonGroupBox();
			this.rbtnEvacAlarmNo = new System.Windows.Forms.RadioButton();
			this.rbtnEvacAlarmYes = new System.Windows.Forms.RadioButton();
			this.grpTelemetry = new CytaDor.Utilities.RadioButtonGroupBox();
			this.rbtnTelemetryOther = new System.Windows.Forms.RadioButton();
			this.rbtnTelemetryNFPA = new System.Windows.Forms.RadioButton();
			this.grpHudConnection = new CytaDor.Utilities.RadioButtonGroupBox();
			this.rbtnHudConnectionList = new System.Windows.Forms.RadioButton();
			this.rbtnHudConnectionMagnet = new System.Windows.Forms.RadioButton();
			this.grpSetTimeFromUnit = new CytaDor.Utilities.RadioButtonGroupBox();
			this.rbtnSetTimeFromUnitNo = new System.Windows.Forms.RadioButton();
			this.rbtnSetTimeFromUnitYes = new System.Windows.Forms.RadioButton();
			this.grpDoubleClick = new CytaDor.Utilities.RadioButtonGroupBox();
			this.rbtnDoubleClickDisabled = new System.Windows.Forms.RadioButton();
			this.rbtnDoubleClickEnabled = new System.Windows.Forms.RadioButton();
			this.grpTally = new CytaDor.Utilities.RadioButtonGroupBox();
			this.rbtnTallyPassDisabled = new System.Windows.Forms.RadioButton();
			this.rbtnTallyPassOnly = new System.Windows.Forms.RadioButton();
			this.rbtnTallyEnabled = new System.Windows.Forms.RadioButton();
			this.label5 = new System.Windows.Forms.Label();
			this.checkDynamicTBL = new System.Windows.Forms.CheckBox();
			this.Etap50WdCheck = new System.Windows.Forms.CheckBox();
			this.grpDisplayRemainingTime = new CytaDor.Utilities.RadioButtonGroupBox();
			this.rbtnDisplayRemainingTimeTo0Pressure = new System.Windows.Forms.RadioButton();
			this.rbtnDisplayRemainingTimeToLowAir = new System.Windows.Forms.RadioButton();
			this.grpSystemTests = new System.Windows.Forms.GroupBox();
			this.grpCylinderNotFullLevelShortTest = new CytaDor.Utilities.NumericUpDownGroupBox();
			this.lblCylinderNotFullLevelShortTest = new System.Windows.Forms.Label();
			this.nudCylinderNotFullLevelShortTest = new System.Windows.Forms.NumericUpDown();
			this.grpCylinderNotFullLevelFullTest = new CytaDor.Utilities.NumericUpDownGroupBox();
			this.lblCylinderNotFullLevelFullTest = new System.Windows.Forms.Label();
			this.nudCylynderNotFullLevelFullTest = new System.Windows.Forms.NumericUpDown();
			this.grpShowTestOk = new CytaDor.Utilities.RadioButtonGroupBox();
			this.rbtnShowTestOkNo = new System.Windows.Forms.RadioButton();
			this.rbtnShowTestOkYes = new System.Windows.Forms.RadioButton();
			this.grpFullTestEnabled = new CytaDor.Utilities.RadioButtonGroupBox();
			this.rbtnFullTestEnabledNo = new System.Windows.Forms.RadioButton();
			this.rbtnFullTestEnabledYes = new System.Windows.Forms.RadioButton();
			this.grpShortTestEnabled = new CytaDor.Utilities.RadioButtonGroupBox();
			this.rbtnShortTestEnabledNo = new System.Windows.Forms.RadioButton();
			this.rbtnShortTestEnabledYes = new System.Windows.Forms.RadioButton();
			this.grpDeviceTime = new CytaDor.Utilities.TextBoxGroupBox();
			this.btnSetCustomTime = new System.Windows.Forms.Button();
			this.txtDeviceTime = new System.Windows.Forms.TextBox();
			this.grpWashMode = new CytaDor.Utilities.RadioButtonGroupBox();
			this.rbtnWashModeDisabled = new System.Windows.Forms.RadioButton();
			this.rbtnWashModeEnabled = new System.Windows.Forms.RadioButton();
			this.grpWarnings = new System.Windows.Forms.GroupBox();
			this.grpAcousticNotifyAlarm = new CytaDor.Utilities.RadioButtonGroupBox();
			this.rbtnAcousticNotifyAlarmNo = new System.Windows.Forms.RadioButton();
			this.rbtnAcousticNotifyAlarmYes = new System.Windows.Forms.RadioButton();
			this.grpEnableReducedVolume = new CytaDor.Utilities.RadioButtonGroupBox();
			this.rbtnEnableReducedVolumeNo = new System.Windows.Forms.RadioButton();
			this.rbtnEnableReducedVolumeYes = new System.Windows.Forms.RadioButton();
			this.grpTemperatureAlarm = new System.Windows.Forms.GroupBox();
			this.grpTempAlarmLevel = new CytaDor.Utilities.NumericUpDownGroupBox();
			this.lblTemperatureAlarmLevel = new System.Windows.Forms.Label();
			this.nudTempAlarmLevel = new System.Windows.Forms.NumericUpDown();
			this.grpTempAlarmEnabled = new CytaDor.Utilities.RadioButtonGroupBox();
			this.rbtnTempAlarmEnabledNo = new System.Windows.Forms.RadioButton();
			this.rbtnTempAlarmEnabledYes = new System.Windows.Forms.RadioButton();
			this.grpLowAirWarning = new System.Windows.Forms.GroupBox();
			this.grpLowAirWarningTextEnabled = new CytaDor.Utilities.RadioButtonGroupBox();
			this.rbtnLowAirWarningTextEnabledNo = new System.Windows.Forms.RadioButton();
			this.rbtnLowAirWarningTextEnabledYes = new System.Windows.Forms.RadioButton();
			this.grpLowAirWarningVolume = new CytaDor.Utilities.RadioButtonGroupBox();
			this.rbtnLowAirWarningVolumeLow = new System.Windows.Forms.RadioButton();
			this.rbtnLowAirWarningVolumeNormal = new System.Windows.Forms.RadioButton();
			this.grpLowAirWarningLevel = new CytaDor.Utilities.NumericUpDownGroupBox();
			this.lblLowAirWarningLevel = new System.Windows.Forms.Label();
			this.nudLowAirWarningLevel = new System.Windows.Forms.NumericUpDown();
			this.grpMutableLowAirWarning = new CytaDor.Utilities.RadioButtonGroupBox();
			this.rbtnMutableLowAirWarningNo = new System.Windows.Forms.RadioButton();
			this.rbtnMutableLowAirWarningYes = new System.Windows.Forms.RadioButton();
			this.grpLowAirWarningEnabled = new CytaDor.Utilities.RadioButtonGroupBox();
			this.rbtnLowAirWarningEnabledNo = new System.Windows.Forms.RadioButton();
			this.rbtnLowAirWarningEnabledYes = new System.Windows.Forms.RadioButton();
			this.grpDeviceName = new CytaDor.Utilities.TextBoxGroupBox();
			this.txtDeviceName = new System.Windows.Forms.TextBox();
			this.grpBacId = new CytaDor.Utilities.NumericUpDownGroupBox();
			this.nudBacId = new System.Windows.Forms.NumericUpDown();
			this.grpTotalRunTime = new CytaDor.Utilities.TextBoxGroupBox();
			this.txtTotalRunTime = new System.Windows.Forms.TextBox();
			this.grpRunTimeSinceLastService = new CytaDor.Utilities.TextBoxGroupBox();
			this.txtRunTimeSinceLastService = new System.Windows.Forms.TextBox();
			this.grpDateFormat = new CytaDor.Utilities.RadioButtonGroupBox();
			this.rbtnDateFormatUS = new System.Windows.Forms.RadioButton();
			this.rbtnDateFormatEuropean = new System.Windows.Forms.RadioButton();
			this.deviceTimeDateTimePicker = new System.Windows.Forms.DateTimePicker();
			this.btnCalibrateClock = new System.Windows.Forms.Button();
			this.btnClearLinkedDevices = new System.Windows.Forms.Button();
			this.SetServiceTimeButton = new System.Windows.Forms.Button();
			this.btnSaveServiceSettings = new System.Windows.Forms.Button();
			this.btnGetServiceSettings = new System.Windows.Forms.Button();
			this.pressValueGroup = new System.Windows.Forms.GroupBox();
			this.radioDispPress5 = new System.Windows.Forms.RadioButton();
			this.radioDispPress4 = new System.Windows.Forms.RadioButton();
			this.radioDispPressOff = new System.Windows.Forms.RadioButton();
			this.radioDispPress3 = new System.Windows.Forms.RadioButton();
			this.radioDispPress2 = new System.Windows.Forms.RadioButton();
			this.radioDispPress1 = new System.Windows.Forms.RadioButton();
			this.remTimeGroup = new System.Windows.Forms.GroupBox();
			this.radioDispRemT5 = new System.Windows.Forms.RadioButton();
			this.radioDispRemT4 = new System.Windows.Forms.RadioButton();
			this.radioDispRemTOff = new System.Windows.Forms.RadioButton();
			this.radioDispRemT3 = new System.Windows.Forms.RadioButton();
			this.radioDispRemT2 = new System.Windows.Forms.RadioButton();
			this.radioDispRemT1 = new System.Windows.Forms.RadioButton();
			this.tempGroup = new System.Windows.Forms.GroupBox();
			this.radioDispTemp5 = new System.Windows.Forms.RadioButton();
			this.radioDispTemp4 = new System.Windows.Forms.RadioButton();
			this.radioDispTempOff = new System.Windows.Forms.RadioButton();
			this.radioDispTemp3 = new System.Windows.Forms.RadioButton();
			this.radioDispTemp2 = new System.Windows.Forms.RadioButton();
			this.radioDispTemp1 = new System.Windows.Forms.RadioButton();
			this.pressGraphGroup = new System.Windows.Forms.GroupBox();
			this.radioPressGraph5 = new System.Windows.Forms.RadioButton();
			this.radioPressGraph4 = new System.Windows.Forms.RadioButton();
			this.radioPressGraphOff = new System.Windows.Forms.RadioButton();
			this.radioPressGraph3 = new System.Windows.Forms.RadioButton();
			this.radioPressGraph2 = new System.Windows.Forms.RadioButton();
			this.radioPressGraph1 = new System.Windows.Forms.RadioButton();
			this.groupDisplayTAP = new System.Windows.Forms.GroupBox();
			this.grpNrOfTapRefs = new CytaDor.Utilities.NumericUpDownGroupBox();
			this.nrOfTapRefsUpDown = new System.Windows.Forms.NumericUpDown();
			this.maxNrOfTapRefsLable = new System.Windows.Forms.Label();
			this.reqAckForTAPCheckBox = new System.Windows.Forms.CheckBox();
			this.TapRefEnabledCheck = new System.Windows.Forms.CheckBox();
			this.radioDispTAP5 = new System.Windows.Forms.RadioButton();
			this.radioDispTAP4 = new System.Windows.Forms.RadioButton();
			this.radioDispTAPOff = new System.Windows.Forms.RadioButton();
			this.radioDispTAP3 = new System.Windows.Forms.RadioButton();
			this.radioDispTAP2 = new System.Windows.Forms.RadioButton();
			this.radioDispTAP1 = new System.Windows.Forms.RadioButton();
			this.grpDisplayOrder = new CytaDor.Utilities.DisplayOrderGroupBox();
			this.grpTurnBackLevelText = new CytaDor.Utilities.TextBoxGroupBox();
			this.txtTurnBackLevel = new System.Windows.Forms.TextBox();
			this.grpLogo = new CytaDor.Utilities.RadioButtonGroupBox();
			this.rbtnLordatorLogo = new System.Windows.Forms.RadioButton();
			this.rbtnNorbelorLogo = new System.Windows.Forms.RadioButton();
			this.grpTempUnit.SuspendLayout();
			this.grpEvacAlarm.SuspendLayout();
			this.grpTelemetry.SuspendLayout();
			this.grpHudConnection.SuspendLayout();
			this.grpSetTimeFromUnit.SuspendLayout();
			this.grpDoubleClick.SuspendLayout();
			this.grpTally.SuspendLayout();
			this.grpDisplayRemainingTime.SuspendLayout();
			this.grpSystemTests.SuspendLayout();
			this.grpCylinderNotFullLevelShortTest.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.nudCylinderNotFullLevelShortTest)).BeginInit();
			this.grpCylinderNotFullLevelFullTest.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.nudCylynderNotFullLevelFullTest)).BeginInit();
			this.grpShowTestOk.SuspendLayout();
			this.grpFullTestEnabled.SuspendLayout();
			this.grpShortTestEnabled.SuspendLayout();
			this.grpDeviceTime.SuspendLayout();
			this.grpWashMode.SuspendLayout();
			this.grpWarnings.SuspendLayout();
			this.grpAcousticNotifyAlarm.SuspendLayout();
			this.grpEnableReducedVolume.SuspendLayout();
			this.grpTemperatureAlarm.SuspendLayout();
			this.grpTempAlarmLevel.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.nudTempAlarmLevel)).BeginInit();
			this.grpTempAlarmEnabled.SuspendLayout();
			this.grpLowAirWarning.SuspendLayout();
			this.grpLowAirWarningTextEnabled.SuspendLayout();
			this.grpLowAirWarningVolume.SuspendLayout();
			this.grpLowAirWarningLevel.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.nudLowAirWarningLevel)).BeginInit();
			this.grpMutableLowAirWarning.SuspendLayout();
			this.grpLowAirWarningEnabled.SuspendLayout();
			this.grpDeviceName.SuspendLayout();
			this.grpBacId.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.nudBacId)).BeginInit();
			this.grpTotalRunTime.SuspendLayout();
			this.grpRunTimeSinceLastService.SuspendLayout();
			this.grpDateFormat.SuspendLayout();
			this.pressValueGroup.SuspendLayout();
			this.remTimeGroup.SuspendLayout();
			this.tempGroup.SuspendLayout();
			this.pressGraphGroup.SuspendLayout();
			this.groupDisplayTAP.SuspendLayout();
			this.grpNrOfTapRefs.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.nrOfTapRefsUpDown)).BeginInit();
			this.grpDisplayOrder.SuspendLayout();
			this.grpTurnBackLevelText.SuspendLayout();
			this.grpLogo.SuspendLayout();
			this.SuspendLayout();
			// 
			// grpTempUnit
			// 
			this.grpTempUnit.Controls.Add(this.rbtnTempUnitF);
			this.grpTempUnit.Controls.Add(this.rbtnTempUnitC);
			this.grpTempUnit.Location = new System.Drawing.Point(13, 334);
			this.grpTempUnit.Name = "grpTempUnit";
			this.grpTempUnit.Selected = 0;
			this.grpTempUnit.Size = new System.Drawing.Size(120, 40);
			this.grpTempUnit.TabIndex = 0;
			this.grpTempUnit.TabStop = false;
			this.grpTempUnit.Text = "Temp Unit";
			// 
			// rbtnTempUnitF
			// 
			this.rbtnTempUnitF.AutoSize = true;
			this.rbtnTempUnitF.Location = new System.Drawing.Point(60, 19);
			this.rbtnTempUnitF.Name = "rbtnTempUnitF";
			this.rbtnTempUnitF.Size = new System.Drawing.Size(31, 17);
			this.rbtnTempUnitF.TabIndex = 1;
			this.rbtnTempUnitF.TabStop = true;
			this.rbtnTempUnitF.Text = "F";
			this.rbtnTempUnitF.UseVisualStyleBackColor = true;
			// 
			// rbtnTempUnitC
			// 
			this.rbtnTempUnitC.AutoSize = true;
			this.rbtnTempUnitC.Location = new System.Drawing.Point(6, 19);
			this.rbtnTempUnitC.Name = "rbtnTempUnitC";
			this.rbtnTempUnitC.Size = new System.Drawing.Size(32, 17);
			this.rbtnTempUnitC.TabIndex = 0;
			this.rbtnTempUnitC.TabStop = true;
			this.rbtnTempUnitC.Text = "C";
			this.rbtnTempUnitC.UseVisualStyleBackColor = true;
			// 
			// grpEvacAlarm
			// 
			this.grpEvacAlarm.Controls.Add(this.rbtnEvacAlarmNo);
			this.grpEvacAlarm.Controls.Add(this.rbtnEvacAlarmYes);
			this.grpEvacAlarm.Location = new System.Drawing.Point(13, 377);
			this.grpEvacAlarm.Name = "grpEvacAlarm";
			this.grpEvacAlarm.Selected = 0;
			this.grpEvacAlarm.Size = new System.Drawing.Size(120, 43);
			this.grpEvacAlarm.TabIndex = 2;
			this.grpEvacAlarm.TabStop = false;
			this.grpEvacAlarm.Text = "Evac Alarm";
			// 
			// rbtnEvacAlarmNo
			// 
			this.rbtnEvacAlarmNo.AutoSize = true;
			this.rbtnEvacAlarmNo.Location = new System.Drawing.Point(60, 19);
			this.rbtnEvacAlarmNo.Name = "rbtnEvacAlarmNo";
			this.rbtnEvacAlarmNo.Size = new System.Drawing.Size(39, 17);
			this.rbtnEvacAlarmNo.TabIndex = 1;
			this.rbtnEvacAlarmNo.TabStop = true;
			this.rbtnEvacAlarmNo.Text = "No";
			this.rbtnEvacAlarmNo.UseVisualStyleBackColor = true;
			// 
			// rbtnEvacAlarmYes
			// 
			this.rbtnEvacAlarmYes.AutoSize = true;
			this.rbtnEvacAlarmYes.Location = new System.Drawing.Point(6, 19);
			this.rbtnEvacAlarmYes.Name = "rbtnEvacAlarmYes";
			this.rbtnEvacAlarmYes.Size = new System.Drawing.Size(43, 17);
			this.rbtnEvacAlarmYes.TabIndex = 0;
			this.rbtnEvacAlarmYes.TabStop = true;
			this.rbtnEvacAlarmYes.Text = "Yes";
			this.rbtnEvacAlarmYes.UseVisualStyleBackColor = true;
			// 
			// grpTelemetry
			// 
			this.grpTelemetry.Controls.Add(this.rbtnTelemetryOther);
			this.grpTelemetry.Controls.Add(this.rbtnTelemetryNFPA);
			this.grpTelemetry.Location = new System.Drawing.Point(13, 425);
			this.grpTelemetry.Name = "grpTelemetry";
			this.grpTelemetry.Selected = 0;
			this.grpTelemetry.Size = new System.Drawing.Size(120, 68);
			this.grpTelemetry.TabIndex = 3;
			this.grpTelemetry.TabStop = false;
			this.grpTelemetry.Text = "Telemetry";
			// 
			// rbtnTelemetryOther
			// 
			this.rbtnTelemetryOther.AutoSize = true;
			this.rbtnTelemetryOther.Location = new System.Drawing.Point(6, 42);
			this.rbtnTelemetryOther.Name = "rbtnTelemetryOther";
			this.rbtnTelemetryOther.Size = new System.Drawing.Size(51, 17);
			this.rbtnTelemetryOther.TabIndex = 1;
			this.rbtnTelemetryOther.TabStop = true;
			this.rbtnTelemetryOther.Text = "Other";
			this.rbtnTelemetryOther.UseVisualStyleBackColor = true;
			// 
			// rbtnTelemetryNFPA
			// 
			this.rbtnTelemetryNFPA.AutoSize = true;
			this.rbtnTelemetryNFPA.Location = new System.Drawing.Point(6, 19);
			this.rbtnTelemetryNFPA.Name = "rbtnTelemetryNFPA";
			this.rbtnTelemetryNFPA.Size = new System.Drawing.Size(53, 17);
			this.rbtnTelemetryNFPA.TabIndex = 0;
			this.rbtnTelemetryNFPA.TabStop = true;
			this.rbtnTelemetryNFPA.Text = "NFPA";
			this.rbtnTelemetryNFPA.UseVisualStyleBackColor = true;
			// 
			// grpHudConnection
			// 
			this.grpHudConnection.Controls.Add(this.rbtnHudConnectionList);
			this.grpHudConnection.Controls.Add(this.rbtnHudConnectionMagnet);
			this.grpHudConnection.Location = new System.Drawing.Point(13, 493);
			this.grpHudConnection.Name = "grpHudConnection";
			this.grpHudConnection.Selected = 0;
			this.grpHudConnection.Size = new System.Drawing.Size(120, 68);
			this.grpHudConnection.TabIndex = 4;
			this.grpHudConnection.TabStop = false;
			this.grpHudConnection.Text = "Connect Hud by...";
			// 
			// rbtnHudConnectionList
			// 
			this.rbtnHudConnectionList.AutoSize = true;
			this.rbtnHudConnectionList.Location = new System.Drawing.Point(6, 42);
			this.rbtnHudConnectionList.Name = "rbtnHudConnectionList";
			this.rbtnHudConnectionList.Size = new System.Drawing.Size(41, 17);
			this.rbtnHudConnectionList.TabIndex = 1;
			this.rbtnHudConnectionList.TabStop = true;
			this.rbtnHudConnectionList.Text = "List";
			this.rbtnHudConnectionList.UseVisualStyleBackColor = true;
			// 
			// rbtnHudConnectionMagnet
			// 
			this.rbtnHudConnectionMagnet.AutoSize = true;
			this.rbtnHudConnectionMagnet.Location = new System.Drawing.Point(6, 19);
			this.rbtnHudConnectionMagnet.Name = "rbtnHudConnectionMagnet";
			this.rbtnHudConnectionMagnet.Size = new System.Drawing.Size(61, 17);
			this.rbtnHudConnectionMagnet.TabIndex = 0;
			this.rbtnHudConnectionMagnet.TabStop = true;
			this.rbtnHudConnectionMagnet.Text = "Magnet";
			this.rbtnHudConnectionMagnet.UseVisualStyleBackColor = true;
			// 
			// grpSetTimeFromUnit
			// 
			this.grpSetTimeFromUnit.Controls.Add(this.rbtnSetTimeFromUnitNo);
			this.grpSetTimeFromUnit.Controls.Add(this.rbtnSetTimeFromUnitYes);
			this.grpSetTimeFromUnit.Location = new System.Drawing.Point(139, 425);
			this.grpSetTimeFromUnit.Name = "grpSetTimeFromUnit";
			this.grpSetTimeFromUnit.Selected = 0;
			this.grpSetTimeFromUnit.Size = new System.Drawing.Size(131, 68);
			this.grpSetTimeFromUnit.TabIndex = 4;
			this.grpSetTimeFromUnit.TabStop = false;
			this.grpSetTimeFromUnit.Text = "Can set time from unit";
			// 
			// rbtnSetTimeFromUnitNo
			// 
			this.rbtnSetTimeFromUnitNo.AutoSize = true;
			this.rbtnSetTimeFromUnitNo.Location = new System.Drawing.Point(6, 42);
			this.rbtnSetTimeFromUnitNo.Name = "rbtnSetTimeFromUnitNo";
			this.rbtnSetTimeFromUnitNo.Size = new System.Drawing.Size(39, 17);
			this.rbtnSetTimeFromUnitNo.TabIndex = 1;
			this.rbtnSetTimeFromUnitNo.TabStop = true;
			this.rbtnSetTimeFromUnitNo.Text = "No";
			this.rbtnSetTimeFromUnitNo.UseVisualStyleBackColor = true;
			// 
			// rbtnSetTimeFromUnitYes
			// 
			this.rbtnSetTimeFromUnitYes.AutoSize = true;
			this.rbtnSetTimeFromUnitYes.Location = new System.Drawing.Point(6, 19);
			this.rbtnSetTimeFromUnitYes.Name = "rbtnSetTimeFromUnitYes";
			this.rbtnSetTimeFromUnitYes.Size = new System.Drawing.Size(43, 17);
			this.rbtnSetTimeFromUnitYes.TabIndex = 0;
			this.rbtnSetTimeFromUnitYes.TabStop = true;
			this.rbtnSetTimeFromUnitYes.Text = "Yes";
			this.rbtnSetTimeFromUnitYes.UseVisualStyleBackColor = true;
			// 
			// grpDoubleClick
			// 
			this.grpDoubleClick.Controls.Add(this.rbtnDoubleClickDisabled);
			this.grpDoubleClick.Controls.Add(this.rbtnDoubleClickEnabled);
			this.grpDoubleClick.Location = new System.Drawing.Point(139, 493);
			this.grpDoubleClick.Name = "grpDoubleClick";
			this.grpDoubleClick.Selected = 0;
			this.grpDoubleClick.Size = new System.Drawing.Size(131, 68);
			this.grpDoubleClick.TabIndex = 5;
			this.grpDoubleClick.TabStop = false;
			this.grpDoubleClick.Text = "Double click enabled";
			// 
			// rbtnDoubleClickDisabled
			// 
			this.rbtnDoubleClickDisabled.AutoSize = true;
			this.rbtnDoubleClickDisabled.Location = new System.Drawing.Point(6, 42);
			this.rbtnDoubleClickDisabled.Name = "rbtnDoubleClickDisabled";
			this.rbtnDoubleClickDisabled.Size = new System.Drawing.Size(66, 17);
			this.rbtnDoubleClickDisabled.TabIndex = 1;
			this.rbtnDoubleClickDisabled.TabStop = true;
			this.rbtnDoubleClickDisabled.Text = "Disabled";
			this.rbtnDoubleClickDisabled.UseVisualStyleBackColor = true;
			// 
			// rbtnDoubleClickEnabled
			// 
			this.rbtnDoubleClickEnabled.AutoSize = true;
			this.rbtnDoubleClickEnabled.Location = new System.Drawing.Point(6, 19);
			this.rbtnDoubleClickEnabled.Name = "rbtnDoubleClickEnabled";
			this.rbtnDoubleClickEnabled.Size = new System.Drawing.Size(64, 17);
			this.rbtnDoubleClickEnabled.TabIndex = 0;
			this.rbtnDoubleClickEnabled.TabStop = true;
			this.rbtnDoubleClickEnabled.Text = "Enabled";
			this.rbtnDoubleClickEnabled.UseVisualStyleBackColor = true;
			// 
			// grpTally
			// 
			this.grpTally.Controls.Add(this.rbtnTallyPassDisabled);
			this.grpTally.Controls.Add(this.rbtnTallyPassOnly);
			this.grpTally.Controls.Add(this.rbtnTallyEnabled);
			this.grpTally.Location = new System.Drawing.Point(137, 334);
			this.grpTally.Name = "grpTally";
			this.grpTally.Selected = 0;
			this.grpTally.Size = new System.Drawing.Size(133, 87);
			this.grpTally.TabIndex = 5;
			this.grpTally.TabStop = false;
			this.grpTally.Text = "Tally Enabled";
			// 
			// rbtnTallyPassDisabled
			// 
			this.rbtnTallyPassDisabled.AutoSize = true;
			this.rbtnTallyPassDisabled.Location = new System.Drawing.Point(6, 65);
			this.rbtnTallyPassDisabled.Name = "rbtnTallyPassDisabled";
			this.rbtnTallyPassDisabled.Size = new System.Drawing.Size(92, 17);
			this.rbtnTallyPassDisabled.TabIndex = 2;
			this.rbtnTallyPassDisabled.TabStop = true;
			this.rbtnTallyPassDisabled.Text = "Pass Disabled";
			this.rbtnTallyPassDisabled.UseVisualStyleBackColor = true;
			// 
			// rbtnTallyPassOnly
			// 
			this.rbtnTallyPassOnly.AutoSize = true;
			this.rbtnTallyPassOnly.Location = new System.Drawing.Point(6, 42);
			this.rbtnTallyPassOnly.Name = "rbtnTallyPassOnly";
			this.rbtnTallyPassOnly.Size = new System.Drawing.Size(72, 17);
			this.rbtnTallyPassOnly.TabIndex = 1;
			this.rbtnTallyPassOnly.TabStop = true;
			this.rbtnTallyPassOnly.Text = "Pass Only";
			this.rbtnTallyPassOnly.UseVisualStyleBackColor = true;
			// 
			// rbtnTallyEnabled
			// 
			this.rbtnTallyEnabled.AutoSize = true;
			this.rbtnTallyEnabled.Location = new System.Drawing.Point(6, 19);
			this.rbtnTallyEnabled.Name = "rbtnTallyEnabled";
			this.rbtnTallyEnabled.Size = new System.Drawing.Size(89, 17);
			this.rbtnTallyEnabled.TabIndex = 0;
			this.rbtnTallyEnabled.TabStop = true;
			this.rbtnTallyEnabled.Text = "Tally Enabled";
			this.rbtnTallyEnabled.UseVisualStyleBackColor = true;
			// 
			// label5
			// 
			this.label5.AutoSize = true;
			this.label5.Location = new System.Drawing.Point(82, 23);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(15, 13);
			this.label5.TabIndex = 46;
			this.label5.Text = "%";
			// 
			// checkDynamicTBL
			// 
			this.checkDynamicTBL.AutoSize = true;
			this.checkDynamicTBL.Location = new System.Drawing.Point(103, 22);
			this.checkDynamicTBL.Name = "checkDynamicTBL";
			this.checkDynamicTBL.Size = new System.Drawing.Size(67, 17);
			this.checkDynamicTBL.TabIndex = 44;
			this.checkDynamicTBL.Text = "Dynamic";
			this.checkDynamicTBL.UseVisualStyleBackColor = true;
			// 
			// Etap50WdCheck
			// 
			this.Etap50WdCheck.AutoSize = true;
			this.Etap50WdCheck.Location = new System.Drawing.Point(6, 43);
			this.Etap50WdCheck.Name = "Etap50WdCheck";
			this.Etap50WdCheck.Size = new System.Drawing.Size(142, 17);
			this.Etap50WdCheck.TabIndex = 45;
			this.Etap50WdCheck.Text = "Require Ack of 50% WD";
			this.Etap50WdCheck.UseVisualStyleBackColor = true;
			// 
			// grpDisplayRemainingTime
			// 
			this.grpDisplayRemainingTime.Controls.Add(this.rbtnDisplayRemainingTimeTo0Pressure);
			this.grpDisplayRemainingTime.Controls.Add(this.rbtnDisplayRemainingTimeToLowAir);
			this.grpDisplayRemainingTime.Location = new System.Drawing.Point(276, 74);
			this.grpDisplayRemainingTime.Name = "grpDisplayRemainingTime";
			this.grpDisplayRemainingTime.Selected = 0;
			this.grpDisplayRemainingTime.Size = new System.Drawing.Size(209, 68);
			this.grpDisplayRemainingTime.TabIndex = 5;
			this.grpDisplayRemainingTime.TabStop = false;
			this.grpDisplayRemainingTime.Text = "Display Remaining Time To...";
			// 
			// rbtnDisplayRemainingTimeTo0Pressure
			// 
			this.rbtnDisplayRemainingTimeTo0Pressure.AutoSize = true;
			this.rbtnDisplayRemainingTimeTo0Pressure.Location = new System.Drawing.Point(6, 42);
			this.rbtnDisplayRemainingTimeTo0Pressure.Name = "rbtnDisplayRemainingTimeTo0Pressure";
			this.rbtnDisplayRemainingTimeTo0Pressure.Size = new System.Drawing.Size(83, 17);
			this.rbtnDisplayRemainingTimeTo0Pressure.TabIndex = 1;
			this.rbtnDisplayRemainingTimeTo0Pressure.TabStop = true;
			this.rbtnDisplayRemainingTimeTo0Pressure.Text = "0% Pressure";
			this.rbtnDisplayRemainingTimeTo0Pressure.UseVisualStyleBackColor = true;
			// 
			// rbtnDisplayRemainingTimeToLowAir
			// 
			this.rbtnDisplayRemainingTimeToLowAir.AutoSize = true;
			this.rbtnDisplayRemainingTimeToLowAir.Location = new System.Drawing.Point(6, 19);
			this.rbtnDisplayRemainingTimeToLowAir.Name = "rbtnDisplayRemainingTimeToLowAir";
			this.rbtnDisplayRemainingTimeToLowAir.Size = new System.Drawing.Size(132, 17);
			this.rbtnDisplayRemainingTimeToLowAir.TabIndex = 0;
			this.rbtnDisplayRemainingTimeToLowAir.TabStop = true;
			this.rbtnDisplayRemainingTimeToLowAir.Text = "Low Air Warning Level";
			this.rbtnDisplayRemainingTimeToLowAir.UseVisualStyleBackColor = true;
			// 
			// grpSystemTests
			// 
			this.grpSystemTests.Controls.Add(this.grpCylinderNotFullLevelShortTest);
			this.grpSystemTests.Controls.Add(this.grpCylinderNotFullLevelFullTest);
			this.grpSystemTests.Controls.Add(this.grpShowTestOk);
			this.grpSystemTests.Controls.Add(this.grpFullTestEnabled);
			this.grpSystemTests.Controls.Add(this.grpShortTestEnabled);
			this.grpSystemTests.Location = new System.Drawing.Point(276, 147);
			this.grpSystemTests.Name = "grpSystemTests";
			this.grpSystemTests.Size = new System.Drawing.Size(209, 262);
			this.grpSystemTests.TabIndex = 7;
			this.grpSystemTests.TabStop = false;
			this.grpSystemTests.Text = "System Tests";
			// 
			// grpCylinderNotFullLevelShortTest
			// 
			this.grpCylinderNotFullLevelShortTest.Controls.Add(this.lblCylinderNotFullLevelShortTest);
			this.grpCylinderNotFullLevelShortTest.Controls.Add(this.nudCylinderNotFullLevelShortTest);
			this.grpCylinderNotFullLevelShortTest.Location = new System.Drawing.Point(6, 206);
			this.grpCylinderNotFullLevelShortTest.Name = "grpCylinderNotFullLevelShortTest";
			this.grpCylinderNotFullLevelShortTest.SelectedValue = new decimal(new int[] {
            270,
            0,
            0,
            0});
			this.grpCylinderNotFullLevelShortTest.Size = new System.Drawing.Size(197, 50);
			this.grpCylinderNotFullLevelShortTest.TabIndex = 6;
			this.grpCylinderNotFullLevelShortTest.TabStop = false;
			this.grpCylinderNotFullLevelShortTest.Text = "Cylinder Not Full Level, Short Test";
			// 
			// lblCylinderNotFullLevelShortTest
			// 
			this.lblCylinderNotFullLevelShortTest.AutoSize = true;
			this.lblCylinderNotFullLevelShortTest.Location = new System.Drawing.Point(95, 21);
			this.lblCylinderNotFullLevelShortTest.Name = "lblCylinderNotFullLevelShortTest";
			this.lblCylinderNotFullLevelShortTest.Size = new System.Drawing.Size(22, 13);
			this.lblCylinderNotFullLevelShortTest.TabIndex = 1;
			this.lblCylinderNotFullLevelShortTest.Text = "bar";
			// 
			// nudCylinderNotFullLevelShortTest
			// 
			this.nudCylinderNotFullLevelShortTest.Location = new System.Drawing.Point(7, 19);
			this.nudCylinderNotFullLevelShortTest.Maximum = new decimal(new int[] {
            5000,
            0,
            0,
            0});
			this.nudCylinderNotFullLevelShortTest.Name = "nudCylinderNotFullLevelShortTest";
			this.nudCylinderNotFullLevelShortTest.Size = new System.Drawing.Size(81, 20);
			this.nudCylinderNotFullLevelShortTest.TabIndex = 0;
			this.nudCylinderNotFullLevelShortTest.Value = new decimal(new int[] {
            270,
            0,
            0,
            0});
			// 
			// grpCylinderNotFullLevelFullTest
			// 
			this.grpCylinderNotFullLevelFullTest.Controls.Add(this.lblCylinderNotFullLevelFullTest);
			this.grpCylinderNotFullLevelFullTest.Controls.Add(this.nudCylynderNotFullLevelFullTest);
			this.grpCylinderNotFullLevelFullTest.Location = new System.Drawing.Point(6, 157);
			this.grpCylinderNotFullLevelFullTest.Name = "grpCylinderNotFullLevelFullTest";
			this.grpCylinderNotFullLevelFullTest.SelectedValue = new decimal(new int[] {
            90,
            0,
            0,
            0});
			this.grpCylinderNotFullLevelFullTest.Size = new System.Drawing.Size(197, 49);
			this.grpCylinderNotFullLevelFullTest.TabIndex = 5;
			this.grpCylinderNotFullLevelFullTest.TabStop = false;
			this.grpCylinderNotFullLevelFullTest.Text = "Cylinder Not Full Level, Full Test";
			// 
			// lblCylinderNotFullLevelFullTest
			// 
			this.lblCylinderNotFullLevelFullTest.AutoSize = true;
			this.lblCylinderNotFullLevelFullTest.Location = new System.Drawing.Point(95, 22);
			this.lblCylinderNotFullLevelFullTest.Name = "lblCylinderNotFullLevelFullTest";
			this.lblCylinderNotFullLevelFullTest.Size = new System.Drawing.Size(22, 13);
			this.lblCylinderNotFullLevelFullTest.TabIndex = 1;
			this.lblCylinderNotFullLevelFullTest.Text = "bar";
			// 
			// nudCylynderNotFullLevelFullTest
			// 
			this.nudCylynderNotFullLevelFullTest.Location = new System.Drawing.Point(7, 20);
			this.nudCylynderNotFullLevelFullTest.Maximum = new decimal(new int[] {
            5000,
            0,
            0,
            0});
			this.nudCylynderNotFullLevelFullTest.Name = "nudCylynderNotFullLevelFullTest";
			this.nudCylynderNotFullLevelFullTest.Size = new System.Drawing.Size(81, 20);
			this.nudCylynderNotFullLevelFullTest.TabIndex = 0;
			this.nudCylynderNotFullLevelFullTest.Value = new decimal(new int[] {
            90,
            0,
            0,
            0});
			// 
			// grpShowTestOk
			// 
			this.grpShowTestOk.Controls.Add(this.rbtnShowTestOkNo);
			this.grpShowTestOk.Controls.Add(this.rbtnShowTestOkYes);
			this.grpShowTestOk.Location = new System.Drawing.Point(6, 65);
			this.grpShowTestOk.Name = "grpShowTestOk";
			this.grpShowTestOk.Selected = 0;
			this.grpShowTestOk.Size = new System.Drawing.Size(197, 40);
			this.grpShowTestOk.TabIndex = 4;
			this.grpShowTestOk.TabStop = false;
			this.grpShowTestOk.Text = "Show Test Ok";
			// 
			// rbtnShowTestOkNo
			// 
			this.rbtnShowTestOkNo.AutoSize = true;
			this.rbtnShowTestOkNo.Location = new System.Drawing.Point(67, 17);
			this.rbtnShowTestOkNo.Name = "rbtnShowTestOkNo";
			this.rbtnShowTestOkNo.Size = new System.Drawing.Size(39, 17);
			this.rbtnShowTestOkNo.TabIndex = 1;
			this.rbtnShowTestOkNo.TabStop = true;
			this.rbtnShowTestOkNo.Text = "No";
			this.rbtnShowTestOkNo.UseVisualStyleBackColor = true;
			// 
			// rbtnShowTestOkYes
			// 
			this.rbtnShowTestOkYes.AutoSize = true;
			this.rbtnShowTestOkYes.Location = new System.Drawing.Point(6, 17);
			this.rbtnShowTestOkYes.Name = "rbtnShowTestOkYes";
			this.rbtnShowTestOkYes.Size = new System.Drawing.Size(43, 17);
			this.rbtnShowTestOkYes.TabIndex = 0;
			this.rbtnShowTestOkYes.TabStop = true;
			this.rbtnShowTestOkYes.Text = "Yes";
			this.rbtnShowTestOkYes.UseVisualStyleBackColor = true;
			// 
			// grpFullTestEnabled
			// 
			this.grpFullTestEnabled.Controls.Add(this.rbtnFullTestEnabledNo);
			this.grpFullTestEnabled.Controls.Add(this.rbtnFullTestEnabledYes);
			this.grpFullTestEnabled.Location = new System.Drawing.Point(6, 111);
			this.grpFullTestEnabled.Name = "grpFullTestEnabled";
			this.grpFullTestEnabled.Selected = 0;
			this.grpFullTestEnabled.Size = new System.Drawing.Size(197, 40);
			this.grpFullTestEnabled.TabIndex = 4;
			this.grpFullTestEnabled.TabStop = false;
			this.grpFullTestEnabled.Text = "Full Test Enabled";
			// 
			// rbtnFullTestEnabledNo
			// 
			this.rbtnFullTestEnabledNo.AutoSize = true;
			this.rbtnFullTestEnabledNo.Location = new System.Drawing.Point(67, 17);
			this.rbtnFullTestEnabledNo.Name = "rbtnFullTestEnabledNo";
			this.rbtnFullTestEnabledNo.Size = new System.Drawing.Size(39, 17);
			this.rbtnFullTestEnabledNo.TabIndex = 1;
			this.rbtnFullTestEnabledNo.TabStop = true;
			this.rbtnFullTestEnabledNo.Text = "No";
			this.rbtnFullTestEnabledNo.UseVisualStyleBackColor = true;
			// 
			// rbtnFullTestEnabledYes
			// 
			this.rbtnFullTestEnabledYes.AutoSize = true;
			this.rbtnFullTestEnabledYes.Location = new System.Drawing.Point(6, 17);
			this.rbtnFullTestEnabledYes.Name = "rbtnFullTestEnabledYes";
			this.rbtnFullTestEnabledYes.Size = new System.Drawing.Size(43, 17);
			this.rbtnFullTestEnabledYes.TabIndex = 0;
			this.rbtnFullTestEnabledYes.TabStop = true;
			this.rbtnFullTestEnabledYes.Text = "Yes";
			this.rbtnFullTestEnabledYes.UseVisualStyleBackColor = true;
			// 
			// grpShortTestEnabled
			// 
			this.grpShortTestEnabled.Controls.Add(this.rbtnShortTestEnabledNo);
			this.grpShortTestEnabled.Controls.Add(this.rbtnShortTestEnabledYes);
			this.grpShortTestEnabled.Location = new System.Drawing.Point(6, 19);
			this.grpShortTestEnabled.Name = "grpShortTestEnabled";
			this.grpShortTestEnabled.Selected = 0;
			this.grpShortTestEnabled.Size = new System.Drawing.Size(197, 40);
			this.grpShortTestEnabled.TabIndex = 3;
			this.grpShortTestEnabled.TabStop = false;
			this.grpShortTestEnabled.Text = "Short Test Enabled";
			// 
			// rbtnShortTestEnabledNo
			// 
			this.rbtnShortTestEnabledNo.AutoSize = true;
			this.rbtnShortTestEnabledNo.Location = new System.Drawing.Point(67, 17);
			this.rbtnShortTestEnabledNo.Name = "rbtnShortTestEnabledNo";
			this.rbtnShortTestEnabledNo.Size = new System.Drawing.Size(39, 17);
			this.rbtnShortTestEnabledNo.TabIndex = 1;
			this.rbtnShortTestEnabledNo.TabStop = true;
			this.rbtnShortTestEnabledNo.Text = "No";
			this.rbtnShortTestEnabledNo.UseVisualStyleBackColor = true;
			// 
			// rbtnShortTestEnabledYes
			// 
			this.rbtnShortTestEnabledYes.AutoSize = true;
			this.rbtnShortTestEnabledYes.Location = new System.Drawing.Point(6, 17);
			this.rbtnShortTestEnabledYes.Name = "rbtnShortTestEnabledYes";
			this.rbtnShortTestEnabledYes.Size = new System.Drawing.Size(43, 17);
			this.rbtnShortTestEnabledYes.TabIndex = 0;
			this.rbtnShortTestEnabledYes.TabStop = true;
			this.rbtnShortTestEnabledYes.Text = "Yes";
			this.rbtnShortTestEnabledYes.UseVisualStyleBackColor = true;
			// 
			// grpDeviceTime
			// 
			this.grpDeviceTime.Controls.Add(this.btnSetCustomTime);
			this.grpDeviceTime.Controls.Add(this.txtDeviceTime);
			this.grpDeviceTime.Location = new System.Drawing.Point(276, 409);
			this.grpDeviceTime.Name = "grpDeviceTime";
			this.grpDeviceTime.SelectedValue = "";
			this.grpDeviceTime.Size = new System.Drawing.Size(209, 73);
			this.grpDeviceTime.TabIndex = 92;
			this.grpDeviceTime.TabStop = false;
			this.grpDeviceTime.Text = "Device Time";
			// 
			// btnSetCustomTime
			// 
			this.btnSetCustomTime.Location = new System.Drawing.Point(12, 41);
			this.btnSetCustomTime.Name = "btnSetCustomTime";
			this.btnSetCustomTime.Size = new System.Drawing.Size(103, 26);
			this.btnSetCustomTime.TabIndex = 78;
			this.btnSetCustomTime.Text = "Set Time";
			this.btnSetCustomTime.UseVisualStyleBackColor = true;
			this.btnSetCustomTime.Click += new System.EventHandler(this.btnSetCustomTime_Click);
			// 
			// txtDeviceTime
			// 
			this.txtDeviceTime.Enabled = false;
			this.txtDeviceTime.Location = new System.Drawing.Point(12, 19);
			this.txtDeviceTime.Name = "txtDeviceTime";
			this.txtDeviceTime.ReadOnly = true;
			this.txtDeviceTime.Size = new System.Drawing.Size(125, 20);
			this.txtDeviceTime.TabIndex = 0;
			// 
			// grpWashMode
			// 
			this.grpWashMode.Controls.Add(this.rbtnWashModeDisabled);
			this.grpWashMode.Controls.Add(this.rbtnWashModeEnabled);
			this.grpWashMode.Location = new System.Drawing.Point(276, 493);
			this.grpWashMode.Name = "grpWashMode";
			this.grpWashMode.Selected = 0;
			this.grpWashMode.Size = new System.Drawing.Size(94, 68);
			this.grpWashMode.TabIndex = 6;
			this.grpWashMode.TabStop = false;
			this.grpWashMode.Text = "Wash Mode";
			// 
			// rbtnWashModeDisabled
			// 
			this.rbtnWashModeDisabled.AutoSize = true;
			this.rbtnWashModeDisabled.Location = new System.Drawing.Point(6, 42);
			this.rbtnWashModeDisabled.Name = "rbtnWashModeDisabled";
			this.rbtnWashModeDisabled.Size = new System.Drawing.Size(66, 17);
			this.rbtnWashModeDisabled.TabIndex = 1;
			this.rbtnWashModeDisabled.TabStop = true;
			this.rbtnWashModeDisabled.Text = "Disabled";
			this.rbtnWashModeDisabled.UseVisualStyleBackColor = true;
			// 
			// rbtnWashModeEnabled
			// 
			this.rbtnWashModeEnabled.AutoSize = true;
			this.rbtnWashModeEnabled.Location = new System.Drawing.Point(6, 19);
			this.rbtnWashModeEnabled.Name = "rbtnWashModeEnabled";
			this.rbtnWashModeEnabled.Size = new System.Drawing.Size(64, 17);
			this.rbtnWashModeEnabled.TabIndex = 0;
			this.rbtnWashModeEnabled.TabStop = true;
			this.rbtnWashModeEnabled.Text = "Enabled";
			this.rbtnWashModeEnabled.UseVisualStyleBackColor = true;
			// 
			// grpWarnings
			// 
			this.grpWarnings.Controls.Add(this.grpAcousticNotifyAlarm);
			this.grpWarnings.Controls.Add(this.grpEnableReducedVolume);
			this.grpWarnings.Controls.Add(this.grpTemperatureAlarm);
			this.grpWarnings.Controls.Add(this.grpLowAirWarning);
			this.grpWarnings.Location = new System.Drawing.Point(491, 3);
			this.grpWarnings.Name = "grpWarnings";
			this.grpWarnings.Size = new System.Drawing.Size(209, 509);
			this.grpWarnings.TabIndex = 93;
			this.grpWarnings.TabStop = false;
			this.grpWarnings.Text = "Warnings";
			// 
			// grpAcousticNotifyAlarm
			// 
			this.grpAcousticNotifyAlarm.Controls.Add(this.rbtnAcousticNotifyAlarmNo);
			this.grpAcousticNotifyAlarm.Controls.Add(this.rbtnAcousticNotifyAlarmYes);
			this.grpAcousticNotifyAlarm.Location = new System.Drawing.Point(8, 459);
			this.grpAcousticNotifyAlarm.Name = "grpAcousticNotifyAlarm";
			this.grpAcousticNotifyAlarm.Selected = 0;
			this.grpAcousticNotifyAlarm.Size = new System.Drawing.Size(196, 37);
			this.grpAcousticNotifyAlarm.TabIndex = 9;
			this.grpAcousticNotifyAlarm.TabStop = false;
			this.grpAcousticNotifyAlarm.Text = "Acoustic Notify Alarm";
			// 
			// rbtnAcousticNotifyAlarmNo
			// 
			this.rbtnAcousticNotifyAlarmNo.AutoSize = true;
			this.rbtnAcousticNotifyAlarmNo.Location = new System.Drawing.Point(67, 14);
			this.rbtnAcousticNotifyAlarmNo.Name = "rbtnAcousticNotifyAlarmNo";
			this.rbtnAcousticNotifyAlarmNo.Size = new System.Drawing.Size(39, 17);
			this.rbtnAcousticNotifyAlarmNo.TabIndex = 1;
			this.rbtnAcousticNotifyAlarmNo.TabStop = true;
			this.rbtnAcousticNotifyAlarmNo.Text = "No";
			this.rbtnAcousticNotifyAlarmNo.UseVisualStyleBackColor = true;
			// 
			// rbtnAcousticNotifyAlarmYes
			// 
			this.rbtnAcousticNotifyAlarmYes.AutoSize = true;
			this.rbtnAcousticNotifyAlarmYes.Location = new System.Drawing.Point(5, 14);
			this.rbtnAcousticNotifyAlarmYes.Name = "rbtnAcousticNotifyAlarmYes";
			this.rbtnAcousticNotifyAlarmYes.Size = new System.Drawing.Size(43, 17);
			this.rbtnAcousticNotifyAlarmYes.TabIndex = 0;
			this.rbtnAcousticNotifyAlarmYes.TabStop = true;
			this.rbtnAcousticNotifyAlarmYes.Text = "Yes";
			this.rbtnAcousticNotifyAlarmYes.UseVisualStyleBackColor = true;
			// 
			// grpEnableReducedVolume
			// 
			this.grpEnableReducedVolume.Controls.Add(this.rbtnEnableReducedVolumeNo);
			this.grpEnableReducedVolume.Controls.Add(this.rbtnEnableReducedVolumeYes);
			this.grpEnableReducedVolume.Location = new System.Drawing.Point(8, 406);
			this.grpEnableReducedVolume.Name = "grpEnableReducedVolume";
			this.grpEnableReducedVolume.Selected = 0;
			this.grpEnableReducedVolume.Size = new System.Drawing.Size(196, 47);
			this.grpEnableReducedVolume.TabIndex = 8;
			this.grpEnableReducedVolume.TabStop = false;
			this.grpEnableReducedVolume.Text = "Enable Reduced Volume";
			// 
			// rbtnEnableReducedVolumeNo
			// 
			this.rbtnEnableReducedVolumeNo.AutoSize = true;
			this.rbtnEnableReducedVolumeNo.Location = new System.Drawing.Point(67, 17);
			this.rbtnEnableReducedVolumeNo.Name = "rbtnEnableReducedVolumeNo";
			this.rbtnEnableReducedVolumeNo.Size = new System.Drawing.Size(39, 17);
			this.rbtnEnableReducedVolumeNo.TabIndex = 1;
			this.rbtnEnableReducedVolumeNo.TabStop = true;
			this.rbtnEnableReducedVolumeNo.Text = "No";
			this.rbtnEnableReducedVolumeNo.UseVisualStyleBackColor = true;
			// 
			// rbtnEnableReducedVolumeYes
			// 
			this.rbtnEnableReducedVolumeYes.AutoSize = true;
			this.rbtnEnableReducedVolumeYes.Location = new System.Drawing.Point(6, 17);
			this.rbtnEnableReducedVolumeYes.Name = "rbtnEnableReducedVolumeYes";
			this.rbtnEnableReducedVolumeYes.Size = new System.Drawing.Size(43, 17);
			this.rbtnEnableReducedVolumeYes.TabIndex = 0;
			this.rbtnEnableReducedVolumeYes.TabStop = true;
			this.rbtnEnableReducedVolumeYes.Text = "Yes";
			this.rbtnEnableReducedVolumeYes.UseVisualStyleBackColor = true;
			// 
			// grpTemperatureAlarm
			// 
			this.grpTemperatureAlarm.Controls.Add(this.grpTempAlarmLevel);
			this.grpTemperatureAlarm.Controls.Add(this.grpTempAlarmEnabled);
			this.grpTemperatureAlarm.Location = new System.Drawing.Point(7, 282);
			this.grpTemperatureAlarm.Name = "grpTemperatureAlarm";
			this.grpTemperatureAlarm.Size = new System.Drawing.Size(197, 118);
			this.grpTemperatureAlarm.TabIndex = 1;
			this.grpTemperatureAlarm.TabStop = false;
			this.grpTemperatureAlarm.Text = "Temperature Alarm";
			// 
			// grpTempAlarmLevel
			// 
			this.grpTempAlarmLevel.Controls.Add(this.lblTemperatureAlarmLevel);
			this.grpTempAlarmLevel.Controls.Add(this.nudTempAlarmLevel);
			this.grpTempAlarmLevel.Location = new System.Drawing.Point(6, 60);
			this.grpTempAlarmLevel.Name = "grpTempAlarmLevel";
			this.grpTempAlarmLevel.SelectedValue = new decimal(new int[] {
            60,
            0,
            0,
            0});
			this.grpTempAlarmLevel.Size = new System.Drawing.Size(185, 49);
			this.grpTempAlarmLevel.TabIndex = 7;
			this.grpTempAlarmLevel.TabStop = false;
			this.grpTempAlarmLevel.Text = "Temp Alarm Level";
			// 
			// lblTemperatureAlarmLevel
			// 
			this.lblTemperatureAlarmLevel.AutoSize = true;
			this.lblTemperatureAlarmLevel.Location = new System.Drawing.Point(95, 24);
			this.lblTemperatureAlarmLevel.Name = "lblTemperatureAlarmLevel";
			this.lblTemperatureAlarmLevel.Size = new System.Drawing.Size(14, 13);
			this.lblTemperatureAlarmLevel.TabIndex = 1;
			this.lblTemperatureAlarmLevel.Text = "C";
			// 
			// nudTempAlarmLevel
			// 
			this.nudTempAlarmLevel.Location = new System.Drawing.Point(7, 20);
			this.nudTempAlarmLevel.Maximum = new decimal(new int[] {
            500,
            0,
            0,
            0});
			this.nudTempAlarmLevel.Minimum = new decimal(new int[] {
            40,
            0,
            0,
            -2147483648});
			this.nudTempAlarmLevel.Name = "nudTempAlarmLevel";
			this.nudTempAlarmLevel.Size = new System.Drawing.Size(81, 20);
			this.nudTempAlarmLevel.TabIndex = 0;
			this.nudTempAlarmLevel.Value = new decimal(new int[] {
            60,
            0,
            0,
            0});
			// 
			// grpTempAlarmEnabled
			// 
			this.grpTempAlarmEnabled.Controls.Add(this.rbtnTempAlarmEnabledNo);
			this.grpTempAlarmEnabled.Controls.Add(this.rbtnTempAlarmEnabledYes);
			this.grpTempAlarmEnabled.Location = new System.Drawing.Point(6, 17);
			this.grpTempAlarmEnabled.Name = "grpTempAlarmEnabled";
			this.grpTempAlarmEnabled.Selected = 0;
			this.grpTempAlarmEnabled.Size = new System.Drawing.Size(185, 40);
			this.grpTempAlarmEnabled.TabIndex = 7;
			this.grpTempAlarmEnabled.TabStop = false;
			this.grpTempAlarmEnabled.Text = "Temp Alarm Enabled";
			// 
			// rbtnTempAlarmEnabledNo
			// 
			this.rbtnTempAlarmEnabledNo.AutoSize = true;
			this.rbtnTempAlarmEnabledNo.Location = new System.Drawing.Point(67, 17);
			this.rbtnTempAlarmEnabledNo.Name = "rbtnTempAlarmEnabledNo";
			this.rbtnTempAlarmEnabledNo.Size = new System.Drawing.Size(39, 17);
			this.rbtnTempAlarmEnabledNo.TabIndex = 1;
			this.rbtnTempAlarmEnabledNo.TabStop = true;
			this.rbtnTempAlarmEnabledNo.Text = "No";
			this.rbtnTempAlarmEnabledNo.UseVisualStyleBackColor = true;
			// 
			// rbtnTempAlarmEnabledYes
			// 
			this.rbtnTempAlarmEnabledYes.AutoSize = true;
			this.rbtnTempAlarmEnabledYes.Location = new System.Drawing.Point(6, 17);
			this.rbtnTempAlarmEnabledYes.Name = "rbtnTempAlarmEnabledYes";
			this.rbtnTempAlarmEnabledYes.Size = new System.Drawing.Size(43, 17);
			this.rbtnTempAlarmEnabledYes.TabIndex = 0;
			this.rbtnTempAlarmEnabledYes.TabStop = true;
			this.rbtnTempAlarmEnabledYes.Text = "Yes";
			this.rbtnTempAlarmEnabledYes.UseVisualStyleBackColor = true;
			// 
			// grpLowAirWarning
			// 
			this.grpLowAirWarning.Controls.Add(this.grpLowAirWarningTextEnabled);
			this.grpLowAirWarning.Controls.Add(this.grpLowAirWarningVolume);
			this.grpLowAirWarning.Controls.Add(this.grpLowAirWarningLevel);
			this.grpLowAirWarning.Controls.Add(this.grpMutableLowAirWarning);
			this.grpLowAirWarning.Controls.Add(this.grpLowAirWarningEnabled);
			this.grpLowAirWarning.Location = new System.Drawing.Point(7, 19);
			this.grpLowAirWarning.Name = "grpLowAirWarning";
			this.grpLowAirWarning.Size = new System.Drawing.Size(196, 256);
			this.grpLowAirWarning.TabIndex = 0;
			this.grpLowAirWarning.TabStop = false;
			this.grpLowAirWarning.Text = "Low Air Warning";
			// 
			// grpLowAirWarningTextEnabled
			// 
			this.grpLowAirWarningTextEnabled.Controls.Add(this.rbtnLowAirWarningTextEnabledNo);
			this.grpLowAirWarningTextEnabled.Controls.Add(this.rbtnLowAirWarningTextEnabledYes);
			this.grpLowAirWarningTextEnabled.Location = new System.Drawing.Point(5, 60);
			this.grpLowAirWarningTextEnabled.Name = "grpLowAirWarningTextEnabled";
			this.grpLowAirWarningTextEnabled.Selected = 0;
			this.grpLowAirWarningTextEnabled.Size = new System.Drawing.Size(184, 39);
			this.grpLowAirWarningTextEnabled.TabIndex = 7;
			this.grpLowAirWarningTextEnabled.TabStop = false;
			this.grpLowAirWarningTextEnabled.Text = "Low air warning text";
			// 
			// rbtnLowAirWarningTextEnabledNo
			// 
			this.rbtnLowAirWarningTextEnabledNo.AutoSize = true;
			this.rbtnLowAirWarningTextEnabledNo.Location = new System.Drawing.Point(68, 17);
			this.rbtnLowAirWarningTextEnabledNo.Name = "rbtnLowAirWarningTextEnabledNo";
			this.rbtnLowAirWarningTextEnabledNo.Size = new System.Drawing.Size(39, 17);
			this.rbtnLowAirWarningTextEnabledNo.TabIndex = 1;
			this.rbtnLowAirWarningTextEnabledNo.TabStop = true;
			this.rbtnLowAirWarningTextEnabledNo.Text = "No";
			this.rbtnLowAirWarningTextEnabledNo.UseVisualStyleBackColor = true;
			// 
			// rbtnLowAirWarningTextEnabledYes
			// 
			this.rbtnLowAirWarningTextEnabledYes.AutoSize = true;
			this.rbtnLowAirWarningTextEnabledYes.Location = new System.Drawing.Point(6, 17);
			this.rbtnLowAirWarningTextEnabledYes.Name = "rbtnLowAirWarningTextEnabledYes";
			this.rbtnLowAirWarningTextEnabledYes.Size = new System.Drawing.Size(43, 17);
			this.rbtnLowAirWarningTextEnabledYes.TabIndex = 0;
			this.rbtnLowAirWarningTextEnabledYes.TabStop = true;
			this.rbtnLowAirWarningTextEnabledYes.Text = "Yes";
			this.rbtnLowAirWarningTextEnabledYes.UseVisualStyleBackColor = true;
			// 
			// grpLowAirWarningVolume
			// 
			this.grpLowAirWarningVolume.Controls.Add(this.rbtnLowAirWarningVolumeLow);
			this.grpLowAirWarningVolume.Controls.Add(this.rbtnLowAirWarningVolumeNormal);
			this.grpLowAirWarningVolume.Location = new System.Drawing.Point(5, 206);
			this.grpLowAirWarningVolume.Name = "grpLowAirWarningVolume";
			this.grpLowAirWarningVolume.Selected = 0;
			this.grpLowAirWarningVolume.Size = new System.Drawing.Size(184, 40);
			this.grpLowAirWarningVolume.TabIndex = 6;
			this.grpLowAirWarningVolume.TabStop = false;
			this.grpLowAirWarningVolume.Text = "Low Air Warning Volume";
			// 
			// rbtnLowAirWarningVolumeLow
			// 
			this.rbtnLowAirWarningVolumeLow.AutoSize = true;
			this.rbtnLowAirWarningVolumeLow.Location = new System.Drawing.Point(67, 17);
			this.rbtnLowAirWarningVolumeLow.Name = "rbtnLowAirWarningVolumeLow";
			this.rbtnLowAirWarningVolumeLow.Size = new System.Drawing.Size(45, 17);
			this.rbtnLowAirWarningVolumeLow.TabIndex = 1;
			this.rbtnLowAirWarningVolumeLow.TabStop = true;
			this.rbtnLowAirWarningVolumeLow.Text = "Low";
			this.rbtnLowAirWarningVolumeLow.UseVisualStyleBackColor = true;
			// 
			// rbtnLowAirWarningVolumeNormal
			// 
			this.rbtnLowAirWarningVolumeNormal.AutoSize = true;
			this.rbtnLowAirWarningVolumeNormal.Location = new System.Drawing.Point(6, 17);
			this.rbtnLowAirWarningVolumeNormal.Name = "rbtnLowAirWarningVolumeNormal";
			this.rbtnLowAirWarningVolumeNormal.Size = new System.Drawing.Size(58, 17);
			this.rbtnLowAirWarningVolumeNormal.TabIndex = 0;
			this.rbtnLowAirWarningVolumeNormal.TabStop = true;
			this.rbtnLowAirWarningVolumeNormal.Text = "Normal";
			this.rbtnLowAirWarningVolumeNormal.UseVisualStyleBackColor = true;
			// 
			// grpLowAirWarningLevel
			// 
			this.grpLowAirWarningLevel.Controls.Add(this.lblLowAirWarningLevel);
			this.grpLowAirWarningLevel.Controls.Add(this.nudLowAirWarningLevel);
			this.grpLowAirWarningLevel.Location = new System.Drawing.Point(5, 151);
			this.grpLowAirWarningLevel.Name = "grpLowAirWarningLevel";
			this.grpLowAirWarningLevel.SelectedValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
			this.grpLowAirWarningLevel.Size = new System.Drawing.Size(185, 49);
			this.grpLowAirWarningLevel.TabIndex = 6;
			this.grpLowAirWarningLevel.TabStop = false;
			this.grpLowAirWarningLevel.Text = "Low Air Warning Level";
			// 
			// lblLowAirWarningLevel
			// 
			this.lblLowAirWarningLevel.AutoSize = true;
			this.lblLowAirWarningLevel.Location = new System.Drawing.Point(95, 22);
			this.lblLowAirWarningLevel.Name = "lblLowAirWarningLevel";
			this.lblLowAirWarningLevel.Size = new System.Drawing.Size(22, 13);
			this.lblLowAirWarningLevel.TabIndex = 1;
			this.lblLowAirWarningLevel.Text = "bar";
			// 
			// nudLowAirWarningLevel
			// 
			this.nudLowAirWarningLevel.Location = new System.Drawing.Point(7, 20);
			this.nudLowAirWarningLevel.Maximum = new decimal(new int[] {
            5000,
            0,
            0,
            0});
			this.nudLowAirWarningLevel.Name = "nudLowAirWarningLevel";
			this.nudLowAirWarningLevel.Size = new System.Drawing.Size(81, 20);
			this.nudLowAirWarningLevel.TabIndex = 0;
			// 
			// grpMutableLowAirWarning
			// 
			this.grpMutableLowAirWarning.Controls.Add(this.rbtnMutableLowAirWarningNo);
			this.grpMutableLowAirWarning.Controls.Add(this.rbtnMutableLowAirWarningYes);
			this.grpMutableLowAirWarning.Location = new System.Drawing.Point(5, 105);
			this.grpMutableLowAirWarning.Name = "grpMutableLowAirWarning";
			this.grpMutableLowAirWarning.Selected = 0;
			this.grpMutableLowAirWarning.Size = new System.Drawing.Size(184, 40);
			this.grpMutableLowAirWarning.TabIndex = 5;
			this.grpMutableLowAirWarning.TabStop = false;
			this.grpMutableLowAirWarning.Text = "Mutable Low Air Warning";
			// 
			// rbtnMutableLowAirWarningNo
			// 
			this.rbtnMutableLowAirWarningNo.AutoSize = true;
			this.rbtnMutableLowAirWarningNo.Location = new System.Drawing.Point(67, 17);
			this.rbtnMutableLowAirWarningNo.Name = "rbtnMutableLowAirWarningNo";
			this.rbtnMutableLowAirWarningNo.Size = new System.Drawing.Size(39, 17);
			this.rbtnMutableLowAirWarningNo.TabIndex = 1;
			this.rbtnMutableLowAirWarningNo.TabStop = true;
			this.rbtnMutableLowAirWarningNo.Text = "No";
			this.rbtnMutableLowAirWarningNo.UseVisualStyleBackColor = true;
			// 
			// rbtnMutableLowAirWarningYes
			// 
			this.rbtnMutableLowAirWarningYes.AutoSize = true;
			this.rbtnMutableLowAirWarningYes.Location = new System.Drawing.Point(6, 17);
			this.rbtnMutableLowAirWarningYes.Name = "rbtnMutableLowAirWarningYes";
			this.rbtnMutableLowAirWarningYes.Size = new System.Drawing.Size(43, 17);
			this.rbtnMutableLowAirWarningYes.TabIndex = 0;
			this.rbtnMutableLowAirWarningYes.TabStop = true;
			this.rbtnMutableLowAirWarningYes.Text = "Yes";
			this.rbtnMutableLowAirWarningYes.UseVisualStyleBackColor = true;
			// 
			// grpLowAirWarningEnabled
			// 
			this.grpLowAirWarningEnabled.Controls.Add(this.rbtnLowAirWarningEnabledNo);
			this.grpLowAirWarningEnabled.Controls.Add(this.rbtnLowAirWarningEnabledYes);
			this.grpLowAirWarningEnabled.Location = new System.Drawing.Point(6, 19);
			this.grpLowAirWarningEnabled.Name = "grpLowAirWarningEnabled";
			this.grpLowAirWarningEnabled.Selected = 0;
			this.grpLowAirWarningEnabled.Size = new System.Drawing.Size(184, 40);
			this.grpLowAirWarningEnabled.TabIndex = 4;
			this.grpLowAirWarningEnabled.TabStop = false;
			this.grpLowAirWarningEnabled.Text = "Low Air Warning Enabled";
			// 
			// rbtnLowAirWarningEnabledNo
			// 
			this.rbtnLowAirWarningEnabledNo.AutoSize = true;
			this.rbtnLowAirWarningEnabledNo.Location = new System.Drawing.Point(67, 17);
			this.rbtnLowAirWarningEnabledNo.Name = "rbtnLowAirWarningEnabledNo";
			this.rbtnLowAirWarningEnabledNo.Size = new System.Drawing.Size(39, 17);
			this.rbtnLowAirWarningEnabledNo.TabIndex = 1;
			this.rbtnLowAirWarningEnabledNo.TabStop = true;
			this.rbtnLowAirWarningEnabledNo.Text = "No";
			this.rbtnLowAirWarningEnabledNo.UseVisualStyleBackColor = true;
			// 
			// rbtnLowAirWarningEnabledYes
			// 
			this.rbtnLowAirWarningEnabledYes.AutoSize = true;
			this.rbtnLowAirWarningEnabledYes.Location = new System.Drawing.Point(6, 17);
			this.rbtnLowAirWarningEnabledYes.Name = "rbtnLowAirWarningEnabledYes";
			this.rbtnLowAirWarningEnabledYes.Size = new System.Drawing.Size(43, 17);
			this.rbtnLowAirWarningEnabledYes.TabIndex = 0;
			this.rbtnLowAirWarningEnabledYes.TabStop = true;
			this.rbtnLowAirWarningEnabledYes.Text = "Yes";
			this.rbtnLowAirWarningEnabledYes.UseVisualStyleBackColor = true;
			// 
			// grpDeviceName
			// 
			this.grpDeviceName.Controls.Add(this.txtDeviceName);
			this.grpDeviceName.Location = new System.Drawing.Point(706, 3);
			this.grpDeviceName.Name = "grpDeviceName";
			this.grpDeviceName.SelectedValue = "";
			this.grpDeviceName.Size = new System.Drawing.Size(192, 46);
			this.grpDeviceName.TabIndex = 94;
			this.grpDeviceName.TabStop = false;
			this.grpDeviceName.Text = "Device Name";
			// 
			// txtDeviceName
			// 
			this.txtDeviceName.Location = new System.Drawing.Point(6, 18);
			this.txtDeviceName.MaxLength = 16;
			this.txtDeviceName.Name = "txtDeviceName";
			this.txtDeviceName.Size = new System.Drawing.Size(178, 20);
			this.txtDeviceName.TabIndex = 0;
			// 
			// grpBacId
			// 
			this.grpBacId.Controls.Add(this.nudBacId);
			this.grpBacId.Location = new System.Drawing.Point(706, 55);
			this.grpBacId.Name = "grpBacId";
			this.grpBacId.SelectedValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
			this.grpBacId.Size = new System.Drawing.Size(192, 53);
			this.grpBacId.TabIndex = 95;
			this.grpBacId.TabStop = false;
			this.grpBacId.Text = "Bac ID";
			// 
			// nudBacId
			// 
			this.nudBacId.Location = new System.Drawing.Point(6, 19);
			this.nudBacId.Maximum = new decimal(new int[] {
            -2,
            0,
            0,
            0});
			this.nudBacId.Name = "nudBacId";
			this.nudBacId.Size = new System.Drawing.Size(178, 20);
			this.nudBacId.TabIndex = 0;
			// 
			// grpTotalRunTime
			// 
			this.grpTotalRunTime.Controls.Add(this.txtTotalRunTime);
			this.grpTotalRunTime.Location = new System.Drawing.Point(706, 119);
			this.grpTotalRunTime.Name = "grpTotalRunTime";
			this.grpTotalRunTime.SelectedValue = null;
			this.grpTotalRunTime.Size = new System.Drawing.Size(192, 49);
			this.grpTotalRunTime.TabIndex = 96;
			this.grpTotalRunTime.TabStop = false;
			this.grpTotalRunTime.Text = "Total Run Time";
			// 
			// txtTotalRunTime
			// 
			this.txtTotalRunTime.Enabled = false;
			this.txtTotalRunTime.Location = new System.Drawing.Point(6, 19);
			this.txtTotalRunTime.Name = "txtTotalRunTime";
			this.txtTotalRunTime.Size = new System.Drawing.Size(178, 20);
			this.txtTotalRunTime.TabIndex = 63;
			// 
			// grpRunTimeSinceLastService
			// 
			this.grpRunTimeSinceLastService.Controls.Add(this.txtRunTimeSinceLastService);
			this.grpRunTimeSinceLastService.Location = new System.Drawing.Point(706, 168);
			this.grpRunTimeSinceLastService.Name = "grpRunTimeSinceLastService";
			this.grpRunTimeSinceLastService.SelectedValue = null;
			this.grpRunTimeSinceLastService.Size = new System.Drawing.Size(192, 49);
			this.grpRunTimeSinceLastService.TabIndex = 97;
			this.grpRunTimeSinceLastService.TabStop = false;
			this.grpRunTimeSinceLastService.Text = "Run Time Since Last Service";
			// 
			// txtRunTimeSinceLastService
			// 
			this.txtRunTimeSinceLastService.Enabled = false;
			this.txtRunTimeSinceLastService.Location = new System.Drawing.Point(6, 19);
			this.txtRunTimeSinceLastService.Name = "txtRunTimeSinceLastService";
			this.txtRunTimeSinceLastService.Size = new System.Drawing.Size(178, 20);
			this.txtRunTimeSinceLastService.TabIndex = 63;
			// 
			// grpDateFormat
			// 
			this.grpDateFormat.Controls.Add(this.rbtnDateFormatUS);
			this.grpDateFormat.Controls.Add(this.rbtnDateFormatEuropean);
			this.grpDateFormat.Location = new System.Drawing.Point(706, 229);
			this.grpDateFormat.Name = "grpDateFormat";
			this.grpDateFormat.Selected = 0;
			this.grpDateFormat.Size = new System.Drawing.Size(192, 49);
			this.grpDateFormat.TabIndex = 3;
			this.grpDateFormat.TabStop = false;
			this.grpDateFormat.Text = "Date Format";
			// 
			// rbtnDateFormatUS
			// 
			this.rbtnDateFormatUS.AutoSize = true;
			this.rbtnDateFormatUS.Location = new System.Drawing.Point(96, 19);
			this.rbtnDateFormatUS.Name = "rbtnDateFormatUS";
			this.rbtnDateFormatUS.Size = new System.Drawing.Size(40, 17);
			this.rbtnDateFormatUS.TabIndex = 1;
			this.rbtnDateFormatUS.TabStop = true;
			this.rbtnDateFormatUS.Text = "US";
			this.rbtnDateFormatUS.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.rbtnDateFormatUS.UseVisualStyleBackColor = true;
			// 
			// rbtnDateFormatEuropean
			// 
			this.rbtnDateFormatEuropean.AutoSize = true;
			this.rbtnDateFormatEuropean.Location = new System.Drawing.Point(6, 19);
			this.rbtnDateFormatEuropean.Name = "rbtnDateFormatEuropean";
			this.rbtnDateFormatEuropean.Size = new System.Drawing.Size(71, 17);
			this.rbtnDateFormatEuropean.TabIndex = 0;
			this.rbtnDateFormatEuropean.TabStop = true;
			this.rbtnDateFormatEuropean.Text = "European";
			this.rbtnDateFormatEuropean.UseVisualStyleBackColor = true;
			// 
			// deviceTimeDateTimePicker
			// 
			this.deviceTimeDateTimePicker.Location = new System.Drawing.Point(706, 284);
			this.deviceTimeDateTimePicker.MinDate = new System.DateTime(2000, 1, 1, 0, 0, 0, 0);
			this.deviceTimeDateTimePicker.Name = "deviceTimeDateTimePicker";
			this.deviceTimeDateTimePicker.Size = new System.Drawing.Size(192, 20);
			this.deviceTimeDateTimePicker.TabIndex = 98;
			this.deviceTimeDateTimePicker.Value = new System.DateTime(2014, 1, 9, 0, 0, 0, 0);
			// 
			// btnCalibrateClock
			// 
			this.btnCalibrateClock.Location = new System.Drawing.Point(791, 345);
			this.btnCalibrateClock.Name = "btnCalibrateClock";
			this.btnCalibrateClock.Size = new System.Drawing.Size(108, 29);
			this.btnCalibrateClock.TabIndex = 103;
			this.btnCalibrateClock.Text = "Calibrate Clock";
			this.btnCalibrateClock.UseVisualStyleBackColor = true;
			this.btnCalibrateClock.Visible = false;
			this.btnCalibrateClock.Click += new System.EventHandler(this.btnCalibrateClock_Click);
			// 
			// btnClearLinkedDevices
			// 
			this.btnClearLinkedDevices.Location = new System.Drawing.Point(791, 378);
			this.btnClearLinkedDevices.Name = "btnClearLinkedDevices";
			this.btnClearLinkedDevices.Size = new System.Drawing.Size(107, 42);
			this.btnClearLinkedDevices.TabIndex = 102;
			this.btnClearLinkedDevices.Text = "Clear Connected Devices";
			this.btnClearLinkedDevices.UseVisualStyleBackColor = true;
			this.btnClearLinkedDevices.Click += new System.EventHandler(this.btnClearLinkedDevices_Click);
			// 
			// SetServiceTimeButton
			// 
			this.SetServiceTimeButton.Location = new System.Drawing.Point(792, 425);
			this.SetServiceTimeButton.Name = "SetServiceTimeButton";
			this.SetServiceTimeButton.Size = new System.Drawing.Size(107, 28);
			this.SetServiceTimeButton.TabIndex = 101;
			this.SetServiceTimeButton.Text = "Set Service Time";
			this.SetServiceTimeButton.UseVisualStyleBackColor = true;
			this.SetServiceTimeButton.Click += new System.EventHandler(this.SetServiceTimeButton_Click);
			// 
			// btnSaveServiceSettings
			// 
			this.btnSaveServiceSettings.Location = new System.Drawing.Point(817, 466);
			this.btnSaveServiceSettings.Name = "btnSaveServiceSettings";
			this.btnSaveServiceSettings.Size = new System.Drawing.Size(82, 34);
			this.btnSaveServiceSettings.TabIndex = 100;
			this.btnSaveServiceSettings.Text = "Save";
			this.btnSaveServiceSettings.UseVisualStyleBackColor = true;
			this.btnSaveServiceSettings.Click += new System.EventHandler(this.btnSaveServiceSettings_Click);
			// 
			// btnGetServiceSettings
			// 
			this.btnGetServiceSettings.Location = new System.Drawing.Point(817, 506);
			this.btnGetServiceSettings.Name = "btnGetServiceSettings";
			this.btnGetServiceSettings.Size = new System.Drawing.Size(82, 34);
			this.btnGetServiceSettings.TabIndex = 99;
			this.btnGetServiceSettings.Text = "Get Settings";
			this.btnGetServiceSettings.UseVisualStyleBackColor = true;
			this.btnGetServiceSettings.Click += new System.EventHandler(this.btnGetServiceSettings_Click);
			// 
			// pressValueGroup
			// 
			this.pressValueGroup.Controls.Add(this.radioDispPress5);
			this.pressValueGroup.Controls.Add(this.radioDispPress4);
			this.pressValueGroup.Controls.Add(this.radioDispPressOff);
			this.pressValueGroup.Controls.Add(this.radioDispPress3);
			this.pressValueGroup.Controls.Add(this.radioDispPress2);
			this.pressValueGroup.Controls.Add(this.radioDispPress1);
			this.pressValueGroup.Location = new System.Drawing.Point(7, 19);
			this.pressValueGroup.Name = "pressValueGroup";
			this.pressValueGroup.Size = new System.Drawing.Size(247, 44);
			this.pressValueGroup.TabIndex = 41;
			this.pressValueGroup.TabStop = false;
			this.pressValueGroup.Text = "Pressure value";
			// 
			// radioDispPress5
			// 
			this.radioDispPress5.AutoSize = true;
			this.radioDispPress5.Location = new System.Drawing.Point(154, 19);
			this.radioDispPress5.Name = "radioDispPress5";
			this.radioDispPress5.Size = new System.Drawing.Size(31, 17);
			this.radioDispPress5.TabIndex = 36;
			this.radioDispPress5.Text = "5";
			this.radioDispPress5.UseVisualStyleBackColor = true;
			// 
			// radioDispPress4
			// 
			this.radioDispPress4.AutoSize = true;
			this.radioDispPress4.Location = new System.Drawing.Point(117, 19);
			this.radioDispPress4.Name = "radioDispPress4";
			this.radioDispPress4.Size = new System.Drawing.Size(31, 17);
			this.radioDispPress4.TabIndex = 35;
			this.radioDispPress4.Text = "4";
			this.radioDispPress4.UseVisualStyleBackColor = true;
			// 
			// radioDispPressOff
			// 
			this.radioDispPressOff.AutoSize = true;
			this.radioDispPressOff.Location = new System.Drawing.Point(202, 19);
			this.radioDispPressOff.Name = "radioDispPressOff";
			this.radioDispPressOff.Size = new System.Drawing.Size(39, 17);
			this.radioDispPressOff.TabIndex = 34;
			this.radioDispPressOff.Text = "Off";
			this.radioDispPressOff.UseVisualStyleBackColor = true;
			// 
			// radioDispPress3
			// 
			this.radioDispPress3.AutoSize = true;
			this.radioDispPress3.Location = new System.Drawing.Point(80, 19);
			this.radioDispPress3.Name = "radioDispPress3";
			this.radioDispPress3.Size = new System.Drawing.Size(31, 17);
			this.radioDispPress3.TabIndex = 33;
			this.radioDispPress3.Text = "3";
			this.radioDispPress3.UseVisualStyleBackColor = true;
			// 
			// radioDispPress2
			// 
			this.radioDispPress2.AutoSize = true;
			this.radioDispPress2.Location = new System.Drawing.Point(43, 19);
			this.radioDispPress2.Name = "radioDispPress2";
			this.radioDispPress2.Size = new System.Drawing.Size(31, 17);
			this.radioDispPress2.TabIndex = 30;
			this.radioDispPress2.Text = "2";
			this.radioDispPress2.UseVisualStyleBackColor = true;
			// 
			// radioDispPress1
			// 
			this.radioDispPress1.AutoSize = true;
			this.radioDispPress1.Checked = true;
			this.radioDispPress1.Location = new System.Drawing.Point(6, 19);
			this.radioDispPress1.Name = "radioDispPress1";
			this.radioDispPress1.Size = new System.Drawing.Size(31, 17);
			this.radioDispPress1.TabIndex = 27;
			this.radioDispPress1.TabStop = true;
			this.radioDispPress1.Text = "1";
			this.radioDispPress1.UseVisualStyleBackColor = true;
			// 
			// remTimeGroup
			// 
			this.remTimeGroup.Controls.Add(this.radioDispRemT5);
			this.remTimeGroup.Controls.Add(this.radioDispRemT4);
			this.remTimeGroup.Controls.Add(this.radioDispRemTOff);
			this.remTimeGroup.Controls.Add(this.radioDispRemT3);
			this.remTimeGroup.Controls.Add(this.radioDispRemT2);
			this.remTimeGroup.Controls.Add(this.radioDispRemT1);
			this.remTimeGroup.Location = new System.Drawing.Point(7, 119);
			this.remTimeGroup.Name = "remTimeGroup";
			this.remTimeGroup.Size = new System.Drawing.Size(247, 46);
			this.remTimeGroup.TabIndex = 42;
			this.remTimeGroup.TabStop = false;
			this.remTimeGroup.Text = "Remaining Time";
			// 
			// radioDispRemT5
			// 
			this.radioDispRemT5.AutoSize = true;
			this.radioDispRemT5.Location = new System.Drawing.Point(154, 18);
			this.radioDispRemT5.Name = "radioDispRemT5";
			this.radioDispRemT5.Size = new System.Drawing.Size(31, 17);
			this.radioDispRemT5.TabIndex = 37;
			this.radioDispRemT5.Text = "5";
			this.radioDispRemT5.UseVisualStyleBackColor = true;
			// 
			// radioDispRemT4
			// 
			this.radioDispRemT4.AutoSize = true;
			this.radioDispRemT4.Location = new System.Drawing.Point(117, 19);
			this.radioDispRemT4.Name = "radioDispRemT4";
			this.radioDispRemT4.Size = new System.Drawing.Size(31, 17);
			this.radioDispRemT4.TabIndex = 36;
			this.radioDispRemT4.Text = "4";
			this.radioDispRemT4.UseVisualStyleBackColor = true;
			// 
			// radioDispRemTOff
			// 
			this.radioDispRemTOff.AutoSize = true;
			this.radioDispRemTOff.Location = new System.Drawing.Point(202, 18);
			this.radioDispRemTOff.Name = "radioDispRemTOff";
			this.radioDispRemTOff.Size = new System.Drawing.Size(39, 17);
			this.radioDispRemTOff.TabIndex = 35;
			this.radioDispRemTOff.Text = "Off";
			this.radioDispRemTOff.UseVisualStyleBackColor = true;
			// 
			// radioDispRemT3
			// 
			this.radioDispRemT3.AutoSize = true;
			this.radioDispRemT3.Location = new System.Drawing.Point(80, 19);
			this.radioDispRemT3.Name = "radioDispRemT3";
			this.radioDispRemT3.Size = new System.Drawing.Size(31, 17);
			this.radioDispRemT3.TabIndex = 34;
			this.radioDispRemT3.Text = "3";
			this.radioDispRemT3.UseVisualStyleBackColor = true;
			// 
			// radioDispRemT2
			// 
			this.radioDispRemT2.AutoSize = true;
			this.radioDispRemT2.Checked = true;
			this.radioDispRemT2.Location = new System.Drawing.Point(43, 19);
			this.radioDispRemT2.Name = "radioDispRemT2";
			this.radioDispRemT2.Size = new System.Drawing.Size(31, 17);
			this.radioDispRemT2.TabIndex = 31;
			this.radioDispRemT2.TabStop = true;
			this.radioDispRemT2.Text = "2";
			this.radioDispRemT2.UseVisualStyleBackColor = true;
			// 
			// radioDispRemT1
			// 
			this.radioDispRemT1.AutoSize = true;
			this.radioDispRemT1.Location = new System.Drawing.Point(6, 19);
			this.radioDispRemT1.Name = "radioDispRemT1";
			this.radioDispRemT1.Size = new System.Drawing.Size(31, 17);
			this.radioDispRemT1.TabIndex = 28;
			this.radioDispRemT1.Text = "1";
			this.radioDispRemT1.UseVisualStyleBackColor = true;
			// 
			// tempGroup
			// 
			this.tempGroup.Controls.Add(this.radioDispTemp5);
			this.tempGroup.Controls.Add(this.radioDispTemp4);
			this.tempGroup.Controls.Add(this.radioDispTempOff);
			this.tempGroup.Controls.Add(this.radioDispTemp3);
			this.tempGroup.Controls.Add(this.radioDispTemp2);
			this.tempGroup.Controls.Add(this.radioDispTemp1);
			this.tempGroup.Location = new System.Drawing.Point(7, 171);
			this.tempGroup.Name = "tempGroup";
			this.tempGroup.Size = new System.Drawing.Size(247, 44);
			this.tempGroup.TabIndex = 43;
			this.tempGroup.TabStop = false;
			this.tempGroup.Text = "Temperature";
			// 
			// radioDispTemp5
			// 
			this.radioDispTemp5.AutoSize = true;
			this.radioDispTemp5.Location = new System.Drawing.Point(154, 19);
			this.radioDispTemp5.Name = "radioDispTemp5";
			this.radioDispTemp5.Size = new System.Drawing.Size(31, 17);
			this.radioDispTemp5.TabIndex = 38;
			this.radioDispTemp5.Text = "5";
			this.radioDispTemp5.UseVisualStyleBackColor = true;
			// 
			// radioDispTemp4
			// 
			this.radioDispTemp4.AutoSize = true;
			this.radioDispTemp4.Location = new System.Drawing.Point(117, 19);
			this.radioDispTemp4.Name = "radioDispTemp4";
			this.radioDispTemp4.Size = new System.Drawing.Size(31, 17);
			this.radioDispTemp4.TabIndex = 37;
			this.radioDispTemp4.Text = "4";
			this.radioDispTemp4.UseVisualStyleBackColor = true;
			// 
			// radioDispTempOff
			// 
			this.radioDispTempOff.AutoSize = true;
			this.radioDispTempOff.Location = new System.Drawing.Point(202, 19);
			this.radioDispTempOff.Name = "radioDispTempOff";
			this.radioDispTempOff.Size = new System.Drawing.Size(39, 17);
			this.radioDispTempOff.TabIndex = 36;
			this.radioDispTempOff.Text = "Off";
			this.radioDispTempOff.UseVisualStyleBackColor = true;
			// 
			// radioDispTemp3
			// 
			this.radioDispTemp3.AutoSize = true;
			this.radioDispTemp3.Checked = true;
			this.radioDispTemp3.Location = new System.Drawing.Point(80, 19);
			this.radioDispTemp3.Name = "radioDispTemp3";
			this.radioDispTemp3.Size = new System.Drawing.Size(31, 17);
			this.radioDispTemp3.TabIndex = 35;
			this.radioDispTemp3.TabStop = true;
			this.radioDispTemp3.Text = "3";
			this.radioDispTemp3.UseVisualStyleBackColor = true;
			// 
			// radioDispTemp2
			// 
			this.radioDispTemp2.AutoSize = true;
			this.radioDispTemp2.Location = new System.Drawing.Point(43, 19);
			this.radioDispTemp2.Name = "radioDispTemp2";
			this.radioDispTemp2.Size = new System.Drawing.Size(31, 17);
			this.radioDispTemp2.TabIndex = 32;
			this.radioDispTemp2.Text = "2";
			this.radioDispTemp2.UseVisualStyleBackColor = true;
			// 
			// radioDispTemp1
			// 
			this.radioDispTemp1.AutoSize = true;
			this.radioDispTemp1.Location = new System.Drawing.Point(6, 19);
			this.radioDispTemp1.Name = "radioDispTemp1";
			this.radioDispTemp1.Size = new System.Drawing.Size(31, 17);
			this.radioDispTemp1.TabIndex = 29;
			this.radioDispTemp1.Text = "1";
			this.radioDispTemp1.UseVisualStyleBackColor = true;
			// 
			// pressGraphGroup
			// 
			this.pressGraphGroup.Controls.Add(this.radioPressGraph5);
			this.pressGraphGroup.Controls.Add(this.radioPressGraph4);
			this.pressGraphGroup.Controls.Add(this.radioPressGraphOff);
			this.pressGraphGroup.Controls.Add(this.radioPressGraph3);
			this.pressGraphGroup.Controls.Add(this.radioPressGraph2);
			this.pressGraphGroup.Controls.Add(this.radioPressGraph1);
			this.pressGraphGroup.Location = new System.Drawing.Point(7, 69);
			this.pressGraphGroup.Name = "pressGraphGroup";
			this.pressGraphGroup.Size = new System.Drawing.Size(247, 44);
			this.pressGraphGroup.TabIndex = 44;
			this.pressGraphGroup.TabStop = false;
			this.pressGraphGroup.Text = "Pressure Bar Graph";
			// 
			// radioPressGraph5
			// 
			this.radioPressGraph5.AutoSize = true;
			this.radioPressGraph5.Location = new System.Drawing.Point(154, 19);
			this.radioPressGraph5.Name = "radioPressGraph5";
			this.radioPressGraph5.Size = new System.Drawing.Size(31, 17);
			this.radioPressGraph5.TabIndex = 36;
			this.radioPressGraph5.Text = "5";
			this.radioPressGraph5.UseVisualStyleBackColor = true;
			// 
			// radioPressGraph4
			// 
			this.radioPressGraph4.AutoSize = true;
			this.radioPressGraph4.Checked = true;
			this.radioPressGraph4.Location = new System.Drawing.Point(117, 19);
			this.radioPressGraph4.Name = "radioPressGraph4";
			this.radioPressGraph4.Size = new System.Drawing.Size(31, 17);
			this.radioPressGraph4.TabIndex = 35;
			this.radioPressGraph4.TabStop = true;
			this.radioPressGraph4.Text = "4";
			this.radioPressGraph4.UseVisualStyleBackColor = true;
			// 
			// radioPressGraphOff
			// 
			this.radioPressGraphOff.AutoSize = true;
			this.radioPressGraphOff.Location = new System.Drawing.Point(202, 19);
			this.radioPressGraphOff.Name = "radioPressGraphOff";
			this.radioPressGraphOff.Size = new System.Drawing.Size(39, 17);
			this.radioPressGraphOff.TabIndex = 34;
			this.radioPressGraphOff.Text = "Off";
			this.radioPressGraphOff.UseVisualStyleBackColor = true;
			// 
			// radioPressGraph3
			// 
			this.radioPressGraph3.AutoSize = true;
			this.radioPressGraph3.Location = new System.Drawing.Point(80, 19);
			this.radioPressGraph3.Name = "radioPressGraph3";
			this.radioPressGraph3.Size = new System.Drawing.Size(31, 17);
			this.radioPressGraph3.TabIndex = 33;
			this.radioPressGraph3.Text = "3";
			this.radioPressGraph3.UseVisualStyleBackColor = true;
			// 
			// radioPressGraph2
			// 
			this.radioPressGraph2.AutoSize = true;
			this.radioPressGraph2.Location = new System.Drawing.Point(43, 19);
			this.radioPressGraph2.Name = "radioPressGraph2";
			this.radioPressGraph2.Size = new System.Drawing.Size(31, 17);
			this.radioPressGraph2.TabIndex = 30;
			this.radioPressGraph2.Text = "2";
			this.radioPressGraph2.UseVisualStyleBackColor = true;
			// 
			// radioPressGraph1
			// 
			this.radioPressGraph1.AutoSize = true;
			this.radioPressGraph1.Location = new System.Drawing.Point(6, 19);
			this.radioPressGraph1.Name = "radioPressGraph1";
			this.radioPressGraph1.Size = new System.Drawing.Size(31, 17);
			this.radioPressGraph1.TabIndex = 27;
			this.radioPressGraph1.Text = "1";
			this.radioPressGraph1.UseVisualStyleBackColor = true;
			// 
			// groupDisplayTAP
			// 
			this.groupDisplayTAP.Controls.Add(this.grpNrOfTapRefs);
			this.groupDisplayTAP.Controls.Add(this.reqAckForTAPCheckBox);
			this.groupDisplayTAP.Controls.Add(this.TapRefEnabledCheck);
			this.groupDisplayTAP.Controls.Add(this.radioDispTAP5);
			this.groupDisplayTAP.Controls.Add(this.radioDispTAP4);
			this.groupDisplayTAP.Controls.Add(this.radioDispTAPOff);
			this.groupDisplayTAP.Controls.Add(this.radioDispTAP3);
			this.groupDisplayTAP.Controls.Add(this.radioDispTAP2);
			this.groupDisplayTAP.Controls.Add(this.radioDispTAP1);
			this.groupDisplayTAP.Location = new System.Drawing.Point(7, 221);
			this.groupDisplayTAP.Name = "groupDisplayTAP";
			this.groupDisplayTAP.Size = new System.Drawing.Size(247, 97);
			this.groupDisplayTAP.TabIndex = 45;
			this.groupDisplayTAP.TabStop = false;
			this.groupDisplayTAP.Text = "TAP REF X/ETAP";
			// 
			// grpNrOfTapRefs
			// 
			this.grpNrOfTapRefs.Controls.Add(this.nrOfTapRefsUpDown);
			this.grpNrOfTapRefs.Controls.Add(this.maxNrOfTapRefsLable);
			this.grpNrOfTapRefs.Location = new System.Drawing.Point(13, 66);
			this.grpNrOfTapRefs.Name = "grpNrOfTapRefs";
			this.grpNrOfTapRefs.SelectedValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
			this.grpNrOfTapRefs.Size = new System.Drawing.Size(228, 25);
			this.grpNrOfTapRefs.TabIndex = 105;
			this.grpNrOfTapRefs.TabStop = false;
			// 
			// nrOfTapRefsUpDown
			// 
			this.nrOfTapRefsUpDown.Location = new System.Drawing.Point(167, 5);
			this.nrOfTapRefsUpDown.Maximum = new decimal(new int[] {
            255,
            0,
            0,
            0});
			this.nrOfTapRefsUpDown.Name = "nrOfTapRefsUpDown";
			this.nrOfTapRefsUpDown.Size = new System.Drawing.Size(55, 20);
			this.nrOfTapRefsUpDown.TabIndex = 41;
			// 
			// maxNrOfTapRefsLable
			// 
			this.maxNrOfTapRefsLable.AutoSize = true;
			this.maxNrOfTapRefsLable.Location = new System.Drawing.Point(7, 8);
			this.maxNrOfTapRefsLable.Name = "maxNrOfTapRefsLable";
			this.maxNrOfTapRefsLable.Size = new System.Drawing.Size(156, 13);
			this.maxNrOfTapRefsLable.TabIndex = 79;
			this.maxNrOfTapRefsLable.Text = "Max number of TAP REF points";
			// 
			// reqAckForTAPCheckBox
			// 
			this.reqAckForTAPCheckBox.AutoSize = true;
			this.reqAckForTAPCheckBox.Checked = true;
			this.reqAckForTAPCheckBox.CheckState = System.Windows.Forms.CheckState.Checked;
			this.reqAckForTAPCheckBox.Location = new System.Drawing.Point(6, 43);
			this.reqAckForTAPCheckBox.Name = "reqAckForTAPCheckBox";
			this.reqAckForTAPCheckBox.Size = new System.Drawing.Size(145, 17);
			this.reqAckForTAPCheckBox.TabIndex = 80;
			this.reqAckForTAPCheckBox.Text = "Require Ack of TAP REF";
			this.reqAckForTAPCheckBox.UseVisualStyleBackColor = true;
			// 
			// TapRefEnabledCheck
			// 
			this.TapRefEnabledCheck.AutoSize = true;
			this.TapRefEnabledCheck.Checked = true;
			this.TapRefEnabledCheck.CheckState = System.Windows.Forms.CheckState.Checked;
			this.TapRefEnabledCheck.Location = new System.Drawing.Point(160, 43);
			this.TapRefEnabledCheck.Name = "TapRefEnabledCheck";
			this.TapRefEnabledCheck.Size = new System.Drawing.Size(81, 17);
			this.TapRefEnabledCheck.TabIndex = 39;
			this.TapRefEnabledCheck.Text = "TAP REF X";
			this.TapRefEnabledCheck.UseVisualStyleBackColor = true;
			// 
			// radioDispTAP5
			// 
			this.radioDispTAP5.AutoSize = true;
			this.radioDispTAP5.Location = new System.Drawing.Point(154, 19);
			this.radioDispTAP5.Name = "radioDispTAP5";
			this.radioDispTAP5.Size = new System.Drawing.Size(31, 17);
			this.radioDispTAP5.TabIndex = 38;
			this.radioDispTAP5.Text = "5";
			this.radioDispTAP5.UseVisualStyleBackColor = true;
			// 
			// radioDispTAP4
			// 
			this.radioDispTAP4.AutoSize = true;
			this.radioDispTAP4.Location = new System.Drawing.Point(117, 19);
			this.radioDispTAP4.Name = "radioDispTAP4";
			this.radioDispTAP4.Size = new System.Drawing.Size(31, 17);
			this.radioDispTAP4.TabIndex = 37;
			this.radioDispTAP4.Text = "4";
			this.radioDispTAP4.UseVisualStyleBackColor = true;
			// 
			// radioDispTAPOff
			// 
			this.radioDispTAPOff.AutoSize = true;
			this.radioDispTAPOff.Checked = true;
			this.radioDispTAPOff.Location = new System.Drawing.Point(202, 19);
			this.radioDispTAPOff.Name = "radioDispTAPOff";
			this.radioDispTAPOff.Size = new System.Drawing.Size(39, 17);
			this.radioDispTAPOff.TabIndex = 36;
			this.radioDispTAPOff.TabStop = true;
			this.radioDispTAPOff.Text = "Off";
			this.radioDispTAPOff.UseVisualStyleBackColor = true;
			// 
			// radioDispTAP3
			// 
			this.radioDispTAP3.AutoSize = true;
			this.radioDispTAP3.Location = new System.Drawing.Point(80, 19);
			this.radioDispTAP3.Name = "radioDispTAP3";
			this.radioDispTAP3.Size = new System.Drawing.Size(31, 17);
			this.radioDispTAP3.TabIndex = 35;
			this.radioDispTAP3.Text = "3";
			this.radioDispTAP3.UseVisualStyleBackColor = true;
			// 
			// radioDispTAP2
			// 
			this.radioDispTAP2.AutoSize = true;
			this.radioDispTAP2.Location = new System.Drawing.Point(43, 19);
			this.radioDispTAP2.Name = "radioDispTAP2";
			this.radioDispTAP2.Size = new System.Drawing.Size(31, 17);
			this.radioDispTAP2.TabIndex = 32;
			this.radioDispTAP2.Text = "2";
			this.radioDispTAP2.UseVisualStyleBackColor = true;
			// 
			// radioDispTAP1
			// 
			this.radioDispTAP1.AutoSize = true;
			this.radioDispTAP1.Location = new System.Drawing.Point(6, 19);
			this.radioDispTAP1.Name = "radioDispTAP1";
			this.radioDispTAP1.Size = new System.Drawing.Size(31, 17);
			this.radioDispTAP1.TabIndex = 29;
			this.radioDispTAP1.Text = "1";
			this.radioDispTAP1.UseVisualStyleBackColor = true;
			// 
			// grpDisplayOrder
			// 
			this.grpDisplayOrder.Controls.Add(this.groupDisplayTAP);
			this.grpDisplayOrder.Controls.Add(this.pressGraphGroup);
			this.grpDisplayOrder.Controls.Add(this.tempGroup);
			this.grpDisplayOrder.Controls.Add(this.remTimeGroup);
			this.grpDisplayOrder.Controls.Add(this.pressValueGroup);
			this.grpDisplayOrder.Location = new System.Drawing.Point(13, 8);
			this.grpDisplayOrder.Name = "grpDisplayOrder";
			this.grpDisplayOrder.SelectedArray = null;
			this.grpDisplayOrder.Size = new System.Drawing.Size(257, 324);
			this.grpDisplayOrder.TabIndex = 104;
			this.grpDisplayOrder.TabStop = false;
			this.grpDisplayOrder.Text = "DisplayOrder";
			// 
			// grpTurnBackLevelText
			// 
			this.grpTurnBackLevelText.Controls.Add(this.Etap50WdCheck);
			this.grpTurnBackLevelText.Controls.Add(this.label5);
			this.grpTurnBackLevelText.Controls.Add(this.txtTurnBackLevel);
			this.grpTurnBackLevelText.Controls.Add(this.checkDynamicTBL);
			this.grpTurnBackLevelText.Location = new System.Drawing.Point(277, 8);
			this.grpTurnBackLevelText.Name = "grpTurnBackLevelText";
			this.grpTurnBackLevelText.SelectedValue = "";
			this.grpTurnBackLevelText.Size = new System.Drawing.Size(208, 67);
			this.grpTurnBackLevelText.TabIndex = 105;
			this.grpTurnBackLevelText.TabStop = false;
			this.grpTurnBackLevelText.Text = "Turn Back Level";
			// 
			// txtTurnBackLevel
			// 
			this.txtTurnBackLevel.Location = new System.Drawing.Point(6, 19);
			this.txtTurnBackLevel.MaxLength = 10;
			this.txtTurnBackLevel.Name = "txtTurnBackLevel";
			this.txtTurnBackLevel.Size = new System.Drawing.Size(71, 20);
			this.txtTurnBackLevel.TabIndex = 0;
			// 
			// grpLogo
			// 
			this.grpLogo.Controls.Add(this.rbtnLordatorLogo);
			this.grpLogo.Controls.Add(this.rbtnNorbelorLogo);
			this.grpLogo.Location = new System.Drawing.Point(376, 493);
			this.grpLogo.Name = "grpLogo";
			this.grpLogo.Selected = 0;
			this.grpLogo.Size = new System.Drawing.Size(109, 68);
			this.grpLogo.TabIndex = 5;
			this.grpLogo.TabStop = false;
			this.grpLogo.Text = "Logo";
			// 
			// rbtnLordatorLogo
			// 
			this.rbtnLordatorLogo.AutoSize = true;
			this.rbtnLordatorLogo.Location = new System.Drawing.Point(6, 42);
			this.rbtnLordatorLogo.Name = "rbtnLordatorLogo";
			this.rbtnLordatorLogo.Size = new System.Drawing.Size(62, 17);
			this.rbtnLordatorLogo.TabIndex = 1;
			this.rbtnLordatorLogo.TabStop = true;
			this.rbtnLordatorLogo.Text = "Lordator";
			this.rbtnLordatorLogo.UseVisualStyleBackColor = true;
			// 
			// rbtnNorbelorLogo
			// 
			this.rbtnNorbelorLogo.AutoSize = true;
			this.rbtnNorbelorLogo.Location = new System.Drawing.Point(6, 19);
			this.rbtnNorbelorLogo.Name = "rbtnNorbelorLogo";
			this.rbtnNorbelorLogo.Size = new System.Drawing.Size(68, 17);
			this.rbtnNorbelorLogo.TabIndex = 0;
			this.rbtnNorbelorLogo.TabStop = true;
			this.rbtnNorbelorLogo.Text = "Norbelor";
			this.rbtnNorbelorLogo.UseVisualStyleBackColor = true;
			// 
			// BacServiceSettings
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.grpLogo);
			this.Controls.Add(this.grpTurnBackLevelText);
			this.Controls.Add(this.grpDisplayOrder);
			this.Controls.Add(this.btnCalibrateClock);
			this.Controls.Add(this.btnClearLinkedDevices);
			this.Controls.Add(this.SetServiceTimeButton);
			this.Controls.Add(this.btnSaveServiceSettings);
			this.Controls.Add(this.btnGetServiceSettings);
			this.Controls.Add(this.deviceTimeDateTimePicker);
			this.Controls.Add(this.grpDateFormat);
			this.Controls.Add(this.grpRunTimeSinceLastService);
			this.Controls.Add(this.grpTotalRunTime);
			this.Controls.Add(this.grpBacId);
			this.Controls.Add(this.grpDeviceName);
			this.Controls.Add(this.grpWarnings);
			this.Controls.Add(this.grpWashMode);
			this.Controls.Add(this.grpDeviceTime);
			this.Controls.Add(this.grpSystemTests);
			this.Controls.Add(this.grpDisplayRemainingTime);
			this.Controls.Add(this.grpTally);
			this.Controls.Add(this.grpDoubleClick);
			this.Controls.Add(this.grpSetTimeFromUnit);
			this.Controls.Add(this.grpHudConnection);
			this.Controls.Add(this.grpTelemetry);
			this.Controls.Add(this.grpEvacAlarm);
			this.Controls.Add(this.grpTempUnit);
			this.Name = "BacServiceSettings";
			this.Size = new System.Drawing.Size(945, 622);
			this.grpTempUnit.ResumeLayout(false);
			this.grpTempUnit.PerformLayout();
			this.grpEvacAlarm.ResumeLayout(false);
			this.grpEvacAlarm.PerformLayout();
			this.grpTelemetry.ResumeLayout(false);
			this.grpTelemetry.PerformLayout();
			this.grpHudConnection.ResumeLayout(false);
			this.grpHudConnection.PerformLayout();
			this.grpSetTimeFromUnit.ResumeLayout(false);
			this.grpSetTimeFromUnit.PerformLayout();
			this.grpDoubleClick.ResumeLayout(false);
			this.grpDoubleClick.PerformLayout();
			this.grpTally.ResumeLayout(false);
			this.grpTally.PerformLayout();
			this.grpDisplayRemainingTime.ResumeLayout(false);
			this.grpDisplayRemainingTime.PerformLayout();
			this.grpSystemTests.ResumeLayout(false);
			this.grpCylinderNotFullLevelShortTest.ResumeLayout(false);
			this.grpCylinderNotFullLevelShortTest.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.nudCylinderNotFullLevelShortTest)).EndInit();
			this.grpCylinderNotFullLevelFullTest.ResumeLayout(false);
			this.grpCylinderNotFullLevelFullTest.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.nudCylynderNotFullLevelFullTest)).EndInit();
			this.grpShowTestOk.ResumeLayout(false);
			this.grpShowTestOk.PerformLayout();
			this.grpFullTestEnabled.ResumeLayout(false);
			this.grpFullTestEnabled.PerformLayout();
			this.grpShortTestEnabled.ResumeLayout(false);
			this.grpShortTestEnabled.PerformLayout();
			this.grpDeviceTime.ResumeLayout(false);
			this.grpDeviceTime.PerformLayout();
			this.grpWashMode.ResumeLayout(false);
			this.grpWashMode.PerformLayout();
			this.grpWarnings.ResumeLayout(false);
			this.grpAcousticNotifyAlarm.ResumeLayout(false);
			this.grpAcousticNotifyAlarm.PerformLayout();
			this.grpEnableReducedVolume.ResumeLayout(false);
			this.grpEnableReducedVolume.PerformLayout();
			this.grpTemperatureAlarm.ResumeLayout(false);
			this.grpTempAlarmLevel.ResumeLayout(false);
			this.grpTempAlarmLevel.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.nudTempAlarmLevel)).EndInit();
			this.grpTempAlarmEnabled.ResumeLayout(false);
			this.grpTempAlarmEnabled.PerformLayout();
			this.grpLowAirWarning.ResumeLayout(false);
			this.grpLowAirWarningTextEnabled.ResumeLayout(false);
			this.grpLowAirWarningTextEnabled.PerformLayout();
			this.grpLowAirWarningVolume.ResumeLayout(false);
			this.grpLowAirWarningVolume.PerformLayout();
			this.grpLowAirWarningLevel.ResumeLayout(false);
			this.grpLowAirWarningLevel.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.nudLowAirWarningLevel)).EndInit();
			this.grpMutableLowAirWarning.ResumeLayout(false);
			this.grpMutableLowAirWarning.PerformLayout();
			this.grpLowAirWarningEnabled.ResumeLayout(false);
			this.grpLowAirWarningEnabled.PerformLayout();
			this.grpDeviceName.ResumeLayout(false);
			this.grpDeviceName.PerformLayout();
			this.grpBacId.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.nudBacId)).EndInit();
			this.grpTotalRunTime.ResumeLayout(false);
			this.grpTotalRunTime.PerformLayout();
			this.grpRunTimeSinceLastService.ResumeLayout(false);
			this.grpRunTimeSinceLastService.PerformLayout();
			this.grpDateFormat.ResumeLayout(false);
			this.grpDateFormat.PerformLayout();
			this.pressValueGroup.ResumeLayout(false);
			this.pressValueGroup.PerformLayout();
			this.remTimeGroup.ResumeLayout(false);
			this.remTimeGroup.PerformLayout();
			this.tempGroup.ResumeLayout(false);
			this.tempGroup.PerformLayout();
			this.pressGraphGroup.ResumeLayout(false);
			this.pressGraphGroup.PerformLayout();
			this.groupDisplayTAP.ResumeLayout(false);
			this.groupDisplayTAP.PerformLayout();
			this.grpNrOfTapRefs.ResumeLayout(false);
			this.grpNrOfTapRefs.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.nrOfTapRefsUpDown)).EndInit();
			this.grpDisplayOrder.ResumeLayout(false);
			this.grpTurnBackLevelText.ResumeLayout(false);
			this.grpTurnBackLevelText.PerformLayout();
			this.grpLogo.ResumeLayout(false);
			this.grpLogo.PerformLayout();
			this.ResumeLayout(false);

		}
	}
}
