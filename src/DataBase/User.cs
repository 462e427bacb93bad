/*
 * Entity for a user identified by three text lines and linked to its Actions, with CSV helpers
 * whose column orders must match. PropertyValuesAsStrings also normalizes Line3 into five
 * two-digit groups and writes the result back to the property.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Text.RegularExpressions;

namespace CytaDor.DataBase
{
    public class User
    {
        public User()
        {
            Actions = new HashSet<Action>();
        }

        public int Id { get; set; }

        [StringLength(4000)]
        public string Line1 { get; set; }

        [StringLength(4000)]
        public string Line2 { get; set; }

        [StringLength(4000)]
        public string Line3 { get; set; }

        public virtual ICollection<Action> Actions { get; set; }

        public List<string> PropertyValuesAsStrings()
        {
            var valAsStrings = new List<string>();
            valAsStrings.Add(Convert.ToString(Id));
            valAsStrings.Add(Line1);
            valAsStrings.Add(Line2);
            Regex TlemetryPinFormatMatch = new Regex("^\\d{2} \\d{2} \\d{2} \\d{2} \\d{2}$");
            // Line3 is kept as is when it is empty, equals nouser in any case, or already has five
            // two-digit groups. A five-character value becomes its character codes, e.g. "12345"
            // becomes "49 50 51 52 53". Any other text, or a code above 99 that breaks the
            // pattern, becomes empty, and the change stays on the entity.
            if (!string.IsNullOrEmpty(Line3) &&
                Line3.ToLower().Trim() != "nouser" &&
                !TlemetryPinFormatMatch.IsMatch(Line3.Trim()))
            {
                if (Line3.Length == 5)
                {
                    string PinAsTelemetryFormat = string.Empty;
                    foreach (char digit in Line3)
                    {
                        PinAsTelemetryFormat += ((int)digit).ToString("00") + " ";
                    }
                    PinAsTelemetryFormat = PinAsTelemetryFormat.Trim();
                    if(TlemetryPinFormatMatch.IsMatch(PinAsTelemetryFormat))
                    {
                        Line3 = PinAsTelemetryFormat;
                    }
                    else
                    {
                        Line3 = string.Empty;
                    }
                }
                else
                {
                    Line3 = string.Empty;
                }                
            }
            valAsStrings.Add(Line3);
             
            return valAsStrings;
        }

        public static List<string> PropertyNamesAsStrings()
        {
            return new List<string>() { "Id", "Line1", "Line2", "Line3" };
        }
    }
}
