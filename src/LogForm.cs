using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using CytaDor.DataBase;
using CytaDor.DataBase.Csv;
using CytaDor.Utilities;
using Action = CytaDor.DataBase.Action;
using Device = CytaDor.DataBase.Device;

namespace CytaDor
{
    /// <summary>
    /// The log book: shows the logged events and the test statistics of a device chosen from the
    /// log database, and exports or imports the database as CSV.
    /// </summary>
    public partial class LogForm : Form
    {
        private static NLog.Logger logger = NLog.LogManager.GetCurrentClassLogger();

        /// <summary>
        /// Event codes that have a name of their own in Event.GetLogEventString; these can be
        /// chosen in the event list.
        /// </summary>
        private static readonly byte[] EventIds =
        {
            0, 2, 4, 5, 6, 7, 8, 11, 13, 14, 15, 17, 18, 19, 20, 21, 22, 23, 24, 25, 26, 27, 29, 30,
            31, 38, 41, 45, 46, 47, 65, 66, 67, 68, 69, 70, 71, 72, 73, 74, 79, 86, 87, 88, 89, 90,
            91, 92, 93, 94, 95, 96, 97, 165, 254
        };
        private const byte FullTestEvent = 27;
        private const byte ShortTestEvent = 26;

        /// <summary>
        /// An entry of a combo box: the shown text and the object behind it.
        /// </summary>
        private class ListItem<T>
        {
            public T Value;
            public string Text;

            public override string ToString()
            {
                return Text;
            }
        }

        private BacMiMDIParent _parent;
        private Task _csvTask;

        public LogForm()
        {
            InitializeComponent();
            // The handle must exist before the CSV worker reports progress through Invoker.Gui.
            CreateControl();
            startDatePicker.Value = DateTime.Today.AddYears(-1);
            endDatePicker.Value = DateTime.Today;
            saveFileDialog.Filter = "CSV (*.csv)|*.csv";
            openFileDialog.Filter = "CSV (*.csv)|*.csv";
            foreach (byte id in EventIds)
            {
                eventKindComboBox.Items.Add(new ListItem<byte> { Value = id, Text = EventName(id) });
            }
            loadStrings();
            populateDevices();
        }

        public void AssignLanguageChangeEvent(Object sender)
        {
            _parent = (BacMiMDIParent)sender;
            _parent.OnLanguageChange += this.LogForm_OnLanguageChange;
        }

        private void LogForm_OnLanguageChange(object sender, CultureInfo culture)
        {
            loadStrings();
            foreach (ListItem<byte> item in eventKindComboBox.Items)
            {
                item.Text = EventName(item.Value);
            }
            showDevice();
        }

        private void loadStrings()
        {
            this.Text = OptionManager.GetLogFormString("LogEvents");
            deviceLabel.Text = OptionManager.GetLogFormString("FindDevice");
            databaseFileLabel.Text = OptionManager.GetLogFormString("databaseFile") + ": " + OptionManager.GetLogDatabasePath();
            eventsTab.Text = OptionManager.GetLogFormString("Events");
            eventKindLabel.Text = OptionManager.GetLogFormString("EventList");
            dateColumn.Text = OptionManager.GetLogFormString("Date");
            eventColumn.Text = OptionManager.GetLogFormString("Events");
            statisticsTab.Text = OptionManager.GetLogFormString("Statistics");
            startDateLabel.Text = OptionManager.GetLogFormString("StatisticsStartDate");
            endDateLabel.Text = OptionManager.GetLogFormString("StatisticsEndDate");
            statisticColumn.Text = OptionManager.GetLogFormString("EventStatistics");
            valueColumn.Text = OptionManager.GetLogFormString("Total");
            failureDateColumn.Text = OptionManager.GetLogFormString("Date");
            failureColumn.Text = OptionManager.GetLogFormString("TestFailures");
            operationLabel.Text = OptionManager.GetLogFormString("selectOperation");
            exportOperationButton.Text = OptionManager.GetLogFormString("exportOperation");
            exportDbButton.Text = OptionManager.GetLogFormString("exportDb");
            importDbButton.Text = OptionManager.GetLogFormString("importDb");
        }

        /// <summary>
        /// Name of an event code as the event list shows it, e.g. "Panic alarm (21)".
        /// </summary>
        private static string EventName(byte id)
        {
            return new Event { Type = id }.GetLogEventString() + " (" + id + ")";
        }

