namespace CytaDor.Forms.OptionsFormTabs
{
    partial class BacUserSettings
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

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.GetOnlyIdCheckBox = new System.Windows.Forms.CheckBox();
            this.grpTelemetryFields = new System.Windows.Forms.GroupBox();
            this.grpRepeater = new CytaDor.Utilities.RepeaterGroupBox();
            this.numericUpDownR4 = new System.Windows.Forms.NumericUpDown();
            this.numericUpDownR1 = new System.Windows.Forms.NumericUpDown();
            this.lblRepeater = new System.Windows.Forms.Label();
            this.numericUpDownR2 = new System.Windows.Forms.NumericUpDown();
            this.numericUpDownR3 = new System.Windows.Forms.NumericUpDown();
            this.grpNetwork = new CytaDor.Utilities.NumericUpDownGroupBox();
            this.numericUpDownID = new System.Windows.Forms.NumericUpDown();
            this.lblNetworkID = new System.Windows.Forms.Label();
            this.grpTeam = new CytaDor.Utilities.TextBoxGroupBox();
            this.TeamTextBox = new System.Windows.Forms.TextBox();
            this.teamLable = new System.Windows.Forms.Label();
            this.SetUserNameCheckBox = new System.Windows.Forms.CheckBox();
            this.userNameLable = new System.Windows.Forms.Label();
            this.getUserButton = new System.Windows.Forms.Button();
            this.saveUserButton = new System.Windows.Forms.Button();
            this.userInfoLine1TextBox = new System.Windows.Forms.TextBox();
            this.grpUserName = new CytaDor.Utilities.TextBoxGroupBox();
            this.grpTelemetryFields.SuspendLayout();
            this.grpRepeater.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownR4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownR1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownR2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownR3)).BeginInit();
            this.grpNetwork.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownID)).BeginInit();
            this.grpTeam.SuspendLayout();
            this.grpUserName.SuspendLayout();
            this.SuspendLayout();
            // 
            // GetOnlyIdCheckBox
            // 
            this.GetOnlyIdCheckBox.AutoSize = true;
            this.GetOnlyIdCheckBox.Checked = true;
            this.GetOnlyIdCheckBox.CheckState = System.Windows.Forms.CheckState.Checked;
            this.GetOnlyIdCheckBox.Location = new System.Drawing.Point(76, 363);
            this.GetOnlyIdCheckBox.Name = "GetOnlyIdCheckBox";
            this.GetOnlyIdCheckBox.Size = new System.Drawing.Size(534, 17);
            this.GetOnlyIdCheckBox.TabIndex = 80;
            this.GetOnlyIdCheckBox.Text = "Check this box to set user information if RFID card is NOT used (Information will be set by HUD and Lordadex)";
            this.GetOnlyIdCheckBox.UseVisualStyleBackColor = true;
            // 
            // grpTelemetryFields
            // 
            this.grpTelemetryFields.Controls.Add(this.grpRepeater);
            this.grpTelemetryFields.Controls.Add(this.grpNetwork);
            this.grpTelemetryFields.Controls.Add(this.grpTeam);
            this.grpTelemetryFields.Location = new System.Drawing.Point(76, 112);
            this.grpTelemetryFields.Name = "grpTelemetryFields";
            this.grpTelemetryFields.Size = new System.Drawing.Size(295, 214);
            this.grpTelemetryFields.TabIndex = 79;
            this.grpTelemetryFields.TabStop = false;
            this.grpTelemetryFields.Text = "Fields used by telemetry";
            // 
            // grpRepeater
            // 
            this.grpRepeater.Controls.Add(this.numericUpDownR4);
            this.grpRepeater.Controls.Add(this.numericUpDownR1);
            this.grpRepeater.Controls.Add(this.lblRepeater);
            this.grpRepeater.Controls.Add(this.numericUpDownR2);
            this.grpRepeater.Controls.Add(this.numericUpDownR3);
            this.grpRepeater.Location = new System.Drawing.Point(10, 138);
            this.grpRepeater.Name = "grpRepeater";
            this.grpRepeater.Selected = null;
            this.grpRepeater.Size = new System.Drawing.Size(268, 67);
            this.grpRepeater.TabIndex = 83;
            this.grpRepeater.TabStop = false;
            // 
            // numericUpDownR4
            // 
            this.numericUpDownR4.Location = new System.Drawing.Point(203, 25);
            this.numericUpDownR4.Maximum = new decimal(new int[] { 99, 0, 0, 0 });
            this.numericUpDownR4.Name = "numericUpDownR4";
            this.numericUpDownR4.Size = new System.Drawing.Size(35, 20);
            this.numericUpDownR4.TabIndex = 70;
            // 
            // numericUpDownR1
            // 
            this.numericUpDownR1.Location = new System.Drawing.Point(80, 25);
            this.numericUpDownR1.Maximum = new decimal(new int[] { 99, 0, 0, 0 });
            this.numericUpDownR1.Name = "numericUpDownR1";
            this.numericUpDownR1.Size = new System.Drawing.Size(35, 20);
            this.numericUpDownR1.TabIndex = 67;
            // 
            // lblRepeater
            // 
            this.lblRepeater.AutoSize = true;
            this.lblRepeater.Location = new System.Drawing.Point(10, 27);
            this.lblRepeater.Name = "lblRepeater";
            this.lblRepeater.Size = new System.Drawing.Size(54, 13);
            this.lblRepeater.TabIndex = 73;
            this.lblRepeater.Text = "Repeater:";
            // 
            // numericUpDownR2
            // 
            this.numericUpDownR2.Location = new System.Drawing.Point(121, 25);
            this.numericUpDownR2.Maximum = new decimal(new int[] { 99, 0, 0, 0 });
            this.numericUpDownR2.Name = "numericUpDownR2";
            this.numericUpDownR2.Size = new System.Drawing.Size(35, 20);
            this.numericUpDownR2.TabIndex = 68;
            // 
            // numericUpDownR3
            // 
            this.numericUpDownR3.Location = new System.Drawing.Point(162, 25);
            this.numericUpDownR3.Maximum = new decimal(new int[] { 99, 0, 0, 0 });
            this.numericUpDownR3.Name = "numericUpDownR3";
            this.numericUpDownR3.Size = new System.Drawing.Size(35, 20);
            this.numericUpDownR3.TabIndex = 69;
            // 
            // grpNetwork
            // 
            this.grpNetwork.Controls.Add(this.numericUpDownID);
            this.grpNetwork.Controls.Add(this.lblNetworkID);
            this.grpNetwork.Location = new System.Drawing.Point(10, 80);
            this.grpNetwork.Name = "grpNetwork";
            this.grpNetwork.SelectedValue = new decimal(new int[] { 0, 0, 0, 0 });
            this.grpNetwork.Size = new System.Drawing.Size(268, 52);
            this.grpNetwork.TabIndex = 83;
            this.grpNetwork.TabStop = false;
            // 
            // numericUpDownID
            // 
            this.numericUpDownID.Location = new System.Drawing.Point(138, 19);
            this.numericUpDownID.Maximum = new decimal(new int[] { 99, 0, 0, 0 });
            this.numericUpDownID.Name = "numericUpDownID";
            this.numericUpDownID.Size = new System.Drawing.Size(35, 20);
            this.numericUpDownID.TabIndex = 71;
            // 
            // lblNetworkID
            // 
            this.lblNetworkID.AutoSize = true;
            this.lblNetworkID.Location = new System.Drawing.Point(10, 21);
            this.lblNetworkID.Name = "lblNetworkID";
            this.lblNetworkID.Size = new System.Drawing.Size(99, 13);
            this.lblNetworkID.TabIndex = 72;
            this.lblNetworkID.Text = "C-node network ID:";
            // 
            // grpTeam
            // 
            this.grpTeam.Controls.Add(this.TeamTextBox);
            this.grpTeam.Controls.Add(this.teamLable);
            this.grpTeam.Location = new System.Drawing.Point(10, 19);
            this.grpTeam.Name = "grpTeam";
            this.grpTeam.SelectedValue = null;
            this.grpTeam.Size = new System.Drawing.Size(268, 55);
            this.grpTeam.TabIndex = 83;
            this.grpTeam.TabStop = false;
            // 
            // TeamTextBox
            // 
            this.TeamTextBox.Location = new System.Drawing.Point(93, 19);
            this.TeamTextBox.Name = "TeamTextBox";
            this.TeamTextBox.Size = new System.Drawing.Size(126, 20);
            this.TeamTextBox.TabIndex = 0;
            // 
            // teamLable
            // 
            this.teamLable.AutoSize = true;
            this.teamLable.Location = new System.Drawing.Point(10, 22);
            this.teamLable.Name = "teamLable";
            this.teamLable.Size = new System.Drawing.Size(34, 13);
            this.teamLable.TabIndex = 66;
            this.teamLable.Text = "Team";
            // 
            // SetUserNameCheckBox
            // 
            this.SetUserNameCheckBox.AutoSize = true;
            this.SetUserNameCheckBox.Location = new System.Drawing.Point(285, 31);
            this.SetUserNameCheckBox.Name = "SetUserNameCheckBox";
            this.SetUserNameCheckBox.Size = new System.Drawing.Size(274, 17);
            this.SetUserNameCheckBox.TabIndex = 78;
            this.SetUserNameCheckBox.Text = "Check this box to set user name if HUD is NOT used";
            this.SetUserNameCheckBox.UseVisualStyleBackColor = true;
            // 
            // userNameLable
            // 
            this.userNameLable.AutoSize = true;
            this.userNameLable.Location = new System.Drawing.Point(17, 31);
            this.userNameLable.Name = "userNameLable";
            this.userNameLable.Size = new System.Drawing.Size(60, 13);
            this.userNameLable.TabIndex = 77;
            this.userNameLable.Text = "User Name";
            // 
            // getUserButton
            // 
            this.getUserButton.Location = new System.Drawing.Point(713, 363);
            this.getUserButton.Name = "getUserButton";
            this.getUserButton.Size = new System.Drawing.Size(82, 34);
            this.getUserButton.TabIndex = 76;
            this.getUserButton.Text = "Get User";
            this.getUserButton.UseVisualStyleBackColor = true;
            this.getUserButton.Click += new System.EventHandler(this.getUserButton_Click);
            // 
            // saveUserButton
            // 
            this.saveUserButton.Location = new System.Drawing.Point(712, 323);
            this.saveUserButton.Name = "saveUserButton";
            this.saveUserButton.Size = new System.Drawing.Size(83, 34);
            this.saveUserButton.TabIndex = 75;
            this.saveUserButton.Text = "Set User";
            this.saveUserButton.UseVisualStyleBackColor = true;
            this.saveUserButton.Click += new System.EventHandler(this.saveUserButton_Click);
            // 
            // userInfoLine1TextBox
            // 
            this.userInfoLine1TextBox.Enabled = false;
            this.userInfoLine1TextBox.Location = new System.Drawing.Point(84, 28);
            this.userInfoLine1TextBox.Name = "userInfoLine1TextBox";
            this.userInfoLine1TextBox.Size = new System.Drawing.Size(126, 20);
            this.userInfoLine1TextBox.TabIndex = 74;
            // 
            // grpUserName
            // 
            this.grpUserName.Controls.Add(this.userInfoLine1TextBox);
            this.grpUserName.Controls.Add(this.userNameLable);
            this.grpUserName.Controls.Add(this.SetUserNameCheckBox);
            this.grpUserName.Location = new System.Drawing.Point(76, 15);
            this.grpUserName.Name = "grpUserName";
            this.grpUserName.SelectedValue = null;
            this.grpUserName.Size = new System.Drawing.Size(684, 73);
            this.grpUserName.TabIndex = 82;
            this.grpUserName.TabStop = false;
            // 
            // BacUserSettings
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.grpUserName);
            this.Controls.Add(this.GetOnlyIdCheckBox);
            this.Controls.Add(this.grpTelemetryFields);
            this.Controls.Add(this.getUserButton);
            this.Controls.Add(this.saveUserButton);
            this.Margin = new System.Windows.Forms.Padding(2);
            this.Name = "BacUserSettings";
            this.Size = new System.Drawing.Size(868, 437);
            this.grpTelemetryFields.ResumeLayout(false);
            this.grpRepeater.ResumeLayout(false);
            this.grpRepeater.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownR4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownR1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownR2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownR3)).EndInit();
            this.grpNetwork.ResumeLayout(false);
            this.grpNetwork.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownID)).EndInit();
            this.grpTeam.ResumeLayout(false);
            this.grpTeam.PerformLayout();
            this.grpUserName.ResumeLayout(false);
            this.grpUserName.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.CheckBox GetOnlyIdCheckBox;
        private System.Windows.Forms.GroupBox grpTelemetryFields;
        private CytaDor.Utilities.NumericUpDownGroupBox grpNetwork;
        private System.Windows.Forms.NumericUpDown numericUpDownID;
        private System.Windows.Forms.Label lblNetworkID;
        private CytaDor.Utilities.TextBoxGroupBox grpTeam;
        private System.Windows.Forms.TextBox TeamTextBox;
        private System.Windows.Forms.Label teamLable;
        private System.Windows.Forms.Label lblRepeater;
        private System.Windows.Forms.NumericUpDown numericUpDownR4;
        private System.Windows.Forms.NumericUpDown numericUpDownR3;
        private System.Windows.Forms.NumericUpDown numericUpDownR2;
        private System.Windows.Forms.NumericUpDown numericUpDownR1;
        private System.Windows.Forms.CheckBox SetUserNameCheckBox;
        private System.Windows.Forms.Label userNameLable;
        private System.Windows.Forms.Button getUserButton;
        private System.Windows.Forms.Button saveUserButton;
        private System.Windows.Forms.TextBox userInfoLine1TextBox;
        private CytaDor.Utilities.TextBoxGroupBox grpUserName;
        private CytaDor.Utilities.RepeaterGroupBox grpRepeater;
    }
}
