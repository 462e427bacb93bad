using System.Collections.Generic;
using System.IO;
using System.Xml.Linq;
using CytaDor.Communication.MessageListSender;
using CytaDor.Communication.Messages;
using CytaDor.Devices;
using CytaDor.Utilities.Communication.Srec;
using Ionic.Zip;

namespace CytaDor.Communication.DeviceUpdate
{
    /// <summary>
    /// Updates an ECB from an update package (.zip, see Updater.LoadZipFile) or a single .srec
    /// file. Each software file becomes a NorbelorSoftwareUpdater step and the .inmsp
    /// configuration a NorbelorListDataSender step. Steps run one after the other; after the last
    /// software step the ECB is rebooted, so that it runs the new software, and the next step
    /// starts when it has reconnected.
    /// </summary>
    public class EcbUpdater : Updater
    {
        private Ecb _ecb;

        public EcbUpdater(Ecb ecb)
            : base(ecb)
        {
            _ecb = ecb;
        }

        public override void Detach()
        {
            DeviceToUpdate.DeviceReconnectedEvent -= HandleDeviceReconnected;
            base.Detach();
        }

        protected override bool AddSoftwareStep(ZipFile zip, XElement softwareXML)
        {
            string fileName = (string)softwareXML.Element("FileName");
            SrecHexParser parser = new SrecHexParser();
            if (fileName != null && zip.ContainsEntry(fileName))
            {
                using (Stream stream = zip[fileName].OpenReader())
                {
                    parser.LoadFile(stream);
                }
                return AddSoftwareStep(parser, fileName);
            }

            ErrorMessage = OptionManager.GetOptionFormString("MissingSoftwareFile") + ": " + fileName;
            logger.Error(ErrorMessage);
            CorrectFile = false;
            return false;
        }

        protected override bool AddSoftwareStep(string fileName)
        {
            SrecHexParser parser = new SrecHexParser();
            parser.LoadFile(fileName);
            CorrectFile = AddSoftwareStep(parser, fileName);
            return CorrectFile;
        }

        protected override bool AddConfigurationStep(ZipFile zip, XElement configurationXML)
        {
            string fileName = (string)configurationXML.Element("FileName");
            if (fileName == null || !zip.ContainsEntry(fileName))
            {
                ErrorMessage = OptionManager.GetOptionFormString("MissingConfigurationFile") + ": " + fileName;
                logger.Error(ErrorMessage);
                CorrectFile = false;
                return false;
            }

            ConfigurationData configurationData = new ConfigurationData(fileName, _ecb);
            using (Stream stream = zip[fileName].OpenReader())
            {
                configurationData.LoadFile(stream);
            }
            if (!configurationData.CorrectFile)
            {
                ErrorMessage = configurationData.ErrorMessage;
                CorrectFile = false;
                return false;
            }

            NorbelorListDataSender sender = new NorbelorListDataSender(_ecb, configurationData.Messages,
                OptionManager.GetOptionFormString("FailedLoadConfiguration"), OptionManager.GetOptionFormString("SuccesfullConfigurationLoading"),
                OptionManager.GetOptionFormString("ConfigNotSupported"));
            _updateSteps.Add(new UpdateStep(sender, UpdateStepType.ConfigurationUpdate, configurationData.Messages.Count, configurationData.SourceFileName));
            return true;
        }

        /// <summary>
        /// Moves on to the next step, or, after the last software step, reboots the ECB and waits
        /// for it to reconnect first.
        /// </summary>
        protected override void update_MsgListSendSuccess_CurrentSender(object sender, int remainingMessagesToSend, string sucessString)
        {
            // Set before the base call, which reports the wait in its step success event.
            _waitingForReconnection = _updateSteps[_stepCounter].StepType == UpdateStepType.SoftwareUpdate &&
                (_stepCounter + 1 == _updateSteps.Count || _updateSteps[_stepCounter + 1].StepType != UpdateStepType.SoftwareUpdate);
            base.update_MsgListSendSuccess_CurrentSender(sender, remainingMessagesToSend, sucessString);

            if (_waitingForReconnection)
            {
                DeviceToUpdate.DeviceReconnectedEvent += HandleDeviceReconnected;
                _ecb.RebootDevice();
            }
            else if (Updating)
            {
                ConfigureNextStep();
            }
        }

        private void HandleDeviceReconnected(Device device)
        {
            DeviceToUpdate.DeviceReconnectedEvent -= HandleDeviceReconnected;
            // StopUpdate clears the flag, so a cancelled update does not go on.
            if (_waitingForReconnection && Updating)
            {
                _waitingForReconnection = false;
                ConfigureNextStep();
            }
        }

        /// <summary>
        /// Adds the software step for a parsed .srec file; on a bad file it sets ErrorMessage,
        /// clears CorrectFile and returns false.
        /// </summary>
        private bool AddSoftwareStep(SrecHexParser parser, string fileName)
        {
            SrecSoftwareParsedData parsedData = new SrecSoftwareParsedData(fileName, Ecb.ConfigurationAddress);
            if (!parser.CorrectFile)
            {
                ErrorMessage = OptionManager.GetOptionFormString("ParsingSrecFileError") + " " + fileName;
            }
            else if (!parsedData.FillMemoryList(parser))
            {
                ErrorMessage = OptionManager.GetOptionFormString("MissingConfigurationRecord") + " " + fileName;
            }
            else
            {
                List<Message> messages = parsedData.CreateMessagesList(_ecb);
                NorbelorSoftwareUpdater sender = new NorbelorSoftwareUpdater(_ecb, messages,
                    OptionManager.GetOptionFormString("SoftwareUploadFailed"), OptionManager.GetOptionFormString("SoftwareUploadComplete"));
                _updateSteps.Add(new UpdateStep(sender, UpdateStepType.SoftwareUpdate, messages.Count, parsedData.SourceFileName,
                    parsedData.VersionInXML, parsedData.ConfigurationData.HardwareType.ToString("X2")));
                return true;
            }

            logger.Error(ErrorMessage);
            CorrectFile = false;
            return false;
        }
    }
}
