/*
 * Moves database contents to and from the chapter file format through CsvFile. The import loads a
 * file and reads four chapters by fixed position: events, actions, devices and users. It links
 * each imported action to a matching device or user already in the database, or to the imported
 * object, and adds only actions not yet stored, together with their events, before a single save.
 * The exports read from the database and write the same four chapters in the same order. Both
 * directions drive a ProgressBar through Invoker.Gui.
 */
using System;
using CytaDor.Utilities;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Linq;
namespace CytaDor.DataBase.Csv
{
    public static class CsvFileManager
    {
        /// <summary>
        /// Imports the events to the database.
        /// </summary>
        public static string ImportDatabaseEventsFromCsv(string path, ProgressBar progress)
        {
            // Returns null on success and a localized message when the file cannot be loaded. Ids
            // read from the file are used only to link rows to one another during the import.
            List<Event> eventToMerge = new List<Event>();
            List<Action> newActions = new List<Action>();
            List<Device> newDevices = new List<Device>();
            List<User> newUsers = new List<User>();

            CsvFile file = new CsvFile();

            if (!file.Load(path))
            {
                return OptionManager.GetLogFormString("failedToLoadCsv");
            }

            // Load events into list
            foreach (var entry in file.Chapters[0].Entries)
            {
                if (file.FileVersionNumber == new Version(1, 0, 0, 0)) //version 1.0.0.0
                {
                    // Chapter positions 0 to 3 match the order that SaveEventsToCsv writes.
                    eventToMerge.Add(entry.GetEvent(file.Chapters[0].Header, false));
                }
                else
                {
                    eventToMerge.Add(entry.GetEvent(file.Chapters[0].Header, true));
                }
            }

            // Load actions into list
            foreach (var entry in file.Chapters[1].Entries)
            {
                if (file.FileVersionNumber == new Version(1, 0, 0, 0)) //version 1.0.0.0
                {
                    newActions.Add(entry.GetAction(file.Chapters[1].Header, false));
                }
                else
                {
                    newActions.Add(entry.GetAction(file.Chapters[1].Header, true));
                }
            }

            // Load devices into list
            foreach (var entry in file.Chapters[2].Entries)
            {
                newDevices.Add(entry.GetDevice(file.Chapters[2].Header));
            }

            // Load users into list
            foreach (var entry in file.Chapters[3].Entries)
            {
                newUsers.Add(entry.GetUser(file.Chapters[3].Header));
            }

            using (LogDb logDb = new LogDb(LogXmlHandler.ConnectionString))
            {
                // Automatic change detection is off during the bulk adds and is switched back on
                // just before the save at the end.
                logDb.Configuration.AutoDetectChangesEnabled = false;
                // merge devices
                foreach (var newDevice in newDevices)
                {
                    // Devices are matched by serial number. When no stored device matches, the
                    // imported device object itself is linked.
                    Device existingDevice = logDb.GetDeviceBySerialNr(newDevice.SerialNr);
                    if (existingDevice == null)
                    {
                        existingDevice = newDevice;
                    }

                    // Linking uses the Ids from the file: the device with Id 3 is set on every
                    // imported action whose Device_Id is 3.
                    foreach (var anz in (from a in newActions where a.Device_Id == newDevice.Id select a))
                    {
                        anz.Device = existingDevice;
                    }
                }

                // merge users
                foreach (var newUser in newUsers)
                {
                    // Users are matched on all three text lines together.
                    User existingUser = logDb.GetUser(newUser.Line1, newUser.Line2, newUser.Line3);
                    if (existingUser == null)
                    {
                        existingUser = newUser;
                    }

                    foreach (var anz in (from a in newActions where a.User_Id == newUser.Id select a))
                    {
                        anz.User = existingUser;
                    }
                }           

                // merge actions
                Invoker.Gui(progress, () =>
                {
                    // The bar gets one step per imported action.
                    progress.Minimum = 0;
                    progress.Maximum = newActions.Count;
                    progress.Value = 0;
                });

                foreach (var newAction in newActions)
                {
                    // An action counts as already stored when one with the same start time and
                    // device EUI exists. In that case it is skipped together with all its events.
                    Action existingAction = logDb.GetActionByStartDateTimeEui(newAction.StartDateTime, newAction.Device.EUI);
                    if (existingAction == null)
                    {
                        // no existing action, add it, don't add Id of action
                        newAction.DeviceName = String.IsNullOrEmpty(newAction.DeviceName) ? OptionManager.GetOptionFormString("NA") : newAction.DeviceName;
                        logDb.Set<Action>().Add(newAction);

                        // find events related to new action
                        foreach (var e in (from eve in eventToMerge where eve.Action_Id == newAction.Id select eve))
                        {
                            // Events are found by the action Id from the file. Their Id is reset
                            // to 0 so the database gives each one a new key.
                            e.Action = newAction;
                            e.Id = 0;
                            logDb.AddEvent(e);
                        }

                    }

                    // The bar also advances for skipped actions, so it reaches Maximum once the
                    // loop is done.
                    Invoker.Gui(progress, () =>
                    {
                        progress.Value++;
                    });
                }

                logDb.Configuration.AutoDetectChangesEnabled = true;
                // All additions are written in this one save.
                logDb.SaveThreadSafe();

                return null;
            }
        }

