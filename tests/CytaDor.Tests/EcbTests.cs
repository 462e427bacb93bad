using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using CytaDor.Devices;
using CytaDor.Forms.OptionsFormTabs;
using CytaDor.Utilities;
using Xunit;

namespace CytaDor.Tests
{
    public class EcbTests
    {
        [Fact]
        public void SettingsSentFromTheTabAreReadBackFromTheMockEcb()
        {
            TestEnvironment.OnUiThread(() =>
            {
                var main = Devices.OpenMainWindow(LogInHandler.Authorities.FactoryServices);
                var ecb = Devices.AddMock<Ecb>(main, "createMockECBToolStripMenuItem_Click");
                var settings = Devices.ShowDevice<EcbSettings>(main, ecb, "EcbSettingsControl");
                Assert.Equal(60, ecb.SafetyMargin);

                Devices.Get<NumericUpDown>(settings, "nudSafetyMargin").Value = 75;
                Devices.Click(settings, "btnSendConfiguration");
                Assert.True(TestEnvironment.WaitFor(() => !ecb.IsBusy && Devices.Get<Button>(settings, "btnSendConfiguration").Enabled), "send");

                Console.WriteLine("DBG mock=" + Devices.Get<ushort>(ecb._serialport, "safetyMargin") + " busy=" + ecb.IsBusy + " changed=" + ecb.EcbSettingsChanged);
                // The model is cleared, so only the read brings 75 back from the unit.
                ecb.SafetyMargin = 0;
                TestEnvironment.Pump(200);
                ecb.ResetSettingChanged();
                Console.WriteLine("DBG2 mock=" + Devices.Get<ushort>(ecb._serialport, "safetyMargin") + " busy=" + ecb.IsBusy + " changed=" + ecb.EcbSettingsChanged);
                Devices.Click(settings, "btnReadConfiguration");
                Console.WriteLine("DBG3 busy=" + ecb.IsBusy);
                Assert.True(TestEnvironment.WaitFor(() => ecb.SafetyMargin == 75), "read " + ecb.SafetyMargin);
                Assert.True(TestEnvironment.WaitFor(() => Devices.Get<NumericUpDown>(settings, "nudSafetyMargin").Value == 75));
                main.Close();
            });
        }

        [Fact]
        public void ConfigurationFileIsGeneratedAndOpenedOntoTheMockEcb()
        {
            string file = Path.Combine(TestEnvironment.NewFolder("inmsp"), "EcbSettings.inmsp");
            TestEnvironment.OnUiThread(() =>
            {
                var main = Devices.OpenMainWindow(LogInHandler.Authorities.FactoryServices);
                var ecb = Devices.AddMock<Ecb>(main, "createMockECBToolStripMenuItem_Click");
                var settings = Devices.ShowDevice<EcbSettings>(main, ecb, "EcbSettingsControl");

                // The file keeps the safety margin read from the unit (60)...
                Devices.AnswerDialog("Save", file);
                Devices.Click(settings, "btnGenerateConfiguration");
                Assert.Contains("<Message>00000302000103003C00", File.ReadAllText(file));

                // ...which is then changed on the unit, and File › Open puts it back.
                Devices.Get<NumericUpDown>(settings, "nudSafetyMargin").Value = 75;
                Devices.Click(settings, "btnSendConfiguration");
                Assert.True(TestEnvironment.WaitFor(() => Devices.Get<Button>(settings, "btnSendConfiguration").Enabled && !ecb.EcbSettingsChanged && Devices.Get<ushort>(ecb._serialport, "safetyMargin") == 75));
                Devices.AnswerDialog("Open", file);
                Devices.Invoke(main.ProductionOptionForm, "openToolStripMenuItem_Click", null, EventArgs.Empty);
                Assert.True(TestEnvironment.WaitFor(() => Devices.Get<ushort>(ecb._serialport, "safetyMargin") == 60), "sent");
                Assert.True(TestEnvironment.WaitFor(() => ecb.SafetyMargin == 60 && Devices.Get<NumericUpDown>(settings, "nudSafetyMargin").Value == 60), "read back " + ecb.SafetyMargin);
                main.Close();
            });
        }
    }

    /// <summary>
    /// Drives the main window as a user does: logs in by the settings LogInHandler reads, adds a
    /// mock device from the Debug menu and selects it in the Options window.
    /// </summary>
    internal static class Devices
    {
        public static BacMiMDIParent OpenMainWindow(LogInHandler.Authorities authority)
        {
            GarraTixSettings.Default.UserCurrentyLogedIn = "tester";
            GarraTixSettings.Default.UserAuthority = (uint)(authority | LogInHandler.Authorities.Developer);
            var main = new BacMiMDIParent();
            main.Show();
            Assert.True(TestEnvironment.WaitFor(() => main.ProductionOptionForm != null));
            TestEnvironment.Pump(200);
            return main;
        }

        public static T AddMock<T>(BacMiMDIParent main, string menuHandler) where T : USBSerialDevice
        {
            Invoke(main, menuHandler, null, EventArgs.Empty);
            T device = main.PortHandler.AttachedUSBSerialDevices.OfType<T>().Last();
            Assert.True(TestEnvironment.WaitFor(() => device.ConfigurationRead && !device.IsBusy));
            return device;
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

        private static System.Collections.Generic.IEnumerable<T> Find<T>(Control parent) where T : Control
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
