namespace CytaDor
{
    partial class GarraTixOptions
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(GarraTixOptions));
            this.logFolderTextBox = new System.Windows.Forms.TextBox();
            this.browsLogFolderButton = new System.Windows.Forms.Button();
            this.optionTabControll = new System.Windows.Forms.TabControl();
            this.logOptionTab = new System.Windows.Forms.TabPage();
            this.logLevelLabel = new System.Windows.Forms.Label();
            this.logLevelComboBox = new System.Windows.Forms.ComboBox();
            this.importButton = new System.Windows.Forms.Button();
            this.logFileNameComboBox = new System.Windows.Forms.ComboBox();
            this.logFileNameLable = new System.Windows.Forms.Label();
            this.logFileFolderLable = new System.Windows.Forms.Label();
            this.appearanceTab = new System.Windows.Forms.TabPage();
            this.checkBoxViewSerialNumber = new System.Windows.Forms.CheckBox();
            this.checkBoxDeviceName = new System.Windows.Forms.CheckBox();
            this.checkBoxEUIview = new System.Windows.Forms.CheckBox();
            this.DeviceViewLabel = new System.Windows.Forms.Label();
            this.lblRegion = new System.Windows.Forms.Label();
            this.languageLable = new System.Windows.Forms.Label();
            this.cmbRegion = new System.Windows.Forms.ComboBox();
            this.comboLanguageSelect = new System.Windows.Forms.ComboBox();
            this.logFolderBrowserDialog = new System.Windows.Forms.FolderBrowserDialog();
            this.buttonOptionsOk = new System.Windows.Forms.Button();
            this.buttonOptionsCancel = new System.Windows.Forms.Button();
            this.applyButton = new System.Windows.Forms.Button();
            this.openLogFileDialog = new System.Windows.Forms.OpenFileDialog();
            this.optionTabControll.SuspendLayout();
            this.logOptionTab.SuspendLayout();
            this.appearanceTab.SuspendLayout();
            this.SuspendLayout();
            // 
            // logFolderTextBox
            // 
            this.logFolderTextBox.Location = new System.Drawing.Point(26, 36);
            this.logFolderTextBox.Name = "logFolderTextBox";
            this.logFolderTextBox.Size = new System.Drawing.Size(362, 20);
            this.logFolderTextBox.TabIndex = 2;
            // 
            // browsLogFolderButton
            // 
            this.browsLogFolderButton.Location = new System.Drawing.Point(394, 36);
            this.browsLogFolderButton.Name = "browsLogFolderButton";
            this.browsLogFolderButton.Size = new System.Drawing.Size(66, 22);
            this.browsLogFolderButton.TabIndex = 1;
            this.browsLogFolderButton.Text = "Browse...";
            this.browsLogFolderButton.UseVisualStyleBackColor = true;
            this.browsLogFolderButton.Click += new System.EventHandler(this.browsLogFolderButton_Click);
            // 
            // optionTabControll
            // 
            this.optionTabControll.Controls.Add(this.logOptionTab);
            this.optionTabControll.Controls.Add(this.appearanceTab);
            this.optionTabControll.Location = new System.Drawing.Point(12, 12);
            this.optionTabControll.Name = "optionTabControll";
            this.optionTabControll.SelectedIndex = 0;
            this.optionTabControll.Size = new System.Drawing.Size(558, 277);
            this.optionTabControll.TabIndex = 2;
            // 
            // logOptionTab
            // 
            this.logOptionTab.Controls.Add(this.logLevelLabel);
            this.logOptionTab.Controls.Add(this.logLevelComboBox);
            this.logOptionTab.Controls.Add(this.importButton);
            this.logOptionTab.Controls.Add(this.logFileNameComboBox);
            this.logOptionTab.Controls.Add(this.logFileNameLable);
            this.logOptionTab.Controls.Add(this.logFileFolderLable);
            this.logOptionTab.Controls.Add(this.logFolderTextBox);
            this.logOptionTab.Controls.Add(this.browsLogFolderButton);
            this.logOptionTab.Location = new System.Drawing.Point(4, 22);
            this.logOptionTab.Name = "logOptionTab";
            this.logOptionTab.Padding = new System.Windows.Forms.Padding(3);
            this.logOptionTab.Size = new System.Drawing.Size(550, 251);
            this.logOptionTab.TabIndex = 0;
            this.logOptionTab.Text = "Log ";
            this.logOptionTab.UseVisualStyleBackColor = true;
            // 
            // logLevelLabel
            // 
            this.logLevelLabel.AutoSize = true;
            this.logLevelLabel.Location = new System.Drawing.Point(23, 96);
            this.logLevelLabel.Name = "logLevelLabel";
            this.logLevelLabel.Size = new System.Drawing.Size(54, 13);
            this.logLevelLabel.TabIndex = 12;
            this.logLevelLabel.Text = "Log Level";
            // 
            // logLevelComboBox
            // 
            this.logLevelComboBox.FormattingEnabled = true;
            this.logLevelComboBox.Location = new System.Drawing.Point(26, 112);
            this.logLevelComboBox.Name = "logLevelComboBox";
            this.logLevelComboBox.Size = new System.Drawing.Size(116, 21);
            this.logLevelComboBox.TabIndex = 11;
            // 
            // importButton
            // 
            this.importButton.Location = new System.Drawing.Point(26, 207);
            this.importButton.Name = "importButton";
            this.importButton.Size = new System.Drawing.Size(125, 23);
            this.importButton.TabIndex = 10;
            this.importButton.Text = "Import Old Log File";
            this.importButton.UseVisualStyleBackColor = true;
            this.importButton.Click += new System.EventHandler(this.importButton_Click);
            // 
            // logFileNameComboBox
            // 
            this.logFileNameComboBox.FormattingEnabled = true;
            this.logFileNameComboBox.Location = new System.Drawing.Point(26, 180);
            this.logFileNameComboBox.Name = "logFileNameComboBox";
            this.logFileNameComboBox.Size = new System.Drawing.Size(190, 21);
            this.logFileNameComboBox.TabIndex = 7;
            // 
            // logFileNameLable
            // 
            this.logFileNameLable.AutoSize = true;
            this.logFileNameLable.Location = new System.Drawing.Point(23, 164);
            this.logFileNameLable.Name = "logFileNameLable";
            this.logFileNameLable.Size = new System.Drawing.Size(75, 13);
            this.logFileNameLable.TabIndex = 5;
            this.logFileNameLable.Text = "Log File Name";
            // 
            // logFileFolderLable
            // 
            this.logFileFolderLable.AutoSize = true;
            this.logFileFolderLable.Location = new System.Drawing.Point(23, 20);
            this.logFileFolderLable.Name = "logFileFolderLable";
            this.logFileFolderLable.Size = new System.Drawing.Size(101, 13);
            this.logFileFolderLable.TabIndex = 3;
            this.logFileFolderLable.Text = "Log File Folder Path";
            // 
            // appearanceTab
            // 
            this.appearanceTab.Controls.Add(this.checkBoxViewSerialNumber);
            this.appearanceTab.Controls.Add(this.checkBoxDeviceName);
            this.appearanceTab.Controls.Add(this.checkBoxEUIview);
            this.appearanceTab.Controls.Add(this.DeviceViewLabel);
            this.appearanceTab.Controls.Add(this.lblRegion);
            this.appearanceTab.Controls.Add(this.languageLable);
            this.appearanceTab.Controls.Add(this.cmbRegion);
            this.appearanceTab.Controls.Add(this.comboLanguageSelect);
            this.appearanceTab.Location = new System.Drawing.Point(4, 22);
            this.appearanceTab.Name = "appearanceTab";
            this.appearanceTab.Padding = new System.Windows.Forms.Padding(3);
            this.appearanceTab.Size = new System.Drawing.Size(550, 251);
            this.appearanceTab.TabIndex = 1;
            this.appearanceTab.Text = "Appearance";
            this.appearanceTab.UseVisualStyleBackColor = true;
            // 
            // checkBoxViewSerialNumber
            // 
            this.checkBoxViewSerialNumber.AutoSize = true;
            this.checkBoxViewSerialNumber.Location = new System.Drawing.Point(195, 82);
            this.checkBoxViewSerialNumber.Name = "checkBoxViewSerialNumber";
            this.checkBoxViewSerialNumber.Size = new System.Drawing.Size(92, 17);
            this.checkBoxViewSerialNumber.TabIndex = 7;
            this.checkBoxViewSerialNumber.Text = "Serial Number";
            this.checkBoxViewSerialNumber.UseVisualStyleBackColor = true;
            // 
            // checkBoxDeviceName
            // 
            this.checkBoxDeviceName.AutoSize = true;
            this.checkBoxDeviceName.Location = new System.Drawing.Point(195, 58);
            this.checkBoxDeviceName.Name = "checkBoxDeviceName";
            this.checkBoxDeviceName.Size = new System.Drawing.Size(76, 17);
            this.checkBoxDeviceName.TabIndex = 6;
            this.checkBoxDeviceName.Text = "Unit Name";
            this.checkBoxDeviceName.UseVisualStyleBackColor = true;
            // 
            // checkBoxEUIview
            // 
            this.checkBoxEUIview.AutoSize = true;
            this.checkBoxEUIview.Location = new System.Drawing.Point(195, 35);
            this.checkBoxEUIview.Name = "checkBoxEUIview";
            this.checkBoxEUIview.Size = new System.Drawing.Size(44, 17);
            this.checkBoxEUIview.TabIndex = 5;
            this.checkBoxEUIview.Text = "EUI";
            this.checkBoxEUIview.UseVisualStyleBackColor = true;
            // 
            // DeviceViewLabel
            // 
            this.DeviceViewLabel.AutoSize = true;
            this.DeviceViewLabel.Location = new System.Drawing.Point(192, 19);
            this.DeviceViewLabel.Name = "DeviceViewLabel";
            this.DeviceViewLabel.Size = new System.Drawing.Size(124, 13);
            this.DeviceViewLabel.TabIndex = 3;
            this.DeviceViewLabel.Text = "View settings (Bac Units)";
            // 
            // lblRegion
            // 
            this.lblRegion.AutoSize = true;
            this.lblRegion.Location = new System.Drawing.Point(20, 64);
            this.lblRegion.Name = "lblRegion";
            this.lblRegion.Size = new System.Drawing.Size(41, 13);
            this.lblRegion.TabIndex = 1;
            this.lblRegion.Text = "Region";
            // 
            // languageLable
            // 
            this.languageLable.AutoSize = true;
            this.languageLable.Location = new System.Drawing.Point(20, 19);
            this.languageLable.Name = "languageLable";
            this.languageLable.Size = new System.Drawing.Size(55, 13);
            this.languageLable.TabIndex = 1;
            this.languageLable.Text = "Language";
            // 
            // cmbRegion
            // 
            this.cmbRegion.FormattingEnabled = true;
            this.cmbRegion.Location = new System.Drawing.Point(23, 80);
            this.cmbRegion.Name = "cmbRegion";
            this.cmbRegion.Size = new System.Drawing.Size(133, 21);
            this.cmbRegion.TabIndex = 0;
            // 
            // comboLanguageSelect
            // 
            this.comboLanguageSelect.FormattingEnabled = true;
            this.comboLanguageSelect.Location = new System.Drawing.Point(23, 35);
            this.comboLanguageSelect.Name = "comboLanguageSelect";
            this.comboLanguageSelect.Size = new System.Drawing.Size(133, 21);
            this.comboLanguageSelect.TabIndex = 0;
            // 
            // logFolderBrowserDialog
            // 
            this.logFolderBrowserDialog.Tag = "Select Log File Folder";
            // 
            // buttonOptionsOk
            // 
            this.buttonOptionsOk.Location = new System.Drawing.Point(429, 315);
            this.buttonOptionsOk.Name = "buttonOptionsOk";
            this.buttonOptionsOk.Size = new System.Drawing.Size(73, 24);
            this.buttonOptionsOk.TabIndex = 3;
            this.buttonOptionsOk.Text = "Ok";
            this.buttonOptionsOk.UseVisualStyleBackColor = true;
            this.buttonOptionsOk.Click += new System.EventHandler(this.buttonOptionsOk_Click);
            // 
            // buttonOptionsCancel
            // 
            this.buttonOptionsCancel.Location = new System.Drawing.Point(508, 315);
            this.buttonOptionsCancel.Name = "buttonOptionsCancel";
            this.buttonOptionsCancel.Size = new System.Drawing.Size(58, 24);
            this.buttonOptionsCancel.TabIndex = 4;
            this.buttonOptionsCancel.Text = "Cancel";
            this.buttonOptionsCancel.UseVisualStyleBackColor = true;
            this.buttonOptionsCancel.Click += new System.EventHandler(this.buttonOptionsCancel_Click);
            // 
            // applyButton
            // 
            this.applyButton.Location = new System.Drawing.Point(355, 315);
            this.applyButton.Name = "applyButton";
            this.applyButton.Size = new System.Drawing.Size(68, 24);
            this.applyButton.TabIndex = 5;
            this.applyButton.Text = "Apply";
            this.applyButton.UseVisualStyleBackColor = true;
            this.applyButton.Click += new System.EventHandler(this.buttonOptionsOk_Click);
            // 
            // openLogFileDialog
            // 
            this.openLogFileDialog.FileName = "Open Old Log File";
            // 
            // GarraTixOptions
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(582, 351);
            this.Controls.Add(this.applyButton);
            this.Controls.Add(this.buttonOptionsCancel);
            this.Controls.Add(this.buttonOptionsOk);
            this.Controls.Add(this.optionTabControll);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "GarraTixOptions";
            this.Text = "LordaDex Options";
            this.optionTabControll.ResumeLayout(false);
            this.logOptionTab.ResumeLayout(false);
            this.logOptionTab.PerformLayout();
            this.appearanceTab.ResumeLayout(false);
            this.appearanceTab.PerformLayout();
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.Button browsLogFolderButton;
        private System.Windows.Forms.TextBox logFolderTextBox;
        private System.Windows.Forms.TabControl optionTabControll;
        private System.Windows.Forms.TabPage logOptionTab;
        private System.Windows.Forms.TabPage appearanceTab;
        private System.Windows.Forms.Label logFileFolderLable;
        private System.Windows.Forms.FolderBrowserDialog logFolderBrowserDialog;
        private System.Windows.Forms.Button buttonOptionsOk;
        private System.Windows.Forms.Button buttonOptionsCancel;
        private System.Windows.Forms.Label logFileNameLable;
        private System.Windows.Forms.ComboBox logFileNameComboBox;
        private System.Windows.Forms.Label languageLable;
        private System.Windows.Forms.ComboBox comboLanguageSelect;
        private System.Windows.Forms.Button applyButton;
        private System.Windows.Forms.Button importButton;
        private System.Windows.Forms.OpenFileDialog openLogFileDialog;
        private System.Windows.Forms.CheckBox checkBoxViewSerialNumber;
        private System.Windows.Forms.CheckBox checkBoxDeviceName;
        private System.Windows.Forms.CheckBox checkBoxEUIview;
        private System.Windows.Forms.Label DeviceViewLabel;
        private System.Windows.Forms.Label lblRegion;
        private System.Windows.Forms.ComboBox cmbRegion;
        private System.Windows.Forms.Label logLevelLabel;
        private System.Windows.Forms.ComboBox logLevelComboBox;
    }
}
