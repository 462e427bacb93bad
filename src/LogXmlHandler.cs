/*
 * Imports device log data into the log database and reads stored events back as LogEvent objects.
 * The data comes either from an XML log file or from a list of events downloaded from a unit.
 * InitiateDatabase sets the shared _logDb and ConnectionString that every other method uses, so it
 * has to run first. The XML path runs on a BackgroundWorker, rebuilding each stored action as a
 * LogAction, while the download path groups time-sorted events into LogAction objects under a
 * cancellation source that CancelLogSave can trigger. Both paths end in AddLogActionToDatabase,
 * which converts events, fills in pressure values, adds threshold events and attaches the action
 * to its device.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data.Entity.Validation;
using System.Data.SqlClient;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Xml;
using CytaDor.DataBase;
using CytaDor.DataBase.Xml;
using CytaDor.Devices;
using CytaDor.Forms;
using CytaDor.Utilities;
using NLog;
using Action = CytaDor.DataBase.Action;
using Device = CytaDor.DataBase.Device;

namespace CytaDor
{
	public static class LogXmlHandler
	{
		private static readonly Logger _logger = LogManager.GetCurrentClassLogger();
		/// <summary>
		/// Created by ImportXMLThreaded, updated through ProgressChanged and hidden by
		/// XMLImportFinished; it only exists once an XML import has started.
		/// </summary>
		private static ProgressDialog _progressDialog;
		/// <summary>
		/// ImportXMLToDatabase calls ReportProgress on this field from inside the worker, so it
		/// must be assigned before RunWorkerAsync starts the work.
		/// </summary>
		private static BackgroundWorker _backgroundWorker;
		/// <summary>
		/// Set when the XML import starts and subtracted from the current time in XMLImportFinished
		/// to log the import duration.
		/// </summary>
		private static DateTime _startDateTime;
		/// <summary>
		/// Non-null only while AddLogEventListToFileAsync is running; CancelLogSave uses a
		/// null-conditional call, so cancelling at any other time does nothing.
		/// </summary>
		private static CancellationTokenSource _downloadLogCancelationToken;
		/// <summary>
		/// Shared database context assigned only by InitiateDatabase; every other method
		/// dereferences it directly, so a call made before InitiateDatabase has set it throws
		/// NullReferenceException.
		/// </summary>
		private static LogDb _logDb;
		/// <summary>
		/// Rewritten by SetConnectionString from the configured database path each time
		/// InitiateDatabase or XMLImportFinished runs.
		/// </summary>
		public static string ConnectionString;

		/// <summary>
		/// Raised with true when the XML import worker completes, after the progress dialog has
		/// been hidden.
		/// </summary>
		public static event LogEventEvent LogEventDone;

		/// <summary>
		/// With no configured database path, returns and leaves _logDb null. An existing database
		/// file only gets a context. A missing file gets a context that is queried once, the log
		/// file name is cleared, and the log directory is pointed at the database directory. If the
		/// log file path then resolves to an existing file, that XML log is imported in the
		/// background.
		/// </summary>
		public static void InitiateDatabase()
		{
			var logDbName = OptionManager.GetLogDatabasePath();
			if (logDbName is null)
				return;

			SetConnectionString(logDbName);
			if (!File.Exists(logDbName))
			{
				try
				{
					_logDb = new LogDb(ConnectionString);
					// A validation failure thrown by this query skips the settings change and the
					// import, but _logDb stays assigned.
					_logDb.GetActions();

					GarraTixSettings.Default.LogFileName = "";
					OptionManager.SetLogFileDirectory(OptionManager.GetLogDatabaseDirectory());

					if (File.Exists(OptionManager.GetLogFilePath()))
					{
						ImportXMLThreaded();
					}
				}
				catch (DbEntityValidationException ex)
				{
					// Each entity's property errors are traced one by one after the message is
					// shown and logged; the method then returns normally.
					LordaDexMessageBox.Show(ex.Message + System.Environment.NewLine + ex.StackTrace, true);
					_logger.Error(ex);
					foreach (var eve in ex.EntityValidationErrors)
					{
						foreach (var ve in eve.ValidationErrors)
						{
							Trace.TraceInformation("Property: {0} Error: {1}",
								ve.PropertyName, ve.ErrorMessage);
						}
					}
				}
			}
			else
			{
				_logDb = new LogDb(ConnectionString);
			}
		}

		public static void SetConnectionString(string dataSource)
		{
			// Only DataSource is set, so a path P produces a string of the form "Data Source=P"
			// with no other keys.
			ConnectionString = new SqlConnectionStringBuilder { DataSource = dataSource }.ToString();
		}

		/// <summary>
		/// Runs through the worker's ProgressChanged event, which BackgroundWorker raises on the
		/// synchronization context captured when RunWorkerAsync was called, so the dialog is
		/// touched from the thread that started the import.
		/// </summary>
		private static void UpdateProgressBar(int status)
		{
			_progressDialog.UpdateProgress(status);
		}

		/// <summary>
		/// All handlers are attached before RunWorkerAsync, so no progress report or completion is
		/// missed. The completion handler runs whether or not ImportXMLToDatabase threw, because
		/// RunWorkerCompleted fires in both cases and its error is not inspected.
		/// </summary>
		public static void ImportXMLThreaded()
		{
			_progressDialog = new ProgressDialog();
			_progressDialog.Show();
			_startDateTime = DateTime.Now;
			_backgroundWorker = new BackgroundWorker();
			_backgroundWorker.DoWork += (sender, e) => ImportXMLToDatabase();
			_backgroundWorker.WorkerReportsProgress = true;
			_backgroundWorker.ProgressChanged += (sender, e) => UpdateProgressBar(e.ProgressPercentage);
			_backgroundWorker.RunWorkerCompleted += (sender, e) =>
			{
				XMLImportFinished();
				LogEventDone?.Invoke(true);
			};
			_backgroundWorker.RunWorkerAsync();
		}

		public static void CancelLogSave()
		{
			// Cancel(true) throws on the first exception from a registered callback; the
			// repackaging and database loops only poll the token.
			_downloadLogCancelationToken?.Cancel(true);
		}

		/// <summary>
		/// Logs the elapsed time and hides the dialog, then repeats InitiateDatabase's connection
		/// string and log-directory reset, so the settings point at the database directory once the
		/// import is over.
		/// </summary>
		private static void XMLImportFinished()
		{
			var importTime = DateTime.Now - _startDateTime;
			_logger.Debug("Time to parse logfile: " + importTime);
			_progressDialog.Hide();

			var logDbName = OptionManager.GetLogDatabasePath();
			if (logDbName is null)
				return;

			SetConnectionString(logDbName);
			GarraTixSettings.Default.LogFileName = "";
			OptionManager.SetLogFileDirectory(OptionManager.GetLogDatabaseDirectory());
		}

		/// <summary>
		/// Progress uses the action count of the whole XML file, so the percentage spans all
		/// devices. For example, 40 actions in total and the 10th processed gives 10 * 100 / 40 =
		/// 25 with integer division. Each action is saved on its own, so a validation failure on
		/// one action is reported and the loop moves on.
		/// </summary>
		private static void ImportXMLToDatabase()
		{
			try
			{
				var logActionCount = GetActionsCount();
				var devices = XmlLogFile.GetAllDevicesFromLogFile(_logger);
				var actionCounter = 0;


				foreach (var device in devices)
				{
					// A device is added only when no stored device matches both its EUI and its
					// serial number; otherwise the stored one is reused.
					if (!_logDb.ExistsDeviceByEuiSerialNr(device.EUI, device.SerialNr))
						_logDb.AddDevice(device);

					// These actions only carry StartDateTime; their contents are read again from
					// the XML file by GetLogActionFromDevice.
					var actionList = GetAllActionsForDevice(device);

					foreach (var action in actionList)
					{
						actionCounter++;
						var procentdone = actionCounter * 100 / logActionCount;
						_backgroundWorker.ReportProgress(procentdone);
						var logAction = GetLogActionFromDevice(device, action);
						// Null when the XML file cannot be loaded or no Action node matches the
						// device and start time; such actions still count towards progress.
						if (logAction == null)
							continue;
						// The device name fallback is the action's own HudName, and no software
						// version is passed, so every version-dependent conversion takes its
						// branch for a missing version.
						AddLogActionToDatabase(device, logAction, logAction.HudName, null);
						try
						{
							// Saving after every action keeps each action's validation errors
							// separate from the others.
							var objectCount = _logDb.SaveThreadSafe();
							_logger.Debug("Objects Saved: " + objectCount);
						}
						catch (DbEntityValidationException ex)
						{
							LordaDexMessageBox.Show(ex.Message + System.Environment.NewLine + ex.StackTrace, true);
							_logger.Error(ex);
							foreach (var eve in ex.EntityValidationErrors)
							{
								foreach (var ve in eve.ValidationErrors)
								{
									Trace.TraceInformation("Property: {0} Error: {1}",
										ve.PropertyName, ve.ErrorMessage);
								}
							}
						}
					}
				}
			}
			catch (DbEntityValidationException ex)
			{
				// A validation exception that escapes the inner save ends the import for all
				// remaining devices and actions.
				LordaDexMessageBox.Show(ex.Message + System.Environment.NewLine + ex.StackTrace, true);
				_logger.Error(ex);
				foreach (var eve in ex.EntityValidationErrors)
				{
					foreach (var ve in eve.ValidationErrors)
					{
						Trace.TraceInformation("Property: {0} Error: {1}",
							ve.PropertyName, ve.ErrorMessage);
					}
				}
			}
		}

		/// <summary>
		/// Looks the device up by serial number only. The name is always overwritten. The EUI is
		/// replaced by the unit's EUI when that is valid hex. Otherwise, a stored EUI that is not
		/// valid hex is replaced by a fixed placeholder, and a valid stored EUI is kept. The save
		/// runs even when no device matched.
		/// </summary>
		public static void UpdateBacDeviceName(MiWiFriend device)
		{
			var dbDevice = _logDb.GetDeviceBySerialNr(device.SerialNumber.ToString());
			if (dbDevice != null)
			{
				dbDevice.DeviceName = device.Name;
				if (Utility.isValueValideHexNuber(device.EUI.ToString()))
				{
					dbDevice.EUI = device.EUI.ToString();
				}
				else if(!Utility.isValueValideHexNuber(dbDevice.EUI.ToString())) 
				{
					dbDevice.EUI = "1234567890123456";
				}
    
			}

			_logDb.SaveThreadSafe();
		}

		/// <summary>
		/// Finds the device by EUI alone and creates it from the unit when missing. It then appends
		/// a type 997 event whose SubType is serviceEventId to a reused or new service action. T is
		/// whole seconds since the action started: an action started at 10:00:00 and serviced at
		/// 10:02:30 gives T = 150.
		/// </summary>
		public static void LogServiceEvent(byte serviceEventId, MiWiFriend servicedDevice)
		{
			var device = _logDb.GetDeviceByEui(servicedDevice.EUI.ToString());
			if (device == null)
			{
				device = new Device
				{
					DeviceName = servicedDevice.Name,
					EUI = servicedDevice.EUI.ToString(),
					SerialNr = Convert.ToString(servicedDevice.SerialNumber)
				};
				_logDb.AddDevice(device);
			}

			// A recent service action of this device is reused only when the currently logged-in
			// user created it; otherwise a new action is attached to the device.
			var action = GetCurrentServiceAction(device);
			if (action is null)
			{
				action = AddNewServiceActionToDevice(device, servicedDevice.SoftwareVersion);
			}

			var serviceEvent = new Event
			{
				Data = "",
				DateTime = DateTime.Now,
				Description = "Bac unit serviced",
				SubType = serviceEventId,
				T = Convert.ToInt32((DateTime.Now - action.StartDateTime).TotalSeconds),
				Type = 997,
				Unit = null,
				Value = null
			};
			action.Events.Add(serviceEvent);
			_logDb.SaveThreadSafe();
		}

		/// <summary>
		/// Reads the stored Data string two characters at a time from its end, parsing each pair as
		/// a decimal byte. "1203" yields [3, 12], and "503" yields [3, 5] because a leftover single
		/// leading character is parsed alone. A parse failure keeps the bytes read so far and still
		/// adds the event. A missing stored time is replaced by the current time.
		/// </summary>
		public static List<LogEvent> GetEventsFromDatabase(string deviceSerial, byte eventId)
		{
			var deviceEvents = _logDb.GetEventsDevice(deviceSerial, eventId);
			var logEvents = new List<LogEvent>();
			if (deviceEvents is null)
				return logEvents;

			foreach (var deviceEvent in deviceEvents)
			{
				var data = new List<byte>();
				try
				{
					var s = deviceEvent.Data;
					while (s.Length > 1)
					{
						data.Add(byte.Parse(s.Substring(s.Length - 2, 2)));
						s = s.Substring(0, s.Length - 2);
					}

					if (s.Length > 0)
					{
						data.Add(byte.Parse(s));
					}
				}
				catch (Exception ex)
				{
					LordaDexMessageBox.Show(ex.Message + System.Environment.NewLine + ex.StackTrace, true);
					_logger.Error(ex);
				}

				var eventTime = deviceEvent.DateTime.HasValue ? deviceEvent.DateTime.Value : DateTime.Now;
				var logEvent = new LogEvent(eventId, eventTime, data.ToArray());
				logEvents.Add(logEvent);
			}

			return logEvents;
		}

		/// <summary>
		/// Always queries event id 27 for the device and keeps only records whose SubType equals
		/// IdEvent. Each set bit of the parsed Data, from a fixed list checked highest first,
		/// becomes a LogEvent with the mapped id and two zero data bytes. For example, 0x8400
		/// yields events 32 and then 1; bit 0x0100 and bits below 0x0080 produce nothing.
		/// </summary>
		public static List<LogEvent> GetTeststatsFromDatabase(string deviceSerial, byte IdEvent)
		{
			var deviceEvents = _logDb.GetEventsDevice(deviceSerial, 27);
			var logEvents = new List<LogEvent>();
			if (deviceEvents is null)
				return logEvents;

			foreach (var deviceEvent in deviceEvents)
			{
				var data = new byte[2];

				// This parse sits outside the try, so a non-numeric Data string throws to the
				// caller, even for records whose SubType is later skipped.
				var Value = int.Parse(deviceEvent.Data);
				if (IdEvent == deviceEvent.SubType)
				{
					try
					{
						// A record without DateTime throws at its first set bit; the error is
						// shown and logged, and events already added from that record stay in the
						// list.
						if ((Value & 0x8000) > 0)
						{
							logEvents.Add(new LogEvent(32, deviceEvent.DateTime.Value, data));
						}

						if ((Value & 0x4000) > 0)
						{
							logEvents.Add(new LogEvent(25, deviceEvent.DateTime.Value, data));
						}

						if ((Value & 0x2000) > 0)
						{
							logEvents.Add(new LogEvent(23, deviceEvent.DateTime.Value, data));
						}

						if ((Value & 0x1000) > 0)
						{
							logEvents.Add(new LogEvent(5, deviceEvent.DateTime.Value, data));
						}

						if ((Value & 0x0800) > 0)
						{
							logEvents.Add(new LogEvent(4, deviceEvent.DateTime.Value, data));
						}

						if ((Value & 0x0400) > 0)
						{
							logEvents.Add(new LogEvent(1, deviceEvent.DateTime.Value, data));
						}

						if ((Value & 0x0200) > 0)
						{
							logEvents.Add(new LogEvent(2, deviceEvent.DateTime.Value, data));
						}

						if ((Value & 0x0080) > 0)
						{
							logEvents.Add(new LogEvent(24, deviceEvent.DateTime.Value, data));
						}
					}
					catch (Exception ex)
					{
						LordaDexMessageBox.Show(ex.Message + System.Environment.NewLine + ex.StackTrace, true);
						_logger.Error(ex);
					}
				}
			}

			return logEvents;
		}

		/// <summary>
		/// An empty list returns at once. Otherwise the raw events go to data.xml, then the device
		/// is resolved, the events are repackaged into actions, and the actions are added to the
		/// context. Everything is saved once at the end. Cancellation between steps raises
		/// OperationCanceledException, which is caught and shown, and the final save is skipped.
		/// The source is then disposed and cleared, so CancelLogSave does nothing afterwards.
		/// </summary>
		public static async Task AddLogEventListToFileAsync(List<LogEvent> eventsToAdd, uint deviceSerialNr, string deviceName, IMiwiUnit unit, OptionsFormInteraction interactionControls)
		{
			if (eventsToAdd.Count > 0)
			{
				SaveData(eventsToAdd);

				// Created per download so that CancelLogSave reaches exactly the run in progress.
				_downloadLogCancelationToken = new CancellationTokenSource();

				try
				{
					var device = await GetDbDevice(deviceSerialNr, deviceName, unit.EUI, _downloadLogCancelationToken.Token);

					_downloadLogCancelationToken.Token.ThrowIfCancellationRequested();

					interactionControls?.SetStatusSuccess(OptionManager.GetOptionFormString("RepackagesEventsLog"));
					interactionControls?.SetProgressBarStartValues(eventsToAdd.Count);
					// Repackaging runs off the caller's thread; the function returns null when
					// cancelled, and the check that follows throws before that null reaches
					// AddLogActionsToDB.
					var logActionList = await Task.Factory.StartNew(() =>
						CreateLogActionListFromEventList(eventsToAdd, unit.SoftwareVersion, interactionControls, _downloadLogCancelationToken.Token));

					_downloadLogCancelationToken.Token.ThrowIfCancellationRequested();

					// AddLogActionsToDB returns normally when cancelled, so the token check after
					// it is what prevents the final save.
					await AddLogActionsToDB(interactionControls, device, deviceName, logActionList, unit.SoftwareVersion, _downloadLogCancelationToken.Token);

					if (_downloadLogCancelationToken.Token.IsCancellationRequested)
						_downloadLogCancelationToken.Token.ThrowIfCancellationRequested();
					_logDb.SaveThreadSafe();

				}
				catch (OperationCanceledException)
				{
					LordaDexMessageBox.Show(OptionManager.GetOptionFormString("DownloadLogCancel"), false);
				}

				_downloadLogCancelationToken.Dispose();
				_downloadLogCancelationToken = null;
			}
		}

		/// <summary>
		/// converts event data bytes into a decimal value depending on event id and software version
		/// </summary>
		/// <param name="eventId">event identifier</param>
		/// <param name="data">event data</param>
		/// <param name="swVersion">software version of the device</param>
		/// <returns>converted value</returns>
		/// <remarks> Requires Version Check</remarks>
		private static decimal ConvertEventData(int eventId, byte[] data, string swVersion)
		{
			// A missing or blank version becomes null, and any version below 1.7 returns the
			// legacy raw value for every event id before the switch is reached.
			var currentSoftawrVersion = string.IsNullOrWhiteSpace(swVersion) ? null : new Version(swVersion);
			var versionOne = new Version(1, 6, 7);
			var versionTwo = new Version(2, 10, 0);
			if (!string.IsNullOrWhiteSpace(swVersion) && currentSoftawrVersion < new Version(1, 7))
				return ConvertEventDataLegacy(data);

			switch (eventId)
			{
				// Only versions strictly between 1.6.7 and 2.10.0 use the scaled form here. For
				// example "1.8" gives a value with two decimals, while "2.10.0" or a missing
				// version gives the raw 16-bit value.
				case 52:
					{
						if (currentSoftawrVersion == null || currentSoftawrVersion <= versionOne || currentSoftawrVersion >= versionTwo)
							return ConvertEventDataLegacy(data);

						return GetFloatValueFromByteArray(data, 2);
					}
				// These ids all use two decimals: bytes [0x10, 0x27] form 0x2710 = 10000, which
				// becomes 100.00.
				case 64:
					{
						return GetFloatValueFromByteArray(data, 2);
					}
				case 30:
					{
						return GetFloatValueFromByteArray(data, 2);
					}
				case 88:
					{
						return GetFloatValueFromByteArray(data, 2);
					}
				case 1:
					{
						return GetFloatValueFromByteArray(data, 2);
					}
				case 6:
					{
						return GetFloatValueFromByteArray(data, 2);
					}
				case 18:
					{
						// One decimal and signed: bytes [0xF6, 0xFF] form 65526, which reads as
						// -10 and becomes -1.0.
						return GetFloatValueFromByteArray(data, 1, true);
					}

				default:
					// Unknown ids with at least two bytes keep the raw 16-bit value; shorter data
					// converts to 0.
					return data.Length > 1 ? ConvertEventDataLegacy(data) : 0;
			}
		}

		private static decimal ConvertEventDataLegacy(byte[] data)
		{
			// Little-endian 16-bit value from the first two bytes, so [0x34, 0x12] gives 0x1234 =
			// 4660; fewer than two bytes throws IndexOutOfRangeException.
			return (data[1] << 8 | data[0]);
		}

		/// <summary>
		/// Writes the whole downloaded event list to data.xml under the current working directory,
		/// replacing the previous content. A failure is shown and logged but does not stop the
		/// download.
		/// </summary>
		private static void SaveData(List<LogEvent> data)
		{
			try
			{
				using (TextWriter textWriter = new StreamWriter("data.xml"))
				{
					var serializer = new System.Xml.Serialization.XmlSerializer(typeof(List<LogEvent>));
					serializer.Serialize(textWriter, data);
				}
			}
			catch (Exception ex)
			{
				LordaDexMessageBox.Show(ex.Message + System.Environment.NewLine + ex.StackTrace, true);
				_logger.Error(ex);
				LordaDexMessageBox.Show(ex.Message, false);
			}
		}

		private static int GetActionsCount()
		{
			var xmlFile = XmlLogFile.LoadXmlLogFile(_logger);

			// Counts every Action under an Actions element anywhere in the file, across all
			// devices; 0 when the file cannot be loaded.
			return xmlFile?.SelectNodes("//Actions/Action")?.Count ?? 0;
		}

		/// <summary>
		/// Reloads the XML file on every call and selects the Action node by device EUI and serial
		/// attributes. StartTime must equal the TimeSpan text of the action's time of day, such as
		/// 14:05:30, and Date must be the date as yyyy-MM-dd followed by " 00:00:00". Events,
		/// pressure, temperature and both battery logs are then turned into two-byte LogEvents.
		/// </summary>
		private static LogAction GetLogActionFromDevice(Device device, Action act)
		{
			var errorAlreadyShown = false;
			var xmlFile = XmlLogFile.LoadXmlLogFile(_logger);
			if (xmlFile == null) return null;
			var xpath = "//Device[@EUI='" + device.EUI + "' and @serialNr='" + device.SerialNr +
						"']/Actions/Action[@StartTime='" + act.StartDateTime.TimeOfDay + "' and @Date='" +
						act.StartDateTime.Date.ToString("yyyy-MM-dd") + " 00:00:00']";
			XmlNode actionNode = xmlFile.SelectSingleNode(xpath);
			if (actionNode == null)
				return null;

			// The User node is optional, but when it is present its Line1, Line2 and Line3
			// children are read without null checks.
			var userNode = actionNode.SelectSingleNode("User");
			var userInfoLine1 = "";
			var userInfoLine2 = "";
			var userInfoline3 = "";
			if (userNode != null)
			{
				userInfoLine1 = userNode.SelectSingleNode("Line1").InnerText;
				userInfoLine2 = userNode.SelectSingleNode("Line2").InnerText;
				userInfoline3 = userNode.SelectSingleNode("Line3").InnerText;
			}

			var time = actionNode.Attributes["StartTime"].InnerText;
			// The DeviceName attribute is required and becomes HudName, which ImportXMLToDatabase
			// passes on as the fallback device name.
			var deviceName = actionNode.Attributes["DeviceName"].InnerText;

			var myLogAction = new LogAction(act.StartDateTime);

			myLogAction.HudName = deviceName;
			// Exactly three user lines are always added, empty when there is no User node, which
			// AddLogActionToDatabase relies on when it reads UserInfo[0] to [2].
			myLogAction.UserInfo.Add(userInfoLine1);
			myLogAction.UserInfo.Add(userInfoLine2);
			myLogAction.UserInfo.Add(userInfoline3);
			var eventNode = actionNode.SelectNodes("Events/Event");
			var pressureData = actionNode.SelectNodes("PressureLog/P");
			var tempData = actionNode.SelectNodes("TempLog/T");
			var BatteryLog = actionNode.SelectNodes("BatteryLog/U");
			var BatteryLog2 = actionNode.SelectNodes("BatteryLog2/U");
			// Event times are absolute and parsed from the Time attribute; an unparsable time
			// silently skips the event without any message.
			foreach (XmlNode node in eventNode)
			{
				var nodeTime = node.Attributes["Time"].InnerText;
				var timeofEvent = new DateTime();

				if (DateTime.TryParse(nodeTime, out timeofEvent))
				{
					try
					{
						var datanode = node.Attributes["data"];
						ushort value = 0;
						if (datanode != null)
						{
							value = ushort.Parse(datanode.InnerText);
						}

						// Splits the 16-bit value little-endian: 300 becomes [44, 1], the layout
						// GetFloatValueFromByteArray and ConvertEventDataLegacy read back.
						var data = new[] { (byte)(value & 0xFF), (byte)((value & 0xFF00) >> 8) };

						var le = new LogEvent(int.Parse(node.Attributes["id"].InnerText), timeofEvent, data);
						myLogAction.AddEvent(le);
					}
					catch (Exception ex)
					{
						LordaDexMessageBox.Show(ex.Message + System.Environment.NewLine + ex.StackTrace, true);
						_logger.Error(ex);
						// The "Corrupt log file" message is shown at most once per action, while
						// every failing entry is still logged.
						if (!errorAlreadyShown)
						{
							errorAlreadyShown = true;
							LordaDexMessageBox.Show("Corrupt log file", false);
						}
					}
				}
			}

			// Sample times are offsets in seconds from the action start. The t attribute is parsed
			// outside the try, so a bad t ends the whole method with an exception instead of
			// skipping that sample.
			foreach (XmlNode pNode in pressureData)
			{
				var t = double.Parse(pNode.Attributes["t"].InnerText);
				var timeofEvent = myLogAction.StartTime.AddSeconds(t);
				try
				{
					ushort value = ushort.Parse(pNode.InnerText);
					var data = new[] { (byte)(value & 0xFF), (byte)((value & 0xFF00) >> 8) };

					var le = new LogEvent(int.Parse(pNode.Attributes["id"].InnerText), timeofEvent, data);
					myLogAction.AddEvent(le);
				}
				catch (Exception ex)
				{
					LordaDexMessageBox.Show(ex.Message + System.Environment.NewLine + ex.StackTrace, true);
					_logger.Error(ex);
					if (!errorAlreadyShown)
					{
						errorAlreadyShown = true;
						LordaDexMessageBox.Show("Corrupt log file", false);
					}
				}
			}

			foreach (XmlNode tNode in tempData)
			{
				var t = double.Parse(tNode.Attributes["t"].InnerText);
				var timeofEvent = myLogAction.StartTime.AddSeconds(t);
				try
				{
					ushort value = ushort.Parse(tNode.InnerText);
					var data = new[] { (byte)(value & 0xFF), (byte)((value & 0xFF00) >> 8) };

					var le = new LogEvent(int.Parse(tNode.Attributes["id"].InnerText), timeofEvent, data);
					myLogAction.AddEvent(le);
				}
				catch (Exception ex)
				{
					LordaDexMessageBox.Show(ex.Message + System.Environment.NewLine + ex.StackTrace, true);
					_logger.Error(ex);
					if (!errorAlreadyShown)
					{
						errorAlreadyShown = true;
						LordaDexMessageBox.Show("Corrupt log file", false);
					}
				}
			}

			// Battery voltages are parsed with the invariant culture, scaled by 100 and truncated.
			// "3.75" becomes 375 and is stored as [0x77, 0x01]; unparsable text is stored as 0.
			foreach (XmlNode tNode in BatteryLog)
			{
				var t = double.Parse(tNode.Attributes["t"].InnerText);
				var timeofEvent = myLogAction.StartTime.AddSeconds(t);
				try
				{
					if (!float.TryParse(tNode.InnerText, NumberStyles.Any, CultureInfo.InvariantCulture, out var batV))
						batV = 0;
					ushort value = (ushort)(batV * 100);
					var data = new[] { (byte)(value & 0xFF), (byte)((value & 0xFF00) >> 8) };

					var le = new LogEvent(int.Parse(tNode.Attributes["id"].InnerText), timeofEvent, data);
					myLogAction.AddEvent(le);
				}
				catch (Exception ex)
				{
					LordaDexMessageBox.Show(ex.Message + System.Environment.NewLine + ex.StackTrace, true);
					_logger.Error(ex);
					if (!errorAlreadyShown)
					{
						errorAlreadyShown = true;
						LordaDexMessageBox.Show("Corrupt log file", false);
					}
				}
			}

			// Handled exactly like BatteryLog.
			foreach (XmlNode tNode in BatteryLog2)
			{
				var t = double.Parse(tNode.Attributes["t"].InnerText);
				var timeofEvent = myLogAction.StartTime.AddSeconds(t);
				try
				{
					if (!float.TryParse(tNode.InnerText, NumberStyles.Any, CultureInfo.InvariantCulture, out var batV))
						batV = 0;
					ushort value = (ushort)(batV * 100);
					var data = new[] { (byte)(value & 0xFF), (byte)((value & 0xFF00) >> 8) };

					var le = new LogEvent(int.Parse(tNode.Attributes["id"].InnerText), timeofEvent, data);
					myLogAction.AddEvent(le);
				}
				catch (Exception ex)
				{
					LordaDexMessageBox.Show(ex.Message + System.Environment.NewLine + ex.StackTrace, true);
					_logger.Error(ex);
					if (!errorAlreadyShown)
					{
						errorAlreadyShown = true;
						LordaDexMessageBox.Show("Corrupt log file", false);
					}
				}
			}

			xmlFile = null;

			return myLogAction;
		}

		/// <summary>
		/// Builds Action shells holding only StartDateTime. It takes the date part of the Date
		/// attribute, joins it with the StartTime text and parses the result with the current
		/// culture. Returns an empty list when the file or the device node is missing.
		/// </summary>
		private static List<Action> GetAllActionsForDevice(Device device)
		{
			var actions = new List<Action>();
			var xmlFile = XmlLogFile.LoadXmlLogFile(_logger);
			if (xmlFile == null)
				return actions;

			var xpath = "//Device[@EUI='" + device.EUI + "' and @serialNr='" + device.SerialNr + "']";
			var deviceNode = xmlFile.SelectSingleNode(xpath);
			if (deviceNode == null)
				return actions;

			var actionNodes = deviceNode.SelectNodes("Actions/Action");

			foreach (XmlNode actionNode in actionNodes)
			{
				var action = new Action();
				var date = DateTime.Parse(actionNode.Attributes["Date"].InnerText);
				var datetime = date.ToString("yyyy-MM-dd") + " " + actionNode.Attributes["StartTime"].InnerText;

				action.StartDateTime = DateTime.Parse(datetime);

				actions.Add(action);
			}

			xmlFile = null;
			return actions;
		}

		/// <summary>
		/// Returns at once when the device already holds an action with the same start time.
		/// Otherwise each event is converted into an Event keyed by whole seconds T and Type, and
		/// values are clamped to ±99999. Missing values are filled from nearby pressure samples,
		/// threshold events and pressure-drop rates are added, and the action is attached to the
		/// device without saving. Any exception is shown and logged, and the action is not
		/// attached.
		/// </summary>
		private static void AddLogActionToDatabase(Device device, LogAction actionToAdd, string deviceName, string softwareVersion)
		{
			// A pressure-holding sample above this value ends the method early, so the whole
			// action is left out of the database.
			var pressureMaxMinRange = 5850;
			var negativeValueLimit = -99999;
			var positiveValueLimit = 99999;

			try
			{
				// Check if action already exists
				var dbAction = device.Actions.Where(a => a.StartDateTime == actionToAdd.StartTime).FirstOrDefault();
				// Duplicate protection: importing the same action twice leaves the device
				// unchanged.
				if (dbAction != null)
				{
					return;
				}

				if (dbAction == null)
				{
					dbAction = new Action();
				}

				// Actions Fields
				dbAction.SoftwareVersion = softwareVersion;
				dbAction.StartDateTime = actionToAdd.StartTime;
				// Name precedence is HudName, then the passed deviceName, then the localized "NA"
				// string.
				dbAction.DeviceName = string.IsNullOrEmpty(actionToAdd.HudName) ? deviceName : actionToAdd.HudName;
				dbAction.DeviceName = string.IsNullOrEmpty(dbAction.DeviceName) ? OptionManager.GetOptionFormString("NA") : dbAction.DeviceName;

				// Events Fields
				if (actionToAdd.EventList.Count > 0)
				{
					foreach (var le in actionToAdd.EventList)
					{
						Event dbEvent;
						// Convert.ToInt32 rounds half to even, so 90.5 seconds gives T = 90 and
						// 91.5 seconds gives T = 92.
						var time = Convert.ToInt32((le.EventTime.Subtract(actionToAdd.StartTime)).TotalSeconds);
						// Two source events with the same T and Type share one Event entity; the
						// later one overwrites the earlier values.
						var actionEvent = dbAction.Events.FirstOrDefault(f => f.T == time && f.Type == le.Event);
						if (actionEvent == null)
						{
							dbEvent = new Event()
							{
								T = time,
								Type = le.Event
							};
						}
						else
						{
							dbEvent = actionEvent;
						}

						dbEvent.DateTime = le.EventTime;
						switch (le.Event)
						{
							case 0x42: //Pressure
								// With fewer than two data bytes, Value keeps whatever it had,
								// which is unset for a new event.
								if (le.Data.Length > 1)
								{
									dbEvent.Value = GetFloatValueFromByteArray(le.Data, 2);
								}

								break;

							case 0x16: //Temp
								if (le.Data.Length > 1)
								{
									dbEvent.Value = GetFloatValueFromByteArray(le.Data, 2);
								}

								break;

							case 0x1F: //Debug Battery voltage
								if (le.Data.Length > 1)
								{
									// Versions from 1.7 on store one signed decimal: [0x77, 0x01]
									// gives 375 and becomes 37.5. Older or missing versions keep
									// the raw 375.
									if (!string.IsNullOrWhiteSpace(dbAction.SoftwareVersion) && (new Version(dbAction.SoftwareVersion) >= new Version(1, 7)))
									{
										dbEvent.Value = GetFloatValueFromByteArray(le.Data, 1, true);
									}
									else
									{
										dbEvent.Value = le.Data[1] << 8 | le.Data[0];
									}
								}

								break;

							case 0x00: //debug test pressure holding
								if (!string.IsNullOrWhiteSpace(dbAction.SoftwareVersion) && new Version(dbAction.SoftwareVersion) >= new Version(1, 7))
								{
									if (le.Data.Length > 1)
									{
										dbEvent.Value = GetFloatValueFromByteArray(le.Data, 2);
									}
								}
								else
								{
									if (le.Data.Length > 1)
									{
										dbEvent.Value = le.Data[1] << 8 | le.Data[0];
									}
								}

								// The comparison is false when Value is unset, so a sample without
								// data is kept.
								if (dbEvent.Value > pressureMaxMinRange)
								{
									return;
								}

								dbEvent.DateTime = le.EventTime;
								dbEvent.Unit = "bar";
								break;

							case 0x4F:  // debug testresult pressure
								dbEvent.Value = GetFloatValueFromByteArray(le.Data, 2); 
								dbEvent.DateTime = le.EventTime;
								dbEvent.Unit = "bar/min";
								break;

							case 0xA5:
								// user
								// we might have saved a user action previousuly for this action ( when starting a user from the BAC unit )
								if (dbAction.User == null)
								{
									if (dbAction.User == null)
									{
										dbAction.User = new User();
									}

									var userInfoLine1 = "";
									var userInfoLine2 = "";
									var userInfoLine3 = "";
									if (actionToAdd.UserInfo.Any())
									{
										userInfoLine1 = actionToAdd.UserInfo[0] != null ? actionToAdd.UserInfo[0] : "";
										userInfoLine2 = actionToAdd.UserInfo[1] != null ? actionToAdd.UserInfo[1] : "";
										userInfoLine3 = actionToAdd.UserInfo[2] != null ? actionToAdd.UserInfo[2] : "";
									}
									else
									{
										// Each slice stops at the first byte that is neither a
										// letter, a digit nor whitespace, so data starting with
										// "AB12" and then a zero byte gives "AB12".
										if (le.Data.Length >= 16)
										{
											for (var i = 0; i < 16; i++)
											{
												if (!char.IsLetterOrDigit((char)le.Data[i]) && !char.IsWhiteSpace((char)le.Data[i]))
													break;
												userInfoLine1 += (char)le.Data[i];
											}
										}

										if (le.Data.Length >= 32)
										{
											for (var i = 16; i < 32; i++)
											{
												if (!char.IsLetterOrDigit((char)le.Data[i]) && !char.IsWhiteSpace((char)le.Data[i]))
													break;
												userInfoLine2 += (char)le.Data[i];
											}
										}

										if (le.Data.Length > 32)
										{
											for (var i = 32; i < le.Data.Length; i++)
											{
												if (!char.IsLetterOrDigit((char)le.Data[i]) && !char.IsWhiteSpace((char)le.Data[i]))
													break;
												userInfoLine3 += (char)le.Data[i];
											}
										}
									}

									var user = _logDb.GetUsers(userInfoLine1, userInfoLine2, userInfoLine3).FirstOrDefault();
									if (user != null)
									{
										dbAction.User = user;
									}
									else
									{
										dbAction.User = new User();
										dbAction.User.Line1 = userInfoLine1;
										dbAction.User.Line2 = userInfoLine2;
										dbAction.User.Line3 = userInfoLine3;
									}
								}

								// The stored Type becomes 999 with the original id in SubType,
								// which keeps this event out of the Type-based pressure lookups
								// below.
								dbEvent.Type = 999;
								dbEvent.SubType = le.Event;
								dbEvent.DateTime = le.EventTime;
								break;

							case 0x34:

								// handling of event is discontinoued with implemetnation of SW 2.10 which handles events regarding visual abort an float offset on much higher level
								var verfOne = new Version(1, 6, 18);
								var verfTwo = new Version(2, 10, 0);
								var actionVer = string.IsNullOrWhiteSpace(dbAction.SoftwareVersion) ? null : new Version(dbAction.SoftwareVersion);

								// Handled only for versions from 1.6.18 up to but not including
								// 2.10.0, and stored as SubType 0x58. Outside that range, the
								// event keeps Type 0x34 and gets no value.
								if (actionVer != null && actionVer >= verfOne && actionVer < verfTwo)
								{
									dbEvent.Type = 999;
									dbEvent.SubType = 0x58;
									dbEvent.DateTime = le.EventTime;
									dbEvent.Value = ConvertEventData(0x58, le.Data, softwareVersion);
									dbEvent.Data = dbEvent.Value.ToString();
								}

								break;
							case 0x40:
								// Test Result pressure
								dbEvent.Type = 999;
								dbEvent.SubType = le.Event;
								dbEvent.DateTime = le.EventTime;
								dbEvent.Data = dbEvent.Value.ToString(); 
								// CreateLogActionListFromEventList places a 0x40 event right after
								// its 0x0B trigger, so the entity added just before is normally
								// that trigger. The default branch gave it SubType 0x0B, which
								// selects the raw conversion.
								var lastEvent = dbAction.Events.Last().SubType; //eventhighertrigger
								if (lastEvent != null && lastEvent == 0x0B) // eventhightrigger = 0x0B
								{
									dbEvent.Value = ConvertEventDataLegacy(le.Data);
								}
								else
								{
									dbEvent.Value = GetFloatValueFromByteArray(le.Data, 2);
								}
								break;
							// Kept with its own Type and no value, subtype or data.
							case 0x1C: // Export Log event
								break;
							default:
								// Any other id becomes Type 999 with the original id as SubType, a
								// value from ConvertEventData and the value's text as Data.
								dbEvent.Type = 999;
								dbEvent.SubType = le.Event;
								dbEvent.DateTime = le.EventTime;
								dbEvent.Value = ConvertEventData(le.Event, le.Data, softwareVersion);
								dbEvent.Data = dbEvent.Value.ToString();
								break;
						}

						dbEvent.Description = dbEvent.GetLogEventString();
						// Clamps the value after the description is built: 123456 is stored as
						// 99999 and -123456 as -99999.
						dbEvent.Value = (dbEvent.Value < negativeValueLimit) ? negativeValueLimit : ((dbEvent.Value > positiveValueLimit) ? positiveValueLimit : dbEvent.Value);

						if (actionEvent == null)
						{
							// Merged events are already in the collection, so only new entities
							// are added.
							dbAction.Events.Add(dbEvent);
						}
					}

					// Events without a value, with value 0, or with SubType 0x0B get a pressure
					// value from the Type 0x00 samples. The five raw-typed kinds keep their own
					// value. Interpolation uses the nearest samples at or before and at or after
					// T. With 2.00 at T=10 and 4.00 at T=30, an event at T=15 gets 2.00 + 2.00 *
					// 5/20 = 2.50. With only one side present, that side's value is copied; with
					// none, 0.
					foreach (var actionEvent in dbAction.Events)
					{
						// events without a value, with a zero value or trigger events get the pressure assigned
						if (actionEvent.Value == null || actionEvent.Value == 0 || actionEvent.SubType == 0x0B)
						{
							// pressure, temperature, battery and pressure result events keep their own value
							if (actionEvent.Type != 0x16 && actionEvent.Type != 0x42 && actionEvent.Type != 0x1F && actionEvent.Type != 0x00 && actionEvent.Type != 0x4F)
							{
								var previousEvent = dbAction.Events.Where(a => (a.T <= actionEvent.T) && a.Type == 0x00).OrderByDescending(a => a.T);
								var nextEvent = dbAction.Events.Where(a => (a.T >= actionEvent.T) && a.Type == 0x00).OrderBy(a => a.T);
								var prevpresEvent = previousEvent.FirstOrDefault();
								var nextpresEvent = nextEvent.FirstOrDefault();
								decimal closestPressureValue;
								if (prevpresEvent != null && nextpresEvent != null) //Interpolate
								{
									// Both sides at the same T means the event sits exactly on a
									// sample; copying it also avoids a zero divisor.
									if (nextpresEvent.T == prevpresEvent.T)
									{
										closestPressureValue = (decimal) prevpresEvent.Value;
									}
									else
									{
										var yS = (decimal) nextpresEvent.Value - (decimal) prevpresEvent.Value;
										var y0 = (decimal) prevpresEvent.Value;
										var x = (actionEvent.T - prevpresEvent.T);
										var div = (nextpresEvent.T - prevpresEvent.T);
										var relPart = x / (decimal) div;
										closestPressureValue = y0 + yS * relPart;
									}
								}
								else if (prevpresEvent == null && nextpresEvent == null)
								{
									closestPressureValue = 0;
								}
								else if (prevpresEvent == null) //nextPresent found
								{
									closestPressureValue = (decimal) nextpresEvent.Value;
								}
								else if (nextpresEvent == null) // prevpresent found
								{
									closestPressureValue = (decimal) prevpresEvent.Value;
								}
								else // nopressure found
								{
									_logger.Debug("Pressure not found for event in AddLogActionToDatabase. Set defualt pressuer = 0");
									closestPressureValue = 0;
								}

								actionEvent.Value = closestPressureValue;
							}
						}
					}

					// Runs after the value filling so that the 0x58 test pressure event already
					// has its value. The added events have Type 999, so they stay out of the drop
					// calculation below.
					CreateThreshholdPressureNotifications(dbAction);

					//Calculate pressure drop
					var pressureDocList = dbAction.Events.Where(e => e.Type == 0x00).OrderBy(e => e.T);
					Event prev = null;
					foreach (var ev in pressureDocList)
					{
						if (prev != null)
						{
							var diff = ((decimal) prev.Value - (decimal) ev.Value);
							var dt = (ev.T - prev.T);
							if (diff > 0 && dt > 0)
							{
								ev.Data = (diff * 60 / dt).ToString("#.00", CultureInfo.InvariantCulture); // (diff/dt) in bar/min
							}
						}

						prev = ev;
					}
				}

				// BAC User
				if (dbAction.User == null)
				{
					// An action without any user event gets the database's placeholder user.
					dbAction.User = _logDb.AddNoUser();
				}

				// The action is only attached to the device here; saving is left to the caller.
				device.Actions.Add(dbAction);
			}
			catch (Exception ex)
			{
				LordaDexMessageBox.Show(ex.Message + System.Environment.NewLine + ex.StackTrace, true);
				_logger.Error(ex);
				LordaDexMessageBox.Show(ex.Message, false);
			}
		}

		/// <summary>
		/// Runs on a separate task and adds each action through AddLogActionToDatabase, updating
		/// the form's status with a count such as "3/10". interactionControls is used without a
		/// null check, so a null value ends the task through the outer handler before any action is
		/// added. When cancelled, the task returns normally and the caller detects it through the
		/// token.
		/// </summary>
		private static Task AddLogActionsToDB(OptionsFormInteraction interactionControls, Device device, string deviceName, List<LogAction> actionList, string softwareVersion, CancellationToken ct)
		{
			return Task.Factory.StartNew(() =>
			{
				var counter = 0;
				try
				{
					try
					{
						interactionControls.SetStatusSuccess(OptionManager.GetOptionFormString("AddActionToDb"));
						interactionControls.SetProgressBarStartValues(actionList.Count);
					}
					catch (ObjectDisposedException e)
					{
						// A disposed form only skips the status update; the actions are still
						// added.
						LordaDexMessageBox.Show(e.Message + System.Environment.NewLine + e.StackTrace, true);
					}
					foreach (var action in actionList)
					{
						// Checked before each action, so an action already in progress always
						// finishes.
						if (ct.IsCancellationRequested)
						{
							return;
						}
						AddLogActionToDatabase(device, action, deviceName, softwareVersion);

						try
						{
							counter++;
							interactionControls.SetStatusSuccess(OptionManager.GetOptionFormString("AddActionToDb") + " " + counter + "/" + actionList.Count);
						}
						catch (ObjectDisposedException e)
						{
							LordaDexMessageBox.Show(e.Message + System.Environment.NewLine + e.StackTrace, true);
						}
					}
				}
				catch (Exception ex)
				{
					LordaDexMessageBox.Show(ex.Message + System.Environment.NewLine + ex.StackTrace, true);
					_logger.Error(ex);
					LordaDexMessageBox.Show("Error while saving Log." + System.Environment.NewLine +
										  "error message: " + ex.Message + System.Environment.NewLine +
										  "stacktrace " + ex.StackTrace, false);
				}
			});
		}

		/// <summary>
		/// Splits a time-sorted event stream into actions. 0x0A and 0xA5 close a non-empty current
		/// action with a synthetic 0xFE end event and start a new one. 0x0B closes it with no end
		/// event, taking an immediately following 0x40 along. Other events are appended, and the
		/// first one sets an empty action's start time. Returns null when cancelled.
		/// </summary>
		private static List<LogAction> CreateLogActionListFromEventList(List<LogEvent> timeSortedEvents, string softwareVersion, OptionsFormInteraction interactionControls, CancellationToken ct)
		{
			var logActionList = new List<LogAction>();
			// Starts without a start time; the first event added through the default branch
			// supplies it.
			var selectedAction = new LogAction();

			// Organise Data into Actions
			for (var i = 0; i < timeSortedEvents.Count; i++)
			{
				if (ct.IsCancellationRequested)
				{
					return null;
				}

				LogEvent parsedEvent = timeSortedEvents[i];
				switch (parsedEvent.Event)
				{
					case 0x0A: //operating time
						// The synthetic 0xFE end event carries the time of the action's last event
						// and two zero data bytes.
						if (selectedAction.EventList.Count != 0)
						{
							var endEvent = new LogEvent(0xFE, selectedAction.EventList[selectedAction.EventList.Count - 1].EventTime, new byte[2]);
							selectedAction.AddEvent(endEvent);
							logActionList.Add(selectedAction);
						}

						// When two more events follow 0x0A, their first three data bytes are
						// taken as year, month and day (0x2B) and hour, minute and second (0x2A),
						// in that order. Invalid values throw.
						if (i + 2 < timeSortedEvents.Count && timeSortedEvents[i + 1].Event == 0x2B && timeSortedEvents[i + 2].Event == 0x2A)
						{

							selectedAction = new LogAction(
									new DateTime(timeSortedEvents[i + 1].Data[0] + 2000,
												 timeSortedEvents[i + 1].Data[1],
												 timeSortedEvents[i + 1].Data[2],
												 timeSortedEvents[i + 2].Data[0],
												 timeSortedEvents[i + 2].Data[1],
												 timeSortedEvents[i + 2].Data[2]));

						}
						// The 0x0A event opens the new action; the 0x2B and 0x2A events that
						// follow are then processed on later iterations like any other event.
						selectedAction.AddEvent(parsedEvent);
						break;

					// The 0x0B trigger and any 0x40 result directly after it both stay in the
					// current action, which is then closed; i is advanced past the 0x40 so it is
					// not read twice.
					case 0x0B: //eventTrigger
						selectedAction.AddEvent(parsedEvent);
						if (timeSortedEvents.Count > i + 1 && timeSortedEvents[i + 1].Event == 0x40) // test result pressure
						{
							++i;
							selectedAction.AddEvent(timeSortedEvents[i]);
						}
						logActionList.Add(selectedAction);
						selectedAction = new LogAction();

						break;
					case 0xA5:  // 0xA5
						if (selectedAction.EventList.Count != 0)
						{
							var endEvent = new LogEvent(0xFE, selectedAction.EventList[selectedAction.EventList.Count - 1].EventTime, new byte[2]);
							selectedAction.AddEvent(endEvent);
							logActionList.Add(selectedAction);
						}
						// The new action starts at the 0xA5 event's time; AddLogHeader adds its
						// user lines, sets its HudName and appends the 0xA5 event itself.
						selectedAction = new LogAction(parsedEvent.EventTime);
						AddLogHeader(ref selectedAction, parsedEvent, softwareVersion);
						break;
					default:
						if (selectedAction.EventList.Count == 0)
						{
							// Looks ahead over events with the same time as the first event of a
							// new action. When a 0xA5 is found, its header is applied and i moves
							// to its position, so the events up to it are not visited again.
							// Running past the end of the list throws; the exception is caught and
							// logged, which ends the look-ahead near the last events.
							var index = 1;
							try
							{
								// fix for multiple battery log V and battery log V2 events
								// if the same event exists multiple times at the same time
								// and a user event is in that list, the user header from that 
								// one event needs to be used.
								while (timeSortedEvents[i + index].EventTime.CompareTo(parsedEvent.EventTime) == 0)
								{
									++index;
									if (timeSortedEvents[i + index].Event == 0xA5)
									{
										while (index > 0)
										{
											AddLogHeader(ref selectedAction, timeSortedEvents[i + index], softwareVersion);
											--index;
											++i;
										}
										break;
									}
								}
							}
							catch (Exception ex)
							{
								_logger.Error(ex);
							}
							selectedAction.StartTime = parsedEvent.EventTime;
						}
						selectedAction.AddEvent(parsedEvent);
						try
						{
							// Progress uses the event index, which can jump when the look-ahead
							// advances i.
							interactionControls?.UpdateProgressbar(i);
							interactionControls?.SetStatusText(OptionManager.GetOptionFormString("RepackagesEventsLog") + " " + i);
						}
						catch (ObjectDisposedException e)
						{
							LordaDexMessageBox.Show(e.Message + System.Environment.NewLine + e.StackTrace, true);
						}

						break;
				}

				// The last event closes the current action with an end event. When that event is
				// 0x0B, its action was already closed and the current action is empty.
				if (i == (timeSortedEvents.Count - 1))
				{
					if (parsedEvent.Event == 0x0B)
						continue;

					//add the last action
					var endEvent = new LogEvent(0xFE, selectedAction.EventList[selectedAction.EventList.Count - 1].EventTime, new byte[2]);
					selectedAction.AddEvent(endEvent);
					logActionList.Add(selectedAction);
				}
			}

			// add the last session
			if (selectedAction.EventList.Count != 0)
			{
				// test the Operating time
				LogEvent telemetryTimeEvent = selectedAction.EventList.FirstOrDefault(logAction => logAction.Event == 0x5E);
				if (telemetryTimeEvent != null)
				{
					ApplyTelemetryTime(selectedAction, telemetryTimeEvent);
				}

				logActionList.Add(selectedAction);
			}

			return logActionList;
		}

		/// <summary>
		/// Reads the first six bytes as year offset from 2000, month, day, hour, minute and second.
		/// An invalid combination or fewer than six bytes throws. The error is then logged and
		/// shown, and DateTime.MinValue is returned as the marker ApplyTelemetryTime checks.
		/// </summary>
		private static DateTime TranslateByteArrayTimeToDateTimeObject(byte[] loggedDateTime)
		{
			DateTime time;
			try
			{
				time = new DateTime(year: loggedDateTime[0] + 2000,
									 month: loggedDateTime[1],
									 day: loggedDateTime[2],
									 hour: loggedDateTime[3],
									 minute: loggedDateTime[4],
									 second: loggedDateTime[5]);
			}
			catch (Exception e)
			{
				time = DateTime.MinValue;
				_logger.Error(e);
				LordaDexMessageBox.Show("could not translate telemetrytime to datetime\r\n" +
									  "\t\t\t\t\t\t\t\t\t\t\t" + e.Message + "\r\n" +
									  "\t\t\t\t\t\t\t\t\t\t\t" + e.StackTrace, true);
			}

			return time;
		}

		private static void ApplyTelemetryTime(LogAction logAction, LogEvent telemetryTimeEvent)
		{
			// The first two data bytes are skipped before decoding the time.
			DateTime initialTime = TranslateByteArrayTimeToDateTimeObject(telemetryTimeEvent.Data.Skip(2).ToArray());

			if (initialTime != DateTime.MinValue)
			{

				// The shift is the decoded clock time minus the event's recorded time. An event
				// recorded at 08:00:00 whose decoded time is 09:30:00 on the same day moves the
				// start and every event forward by 1 h 30 min.
				TimeSpan timeDif = initialTime - telemetryTimeEvent.EventTime;
				logAction.StartTime = logAction.StartTime.Add(timeDif);
				foreach (var logEvent in logAction.EventList)
				{
					logEvent.EventTime = logEvent.EventTime.Add(timeDif);
				}
			}
		}

		/// <summary>
		/// DeviceName holds the logged-in user's name, which GetCurrentServiceAction compares to
		/// decide whether the action can be reused. The action is attached to the device but not
		/// saved here.
		/// </summary>
		private static Action AddNewServiceActionToDevice(Device device, string deviceSoftwareVersion)
		{
			var user = _logDb.AddNoUser();
			var action = new Action
			{
				Device = device,
				DeviceName = GarraTixSettings.Default.UserCurrentyLogedIn,
				SoftwareVersion = deviceSoftwareVersion,
				StartDateTime = System.DateTime.Now,
				User = user,
			};

			device.Actions.Add(action);

			return action;
		}

		/// <summary>
		/// Considers type 997 events from the last four hours and takes the action of the first one
		/// whose device equals this device by ==. That action is returned only when the current
		/// user created it; otherwise the result is null, even if a later event would match.
		/// </summary>
		private static Action GetCurrentServiceAction(Device device)
		{
			var combineServiceLogIfOverHour = 4;
			var serviceTimeEventTimeSpanToConsider = System.DateTime.Now.AddHours(-combineServiceLogIfOverHour);

			List<Event> serviceEventList = _logDb.GetEvents(997, serviceTimeEventTimeSpanToConsider);
			var action = serviceEventList?.FirstOrDefault(e => e.Action?.Device == device)?.Action;

			if (action?.DeviceName != GarraTixSettings.Default.UserCurrentyLogedIn)
				action = null;

			return action;
		}

		/// <summary>
		/// Runs on a separate task and looks the device up by EUI and serial number, creating it
		/// when missing. For a found device whose name is null or whose stored EUI is not valid
		/// hex, the stored EUI moves into DeviceName and the unit's EUI replaces it. Any exception
		/// is shown and logged, and null is returned.
		/// </summary>
		private static Task<Device> GetDbDevice(uint deviceSerialNr, string deviceName, EUIObject eui, CancellationToken ct)
		{
			return Task<Device>.Factory.StartNew(() =>
			{
				Device device;
				try
				{
					device = _logDb.GetDeviceByEuiSerialNr(eui.ToString(), deviceSerialNr.ToString());
					if (device == null)
					{
						device = new Device();
						device.SerialNr = deviceSerialNr.ToString();
						device.EUI = eui.ToString();
						
						device.DeviceName = deviceName;
						_logDb.AddDevice(device);
					}
					else if (device.DeviceName == null || !Utility.isValueValideHexNuber(device.EUI))
					{
						device.DeviceName = device.EUI;
						device.EUI = eui.ToString();
					}
				}
				catch (Exception ex)
				{
					device = null;
					LordaDexMessageBox.Show(ex.Message + System.Environment.NewLine + ex.StackTrace, true);
					_logger.Error(ex);
				}
				return device;
			});
		}

		public static void TestLogImport()
		{
			// With an empty event list, AddLogEventListToFileAsync returns at its count check
			// without touching the database.
			AddLogEventListToFileAsync(new List<LogEvent>(), 1142029, "Demo Station 163",
				new MiWiFriend(new EUIObject(new byte[8]), new ISTransiever(null)), null).RunSynchronously();
		}

		/// <summary>
		/// Reads the first two bytes as a little-endian 16-bit value, optionally treats it as
		/// signed, and divides by 10 to the power of decimals. [0x10, 0x27] with 2 decimals gives
		/// 10000 / 100 = 100.00; fewer than two bytes throws.
		/// </summary>
		private static decimal GetFloatValueFromByteArray(byte[] val, int decimals, bool canBeNegative = false)
		{
			decimal value;
			var divisor = (int) System.Math.Pow(10, decimals);
			ushort tmp = (ushort) (val[1] << 8 | val[0]);
			if (canBeNegative)
			{
				value = (UnsignedToSigned(tmp));
			}
			else
			{
				value = tmp;
			}
			return value / divisor;
		}

		private static decimal UnsignedToSigned(decimal unsigned)
		{
			var retVal = unsigned;
			// Two's-complement reinterpretation: 65526 becomes 65526 - 65536 = -10, while 0 to
			// 32767 are unchanged.
			if (unsigned > 32767)
			{
				retVal = unsigned - 65535 - 1;
			}

			return retVal;
		}

		private static void CreateThreshholdPressureNotifications(Action action)
		{
			var pressureEvents = action.Events.Where(le => le.Type == 0x00).ToList();

			Event testPressure;
			var minSupportedSwVersion = new Version(1, 6, 18, 0);
			try
			{
				if (new Version(action.SoftwareVersion) < minSupportedSwVersion)
					testPressure = null;
				else
					testPressure = action.Events.Where(le => le.SubType == 0x58).FirstOrDefault();
			}
			catch (Exception)
			{
				testPressure = null;
			}

			if (testPressure == null || pressureEvents == null)
				return;

			var thresholdPressureEvents = new List<Event>();

			// Convert.ToUInt16 rounds the decimal values to whole numbers, so all level
			// comparisons work on integer pressures.
			var pressure = Convert.ToUInt16(testPressure.Value);
			var maxPressureInAction = Convert.ToUInt16(pressureEvents.Max(x => x.Value));
			pressure = (pressure >= maxPressureInAction) ? pressure : maxPressureInAction;

			// For a reference of 200: 75 % is 150, 50 % is 100 and 35 % is 70. The hysteresis is
			// (int)1.0 = 1 and the 100 % band is (int)4.0 = 4, with each value truncated before
			// being stored as float.
			float percentile75Pressure = (int)(pressure * 0.75);
			float percentile50Pressure = (int)(pressure * 0.50);
			float percentile35Pressure = (int)(pressure * 0.35);
			float pressureHysteresis = (int)(pressure * 0.005);
			float pressureEqualHysteresis = (int)(pressure * 0.02);

			try
			{
				for (int i = 0; i < pressureEvents.Count; i++)
				{
					var currentPressure = (int)pressureEvents[i].Value;
					var prevousPressure = i > 0 ? (int)pressureEvents[i - 1].Value : 0;

					// A level is reached when the sample falls inside its band and the previous
					// one did not. The first sample compares against 0 as its predecessor. Within
					// one sample, 100 % takes precedence over 75 %, while 50 % and 35 % are
					// checked independently.
					if (PressureEqual(currentPressure, pressure, pressureEqualHysteresis) && !PressureEqual(prevousPressure, pressure, pressureEqualHysteresis))
					{
						thresholdPressureEvents.Add(new Event { Type = 999, SubType = 0x59, Value = currentPressure, Description = OptionManager.GetLogEventString("100PercentPressure"), DateTime = pressureEvents[i].DateTime, T = pressureEvents[i].T });
					}
					else if (PressureEqual(currentPressure, percentile75Pressure, pressureHysteresis) && !PressureEqual(prevousPressure, percentile75Pressure, pressureHysteresis))
					{
						thresholdPressureEvents.Add(new Event { Type = 999, SubType = 0x2D, Value = currentPressure, Description = OptionManager.GetLogEventString("75PercentPressure"), DateTime = pressureEvents[i].DateTime, T = pressureEvents[i].T });
					}
					else if ((currentPressure < percentile75Pressure - pressureHysteresis) && (prevousPressure > percentile75Pressure + pressureHysteresis))
					{
						var thresholdSincePrevious = InterpolateTimeSincePrevious(currentPressure, prevousPressure, percentile75Pressure, pressureEvents[i].T, pressureEvents[i - 1].T);
						var thresholdTime = pressureEvents[i - 1].DateTime.Value.AddSeconds(thresholdSincePrevious);
						thresholdPressureEvents.Add(new Event { Type = 999, SubType = 0x2D, Value = (decimal)percentile75Pressure, Description = OptionManager.GetLogEventString("75PercentPressure"), DateTime= thresholdTime, T = pressureEvents[i - 1].T + thresholdSincePrevious });
					}

					if (PressureEqual(currentPressure, percentile50Pressure, pressureHysteresis) && !PressureEqual(prevousPressure, percentile50Pressure, pressureHysteresis))
					{
						thresholdPressureEvents.Add(new Event { Type = 999, SubType = 0x5A, Value = currentPressure, Description = OptionManager.GetLogEventString("50PercentPressure"), DateTime = pressureEvents[i].DateTime, T = pressureEvents[i].T });
					}
					else if ((currentPressure < percentile50Pressure - pressureHysteresis) && (prevousPressure > percentile50Pressure + pressureHysteresis))
					{
						var thresholdSincePrevious = InterpolateTimeSincePrevious(currentPressure, prevousPressure, percentile50Pressure, pressureEvents[i].T, pressureEvents[i - 1].T);
						var thresholdTime = pressureEvents[i - 1].DateTime.Value.AddSeconds(thresholdSincePrevious);
						thresholdPressureEvents.Add(new Event { Type = 999, SubType = 0x5A, Value = (decimal)percentile50Pressure, Description = OptionManager.GetLogEventString("50PercentPressure"), DateTime = thresholdTime, T = pressureEvents[i - 1].T + thresholdSincePrevious });
					}

					if (PressureEqual(currentPressure, percentile35Pressure, pressureHysteresis) && !PressureEqual(prevousPressure, percentile35Pressure, pressureHysteresis))
					{
						thresholdPressureEvents.Add(new Event { Type = 999, SubType = 0x5B, Value = currentPressure, Description = OptionManager.GetLogEventString("35PercentPressure"), DateTime = pressureEvents[i].DateTime, T = pressureEvents[i].T });
					}
					else if ((currentPressure < percentile35Pressure - pressureHysteresis) && (prevousPressure > percentile35Pressure + pressureHysteresis))
					{
						var thresholdSincePrevious = InterpolateTimeSincePrevious(currentPressure, prevousPressure, percentile35Pressure, pressureEvents[i].T, pressureEvents[i - 1].T);
						var thresholdTime = pressureEvents[i - 1].DateTime.Value.AddSeconds(thresholdSincePrevious);
						thresholdPressureEvents.Add(new Event { Type = 999, SubType = 0x5B, Value = (decimal)percentile35Pressure, Description = OptionManager.GetLogEventString("35PercentPressure"), DateTime = thresholdTime, T = pressureEvents[i - 1].T + thresholdSincePrevious });
					}
				}
			}
			catch (Exception ex)
			{
				LordaDexMessageBox.Show(ex.Message + System.Environment.NewLine + ex.StackTrace, true);
				_logger.Error("could not calculate pressure thresshold due to following exception");
				_logger.Error(ex.Message);
			}

			foreach (var ev in thresholdPressureEvents)
			{
				action.Events.Add(ev);
			}
		}

		/// <summary>
		/// calculates the time, when int the action a pressure threshold was reached
		/// </summary>
		/// <returns>time in seconds after the previous event, when the pressure threshold was reached</returns>
		private static int InterpolateTimeSincePrevious(float currentPressure, float PreviousPressure, float thresholdPressure, int currentTimeSinceStartAction, int prevoiusTimeSinceStartAction)
		{
			// Linear interpolation between two samples. With 160 at T=10, 140 at T=30 and
			// threshold 150, the factor is 10 / 20 = 0.5, giving 0.5 * 20 = 10 seconds after the
			// previous sample; Utilities.Math.RoundOff makes it whole.
			var factor = (PreviousPressure - thresholdPressure) / (PreviousPressure - currentPressure);
			var retVal = Utilities.Math.RoundOff(prevoiusTimeSinceStartAction + factor * (currentTimeSinceStartAction - prevoiusTimeSinceStartAction) - prevoiusTimeSinceStartAction);
			return retVal;
		}

		private static bool PressureEqual(float pressure1, float pressure2, float hysteresis)
		{
			// Inclusive band: with pressure2 150 and hysteresis 1, values from 149 to 151 count as
			// equal.
			return pressure1 >= (pressure2 - hysteresis) && pressure1 <= (pressure2 + hysteresis);
		}

		private static void AddLogHeader(ref LogAction myLogAction, LogEvent le, string softwareVersion)
		{
			// extract user info and add it to the HUD name
			var characterCountPerLine = 17;
			var isNumericLastLine = false;
			try
			{
				var SoftwareVersion = new Version(softwareVersion);
				var CurrentVersion060 = new Version(1, 6, 1, 0);
				isNumericLastLine = SoftwareVersion >= CurrentVersion060;
			}
			catch (Exception ex)
			{
				_logger.Error("Software version empty or corrupt " + ex.Message);
				isNumericLastLine = false;
			}

			if (isNumericLastLine)
			{
				characterCountPerLine = 6;
			}

			var charToReadPerLIne = characterCountPerLine;
			var bufferActionFrom060Onwards = new char[17];
			var userInfo = new List<string>();
			for (var i = 0; i < 2; i++)
			{
				// The shared buffer is cleared before each line, so a short line never keeps
				// characters from the previous one.
				Array.Clear(bufferActionFrom060Onwards, 0, bufferActionFrom060Onwards.Length);
				for (var k = 0; k < 17; k++)
				{
					if (le.Data.Length <= (i * 17 + k))
					{
						break;
					}

					bufferActionFrom060Onwards[k] = (char)le.Data[(i * 17) + k];
				}

				var txt = new string(bufferActionFrom060Onwards);
				userInfo.Add(txt);
			}

			var temp = "";
			Array.Clear(bufferActionFrom060Onwards, 0, bufferActionFrom060Onwards.Length);
			// Reads one byte fewer than characterCountPerLine: 5 for the numeric form and 16 for
			// text.
			for (var i = 0; i < (charToReadPerLIne - 1); i++)
			{
				if (le.Data.Length <= (2 * 17 + i))
				{
					break;
				}

				if (isNumericLastLine)
				{
					temp += le.Data[(2 * 17) + i].ToString("00") + " ";
				}
				else
				{
					bufferActionFrom060Onwards[i] = (char)le.Data[(2 * 17) + i];
				}
			}
			if (!isNumericLastLine)
			{
				temp = new string(bufferActionFrom060Onwards);
			}

			temp = temp.TrimEnd();
			userInfo.Add(temp);
			if (userInfo.Any())
			{
				myLogAction.HudName = userInfo[0];
			}

			myLogAction.UserInfo.AddRange(userInfo);
			myLogAction.AddEvent(le);
		}
	}
}
