/*
 * Drives the real main window on the shared UI thread and checks what it opens and shows, reaching
 * its private menu items, fields and handlers through reflection by name. Each test that shows the
 * window runs inside TestEnvironment.OnUiThread, waits with WaitFor or Pump so the window's own
 * messages get handled, and closes the window in a finally block so the next test starts with a
 * new one. Login state lives in the static LogInHandler and carries from test to test, so each
 * test first clears it or sets a user through StayLoggedIn.
 */
using System;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using CytaDor.Devices;
using CytaDor.Forms.StandaloneForms;
using CytaDor.Utilities;
using Xunit;
using Authorities = CytaDor.Utilities.LogInHandler.Authorities;

namespace CytaDor.Tests
{
    public class StartTests
    {
        [Fact]
        public void MainWindowStartsWithDeviceListAndOptionsAndCloses()
        {
            // LogInHandler keeps the user statically, so an earlier test's login would carry over;
            // clearing it starts this window logged out.
            LogInHandler.ClearUser();
            TestEnvironment.OnUiThread(() =>
            {
                var main = new BacMiMDIParent();
                main.Show();
                // A fixed 1.5 s of message pumping gives the window time to open its child forms
                // before they are looked for.
                TestEnvironment.Pump(1500);
                Assert.Contains(main.MdiChildren, f => f is MiWiDeviceListForm);
                Assert.Contains(main.MdiChildren, f => f is OptionsForm);
                main.Close();
                // Pumping after Close lets the closing messages be handled before the UI thread
                // goes to the next test.
                TestEnvironment.Pump(200);
            });
        }

        [Fact]
        public void SecondStartWhileTheFirstRunsEndsWithoutAWindow()
        {
            // The instance is held for the whole test, so the process started below finds the
            // program already running.
            using (var first = new SingleProgramInstance())
            {
                Assert.True(first.IsFirstInstance);
                string exe = typeof(SingleProgramInstance).Assembly.Location;
                // Under Mono the assembly is started through the mono executable with the quoted
                // path as its argument; on .NET the assembly is started directly.
                bool mono = Type.GetType("Mono.Runtime") != null;
                using (Process second = Process.Start(new ProcessStartInfo(mono ? "mono" : exe, mono ? "\"" + exe + "\"" : "") { UseShellExecute = false }))
                {
                    // The second process gets up to 30 s to end; if it is still running it is
                    // killed so no window outlives the test, and the assert below fails.
                    bool ended = second.WaitForExit(30000);
                    if (!ended)
                        second.Kill();
                    Assert.True(ended, "the second start opened its own window");
                }
            }
        }

        [Fact]
        public void LogInThroughPasswordTabFollowsAuthoritiesThenLogsOut()
        {
            // A random suffix keeps the name unique in the user store, which every test in the run
            // shares.
            string name = "dev-" + Guid.NewGuid().ToString("N").Substring(0, 8);
            TestEnvironment.OnUiThread(() =>
            {
                LogInHandler.ClearUser();
                Assert.True(LogInHandler.userContext.AddUser(name, "secret", (uint)(Authorities.Developer | Authorities.Update)));
                var main = new BacMiMDIParent();
                try
                {
                    main.Show();
                    Assert.True(TestEnvironment.WaitFor(() => main.ProductionOptionForm != null));
                    // Logged out, the Options window offers only the password tab.
                    Assert.Equal(new[] { "tabPassword" }, TabNames(main.ProductionOptionForm));
                    object password = Field<object>(main.ProductionOptionForm, "passwordUserControl");

                    // A wrong password must leave the user logged out and the debug menu hidden.
                    LogIn(password, name, "wrong");
                    Assert.False(LogInHandler.UserLogedIn());
                    Assert.False(Item(main, "debugMenu").Available);

                    // With Developer and Update the debug and multi-upload menus show, user
                    // handling does not, and the Options window swaps the password tab for the
                    // console tab.
                    LogIn(password, name, "secret");
                    Assert.True(LogInHandler.UserLogedIn());
                    Assert.Contains(name, main.Text);
                    Assert.True(Item(main, "debugMenu").Available);
                    Assert.True(Item(main, "multiSwUploadToolStripMenuItem").Available);
                    Assert.False(Item(main, "handleUsersToolStripMenuItem").Available);
                    Assert.Equal(new[] { "consoleTab" }, TabNames(main.ProductionOptionForm));

                    // Logging out must undo all of it: menus hidden again and the password tab
                    // back.
                    Item(main, "logOutToolStripMenuItem").PerformClick();
                    Assert.False(LogInHandler.UserLogedIn());
                    Assert.False(Item(main, "debugMenu").Available);
                    Assert.False(Item(main, "logOutToolStripMenuItem").Available);
                    Assert.Equal(new[] { "tabPassword" }, TabNames(main.ProductionOptionForm));
                }
                finally
                {
                    // Closing in finally keeps a failed assert from leaving this window open under
                    // the next test's window.
                    main.Close();
                    TestEnvironment.Pump(200);
                }
            });
        }

