/*
 * Checks the user form against the user store through one StandInWindow, which xUnit makes once
 * for the class and hands to every test instance. The test opens the form through the main
 * window's private menu handler, fills its controls on the UI thread with Ui, clicks buttons and
 * reads any dialogs the window recorded. Stored and Reopened read the store through a new
 * UserContext, so each check sees what was written and not the form's memory.
 */
using System;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using CytaDor.Utilities;
using CytaDor.Utilities.Login;
using Xunit;
using Authorities = CytaDor.Utilities.LogInHandler.Authorities;

namespace CytaDor.Tests
{
    /// <summary>
    /// Tools › Handle users opens the user form, whose every change goes to the user store (users.xml).
    /// </summary>
    public class UserFormTests : IClassFixture<StandInWindow>
    {
        private readonly StandInWindow _window;

        public UserFormTests(StandInWindow window)
        {
            _window = window;
            // xUnit builds a new instance for each test, so LogIn runs before every test while the
            // window itself is shared.
            _window.LogIn();
        }

        [Fact]
        public void UserIsAddedAndRemovedAndAMismatchedRetypeAddsNothing()
        {
            string name = "fitter-" + Guid.NewGuid().ToString("N").Substring(0, 8);
            uint authority = (uint)(Authorities.Update | Authorities.FactoryServices);
            // The private click handler is invoked with a null sender, as the menu item would call
            // it.
            _window.Ui(() => typeof(BacMiMDIParent).GetMethod("handleUsersToolStripMenuItem_Click", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(_window.Main, new object[] { null, EventArgs.Empty }));
            UserForm form = _window.Ui(() => _window.Main.MdiChildren.OfType<UserForm>().Single());
            try
            {
                _window.Ui(() =>
                {
                    StandInWindow.Field<TextBox>(form, "userNameTextBox").Text = name;
                    StandInWindow.Field<TextBox>(form, "passwordTextBox").Text = "s3cret";
                    StandInWindow.Field<TextBox>(form, "retypeTextBox").Text = "s3cr3t";
                    CheckedListBox authorities = StandInWindow.Field<CheckedListBox>(form, "authoritiesCheckedListBox");
                    // Each list item is checked exactly when its Authority flag is among the bits
                    // of authority; every other item is unchecked.
                    for (int i = 0; i < authorities.Items.Count; i++)
                        authorities.SetItemChecked(i, (authority & (uint)StandInWindow.Field<Authorities>(authorities.Items[i], "Authority")) != 0);
                });
                // Dialogs left from earlier steps are taken away first, so the count checked next
                // shows only what this click raised.
                _window.TakeDialogs();
                _window.Click(form, "addButton");
                Assert.True(_window.WaitFor(() => _window.Dialogs.Count > 0));
                Assert.Contains(OptionManager.GetOptionFormString("passwordMissmatch"), _window.TakeDialogs().Single());
                Assert.Null(Stored(name));

                _window.Ui(() => StandInWindow.Field<TextBox>(form, "retypeTextBox").Text = "s3cret");
                _window.Click(form, "addButton");
                // A matching authority read from a freshly loaded store shows the add was written
                // to users.xml.
                Assert.Equal(authority, Stored(name)?.Authority);
                Assert.NotNull(Reopened().GetUser(name, "s3cret"));
                Assert.Empty(_window.TakeDialogs());

                _window.Ui(() =>
                {
                    ListView users = StandInWindow.Field<ListView>(form, "usersListView");
                    users.Items.Cast<ListViewItem>().Single(i => i.Text == name).Selected = true;
                });
                _window.Click(form, "removeButton");
                Assert.Null(Stored(name));
                _window.Ui(() => Assert.DoesNotContain(StandInWindow.Field<ListView>(form, "usersListView").Items.Cast<ListViewItem>(), i => i.Text == name));
            }
            finally
            {
                // The form is closed on the UI thread even after a failed assert, so the shared
                // window is left without it.
                _window.Ui(() => form.Close());
            }
        }

        /// <summary>The user as the store file has it, read again as at the program's next start.</summary>
        private static UserInfo Stored(string name)
        {
            return Reopened().GetUsers().SingleOrDefault(u => u.Name == name);
        }

        private static UserContext Reopened()
        {
            var store = new UserContext();
            // Initiate loads the store file into the new context.
            store.Initiate();
            return store;
        }
    }
}
