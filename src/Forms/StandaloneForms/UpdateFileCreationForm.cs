/*
 * Lets the user pick a device type and build an update package for it. The constructor reads the
 * embedded device definitions into UpdateAttributes objects and binds them to the device combo
 * box. Every selection change replaces the user control with a fresh one for that device. Once the
 * control reports complete content, Generate opens a save dialog whose FileOk starts an
 * UpdateFileCreator. The creator's worker-thread events are marshalled back to update the status
 * strip, and when it finishes the form resets to the first device.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using System.Xml;
using CytaDor.Forms.StandaloneForms.UpdateFileCreation;
using CytaDor.Utilities;
using NLog;

namespace CytaDor.Forms.StandaloneForms
{
	#region Class Declarations
	public partial class UpdateFileCreationForm : Form
	{
		private XmlDocument _supportedDevicesDoc;
		/// <summary>
		/// Position of the control placed by the designer, reused so each replacement control
		/// appears in the same spot.
		/// </summary>
		private Point _userControlLocation;
		/// <summary>
		/// Holds only the devices whose definitions parsed without error, and serves as the combo
		/// box data source.
		/// </summary>
		private List<UpdateAttributes> _supportedDevicesUpdateAttributes;
        /// <summary>
        /// The creator for the current run. ResetForm detaches its handlers and clears it.
        /// </summary>
        private UpdateFileCreator _fileCreator;

		private static Logger logger = LogManager.GetCurrentClassLogger();

		public UpdateFileCreationForm()
		{
			this.InitializeComponent();
			CreateControl();
			CreateHandle();

			FormBorderStyle = FormBorderStyle.FixedSingle;
			MaximizeBox = false;
			MinimizeBox = false;
            btnGenerateFile.Enabled = false;
			_userControlLocation = updateFileCreationUserControl.Location;

            _supportedDevicesUpdateAttributes = new List<UpdateAttributes>();
            _supportedDevicesDoc = new XmlDocument();
		    // Name of the manifest resource. When it is not found, GetManifestResourceStream
		    // returns null and the user gets the could-not-open message instead.
		    string xmlConfigFileName = @"CytaDor.Resources.UpdaterSupportedDevices.xml";
                
            using (System.IO.Stream input = Assembly.GetExecutingAssembly().GetManifestResourceStream(xmlConfigFileName))
            {
                if (input != null)
                {
                    _supportedDevicesDoc.Load(input);

                    // Process supported list.
                    XmlNodeList supportedDevices = _supportedDevicesDoc.GetElementsByTagName("SupportedDevices");
                    if (supportedDevices.Count > 0)
                    {
                        // Only the first SupportedDevices element is read, and each child
                        // element's tag name becomes the device name. A device that fails LoadXml
                        // is logged, reported to the user and left out of the list.
                        foreach (XmlElement device in supportedDevices.Item(0))
                        {
                            UpdateAttributes attributes = new UpdateAttributes(device.Name);
                            if (attributes.LoadXml(device))
                            {
                                _supportedDevicesUpdateAttributes.Add(attributes);
                            }
                            else
                            {
                                logger.Error("Definition file for update attributes has errors for element " + device.Name);
                                LordaDexMessageBox.Show(OptionManager.GetOptionFormString("UpdateCreationFormDefinitionError") + " " + device.Name, false);
                            }
                        }
                    }
                    else
                    {
                        // Tell user it's empty!
                        LordaDexMessageBox.Show(
                            OptionManager.GetOptionFormString("UpdateCreationFormDefinitionEmpty") + xmlConfigFileName, false);
                    }
                }
                else
                {
                    LordaDexMessageBox.Show(OptionManager.GetApplicationMessageString("CouldNotOpen") + " " + xmlConfigFileName, false);
                }
            }

            cmbDeviceType.DataSource = _supportedDevicesUpdateAttributes;
            cmbDeviceType.DisplayMember = "DeviceName";
            // Subscribed after the data source is bound, so the constructor builds the first
            // device's control itself at its end rather than through this handler.
            cmbDeviceType.SelectedIndexChanged += cmbDeviceType_SelectedIndexChanged;
            
            diagSaveFile.Filter = "Zip Files (*.zip)|*.zip";
            diagSaveFile.FileOk += diagSaveFile_FileOk;
            
            LoadStrings();
		    // With no valid devices SelectedItem is null, so no user control is created and
		    // Generate stays disabled.
		    SelectUserControl(cmbDeviceType.SelectedItem as UpdateAttributes);
		}

		

        public void AssignLanguageChangeEvent(Object sender)
        {
            // The cast throws InvalidCastException if sender is not a BacMiMDIParent.
            var mw = (BacMiMDIParent)sender;
            mw.OnLanguageChange += this.form_OnLanguageChange;
        }

        public void RemoveLanguageChangeEvent(Object sender)
        {
            var mw = (BacMiMDIParent)sender;
            mw.OnLanguageChange -= this.form_OnLanguageChange;
        }
		#endregion

        private void StartFileCreation()
        {
            toolStripProgressBar.Minimum = 0;
            // The creator reports steps starting at 1, so the control's step count must cover
            // every step it will report. The Value setter rejects values above Maximum.
            toolStripProgressBar.Maximum = updateFileCreationUserControl.GetNumberOfSteps();
            toolStripProgressBar.Value = 0;

            // The selected device's name becomes the manifest's HardwareType. The creator reads
            // the user control from its worker thread.
            _fileCreator = new UpdateFileCreator((cmbDeviceType.SelectedItem as UpdateAttributes).DeviceName, updateFileCreationUserControl);
            _fileCreator.ProcessStep += fileCreator_onProcessStep;
            _fileCreator.ProcessFinished += fileCreator_onProcessFinished;
            _fileCreator.StartFileCreation(diagSaveFile.FileName);
        }

        private void ResetForm()
        {
            if (_fileCreator != null)
            {
                _fileCreator.ProcessStep -= fileCreator_onProcessStep;
                _fileCreator.ProcessFinished -= fileCreator_onProcessFinished;
                _fileCreator = null;
            }

            btnGenerateFile.Enabled = false;
            // The explicit call below rebuilds the control even when index 0 was already selected
            // and no SelectedIndexChanged fires. When the index does change, the handler rebuilds
            // it as well, so it is built twice.
            cmbDeviceType.SelectedIndex = 0;
            SelectUserControl(cmbDeviceType.SelectedItem as UpdateAttributes);
        }

        /// <summary>
        /// Replaces the user control rather than reusing it: the old one is cleaned, detached and
        /// removed. Generate stays disabled until the new one reports complete content. A null
        /// selection leaves the form with no control.
        /// </summary>
        private void SelectUserControl(UpdateAttributes selectedDeviceAttributes)
        {
            // If there's already a user control, clean it up and remove it from controls list
            if (updateFileCreationUserControl != null)
            {
                updateFileCreationUserControl.CleanControl();
                updateFileCreationUserControl.ContentChange -= userControl_ContentChange;
                Controls.Remove(updateFileCreationUserControl);
                updateFileCreationUserControl = null;
            }

            btnGenerateFile.Enabled = false;

            // Add the new user control
            if (selectedDeviceAttributes != null)
            {
                updateFileCreationUserControl = new GuiElements.UpdateFileCreationUserControl();
                updateFileCreationUserControl.Location = _userControlLocation;
                Controls.Add(updateFileCreationUserControl);
                // Subscribing before SetAttributes means any ContentChange raised while the
                // attributes are applied already reaches the form.
                updateFileCreationUserControl.ContentChange += userControl_ContentChange;
                updateFileCreationUserControl.SetAttributes(selectedDeviceAttributes);
                updateFileCreationUserControl.Show();
            }
        }

		private void LoadStrings()
		{
			Text = OptionManager.GetOptionFormString("UpdateFileCreator");
		    lblDeviceType.Text = OptionManager.GetOptionFormString("DeviceType");
		    btnGenerateFile.Text = OptionManager.GetOptionFormString("GenerateUpdate");
		    if (updateFileCreationUserControl != null)
		    {
		        updateFileCreationUserControl.LoadStrings();
		    }
		}

        private void cmbDeviceType_SelectedIndexChanged(object sender, EventArgs e)
        {
            SelectUserControl(cmbDeviceType.SelectedItem as UpdateAttributes);
        }

        private void userControl_ContentChange(object sender)
        {
            // A complete configuration enables Generate. Otherwise Generate is disabled, and the
            // control's error message is shown only when CorrectFile is false.
            if (updateFileCreationUserControl.IsUpdateConfigurationComplete())
            {
                btnGenerateFile.Enabled = true;
            }
            else
            {
                if (!updateFileCreationUserControl.CorrectFile)
                {
                    LordaDexMessageBox.Show(updateFileCreationUserControl.ErrorMessage, false);
                }
                btnGenerateFile.Enabled = false;
            }
        }

        private void btnGenerateFile_Click(object sender, EventArgs e)
        {
            // Disabled while the dialog is open and during the run. Only Cancel re-enables it, and
            // after a run ResetForm leaves it disabled until the new control is complete.
            btnGenerateFile.Enabled = false;
            if (diagSaveFile.ShowDialog() == DialogResult.Cancel)
            {
                btnGenerateFile.Enabled = true;
            }
        }

        private void diagSaveFile_FileOk(object sender, EventArgs e)
        {
            // FileOk fires once the user accepts a name, so diagSaveFile.FileName already holds
            // the target path.
            StartFileCreation();
        }

        private void fileCreator_onProcessStep(object sender, string stepString, int stepValue)
        {
            // ProcessStep is raised on the creator's worker thread, so the status strip is updated
            // through Invoker.Gui.
            Invoker.Gui(this, () =>
            {
                toolStripStatusLabel.Text = stepString;
                toolStripProgressBar.Value = stepValue;
            });
        }

        private void fileCreator_onProcessFinished(object sender, string statusString)
        {
            Invoker.Gui(this, () =>
            {
                toolStripStatusLabel.Text = statusString;
                // The reset runs on the UI side after the status text is set. It detaches this
                // creator and rebuilds the control for the first device.
                ResetForm();
            });
        }

        private void form_OnLanguageChange(Object sender, System.Globalization.CultureInfo culture)
        {
            // Re-reads all localized texts, including those of the current user control, when the
            // parent window's language changes.
            LoadStrings();
        }
    }
}
