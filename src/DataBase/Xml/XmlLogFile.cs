/*
 * Reads the XML log file whose path comes from OptionManager and lists the devices in it.
 * LoadXmlLogFile returns null when the file is missing or can't be loaded, after showing and
 * logging the error. In that case GetAllDevicesFromLogFile returns an empty list.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using System.IO;
using NLog;
using CytaDor.Utilities;

namespace CytaDor.DataBase.Xml
{
    public static class XmlLogFile
    {
        public static XmlDocument LoadXmlLogFile(Logger logger)
        {
            XmlDocument xmlLog;
            string logFilePath = OptionManager.GetLogFilePath();

            if (!File.Exists(logFilePath))
                return null;

            try
            {
                xmlLog = new XmlDocument();
                // With no resolver set, external DTDs and entities referenced by the file are not
                // fetched.
                xmlLog.XmlResolver = null;
                xmlLog.Load(logFilePath);
            }
            catch (Exception ex)
            {
                LordaDexMessageBox.Show(ex.Message + Environment.NewLine + ex.StackTrace, true);
                logger.Error(ex);
                return null;
            }

            return xmlLog;
        }

        public static List<Device> GetAllDevicesFromLogFile(Logger logger)
        {
            List<Device> deviceList = new List<Device>();
            XmlDocument xmlLog = LoadXmlLogFile(logger);
            if (xmlLog == null)
                return deviceList;

            // Finds Device elements at any depth and copies only their serialNr and EUI attributes
            // into new, unsaved Device objects.
            XmlNodeList deviceNodes = xmlLog.SelectNodes("//Device");
            foreach (XmlNode deviceNode in deviceNodes)
            {
                Device device = new Device();
                device.SerialNr = deviceNode.Attributes["serialNr"].InnerText;
                device.EUI = deviceNode.Attributes["EUI"].InnerText;
                deviceList.Add(device);
            }
            xmlLog = null;
            return deviceList;
        }
    }
}
