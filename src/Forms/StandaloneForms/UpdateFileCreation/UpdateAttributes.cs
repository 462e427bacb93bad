/*
 * Parses one device's definition element into the kinds of file an update for that device may
 * carry. Each Software child adds a name-to-hardware-type entry, while Configuration, Voice and
 * Language children only set flags. LoadXml stops at the first bad child and returns false,
 * keeping whatever it had already recorded.
 */
using System.Collections.Generic;
using System.Xml;
using NLog;

namespace CytaDor.Forms.StandaloneForms.UpdateFileCreation
{
    public class UpdateAttributes
    {
        public string DeviceName { get; private set; }
        /// <summary>
        /// Keyed by the Software element's Name attribute. The value is its HardwareType attribute,
        /// or the literal XX when that attribute is absent.
        /// </summary>
        public Dictionary<string, string> SoftwareFiles { get; set; }
        public bool ConfigurationFile { get; set; }
        public bool VoiceFile { get; set; }
        public bool LanguageFile { get; set; }

        private static Logger logger = LogManager.GetCurrentClassLogger();

        public UpdateAttributes(string name)
        {
            DeviceName = name;
            SoftwareFiles = new Dictionary<string, string>();
        }

        /** Input is device element node */
        public bool LoadXml(XmlElement updateAttributesXml)
        {
            foreach (XmlElement xmlFilesNode in updateAttributesXml.ChildNodes)
            {
                switch (xmlFilesNode.Name)
                {
                    case "Software":
                        if (xmlFilesNode.HasAttribute("Name"))
                        {
                            // A second Software child with the same Name makes Dictionary.Add
                            // throw ArgumentException, and LoadXml does not catch it.
                            SoftwareFiles.Add(xmlFilesNode.GetAttribute("Name"),
                                xmlFilesNode.HasAttribute("HardwareType") ? xmlFilesNode.GetAttribute("HardwareType") : "XX");
                        }
                        else
                        {
                            logger.Error("Software element with no name detected");
                            return false;
                        }
                        break;
                    case "Configuration":
                        ConfigurationFile = true;
                        break;
                    case "Voice":
                        VoiceFile = true;
                        break;
                    case "Language":
                        LanguageFile = true;
                        break;
                    default:
                        logger.Error("Found unknown element name:" + xmlFilesNode.Name);
                        return false;
                }    
            }
            return true;
        }
    }
}
