/*
 * Builds an update package as a zip archive on a background thread. CreateZipFile first writes an
 * info.xml manifest that describes the chosen files. It then puts that manifest and each chosen
 * file at the archive root, and deletes the manifest once the archive is saved. Both builders read
 * the file choices from the user control in the same order: software, then configuration, voice
 * and language. ProcessStep and ProcessFinished are raised on the worker thread, so subscribers
 * must marshal to the UI themselves.
 */
using System;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using System.Xml;
using CytaDor.Forms.GuiElements;
using CytaDor.Utilities;
using CytaDor.Utilities.Communication.Srec;
using Ionic.Zip;
using NLog;

namespace CytaDor.Forms.StandaloneForms.UpdateFileCreation
{
    public class UpdateFileCreator
    {
        private IUpdateFileCreationUserControl _userControl;
        private Thread _workerThread;
        private string _deviceType;

        private static Logger logger = LogManager.GetCurrentClassLogger();
        /// <summary>
        /// Raised with a message and a step number: 1 while the manifest is written, then 2 upward
        /// as files are added.
        /// </summary>
        public event OnFileCreationStep ProcessStep;
        public event OnFileCreationFinished ProcessFinished;

        public UpdateFileCreator(string deviceType, IUpdateFileCreationUserControl userControl)
        {
            _deviceType = deviceType;
            if (userControl != null)
            {
                _userControl = userControl;
            }
            else
            {
                throw new ArgumentException("User control argument cannot be null");
            }
        }

        public void StartFileCreation(string outputFileName)
        {
            _workerThread = null;
            // Each call starts a fresh worker thread and drops the reference to any earlier one.
            // Nothing here waits for or blocks a run already in progress.
            _workerThread = new Thread(() => { this.CreateZipFile(outputFileName);  });
            _workerThread.Start();
        }

        private void CreateZipFile(string outputFileName)
        {
            // This is a relative name, so the manifest is written to and zipped from the process's
            // current working directory.
            string outputXmlFileName = "info.xml";

            if(ProcessStep != null) ProcessStep(this, OptionManager.GetOptionFormString("UpdateCreationFormCreatingXML"),1);
            // If the manifest cannot be written, the run ends with the failure status and no
            // archive is touched.
            if (!CreateXMLFile(outputXmlFileName))
            {
                InvokeProcessFinished(OptionManager.GetOptionFormString("UpdateCreationFormFileCreationFailed"));
                return;
            }

            if (ProcessStep != null) ProcessStep(this, "Addding files to zip...", 2);
            
            try
            {
                // Any existing archive at the target is removed first, so the output holds only
                // this run's entries.
                if (File.Exists(outputFileName)) File.Delete(outputFileName);
                
                using (ZipFile zip = new ZipFile(outputFileName))
                {
                    // Add the file to the Zip archive root folder.
                    zip.AddFile(outputXmlFileName);
                    // Step numbering continues from 2 and is post-incremented. With two software
                    // files and a voice file, the steps reported are 1, 2, 2, 3, 4.
                    int currentStep = 2;
                    foreach (SrecConfigurationData softwareUpdateInfo in _userControl.GetSoftwareUpdateInfo())
                    {
                        // AddFile would keep the source path in the entry name. Renaming the entry
                        // to the bare file name puts it at the archive root, matching the FileName
                        // written into the manifest.
                        zip.AddFile(softwareUpdateInfo.FileName).FileName = Path.GetFileName(softwareUpdateInfo.FileName);
                        if (ProcessStep != null) ProcessStep(this, OptionManager.GetOptionFormString("UpdateCreationFormAddingFile"), currentStep++);
                    }
                    // An empty string from the user control means that kind of file was not
                    // chosen, so it gets neither an entry nor a step.
                    if (_userControl.GetConfigurationUpdateInfo() != "")
                    {
                        zip.AddFile(_userControl.GetConfigurationUpdateInfo()).FileName = Path.GetFileName(_userControl.GetConfigurationUpdateInfo());
                        if (ProcessStep != null) ProcessStep(this, OptionManager.GetOptionFormString("UpdateCreationFormAddingFile"), currentStep++);
                    }
                    if (_userControl.GetVoiceUpdateInfo() != "")
                    {
                        zip.AddFile(_userControl.GetVoiceUpdateInfo()).FileName = Path.GetFileName(_userControl.GetVoiceUpdateInfo());
                        if (ProcessStep != null) ProcessStep(this, OptionManager.GetOptionFormString("UpdateCreationFormAddingFile"), currentStep++);
                    }
                    if (_userControl.GetLanguageUpdateInfo() != "")
                    {
                        zip.AddFile(_userControl.GetLanguageUpdateInfo()).FileName = Path.GetFileName(_userControl.GetLanguageUpdateInfo());
                        if (ProcessStep != null) ProcessStep(this, OptionManager.GetOptionFormString("UpdateCreationFormAddingFile"), currentStep++);
                    }
                    zip.Save();
                    // The temporary manifest is removed only after Save succeeds. ProcessFinished
                    // is then raised before the ZipFile is disposed.
                    File.Delete(outputXmlFileName);
                    InvokeProcessFinished(OptionManager.GetOptionFormString("UpdateCreationFormFileCompleted"));
                }
            }
            catch (Exception e)
            {
                logger.Error(e);
                InvokeProcessFinished(OptionManager.GetOptionFormString("UpdateCreationFormFileCreationFailed"));
            }
        }
        
