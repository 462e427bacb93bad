/*
 * Entity Framework context for the log database, with sets of Actions, Devices, Events and Users
 * and query helpers for each. The model links each Event to a required Action, and each Action to
 * a required Device and User, none with cascading delete. Add methods only stage changes; nothing
 * reaches the database until SaveChanges or SaveThreadSafe runs. The parameterless constructor
 * takes its connection from LogXmlHandler, and the other takes it from the caller.
 */
namespace CytaDor.DataBase
{
    using System;
    using System.Collections.Generic;
    using System.Data.Entity;
    using System.ComponentModel.DataAnnotations.Schema;
    using System.Linq;
    using System.Data.Entity.Migrations;

    public class LogEntities : DbContext
    {
        /// <summary>
        /// Value written to all three lines of the placeholder user that GetNoUser searches for and
        /// LogDb.AddNoUser creates.
        /// </summary>
        protected const string _NO_USER_LINE = "NoUser";
        public LogEntities()
            : base(LogXmlHandler.ConnectionString)
        {
        }

        public virtual DbSet<Action> Actions { get; set; }
        public virtual DbSet<Device> Devices { get; set; }
        public virtual DbSet<Event> Events { get; set; }
        public virtual DbSet<User> Users { get; set; }

        protected override void OnModelCreating(DbModelBuilder modelBuilder)
        {
            // Cascade delete is off, so the database refuses to delete an Action that still has
            // Events, or a Device or User that still has Actions, until those children are
            // removed.
            modelBuilder.Entity<Action>()
                .HasMany(e => e.Events)
                .WithRequired(e => e.Action)
                .HasForeignKey(e => e.Action_Id)
                .WillCascadeOnDelete(false);


            modelBuilder.Entity<Device>()
                .HasMany(e => e.Actions)
                .WithRequired(e => e.Device)
                .HasForeignKey(e => e.Device_Id)
                .WillCascadeOnDelete(false);

            // Value is stored as decimal(7,2): at most five digits before the point and two after,
            // i.e. up to 99999.99.
            modelBuilder.Entity<Event>()
                .Property(e => e.Value)
                .HasPrecision(7, 2);

            modelBuilder.Entity<User>()
                .HasMany(e => e.Actions)
                .WithRequired(e => e.User)
                .HasForeignKey(e => e.User_Id)
                .WillCascadeOnDelete(false);
        }

        public LogEntities(string nameOrConnectionString)
            : base(nameOrConnectionString)
        {
        }

        /// <summary>
        /// Static, so one lock is shared by every context instance in the process and serializes
        /// their saves; queries and Add calls don't take it.
        /// </summary>
        private static object _lockObj = new object();

        public int SaveThreadSafe()
        {
            lock (_lockObj)
            {
                return SaveChanges();
            }
        }

        #region event

        public List<Event> GetEventsDevice(string deviceSerial, byte eventId)
        {
            // Applies the same 999-means-SubType rule as Event.GetLogEventString; because eventId
            // is a byte, only codes 0 to 255 can be asked for.
            return Events.Where(w => w.Action.Device.SerialNr == deviceSerial && (int)eventId == ((w.Type == 999) ? w.SubType : w.Type)).ToList();
        }

        public List<Event> GetEvents(int type, DateTime dateTime)
        {
            // Events with a null DateTime never pass the date test, so events timed only by T are
            // left out; results are sorted newest first.
            return Events.Where(w => w.Type == type && w.DateTime >= dateTime).OrderByDescending(o => o.DateTime).ToList();
        }

        public List<Event> GetEvents()
        {
            return Events.ToList();
        }


        protected void AddOrUpdateEvent(Event evnt)
        {
            // AddOrUpdate matches on the primary key, so an event whose Id already exists
            // overwrites that row instead of adding a new one.
            Events.AddOrUpdate(evnt);
        }

        #endregion

        #region device

        public Device GetDeviceByEui(string eui)
        {
            return Devices.FirstOrDefault(f => f.EUI == eui);
        }

        public Device GetDeviceByEuiSerialNr(string eui, string serialNr)
        {
            return Devices.FirstOrDefault(f => f.EUI == eui && f.SerialNr == serialNr);
        }

        public Device GetDeviceBySerialNr(string serialNr)
        {
            return Devices.FirstOrDefault(f => f.SerialNr == serialNr);
        }

        public List<Device> GetDevices()
        {
            return Devices.ToList();
        }

        protected void AddOrUpdateDevice(Device device)
        {
            Devices.AddOrUpdate(device);
        }

        #endregion

        #region user

        public List<User> GetUsers(string line1, string line2, string line3)
        {
            return Users.Where(w => w.Line1 == line1 && w.Line2 == line2 && w.Line3 == line3).ToList();
        }

        public List<User> GetUsers()
        {
            return Users.ToList();
        }

        public User GetNoUser()
        {
            return Users.FirstOrDefault(f => f.Line1 == _NO_USER_LINE && f.Line2 == _NO_USER_LINE && f.Line3 == _NO_USER_LINE);
        }

        public User GetUser(string line1, string line2, string line3)
        {
            return Users.FirstOrDefault(f => f.Line1 == line1 && f.Line2 == line2 && f.Line3 == line3);
        }

        public void AddUser(User user)
        {
            Users.Add(user);
        }

        #endregion

        #region action

        public List<Action> GetActions()
        {
            return Actions.ToList();
        }

        public List<Action> GetActionsByDeviceId(int deviceId)
        {
            return Actions.Where(w => w.Device_Id == deviceId).ToList();
        }

        public Action GetAction(string serialNr, DateTime startDateTime)
        {
            // Start times must match exactly, down to the stored precision.
            return Actions.FirstOrDefault(f => f.Device.SerialNr == serialNr && f.StartDateTime.CompareTo(startDateTime) == 0);
        }

        public Action GetActionByStartDateTimeEui(DateTime startDateTime, string eui)
        {
            return Actions.FirstOrDefault(f => f.StartDateTime == startDateTime && f.Device.EUI == eui);
        }

        public void AddAction(Action action)
        {
            // Only stages the action; it is written by the next save.
            Actions.Add(action);
        }

        protected void AddOrUpdateAction(Action action)
        {
            Actions.AddOrUpdate(action);
        }

        #endregion
    }
}
