using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading;
using CytaDor.Communication.Messages;
using CytaDor.Devices;
using System.Management;
using CytaDor.Utilities;
using CytaDor.Utilities.Communication;
using CytaDor.Communication.DeviceUpdate.SpirocomDongle;
using NLog;

namespace CytaDor.Communication.LordaDexSerialPort
{
    /// <summary>
    /// Keeps the list of attached USB serial devices in step with the serial ports Windows reports,
    /// and keeps unplugged devices that may come back so they can be reconnected to their port.
    /// </summary>
    public class SerialPortHandler : IDisposable
    {
        // LORDADEX deviceattributes
        const string vendor_id = "04D8";                                  // vendor id of I.S Transceiver/NLite/NLite Pro devices found in 'Win32_SerialPort' from WMI										  
        const string product_id = "000A";                                 // product id of I.S Transceiver/NLite/NLite Pro devices found in 'Win32_SerialPort' from WMI
        
        // SPIROCOM deviceattributes
        const string vendor_id_spirocom = "0451";                         // vendor id of Spirocom Dongle found in 'Win32_SerialPort' from WMI										  
        const string product_id_spirocom = "16A6";                        // product id of Spirocom Dongle found in 'Win32_SerialPort' from WMI

        // IECB deviceattributes
        const string vendor_id_ecb = "03EB";                              // vendor id of Ecb found in 'Win32_SerialPort' from WMI										  
        const string product_id_ecb = "2310";                             // product id of Ecb found in 'Win32_SerialPort' from WMI

        // SPIROCOM BootLoader Confriguration
        const string vendor_id_spirocomdongle_bootloadermode = "FFFE";    // vendor id of Spirocom Dongle in Bootloader Mode
        const string product_id_spirocomdongle_bootloadermode = "000A";   // product id of Spirocom Dongle in Bootloader Mode

        private ObservableCollection<USBSerialDevice> _attachedUSBSerialDevices;
        public ObservableCollection<USBSerialDevice> AttachedUSBSerialDevices
        {
            get
            {
                return (this._attachedUSBSerialDevices);
            }
        }

        private Dictionary<string, USBSerialDevice> _devicesPendingReconnection;
        /// <summary>
        /// Never used in the code shown; all list changes happen without it.
        /// </summary>
        private Mutex serialPortMutex = new Mutex();
        public Thread SerialPortManagerThread;
        private bool detectionEnabled { get; set; }
        private static Logger logger = LogManager.GetCurrentClassLogger();

        public SerialPortHandler()
        {
            this._attachedUSBSerialDevices = new ObservableCollection<USBSerialDevice>();
            this._devicesPendingReconnection = new Dictionary<string, USBSerialDevice>();
        }

        public void Dispose()
        {
            // Calling Remove can raise the removed event, which may change this collection. The
            // loop runs over a copy, so the handler may remove devices from the collection.
            foreach (USBSerialDevice device in this._attachedUSBSerialDevices.ToList())
            {
                device.Remove();
                device.Dispose();
            }
            this._attachedUSBSerialDevices.Clear();
            this._attachedUSBSerialDevices = null;

            this._devicesPendingReconnection.Clear();
            this._devicesPendingReconnection = null;
        }

