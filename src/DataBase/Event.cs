/*
 * Holds one logged device event row, mapped by Entity Framework, and turns its raw fields into
 * display values. Its time comes from its own DateTime or, when that is null, from the owning
 * Action's StartDateTime plus T seconds. Time, TimeString, TimeMSString, DateTimeValue and
 * TooltipDescription all build on that choice. Value and Data are read as pressure, temperature or
 * consumption depending on which unit property a caller asks for. GetLogEventString maps the type
 * code, or SubType when Type is 999, to localized text from OptionManager, and some codes depend
 * on the Action's SoftwareVersion. PropertyValuesAsStrings and PropertyNamesAsStrings give
 * matching CSV columns.
 */
using CytaDor.Utilities;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Globalization;

namespace CytaDor.DataBase
{
    /// <summary>
    /// Entity mapped to the Events set in LogEntities; each instance belongs to one Action through
    /// Action_Id.
    /// </summary>
    public class Event
    {
        public int Id { get; set; }
        /// <summary>
        /// Offset in seconds from Action.StartDateTime, used by Time and DateTimeValue only when
        /// DateTime is null.
        /// </summary>
        public int T { get; set; }
        public DateTime? DateTime { get; set; }
        [StringLength(4000)]
        public string Description { get; set; }
        [StringLength(4000)]
        public string Unit { get; set; }
        /// <summary>
        /// Event code read by GetLogEventString; the value 999 makes SubType the code instead.
        /// </summary>
        public Nullable<int> Type { get; set; }
        [Column(TypeName = "decimal")]
        public decimal? Value { get; set; }
        [StringLength(4000)]
        public string Data { get; set; }
        public Nullable<int> SubType { get; set; }

        /// <summary>
        /// Foreign key to Action, required by the model in LogEntities, so every stored event has
        /// an Action.
        /// </summary>
        public int Action_Id { get; set; }

        /// <summary>
        /// Time and DateTimeValue dereference this whenever DateTime is null, and GetLogEventString
        /// reads its SoftwareVersion.
        /// </summary>
        public virtual Action Action { get; set; }

        /// <summary>
        /// One logger shared by all Event instances; only the error path of case 38 writes to it.
        /// </summary>
        private static NLog.Logger _logger = NLog.LogManager.GetCurrentClassLogger();

        /// <summary>
        /// Value is read as milliseconds here, and a null Value counts as 0; e.g.
        /// DateTime 10:00:05 and Value 250 give 10:00:05.250.
        /// </summary>
        public TimeSpan Time
        {
            get
            {
                if (DateTime.HasValue)
                {
                    return DateTime.Value.TimeOfDay.Add(new TimeSpan(0, 0, 0, 0, (int)Value.GetValueOrDefault()));
                }
                // Without DateTime, the Action's start time is the base, plus T seconds and Value
                // milliseconds; e.g. start 08:00:00, T 90 and Value null give 08:01:30.
                return Action.StartDateTime.TimeOfDay.Add(new TimeSpan(0, 0, 0, T, (int)Value.GetValueOrDefault()));
            }
        }

        public string TimeMSString
        {
            get
            {
                // The default TimeSpan format keeps the fraction, e.g. 10:00:05.2500000.
                return Time.ToString();
            }
        }

        public string TimeString
        {
            get
            {
                // The custom format drops the fraction, so 10:00:05.250 becomes 10:00:05.
                return Time.ToString(@"hh\:mm\:ss");
            }
        }

        public string TooltipDescription
        {
            get
            {
                // Puts the full date and time, formatted with the current culture, in front of the
                // text from GetLogEventString.
                return DateTimeValue.ToString() + " - " + GetLogEventString();
            }
        }


        /// <summary>
        /// Unlike Time, this keeps the date and ignores Value; e.g. an Action starting at 23:59:30
        /// with T 60 gives the next day at 00:00:30.
        /// </summary>
        public DateTime DateTimeValue
        {
            get
            {
                if (DateTime.HasValue)
                {
                    return DateTime.Value;
                }
                return Action.StartDateTime.AddSeconds(T);
            }
        }

        #region Pressure

        public decimal? PressureInBar
        {
            get
            {
                return Value;
            }
        }

