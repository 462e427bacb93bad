/*
 * Records a run of timed events: LogAction holds a start time, a name, user info strings and a
 * list of LogEvent entries, and both AddEvent overloads append to that list, so events stay in
 * insertion order.
 */
using System.Collections.Generic;

namespace CytaDor
{
    public class LogAction
    {

        #region Properties

        public List<string> UserInfo = new List<string>();

        public System.DateTime StartTime;
        public List<LogEvent> EventList;
        public string HudName;

        #endregion
        #region Constructors

        /// <summary>
        /// StartTime is left at default(DateTime), which is DateTime.MinValue, when this
        /// constructor is used.
        /// </summary>
        public LogAction() {

            EventList = new List<LogEvent>();
        }

        public LogAction(System.DateTime startTime)
        {
            EventList = new List<LogEvent>();
            StartTime = startTime;
        }
        #endregion

        /// <summary>
        /// Used to add an event to the log.
        /// </summary>
        public void AddEvent(int eventId, System.DateTime time, byte[] data)
        {
            LogEvent newLogEvent = new LogEvent(eventId, time, data);

            EventList.Add(newLogEvent);
        }

        public void AddEvent(LogEvent newLogEvent)
        {

            EventList.Add(newLogEvent);
        }

    }

    public class LogEvent
    {

        public System.DateTime EventTime;
        public int Event;
        public byte[] Data;

        public LogEvent(int eventId, System.DateTime time, byte[] data)
        {
            this.Event = eventId;
            // Only the array reference is stored, so later changes to the caller's array show up
            // here.
            this.Data = data;
            this.EventTime = time;
        }
        /// <summary>
        /// Being private, this forces code outside the class to supply all three values.
        /// </summary>
        private LogEvent() { }
    }
}
