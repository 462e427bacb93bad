using System;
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
    /// J41: the production test of a BAC, run from the main window over the stand-in transceiver (the unit's
    /// answers) and the stand-in DAQ card (the fixture's readings).
    /// </summary>
    public class ProductionTestTests
    {
        private const BindingFlags Private = BindingFlags.NonPublic | BindingFlags.Instance;

        // The BAC's answers to the selected tests (after 12 43 01 <test id> <option>): display reed switch off
        // then on with temperature 100, pressure 450 (C2 01, little-endian).
        private const string UnitAnswers =
            "bac/43 01 CA 00=00 64\n" +
            "bac/43 01 CA 01=01 64\n" +
            "bac/43 01 CF=C2 01\n";

        // The fixture: display power on ai11 (2.9-3.5 V), the 3.3 V regulator on ai2 (3.28-3.38 V).
        private const string FixtureReadings =
            "ai/Dev1/ai11=3.3\n" +
            "ai/Dev1/ai2=3.33\n";

        [Fact]
        public void ReadingsInsideTheLimitsPassAndWriteNoLog()
        {
            string logFolder = RunDisplayRegulatorAndPressureTests(FixtureReadings, out string verdict, out string regulatorText);

            Assert.Equal("The unit passed", verdict);
            Assert.Equal("ok!", regulatorText);
            Assert.False(Directory.Exists(Path.Combine(logFolder, "productionTests"))
                && Directory.GetFiles(Path.Combine(logFolder, "productionTests")).Any());
        }

        [Fact]
        public void AReadingOutsideItsLimitsFailsThatTestAndWritesTheLog()
        {
            string logFolder = RunDisplayRegulatorAndPressureTests(FixtureReadings.Replace("ai2=3.33", "ai2=3.5"), out string verdict, out string regulatorText);

            Assert.Equal("The unit did not pass", verdict);
            Assert.Equal("Fail" + Environment.NewLine + "U = 3.5", regulatorText);
            string log = Assert.Single(Directory.GetFiles(Path.Combine(logFolder, "productionTests"), "*.plog"));
            XElement error = Assert.Single(XDocument.Load(log).Root.Element("Entries").Elements("Error"));
            Assert.Equal("CheckVoltageRegulatorTest", (string)error.Element("Test"));
            Assert.Equal("voltage outside of range 3.28-3.38", (string)error.Element("Message"));
            Assert.Equal("voltage = 3.5", (string)error.Element("MeassurementValues"));
        }

        /// <summary>
        /// Starts the program with the stand-in dongle, opens Tools › Production test for the BAC, selects the
        /// display, 3.3 V and pressure sensor tests and runs them; returns the log folder.
        /// </summary>
        private static string RunDisplayRegulatorAndPressureTests(string readings, out string verdict, out string regulatorText)
        {
            string folder = TestEnvironment.NewFolder("production-test");
            string daqFile = Path.Combine(folder, "daq.txt");
            string unitFile = Path.Combine(folder, "units.txt");
            File.WriteAllText(daqFile, readings);
            File.WriteAllText(unitFile, UnitAnswers);
            Environment.SetEnvironmentVariable("CYTADOR_DAQ_FILE", daqFile);
            Environment.SetEnvironmentVariable("CYTADOR_TRANSCEIVER_FILE", unitFile);
            Stubs.TransceiverStandIn.SwitchOn();
            GarraTixSettings.Default.UserAuthority = (uint)LogInHandler.Authorities.ProductionTest;
            GarraTixSettings.Default.ShowProductionTestAtStartup = false;
            GarraTixSettings.Default.LogFilePath = folder;

            string result = null, regulator = null;
            TestEnvironment.OnUiThread(() =>
            {
                Console.Error.WriteLine("DBG drive start " + DateTime.Now.ToString("HH:mm:ss.fff"));
                var main = new BacMiMDIParent();
                try
                {
                    main.Show();
                    MiWiFriend bac = null;
                    Assert.True(TestEnvironment.WaitFor(() => (bac = FindBac(main)) != null, 30000), "the BAC did not join");

                    Console.Error.WriteLine("DBG bac " + DateTime.Now.ToString("HH:mm:ss.fff"));
                    typeof(BacMiMDIParent).GetMethod("toolStripMenuItem1_Click", Private).Invoke(main, new object[] { null, EventArgs.Empty });
                    ProductionTest form = main.ProductionTestForm;
                    form.SetDevice(bac);
                    Field<Button>(form, "CheckBoxOffButton").PerformClick();
                    Field<CheckBox>(form, "displayCheck").Checked = true;
                    Field<CheckBox>(form, "chkVoltageRegulator").Checked = true;
                    Field<CheckBox>(form, "pressureSensorCheck").Checked = true;

                    Button run = Field<Button>(form, "btnRunTest");
                    run.PerformClick();
                    Console.Error.WriteLine("DBG clicked " + DateTime.Now.ToString("HH:mm:ss.fff"));
                    Assert.Equal("Cancel", run.Text);
                    Assert.True(TestEnvironment.WaitFor(() => run.Text == "Start Test", 30000), "the run did not end");
                    result = Field<RichTextBox>(form, "TestResultTextBox").Text;
                    regulator = Field<RichTextBox>(form, "txtVoltageRegulator").Text;
                    Console.Error.WriteLine("DBG done " + DateTime.Now.ToString("HH:mm:ss.fff"));
                    form.Close();
                }
                finally
                {
                    main.Close();
                    TestEnvironment.Pump(200);
                    Console.Error.WriteLine("DBG closed " + DateTime.Now.ToString("HH:mm:ss.fff"));
                }
            }, 90000);
            verdict = result;
            regulatorText = regulator;
            return folder;
        }

        private static MiWiFriend FindBac(BacMiMDIParent main)
        {
            return main.PortHandler.AttachedUSBSerialDevices.OfType<Dongle>()
                .SelectMany(d => d.ConnectedMiwiDevices ?? Enumerable.Empty<IMiwiUnit>())
                .OfType<MiWiFriend>().FirstOrDefault(f => f.DeviceType == 1);
        }

        private static T Field<T>(object owner, string name)
        {
            return (T)owner.GetType().GetField(name, Private).GetValue(owner);
        }
    }
}