        /// <summary>
        /// Writes the manifest: an UpdateFile root with FileVersion and HardwareType attributes,
        /// then one Software element per software file holding its file name and header fields.
        /// Optional Configuration, Voice and Language elements follow, each holding a FileName.
        /// Returns false after logging on any exception.
        /// </summary>
        private bool CreateXMLFile(string outputXmlFileName)
        {
            try
            {
                if (File.Exists(outputXmlFileName))
                {
                    File.Delete(outputXmlFileName);
                }

                // Create header elements
                XmlDocument xmlDoc = new XmlDocument();
                XmlNode docNode = xmlDoc.CreateXmlDeclaration("1.0", "UTF-8", null);
                xmlDoc.AppendChild(docNode);

                XmlElement rootNode = xmlDoc.CreateElement("UpdateFile");
                rootNode.SetAttribute("FileVersion", "0.1.0");
                rootNode.SetAttribute("HardwareType", _deviceType);
                xmlDoc.AppendChild(rootNode);

                // Create software sections
                foreach (SrecConfigurationData softwareUpdateInfo in _userControl.GetSoftwareUpdateInfo())
                {
                    XmlElement softwareElement = xmlDoc.CreateElement("Software");
                    CreateXmlChild(xmlDoc, softwareElement, "FileName", 
                        Path.GetFileName(softwareUpdateInfo.FileName));
                    // Each version part is zero-padded to two decimal digits, so 1, 2 and 15 give
                    // 01.02.15.
                    CreateXmlChild(xmlDoc, softwareElement, "Version", 
                        softwareUpdateInfo.SoftwareVersionMajor.ToString("D2") + "." + softwareUpdateInfo.SoftwareVersionMinor.ToString("D2") + "." + softwareUpdateInfo.SoftwareVersionDevelopment.ToString("D2"));
                    // The header fields are written as two-digit uppercase hex, so a value of 10
                    // becomes 0A.
                    CreateXmlChild(xmlDoc, softwareElement, "HeaderVersion",
                        softwareUpdateInfo.HeaderVersion.ToString("X2"));
                    CreateXmlChild(xmlDoc, softwareElement, "HardwareType",
                        softwareUpdateInfo.HardwareType.ToString("X2"));
                    CreateXmlChild(xmlDoc, softwareElement, "HardwareRevisionCompatibility",
                        softwareUpdateInfo.HardwareRevisionCompatibilityMajor.ToString("X2"));
                    rootNode.AppendChild(softwareElement);
                }

                // Create configuration section if required
                if (_userControl.GetConfigurationUpdateInfo() != "")
                {
                    XmlElement configurationElement = CreateXmlChild(xmlDoc, rootNode, "Configuration", null);
                    CreateXmlChild(xmlDoc, configurationElement, "FileName", 
                        Path.GetFileName(_userControl.GetConfigurationUpdateInfo()));
                }

                // Create voice section if required
                if (_userControl.GetVoiceUpdateInfo() != "")
                {
                    XmlElement voiceElement = CreateXmlChild(xmlDoc, rootNode, "Voice", null);
                    CreateXmlChild(xmlDoc, voiceElement, "FileName", 
                        Path.GetFileName(_userControl.GetVoiceUpdateInfo()));
                }

                // create language section if required
                if (_userControl.GetLanguageUpdateInfo() != "")
                {
                    XmlElement languageElement = CreateXmlChild(xmlDoc, rootNode, "Language", null);
                    CreateXmlChild(xmlDoc, languageElement, "FileName", 
                        Path.GetFileName(_userControl.GetLanguageUpdateInfo()));
                }

                xmlDoc.Save(outputXmlFileName);
            }
            catch (Exception exception)
            {
                logger.Error(exception);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Creates childName under parent and adds a text node only when value is non-null. It
        /// returns the new element so callers can nest children under it, as the Configuration,
        /// Voice and Language sections do.
        /// </summary>
        private XmlElement CreateXmlChild(XmlDocument xmlDoc, XmlElement parent, string childName, string value)
        {
            XmlElement xmlChild = xmlDoc.CreateElement(childName);
            if (value != null)
            {
                XmlText xmlText = xmlDoc.CreateTextNode(value);
                xmlChild.AppendChild(xmlText);
            }
            parent.AppendChild(xmlChild);
            return xmlChild;
        }

        private void InvokeProcessFinished(string statusString)
        {
            if (ProcessFinished != null) ProcessFinished(this, statusString);
        }
    }
}