        [Fact]
        public void EveryFormTheMenusOpenOpens()
        {
            // 255 sets every bit of the low byte, so every authority flag that fits there is
            // granted and all the menus below are available.
            StayLoggedIn(EveryAuthority);
            TestEnvironment.OnUiThread(() =>
            {
                var main = new BacMiMDIParent();
                try
                {
                    main.Show();
                    Assert.True(TestEnvironment.WaitFor(() => main.ProductionOptionForm != null));
                    Opens(main, "opToolStripMenuItem", typeof(GarraTixOptions));
                    Opens(main, "aboutToolStripMenuItem", typeof(AboutBox1));
                    Opens(main, "productionTestToolstrip", typeof(ProductionTest));
                    Opens(main, "generateValidHexFileToolStripMenuItem", typeof(HexFileCreator));
                    Opens(main, "generateUpdateFileToolStripMenuItem", typeof(UpdateFileCreationForm));
                    Opens(main, "multiSwUploadToolStripMenuItem", typeof(multiSwUploadForm));
                    Opens(main, "logToolStripMenuItem", typeof(LogForm));
                    Opens(main, "handleUsersToolStripMenuItem", typeof(UserForm));
                    // Each Opens call clicks one menu item and waits for a visible form of the
                    // given type, then closes it before the next.
                    Opens(main, "generateMacFileToolStripMenuItem", typeof(macAddressFileCreator));

                    // The device list and the Options window reopen from the menus once closed.
                    main.MiWiDeviceListTreeForm.Close();
                    // Both forms are closed first, so visibility afterwards can only come from the
                    // menu clicks.
                    main.ProductionOptionForm.Close();
                    Item(main, "miWiDeviceListToolStripMenuItem").PerformClick();
                    Item(main, "productionToolStripMenuItem").PerformClick();
                    Assert.True(main.MiWiDeviceListTreeForm.Visible);
                    Assert.True(main.ProductionOptionForm.Visible);
                }
                finally
                {
                    main.Close();
                    TestEnvironment.Pump(200);
                }
            });
        }

        [Fact]
        public void DebugMenuMockDevicesJoinTheTreeAndOpenTheirTabs()
        {
            StayLoggedIn(EveryAuthority);
            TestEnvironment.OnUiThread(() =>
            {
                var main = new BacMiMDIParent();
                try
                {
                    main.Show();
                    Assert.True(TestEnvironment.WaitFor(() => main.ProductionOptionForm != null));
                    // The three debug menu items each create one mock device; they appear in the
                    // tree only after reading their configuration, hence the 20 s wait below.
                    Item(main, "createMockECBToolStripMenuItem").PerformClick();
                    Item(main, "createMockSpirocomDongleToolStripMenuItem").PerformClick();
                    Item(main, "createMockNLightToolStripMenuItem").PerformClick();
                    MiWiDeviceListForm list = main.MiWiDeviceListTreeForm;
                    TreeNode dongle = null;
                    Assert.True(TestEnvironment.WaitFor(() => (dongle = Node<SpirocomDongle>(list.MiWiDeviceTree.Nodes)) != null, 20000));

                    // Right-click › "Add MockInCom" on the dongle.
                    Select(list, dongle);
                    // The context-menu handler is private, so it is invoked directly with a null
                    // sender; it acts on the dongle selected just before.
                    typeof(MiWiDeviceListForm).GetMethod("SpirocomDongleCreateMockIncom", Private).Invoke(list, new object[] { null, EventArgs.Empty });

                    OpensTabs<Ecb>(main, list.MiWiDeviceTree.Nodes, "EcbSettingsTab");
                    // The MockInCom is looked for among the dongle's child nodes, the other
                    // devices at the top level of the tree.
                    OpensTabs<MockInCom>(main, dongle.Nodes, "spirocomSettingsTab");
                    OpensTabs<NLight>(main, list.MiWiDeviceTree.Nodes, "UpdateNLightTab");
                    OpensTabs<SpirocomDongle>(main, list.MiWiDeviceTree.Nodes, "SpirocomDongleSettingsTab");
                }
                finally
                {
                    // The mocks are stopped while the windows still take their events (the program
                    // itself ends on closing).
                    foreach (USBSerialDevice device in main.PortHandler.AttachedUSBSerialDevices.ToList())
                    {
                        // ToList takes a copy first, so the loop does not walk the live device
                        // list while devices are disposed.
                        device.Dispose();
                    }
                    // Half a second of pumping lets the windows handle the events the stopping
                    // devices raise before they are closed.
                    TestEnvironment.Pump(500);
                    main.Close();
                    TestEnvironment.Pump(200);
                }
            });
        }