        /// <summary>
        /// Rescan all USB Serial ports for LordaDex and Spirocom devices 
        /// </summary>
        public void Refresh()
        {
            // Only one scan runs at a time; a call made while a scan is running is ignored, not
            // queued.
            if (SerialPortManagerThread != null && SerialPortManagerThread.IsAlive)
            {
                logger.Debug("DongleThread is not ready");
                return;
            }

            // The scan runs on its own thread, so the attached collection is changed off the UI
            // thread; collection-changed subscribers must marshal to the UI thread themselves.
            SerialPortManagerThread = new Thread(
                () =>
                {

                    string portname;
                    Dictionary<string, USBSerialDevice> addedDevicesList = new Dictionary<string, USBSerialDevice>();
                    ManagementObjectCollection serialPortsWindows = null;
                    GetSerialPortListFromWindows(ref serialPortsWindows);

                    if (serialPortsWindows != null)
                    {
                        foreach (ManagementObject managementObject in serialPortsWindows)
                        {
                            byte isDongle = CheckifDongle(
                                managementObject);                                 //check if LordaDex Dongle

                            bool matchFound = false;
                            // 0xEE from CheckifDongle means "not a known device"; such ports are
                            // skipped.
                            if (isDongle != 0xEE)
                            {
                                try
                                {
                                    portname = managementObject["DeviceID"].ToString(); //portname Eg: "COM10"

                                    if (isDongle == 0x0A)
                                    {
                                        // Spirocom Dongle is connected in Bootloader Mode
                                        logger.Debug("Spirocom Dongle connected in Bootloader Mode");
                                        // A bootloader-mode port is not added as a device. It is
                                        // handed to the known dongle that switched into bootloader
                                        // mode, and the update runs on a separate thread; the
                                        // dongle is removed once the update finishes.
                                        SpirocomDongle spirocomDongle = this._attachedUSBSerialDevices.FirstOrDefault(f => f is SpirocomDongle && (f as SpirocomDongle).BootLoaderMode) as SpirocomDongle;
                                        if (spirocomDongle != null && !UpdateSpirocomDongleSoftware.IsUpdating)
                                        {
                                            // The port name is copied to a local so the thread
                                            // does not see later changes to portname as the loop
                                            // continues.
                                            string bootloaderPortName = portname;
                                            Thread ct = new Thread(
                                               () =>
                                               {
                                                   UpdateSpirocomDongleSoftware.ExecuteBootloader(spirocomDongle, bootloaderPortName);
                                                   this.RemoveUSBSerialDevice(spirocomDongle);
                                               });
                                            ct.Start();
                                        }
                                    }
                                    else
                                    {
                                        // Check if the device already is known.  
                                        foreach (USBSerialDevice usbSerialDevice in this._attachedUSBSerialDevices)
                                        {
                                            // A device waiting for reconnection does not count as
                                            // already known, so a new port is opened and the
                                            // pending device is reattached below.
                                            if (usbSerialDevice.PortName == portname && !usbSerialDevice.PendingReconnection)
                                            {
                                                matchFound = true;
                                                addedDevicesList.Add(portname, usbSerialDevice);
                                                break;
                                            }
                                        }

                                        // If there was no match, add the device to the list of known devices. 
                                        if (matchFound)
                                            continue;

                                        USBSerialDevice device;
                                        LordaDexSerialPort port = new LordaDexSerialPort();
                                        // Every newly detected port is opened at 19200 baud,
                                        // whatever type it turns out to be.
                                        port.Create(19200);
                                        port.Open(portname);                           //Establish Serial Port communication

                                        // A pending entry for this port name takes priority over
                                        // the type code, so the same device object comes back on
                                        // Reconnect.
                                        if (this._devicesPendingReconnection.ContainsKey(portname))
                                        {
                                            device = this._devicesPendingReconnection[portname];
                                            this._devicesPendingReconnection.Remove(portname);
                                            device.Reconnect(port);
                                        }
                                        else if (isDongle == 0x00)
                                        {
                                            device = new ISTransiever(port);
                                        }
                                        else if (isDongle == 0x08)
                                        {
                                            device = new SpirocomDongle(port);
                                        }
                                        else if (isDongle == 0x05)
                                        {
                                            device = new Ecb(port);
                                        }
                                        else
                                        {
                                            device = new Dongle(port);
                                        }
                                        addedDevicesList.Add(portname, device);
                                    }
                                }
                                catch (ArgumentException)
                                {
                                    LordaDexMessageBox.Show(OptionManager.GetOptionFormString("ErrorDuplicatedCOM"), true);
                                }
                            }

                        }

                        // Known devices that no longer appear in this scan are removed; devices
                        // found that are not yet known are added. The removal runs first.
                        List<USBSerialDevice> removedDevices =
                            (from item in this._attachedUSBSerialDevices
                             where !addedDevicesList.Values.ToList().Contains(item)
                             select item).ToList();

                        List<USBSerialDevice> addedDevices =
                            (from item in addedDevicesList.Values.ToList()
                             where !this._attachedUSBSerialDevices.Contains(item)
                             select item).ToList();

                        foreach (USBSerialDevice removedDevice in removedDevices)
                        {
                            this.RemoveUSBSerialDevice(removedDevice);
                        }

                        foreach (USBSerialDevice addedDevice in addedDevices)
                        {
                            this.AddNewUSBSerialDevice(addedDevice);
                        }
                    }

                }
            );

            SerialPortManagerThread.Name = "USBSerialDeviceConnectionThread";
            SerialPortManagerThread.Start();

        }

