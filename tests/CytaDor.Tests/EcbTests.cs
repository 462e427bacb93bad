using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using CytaDor.Communication.DeviceUpdate;
using CytaDor.Communication.LordaDexSerialPort;
using CytaDor.Communication.Messages;
using CytaDor.Communication.Protocols;
using CytaDor.Devices;
using CytaDor.Forms.OptionsFormTabs;
using CytaDor.Utilities;
using Ionic.Zip;
using Xunit;

namespace CytaDor.Tests
{
    public class EcbTests
    {
        [Fact]
        public void SettingsSentFromTheTabAreReadBackFromTheMockEcb()
        {
            Devices.WithMainWindow(LogInHandler.Authorities.FactoryServices, main =>
            {
                var ecb = Devices.AddMock<Ecb>(main, "createMockECBToolStripMenuItem_Click");
                var settings = Devices.ShowDevice<EcbSettings>(main, ecb, "EcbSettingsControl");
                Assert.Equal(60, ecb.SafetyMargin);
                Assert.Equal(3u, ecb.SerialNumber);

                Devices.Get<NumericUpDown>(settings, "nudSafetyMargin").Value = 75;
                Devices.Click(settings, "btnSendConfiguration");
                Assert.True(TestEnvironment.WaitFor(() => Devices.Get<Button>(settings, "btnSendConfiguration").Enabled && !ecb.EcbSettingsChanged));
                // The serial number shown on the tab goes back unchanged.
                Assert.Equal(new byte[] { 3, 0, 0, 0 }, Devices.Get<byte[]>(ecb._serialport, "serialNumber"));

                // The model is cleared, so only the read brings 75 back from the unit.
                ecb.SafetyMargin = 0;
                TestEnvironment.Pump(200);
                ecb.ResetSettingChanged();
                Devices.Click(settings, "btnReadConfiguration");
                Assert.True(TestEnvironment.WaitFor(() => ecb.SafetyMargin == 75 && !ecb.IsBusy));
                Assert.True(TestEnvironment.WaitFor(() => Devices.Get<NumericUpDown>(settings, "nudSafetyMargin").Value == 75));
            });
        }

        [Fact]
        public void ConfigurationFileIsGeneratedAndOpenedOntoTheMockEcb()
        {
            string file = Path.Combine(TestEnvironment.NewFolder("inmsp"), "EcbSettings.inmsp");
            Devices.WithMainWindow(LogInHandler.Authorities.FactoryServices, main =>
            {
                var ecb = Devices.AddMock<Ecb>(main, "createMockECBToolStripMenuItem_Click");
                var settings = Devices.ShowDevice<EcbSettings>(main, ecb, "EcbSettingsControl");

                // The file keeps the safety margin read from the unit (60)...
                Devices.AnswerDialog("Save", file);
                Devices.Click(settings, "btnGenerateConfiguration");
                Assert.Contains("<Message>00000302000103003C00", File.ReadAllText(file));

                // ...which is then changed on the unit, and File › Open puts it back.
                Devices.Get<NumericUpDown>(settings, "nudSafetyMargin").Value = 75;
                Devices.Click(settings, "btnSendConfiguration");
                Assert.True(TestEnvironment.WaitFor(() => Devices.Get<Button>(settings, "btnSendConfiguration").Enabled && !ecb.EcbSettingsChanged
                    && Devices.Get<ushort>(ecb._serialport, "safetyMargin") == 75));
                Devices.AnswerDialog("Open", file);
                Devices.Invoke(main.ProductionOptionForm, "openToolStripMenuItem_Click", null, EventArgs.Empty);
                Assert.True(TestEnvironment.WaitFor(() => ecb.SafetyMargin == 60 && !ecb.IsBusy
                    && Devices.Get<NumericUpDown>(settings, "nudSafetyMargin").Value == 60));
                Assert.Equal(60, Devices.Get<ushort>(ecb._serialport, "safetyMargin"));
            });
        }

