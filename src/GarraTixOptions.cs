/*
 * Shows and edits the application options: the log database folder and name, the log level,
 * language, region, and which device fields the unit tree shows. The constructor reads the current
 * values from OptionManager, GarraTixSettings and NLogHelper into the controls, then localizes
 * their texts. The Ok and Apply buttons share one click handler: it checks the folder and file
 * name, saves every setting, reinitializes the log database and logging, and has the MDI parent
 * reapply options; only Ok closes the form. Import starts a threaded import and keeps the parent's
 * log book menu disabled until the completion event arrives.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.Globalization;
using System.Resources;
using CytaDor.Utilities;
using NLog;
using NLog.Extensions;

namespace CytaDor
{
    public partial class GarraTixOptions : Form
    {
        private static Logger logger = NLog.LogManager.GetCurrentClassLogger();
        /// <summary>
        /// Set only when an import starts; LogeventDone1 uses it, so that handler depends on
        /// importButton_Click having run first.
        /// </summary>
        private BacMiMDIParent importParent;

        public GarraTixOptions()
        {
            InitializeComponent();
            CreateControl();
            logFolderTextBox.Text = OptionManager.GetLogDatabaseDirectory();
            // Fills the name list from the folder now in the text box and preselects the entry
            // that matches the current database name.
            populateLogFileList(logFolderTextBox.Text);
            populateViewCheckboxes();

            // Both combos get one entry per culture in the same order. The language combo holds
            // display-name strings and the region combo holds CultureInfo objects, which is why
            // the save casts them differently.
            foreach (CultureInfo c in OptionManager.SupportedCultures)
            {
                comboLanguageSelect.Items.Add(c.DisplayName);
                cmbRegion.Items.Add(c);
            }

            CultureInfo culture = OptionManager.GetLanguage();
            // Matches by display name text; if nothing matches, SelectedIndex stays -1 and a null
            // language is passed on at save time.
            for (int i = 0; i < comboLanguageSelect.Items.Count; i++)
            {
                if (culture.DisplayName.CompareTo(comboLanguageSelect.Items[i].ToString()) == 0)
                {
                    comboLanguageSelect.SelectedIndex = i;
                    break;
                }
            }

            cmbRegion.DisplayMember = "DisplayName";

            // Contains compares CultureInfo values with Equals; a stored region that is not in the
            // supported list falls back to the current language's culture.
            if (cmbRegion.Items.Contains(GarraTixSettings.Default.Region))
            {
                cmbRegion.SelectedItem = GarraTixSettings.Default.Region;
            }
            else
            {
                cmbRegion.SelectedItem = OptionManager.GetLanguage();
            }

            // The items are LogRuleResource objects whose displayName is empty until loadStrings
            // fills it, so loadStrings must run after they are added.
            logLevelComboBox.DisplayMember = "displayName";
            logLevelComboBox.ValueMember = "name";
            foreach (var rule in NLogHelper.rulesResourceName)
            {
                logLevelComboBox.Items.Add(rule.Value);
            }

            // The rule is selected only if it equals one of the values just added; otherwise the
            // combo has no selection.
            logLevelComboBox.SelectedItem = NLogHelper.selectedRule;

            loadStrings();

            AcceptButton = buttonOptionsOk;
            CancelButton = buttonOptionsCancel;
        }

        private void populateViewCheckboxes()
        {
            checkBoxEUIview.Checked = OptionManager.GetEUIViewSettings();
            checkBoxViewSerialNumber.Checked = OptionManager.GetSerialNumberViewSettings();
            checkBoxDeviceName.Checked = OptionManager.GetDeviceNameViewSettings();
        }

        /// <summary>
        /// Runs at construction and again after each save, so a newly chosen language shows at once
        /// in this open form.
        /// </summary>
        private void loadStrings()
        {
            appearanceTab.Text = OptionManager.GetString("Appearance");
            logOptionTab.Text = OptionManager.GetString("Log");
            logFileFolderLable.Text = OptionManager.GetString("LogFileFoldePath");
            logFileNameLable.Text = OptionManager.GetString("LogFileName");
            languageLable.Text = OptionManager.GetString("Language");
            DeviceViewLabel.Text = OptionManager.GetOptionFormString("DeviceView");
            checkBoxDeviceName.Text = OptionManager.GetOptionFormString("DeviceName");
            checkBoxViewSerialNumber.Text = OptionManager.GetOptionFormString("Id");
            checkBoxEUIview.Text = OptionManager.GetOptionFormString("EUI");
            buttonOptionsCancel.Text = OptionManager.GetString("Cancel");
            buttonOptionsOk.Text = OptionManager.GetString("Ok");
            applyButton.Text = OptionManager.GetOptionFormString("Apply");
            browsLogFolderButton.Text = OptionManager.GetString("Browse");
            importButton.Text = OptionManager.GetOptionFormString("ImportButtonText");
            lblRegion.Text = OptionManager.GetOptionFormString("region");
            logLevelLabel.Text = OptionManager.GetOptionFormString("LogLevel");

            this.Text = "LordaDex " + OptionManager.GetOptionFormString("Options");

            // Each log level entry gets its localized displayName from its level key, and the
            // combo shows that text through DisplayMember.
            foreach (LogRuleResource rule in logLevelComboBox.Items)
            {
                rule.displayName = OptionManager.GetOptionFormString(rule.level);
            }
        }

        private void browsLogFolderButton_Click(object sender, EventArgs e)
        {
            // The dialog starts at the typed path only if that folder exists. The list is rebuilt
            // even when the dialog is cancelled, so a path typed by hand is listed too.
            if (Directory.Exists(logFolderTextBox.Text))
            {
                logFolderBrowserDialog.SelectedPath = logFolderTextBox.Text;
            }

            if (logFolderBrowserDialog.ShowDialog() == DialogResult.OK)
            {
                logFolderTextBox.Text = logFolderBrowserDialog.SelectedPath;
            }

            populateLogFileList(logFolderTextBox.Text);
        }

        private void populateLogFileList(string logFileDirectoryPath)
        {
            string databaseName = Path.GetFileNameWithoutExtension(OptionManager.GetLogDatabasePath());
            logFileNameComboBox.Items.Clear();
            string[] fileList;

            try 
            {
                // A missing, invalid or unreadable folder is reported and leaves the name list
                // empty.
                fileList = Directory.GetFiles(logFileDirectoryPath, "*.sdf");
            }
            catch (Exception exc) 
            {
                LordaDexMessageBox.Show(OptionManager.GetApplicationMessageString("CouldNotOpen") + " " + logFileDirectoryPath,
                    false);
                logger.Error(exc);
                return;
            }

            // An empty folder offers the name "BTLog", so the combo always has at least one entry
            // to choose.
            if (fileList.Count() == 0)
            {
                fileList = new string[] { "BTLog.sdf" };
            }

            foreach (string fileName in fileList)
            {
                string name = Path.GetFileNameWithoutExtension(fileName);
                logFileNameComboBox.Items.Add(name);

                // An exact, case-sensitive match with the current database name selects the entry
                // just added.
                if (name.CompareTo(databaseName) == 0)
                {
                    logFileNameComboBox.SelectedIndex = logFileNameComboBox.Items.Count - 1;
                }
            }
        }

        private void enableButtons()
        {
            applyButton.Enabled = true;
            buttonOptionsOk.Enabled = true;
            buttonOptionsCancel.Enabled = true;
        }

        private void buttonOptionsOk_Click(object sender, EventArgs e)
        {
            // The buttons stay disabled during the checks and the save. Every early return calls
            // enableButtons, so they always come back on.
            applyButton.Enabled = false;
            buttonOptionsOk.Enabled = false;
            buttonOptionsCancel.Enabled = false;

            if (!Directory.Exists(logFolderTextBox.Text))
            {
                if (LordaDexMessageBox.Show(OptionManager.GetApplicationMessageString("DirectoryNotExist") + " " + @"(" +
                    logFolderTextBox.Text + ")" + Environment.NewLine +
                    OptionManager.GetApplicationMessageString("CreateNewDirectory"),
                    OptionManager.GetApplicationMessageString("CreateNewDirectory"),
                    MessageBoxButtons.OKCancel, false) == DialogResult.OK)
                {
                    try
                    {
                        Directory.CreateDirectory(logFolderTextBox.Text);
                    }
                    catch (Exception exc)
                    {
                        LordaDexMessageBox.Show(OptionManager.GetApplicationMessageString("CantCreateDirectory") + " " +
                            logFolderTextBox.Text, false);
                        logger.Error(exc);
                        enableButtons();
                        return;
                    }
                }
                else
                {
                    enableButtons();
                    return;
                }
            }

            // A typed name that is not in the list counts as a new log. Confirming only makes sure
            // the folder exists; the name is then saved further down.
            if (!logFileNameComboBox.Items.Contains(logFileNameComboBox.Text))
            {
                if (LordaDexMessageBox.Show(logFileNameComboBox.Text + OptionManager.GetLogFormString("LogNotExist") + Environment.NewLine +
                    OptionManager.GetLogFormString("CreateNewLog"), OptionManager.GetLogFormString("CreateNewLog"),
                    MessageBoxButtons.OKCancel, false) == DialogResult.OK)
                {
                    try
                    {
                        Directory.CreateDirectory(logFolderTextBox.Text);
                    }
                    catch (Exception exc)
                    {
                        LordaDexMessageBox.Show(OptionManager.GetLogFormString("CreateNewLog") + " " + logFolderTextBox.Text, false);
                        logger.Error(exc);
                        enableButtons();
                        return;
                    }
                }
                else
                {
                    enableButtons();
                    return;
                }
            }

            // All settings are stored before InitiateDatabase and the NLog calls run, so those
            // calls see the new directory and name.
            OptionManager.SetLanguage((string)comboLanguageSelect.SelectedItem);
            GarraTixSettings.Default.Region = (cmbRegion.SelectedItem as CultureInfo);
            OptionManager.SetTreeNodeView(checkBoxEUIview.Checked, checkBoxDeviceName.Checked, checkBoxViewSerialNumber.Checked);
            OptionManager.SetLogDatabaseDirectory(logFolderTextBox.Text);
            // Any typed extension is stripped, then ".sdf" is added: "Site2.sdf" becomes "Site2"
            // and is saved as "Site2.sdf", and "Site2" also becomes "Site2.sdf".
            OptionManager.SetLogDatabaseName(Path.GetFileNameWithoutExtension(logFileNameComboBox.Text) + ".sdf");
            LogXmlHandler.InitiateDatabase();
            NLogHelper.ChangeLogLevel(logLevelComboBox.SelectedItem as LogRuleResource);
            // The path is read back from OptionManager after being set, so logging uses the value
            // as stored.
            NLogHelper.ChangeLogPath(OptionManager.GetLogDatabaseDirectory());

            // Refreshes this form's texts, then has the parent apply the options; the cast
            // requires this form's MdiParent to be a BacMiMDIParent.
            loadStrings();
            ((BacMiMDIParent)MdiParent).ApplyOptionsToAllForms();

            applyButton.Enabled = true;
            buttonOptionsOk.Enabled = true;
            buttonOptionsCancel.Enabled = true;

            // Apply goes through the same handler but leaves the form open; only Ok disposes it.
            if (sender == buttonOptionsOk)
            {
                Dispose();
            }
        }

        private void buttonOptionsCancel_Click(object sender, EventArgs e)
        {
            // Closes the form without saving, so all edits are discarded.
            Dispose();
        }

        private void importButton_Click(object sender, EventArgs e)
        {
            openLogFileDialog.InitialDirectory = logFolderTextBox.Text;
            // On confirmation, the chosen file's name and folder are stored in OptionManager
            // before ImportXMLThreaded is called.
            if (openLogFileDialog.ShowDialog() == DialogResult.OK)
            {
                importParent = (BacMiMDIParent)MdiParent;
                importParent.EnableLogBookMenu(false);
                string fileName = openLogFileDialog.FileName;
                OptionManager.SetLogFileName(Path.GetFileName(fileName));
                OptionManager.SetLogFileDirectory(Path.GetDirectoryName(fileName));

                // The handler is added once, before the import starts, and removes itself when
                // the LogEventDone event arrives.
                LogXmlHandler.LogEventDone -= LogeventDone1;
                // Removing first does nothing if the handler is not subscribed. If an earlier
                // import is still pending, it stops a second subscription and a double call.
                LogXmlHandler.LogEventDone += LogeventDone1;
                LogXmlHandler.ImportXMLThreaded();
            }
        }

        /// <summary>
        /// Unsubscribes itself, then re-enables the log book menu only if the import reports
        /// success; after a failure the menu stays disabled.
        /// </summary>
        private void LogeventDone1(bool sucess)
        {
            LogXmlHandler.LogEventDone -= LogeventDone1;
            importParent.EnableLogBookMenu(sucess);
        }
    }

}