        /// <summary>
        /// Add a new USBSerialDevice to the list of Attached SerialDevices 
        /// </summary>
        /// <param name="usbSerialDevice"></param>
        public void AddNewUSBSerialDevice(USBSerialDevice usbSerialDevice)
        {
            logger.Debug("AddNewUSBSerialDevice with deviceType " + usbSerialDevice.DeviceType);

            this._attachedUSBSerialDevices.Add(usbSerialDevice);
            usbSerialDevice.USBSerialDeviceRemovedEvent += new USBSerialDeviceEvent(this.USBSerialDeviceRemovedEventHandler);
            if (usbSerialDevice is ISTransiever)
            {
                logger.Debug("Added an ISTransiever");
                (usbSerialDevice as ISTransiever).ReadConfigData();
                (usbSerialDevice as ISTransiever).detectionEnabled = detectionEnabled;
            }

            if (usbSerialDevice is SpirocomDongle)
            {
                logger.Debug("Added a SpirocomDongle");
                (usbSerialDevice as SpirocomDongle).GetDongleInfo();
            }

            if (usbSerialDevice is Ecb)
            {
                logger.Debug("Added an Ecb");
                (usbSerialDevice as Ecb).GetDeviceInfo();
            }
            
            if (usbSerialDevice is NLight)
            {
                logger.Debug("Added a NLite");
                (usbSerialDevice as NLight).GetDeviceInfo();
            }
        }

        public void AddExistingMockSerialDevice(USBSerialDevice usbSerialDevice)
        {
            // Throws if the device is not pending reconnection; callers must only pass a device
            // that is in the pending dictionary.
            var pendingEntry = this._devicesPendingReconnection.First(kvp => kvp.Value == usbSerialDevice);
            this._devicesPendingReconnection.Remove(pendingEntry.Key);
        }

        /// <summary>
        /// Remove USBSerialDevice from the list of Attached SerialDevices 
        /// </summary>
        /// <param name="usbSerialDevice"></param>
        private void USBSerialDeviceRemovedEventHandler(USBSerialDevice usbSerialDevice)
        {
            if (this._attachedUSBSerialDevices.Contains(usbSerialDevice))
            {
                // A device marked for reconnection stays in the attached list and is kept by port
                // name, so the next scan can reattach it.
                if (usbSerialDevice.PendingReconnection)
                {
                    if (this._devicesPendingReconnection.Values.Contains(usbSerialDevice) == false)
                        this._devicesPendingReconnection.Add(usbSerialDevice.PortName, usbSerialDevice);

					if (usbSerialDevice.IsMockDevice())
                    {
                    	(usbSerialDevice as Ecb).StartReconnectionTimer(this);
                    }
                }
                else
                {
                    this._attachedUSBSerialDevices.Remove(usbSerialDevice);
                }
            }
        }

        /// <summary>
        /// Remove USBSerialDevice from the list of Attached SerialDevices 
        /// </summary>
        /// <param name="usbSerialDevice"></param>
        private void RemoveUSBSerialDevice(USBSerialDevice usbSerialDevice)
        {
            // Pending devices are never disposed here, so they stay usable for Reconnect.
            if (this._devicesPendingReconnection.Values.Contains(usbSerialDevice) == false)
            {
                bool remove = true;
                // A dongle in bootloader mode is kept, because the bootloader-mode port's arrival
                // must find it in the attached list.
                if (usbSerialDevice is SpirocomDongle && ((usbSerialDevice as SpirocomDongle).BootLoaderMode == true))
                {
                    remove = false;
                }

                if (remove)
                {
                    usbSerialDevice.Remove();
                    this.USBSerialDeviceRemovedEventHandler(usbSerialDevice);
                    usbSerialDevice.Dispose();
                }
            }
        }

