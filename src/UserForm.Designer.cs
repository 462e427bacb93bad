namespace CytaDor
{
    partial class UserForm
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
            this.usersListView = new System.Windows.Forms.ListView();
            this.userColumnHeader = new System.Windows.Forms.ColumnHeader();
            this.authoritiesColumnHeader = new System.Windows.Forms.ColumnHeader();
            this.removeButton = new System.Windows.Forms.Button();
            this.addUserGroupBox = new System.Windows.Forms.GroupBox();
            this.userNameLabel = new System.Windows.Forms.Label();
            this.userNameTextBox = new System.Windows.Forms.TextBox();
            this.passwordLabel = new System.Windows.Forms.Label();
            this.passwordTextBox = new System.Windows.Forms.TextBox();
            this.retypeLabel = new System.Windows.Forms.Label();
            this.retypeTextBox = new System.Windows.Forms.TextBox();
            this.authoritiesCheckedListBox = new System.Windows.Forms.CheckedListBox();
            this.addButton = new System.Windows.Forms.Button();
            this.addUserGroupBox.SuspendLayout();
            this.SuspendLayout();
            // 
            // usersListView
            // 
            this.usersListView.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.usersListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.userColumnHeader,
            this.authoritiesColumnHeader});
            this.usersListView.FullRowSelect = true;
            this.usersListView.HideSelection = false;
            this.usersListView.Location = new System.Drawing.Point(12, 12);
            this.usersListView.MultiSelect = false;
            this.usersListView.Name = "usersListView";
            this.usersListView.Size = new System.Drawing.Size(560, 180);
            this.usersListView.TabIndex = 0;
            this.usersListView.UseCompatibleStateImageBehavior = false;
            this.usersListView.View = System.Windows.Forms.View.Details;
            // 
            // userColumnHeader
            // 
            this.userColumnHeader.Text = "User name";
            this.userColumnHeader.Width = 150;
            // 
            // authoritiesColumnHeader
            // 
            this.authoritiesColumnHeader.Text = "Authorities";
            this.authoritiesColumnHeader.Width = 400;
            // 
            // removeButton
            // 
            this.removeButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.removeButton.Location = new System.Drawing.Point(482, 198);
            this.removeButton.Name = "removeButton";
            this.removeButton.Size = new System.Drawing.Size(90, 28);
            this.removeButton.TabIndex = 1;
            this.removeButton.Text = "Remove";
            this.removeButton.UseVisualStyleBackColor = true;
            this.removeButton.Click += new System.EventHandler(this.removeButton_Click);
            // 
            // addUserGroupBox
            // 
            this.addUserGroupBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.addUserGroupBox.Controls.Add(this.userNameLabel);
            this.addUserGroupBox.Controls.Add(this.userNameTextBox);
            this.addUserGroupBox.Controls.Add(this.passwordLabel);
            this.addUserGroupBox.Controls.Add(this.passwordTextBox);
            this.addUserGroupBox.Controls.Add(this.retypeLabel);
            this.addUserGroupBox.Controls.Add(this.retypeTextBox);
            this.addUserGroupBox.Controls.Add(this.authoritiesCheckedListBox);
            this.addUserGroupBox.Controls.Add(this.addButton);
            this.addUserGroupBox.Location = new System.Drawing.Point(12, 234);
            this.addUserGroupBox.Name = "addUserGroupBox";
            this.addUserGroupBox.Size = new System.Drawing.Size(560, 190);
            this.addUserGroupBox.TabIndex = 2;
            this.addUserGroupBox.TabStop = false;
            this.addUserGroupBox.Text = "Add user";
            // 
            // userNameLabel
            // 
            this.userNameLabel.AutoSize = true;
            this.userNameLabel.Location = new System.Drawing.Point(12, 28);
            this.userNameLabel.Name = "userNameLabel";
            this.userNameLabel.Size = new System.Drawing.Size(77, 17);
            this.userNameLabel.TabIndex = 0;
            this.userNameLabel.Text = "User name";
            // 
            // userNameTextBox
            // 
            this.userNameTextBox.Location = new System.Drawing.Point(120, 25);
            this.userNameTextBox.Name = "userNameTextBox";
            this.userNameTextBox.Size = new System.Drawing.Size(160, 22);
            this.userNameTextBox.TabIndex = 1;
            // 
            // passwordLabel
            // 
            this.passwordLabel.AutoSize = true;
            this.passwordLabel.Location = new System.Drawing.Point(12, 60);
            this.passwordLabel.Name = "passwordLabel";
            this.passwordLabel.Size = new System.Drawing.Size(69, 17);
            this.passwordLabel.TabIndex = 2;
            this.passwordLabel.Text = "Password";
            // 
            // passwordTextBox
            // 
            this.passwordTextBox.Location = new System.Drawing.Point(120, 57);
            this.passwordTextBox.Name = "passwordTextBox";
            this.passwordTextBox.Size = new System.Drawing.Size(160, 22);
            this.passwordTextBox.TabIndex = 3;
            this.passwordTextBox.UseSystemPasswordChar = true;
            // 
            // retypeLabel
            // 
            this.retypeLabel.AutoSize = true;
            this.retypeLabel.Location = new System.Drawing.Point(12, 92);
            this.retypeLabel.Name = "retypeLabel";
            this.retypeLabel.Size = new System.Drawing.Size(53, 17);
            this.retypeLabel.TabIndex = 4;
            this.retypeLabel.Text = "Retype";
            // 
            // retypeTextBox
            // 
            this.retypeTextBox.Location = new System.Drawing.Point(120, 89);
            this.retypeTextBox.Name = "retypeTextBox";
            this.retypeTextBox.Size = new System.Drawing.Size(160, 22);
            this.retypeTextBox.TabIndex = 5;
            this.retypeTextBox.UseSystemPasswordChar = true;
            // 
            // authoritiesCheckedListBox
            // 
            this.authoritiesCheckedListBox.CheckOnClick = true;
            this.authoritiesCheckedListBox.Location = new System.Drawing.Point(300, 25);
            this.authoritiesCheckedListBox.Name = "authoritiesCheckedListBox";
            this.authoritiesCheckedListBox.Size = new System.Drawing.Size(245, 150);
            this.authoritiesCheckedListBox.TabIndex = 6;
            // 
            // addButton
            // 
            this.addButton.Location = new System.Drawing.Point(190, 147);
            this.addButton.Name = "addButton";
            this.addButton.Size = new System.Drawing.Size(90, 28);
            this.addButton.TabIndex = 7;
            this.addButton.Text = "Add";
            this.addButton.UseVisualStyleBackColor = true;
            this.addButton.Click += new System.EventHandler(this.addButton_Click);
            // 
            // UserForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(584, 436);
            this.Controls.Add(this.addUserGroupBox);
            this.Controls.Add(this.removeButton);
            this.Controls.Add(this.usersListView);
            this.Name = "UserForm";
            this.Text = "Users";
            this.addUserGroupBox.ResumeLayout(false);
            this.addUserGroupBox.PerformLayout();
            this.ResumeLayout(false);

        }

        private System.Windows.Forms.ListView usersListView;
        private System.Windows.Forms.ColumnHeader userColumnHeader;
        private System.Windows.Forms.ColumnHeader authoritiesColumnHeader;
        private System.Windows.Forms.Button removeButton;
        private System.Windows.Forms.GroupBox addUserGroupBox;
        private System.Windows.Forms.Label userNameLabel;
        private System.Windows.Forms.TextBox userNameTextBox;
        private System.Windows.Forms.Label passwordLabel;
        private System.Windows.Forms.TextBox passwordTextBox;
        private System.Windows.Forms.Label retypeLabel;
        private System.Windows.Forms.TextBox retypeTextBox;
        private System.Windows.Forms.CheckedListBox authoritiesCheckedListBox;
        private System.Windows.Forms.Button addButton;
    }
}
