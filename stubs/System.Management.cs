// Stands in for System.Management (WMI), which Mono does not implement (it throws NotImplementedException).
// Only the query "Select * from Win32_SerialPort" is answered: it lists this machine's serial ports from
// Linux sysfs (/sys/class/tty/ttyUSB*, ttyACM*, ttyS* that have a device behind them). Each port has
// DeviceID = its device file ("/dev/ttyACM0") and PNPDeviceID = "USB\VID_xxxx&PID_xxxx\<tty name>" when
// sysfs gives the USB vendor and product ids (upper-case hex, as Windows writes them), else
// "SERIAL\<tty name>".
using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;

namespace System.Management
{
    public class ManagementScope
    {
    }

    public class ObjectQuery
    {
        public ObjectQuery(string queryString)
        {
            QueryString = queryString;
        }

        public string QueryString { get; }
    }

    public class ManagementObject
    {
        private readonly Dictionary<string, object> _properties;

        internal ManagementObject(Dictionary<string, object> properties)
        {
            _properties = properties;
        }

        /// <summary>
        /// The value of a property; throws KeyNotFoundException for a property the object lacks.
        /// </summary>
        public object this[string propertyName] => _properties[propertyName];
    }

    public class ManagementObjectCollection : IEnumerable
    {
        private readonly List<ManagementObject> _objects;

        internal ManagementObjectCollection(List<ManagementObject> objects)
        {
            _objects = objects;
        }

        public IEnumerator GetEnumerator()
        {
            return _objects.GetEnumerator();
        }
    }

    public class ManagementObjectSearcher
    {
        /// <summary>
        /// Serial ports of stand-in devices that have no tty: DeviceID (the port name) → PNPDeviceID.
        /// They are listed after this machine's ports.
        /// </summary>
        public static readonly ConcurrentDictionary<string, string> ExtraSerialPorts = new ConcurrentDictionary<string, string>();

        private const string TtyClass = "/sys/class/tty";
        private readonly ObjectQuery _query;

        public ManagementObjectSearcher(ManagementScope scope, ObjectQuery query)
        {
            _query = query;
        }

        public ManagementObjectCollection Get()
        {
            if (!_query.QueryString.Trim().EndsWith("from Win32_SerialPort", StringComparison.OrdinalIgnoreCase))
            { throw new NotSupportedException("Only Win32_SerialPort can be queried here: " + _query.QueryString); }

            var ports = new List<ManagementObject>();
            string[] ttys = Directory.Exists(TtyClass) ? Directory.GetFileSystemEntries(TtyClass) : new string[0];
            foreach (string tty in ttys.OrderBy(t => t, StringComparer.Ordinal))
            {
                string name = Path.GetFileName(tty);
                if (!(name.StartsWith("ttyUSB") || name.StartsWith("ttyACM") || name.StartsWith("ttyS"))
                    || !Directory.Exists(tty + "/device"))
                { continue; }
                // A ttyS whose UART type is 0 has no port behind it.
                if (name.StartsWith("ttyS") && File.Exists(tty + "/type") && File.ReadAllText(tty + "/type").Trim() == "0")
                { continue; }
                ports.Add(SerialPort("/dev/" + name, UsbId(tty + "/device", name) ?? @"SERIAL\" + name));
            }
            foreach (KeyValuePair<string, string> extra in ExtraSerialPorts.OrderBy(e => e.Key, StringComparer.Ordinal))
            {
                ports.Add(SerialPort(extra.Key, extra.Value));
            }
            return new ManagementObjectCollection(ports);
        }

        private static ManagementObject SerialPort(string deviceId, string pnpDeviceId)
        {
            return new ManagementObject(new Dictionary<string, object>
            {
                { "DeviceID", deviceId },
                { "PNPDeviceID", pnpDeviceId },
            });
        }

        /// <summary>
        /// Walks up from the tty's device to the USB device that has idVendor and idProduct.
        /// Returns "USB\VID_xxxx&amp;PID_xxxx\ttyName", or null when the port is not on USB.
        /// </summary>
        private static string UsbId(string deviceLink, string ttyName)
        {
            string dir = RealPath(deviceLink);
            while (dir != null && dir.StartsWith("/sys/devices/"))
            {
                if (File.Exists(dir + "/idVendor") && File.Exists(dir + "/idProduct"))
                {
                    string vendor = File.ReadAllText(dir + "/idVendor").Trim().ToUpperInvariant();
                    string product = File.ReadAllText(dir + "/idProduct").Trim().ToUpperInvariant();
                    return @"USB\VID_" + vendor + "&PID_" + product + @"\" + ttyName;
                }
                dir = Path.GetDirectoryName(dir);
            }
            return null;
        }

        /// <summary>
        /// The path with every symbolic link resolved (sysfs device links are relative links).
        /// </summary>
        private static string RealPath(string path)
        {
            IntPtr resolved = realpath(path, IntPtr.Zero);
            if (resolved == IntPtr.Zero)
            { return null; }
            try
            {
                return Marshal.PtrToStringAnsi(resolved);
            }
            finally
            {
                free(resolved);
            }
        }

        [DllImport("libc")]
        private static extern IntPtr realpath(string path, IntPtr resolved);

        [DllImport("libc")]
        private static extern void free(IntPtr pointer);
    }
}