        [Fact]
        public void UpdatePackageRunsToTheEndOnTheMockEcbThroughItsReboot()
        {
            string zip = EcbFiles.UpdatePackage(TestEnvironment.NewFolder("ecb-update"));
            var handler = new SerialPortHandler();
            Ecb ecb = Devices.AddMockEcb(handler);
            var updater = new EcbUpdater(ecb);
            Assert.True(updater.LoadZipFile(zip), updater.ErrorMessage);

            string result = null;
            bool reconnected = false;
            ecb.DeviceReconnectedEvent += device => reconnected = true;
            updater.UpdateSuccess += (sender, text) => result = text;
            updater.UpdateFailure += (sender, text) => result = "failed: " + text;
            updater.StartUpdate();

            Assert.True(TestEnvironment.WaitFor(() => result != null, 30000));
            Assert.Equal("Update Completed Successfully", result);
            Assert.True(reconnected);
            // The configuration step, sent after the reboot, reached the unit.
            Assert.Equal(75, Devices.Get<ushort>(ecb._serialport, "safetyMargin"));
            // As the main window closes it.
            handler.SendGarraTixClosingToDongle();
            handler.Dispose();
        }

        [Theory]
        [InlineData("NoInfoFile", "Missing info file: info.xml")]
        [InlineData("OneSoftwareEntry", "Error parsing the info file: software missing")]
        [InlineData("NoConfiguration", "Error parsing the info file: configuration missing")]
        [InlineData("NoConfigurationRecord", "Missing configuration record EcbSoftware.srec")]
        public void FaultyUpdatePackageIsRefused(string fault, string message)
        {
            string zip = EcbFiles.UpdatePackage(TestEnvironment.NewFolder("ecb-update"), fault);
            var updater = new EcbUpdater(new Ecb(new ECBMockSerialPort()));
            Assert.False(updater.LoadZipFile(zip));
            Assert.False(updater.CorrectFile);
            Assert.Equal(message, updater.ErrorMessage);
        }

        [Fact]
        public void ResetAndShutDownFromTheDeviceTreeAreAckedByTheMockEcb()
        {
            Devices.WithMainWindow(LogInHandler.Authorities.FactoryServices, main =>
            {
                var ecb = Devices.AddMock<Ecb>(main, "createMockECBToolStripMenuItem_Click");
                var replies = Devices.RecordReplies(ecb);
                var tree = Devices.SelectInTree(main, ecb);

                Devices.Invoke(tree, "RebootEcb", null, EventArgs.Empty);
                Assert.True(TestEnvironment.WaitFor(() => replies.Any(r => r.MessageType == NorbelorProtocol.Ack
                    && r.Command.SequenceEqual(NorbelorProtocol.COMMANDS[NorbelorProtocol.NorbelorCommandID.REBOOT]))));
                Assert.True(ecb.PendingReconnection);
                // The mock comes back after its reboot time.
                Assert.True(TestEnvironment.WaitFor(() => !ecb.PendingReconnection, 10000));
                Assert.Contains(ecb, main.PortHandler.AttachedUSBSerialDevices);

                Devices.SelectInTree(main, ecb);
                Devices.Invoke(tree, "TurnOffEcb", null, EventArgs.Empty);
                Assert.Contains(replies, r => r.Command.SequenceEqual(NorbelorProtocol.COMMANDS[NorbelorProtocol.NorbelorCommandID.TURN_OFF])
                    && r.MessageType == NorbelorProtocol.Ack);
                Assert.DoesNotContain(ecb, main.PortHandler.AttachedUSBSerialDevices);
            });
        }
    }

