namespace CytaDor.Forms
{
    partial class UpdateSpirocom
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
            this.grpbSoftwareUpdate = new System.Windows.Forms.GroupBox();
            this.txtSoftwareUpdate = new System.Windows.Forms.TextBox();
            this.btnBrowseSoftware = new System.Windows.Forms.Button();
            this.lblSoftwareUpdate = new System.Windows.Forms.Label();
            this.btnUpdateSoftware = new System.Windows.Forms.Button();
            this.grpbVoiceUpdate = new System.Windows.Forms.GroupBox();
            this.lblVoiceUpdate = new System.Windows.Forms.Label();
            this.btnSendVoice = new System.Windows.Forms.Button();
            this.btnBrowseVoice = new System.Windows.Forms.Button();
            this.txtVoiceFilePath = new System.Windows.Forms.TextBox();
            this.grpbConfiguration = new System.Windows.Forms.GroupBox();
            this.lblConfiguration = new System.Windows.Forms.Label();
            this.txtConfiguration = new System.Windows.Forms.TextBox();
            this.btnLoadConfiguration = new System.Windows.Forms.Button();
            this.btnBrowseConfiguration = new System.Windows.Forms.Button();
            this.grpBoxCurrentSpirocomSettings = new System.Windows.Forms.GroupBox();
            this.lblTurnOffTimeValue = new System.Windows.Forms.Label();
            this.lblTurnOffTime = new System.Windows.Forms.Label();
            this.lblLeaderGroupValue = new System.Windows.Forms.Label();
            this.lblLeaderGroup = new System.Windows.Forms.Label();
            this.lblCountrySelectionValue = new System.Windows.Forms.Label();
            this.lblCountrySelection = new System.Windows.Forms.Label();
            this.lblBluetoothTypeValue = new System.Windows.Forms.Label();
            this.lblBluetoothType = new System.Windows.Forms.Label();
            this.lblRadioTypeValue = new System.Windows.Forms.Label();
            this.lblRadioType = new System.Windows.Forms.Label();
            this.lblTeamTalkValue = new System.Windows.Forms.Label();
            this.lblTeamTalk = new System.Windows.Forms.Label();
            this.lblDeviceNameValue = new System.Windows.Forms.Label();
            this.lblDeviceName = new System.Windows.Forms.Label();
            this.lblBtFwVersionValue = new System.Windows.Forms.Label();
            this.lblBtFwVersion = new System.Windows.Forms.Label();
            this.lblVpuAmpValue = new System.Windows.Forms.Label();
            this.lblVpuAmp = new System.Windows.Forms.Label();
            this.lblMuteMic = new System.Windows.Forms.Label();
            this.lblMuteMicValue = new System.Windows.Forms.Label();
            this.lblLockedGroup = new System.Windows.Forms.Label();
            this.lblLockedGroupValue = new System.Windows.Forms.Label();
            this.lblVpuValue = new System.Windows.Forms.Label();
            this.lblConnectionType = new System.Windows.Forms.Label();
            this.lblHwRevisionValue = new System.Windows.Forms.Label();
            this.lblSwBuildType = new System.Windows.Forms.Label();
            this.lblSwRevisionValue = new System.Windows.Forms.Label();
            this.lblSwProtocolValue = new System.Windows.Forms.Label();
            this.lblSerialNumberValue = new System.Windows.Forms.Label();
            this.lblConnectionTypeValue = new System.Windows.Forms.Label();
            this.lblVpu = new System.Windows.Forms.Label();
            this.lblHwRevision = new System.Windows.Forms.Label();
            this.lblSwBuildTypeValue = new System.Windows.Forms.Label();
            this.lblSwRevision = new System.Windows.Forms.Label();
            this.lblSwProtocol = new System.Windows.Forms.Label();
            this.lblSerialNumber = new System.Windows.Forms.Label();
            this.deviceNameGrpBox = new System.Windows.Forms.GroupBox();
            this.btnSaveAndRestart = new System.Windows.Forms.Button();
            this.tb_deviceName = new System.Windows.Forms.TextBox();
            this.lblVolumeControlValue = new System.Windows.Forms.Label();
            this.lblVolumeControl = new System.Windows.Forms.Label();
            this.grpbSoftwareUpdate.SuspendLayout();
            this.grpbVoiceUpdate.SuspendLayout();
            this.grpbConfiguration.SuspendLayout();
            this.grpBoxCurrentSpirocomSettings.SuspendLayout();
            this.deviceNameGrpBox.SuspendLayout();
            this.SuspendLayout();
            // 
            // grpbSoftwareUpdate
            // 
            this.grpbSoftwareUpdate.Controls.Add(this.txtSoftwareUpdate);
            this.grpbSoftwareUpdate.Controls.Add(this.btnBrowseSoftware);
            this.grpbSoftwareUpdate.Controls.Add(this.lblSoftwareUpdate);
            this.grpbSoftwareUpdate.Controls.Add(this.btnUpdateSoftware);
            this.grpbSoftwareUpdate.Location = new System.Drawing.Point(3, 3);
            this.grpbSoftwareUpdate.Name = "grpbSoftwareUpdate";
            this.grpbSoftwareUpdate.Size = new System.Drawing.Size(430, 78);
            this.grpbSoftwareUpdate.TabIndex = 12;
            this.grpbSoftwareUpdate.TabStop = false;
            this.grpbSoftwareUpdate.Text = "Software Update";
            // 
            // txtSoftwareUpdate
            // 
            this.txtSoftwareUpdate.Location = new System.Drawing.Point(58, 15);
            this.txtSoftwareUpdate.Name = "txtSoftwareUpdate";
            this.txtSoftwareUpdate.Size = new System.Drawing.Size(206, 20);
            this.txtSoftwareUpdate.TabIndex = 1;
            // 
            // btnBrowseSoftware
            // 
            this.btnBrowseSoftware.Location = new System.Drawing.Point(270, 13);
            this.btnBrowseSoftware.Name = "btnBrowseSoftware";
            this.btnBrowseSoftware.Size = new System.Drawing.Size(148, 23);
            this.btnBrowseSoftware.TabIndex = 0;
            this.btnBrowseSoftware.Text = "Browse Software";
            this.btnBrowseSoftware.UseVisualStyleBackColor = true;
            this.btnBrowseSoftware.Click += new System.EventHandler(this.btn_browse_software_Click);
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
            // btnUpdateSoftware
            // 
            this.btnUpdateSoftware.Location = new System.Drawing.Point(270, 43);
            this.btnUpdateSoftware.Name = "btnUpdateSoftware";
            this.btnUpdateSoftware.Size = new System.Drawing.Size(148, 23);
            this.btnUpdateSoftware.TabIndex = 3;
            this.btnUpdateSoftware.Text = "Update Software";
            this.btnUpdateSoftware.UseVisualStyleBackColor = true;
            this.btnUpdateSoftware.Click += new System.EventHandler(this.btn_update_software_Click);
            // 
            // grpbVoiceUpdate
            // 
            this.grpbVoiceUpdate.Controls.Add(this.lblVoiceUpdate);
            this.grpbVoiceUpdate.Controls.Add(this.btnSendVoice);
            this.grpbVoiceUpdate.Controls.Add(this.btnBrowseVoice);
            this.grpbVoiceUpdate.Controls.Add(this.txtVoiceFilePath);
            this.grpbVoiceUpdate.Enabled = false;
            this.grpbVoiceUpdate.Location = new System.Drawing.Point(3, 87);
            this.grpbVoiceUpdate.Name = "grpbVoiceUpdate";
            this.grpbVoiceUpdate.Size = new System.Drawing.Size(430, 85);
            this.grpbVoiceUpdate.TabIndex = 13;
            this.grpbVoiceUpdate.TabStop = false;
            this.grpbVoiceUpdate.Text = "Voice File";
            // 
            // lblVoiceUpdate
            // 
            this.lblVoiceUpdate.AutoSize = true;
            this.lblVoiceUpdate.Location = new System.Drawing.Point(6, 16);
            this.lblVoiceUpdate.Name = "lblVoiceUpdate";
            this.lblVoiceUpdate.Size = new System.Drawing.Size(49, 13);
            this.lblVoiceUpdate.TabIndex = 8;
            this.lblVoiceUpdate.Text = "Filename";
            // 
            // btnSendVoice
            // 
            this.btnSendVoice.Location = new System.Drawing.Point(270, 43);
            this.btnSendVoice.Name = "btnSendVoice";
            this.btnSendVoice.Size = new System.Drawing.Size(148, 23);
            this.btnSendVoice.TabIndex = 9;
            this.btnSendVoice.Text = "Update Voice File";
            this.btnSendVoice.UseVisualStyleBackColor = true;
            this.btnSendVoice.Click += new System.EventHandler(this.btnSendVoice_Click);
            // 
            // btnBrowseVoice
            // 
            this.btnBrowseVoice.Location = new System.Drawing.Point(270, 13);
            this.btnBrowseVoice.Name = "btnBrowseVoice";
            this.btnBrowseVoice.Size = new System.Drawing.Size(148, 23);
            this.btnBrowseVoice.TabIndex = 6;
            this.btnBrowseVoice.Text = "Browse Voice File";
            this.btnBrowseVoice.UseVisualStyleBackColor = true;
            this.btnBrowseVoice.Click += new System.EventHandler(this.btnBrowseVoice_Click);
            // 
            // txtVoiceFilePath
            // 
            this.txtVoiceFilePath.Location = new System.Drawing.Point(58, 15);
            this.txtVoiceFilePath.Name = "txtVoiceFilePath";
            this.txtVoiceFilePath.Size = new System.Drawing.Size(206, 20);
            this.txtVoiceFilePath.TabIndex = 7;
            // 
            // grpbConfiguration
            // 
            this.grpbConfiguration.Controls.Add(this.lblConfiguration);
            this.grpbConfiguration.Controls.Add(this.txtConfiguration);
            this.grpbConfiguration.Controls.Add(this.btnLoadConfiguration);
            this.grpbConfiguration.Controls.Add(this.btnBrowseConfiguration);
            this.grpbConfiguration.Enabled = false;
            this.grpbConfiguration.Location = new System.Drawing.Point(3, 178);
            this.grpbConfiguration.Name = "grpbConfiguration";
            this.grpbConfiguration.Size = new System.Drawing.Size(430, 85);
            this.grpbConfiguration.TabIndex = 14;
            this.grpbConfiguration.TabStop = false;
            this.grpbConfiguration.Text = "Configuration File";
            // 
            // lblConfiguration
            // 
            this.lblConfiguration.AutoSize = true;
            this.lblConfiguration.Location = new System.Drawing.Point(6, 20);
            this.lblConfiguration.Name = "lblConfiguration";
            this.lblConfiguration.Size = new System.Drawing.Size(49, 13);
            this.lblConfiguration.TabIndex = 3;
            this.lblConfiguration.Text = "Filename";
            // 
            // txtConfiguration
            // 
            this.txtConfiguration.Location = new System.Drawing.Point(58, 17);
            this.txtConfiguration.Name = "txtConfiguration";
            this.txtConfiguration.Size = new System.Drawing.Size(206, 20);
            this.txtConfiguration.TabIndex = 2;
            // 
            // btnLoadConfiguration
            // 
            this.btnLoadConfiguration.Location = new System.Drawing.Point(270, 44);
            this.btnLoadConfiguration.Name = "btnLoadConfiguration";
            this.btnLoadConfiguration.Size = new System.Drawing.Size(148, 23);
            this.btnLoadConfiguration.TabIndex = 1;
            this.btnLoadConfiguration.Text = "Load Configuration";
            this.btnLoadConfiguration.UseVisualStyleBackColor = true;
            this.btnLoadConfiguration.Click += new System.EventHandler(this.btnLoadConfiguration_Click);
            // 
            // btnBrowseConfiguration
            // 
            this.btnBrowseConfiguration.Location = new System.Drawing.Point(270, 15);
            this.btnBrowseConfiguration.Name = "btnBrowseConfiguration";
            this.btnBrowseConfiguration.Size = new System.Drawing.Size(148, 23);
            this.btnBrowseConfiguration.TabIndex = 0;
            this.btnBrowseConfiguration.Text = "Browse Configuration";
            this.btnBrowseConfiguration.UseVisualStyleBackColor = true;
            this.btnBrowseConfiguration.Click += new System.EventHandler(this.btnBrowseConfiguration_Click);
            // 
            // grpBoxCurrentSpirocomSettings
            // 
            this.grpBoxCurrentSpirocomSettings.Controls.Add(this.lblVolumeControlValue);
            this.grpBoxCurrentSpirocomSettings.Controls.Add(this.lblVolumeControl);
            this.grpBoxCurrentSpirocomSettings.Controls.Add(this.lblTurnOffTimeValue);
            this.grpBoxCurrentSpirocomSettings.Controls.Add(this.lblTurnOffTime);
            this.grpBoxCurrentSpirocomSettings.Controls.Add(this.lblLeaderGroupValue);
            this.grpBoxCurrentSpirocomSettings.Controls.Add(this.lblLeaderGroup);
            this.grpBoxCurrentSpirocomSettings.Controls.Add(this.lblCountrySelectionValue);
            this.grpBoxCurrentSpirocomSettings.Controls.Add(this.lblCountrySelection);
            this.grpBoxCurrentSpirocomSettings.Controls.Add(this.lblBluetoothTypeValue);
            this.grpBoxCurrentSpirocomSettings.Controls.Add(this.lblBluetoothType);
            this.grpBoxCurrentSpirocomSettings.Controls.Add(this.lblRadioTypeValue);
            this.grpBoxCurrentSpirocomSettings.Controls.Add(this.lblRadioType);
            this.grpBoxCurrentSpirocomSettings.Controls.Add(this.lblTeamTalkValue);
            this.grpBoxCurrentSpirocomSettings.Controls.Add(this.lblTeamTalk);
            this.grpBoxCurrentSpirocomSettings.Controls.Add(this.lblDeviceNameValue);
            this.grpBoxCurrentSpirocomSettings.Controls.Add(this.lblDeviceName);
            this.grpBoxCurrentSpirocomSettings.Controls.Add(this.lblBtFwVersionValue);
            this.grpBoxCurrentSpirocomSettings.Controls.Add(this.lblBtFwVersion);
            this.grpBoxCurrentSpirocomSettings.Controls.Add(this.lblVpuAmpValue);
            this.grpBoxCurrentSpirocomSettings.Controls.Add(this.lblVpuAmp);
            this.grpBoxCurrentSpirocomSettings.Controls.Add(this.lblMuteMic);
            this.grpBoxCurrentSpirocomSettings.Controls.Add(this.lblMuteMicValue);
            this.grpBoxCurrentSpirocomSettings.Controls.Add(this.lblLockedGroup);
            this.grpBoxCurrentSpirocomSettings.Controls.Add(this.lblLockedGroupValue);
            this.grpBoxCurrentSpirocomSettings.Controls.Add(this.lblVpuValue);
            this.grpBoxCurrentSpirocomSettings.Controls.Add(this.lblConnectionType);
            this.grpBoxCurrentSpirocomSettings.Controls.Add(this.lblHwRevisionValue);
            this.grpBoxCurrentSpirocomSettings.Controls.Add(this.lblSwBuildType);
            this.grpBoxCurrentSpirocomSettings.Controls.Add(this.lblSwRevisionValue);
            this.grpBoxCurrentSpirocomSettings.Controls.Add(this.lblSwProtocolValue);
            this.grpBoxCurrentSpirocomSettings.Controls.Add(this.lblSerialNumberValue);
            this.grpBoxCurrentSpirocomSettings.Controls.Add(this.lblConnectionTypeValue);
            this.grpBoxCurrentSpirocomSettings.Controls.Add(this.lblVpu);
            this.grpBoxCurrentSpirocomSettings.Controls.Add(this.lblHwRevision);
            this.grpBoxCurrentSpirocomSettings.Controls.Add(this.lblSwBuildTypeValue);
            this.grpBoxCurrentSpirocomSettings.Controls.Add(this.lblSwRevision);
            this.grpBoxCurrentSpirocomSettings.Controls.Add(this.lblSwProtocol);
            this.grpBoxCurrentSpirocomSettings.Controls.Add(this.lblSerialNumber);
            this.grpBoxCurrentSpirocomSettings.Enabled = false;
            this.grpBoxCurrentSpirocomSettings.Location = new System.Drawing.Point(449, 2);
            this.grpBoxCurrentSpirocomSettings.Name = "grpBoxCurrentSpirocomSettings";
            this.grpBoxCurrentSpirocomSettings.Size = new System.Drawing.Size(245, 418);
            this.grpBoxCurrentSpirocomSettings.TabIndex = 15;
            this.grpBoxCurrentSpirocomSettings.TabStop = false;
            this.grpBoxCurrentSpirocomSettings.Text = "Spirocom Settings";
            // 
            // lblTurnOffTimeValue
            // 
            this.lblTurnOffTimeValue.AutoSize = true;
            this.lblTurnOffTimeValue.Location = new System.Drawing.Point(108, 343);
            this.lblTurnOffTimeValue.Name = "lblTurnOffTimeValue";
            this.lblTurnOffTimeValue.Size = new System.Drawing.Size(27, 13);
            this.lblTurnOffTimeValue.TabIndex = 34;
            this.lblTurnOffTimeValue.Text = "N/A";
            // 
            // lblTurnOffTime
            // 
            this.lblTurnOffTime.AutoSize = true;
            this.lblTurnOffTime.Location = new System.Drawing.Point(7, 343);
            this.lblTurnOffTime.Name = "lblTurnOffTime";
            this.lblTurnOffTime.Size = new System.Drawing.Size(66, 13);
            this.lblTurnOffTime.TabIndex = 33;
            this.lblTurnOffTime.Text = "Turn off time";
            // 
            // lblLeaderGroupValue
            // 
            this.lblLeaderGroupValue.AutoSize = true;
            this.lblLeaderGroupValue.Location = new System.Drawing.Point(108, 365);
            this.lblLeaderGroupValue.Name = "lblLeaderGroupValue";
            this.lblLeaderGroupValue.Size = new System.Drawing.Size(27, 13);
            this.lblLeaderGroupValue.TabIndex = 32;
            this.lblLeaderGroupValue.Text = "N/A";
            // 
            // lblLeaderGroup
            // 
            this.lblLeaderGroup.AutoSize = true;
            this.lblLeaderGroup.Location = new System.Drawing.Point(8, 365);
            this.lblLeaderGroup.Name = "lblLeaderGroup";
            this.lblLeaderGroup.Size = new System.Drawing.Size(67, 13);
            this.lblLeaderGroup.TabIndex = 31;
            this.lblLeaderGroup.Text = "SixteenToL1";
            // 
            // lblCountrySelectionValue
            // 
            this.lblCountrySelectionValue.AutoSize = true;
            this.lblCountrySelectionValue.Location = new System.Drawing.Point(108, 321);
            this.lblCountrySelectionValue.Name = "lblCountrySelectionValue";
            this.lblCountrySelectionValue.Size = new System.Drawing.Size(27, 13);
            this.lblCountrySelectionValue.TabIndex = 30;
            this.lblCountrySelectionValue.Text = "N/A";
            // 
            // lblCountrySelection
            // 
            this.lblCountrySelection.AutoSize = true;
            this.lblCountrySelection.Location = new System.Drawing.Point(8, 321);
            this.lblCountrySelection.Name = "lblCountrySelection";
            this.lblCountrySelection.Size = new System.Drawing.Size(90, 13);
            this.lblCountrySelection.TabIndex = 29;
            this.lblCountrySelection.Text = "Country Selection";
            // 
            // lblBluetoothTypeValue
            // 
            this.lblBluetoothTypeValue.AutoSize = true;
            this.lblBluetoothTypeValue.Location = new System.Drawing.Point(108, 301);
            this.lblBluetoothTypeValue.Name = "lblBluetoothTypeValue";
            this.lblBluetoothTypeValue.Size = new System.Drawing.Size(27, 13);
            this.lblBluetoothTypeValue.TabIndex = 28;
            this.lblBluetoothTypeValue.Text = "N/A";
            // 
            // lblBluetoothType
            // 
            this.lblBluetoothType.AutoSize = true;
            this.lblBluetoothType.Location = new System.Drawing.Point(8, 301);
            this.lblBluetoothType.Name = "lblBluetoothType";
            this.lblBluetoothType.Size = new System.Drawing.Size(88, 13);
            this.lblBluetoothType.TabIndex = 27;
            this.lblBluetoothType.Text = "Connection Type";
            // 
            // lblRadioTypeValue
            // 
            this.lblRadioTypeValue.AutoSize = true;
            this.lblRadioTypeValue.Location = new System.Drawing.Point(108, 281);
            this.lblRadioTypeValue.Name = "lblRadioTypeValue";
            this.lblRadioTypeValue.Size = new System.Drawing.Size(27, 13);
            this.lblRadioTypeValue.TabIndex = 26;
            this.lblRadioTypeValue.Text = "N/A";
            // 
            // lblRadioType
            // 
            this.lblRadioType.AutoSize = true;
            this.lblRadioType.Location = new System.Drawing.Point(8, 281);
            this.lblRadioType.Name = "lblRadioType";
            this.lblRadioType.Size = new System.Drawing.Size(62, 13);
            this.lblRadioType.TabIndex = 25;
            this.lblRadioType.Text = "Radio Type";
            // 
            // lblTeamTalkValue
            // 
            this.lblTeamTalkValue.AutoSize = true;
            this.lblTeamTalkValue.Location = new System.Drawing.Point(108, 261);
            this.lblTeamTalkValue.Name = "lblTeamTalkValue";
            this.lblTeamTalkValue.Size = new System.Drawing.Size(27, 13);
            this.lblTeamTalkValue.TabIndex = 24;
            this.lblTeamTalkValue.Text = "N/A";
            // 
            // lblTeamTalk
            // 
            this.lblTeamTalk.AutoSize = true;
            this.lblTeamTalk.Location = new System.Drawing.Point(8, 261);
            this.lblTeamTalk.Name = "lblTeamTalk";
            this.lblTeamTalk.Size = new System.Drawing.Size(58, 13);
            this.lblTeamTalk.TabIndex = 23;
            this.lblTeamTalk.Text = "Team Talk";
            // 
            // lblDeviceNameValue
            // 
            this.lblDeviceNameValue.AutoSize = true;
            this.lblDeviceNameValue.Location = new System.Drawing.Point(108, 20);
            this.lblDeviceNameValue.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.lblDeviceNameValue.Name = "lblDeviceNameValue";
            this.lblDeviceNameValue.Size = new System.Drawing.Size(27, 13);
            this.lblDeviceNameValue.TabIndex = 22;
            this.lblDeviceNameValue.Text = "N/A";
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
            // lblBtFwVersionValue
            // 
            this.lblBtFwVersionValue.AutoSize = true;
            this.lblBtFwVersionValue.Location = new System.Drawing.Point(108, 160);
            this.lblBtFwVersionValue.Name = "lblBtFwVersionValue";
            this.lblBtFwVersionValue.Size = new System.Drawing.Size(27, 13);
            this.lblBtFwVersionValue.TabIndex = 20;
            this.lblBtFwVersionValue.Text = "N/A";
            // 
            // lblBtFwVersion
            // 
            this.lblBtFwVersion.AutoSize = true;
            this.lblBtFwVersion.Location = new System.Drawing.Point(8, 160);
            this.lblBtFwVersion.Name = "lblBtFwVersion";
            this.lblBtFwVersion.Size = new System.Drawing.Size(79, 13);
            this.lblBtFwVersion.TabIndex = 19;
            this.lblBtFwVersion.Text = "BT FW Version";
            // 
            // lblVpuAmpValue
            // 
            this.lblVpuAmpValue.AutoSize = true;
            this.lblVpuAmpValue.Location = new System.Drawing.Point(108, 240);
            this.lblVpuAmpValue.Name = "lblVpuAmpValue";
            this.lblVpuAmpValue.Size = new System.Drawing.Size(27, 13);
            this.lblVpuAmpValue.TabIndex = 18;
            this.lblVpuAmpValue.Text = "N/A";
            // 
            // lblVpuAmp
            // 
            this.lblVpuAmp.AutoSize = true;
            this.lblVpuAmp.Location = new System.Drawing.Point(8, 240);
            this.lblVpuAmp.Name = "lblVpuAmp";
            this.lblVpuAmp.Size = new System.Drawing.Size(78, 13);
            this.lblVpuAmp.TabIndex = 16;
            this.lblVpuAmp.Text = "VPU Amp level";
            // 
            // lblMuteMic
            // 
            this.lblMuteMic.AutoSize = true;
            this.lblMuteMic.Location = new System.Drawing.Point(8, 200);
            this.lblMuteMic.Name = "lblMuteMic";
            this.lblMuteMic.Size = new System.Drawing.Size(50, 13);
            this.lblMuteMic.TabIndex = 17;
            this.lblMuteMic.Text = "Mute mic";
            // 
            // lblMuteMicValue
            // 
            this.lblMuteMicValue.AutoSize = true;
            this.lblMuteMicValue.Location = new System.Drawing.Point(108, 200);
            this.lblMuteMicValue.Name = "lblMuteMicValue";
            this.lblMuteMicValue.Size = new System.Drawing.Size(27, 13);
            this.lblMuteMicValue.TabIndex = 16;
            this.lblMuteMicValue.Text = "N/A";
            // 
            // lblLockedGroup
            // 
            this.lblLockedGroup.AutoSize = true;
            this.lblLockedGroup.Location = new System.Drawing.Point(8, 180);
            this.lblLockedGroup.Name = "lblLockedGroup";
            this.lblLockedGroup.Size = new System.Drawing.Size(73, 13);
            this.lblLockedGroup.TabIndex = 15;
            this.lblLockedGroup.Text = "Locked group";
            // 
            // lblLockedGroupValue
            // 
            this.lblLockedGroupValue.AutoSize = true;
            this.lblLockedGroupValue.Location = new System.Drawing.Point(108, 180);
            this.lblLockedGroupValue.Name = "lblLockedGroupValue";
            this.lblLockedGroupValue.Size = new System.Drawing.Size(27, 13);
            this.lblLockedGroupValue.TabIndex = 14;
            this.lblLockedGroupValue.Text = "N/A";
            // 
            // lblVpuValue
            // 
            this.lblVpuValue.AutoSize = true;
            this.lblVpuValue.Location = new System.Drawing.Point(108, 220);
            this.lblVpuValue.Name = "lblVpuValue";
            this.lblVpuValue.Size = new System.Drawing.Size(27, 13);
            this.lblVpuValue.TabIndex = 13;
            this.lblVpuValue.Text = "N/A";
            // 
            // lblConnectionType
            // 
            this.lblConnectionType.AutoSize = true;
            this.lblConnectionType.Location = new System.Drawing.Point(8, 140);
            this.lblConnectionType.Name = "lblConnectionType";
            this.lblConnectionType.Size = new System.Drawing.Size(88, 13);
            this.lblConnectionType.TabIndex = 12;
            this.lblConnectionType.Text = "Connection Type";
            // 
            // lblHwRevisionValue
            // 
            this.lblHwRevisionValue.AutoSize = true;
            this.lblHwRevisionValue.Location = new System.Drawing.Point(108, 120);
            this.lblHwRevisionValue.Name = "lblHwRevisionValue";
            this.lblHwRevisionValue.Size = new System.Drawing.Size(27, 13);
            this.lblHwRevisionValue.TabIndex = 11;
            this.lblHwRevisionValue.Text = "N/A";
            // 
            // lblSwBuildType
            // 
            this.lblSwBuildType.AutoSize = true;
            this.lblSwBuildType.Location = new System.Drawing.Point(8, 100);
            this.lblSwBuildType.Name = "lblSwBuildType";
            this.lblSwBuildType.Size = new System.Drawing.Size(69, 13);
            this.lblSwBuildType.TabIndex = 10;
            this.lblSwBuildType.Text = "SwBuildType";
            // 
            // lblSwRevisionValue
            // 
            this.lblSwRevisionValue.AutoSize = true;
            this.lblSwRevisionValue.Location = new System.Drawing.Point(108, 80);
            this.lblSwRevisionValue.Name = "lblSwRevisionValue";
            this.lblSwRevisionValue.Size = new System.Drawing.Size(27, 13);
            this.lblSwRevisionValue.TabIndex = 9;
            this.lblSwRevisionValue.Text = "N/A";
            // 
            // lblSwProtocolValue
            // 
            this.lblSwProtocolValue.AutoSize = true;
            this.lblSwProtocolValue.Location = new System.Drawing.Point(108, 60);
            this.lblSwProtocolValue.Name = "lblSwProtocolValue";
            this.lblSwProtocolValue.Size = new System.Drawing.Size(27, 13);
            this.lblSwProtocolValue.TabIndex = 8;
            this.lblSwProtocolValue.Text = "N/A";
            // 
            // lblSerialNumberValue
            // 
            this.lblSerialNumberValue.AutoSize = true;
            this.lblSerialNumberValue.Location = new System.Drawing.Point(108, 40);
            this.lblSerialNumberValue.Name = "lblSerialNumberValue";
            this.lblSerialNumberValue.Size = new System.Drawing.Size(27, 13);
            this.lblSerialNumberValue.TabIndex = 7;
            this.lblSerialNumberValue.Text = "N/A";
            // 
            // lblConnectionTypeValue
            // 
            this.lblConnectionTypeValue.AutoSize = true;
            this.lblConnectionTypeValue.Location = new System.Drawing.Point(108, 140);
            this.lblConnectionTypeValue.Name = "lblConnectionTypeValue";
            this.lblConnectionTypeValue.Size = new System.Drawing.Size(27, 13);
            this.lblConnectionTypeValue.TabIndex = 6;
            this.lblConnectionTypeValue.Text = "N/A";
            // 
            // lblVpu
            // 
            this.lblVpu.AutoSize = true;
            this.lblVpu.Location = new System.Drawing.Point(8, 220);
            this.lblVpu.Name = "lblVpu";
            this.lblVpu.Size = new System.Drawing.Size(29, 13);
            this.lblVpu.TabIndex = 5;
            this.lblVpu.Text = "VPU";
            // 
            // lblHwRevision
            // 
            this.lblHwRevision.AutoSize = true;
            this.lblHwRevision.Location = new System.Drawing.Point(8, 120);
            this.lblHwRevision.Name = "lblHwRevision";
            this.lblHwRevision.Size = new System.Drawing.Size(64, 13);
            this.lblHwRevision.TabIndex = 4;
            this.lblHwRevision.Text = "HwRevision";
            // 
            // lblSwBuildTypeValue
            // 
            this.lblSwBuildTypeValue.AutoSize = true;
            this.lblSwBuildTypeValue.Location = new System.Drawing.Point(108, 100);
            this.lblSwBuildTypeValue.Name = "lblSwBuildTypeValue";
            this.lblSwBuildTypeValue.Size = new System.Drawing.Size(27, 13);
            this.lblSwBuildTypeValue.TabIndex = 3;
            this.lblSwBuildTypeValue.Text = "N/A";
            // 
            // lblSwRevision
            // 
            this.lblSwRevision.AutoSize = true;
            this.lblSwRevision.Location = new System.Drawing.Point(8, 80);
            this.lblSwRevision.Name = "lblSwRevision";
            this.lblSwRevision.Size = new System.Drawing.Size(63, 13);
            this.lblSwRevision.TabIndex = 2;
            this.lblSwRevision.Text = "SwRevision";
            // 
            // lblSwProtocol
            // 
            this.lblSwProtocol.AutoSize = true;
            this.lblSwProtocol.Location = new System.Drawing.Point(8, 60);
            this.lblSwProtocol.Name = "lblSwProtocol";
            this.lblSwProtocol.Size = new System.Drawing.Size(64, 13);
            this.lblSwProtocol.TabIndex = 1;
            this.lblSwProtocol.Text = "SwProtocol:";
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
            // deviceNameGrpBox
            // 
            this.deviceNameGrpBox.Controls.Add(this.btnSaveAndRestart);
            this.deviceNameGrpBox.Controls.Add(this.tb_deviceName);
            this.deviceNameGrpBox.Enabled = false;
            this.deviceNameGrpBox.Location = new System.Drawing.Point(3, 265);
            this.deviceNameGrpBox.Name = "deviceNameGrpBox";
            this.deviceNameGrpBox.Size = new System.Drawing.Size(430, 51);
            this.deviceNameGrpBox.TabIndex = 23;
            this.deviceNameGrpBox.TabStop = false;
            this.deviceNameGrpBox.Text = "Device name";
            // 
            // btnSaveAndRestart
            // 
            this.btnSaveAndRestart.Enabled = false;
            this.btnSaveAndRestart.Location = new System.Drawing.Point(260, 16);
            this.btnSaveAndRestart.Name = "btnSaveAndRestart";
            this.btnSaveAndRestart.Size = new System.Drawing.Size(158, 23);
            this.btnSaveAndRestart.TabIndex = 13;
            this.btnSaveAndRestart.Text = "Save and Restart Device";
            this.btnSaveAndRestart.UseVisualStyleBackColor = true;
            this.btnSaveAndRestart.Click += new System.EventHandler(this.btnSaveAndRestart_Click);
            // 
            // tb_deviceName
            // 
            this.tb_deviceName.Location = new System.Drawing.Point(6, 19);
            this.tb_deviceName.Name = "tb_deviceName";
            this.tb_deviceName.Size = new System.Drawing.Size(150, 20);
            this.tb_deviceName.TabIndex = 0;
            // 
            // lblVolumeControlValue
            // 
            this.lblVolumeControlValue.AutoSize = true;
            this.lblVolumeControlValue.Location = new System.Drawing.Point(108, 386);
            this.lblVolumeControlValue.Name = "lblVolumeControlValue";
            this.lblVolumeControlValue.Size = new System.Drawing.Size(27, 13);
            this.lblVolumeControlValue.TabIndex = 36;
            this.lblVolumeControlValue.Text = "N/A";
            // 
            // lblVolumeControl
            // 
            this.lblVolumeControl.AutoSize = true;
            this.lblVolumeControl.Location = new System.Drawing.Point(8, 386);
            this.lblVolumeControl.Name = "lblVolumeControl";
            this.lblVolumeControl.Size = new System.Drawing.Size(75, 13);
            this.lblVolumeControl.TabIndex = 35;
            this.lblVolumeControl.Text = "VolumeControl";
            // 
            // UpdateSpirocom
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.deviceNameGrpBox);
            this.Controls.Add(this.grpBoxCurrentSpirocomSettings);
            this.Controls.Add(this.grpbConfiguration);
            this.Controls.Add(this.grpbVoiceUpdate);
            this.Controls.Add(this.grpbSoftwareUpdate);
            this.Name = "UpdateSpirocom";
            this.Size = new System.Drawing.Size(722, 537);
            this.grpbSoftwareUpdate.ResumeLayout(false);
            this.grpbSoftwareUpdate.PerformLayout();
            this.grpbVoiceUpdate.ResumeLayout(false);
            this.grpbVoiceUpdate.PerformLayout();
            this.grpbConfiguration.ResumeLayout(false);
            this.grpbConfiguration.PerformLayout();
            this.grpBoxCurrentSpirocomSettings.ResumeLayout(false);
            this.grpBoxCurrentSpirocomSettings.PerformLayout();
            this.deviceNameGrpBox.ResumeLayout(false);
            this.deviceNameGrpBox.PerformLayout();
            this.ResumeLayout(false);

        }

        private System.Windows.Forms.GroupBox grpbSoftwareUpdate;
        private System.Windows.Forms.TextBox txtSoftwareUpdate;
        private System.Windows.Forms.Button btnBrowseSoftware;
        private System.Windows.Forms.Label lblSoftwareUpdate;
        private System.Windows.Forms.Button btnUpdateSoftware;
        private System.Windows.Forms.GroupBox grpbVoiceUpdate;
        private System.Windows.Forms.Label lblVoiceUpdate;
        private System.Windows.Forms.Button btnSendVoice;
        private System.Windows.Forms.Button btnBrowseVoice;
        private System.Windows.Forms.TextBox txtVoiceFilePath;
        private System.Windows.Forms.GroupBox grpbConfiguration;
        private System.Windows.Forms.Label lblConfiguration;
        private System.Windows.Forms.TextBox txtConfiguration;
        private System.Windows.Forms.Button btnLoadConfiguration;
        private System.Windows.Forms.Button btnBrowseConfiguration;
        private System.Windows.Forms.GroupBox grpBoxCurrentSpirocomSettings;
        private System.Windows.Forms.Label lblVpuValue;
        private System.Windows.Forms.Label lblConnectionType;
        private System.Windows.Forms.Label lblHwRevisionValue;
        private System.Windows.Forms.Label lblSwBuildType;
        private System.Windows.Forms.Label lblSwRevisionValue;
        private System.Windows.Forms.Label lblSwProtocolValue;
        private System.Windows.Forms.Label lblSerialNumberValue;
        private System.Windows.Forms.Label lblConnectionTypeValue;
        private System.Windows.Forms.Label lblVpu;
        private System.Windows.Forms.Label lblHwRevision;
        private System.Windows.Forms.Label lblSwBuildTypeValue;
        private System.Windows.Forms.Label lblSwRevision;
        private System.Windows.Forms.Label lblSwProtocol;
        private System.Windows.Forms.Label lblSerialNumber;
        private System.Windows.Forms.Label lblMuteMic;
        private System.Windows.Forms.Label lblMuteMicValue;
        private System.Windows.Forms.Label lblLockedGroup;
        private System.Windows.Forms.Label lblLockedGroupValue;
        private System.Windows.Forms.Label lblVpuAmpValue;
        private System.Windows.Forms.Label lblVpuAmp;
        private System.Windows.Forms.Label lblBtFwVersionValue;
        private System.Windows.Forms.Label lblBtFwVersion;
        private System.Windows.Forms.Label lblDeviceNameValue;
        private System.Windows.Forms.Label lblDeviceName;
        private System.Windows.Forms.Label lblRadioTypeValue;
        private System.Windows.Forms.Label lblRadioType;
        private System.Windows.Forms.Label lblTeamTalkValue;
        private System.Windows.Forms.Label lblTeamTalk;
        private System.Windows.Forms.Label lblBluetoothTypeValue;
        private System.Windows.Forms.Label lblBluetoothType;
        private System.Windows.Forms.Label lblCountrySelectionValue;
        private System.Windows.Forms.Label lblCountrySelection;
        private System.Windows.Forms.GroupBox deviceNameGrpBox;
        private System.Windows.Forms.TextBox tb_deviceName;
        private System.Windows.Forms.Button btnSaveAndRestart;
        private System.Windows.Forms.Label lblLeaderGroupValue;
        private System.Windows.Forms.Label lblLeaderGroup;
        private System.Windows.Forms.Label lblTurnOffTimeValue;
        private System.Windows.Forms.Label lblTurnOffTime;
        private System.Windows.Forms.Label lblVolumeControlValue;
        private System.Windows.Forms.Label lblVolumeControl;
    }
}
