namespace CytaDor
{
    partial class HexFileCreator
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(HexFileCreator));
            this.hexFileNameTextBox = new System.Windows.Forms.RichTextBox();
            this.fileNameLable = new System.Windows.Forms.Label();
            this.openFileButton = new System.Windows.Forms.Button();
            this.openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
            this.deviceTypeLable = new System.Windows.Forms.Label();
            this.generateFileButton = new System.Windows.Forms.Button();
            this.saveFileDialog1 = new System.Windows.Forms.SaveFileDialog();
            this.richTextBox1 = new System.Windows.Forms.RichTextBox();
            this.preLoadedSwLable = new System.Windows.Forms.Label();
            this.versionNumberTextBox = new System.Windows.Forms.RichTextBox();
            this.versionNrLable = new System.Windows.Forms.Label();
            this.MCULable = new System.Windows.Forms.Label();
            this.statusStrip1 = new System.Windows.Forms.StatusStrip();
            this.toolStripStatusLabel1 = new System.Windows.Forms.ToolStripStatusLabel();
            this.toolStripProgressBar1 = new System.Windows.Forms.ToolStripProgressBar();
            this.mcuComboBox = new System.Windows.Forms.ComboBox();
            this.deviceTypeCombo = new System.Windows.Forms.ComboBox();
            this.btnBrowseDdu = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.txtDduFileName = new System.Windows.Forms.RichTextBox();
            this.pnlDdu = new System.Windows.Forms.Panel();
            this.statusStrip1.SuspendLayout();
            this.pnlDdu.SuspendLayout();
            this.SuspendLayout();
            // 
            // hexFileNameTextBox
            // 
            this.hexFileNameTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.hexFileNameTextBox.Location = new System.Drawing.Point(37, 47);
            this.hexFileNameTextBox.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.hexFileNameTextBox.Name = "hexFileNameTextBox";
            this.hexFileNameTextBox.Size = new System.Drawing.Size(643, 31);
            this.hexFileNameTextBox.TabIndex = 0;
            this.hexFileNameTextBox.Text = "";
            // 
            // fileNameLable
            // 
            this.fileNameLable.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.fileNameLable.AutoSize = true;
            this.fileNameLable.Location = new System.Drawing.Point(33, 27);
            this.fileNameLable.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.fileNameLable.Name = "fileNameLable";
            this.fileNameLable.Size = new System.Drawing.Size(106, 17);
            this.fileNameLable.TabIndex = 1;
            this.fileNameLable.Text = "Input File Name";
            // 
            // openFileButton
            // 
            this.openFileButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.openFileButton.Location = new System.Drawing.Point(704, 47);
            this.openFileButton.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.openFileButton.Name = "openFileButton";
            this.openFileButton.Size = new System.Drawing.Size(100, 32);
            this.openFileButton.TabIndex = 1;
            this.openFileButton.Text = "Browse";
            this.openFileButton.UseVisualStyleBackColor = true;
            this.openFileButton.Click += new System.EventHandler(this.openFileButton_Click);
            // 
            // openFileDialog1
            // 
            this.openFileDialog1.FileName = "openFileDialog1";
            // 
            // deviceTypeLable
            // 
            this.deviceTypeLable.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.deviceTypeLable.AutoSize = true;
            this.deviceTypeLable.Location = new System.Drawing.Point(33, 175);
            this.deviceTypeLable.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.deviceTypeLable.Name = "deviceTypeLable";
            this.deviceTypeLable.Size = new System.Drawing.Size(128, 17);
            this.deviceTypeLable.TabIndex = 4;
            this.deviceTypeLable.Text = "Device Type Name";
            // 
            // generateFileButton
            // 
            this.generateFileButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.generateFileButton.Location = new System.Drawing.Point(699, 369);
            this.generateFileButton.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.generateFileButton.Name = "generateFileButton";
            this.generateFileButton.Size = new System.Drawing.Size(105, 55);
            this.generateFileButton.TabIndex = 6;
            this.generateFileButton.Text = "Generate File";
            this.generateFileButton.UseVisualStyleBackColor = true;
            this.generateFileButton.Click += new System.EventHandler(this.generateFileButton_Click);
            // 
            // richTextBox1
            // 
            this.richTextBox1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.richTextBox1.Location = new System.Drawing.Point(37, 272);
            this.richTextBox1.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.richTextBox1.Name = "richTextBox1";
            this.richTextBox1.Size = new System.Drawing.Size(260, 31);
            this.richTextBox1.TabIndex = 4;
            this.richTextBox1.Text = "";
            // 
            // preLoadedSwLable
            // 
            this.preLoadedSwLable.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.preLoadedSwLable.AutoSize = true;
            this.preLoadedSwLable.Location = new System.Drawing.Point(33, 252);
            this.preLoadedSwLable.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.preLoadedSwLable.Name = "preLoadedSwLable";
            this.preLoadedSwLable.Size = new System.Drawing.Size(194, 17);
            this.preLoadedSwLable.TabIndex = 7;
            this.preLoadedSwLable.Text = "Required Preloaded Software";
            // 
            // versionNumberTextBox
            // 
            this.versionNumberTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.versionNumberTextBox.Location = new System.Drawing.Point(37, 369);
            this.versionNumberTextBox.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.versionNumberTextBox.Name = "versionNumberTextBox";
            this.versionNumberTextBox.Size = new System.Drawing.Size(260, 29);
            this.versionNumberTextBox.TabIndex = 5;
            this.versionNumberTextBox.Text = "";
            this.versionNumberTextBox.TextChanged += new System.EventHandler(this.versionNumberTextBox_TextChanged);
            // 
            // versionNrLable
            // 
            this.versionNrLable.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.versionNrLable.AutoSize = true;
            this.versionNrLable.Location = new System.Drawing.Point(33, 350);
            this.versionNrLable.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.versionNrLable.Name = "versionNrLable";
            this.versionNrLable.Size = new System.Drawing.Size(110, 17);
            this.versionNrLable.TabIndex = 11;
            this.versionNrLable.Text = "Version Number";
            // 
            // MCULable
            // 
            this.MCULable.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.MCULable.AutoSize = true;
            this.MCULable.Location = new System.Drawing.Point(512, 175);
            this.MCULable.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.MCULable.Name = "MCULable";
            this.MCULable.Size = new System.Drawing.Size(38, 17);
            this.MCULable.TabIndex = 12;
            this.MCULable.Text = "MCU";
            // 
            // statusStrip1
            // 
            this.statusStrip1.ImageScalingSize = new System.Drawing.Size(20, 20);
            this.statusStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripStatusLabel1,
            this.toolStripProgressBar1});
            this.statusStrip1.Location = new System.Drawing.Point(0, 575);
            this.statusStrip1.Name = "statusStrip1";
            this.statusStrip1.Padding = new System.Windows.Forms.Padding(1, 0, 19, 0);
            this.statusStrip1.Size = new System.Drawing.Size(845, 26);
            this.statusStrip1.TabIndex = 13;
            this.statusStrip1.Text = "statusStrip1";
            // 
            // toolStripStatusLabel1
            // 
            this.toolStripStatusLabel1.Name = "toolStripStatusLabel1";
            this.toolStripStatusLabel1.Size = new System.Drawing.Size(151, 21);
            this.toolStripStatusLabel1.Text = "toolStripStatusLabel1";
            // 
            // toolStripProgressBar1
            // 
            this.toolStripProgressBar1.Name = "toolStripProgressBar1";
            this.toolStripProgressBar1.Size = new System.Drawing.Size(133, 20);
            // 
            // mcuComboBox
            // 
            this.mcuComboBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.mcuComboBox.FormattingEnabled = true;
            this.mcuComboBox.Location = new System.Drawing.Point(516, 194);
            this.mcuComboBox.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.mcuComboBox.Name = "mcuComboBox";
            this.mcuComboBox.Size = new System.Drawing.Size(287, 24);
            this.mcuComboBox.TabIndex = 3;
            // 
            // deviceTypeCombo
            // 
            this.deviceTypeCombo.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.deviceTypeCombo.FormattingEnabled = true;
            this.deviceTypeCombo.Items.AddRange(new object[] {
            "BAC",
            "Display",
            "HUD"});
            this.deviceTypeCombo.Location = new System.Drawing.Point(37, 194);
            this.deviceTypeCombo.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.deviceTypeCombo.Name = "deviceTypeCombo";
            this.deviceTypeCombo.Size = new System.Drawing.Size(260, 24);
            this.deviceTypeCombo.TabIndex = 2;
            this.deviceTypeCombo.SelectedIndexChanged += new System.EventHandler(this.deviceTypeCombo_SelectedIndexChanged);
            // 
            // btnBrowseDdu
            // 
            this.btnBrowseDdu.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnBrowseDdu.Location = new System.Drawing.Point(688, 18);
            this.btnBrowseDdu.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.btnBrowseDdu.Name = "btnBrowseDdu";
            this.btnBrowseDdu.Size = new System.Drawing.Size(100, 32);
            this.btnBrowseDdu.TabIndex = 16;
            this.btnBrowseDdu.Text = "Browse";
            this.btnBrowseDdu.UseVisualStyleBackColor = true;
            this.btnBrowseDdu.Click += new System.EventHandler(this.btnBrowseDdu_Click);
            // 
            // label1
            // 
            this.label1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(17, 4);
            this.label1.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(95, 17);
            this.label1.TabIndex = 15;
            this.label1.Text = "DDU filename";
            // 
            // txtDduFileName
            // 
            this.txtDduFileName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtDduFileName.Location = new System.Drawing.Point(21, 23);
            this.txtDduFileName.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.txtDduFileName.Name = "txtDduFileName";
            this.txtDduFileName.Size = new System.Drawing.Size(643, 31);
            this.txtDduFileName.TabIndex = 14;
            this.txtDduFileName.Text = "";
            // 
            // pnlDdu
            // 
            this.pnlDdu.Controls.Add(this.txtDduFileName);
            this.pnlDdu.Controls.Add(this.btnBrowseDdu);
            this.pnlDdu.Controls.Add(this.label1);
            this.pnlDdu.Location = new System.Drawing.Point(16, 86);
            this.pnlDdu.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.pnlDdu.Name = "pnlDdu";
            this.pnlDdu.Size = new System.Drawing.Size(813, 69);
            this.pnlDdu.TabIndex = 17;
            // 
            // HexFileCreator
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(845, 601);
            this.Controls.Add(this.pnlDdu);
            this.Controls.Add(this.deviceTypeCombo);
            this.Controls.Add(this.mcuComboBox);
            this.Controls.Add(this.statusStrip1);
            this.Controls.Add(this.MCULable);
            this.Controls.Add(this.versionNrLable);
            this.Controls.Add(this.versionNumberTextBox);
            this.Controls.Add(this.preLoadedSwLable);
            this.Controls.Add(this.richTextBox1);
            this.Controls.Add(this.generateFileButton);
            this.Controls.Add(this.deviceTypeLable);
            this.Controls.Add(this.openFileButton);
            this.Controls.Add(this.fileNameLable);
            this.Controls.Add(this.hexFileNameTextBox);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.Name = "HexFileCreator";
            this.Text = "Hex File Creator";
            this.statusStrip1.ResumeLayout(false);
            this.statusStrip1.PerformLayout();
            this.pnlDdu.ResumeLayout(false);
            this.pnlDdu.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        private System.Windows.Forms.RichTextBox hexFileNameTextBox;
        private System.Windows.Forms.Label fileNameLable;
        private System.Windows.Forms.Button openFileButton;
        private System.Windows.Forms.OpenFileDialog openFileDialog1;
        private System.Windows.Forms.Label deviceTypeLable;
        private System.Windows.Forms.Button generateFileButton;
        private System.Windows.Forms.SaveFileDialog saveFileDialog1;
        private System.Windows.Forms.RichTextBox richTextBox1;
        private System.Windows.Forms.Label preLoadedSwLable;
        private System.Windows.Forms.RichTextBox versionNumberTextBox;
        private System.Windows.Forms.Label versionNrLable;
        private System.Windows.Forms.Label MCULable;
        private System.Windows.Forms.StatusStrip statusStrip1;
        private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabel1;
        private System.Windows.Forms.ToolStripProgressBar toolStripProgressBar1;
        private System.Windows.Forms.ComboBox mcuComboBox;
        private System.Windows.Forms.ComboBox deviceTypeCombo;
        private System.Windows.Forms.Button btnBrowseDdu;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.RichTextBox txtDduFileName;
        private System.Windows.Forms.Panel pnlDdu;
    }
}
