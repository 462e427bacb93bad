using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using CytaDor.Utilities;
using CytaDor.Utilities.Login;

namespace CytaDor
{
    /// <summary>
    /// Tools > handle users: lists the accounts of the user store and adds or removes them.
    /// Every change is saved at once through LogInHandler.userContext.
    /// </summary>
    public partial class UserForm : Form
    {
        private static NLog.Logger logger = NLog.LogManager.GetCurrentClassLogger();

        /// <summary>
        /// One authority in the check list, shown by its localized name.
        /// </summary>
        private class AuthorityItem
        {
            public LogInHandler.Authorities Authority;
            public string Name;

            public override string ToString()
            {
                return Name;
            }
        }

        private readonly Dictionary<LogInHandler.Authorities, string> _authorityNames;

        public UserForm()
        {
            InitializeComponent();
            _authorityNames = new LogInHandler().AuthorityNames;
            foreach (var pair in _authorityNames)
            {
                authoritiesCheckedListBox.Items.Add(new AuthorityItem { Authority = pair.Key, Name = pair.Value ?? pair.Key.ToString() });
            }
            loadStrings();
            populateUserList();
        }

        private void loadStrings()
        {
            this.Text = OptionManager.GetOptionFormString("HandleUsers");
            userColumnHeader.Text = OptionManager.GetOptionFormString("UserName");
            addUserGroupBox.Text = OptionManager.GetOptionFormString("AddUserForm");
            userNameLabel.Text = OptionManager.GetOptionFormString("UserName");
            passwordLabel.Text = OptionManager.GetOptionFormString("password");
            retypeLabel.Text = OptionManager.GetOptionFormString("retype");
        }

        private void populateUserList()
        {
            usersListView.Items.Clear();
            foreach (UserInfo user in LogInHandler.userContext.GetUsers())
            {
                var names = _authorityNames.Where(a => (user.Authority & (uint)a.Key) != 0).Select(a => a.Value ?? a.Key.ToString());
                var item = new ListViewItem(new[] { user.Name, string.Join(", ", names) });
                item.Tag = user;
                usersListView.Items.Add(item);
            }
        }

        private void addButton_Click(object sender, EventArgs e)
        {
            uint authority = 0;
            foreach (AuthorityItem item in authoritiesCheckedListBox.CheckedItems)
            {
                authority |= (uint)item.Authority;
            }

            string message = null;
            if (userNameTextBox.Text.Length == 0)
                message = OptionManager.GetOptionFormString("usernameShort");
            else if (passwordTextBox.Text.Length == 0)
                message = OptionManager.GetOptionFormString("passwordShort");
            else if (passwordTextBox.Text != retypeTextBox.Text)
                message = OptionManager.GetOptionFormString("passwordMissmatch");
            else if (authority == 0)
                message = OptionManager.GetOptionFormString("missingAuthorities");
            if (message != null)
            {
                LordaDexMessageBox.Show(message, false);
                return;
            }

            try
            {
                if (!LogInHandler.userContext.AddUser(userNameTextBox.Text, passwordTextBox.Text, authority))
                {
                    LordaDexMessageBox.Show(OptionManager.GetOptionFormString("userExists"), false);
                    return;
                }
            }
            catch (Exception ex)
            {
                logger.Error(ex);
                LordaDexMessageBox.Show(ex.Message, false);
                return;
            }
            userNameTextBox.Clear();
            passwordTextBox.Clear();
            retypeTextBox.Clear();
            for (int i = 0; i < authoritiesCheckedListBox.Items.Count; i++)
            {
                authoritiesCheckedListBox.SetItemChecked(i, false);
            }
            populateUserList();
        }

        private void removeButton_Click(object sender, EventArgs e)
        {
            if (usersListView.SelectedItems.Count == 0)
            {
                return;
            }
            UserInfo user = (UserInfo)usersListView.SelectedItems[0].Tag;
            try
            {
                LogInHandler.userContext.RemoveUser(user.Name);
            }
            catch (Exception ex)
            {
                logger.Error(ex);
                LordaDexMessageBox.Show(ex.Message, false);
            }
            populateUserList();
        }
    }
}
