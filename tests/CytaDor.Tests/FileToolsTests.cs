/*
 * Drives the Tools-menu forms through their private fields and handlers, then hands each output
 * file to the code that reads it. WriteHex, WriteSrec and WriteConfiguration build the input
 * files. Fill and Generate fill in the hex creator and call its save-dialog OK handler directly,
 * so no dialog opens; they then wait for the worker thread kept in field t. The update file
 * creator is waited on until its _fileCreator field turns null. ShownMessages points
 * LordaDexMessageBox at a hidden host form, reads every message box as it opens and closes it, so
 * refusals can be asserted as text.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using CytaDor.Communication.DeviceUpdate;
using CytaDor.Communication.LordaDexSerialPort;
using CytaDor.Communication.Messages;
using CytaDor.Communication.Protocols;
using CytaDor.Devices;
using CytaDor.Forms.GuiElements;
using CytaDor.Forms.StandaloneForms;
using CytaDor.Utilities;
using Xunit;

namespace CytaDor.Tests
{
    /// <summary>
    /// The file tools of the Tools menu: the hex file creator, the update file creator and the MAC
    /// range file, each read back by the code that consumes its file.
    /// </summary>
    public class FileToolsTests
    {
        [Fact]
        public void HexFileBecomesBsfAndBacPackageThatTheUpdaterAccepts()
        {
            string folder = TestEnvironment.NewFolder("hex");
            string hex = WriteHex(folder);
            string display = Path.Combine(folder, "Display 1_2.bsf");
            string package = Path.Combine(folder, "BAC 1_2.inm");
            TestEnvironment.OnUiThread(() =>
            {
                using (var form = new HexFileCreator())
                {
                    form.Show();
                    Generate(form, hex, "Display", display);
                    // The BAC package needs the display file as its ddu software, so it is set
                    // only after the display run has written that file; without it generation
                    // stops with "please choose a valid ddu software Hex".
                    Field<TextBoxBase>(form, "txtDduFileName").Text = display;
                    Generate(form, hex, "BAC", package);
                }
            });

            Assert.True(SoftwareUpdateUtilities.ValidateBsfFile(display));
            Assert.True(SoftwareUpdateUtilities.ValidateInmFile(package));
            // Besides the .inm package, the BAC run leaves a BAC 1_2.bsf in the same folder.
            Assert.True(SoftwareUpdateUtilities.ValidateBsfFile(Path.Combine(folder, "BAC 1_2.bsf")));
            // The update packager takes the file only when its CRC matches the instructions.
            using (Stream stream = File.OpenRead(display))
            {
                string deviceType;
                // The null is cast to Dongle so that the intended MiWiFriend constructor overload
                // is picked.
                Assert.NotNull(SoftwareUpdatePackager.GetSwUpdateMsgList(stream, new MiWiFriend((Dongle)null), out deviceType));
                Assert.Equal("Display", deviceType);
            }
        }

        [Fact]
        public void BacPackageWithoutDisplayFileIsRefused()
        {
            string folder = TestEnvironment.NewFolder("hex-noddu");
            string hex = WriteHex(folder);
            List<string> shown = null;
            TestEnvironment.OnUiThread(() =>
            {
                using (var form = new HexFileCreator())
                {
                    form.Show();
                    Fill(form, hex, "BAC");
                    shown = ShownMessages.During(() => Field<Button>(form, "generateFileButton").PerformClick());
                }
            });

            Assert.Equal(new[] { "please choose a valid ddu software Hex" }, shown);
            // After the refusal, no .inm package is left in the folder.
            Assert.Empty(Directory.GetFiles(folder, "*.inm"));
        }

        [Fact]
        public void HexFileWithoutEndRecordIsRefused()
        {
            string folder = TestEnvironment.NewFolder("hex-noend");
            string hex = WriteHex(folder);
            // Drops the end-of-file record that WriteHex writes last: count 00, address 0000, type
            // 01, and checksum -(0+0+0+1) = 0xFF, giving ":00000001FF".
            File.WriteAllLines(hex, File.ReadAllLines(hex).Where(line => line != ":00000001FF"));
            string output = Path.Combine(folder, "Display 1_2.bsf");
            List<string> shown = null;
            TestEnvironment.OnUiThread(() =>
            {
                using (var form = new HexFileCreator())
                {
                    form.Show();
                    Fill(form, hex, "Display");
                    Field<SaveFileDialog>(form, "saveFileDialog1").FileName = output;
                    shown = ShownMessages.During(() =>
                    {
                        Call(form, "saveFileDialog1_FileOk", form, new CancelEventArgs());
                        // Waiting inside During matters, because a message box raised while the
                        // worker runs is only collected while During's timer is active.
                        Assert.True(TestEnvironment.WaitFor(() => !Field<Thread>(form, "t").IsAlive));
                    });
                }
            });

            Assert.Equal(new[] { "Choose a valid Hex file" }, shown);
            Assert.False(File.Exists(output));
        }

        [Fact]
        public void SrecAndConfigurationBecomeZipThatTheEcbUpdaterLoads()
        {
            string folder = TestEnvironment.NewFolder("update");
            string zip = Path.Combine(folder, "ecb-update.zip");
            // Two software entries are given, with hardware types 0x05 and 0x03; EcbUpdater
            // refuses a package with a single entry ("software missing" in EcbTests).
            string main = WriteSrec(folder, "ecb-main.srec", 0x05);
            string secondary = WriteSrec(folder, "ecb-secondary.srec", 0x03);
            string configuration = WriteConfiguration(folder);
            TestEnvironment.OnUiThread(() =>
            {
                using (var form = new UpdateFileCreationForm())
                {
                    form.Show();
                    var control = Field<UpdateFileCreationUserControl>(form, "updateFileCreationUserControl");
                    Call(control, "AddSoftwareUpdateInfo", main);
                    Call(control, "AddSoftwareUpdateInfo", secondary);
                    Call(control, "AddConfigurationUpdateInfo", configuration);
                    Assert.True(Field<Button>(form, "btnGenerateFile").Enabled);

                    Field<SaveFileDialog>(form, "diagSaveFile").FileName = zip;
                    // Calls the OK handler directly with the dialog's FileName already set, so the
                    // file dialog never opens.
                    Call(form, "diagSaveFile_FileOk", form, EventArgs.Empty);
                    // The form drops its _fileCreator reference once generation has ended, which
                    // is what this wait tracks.
                    Assert.True(TestEnvironment.WaitFor(() => Field<object>(form, "_fileCreator") == null));
                }
            });

            // A fresh mock port is used without Create or Open, since loading the zip is all that
            // is checked here.
            using (var ecb = new Ecb(new ECBMockSerialPort()))
            {
                var updater = new EcbUpdater(ecb);
                Assert.True(updater.LoadZipFile(zip), updater.ErrorMessage);
            }
        }

        [Fact]
        public void SrecWithoutConfigurationHeaderIsRefused()
        {
            string folder = TestEnvironment.NewFolder("update-noheader");
            // A null hardware type leaves out the header record at Ecb.ConfigurationAddress.
            string srec = WriteSrec(folder, "no-header.srec", null);
            List<string> shown = null;
            TestEnvironment.OnUiThread(() =>
            {
                using (var form = new UpdateFileCreationForm())
                {
                    form.Show();
                    var control = Field<UpdateFileCreationUserControl>(form, "updateFileCreationUserControl");
                    shown = ShownMessages.During(() => Call(control, "AddSoftwareUpdateInfo", srec));
                    // The refused file adds no entry, so the Generate button stays disabled.
                    Assert.Empty(control.GetSoftwareUpdateInfo());
                    Assert.False(Field<Button>(form, "btnGenerateFile").Enabled);
                }
            });

            Assert.Equal(new[] { "Missing configuration record" }, shown);
        }

        [Fact]
        public void RangeFileHandsOutTheNextAddressToTheMacTab()
        {
            string file = Path.Combine(TestEnvironment.NewFolder("mac"), "macs.txt");
            TestEnvironment.OnUiThread(() =>
            {
                // With a range of 0x...10 to 0x...12, the first fetch hands out 0x...11, one past
                // the start.
                CreateRangeFile(file, "0004A30000000010", "0004A30000000012");
                using (var options = new OptionsForm())
                {
                    options.Show();
                    Field<TextBoxBase>(options, "fileNameTextBox").Text = file;
                    Assert.Equal("0004A30000000011", GetMacFromFile(options));
                    // After 0x...11 is recorded as the last used address, the next fetch moves on
                    // to 0x...12.
                    Assert.True((bool)Call(options, "setLastUsedAddressInFile", "0004A30000000011"));
                    Assert.Equal("0004A30000000012", GetMacFromFile(options));
                }
            });
        }

        [Fact]
        public void UsedUpRangeFileIsReported()
        {
            string file = Path.Combine(TestEnvironment.NewFolder("mac-used"), "macs.txt");
            List<string> shown = null;
            TestEnvironment.OnUiThread(() =>
            {
                // The range ends at 0x...11, so once 0x...11 is recorded as used the next fetch
                // would need 0x...12, which lies past the end.
                CreateRangeFile(file, "0004A30000000010", "0004A30000000011");
                using (var options = new OptionsForm())
                {
                    options.Show();
                    Field<TextBoxBase>(options, "fileNameTextBox").Text = file;
                    Assert.True((bool)Call(options, "setLastUsedAddressInFile", GetMacFromFile(options)));
                    shown = ShownMessages.During(() => Call(options, "getMacFFileButton_Click", options, EventArgs.Empty));
                }
            });

            // Both messages come from the one click, in this order.
            Assert.Equal(new[] { "All adresses used in file", "Could not retrive serial number from file" }, shown);
        }

        /// <summary>Fills the form and does what the save dialog's OK does, then waits for the file.</summary>
        private static void Generate(HexFileCreator form, string hex, string deviceType, string output)
        {
            Fill(form, hex, deviceType);
            Field<SaveFileDialog>(form, "saveFileDialog1").FileName = output;
            // The handler runs the generation on the thread kept in field t, so the wait below has
            // to finish before the file is checked.
            Call(form, "saveFileDialog1_FileOk", form, new CancelEventArgs());
            Assert.True(TestEnvironment.WaitFor(() => !Field<Thread>(form, "t").IsAlive));
            Assert.True(File.Exists(output));
        }

        private static void Fill(HexFileCreator form, string hex, string deviceType)
        {
            Field<TextBoxBase>(form, "hexFileNameTextBox").Text = hex;
            Field<ComboBox>(form, "deviceTypeCombo").SelectedItem = deviceType;
            Field<TextBoxBase>(form, "versionNumberTextBox").Text = "1.2";
        }

        private static void CreateRangeFile(string file, string start, string end)
        {
            using (var creator = new macAddressFileCreator())
            {
                creator.Show();
                Field<TextBoxBase>(creator, "startTextBox").Text = start;
                Field<TextBoxBase>(creator, "endTextBox").Text = end;
                Field<TextBoxBase>(creator, "fileNameTextBox").Text = file;
                // The creator form is disposed by the using block straight after writing the file.
                Field<Button>(creator, "createButton").PerformClick();
            }
        }

        /// <summary>"Get new MAC from file", then the address as the MAC tab shows it.</summary>
        private static string GetMacFromFile(OptionsForm options)
        {
            Call(options, "getMacFFileButton_Click", options, EventArgs.Empty);
            // The MAC tab spreads the address over eight text boxes; joining them in order 1 to 8
            // rebuilds the 16-digit address, such as "0004A30000000011".
            return string.Concat(Enumerable.Range(1, 8).Select(i => Field<TextBoxBase>(options, "MacAddressTextBox" + i).Text));
        }

        /// <summary>An Intel HEX file: program bytes with a gap, then two configuration bytes at 0x300000.</summary>
        private static string WriteHex(string folder)
        {
            // Builds one Intel HEX record: byte count, 16-bit address high byte first, record
            // type, data, and a checksum that brings the sum of all bytes to zero modulo 256.
            Func<int, int, byte[], string> record = (address, type, data) =>
            {
                var bytes = new List<byte> { (byte)data.Length, (byte)(address >> 8), (byte)address, (byte)type };
                bytes.AddRange(data);
                // Casting the negated int sum to byte keeps its low 8 bits, which is the
                // two's-complement checksum.
                bytes.Add((byte)-bytes.Sum(b => b));
                return ":" + string.Concat(bytes.Select(b => b.ToString("X2")));
            };
            string path = Path.Combine(folder, "firmware.hex");
            // A type 4 record sets the upper 16 address bits. Data at 0x0000 to 0x000F and then at
            // 0x0020 leaves a gap at 0x0010 to 0x001F. The second type 4 record, 0x0030, places
            // the last two bytes at 0x300000.
            File.WriteAllLines(path, new[]
            {
                record(0, 4, new byte[] { 0, 0 }),
                record(0, 0, Enumerable.Range(0, 16).Select(i => (byte)i).ToArray()),
                record(0x20, 0, new byte[] { 0xAA, 0xBB, 0xCC }),
                record(0, 4, new byte[] { 0, 0x30 }),
                record(0, 0, new byte[] { 0x11, 0x22 }),
                record(0, 1, new byte[0]),
            });
            return path;
        }

        /// <summary>
        /// An S-record file with data, and, unless hardwareType is null, the version 1 configuration header
        /// (hardware type, hardware minor, software development, minor, major) at the ECB's configuration address.
        /// </summary>
        private static string WriteSrec(string folder, string name, byte? hardwareType)
        {
            Func<string, int, byte[], string> record = (type, address, data) =>
            {
                // The count byte covers 4 address bytes, the data and 1 checksum byte, hence 5 +
                // data.Length. The 32-bit address is written high byte first, as S3 and S7 records
                // expect.
                var bytes = new List<byte> { (byte)(5 + data.Length), (byte)(address >> 24), (byte)(address >> 16), (byte)(address >> 8), (byte)address };
                bytes.AddRange(data);
                // The S-record checksum is the ones' complement of the low byte of the sum of
                // count, address and data.
                bytes.Add((byte)~bytes.Sum(b => b));
                return type + string.Concat(bytes.Select(b => b.ToString("X2")));
            };
            // A fixed S0 header record comes first, then two S3 data records with a gap between
            // 0x1010 and 0x101F.
            var lines = new List<string>
            {
                "S0050000414277",
                record("S3", 0x1000, Enumerable.Range(0, 16).Select(i => (byte)i).ToArray()),
                record("S3", 0x1020, new byte[] { 0xAA, 0xBB }),
            };
            if (hardwareType != null)
            {
                // Header version 0x01, then the hardware type, hardware minor 0x01, then software
                // development 0x03, minor 0x02 and major 0x01, going by the summary's field order.
                lines.Add(record("S3", Ecb.ConfigurationAddress, new byte[] { 0x01, hardwareType.Value, 0x01, 0x03, 0x02, 0x01 }));
            }
            // The S7 record ends the file with 0x1000 as its start address.
            lines.Add(record("S7", 0x1000, new byte[0]));
            string path = Path.Combine(folder, name);
            File.WriteAllLines(path, lines);
            return path;
        }

        /// <summary>An .inmsp file holding one ECB setting message, written as EcbSettings writes it.</summary>
        private static string WriteConfiguration(string folder)
        {
            NorbelorMessage message = NorbelorMessageHelper.CreateCommandWithPayload(null,
                NorbelorProtocolForEcb.COMMANDS[NorbelorProtocolForEcb.EcbCommandID.SET_TAP_STATIC], (byte)1);
            string path = Path.Combine(folder, "EcbSettings.inmsp");
            // Uppercase two-digit hex with no separators matches what BitConverter.ToString with
            // dashes removed gives in EcbFiles.
            File.WriteAllText(path, "<?xml version=\"1.0\" encoding=\"UTF-8\"?><LordaDexSettingsFile FileVersion=\"0.1.0\" HardwareType=\"ECB\"><Message>"
                + string.Concat(message.GetBytes().Select(b => b.ToString("X2"))) + "</Message></LordaDexSettingsFile>");
            return path;
        }

        private static T Field<T>(object owner, string name)
        {
            // Only private instance fields declared on the runtime type itself are found. A
            // private field of a base class, or a wrong name, yields null from GetField and then a
            // NullReferenceException.
            return (T)owner.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(owner);
        }

        private static object Call(object owner, string name, params object[] arguments)
        {
            try
            {
                // Only non-public instance methods are looked up, unlike Devices.Invoke, so a
                // public method name yields null here.
                return owner.GetType().GetMethod(name, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(owner, arguments);
            }
            catch (TargetInvocationException e)
            {
                // Rethrowing the inner exception lets the test see the handler's own exception
                // rather than the reflection wrapper.
                throw e.InnerException;
            }
        }
    }

    /// <summary>
    /// What the program shows through LordaDexMessageBox while an action runs on the UI thread: a hidden form
    /// stands in for the main window, and each message box is read and closed as soon as it opens (Mono's
    /// message box form keeps its text in msgbox_text).
    /// </summary>
    internal static class ShownMessages
    {
        public static List<string> During(Action action)
        {
            var shown = new List<string>();
            // The static _mainForm is swapped for the hidden host and put back afterwards, so its
            // previous value is kept here.
            FieldInfo mainForm = typeof(LordaDexMessageBox).GetField("_mainForm", BindingFlags.NonPublic | BindingFlags.Static);
            object previous = mainForm.GetValue(null);
            using (var host = new Form())
            using (var timer = new System.Windows.Forms.Timer { Interval = 20 })
            {
                // Reading Handle creates the host's window without showing it, before it is
                // assigned as the message boxes' main form.
                IntPtr handle = host.Handle;
                mainForm.SetValue(null, host);
                // The Windows Forms timer ticks on the UI thread every 20 ms, including while a
                // message box runs its own modal loop.
                timer.Tick += (s, e) =>
                {
                    // Boxes are found by the Mono type name MessageBoxForm. The open forms are
                    // copied first because closing a box removes it from Application.OpenForms
                    // during the loop.
                    foreach (Form box in Application.OpenForms.Cast<Form>().Where(f => f.GetType().Name == "MessageBoxForm").ToList())
                    {
                        shown.Add((string)box.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(box));
                        // Closing the box ends its modal loop, so the action carries on to its
                        // next step.
                        box.Close();
                    }
                };
                timer.Start();
                try
                {
                    action();
                }
                finally
                {
                    // The previous main form is restored even when the action throws; the timer
                    // and the host are disposed by the using blocks.
                    mainForm.SetValue(null, previous);
                }
            }
            // Texts are listed in the order the ticks found them, which is the order the refusal
            // tests assert.
            return shown;
        }
    }
}
