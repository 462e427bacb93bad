namespace CytaDor.Forms.StandaloneForms
{
	partial class UpdateFileCreationForm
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
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(UpdateFileCreationForm));
			this.cmbDeviceType = new System.Windows.Forms.ComboBox();
			this.statusStrip1 = new System.Windows.Forms.StatusStrip();
			this.toolStripStatusLabel = new System.Windows.Forms.ToolStripStatusLabel();
			this.toolStripProgressBar = new System.Windows.Forms.ToolStripProgressBar();
			this.lblDeviceType = new System.Windows.Forms.Label();
			this.btnGenerateFile = new System.Windows.Forms.Button();
			this.diagSaveFile = new System.Windows.Forms.SaveFileDialog();
			this.updateFileCreationUserControl = new CytaDor.Forms.GuiElements.UpdateFileCreationUserControl();
			this.statusStrip1.SuspendLayout();
			this.SuspendLayout();
			// 
			// cmbDeviceType
			// 
			this.cmbDeviceType.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
			            | System.Windows.Forms.AnchorStyles.Right)));
			this.cmbDeviceType.FormattingEnabled = true;
			this.cmbDeviceType.Location = new System.Drawing.Point(27, 25);
			this.cmbDeviceType.Name = "cmbDeviceType";
			this.cmbDeviceType.Size = new System.Drawing.Size(227, 21);
			this.cmbDeviceType.TabIndex = 3;
			// 
			// statusStrip1
			// 
			this.statusStrip1.ImageScalingSize = new System.Drawing.Size(20, 20);
			this.statusStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[]{this.toolStripStatusLabel, this.toolStripProgressBar});
			this.statusStrip1.Location = new System.Drawing.Point(0, 510);
			this.statusStrip1.Name = "statusStrip1";
			this.statusStrip1.Size = new System.Drawing.Size(831, 22);
			this.statusStrip1.TabIndex = 14;
			this.statusStrip1.Text = "stsStatus";
			// 
			// toolStripStatusLabel
			// 
			this.toolStripStatusLabel.Name = "toolStripStatusLabel";
			this.toolStripStatusLabel.Size = new System.Drawing.Size(0, 17);
			// 
			// toolStripProgressBar
			// 
			this.toolStripProgressBar.Name = "toolStripProgressBar";
			this.toolStripProgressBar.Size = new System.Drawing.Size(100, 16);
			// 
			// lblDeviceType
			// 
			this.lblDeviceType.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
			            | System.Windows.Forms.AnchorStyles.Right)));
			this.lblDeviceType.AutoSize = true;
			this.lblDeviceType.Location = new System.Drawing.Point(24, 9);
			this.lblDeviceType.Name = "lblDeviceType";
			this.lblDeviceType.Size = new System.Drawing.Size(99, 13);
			this.lblDeviceType.TabIndex = 15;
			this.lblDeviceType.Text = "Device Type Name";
			// 
			// btnGenerateFile
			// 
			this.btnGenerateFile.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.btnGenerateFile.Location = new System.Drawing.Point(623, 481);
			this.btnGenerateFile.Name = "btnGenerateFile";
			this.btnGenerateFile.Size = new System.Drawing.Size(196, 22);
			this.btnGenerateFile.TabIndex = 16;
			this.btnGenerateFile.Text = "Generate File";
			this.btnGenerateFile.UseVisualStyleBackColor = true;
			this.btnGenerateFile.Click += new System.EventHandler(this.btnGenerateFile_Click);
			// 
			// updateFileCreationUserControl
			// 
			this.updateFileCreationUserControl.Location = new System.Drawing.Point(12, 52);
			this.updateFileCreationUserControl.Name = "updateFileCreationUserControl";
			this.updateFileCreationUserControl.Size = new System.Drawing.Size(746, 423);
			this.updateFileCreationUserControl.TabIndex = 17;
			this.updateFileCreationUserControl.Visible = false;
			// 
			// UpdateFileCreationForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(831, 532);
			this.Controls.Add(this.updateFileCreationUserControl);
			this.Controls.Add(this.btnGenerateFile);
			this.Controls.Add(this.lblDeviceType);
			this.Controls.Add(this.statusStrip1);
			this.Controls.Add(this.cmbDeviceType);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MaximizeBox = false;
			this.Name = "UpdateFileCreationForm";
			this.Text = "Update File Creator";

			statusStrip1.ResumeLayout(false);
			statusStrip1.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		private System.Windows.Forms.ComboBox cmbDeviceType;
		private System.Windows.Forms.Button btnGenerateFile;
		private CytaDor.Forms.GuiElements.UpdateFileCreationUserControl updateFileCreationUserControl;
		private System.Windows.Forms.StatusStrip statusStrip1;
		private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabel;
		private System.Windows.Forms.ToolStripProgressBar toolStripProgressBar;
		private System.Windows.Forms.SaveFileDialog diagSaveFile;
	    private System.Windows.Forms.Label lblDeviceType;
	}

	#endregion
}
