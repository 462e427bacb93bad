using System;
using System.Drawing;
using System.Windows.Forms;
using CytaDor.Communication.Messages;
using CytaDor.Devices;
using CytaDor.Utilities;

namespace CytaDor.Forms
{
    partial class GarratixConsole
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
            this.btnSend = new System.Windows.Forms.Button();
            this.cmdListBox = new System.Windows.Forms.ListBox();
            this.txtCommands = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.btnSendPreDefCmd = new System.Windows.Forms.Button();
            this.txtOutput = new System.Windows.Forms.RichTextBox();
            this.btnClear = new System.Windows.Forms.Button();
            this.chkSendSerial = new System.Windows.Forms.CheckBox();
            this.chkSendSequence = new System.Windows.Forms.CheckBox();
            this.chkIncSequence = new System.Windows.Forms.CheckBox();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.chkDebug = new System.Windows.Forms.CheckBox();
            this.chkVerbose = new System.Windows.Forms.CheckBox();
            this.chkInfo = new System.Windows.Forms.CheckBox();
            this.chkWarnings = new System.Windows.Forms.CheckBox();
            this.chkErrors = new System.Windows.Forms.CheckBox();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // btnSend
            // 
            this.btnSend.Location = new System.Drawing.Point(734, 452);
            this.btnSend.Name = "btnSend";
            this.btnSend.Size = new System.Drawing.Size(75, 23);
            this.btnSend.TabIndex = 1;
            this.btnSend.Text = "Send";
            this.btnSend.UseVisualStyleBackColor = true;
            this.btnSend.Click += new System.EventHandler(this.btnSend_Click);
            // 
            // cmdListBox
            // 
            this.cmdListBox.Enabled = false;
            this.cmdListBox.FormattingEnabled = true;
            this.cmdListBox.Location = new System.Drawing.Point(734, 25);
            this.cmdListBox.Name = "cmdListBox";
            this.cmdListBox.Size = new System.Drawing.Size(156, 225);
            this.cmdListBox.TabIndex = 2;
            this.cmdListBox.MouseClick += new System.Windows.Forms.MouseEventHandler(this.cmdListBox_MouseClick);
            this.cmdListBox.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.cmdListBox_MouseDoubleClick);
            // 
            // txtCommands
            // 
            this.txtCommands.Location = new System.Drawing.Point(13, 455);
            this.txtCommands.Name = "txtCommands";
            this.txtCommands.Size = new System.Drawing.Size(715, 20);
            this.txtCommands.TabIndex = 3;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(735, 6);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(113, 13);
            this.label1.TabIndex = 4;
            this.label1.Text = "Predefined Commands";
            // 
            // btnSendPreDefCmd
            // 
            this.btnSendPreDefCmd.Location = new System.Drawing.Point(734, 254);
            this.btnSendPreDefCmd.Name = "btnSendPreDefCmd";
            this.btnSendPreDefCmd.Size = new System.Drawing.Size(156, 23);
            this.btnSendPreDefCmd.TabIndex = 5;
            this.btnSendPreDefCmd.Text = "Send Predefined Command";
            this.btnSendPreDefCmd.UseVisualStyleBackColor = true;
            this.btnSendPreDefCmd.Click += new System.EventHandler(this.btnSendPreDefCmd_Click);
            // 
            // txtOutput
            // 
            this.txtOutput.Location = new System.Drawing.Point(13, 6);
            this.txtOutput.Name = "txtOutput";
            this.txtOutput.Size = new System.Drawing.Size(715, 443);
            this.txtOutput.TabIndex = 6;
            this.txtOutput.Text = "";
            // 
            // btnClear
            // 
            this.btnClear.Location = new System.Drawing.Point(815, 452);
            this.btnClear.Name = "btnClear";
            this.btnClear.Size = new System.Drawing.Size(75, 23);
            this.btnClear.TabIndex = 7;
            this.btnClear.Text = "Clear";
            this.btnClear.UseVisualStyleBackColor = true;
            this.btnClear.Click += new System.EventHandler(this.btnClear_Click);
            // 
            // chkSendSerial
            // 
            this.chkSendSerial.AutoSize = true;
            this.chkSendSerial.Checked = true;
            this.chkSendSerial.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkSendSerial.Location = new System.Drawing.Point(734, 377);
            this.chkSendSerial.Name = "chkSendSerial";
            this.chkSendSerial.Size = new System.Drawing.Size(116, 17);
            this.chkSendSerial.TabIndex = 8;
            this.chkSendSerial.Text = "Send serial number";
            this.chkSendSerial.UseVisualStyleBackColor = true;
            // 
            // chkSendSequence
            // 
            this.chkSendSequence.AutoSize = true;
            this.chkSendSequence.Checked = true;
            this.chkSendSequence.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkSendSequence.Location = new System.Drawing.Point(734, 401);
            this.chkSendSequence.Name = "chkSendSequence";
            this.chkSendSequence.Size = new System.Drawing.Size(140, 17);
            this.chkSendSequence.TabIndex = 9;
            this.chkSendSequence.Text = "Send SequenceNumber";
            this.chkSendSequence.UseVisualStyleBackColor = true;
            // 
            // chkIncSequence
            // 
            this.chkIncSequence.AutoSize = true;
            this.chkIncSequence.Checked = true;
            this.chkIncSequence.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkIncSequence.Location = new System.Drawing.Point(734, 425);
            this.chkIncSequence.Name = "chkIncSequence";
            this.chkIncSequence.Size = new System.Drawing.Size(160, 17);
            this.chkIncSequence.TabIndex = 10;
            this.chkIncSequence.Text = "Increment Sequencenumber";
            this.chkIncSequence.UseVisualStyleBackColor = true;
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.chkDebug);
            this.groupBox1.Controls.Add(this.chkVerbose);
            this.groupBox1.Controls.Add(this.chkInfo);
            this.groupBox1.Controls.Add(this.chkWarnings);
            this.groupBox1.Controls.Add(this.chkErrors);
            this.groupBox1.Location = new System.Drawing.Point(738, 283);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(152, 88);
            this.groupBox1.TabIndex = 11;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "output Filters";
            // 
            // chkDebug
            // 
            this.chkDebug.AutoSize = true;
            this.chkDebug.Location = new System.Drawing.Point(81, 20);
            this.chkDebug.Name = "chkDebug";
            this.chkDebug.Size = new System.Drawing.Size(58, 17);
            this.chkDebug.TabIndex = 4;
            this.chkDebug.Text = "Debug";
            this.chkDebug.UseVisualStyleBackColor = true;
            // 
            // chkVerbose
            // 
            this.chkVerbose.AutoSize = true;
            this.chkVerbose.Location = new System.Drawing.Point(81, 43);
            this.chkVerbose.Name = "chkVerbose";
            this.chkVerbose.Size = new System.Drawing.Size(65, 17);
            this.chkVerbose.TabIndex = 3;
            this.chkVerbose.Text = "Verbose";
            this.chkVerbose.UseVisualStyleBackColor = true;
            // 
            // chkInfo
            // 
            this.chkInfo.AutoSize = true;
            this.chkInfo.Checked = true;
            this.chkInfo.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkInfo.Location = new System.Drawing.Point(7, 66);
            this.chkInfo.Name = "chkInfo";
            this.chkInfo.Size = new System.Drawing.Size(44, 17);
            this.chkInfo.TabIndex = 2;
            this.chkInfo.Text = "Info";
            this.chkInfo.UseVisualStyleBackColor = true;
            // 
            // chkWarnings
            // 
            this.chkWarnings.AutoSize = true;
            this.chkWarnings.Checked = true;
            this.chkWarnings.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkWarnings.Location = new System.Drawing.Point(7, 43);
            this.chkWarnings.Name = "chkWarnings";
            this.chkWarnings.Size = new System.Drawing.Size(71, 17);
            this.chkWarnings.TabIndex = 1;
            this.chkWarnings.Text = "Warnings";
            this.chkWarnings.UseVisualStyleBackColor = true;
            // 
            // chkErrors
            // 
            this.chkErrors.AutoSize = true;
            this.chkErrors.Checked = true;
            this.chkErrors.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkErrors.Location = new System.Drawing.Point(7, 20);
            this.chkErrors.Name = "chkErrors";
            this.chkErrors.Size = new System.Drawing.Size(53, 17);
            this.chkErrors.TabIndex = 0;
            this.chkErrors.Text = "Errors";
            this.chkErrors.UseVisualStyleBackColor = true;
            // 
            // GarratixConsole
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.chkIncSequence);
            this.Controls.Add(this.chkSendSequence);
            this.Controls.Add(this.chkSendSerial);
            this.Controls.Add(this.btnClear);
            this.Controls.Add(this.txtOutput);
            this.Controls.Add(this.btnSendPreDefCmd);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.txtCommands);
            this.Controls.Add(this.cmdListBox);
            this.Controls.Add(this.btnSend);
            this.Name = "GarratixConsole";
            this.Size = new System.Drawing.Size(902, 482);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

        private System.Windows.Forms.Button btnSend;
        private System.Windows.Forms.ListBox cmdListBox;
        private System.Windows.Forms.TextBox txtCommands;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Button btnSendPreDefCmd;
        private System.Windows.Forms.RichTextBox txtOutput;
        private System.Windows.Forms.Button btnClear;
        private System.Windows.Forms.CheckBox chkSendSerial;
        private System.Windows.Forms.CheckBox chkSendSequence;
        private System.Windows.Forms.CheckBox chkIncSequence;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.CheckBox chkVerbose;
        private System.Windows.Forms.CheckBox chkInfo;
        private System.Windows.Forms.CheckBox chkWarnings;
        private System.Windows.Forms.CheckBox chkErrors;
        private System.Windows.Forms.CheckBox chkDebug;
    }
}
