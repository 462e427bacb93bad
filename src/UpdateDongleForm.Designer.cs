namespace CytaDor
{
    partial class UpdateDongleForm
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(UpdateDongleForm));
            this.btnUpdate = new System.Windows.Forms.Button();
            this.txtMac1 = new System.Windows.Forms.TextBox();
            this.txtMac2 = new System.Windows.Forms.TextBox();
            this.txtMac3 = new System.Windows.Forms.TextBox();
            this.txtMac4 = new System.Windows.Forms.TextBox();
            this.txtMac5 = new System.Windows.Forms.TextBox();
            this.txtMac6 = new System.Windows.Forms.TextBox();
            this.txtMac7 = new System.Windows.Forms.TextBox();
            this.txtMac8 = new System.Windows.Forms.TextBox();
            this.btnSetMacAddress = new System.Windows.Forms.Button();
            this.grpbox_DongleMac = new System.Windows.Forms.GroupBox();
            this.btnEnableManualDongleMac = new System.Windows.Forms.Button();
            this.DongleFileNameLable = new System.Windows.Forms.Label();
            this.DonglefileNameTextBox = new System.Windows.Forms.TextBox();
            this.DonglegetMacFFileButton = new System.Windows.Forms.Button();
            this.DongleOpenMacFile = new System.Windows.Forms.Button();
            this.lblMacOk = new System.Windows.Forms.Label();
            this.grpbox_DongleInfo = new System.Windows.Forms.GroupBox();
            this.DongleEUICurrentTextBox = new System.Windows.Forms.RichTextBox();
            this.DongleEUIlable = new System.Windows.Forms.Label();
            this.swVersionLable = new System.Windows.Forms.Label();
            this.swVersionTextBox = new System.Windows.Forms.RichTextBox();
            this.btnDebug = new System.Windows.Forms.Button();
            this.grpbox_DongleMac.SuspendLayout();
            this.grpbox_DongleInfo.SuspendLayout();
            this.SuspendLayout();
            // 
            // btnUpdate
            // 
            this.btnUpdate.Enabled = false;
            this.btnUpdate.Location = new System.Drawing.Point(12, 106);
            this.btnUpdate.Name = "btnUpdate";
            this.btnUpdate.Size = new System.Drawing.Size(189, 23);
            this.btnUpdate.TabIndex = 2;
            this.btnUpdate.Text = "Update Software";
            this.btnUpdate.UseVisualStyleBackColor = true;
            this.btnUpdate.Click += new System.EventHandler(this.btnUpdate_Click);
            // 
            // txtMac1
            // 
            this.txtMac1.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
            this.txtMac1.Location = new System.Drawing.Point(12, 97);
            this.txtMac1.Name = "txtMac1";
            this.txtMac1.Size = new System.Drawing.Size(33, 20);
            this.txtMac1.TabIndex = 4;
            this.txtMac1.Text = "FF";
            // 
            // txtMac2
            // 
            this.txtMac2.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
            this.txtMac2.Location = new System.Drawing.Point(51, 97);
            this.txtMac2.Name = "txtMac2";
            this.txtMac2.Size = new System.Drawing.Size(33, 20);
            this.txtMac2.TabIndex = 5;
            this.txtMac2.Text = "FF";
            // 
            // txtMac3
            // 
            this.txtMac3.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
            this.txtMac3.Location = new System.Drawing.Point(90, 97);
            this.txtMac3.Name = "txtMac3";
            this.txtMac3.Size = new System.Drawing.Size(33, 20);
            this.txtMac3.TabIndex = 6;
            this.txtMac3.Text = "FF";
            // 
            // txtMac4
            // 
            this.txtMac4.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
            this.txtMac4.Location = new System.Drawing.Point(129, 97);
            this.txtMac4.Name = "txtMac4";
            this.txtMac4.Size = new System.Drawing.Size(33, 20);
            this.txtMac4.TabIndex = 7;
            this.txtMac4.Text = "FF";
            // 
            // txtMac5
            // 
            this.txtMac5.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
            this.txtMac5.Location = new System.Drawing.Point(168, 97);
            this.txtMac5.Name = "txtMac5";
            this.txtMac5.Size = new System.Drawing.Size(33, 20);
            this.txtMac5.TabIndex = 8;
            this.txtMac5.Text = "FF";
            // 
            // txtMac6
            // 
            this.txtMac6.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
            this.txtMac6.Location = new System.Drawing.Point(207, 97);
            this.txtMac6.Name = "txtMac6";
            this.txtMac6.Size = new System.Drawing.Size(33, 20);
            this.txtMac6.TabIndex = 9;
            this.txtMac6.Text = "FF";
            // 
            // txtMac7
            // 
            this.txtMac7.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
            this.txtMac7.Location = new System.Drawing.Point(246, 97);
            this.txtMac7.MaxLength = 2;
            this.txtMac7.Name = "txtMac7";
            this.txtMac7.Size = new System.Drawing.Size(33, 20);
            this.txtMac7.TabIndex = 10;
            this.txtMac7.Text = "FF";
            // 
            // txtMac8
            // 
            this.txtMac8.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
            this.txtMac8.Location = new System.Drawing.Point(285, 97);
            this.txtMac8.MaxLength = 2;
            this.txtMac8.Name = "txtMac8";
            this.txtMac8.Size = new System.Drawing.Size(33, 20);
            this.txtMac8.TabIndex = 11;
            this.txtMac8.Text = "FF";
            // 
            // btnSetMacAddress
            // 
            this.btnSetMacAddress.Location = new System.Drawing.Point(12, 123);
            this.btnSetMacAddress.Name = "btnSetMacAddress";
            this.btnSetMacAddress.Size = new System.Drawing.Size(111, 23);
            this.btnSetMacAddress.TabIndex = 12;
            this.btnSetMacAddress.Text = "Set mac address";
            this.btnSetMacAddress.UseVisualStyleBackColor = true;
            this.btnSetMacAddress.Click += new System.EventHandler(this.btnSetMacAddress_Click);
            // 
            // grpbox_DongleMac
            // 
            this.grpbox_DongleMac.Controls.Add(this.btnEnableManualDongleMac);
            this.grpbox_DongleMac.Controls.Add(this.DongleFileNameLable);
            this.grpbox_DongleMac.Controls.Add(this.DonglefileNameTextBox);
            this.grpbox_DongleMac.Controls.Add(this.DonglegetMacFFileButton);
            this.grpbox_DongleMac.Controls.Add(this.DongleOpenMacFile);
            this.grpbox_DongleMac.Controls.Add(this.lblMacOk);
            this.grpbox_DongleMac.Controls.Add(this.btnSetMacAddress);
            this.grpbox_DongleMac.Controls.Add(this.txtMac1);
            this.grpbox_DongleMac.Controls.Add(this.txtMac8);
            this.grpbox_DongleMac.Controls.Add(this.txtMac2);
            this.grpbox_DongleMac.Controls.Add(this.txtMac7);
            this.grpbox_DongleMac.Controls.Add(this.txtMac3);
            this.grpbox_DongleMac.Controls.Add(this.txtMac6);
            this.grpbox_DongleMac.Controls.Add(this.txtMac4);
            this.grpbox_DongleMac.Controls.Add(this.txtMac5);
            this.grpbox_DongleMac.Location = new System.Drawing.Point(12, 153);
            this.grpbox_DongleMac.Name = "grpbox_DongleMac";
            this.grpbox_DongleMac.Size = new System.Drawing.Size(392, 152);
            this.grpbox_DongleMac.TabIndex = 13;
            this.grpbox_DongleMac.TabStop = false;
            this.grpbox_DongleMac.Text = "Update Norbelor dongle mac address";
            // 
            // btnEnableManualDongleMac
            // 
            this.btnEnableManualDongleMac.Location = new System.Drawing.Point(207, 123);
            this.btnEnableManualDongleMac.Name = "btnEnableManualDongleMac";
            this.btnEnableManualDongleMac.Size = new System.Drawing.Size(177, 23);
            this.btnEnableManualDongleMac.TabIndex = 24;
            this.btnEnableManualDongleMac.Text = "Enable Manual Dongle Mac";
            this.btnEnableManualDongleMac.UseVisualStyleBackColor = true;
            this.btnEnableManualDongleMac.Click += new System.EventHandler(this.btnEnableManualDongleMac_Click);
            // 
            // DongleFileNameLable
            // 
            this.DongleFileNameLable.AutoSize = true;
            this.DongleFileNameLable.Location = new System.Drawing.Point(9, 19);
            this.DongleFileNameLable.Name = "DongleFileNameLable";
            this.DongleFileNameLable.Size = new System.Drawing.Size(57, 13);
            this.DongleFileNameLable.TabIndex = 23;
            this.DongleFileNameLable.Text = "File Name:";
            // 
            // DonglefileNameTextBox
            // 
            this.DonglefileNameTextBox.Location = new System.Drawing.Point(72, 19);
            this.DonglefileNameTextBox.Name = "DonglefileNameTextBox";
            this.DonglefileNameTextBox.Size = new System.Drawing.Size(250, 20);
            this.DonglefileNameTextBox.TabIndex = 22;
            // 
            // DonglegetMacFFileButton
            // 
            this.DonglegetMacFFileButton.Enabled = false;
            this.DonglegetMacFFileButton.Location = new System.Drawing.Point(207, 45);
            this.DonglegetMacFFileButton.Name = "DonglegetMacFFileButton";
            this.DonglegetMacFFileButton.Size = new System.Drawing.Size(177, 23);
            this.DonglegetMacFFileButton.TabIndex = 21;
            this.DonglegetMacFFileButton.Text = "Get New Mac From File";
            this.DonglegetMacFFileButton.UseVisualStyleBackColor = true;
            this.DonglegetMacFFileButton.Click += new System.EventHandler(this.DonglegetMacFFileButton_Click);
            // 
            // DongleOpenMacFile
            // 
            this.DongleOpenMacFile.Location = new System.Drawing.Point(328, 19);
            this.DongleOpenMacFile.Name = "DongleOpenMacFile";
            this.DongleOpenMacFile.Size = new System.Drawing.Size(56, 20);
            this.DongleOpenMacFile.TabIndex = 20;
            this.DongleOpenMacFile.Text = "Browse...";
            this.DongleOpenMacFile.UseVisualStyleBackColor = true;
            this.DongleOpenMacFile.Click += new System.EventHandler(this.USBSerialDeviceOpenMacFile_Click);
            // 
            // lblMacOk
            // 
            this.lblMacOk.AutoSize = true;
            this.lblMacOk.Location = new System.Drawing.Point(10, 81);
            this.lblMacOk.Name = "lblMacOk";
            this.lblMacOk.Size = new System.Drawing.Size(35, 13);
            this.lblMacOk.TabIndex = 13;
            this.lblMacOk.Text = "label1";
            // 
            // grpbox_DongleInfo
            // 
            this.grpbox_DongleInfo.Controls.Add(this.DongleEUICurrentTextBox);
            this.grpbox_DongleInfo.Controls.Add(this.DongleEUIlable);
            this.grpbox_DongleInfo.Controls.Add(this.swVersionLable);
            this.grpbox_DongleInfo.Controls.Add(this.swVersionTextBox);
            this.grpbox_DongleInfo.Controls.Add(this.btnDebug);
            this.grpbox_DongleInfo.Controls.Add(this.btnUpdate);
            this.grpbox_DongleInfo.Location = new System.Drawing.Point(12, 12);
            this.grpbox_DongleInfo.Name = "grpbox_DongleInfo";
            this.grpbox_DongleInfo.Size = new System.Drawing.Size(392, 135);
            this.grpbox_DongleInfo.TabIndex = 14;
            this.grpbox_DongleInfo.TabStop = false;
            this.grpbox_DongleInfo.Text = "Norbelor dongle info";
            this.grpbox_DongleInfo.Enter += new System.EventHandler(this.groupBox2_Enter);
            // 
            // DongleEUICurrentTextBox
            // 
            this.DongleEUICurrentTextBox.Location = new System.Drawing.Point(182, 19);
            this.DongleEUICurrentTextBox.Name = "DongleEUICurrentTextBox";
            this.DongleEUICurrentTextBox.ReadOnly = true;
            this.DongleEUICurrentTextBox.Size = new System.Drawing.Size(204, 20);
            this.DongleEUICurrentTextBox.TabIndex = 10;
            this.DongleEUICurrentTextBox.Text = "";
            // 
            // DongleEUIlable
            // 
            this.DongleEUIlable.AutoSize = true;
            this.DongleEUIlable.Location = new System.Drawing.Point(9, 26);
            this.DongleEUIlable.Name = "DongleEUIlable";
            this.DongleEUIlable.Size = new System.Drawing.Size(33, 13);
            this.DongleEUIlable.TabIndex = 9;
            this.DongleEUIlable.Text = "MAC:";
            // 
            // swVersionLable
            // 
            this.swVersionLable.AutoSize = true;
            this.swVersionLable.Location = new System.Drawing.Point(9, 52);
            this.swVersionLable.Name = "swVersionLable";
            this.swVersionLable.Size = new System.Drawing.Size(124, 13);
            this.swVersionLable.TabIndex = 8;
            this.swVersionLable.Text = "Current software version:";
            // 
            // swVersionTextBox
            // 
            this.swVersionTextBox.Location = new System.Drawing.Point(182, 45);
            this.swVersionTextBox.Name = "swVersionTextBox";
            this.swVersionTextBox.ReadOnly = true;
            this.swVersionTextBox.Size = new System.Drawing.Size(204, 20);
            this.swVersionTextBox.TabIndex = 7;
            this.swVersionTextBox.Text = "";
            // 
            // btnDebug
            // 
            this.btnDebug.Location = new System.Drawing.Point(311, 106);
            this.btnDebug.Name = "btnDebug";
            this.btnDebug.Size = new System.Drawing.Size(75, 23);
            this.btnDebug.TabIndex = 3;
            this.btnDebug.Text = "WriteDebug";
            this.btnDebug.UseVisualStyleBackColor = true;
            this.btnDebug.Click += new System.EventHandler(this.btnDebug_Click);
            // 
            // UpdateDongleForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(431, 317);
            this.Controls.Add(this.grpbox_DongleInfo);
            this.Controls.Add(this.grpbox_DongleMac);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "UpdateDongleForm";
            this.Text = "UpdateDongleForm";
            this.grpbox_DongleMac.ResumeLayout(false);
            this.grpbox_DongleMac.PerformLayout();
            this.grpbox_DongleInfo.ResumeLayout(false);
            this.grpbox_DongleInfo.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion
        private System.Windows.Forms.Button btnUpdate;
        private System.Windows.Forms.TextBox txtMac1;
        private System.Windows.Forms.TextBox txtMac2;
        private System.Windows.Forms.TextBox txtMac3;
        private System.Windows.Forms.TextBox txtMac4;
        private System.Windows.Forms.TextBox txtMac5;
        private System.Windows.Forms.TextBox txtMac6;
        private System.Windows.Forms.TextBox txtMac7;
        private System.Windows.Forms.TextBox txtMac8;
        private System.Windows.Forms.Button btnSetMacAddress;
        private System.Windows.Forms.GroupBox grpbox_DongleMac;
        private System.Windows.Forms.Label lblMacOk;
        private System.Windows.Forms.GroupBox grpbox_DongleInfo;
        private System.Windows.Forms.Button btnDebug;
        private System.Windows.Forms.RichTextBox swVersionTextBox;
        private System.Windows.Forms.Label swVersionLable;
        private System.Windows.Forms.RichTextBox DongleEUICurrentTextBox;
        private System.Windows.Forms.Label DongleEUIlable;
        private System.Windows.Forms.Button btnEnableManualDongleMac;
        private System.Windows.Forms.Label DongleFileNameLable;
        private System.Windows.Forms.TextBox DonglefileNameTextBox;
        private System.Windows.Forms.Button DonglegetMacFFileButton;
        private System.Windows.Forms.Button DongleOpenMacFile;
    }
}
