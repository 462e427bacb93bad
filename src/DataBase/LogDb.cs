/*
 * Extends LogEntities with small add and existence helpers that forward to its protected
 * AddOrUpdate methods, and keeps one shared placeholder user.
 */
using System.Linq;

namespace CytaDor.DataBase
{
    public class LogDb : LogEntities
    {
        public LogDb(string nameOrConnectionString) : base(nameOrConnectionString) { }

        public bool ExistsDeviceByEuiSerialNr(string eui, string serialNr)
        {
            return GetDeviceByEuiSerialNr(eui, serialNr) != null;
        }

        public void AddDevice(Device device)
        {
            AddOrUpdateDevice(device);
        }

        public void AddEvent(Event evnt)
        {
            AddOrUpdateEvent(evnt);
        }

        public User AddNoUser()
        {
            // Checks tracked entities first, including ones added but not yet saved, and then the
            // database. Repeated calls before SaveChanges therefore return the same placeholder
            // instead of adding duplicates. A new user is only staged until the next save.
            User noUser = Users.Local.FirstOrDefault(f => f.Line1 == _NO_USER_LINE && f.Line2 == _NO_USER_LINE && f.Line3 == _NO_USER_LINE) ?? GetNoUser();
            if (noUser == null)
            {
                noUser = new User()
                {
                    Line1 = _NO_USER_LINE,
                    Line2 = _NO_USER_LINE,
                    Line3 = _NO_USER_LINE
                };
                AddUser(noUser);
            }
            return noUser;
        }
    }
}