        public decimal? PressureInPsi
        {
            get
            {
                // Bar to psi; a null Value stays null, and 2 bar gives 29.0075476.
                return Value * 14.5037738M;
            }
        }

        #endregion

        #region Consumption

        public float ConsumptionInBar
        {
            get
            {
                float valueInBar;
                // Data is parsed with the invariant culture, so the decimal mark is a dot; null or
                // unparseable text yields 0. For example, "2.5" gives 2.5 and "abc" gives 0.
                if (!float.TryParse(Data, NumberStyles.Any, CultureInfo.InvariantCulture, out valueInBar))
                {
                    valueInBar = 0;
                }
                return valueInBar;
            }
        }

        public float ConsumptionInPsi
        {
            get
            {
                float valueInPsi;
                if (!float.TryParse(Data, NumberStyles.Any, CultureInfo.InvariantCulture, out valueInPsi))
                {
                    valueInPsi = 0;
                }
                else
                {
                    // Only a parsed value is converted, so the failure case stays 0; e.g. "2"
                    // gives 29.007548.
                    valueInPsi = valueInPsi * 14.503774f;
                }
                return valueInPsi;
            }
        }

        #endregion


        #region Temperature

        public decimal? TemperatureInC
        {
            get
            {
                return Value;
            }
        }

        public decimal? TemperatureInF
        {
            get
            {
                int offset = 32;
                // Celsius to Fahrenheit as C × 1.8 + 32; a null Value gives null through both
                // lifted operations, and 20 gives 68.
                decimal? cTemp = Value * 1.8M;
                decimal fFarenheit = Convert.ToDecimal(offset);
                return cTemp + fFarenheit;
            }
        }

        #endregion

        #region CSV

        /// <summary>
        /// Column order must match PropertyNamesAsStrings. DateTime and Value use the invariant
        /// culture, so the text doesn't change with the machine's settings, e.g. 12.5 and never
        /// 12,5. When either of them is null, its entry is null rather than text.
        /// </summary>
        public List<string> PropertyValuesAsStrings()
        {
            return new List<string>()
            {
                Convert.ToString(Id),
                Convert.ToString(T),
                DateTime?.ToString(CultureInfo.InvariantCulture),
                Convert.ToString(Description),
                Convert.ToString(Unit),
                Convert.ToString(Type),
                Value?.ToString(CultureInfo.InvariantCulture),
                Convert.ToString(Data),
                Convert.ToString(SubType),
                Convert.ToString(Action_Id)
            };
        }

        /// <summary>
        /// Header row for the CSV; it must keep the same order as PropertyValuesAsStrings, which
        /// builds one data row per event.
        /// </summary>
        public static List<string> PropertyNamesAsStrings()
        {
            return new List<string>()
            {
                "id",
                "T",
                "DateTime",
                "Description",
                "Unit",
                "Type",
                "Value",
                "Data",
                "SubType",
                "Action_Id"
            };
        }

        #endregion



