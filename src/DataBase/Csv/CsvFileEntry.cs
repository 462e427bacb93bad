/*
 * One data row of the chapter format, stored as a list of strings, with converters that turn the
 * row into Event, Action, Device or User objects. The converters read fields only by fixed
 * position, and the header argument goes unused, so column order in the file must match the
 * indexes used here. Each converter catches any exception, logs it and returns the partly filled
 * object: fields assigned before the failing one keep their parsed values and the rest keep
 * defaults. ToString writes the row back with the shared separator.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Globalization;
using NLog;

namespace CytaDor.DataBase.Csv
{
    internal class CsvFileEntry : List<string>
    {
        private static Logger _logger = LogManager.GetCurrentClassLogger();

        public int NumberOfValues
        {
            get { return this.Count; }
        }

        public CsvFileEntry() { }

        public CsvFileEntry(List<string> strings)
        {
            this.AddRange(strings);
        }

        public override string ToString()
        {
            // A separator inside a value is replaced by a space so the value cannot split into
            // extra columns on reading: "a;b" is written as "a b". Null values pass through
            // unchanged and String.Join writes them as empty fields.
            return String.Join(CsvFile.Seperator.ToString(), this.Select(v => v == null ? v : v.Replace(CsvFile.Seperator.ToString(), " ")).ToArray());
        }

        public Event GetEvent(CsvFileHeader header, bool invariantCulture)
        {
            Event eventToReturn = new Event();

            try
            {
                // Event columns are: 0 Id, 1 T, 2 DateTime, 3 Description, 4 Unit, 5 Type, 6
                // Value, 7 Data, 8 SubType, 9 Action_Id. The date in column 2 is parsed last.
                eventToReturn.Id = Convert.ToInt32(this[0]);
                eventToReturn.T = Convert.ToInt32(this[1]);
                eventToReturn.Description = String.IsNullOrEmpty(this[3]) ? null : this[3].Trim();
                eventToReturn.Unit = String.IsNullOrEmpty(this[4]) ? null : this[4].Trim();
                // An empty type field becomes 998.
                eventToReturn.Type = String.IsNullOrEmpty(this[5]) ? 998 : Convert.ToInt32(this[5]);
                // Commas are turned into points before an invariant parse, so "1,5" and "1.5" both
                // give 1.5. An empty field gives 0.
                eventToReturn.Value = string.IsNullOrEmpty(this[6]) ? 0 : Convert.ToDecimal(this[6].Replace(",", "."), CultureInfo.InvariantCulture);
                eventToReturn.Data = String.IsNullOrEmpty(this[7]) ? null : this[7].Trim();
                eventToReturn.SubType = String.IsNullOrEmpty(this[8]) ? (int?)null : Convert.ToInt32(this[8]);
                eventToReturn.Action_Id = Convert.ToInt32(this[9]);

                if (invariantCulture)
                    eventToReturn.DateTime = String.IsNullOrEmpty(this[2]) ? (DateTime?)null : DateTime.Parse(this[2], CultureInfo.InvariantCulture);
                else
                    eventToReturn.DateTime = String.IsNullOrEmpty(this[2]) ? (DateTime?)null : DateTime.Parse(this[2]);
            }
            catch (Exception ex)
            {
                _logger.Error("GetEvent error: " + ex.Message);
                Console.WriteLine(ex.Message);
            }

            return eventToReturn;
        }

        public Action GetAction(CsvFileHeader header, bool invariantCulture)
        {
            Action actionToReturn = new Action();
            
            try
            {
                // Action columns are: 0 Id, 1 StartDateTime, 2 DeviceName, 3 SoftwareVersion, 4
                // Device_Id, 5 User_Id. An empty start field becomes DateTime.MinValue.
                actionToReturn.Id = Convert.ToInt32(this[0]);
                actionToReturn.DeviceName = String.IsNullOrEmpty(this[2]) ? "" : this[2].Trim();
                actionToReturn.SoftwareVersion = String.IsNullOrEmpty(this[3]) ? "" : this[3].Trim();
                actionToReturn.Device_Id = Convert.ToInt32(this[4]);
                actionToReturn.User_Id = Convert.ToInt32(this[5]);

                if (invariantCulture)
                    actionToReturn.StartDateTime = String.IsNullOrEmpty(this[1]) ? DateTime.MinValue : DateTime.Parse(this[1], CultureInfo.InvariantCulture);
                else
                    actionToReturn.StartDateTime = String.IsNullOrEmpty(this[1]) ? DateTime.MinValue : DateTime.Parse(this[1]);
            }
            catch (Exception ex)
            {
                _logger.Error("GetAction error: " + ex.Message);
                Console.Write(ex.Message);
            }

            return actionToReturn;
        }

        public Device GetDevice(CsvFileHeader header)
        {
            Device deviceToReturn = new Device();

            try
            {
                // Device columns are 0 Id, 1 EUI, 2 SerialNr, 3 DeviceName. Empty text fields
                // become "" instead of null.
                deviceToReturn.Id = Convert.ToInt32(this[0]);
                deviceToReturn.EUI = String.IsNullOrEmpty(this[1]) ? "" : this[1].Trim();
                deviceToReturn.SerialNr = String.IsNullOrEmpty(this[2]) ? "" : this[2].Trim();
                deviceToReturn.DeviceName = String.IsNullOrEmpty(this[3]) ? "" : this[3].Trim();
            }
            catch (Exception ex)
            {
                _logger.Error("GetDevice error: " + ex.Message);
                Console.Write(ex.Message);
            }

            return deviceToReturn;
        }

        public User GetUser(CsvFileHeader header)
        {
            User userToReturn = new User();

            try
            {
                // User columns are 0 Id followed by three text lines. Empty lines become "".
                userToReturn.Id = Convert.ToInt32(this[0]);
                userToReturn.Line1 = String.IsNullOrEmpty(this[1]) ? "" : this[1].Trim();
                userToReturn.Line2 = String.IsNullOrEmpty(this[2]) ? "" : this[2].Trim();
                userToReturn.Line3 = String.IsNullOrEmpty(this[3]) ? "" : this[3].Trim();
            }
            catch (Exception ex)
            {
                _logger.Error("GetUser error: " + ex.Message);
                Console.Write(ex.Message);
            }

            return userToReturn;
        }
    }
}
