using System;
using System.Globalization;
using System.IO;
using System.Windows.Forms;
using CytaDor.Utilities;

namespace CytaDor
{
    /// <summary>
    /// Writes the MAC address range file read by the MAC tabs ("get new MAC from file"): line one
    /// "START &lt;hex&gt;", line two "END &lt;hex&gt;", 16 hex digits each. The readers hand out
    /// START + 1 up to END and add a third "LAST USED" line as addresses are used.
    /// </summary>
    public partial class macAddressFileCreator : Form
    {
        private static NLog.Logger logger = NLog.LogManager.GetCurrentClassLogger();

        public macAddressFileCreator()
        {
            InitializeComponent();
            saveFileDialog.Filter = "Text Files (*.txt)|*.txt|All Files (*.*)|*.*";
            loadStrings();
            AcceptButton = createButton;
            CancelButton = cancelButton;
        }

        private void loadStrings()
        {
            fileNameLabel.Text = OptionManager.GetOptionFormString("FileName");
            browseButton.Text = OptionManager.GetString("Browse");
            createButton.Text = OptionManager.GetOptionFormString("Save");
            cancelButton.Text = OptionManager.GetString("Cancel");
        }

        private void browseButton_Click(object sender, EventArgs e)
        {
            if (saveFileDialog.ShowDialog(this) == DialogResult.OK)
            {
                fileNameTextBox.Text = saveFileDialog.FileName;
            }
        }

        /// <summary>
        /// Returns the address as 16 hex digits, or null when the text is not a hex number of at
        /// most 16 digits. Spaces are ignored, as the readers of the file ignore them.
        /// </summary>
        private static string ParseAddress(string text, out long value)
        {
            value = 0;
            string hex = text.Replace(" ", "");
            if (hex.Length == 0 || hex.Length > 16 || !Utility.isValueValideHexNuber(hex))
            {
                return null;
            }
            value = long.Parse(hex, NumberStyles.AllowHexSpecifier);
            return hex.ToUpperInvariant().PadLeft(16, '0');
        }

        private void createButton_Click(object sender, EventArgs e)
        {
            long start;
            long end;
            string startHex = ParseAddress(startTextBox.Text, out start);
            string endHex = ParseAddress(endTextBox.Text, out end);
            // The first address handed out is START + 1, so END must lie above START.
            if (startHex == null || endHex == null || end <= start)
            {
                LordaDexMessageBox.Show(OptionManager.GetOptionFormString("EnterValidString"), false);
                return;
            }
            if (fileNameTextBox.Text == "")
            {
                LordaDexMessageBox.Show(OptionManager.GetOptionFormString("FilenameNullOrEmpty"), false);
                return;
            }
            try
            {
                // No line break after END: the readers take a third line only when the file is
                // longer than the first two lines plus one line break.
                File.WriteAllText(fileNameTextBox.Text, "START " + startHex + Environment.NewLine + "END " + endHex);
                DialogResult = DialogResult.OK;
                Close();
            }
            catch (Exception ex)
            {
                logger.Error(ex);
                LordaDexMessageBox.Show(OptionManager.GetApplicationMessageString("CouldNotSaveAddressToFile") + " " + fileNameTextBox.Text, false);
            }
        }
    }
}
