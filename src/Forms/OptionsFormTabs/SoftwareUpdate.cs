/*
 * Uploads a software file to the selected device from an options tab. A path typed or browsed into
 * the file box restarts a one-shot timer. Its callback checks the file on a pool thread and
 * updates the upload button and version boxes through Invoker.Gui. The upload button marks the
 * device busy and starts an updater kept in _updater. The updater's done and can-cancel events
 * clear the busy flag, re-enable the form's communication buttons and switch the cancel button.
 * Init must run before the path is edited, because it creates the timer the TextChanged handler
 * restarts.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;
using System.Xml.Linq;
using Ionic.Zip;
using CytaDor.Communication.DeviceUpdate;
using CytaDor.Devices;
using CytaDor.Utilities;
using Microsoft.Win32;
using NLog;
using Action = System.Action;

namespace CytaDor.Forms.OptionsFormTabs {
	public class SoftwareUpdate : IGarratixUserControl {
		/// <summary>
		/// Set when an upload starts and set back to null only by the done handler;
		/// EnableCommunicationButtons treats a null value as cancellable.
		/// </summary>
		private ISoftwareUpdater _updater;
		private OpenFileDialog openHexFileDialog;
		/// <summary>
		/// Debounce timer for the file path; its callback runs off the GUI thread, which is why
		/// ValidateHexTextbox marshals every control change.
		/// </summary>
		private System.Threading.Timer EndUserInputTimer;

		/// <summary>
		/// Null whenever the selected device is not an IMiwiUnit. The setter writes the backing
		/// field directly, so it skips the refresh done by the SelectedDevice override.
		/// </summary>
		private IMiwiUnit SelectedMiwiUnit {
			get { return SelectedDevice as IMiwiUnit; }
			set { selectedDevice = value as IMiwiUnit; }
		}

		private MiWiFriend SelectedMiwiFriend {
			get { return SelectedDevice as MiWiFriend; }
			set { selectedDevice = value as MiWiFriend; }
		}

		/// <summary>
		/// Keeps the version box in step with the selection: null clears it, any other device shows
		/// its version.
		/// </summary>
		public override Device SelectedDevice {
			get { return base.SelectedDevice; }
			set {
				base.SelectedDevice = value;
				if (value == null)
					ClearDevice();
				else
					UpdateFormFromDevice();
			}
		}

		#region ... constructor, init and load language

		public SoftwareUpdate() {
			InitializeComponent();
			CreateControl();
			openHexFileDialog = new OpenFileDialog();
		}

		public override void Init(BacMiMDIParent parent, OptionsFormInteraction ofi) {
			base.Init(parent, ofi);
			// Created without a due time, so it does not fire until hexFileTextBox_TextChanged_1
			// calls Change.
			EndUserInputTimer = new System.Threading.Timer(ValidateHexTextbox);
		    Invoker.Gui(this, () => openHexFileDialog.FileOk += openHexFileDialog_FileOk);
		}

		public override void LoadStrings() {
			Invoker.Gui(this, () => {
				swVersionLable.Text = OptionManager.GetOptionFormString("CurrentSoftwareVersion");
				swFileUpdateLable.Text = OptionManager.GetOptionFormString("FileName");
				openHexFileButton.Text = OptionManager.GetOptionFormString("Browse");
				programDeviceButton.Text = OptionManager.GetOptionFormString("UploadSoftware");
				cancelSoftwareUploadButton.Text = OptionManager.GetOptionFormString("Cancel");
			});
		}

		#endregion

		#region tab update

		public void UpdateFormFromDevice() {
			if (SelectedMiwiUnit != null)
				Invoker.Gui(this, () => {
					swVersionTextBox.Text = SelectedMiwiUnit.SoftwareVersion;
				});
		}

		private void ClearDevice() {
			Invoker.Gui(this, () => { swVersionTextBox.Text = ""; });
		}

		#endregion

		#region ... private stuffs

		#region ... control events

		/// <summary>
		/// Nothing changes when no device is selected. An idle device lets browse follow enable,
		/// turns cancel off, and allows upload only for a MiWiFriend with a non-empty path. A busy
		/// device disables browse and upload.
		/// </summary>
		public override void EnableCommunicationButtons(bool enable) {
			Invoker.Gui(this, () => {
			    if (SelectedDevice != null) {
			        if (!SelectedDevice.IsBusy) {
			            openHexFileButton.Enabled = enable;
			            if (!enable) swVersionTextBox.Text = "";

			            //only enable if file name was entered
			            if (SelectedMiwiFriend != null && hexFileTextBox.Text != "")
			                programDeviceButton.Enabled = enable;
			            else
			                programDeviceButton.Enabled = false;

			            cancelSoftwareUploadButton.Enabled = false;
			        }
			        else {
			            openHexFileButton.Enabled = false;
			            programDeviceButton.Enabled = false;
			            // && binds tighter than ||, so cancel is on only when enable is true and
			            // the updater is either absent or reports it can cancel.
			            cancelSoftwareUploadButton.Enabled = enable && (_updater != null && _updater.CanCancelUpdate || _updater == null);
                    }
                }
			});
		}

		/// <summary>
		/// For example, version "1.2" and language "de" give "1.2_de".
		/// </summary>
		public void SetSoftwareLanguage(string language) {
			Invoker.Gui(this, () => {
				swVersionTextBox.Text = SelectedMiwiUnit?.SoftwareVersion;
				if (swVersionTextBox.Text.Length > 0) //_ plus language is not visible if no software version number was read
					swVersionTextBox.Text += '_' + language;
			});
		}

		/// <summary>
		/// Clearing the path after a failed check also restarts the validation timer through
		/// TextChanged.
		/// </summary>
		private async void HandleUploadSoftware() {
			if (!SoftwareUpdateUtilities.ValidateSwFile(hexFileTextBox.Text, SelectedMiwiFriend)) {
				LordaDexMessageBox.Show(OptionManager.GetOptionFormString("PleaseSelectAValidSoftwareFile"), false);
				hexFileTextBox.Text = "";
				return;
			}

			// When the awaited check returns false, the device and buttons are left untouched.
			if (await SoftwareUpdateUtilities.CanStartSoftwareUpdate(SelectedMiwiFriend) && SelectedMiwiFriend != null) {
				// prohibits users from starting another peripheral action from the main tab between start of uploading and start of erasing
				SelectedMiwiFriend.IsBusy = true;
				// This disables cancel as well, since the device is now busy and enable is false,
				// so the next line must come after it.
				GetOptionsForm()?.EnableCommunicationButtons(false);

				cancelSoftwareUploadButton.Enabled = true;

				_updater = SoftwareUpdateUtilities.GetUpdater(hexFileTextBox.Text);
				// Handlers are attached before StartUpdate so that events raised while the update
				// starts are not lost.
				_updater.OnSoftwareUpdateDone += Updater_OnSoftwareUpdateDone;
				_updater.OnCanCancelUpdateChanged += Updater_OnCanCancelUpdateChanged;
				_updater.StartUpdate(hexFileTextBox.Text, SelectedMiwiFriend, Interaction);
			}
		}

		/// <summary>
		/// The busy flag is cleared first so that EnableCommunicationButtons takes its idle branch
		/// and turns browse and upload back on.
		/// </summary>
		private void Updater_OnSoftwareUpdateDone(bool success, Device device) {
			if (device != null)
				device.IsBusy = false;
			_updater = null;
			GetOptionsForm()?.EnableCommunicationButtons(true);
		}

		/// <summary>
		/// Events for a device other than the current selection are ignored, so changing the
		/// selection mid-upload leaves this tab's cancel button alone.
		/// </summary>
		private void Updater_OnCanCancelUpdateChanged(bool canCancel, Device device) {
			if (device != null && device == SelectedDevice)
				Invoker.Gui(this, () => cancelSoftwareUploadButton.Enabled = canCancel);
		}

		/// <summary>
		/// Three outcomes. A bsf path enables upload when a device is selected and hides the
		/// version boxes. An inm path does the same and also shows both versions read from the
		/// package. Any other path disables upload.
		/// </summary>
		private void ValidateHexTextbox(object o) {
		    if (SoftwareUpdateUtilities.ValidateBsfFile(hexFileTextBox.Text))
		        Invoker.Gui(this, () => {
		            programDeviceButton.Text = OptionManager.GetOptionFormString("UploadSoftware");
		            programDeviceButton.Enabled = selectedDevice != null;
		            txtBacSoftwareVersion.Visible = false;
		            txtDduSoftwareVersion.Visible = false;
                });
            else if (SoftwareUpdateUtilities.ValidateInmFile(hexFileTextBox.Text)) {
                string bacSwVersion;
		        string dduSwVersion;

                // The package is opened on the timer thread, so reading its two entries does not
                // block the GUI.
                using (ZipFile zip = new ZipFile(hexFileTextBox.Text)) {
		            using (var dataStream = zip["BacSw.bsf"].OpenReader()) {
		                var bsfData = XDocument.Load(dataStream);
		                bacSwVersion =
		                    bsfData.Descendants("GarraTixFirmwareFile")
		                        .Select(node => node.Attribute("FileVersion").Value)
		                        .FirstOrDefault();
		            }
		            using (var dataStream = zip["DduSw.bsf"].OpenReader()) {
		                var bsfData = XDocument.Load(dataStream);
		                dduSwVersion =
		                    bsfData.Descendants("GarraTixFirmwareFile")
		                        .Select(node => node.Attribute("FileVersion").Value)
		                        .FirstOrDefault();
                        // Only an empty FileVersion attribute becomes the localized "unknown"
                        // text. A missing GarraTixFirmwareFile element leaves the version null and
                        // the label shows just "DDU: ".
                        if(dduSwVersion == "")
                            dduSwVersion = OptionManager.GetOptionFormString("unknown");
                    }
		        }
		        Invoker.Gui(this, () => {
		            programDeviceButton.Text = OptionManager.GetOptionFormString("UploadSoftware");
		            programDeviceButton.Enabled = selectedDevice != null;
		            txtBacSoftwareVersion.Visible = true;
		            txtDduSoftwareVersion.Visible = true;
		            // A FileVersion of "3.1" shows as "Bac: 3.1"; an empty or missing value leaves
		            // just "Bac: ".
		            txtBacSoftwareVersion.Text = "Bac: " + bacSwVersion;
		            txtDduSoftwareVersion.Text = "DDU: " + dduSwVersion;
		        });
		    }
            else
		        Invoker.Gui(this, () => {
		            programDeviceButton.Text = OptionManager.GetOptionFormString("UploadSoftware");
		            programDeviceButton.Enabled = false;
		            txtBacSoftwareVersion.Visible = false;
		            txtDduSoftwareVersion.Visible = false;
                });
        }

	    /// <summary>
	    /// With no MiWiFriend selected, or with unsaved changes, the Yes/No warning is shown first.
	    /// Answering No only sets a failed status.
	    /// </summary>
	    private void programDeviceButton_Click(object sender, EventArgs e) {
			if (SelectedMiwiFriend != null && !SelectedMiwiFriend.AnySettingsChanged) //if there were any unsaved changes to the radio, warn user
				HandleUploadSoftware();
			else if (LordaDexMessageBox.Show(OptionManager.GetOptionFormString("WarningUnsavedChanges") + SelectedMiwiFriend?.GetMessageForDeviceSettingsChanged(), OptionManager.GetOptionFormString("UploadSoftware"), MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation, false) == DialogResult.Yes)
				HandleUploadSoftware();
			else
				Interaction.SetStatusFailed(OptionManager.GetOptionFormString("UploadCanceled"));
		}

		/// <summary>
		/// The busy flag is cleared before re-enabling so that the idle branch runs. _updater stays
		/// set until the done handler clears it.
		/// </summary>
		private void Cancel_Click(object sender, EventArgs e) {
			if (SelectedDevice != null)
				SelectedDevice.IsBusy = false;
			_updater?.CancelUpdate();
            
            GetOptionsForm()?.EnableCommunicationButtons(true);
		}

		private void hexFileTextBox_TextChanged_1(object sender, EventArgs e) {
			// Each edit pushes the single firing 500 ms later. Typing three characters 200 ms
			// apart validates once, 500 ms after the last one.
			EndUserInputTimer.Change(500, Timeout.Infinite);
		}

		/// <summary>
		/// BAC devices at version 2.0.0 or later may pick an update package or a bsf file; all
		/// others may pick bsf only. The path arrives through the FileOk handler.
		/// </summary>
		private void openHexFileButton_Click(object sender, EventArgs e) {
			//with inm files, the user must select an inm file, for the beep the user must select a bsf file which includes at least the software for the DDU
		    if (SelectedMiwiFriend != null && SelectedMiwiFriend.IsBac() && SelectedMiwiFriend.SwVersion >= new Version(2, 0, 0))
		        openHexFileDialog.Filter = "LordaDex Update Package|*.inm*|BSF files|*.bsf";
		    else
		        openHexFileDialog.Filter = "BSF files|*.bsf";
            openHexFileDialog.ShowDialog();
		}

		private void openHexFileDialog_FileOk(object sender, EventArgs e) {
		    // Setting the text on the GUI thread raises TextChanged, which starts validation of
		    // the chosen file.
		    Invoke(
                (MethodInvoker) (() => { hexFileTextBox.Text = ((OpenFileDialog) sender).FileName; })
            );
		}

		#endregion

		#endregion

		#region Standard methods

		protected override void Dispose(bool disposing) {
			if (disposing && (components != null)) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Upload and cancel start disabled and both package version boxes start hidden until
		/// validation or an upload changes them.
		/// </summary>
		private void InitializeComponent() {
			this.cancelSoftwareUploadButton = new System.Windows.Forms.Button();
			this.swFileUpdateLable = new System.Windows.Forms.Label();
			this.swVersionTextBox = new System.Windows.Forms.RichTextBox();
			this.hexFileTextBox = new System.Windows.Forms.TextBox();
			this.swVersionLable = new System.Windows.Forms.Label();
			this.programDeviceButton = new System.Windows.Forms.Button();
			this.openHexFileButton = new System.Windows.Forms.Button();
			this.txtDduSoftwareVersion = new System.Windows.Forms.TextBox();
			this.txtBacSoftwareVersion = new System.Windows.Forms.TextBox();

			this.SuspendLayout();
			
			// 
			// cancelSoftwareUploadButton
			// 
			this.cancelSoftwareUploadButton.Enabled = false;
			this.cancelSoftwareUploadButton.Location = new System.Drawing.Point(20, 283);
			this.cancelSoftwareUploadButton.Margin = new System.Windows.Forms.Padding(4);
			this.cancelSoftwareUploadButton.Name = "cancelSoftwareUploadButton";
			this.cancelSoftwareUploadButton.Size = new System.Drawing.Size(152, 28);
			this.cancelSoftwareUploadButton.TabIndex = 18;
			this.cancelSoftwareUploadButton.Text = "Cancel";
			this.cancelSoftwareUploadButton.UseVisualStyleBackColor = true;
			this.cancelSoftwareUploadButton.Click += Cancel_Click;
			// 
			// swFileUpdateLable
			// 
			this.swFileUpdateLable.AutoSize = true;
			this.swFileUpdateLable.Location = new System.Drawing.Point(16, 101);
			this.swFileUpdateLable.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
			this.swFileUpdateLable.Name = "swFileUpdateLable";
			this.swFileUpdateLable.Size = new System.Drawing.Size(71, 17);
			this.swFileUpdateLable.TabIndex = 17;
			this.swFileUpdateLable.Text = "File Name";
			// 
			// swVersionTextBox
			// 
			this.swVersionTextBox.Location = new System.Drawing.Point(252, 21);
			this.swVersionTextBox.Margin = new System.Windows.Forms.Padding(4);
			this.swVersionTextBox.Name = "swVersionTextBox";
			this.swVersionTextBox.ReadOnly = true;
			this.swVersionTextBox.Size = new System.Drawing.Size(271, 24);
			this.swVersionTextBox.TabIndex = 15;
			this.swVersionTextBox.Text = " ";
			// 
			// hexFileTextBox
			// 
			this.hexFileTextBox.Location = new System.Drawing.Point(20, 121);
			this.hexFileTextBox.Margin = new System.Windows.Forms.Padding(4);
			this.hexFileTextBox.Name = "hexFileTextBox";
			this.hexFileTextBox.Size = new System.Drawing.Size(1113, 22);
			this.hexFileTextBox.TabIndex = 12;
			this.hexFileTextBox.TextChanged += new System.EventHandler(this.hexFileTextBox_TextChanged_1);
			// 
			// swVersionLable
			// 
			this.swVersionLable.AutoSize = true;
			this.swVersionLable.Location = new System.Drawing.Point(16, 30);
			this.swVersionLable.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
			this.swVersionLable.Name = "swVersionLable";
			this.swVersionLable.Size = new System.Drawing.Size(155, 17);
			this.swVersionLable.TabIndex = 16;
			this.swVersionLable.Text = "Current software verion";
			// 
			// programDeviceButton
			// 
			this.programDeviceButton.Enabled = false;
			this.programDeviceButton.Location = new System.Drawing.Point(19, 247);
			this.programDeviceButton.Margin = new System.Windows.Forms.Padding(4);
			this.programDeviceButton.Name = "programDeviceButton";
			this.programDeviceButton.Size = new System.Drawing.Size(152, 28);
			this.programDeviceButton.TabIndex = 14;
			this.programDeviceButton.Text = "Upload Software";
			this.programDeviceButton.UseVisualStyleBackColor = true;
			this.programDeviceButton.Click += this.programDeviceButton_Click;
			// 
			// openHexFileButton
			// 
			this.openHexFileButton.Location = new System.Drawing.Point(20, 153);
			this.openHexFileButton.Margin = new System.Windows.Forms.Padding(4);
			this.openHexFileButton.Name = "openHexFileButton";
			this.openHexFileButton.Size = new System.Drawing.Size(100, 28);
			this.openHexFileButton.TabIndex = 13;
			this.openHexFileButton.Text = "Browse...";
			this.openHexFileButton.UseVisualStyleBackColor = true;
			this.openHexFileButton.Click += this.openHexFileButton_Click;
			//
			// txtDduSoftwareVersion
			//
			this.txtDduSoftwareVersion.Enabled = false;
			this.txtDduSoftwareVersion.Location = new System.Drawing.Point(839, 151);
			this.txtDduSoftwareVersion.Margin = new System.Windows.Forms.Padding(4);
			this.txtDduSoftwareVersion.Name = "txtDduSoftwareVersion";
			this.txtDduSoftwareVersion.Size = new System.Drawing.Size(143, 22);
			this.txtDduSoftwareVersion.TabIndex = 19;
			this.txtDduSoftwareVersion.Visible = false;
			//
			// txtBacSoftwareVersion
			//
			this.txtBacSoftwareVersion.Enabled = false;
			this.txtBacSoftwareVersion.Location = new System.Drawing.Point(990, 151);
			this.txtBacSoftwareVersion.Margin = new System.Windows.Forms.Padding(4);
			this.txtBacSoftwareVersion.Name = "txtBacSoftwareVersion";
			this.txtBacSoftwareVersion.Size = new System.Drawing.Size(143, 22);
			this.txtBacSoftwareVersion.TabIndex = 20;
			this.txtBacSoftwareVersion.Visible = false;
            // 
            // SoftwareUpdate
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.txtBacSoftwareVersion);
		    this.Controls.Add(this.txtDduSoftwareVersion);
            this.Controls.Add(this.cancelSoftwareUploadButton);
            this.Controls.Add(this.swFileUpdateLable);
            this.Controls.Add(this.swVersionTextBox);
            this.Controls.Add(this.hexFileTextBox);
            this.Controls.Add(this.swVersionLable);
            this.Controls.Add(this.programDeviceButton);
            this.Controls.Add(this.openHexFileButton);
            this.Name = "SoftwareUpdate";
            this.Size = new System.Drawing.Size(1208, 500);
            this.ResumeLayout(false);
            this.PerformLayout();
		}

		private System.Windows.Forms.Button cancelSoftwareUploadButton;
		private System.Windows.Forms.Label swFileUpdateLable;
		private System.Windows.Forms.RichTextBox swVersionTextBox;
		private System.Windows.Forms.TextBox hexFileTextBox;
		private System.Windows.Forms.Label swVersionLable;
		private System.Windows.Forms.Button programDeviceButton;
		private System.Windows.Forms.Button openHexFileButton;
		private TextBox txtDduSoftwareVersion;
		private TextBox txtBacSoftwareVersion;
		private IContainer components;

		#endregion
	}
}
