/*
 * A Windows Forms dialog that sends one software file to several MiWi devices at once, showing one
 * SwUploadObject row per checked device. Rows are added and removed as the device list form
 * reports checked changes or a device raises Removed, and each change restacks the rows below the
 * start button and resizes the form to fit. Starting first checks the chosen file against every
 * row's device and starts nothing if any check fails. It then greys the button and the window's
 * Close item, and each update's done callback clears that row's started flag and restores them
 * once no row is still running.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using CytaDor.Utilities;
using System.IO;
using CytaDor.Communication.LordaDexSerialPort;
using CytaDor.Devices;
using System.Runtime.InteropServices;
using CytaDor.Forms.GuiElements;
using System.Linq;

namespace CytaDor
{
    public class multiSwUploadForm : Form
    {
        private const int SC_CLOSE = 0xF060;      //是SC_CLOSE菜单项的id
        /// <summary>
        /// Flags for EnableMenuItem, used to grey the Close item of the system menu while uploads
        /// run and to enable it again afterwards.
        /// </summary>
        private const int MF_ENABLED = 0x00000000;
        private const int MF_GRAYED = 0x00000001;
        /// <summary>
        /// One dialog is reused for every browse, and Browse rewrites its Filter each time before
        /// showing it.
        /// </summary>
        OpenFileDialog openFileForm = new OpenFileDialog();

        private MiWiDeviceListForm DeviceListForm;

        private System.ComponentModel.IContainer components;
        private TextBox filePathTextBox;
        private Button browseButton;
        private Button startUploadButton;

        [DllImport("user32.dll")]
        private static extern nint GetSystemMenu(nint hWnd, bool bRevert);
        [DllImport("user32.dll")]
        private static extern int EnableMenuItem(nint hMenu, int wIDEnableItem, int wEnable);

        public SerialPortHandler PortHandler { get; set; }
        public SerialPortHandler SerialPort { get; set; }
        /// <summary>
        /// CreateControl and CreateHandle make the window handle exist before the form is shown,
        /// which Invoke and GetSystemMenu both need when events arrive early.
        /// </summary>
        public multiSwUploadForm(MiWiDeviceListForm deviceLsitForm, SerialPortHandler port)
        {
            this.InitializeComponent();
            this.CreateControl();
            this.CreateHandle();
            this.openFileForm.FileOk += this.openFileForm_FileOk;
            this.openFileForm.Filter += "BSF files|*.bsf|All files|*.*";
            this.DeviceListForm = deviceLsitForm;
            this.DeviceListForm.DeviceCheckedChanged += this.DeviceListForm_DeviceCheckedChanged;
            this.PortHandler = port;
            this.filePathTextBox.TextChanged += filePathTextBox_TextChanged;
            // No rows exist yet, so this only fits the form to the space below the start button.
            this.setFormSize();
            this.LoadStrings();
        }
        private void LoadStrings()
        {
            this.browseButton.Text = OptionManager.GetOptionFormString("Browse");
            this.startUploadButton.Text = OptionManager.GetOptionFormString("UploadStart");
            this.Text = OptionManager.GetOptionFormString("MultiDeviceSwUpload");
        }
        /// <summary>
        /// Only MiWiFriend units have rows. The row for the removed EUI is dropped unless its
        /// transfer already succeeded, and its sender is stopped first.
        /// </summary>
        void deviceLsitForm_DeviceRemoved(object sender, IMiwiUnit removedDevice)
        {
            if ((removedDevice as MiWiFriend) == null)
                return;
            MiWiFriend removedMiWiDevice = removedDevice as MiWiFriend;
            foreach (Control ctrl in this.Controls)
            {
                if ((ctrl as SwUploadObject) != null
                    && (ctrl as SwUploadObject).MiWiDevice.EUI == removedMiWiDevice.EUI
                    && !(ctrl as SwUploadObject).TxSuccess)
                {
                    if ((ctrl as SwUploadObject).MessageDataSender != null)
                    {
                        (ctrl as SwUploadObject).MessageDataSender.Stop();
                    }
                    // Invoke cannot run on a disposed form, so removal is skipped once the form is
                    // gone.
                    if (!this.IsDisposed)
                    {
                        this.Invoke((System.Windows.Forms.MethodInvoker)(() =>
                        {
                            lock (MiWiDeviceListForm.FriendLock)
                            {
                                this.Controls.Remove(ctrl);
                                (ctrl as SwUploadObject).Dispose();
                            }
                            ;
                        }));

                        // The Controls collection was just changed, so the enumeration must stop
                        // here rather than continue over it.
                        break;
                    }
                }
            }
            // This may run on a non-UI thread, and setFormSize marshals it itself.
            this.setFormSize();
        }
        /// <summary>
        /// This runs in two passes. Rows for unchecked devices are dropped, then rows are created
        /// for newly checked devices whose EUI has no row yet.
        /// </summary>
        private void HandleDeviceCheckedChangedInMiwiDeviceListTree(List<MiWiFriend> checkedDevices)
        {
            // First remove any devices in this list that are not in the checkedDevices list
            for (int i = 0; i < this.Controls.Count; i++)
            {
                if ((this.Controls[i] as SwUploadObject) != null)
                {
                    var swUpdtObj = (SwUploadObject)this.Controls[i];

                    bool found = false;
                    foreach (var device in checkedDevices)
                    {
                        if (swUpdtObj != null && (swUpdtObj.MiWiDevice.EUI == device.EUI))
                        {
                            found = true;
                        }
                    }
                    if (!found)
                    {
                        // A row whose transfer has started stays even after its device is
                        // unchecked, so the update keeps its progress display and its started
                        // flag.
                        if (!swUpdtObj.TxStarted)
                        {
                            (this.Controls[i] as SwUploadObject).Tag = null;
                            this.Controls.RemoveAt(i);
                            // RemoveAt shifts the next control into index i, so i is stepped back
                            // to avoid skipping it.
                            i--;
                        }
                    }
                }
            }
            // Now add any devices that are in the checkedDevices list but not in this list
            foreach (var device in checkedDevices)
            {
                // Despite the name, true here means no row exists for this EUI yet. It turns false
                // on a match, and then no duplicate row is added.
                bool foundEui = true;
                foreach (Control miWiDeviveSwUploadListObject in this.Controls)
                {
                    if ((miWiDeviveSwUploadListObject as SwUploadObject) != null)
                    {
                        if ((miWiDeviveSwUploadListObject as SwUploadObject).MiWiDevice.EUI == device.EUI)
                        {
                            foundEui = false;
                            break;
                        }
                    }
                }
                if (foundEui)
                {
                    SwUploadObject swUploadObject = new SwUploadObject(device);
                    this.Controls.Add(swUploadObject);
                    // DeviceRemovedEventHadnler unsubscribes itself after it runs, so each added
                    // row gets one removal callback.
                    device.Removed += this.DeviceRemovedEventHadnler;
                }

            }
            this.setFormSize();
        }
        private void setFormSize()
        {
            // Rows start 10 px below the start button, and height tracks the bottom of the last
            // row plus that gap.
            int topPosition = this.startUploadButton.Bottom + 10;
            int height = topPosition;
            // Removal events can arrive off the UI thread, so the layout is marshalled there when
            // needed.
            if (this.InvokeRequired)
            {
                this.Invoke((System.Windows.Forms.MethodInvoker)(() =>
                {
                    CalculateAndSetFormSize(ref topPosition, ref height);
                }));
            }
            else
            {
                CalculateAndSetFormSize(ref topPosition, ref height);
            }

        }
        /// <summary>
        /// Rows are stacked at the button's left edge with a 10 px gap. For example, with the
        /// button bottom at 90, a 50 px row sits at 100, the next top becomes 160, and the form
        /// height is set to 200. Min and max sizes are set equal to lock the size.
        /// </summary>
        private void CalculateAndSetFormSize(ref int topPosition, ref int height)
        {
            foreach (Control ctrl in this.Controls)
            {
                if (ctrl as SwUploadObject != null)
                {
                    ctrl.Left = this.startUploadButton.Left;
                    ctrl.Top = topPosition;
                    topPosition = ctrl.Bottom + 10;
                    height = topPosition;
                    ctrl.Show();
                }
            }
            this.MaximumSize = new System.Drawing.Size(this.Width, height + 40);
            this.MinimumSize = this.MaximumSize;
            this.Size = this.MaximumSize;
            this.Refresh();
        }
        /// <summary>
        /// The filter defaults to BSF only and gains .inm package files when any row is a BAC
        /// device at version 1.6.18 or later.
        /// </summary>
        private void Browse()
        {
            // Before opening the file dialog, filter to accept only BSF files
            this.openFileForm.Filter = "BSF files|*.bsf";
            // if the form contains any SCU devices, then filter to accept BSF and package files
            var objs = this.Controls.OfType<Forms.GuiElements.SwUploadObject>();
            foreach (var obj in objs)
            {
                if (obj.MiWiDevice.DeviceType == EDeviceType.BAC
                    && obj.MiWiDevice.SwVersion >= new Version(1, 6, 18))
                {
                    this.openFileForm.Filter = "Lordadex package files|*.inm|BSF files|*.bsf";
                    break;
                }

            }
            // A confirmed choice reaches the path box through openFileForm_FileOk.
            this.openFileForm.ShowDialog();

        }
        private void StartUpload()
        {
            var objs = this.Controls.OfType<Forms.GuiElements.SwUploadObject>();
            // With no rows there is nothing to upload, so the user is told to select units.
            if (objs.Count() == 0)
            {
                LordaDexMessageBox.Show(OptionManager.GetOptionFormString("selectUnitsToUpload"), false);
                return;
            }
            // First validate all the uploaded files. Make sure they correspond to the slected devices
            // If there's a mismatch, don't begin the upload process
            foreach (var item in objs)
            {
                // Every device is checked before any update starts, so one mismatch cancels the
                // whole batch.
                if (!Communication.DeviceUpdate.SoftwareUpdateUtilities.ValidateSwFile(filePathTextBox.Text, item.MiWiDevice))
                {
                    LordaDexMessageBox.Show($"{OptionManager.GetOptionFormString("PleaseSelectAValidSoftwareFileForDevice")} {item.MiWiDevice.EUI}", false);
                    return;
                }
            }
            // The button and the Close item are greyed so the form cannot be closed or restarted
            // while updates run.
            Utilities.Invoker.Gui(this, () => {
                this.startUploadButton.Enabled = false; 
                EnableMenuItem(GetSystemMenu(this.Handle, false), SC_CLOSE, MF_GRAYED);
            });
            
            foreach (var item in objs)
            {
                // Each row gets its own interaction object, so every updater reports to that row's
                // progress bar and status box.
                Forms.OptionsFormInteraction optionsFormInteraction = new Forms.OptionsFormInteraction()
                {
                    ProgressBar = item.progressBar,
                    StatusBox = item.infoTextBox
                };
                // The flag is set before the update starts, which keeps the row when its device is
                // unchecked and lets the done handler count running rows.
                item.TxStarted = true;
                // The updater is chosen from the file path, so every row in a batch uses the same
                // kind of updater.
                item.Updater = Communication.DeviceUpdate.SoftwareUpdateUtilities.GetUpdater(this.filePathTextBox.Text);
                item.Updater.OnSoftwareUpdateDone += Updater_OnSoftwareUpdateDone;
                item.Updater.StartUpdate(this.filePathTextBox.Text, item.MiWiDevice, optionsFormInteraction);
            }
        }

        /// <summary>
        /// actions is a lazy query over Controls, so the running count below sees the flag just
        /// cleared. For example, with three rows, after two finish one is still running, and the
        /// button stays disabled.
        /// </summary>
        private void Updater_OnSoftwareUpdateDone(bool success, Devices.Device device)
        {
            var actions = this.Controls.OfType<SwUploadObject>();
            var action = actions.FirstOrDefault(w => w.MiWiDevice.EUI == device.EUI);
            if (action != null)
                action.TxStarted = false;
            bool enable = false;
            if (actions.Where(w => w.TxStarted).Count() == 0)
                enable = true;

            Utilities.Invoker.Gui(this, () =>
            {
                this.startUploadButton.Enabled = enable;
                // The Close item is only re-enabled when the last running update has finished.
                if (enable) 
                {
                   EnableMenuItem(GetSystemMenu(this.Handle, false), SC_CLOSE, MF_ENABLED);
                }
            });
        }

        /// <summary>
        /// After one removal the handler is detached, so a later Removed from the same unit does
        /// not call it again.
        /// </summary>
        private void DeviceRemovedEventHadnler(CytaDor.Devices.IMiwiUnit removedDevice)
        {
            this.deviceLsitForm_DeviceRemoved(null, removedDevice);
            removedDevice.Removed -= DeviceRemovedEventHadnler;
        }
        /// <summary>
        /// The button is enabled only while the path names an existing file. Whether that file
        /// suits the devices is checked in StartUpload.
        /// </summary>
        void filePathTextBox_TextChanged(object sender, EventArgs e)
        {
            this.startUploadButton.Enabled = File.Exists(filePathTextBox.Text);
        }
        void DeviceListForm_DeviceCheckedChanged(object sender, List<MiWiFriend> checkedDevices)
        {
            this.HandleDeviceCheckedChangedInMiwiDeviceListTree(checkedDevices);
        }

        /// <summary>
        /// Setting the text raises TextChanged, which then enables or disables the start button.
        /// </summary>
        private void openFileForm_FileOk(object sender, System.ComponentModel.CancelEventArgs e)
        {
            if (!e.Cancel)
            {
                this.filePathTextBox.Text = this.openFileForm.FileName;
            }
        }
        private void browseButton_Click(object sender, EventArgs e)
        {
           this.Browse();
        }

        private void StartUploadButton_Click(object sender, EventArgs e)
        {
            this.StartUpload();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && this.components != null)
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The fixed 431x140 size set here is replaced by setFormSize, which runs from the
        /// constructor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(multiSwUploadForm));
            this.filePathTextBox = new TextBox();
            this.browseButton = new Button();
            this.startUploadButton = new Button();
            this.SuspendLayout();
            // 
            // filePathTextBox
            // 
            this.filePathTextBox.Location = new System.Drawing.Point(12, 12);
            this.filePathTextBox.Name = "filePathTextBox";
            this.filePathTextBox.Size = new System.Drawing.Size(356, 20);
            this.filePathTextBox.TabIndex = 0;
            // 
            // browseButton
            // 
            this.browseButton.Location = new System.Drawing.Point(12, 38);
            this.browseButton.Name = "browseButton";
            this.browseButton.Size = new System.Drawing.Size(75, 23);
            this.browseButton.TabIndex = 1;
            this.browseButton.Text = "Browse";
            this.browseButton.UseVisualStyleBackColor = true;
            this.browseButton.Click += new EventHandler(this.browseButton_Click);
            // 
            // startUploadButton
            // 
            this.startUploadButton.Enabled = false;
            this.startUploadButton.Location = new System.Drawing.Point(12, 67);
            this.startUploadButton.Name = "startUploadButton";
            this.startUploadButton.Size = new System.Drawing.Size(75, 23);
            this.startUploadButton.TabIndex = 2;
            this.startUploadButton.Text = "Start Upload";
            this.startUploadButton.UseVisualStyleBackColor = true;
            this.startUploadButton.Click += new EventHandler(this.StartUploadButton_Click);
            // 
            // multiSwUploadForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(415, 102);
            this.Controls.Add(this.startUploadButton);
            this.Controls.Add(this.browseButton);
            this.Controls.Add(this.filePathTextBox);
            this.Icon = (System.Drawing.Icon)resources.GetObject("$this.Icon");
            this.MaximizeBox = false;
            this.MaximumSize = new System.Drawing.Size(431, 140);
            this.MinimumSize = new System.Drawing.Size(431, 140);
            this.Name = "multiSwUploadForm";
            this.Text = "Multi Device Software Upload";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
    /// <summary>
    /// Single-bit masks. Output1Off sets no bit.
    /// </summary>
    struct DigitalIoBits
    {
        static public uint Output1Off = 0x00000000;
        static public uint Output1On = 0x00000008;
        /// <summary>
        /// The masks are distinct bits filling the low byte (0x01 to 0x80), so they can be combined
        /// with OR and tested with AND.
        /// </summary>
        static public uint Telemetry_RX = 0x00000001;
        static public uint BacklightButton = 0x00000002;
        static public uint PanicButton = 0x00000004;
        static public uint ExternalDisplayPowerOff = 0x00000010;
        static public uint ICD3Enabled = 0x00000020;
        static public uint MagnetPowerOn = 0x00000040;
        static public uint Feed5VThrough100Ohm = 0x00000080;
    }
}
