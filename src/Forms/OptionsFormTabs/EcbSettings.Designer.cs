namespace CytaDor.Forms.OptionsFormTabs
{
    partial class EcbSettings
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

        private void InitializeComponent()
        {
            this.grpDeviceName = new CytaDor.Utilities.TextBoxGroupBox();
            this.tb_deviceName = new System.Windows.Forms.TextBox();
            this.serialNrGrpBox = new System.Windows.Forms.GroupBox();
            this.tb_serialNr3 = new System.Windows.Forms.RichTextBox();
            this.tb_serialNr2 = new System.Windows.Forms.RichTextBox();
            this.tb_serialNr1 = new System.Windows.Forms.RichTextBox();
            this.tb_serialNr0 = new System.Windows.Forms.RichTextBox();
            this.btnSendConfiguration = new System.Windows.Forms.Button();
            this.grpTapStatic = new CytaDor.Utilities.RadioButtonGroupBox();
            this.rbtnTapDynamic = new System.Windows.Forms.RadioButton();
            this.rbtnTapStatic = new System.Windows.Forms.RadioButton();
            this.hardwareRevisionGrpBox = new System.Windows.Forms.GroupBox();
            this.tb_HwRev_5 = new System.Windows.Forms.RichTextBox();
            this.tb_HwRev_4 = new System.Windows.Forms.RichTextBox();
            this.tb_HwRev_0 = new System.Windows.Forms.RichTextBox();
            this.tb_HwRev_1 = new System.Windows.Forms.RichTextBox();
            this.tb_HwRev_2 = new System.Windows.Forms.RichTextBox();
            this.tb_HwRev_3 = new System.Windows.Forms.RichTextBox();
            this.grpTapStr = new CytaDor.Utilities.RadioButtonGroupBox();
            this.rbtnTapStrTRP = new System.Windows.Forms.RadioButton();
            this.rbtnTapStrTAP = new System.Windows.Forms.RadioButton();
            this.rbtnTapStrETAP = new System.Windows.Forms.RadioButton();
            this.grpSafetyMargin = new CytaDor.Utilities.NumericUpDownGroupBox();
            this.nudSafetyMargin = new System.Windows.Forms.NumericUpDown();
            this.lblSafetyMarginUnit = new System.Windows.Forms.Label();
            this.grpLowCylinder = new CytaDor.Utilities.NumericUpDownGroupBox();
            this.nudLowCylinder = new System.Windows.Forms.NumericUpDown();
            this.label1 = new System.Windows.Forms.Label();
            this.grpLowPressure = new CytaDor.Utilities.NumericUpDownGroupBox();
            this.nudLowPressure = new System.Windows.Forms.NumericUpDown();
            this.label2 = new System.Windows.Forms.Label();
            this.grpConsumptionLtrMin = new CytaDor.Utilities.ComboBoxGroupBox();
            this.cmbConsupmtionLtrMin = new System.Windows.Forms.ComboBox();
            this.grpCylinderVolume = new CytaDor.Utilities.ComboBoxGroupBox();
            this.cmbCylinderVolume = new System.Windows.Forms.ComboBox();
            this.grpTapPressure = new CytaDor.Utilities.NumericUpDownGroupBox();
            this.nudTapPressure = new System.Windows.Forms.NumericUpDown();
            this.label3 = new System.Windows.Forms.Label();
            this.btnReadConfiguration = new System.Windows.Forms.Button();
            this.btnGenerateConfiguration = new System.Windows.Forms.Button();
            this.grpUtc = new CytaDor.Utilities.NumericUpDownGroupBox();
            this.nudUtc = new System.Windows.Forms.NumericUpDown();
            this.grp50WDEcoAck = new CytaDor.Utilities.RadioButtonGroupBox();
            this.rbtn50WDEcoAckAuto = new System.Windows.Forms.RadioButton();
            this.rbtn50WDEcoAckDisabled = new System.Windows.Forms.RadioButton();
            this.rbtn50WDEcoAckEnabled = new System.Windows.Forms.RadioButton();
            this.grpReEntryLowCylinder = new CytaDor.Utilities.NumericUpDownGroupBox();
            this.nudReEntryLowCylinder = new System.Windows.Forms.NumericUpDown();
            this.label5 = new System.Windows.Forms.Label();
            this.grpRapidDeployment = new CytaDor.Utilities.RadioButtonGroupBox();
            this.rbtnRapidDeploymentDisabled = new System.Windows.Forms.RadioButton();
            this.rbtnRapidDeploymentEnabled = new System.Windows.Forms.RadioButton();
            this.grpRapidDeploymentString = new CytaDor.Utilities.TextBoxGroupBox();
            this.tbRapidDeploymentString = new System.Windows.Forms.TextBox();
            this.grp50WD = new System.Windows.Forms.GroupBox();
            this.grpAlertEnabled = new System.Windows.Forms.GroupBox();
            this.checkAlertEnabled = new System.Windows.Forms.CheckBox();
            this.grpEcoAck = new CytaDor.Utilities.RadioButtonGroupBox();
            this.rbtnEcoAckDisabled = new System.Windows.Forms.RadioButton();
            this.rbtnEcoAckEnabled = new System.Windows.Forms.RadioButton();
            this.grpDeviceName.SuspendLayout();
            this.serialNrGrpBox.SuspendLayout();
            this.grpTapStatic.SuspendLayout();
            this.hardwareRevisionGrpBox.SuspendLayout();
            this.grpTapStr.SuspendLayout();
            this.grpSafetyMargin.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudSafetyMargin)).BeginInit();
            this.grpLowCylinder.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudLowCylinder)).BeginInit();
            this.grpLowPressure.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudLowPressure)).BeginInit();
            this.grpConsumptionLtrMin.SuspendLayout();
            this.grpCylinderVolume.SuspendLayout();
            this.grpTapPressure.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudTapPressure)).BeginInit();
            this.grpUtc.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudUtc)).BeginInit();
            this.grp50WDEcoAck.SuspendLayout();
            this.grpReEntryLowCylinder.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudReEntryLowCylinder)).BeginInit();
            this.grpRapidDeployment.SuspendLayout();
            this.grpRapidDeploymentString.SuspendLayout();
            this.grp50WD.SuspendLayout();
            this.grpAlertEnabled.SuspendLayout();
            this.grpEcoAck.SuspendLayout();
            this.SuspendLayout();
            // 
            // grpDeviceName
            // 
            this.grpDeviceName.Controls.Add(this.tb_deviceName);
            this.grpDeviceName.Enabled = false;
            this.grpDeviceName.Location = new System.Drawing.Point(478, 17);
            this.grpDeviceName.Name = "grpDeviceName";
            this.grpDeviceName.SelectedValue = null;
            this.grpDeviceName.Size = new System.Drawing.Size(162, 51);
            this.grpDeviceName.TabIndex = 23;
            this.grpDeviceName.TabStop = false;
            this.grpDeviceName.Text = "Device name";
            // 
            // tb_deviceName
            // 
            this.tb_deviceName.Location = new System.Drawing.Point(6, 19);
            this.tb_deviceName.Name = "tb_deviceName";
            this.tb_deviceName.Size = new System.Drawing.Size(150, 20);
            this.tb_deviceName.TabIndex = 0;
            // 
            // serialNrGrpBox
            // 
            this.serialNrGrpBox.Controls.Add(this.tb_serialNr3);
            this.serialNrGrpBox.Controls.Add(this.tb_serialNr2);
            this.serialNrGrpBox.Controls.Add(this.tb_serialNr1);
            this.serialNrGrpBox.Controls.Add(this.tb_serialNr0);
            this.serialNrGrpBox.Enabled = false;
            this.serialNrGrpBox.Location = new System.Drawing.Point(478, 74);
            this.serialNrGrpBox.Name = "serialNrGrpBox";
            this.serialNrGrpBox.Size = new System.Drawing.Size(162, 59);
            this.serialNrGrpBox.TabIndex = 24;
            this.serialNrGrpBox.TabStop = false;
            this.serialNrGrpBox.Text = "Serial number";
            // 
            // tb_serialNr3
            // 
            this.tb_serialNr3.Location = new System.Drawing.Point(6, 19);
            this.tb_serialNr3.MaxLength = 2;
            this.tb_serialNr3.Name = "tb_serialNr3";
            this.tb_serialNr3.Size = new System.Drawing.Size(30, 24);
            this.tb_serialNr3.TabIndex = 4;
            this.tb_serialNr3.Text = "";
            // 
            // tb_serialNr2
            // 
            this.tb_serialNr2.Location = new System.Drawing.Point(44, 19);
            this.tb_serialNr2.MaxLength = 2;
            this.tb_serialNr2.Name = "tb_serialNr2";
            this.tb_serialNr2.Size = new System.Drawing.Size(30, 24);
            this.tb_serialNr2.TabIndex = 5;
            this.tb_serialNr2.Text = "";
            // 
            // tb_serialNr1
            // 
            this.tb_serialNr1.Location = new System.Drawing.Point(81, 19);
            this.tb_serialNr1.MaxLength = 2;
            this.tb_serialNr1.Name = "tb_serialNr1";
            this.tb_serialNr1.Size = new System.Drawing.Size(30, 24);
            this.tb_serialNr1.TabIndex = 6;
            this.tb_serialNr1.Text = "";
            // 
            // tb_serialNr0
            // 
            this.tb_serialNr0.Location = new System.Drawing.Point(118, 19);
            this.tb_serialNr0.MaxLength = 2;
            this.tb_serialNr0.Name = "tb_serialNr0";
            this.tb_serialNr0.Size = new System.Drawing.Size(30, 24);
            this.tb_serialNr0.TabIndex = 7;
            this.tb_serialNr0.Text = "";
            // 
            // btnSendConfiguration
            // 
            this.btnSendConfiguration.Enabled = false;
            this.btnSendConfiguration.Location = new System.Drawing.Point(478, 310);
            this.btnSendConfiguration.Name = "btnSendConfiguration";
            this.btnSendConfiguration.Size = new System.Drawing.Size(158, 23);
            this.btnSendConfiguration.TabIndex = 25;
            this.btnSendConfiguration.Text = "Send Configuration";
            this.btnSendConfiguration.UseVisualStyleBackColor = true;
            this.btnSendConfiguration.Click += new System.EventHandler(this.btnSendConfiguration_Click);
            // 
            // grpTapStatic
            // 
            this.grpTapStatic.Controls.Add(this.rbtnTapDynamic);
            this.grpTapStatic.Controls.Add(this.rbtnTapStatic);
            this.grpTapStatic.Enabled = false;
            this.grpTapStatic.Location = new System.Drawing.Point(13, 18);
            this.grpTapStatic.Name = "grpTapStatic";
            this.grpTapStatic.Selected = 0;
            this.grpTapStatic.Size = new System.Drawing.Size(162, 99);
            this.grpTapStatic.TabIndex = 26;
            this.grpTapStatic.TabStop = false;
            this.grpTapStatic.Text = "TapStatic";
            // 
            // rbtnTapDynamic
            // 
            this.rbtnTapDynamic.AutoSize = true;
            this.rbtnTapDynamic.Location = new System.Drawing.Point(6, 42);
            this.rbtnTapDynamic.Name = "rbtnTapDynamic";
            this.rbtnTapDynamic.Size = new System.Drawing.Size(66, 17);
            this.rbtnTapDynamic.TabIndex = 5;
            this.rbtnTapDynamic.Text = "Dynamic";
            this.rbtnTapDynamic.UseVisualStyleBackColor = true;
            // 
            // rbtnTapStatic
            // 
            this.rbtnTapStatic.AutoSize = true;
            this.rbtnTapStatic.Checked = true;
            this.rbtnTapStatic.Location = new System.Drawing.Point(6, 19);
            this.rbtnTapStatic.Name = "rbtnTapStatic";
            this.rbtnTapStatic.Size = new System.Drawing.Size(52, 17);
            this.rbtnTapStatic.TabIndex = 4;
            this.rbtnTapStatic.TabStop = true;
            this.rbtnTapStatic.Text = "Static";
            this.rbtnTapStatic.UseVisualStyleBackColor = true;
            // 
            // hardwareRevisionGrpBox
            // 
            this.hardwareRevisionGrpBox.Controls.Add(this.tb_HwRev_5);
            this.hardwareRevisionGrpBox.Controls.Add(this.tb_HwRev_4);
            this.hardwareRevisionGrpBox.Controls.Add(this.tb_HwRev_0);
            this.hardwareRevisionGrpBox.Controls.Add(this.tb_HwRev_1);
            this.hardwareRevisionGrpBox.Controls.Add(this.tb_HwRev_2);
            this.hardwareRevisionGrpBox.Controls.Add(this.tb_HwRev_3);
            this.hardwareRevisionGrpBox.Enabled = false;
            this.hardwareRevisionGrpBox.Location = new System.Drawing.Point(404, 139);
            this.hardwareRevisionGrpBox.Name = "hardwareRevisionGrpBox";
            this.hardwareRevisionGrpBox.Size = new System.Drawing.Size(236, 59);
            this.hardwareRevisionGrpBox.TabIndex = 25;
            this.hardwareRevisionGrpBox.TabStop = false;
            this.hardwareRevisionGrpBox.Text = "HW Revision";
            this.hardwareRevisionGrpBox.Visible = false;
            // 
            // tb_HwRev_5
            // 
            this.tb_HwRev_5.Location = new System.Drawing.Point(190, 19);
            this.tb_HwRev_5.MaxLength = 2;
            this.tb_HwRev_5.Name = "tb_HwRev_5";
            this.tb_HwRev_5.Size = new System.Drawing.Size(30, 24);
            this.tb_HwRev_5.TabIndex = 9;
            this.tb_HwRev_5.Text = "";
            // 
            // tb_HwRev_4
            // 
            this.tb_HwRev_4.Location = new System.Drawing.Point(154, 19);
            this.tb_HwRev_4.MaxLength = 2;
            this.tb_HwRev_4.Name = "tb_HwRev_4";
            this.tb_HwRev_4.Size = new System.Drawing.Size(30, 24);
            this.tb_HwRev_4.TabIndex = 8;
            this.tb_HwRev_4.Text = "";
            // 
            // tb_HwRev_0
            // 
            this.tb_HwRev_0.Location = new System.Drawing.Point(6, 19);
            this.tb_HwRev_0.MaxLength = 2;
            this.tb_HwRev_0.Name = "tb_HwRev_0";
            this.tb_HwRev_0.Size = new System.Drawing.Size(30, 24);
            this.tb_HwRev_0.TabIndex = 4;
            this.tb_HwRev_0.Text = "";
            // 
            // tb_HwRev_1
            // 
            this.tb_HwRev_1.Location = new System.Drawing.Point(44, 19);
            this.tb_HwRev_1.MaxLength = 2;
            this.tb_HwRev_1.Name = "tb_HwRev_1";
            this.tb_HwRev_1.Size = new System.Drawing.Size(30, 24);
            this.tb_HwRev_1.TabIndex = 5;
            this.tb_HwRev_1.Text = "";
            // 
            // tb_HwRev_2
            // 
            this.tb_HwRev_2.Location = new System.Drawing.Point(81, 19);
            this.tb_HwRev_2.MaxLength = 2;
            this.tb_HwRev_2.Name = "tb_HwRev_2";
            this.tb_HwRev_2.Size = new System.Drawing.Size(30, 24);
            this.tb_HwRev_2.TabIndex = 6;
            this.tb_HwRev_2.Text = "";
            // 
            // tb_HwRev_3
            // 
            this.tb_HwRev_3.Location = new System.Drawing.Point(118, 19);
            this.tb_HwRev_3.MaxLength = 2;
            this.tb_HwRev_3.Name = "tb_HwRev_3";
            this.tb_HwRev_3.Size = new System.Drawing.Size(30, 24);
            this.tb_HwRev_3.TabIndex = 7;
            this.tb_HwRev_3.Text = "";
            // 
            // grpTapStr
            // 
            this.grpTapStr.Controls.Add(this.rbtnTapStrTRP);
            this.grpTapStr.Controls.Add(this.rbtnTapStrTAP);
            this.grpTapStr.Controls.Add(this.rbtnTapStrETAP);
            this.grpTapStr.Enabled = false;
            this.grpTapStr.Location = new System.Drawing.Point(181, 18);
            this.grpTapStr.Name = "grpTapStr";
            this.grpTapStr.Selected = 0;
            this.grpTapStr.Size = new System.Drawing.Size(162, 99);
            this.grpTapStr.TabIndex = 27;
            this.grpTapStr.TabStop = false;
            this.grpTapStr.Text = "TapStr";
            // 
            // rbtnTapStrTRP
            // 
            this.rbtnTapStrTRP.AutoSize = true;
            this.rbtnTapStrTRP.Location = new System.Drawing.Point(6, 65);
            this.rbtnTapStrTRP.Name = "rbtnTapStrTRP";
            this.rbtnTapStrTRP.Size = new System.Drawing.Size(47, 17);
            this.rbtnTapStrTRP.TabIndex = 6;
            this.rbtnTapStrTRP.Text = "TRP";
            this.rbtnTapStrTRP.UseVisualStyleBackColor = true;
            // 
            // rbtnTapStrTAP
            // 
            this.rbtnTapStrTAP.AutoSize = true;
            this.rbtnTapStrTAP.Location = new System.Drawing.Point(6, 42);
            this.rbtnTapStrTAP.Name = "rbtnTapStrTAP";
            this.rbtnTapStrTAP.Size = new System.Drawing.Size(46, 17);
            this.rbtnTapStrTAP.TabIndex = 5;
            this.rbtnTapStrTAP.Text = "TAP";
            this.rbtnTapStrTAP.UseVisualStyleBackColor = true;
            // 
            // rbtnTapStrETAP
            // 
            this.rbtnTapStrETAP.AutoSize = true;
            this.rbtnTapStrETAP.Checked = true;
            this.rbtnTapStrETAP.Location = new System.Drawing.Point(6, 19);
            this.rbtnTapStrETAP.Name = "rbtnTapStrETAP";
            this.rbtnTapStrETAP.Size = new System.Drawing.Size(53, 17);
            this.rbtnTapStrETAP.TabIndex = 4;
            this.rbtnTapStrETAP.TabStop = true;
            this.rbtnTapStrETAP.Text = "ETAP";
            this.rbtnTapStrETAP.UseVisualStyleBackColor = true;
            // 
            // grpSafetyMargin
            // 
            this.grpSafetyMargin.Controls.Add(this.nudSafetyMargin);
            this.grpSafetyMargin.Controls.Add(this.lblSafetyMarginUnit);
            this.grpSafetyMargin.Enabled = false;
            this.grpSafetyMargin.Location = new System.Drawing.Point(181, 123);
            this.grpSafetyMargin.Name = "grpSafetyMargin";
            this.grpSafetyMargin.SelectedValue = new decimal(new int[] { 0, 0, 0, 0 });
            this.grpSafetyMargin.Size = new System.Drawing.Size(162, 43);
            this.grpSafetyMargin.TabIndex = 29;
            this.grpSafetyMargin.TabStop = false;
            this.grpSafetyMargin.Text = "SafetyMargin";
            // 
            // nudSafetyMargin
            // 
            this.nudSafetyMargin.Enabled = false;
            this.nudSafetyMargin.Location = new System.Drawing.Point(7, 18);
            this.nudSafetyMargin.Maximum = new decimal(new int[] { 300, 0, 0, 0 });
            this.nudSafetyMargin.Name = "nudSafetyMargin";
            this.nudSafetyMargin.Size = new System.Drawing.Size(74, 20);
            this.nudSafetyMargin.TabIndex = 2;
            // 
            // lblSafetyMarginUnit
            // 
            this.lblSafetyMarginUnit.AutoSize = true;
            this.lblSafetyMarginUnit.Location = new System.Drawing.Point(87, 23);
            this.lblSafetyMarginUnit.Name = "lblSafetyMarginUnit";
            this.lblSafetyMarginUnit.Size = new System.Drawing.Size(23, 13);
            this.lblSafetyMarginUnit.TabIndex = 1;
            this.lblSafetyMarginUnit.Text = "Bar";
            // 
            // grpLowCylinder
            // 
            this.grpLowCylinder.Controls.Add(this.nudLowCylinder);
            this.grpLowCylinder.Controls.Add(this.label1);
            this.grpLowCylinder.Enabled = false;
            this.grpLowCylinder.Location = new System.Drawing.Point(13, 172);
            this.grpLowCylinder.Name = "grpLowCylinder";
            this.grpLowCylinder.SelectedValue = new decimal(new int[] { 0, 0, 0, 0 });
            this.grpLowCylinder.Size = new System.Drawing.Size(162, 43);
            this.grpLowCylinder.TabIndex = 30;
            this.grpLowCylinder.TabStop = false;
            this.grpLowCylinder.Text = "LowCylinder";
            // 
            // nudLowCylinder
            // 
            this.nudLowCylinder.Enabled = false;
            this.nudLowCylinder.Location = new System.Drawing.Point(7, 18);
            this.nudLowCylinder.Maximum = new decimal(new int[] { 300, 0, 0, 0 });
            this.nudLowCylinder.Name = "nudLowCylinder";
            this.nudLowCylinder.Size = new System.Drawing.Size(74, 20);
            this.nudLowCylinder.TabIndex = 2;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(87, 22);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(23, 13);
            this.label1.TabIndex = 1;
            this.label1.Text = "Bar";
            // 
            // grpLowPressure
            // 
            this.grpLowPressure.Controls.Add(this.nudLowPressure);
            this.grpLowPressure.Controls.Add(this.label2);
            this.grpLowPressure.Enabled = false;
            this.grpLowPressure.Location = new System.Drawing.Point(181, 172);
            this.grpLowPressure.Name = "grpLowPressure";
            this.grpLowPressure.SelectedValue = new decimal(new int[] { 0, 0, 0, 0 });
            this.grpLowPressure.Size = new System.Drawing.Size(162, 43);
            this.grpLowPressure.TabIndex = 30;
            this.grpLowPressure.TabStop = false;
            this.grpLowPressure.Text = "LowPressure";
            // 
            // nudLowPressure
            // 
            this.nudLowPressure.Enabled = false;
            this.nudLowPressure.Location = new System.Drawing.Point(7, 19);
            this.nudLowPressure.Maximum = new decimal(new int[] { 300, 0, 0, 0 });
            this.nudLowPressure.Name = "nudLowPressure";
            this.nudLowPressure.Size = new System.Drawing.Size(74, 20);
            this.nudLowPressure.TabIndex = 2;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(87, 23);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(23, 13);
            this.label2.TabIndex = 1;
            this.label2.Text = "Bar";
            // 
            // grpConsumptionLtrMin
            // 
            this.grpConsumptionLtrMin.Controls.Add(this.cmbConsupmtionLtrMin);
            this.grpConsumptionLtrMin.Enabled = false;
            this.grpConsumptionLtrMin.Location = new System.Drawing.Point(13, 221);
            this.grpConsumptionLtrMin.Name = "grpConsumptionLtrMin";
            this.grpConsumptionLtrMin.SelectedValue = null;
            this.grpConsumptionLtrMin.Size = new System.Drawing.Size(162, 43);
            this.grpConsumptionLtrMin.TabIndex = 29;
            this.grpConsumptionLtrMin.TabStop = false;
            this.grpConsumptionLtrMin.Text = "ConsumptionLtrMin";
            // 
            // cmbConsupmtionLtrMin
            // 
            this.cmbConsupmtionLtrMin.Enabled = false;
            this.cmbConsupmtionLtrMin.FormattingEnabled = true;
            this.cmbConsupmtionLtrMin.Location = new System.Drawing.Point(6, 17);
            this.cmbConsupmtionLtrMin.Name = "cmbConsupmtionLtrMin";
            this.cmbConsupmtionLtrMin.Size = new System.Drawing.Size(78, 21);
            this.cmbConsupmtionLtrMin.TabIndex = 0;
            // 
            // grpCylinderVolume
            // 
            this.grpCylinderVolume.Controls.Add(this.cmbCylinderVolume);
            this.grpCylinderVolume.Location = new System.Drawing.Point(13, 123);
            this.grpCylinderVolume.Name = "grpCylinderVolume";
            this.grpCylinderVolume.SelectedValue = null;
            this.grpCylinderVolume.Size = new System.Drawing.Size(162, 43);
            this.grpCylinderVolume.TabIndex = 31;
            this.grpCylinderVolume.TabStop = false;
            this.grpCylinderVolume.Text = "CylinderVolume";
            // 
            // cmbCylinderVolume
            // 
            this.cmbCylinderVolume.FormattingEnabled = true;
            this.cmbCylinderVolume.Location = new System.Drawing.Point(6, 17);
            this.cmbCylinderVolume.Name = "cmbCylinderVolume";
            this.cmbCylinderVolume.Size = new System.Drawing.Size(78, 21);
            this.cmbCylinderVolume.TabIndex = 0;
            // 
            // grpTapPressure
            // 
            this.grpTapPressure.Controls.Add(this.nudTapPressure);
            this.grpTapPressure.Controls.Add(this.label3);
            this.grpTapPressure.Enabled = false;
            this.grpTapPressure.Location = new System.Drawing.Point(181, 221);
            this.grpTapPressure.Name = "grpTapPressure";
            this.grpTapPressure.SelectedValue = new decimal(new int[] { 0, 0, 0, 0 });
            this.grpTapPressure.Size = new System.Drawing.Size(162, 43);
            this.grpTapPressure.TabIndex = 30;
            this.grpTapPressure.TabStop = false;
            this.grpTapPressure.Text = "TapPressure";
            // 
            // nudTapPressure
            // 
            this.nudTapPressure.Enabled = false;
            this.nudTapPressure.Location = new System.Drawing.Point(7, 17);
            this.nudTapPressure.Maximum = new decimal(new int[] { 300, 0, 0, 0 });
            this.nudTapPressure.Name = "nudTapPressure";
            this.nudTapPressure.Size = new System.Drawing.Size(74, 20);
            this.nudTapPressure.TabIndex = 2;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(87, 21);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(23, 13);
            this.label3.TabIndex = 1;
            this.label3.Text = "Bar";
            // 
            // btnReadConfiguration
            // 
            this.btnReadConfiguration.Enabled = false;
            this.btnReadConfiguration.Location = new System.Drawing.Point(478, 281);
            this.btnReadConfiguration.Name = "btnReadConfiguration";
            this.btnReadConfiguration.Size = new System.Drawing.Size(158, 23);
            this.btnReadConfiguration.TabIndex = 32;
            this.btnReadConfiguration.Text = "Read Configuration";
            this.btnReadConfiguration.UseVisualStyleBackColor = true;
            this.btnReadConfiguration.Click += new System.EventHandler(this.btnReadConfiguration_Click);
            // 
            // btnGenerateConfiguration
            // 
            this.btnGenerateConfiguration.Enabled = false;
            this.btnGenerateConfiguration.Location = new System.Drawing.Point(478, 339);
            this.btnGenerateConfiguration.Name = "btnGenerateConfiguration";
            this.btnGenerateConfiguration.Size = new System.Drawing.Size(158, 23);
            this.btnGenerateConfiguration.TabIndex = 33;
            this.btnGenerateConfiguration.Text = "Generate Configuration File";
            this.btnGenerateConfiguration.UseVisualStyleBackColor = true;
            this.btnGenerateConfiguration.Click += new System.EventHandler(this.btnGenerateConfiguration_Click);
            // 
            // grpUtc
            // 
            this.grpUtc.Controls.Add(this.nudUtc);
            this.grpUtc.Enabled = false;
            this.grpUtc.Location = new System.Drawing.Point(13, 339);
            this.grpUtc.Name = "grpUtc";
            this.grpUtc.SelectedValue = new decimal(new int[] { 0, 0, 0, 0 });
            this.grpUtc.Size = new System.Drawing.Size(162, 43);
            this.grpUtc.TabIndex = 31;
            this.grpUtc.TabStop = false;
            this.grpUtc.Text = "Utc";
            // 
            // nudUtc
            // 
            this.nudUtc.Enabled = false;
            this.nudUtc.Location = new System.Drawing.Point(7, 17);
            this.nudUtc.Maximum = new decimal(new int[] { 12, 0, 0, 0 });
            this.nudUtc.Minimum = new decimal(new int[] { 12, 0, 0, -2147483648 });
            this.nudUtc.Name = "nudUtc";
            this.nudUtc.Size = new System.Drawing.Size(74, 20);
            this.nudUtc.TabIndex = 2;
            // 
            // grp50WDEcoAck
            // 
            this.grp50WDEcoAck.Controls.Add(this.rbtn50WDEcoAckAuto);
            this.grp50WDEcoAck.Controls.Add(this.rbtn50WDEcoAckDisabled);
            this.grp50WDEcoAck.Controls.Add(this.rbtn50WDEcoAckEnabled);
            this.grp50WDEcoAck.Enabled = false;
            this.grp50WDEcoAck.Location = new System.Drawing.Point(7, 19);
            this.grp50WDEcoAck.Name = "grp50WDEcoAck";
            this.grp50WDEcoAck.Selected = 0;
            this.grp50WDEcoAck.Size = new System.Drawing.Size(149, 99);
            this.grp50WDEcoAck.TabIndex = 28;
            this.grp50WDEcoAck.TabStop = false;
            this.grp50WDEcoAck.Text = "EcoAck";
            // 
            // rbtn50WDEcoAckAuto
            // 
            this.rbtn50WDEcoAckAuto.AutoSize = true;
            this.rbtn50WDEcoAckAuto.Location = new System.Drawing.Point(7, 73);
            this.rbtn50WDEcoAckAuto.Name = "rbtn50WDEcoAckAuto";
            this.rbtn50WDEcoAckAuto.Size = new System.Drawing.Size(47, 17);
            this.rbtn50WDEcoAckAuto.TabIndex = 6;
            this.rbtn50WDEcoAckAuto.Text = "Auto";
            this.rbtn50WDEcoAckAuto.UseVisualStyleBackColor = true;
            // 
            // rbtn50WDEcoAckDisabled
            // 
            this.rbtn50WDEcoAckDisabled.AutoSize = true;
            this.rbtn50WDEcoAckDisabled.Location = new System.Drawing.Point(6, 50);
            this.rbtn50WDEcoAckDisabled.Name = "rbtn50WDEcoAckDisabled";
            this.rbtn50WDEcoAckDisabled.Size = new System.Drawing.Size(39, 17);
            this.rbtn50WDEcoAckDisabled.TabIndex = 5;
            this.rbtn50WDEcoAckDisabled.Text = "Off";
            this.rbtn50WDEcoAckDisabled.UseVisualStyleBackColor = true;
            // 
            // rbtn50WDEcoAckEnabled
            // 
            this.rbtn50WDEcoAckEnabled.AutoSize = true;
            this.rbtn50WDEcoAckEnabled.Checked = true;
            this.rbtn50WDEcoAckEnabled.Location = new System.Drawing.Point(6, 27);
            this.rbtn50WDEcoAckEnabled.Name = "rbtn50WDEcoAckEnabled";
            this.rbtn50WDEcoAckEnabled.Size = new System.Drawing.Size(39, 17);
            this.rbtn50WDEcoAckEnabled.TabIndex = 4;
            this.rbtn50WDEcoAckEnabled.TabStop = true;
            this.rbtn50WDEcoAckEnabled.Text = "On";
            this.rbtn50WDEcoAckEnabled.UseVisualStyleBackColor = true;
            // 
            // grpReEntryLowCylinder
            // 
            this.grpReEntryLowCylinder.Controls.Add(this.nudReEntryLowCylinder);
            this.grpReEntryLowCylinder.Controls.Add(this.label5);
            this.grpReEntryLowCylinder.Enabled = false;
            this.grpReEntryLowCylinder.Location = new System.Drawing.Point(13, 383);
            this.grpReEntryLowCylinder.Name = "grpReEntryLowCylinder";
            this.grpReEntryLowCylinder.SelectedValue = new decimal(new int[] { 0, 0, 0, 0 });
            this.grpReEntryLowCylinder.Size = new System.Drawing.Size(162, 43);
            this.grpReEntryLowCylinder.TabIndex = 31;
            this.grpReEntryLowCylinder.TabStop = false;
            this.grpReEntryLowCylinder.Text = "ReEntryLowCylinder";
            // 
            // nudReEntryLowCylinder
            // 
            this.nudReEntryLowCylinder.Enabled = false;
            this.nudReEntryLowCylinder.Location = new System.Drawing.Point(7, 18);
            this.nudReEntryLowCylinder.Maximum = new decimal(new int[] { 300, 0, 0, 0 });
            this.nudReEntryLowCylinder.Name = "nudReEntryLowCylinder";
            this.nudReEntryLowCylinder.Size = new System.Drawing.Size(74, 20);
            this.nudReEntryLowCylinder.TabIndex = 2;
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(87, 22);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(23, 13);
            this.label5.TabIndex = 1;
            this.label5.Text = "Bar";
            // 
            // grpRapidDeployment
            // 
            this.grpRapidDeployment.Controls.Add(this.rbtnRapidDeploymentDisabled);
            this.grpRapidDeployment.Controls.Add(this.rbtnRapidDeploymentEnabled);
            this.grpRapidDeployment.Enabled = false;
            this.grpRapidDeployment.Location = new System.Drawing.Point(13, 432);
            this.grpRapidDeployment.Name = "grpRapidDeployment";
            this.grpRapidDeployment.Selected = 0;
            this.grpRapidDeployment.Size = new System.Drawing.Size(162, 66);
            this.grpRapidDeployment.TabIndex = 28;
            this.grpRapidDeployment.TabStop = false;
            this.grpRapidDeployment.Text = "RapidDeployment";
            // 
            // rbtnRapidDeploymentDisabled
            // 
            this.rbtnRapidDeploymentDisabled.AutoSize = true;
            this.rbtnRapidDeploymentDisabled.Location = new System.Drawing.Point(6, 42);
            this.rbtnRapidDeploymentDisabled.Name = "rbtnRapidDeploymentDisabled";
            this.rbtnRapidDeploymentDisabled.Size = new System.Drawing.Size(39, 17);
            this.rbtnRapidDeploymentDisabled.TabIndex = 5;
            this.rbtnRapidDeploymentDisabled.Text = "Off";
            this.rbtnRapidDeploymentDisabled.UseVisualStyleBackColor = true;
            // 
            // rbtnRapidDeploymentEnabled
            // 
            this.rbtnRapidDeploymentEnabled.AutoSize = true;
            this.rbtnRapidDeploymentEnabled.Checked = true;
            this.rbtnRapidDeploymentEnabled.Location = new System.Drawing.Point(6, 19);
            this.rbtnRapidDeploymentEnabled.Name = "rbtnRapidDeploymentEnabled";
            this.rbtnRapidDeploymentEnabled.Size = new System.Drawing.Size(39, 17);
            this.rbtnRapidDeploymentEnabled.TabIndex = 4;
            this.rbtnRapidDeploymentEnabled.TabStop = true;
            this.rbtnRapidDeploymentEnabled.Text = "On";
            this.rbtnRapidDeploymentEnabled.UseVisualStyleBackColor = true;
            // 
            // grpRapidDeploymentString
            // 
            this.grpRapidDeploymentString.Controls.Add(this.tbRapidDeploymentString);
            this.grpRapidDeploymentString.Enabled = false;
            this.grpRapidDeploymentString.Location = new System.Drawing.Point(181, 432);
            this.grpRapidDeploymentString.Name = "grpRapidDeploymentString";
            this.grpRapidDeploymentString.SelectedValue = null;
            this.grpRapidDeploymentString.Size = new System.Drawing.Size(162, 51);
            this.grpRapidDeploymentString.TabIndex = 24;
            this.grpRapidDeploymentString.TabStop = false;
            this.grpRapidDeploymentString.Text = "RapidDeploymentString";
            // 
            // tbRapidDeploymentString
            // 
            this.tbRapidDeploymentString.Location = new System.Drawing.Point(6, 19);
            this.tbRapidDeploymentString.MaxLength = 10;
            this.tbRapidDeploymentString.Name = "tbRapidDeploymentString";
            this.tbRapidDeploymentString.Size = new System.Drawing.Size(150, 20);
            this.tbRapidDeploymentString.TabIndex = 0;
            // 
            // grp50WD
            // 
            this.grp50WD.Controls.Add(this.grpAlertEnabled);
            this.grp50WD.Controls.Add(this.grp50WDEcoAck);
            this.grp50WD.Location = new System.Drawing.Point(181, 270);
            this.grp50WD.Name = "grp50WD";
            this.grp50WD.Size = new System.Drawing.Size(162, 161);
            this.grp50WD.TabIndex = 34;
            this.grp50WD.TabStop = false;
            this.grp50WD.Text = "50% WD";
            // 
            // grpAlertEnabled
            // 
            this.grpAlertEnabled.Controls.Add(this.checkAlertEnabled);
            this.grpAlertEnabled.Location = new System.Drawing.Point(6, 124);
            this.grpAlertEnabled.Name = "grpAlertEnabled";
            this.grpAlertEnabled.Size = new System.Drawing.Size(150, 30);
            this.grpAlertEnabled.TabIndex = 35;
            this.grpAlertEnabled.TabStop = false;
            // 
            // checkAlertEnabled
            // 
            this.checkAlertEnabled.AutoSize = true;
            this.checkAlertEnabled.Location = new System.Drawing.Point(40, 10);
            this.checkAlertEnabled.Name = "checkAlertEnabled";
            this.checkAlertEnabled.Size = new System.Drawing.Size(61, 17);
            this.checkAlertEnabled.TabIndex = 29;
            this.checkAlertEnabled.Text = "ALERT";
            this.checkAlertEnabled.UseVisualStyleBackColor = true;
            // 
            // grpEcoAck
            // 
            this.grpEcoAck.Controls.Add(this.rbtnEcoAckDisabled);
            this.grpEcoAck.Controls.Add(this.rbtnEcoAckEnabled);
            this.grpEcoAck.Enabled = false;
            this.grpEcoAck.Location = new System.Drawing.Point(13, 270);
            this.grpEcoAck.Name = "grpEcoAck";
            this.grpEcoAck.Selected = 0;
            this.grpEcoAck.Size = new System.Drawing.Size(162, 66);
            this.grpEcoAck.TabIndex = 28;
            this.grpEcoAck.TabStop = false;
            this.grpEcoAck.Text = "EcoAckOnFFWDraw";
            // 
            // rbtnEcoAckDisabled
            // 
            this.rbtnEcoAckDisabled.AutoSize = true;
            this.rbtnEcoAckDisabled.Location = new System.Drawing.Point(6, 42);
            this.rbtnEcoAckDisabled.Name = "rbtnEcoAckDisabled";
            this.rbtnEcoAckDisabled.Size = new System.Drawing.Size(39, 17);
            this.rbtnEcoAckDisabled.TabIndex = 5;
            this.rbtnEcoAckDisabled.Text = "Off";
            this.rbtnEcoAckDisabled.UseVisualStyleBackColor = true;
            // 
            // rbtnEcoAckEnabled
            // 
            this.rbtnEcoAckEnabled.AutoSize = true;
            this.rbtnEcoAckEnabled.Checked = true;
            this.rbtnEcoAckEnabled.Location = new System.Drawing.Point(6, 19);
            this.rbtnEcoAckEnabled.Name = "rbtnEcoAckEnabled";
            this.rbtnEcoAckEnabled.Size = new System.Drawing.Size(39, 17);
            this.rbtnEcoAckEnabled.TabIndex = 4;
            this.rbtnEcoAckEnabled.TabStop = true;
            this.rbtnEcoAckEnabled.Text = "On";
            this.rbtnEcoAckEnabled.UseVisualStyleBackColor = true;
            // 
            // EcbSettings
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.grpEcoAck);
            this.Controls.Add(this.grp50WD);
            this.Controls.Add(this.grpRapidDeploymentString);
            this.Controls.Add(this.grpRapidDeployment);
            this.Controls.Add(this.grpReEntryLowCylinder);
            this.Controls.Add(this.grpUtc);
            this.Controls.Add(this.btnGenerateConfiguration);
            this.Controls.Add(this.btnReadConfiguration);
            this.Controls.Add(this.grpTapPressure);
            this.Controls.Add(this.grpCylinderVolume);
            this.Controls.Add(this.grpConsumptionLtrMin);
            this.Controls.Add(this.grpLowPressure);
            this.Controls.Add(this.grpLowCylinder);
            this.Controls.Add(this.grpSafetyMargin);
            this.Controls.Add(this.grpTapStr);
            this.Controls.Add(this.hardwareRevisionGrpBox);
            this.Controls.Add(this.grpTapStatic);
            this.Controls.Add(this.btnSendConfiguration);
            this.Controls.Add(this.serialNrGrpBox);
            this.Controls.Add(this.grpDeviceName);
            this.Name = "EcbSettings";
            this.Size = new System.Drawing.Size(728, 577);
            this.grpDeviceName.ResumeLayout(false);
            this.grpDeviceName.PerformLayout();
            this.serialNrGrpBox.ResumeLayout(false);
            this.grpTapStatic.ResumeLayout(false);
            this.grpTapStatic.PerformLayout();
            this.hardwareRevisionGrpBox.ResumeLayout(false);
            this.grpTapStr.ResumeLayout(false);
            this.grpTapStr.PerformLayout();
            this.grpSafetyMargin.ResumeLayout(false);
            this.grpSafetyMargin.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudSafetyMargin)).EndInit();
            this.grpLowCylinder.ResumeLayout(false);
            this.grpLowCylinder.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudLowCylinder)).EndInit();
            this.grpLowPressure.ResumeLayout(false);
            this.grpLowPressure.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudLowPressure)).EndInit();
            this.grpConsumptionLtrMin.ResumeLayout(false);
            this.grpCylinderVolume.ResumeLayout(false);
            this.grpTapPressure.ResumeLayout(false);
            this.grpTapPressure.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudTapPressure)).EndInit();
            this.grpUtc.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.nudUtc)).EndInit();
            this.grp50WDEcoAck.ResumeLayout(false);
            this.grp50WDEcoAck.PerformLayout();
            this.grpReEntryLowCylinder.ResumeLayout(false);
            this.grpReEntryLowCylinder.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudReEntryLowCylinder)).EndInit();
            this.grpRapidDeployment.ResumeLayout(false);
            this.grpRapidDeployment.PerformLayout();
            this.grpRapidDeploymentString.ResumeLayout(false);
            this.grpRapidDeploymentString.PerformLayout();
            this.grp50WD.ResumeLayout(false);
            this.grpAlertEnabled.ResumeLayout(false);
            this.grpAlertEnabled.PerformLayout();
            this.grpEcoAck.ResumeLayout(false);
            this.grpEcoAck.PerformLayout();
            this.ResumeLayout(false);

        }

        private CytaDor.Utilities.TextBoxGroupBox grpDeviceName;
        private System.Windows.Forms.TextBox tb_deviceName;
        private System.Windows.Forms.GroupBox serialNrGrpBox;
        private System.Windows.Forms.RichTextBox tb_serialNr3;
        private System.Windows.Forms.RichTextBox tb_serialNr2;
        private System.Windows.Forms.RichTextBox tb_serialNr1;
        private System.Windows.Forms.RichTextBox tb_serialNr0;
        private System.Windows.Forms.Button btnSendConfiguration;
        private CytaDor.Utilities.RadioButtonGroupBox grpTapStatic;
        private System.Windows.Forms.RadioButton rbtnTapDynamic;
        private System.Windows.Forms.RadioButton rbtnTapStatic;
        private System.Windows.Forms.GroupBox hardwareRevisionGrpBox;
        private System.Windows.Forms.RichTextBox tb_HwRev_5;
        private System.Windows.Forms.RichTextBox tb_HwRev_4;
        private System.Windows.Forms.RichTextBox tb_HwRev_0;
        private System.Windows.Forms.RichTextBox tb_HwRev_1;
        private System.Windows.Forms.RichTextBox tb_HwRev_2;
        private System.Windows.Forms.RichTextBox tb_HwRev_3;
        private CytaDor.Utilities.RadioButtonGroupBox grpTapStr;
        private System.Windows.Forms.RadioButton rbtnTapStrTRP;
        private System.Windows.Forms.RadioButton rbtnTapStrTAP;
        private System.Windows.Forms.RadioButton rbtnTapStrETAP;
        private CytaDor.Utilities.NumericUpDownGroupBox grpSafetyMargin;
        private System.Windows.Forms.Label lblSafetyMarginUnit;
        private System.Windows.Forms.NumericUpDown nudSafetyMargin;
        private CytaDor.Utilities.NumericUpDownGroupBox grpLowCylinder;
        private System.Windows.Forms.NumericUpDown nudLowCylinder;
        private System.Windows.Forms.Label label1;
        private CytaDor.Utilities.NumericUpDownGroupBox grpLowPressure;
        private System.Windows.Forms.NumericUpDown nudLowPressure;
        private System.Windows.Forms.Label label2;
        private CytaDor.Utilities.ComboBoxGroupBox grpConsumptionLtrMin;
        private System.Windows.Forms.ComboBox cmbConsupmtionLtrMin;
        private CytaDor.Utilities.ComboBoxGroupBox grpCylinderVolume;
        private System.Windows.Forms.ComboBox cmbCylinderVolume;
        private CytaDor.Utilities.NumericUpDownGroupBox grpTapPressure;
        private System.Windows.Forms.NumericUpDown nudTapPressure;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Button btnReadConfiguration;
        private System.Windows.Forms.Button btnGenerateConfiguration;
        private CytaDor.Utilities.NumericUpDownGroupBox grpUtc;
        private System.Windows.Forms.NumericUpDown nudUtc;
        private CytaDor.Utilities.RadioButtonGroupBox grp50WDEcoAck;
        private System.Windows.Forms.RadioButton rbtn50WDEcoAckDisabled;
        private System.Windows.Forms.RadioButton rbtn50WDEcoAckEnabled;
        private CytaDor.Utilities.NumericUpDownGroupBox grpReEntryLowCylinder;
        private System.Windows.Forms.NumericUpDown nudReEntryLowCylinder;
        private System.Windows.Forms.Label label5;
        private CytaDor.Utilities.RadioButtonGroupBox grpRapidDeployment;
        private System.Windows.Forms.RadioButton rbtnRapidDeploymentDisabled;
        private System.Windows.Forms.RadioButton rbtnRapidDeploymentEnabled;
        private CytaDor.Utilities.TextBoxGroupBox grpRapidDeploymentString;
        private System.Windows.Forms.TextBox tbRapidDeploymentString;
        private System.Windows.Forms.RadioButton rbtn50WDEcoAckAuto;
        private System.Windows.Forms.GroupBox grp50WD;
        private System.Windows.Forms.CheckBox checkAlertEnabled;
        private System.Windows.Forms.GroupBox grpAlertEnabled;
        private CytaDor.Utilities.RadioButtonGroupBox grpEcoAck;
        private System.Windows.Forms.RadioButton rbtnEcoAckDisabled;
        private System.Windows.Forms.RadioButton rbtnEcoAckEnabled;
    }
}