    /// <summary>
    /// ECB update packages as the update file creator makes them: info.xml with the two
    /// software files and the configuration file, and the files themselves.
    /// </summary>
    internal static class EcbFiles
    {
        public static string UpdatePackage(string folder, string fault = null)
        {
            string software = SrecFile.Write(folder, "EcbSoftware.srec", 0x05, new byte[] { 0, 11, 1 }, Enumerable.Range(0, 200).Select(i => (byte)i).ToArray(),
                configurationRecord: fault != "NoConfigurationRecord");
            string hardware = SrecFile.Write(folder, "EcbHardware.srec", 0x03, new byte[] { 1, 0, 2 }, Enumerable.Range(0, 100).Select(i => (byte)~i).ToArray());
            // One setting, written as EcbSettings.GenerateConfiguration writes its messages.
            string configuration = Path.Combine(folder, "EcbSettings.inmsp");
            byte[] message = NorbelorMessageHelper.CreateCommandWithPayload(null,
                NorbelorProtocolForEcb.COMMANDS[NorbelorProtocolForEcb.EcbCommandID.SET_SAFETY_MARGIN], (ushort)75).GetBytes().ToArray();
            File.WriteAllText(configuration, "<?xml version=\"1.0\" encoding=\"UTF-8\"?><LordaDexSettingsFile FileVersion=\"0.1.0\" HardwareType=\"ECB\"><Message>"
                + BitConverter.ToString(message).Replace("-", "") + "</Message></LordaDexSettingsFile>");

            var info = new List<string> { "<?xml version=\"1.0\" encoding=\"UTF-8\"?>", "<UpdateFile FileVersion=\"0.1.0\" HardwareType=\"ECB\">",
                "<Software><FileName>EcbSoftware.srec</FileName><Version>01.11.00</Version><HeaderVersion>01</HeaderVersion><HardwareType>05</HardwareType><HardwareRevisionCompatibility>00</HardwareRevisionCompatibility></Software>" };
            if (fault != "OneSoftwareEntry")
                info.Add("<Software><FileName>EcbHardware.srec</FileName><Version>02.00.01</Version><HeaderVersion>01</HeaderVersion><HardwareType>03</HardwareType><HardwareRevisionCompatibility>00</HardwareRevisionCompatibility></Software>");
            if (fault != "NoConfiguration")
                info.Add("<Configuration><FileName>EcbSettings.inmsp</FileName></Configuration>");
            info.Add("</UpdateFile>");

            string zip = Path.Combine(folder, "EcbUpdate.zip");
            using (var package = new ZipFile(zip))
            {
                if (fault != "NoInfoFile")
                    package.AddEntry("info.xml", string.Join("\n", info));
                foreach (string file in new[] { software, hardware, configuration })
                    package.AddFile(file, "");
                package.Save();
            }
            return zip;
        }
    }

    /// <summary>
    /// Drives the main window as a user does: logs in by the settings LogInHandler reads, adds a
    /// mock device from the Debug menu and selects it in the device tree or the Options window.
    /// </summary>
    internal static class Devices
    {
        /// <summary>
        /// Runs <paramref name="drive"/> on the UI thread with the main window open and a Developer
        /// with the given authority logged in; the window is closed and the user logged out after.
        /// </summary>
        public static void WithMainWindow(LogInHandler.Authorities authority, Action<BacMiMDIParent> drive)
        {
            TestEnvironment.OnUiThread(() =>
            {
                // Logged in as the password tab stores it, with "stay logged in" so the start keeps it.
                LogInHandler.SetUser("tester", true, (uint)(authority | LogInHandler.Authorities.Developer));
                var main = new BacMiMDIParent();
                try
                {
                    main.Show();
                    Assert.True(TestEnvironment.WaitFor(() => main.ProductionOptionForm != null));
                    TestEnvironment.Pump(200);
                    drive(main);
                }
                finally
                {
                    main.Close();
                    LogInHandler.ClearUser();
                }
            });
        }

        public static T AddMock<T>(BacMiMDIParent main, string menuHandler) where T : USBSerialDevice
        {
            Invoke(main, menuHandler, null, EventArgs.Empty);
            T device = main.PortHandler.AttachedUSBSerialDevices.OfType<T>().Last();
            Assert.True(TestEnvironment.WaitFor(() => device.ConfigurationRead && !device.IsBusy));
            return device;
        }

