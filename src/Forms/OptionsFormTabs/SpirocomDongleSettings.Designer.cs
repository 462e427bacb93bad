namespace CytaDor.Forms.OptionsFormTabs
{
    partial class SpirocomDongleSettings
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
            this.countrySelectGrpBox = new CytaDor.Utilities.RadioButtonGroupBox();
            this.rbtnCountryEU = new System.Windows.Forms.RadioButton();
            this.rbtnCountryUS = new System.Windows.Forms.RadioButton();
            this.btnSendConfiguration = new System.Windows.Forms.Button();
            this.btnReadConfiguration = new System.Windows.Forms.Button();
            this.countrySelectGrpBox.SuspendLayout();
            this.SuspendLayout();
            // 
            // countrySelectGrpBox
            // 
            this.countrySelectGrpBox.Controls.Add(this.rbtnCountryEU);
            this.countrySelectGrpBox.Controls.Add(this.rbtnCountryUS);
            this.countrySelectGrpBox.Enabled = false;
            this.countrySelectGrpBox.Location = new System.Drawing.Point(12, 14);
            this.countrySelectGrpBox.Name = "countrySelectGrpBox";
            this.countrySelectGrpBox.Selected = 0;
            this.countrySelectGrpBox.Size = new System.Drawing.Size(190, 108);
            this.countrySelectGrpBox.TabIndex = 23;
            this.countrySelectGrpBox.TabStop = false;
            this.countrySelectGrpBox.Text = "Country Selection";
            // 
            // rbtnCountryEU
            // 
            this.rbtnCountryEU.AutoSize = true;
            this.rbtnCountryEU.Location = new System.Drawing.Point(6, 42);
            this.rbtnCountryEU.Name = "rbtnCountryEU";
            this.rbtnCountryEU.Size = new System.Drawing.Size(40, 17);
            this.rbtnCountryEU.TabIndex = 5;
            this.rbtnCountryEU.Text = "EU";
            this.rbtnCountryEU.UseVisualStyleBackColor = true;
            // 
            // rbtnCountryUS
            // 
            this.rbtnCountryUS.AutoSize = true;
            this.rbtnCountryUS.Location = new System.Drawing.Point(6, 19);
            this.rbtnCountryUS.Name = "rbtnCountryUS";
            this.rbtnCountryUS.Size = new System.Drawing.Size(40, 17);
            this.rbtnCountryUS.TabIndex = 4;
            this.rbtnCountryUS.Text = "US";
            this.rbtnCountryUS.UseVisualStyleBackColor = true;
            // 
            // btnSendConfiguration
            // 
            this.btnSendConfiguration.Enabled = false;
            this.btnSendConfiguration.Location = new System.Drawing.Point(704, 482);
            this.btnSendConfiguration.Name = "btnSendConfiguration";
            this.btnSendConfiguration.Size = new System.Drawing.Size(158, 23);
            this.btnSendConfiguration.TabIndex = 26;
            this.btnSendConfiguration.Text = "Send Configuration";
            this.btnSendConfiguration.UseVisualStyleBackColor = true;
            this.btnSendConfiguration.Click += new System.EventHandler(this.btnSendConfiguration_Click);
            // 
            // btnReadConfiguration
            // 
            this.btnReadConfiguration.Enabled = false;
            this.btnReadConfiguration.Location = new System.Drawing.Point(540, 482);
            this.btnReadConfiguration.Name = "btnReadConfiguration";
            this.btnReadConfiguration.Size = new System.Drawing.Size(158, 23);
            this.btnReadConfiguration.TabIndex = 27;
            this.btnReadConfiguration.Text = "Read Configuration";
            this.btnReadConfiguration.UseVisualStyleBackColor = true;
            this.btnReadConfiguration.Click += new System.EventHandler(this.btnReadConfiguration_Click);
            // 
            // SpirocomDongleSettings
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.btnReadConfiguration);
            this.Controls.Add(this.btnSendConfiguration);
            this.Controls.Add(this.countrySelectGrpBox);
            this.Name = "SpirocomDongleSettings";
            this.Size = new System.Drawing.Size(888, 553);
            this.countrySelectGrpBox.ResumeLayout(false);
            this.countrySelectGrpBox.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion
        private Utilities.RadioButtonGroupBox countrySelectGrpBox;
        private System.Windows.Forms.RadioButton rbtnCountryEU;
        private System.Windows.Forms.RadioButton rbtnCountryUS;
        private System.Windows.Forms.Button btnSendConfiguration;
        private System.Windows.Forms.Button btnReadConfiguration;
    }
}
