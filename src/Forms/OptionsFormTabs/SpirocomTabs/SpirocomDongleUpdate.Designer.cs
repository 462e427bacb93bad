namespace CytaDor.Forms.OptionsFormTabs.SpirocomTabs
{
    partial class SpirocomDongleUpdate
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
            this.btnUpdateSoftware = new System.Windows.Forms.Button();
            this.grpbSoftwareUpdate = new System.Windows.Forms.GroupBox();
            this.txtSoftwareUpdate = new System.Windows.Forms.TextBox();
            this.btnBrowseSoftware = new System.Windows.Forms.Button();
            this.lblSoftwareUpdate = new System.Windows.Forms.Label();
            this.btnCancel = new System.Windows.Forms.Button();
            this.grpbSoftwareUpdate.SuspendLayout();
            this.SuspendLayout();
            // 
            // btnUpdateSoftware
            // 
            this.btnUpdateSoftware.Location = new System.Drawing.Point(270, 43);
            this.btnUpdateSoftware.Name = "btnUpdateSoftware";
            this.btnUpdateSoftware.Size = new System.Drawing.Size(148, 23);
            this.btnUpdateSoftware.TabIndex = 3;
            this.btnUpdateSoftware.Text = "Update Software";
            this.btnUpdateSoftware.UseVisualStyleBackColor = true;
            this.btnUpdateSoftware.Click += new System.EventHandler(this.btnUpdateSoftware_Click);
            // 
            // grpbSoftwareUpdate
            // 
            this.grpbSoftwareUpdate.Controls.Add(this.btnCancel);
            this.grpbSoftwareUpdate.Controls.Add(this.txtSoftwareUpdate);
            this.grpbSoftwareUpdate.Controls.Add(this.btnBrowseSoftware);
            this.grpbSoftwareUpdate.Controls.Add(this.lblSoftwareUpdate);
            this.grpbSoftwareUpdate.Controls.Add(this.btnUpdateSoftware);
            this.grpbSoftwareUpdate.Location = new System.Drawing.Point(3, 3);
            this.grpbSoftwareUpdate.Name = "grpbSoftwareUpdate";
            this.grpbSoftwareUpdate.Size = new System.Drawing.Size(430, 105);
            this.grpbSoftwareUpdate.TabIndex = 13;
            this.grpbSoftwareUpdate.TabStop = false;
            this.grpbSoftwareUpdate.Text = "Software Update";
            // 
            // txtSoftwareUpdate
            // 
            this.txtSoftwareUpdate.Location = new System.Drawing.Point(58, 15);
            this.txtSoftwareUpdate.Name = "txtSoftwareUpdate";
            this.txtSoftwareUpdate.Size = new System.Drawing.Size(206, 20);
            this.txtSoftwareUpdate.TabIndex = 1;
            this.txtSoftwareUpdate.TextChanged += new System.EventHandler(this.tbSoftwareUpdate_TextChanged);
            // 
            // btnBrowseSoftware
            // 
            this.btnBrowseSoftware.Location = new System.Drawing.Point(270, 13);
            this.btnBrowseSoftware.Name = "btnBrowseSoftware";
            this.btnBrowseSoftware.Size = new System.Drawing.Size(148, 23);
            this.btnBrowseSoftware.TabIndex = 0;
            this.btnBrowseSoftware.Text = "Browse Software";
            this.btnBrowseSoftware.UseVisualStyleBackColor = true;
            this.btnBrowseSoftware.Click += new System.EventHandler(this.btnBrowseSoftware_Click);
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
            // btnCancel
            // 
            this.btnCancel.Location = new System.Drawing.Point(270, 73);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(148, 23);
            this.btnCancel.TabIndex = 4;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // SpirocomDongleUpdate
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.grpbSoftwareUpdate);
            this.Name = "SpirocomDongleUpdate";
            this.Size = new System.Drawing.Size(888, 553);
            this.grpbSoftwareUpdate.ResumeLayout(false);
            this.grpbSoftwareUpdate.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion
        private System.Windows.Forms.Button btnUpdateSoftware;
        private System.Windows.Forms.GroupBox grpbSoftwareUpdate;
        private System.Windows.Forms.TextBox txtSoftwareUpdate;
        private System.Windows.Forms.Button btnBrowseSoftware;
        private System.Windows.Forms.Label lblSoftwareUpdate;
        private System.Windows.Forms.Button btnCancel;
    }
}
