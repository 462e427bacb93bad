namespace CytaDor.Forms
{
    partial class HudServiceSettings
    {
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.GroupBox grpHudSettings;
        private System.Windows.Forms.CheckBox chkDeviceName;
        private System.Windows.Forms.TextBox txtDeviceName;
        private System.Windows.Forms.CheckBox chkSerialNumber;
        private System.Windows.Forms.NumericUpDown nudSerialNumber;
        private System.Windows.Forms.Button btnSetHudName;
        private CytaDor.Utilities.TextBoxGroupBox grpDeviceName;
        private CytaDor.Utilities.NumericUpDownGroupBox grpSerialNumber;
        private System.Windows.Forms.Button btnGetSettings;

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
            this.grpHudSettings = new System.Windows.Forms.GroupBox();
            this.btnGetSettings = new System.Windows.Forms.Button();
            this.grpDeviceName = new CytaDor.Utilities.TextBoxGroupBox();
            this.chkDeviceName = new System.Windows.Forms.CheckBox();
            this.txtDeviceName = new System.Windows.Forms.TextBox();
            this.grpSerialNumber = new CytaDor.Utilities.NumericUpDownGroupBox();
            this.chkSerialNumber = new System.Windows.Forms.CheckBox();
            this.nudSerialNumber = new System.Windows.Forms.NumericUpDown();
            this.btnSetHudName = new System.Windows.Forms.Button();
            this.grpHudSettings.SuspendLayout();
            this.grpDeviceName.SuspendLayout();
            this.grpSerialNumber.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudSerialNumber)).BeginInit();
            this.SuspendLayout();
            // 
            // grpHudSettings
            // 
            this.grpHudSettings.Controls.Add(this.btnGetSettings);
            this.grpHudSettings.Controls.Add(this.grpDeviceName);
            this.grpHudSettings.Controls.Add(this.grpSerialNumber);
            this.grpHudSettings.Controls.Add(this.btnSetHudName);
            this.grpHudSettings.Location = new System.Drawing.Point(3, 3);
            this.grpHudSettings.Name = "grpHudSettings";
            this.grpHudSettings.Size = new System.Drawing.Size(266, 277);
            this.grpHudSettings.TabIndex = 74;
            this.grpHudSettings.TabStop = false;
            this.grpHudSettings.Text = "HUD";
            // 
            // btnGetSettings
            // 
            this.btnGetSettings.Location = new System.Drawing.Point(173, 225);
            this.btnGetSettings.Name = "btnGetSettings";
            this.btnGetSettings.Size = new System.Drawing.Size(82, 34);
            this.btnGetSettings.TabIndex = 76;
            this.btnGetSettings.Text = "Get Settings";
            this.btnGetSettings.UseVisualStyleBackColor = true;
            this.btnGetSettings.Click += new System.EventHandler(this.btnGetSettings_Click);
            // 
            // grpDeviceName
            // 
            this.grpDeviceName.Controls.Add(this.chkDeviceName);
            this.grpDeviceName.Controls.Add(this.txtDeviceName);
            this.grpDeviceName.Location = new System.Drawing.Point(6, 19);
            this.grpDeviceName.Name = "grpDeviceName";
            this.grpDeviceName.SelectedValue = null;
            this.grpDeviceName.Size = new System.Drawing.Size(249, 66);
            this.grpDeviceName.TabIndex = 75;
            this.grpDeviceName.TabStop = false;
            this.grpDeviceName.Text = "Name";
            // 
            // chkDeviceName
            // 
            this.chkDeviceName.AutoSize = true;
            this.chkDeviceName.Location = new System.Drawing.Point(221, 45);
            this.chkDeviceName.Name = "chkDeviceName";
            this.chkDeviceName.Size = new System.Drawing.Size(15, 14);
            this.chkDeviceName.TabIndex = 1;
            this.chkDeviceName.UseVisualStyleBackColor = true;
            // 
            // txtDeviceName
            // 
            this.txtDeviceName.Enabled = false;
            this.txtDeviceName.Location = new System.Drawing.Point(6, 19);
            this.txtDeviceName.MaxLength = 15;
            this.txtDeviceName.Name = "txtDeviceName";
            this.txtDeviceName.Size = new System.Drawing.Size(230, 20);
            this.txtDeviceName.TabIndex = 0;
            // 
            // grpSerialNumber
            // 
            this.grpSerialNumber.Controls.Add(this.chkSerialNumber);
            this.grpSerialNumber.Controls.Add(this.nudSerialNumber);
            this.grpSerialNumber.Location = new System.Drawing.Point(6, 91);
            this.grpSerialNumber.Name = "grpSerialNumber";
            this.grpSerialNumber.SelectedValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.grpSerialNumber.Size = new System.Drawing.Size(249, 66);
            this.grpSerialNumber.TabIndex = 75;
            this.grpSerialNumber.TabStop = false;
            this.grpSerialNumber.Text = "S/N";
            // 
            // chkSerialNumber
            // 
            this.chkSerialNumber.AutoSize = true;
            this.chkSerialNumber.Location = new System.Drawing.Point(221, 45);
            this.chkSerialNumber.Name = "chkSerialNumber";
            this.chkSerialNumber.Size = new System.Drawing.Size(15, 14);
            this.chkSerialNumber.TabIndex = 63;
            this.chkSerialNumber.UseVisualStyleBackColor = true;
            // 
            // nudSerialNumber
            // 
            this.nudSerialNumber.Enabled = false;
            this.nudSerialNumber.Location = new System.Drawing.Point(6, 19);
            this.nudSerialNumber.Maximum = new decimal(new int[] {
            -1,
            0,
            0,
            0});
            this.nudSerialNumber.Name = "nudSerialNumber";
            this.nudSerialNumber.Size = new System.Drawing.Size(230, 20);
            this.nudSerialNumber.TabIndex = 62;
            // 
            // btnSetHudName
            // 
            this.btnSetHudName.Location = new System.Drawing.Point(173, 185);
            this.btnSetHudName.Name = "btnSetHudName";
            this.btnSetHudName.Size = new System.Drawing.Size(82, 34);
            this.btnSetHudName.TabIndex = 71;
            this.btnSetHudName.Text = "Set to device";
            this.btnSetHudName.UseVisualStyleBackColor = true;
            this.btnSetHudName.Click += new System.EventHandler(this.btnSetHudName_Click);
            // 
            // HudServiceSettings
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.grpHudSettings);
            this.Name = "HudServiceSettings";
            this.Size = new System.Drawing.Size(945, 622);
            this.grpHudSettings.ResumeLayout(false);
            this.grpDeviceName.ResumeLayout(false);
            this.grpDeviceName.PerformLayout();
            this.grpSerialNumber.ResumeLayout(false);
            this.grpSerialNumber.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudSerialNumber)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
