/*
 * Turns log calls into LogItem records and hands them to whoever subscribes to BTLog.OnPrint. Each
 * public entry point picks a LogLevel and funnels into print, which stamps the current time and
 * raises the event on the caller's thread. NLogEntry translates NLog-style level names through
 * LogLevelStrings, and Colors gives a display color for each level.
 */
using System;
using System.Collections.Generic;
using System.Drawing;

namespace CytaDor.Utilities
{
    static class BTLog
    {
        public static event Logevent OnPrint;

        public static void Verbose(string VerboseText, string title = null, Utilities.LogLevel msgType = LogLevel.verbose)
        {
            print(VerboseText, title, msgType);
        }

        public static void NLogEntry(string text, string title, string colorLevel, string level)
        {
            // An empty colorLevel falls back to level, and either name must be a key of
            // LogLevelStrings or the lookup throws KeyNotFoundException. An empty title becomes
            // null.
            if (colorLevel == "") 
                print(text, title == "" ? null : title, Utilities.BTLog.LogLevelStrings[level]);
            else
                print(text, title == "" ? null : title, Utilities.BTLog.LogLevelStrings[colorLevel]);
        }

        public static void Error(string ErrorText, string title = null)
        {
            print(ErrorText, title, LogLevel.error);
        }

        public static void Info(string InfoText, string title = null)
        {
            print(InfoText, title, LogLevel.Info);
        }

        public static void Warning(string WarningText, string title = null)
        {
            print(WarningText, title, LogLevel.Warning);
        }

        public static void Debug(string DebugText, string title = null)
        {
            print(DebugText, title, LogLevel.error);
        }

        public static void print(string text, string title, LogLevel level)
        {

            // Without a subscriber the item is never built, so logging costs little when nothing
            // listens.
            if (OnPrint != null)
            {
                Utilities.LogItem listItem = new Utilities.LogItem();
                listItem.level = level;
                listItem.text = text;
                listItem.title = title;
                listItem.time = DateTime.Now;
                OnPrint(listItem);
            }

        }

        /// <summary>
        /// Every LogLevel produced by the name table below has a color here.
        /// </summary>
        public static System.Collections.Generic.Dictionary<LogLevel, Color> Colors = new System.Collections.Generic.Dictionary<LogLevel, Color>()
        {
            {LogLevel.error,System.Drawing.Color.Red},
            {LogLevel.Warning,System.Drawing.Color.Goldenrod},
            {LogLevel.Debug,System.Drawing.Color.DarkOrange},
            {LogLevel.Info,System.Drawing.Color.Blue},
            {LogLevel.verbose,System.Drawing.Color.Coral},
            {LogLevel.RadioRx,System.Drawing.Color.LimeGreen},
            {LogLevel.RadioTx,System.Drawing.Color.Black},
            {LogLevel.Developer, System.Drawing.Color.HotPink}

        };

        /// <summary>
        /// Several names share a level: "Error" and "Fatal" both give error, and "Trace" gives
        /// verbose.
        /// </summary>
        public static System.Collections.Generic.Dictionary<string, LogLevel> LogLevelStrings = new System.Collections.Generic.Dictionary<string, LogLevel>()
        {
            {"Debug", LogLevel.Debug},
            {"Error", LogLevel.error},
            {"Info", LogLevel.Info},
            {"Warn", LogLevel.Warning},
            {"Fatal", LogLevel.error},
            {"Trace", LogLevel.verbose},
            {"RadioRx", LogLevel.RadioRx},
            {"RadioTx", LogLevel.RadioTx},
            {"Developer", LogLevel.Developer}
        };

    }

    public class LogItem
    {
        public LogLevel level { get; set; }
        public string text { get; set; }
        public string title { get; set; }
        public DateTime time { get; set; }
    }



}
