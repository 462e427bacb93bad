/*
 * Turns an Intel-hex firmware image into an XML firmware file (BSF), and for the BAC device type
 * also packs it with a chosen DDU file into a zip package. The constructor loads MCU descriptions
 * from an embedded XML resource and fills the MCU list. "Generate File" validates the inputs and
 * opens a save dialog, and that dialog's FileOk handler starts a worker thread. The worker runs
 * createXmlFile, directly or through CreateBacPackage, and reads every control value and updates
 * progress through Invoke onto the UI thread. The shared field t stays non-null once a worker has
 * been started.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using System.Xml;

using Ionic.Zip;

using CytaDor.Utilities;

using NLog;

namespace CytaDor
{
    public partial class HexFileCreator : Form
    {
        /// <summary>
        /// Set through appendMdiParent; while it stays null, createXmlFile leaves the progress bar
        /// range unset.
        /// </summary>
        private BacMiMDIParent parentForm;
        /// <summary>
        /// Worker thread started from the save dialog; once assigned, hexFileTextBox_TextChanged
        /// stops toggling the Generate button.
        /// </summary>
        private Thread t;
        /// <summary>
        /// Loaded once in the constructor and read later on the worker thread to look up FLASH,
        /// FlashStart and DeviceId for the selected MCU.
        /// </summary>
        private XmlDocument MCUDescriptorDoc;
        private static Logger logger = LogManager.GetCurrentClassLogger();

        public HexFileCreator()
        {
            InitializeComponent();

            // Creating the control gives the form a window handle, which the Invoke calls in the
            // handlers and on the worker thread need.
            CreateControl();
            generateFileButton.Enabled = false;

            // Set up the Open File dialog box filter.
            openFileDialog1.Filter = "Hex Files (*.hex)|*.hex|All Files (*.*)|*.*";
            // Handlers are attached here rather than in the designer; saveFileDialog1_FileOk is
            // where generation actually starts.
            openFileDialog1.FileOk += openFileDialog1_FileOk;
            saveFileDialog1.FileOk += saveFileDialog1_FileOk;
            hexFileNameTextBox.TextChanged += hexFileTextBox_TextChanged;

            generateFileButton.Enabled = false;

            // The MCU combo lists the element names of the children of the first McuList element
            // in the embedded resource, in document order.
            MCUDescriptorDoc = new XmlDocument();
            string mcuDescriptorResourceName = "CytaDor.Resources.MCUDescription.xml";
            using (var stream = Assembly.GetExecutingAssembly().GetManifestResourceStream(mcuDescriptorResourceName)) {
                if (stream != null)
                {
                    MCUDescriptorDoc.Load(stream);
                    XmlNodeList matches = MCUDescriptorDoc.GetElementsByTagName("McuList");
                    if (matches.Count > 0)
                    {
                        foreach (XmlElement childNode in matches.Item(0))
                        {
                            mcuComboBox.Items.Add(childNode.Name);
                        }
                        // The first MCU is selected by default, so SelectedItem is set before any
                        // device type is chosen.
                        mcuComboBox.SelectedIndex = 0;
                    }
                    else
                    {
                        LordaDexMessageBox.Show("No MCU descriptions exists in " + mcuDescriptorResourceName, false);
                    }
                }
                else
                {
                    LordaDexMessageBox.Show(OptionManager.GetApplicationMessageString("CouldNotOpen") + " " + mcuDescriptorResourceName, false);
                }
            }
            // set the default devicneType to BAC
            deviceTypeCombo.SelectedIndex = 0;
        }

        private void invalideSwNames_Click(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Optional; without a parent form the progress bar range is never set during generation.
        /// </summary>
        public void appendMdiParent(BacMiMDIParent parent)
        {
            this.parentForm = parent;
        }

        /// <summary>
        /// Runs while the save dialog is still open, so the chosen path is read from
        /// saveFileDialog1 on the UI thread before the work moves to a new thread.
        /// </summary>
        private void saveFileDialog1_FileOk(object sender, System.ComponentModel.CancelEventArgs e)
        {
            if (deviceTypeCombo.Text == "BAC")
            {
                t = new Thread(() => CreateBacPackage(saveFileDialog1.FileName));
            }
            else
            {
                t = new Thread(() => createXmlFile(saveFileDialog1.FileName));
            }

            t.Start();
            // Called on the UI thread itself, so this Invoke runs the reset at once instead of
            // queuing it.
            Invoke((MethodInvoker)(() => { toolStripProgressBar1.Value = 0; }));
        }

        /// <summary>
        /// Writes the BSF to an intermediate relative path, zips it together with the DDU file, and
        /// then moves the BSF next to the package. If createXmlFile fails, no package is written.
        /// </summary>
        private void CreateBacPackage(string outputFilename)
        {
            // Relative file name, resolved against the current working directory, that holds the
            // BAC BSF until it is zipped and moved.
            var bacSwFilePath = "622bb1bc61067007ba170aced24a9e7d";
            if (!createXmlFile(bacSwFilePath))
            {
                return;
            }

            // Deleting first makes the zip start empty rather than adding entries to an existing
            // archive.
            if (File.Exists(outputFilename))
            {
                File.Delete(outputFilename);
            }

            using (ZipFile zip = new ZipFile(outputFilename))
            {
                // add bac sw
                var bacSw = zip.AddFile(bacSwFilePath, "");
                // An empty directory argument puts the entry at the archive root, and renaming it
                // gives a fixed name inside the package whatever the source file is called.
                bacSw.FileName = "BacSw.bsf";

                // Runs on the UI thread because it reads txtDduFileName; the worker waits for it
                // before zip.Save.
                Invoke((MethodInvoker)(() =>
                {
                    // add display sw
                    var displaySw = zip.AddFile(txtDduFileName.Text, "");
                    displaySw.FileName = "DduSw.bsf";
                }));

                zip.Save();
            }

            var pacakageFileName = Path.GetFileName(outputFilename);
            var packageDirectory = Path.GetDirectoryName(outputFilename);
            // Swaps the package extension for .bsf in the same folder, e.g. "C:\out\BAC 1_2.inm"
            // gives "C:\out\BAC 1_2.bsf".
            var bsfFilePath = packageDirectory + Path.DirectorySeparatorChar + pacakageFileName.Substring(0, pacakageFileName.LastIndexOf('.')) + ".bsf";
            // File.Move throws if the destination exists, so any earlier BSF of that name is
            // removed first; File.Delete does nothing when the file is absent.
            File.Delete(bsfFilePath);
            File.Move(bacSwFilePath, bsfFilePath);
        }

        private void openFileDialog1_FileOk(object sender, System.ComponentModel.CancelEventArgs e
                                                                                                        )
        {
            Invoke((MethodInvoker)(() => { hexFileNameTextBox.Text = ((OpenFileDialog)sender).FileName; }));
        }

        /// <summary>
        /// Enables Generate only when the hex path exists and a version is entered, and disables it
        /// when the path does not exist.
        /// </summary>
        private void hexFileTextBox_TextChanged(object sender, EventArgs e)
        {
            if (t != null)
            {
                return;
            }

            if (File.Exists(hexFileNameTextBox.Text))
            {
                if (versionNumberTextBox.Text != "")
                {
                    generateFileButton.Enabled = true;
                }
            }
            else
            {
                generateFileButton.Enabled = false;
            }
        }

        private void openFileButton_Click(object sender, EventArgs e)
        {
            openFileDialog1.ShowDialog();
        }

        /// <summary>
        /// Only prepares and shows the save dialog; the file itself is produced by
        /// saveFileDialog1_FileOk, which runs before ShowDialog returns.
        /// </summary>
        private void generateFileButton_Click(object sender, EventArgs e)
        {
            if (ValidateForm())
            {
                if (deviceTypeCombo.Text == "BAC")
                {
                    saveFileDialog1.Filter = "Lordadex package Files (*.inm)|*.inm";
                    // The version has '.' and ',' replaced, e.g. device "BAC" and version "1.2"
                    // suggest "BAC 1_2.inm".
                    saveFileDialog1.FileName = deviceTypeCombo.Text + " " + FormatVersionNumber(versionNumberTextBox.Text) + ".inm";
                }
                else
                {
                    saveFileDialog1.Filter = "BSF Files (*.bsf)|*.bsf";
                    saveFileDialog1.FileName = deviceTypeCombo.Text + " " + FormatVersionNumber(versionNumberTextBox.Text) + ".bsf";
                }

                var result = saveFileDialog1.ShowDialog();

                // The button stays disabled while the worker runs; createXmlFile enables it again
                // when it finishes or fails to parse.
                if (result != DialogResult.Cancel)
                {
                    generateFileButton.Enabled = false;
                }
            }
        }

        /// <summary>
        /// Checks every input and shows one message box for each failed check, so the user can see
        /// two messages.
        /// </summary>
        private bool ValidateForm()
        {
            bool valid = true;
            if (!ValidatePath(hexFileNameTextBox.Text, ".hex"))
            {
                valid = false;
                LordaDexMessageBox.Show("Choose a valid Hex file", false);
            }

            // The DDU file is only required when the device type is BAC, matching the panel being
            // enabled only for BAC.
            if ((deviceTypeCombo.Text == "BAC") && !ValidatePath(txtDduFileName.Text, "bsf"))
            {
                valid = false;
                LordaDexMessageBox.Show("please choose a valid ddu software Hex", false);
            }

            return valid;
        }

        /// <summary>
        /// E.g. "1.2,3" becomes "1_2_3"; other characters are kept.
        /// </summary>
        private string FormatVersionNumber(string versionNumberToFormat)
        {
            versionNumberToFormat = versionNumberToFormat.Replace('.', '_');
            versionNumberToFormat = versionNumberToFormat.Replace(',', '_');

            return versionNumberToFormat;
        }

        /// <summary>
        /// Runs on the worker thread: builds the XML in memory, wrapping every control read or UI
        /// update in Invoke. It returns false and writes nothing if the hex file does not parse to
        /// its end, and true after saving.
        /// </summary>
        private bool createXmlFile(string outputFilename)
        {
            string outputFileName = outputFilename;

            string hexFileName = "";
            Invoke((MethodInvoker)(() => { hexFileName = hexFileNameTextBox.Text; }));

            XmlDocument xmlDoc = new XmlDocument();

            XmlNode docNode = xmlDoc.CreateXmlDeclaration("1.0", "UTF-8", null);
            xmlDoc.AppendChild(docNode);

            XmlElement rootElement = xmlDoc.CreateElement("GarraTixFirmwareFile");
            Invoke((MethodInvoker)(() =>
            {
                rootElement.SetAttribute("FileVersion", versionNumberTextBox.Text);
                xmlDoc.AppendChild(rootElement);
            }));

            XmlElement deviceType = xmlDoc.CreateElement("Device");
            Invoke((MethodInvoker)(() => { deviceType.InnerText = deviceTypeCombo.Text; }));

            rootElement.AppendChild(deviceType);

            XmlElement mcuelem = xmlDoc.CreateElement("MCU");
            XmlText processorNameText = null;
            // The text node is created inside Invoke because SelectedItem must be read on the UI
            // thread.
            Invoke((MethodInvoker)(() => { processorNameText = xmlDoc.CreateTextNode((string)mcuComboBox.SelectedItem); }));
            mcuelem.AppendChild(processorNameText);

            rootElement.AppendChild(mcuelem);

            XmlNodeList selectedMcuNodeList = null;
            Invoke((MethodInvoker)(() => { selectedMcuNodeList = MCUDescriptorDoc.GetElementsByTagName((string)mcuComboBox.SelectedItem); }));
            string flashSize = null;
            string flashStart = null;
            string deviceId = null;
            // Collects FLASH, FlashStart and DeviceId from the children of the first element named
            // after the selected MCU.
            if (selectedMcuNodeList != null)
                foreach (XmlElement childNode in selectedMcuNodeList.Item(0))
                {
                    if (childNode.Name.CompareTo("FLASH") == 0)
                    {
                        flashSize = childNode.InnerText;
                    }
                    if (childNode.Name.CompareTo("FlashStart") == 0)
                    {
                        flashStart = childNode.InnerText;
                    }
                    if (childNode.Name.CompareTo("DeviceId") == 0)
                    {
                        deviceId = childNode.InnerText;
                    }
                }


            // A missing FlashStart means addresses start at 0; values are parsed as decimal.
            uint startAddress = (flashStart == null) ? 0 : uint.Parse(flashStart);
            Inhex32Parser parser = new Inhex32Parser(hexFileName, uint.Parse(flashSize), startAddress, deviceId);
            // An incomplete parse aborts before anything is written, and the button state is
            // restored from whether the hex file still exists.
            if (!parser.isParsedToEnd())
            {
                LordaDexMessageBox.Show("Choose a valid Hex file", false);
                Invoke((MethodInvoker)(() => { generateFileButton.Enabled = File.Exists(hexFileNameTextBox.Text); }));
                return false;
            }

            XmlElement programDataElement = xmlDoc.CreateElement("ProgramData");

            List<byte> programData = parser.getProgramDataList();
            List<string> configDataList = parser.getConfigDataList();
            XmlElement configDataElement = xmlDoc.CreateElement("ConfigData");
            for (int i = 0; i < configDataList.Count<string>(); i++)
            {
                XmlElement configByte = xmlDoc.CreateElement("ConfigByte");
                // Config bytes are numbered from 0x300000 and written as decimal, e.g. the first
                // two get "3145728" and "3145729".
                configByte.SetAttribute("Address", (i + 0x300000).ToString());

                XmlText configByteText = xmlDoc.CreateTextNode(configDataList[i]);
                configByte.AppendChild(configByteText);
                configDataElement.AppendChild(configByte);
            }
            rootElement.AppendChild(configDataElement);

            XmlElement crcElement = xmlDoc.CreateElement("CRC");
            // The parser's CRC is written as at least four upper-case hex digits.
            XmlText crcString = xmlDoc.CreateTextNode(String.Format("{0:X4}", parser.getCRC()));
            crcElement.AppendChild(crcString);
            programDataElement.AppendChild(crcElement);

            if (parentForm != null)
            {
                parentForm.Invoke((MethodInvoker)(() =>
                {
                }));

                Invoke((MethodInvoker)(() =>
                {
                    toolStripProgressBar1.Minimum = 0;
                    toolStripProgressBar1.Maximum = programData.Count<byte>();
                }));
            }

            bool progressUpdateFailed = false;
            // Program bytes are taken two at a time as big-endian words, and each Instruction gets
            // the byte offset plus startAddress. E.g. bytes 12 34 56 at start 0 give Address 0
            // "1234" and Address 2 "56".
            for (int i = 0; i < programData.Count<byte>();)
            {
                XmlElement eachInstuctionElement = xmlDoc.CreateElement("Instruction");
                eachInstuctionElement.SetAttribute("Address", (i + startAddress).ToString());

                XmlText instructionString;

                if ((i + 1) < programData.Count<byte>())
                {
                    instructionString = xmlDoc.CreateTextNode(string.Format("{0:X4}", (ushort)((programData[i] << 8) + programData[i + 1])));
                }
                else
                {
                    // A trailing odd byte is written on its own with two hex digits.
                    instructionString = xmlDoc.CreateTextNode(string.Format("{0:X2}", (ushort)programData[i]));

                }

                eachInstuctionElement.AppendChild(instructionString);
                programDataElement.AppendChild(eachInstuctionElement);

                if (!progressUpdateFailed)
                try
                {
                    // Each Invoke blocks the worker until the UI thread has updated the status. A
                    // failure is shown and logged once, and the loop keeps going without updates.
                    Invoke((MethodInvoker)(() =>
                    {
                        // Because Invoke is synchronous, the captured i is read before the loop
                        // advances it.
                        toolStripProgressBar1.Value = i;
                        toolStripStatusLabel1.Text = "Generating File..";
                    }));
                }
                catch (Exception e)
                {
                    progressUpdateFailed = true;
                    LordaDexMessageBox.Show(e.Message + Environment.NewLine + e.StackTrace, true);
                    logger.Error(e);
                }

                i += 2;
            }

            rootElement.AppendChild(programDataElement);

            // Saved before the status update, so the file exists even if the final UI update
            // fails.
            xmlDoc.Save(outputFileName);

            try
            {
                Invoke((MethodInvoker)(() =>
                {
                    toolStripStatusLabel1.Text = "File Completed";
                    // Re-enables Generate only if the hex path still exists.
                    generateFileButton.Enabled = File.Exists(hexFileNameTextBox.Text);
                }));
            }
            catch (Exception e)
            {
                LordaDexMessageBox.Show(e.Message + Environment.NewLine + e.StackTrace, true);
                logger.Error(e);
            }
            return true;
        }

        /// <summary>
        /// Each device type selects its MCU by name; if that name is not in the list, IndexOf gives
        /// -1 and the MCU selection is cleared.
        /// </summary>
        private void deviceTypeCombo_SelectedIndexChanged(object sender, EventArgs e)
        {
            switch (deviceTypeCombo.Text)
            {
                case "BAC":
                    mcuComboBox.SelectedIndex = mcuComboBox.Items.IndexOf("p18F87J11");
                    EnableDduPanel(true);

                    break;
                case "Display":
                    mcuComboBox.SelectedIndex = mcuComboBox.Items.IndexOf("p18F4682");
                    EnableDduPanel(false);
                    break;
                case "HUD":
                    mcuComboBox.SelectedIndex = mcuComboBox.Items.IndexOf("p18F26K20");
                    EnableDduPanel(false);
                    break;
                default:
                    {
                        mcuComboBox.Text = "";
                    }
                    break;
            }
        }


        private void EnableDduPanel(bool enable)
        {
            pnlDdu.Enabled = enable;
        }

        /// <summary>
        /// Empty text always disables Generate; otherwise the hex path must end in .hex and exist.
        /// </summary>
        private void versionNumberTextBox_TextChanged(object sender, EventArgs e)
        {
            if (versionNumberTextBox.Text == "")
            {
                generateFileButton.Enabled = false;
            }
            else
            {
                generateFileButton.Enabled = ValidatePath(hexFileNameTextBox.Text, ".hex");
            }
        }

        /// <summary>
        /// The ending is compared without regard to case, so "image.HEX" passes, and then the file
        /// must exist.
        /// </summary>
        private bool ValidatePath(string path, string fileEnding)
        {
            if (!path.EndsWith(fileEnding, StringComparison.OrdinalIgnoreCase))
            {
                return false;
            }

            if (!File.Exists(path))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Only a DDU file that passes ValidateDduSoftwareFile is copied into the text box; a
        /// rejected file leaves the previous value unchanged.
        /// </summary>
        private void btnBrowseDdu_Click(object sender, EventArgs e)
        {
            OpenFileDialog openFileDialog = new OpenFileDialog();
            openFileDialog.Filter = "CytaDor software |*.bsf";
            openFileDialog.FilterIndex = 1;
            openFileDialog.Multiselect = false;

            if (openFileDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                if (ValidateDduSoftwareFile(openFileDialog.FileName))
                {
                    txtDduFileName.Text = openFileDialog.FileName;
                    return;
                }
                else
                {
                    LordaDexMessageBox.Show("The choosen DDU software file is not a valid DDU software", false);
                }
            }
        }

        /// <summary>
        /// Accepts a file only if its name ends in ".bsf", compared with case, and its first
        /// element named Device contains exactly "Display". Read errors are shown and count as
        /// invalid.
        /// </summary>
        private bool ValidateDduSoftwareFile(string fileName)
        {
            if (!fileName.EndsWith(".bsf"))
            {
                return false;
            }

            XmlTextReader xmlReader = new XmlTextReader(fileName);
            // With no resolver, the reader does not load external resources that the file refers
            // to.
            xmlReader.XmlResolver = null;


            try
            {
                while (xmlReader.Read())
                {

                    // Only the first Device element decides the result; the rest of the file is
                    // not read.
                    if (xmlReader.Name == "Device")
                    {
                        if (xmlReader.ReadInnerXml() == "Display")
                        {
                                return true;
                        }
                        else
                        {
                            return false;
                        }
                    }
                }

            }
            catch (Exception e)
            {
                LordaDexMessageBox.Show(e.Message + Environment.NewLine + e.StackTrace, true);
                return false;
            }

            // Reached when the file has no Device element.
            return false;
        }
    }
}