        /// <summary>
        /// Builds a readable description from the event code, mostly by looking up keys through
        /// OptionManager.GetLogEventString. Some branches read Data or the Action's software
        /// version, a few return fixed or empty text, and codes without a mapping end in the
        /// default branch.
        /// </summary>
        public string GetLogEventString()
        {
            var eTAPForNewMountingVersion = new Version("2.10.0.0");
            var versionForET1AsHud = new Version("1.6.18.0");
            Version correctVersion = null;
            // A missing Action, a null SoftwareVersion or text that Version can't parse all leave
            // correctVersion null. That sends cases 52 to 55 to the Description fallback.
            if (Action != null)
            {
                try
                {
                    correctVersion = new Version(Action.SoftwareVersion);
                }
                catch (Exception)
                {
                    correctVersion = null;
                }
            }
            // This initial value is what case 52 returns when none of its inner branches assigns a
            // result.
            string result = "";
            // Type 999 makes SubType the code, the same rule GetEventsDevice in LogEntities uses;
            // a null code matches no case and goes to default.
            switch (Type == 999 ? SubType : Type)
            {
                case 3:
                case 9:
                case 12:
                case 16:
                case 28:
                case 33:
                case 34:
                case 35:
                case 36:
                case 37:
                case 42:
                case 43:
                case 44:
                case 62:
                case 63:
                case 80:
                case 81:
                case 82:
                case 83:
                case 84:
                case 85:
                case 98:
                case 99:
                case 100:
                case 101:
                case 102:
                case 103:
                case 104:
                case 105:
                case 106:
                case 107:
                case 108:
                case 109:
                case 110:
                case 111:
                case 112:
                case 113:
                case 114:
                case 115:
                case 116:
                case 117:
                case 118:
                case 119:
                case 120:
                case 121:
                case 122:
                case 123:
                case 124:
                case 125:
                case 126:
                case 127:
                case 128:
                case 129:
                case 130:
                case 131:
                case 132:
                case 133:
                case 134:
                case 135:
                case 136:
                case 137:
                case 138:
                case 139:
                case 140:
                case 141:
                case 142:
                case 143:
                case 144:
                case 145:
                case 146:
                case 147:
                case 148:
                case 149:
                case 150:
                case 151:
                case 152:
                case 153:
                case 154:
                case 155:
                case 156:
                case 157:
                case 158:
                case 159:
                case 160:
                case 161:
                case 162:
                case 163:
                case 164:
                    // All of these codes are shown with the unknown-event text, just like codes
                    // that have no case at all.
                    goto default;
                case 72:
                case 73:
                    result = OptionManager.GetLogEventString("hudLinked");
                    break;
                case 74:
                    result = OptionManager.GetLogEventString("hudLinkRemoved");
                    break;
                case 65:
                    result = OptionManager.GetLogEventString("LowVolumeMode");
                    break;
                case 41:
                    result = OptionManager.GetLogEventString("OsSurveillanceReset");
                    break;
                case 19:
                    result = OptionManager.GetLogEventString("ExternalEvacuationAlarm");
                    break;
                case 7:
                    result = OptionManager.GetLogEventString("InternalEvacuationAlarm");
                    break;
                case 92:
                    result = OptionManager.GetLogEventString("InternalWithdrawAlarm");
                    break;
                case 6:
                    result = OptionManager.GetLogEventString("LowAirWarning");
                    break;
                case 20:
                    result = OptionManager.GetLogEventString("NoMovementAlarm");
                    break;
                case 21:
                    result = OptionManager.GetLogEventString("PanicAlarm");
                    break;
                case 17:
                    result = OptionManager.GetLogEventString("AlarmReset");
                    break;
                case 18:
                    result = OptionManager.GetLogEventString("TemperatureAlarm");
                    break;
                // Codes 66 and 22 share one key and differ only in the number appended after it.
                case 66:
                    result = OptionManager.GetLogEventString("BatteryLevel") + " 2";
                    break;
                case 22:
                    result = OptionManager.GetLogEventString("BatteryLevel") + " 1";
                    break;
                case 5:
                    result = OptionManager.GetLogEventString("CapacityTestFailure");
                    break;
                case 4:
                    result = OptionManager.GetLogEventString("LeakageTestFailure");
                    break;
                case 2:
                    result = OptionManager.GetLogEventString("BatteryTestFailure");
                    break;
                case 1:
                    result = "";
                    break;
                case 23:
                    result = OptionManager.GetLogEventString("ADSU_PASSTestFailure");
                    break;
                case 25:
                    result = OptionManager.GetLogEventString("PanciButtonTestFailure");
                    break;
                case 24:
                    result = OptionManager.GetLogEventString("TallyTestFailure");
                    break;
                case 32:
                    result = OptionManager.GetLogEventString("EvacTestFailure");
                    break;
                case 29:
                    result = OptionManager.GetLogEventString("ExternalEvacuationAlarmAcknowledged");
                    break;
                case 27:
                    result = OptionManager.GetLogEventString("FullTestPerformed");
                    break;
                case 30:
                    result = OptionManager.GetLogEventString("LowBatteryAlarm");
                    break;
                case 13:
                    result = OptionManager.GetLogEventString("ADSU_PASSActivated");
                    break;
                case 14:
                    result = OptionManager.GetLogEventString("ADSU_PASSDeactivated");
                    break;
                case 15:
                    result = OptionManager.GetLogEventString("PreAlarm");
                    break;
                case 0:
                    result = OptionManager.GetLogEventString("Pressure");
                    break;
                case 8:
                    result = OptionManager.GetLogEventString("SettingsChanged");
                    break;
                case 26:
                    result = OptionManager.GetLogEventString("ShortTestPerformed");
                    break;
                case 10:
                    result = "";
                    break;
                case 11:
                    result = OptionManager.GetLogEventString("SystemStopped") + ".";
                    break;
                case 31:
                    result = OptionManager.GetLogEventString("Temperature");
                    break;
                case 93:
                    // Fixed English text, not looked up through OptionManager.
                    result = "Faulty Pressure Sensor";
                    break;
                case 165:
                    result = OptionManager.GetLogEventString("SystemStarted");
                    break;
                case 38:
                    try
                    {
                        int tapCh;
                        // Data holds a character code as a decimal number. For example, "65"
                        // becomes the letter A and gives TAP_REF, A and Set joined by spaces.
                        // Non-numeric or null Data falls back to ETAPValueSet.
                        if (int.TryParse(Data, out tapCh))
                        {
                            result = OptionManager.GetLogEventString("TAP_REF") + " " + Convert.ToChar(tapCh).ToString() + " " + OptionManager.GetLogEventString("Set");
                        }
                        else
                        {
                            result = OptionManager.GetLogEventString("ETAPValueSet");
                        }
                    }
                    catch (Exception ex)
                    {
                        // Any exception here is shown to the user and logged together with the
                        // Data text, and the result falls back to ETAPValueSet. One example is a
                        // number outside the char range, such as "-1", which makes Convert.ToChar
                        // throw.
                        LordaDexMessageBox.Show(ex.Message + Environment.NewLine + ex.StackTrace, true);
                        _logger.Error("the exception thrown can be one out of three things. 1) TAP_REF does not exist in the language strings. 2) Set does not exist in language strings 3) logevent does not contain data.");
                        if (Data != null && Data.Length > 0)
                        {
                            _logger.Error("logevent contains data: " + Data);
                        }
                        else
                        {
                            _logger.Error("logevent DOES NOT contain data");
                        }
                        _logger.Error(ex);
                        result = OptionManager.GetLogEventString("ETAPValueSet");
                    }
                    break;
                case 254:
                    result = OptionManager.GetLogEventString("StopEventMissing");
                    break;
                case 39:
                    // The first character of Data picks the text. Code 0 gives ETAP50WD Reached,
                    // and a letter is shown as the reference, e.g. "B" gives TAP_REF B Reached.
                    // Anything else gives TurnBack.
                    if ((Convert.ToInt16(Data[0]) == 0))
                    {
                        result = OptionManager.GetLogEventString("ETAP50WD") + " " + OptionManager.GetLogEventString("Reached");
                    }
                    else if (Char.IsLetter(Data[0]))
                    {
                        result = OptionManager.GetLogEventString("TAP_REF") + " " + Data[0].ToString() + " " + OptionManager.GetLogEventString("Reached");
                    }
                    else
                    {
                        result = OptionManager.GetLogEventString("TurnBack");
                    }
                    break;
                case 40:
                    // Same three-way test as case 39, with the Acked word and ETAPAck as the last
                    // choice.
                    if ((Convert.ToInt16(Data[0]) == 0))
                    {
                        result = OptionManager.GetLogEventString("ETAP50WD") + " " + OptionManager.GetLogEventString("Acked");
                    }
                    else if (Char.IsLetter(Data[0]))
                    {
                        result = OptionManager.GetLogEventString("TAP_REF") + " " + Data[0].ToString() + " " + OptionManager.GetLogEventString("Acked");
                    }
                    else
                    {
                        result = OptionManager.GetLogEventString("ETAPAck");
                    }
                    break;
                case 64:
                    result = "";
                    break;
                case 67:
                    result = OptionManager.GetLogEventString("TestResultAck");
                    break;
                case 68:
                    result = OptionManager.GetLogEventString("PressurizedHibernate");
                    break;
                case 69:
                    result = OptionManager.GetLogEventString("StartFromHibernate");
                    break;
                case 70:
                    result = OptionManager.GetLogEventString("TapReset");
                    break;
                case 46:
                    // No space is put between the percentage and the Reached text that follows it.
                    result = "25%" + OptionManager.GetLogEventString("Reached");
                    break;
                case 91:
                    result = "35%" + OptionManager.GetLogEventString("Reached");
                    break;
                case 90:
                    result = "50%" + OptionManager.GetLogEventString("Reached");
                    break;
                case 45:
                    result = "75%" + OptionManager.GetLogEventString("Reached");
                    break;
                case 89:
                    result = "100%" + OptionManager.GetLogEventString("Reached");
                    break;
                case 53:
                    // Without a usable version, the stored Description is shown as is, or empty
                    // text when it is null.
                    if (correctVersion == null)
                    {
                        if (Description != null)
                        {
                            result = Description;
                        }
                        else
                        {
                            result = "";
                        }
                        break;
                    }
                    if (correctVersion < versionForET1AsHud)
                    {
                        result = "";
                    }
                    else if (correctVersion < eTAPForNewMountingVersion)
                    {
                        result = "100%" + OptionManager.GetLogEventString("Reached");
                    }
                    else
                    {
                        result = "";
                    }
                    break;
                case 54:
                    if (correctVersion == null)
                    {
                        if (Description != null)
                        {
                            result = Description;
                        }
                        else
                        {
                            result = "";
                        }
                        break;
                    }
                    // Same version window as case 53, with 50% text.
                    if (correctVersion < versionForET1AsHud)
                    {
                        result = "";
                    }
                    else if (correctVersion < eTAPForNewMountingVersion)
                    {
                        result = "50%" + OptionManager.GetLogEventString("Reached");
                    }
                    else
                    {
                        result = "";
                    }
                    break;
                case 55:
                    if (correctVersion == null)
                    {
                        if (Description != null)
                        {
                            result = Description;
                        }
                        else
                        {
                            result = "";
                        }
                        break;
                    }
                    // Same version window as case 53, with 35% text.
                    if (correctVersion < versionForET1AsHud)
                    {
                        result = "";
                    }
                    else if (correctVersion < eTAPForNewMountingVersion)
                    {
                        result = "35%" + OptionManager.GetLogEventString("Reached");
                    }
                    else
                    {
                        result = "";
                    }
                    break;
                case 47:
                    result = OptionManager.GetLogEventString("HudConnected");
                    break;
                case 71:
                    result = OptionManager.GetLogEventString("HudLostConnection");
                    break;
                case 88:
                    result = OptionManager.GetLogEventString("MaxPressure");
                    break;
                case 52:
                    if (correctVersion == null)
                    {
                        if (Description != null)
                        {
                            result = Description;
                        }
                        else
                        {
                            result = "";
                        }
                        break;
                    }
                    if (correctVersion < versionForET1AsHud)
                    {
                        result = "";
                    }
                    else if (correctVersion < eTAPForNewMountingVersion)
                    {
                        result = OptionManager.GetLogEventString("MaxPressure");
                    }
                    break;
                case 79:
                    result = OptionManager.GetLogEventString("ConsuptionAdjusted");
                    break;
                case 86:
                    result = OptionManager.GetLogEventString("externalWithdrawAcked");
                    break;
                case 87:
                    result = OptionManager.GetLogEventString("externalWithdrawInitiated");
                    break;
                case 95:
                    result = OptionManager.GetLogEventString("internalWithdrawAckedFromTelemetry");
                    break;
                case 94:
                    result = OptionManager.GetLogEventString("TimeSetFromTelemetry");
                    break;
                case 96:
                    result = OptionManager.GetLogEventString("AlertRecievedFromTelemetry");
                    break;
                case 97:
                    result = OptionManager.GetLogEventString("AlertAcked");
                    break;
                case 48:
                case 49:
                case 50:
                case 51:
                case 56:
                case 57:
                case 58:
                case 59:
                case 60:
                case 61:
                    // These codes give empty text instead of the unknown-event text.
                    result = "";
                    break;
                case 75:
                case 76:
                case 77:
                case 78:
                case 997:
                    // Several codes, including 997, share the serviced text.
                    result = OptionManager.GetLogEventString("serviced");
                    break;
                default:
                    // SubType is appended even when Type was the code; a null SubType leaves only
                    // a trailing space after the UnknownEvent text.
                    result = OptionManager.GetLogEventString("UnknownEvent") + " " + SubType;
                    break;
            }
            return result;
        }
    }
}
