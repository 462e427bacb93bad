using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using System.Xml.Linq;
using CytaDor.Devices;
using CytaDor.Utilities;
using Xunit;

namespace CytaDor.Tests
{
    /// <summary>
    /// Tools › Production test of a BAC, from the main window, over the stand-in transceiver (the unit's
    /// answers) and the stand-in DAQ card (the test fixture's readings).
    /// </summary>
    public class ProductionTestTests
    {
        private const BindingFlags Private = BindingFlags.NonPublic | BindingFlags.Instance;

        // The BAC's answers (to 12 43 01 <test id> <option>): reed switch off, then on, temperature 100 each
        // time; pressure 450 (C2 01, little-endian).
        private const string UnitAnswers =
            "bac/43 01 CA 00=00 64\n" +
            "bac/43 01 CA 01=01 64\n" +
            "bac/43 01 CF=C2 01\n";

        // The fixture: display power on ai11 (2.9-3.5 V), the 3.3 V regulator on ai2 (3.28-3.38 V).
        private const string Readings =
            "ai/Dev1/ai11=3.3\n" +
            "ai/Dev1/ai2=3.33\n";

        [Fact]
        public void WithoutTheFixtureTheFormAsksToConnectIt()
        {
            List<string> dialogs = null;
            RunProgram(null, (main, shown) =>
            {
                OpenProductionTest(main);
                dialogs = shown;
            });
            Assert.Contains("Connect the test fixture", dialogs);
        }

        [Fact]
        public void ReadingsInsideTheLimitsPassAndWriteNoLog()
        {
            Result result = RunTests(Readings, DisplayRegulatorAndPressure);

            Assert.Equal("The unit passed", result.Verdict);
            Assert.Equal(new[] { "ok!", "ok!", "ok!" }, result.Texts);
            Assert.Empty(result.Dialogs);
            Assert.False(Directory.Exists(Path.Combine(result.LogFolder, "productionTests")));
        }

        [Fact]
        public void AReadingOutsideItsLimitsFailsThatTestAndWritesTheLog()
        {
            Result result = RunTests(Readings.Replace("ai2=3.33", "ai2=3.5"), DisplayRegulatorAndPressure);

            Assert.Equal("The unit did not pass", result.Verdict);
            Assert.Equal(new[] { "ok!", "Fail" + Environment.NewLine + "U = 3.5", "ok!" }, result.Texts);
            string log = Assert.Single(Directory.GetFiles(Path.Combine(result.LogFolder, "productionTests")));
            Assert.EndsWith(".plog", log);
            XElement error = Assert.Single(XDocument.Load(log).Root.Element("Entries").Elements());
            Assert.Equal("Error", error.Name.LocalName);
            Assert.Equal("CheckVoltageRegulatorTest", (string)error.Element("Test"));
            Assert.Equal("voltage outside of range 3.28-3.38", (string)error.Element("Message"));
            Assert.Equal("voltage = 3.5", (string)error.Element("MeassurementValues"));
        }

        [Fact]
        public void TheLedTestAsksTheOperatorAboutEachLedCommandTheUnitTakes()
        {
            // The BAC is not a HUD, so its LEDs are tested as a HUD+'s: all on, then red, then yellow rotating.
            Result result = RunTests(Readings, new[] { "LEDTestCheckBox", "LEDTestTextBox" });

            Assert.Equal("The unit passed", result.Verdict);
            Assert.Equal(new[] { "ok!" }, result.Texts);
            Assert.Equal(new[] { "Are all LEDs flashing or Lit?", "Are only red LEDs rotating?", "Are only Yellow LEDs rotating?" }, result.Dialogs);
        }

        private static readonly string[] DisplayRegulatorAndPressure =
        {
            "displayCheck", "txtDisplay", "chkVoltageRegulator", "txtVoltageRegulator", "pressureSensorCheck", "txtPressureSensor"
        };

        private class Result
        {
            public string Verdict;
            public string[] Texts;
            public List<string> Dialogs;
            public string LogFolder;
        }

        /// <summary>
        /// Opens the production test for the BAC, selects only the given tests (pairs of check box and text box)
        /// and runs them; returns the verdict and the tests' texts.
        /// </summary>
        private static Result RunTests(string readings, string[] tests)
        {
            var result = new Result { LogFolder = TestEnvironment.NewFolder("production-log") };
            RunProgram(readings, (main, shown) =>
            {
                MiWiFriend bac = null;
                Assert.True(TestEnvironment.WaitFor(() => (bac = Bac(main)) != null, 30000), "the BAC did not join");
                // The log folder as Options sets it (the program points it at the database folder at start).
                GarraTixSettings.Default.LogFilePath = result.LogFolder;
                ProductionTest form = OpenProductionTest(main);
                form.SetDevice(bac);
                Field<Button>(form, "CheckBoxOffButton").PerformClick();
                for (int i = 0; i < tests.Length; i += 2)
                    Field<CheckBox>(form, tests[i]).Checked = true;

                Button run = Field<Button>(form, "btnRunTest");
                run.PerformClick();
                bool ended = TestEnvironment.WaitFor(() => run.Text == "Start Test", 30000);
                result.Verdict = Field<RichTextBox>(form, "TestResultTextBox").Text;
                result.Texts = tests.Where((name, i) => i % 2 == 1).Select(box => Field<RichTextBox>(form, box).Text).ToArray();
                Assert.True(ended, "the run did not end: " + string.Join(" | ", result.Texts));
                result.Dialogs = shown.ToList();
            });
            return result;
        }

