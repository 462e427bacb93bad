using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using CytaDor.DataBase;
using CytaDor.Forms;
using Xunit;

namespace CytaDor.Tests
{
    /// <summary>
    /// Points the log database settings at a new folder for one test and puts them back (and opens the
    /// shared database again) when disposed.
    /// </summary>
    internal sealed class LogDatabaseFolder : IDisposable
    {
        private readonly string _path = GarraTixSettings.Default.LogDatabasePath;
        private readonly string _name = GarraTixSettings.Default.LogDatabaseName;
        private readonly string _logFilePath = GarraTixSettings.Default.LogFilePath;
        private readonly string _logFileName = GarraTixSettings.Default.LogFileName;
        public readonly string Folder;

        public LogDatabaseFolder(string name)
        {
            Folder = TestEnvironment.NewFolder(name);
            GarraTixSettings.Default.LogDatabasePath = Folder;
            GarraTixSettings.Default.LogDatabaseName = "Test.sdf";
        }

        public string DatabaseFile => Path.Combine(Folder, "Test.sdf");

        public void Dispose()
        {
            GarraTixSettings.Default.LogDatabasePath = _path;
            GarraTixSettings.Default.LogDatabaseName = _name;
            GarraTixSettings.Default.LogFilePath = _logFilePath;
            GarraTixSettings.Default.LogFileName = _logFileName;
            LogXmlHandler.InitiateDatabase();
        }

        /// <summary>A BAC as the device list knows it (no dongle behind it).</summary>
        public static MiWiFriend Bac(uint serial, string name)
        {
            return new MiWiFriend(new EUIObject(new byte[] { 0x00, 0x04, 0xA3, 0x00, 0x00, 0x12, 0x34, (byte)serial }), null)
            {
                SerialNumber = serial,
                Name = name,
                SoftwareVersion = "2.4.0"
            };
        }

        /// <summary>
        /// Stores a downloaded BAC log as the Log tab does: an operation with a pressure sample, a panic alarm
        /// 10 s later and an event trigger (0x0B) that ends it, then a full test (event 27) whose data has the
        /// leakage test failure bit (0x0800) set; no user header in either.
        /// </summary>
        public static void StoreBacLog(MiWiFriend bac, DateTime start)
        {
            var events = new List<LogEvent>
            {
                new LogEvent(0x00, start, new byte[] { 0x20, 0x4E }),
                new LogEvent(21, start.AddSeconds(10), new byte[] { 0, 0 }),
                new LogEvent(0x0B, start.AddSeconds(15), new byte[] { 0, 0 }),
                new LogEvent(27, start.AddSeconds(20), new byte[] { 0x00, 0x08 }),
            };
            TestEnvironment.OnUiThread(() =>
            {
                using (var progress = new ProgressBar())
                using (var status = new RichTextBox())
                {
                    // The Log tab's status box and progress bar, which the save reports to from its worker.
                    var interaction = new OptionsFormInteraction { ProgressBar = progress, StatusBox = status };
                    var save = System.Threading.Tasks.Task.Run(() =>
                        LogXmlHandler.AddLogEventListToFileAsync(events, bac.SerialNumber, bac.Name, bac, interaction));
                    Assert.True(TestEnvironment.WaitFor(() => save.IsCompleted, 20000));
                    save.Wait();
                }
            });
        }
    }

    public class DatabaseTests
    {
        [Fact]
        public void DownloadedBacLogIsStoredInANewDatabaseAndReadBack()
        {
            using (var db = new LogDatabaseFolder("download"))
            {
                LogXmlHandler.InitiateDatabase();
                Assert.True(File.Exists(db.DatabaseFile));

                var bac = LogDatabaseFolder.Bac(4711, "BAC 4711");
                var start = new DateTime(2024, 5, 2, 9, 30, 0);
                LogDatabaseFolder.StoreBacLog(bac, start);

                var alarms = LogXmlHandler.GetEventsFromDatabase("4711", 21);
                Assert.Equal(start.AddSeconds(10), Assert.Single(alarms).EventTime);
                var failures = LogXmlHandler.GetTeststatsFromDatabase("4711", 27);
                Assert.Equal(4, Assert.Single(failures).Event);
                // Operations without a user header are stored under one placeholder user.
                using (var logDb = new LogDb(LogXmlHandler.ConnectionString))
                {
                    Assert.Equal(2, logDb.GetActions().Count);
                    Assert.Equal("NoUser", Assert.Single(logDb.GetUsers()).Line1);
                    Assert.All(logDb.GetActions(), a => Assert.NotNull(a.User));
                }
            }
        }