        /// <summary>
        /// Query from Platform to find out if a USB device is a USB dongle
        /// </summary>
        /// <param name="obj"></param> Query result from Windows 
        /// <returns>Device kind: 0 - I.S Transceiver/NLite/NLite Pro, 8 - Spirocom Dongle,
        /// 5 - Ecb, 10 - Spirocom Dongle in Bootloader Mode, 238 - no known device</returns>
        private byte CheckifDongle(ManagementObject obj)
        {

            //obj["PNPDeviceID"] - string representation of connected USB device
            //search for "04D8" & "000A" - VendorID and ProductID of a I.S device

            string classID = obj["PNPDeviceID"].ToString();

			int totalVendorIDMatch = 0;
            // A simple count of matches: vendor and product id must each appear once in
            // PNPDeviceID, for a total of 2. Each id is matched as a plain substring anywhere in
            // the string, not as a field.
            Regex search_string = new Regex(vendor_id, RegexOptions.IgnoreCase);//vendor_id - 04D8
            totalVendorIDMatch += search_string.Matches(classID).Count;

            search_string = new Regex(product_id, RegexOptions.IgnoreCase);  //product_id - 000A
            // Because a total of 2 is also reached when one id occurs twice and the other not at
            // all, the order of these checks matters. The checks run from the first device kind
            // down to bootloader mode, and the first total of 2 wins.
            int totalProductIDMatch = totalVendorIDMatch + search_string.Matches(classID).Count;

            if (totalProductIDMatch == 2)
                return (0x00);          // Check if device is an ISTransceiver, NLite or Nlite Pro device => return 0

            int totalVendorIDMatch_spirocom = 0;
            search_string = new Regex(vendor_id_spirocom, RegexOptions.IgnoreCase);//vendor_id - 0451
            totalVendorIDMatch_spirocom += search_string.Matches(classID).Count;

            search_string = new Regex(product_id_spirocom, RegexOptions.IgnoreCase);  //product_id - 16A6
            int totalProductIDMatch_spirocom = totalVendorIDMatch_spirocom + search_string.Matches(classID).Count;

            if (totalProductIDMatch_spirocom == 2)
                return (0x08);          // Check if device is a Spirocom, Spirocom Diver, Spirocom Diver Pro device => return 8


            int totalVendorIDMatch_ecb = 0;
            search_string = new Regex(vendor_id_ecb, RegexOptions.IgnoreCase);//vendor_id - 03EB
            totalVendorIDMatch_ecb += search_string.Matches(classID).Count;

            search_string = new Regex(product_id_ecb, RegexOptions.IgnoreCase);  //product_id - 2310
            int totalProductIDMatch_ecb = totalVendorIDMatch_ecb + search_string.Matches(classID).Count;

            if (totalProductIDMatch_ecb == 2)
                return (0x05);          // Check if device is an Ecb =>  return 5


            int totalVendorIDMatch_spirocomdongle_bootloadermode = 0;
            search_string = new Regex(vendor_id_spirocomdongle_bootloadermode, RegexOptions.IgnoreCase);//vendor_id - FFFE
            totalVendorIDMatch_spirocomdongle_bootloadermode += search_string.Matches(classID).Count;

            search_string = new Regex(product_id_spirocomdongle_bootloadermode, RegexOptions.IgnoreCase);  //product_id - 000A
            // Bootloader mode uses the same product id 000A as the transceiver, with a different
            // vendor id.
            int totalProductIDMatch_spirocomdongle_bootloadermode = totalVendorIDMatch_spirocomdongle_bootloadermode + search_string.Matches(classID).Count;

            if (totalProductIDMatch_spirocomdongle_bootloadermode == 2)
                return (0x0A);          // Check if device is a Spirocom Dongle in Bootloader mode and return 10 

            return 0xEE;                // Check if device is not an LordaDex device => return 238


        }

        /// <summary>
        /// Query from Windows to get a list of all Serial Ports Currently Connected with Platform
        /// </summary>
        ///<param name="result"></param> - Query result to be returned from Windows
        private void GetSerialPortListFromWindows(ref ManagementObjectCollection result)
        {

            try
            {

                // create management scope object
                ManagementScope scope = new ManagementScope();

                // create object query
                ObjectQuery query = new ObjectQuery("Select * from Win32_SerialPort");

                // create object searcher
                ManagementObjectSearcher searcher = new ManagementObjectSearcher(scope, query);

                // get a collection of serial ports
                result = searcher.Get();
            }
            catch (Exception ex)
            {
                LordaDexMessageBox.Show(ex.ToString(), true);
                logger.Error("Exception thrown: " + ex.Message + "\n" + ex.StackTrace);
                result = null;
            }
        }

        /// <summary>
        /// Informs dongle that garraTix is closing
        /// </summary>
        public void SendGarraTixClosingToDongle()
        {
            foreach (var device in this._attachedUSBSerialDevices)
            {
                // The removed handler is detached first, so turning the device off does not queue
                // it for reconnection or change this list while it is being looped over.
                device.USBSerialDeviceRemovedEvent -= new USBSerialDeviceEvent(this.USBSerialDeviceRemovedEventHandler);
                if (device is ISTransiever)
                    (device as ISTransiever).RemoveAndTurnOff();
            }
            this._attachedUSBSerialDevices.Clear();
        }

        public void EnableDeviceDetection()
        {
            // Stored so that transceivers attached later also get the detection setting in
            // AddNewUSBSerialDevice.
            detectionEnabled = true;
            foreach (var device in _attachedUSBSerialDevices)
            {
                if (device is ISTransiever)
                    (device as ISTransiever).detectionEnabled = true;
            }
        }
    }


}
