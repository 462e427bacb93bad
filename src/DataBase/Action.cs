/*
 * Entity Framework entity classes for the log database. Each Action records a start time, device
 * name and software version, links to one User and one Device through the Device_Id and User_Id
 * keys, and owns a collection of Events, while each Device owns the Actions that reference it.
 * Both classes flatten themselves into two parallel string lists whose positions line up, so entry
 * i of the names list labels entry i of the values list.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace CytaDor.DataBase
{
    public class Action
    {
        /// <summary>
        /// Starts Events as an empty set, so a newly built Action can take events before it is ever
        /// loaded from the database.
        /// </summary>
        public Action()
        {
            Events = new HashSet<Event>();
        }

        public int Id { get; set; }

        public DateTime StartDateTime { get; set; }

        [Required]
        [StringLength(4000)]
        public string DeviceName { get; set; }

        [StringLength(16)]
        public string SoftwareVersion { get; set; }

        public int Device_Id { get; set; }

        public int User_Id { get; set; }

        public virtual ICollection<Event> Events { get; set; }

        public virtual User User { get; set; }

        public virtual Device Device { get; set; }

        /// <summary>
        /// Not a database column; it formats only the time of day on a 24-hour clock, so 2:05:09 PM
        /// gives 14:05:09.
        /// </summary>
        [NotMapped]
        public string StartTime
        {
            get
            {
                return StartDateTime.ToString("HH:mm:ss");
            }
        }

        /// <summary>
        /// Values come in the same order as PropertyNamesAsStrings. StartDateTime uses the
        /// invariant culture, so the text does not change with the machine's regional settings.
        /// </summary>
        public List<string> PropertyValuesAsStrings()
        {
            var lst = new List<string>
            {
                Convert.ToString(Id),
                Convert.ToString(StartDateTime, CultureInfo.InvariantCulture),
                Convert.ToString(DeviceName),
                Convert.ToString(SoftwareVersion),
                Convert.ToString(Device_Id),
                Convert.ToString(User_Id),
            };

            return lst;
        }

        public static List<string> PropertyNamesAsStrings()
        {
            var lst = new List<string>
            {
                "Id",
                "StartDateTime",
                "DeviceName",
                "SoftwareVersion",
                "Device_Id",
                "User_Id",
            };

            return lst;
        }
    }

    public class Device
    {
        public Device()
        {
            Actions = new HashSet<Action>();
        }

        public int Id { get; set; }

        [Required]
        [StringLength(4000)]
        public string EUI { get; set; }

        [Required]
        [StringLength(4000)]
        public string SerialNr { get; set; }

        [StringLength(4000)]
        public string DeviceName { get; set; }

        public virtual ICollection<Action> Actions { get; set; }

        public List<string> PropertyValuesAsStrings()
        {
            var lst = new List<string>
            {
                Convert.ToString(Id),
                Convert.ToString(EUI),
                Convert.ToString(SerialNr),
                Convert.ToString(DeviceName),
            };

            return lst;
        }

        public static List<string> PropertyNamesAsStrings()
        {
            var lst = new List<string>
            {
                "Id",
                "EUI",
                "SerialNr",
                "DeviceName",
            };

            return lst;
        }
    }
}
