/*
 * A tab control that shows identification readouts for a selected NLight and drives a software
 * upload from an .srec file to it. Assigning SelectedDevice subscribes to the device's
 * PropertyChanged event and refreshes the label text and colours through a property-to-label
 * dictionary. Browse picks a file and builds a NorbelorFileUploader; Update then attaches the
 * reply, success and failure handlers, marks the device busy and starts the upload. Success,
 * failure and cancel each reset the update controls and detach and drop the uploader through
 * DestroyUpdater. Most control changes are routed through Invoker.Gui.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using CytaDor.Devices;
using CytaDor.Devices.DeviceProperties;
using CytaDor.Communication.DeviceUploadFile;
using CytaDor.Utilities;
using System.Drawing;
using System.IO;

namespace CytaDor.Forms.OptionsFormTabs
{
	public class UpdateNLight : IGarratixUserControl
	{
		#region properties

		/// <summary>
		/// Yields null when nothing is selected or the selected device is not an NLight.
		/// </summary>
		public NLight SelectedNLight
		{
			 get {return SelectedDevice as NLight; }
		}
		public override Device SelectedDevice
		{
			get
			{
				return base.SelectedDevice;
			}
			set
			{
				// Detaches from the previous device first, so changes on a device that is no
				// longer selected stop refreshing this tab.
				if (selectedDevice != null)
				{
					SelectedNLight.PropertyChanged -= HandleSelectedNLightPropertyChanged;
				}

				// A value that is not an NLight stores null, so no handler is attached and the
				// readouts keep their last text.
				selectedDevice = value as NLight;

			    if (selectedDevice != null)
				{
					SelectedNLight.PropertyChanged += HandleSelectedNLightPropertyChanged;
					// Order matters: readout text is written first so that EnableDeviceProperties
					// can then replace it for uninitialised or unsupported properties.
					UpdateSettingReadout();
					EnableFormOptions();
					EnableDeviceProperties();
				}
			}
		}


		#endregion
		/// <summary>
		/// Maps each NLightProperties value shown on this tab to its name and value labels;
		/// EnableDeviceProperties skips enum values that have no entry here.
		/// </summary>
		private Dictionary<NLightProperties, UpdateNLightFormProperty> _updateNLightFormPropertyDictionary;
		/// <summary>
		/// Set when a file is picked in CreateUploader and set back to null by DestroyUpdater once
		/// an upload ends or a file is rejected at start.
		/// </summary>
		private NorbelorFileUploader _uploader;

		public UpdateNLight()
		{
			InitializeComponent();
			CreateControl();

			// The dictionary must be created here, after InitializeComponent, because its entries
			// hold the designer's label instances.
			_updateNLightFormPropertyDictionary = new Dictionary<NLightProperties, UpdateNLightFormProperty>();
			CreateUpdateNLightPropertyDictionary();
		}


		public override void EnableCommunicationButtons(bool enable)
		{
	        Action enableCommunicationButtonsAction = (()=>
	            {
	                // No uploader counts as false, so Update is enabled only when enabling is
	                // requested and a loaded file passed the uploader's check.
	                if ((_uploader?.CorrectFile ?? false) && enable)
						btnUpdateDevice.Enabled = enable;
					else
						btnUpdateDevice.Enabled = false;
	            });

            Invoker.Gui(this, enableCommunicationButtonsAction);
		}


		public override void LoadStrings()
		{
			//nLight Settings
			lblDeviceName.Text = OptionManager.GetOptionFormString("DeviceName");
			lblSerialNumber.Text = OptionManager.GetOptionFormString("Serialnumber");
			lblSoftwareRevision.Text = OptionManager.GetOptionFormString("SoftwareRevision");
			lblHardwareType.Text = OptionManager.GetOptionFormString("HwType");
			lblHardwareRevision.Text = OptionManager.GetOptionFormString("HardwareRevision");

			// Value labels are first reset to the NA text and then refilled below only when an
			// NLight is selected.
			lblDeviceNameValue.Text = OptionManager.GetOptionFormString("NA");
			lblSerialNumberValue.Text = OptionManager.GetOptionFormString("NA");
			lblSoftwareRevisionValue.Text = OptionManager.GetOptionFormString("NA");
			lblHardwareTypeValue.Text = OptionManager.GetOptionFormString("NA");
			lblHardwareRevisionValue.Text = OptionManager.GetOptionFormString("NA");

			grpBoxCurrentNLightSettings.Text = OptionManager.GetOptionFormString("NLightSettings");

			//Software Update
			grpUpdate.Text = OptionManager.GetOptionFormString("Update");

			btnBrowseUpdate.Text = OptionManager.GetOptionFormString("BrowseSoftware");
			lblSoftwareUpdate.Text = OptionManager.GetOptionFormString("FileName");
			btnUpdateDevice.Text = OptionManager.GetOptionFormString("Softwareupdate");
			btnCancelUpdate.Text = OptionManager.GetOptionFormString("SoftwareUpdateCancel");

			if (SelectedNLight != null)
			{
				UpdateSettingReadout();
				EnableFormOptions();
				EnableDeviceProperties();
			}
		}

		/// <summary>
		/// Called once from the constructor; Dictionary.Add throws on a repeated key, so a second
		/// call would fail.
		/// </summary>
		private void CreateUpdateNLightPropertyDictionary()
		{
			//This method adds a mapping between the NlightProperties enum and the UpdateNlightLabelProperties class.

			//The NLightProperty enum is used to match the NLight property to the update settings form labels(name and value). 
			// The UpdateNlightLabelProperties class contains a NlightProperty, the property ID and a pointer to the setting label (name) and settings label (value) on the form.

			_updateNLightFormPropertyDictionary.Add(NLightProperties.DeviceName, new UpdateNLightFormProperty(NLightProperties.DeviceName, "DeviceName", lblDeviceName, lblDeviceNameValue));
			_updateNLightFormPropertyDictionary.Add(NLightProperties.SerialNumber, new UpdateNLightFormProperty(NLightProperties.SerialNumber, "SerialNumber", lblSerialNumber, lblSerialNumberValue));
			_updateNLightFormPropertyDictionary.Add(NLightProperties.SoftwareVersion, new UpdateNLightFormProperty(NLightProperties.SoftwareVersion, "SoftwareVersion", lblSoftwareRevision, lblSoftwareRevisionValue));
			_updateNLightFormPropertyDictionary.Add(NLightProperties.HardwareType, new UpdateNLightFormProperty(NLightProperties.HardwareType, "HardwareType", lblHardwareType, lblHardwareTypeValue));
			_updateNLightFormPropertyDictionary.Add(NLightProperties.HardwareRevision, new UpdateNLightFormProperty(NLightProperties.HardwareRevision, "HardwareRevision", lblHardwareRevision, lblHardwareRevisionValue));
		}

		/// <summary>
		/// Each value is read by property name through ConvertSettingsToText; callers check that an
		/// NLight is selected before calling this.
		/// </summary>
		private void UpdateSettingReadout()
		{
			//When device properties are changed this method is supposed to update the readout on the Form
			lblDeviceNameValue.Text = SelectedNLight.ConvertSettingsToText("DeviceName");
			lblSerialNumberValue.Text = SelectedNLight.ConvertSettingsToText("SerialNumber");
			lblSoftwareRevisionValue.Text = SelectedNLight.ConvertSettingsToText("SoftwareVersion");
			lblHardwareTypeValue.Text = SelectedNLight.ConvertSettingsToText("HardwareType");
			lblHardwareRevisionValue.Text = SelectedNLight.ConvertSettingsToText("HardwareRevision");
		}

		private void EnableFormOptions()
		{
			Invoker.Gui(this, EnableAllUpdateOptions);
		}

		private void EnableAllUpdateOptions()
		{
			grpBoxCurrentNLightSettings.Enabled = true;
			grpUpdate.Enabled = true;
		}


		private void EnableDeviceProperties()
		{
			//Loop throu all values of the enum NLightProperties
			foreach (NLightProperties value in Enum.GetValues(typeof(NLightProperties)))
			{
				//when the Device property exists in the dictionary
				if (_updateNLightFormPropertyDictionary.ContainsKey(value) && SelectedDevice != null)
				{
					//It selects whether to paint the text enabled or not.
					switch (SelectedNLight.IsDevicePropertySupported(value))
					{
						// Uninitialized replaces the value text and paints both labels crimson,
						// NotSupported replaces it with NA in dark grey, and Supported keeps the
						// text UpdateSettingReadout wrote and paints it black.
						case DevicePropertyStatus.Uninitialized:
							_updateNLightFormPropertyDictionary[value].LabelValue.Text = OptionManager.GetOptionFormString("Uninitialized");
							_updateNLightFormPropertyDictionary[value].LabelValue.ForeColor = Color.Crimson;
							_updateNLightFormPropertyDictionary[value].LabelName.ForeColor = Color.Crimson;
							break;
						case DevicePropertyStatus.NotSupported:
							_updateNLightFormPropertyDictionary[value].LabelValue.Text = OptionManager.GetOptionFormString("NA");
							_updateNLightFormPropertyDictionary[value].LabelValue.ForeColor = Color.DarkGray;
							_updateNLightFormPropertyDictionary[value].LabelName.ForeColor = Color.DarkGray;
							break;
						case DevicePropertyStatus.Supported:
							_updateNLightFormPropertyDictionary[value].LabelValue.ForeColor = Color.Black;
							_updateNLightFormPropertyDictionary[value].LabelName.ForeColor = Color.Black;
							break;
					}
				}
			}
		}


		/// <summary>
		/// Cancelling the dialog leaves the current uploader untouched. Choosing a file replaces it
		/// with a new uploader for the device's ConfigurationAddress before the extension is
		/// checked, so a rejected file still replaces the earlier uploader.
		/// </summary>
		private void CreateUploader()
		{
			string uploadAddress = null;
			OpenFileDialog openFileDialog1 = new OpenFileDialog();
			openFileDialog1.Filter = "Srec Files (*.srec)|*.srec";

			openFileDialog1.Title = OptionManager.GetOptionFormString("BrowseSoftwareFile");
			if (openFileDialog1.ShowDialog() == DialogResult.OK)
			{
				uploadAddress = openFileDialog1.FileName;
				_uploader = new NorbelorFileUploader(SelectedNLight, SelectedNLight.ConfigurationAddress);

				// The extension is lower-cased before comparing, so for example "fw.SREC" is
				// accepted.
				if (Path.HasExtension(uploadAddress) && Path.GetExtension(uploadAddress).ToLower() == ".srec")
				{
					// On a successful load the status area is cleared, Update is enabled and the
					// chosen path is shown.
					if (_uploader.LoadFileToUpload(uploadAddress))
					{
						Interaction.Clear();
						Interaction.SetStatusText(OptionManager.GetOptionFormString("UpdateFileLoaded"));
						btnUpdateDevice.Enabled = true;
						txtUpdate.Text = uploadAddress;
					}
					else
					{
						btnUpdateDevice.Enabled = false;
						LordaDexMessageBox.Show(_uploader.ErrorMessage,OptionManager.GetOptionFormString("PleaseSelectAValidUpdateFile"), MessageBoxButtons.OK, MessageBoxIcon.Error, false);
					}
				}
				else
				{
					btnUpdateDevice.Enabled = false;
					LordaDexMessageBox.Show(_uploader.ErrorMessage, OptionManager.GetOptionFormString("PleaseSelectAValidUpdateFile"), MessageBoxButtons.OK, MessageBoxIcon.Error, false);
				}
			}
		}

		private void UpdateDevice()
		{
            // Handlers are attached before StartUpload so events raised once the upload begins
            // reach this control, and the progress bar is sized from NumberOfPackets so later
            // replies can report the remaining count against it.
            Action updateDeviceAction = (() =>
            {
                //disable buttons and start the upload
                if (_uploader?.CorrectFile ?? false)
                {
                    // Communication buttons on the options form are disabled, then Cancel is
                    // enabled and Browse disabled, leaving cancel as the only update action while
                    // uploading.
                    EnableDisableButtons(false);
                    btnCancelUpdate.Enabled = true;
                    btnBrowseUpdate.Enabled = false;

                    Interaction.SetProgressBarStartValues(_uploader.NumberOfPackets);

                    _uploader.UploadReply += HandleUpdateReply;
                    _uploader.UploadSuccess += HandleUpdateSuccess;
                    _uploader.UploadFailure += HandleUpdateFailure;
                    _uploader.Device.IsBusy = true;
                    _uploader.StartUpload();
                }
                else
                {
                    //deactivate update options
                    DeactivateUpdateOptions();

                    // The invalid-file path never set IsBusy, so only the controls and the
                    // uploader are reset here.
                    LordaDexMessageBox.Show(OptionManager.GetOptionFormString("PleaseSelectAValidUpdateFile") + "\n" + _uploader.ErrorMessage, false);

                    //When upload was not successful destroy object
                    DestroyUpdater();
                }
            });
            Invoker.Gui(this, updateDeviceAction);
		}


		/// <summary>
		/// Does nothing without a selected NLight or when GetOptionsForm returns null.
		/// </summary>
		private void EnableDisableButtons(bool input)
		{
			if (SelectedNLight != null)
			{
				GetOptionsForm()?.EnableCommunicationButtons(input);
			}    
		}

		/// <summary>
		/// Returns the update group to its idle state: only Browse is usable and the path box is
		/// empty.
		/// </summary>
		private void DeactivateUpdateOptions()
		{
			Invoker.Gui(this, () =>
			{
				btnBrowseUpdate.Enabled = true;
				btnUpdateDevice.Enabled = false;
				btnCancelUpdate.Enabled = false;
				txtUpdate.Text = "";
			});
		}

		/// <summary>
		/// Requires a non-null uploader; detaching the handlers keeps a discarded uploader from
		/// calling back into this control.
		/// </summary>
		private void DestroyUpdater()
		{
			_uploader.UploadReply -= HandleUpdateReply;
			_uploader.UploadSuccess -= HandleUpdateSuccess;
			_uploader.UploadFailure -= HandleUpdateFailure;
			_uploader = null;
		}


		/// <summary>
		/// Rerunning the readout before the colouring keeps the Uninitialized and NA overrides on
		/// top of the fresh text.
		/// </summary>
		private void HandleSelectedNLightPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
		{
			Invoker.Gui(this, UpdateSettingReadout);
			Invoker.Gui(this, EnableDeviceProperties);
		}

		#region uploader event handlers

		/// <summary>
		/// The busy flag is cleared on the device of the uploader that raised the event, when that
		/// device is an NLight.
		/// </summary>
		private void HandleUpdateSuccess(object sender, string successString)
		{
			Interaction.SetStatusSuccess(successString);
			EnableDisableButtons(true);
			DeactivateUpdateOptions();
			DestroyUpdater();

			NLight nLight = (sender as FileUploader)?.Device as NLight;
		    if (nLight != null)
				nLight.IsBusy = false;
		}

		/// <summary>
		/// Replies arriving after the uploader is dropped or stops uploading are ignored; for
		/// example 5 remaining shows "PackagesRemaining: 5", while 1 or fewer shows the verifying
		/// text.
		/// </summary>
		private void HandleUpdateReply(object sender, int remainingMessagesToSend)
		{
			if (_uploader != null && _uploader.Uploading)
			{
				if (remainingMessagesToSend > 1)
					Interaction.SetStatusText(OptionManager.GetOptionFormString("PackagesRemaining") + ": "+ remainingMessagesToSend);
				else
					Interaction.SetStatusText(OptionManager.GetOptionFormString("FileUploadVerifying"));

				Interaction.UpdateProgressbarValuesLeft(remainingMessagesToSend);
			}
		}

		/// <summary>
		/// Unlike success, the controls are reset and the uploader dropped before the failure
		/// status is shown.
		/// </summary>
		private void HandleUpdateFailure(object sender, string failString)
		{
			DeactivateUpdateOptions();
			DestroyUpdater();

			Interaction.SetStatusFailed(failString);
			EnableDisableButtons(true);

			NLight nLight = (sender as FileUploader)?.Device as NLight;
			if (nLight != null)
				nLight.IsBusy = false;
		}
		#endregion

		private void btnBrowseUpdate_Click(object sender, EventArgs e)
		{
			if (SelectedNLight != null)
				CreateUploader();
		}

		/// <summary>
		/// With no NLight selected or with unsaved settings, the user must confirm with Yes before
		/// the upload starts; No only reports the cancellation.
		/// </summary>
		private void btnUpdateDevice_Click(object sender, EventArgs e)
		{
			if (SelectedNLight != null && !SelectedNLight.AnySettingsChanged)
			{
				UpdateDevice();
			}
			else
			{
				if (LordaDexMessageBox.Show(OptionManager.GetOptionFormString("WarningUnsavedChanges"), OptionManager.GetOptionFormString("Softwareupdate"), MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation, false) == DialogResult.Yes)
				{
					UpdateDevice();
				}
				else
				{
					Interaction.SetStatusFailed(OptionManager.GetOptionFormString("UploadCanceled"));
				}
			}
		}

		/// <summary>
		/// Acts only while an uploader exists; it clears the busy flag directly through the
		/// uploader's device, then performs the same teardown as a failure and reports the
		/// cancellation.
		/// </summary>
		private void btnCancelUpdate_Click(object sender, EventArgs e)
		{
			if (_uploader != null)
			{
				_uploader.StopUpload();

				_uploader.Device.IsBusy = false;

				DeactivateUpdateOptions();
				DestroyUpdater();
				EnableDisableButtons(true);
				Interaction.Clear();
				Interaction.SetStatusFailed(OptionManager.GetOptionFormString("UploadCanceled"));
			}
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Component Designer generated code

		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;
		/// <summary>
		/// In InitializeComponent, Update, Cancel and the settings group start disabled until a
		/// device is selected and a file is loaded.
		/// </summary>
		private System.Windows.Forms.GroupBox grpUpdate;
		private System.Windows.Forms.Button btnCancelUpdate;
		private System.Windows.Forms.TextBox txtUpdate;
		private System.Windows.Forms.Button btnBrowseUpdate;
		private System.Windows.Forms.Label lblSoftwareUpdate;
		private System.Windows.Forms.Button btnUpdateDevice;
		private System.Windows.Forms.GroupBox grpBoxCurrentNLightSettings;
		private System.Windows.Forms.Label lblDeviceNameValue;
		private System.Windows.Forms.Label lblDeviceName;
		private System.Windows.Forms.Label lblHardwareTypeValue;
		private System.Windows.Forms.Label lblSoftwareRevisionValue;
		private System.Windows.Forms.Label lblSerialNumberValue;
		private System.Windows.Forms.Label lblHardwareType;
		private System.Windows.Forms.Label lblSoftwareRevision;
		private System.Windows.Forms.Label lblSerialNumber;
		private System.Windows.Forms.Label lblHardwareRevisionValue;
		private System.Windows.Forms.Label lblHardwareRevision;

		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.grpUpdate = new System.Windows.Forms.GroupBox();
			this.btnCancelUpdate = new System.Windows.Forms.Button();
			this.txtUpdate = new System.Windows.Forms.TextBox();
			this.btnBrowseUpdate = new System.Windows.Forms.Button();
			this.lblSoftwareUpdate = new System.Windows.Forms.Label();
			this.btnUpdateDevice = new System.Windows.Forms.Button();
			this.grpBoxCurrentNLightSettings = new System.Windows.Forms.GroupBox();
			this.lblHardwareRevisionValue = new System.Windows.Forms.Label();
			this.lblHardwareRevision = new System.Windows.Forms.Label();
			this.lblDeviceNameValue = new System.Windows.Forms.Label();
			this.lblDeviceName = new System.Windows.Forms.Label();
			this.lblHardwareTypeValue = new System.Windows.Forms.Label();
			this.lblSoftwareRevisionValue = new System.Windows.Forms.Label();
			this.lblSerialNumberValue = new System.Windows.Forms.Label();
			this.lblHardwareType = new System.Windows.Forms.Label();
			this.lblSoftwareRevision = new System.Windows.Forms.Label();
			this.lblSerialNumber = new System.Windows.Forms.Label();
			this.grpUpdate.SuspendLayout();
			this.grpBoxCurrentNLightSettings.SuspendLayout();
			this.SuspendLayout();
			// 
			// grpUpdate
			// 
			this.grpUpdate.Controls.Add(this.btnCancelUpdate);
			this.grpUpdate.Controls.Add(this.txtUpdate);
			this.grpUpdate.Controls.Add(this.btnBrowseUpdate);
			this.grpUpdate.Controls.Add(this.lblSoftwareUpdate);
			this.grpUpdate.Controls.Add(this.btnUpdateDevice);
			this.grpUpdate.Location = new System.Drawing.Point(3, 3);
			this.grpUpdate.Name = "grpUpdate";
			this.grpUpdate.Size = new System.Drawing.Size(473, 124);
			this.grpUpdate.TabIndex = 20;
			this.grpUpdate.TabStop = false;
			this.grpUpdate.Text = "Update";
			// 
			// btnCancelUpdate
			// 
			this.btnCancelUpdate.Enabled = false;
			this.btnCancelUpdate.Location = new System.Drawing.Point(319, 71);
			this.btnCancelUpdate.Name = "btnCancelUpdate";
			this.btnCancelUpdate.Size = new System.Drawing.Size(148, 23);
			this.btnCancelUpdate.TabIndex = 8;
			this.btnCancelUpdate.Text = "Cancel Update";
			this.btnCancelUpdate.UseVisualStyleBackColor = true;
			this.btnCancelUpdate.Click += new System.EventHandler(this.btnCancelUpdate_Click);
			// 
			// txtUpdate
			// 
			this.txtUpdate.Location = new System.Drawing.Point(58, 15);
			this.txtUpdate.Name = "txtUpdate";
			this.txtUpdate.Size = new System.Drawing.Size(255, 20);
			this.txtUpdate.TabIndex = 1;
			// 
			// btnBrowseUpdate
			// 
			this.btnBrowseUpdate.Location = new System.Drawing.Point(319, 13);
			this.btnBrowseUpdate.Name = "btnBrowseUpdate";
			this.btnBrowseUpdate.Size = new System.Drawing.Size(148, 23);
			this.btnBrowseUpdate.TabIndex = 0;
			this.btnBrowseUpdate.Text = "Browse Update";
			this.btnBrowseUpdate.UseVisualStyleBackColor = true;
			this.btnBrowseUpdate.Click += new System.EventHandler(this.btnBrowseUpdate_Click);
			// 
			// lblSoftwareUpdate
			// 
			this.lblSoftwareUpdate.AutoSize = true;
			this.lblSoftwareUpdate.Location = new System.Drawing.Point(6, 16);
			this.lblSoftwareUpdate.Name = "lblSoftwareUpdate";
			this.lblSoftwareUpdate.Size = new System.Drawing.Size(49, 13);
			this.lblSoftwareUpdate.TabIndex = 2;
			this.lblSoftwareUpdate.Text = "Filename";
			// 
			// btnUpdateDevice
			// 
			this.btnUpdateDevice.Enabled = false;
			this.btnUpdateDevice.Location = new System.Drawing.Point(319, 42);
			this.btnUpdateDevice.Name = "btnUpdateDevice";
			this.btnUpdateDevice.Size = new System.Drawing.Size(148, 23);
			this.btnUpdateDevice.TabIndex = 3;
			this.btnUpdateDevice.Text = "Update Device";
			this.btnUpdateDevice.UseVisualStyleBackColor = true;
			this.btnUpdateDevice.Click += new System.EventHandler(this.btnUpdateDevice_Click);
			// 
			// grpBoxCurrentNLightSettings
			// 
			this.grpBoxCurrentNLightSettings.Controls.Add(this.lblHardwareRevisionValue);
			this.grpBoxCurrentNLightSettings.Controls.Add(this.lblHardwareRevision);
			this.grpBoxCurrentNLightSettings.Controls.Add(this.lblDeviceNameValue);
			this.grpBoxCurrentNLightSettings.Controls.Add(this.lblDeviceName);
			this.grpBoxCurrentNLightSettings.Controls.Add(this.lblHardwareTypeValue);
			this.grpBoxCurrentNLightSettings.Controls.Add(this.lblSoftwareRevisionValue);
			this.grpBoxCurrentNLightSettings.Controls.Add(this.lblSerialNumberValue);
			this.grpBoxCurrentNLightSettings.Controls.Add(this.lblHardwareType);
			this.grpBoxCurrentNLightSettings.Controls.Add(this.lblSoftwareRevision);
			this.grpBoxCurrentNLightSettings.Controls.Add(this.lblSerialNumber);
			this.grpBoxCurrentNLightSettings.Enabled = false;
			this.grpBoxCurrentNLightSettings.Location = new System.Drawing.Point(482, 3);
			this.grpBoxCurrentNLightSettings.Name = "grpBoxCurrentNLightSettings";
			this.grpBoxCurrentNLightSettings.Size = new System.Drawing.Size(245, 124);
			this.grpBoxCurrentNLightSettings.TabIndex = 19;
			this.grpBoxCurrentNLightSettings.TabStop = false;
			this.grpBoxCurrentNLightSettings.Text = "PAC Settings";
			// 
			// lblHardwareRevisionValue
			// 
			this.lblHardwareRevisionValue.AutoSize = true;
			this.lblHardwareRevisionValue.Location = new System.Drawing.Point(150, 102);
			this.lblHardwareRevisionValue.Name = "lblHardwareRevisionValue";
			this.lblHardwareRevisionValue.Size = new System.Drawing.Size(27, 13);
			this.lblHardwareRevisionValue.TabIndex = 24;
			this.lblHardwareRevisionValue.Text = "N/A";
			// 
			// lblHardwareRevision
			// 
			this.lblHardwareRevision.AutoSize = true;
			this.lblHardwareRevision.Location = new System.Drawing.Point(8, 102);
			this.lblHardwareRevision.Name = "lblHardwareRevision";
			this.lblHardwareRevision.Size = new System.Drawing.Size(67, 13);
			this.lblHardwareRevision.TabIndex = 23;
			this.lblHardwareRevision.Text = "HwRevision:";
			// 
			// lblDeviceNameValue
			// 
			this.lblDeviceNameValue.AutoSize = true;
			this.lblDeviceNameValue.Location = new System.Drawing.Point(150, 20);
			this.lblDeviceNameValue.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
			this.lblDeviceNameValue.Name = "lblDeviceNameValue";
			this.lblDeviceNameValue.Size = new System.Drawing.Size(27, 13);
			this.lblDeviceNameValue.TabIndex = 22;
			this.lblDeviceNameValue.Text = "N/A";
			// 
			// lblDeviceName
			// 
			this.lblDeviceName.AutoSize = true;
			this.lblDeviceName.Location = new System.Drawing.Point(8, 20);
			this.lblDeviceName.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
			this.lblDeviceName.Name = "lblDeviceName";
			this.lblDeviceName.Size = new System.Drawing.Size(72, 13);
			this.lblDeviceName.TabIndex = 21;
			this.lblDeviceName.Text = "DeviceName:";
			// 
			// lblHardwareTypeValue
			// 
			this.lblHardwareTypeValue.AutoSize = true;
			this.lblHardwareTypeValue.Location = new System.Drawing.Point(150, 80);
			this.lblHardwareTypeValue.Name = "lblHardwareTypeValue";
			this.lblHardwareTypeValue.Size = new System.Drawing.Size(27, 13);
			this.lblHardwareTypeValue.TabIndex = 11;
			this.lblHardwareTypeValue.Text = "N/A";
			// 
			// lblSoftwareRevisionValue
			// 
			this.lblSoftwareRevisionValue.AutoSize = true;
			this.lblSoftwareRevisionValue.Location = new System.Drawing.Point(150, 60);
			this.lblSoftwareRevisionValue.Name = "lblSoftwareRevisionValue";
			this.lblSoftwareRevisionValue.Size = new System.Drawing.Size(27, 13);
			this.lblSoftwareRevisionValue.TabIndex = 9;
			this.lblSoftwareRevisionValue.Text = "N/A";
			// 
			// lblSerialNumberValue
			// 
			this.lblSerialNumberValue.AutoSize = true;
			this.lblSerialNumberValue.Location = new System.Drawing.Point(150, 40);
			this.lblSerialNumberValue.Name = "lblSerialNumberValue";
			this.lblSerialNumberValue.Size = new System.Drawing.Size(27, 13);
			this.lblSerialNumberValue.TabIndex = 7;
			this.lblSerialNumberValue.Text = "N/A";
			// 
			// lblHardwareType
			// 
			this.lblHardwareType.AutoSize = true;
			this.lblHardwareType.Location = new System.Drawing.Point(8, 80);
			this.lblHardwareType.Name = "lblHardwareType";
			this.lblHardwareType.Size = new System.Drawing.Size(50, 13);
			this.lblHardwareType.TabIndex = 4;
			this.lblHardwareType.Text = "HwType:";
			// 
			// lblSoftwareRevision
			// 
			this.lblSoftwareRevision.AutoSize = true;
			this.lblSoftwareRevision.Location = new System.Drawing.Point(8, 60);
			this.lblSoftwareRevision.Name = "lblSoftwareRevision";
			this.lblSoftwareRevision.Size = new System.Drawing.Size(63, 13);
			this.lblSoftwareRevision.TabIndex = 2;
			this.lblSoftwareRevision.Text = "SwRevision";
			// 
			// lblSerialNumber
			// 
			this.lblSerialNumber.AutoSize = true;
			this.lblSerialNumber.Location = new System.Drawing.Point(8, 40);
			this.lblSerialNumber.Name = "lblSerialNumber";
			this.lblSerialNumber.Size = new System.Drawing.Size(71, 13);
			this.lblSerialNumber.TabIndex = 0;
			this.lblSerialNumber.Text = "Serialnumber:";
			// 
			// UpdateNLight
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.grpUpdate);
			this.Controls.Add(this.grpBoxCurrentNLightSettings);
			this.Name = "UpdateNLight";
			this.Size = new System.Drawing.Size(730, 535);
			this.grpUpdate.ResumeLayout(false);
			this.grpUpdate.PerformLayout();
			this.grpBoxCurrentNLightSettings.ResumeLayout(false);
			this.grpBoxCurrentNLightSettings.PerformLayout();
			this.ResumeLayout(false);

		}
		#endregion
	}
}