        /// <summary>
        /// Fills the device list from the log database, keeping the chosen device if it is still
        /// there.
        /// </summary>
        private void populateDevices()
        {
            string selectedSerial = (deviceComboBox.SelectedItem as ListItem<Device>)?.Value.SerialNr;
            deviceComboBox.Items.Clear();
            try
            {
                using (LogDb logDb = new LogDb(LogXmlHandler.ConnectionString))
                {
                    foreach (Device device in logDb.GetDevices().OrderBy(d => d.SerialNr))
                    {
                        var item = new ListItem<Device> { Value = device, Text = device.SerialNr + "  " + device.DeviceName };
                        deviceComboBox.Items.Add(item);
                        if (device.SerialNr == selectedSerial)
                        {
                            deviceComboBox.SelectedItem = item;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                logger.Error(ex);
                LordaDexMessageBox.Show(ex.Message, false);
            }
        }

        private Device SelectedDevice
        {
            get { return (deviceComboBox.SelectedItem as ListItem<Device>)?.Value; }
        }

        private void deviceComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            showDevice();
        }

        private void eventKindComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            showEvents();
        }

        private void datePicker_ValueChanged(object sender, EventArgs e)
        {
            showStatistics();
        }

        /// <summary>
        /// Shows everything about the chosen device: its details, events, operations and
        /// statistics.
        /// </summary>
        private void showDevice()
        {
            Device device = SelectedDevice;
            deviceInfoLabel.Text = device == null ? "" :
                OptionManager.GetLogFormString("SerialNumber") + ": " + device.SerialNr + "   " +
                OptionManager.GetLogFormString("DeviceName") + ": " + device.DeviceName + "   " +
                OptionManager.GetLogFormString("MacAddress") + ": " + device.EUI;
            showOperations();
            showEvents();
            showStatistics();
        }

        private void showOperations()
        {
            operationComboBox.Items.Clear();
            Device device = SelectedDevice;
            if (device == null)
            {
                return;
            }
            try
            {
                using (LogDb logDb = new LogDb(LogXmlHandler.ConnectionString))
                {
                    // Loading the device in this context links each operation to it, which the
                    // operation export reads.
                    Device dbDevice = logDb.GetDeviceBySerialNr(device.SerialNr);
                    // A device chosen before the options switched to another database is not in it.
                    if (dbDevice == null)
                    {
                        return;
                    }
                    foreach (Action action in logDb.GetActionsByDeviceId(dbDevice.Id).OrderByDescending(a => a.StartDateTime))
                    {
                        operationComboBox.Items.Add(new ListItem<Action> { Value = action, Text = action.StartDateTime.ToString("g") + "  " + action.DeviceName });
                    }
                }
            }
            catch (Exception ex)
            {
                logger.Error(ex);
                LordaDexMessageBox.Show(ex.Message, false);
            }
        }

        /// <summary>
        /// Lists every logged event of the chosen kind for the chosen device, newest first.
        /// </summary>
        private void showEvents()
        {
            eventsListView.Items.Clear();
            totalLabel.Text = "";
            Device device = SelectedDevice;
            var kind = eventKindComboBox.SelectedItem as ListItem<byte>;
            if (device == null || kind == null)
            {
                return;
            }
            List<LogEvent> events;
            try
            {
                events = LogXmlHandler.GetEventsFromDatabase(device.SerialNr, kind.Value);
            }
            catch (Exception ex)
            {
                logger.Error(ex);
                LordaDexMessageBox.Show(ex.Message, false);
                return;
            }
            foreach (LogEvent logEvent in events.OrderByDescending(l => l.EventTime))
            {
                eventsListView.Items.Add(new ListViewItem(new[]
                {
                    logEvent.EventTime.ToString("G"),
                    kind.Text,
                    logEvent.Data == null ? "" : string.Join(" ", logEvent.Data)
                }));
            }
            totalLabel.Text = OptionManager.GetLogFormString("Total") + ": " + events.Count;
        }

        /// <summary>
        /// Counts operations and tests of the chosen device and lists its test failures between
        /// the start and end date (both days included).
        /// </summary>
        private void showStatistics()
        {
            statisticsListView.Items.Clear();
            failuresListView.Items.Clear();
            Device device = SelectedDevice;
            if (device == null)
            {
                return;
            }
            DateTime start = startDatePicker.Value.Date;
            DateTime end = endDatePicker.Value.Date.AddDays(1);
            if (start >= end)
            {
                LordaDexMessageBox.Show(OptionManager.GetLogFormString("BadDateSelected"), false);
                return;
            }
            DateTime last7 = DateTime.Now.AddDays(-7);
            DateTime last30 = DateTime.Now.AddDays(-30);

            List<DateTime> operations = operationComboBox.Items.Cast<ListItem<Action>>().Select(a => a.Value.StartDateTime).ToList();
            List<DateTime> fullTests;
            List<DateTime> shortTests;
            List<LogEvent> failures;
            try
            {
                fullTests = LogXmlHandler.GetEventsFromDatabase(device.SerialNr, FullTestEvent).Select(l => l.EventTime).ToList();
                shortTests = LogXmlHandler.GetEventsFromDatabase(device.SerialNr, ShortTestEvent).Select(l => l.EventTime).ToList();
                // The failures are read from the full-test results (event 27), one per failed test.
                failures = LogXmlHandler.GetTeststatsFromDatabase(device.SerialNr, FullTestEvent)
                    .Where(l => l.EventTime >= start && l.EventTime < end).OrderByDescending(l => l.EventTime).ToList();
            }
            catch (Exception ex)
            {
                logger.Error(ex);
                LordaDexMessageBox.Show(ex.Message, false);
                return;
            }

            addStatistic("NrOfOperations", operations.Count(t => t >= start && t < end).ToString());
            addStatistic("NrOfOperationsLast7", operations.Count(t => t >= last7).ToString());
            addStatistic("NrOfOperationsLast30", operations.Count(t => t >= last30).ToString());
            addStatistic("NrOfFullTestLast7", fullTests.Count(t => t >= last7).ToString());
            addStatistic("NrOfFullTestLast30", fullTests.Count(t => t >= last30).ToString());
            addStatistic("NrOfShortTestsLast7", shortTests.Count(t => t >= last7).ToString());
            addStatistic("NrOfShortTestsLast30", shortTests.Count(t => t >= last30).ToString());
            addStatistic("LastFullTest", fullTests.Count > 0 ? fullTests.Max().ToString("G") : "");
            addStatistic("LastShortTest", shortTests.Count > 0 ? shortTests.Max().ToString("G") : "");
            addStatistic("TestFailures", failures.Count.ToString());

            foreach (LogEvent failure in failures)
            {
                failuresListView.Items.Add(new ListViewItem(new[] { failure.EventTime.ToString("G"), EventName((byte)failure.Event) }));
            }
        }

        private void addStatistic(string key, string value)
        {
            statisticsListView.Items.Add(new ListViewItem(new[] { OptionManager.GetLogFormString(key), value }));
        }

        private void exportDbButton_Click(object sender, EventArgs e)
        {
            if (saveFileDialog.ShowDialog(this) == DialogResult.OK)
            {
                string path = saveFileDialog.FileName;
                runCsvTask(() => CsvFileManager.ExportDataBase(path, progressBar), "csvExportFailed", false);
            }
        }

        private void exportOperationButton_Click(object sender, EventArgs e)
        {
            var operation = operationComboBox.SelectedItem as ListItem<Action>;
            if (operation == null)
            {
                LordaDexMessageBox.Show(OptionManager.GetLogFormString("selectOperation"), false);
                return;
            }
            if (saveFileDialog.ShowDialog(this) == DialogResult.OK)
            {
                string path = saveFileDialog.FileName;
                runCsvTask(() => CsvFileManager.ExportDataBaseAction(path, operation.Value, progressBar), "csvExportFailed", false);
            }
        }

        private void importDbButton_Click(object sender, EventArgs e)
        {
            if (openFileDialog.ShowDialog(this) == DialogResult.OK)
            {
                string path = openFileDialog.FileName;
                runCsvTask(() =>
                {
                    // A returned text is the reason the file could not be imported.
                    string error = CsvFileManager.ImportDatabaseEventsFromCsv(path, progressBar);
                    if (error != null)
                    {
                        LordaDexMessageBox.Show(error, false);
                    }
                }, "ErrorDuringCsvImport", true);
            }
        }

        /// <summary>
        /// Runs a CSV export or import on a worker thread with the buttons disabled. A failure is
        /// shown with the given message; after an import the device list is read again.
        /// </summary>
        private void runCsvTask(System.Action work, string failureKey, bool reloadDevices)
        {
            enableCsvButtons(false);
            _csvTask = Task.Run(() =>
            {
                try
                {
                    work();
                }
                catch (Exception ex)
                {
                    logger.Error(ex);
                    LordaDexMessageBox.Show(OptionManager.GetLogFormString(failureKey) + Environment.NewLine + ex.Message, false);
                }
                if (!IsDisposed)
                {
                    Invoker.Gui(this, () =>
                    {
                        enableCsvButtons(true);
                        if (reloadDevices)
                        {
                            populateDevices();
                            showDevice();
                        }
                    });
                }
            });
        }

        private void enableCsvButtons(bool enable)
        {
            exportDbButton.Enabled = enable;
            importDbButton.Enabled = enable;
            exportOperationButton.Enabled = enable;
        }

        /// <summary>
        /// While a CSV export or import runs, the user is asked before the window closes.
        /// </summary>
        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            if (_csvTask != null && !_csvTask.IsCompleted)
            {
                if (LordaDexMessageBox.Show(OptionManager.GetLogFormString("ThreadNotDoneQuestion"), OptionManager.GetLogFormString("ThreadNotDone"), MessageBoxButtons.YesNo) != DialogResult.Yes)
                {
                    e.Cancel = true;
                }
            }
            if (!e.Cancel && _parent != null)
            {
                _parent.OnLanguageChange -= this.LogForm_OnLanguageChange;
            }
            base.OnFormClosing(e);
        }
    }
}
