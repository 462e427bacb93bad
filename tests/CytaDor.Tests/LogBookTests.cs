/*
 * Tests for the log book form and for CSV export and import. Each test runs against a fresh
 * database folder opened through LogDatabaseFolder, and LogXmlHandler.InitiateDatabase is called
 * before any data is stored or read. The forms' private controls are reached by reflection through
 * Field. Combo boxes are set through Choose by matching the start of an item's text. Form and
 * progress-bar work runs on the UI thread through TestEnvironment.OnUiThread, while the database
 * checks run on the test thread.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using CytaDor.DataBase;
using CytaDor.DataBase.Csv;
using Xunit;

namespace CytaDor.Tests
{
    public class LogBookTests
    {
        private static T Field<T>(object owner, string name)
        {
            // Reads a private instance field by name. If the name is wrong, GetField returns null
            // and the call throws NullReferenceException instead of giving a clear assertion
            // failure.
            return (T)owner.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(owner);
        }

        private static void Choose(ComboBox combo, string text)
        {
            // Picks the first item whose text starts with the prefix. First throws
            // InvalidOperationException when nothing matches, which fails the test.
            combo.SelectedItem = combo.Items.Cast<object>().First(i => i.ToString().StartsWith(text));
        }

        [Fact]
        public void LogBookShowsTheEventsAndTestFailuresOfTheChosenDevice()
        {
            using (new LogDatabaseFolder("logbook"))
            {
                LogXmlHandler.InitiateDatabase();
                var start = DateTime.Today.AddHours(8);
                // Stores one log for device 4711 starting at 08:00 today; the checks below expect
                // its alarm 10 seconds later, at 08:00:10.
                LogDatabaseFolder.StoreBacLog(LogDatabaseFolder.Bac(4711, "BAC 4711"), start);

                TestEnvironment.OnUiThread(() =>
                {
                    using (var logBook = new LogForm())
                    {
                        logBook.Show();
                        // The device is chosen before the event kind, and the lists are then read
                        // for that device and kind.
                        Choose(Field<ComboBox>(logBook, "deviceComboBox"), "4711");
                        Choose(Field<ComboBox>(logBook, "eventKindComboBox"), new Event { Type = 21 }.GetLogEventString());

                        var alarm = Assert.Single(Field<ListView>(logBook, "eventsListView").Items.Cast<ListViewItem>());
                        // The row text is the event time in the current culture's general "G"
                        // pattern, so it must equal start plus 10 s formatted the same way.
                        Assert.Equal(start.AddSeconds(10).ToString("G"), alarm.Text);
                        // The full test's data has the leakage test bit set: one failure today.
                        var failure = Assert.Single(Field<ListView>(logBook, "failuresListView").Items.Cast<ListViewItem>());
                        // The second column shows the event string followed by its type number in
                        // parentheses, here type 4.
                        Assert.Equal(new Event { Type = 4 }.GetLogEventString() + " (4)", failure.SubItems[1].Text);
                    }
                });
            }
        }

        /// <summary>
        /// Runs a CSV export or import with a progress bar on the UI thread, as the log book's buttons do
        /// (a control made on a test thread would take over where Mono's WinForms posts to).
        /// </summary>
        private static T WithProgressBar<T>(Func<ProgressBar, T> work)
        {
            // The result is carried out of the UI-thread lambda through this local and is returned
            // after OnUiThread returns.
            T result = default(T);
            TestEnvironment.OnUiThread(() =>
            {
                using (var progress = new ProgressBar())
                {
                    result = work(progress);
                }
            });
            return result;
        }

        [Fact]
        public void DatabaseExportedAsCsvIsImportedIntoAnotherDatabase()
        {
            string csv;
            var start = new DateTime(2024, 5, 2, 9, 30, 0);
            using (var first = new LogDatabaseFolder("csv-from"))
            {
                LogXmlHandler.InitiateDatabase();
                LogDatabaseFolder.StoreBacLog(LogDatabaseFolder.Bac(4711, "BAC 4711"), start);
                csv = Path.Combine(first.Folder, "export.csv");
                // The export runs while the first folder is still open; the lambda returns 0 only
                // because WithProgressBar needs a result.
                WithProgressBar(progress => { CsvFileManager.ExportDataBase(csv, progress); return 0; });
            }
            using (new LogDatabaseFolder("csv-to"))
            {
                LogXmlHandler.InitiateDatabase();
                // A null result means the import gave no error message; the refused-file test
                // shows that a message string comes back on failure.
                Assert.Null(WithProgressBar(progress => CsvFileManager.ImportDatabaseEventsFromCsv(csv, progress)));
                var alarm = Assert.Single(LogXmlHandler.GetEventsFromDatabase("4711", 21));
                Assert.Equal(start.AddSeconds(10), alarm.EventTime);

                // The same operation (start time and EUI) is not added twice.
                Assert.Null(WithProgressBar(progress => CsvFileManager.ImportDatabaseEventsFromCsv(csv, progress)));
                Assert.Single(LogXmlHandler.GetEventsFromDatabase("4711", 21));
            }
        }

        [Fact]
        public void CsvFileOfANewerVersionIsRefused()
        {
            using (var db = new LogDatabaseFolder("csv-new"))
            {
                LogXmlHandler.InitiateDatabase();
                string csv = Path.Combine(db.Folder, "newer.csv");
                File.WriteAllText(csv, "3.0.0.0\r\nid;T\r\nendOfChapter\r\n");

                Assert.Equal(OptionManager.GetLogFormString("failedToLoadCsv"),
                    WithProgressBar(progress => CsvFileManager.ImportDatabaseEventsFromCsv(csv, progress)));
                // Reads the database directly to confirm that the refused file added no events.
                using (var logDb = new LogDb(LogXmlHandler.ConnectionString))
                {
                    Assert.Empty(logDb.GetEvents());
                }
            }
        }
    }
}