        /// <summary>
        /// Starts the main window with the stand-in dongle and the fixture's readings (null: no fixture), for
        /// a user with the ProductionTest authority; message boxes are answered "Yes" or closed, and their texts
        /// collected.
        /// </summary>
        private static void RunProgram(string readings, Action<BacMiMDIParent, List<string>> drive)
        {
            string folder = TestEnvironment.NewFolder("production-test");
            string daqFile = Path.Combine(folder, "daq.txt");
            string unitFile = Path.Combine(folder, "units.txt");
            if (readings != null)
                File.WriteAllText(daqFile, readings);
            // The BAC's clock (setting 36) reads the PC's time, as that of a unit set from the PC: the service
            // settings warn of a clock that is off when the unit is selected.
            DateTime now = DateTime.Now;
            File.WriteAllText(unitFile, UnitAnswers + string.Format("bac/38 06 24={0:X2} {1:X2} {2:X2} {3:X2} {4:X2} {5:X2} {6:X2}\n",
                now.Year - 2000, now.Month, now.Day, (int)now.DayOfWeek, now.Hour, now.Minute, now.Second));
            Environment.SetEnvironmentVariable("CYTADOR_DAQ_FILE", daqFile);
            Environment.SetEnvironmentVariable("CYTADOR_TRANSCEIVER_FILE", unitFile);
            Stubs.TransceiverStandIn.SwitchOn();
            // A user with the ProductionTest authority who logged in with "stay logged in".
            LogInHandler.SetUser("production", true, (uint)LogInHandler.Authorities.ProductionTest);
            GarraTixSettings.Default.ShowProductionTestAtStartup = false;

            FieldInfo boxOwner = typeof(LordaDexMessageBox).GetField("_mainForm", BindingFlags.NonPublic | BindingFlags.Static);
            object previousOwner = boxOwner.GetValue(null);
            TestEnvironment.OnUiThread(() =>
            {
                var dialogs = new List<string>();
                var closer = new Timer { Interval = 100 };
                closer.Tick += (s, e) =>
                {
                    foreach (Form box in Application.OpenForms.Cast<Form>().Where(f => f.Modal && f.GetType().Name.Contains("MessageBox")).ToList())
                    {
                        dialogs.Add((string)box.GetType().GetField("msgbox_text", Private).GetValue(box));
                        Button yes = box.Controls.OfType<Button>().FirstOrDefault(b => b.Text.Replace("&", "") == "Yes");
                        if (yes != null)
                            yes.PerformClick();
                        else
                            box.Close();
                    }
                };
                closer.Start();
                var main = new BacMiMDIParent();
                boxOwner.SetValue(null, main);
                try
                {
                    main.Show();
                    drive(main, dialogs);
                }
                finally
                {
                    List<IMiwiUnit> units = Units(main).ToList();
                    main.Close();
                    TestEnvironment.Pump(200);
                    // The units outlive the closed window; their timeouts would report to its closed device list.
                    units.ForEach(unit => unit.MessageTimeoutTimerStop());
                    Stubs.TransceiverStandIn.SwitchOff();
                    closer.Dispose();
                    boxOwner.SetValue(null, previousOwner);
                    // Closing the production test saves its "show at start" box.
                    GarraTixSettings.Default.ShowProductionTestAtStartup = false;
                    LogInHandler.ClearUser();
                }
            }, 90000);
        }

        /// <summary>Tools › Production test.</summary>
        private static ProductionTest OpenProductionTest(BacMiMDIParent main)
        {
            ToolStripMenuItem item = Field<ToolStripMenuItem>(main, "productionTestToolstrip");
            Assert.True(item.Available);
            item.PerformClick();
            Assert.True(TestEnvironment.WaitFor(() => main.ProductionTestForm?.Visible == true));
            return main.ProductionTestForm;
        }

        /// <summary>The BAC once the program has read its configuration.</summary>
        private static MiWiFriend Bac(BacMiMDIParent main)
        {
            return Units(main).OfType<MiWiFriend>().FirstOrDefault(f => f.DeviceType == 1 && f.ConfigurationRead && !f.IsBusy);
        }

        /// <summary>Copied before they are looked through, as the serial threads add dongles and units meanwhile.</summary>
        private static IEnumerable<IMiwiUnit> Units(BacMiMDIParent main)
        {
            return main.PortHandler.AttachedUSBSerialDevices.ToList().OfType<Dongle>()
                .SelectMany(d => d.ConnectedMiwiDevices?.ToList() ?? new List<IMiwiUnit>());
        }

        private static T Field<T>(object owner, string name)
        {
            return (T)owner.GetType().GetField(name, Private).GetValue(owner);
        }
    }
}
