namespace CytaDor.Forms.OptionsFormTabs
{
    partial class UpdateEcb
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        private void InitializeComponent()
        {
            this.lblSerialNumber = new System.Windows.Forms.Label();
            this.lblSoftwareRevision = new System.Windows.Forms.Label();
            this.lblHardwareRevision = new System.Windows.Forms.Label();
            this.lblSerialNumberValue = new System.Windows.Forms.Label();
            this.lblSoftwareRevisionValue = new System.Windows.Forms.Label();
            this.lblHardwareRevisionValue = new System.Windows.Forms.Label();
            this.lblDeviceName = new System.Windows.Forms.Label();
            this.lblDeviceNameValue = new System.Windows.Forms.Label();
            this.grpBoxCurrentEcbSettings = new System.Windows.Forms.GroupBox();
            this.lblFiftyPercWDEcoAckValue = new System.Windows.Forms.Label();
            this.lblFiftyPercWDEcoAck = new System.Windows.Forms.Label();
            this.lblAlertEnabledValue = new System.Windows.Forms.Label();
            this.lblAlertEnabled = new System.Windows.Forms.Label();
            this.lblReEntryLowCylinderValue = new System.Windows.Forms.Label();
            this.lblReEntryLowCylinder = new System.Windows.Forms.Label();
            this.lblRapidDeploymentStringValue = new System.Windows.Forms.Label();
            this.lblRapidDeploymentString = new System.Windows.Forms.Label();
            this.lblRapidDeploymentValue = new System.Windows.Forms.Label();
            this.lblRapidDeployment = new System.Windows.Forms.Label();
            this.lblEcoAckValue = new System.Windows.Forms.Label();
            this.lblEcoAck = new System.Windows.Forms.Label();
            this.lblUtcValue = new System.Windows.Forms.Label();
            this.lblUtc = new System.Windows.Forms.Label();
            this.lblTapStrValue = new System.Windows.Forms.Label();
            this.lblTapStr = new System.Windows.Forms.Label();
            this.lblTapPressureValue = new System.Windows.Forms.Label();
            this.lblTapPressure = new System.Windows.Forms.Label();
            this.lblConsumptionLtrMinValue = new System.Windows.Forms.Label();
            this.lblConsumptionLtrMin = new System.Windows.Forms.Label();
            this.lblLowPressureValue = new System.Windows.Forms.Label();
            this.lblLowPressure = new System.Windows.Forms.Label();
            this.lblLowCylinderValue = new System.Windows.Forms.Label();
            this.lblLowCylinder = new System.Windows.Forms.Label();
            this.lblSafetyMarginValue = new System.Windows.Forms.Label();
            this.lblSafetyMargin = new System.Windows.Forms.Label();
            this.lblCylinderVolumeValue = new System.Windows.Forms.Label();
            this.lblCylinderVolume = new System.Windows.Forms.Label();
            this.lblTapStaticValue = new System.Windows.Forms.Label();
            this.lblTapStatic = new System.Windows.Forms.Label();
            this.grpUpdate = new System.Windows.Forms.GroupBox();
            this.btnCancelUpdate = new System.Windows.Forms.Button();
            this.txtUpdate = new System.Windows.Forms.TextBox();
            this.btnBrowseUpdate = new System.Windows.Forms.Button();
            this.lblSoftwareUpdate = new System.Windows.Forms.Label();
            this.btnUpdateDevice = new System.Windows.Forms.Button();
            this.grpFileContents = new System.Windows.Forms.GroupBox();
            this.lstFileContents = new System.Windows.Forms.ListView();
            this.UpdateType = new System.Windows.Forms.ColumnHeader();
            this.FileName = new System.Windows.Forms.ColumnHeader();
            this.Version = new System.Windows.Forms.ColumnHeader();
            this.TargetDevice = new System.Windows.Forms.ColumnHeader();
            this.grpBoxCurrentEcbSettings.SuspendLayout();
            this.grpUpdate.SuspendLayout();
            this.grpFileContents.SuspendLayout();
            this.SuspendLayout();
            // 
            // lblSerialNumber
            // 
            this.lblSerialNumber.AutoSize = true;
            this.lblSerialNumber.Location = new System.Drawing.Point(8, 40);
            this.lblSerialNumber.Name = "lblSerialNumber";
            this.lblSerialNumber.Size = new System.Drawing.Size(71, 13);
            this.lblSerialNumber.TabIndex = 0;
            this.lblSerialNumber.Text = "Serialnumber:";
            // 
            // lblSoftwareRevision
            // 
            this.lblSoftwareRevision.AutoSize = true;
            this.lblSoftwareRevision.Location = new System.Drawing.Point(8, 60);
            this.lblSoftwareRevision.Name = "lblSoftwareRevision";
            this.lblSoftwareRevision.Size = new System.Drawing.Size(63, 13);
            this.lblSoftwareRevision.TabIndex = 2;
            this.lblSoftwareRevision.Text = "SwRevision";
            // 
            // lblHardwareRevision
            // 
            this.lblHardwareRevision.AutoSize = true;
            this.lblHardwareRevision.Location = new System.Drawing.Point(8, 80);
            this.lblHardwareRevision.Name = "lblHardwareRevision";
            this.lblHardwareRevision.Size = new System.Drawing.Size(64, 13);
            this.lblHardwareRevision.TabIndex = 4;
            this.lblHardwareRevision.Text = "HwRevision";
            // 
            // lblSerialNumberValue
            // 
            this.lblSerialNumberValue.AutoSize = true;
            this.lblSerialNumberValue.Location = new System.Drawing.Point(150, 40);
            this.lblSerialNumberValue.Name = "lblSerialNumberValue";
            this.lblSerialNumberValue.Size = new System.Drawing.Size(27, 13);
            this.lblSerialNumberValue.TabIndex = 7;
            this.lblSerialNumberValue.Text = "N/A";
            // 
            // lblSoftwareRevisionValue
            // 
            this.lblSoftwareRevisionValue.AutoSize = true;
            this.lblSoftwareRevisionValue.Location = new System.Drawing.Point(150, 60);
            this.lblSoftwareRevisionValue.Name = "lblSoftwareRevisionValue";
            this.lblSoftwareRevisionValue.Size = new System.Drawing.Size(27, 13);
            this.lblSoftwareRevisionValue.TabIndex = 9;
            this.lblSoftwareRevisionValue.Text = "N/A";
            // 
            // lblHardwareRevisionValue
            // 
            this.lblHardwareRevisionValue.AutoSize = true;
            this.lblHardwareRevisionValue.Location = new System.Drawing.Point(150, 80);
            this.lblHardwareRevisionValue.Name = "lblHardwareRevisionValue";
            this.lblHardwareRevisionValue.Size = new System.Drawing.Size(27, 13);
            this.lblHardwareRevisionValue.TabIndex = 11;
            this.lblHardwareRevisionValue.Text = "N/A";
            // 
            // lblDeviceName
            // 
            this.lblDeviceName.AutoSize = true;
            this.lblDeviceName.Location = new System.Drawing.Point(8, 20);
            this.lblDeviceName.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.lblDeviceName.Name = "lblDeviceName";
            this.lblDeviceName.Size = new System.Drawing.Size(72, 13);
            this.lblDeviceName.TabIndex = 21;
            this.lblDeviceName.Text = "DeviceName:";
            // 
            // lblDeviceNameValue
            // 
            this.lblDeviceNameValue.AutoSize = true;
            this.lblDeviceNameValue.Location = new System.Drawing.Point(150, 20);
            this.lblDeviceNameValue.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.lblDeviceNameValue.Name = "lblDeviceNameValue";
            this.lblDeviceNameValue.Size = new System.Drawing.Size(27, 13);
            this.lblDeviceNameValue.TabIndex = 22;
            this.lblDeviceNameValue.Text = "N/A";
            // 
            // grpBoxCurrentEcbSettings
            // 
            this.grpBoxCurrentEcbSettings.Controls.Add(this.lblFiftyPercWDEcoAckValue);
            this.grpBoxCurrentEcbSettings.Controls.Add(this.lblFiftyPercWDEcoAck);
            this.grpBoxCurrentEcbSettings.Controls.Add(this.lblAlertEnabledValue);
            this.grpBoxCurrentEcbSettings.Controls.Add(this.lblAlertEnabled);
            this.grpBoxCurrentEcbSettings.Controls.Add(this.lblReEntryLowCylinderValue);
            this.grpBoxCurrentEcbSettings.Controls.Add(this.lblReEntryLowCylinder);
            this.grpBoxCurrentEcbSettings.Controls.Add(this.lblRapidDeploymentStringValue);
            this.grpBoxCurrentEcbSettings.Controls.Add(this.lblRapidDeploymentString);
            this.grpBoxCurrentEcbSettings.Controls.Add(this.lblRapidDeploymentValue);
            this.grpBoxCurrentEcbSettings.Controls.Add(this.lblRapidDeployment);
            this.grpBoxCurrentEcbSettings.Controls.Add(this.lblEcoAckValue);
            this.grpBoxCurrentEcbSettings.Controls.Add(this.lblEcoAck);
            this.grpBoxCurrentEcbSettings.Controls.Add(this.lblUtcValue);
            this.grpBoxCurrentEcbSettings.Controls.Add(this.lblUtc);
            this.grpBoxCurrentEcbSettings.Controls.Add(this.lblTapStrValue);
            this.grpBoxCurrentEcbSettings.Controls.Add(this.lblTapStr);
            this.grpBoxCurrentEcbSettings.Controls.Add(this.lblTapPressureValue);
            this.grpBoxCurrentEcbSettings.Controls.Add(this.lblTapPressure);
            this.grpBoxCurrentEcbSettings.Controls.Add(this.lblConsumptionLtrMinValue);
            this.grpBoxCurrentEcbSettings.Controls.Add(this.lblConsumptionLtrMin);
            this.grpBoxCurrentEcbSettings.Controls.Add(this.lblLowPressureValue);
            this.grpBoxCurrentEcbSettings.Controls.Add(this.lblLowPressure);
            this.grpBoxCurrentEcbSettings.Controls.Add(this.lblLowCylinderValue);
            this.grpBoxCurrentEcbSettings.Controls.Add(this.lblLowCylinder);
            this.grpBoxCurrentEcbSettings.Controls.Add(this.lblSafetyMarginValue);
            this.grpBoxCurrentEcbSettings.Controls.Add(this.lblSafetyMargin);
            this.grpBoxCurrentEcbSettings.Controls.Add(this.lblCylinderVolumeValue);
            this.grpBoxCurrentEcbSettings.Controls.Add(this.lblCylinderVolume);
            this.grpBoxCurrentEcbSettings.Controls.Add(this.lblTapStaticValue);
            this.grpBoxCurrentEcbSettings.Controls.Add(this.lblTapStatic);
            this.grpBoxCurrentEcbSettings.Controls.Add(this.lblDeviceNameValue);
            this.grpBoxCurrentEcbSettings.Controls.Add(this.lblDeviceName);
            this.grpBoxCurrentEcbSettings.Controls.Add(this.lblHardwareRevisionValue);
            this.grpBoxCurrentEcbSettings.Controls.Add(this.lblSoftwareRevisionValue);
            this.grpBoxCurrentEcbSettings.Controls.Add(this.lblSerialNumberValue);
            this.grpBoxCurrentEcbSettings.Controls.Add(this.lblHardwareRevision);
            this.grpBoxCurrentEcbSettings.Controls.Add(this.lblSoftwareRevision);
            this.grpBoxCurrentEcbSettings.Controls.Add(this.lblSerialNumber);
            this.grpBoxCurrentEcbSettings.Enabled = false;
            this.grpBoxCurrentEcbSettings.Location = new System.Drawing.Point(482, 3);
            this.grpBoxCurrentEcbSettings.Name = "grpBoxCurrentEcbSettings";
            this.grpBoxCurrentEcbSettings.Size = new System.Drawing.Size(245, 413);
            this.grpBoxCurrentEcbSettings.TabIndex = 16;
            this.grpBoxCurrentEcbSettings.TabStop = false;
            this.grpBoxCurrentEcbSettings.Text = "Ecb Settings";
            // 
            // lblFiftyPercWDEcoAckValue
            // 
            this.lblFiftyPercWDEcoAckValue.AutoSize = true;
            this.lblFiftyPercWDEcoAckValue.Location = new System.Drawing.Point(150, 379);
            this.lblFiftyPercWDEcoAckValue.Name = "lblFiftyPercWDEcoAckValue";
            this.lblFiftyPercWDEcoAckValue.Size = new System.Drawing.Size(27, 13);
            this.lblFiftyPercWDEcoAckValue.TabIndex = 56;
            this.lblFiftyPercWDEcoAckValue.Text = "N/A";
            // 
            // lblFiftyPercWDEcoAck
            // 
            this.lblFiftyPercWDEcoAck.AutoSize = true;
            this.lblFiftyPercWDEcoAck.Location = new System.Drawing.Point(8, 379);
            this.lblFiftyPercWDEcoAck.Name = "lblFiftyPercWDEcoAck";
            this.lblFiftyPercWDEcoAck.Size = new System.Drawing.Size(84, 13);
            this.lblFiftyPercWDEcoAck.TabIndex = 55;
            this.lblFiftyPercWDEcoAck.Text = "50%WDEcoAck";
            // 
            // lblAlertEnabledValue
            // 
            this.lblAlertEnabledValue.AutoSize = true;
            this.lblAlertEnabledValue.Location = new System.Drawing.Point(150, 359);
            this.lblAlertEnabledValue.Name = "lblAlertEnabledValue";
            this.lblAlertEnabledValue.Size = new System.Drawing.Size(27, 13);
            this.lblAlertEnabledValue.TabIndex = 54;
            this.lblAlertEnabledValue.Text = "N/A";
            // 
            // lblAlertEnabled
            // 
            this.lblAlertEnabled.AutoSize = true;
            this.lblAlertEnabled.Location = new System.Drawing.Point(8, 359);
            this.lblAlertEnabled.Name = "lblAlertEnabled";
            this.lblAlertEnabled.Size = new System.Drawing.Size(72, 13);
            this.lblAlertEnabled.TabIndex = 53;
            this.lblAlertEnabled.Text = "AlarmEnabled";
            // 
            // lblReEntryLowCylinderValue
            // 
            this.lblReEntryLowCylinderValue.AutoSize = true;
            this.lblReEntryLowCylinderValue.Location = new System.Drawing.Point(150, 339);
            this.lblReEntryLowCylinderValue.Name = "lblReEntryLowCylinderValue";
            this.lblReEntryLowCylinderValue.Size = new System.Drawing.Size(27, 13);
            this.lblReEntryLowCylinderValue.TabIndex = 52;
            this.lblReEntryLowCylinderValue.Text = "N/A";
            // 
            // lblReEntryLowCylinder
            // 
            this.lblReEntryLowCylinder.AutoSize = true;
            this.lblReEntryLowCylinder.Location = new System.Drawing.Point(8, 339);
            this.lblReEntryLowCylinder.Name = "lblReEntryLowCylinder";
            this.lblReEntryLowCylinder.Size = new System.Drawing.Size(102, 13);
            this.lblReEntryLowCylinder.TabIndex = 51;
            this.lblReEntryLowCylinder.Text = "ReEntryLowCylinder";
            // 
            // lblRapidDeploymentStringValue
            // 
            this.lblRapidDeploymentStringValue.AutoSize = true;
            this.lblRapidDeploymentStringValue.Location = new System.Drawing.Point(150, 319);
            this.lblRapidDeploymentStringValue.Name = "lblRapidDeploymentStringValue";
            this.lblRapidDeploymentStringValue.Size = new System.Drawing.Size(27, 13);
            this.lblRapidDeploymentStringValue.TabIndex = 50;
            this.lblRapidDeploymentStringValue.Text = "N/A";
            // 
            // lblRapidDeploymentString
            // 
            this.lblRapidDeploymentString.AutoSize = true;
            this.lblRapidDeploymentString.Location = new System.Drawing.Point(8, 319);
            this.lblRapidDeploymentString.Name = "lblRapidDeploymentString";
            this.lblRapidDeploymentString.Size = new System.Drawing.Size(118, 13);
            this.lblRapidDeploymentString.TabIndex = 49;
            this.lblRapidDeploymentString.Text = "RapidDeploymentString";
            // 
            // lblRapidDeploymentValue
            // 
            this.lblRapidDeploymentValue.AutoSize = true;
            this.lblRapidDeploymentValue.Location = new System.Drawing.Point(150, 299);
            this.lblRapidDeploymentValue.Name = "lblRapidDeploymentValue";
            this.lblRapidDeploymentValue.Size = new System.Drawing.Size(27, 13);
            this.lblRapidDeploymentValue.TabIndex = 48;
            this.lblRapidDeploymentValue.Text = "N/A";
            // 
            // lblRapidDeployment
            // 
            this.lblRapidDeployment.AutoSize = true;
            this.lblRapidDeployment.Location = new System.Drawing.Point(8, 299);
            this.lblRapidDeployment.Name = "lblRapidDeployment";
            this.lblRapidDeployment.Size = new System.Drawing.Size(91, 13);
            this.lblRapidDeployment.TabIndex = 47;
            this.lblRapidDeployment.Text = "RapidDeployment";
            // 
            // lblEcoAckValue
            // 
            this.lblEcoAckValue.AutoSize = true;
            this.lblEcoAckValue.Location = new System.Drawing.Point(150, 279);
            this.lblEcoAckValue.Name = "lblEcoAckValue";
            this.lblEcoAckValue.Size = new System.Drawing.Size(27, 13);
            this.lblEcoAckValue.TabIndex = 46;
            this.lblEcoAckValue.Text = "N/A";
            // 
            // lblEcoAck
            // 
            this.lblEcoAck.AutoSize = true;
            this.lblEcoAck.Location = new System.Drawing.Point(8, 279);
            this.lblEcoAck.Name = "lblEcoAck";
            this.lblEcoAck.Size = new System.Drawing.Size(45, 13);
            this.lblEcoAck.TabIndex = 45;
            this.lblEcoAck.Text = "EcoAck";
            // 
            // lblUtcValue
            // 
            this.lblUtcValue.AutoSize = true;
            this.lblUtcValue.Location = new System.Drawing.Point(150, 259);
            this.lblUtcValue.Name = "lblUtcValue";
            this.lblUtcValue.Size = new System.Drawing.Size(27, 13);
            this.lblUtcValue.TabIndex = 44;
            this.lblUtcValue.Text = "N/A";
            // 
            // lblUtc
            // 
            this.lblUtc.AutoSize = true;
            this.lblUtc.Location = new System.Drawing.Point(8, 259);
            this.lblUtc.Name = "lblUtc";
            this.lblUtc.Size = new System.Drawing.Size(24, 13);
            this.lblUtc.TabIndex = 43;
            this.lblUtc.Text = "Utc";
            // 
            // lblTapStrValue
            // 
            this.lblTapStrValue.AutoSize = true;
            this.lblTapStrValue.Location = new System.Drawing.Point(150, 239);
            this.lblTapStrValue.Name = "lblTapStrValue";
            this.lblTapStrValue.Size = new System.Drawing.Size(27, 13);
            this.lblTapStrValue.TabIndex = 42;
            this.lblTapStrValue.Text = "N/A";
            // 
            // lblTapStr
            // 
            this.lblTapStr.AutoSize = true;
            this.lblTapStr.Location = new System.Drawing.Point(8, 239);
            this.lblTapStr.Name = "lblTapStr";
            this.lblTapStr.Size = new System.Drawing.Size(39, 13);
            this.lblTapStr.TabIndex = 41;
            this.lblTapStr.Text = "TapStr";
            // 
            // lblTapPressureValue
            // 
            this.lblTapPressureValue.AutoSize = true;
            this.lblTapPressureValue.Location = new System.Drawing.Point(150, 220);
            this.lblTapPressureValue.Name = "lblTapPressureValue";
            this.lblTapPressureValue.Size = new System.Drawing.Size(27, 13);
            this.lblTapPressureValue.TabIndex = 38;
            this.lblTapPressureValue.Text = "N/A";
            // 
            // lblTapPressure
            // 
            this.lblTapPressure.AutoSize = true;
            this.lblTapPressure.Location = new System.Drawing.Point(8, 220);
            this.lblTapPressure.Name = "lblTapPressure";
            this.lblTapPressure.Size = new System.Drawing.Size(67, 13);
            this.lblTapPressure.TabIndex = 37;
            this.lblTapPressure.Text = "TapPressure";
            // 
            // lblConsumptionLtrMinValue
            // 
            this.lblConsumptionLtrMinValue.AutoSize = true;
            this.lblConsumptionLtrMinValue.Location = new System.Drawing.Point(150, 200);
            this.lblConsumptionLtrMinValue.Name = "lblConsumptionLtrMinValue";
            this.lblConsumptionLtrMinValue.Size = new System.Drawing.Size(27, 13);
            this.lblConsumptionLtrMinValue.TabIndex = 36;
            this.lblConsumptionLtrMinValue.Text = "N/A";
            // 
            // lblConsumptionLtrMin
            // 
            this.lblConsumptionLtrMin.AutoSize = true;
            this.lblConsumptionLtrMin.Location = new System.Drawing.Point(8, 200);
            this.lblConsumptionLtrMin.Name = "lblConsumptionLtrMin";
            this.lblConsumptionLtrMin.Size = new System.Drawing.Size(97, 13);
            this.lblConsumptionLtrMin.TabIndex = 35;
            this.lblConsumptionLtrMin.Text = "ConsumptionLtrMin";
            // 
            // lblLowPressureValue
            // 
            this.lblLowPressureValue.AutoSize = true;
            this.lblLowPressureValue.Location = new System.Drawing.Point(150, 180);
            this.lblLowPressureValue.Name = "lblLowPressureValue";
            this.lblLowPressureValue.Size = new System.Drawing.Size(27, 13);
            this.lblLowPressureValue.TabIndex = 34;
            this.lblLowPressureValue.Text = "N/A";
            // 
            // lblLowPressure
            // 
            this.lblLowPressure.AutoSize = true;
            this.lblLowPressure.Location = new System.Drawing.Point(8, 180);
            this.lblLowPressure.Name = "lblLowPressure";
            this.lblLowPressure.Size = new System.Drawing.Size(68, 13);
            this.lblLowPressure.TabIndex = 33;
            this.lblLowPressure.Text = "LowPressure";
            // 
            // lblLowCylinderValue
            // 
            this.lblLowCylinderValue.AutoSize = true;
            this.lblLowCylinderValue.Location = new System.Drawing.Point(150, 160);
            this.lblLowCylinderValue.Name = "lblLowCylinderValue";
            this.lblLowCylinderValue.Size = new System.Drawing.Size(27, 13);
            this.lblLowCylinderValue.TabIndex = 32;
            this.lblLowCylinderValue.Text = "N/A";
            // 
            // lblLowCylinder
            // 
            this.lblLowCylinder.AutoSize = true;
            this.lblLowCylinder.Location = new System.Drawing.Point(8, 160);
            this.lblLowCylinder.Name = "lblLowCylinder";
            this.lblLowCylinder.Size = new System.Drawing.Size(64, 13);
            this.lblLowCylinder.TabIndex = 31;
            this.lblLowCylinder.Text = "LowCylinder";
            // 
            // lblSafetyMarginValue
            // 
            this.lblSafetyMarginValue.AutoSize = true;
            this.lblSafetyMarginValue.Location = new System.Drawing.Point(150, 140);
            this.lblSafetyMarginValue.Name = "lblSafetyMarginValue";
            this.lblSafetyMarginValue.Size = new System.Drawing.Size(27, 13);
            this.lblSafetyMarginValue.TabIndex = 30;
            this.lblSafetyMarginValue.Text = "N/A";
            // 
            // lblSafetyMargin
            // 
            this.lblSafetyMargin.AutoSize = true;
            this.lblSafetyMargin.Location = new System.Drawing.Point(8, 140);
            this.lblSafetyMargin.Name = "lblSafetyMargin";
            this.lblSafetyMargin.Size = new System.Drawing.Size(69, 13);
            this.lblSafetyMargin.TabIndex = 29;
            this.lblSafetyMargin.Text = "SafetyMargin";
            // 
            // lblCylinderVolumeValue
            // 
            this.lblCylinderVolumeValue.AutoSize = true;
            this.lblCylinderVolumeValue.Location = new System.Drawing.Point(150, 120);
            this.lblCylinderVolumeValue.Name = "lblCylinderVolumeValue";
            this.lblCylinderVolumeValue.Size = new System.Drawing.Size(27, 13);
            this.lblCylinderVolumeValue.TabIndex = 28;
            this.lblCylinderVolumeValue.Text = "N/A";
            // 
            // lblCylinderVolume
            // 
            this.lblCylinderVolume.AutoSize = true;
            this.lblCylinderVolume.Location = new System.Drawing.Point(8, 120);
            this.lblCylinderVolume.Name = "lblCylinderVolume";
            this.lblCylinderVolume.Size = new System.Drawing.Size(79, 13);
            this.lblCylinderVolume.TabIndex = 27;
            this.lblCylinderVolume.Text = "CylinderVolume";
            // 
            // lblTapStaticValue
            // 
            this.lblTapStaticValue.AutoSize = true;
            this.lblTapStaticValue.Location = new System.Drawing.Point(150, 100);
            this.lblTapStaticValue.Name = "lblTapStaticValue";
            this.lblTapStaticValue.Size = new System.Drawing.Size(27, 13);
            this.lblTapStaticValue.TabIndex = 24;
            this.lblTapStaticValue.Text = "N/A";
            // 
            // lblTapStatic
            // 
            this.lblTapStatic.AutoSize = true;
            this.lblTapStatic.Location = new System.Drawing.Point(8, 100);
            this.lblTapStatic.Name = "lblTapStatic";
            this.lblTapStatic.Size = new System.Drawing.Size(53, 13);
            this.lblTapStatic.TabIndex = 23;
            this.lblTapStatic.Text = "TapStatic";
            // 
            // grpUpdate
            // 
            this.grpUpdate.Controls.Add(this.btnCancelUpdate);
            this.grpUpdate.Controls.Add(this.txtUpdate);
            this.grpUpdate.Controls.Add(this.btnBrowseUpdate);
            this.grpUpdate.Controls.Add(this.lblSoftwareUpdate);
            this.grpUpdate.Controls.Add(this.btnUpdateDevice);
            this.grpUpdate.Location = new System.Drawing.Point(3, 3);
            this.grpUpdate.Name = "grpUpdate";
            this.grpUpdate.Size = new System.Drawing.Size(473, 107);
            this.grpUpdate.TabIndex = 17;
            this.grpUpdate.TabStop = false;
            this.grpUpdate.Text = "Update";
            // 
            // btnCancelUpdate
            // 
            this.btnCancelUpdate.Enabled = false;
            this.btnCancelUpdate.Location = new System.Drawing.Point(319, 71);
            this.btnCancelUpdate.Name = "btnCancelUpdate";
            this.btnCancelUpdate.Size = new System.Drawing.Size(148, 23);
            this.btnCancelUpdate.TabIndex = 8;
            this.btnCancelUpdate.Text = "Cancel Update";
            this.btnCancelUpdate.UseVisualStyleBackColor = true;
            this.btnCancelUpdate.Click += new System.EventHandler(this.btnCancelUpdate_Click);
            // 
            // txtUpdate
            // 
            this.txtUpdate.Location = new System.Drawing.Point(58, 15);
            this.txtUpdate.Name = "txtUpdate";
            this.txtUpdate.Size = new System.Drawing.Size(255, 20);
            this.txtUpdate.TabIndex = 1;
            // 
            // btnBrowseUpdate
            // 
            this.btnBrowseUpdate.Location = new System.Drawing.Point(319, 13);
            this.btnBrowseUpdate.Name = "btnBrowseUpdate";
            this.btnBrowseUpdate.Size = new System.Drawing.Size(148, 23);
            this.btnBrowseUpdate.TabIndex = 0;
            this.btnBrowseUpdate.Text = "Browse Update";
            this.btnBrowseUpdate.UseVisualStyleBackColor = true;
            this.btnBrowseUpdate.Click += new System.EventHandler(this.btn_browse_update_Click);
            // 
            // lblSoftwareUpdate
            // 
            this.lblSoftwareUpdate.AutoSize = true;
            this.lblSoftwareUpdate.Location = new System.Drawing.Point(6, 16);
            this.lblSoftwareUpdate.Name = "lblSoftwareUpdate";
            this.lblSoftwareUpdate.Size = new System.Drawing.Size(49, 13);
            this.lblSoftwareUpdate.TabIndex = 2;
            this.lblSoftwareUpdate.Text = "Filename";
            // 
            // btnUpdateDevice
            // 
            this.btnUpdateDevice.Enabled = false;
            this.btnUpdateDevice.Location = new System.Drawing.Point(319, 42);
            this.btnUpdateDevice.Name = "btnUpdateDevice";
            this.btnUpdateDevice.Size = new System.Drawing.Size(148, 23);
            this.btnUpdateDevice.TabIndex = 3;
            this.btnUpdateDevice.Text = "Update Device";
            this.btnUpdateDevice.UseVisualStyleBackColor = true;
            this.btnUpdateDevice.Click += new System.EventHandler(this.btn_update_device_Click);
            // 
            // grpFileContents
            // 
            this.grpFileContents.Controls.Add(this.lstFileContents);
            this.grpFileContents.Location = new System.Drawing.Point(3, 116);
            this.grpFileContents.Name = "grpFileContents";
            this.grpFileContents.Size = new System.Drawing.Size(473, 306);
            this.grpFileContents.TabIndex = 18;
            this.grpFileContents.TabStop = false;
            this.grpFileContents.Text = "File Contents";
            // 
            // lstFileContents
            // 
            this.lstFileContents.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.UpdateType,
            this.FileName,
            this.Version,
            this.TargetDevice});
            this.lstFileContents.Enabled = false;
            this.lstFileContents.HideSelection = false;
            this.lstFileContents.Location = new System.Drawing.Point(9, 20);
            this.lstFileContents.Name = "lstFileContents";
            this.lstFileContents.Size = new System.Drawing.Size(458, 280);
            this.lstFileContents.TabIndex = 0;
            this.lstFileContents.UseCompatibleStateImageBehavior = false;
            // 
            // UpdateType
            // 
            this.UpdateType.Text = "UpdateType";
            this.UpdateType.Width = 100;
            // 
            // FileName
            // 
            this.FileName.Text = "FileName";
            this.FileName.Width = 170;
            // 
            // Version
            // 
            this.Version.Text = "Version";
            this.Version.Width = 80;
            // 
            // TargetDevice
            // 
            this.TargetDevice.Text = "TargetDevice";
            this.TargetDevice.Width = 70;
            // 
            // UpdateEcb
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.grpFileContents);
            this.Controls.Add(this.grpUpdate);
            this.Controls.Add(this.grpBoxCurrentEcbSettings);
            this.Name = "UpdateEcb";
            this.Size = new System.Drawing.Size(730, 535);
            this.grpBoxCurrentEcbSettings.ResumeLayout(false);
            this.grpBoxCurrentEcbSettings.PerformLayout();
            this.grpUpdate.ResumeLayout(false);
            this.grpUpdate.PerformLayout();
            this.grpFileContents.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Label lblSerialNumber;
        private System.Windows.Forms.Label lblSoftwareRevision;
        private System.Windows.Forms.Label lblHardwareRevision;
        private System.Windows.Forms.Label lblSerialNumberValue;
        private System.Windows.Forms.Label lblSoftwareRevisionValue;
        private System.Windows.Forms.Label lblHardwareRevisionValue;
        private System.Windows.Forms.Label lblDeviceName;
        private System.Windows.Forms.Label lblDeviceNameValue;
        private System.Windows.Forms.GroupBox grpBoxCurrentEcbSettings;
        private System.Windows.Forms.Label lblTapStaticValue;
        private System.Windows.Forms.Label lblTapStatic;
        private System.Windows.Forms.GroupBox grpUpdate;
        private System.Windows.Forms.TextBox txtUpdate;
        private System.Windows.Forms.Button btnBrowseUpdate;
        private System.Windows.Forms.Label lblSoftwareUpdate;
        private System.Windows.Forms.Button btnUpdateDevice;
        private System.Windows.Forms.Label lblCylinderVolumeValue;
        private System.Windows.Forms.Label lblCylinderVolume;
        private System.Windows.Forms.Label lblSafetyMarginValue;
        private System.Windows.Forms.Label lblSafetyMargin;
        private System.Windows.Forms.Label lblLowPressureValue;
        private System.Windows.Forms.Label lblLowPressure;
        private System.Windows.Forms.Label lblLowCylinderValue;
        private System.Windows.Forms.Label lblLowCylinder;
        private System.Windows.Forms.Label lblConsumptionLtrMinValue;
        private System.Windows.Forms.Label lblConsumptionLtrMin;
        private System.Windows.Forms.Label lblTapPressureValue;
        private System.Windows.Forms.Label lblTapPressure;
        private System.Windows.Forms.Label lblTapStrValue;
        private System.Windows.Forms.Label lblTapStr;
        private System.Windows.Forms.GroupBox grpFileContents;
        private System.Windows.Forms.ListView lstFileContents;
        private System.Windows.Forms.ColumnHeader UpdateType;
        private System.Windows.Forms.ColumnHeader Version;
        private System.Windows.Forms.ColumnHeader TargetDevice;
        private System.Windows.Forms.ColumnHeader FileName;
        private System.Windows.Forms.Button btnCancelUpdate;
        private System.Windows.Forms.Label lblReEntryLowCylinderValue;
        private System.Windows.Forms.Label lblReEntryLowCylinder;
        private System.Windows.Forms.Label lblRapidDeploymentStringValue;
        private System.Windows.Forms.Label lblRapidDeploymentString;
        private System.Windows.Forms.Label lblRapidDeploymentValue;
        private System.Windows.Forms.Label lblRapidDeployment;
        private System.Windows.Forms.Label lblEcoAckValue;
        private System.Windows.Forms.Label lblEcoAck;
        private System.Windows.Forms.Label lblUtcValue;
        private System.Windows.Forms.Label lblUtc;
        private System.Windows.Forms.Label lblAlertEnabledValue;
        private System.Windows.Forms.Label lblAlertEnabled;
        private System.Windows.Forms.Label lblFiftyPercWDEcoAckValue;
        private System.Windows.Forms.Label lblFiftyPercWDEcoAck;
    }
}
