using System.Collections.Generic;
using System.IO;
using CytaDor.Communication.Messages;
using CytaDor.Devices;
using CytaDor.Utilities.Communication.Srec;
using NLog;

namespace CytaDor.Utilities.Communication
{
    /// <summary>
    /// A file parsed into the byte image (_memoryByteList) and configuration header that are sent
    /// to a device, and the message list that sends them.
    /// </summary>
    public abstract class ParsedData
    {
        protected static Logger logger = LogManager.GetCurrentClassLogger();
        protected List<byte> _memoryByteList = new List<byte>();

        /// <summary>
        /// Messages sent besides the data packets, counted into GetProtocolExpectedPacketCount.
        /// </summary>
        protected int _estimatedConfigurationPackages;

        public ParsedData(string fileName, int configurationAddress)
        {
            SourceFileName = Path.GetFileName(fileName);
            ConfigurationData = new SrecConfigurationData(configurationAddress);
        }

        public SrecConfigurationData ConfigurationData { get; }
        public bool CorrectFile { get; protected set; }
        public int DownloadLength { get; protected set; }
        public string FirstAddressToWrite { get; protected set; }
        public string SourceFileName { get; }

        /// <summary>
        /// The software version as the update package's info.xml writes it: major.minor.development,
        /// two digits each.
        /// </summary>
        public string VersionInXML
        {
            get
            {
                return ConfigurationData.SoftwareVersionMajor.ToString("D2") + "." + ConfigurationData.SoftwareVersionMinor.ToString("D2") + "." + ConfigurationData.SoftwareVersionDevelopment.ToString("D2");
            }
        }

        public abstract bool FillMemoryList(SrecHexParser parser);
        public abstract List<Message> CreateMessagesList(USBSerialDevice device);
        protected abstract bool ReadConfigurationLine(SrecHexFileLine hexLine);

        /// <summary>
        /// Data packets for DownloadLength bytes, each carrying msgSize - usedBytes rounded down to
        /// even, plus the estimated configuration packages.
        /// </summary>
        public int GetProtocolExpectedPacketCount(int msgSize, int usedBytes)
        {
            int payloadSize = CytaDor.Utilities.Math.RoundDownToClosestEven(msgSize - usedBytes);
            return (DownloadLength + payloadSize - 1) / payloadSize + _estimatedConfigurationPackages;
        }
    }
}