        [Fact]
        public void ServiceEventOfAClearedLogIsStored()
        {
            using (var db = new LogDatabaseFolder("service"))
            {
                LogXmlHandler.InitiateDatabase();
                // The service operation is named after the logged-in user.
                GarraTixSettings.Default.UserCurrentyLogedIn = "service";

                LogXmlHandler.LogServiceEvent(0x4D, LogDatabaseFolder.Bac(815, "BAC 815"));

                using (var logDb = new LogDb(LogXmlHandler.ConnectionString))
                {
                    var serviceEvent = Assert.Single(logDb.GetEvents(997, DateTime.Now.AddMinutes(-1)));
                    Assert.Equal(0x4D, serviceEvent.SubType);
                    Assert.Equal("815", serviceEvent.Action.Device.SerialNr);
                }
            }
        }

        private const string Btl =
            "<?xml version=\"1.0\" encoding=\"utf-8\"?>\r\n" +
            "<Log>\r\n" +
            "  <Device serialNr=\"1200\" EUI=\"0004A30000001200\">\r\n" +
            "    <Actions>\r\n" +
            "      <Action Date=\"2019-03-04 00:00:00\" StartTime=\"08:15:00\" DeviceName=\"Team A\">\r\n" +
            "        <User><Line1>Anna</Line1><Line2>Fire</Line2><Line3>12345</Line3></User>\r\n" +
            "        <Events><Event Time=\"2019-03-04 08:15:00\" id=\"165\" /><Event Time=\"2019-03-04 08:16:00\" id=\"21\" data=\"0\" /></Events>\r\n" +
            "        <PressureLog><P t=\"0\" id=\"0\">300</P><P t=\"30\" id=\"0\">290</P></PressureLog>\r\n" +
            "      </Action>\r\n" +
            "    </Actions>\r\n" +
            "  </Device>\r\n" +
            "</Log>\r\n";

        /// <summary>
        /// Makes a new database in a folder that holds a Log.btl, as the program does on its first start
        /// after an update, and waits for the import.
        /// </summary>
        private static void CreateDatabaseBesideLegacyLog(string btl, LogDatabaseFolder db)
        {
            File.WriteAllText(Path.Combine(db.Folder, "Log.btl"), btl);
            bool done = false;
            LogEventEvent onDone = ok => done = ok;
            LogXmlHandler.LogEventDone += onDone;
            try
            {
                TestEnvironment.OnUiThread(() =>
                {
                    LogXmlHandler.InitiateDatabase();
                    Assert.True(TestEnvironment.WaitFor(() => done, 20000));
                });
            }
            finally
            {
                LogXmlHandler.LogEventDone -= onDone;
            }
        }

        [Fact]
        public void LegacyBtlLogBesideANewDatabaseIsImported()
        {
            using (var db = new LogDatabaseFolder("btl"))
            {
                CreateDatabaseBesideLegacyLog(Btl, db);

                var alarm = Assert.Single(LogXmlHandler.GetEventsFromDatabase("1200", 21));
                Assert.Equal(new DateTime(2019, 3, 4, 8, 16, 0), alarm.EventTime);
                using (var logDb = new LogDb(LogXmlHandler.ConnectionString))
                {
                    var action = Assert.Single(logDb.GetActions());
                    Assert.Equal("Team A", action.DeviceName);
                    Assert.Equal("Anna", action.User.Line1);
                }
            }
        }

        [Fact]
        public void MalformedBtlLogIsRefusedAndNothingImported()
        {
            using (var db = new LogDatabaseFolder("badbtl"))
            {
                CreateDatabaseBesideLegacyLog(Btl.Substring(0, Btl.Length / 2), db);

                using (var logDb = new LogDb(LogXmlHandler.ConnectionString))
                {
                    Assert.Empty(logDb.GetDevices());
                }
            }
        }
    }
}
