namespace CytaDor.Forms.GuiElements
{
    partial class UpdateFileCreationUserControl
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
            this.lblSoftwareFile = new System.Windows.Forms.Label();
            this.txtSoftwareFile = new System.Windows.Forms.RichTextBox();
            this.btnBrowseSoftware = new System.Windows.Forms.Button();
            this.btnBrowseConfiguration = new System.Windows.Forms.Button();
            this.lblConfigurationFile = new System.Windows.Forms.Label();
            this.txtConfigurationFile = new System.Windows.Forms.RichTextBox();
            this.diagOpenFile = new System.Windows.Forms.OpenFileDialog();
            this.lstSoftwareFiles = new System.Windows.Forms.ListView();
            this.Target = new System.Windows.Forms.ColumnHeader();
            this.FileName = new System.Windows.Forms.ColumnHeader();
            this.Version = new System.Windows.Forms.ColumnHeader();
            this.TargetDevice = new System.Windows.Forms.ColumnHeader();
            this.flowLayoutPanel1 = new System.Windows.Forms.FlowLayoutPanel();
            this.grpSoftwareUpdate = new System.Windows.Forms.GroupBox();
            this.grpConfigurationUpdate = new System.Windows.Forms.GroupBox();
            this.grpVoiceUpdate = new System.Windows.Forms.GroupBox();
            this.btnBrowseVoice = new System.Windows.Forms.Button();
            this.lblVoiceFile = new System.Windows.Forms.Label();
            this.txtVoiceFile = new System.Windows.Forms.RichTextBox();
            this.grpLanguageUpdate = new System.Windows.Forms.GroupBox();
            this.btnBrowseLanguage = new System.Windows.Forms.Button();
            this.lblLanguageFile = new System.Windows.Forms.Label();
            this.txtLanguageFile = new System.Windows.Forms.RichTextBox();
            this.flowLayoutPanel1.SuspendLayout();
            this.grpSoftwareUpdate.SuspendLayout();
            this.grpConfigurationUpdate.SuspendLayout();
            this.grpVoiceUpdate.SuspendLayout();
            this.grpLanguageUpdate.SuspendLayout();
            this.SuspendLayout();
            // 
            // lblSoftwareFile
            // 
            this.lblSoftwareFile.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.lblSoftwareFile.AutoSize = true;
            this.lblSoftwareFile.Location = new System.Drawing.Point(6, 16);
            this.lblSoftwareFile.Name = "lblSoftwareFile";
            this.lblSoftwareFile.Size = new System.Drawing.Size(99, 13);
            this.lblSoftwareFile.TabIndex = 3;
            this.lblSoftwareFile.Text = "Software File Name";
            // 
            // txtSoftwareFile
            // 
            this.txtSoftwareFile.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.txtSoftwareFile.Location = new System.Drawing.Point(6, 32);
            this.txtSoftwareFile.Name = "txtSoftwareFile";
            this.txtSoftwareFile.ReadOnly = true;
            this.txtSoftwareFile.Size = new System.Drawing.Size(605, 26);
            this.txtSoftwareFile.TabIndex = 2;
            this.txtSoftwareFile.Text = "";
            // 
            // btnBrowseSoftware
            // 
            this.btnBrowseSoftware.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnBrowseSoftware.Location = new System.Drawing.Point(633, 32);
            this.btnBrowseSoftware.Name = "btnBrowseSoftware";
            this.btnBrowseSoftware.Size = new System.Drawing.Size(75, 26);
            this.btnBrowseSoftware.TabIndex = 4;
            this.btnBrowseSoftware.Text = "Browse";
            this.btnBrowseSoftware.UseVisualStyleBackColor = true;
            this.btnBrowseSoftware.Click += new System.EventHandler(this.btnBrowseSoftware_Click);
            // 
            // btnBrowseConfiguration
            // 
            this.btnBrowseConfiguration.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnBrowseConfiguration.Location = new System.Drawing.Point(633, 32);
            this.btnBrowseConfiguration.Name = "btnBrowseConfiguration";
            this.btnBrowseConfiguration.Size = new System.Drawing.Size(75, 26);
            this.btnBrowseConfiguration.TabIndex = 7;
            this.btnBrowseConfiguration.Text = "Browse";
            this.btnBrowseConfiguration.UseVisualStyleBackColor = true;
            this.btnBrowseConfiguration.Click += new System.EventHandler(this.btnBrowseConfiguration_Click);
            // 
            // lblConfigurationFile
            // 
            this.lblConfigurationFile.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.lblConfigurationFile.AutoSize = true;
            this.lblConfigurationFile.Location = new System.Drawing.Point(6, 16);
            this.lblConfigurationFile.Name = "lblConfigurationFile";
            this.lblConfigurationFile.Size = new System.Drawing.Size(119, 13);
            this.lblConfigurationFile.TabIndex = 6;
            this.lblConfigurationFile.Text = "Configuration File Name";
            // 
            // txtConfigurationFile
            // 
            this.txtConfigurationFile.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.txtConfigurationFile.Location = new System.Drawing.Point(6, 32);
            this.txtConfigurationFile.Name = "txtConfigurationFile";
            this.txtConfigurationFile.ReadOnly = true;
            this.txtConfigurationFile.Size = new System.Drawing.Size(605, 26);
            this.txtConfigurationFile.TabIndex = 5;
            this.txtConfigurationFile.Text = "";
            // 
            // diagOpenFile
            // 
            this.diagOpenFile.FileName = "openFileDialog1";
            // 
            // lstSoftwareFiles
            // 
            this.lstSoftwareFiles.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.Target,
            this.FileName,
            this.Version,
            this.TargetDevice});
            this.lstSoftwareFiles.HideSelection = false;
            this.lstSoftwareFiles.Location = new System.Drawing.Point(6, 64);
            this.lstSoftwareFiles.Name = "lstSoftwareFiles";
            this.lstSoftwareFiles.Size = new System.Drawing.Size(702, 93);
            this.lstSoftwareFiles.TabIndex = 8;
            this.lstSoftwareFiles.UseCompatibleStateImageBehavior = false;
            // 
            // Target
            // 
            this.Target.Text = "Target";
            this.Target.Width = 120;
            // 
            // FileName
            // 
            this.FileName.Text = "FileName";
            this.FileName.Width = 350;
            // 
            // Version
            // 
            this.Version.Text = "Version";
            this.Version.Width = 100;
            // 
            // TargetDevice
            // 
            this.TargetDevice.Text = "TargetDevice";
            this.TargetDevice.Width = 100;
            // 
            // flowLayoutPanel1
            // 
            this.flowLayoutPanel1.Controls.Add(this.grpSoftwareUpdate);
            this.flowLayoutPanel1.Controls.Add(this.grpConfigurationUpdate);
            this.flowLayoutPanel1.Controls.Add(this.grpVoiceUpdate);
            this.flowLayoutPanel1.Controls.Add(this.grpLanguageUpdate);
            this.flowLayoutPanel1.Location = new System.Drawing.Point(3, 3);
            this.flowLayoutPanel1.Name = "flowLayoutPanel1";
            this.flowLayoutPanel1.Size = new System.Drawing.Size(742, 427);
            this.flowLayoutPanel1.TabIndex = 9;
            // 
            // grpSoftwareUpdate
            // 
            this.grpSoftwareUpdate.Controls.Add(this.lstSoftwareFiles);
            this.grpSoftwareUpdate.Controls.Add(this.txtSoftwareFile);
            this.grpSoftwareUpdate.Controls.Add(this.lblSoftwareFile);
            this.grpSoftwareUpdate.Controls.Add(this.btnBrowseSoftware);
            this.grpSoftwareUpdate.Location = new System.Drawing.Point(3, 3);
            this.grpSoftwareUpdate.Name = "grpSoftwareUpdate";
            this.grpSoftwareUpdate.Size = new System.Drawing.Size(716, 168);
            this.grpSoftwareUpdate.TabIndex = 11;
            this.grpSoftwareUpdate.TabStop = false;
            // 
            // grpConfigurationUpdate
            // 
            this.grpConfigurationUpdate.Controls.Add(this.txtConfigurationFile);
            this.grpConfigurationUpdate.Controls.Add(this.btnBrowseConfiguration);
            this.grpConfigurationUpdate.Controls.Add(this.lblConfigurationFile);
            this.grpConfigurationUpdate.Location = new System.Drawing.Point(3, 177);
            this.grpConfigurationUpdate.Name = "grpConfigurationUpdate";
            this.grpConfigurationUpdate.Size = new System.Drawing.Size(716, 75);
            this.grpConfigurationUpdate.TabIndex = 10;
            this.grpConfigurationUpdate.TabStop = false;
            // 
            // grpVoiceUpdate
            // 
            this.grpVoiceUpdate.Controls.Add(this.btnBrowseVoice);
            this.grpVoiceUpdate.Controls.Add(this.lblVoiceFile);
            this.grpVoiceUpdate.Controls.Add(this.txtVoiceFile);
            this.grpVoiceUpdate.Location = new System.Drawing.Point(3, 258);
            this.grpVoiceUpdate.Name = "grpVoiceUpdate";
            this.grpVoiceUpdate.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.grpVoiceUpdate.Size = new System.Drawing.Size(716, 78);
            this.grpVoiceUpdate.TabIndex = 0;
            this.grpVoiceUpdate.TabStop = false;
            // 
            // btnBrowseVoice
            // 
            this.btnBrowseVoice.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnBrowseVoice.Location = new System.Drawing.Point(633, 30);
            this.btnBrowseVoice.Name = "btnBrowseVoice";
            this.btnBrowseVoice.Size = new System.Drawing.Size(75, 26);
            this.btnBrowseVoice.TabIndex = 10;
            this.btnBrowseVoice.Text = "Browse";
            this.btnBrowseVoice.UseVisualStyleBackColor = true;
            this.btnBrowseVoice.Click += new System.EventHandler(this.btnBrowseVoice_Click);
            // 
            // lblVoiceFile
            // 
            this.lblVoiceFile.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.lblVoiceFile.AutoSize = true;
            this.lblVoiceFile.Location = new System.Drawing.Point(3, 14);
            this.lblVoiceFile.Name = "lblVoiceFile";
            this.lblVoiceFile.Size = new System.Drawing.Size(84, 13);
            this.lblVoiceFile.TabIndex = 9;
            this.lblVoiceFile.Text = "Voice File Name";
            // 
            // txtVoiceFile
            // 
            this.txtVoiceFile.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.txtVoiceFile.Location = new System.Drawing.Point(6, 30);
            this.txtVoiceFile.Name = "txtVoiceFile";
            this.txtVoiceFile.ReadOnly = true;
            this.txtVoiceFile.Size = new System.Drawing.Size(603, 26);
            this.txtVoiceFile.TabIndex = 8;
            this.txtVoiceFile.Text = "";
            // 
            // grpLanguageUpdate
            // 
            this.grpLanguageUpdate.Controls.Add(this.btnBrowseLanguage);
            this.grpLanguageUpdate.Controls.Add(this.lblLanguageFile);
            this.grpLanguageUpdate.Controls.Add(this.txtLanguageFile);
            this.grpLanguageUpdate.Location = new System.Drawing.Point(3, 342);
            this.grpLanguageUpdate.Name = "grpLanguageUpdate";
            this.grpLanguageUpdate.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.grpLanguageUpdate.Size = new System.Drawing.Size(716, 78);
            this.grpLanguageUpdate.TabIndex = 11;
            this.grpLanguageUpdate.TabStop = false;
            // 
            // btnBrowseLanguage
            // 
            this.btnBrowseLanguage.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnBrowseLanguage.Location = new System.Drawing.Point(633, 30);
            this.btnBrowseLanguage.Name = "btnBrowseLanguage";
            this.btnBrowseLanguage.Size = new System.Drawing.Size(75, 26);
            this.btnBrowseLanguage.TabIndex = 10;
            this.btnBrowseLanguage.Text = "Browse";
            this.btnBrowseLanguage.UseVisualStyleBackColor = true;
            this.btnBrowseLanguage.Click += new System.EventHandler(this.btnBrowseLanguage_Click);
            // 
            // lblLanguageFile
            // 
            this.lblLanguageFile.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.lblLanguageFile.AutoSize = true;
            this.lblLanguageFile.Location = new System.Drawing.Point(3, 14);
            this.lblLanguageFile.Name = "lblLanguageFile";
            this.lblLanguageFile.Size = new System.Drawing.Size(105, 13);
            this.lblLanguageFile.TabIndex = 9;
            this.lblLanguageFile.Text = "Language File Name";
            // 
            // txtLanguageFile
            // 
            this.txtLanguageFile.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.txtLanguageFile.Location = new System.Drawing.Point(6, 30);
            this.txtLanguageFile.Name = "txtLanguageFile";
            this.txtLanguageFile.ReadOnly = true;
            this.txtLanguageFile.Size = new System.Drawing.Size(603, 26);
            this.txtLanguageFile.TabIndex = 8;
            this.txtLanguageFile.Text = "";
            // 
            // UpdateFileCreationUserControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.flowLayoutPanel1);
            this.Name = "UpdateFileCreationUserControl";
            this.Size = new System.Drawing.Size(748, 434);
            this.flowLayoutPanel1.ResumeLayout(false);
            this.grpSoftwareUpdate.ResumeLayout(false);
            this.grpSoftwareUpdate.PerformLayout();
            this.grpConfigurationUpdate.ResumeLayout(false);
            this.grpConfigurationUpdate.PerformLayout();
            this.grpVoiceUpdate.ResumeLayout(false);
            this.grpVoiceUpdate.PerformLayout();
            this.grpLanguageUpdate.ResumeLayout(false);
            this.grpLanguageUpdate.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        protected System.Windows.Forms.Label lblSoftwareFile;
        protected System.Windows.Forms.RichTextBox txtSoftwareFile;
        protected System.Windows.Forms.Button btnBrowseSoftware;
        protected System.Windows.Forms.Button btnBrowseConfiguration;
        protected System.Windows.Forms.Label lblConfigurationFile;
        protected System.Windows.Forms.RichTextBox txtConfigurationFile;
        private System.Windows.Forms.OpenFileDialog diagOpenFile;
        private System.Windows.Forms.ListView lstSoftwareFiles;
        private System.Windows.Forms.ColumnHeader FileName;
        private System.Windows.Forms.ColumnHeader Version;
        private System.Windows.Forms.ColumnHeader TargetDevice;
        private System.Windows.Forms.ColumnHeader Target;
        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel1;
        private System.Windows.Forms.GroupBox grpVoiceUpdate;
        protected System.Windows.Forms.Button btnBrowseVoice;
        protected System.Windows.Forms.Label lblVoiceFile;
        protected System.Windows.Forms.RichTextBox txtVoiceFile;
        private System.Windows.Forms.GroupBox grpLanguageUpdate;
        protected System.Windows.Forms.Button btnBrowseLanguage;
        protected System.Windows.Forms.Label lblLanguageFile;
        protected System.Windows.Forms.RichTextBox txtLanguageFile;
        private System.Windows.Forms.GroupBox grpSoftwareUpdate;
        private System.Windows.Forms.GroupBox grpConfigurationUpdate;
    }
}
