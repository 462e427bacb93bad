/*
 * Lets the user pick the files for a device update package and checks them as they come in.
 * SetAttributes decides which file kinds are needed and lists each expected software target as a
 * yellow row. Each Browse button opens the shared dialog, and the chosen path goes to an Add
 * method: software files are parsed and matched to a row by hardware type, turning it green;
 * configuration files are parsed; voice and language files are stored as they are. After each
 * change ContentChange fires, so the owner can ask IsUpdateConfigurationComplete, GetNumberOfSteps
 * and the Get methods for the current selection.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using CytaDor.Devices;
using CytaDor.Utilities.Communication.Srec;
using System.Collections.Generic;
using CytaDor.Communication.DeviceUpdate;
using CytaDor.Forms.StandaloneForms.UpdateFileCreation;
using CytaDor.Utilities;
using NLog;

namespace CytaDor.Forms.GuiElements
{
    [ToolboxItem(true)]
    public partial class UpdateFileCreationUserControl : UserControl, IUpdateFileCreationUserControl
    {
        private static Logger logger = LogManager.GetCurrentClassLogger();
        /// <summary>
        /// One entry per software file that matched a listed target, in load order; its count is
        /// compared with the number of expected targets.
        /// </summary>
        private List<SrecConfigurationData> _softwareUpdateInfo;
        /// <summary>
        /// Selected file path, or "" when none is chosen; the voice and language fields below
        /// follow the same rule.
        /// </summary>
        private string _configurationUpdateInfo = "";
        private string _voiceUpdateInfo = "";
        private string _languageUpdateInfo = "";
        /// <summary>
        /// Raised after every file selection and after a software row is reset, whether or not the
        /// file was accepted.
        /// </summary>
        public event OnContentChange ContentChange;

        public bool CorrectFile
        {
            // True while no error is recorded; only the software and configuration Add methods set
            // ErrorMessage, so the latest of those decides.
            get { return ErrorMessage == ""; }
            private set { CorrectFile = value; }
        }

        public string ErrorMessage { get; private set; } = "";
        /// <summary>
        /// Null until SetAttributes runs, and IsUpdateConfigurationComplete reads it, so
        /// SetAttributes must come first.
        /// </summary>
        UpdateAttributes _updateAttributes;

        public UpdateFileCreationUserControl()
        {
            InitializeComponent();
            //this must be called so that inherited controls can be accessed in design mode.
            this.CreateControl();

            _softwareUpdateInfo = new List<SrecConfigurationData>();
            lstSoftwareFiles.Items.Clear();
            lstSoftwareFiles.View = View.Details;
            lstSoftwareFiles.MultiSelect = false;
            lstSoftwareFiles.MouseDoubleClick += new MouseEventHandler(lstSoftware_MouseDoubleClick);
            // Replaces the designer texts with localized strings.
            LoadStrings();
        }

        /// <summary>
        /// Resets the selections and removes every list row, so SetAttributes has to run again to
        /// show the expected targets; ErrorMessage and group visibility are left as they are.
        /// </summary>
        public void CleanControl()
        {
            _softwareUpdateInfo.Clear();
            _configurationUpdateInfo = "";
            _voiceUpdateInfo = "";
            _languageUpdateInfo = "";
            txtConfigurationFile.Text = "";
            txtSoftwareFile.Text = "";
            txtVoiceFile.Text = "";
            txtLanguageFile.Text = "";
            lstSoftwareFiles.Items.Clear();
        }

        public void SetAttributes(UpdateAttributes updateAttributes)
        {
            _updateAttributes = updateAttributes;
            // Each entry becomes a pending row; these are appended to the rows already in the
            // list.
            if (updateAttributes.SoftwareFiles.Count > 0)
            {
                grpSoftwareUpdate.Show();
                foreach (var elem in updateAttributes.SoftwareFiles)
                {
                    // Columns are Target, FileName, Version and TargetDevice; the row Name holds
                    // the hardware type text so AddSoftwareUpdateInfo can find the row. Yellow
                    // marks a target still waiting for a file.
                    var item = new ListViewItem(new[] { elem.Key, "" ,"",elem.Value});
                    item.Name = elem.Value;
                    item.BackColor = System.Drawing.Color.Yellow;
                    lstSoftwareFiles.Items.Add(item);
                }
            }
            else
            {
                grpSoftwareUpdate.Hide();
            }
            if (updateAttributes.ConfigurationFile)
            {
                grpConfigurationUpdate.Show();
            }
            else
            {
                grpConfigurationUpdate.Hide();
            }
            if (updateAttributes.VoiceFile)
            {
                grpVoiceUpdate.Show();
            }
            else
            {
                grpVoiceUpdate.Hide();
            }
            if (updateAttributes.LanguageFile)
            {
                grpLanguageUpdate.Show();
            }
            else
            {
                grpLanguageUpdate.Hide();
            }
        }

        public List<SrecConfigurationData> GetSoftwareUpdateInfo()
        {
            return _softwareUpdateInfo;
        }

        public string GetConfigurationUpdateInfo()
        {
            return _configurationUpdateInfo;
        }
        public string GetVoiceUpdateInfo()
        {
            return _voiceUpdateInfo;
        }

        public string GetLanguageUpdateInfo()
        {
            return _languageUpdateInfo;
        }

        public bool IsUpdateConfigurationComplete()
        {
            var correctFile = true;

            // Incomplete if any expected software target lacks a file, any required file kind has
            // no path, or the last check left an error. Example: two expected software targets
            // with one loaded gives 1 != 2, so false.
            if (_softwareUpdateInfo.Count != _updateAttributes.SoftwareFiles.Count ||
                (_updateAttributes.ConfigurationFile && _configurationUpdateInfo == "") ||
                (_updateAttributes.VoiceFile && _voiceUpdateInfo == "") ||
                (_updateAttributes.LanguageFile && _languageUpdateInfo == "") ||
                (CorrectFile == false))
            {
                correctFile = false;
            }
            return correctFile;
        }

        public int GetNumberOfSteps()
        {
            // Example: two software files, a configuration and a language file but no voice file
            // gives 2 + 1 + 1 + 0 + 1 = 5.
            return (GetSoftwareUpdateInfo().Count +
                (GetConfigurationUpdateInfo() != "" ? 1 : 0) +
                (GetLanguageUpdateInfo() != "" ? 1 : 0) +
                (GetVoiceUpdateInfo() != "" ? 1 : 0) + 1); //1 is for the reset
        }

        private void AddSoftwareUpdateInfo(string fileName)
        {
            // Two parsing stages: the raw S-record file must parse, then its memory data must
            // yield a configuration record read at Ecb.ConfigurationAddress.
            var srecHexParser = new SrecHexParser();
            srecHexParser.LoadFile(fileName);

            if (srecHexParser.CorrectFile)
            {
                var dataParser = new SrecSoftwareParsedData(fileName, Ecb.ConfigurationAddress);
                dataParser.FillMemoryList(srecHexParser);

                if (dataParser.CorrectFile)
                {
                    dataParser.ConfigurationData.FileName = fileName;
                    // The text box is cleared even on success; loaded software files appear only
                    // in the list.
                    txtSoftwareFile.Text = "";
                    //now look if the configuration item data was already verified.
                    //If it was, replace it. If not, error
                    bool replaced = false;
                    foreach (ListViewItem item in lstSoftwareFiles.Items)
                    {
                        // Rows are matched by hardware type as two uppercase hex digits, so type
                        // 10 looks for a row named "0A".
                        if (item.Name == dataParser.ConfigurationData.HardwareType.ToString("X2"))
                        {
                            // The green row keeps the old Target text and is appended at the end
                            // of the list, not put back where the yellow row was.
                            var newItem = new ListViewItem(new[] { item.SubItems[0].Text,
                                dataParser.SourceFileName,dataParser.VersionInXML,dataParser.ConfigurationData.HardwareType.ToString("X2")});
                            item.Remove();
                            newItem.BackColor = System.Drawing.Color.LightGreen;
                            lstSoftwareFiles.Items.Add(newItem);
                            _softwareUpdateInfo.Add(dataParser.ConfigurationData);
                            replaced = true;
                            break;
                        }
                    }
                    if (replaced)
                    {
                        ErrorMessage = "";
                    }
                    else
                    {
                        // A parsed file whose hardware type matches no listed target is refused
                        // and not added to _softwareUpdateInfo.
                        ErrorMessage = OptionManager.GetOptionFormString("UpdateCreationFormNotExpectedSoftware");
                        logger.Error(ErrorMessage);
                    }

                }
                else
                {
                    ErrorMessage = OptionManager.GetOptionFormString("MissingConfigurationRecord");
                    logger.Error(ErrorMessage);
                    txtSoftwareFile.Text = "";
                }
            }
            else
            {
                ErrorMessage = OptionManager.GetOptionFormString("ParsingSoftwareFileError");
                logger.Error(ErrorMessage);
                txtSoftwareFile.Text = "";
            }
            ContentChange?.Invoke(this);
        }

        private void AddConfigurationUpdateInfo(string fileName)
        {
            // The constructor gets the path, and LoadFile then parses the same path.
            var dataParser = new ConfigurationData(fileName, null);
            dataParser.LoadFile(fileName);
            if (dataParser.CorrectFile)
            {
                _configurationUpdateInfo = fileName;
                txtConfigurationFile.Text = fileName;
                ErrorMessage = "";
            }
            else
            {
                // On failure only the text box is cleared; a path accepted earlier stays in
                // _configurationUpdateInfo, but the error keeps CorrectFile false.
                ErrorMessage = dataParser.ErrorMessage;
                logger.Error("Error parsing the configuration messages");
                txtConfigurationFile.Text = "";
            }
            ContentChange?.Invoke(this);
        }

        private void AddVoiceUpdateInfo(string fileName)
        {
            // No content check is done for voice files, and ErrorMessage is left unchanged.
            _voiceUpdateInfo = fileName;
            txtVoiceFile.Text = fileName;
            ContentChange?.Invoke(this);
        }

        private void AddLanguageUpdateInfo(string fileName)
        {
            // Stored as chosen, with no parsing, like voice files.
            _languageUpdateInfo = fileName;
            txtLanguageFile.Text = fileName;
            ContentChange?.Invoke(this);
        }

        public void LoadStrings()
        {
            lblSoftwareFile.Text = OptionManager.GetOptionFormString("SoftwareFiles");
            lblConfigurationFile.Text = OptionManager.GetOptionFormString("ConfigurationFile");
            lblVoiceFile.Text = OptionManager.GetOptionFormString("VoiceFile");
            lblLanguageFile.Text = OptionManager.GetOptionFormString("LanguageFile");
            btnBrowseConfiguration.Text = OptionManager.GetOptionFormString("Browse");
            btnBrowseSoftware.Text = OptionManager.GetOptionFormString("Browse");
            btnBrowseLanguage.Text = OptionManager.GetOptionFormString("Browse");
            btnBrowseVoice.Text = OptionManager.GetOptionFormString("Browse");
            // Column indexes follow the designer order: Target, FileName, Version, TargetDevice.
            lstSoftwareFiles.Columns[0].Text= OptionManager.GetOptionFormString("Target");
            lstSoftwareFiles.Columns[1].Text= OptionManager.GetOptionFormString("FileName");
            lstSoftwareFiles.Columns[2].Text= OptionManager.GetOptionFormString("Version");
            lstSoftwareFiles.Columns[3].Text= OptionManager.GetOptionFormString("HardwareType");
        }

        #region Button Event Handlers
        private void btnBrowseSoftware_Click(object sender, EventArgs e)
        {
            diagOpenFile.Filter = "Srec Files (*.srec)|*.srec|All Files (*.*)|*.*";
            // All four Browse buttons share one dialog, so each one subscribes its own FileOk
            // handler only while the modal dialog is open. Otherwise an earlier handler would also
            // run for later picks.
            diagOpenFile.FileOk += diagOpenSoftwareFile_FileOk;
            diagOpenFile.ShowDialog();
            // Removing a handler that the FileOk handler already removed does nothing, so both
            // removals are harmless.
            diagOpenFile.FileOk -= diagOpenSoftwareFile_FileOk;
        }

        private void diagOpenSoftwareFile_FileOk(object sender, CancelEventArgs e)
        {
            OpenFileDialog tmp = (OpenFileDialog)sender;
            AddSoftwareUpdateInfo(tmp.FileName);
            // FileOk fires only when the user confirms a file; on cancel the removal after
            // ShowDialog does the cleanup.
            diagOpenFile.FileOk -= diagOpenSoftwareFile_FileOk;

        }

        private void btnBrowseConfiguration_Click(object sender, EventArgs e)
        {
            diagOpenFile.Filter = "Configuration Files (*.inmsp)|*.inmsp|All Files (*.*)|*.*";
            diagOpenFile.FileOk += diagOpenConfigurationFile_FileOk;
            diagOpenFile.ShowDialog();
            diagOpenFile.FileOk -= diagOpenConfigurationFile_FileOk;
        }

        private void diagOpenConfigurationFile_FileOk(object sender, CancelEventArgs e)
        {
            OpenFileDialog tmp = (OpenFileDialog)sender;
            AddConfigurationUpdateInfo(tmp.FileName);
            diagOpenFile.FileOk -= diagOpenConfigurationFile_FileOk;
        }

        private void btnBrowseVoice_Click(object sender, EventArgs e)
        {
            diagOpenFile.Filter = "Voice Files (*.voi)|*.voi|All Files (*.*)|*.*";
            diagOpenFile.FileOk += diagOpenVoiceFile_FileOk;
            diagOpenFile.ShowDialog();
            diagOpenFile.FileOk -= diagOpenVoiceFile_FileOk;
        }
        private void diagOpenVoiceFile_FileOk(object sender, CancelEventArgs e)
        {
            OpenFileDialog tmp = (OpenFileDialog)sender;
            AddVoiceUpdateInfo(tmp.FileName);
            diagOpenFile.FileOk -= diagOpenVoiceFile_FileOk;
        }

        private void btnBrowseLanguage_Click(object sender, EventArgs e)
        {
            diagOpenFile.Filter = "Language Files (*.lang)|*.lang|All Files (*.*)|*.*";
            diagOpenFile.FileOk += diagOpenLanguageFile_FileOk;
            diagOpenFile.ShowDialog();
            diagOpenFile.FileOk -= diagOpenLanguageFile_FileOk;
        }
        private void diagOpenLanguageFile_FileOk(object sender, CancelEventArgs e)
        {
            OpenFileDialog tmp = (OpenFileDialog)sender;
            AddLanguageUpdateInfo(tmp.FileName);
            diagOpenFile.FileOk -= diagOpenLanguageFile_FileOk;
        }
        private void lstSoftware_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            var selItems = lstSoftwareFiles.SelectedIndices;
            if (selItems.Count > 0)
            {
                int index = selItems[0];
                // Only a loaded (green) row can be reset; double-clicking a yellow row does
                // nothing.
                if (lstSoftwareFiles.Items[index].BackColor == System.Drawing.Color.LightGreen)
                {
                    // The pending row is rebuilt from the Target and hardware type columns, and
                    // its Name is restored so a later load can match it again.
                    var newItem = new ListViewItem(new[] { lstSoftwareFiles.Items[index].SubItems[0].Text, "", "", lstSoftwareFiles.Items[index].SubItems[3].Text });
                    newItem.Name = lstSoftwareFiles.Items[index].SubItems[3].Text;
                    newItem.BackColor = System.Drawing.Color.Yellow;
                    lstSoftwareFiles.Items[index].Remove();
                    lstSoftwareFiles.Items.Add(newItem);
                    foreach (var elem in _softwareUpdateInfo)
                    {
                        // Removes the first loaded entry with the same hardware type; the break
                        // ends the loop right after the removal, before the enumeration would go
                        // on over the changed list.
                        if (elem.HardwareType.ToString("X2") == newItem.SubItems[3].Text)
                        {
                            _softwareUpdateInfo.Remove(elem);
                            break;
                        }
                    }
                    ContentChange?.Invoke(this);
                }
            }
            else
            {
                // MultiSelect is off, so at most one index can be selected; with none selected the
                // user gets a message.
                lstSoftwareFiles.SelectedItems.Clear();
                
                LordaDexMessageBox.Show("No Item is selected", false);
            }
        }
        #endregion
    }
}