        /// <summary>
        /// Save one action to csv.
        /// </summary>
        public static void ExportDataBaseAction(string path, Action actionToExport, ProgressBar progress)
        {
            using (LogDb logDb = new LogDb(LogXmlHandler.ConnectionString))
            {
                // The action is read again in this context by serial number and start time, and
                // its Events, Device and User are exported as one row each.
                Action a = logDb.GetAction(actionToExport.Device.SerialNr, actionToExport.StartDateTime);
                List<Action> newActions = new List<Action> { a };
                List<Device> newDevices = new List<Device> { a.Device };
                List<User> newUsers = new List<User> { a.User };
                SaveEventsToCsv(a.Events, newActions, newDevices, newUsers, path, progress);
            }
        }

        /// <summary>
        /// Save all events to csv.
        /// </summary>
        public static void ExportDataBase(string path, ProgressBar progress)
        {
            using (LogDb logDb = new LogDb(LogXmlHandler.ConnectionString))
            {
                SaveEventsToCsv(logDb.GetEvents(), logDb.GetActions(), logDb.GetDevices(), logDb.GetUsers(), path, progress);
            }
        }

        /// <summary>
        /// Saves the passed events to csv.
        /// </summary>
        private static void SaveEventsToCsv(ICollection<Event> eventsToSave, ICollection<Action> actionsToSave, ICollection<Device> devicesToSave, ICollection<User> usersToSave, string path, ProgressBar progress)
        {
            // Chapters are added in the fixed order events, actions, devices, users, which the
            // import reads by position. Headers come from PropertyNamesAsStrings and rows from
            // PropertyValuesAsStrings. The bar's maximum is the total row count, with one step per
            // row.
            CsvFile file = new CsvFile();

            CsvChapter eventChapter = new CsvChapter();
            eventChapter.Header = new CsvFileHeader(Event.PropertyNamesAsStrings());

            CsvChapter actionChapter = new CsvChapter();
            actionChapter.Header = new CsvFileHeader(Action.PropertyNamesAsStrings());

            CsvChapter deviceChapter = new CsvChapter();
            deviceChapter.Header = new CsvFileHeader(Device.PropertyNamesAsStrings());

            CsvChapter userChapter = new CsvChapter();
            userChapter.Header = new CsvFileHeader(User.PropertyNamesAsStrings());

            Invoker.Gui(progress, () =>
            {
                progress.Maximum = eventsToSave.Count + actionsToSave.Count + devicesToSave.Count + usersToSave.Count;
                progress.Minimum = 0;
                progress.Value = 0;
            });

            foreach (Event eventToSave in eventsToSave)
            {
                eventChapter.AddEntry(new CsvFileEntry(eventToSave.PropertyValuesAsStrings()));

                Invoker.Gui(progress, () =>
                {
                    progress.Value++;
                });
            }
            file.AddChapter(eventChapter);

            foreach (Action actionToSave in actionsToSave)
            {
                actionChapter.AddEntry(new CsvFileEntry(actionToSave.PropertyValuesAsStrings()));

                Invoker.Gui(progress, () =>
                {
                    progress.Value++;
                });
            }
            file.AddChapter(actionChapter);

            foreach (Device deviceToSave in devicesToSave)
            {
                deviceChapter.AddEntry(new CsvFileEntry(deviceToSave.PropertyValuesAsStrings()));

                Invoker.Gui(progress, () =>
                {
                    progress.Value++;
                });
            }
            file.AddChapter(deviceChapter);

            foreach (User userToSave in usersToSave)
            {
                userChapter.AddEntry(new CsvFileEntry(userToSave.PropertyValuesAsStrings()));

                Invoker.Gui(progress, () =>
                {
                    progress.Value++;
                });
            }
            file.AddChapter(userChapter);

            file.Save(path);
        }
    }
}