        private const BindingFlags Private = BindingFlags.NonPublic | BindingFlags.Instance;
        private const uint EveryAuthority = 255;

        private static void StayLoggedIn(uint authority)
        {
            LogInHandler.SetUser("start-tests", true, authority);
            // With the production test kept from opening at start, the productionTestToolstrip
            // check can only pass through its own click.
            GarraTixSettings.Default.ShowProductionTestAtStartup = false;
        }

        private static void LogIn(object passwordControl, string user, string password)
        {
            Field<TextBox>(passwordControl, "txtUsername").Text = user;
            TextBox box = Field<TextBox>(passwordControl, "txtPassword");
            box.Text = password;
            box.Focus();
            // The fields are filled and the log-in button clicked as a user would, with focus
            // moved to the password box first.
            Field<Button>(passwordControl, "btnLogIn").PerformClick();
        }

        /// <summary>Clicks the menu item and waits for a form of the type to show, then closes it.</summary>
        private static void Opens(BacMiMDIParent main, string item, Type formType)
        {
            bool seen = false;
            // A WinForms Timer ticks on the UI thread, also inside the nested loop of a modal
            // dialog, so a form opened by ShowDialog is closed by the tick and PerformClick can
            // return.
            var closer = new Timer { Interval = 100 };
            closer.Tick += (s, e) =>
            {
                // OpenForms is copied with ToList first, because closing a form removes it from
                // that collection.
                foreach (Form form in Application.OpenForms.Cast<Form>().Where(f => formType.IsInstanceOfType(f) && f.Visible).ToList())
                {
                    seen = true;
                    form.Close();
                }
            };
            closer.Start();
            try
            {
                Item(main, item).PerformClick();
                Assert.True(TestEnvironment.WaitFor(() => seen), item + " showed no " + formType.Name);
            }
            finally
            {
                // Disposing the timer stops it, so it cannot close forms that a later step opens.
                closer.Dispose();
            }
        }

        /// <summary>Selects the device's node once the device is ready, and waits for the Options window to show the tab.</summary>
        private static void OpensTabs<T>(BacMiMDIParent main, TreeNodeCollection nodes, string tab) where T : Device
        {
            TreeNode node = null;
            Assert.True(TestEnvironment.WaitFor(() => (node = Node<T>(nodes)) != null, 20000), typeof(T).Name + " not in the tree");
            Select(main.MiWiDeviceListTreeForm, node);
            Assert.True(TestEnvironment.WaitFor(() => TabNames(main.ProductionOptionForm).Contains(tab)), typeof(T).Name + " opened no " + tab);
        }

        private static TreeNode Node<T>(TreeNodeCollection nodes) where T : Device
        {
            // Only the given level is searched, and a device counts only once ConfigurationRead is
            // set; null while no such node is ready.
            return nodes.Cast<TreeNode>().FirstOrDefault(n => n.Tag is T device && device.ConfigurationRead);
        }

        /// <summary>Selects a node as a click does (selections from code are cancelled by the tree's BeforeSelect).</summary>
        private static void Select(MiWiDeviceListForm list, TreeNode node)
        {
            // The delegate is bound by name to the form's own private handler; a delegate with the
            // same target and method compares equal, so -= removes the registered one and += puts
            // it back after the selection.
            var guard = (TreeViewCancelEventHandler)Delegate.CreateDelegate(typeof(TreeViewCancelEventHandler), list, "MiWiDeviceTree_BeforeSelect");
            list.MiWiDeviceTree.BeforeSelect -= guard;
            list.MiWiDeviceTree.SelectedNode = node;
            list.MiWiDeviceTree.BeforeSelect += guard;
        }

        private static string[] TabNames(OptionsForm form)
        {
            return Field<TabControl>(form, "optionTabControl").TabPages.Cast<TabPage>().Select(p => p.Name).ToArray();
        }

        private static ToolStripMenuItem Item(BacMiMDIParent main, string name)
        {
            return Field<ToolStripMenuItem>(main, name);
        }

        private static T Field<T>(object owner, string name)
        {
            // Public and non-public instance fields are both found; a wrong name makes GetField
            // return null and GetValue throw NullReferenceException.
            return (T)owner.GetType().GetField(name, Private | BindingFlags.Public).GetValue(owner);
        }
    }
}