        /// <summary>
        /// A mock ECB added to the handler as the Debug menu adds it, once its settings are read.
        /// </summary>
        public static Ecb AddMockEcb(SerialPortHandler handler)
        {
            var port = new ECBMockSerialPort();
            port.Create(19200);
            port.Open("MockEcb-" + LordaDexMockSerialPort.MockSerialPortIndex);
            var ecb = new Ecb(port);
            handler.AddNewUSBSerialDevice(ecb);
            Assert.True(TestEnvironment.WaitFor(() => ecb.ConfigurationRead && !ecb.IsBusy));
            return ecb;
        }

        public static T ShowDevice<T>(BacMiMDIParent main, Device device, string tabField) where T : Control
        {
            main.ProductionOptionForm.SetDevice(device);
            TestEnvironment.Pump(200);
            T tab = Get<T>(main.ProductionOptionForm, tabField);
            // The user opens the tab; its buttons only click when shown.
            ((TabControl)tab.Parent.Parent).SelectedTab = (TabPage)tab.Parent;
            TestEnvironment.Pump(200);
            return tab;
        }

        /// <summary>
        /// Selects the device's node in the device tree, as the right click on it does.
        /// </summary>
        public static MiWiDeviceListForm SelectInTree(BacMiMDIParent main, Device device)
        {
            var list = main.MdiChildren.OfType<MiWiDeviceListForm>().Single();
            var tree = list.MiWiDeviceTree;
            Assert.True(TestEnvironment.WaitFor(() => tree.Nodes.Cast<TreeNode>().Any(n => n.Tag == device)));
            // As the right click does: selecting from code is otherwise cancelled by the tree.
            var cancelCodeSelection = (TreeViewCancelEventHandler)Delegate.CreateDelegate(typeof(TreeViewCancelEventHandler), list, "MiWiDeviceTree_BeforeSelect");
            tree.BeforeSelect -= cancelCodeSelection;
            tree.SelectedNode = tree.Nodes.Cast<TreeNode>().First(n => n.Tag == device);
            tree.BeforeSelect += cancelCodeSelection;
            TestEnvironment.Pump(100);
            return list;
        }

        /// <summary>
        /// Replies the device receives; listening makes them bypass the device's own handling.
        /// </summary>
        public static ConcurrentQueue<NorbelorMessage> RecordReplies(USBSerialDevice device)
        {
            // Read by the test while the device's serial thread adds to it.
            var replies = new ConcurrentQueue<NorbelorMessage>();
            device.MessageReceived += (sender, message) => replies.Enqueue((NorbelorMessage)message);
            return replies;
        }

        /// <summary>
        /// Answers the next modal dialog that has a button with this text, as the user would:
        /// a file dialog gets the file name first.
        /// </summary>
        public static void AnswerDialog(string button, string fileName = null)
        {
            var timer = new Timer { Interval = 50 };
            timer.Tick += (s, e) =>
            {
                foreach (Form form in Application.OpenForms.Cast<Form>().ToList())
                {
                    Button answer = form.Modal ? Find<Button>(form).FirstOrDefault(b => b.Text.Replace("&", "") == button) : null;
                    if (answer != null)
                    {
                        timer.Stop();
                        if (fileName != null)
                        {
                            Find<ComboBox>(form).First(c => c.DropDownStyle != ComboBoxStyle.DropDownList).Text = fileName;
                        }
                        answer.PerformClick();
                        return;
                    }
                }
            };
            timer.Start();
        }

        private static IEnumerable<T> Find<T>(Control parent) where T : Control
        {
            foreach (Control child in parent.Controls)
            {
                if (child is T)
                    yield return (T)child;
                foreach (T inner in Find<T>(child))
                    yield return inner;
            }
        }

        public static T Get<T>(object owner, string field)
        {
            return (T)owner.GetType().GetField(field, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(owner);
        }

        public static void Click(Control owner, string button)
        {
            Get<Button>(owner, button).PerformClick();
        }

        public static object Invoke(object owner, string method, params object[] args)
        {
            return owner.GetType().GetMethod(method, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance).Invoke(owner, args);
        }
    }
}
