using System;
using System.Windows.Forms;
using CytaDor.Utilities;
using CytaDor.Utilities.Login;

namespace CytaDor.Forms.OptionsFormTabs
{
    public class PasswordUserControl : IGarratixUserControl
    {
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.TextBox txtUsername;
        private System.Windows.Forms.Label lblUserName;
        private System.Windows.Forms.CheckBox chkStayLoggedIn;
        private System.Windows.Forms.Label lblPassword;
        private System.Windows.Forms.TextBox txtPassword;
        private System.Windows.Forms.Button btnLogIn;
        private System.Windows.Forms.Label lblErrorMessage;
        private string wrongUserName = "Wrong username or password";
        private string loginSucces = "log in as ";

        public PasswordUserControl()
        {
            InitializeComponent();
            CreateControl();
        }

        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            if (keyData ==  Keys.Enter || keyData == Keys.Return)
            {
                btnLogIn_Click(this, new EventArgs());
            }
            return base.ProcessCmdKey(ref msg, keyData);
        }
        public override void LoadStrings()
        {
            lblUserName.Text = OptionManager.GetOptionFormString("UserName");
            lblPassword.Text = OptionManager.GetOptionFormString("password");
            chkStayLoggedIn.Text = OptionManager.GetOptionFormString("stayLoggedIn");
            btnLogIn.Text = OptionManager.GetOptionFormString("logIn");
            loginSucces = OptionManager.GetOptionFormString("loggedInAs");
            wrongUserName = OptionManager.GetOptionFormString("wrongUsernamePassword");

        }
        public override void EnableCommunicationButtons(bool enable)
        {
            
        }

        private void btnLogIn_Click(object sender, EventArgs e)
        {
            UserInfo info = LogInHandler.userContext.GetUser(txtUsername.Text, txtPassword.Text);
            if (info != null)
            {
                Interaction.SetStatusSuccess(loginSucces + " " + txtUsername.Text);
                LogInHandler.SetUser(txtUsername.Text, chkStayLoggedIn.Checked, info.Authority);
                MiMDIParent.HandleSuccessfulLogin();
            }
            else
            {
                Interaction.SetStatusFailed(wrongUserName);
            }
        }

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
            this.txtUsername = new System.Windows.Forms.TextBox();
            this.lblUserName = new System.Windows.Forms.Label();
            this.chkStayLoggedIn = new System.Windows.Forms.CheckBox();
            this.lblPassword = new System.Windows.Forms.Label();
            this.txtPassword = new System.Windows.Forms.TextBox();
            this.btnLogIn = new System.Windows.Forms.Button();
            this.lblErrorMessage = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // txtUsername
            // 
            this.txtUsername.Location = new System.Drawing.Point(140, 38);
            this.txtUsername.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.txtUsername.Name = "txtUsername";
            this.txtUsername.Size = new System.Drawing.Size(139, 22);
            this.txtUsername.TabIndex = 0;
            // 
            // lblUserName
            // 
            this.lblUserName.AutoSize = true;
            this.lblUserName.Location = new System.Drawing.Point(21, 38);
            this.lblUserName.Name = "lblUserName";
            this.lblUserName.Size = new System.Drawing.Size(73, 17);
            this.lblUserName.TabIndex = 1;
            this.lblUserName.Text = "Username";
            // 
            // chkStayLoggedIn
            // 
            this.chkStayLoggedIn.AutoSize = true;
            this.chkStayLoggedIn.Location = new System.Drawing.Point(140, 92);
            this.chkStayLoggedIn.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.chkStayLoggedIn.Name = "chkStayLoggedIn";
            this.chkStayLoggedIn.Size = new System.Drawing.Size(120, 21);
            this.chkStayLoggedIn.TabIndex = 2;
            this.chkStayLoggedIn.Text = "Stay logged in";
            this.chkStayLoggedIn.UseVisualStyleBackColor = true;
            // 
            // lblPassword
            // 
            this.lblPassword.AutoSize = true;
            this.lblPassword.Location = new System.Drawing.Point(21, 66);
            this.lblPassword.Name = "lblPassword";
            this.lblPassword.Size = new System.Drawing.Size(69, 17);
            this.lblPassword.TabIndex = 3;
            this.lblPassword.Text = "Password";
            // 
            // txtPassword
            // 
            this.txtPassword.Location = new System.Drawing.Point(140, 66);
            this.txtPassword.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.txtPassword.Name = "txtPassword";
            this.txtPassword.PasswordChar = '*';
            this.txtPassword.Size = new System.Drawing.Size(139, 22);
            this.txtPassword.TabIndex = 1;
            // 
            // btnLogIn
            // 
            this.btnLogIn.Location = new System.Drawing.Point(140, 117);
            this.btnLogIn.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.btnLogIn.Name = "btnLogIn";
            this.btnLogIn.Size = new System.Drawing.Size(100, 26);
            this.btnLogIn.TabIndex = 4;
            this.btnLogIn.Text = "Log In";
            this.btnLogIn.UseVisualStyleBackColor = true;
            this.btnLogIn.Click += new System.EventHandler(this.btnLogIn_Click);
            // 
            // lblErrorMessage
            // 
            this.lblErrorMessage.AutoSize = true;
            this.lblErrorMessage.ForeColor = System.Drawing.Color.Red;
            this.lblErrorMessage.Location = new System.Drawing.Point(367, 33);
            this.lblErrorMessage.MinimumSize = new System.Drawing.Size(200, 80);
            this.lblErrorMessage.Name = "lblErrorMessage";
            this.lblErrorMessage.Size = new System.Drawing.Size(200, 80);
            this.lblErrorMessage.TabIndex = 6;
            // 
            // PasswordUserControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.lblErrorMessage);
            this.Controls.Add(this.btnLogIn);
            this.Controls.Add(this.txtPassword);
            this.Controls.Add(this.lblPassword);
            this.Controls.Add(this.chkStayLoggedIn);
            this.Controls.Add(this.lblUserName);
            this.Controls.Add(this.txtUsername);
            this.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.Name = "PasswordUserControl";
            this.Size = new System.Drawing.Size(588, 180);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
