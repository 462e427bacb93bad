/*
 * Hosts the per-device service window of the MDI application: one TabControl whose pages
 * ShowRelatedTabs rebuilds from the login state, the user's authorities and the selected device's
 * type. SetDevice and ClearDevice change the selection and pass it to every tab control in
 * Alltabs, which InitForm must build first. The form's own MAC, calibration, log and delivery-test
 * pages build RadioTxMessage payloads and send them through a BacMessageListDataSender kept in
 * MessageDataSender. The success and failure callbacks share the status box and progress bar and
 * re-enable controls through EnableCommunicationButtons. Bac settings can also be saved to and
 * loaded from .bcf XML files.
 */
namespace CytaDor
{
    using CytaDor;
    using CytaDor.Communication;
    using CytaDor.Communication.Messages;
    using CytaDor.Communication.MessageListSender;
    using CytaDor.Devices;
    using CytaDor.Forms;
    using CytaDor.Forms.OptionsFormTabs;
    using CytaDor.Forms.OptionsFormTabs.SpirocomTabs;
    using CytaDor.Language.BacLanguage;
    using CytaDor.Language.BacLanguage.StorageObjects;
    using CytaDor.Utilities;
    using NLog;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Configuration;
    using System.Drawing;
    using System.Globalization;
    using System.IO;
    using System.Linq;
    using System.Runtime.InteropServices;
    using System.Text.RegularExpressions;
    using System.Threading;
    using System.Threading.Tasks;
    using System.Windows.Forms;
    using System.Xml;
    using Message = CytaDor.Communication.Messages.Message;

    public class OptionsForm : Form
    {
        /// <summary>
        /// Values for the Win32 EnableMenuItem call: SC_CLOSE is the system-menu Close command,
        /// MF_ENABLED (0) and MF_GRAYED (1) are its states. The calls below pass the same values as
        /// literals (0xf060 with 0 or 1), so changing these constants alone changes nothing.
        /// </summary>
        private const int SC_CLOSE = 0xf060;
        private const int MF_ENABLED = 0;
        private const int MF_GRAYED = 1;
        private ToolTip _tooltip;
        /// <summary>
        /// Last tab the user chose, kept by optionTabControl_TabIndexChanged. SetDevice reselects
        /// the page with the same Name after rebuilding the tab set, so the user stays on, for
        /// example, the Log page when switching between two units of the same type.
        /// </summary>
        private TabPage selectedTabPage;
        /// <summary>
        /// Sender of the current form-level operation (MAC write, calibration step, time, log clear
        /// or download, sound tests). Each operation replaces it without stopping the previous one,
        /// and cancelMessageDataSender and OnFormClosed act only on the latest.
        /// </summary>
        private BacMessageListDataSender MessageDataSender;
        /// <summary>
        /// Status box background captured in InitForm before any operation colors it.
        /// EnableCommunicationButtons(false) restores it, so the red or green result of the last
        /// operation is cleared when a new one starts.
        /// </summary>
        private Color defaultTextboxColor;
        private const int txPacketSize = 0x2a;
        /// <summary>
        /// Backing field for all three device properties: every setter writes here, and the typed
        /// getters cast it.
        /// </summary>
        private Device _selectedDevice;
        /// <summary>
        /// Address last taken from the address file by getMacFFileButton_Click, as 16 hex digits.
        /// </summary>
        private string macAddressFromFile = "";
        /// <summary>
        /// Hex text of the eight boxes as SetMacAddress sent it. After a successful write it
        /// becomes the LAST USED line when the address came from the file.
        /// </summary>
        private string newMacAddress;
        /// <summary>
        /// Only cleared in Detach; nothing in this form assigns it.
        /// </summary>
        private MiWiDeviceListForm deviceList;
        /// <summary>
        /// Calibration step: 0 idle, 1 ready to send zero pressure, 2 ready to send the max
        /// pressure, 3 ready to save. A click moves 0 to 1 directly; later steps advance only in
        /// calibDataSender_MsgListSendSuccess, and a failure or Cancel returns to 0.
        /// </summary>
        private int calibrationMode;
        private static NLog.Logger logger = LogManager.GetCurrentClassLogger();
        /// <summary>
        /// Set while SetDevice prints the unit's EUI into the boxes, so textbox_TextChanged does
        /// not mark the MAC as changed for text the program wrote itself.
        /// </summary>
        private bool _isPrintingMacAddress;
        /// <summary>
        /// State to restore when the communication buttons come back on. setButtonEnableState saves
        /// the current state here before switching to Disabled, and skips saving when already
        /// Disabled, so the real earlier state is not overwritten.
        /// </summary>
        private MacTabState _oldMacTabState;
        private MacTabState _macTabState;
        /// <summary>
        /// Shared progress bar and status box handed to every tab control in InitUserControlTabs;
        /// OnFormClosed disposes it when a sender exists.
        /// </summary>
        private OptionsFormInteraction m_interactionControls;
        /// <summary>
        /// Every tab user control, in the order InitUserControlTabs adds them. SetToolTip,
        /// LoadStrings, EnableCommunicationButtons, ClearDevice and SetDevice walk it, so it must
        /// be filled before any of them runs.
        /// </summary>
        private List<IGarratixUserControl> Alltabs;
        private IContainer components;
        private OpenFileDialog openMacFileDialog;
        private RichTextBox configSettingsStatusTxtBox;
        private Label configSettingsStatusLable;
        private ProgressBar statusProgressBar;
        private MenuStrip menuStrip1;
        private ToolStripMenuItem fileToolStripMenuItem;
        private ToolStripMenuItem saveAsToolStripMenuItem;
        private ToolStripMenuItem openToolStripMenuItem;
        private TabPage UserSettingsTab;
        private BacUserSettings CtrlBacUserSettings;
        private TabPage HudSettingsTab;
        private HudServiceSettings CtrlHudServiceSettings;
        private TabPage serviceSettingsTab;
        private BacServiceSettings CtrlBacServiceSettings;
        private TabPage FactorySettingsTab;
        private BacFactorySettings CtrlBacFactorySettings;
        private TabPage SpirocomDongleSettingsTab;
        private SpirocomDongleSettings SpirocomDongleSettingsControl;
        private TabPage EcbSettingsTab;
        private EcbSettings EcbSettingsControl;
        private TabPage UpdateEcbTab;
        private UpdateEcb updateEcbControl;
        private TabPage UpdateSpirocomTab;
        private UpdateSpirocom updateSpirocomControl;
        private TabPage consoleTab;
        private GarratixConsole garratixConsoleControl;
        private TabPage spirocomSettingsTab;
        private SpirocomSettings spirocomSettingsControl;
        private TabPage deliveryTestTab;
        private GroupBox groupBox3;
        private Button startPreAlarmButton;
        private Button startFullalarmButton;
        private GroupBox groupBox2;
        private Label label3;
        private NumericUpDown frequencyUpDown;
        private Button testSoundButton;
        private GroupBox groupBox1;
        private CheckBox rightSounderCheckBox;
        private CheckBox leftSounderCheckBox;
        private Button stopSoundButton;
        private TabPage logTab;
        private Button btn_clearNeedsService;
        private Button cancelLogDownloadButton;
        private Button clearLogButton;
        private Button setTimeButton;
        private Button downLoadLogButton;
        private TabPage swUpdateTab;
        private SoftwareUpdate swUpdateControl;
        private TabPage hudSettingsForBacTab;
        private HudSettingsForBac hudSettingsForBacControl;
        private TabPage calibrationTab;
        private Label label6;
        private Label calibMaxPressureLabel;
        private NumericUpDown calibMaxPressureUpDown;
        private RichTextBox calibrationTextBox;
        private Button canselCalibrationButton;
        private Button setCalibrationButton;
        private TabPage macAddressTab;
        private Label warningLable;
        private Button manualMacButton;
        private Label FileNameLable;
        private TextBox fileNameTextBox;
        private TextBox MacAddressTextBox8;
        private TextBox MacAddressTextBox7;
        private TextBox MacAddressTextBox6;
        private TextBox MacAddressTextBox5;
        private TextBox MacAddressTextBox4;
        private TextBox MacAddressTextBox3;
        private TextBox MacAddressTextBox2;
        private TextBox MacAddressTextBox1;
        private Button getMacFFileButton;
        private Button openMacFile;
        private Label eepromMacAddress;
        private Label macAddressLable;
        private Button SetMacButton;
        private TabPage tabPassword;
        private PasswordUserControl passwordUserControl;
        private TabControl optionTabControl;
        private TabPage SpirocomDongleUpdateTab;
        private SpirocomDongleUpdate SpirocomDongleUpdateControl;
        private TabPage UpdateNLightTab;
        private UpdateNLight updateNLightControl;

        /// <summary>
        /// Returns the window's system menu; with bRevert false it gives the current menu so items
        /// in it can be grayed.
        /// </summary>
        [DllImport("user32.dll")]
        private static extern IntPtr GetSystemMenu(IntPtr hWnd, bool bRevert);

        /// <summary>
        /// Enables or grays a system-menu item; the form grays Close while its buttons are disabled
        /// and enables it again afterwards.
        /// </summary>
        [DllImport("user32.dll")]
        private static extern int EnableMenuItem(IntPtr hMenu, int wIDEnableItem, int wEnable);

        private Device SelectedDevice
        {
            get => 
                this._selectedDevice;
            set => 
                this._selectedDevice = value;
        }

        /// <summary>
        /// Null when the selected device is not a MiWiFriend; the RadioTxMessage builders below
        /// take their target from here.
        /// </summary>
        private MiWiFriend SelectedMiwiFriend
        {
            get => 
                this.SelectedDevice as MiWiFriend;
            set => 
                this._selectedDevice = value;
        }

        /// <summary>
        /// Null unless the selected device is a USBSerialDevice; the setter replaces the selection
        /// like the other two.
        /// </summary>
        private USBSerialDevice SelectedUSBDevice
        {
            get => 
                this.SelectedDevice as USBSerialDevice;
            set => 
                this._selectedDevice = value;
        }

        /// <summary>
        /// Setting a new value reapplies the MAC tab's control states through
        /// setTextboxesEnableState. Assigning the current value again does nothing, and code that
        /// writes _macTabState directly skips the refresh.
        /// </summary>
        private MacTabState MacTabState
        {
            get => 
                this._macTabState;
            set
            {
                if (this._macTabState != value)
                {
                    this._macTabState = value;
                    this.setTextboxesEnableState();
                }
            }
        }

        /// <summary>
        /// Only builds the controls; InitForm must still run to wire events, build Alltabs and set
        /// the first tab set.
        /// </summary>
        public OptionsForm()
        {
            this.InitializeComponent();
            this.CreateControl();
            this._tooltip = new ToolTip();
        }

        public OptionsForm(MiWiFriend device) : this()
        {
            this.SetDevice(device);
        }

        /// <summary>
        /// Finishes setup once the MDI parent is known. Order matters: MdiParent is set first
        /// because InitUserControlTabs hands it to each tab, m_interactionControls must exist
        /// before those Init calls, and Alltabs must be filled before LoadStrings, SetToolTip and
        /// EnableCommunicationButtons walk it.
        /// </summary>
        public void InitForm(BacMiMDIParent parent)
        {
            base.MdiParent = parent;
            this.calibrationMode = 0;
            this.openMacFileDialog.FileOk += new CancelEventHandler(this.openMacFileDialog_FileOk);
            this.getMacFFileButton.Enabled = false;
            // The two menu items are changed on the form's thread; the same assignments run
            // directly when already on it.
            if (base.InvokeRequired)
            {
                base.Invoke((MethodInvoker) delegate {
                    this.saveAsToolStripMenuItem.Enabled = false;
                    this.openToolStripMenuItem.Enabled = false;
                });
            }
            else
            {
                this.saveAsToolStripMenuItem.Enabled = false;
                this.openToolStripMenuItem.Enabled = false;
            }
            // Wires the eight MAC boxes (every TextBox on the tab except the file path) for
            // select-all on click or focus, hex filtering, and zero padding on leave. Buttons on
            // the tab get Enter-to-click.
            foreach (Control control in this.macAddressTab.Controls)
            {
                if (((control is TextBox) && (control != this.fileNameTextBox)) && (control != null))
                {
                    control.MouseClick += new MouseEventHandler(this.textbox_MouseClick);
                    control.GotFocus += new EventHandler(this.textbox_MouseClick);
                    control.TextChanged += new EventHandler(this.textbox_TextChanged);
                    control.LostFocus += new EventHandler(this.textbox_LostFocus);
                }
                if (control is Button)
                {
                    control.KeyUp += new KeyEventHandler(this.ctrl_KeyUp);
                }
            }
            this.calibrationTextBox.Text = "";
            this.setCalibrationButton.Text = OptionManager.GetApplicationMessageString("StartCalibration");
            this.fileNameTextBox.Text = OptionManager.GetMacFilePath();
            // Starts the MAC tab with no address loaded: Set is off, the file and manual controls
            // are on and the warning is shown.
            this.MacTabState = CytaDor.MacTabState.UnInitialized;
            this.defaultTextboxColor = this.configSettingsStatusTxtBox.BackColor;
            // The handler records the chosen tab in selectedTabPage; SetDevice detaches it while
            // it rebuilds the pages.
            this.optionTabControl.SelectedIndexChanged += new EventHandler(this.optionTabControl_TabIndexChanged);
            this.m_interactionControls = new OptionsFormInteraction { 
                ProgressBar = this.statusProgressBar,
                StatusBox = this.configSettingsStatusTxtBox
            };
            this.InitUserControlTabs();
            this.LoadStrings();
            this.SetToolTip(this._tooltip);
            // Starts with every communication button off; this also moves the MAC tab to Disabled
            // and stores UnInitialized as the state to restore once a device is set.
            this.EnableCommunicationButtons(false);
            // With no device yet, only the password page (when logged out) and, for developers,
            // the console appear.
            this.ShowRelatedTabs();
        }

        /// <summary>
        /// Collects the fifteen tab controls and calls Init on each with the MDI parent and the
        /// shared status and progress controls.
        /// </summary>
        private void InitUserControlTabs()
        {
            this.Alltabs = new List<IGarratixUserControl>();
            this.Alltabs.Add(this.spirocomSettingsControl);
            this.Alltabs.Add(this.garratixConsoleControl);
            this.Alltabs.Add(this.updateSpirocomControl);
            this.Alltabs.Add(this.passwordUserControl);
            this.Alltabs.Add(this.swUpdateControl);
            this.Alltabs.Add(this.hudSettingsForBacControl);
            this.Alltabs.Add(this.updateEcbControl);
            this.Alltabs.Add(this.EcbSettingsControl);
            this.Alltabs.Add(this.SpirocomDongleSettingsControl);
            this.Alltabs.Add(this.CtrlBacFactorySettings);
            this.Alltabs.Add(this.CtrlBacServiceSettings);
            this.Alltabs.Add(this.CtrlHudServiceSettings);
            this.Alltabs.Add(this.CtrlBacUserSettings);
            this.Alltabs.Add(this.SpirocomDongleUpdateControl);
            this.Alltabs.Add(this.updateNLightControl);
            using (List<IGarratixUserControl>.Enumerator enumerator = this.Alltabs.GetEnumerator())
            {
                while (enumerator.MoveNext())
                {
                    enumerator.Current.Init(base.MdiParent as BacMiMDIParent, this.m_interactionControls);
                }
            }
        }

        /// <summary>
        /// Detaches this form from the last sender, stops it and disposes the shared interaction
        /// controls. Each unsubscribe has its own try, so one failure does not skip the rest; the
        /// outer catch keeps the close going on any other error. When no sender was ever created,
        /// the interaction controls are left alone.
        /// </summary>
        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            try
            {
                if (this.MessageDataSender != null)
                {
                    try
                    {
                        this.MessageDataSender.MsgListSendFail -= new OnMessageListSendFail(this.SettingsDataSender_MsgListSendFail);
                    }
                    catch (Exception exception)
                    {
                        LordaDexMessageBox.Show(exception.Message + Environment.NewLine + exception.StackTrace, true);
                        logger.Error<Exception>(exception);
                    }
                    try
                    {
                        this.MessageDataSender.MsgListSendReply -= new OnMessageListSendReply(this.onLogMessageReply);
                    }
                    catch (Exception exception2)
                    {
                        LordaDexMessageBox.Show(exception2.Message + Environment.NewLine + exception2.StackTrace, true);
                        logger.Error<Exception>(exception2);
                    }
                    this.MessageDataSender.Stop();
                    this.MessageDataSender = null;
                    this.m_interactionControls.Dispose();
                    this.m_interactionControls = null;
                }
            }
            catch (Exception exception3)
            {
                logger.Error<Exception>(exception3);
            }
            base.OnFormClosed(e);
        }

        /// <summary>
        /// Passes the same ToolTip instance to every tab control.
        /// </summary>
        public void SetToolTip(ToolTip toolTip)
        {
            using (List<IGarratixUserControl>.Enumerator enumerator = this.Alltabs.GetEnumerator())
            {
                while (enumerator.MoveNext())
                {
                    enumerator.Current.SetTooltip(toolTip);
                }
            }
        }

        /// <summary>
        /// Reapplies localized text: first each tab control's own strings, then this form's page
        /// titles, buttons and menu. Also rerun on every language change through
        /// OptionsForm_OnLanguageChange.
        /// </summary>
        public void LoadStrings()
        {
            using (List<IGarratixUserControl>.Enumerator enumerator = this.Alltabs.GetEnumerator())
            {
                while (enumerator.MoveNext())
                {
                    enumerator.Current.LoadStrings();
                }
            }
            this.configSettingsStatusLable.Text = OptionManager.GetOptionFormString("Status");
            this.serviceSettingsTab.Text = OptionManager.GetOptionFormString("ServiceSettings");
            this.FactorySettingsTab.Text = OptionManager.GetOptionFormString("FactorySettings");
            this.UserSettingsTab.Text = OptionManager.GetOptionFormString("TelemetrySettings");
            this.hudSettingsForBacTab.Text = OptionManager.GetOptionFormString("HUDSettings");
            // Built from the fixed prefix "HUD " plus the ServiceSettings string, so no separate
            // key is needed.
            this.HudSettingsTab.Text = "HUD " + OptionManager.GetOptionFormString("ServiceSettings");
            this.SpirocomDongleUpdateTab.Text = OptionManager.GetOptionFormString("SpirocomDongleUpdate");
            this.UpdateSpirocomTab.Text = OptionManager.GetOptionFormString("UpdateSpirocom");
            this.spirocomSettingsTab.Text = OptionManager.GetOptionFormString("SpirocomSettings");
            this.swUpdateTab.Text = OptionManager.GetOptionFormString("UpdateSoftware");
            this.logTab.Text = OptionManager.GetOptionFormString("Log");
            this.downLoadLogButton.Text = OptionManager.GetOptionFormString("DownloadLog");
            this.clearLogButton.Text = OptionManager.GetOptionFormString("ClearLog");
            this.setTimeButton.Text = OptionManager.GetOptionFormString("SetTime");
            this.cancelLogDownloadButton.Text = OptionManager.GetOptionFormString("Cancel");
            this.calibrationTab.Text = OptionManager.GetOptionFormString("Calibration");
            this.canselCalibrationButton.Text = OptionManager.GetOptionFormString("Cancel");
            this.calibMaxPressureLabel.Text = OptionManager.GetOptionFormString("CalibrationMaxPressure");
            this.macAddressTab.Text = OptionManager.GetOptionFormString("MacAddress");
            this.FileNameLable.Text = OptionManager.GetOptionFormString("FileName");
            this.openMacFile.Text = OptionManager.GetOptionFormString("Browse");
            this.getMacFFileButton.Text = OptionManager.GetOptionFormString("GetNewMacFromFile");
            this.SetMacButton.Text = OptionManager.GetOptionFormString("SetMacAddressToDevice");
            this.manualMacButton.Text = OptionManager.GetOptionFormString("EnableManualMac");
            this.saveAsToolStripMenuItem.Text = OptionManager.GetOptionFormString("SaveAs");
            this.openToolStripMenuItem.Text = OptionManager.GetOptionFormString("Open");
            this.fileToolStripMenuItem.Text = OptionManager.GetOptionFormString("File");
            this.UpdateEcbTab.Text = OptionManager.GetOptionFormString("UpdateECB");
            this.EcbSettingsTab.Text = OptionManager.GetOptionFormString("ECBSettings");
            this.UpdateNLightTab.Text = OptionManager.GetOptionFormString("UpdateNLight");
        }

        public void ApplyOptions()
        {
            this.UpdateTitleText();
        }

        public IMiwiUnit GetMiWiDevice() => 
            this.SelectedMiwiFriend;

        /// <summary>
        /// Passes the flag to every tab control, then sets this form's own buttons and the Close
        /// item. Disabling also resets the status box color. Enabling leaves the cancel-download
        /// button off, so only downLoadLogButton_Click turns it on, after its own disable call.
        /// </summary>
        public void EnableCommunicationButtons(bool enable)
        {
            using (List<IGarratixUserControl>.Enumerator enumerator = this.Alltabs.GetEnumerator())
            {
                while (enumerator.MoveNext())
                {
                    enumerator.Current.EnableCommunicationButtons(enable);
                }
            }
            Invoker.Gui(this, delegate {
                this.setButtonEnableState(enable);
                this.EnableSystemButtons(enable);
                if (!enable)
                {
                    this.configSettingsStatusTxtBox.BackColor = this.defaultTextboxColor;
                }
                else
                {
                    this.cancelLogDownloadButton.Enabled = false;
                }
            });
        }

        /// <summary>
        /// A busy device forces every button off even when enable is true, as during a log download
        /// where IsBusy is set. The clear-needs-service button follows enable only for a Bac with
        /// software 2.4.0 or later; older Bacs keep it off, and other device types leave it
        /// untouched.
        /// </summary>
        private void setButtonEnableState(bool enable)
        {
            if ((this.SelectedDevice != null) && this.SelectedDevice.IsBusy)
            {
                enable = false;
            }
            // Trace: in MacFromFile, a disable stores MacFromFile in _oldMacTabState and sets
            // Disabled; a second disable keeps the stored value; an enable restores MacFromFile.
            if (enable)
            {
                this.MacTabState = this._oldMacTabState;
            }
            else
            {
                if (this._macTabState != CytaDor.MacTabState.Disabled)
                {
                    this._oldMacTabState = this._macTabState;
                }
                this.MacTabState = CytaDor.MacTabState.Disabled;
            }
            this.setCalibrationButton.Enabled = enable;
            this.canselCalibrationButton.Enabled = enable;
            this.downLoadLogButton.Enabled = enable;
            this.clearLogButton.Enabled = enable;
            Bac device = this._selectedDevice as Bac;
            if (device != null)
            {
                this.btn_clearNeedsService.Enabled = (device.SwVersion >= new Version(2, 4, 0)) ? enable : false;
            }
            this.setTimeButton.Enabled = enable;
            this.stopSoundButton.Enabled = enable;
            this.testSoundButton.Enabled = enable;
            this.startFullalarmButton.Enabled = enable;
            this.startPreAlarmButton.Enabled = enable;
        }

        /// <summary>
        /// Clears the selection. When a device is passed, as the Removed event does, it returns
        /// early if both EUIs are known and differ, so removal of some other unit leaves the form
        /// alone; called with no argument it always clears. It detaches events, empties every tab
        /// control's device and, if the form is visible, disables communication, enables Close and
        /// the logbook menu and rebuilds the tabs.
        /// </summary>
        public void ClearDevice(Device device = null)
        {
            if (((device != null) && (this.SelectedDevice?.EUI != (EUIObject) null)) && (device.EUI != this.SelectedDevice.EUI))
            {
                return;
            }
            if (this.SelectedMiwiFriend != null)
            {
                this.UnSubscribeToMiwiUnitEvents(this.SelectedMiwiFriend);
            }
            Invoker.Gui(this.macAddressLable, delegate {
                this.macAddressLable.Text = "No device selected";
            });
            if (device != null)
            {
                device.DisplaystringChangedEvent -= new DeviceEvent(this.OnDevice_StringChanged);
            }
            if (this.SelectedDevice != null)
            {
                this.SelectedDevice.SetSynchronizationContext(null);
            }
            this.SelectedDevice = null;
            this.UpdateTitleText();
            using (List<IGarratixUserControl>.Enumerator enumerator = this.Alltabs.GetEnumerator())
            {
                while (enumerator.MoveNext())
                {
                    enumerator.Current.SelectedDevice = null;
                }
            }
            // The UI part is one delegate so it runs on the form's thread either way; the Visible
            // check skips menu and tab work for a hidden form.
            Action tmp = delegate {
                this.saveAsToolStripMenuItem.Enabled = false;
                this.openToolStripMenuItem.Enabled = false;
                if (base.Visible)
                {
                    this.EnableCommunicationButtons(false);
                    EnableMenuItem(GetSystemMenu(base.Handle, false), 0xf060, 0);
                    ((BacMiMDIParent) base.MdiParent).EnableLogBookMenu(true);
                    this.ShowRelatedTabs();
                }
            };
            if (base.InvokeRequired)
            {
                base.Invoke((MethodInvoker) delegate {
                    tmp();
                });
            }
            else
            {
                tmp();
            }
        }

        private void ShowRelatedTabs()
        {
            // Focus leaves the tab pages first: Mono moves focus from a removed page back onto the
            // emptied tab control, whose SelectedTab then throws.
            this.ActiveControl = this.optionTabControl;
            this.optionTabControl.TabPages.Clear();
            // Logged-out users see only the password page. Logged-in users see the pages for the
            // selected device's type, filtered by their authorities, and none without a device.
            if (LogInHandler.UserLogedIn())
            {
                if (this.SelectedDevice != null)
                {
                    // Type mapping: 1 ShowBacRelatedTabs, 4 ShowHudRelatedTabs, 6
                    // ShowSpirocomRelatedTabs, 7 ShowInComRelatedTabs, 5 ShowEcbRelatedTabs, 8
                    // ShowSpirocomDongleRelatedTabs, 11 ShowNLightRelatedTabs; any other type adds
                    // nothing.
                    if (this.SelectedDevice.DeviceType == 1)
                    {
                        this.ShowBacRelatedTabs();
                    }
                    else if (this.SelectedDevice.DeviceType == 4)
                    {
                        this.ShowHudRelatedTabs();
                    }
                    else if (this.SelectedDevice.DeviceType == 6)
                    {
                        this.ShowSpirocomRelatedTabs();
                    }
                    else if (this.SelectedDevice.DeviceType == 7)
                    {
                        this.ShowInComRelatedTabs();
                    }
                    else if (this.SelectedDevice.DeviceType == 5)
                    {
                        this.ShowEcbRelatedTabs();
                    }
                    else if (this.SelectedDevice.DeviceType == 8)
                    {
                        this.ShowSpirocomDongleRelatedTabs();
                    }
                    else if (this.SelectedDevice.DeviceType == 11)
                    {
                        this.ShowNLightRelatedTabs();
                    }
                }
            }
            else
            {
                this.optionTabControl.TabPages.Add(this.tabPassword);
            }
            // Checked apart from the login branch above and added last, so the console page always
            // sits at the end.
            if (LogInHandler.CurrentUserHasAuthority(LogInHandler.Authorities.Developer))
            {
                this.optionTabControl.TabPages.Add(this.consoleTab);
            }
        }

        /// <summary>
        /// Page order: update, then the factory group (MAC, calibration, factory settings, delivery
        /// tests), the service group, then the log; each group appears only with its authority.
        /// SetControlAuthorities runs only when the factory group is added.
        /// </summary>
        private void ShowBacRelatedTabs()
        {
            if (LogInHandler.CurrentUserHasAuthority(LogInHandler.Authorities.Update))
            {
                this.optionTabControl.TabPages.Add(this.swUpdateTab);
            }
            if (LogInHandler.CurrentUserHasAuthority(LogInHandler.Authorities.FactoryServices))
            {
                this.optionTabControl.TabPages.Add(this.macAddressTab);
                this.optionTabControl.TabPages.Add(this.calibrationTab);
                this.optionTabControl.TabPages.Add(this.FactorySettingsTab);
                this.optionTabControl.TabPages.Add(this.deliveryTestTab);
                this.CtrlBacFactorySettings.SetControlAuthorities();
            }
            if (LogInHandler.CurrentUserHasAuthority(LogInHandler.Authorities.ServiceSettings))
            {
                this.optionTabControl.TabPages.Add(this.UserSettingsTab);
                this.optionTabControl.TabPages.Add(this.serviceSettingsTab);
                this.optionTabControl.TabPages.Add(this.hudSettingsForBacTab);
            }
            if (LogInHandler.CurrentUserHasAuthority(LogInHandler.Authorities.Log))
            {
                this.optionTabControl.TabPages.Add(this.logTab);
            }
        }

        /// <summary>
        /// MAC page first, then update and service settings, each gated by its own authority.
        /// </summary>
        private void ShowHudRelatedTabs()
        {
            if (LogInHandler.CurrentUserHasAuthority(LogInHandler.Authorities.FactoryServices))
            {
                this.optionTabControl.TabPages.Add(this.macAddressTab);
            }
            if (LogInHandler.CurrentUserHasAuthority(LogInHandler.Authorities.Update))
            {
                this.optionTabControl.TabPages.Add(this.swUpdateTab);
            }
            if (LogInHandler.CurrentUserHasAuthority(LogInHandler.Authorities.ServiceSettings))
            {
                this.optionTabControl.TabPages.Add(this.HudSettingsTab);
            }
        }

        /// <summary>
        /// ShowInComRelatedTabs adds the same two pages, but only this one calls
        /// SetControlAuthorities, and it does so even when the settings page is not added.
        /// </summary>
        private void ShowSpirocomRelatedTabs()
        {
            if (LogInHandler.CurrentUserHasAuthority(LogInHandler.Authorities.Update))
            {
                this.optionTabControl.TabPages.Add(this.UpdateSpirocomTab);
            }
            if (LogInHandler.CurrentUserHasAuthority(LogInHandler.Authorities.FactoryServices))
            {
                this.optionTabControl.TabPages.Add(this.spirocomSettingsTab);
            }
            this.spirocomSettingsControl.SetControlAuthorities();
        }

        private void ShowInComRelatedTabs()
        {
            if (LogInHandler.CurrentUserHasAuthority(LogInHandler.Authorities.Update))
            {
                this.optionTabControl.TabPages.Add(this.UpdateSpirocomTab);
            }
            if (LogInHandler.CurrentUserHasAuthority(LogInHandler.Authorities.FactoryServices))
            {
                this.optionTabControl.TabPages.Add(this.spirocomSettingsTab);
            }
        }

        private void ShowEcbRelatedTabs()
        {
            if (LogInHandler.CurrentUserHasAuthority(LogInHandler.Authorities.Update))
            {
                this.optionTabControl.TabPages.Add(this.UpdateEcbTab);
            }
            if (LogInHandler.CurrentUserHasAuthority(LogInHandler.Authorities.FactoryServices))
            {
                this.optionTabControl.TabPages.Add(this.EcbSettingsTab);
            }
        }

        /// <summary>
        /// Both pages need FactoryServices; the Update authority alone shows nothing for this type.
        /// </summary>
        private void ShowSpirocomDongleRelatedTabs()
        {
            if (LogInHandler.CurrentUserHasAuthority(LogInHandler.Authorities.FactoryServices))
            {
                this.optionTabControl.TabPages.Add(this.SpirocomDongleSettingsTab);
                this.optionTabControl.TabPages.Add(this.SpirocomDongleUpdateTab);
            }
        }

        private void ShowNLightRelatedTabs()
        {
            if (LogInHandler.CurrentUserHasAuthority(LogInHandler.Authorities.Update))
            {
                this.optionTabControl.TabPages.Add(this.UpdateNLightTab);
            }
        }

        /// <summary>
        /// Selects a device and pushes it to every tab control. A repeated call with the instance
        /// already selected returns without work. The tab-change handler is detached while
        /// ShowRelatedTabs clears and refills the pages, so those changes do not overwrite
        /// selectedTabPage; afterwards the earlier page is reselected by Name and the handler is
        /// attached again.
        /// </summary>
        public void SetDevice(Device device)
        {
            if ((device == this.SelectedDevice) && (device.EUI == this.SelectedDevice.EUI))
            {
                if (!(device is MiWiFriend))
                {
                    return;
                }
                if ((device as MiWiFriend).SoftwareVersion == this.SelectedMiwiFriend.SoftwareVersion)
                {
                    return;
                }
            }
            this.optionTabControl.SelectedIndexChanged -= new EventHandler(this.optionTabControl_TabIndexChanged);
            this.SelectedDevice = device;
            // Prints the EUI into the MAC boxes with _isPrintingMacAddress set, so
            // MacAddressChanged is not touched, then refreshes the label, title and pages. The
            // File menu items follow SupportsConfigurationFile.
            Invoker.Gui(this, delegate {
                if (this.SelectedMiwiFriend != null)
                {
                    this._isPrintingMacAddress = true;
                    this.printMacAddress(this.SelectedMiwiFriend);
                    this._isPrintingMacAddress = false;
                }
                this.macAddressLable.Text = this.SelectedDevice.EUI.ToString();
                this.UpdateTitleText();
                ((BacMiMDIParent) base.MdiParent).EnableLogBookMenu(true);
                this.ShowRelatedTabs();
                bool supportsConfigurationFile = device.SupportsConfigurationFile;
                this.saveAsToolStripMenuItem.Enabled = supportsConfigurationFile;
                this.openToolStripMenuItem.Enabled = supportsConfigurationFile;
            });
            using (List<IGarratixUserControl>.Enumerator enumerator = this.Alltabs.GetEnumerator())
            {
                while (enumerator.MoveNext())
                {
                    enumerator.Current.SelectedDevice = this.SelectedDevice;
                }
            }
            // Bac (1) and HUD (4) keep the buttons off until their configuration is read:
            // OnConfigurationRead_SelectDevice enables them and unsubscribes itself. Other types,
            // and units already read, enable at once.
            switch (this.SelectedDevice?.DeviceType)
            {
                case 1:
                    if (!(this.SelectedDevice as Bac).ConfigurationRead)
                    {
                        this.SelectedMiwiFriend.PropertyChanged += new PropertyChangedEventHandler(this.OnConfigurationRead_SelectDevice);
                    }
                    else
                    {
                        this.EnableCommunicationButtons(true);
                    }
                    break;

                case 4:
                    if (!(this.SelectedDevice as Hud).ConfigurationRead)
                    {
                        this.SelectedMiwiFriend.PropertyChanged += new PropertyChangedEventHandler(this.OnConfigurationRead_SelectDevice);
                    }
                    else
                    {
                        this.EnableCommunicationButtons(true);
                    }
                    break;

                default:
                    this.EnableCommunicationButtons(true);
                    break;
            }
            // Pages are matched by Name because ShowRelatedTabs re-adds the same page objects; a
            // page not shown for this device leaves the default selection.
            if (this.selectedTabPage != null)
            {
                foreach (TabPage page in this.optionTabControl.TabPages)
                {
                    if (page.Name == this.selectedTabPage.Name)
                    {
                        this.optionTabControl.SelectedTab = page;
                        break;
                    }
                }
            }
            // The title follows later DisplayString changes; ClearDevice removes this handler only
            // for the device passed to it.
            this.SelectedDevice.DisplaystringChangedEvent += new DeviceEvent(this.OnDevice_StringChanged);
            this.optionTabControl.SelectedIndexChanged += new EventHandler(this.optionTabControl_TabIndexChanged);
            // Subscribes to Removed so that the unit's removal calls ClearDevice with it.
            if (this.SelectedMiwiFriend != null)
            {
                this.SubscribeToMiwiUnitEvents(this.SelectedMiwiFriend);
            }
        }

        private void SubscribeToMiwiUnitEvents(IMiwiUnit device)
        {
            device.Removed += new MiwiDeviceEvent(this.ClearDevice);
        }

        private void UnSubscribeToMiwiUnitEvents(IMiwiUnit device)
        {
            device.Removed -= new MiwiDeviceEvent(this.ClearDevice);
        }

        /// <summary>
        /// Fires on user clicks and, outside SetDevice, on any page change; the value feeds the
        /// reselection in SetDevice.
        /// </summary>
        private void optionTabControl_TabIndexChanged(object sender, EventArgs e)
        {
            this.selectedTabPage = this.optionTabControl.SelectedTab;
        }

        private void UpdateConfigTextbox(string text, Color color)
        {
            this.configSettingsStatusTxtBox.BackColor = color;
            this.configSettingsStatusTxtBox.Text = text;
        }

        private void UpdateProgressBar(int num)
        {
            this.statusProgressBar.Value = num;
        }

        /// <summary>
        /// Resets the bar for a new run with num as the full range.
        /// </summary>
        private void StartProgressBar(int num)
        {
            this.statusProgressBar.Maximum = num;
            this.statusProgressBar.Value = 0;
        }

        /// <summary>
        /// Subscribes to the parent's language event so LoadStrings reruns on each change; the
        /// sender must be a BacMiMDIParent.
        /// </summary>
        public void AssignLanguageChangeEvent(object sender)
        {
            ((BacMiMDIParent) sender).OnLanguageChange += new ChangedLanguageEventHandler(this.OptionsForm_OnLanguageChange);
        }

        private void OptionsForm_OnLanguageChange(object sender, CultureInfo culture)
        {
            this.LoadStrings();
        }

        /// <summary>
        /// Detach runs first, before the FormClosing handlers raised by base.OnFormClosing.
        /// </summary>
        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            this.Detach();
            base.OnFormClosing(e);
        }

        /// <summary>
        /// Stops the static BacLanguageTransmission and tears down the console control.
        /// </summary>
        public void Detach()
        {
            BacLanguageTransmission.Stop();
            if (this.deviceList != null)
            {
                this.deviceList = null;
            }
            this.garratixConsoleControl.Destroy();
        }

        /// <summary>
        /// Enter released on a MAC-tab button clicks it, so the address can be typed and confirmed
        /// from the keyboard.
        /// </summary>
        private void ctrl_KeyUp(object sender, EventArgs e)
        {
            if (((KeyEventArgs) e).KeyCode == Keys.Return)
            {
                ((Button) sender).PerformClick();
            }
        }

        private void OptionsForm_Load(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Bound to both MouseClick and GotFocus: selecting all text lets the next typed digits
        /// replace the byte instead of being blocked by MaxLength 2.
        /// </summary>
        private void textbox_MouseClick(object sender, EventArgs e)
        {
            ((TextBox) sender).Select(0, ((TextBox) sender).Text.Length);
        }

        /// <summary>
        /// Pads a two-character box with leading zeros and upper-cases it: "a" becomes "0A" and
        /// empty becomes "00". Each assignment raises TextChanged again, which re-checks the
        /// digits.
        /// </summary>
        private void textbox_LostFocus(object sender, EventArgs e)
        {
            if (((TextBox) sender).MaxLength == 2)
            {
                while (((TextBox) sender).Text.Length < 2)
                {
                    ((TextBox) sender).Text = "0" + ((TextBox) sender).Text;
                }
            }
            ((TextBox) sender).Text = ((TextBox) sender).Text.ToUpper();
        }

        /// <summary>
        /// Writes at once when SelectedMiwiFriend.CanGetSettings is true; otherwise it asks first
        /// with a warning listing the affected tabs and reports a cancelled write in the status box
        /// if the user says no.
        /// </summary>
        private void SetMacButton_Click(object sender, EventArgs e)
        {
            if ((this.SelectedMiwiFriend != null) && this.SelectedMiwiFriend.CanGetSettings)
            {
                this.SetMacAddress();
            }
            else if (LordaDexMessageBox.Show(OptionManager.GetOptionFormString("WarningUnsavedChanges") + this.SelectedMiwiFriend?.GetMessageForAffectedTabsChanged(), OptionManager.GetOptionFormString("SetMacAddressToDevice"), MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation, false) == DialogResult.Yes)
            {
                this.SetMacAddress();
            }
            else
            {
                this.m_interactionControls.SetStatusFailed(OptionManager.GetOptionFormString("SetMacAddressCanceled"));
            }
        }

        /// <summary>
        /// Builds one RadioTxMessage: three fixed header bytes, then the address bytes from boxes 1
        /// to 8 in order. If the hex conversion yields fewer than eight bytes the rest are zero,
        /// and bytes past the eighth are dropped. The send uses the shared failure handler and
        /// macAddressDataSender_MsgListSendSuccess.
        /// </summary>
        private void SetMacAddress()
        {
            // Disabling first also stores the MAC tab state in _oldMacTabState, which the success
            // handler reads.
            this.EnableCommunicationButtons(false);
            string str = "";
            List<byte> payload = new List<byte>();
            payload.Add(0x12);
            payload.Add(0x38);
            payload.Add(3);
            str = str + this.MacAddressTextBox1.Text;
            str = str + this.MacAddressTextBox2.Text;
            str = str + this.MacAddressTextBox3.Text;
            str = str + this.MacAddressTextBox4.Text;
            str = str + this.MacAddressTextBox5.Text;
            str = str + this.MacAddressTextBox6.Text;
            str = str + this.MacAddressTextBox7.Text;
            str = str + this.MacAddressTextBox8.Text;
            // Kept so the success handler writes exactly this text as LAST USED in the address
            // file.
            this.newMacAddress = str;
            byte[] buffer = Utility.convertHexStringToByteArray(str);
            for (int i = 0; i < 8; i++)
            {
                if (buffer.Length > i)
                {
                    payload.Add(buffer[i]);
                }
                else
                {
                    payload.Add(0);
                }
            }
            this.MessageDataSender = new BacMessageListDataSender(this._selectedDevice, new List<Message> { new RadioTxMessage(this.SelectedMiwiFriend, payload.ToArray()) }, "Failed to set Mac Address", "Mac Address was successfully set");
            this.MessageDataSender.MsgListSendFail += new OnMessageListSendFail(this.SettingsDataSender_MsgListSendFail);
            this.MessageDataSender.MsgListSendSuccess += new OnMessageListSendSuccess(this.macAddressDataSender_MsgListSendSuccess);
            this.MessageDataSender.StartTransmission();
        }

        /// <summary>
        /// Runs after the address write succeeds. The LAST USED line is updated when the address
        /// came from the file; both states are checked because the tab is Disabled while sending
        /// and the earlier state sits in _oldMacTabState. After a 500 ms pause a further message is
        /// sent directly with Send, outside any list sender, and the unit's change flags are reset,
        /// it is removed from the dongle and removed. Only the Close item is enabled again here.
        /// </summary>
        private void macAddressDataSender_MsgListSendSuccess(object sender, int remainingMessagesToSend, string successText)
        {
            MiWiFriend device = (sender as MessagesListSender)?.TargetDevice as MiWiFriend;
            this.m_interactionControls.SetStatusSuccess(successText);
            if ((this._oldMacTabState == CytaDor.MacTabState.MacFromFile) || (this._macTabState == CytaDor.MacTabState.MacFromFile))
            {
                this.setLastUsedAddressInFile(this.newMacAddress);
            }
            Thread.Sleep(500);
            List<byte> payload = new List<byte>();
            payload.Add(0x12);
            payload.Add(0x43);
            payload.Add(1);
            payload.Add(0xc6);
            new RadioTxMessage(device, payload.ToArray()).Send();
            device?.ResetSettingChanged();
            device?.RemoveFromDongle();
            device?.Remove();
            base.Invoke((MethodInvoker) delegate {
                EnableMenuItem(GetSystemMenu(base.Handle, false), 0xf060, 0);
            });
        }

        /// <summary>
        /// Guards the eight MAC boxes: a character that fails the hex check resets the box to "00".
        /// When a box holds two characters, focus moves to the control with the next TabIndex, so
        /// box 1 (index 0) leads to box 2 and box 8 (index 7) to SetMacButton (index 8). Last,
        /// MacAddressChanged is set by comparing the eight boxes with the unit's EUI, except while
        /// the program prints the address or before the configuration is read.
        /// </summary>
        private void textbox_TextChanged(object sender, EventArgs e)
        {
            int num = 0;
            string text = ((TextBox) sender).Text;
            for (int i = 0; i < text.Length; i++)
            {
                if (!Utility.isValueValideHexNuber(text[i]))
                {
                    ((TextBox) sender).Text = "00";
                    ((TextBox) sender).Select(((TextBox) sender).Text.Length, 0);
                }
                else
                {
                    num++;
                }
            }
            if (((TextBox) sender).Parent == this.macAddressTab)
            {
                if (((TextBox) sender).Text.Length == 2)
                {
                    // Scans every control on the tab, not only the boxes, so TabIndex values 1 to
                    // 8 there must stay unique.
                    for (int j = 0; j < this.macAddressTab.Controls.Count; j++)
                    {
                        if (this.macAddressTab.Controls[j].TabIndex == (((TextBox) sender).TabIndex + 1))
                        {
                            this.macAddressTab.Controls[j].Focus();
                        }
                    }
                }
            }
            if (!this._isPrintingMacAddress && ((this.SelectedMiwiFriend != null) && this.SelectedMiwiFriend.ConfigurationRead))
            {
                string newEUI = string.Empty;
                newEUI = newEUI + this.MacAddressTextBox1.Text;
                newEUI = newEUI + this.MacAddressTextBox2.Text;
                newEUI = newEUI + this.MacAddressTextBox3.Text;
                newEUI = newEUI + this.MacAddressTextBox4.Text;
                newEUI = newEUI + this.MacAddressTextBox5.Text;
                newEUI = newEUI + this.MacAddressTextBox6.Text;
                newEUI = newEUI + this.MacAddressTextBox7.Text;
                newEUI = newEUI + this.MacAddressTextBox8.Text;
                this.SelectedMiwiFriend.MacAddressChanged = this.SelectedMiwiFriend.EUI != new EUIObject(newEUI);
            }
        }

        /// <summary>
        /// Grays or enables the Close item in the system menu on the form's thread, keeping Close
        /// unavailable while the buttons are disabled.
        /// </summary>
        public void EnableSystemButtons(bool enable)
        {
            if (enable)
            {
                Invoker.Gui(this, delegate {
                    EnableMenuItem(GetSystemMenu(base.Handle, false), 0xf060, 0);
                });
            }
            else
            {
                Invoker.Gui(this, delegate {
                    EnableMenuItem(GetSystemMenu(base.Handle, false), 0xf060, 1);
                });
            }
        }

        /// <summary>
        /// The title is the localized "Options" alone, or followed by ": " and the device's
        /// DisplayString.
        /// </summary>
        private void UpdateTitleText()
        {
            if (this.SelectedDevice == null)
            {
                this.SetTitleText(OptionManager.GetOptionFormString("Options"));
            }
            else
            {
                this.SetTitleText(OptionManager.GetOptionFormString("Options") + ": " + this.SelectedDevice.DisplayString);
            }
        }

        private void SetTitleText(string title)
        {
            if (base.InvokeRequired)
            {
                base.Invoke((MethodInvoker) delegate {
                    this.Text = title;
                });
            }
            else
            {
                this.Text = title;
            }
        }

        private void printMacAddress(IMiwiUnit device)
        {
            this.printMacAddress(device.EUI.ToString());
        }

        /// <summary>
        /// Splits a hex EUI into eight two-character pairs: "0004A30B001A2B3C" fills the boxes with
        /// 00, 04, A3, 0B, 00, 1A, 2B, 3C. Strings of 14 characters or fewer are ignored, as is a
        /// disposed tab.
        /// </summary>
        private void printMacAddress(string eui)
        {
            if (!this.macAddressTab.IsDisposed && (eui.Length > 14))
            {
                Invoker.Gui(this.MacAddressTextBox1, delegate {
                    this.MacAddressTextBox1.Text = eui.Substring(0, 2);
                    this.MacAddressTextBox2.Text = eui.Substring(2, 2);
                    this.MacAddressTextBox3.Text = eui.Substring(4, 2);
                    this.MacAddressTextBox4.Text = eui.Substring(6, 2);
                    this.MacAddressTextBox5.Text = eui.Substring(8, 2);
                    this.MacAddressTextBox6.Text = eui.Substring(10, 2);
                    this.MacAddressTextBox7.Text = eui.Substring(12, 2);
                    this.MacAddressTextBox8.Text = eui.Substring(14, 2);
                });
            }
        }

        /// <summary>
        /// Builds a display line. For types 1 and 4 each part appears only when its view setting is
        /// on: the EUI, the name when set, and the device ID once initialized, labelled hudID for
        /// type 4 and bacID for type 1. Any other type gets just "EUI:" and the EUI.
        /// </summary>
        private string PrintDeviceEUINameId(MiWiFriend device)
        {
            string str = device.EUI.ToString();
            string str2 = "";
            if ((device.DeviceType == 1) || (device.DeviceType == 4))
            {
                str2 = str2 + (OptionManager.GetEUIViewSettings() ? ("EUI:" + str + "  ") : "");
                str2 = str2 + ((OptionManager.GetDeviceNameViewSettings() && (device.Name != null)) ? (OptionManager.GetOptionFormString("DeviceName") + ":" + device.Name + "  ") : "");
                if (device.DeviceType == 4)
                {
                    str2 = str2 + ((OptionManager.GetSerialNumberViewSettings() && device.IsDeviceIdInitialized) ? (OptionManager.GetOptionFormString("hudID") + ":" + device.DeviceID + "  ") : "");
                }
                else
                {
                    str2 = str2 + ((OptionManager.GetSerialNumberViewSettings() && device.IsDeviceIdInitialized) ? (OptionManager.GetOptionFormString("bacID") + ":" + device.DeviceID + "  ") : "");
                }
            }
            else if (device != null)
            {
                str2 = str2 + "EUI:" + str + " ";
            }
            return str2;
        }

        /// <summary>
        /// Steps the calibration dialogue. Mode 0 only changes the prompt and moves to 1; modes 1,
        /// 2 and 3 each send one message with the buttons disabled and wait for the success handler
        /// to advance the mode.
        /// </summary>
        private void setCalibrationButton_Click(object sender, EventArgs e)
        {
            switch (this.calibrationMode)
            {
                case 0:
                    this.setCalibrationButton.Text = OptionManager.GetApplicationMessageString("StorePressure");
                    this.calibrationTextBox.Text = OptionManager.GetApplicationMessageString("SetPressureTo0Bar");
                    this.calibrationMode = 1;
                    break;

                case 1:
                {
                    // One command with a fixed four-byte payload; its success moves to mode 2 and
                    // asks for the max pressure.
                    this.EnableCommunicationButtons(false);
                    RadioTxMessage item = new RadioTxMessage(this.SelectedMiwiFriend);
                    item.AddByte(0x12);
                    item.AddByte(0x43);
                    item.AddByte(1);
                    item.AddByte(0xd8);
                    List<Message> messages = new List<Message> { item };
                    this.MessageDataSender = new BacMessageListDataSender(this._selectedDevice, messages, "Calibration failed", "Zero pressure was set successfully");
                    this.MessageDataSender.MsgListSendSuccess += new OnMessageListSendSuccess(this.calibDataSender_MsgListSendSuccess);
                    this.MessageDataSender.MsgListSendFail += new OnMessageListSendFail(this.calibDataSender_MsgListSendFail);
                    this.MessageDataSender.StartTransmission();
                    // Invoke from this click handler runs the delegate directly, because it is
                    // already on the form's thread.
                    base.Invoke((MethodInvoker) delegate {
                        this.configSettingsStatusTxtBox.Text = OptionManager.GetApplicationMessageString("SendingCalibrationOrder");
                    });
                    break;
                }
                case 2:
                {
                    this.EnableCommunicationButtons(false);
                    // The max pressure is sent as a 4-byte IEEE float, and the swap below keeps
                    // the bytes little-endian on any machine. Example: 260 bar is 0x43820000, sent
                    // as 00 00 82 43.
                    byte[] bytes = BitConverter.GetBytes((float) this.calibMaxPressureUpDown.Value);
                    if (!BitConverter.IsLittleEndian)
                    {
                        // Reverses the array in place: index 0 swaps with 3, and 1 with 2.
                        for (int i = 0; i < (bytes.Length / 2); i++)
                        {
                            byte num3 = bytes[i];
                            bytes[i] = bytes[(bytes.Length - 1) - i];
                            bytes[(bytes.Length - 1) - i] = num3;
                        }
                    }
                    RadioTxMessage item = new RadioTxMessage(this.SelectedMiwiFriend);
                    item.AddByte(0x12);
                    item.AddByte(0x43);
                    item.AddByte(1);
                    item.AddByte(0xda);
                    item.AddByte(bytes[0]);
                    item.AddByte(bytes[1]);
                    item.AddByte(bytes[2]);
                    item.AddByte(bytes[3]);
                    List<Message> messages = new List<Message> { item };
                    // The success text includes the chosen value, for example "260 " followed by
                    // the localized BarWasSuccessfullySet string.
                    this.MessageDataSender = new BacMessageListDataSender(this._selectedDevice, messages, OptionManager.GetApplicationMessageString("CalibrationFailed"), this.calibMaxPressureUpDown.Value + " " + OptionManager.GetApplicationMessageString("BarWasSuccessfullySet"));
                    this.MessageDataSender.MsgListSendSuccess += new OnMessageListSendSuccess(this.calibDataSender_MsgListSendSuccess);
                    this.MessageDataSender.MsgListSendFail += new OnMessageListSendFail(this.calibDataSender_MsgListSendFail);
                    this.MessageDataSender.StartTransmission();
                    base.Invoke((MethodInvoker) delegate {
                        this.configSettingsStatusTxtBox.Text = OptionManager.GetApplicationMessageString("SendingCalibrationOrder");
                    });
                    break;
                }
                case 3:
                {
                    // Last step; its success reports CalibrationSucceeded and returns the mode to
                    // 0.
                    this.EnableCommunicationButtons(false);
                    RadioTxMessage item = new RadioTxMessage(this.SelectedMiwiFriend);
                    item.AddByte(0x12);
                    item.AddByte(0x43);
                    item.AddByte(1);
                    item.AddByte(0xdb);
                    List<Message> messages = new List<Message> { item };
                    this.MessageDataSender = new BacMessageListDataSender(this._selectedDevice, messages, OptionManager.GetApplicationMessageString("CalibrationFailed"), OptionManager.GetApplicationMessageString("CalibrationValuesStored"));
                    this.MessageDataSender.MsgListSendSuccess += new OnMessageListSendSuccess(this.calibDataSender_MsgListSendSuccess);
                    this.MessageDataSender.MsgListSendFail += new OnMessageListSendFail(this.calibDataSender_MsgListSendFail);
                    this.MessageDataSender.StartTransmission();
                    base.Invoke((MethodInvoker) delegate {
                        this.configSettingsStatusTxtBox.Text = OptionManager.GetApplicationMessageString("SendingCalibrationOrder");
                    });
                    break;
                }
            }
        }

        /// <summary>
        /// Any failed step restarts calibration at mode 0. IsDisposed is checked first because the
        /// sender can report after the form closed, and Invoke on a disposed form throws.
        /// </summary>
        private void calibDataSender_MsgListSendFail(object sender, int nrOfSentMessages, string failString)
        {
            if (this.IsDisposed)
            {
                return;
            }
            base.Invoke((MethodInvoker) delegate
            {
                configSettingsStatusTxtBox.Text = failString;
                calibrationMode = 0x0;
                setCalibrationButton.Text = OptionManager.GetApplicationMessageString("StartCalibration");
                calibrationTextBox.Text = OptionManager.GetApplicationMessageString("CalibrationFailed");
            });
            this.EnableCommunicationButtons(true);
        }

        /// <summary>
        /// Advances the calibration after each acknowledged step: 1→2 asks for the max pressure,
        /// 2→3 asks to save, 3→0 reports success. A success arriving in mode 0 only shows its text.
        /// </summary>
        private void calibDataSender_MsgListSendSuccess(object sender, int remainingMessagesToSend, string successText)
        {
            if (this.IsDisposed)
            {
                return;
            }
            base.Invoke((MethodInvoker) delegate
            {
                configSettingsStatusTxtBox.Text = successText;
                switch (calibrationMode)
                {
                    case 0x1:
                        calibrationMode = 0x2;
                        setCalibrationButton.Text = OptionManager.GetApplicationMessageString("StorePressure");
                        calibrationTextBox.Text = OptionManager.GetApplicationMessageString("SetPressureTo") + " " + calibMaxPressureUpDown.Value.ToString() + " bar";
                        break;

                    case 0x2:
                        {
                            this.calibrationMode = 3;
                            this.setCalibrationButton.Text = OptionManager.GetApplicationMessageString("SaveCalibration");
                            this.calibrationTextBox.Text = OptionManager.GetApplicationMessageString("PressButtonToSaveCalibration");
                            break;
                        }
                    case 3:
                        calibrationMode = 0x0;
                        setCalibrationButton.Text = OptionManager.GetApplicationMessageString("StartCalibration");
                        calibrationTextBox.Text = OptionManager.GetApplicationMessageString("CalibrationSucceeded");
                        break;
                }
            });
            this.EnableCommunicationButtons(true);
        }

        /// <summary>
        /// Resets the dialogue to mode 0 without sending anything; a step already in flight still
        /// completes, and its handler then sees mode 0.
        /// </summary>
        private void canselCalibrationButton_Click(object sender, EventArgs e)
        {
            this.calibrationTextBox.Text = OptionManager.GetApplicationMessageString("CalibrationCanceled");
            this.setCalibrationButton.Text = OptionManager.GetApplicationMessageString("StartCalibration");
            this.calibrationMode = 0;
        }

        /// <summary>
        /// The chosen path is taken in openMacFileDialog_FileOk, wired in InitForm.
        /// </summary>
        private void openMacFile_Click(object sender, EventArgs e)
        {
            this.openMacFileDialog.ShowDialog();
        }

        /// <summary>
        /// Enables the get-address button and stores the path both in the text box and in
        /// OptionManager, where InitForm reads it on the next start.
        /// </summary>
        private void openMacFileDialog_FileOk(object sender, EventArgs e)
        {
            this.getMacFFileButton.Enabled = true;
            base.Invoke((MethodInvoker) delegate {
                this.fileNameTextBox.Text = ((OpenFileDialog) sender).FileName;
            });
            OptionManager.SetMacFilePath(((OpenFileDialog) sender).FileName);
        }

        /// <summary>
        /// Reads an address file whose first line is "START &lt;hex&gt;", second "END &lt;hex&gt;"
        /// and optional third "LAST USED &lt;hex&gt;". Returns the next free address as 16 hex
        /// digits, null when no address can be handed out, and an empty string on some parse or
        /// read failures (callers treat empty like null).
        /// </summary>
        public string getMacAddressFromFile()
        {
            Regex regex = new Regex("START");
            Regex regex2 = new Regex("END");
            long num = 0L;
            long num2 = 0L;
            string input = "";
            string str4 = "";
            string str5 = "";
            // An empty path gives null without a message.
            if (this.fileNameTextBox.Text == "")
            {
                return null;
            }
            FileStream stream = null;
            try
            {
                stream = new FileStream(this.fileNameTextBox.Text, FileMode.Open);
            }
            catch (Exception exception)
            {
                logger.Error<Exception>(exception);
                LordaDexMessageBox.Show(OptionManager.GetApplicationMessageString("CouldNotOpenFile"), false);
                return null;
            }
            StreamReader reader = new StreamReader(stream);
            try
            {
                input = reader.ReadLine();
                str4 = reader.ReadLine();
                // A third line is read only when the file is longer than the first two lines plus
                // two newline characters. Example: "START 100" (9) and "END 1FF" (7) give 18, so
                // an 18-byte file has no LAST USED line. The ?? covers a read that finds nothing.
                if ((input.Length + str4.Length) + 2L < stream.Length)
                {
                    str5 = reader.ReadLine() ?? "";
                }
                else
                {
                    str5 = "";
                }
                stream.Close();
                reader.Close();
                // START and END may sit anywhere in their lines. The keywords and all spaces are
                // then removed, so digits may be grouped: "START 00 00 00 00 00 00 01 00" becomes
                // "0000000000000100".
                if (!regex2.Match(str4).Success || !regex.Match(input).Success)
                {
                    LordaDexMessageBox.Show(OptionManager.GetApplicationMessageString("InvalideFile"), false);
                    return null;
                }
                input = input.Replace("START", "");
                input = input.Replace(" ", "");
                str4 = str4.Replace("END", "");
                str4 = str4.Replace(" ", "");
                str5 = str5.Replace("LAST USED", "");
                str5 = str5.Replace(" ", "");
                if (Utility.isValueValideHexNuber(str4))
                {
                    num = long.Parse(str4, NumberStyles.AllowHexSpecifier);
                }
                else
                {
                    LordaDexMessageBox.Show(OptionManager.GetApplicationMessageString("InvalideFile"), false);
                    return null;
                }
                // The next address is START + 1 when nothing was used yet, otherwise LAST USED +
                // 1. Example: START 100, END 1FF and no LAST USED give 0x101; LAST USED 1FF gives
                // 0x200, which is past END, so null.
                if (str5 == "")
                {
                    if (!Utility.isValueValideHexNuber(input))
                    {
                        LordaDexMessageBox.Show(OptionManager.GetApplicationMessageString("InvalideFile"), false);
                        return null;
                    }
                    num2 = long.Parse(input, NumberStyles.AllowHexSpecifier);
                    num2 += 1L;
                }
                else if (Utility.isValueValideHexNuber(str5))
                {
                    num2 = long.Parse(str5, NumberStyles.AllowHexSpecifier);
                    num2 += 1L;
                }
                else
                {
                    LordaDexMessageBox.Show(OptionManager.GetApplicationMessageString("InvalideFile"), false);
                    // Returns empty rather than null here; getMacFFileButton_Click treats it like
                    // null.
                    return "";
                }
                if (num2 <= num)
                {
                    // END is inclusive. The result is upper-case hex padded to 16 digits, so 0x101
                    // becomes "0000000000000101", the width printMacAddress splits into eight
                    // boxes.
                    return num2.ToString("X").PadLeft(0x10, '0');
                }
                LordaDexMessageBox.Show("All adresses used in file", false);
                return null;
            }
            catch (Exception exception2)
            {
                // Any read or parse error turns the get button off until a new file is chosen or
                // the path changes.
                logger.Error<Exception>(exception2);
                LordaDexMessageBox.Show(exception2.Message, false);
                this.getMacFFileButton.Enabled = false;
                return "";
            }
        }

        /// <summary>
        /// Loads the next free address into the boxes and switches to MacFromFile, which locks
        /// manual input. printMacAddress runs here without _isPrintingMacAddress, so the unit is
        /// marked as having a changed MAC when the address differs from its EUI. Any failure
        /// returns the tab to UnInitialized.
        /// </summary>
        private void getMacFFileButton_Click(object sender, EventArgs e)
        {
            string macAddressFromFile = this.getMacAddressFromFile();
            if (!string.IsNullOrEmpty(macAddressFromFile))

            {
                this.MacTabState = CytaDor.MacTabState.MacFromFile;
                this.printMacAddress(macAddressFromFile);
                this.macAddressFromFile = macAddressFromFile;
            }
            else
            {
                this.MacTabState = CytaDor.MacTabState.UnInitialized;
                LordaDexMessageBox.Show(OptionManager.GetApplicationMessageString("CouldNotRetriveMACAddressFromFile"), false);
            }
        }

        /// <summary>
        /// Records eui as LAST USED after a write. It first re-reads the file and requires eui to
        /// equal the next free address, so with LAST USED 100 only 101 is accepted; a mismatch
        /// leaves the file unchanged. When no next address can be read, the check is skipped. The
        /// re-read can show the same message boxes as getMacAddressFromFile, and every failure
        /// returns false and resets the tab to UnInitialized.
        /// </summary>
        private bool setLastUsedAddressInFile(string eui)
        {
            string str = "";
            string str2 = "";
            string str3 = "";
            if (this.fileNameTextBox.Text == "")
            {
                this.MacTabState = CytaDor.MacTabState.UnInitialized;
                return false;
            }
            str3 = this.getMacAddressFromFile();
            if (!string.IsNullOrEmpty(str3))
            {
                // Both values are parsed as hex numbers, so leading zeros and letter case do not
                // affect the comparison.
                long num = long.Parse(str3, NumberStyles.AllowHexSpecifier);
                long num2 = long.Parse(eui, NumberStyles.AllowHexSpecifier);
                if (num != num2)
                {
                    LordaDexMessageBox.Show(OptionManager.GetApplicationMessageString("MacNotNextNr") + ".\n" + OptionManager.GetApplicationMessageString("AddressNotStoredFile") + " %s!", this.fileNameTextBox.Text, false);
                    this.MacTabState = CytaDor.MacTabState.UnInitialized;
                    return false;
                }
            }
            FileStream stream = null;
            try
            {
                stream = new FileStream(this.fileNameTextBox.Text, FileMode.Open);
            }
            catch (Exception exception)
            {
                logger.Error<Exception>(exception);
                LordaDexMessageBox.Show(OptionManager.GetApplicationMessageString("CouldNotSaveAddressToFile") + " " + this.fileNameTextBox.Text, false);
                this.MacTabState = CytaDor.MacTabState.UnInitialized;
                return false;
            }
            StreamReader reader = new StreamReader(stream);
            try
            {
                // Only the first two lines are kept, raw, with their keywords and spacing as the
                // file had them.
                str = reader.ReadLine();
                str2 = reader.ReadLine();
                stream.Close();
            }
            catch (Exception exception2)
            {
                logger.Error<Exception>(exception2);
                LordaDexMessageBox.Show(exception2.Message, false);
                this.MacTabState = CytaDor.MacTabState.UnInitialized;
                return false;
            }
            try
            {
                // Rewrites the whole file, replacing anything after the second line, so only one
                // LAST USED line ever remains.
                StreamWriter writer = new StreamWriter(this.fileNameTextBox.Text);
                writer.Write(str + Environment.NewLine);
                writer.Write(str2 + Environment.NewLine);
                writer.Write("LAST USED " + eui);
                writer.Close();
                return true;
            }
            catch (Exception exception3)
            {
                logger.Error<Exception>(exception3);
                LordaDexMessageBox.Show(exception3.Message, false);
                this.MacTabState = CytaDor.MacTabState.UnInitialized;
                return false;
            }
        }

        /// <summary>
        /// Toggles between manual entry and UnInitialized; leaving manual mode never returns to
        /// MacFromFile.
        /// </summary>
        private void manualMacButton_Click(object sender, EventArgs e)
        {
            if (this.MacTabState == CytaDor.MacTabState.ManualMacEnabled)
            {
                this.MacTabState = CytaDor.MacTabState.UnInitialized;
            }
            else
            {
                this.MacTabState = CytaDor.MacTabState.ManualMacEnabled;
            }
        }

        /// <summary>
        /// Applies the MAC tab state: ManualMacEnabled unlocks the eight boxes and shows the
        /// warning; MacFromFile locks them, allows Set and hides the warning; Disabled locks
        /// everything; UnInitialized locks the boxes and Set but keeps the file and manual
        /// controls. Except in Disabled, getMacFFileButton is turned on whether or not the file
        /// exists.
        /// </summary>
        private void setTextboxesEnableState()
        {
            if (this._macTabState == CytaDor.MacTabState.ManualMacEnabled)
            {
                this.EnableMacInput(true);
                Invoker.Gui(this.warningLable, delegate {
                    this.SetMacButton.Enabled = true;
                    this.manualMacButton.Text = "Disable manual MAC setting";
                    this.warningLable.Visible = true;
                    this.manualMacButton.Enabled = true;
                    this.openMacFile.Enabled = true;
                    this.fileNameTextBox.Enabled = true;
                    this.getMacFFileButton.Enabled = true;
                });
            }
            else if (this._macTabState == CytaDor.MacTabState.MacFromFile)
            {
                this.EnableMacInput(false);
                Invoker.Gui(this.warningLable, delegate {
                    this.SetMacButton.Enabled = true;
                    this.manualMacButton.Text = "Enable manual MAC setting";
                    this.warningLable.Visible = false;
                    this.manualMacButton.Enabled = true;
                    this.openMacFile.Enabled = true;
                    this.fileNameTextBox.Enabled = true;
                    this.getMacFFileButton.Enabled = true;
                });
            }
            else if (this._macTabState == CytaDor.MacTabState.Disabled)
            {
                this.EnableMacInput(false);
                Invoker.Gui(this.warningLable, delegate {
                    this.SetMacButton.Enabled = false;
                    this.manualMacButton.Enabled = false;
                    this.fileNameTextBox.Enabled = false;
                    this.getMacFFileButton.Enabled = false;
                    this.openMacFile.Enabled = false;
                });
            }
            else if (this._macTabState == CytaDor.MacTabState.UnInitialized)
            {
                this.EnableMacInput(false);
                Invoker.Gui(this.warningLable, delegate {
                    this.SetMacButton.Enabled = false;
                    this.manualMacButton.Text = "Enable manual MAC setting";
                    this.warningLable.Visible = true;
                    this.manualMacButton.Enabled = true;
                    this.openMacFile.Enabled = true;
                    this.fileNameTextBox.Enabled = true;
                    this.getMacFFileButton.Enabled = true;
                });
            }
        }

        /// <summary>
        /// Every TextBox on the tab except the file path is one of the eight address boxes.
        /// </summary>
        private void EnableMacInput(bool enable)
        {
            foreach (Control control in this.macAddressTab.Controls)
            {
                if ((control is TextBox) && (control != this.fileNameTextBox))
                {
                    Invoker.Gui(control, delegate {
                        control.Enabled = enable;
                    });
                }
            }
        }

        /// <summary>
        /// A path that does not exist turns the get button off and shows the warning.
        /// </summary>
        private void fileNameTextBox_TextChanged(object sender, EventArgs e)
        {
            if (File.Exists(this.fileNameTextBox.Text))
            {
                this.getMacFFileButton.Enabled = true;
            }
            else
            {
                this.getMacFFileButton.Enabled = false;
                this.warningLable.Visible = true;
            }
        }

        /// <summary>
        /// Progress counts sent messages as Maximum minus remaining. Example: clearing the log sets
        /// Maximum 1, so a reply with 0 remaining fills the bar.
        /// </summary>
        private void sendSettingsReply(object sender, byte[] receivedData, int remainingMessagesToSend)
        {
            base.Invoke((MethodInvoker) delegate {
                this.statusProgressBar.Value = this.statusProgressBar.Maximum - remainingMessagesToSend;
            });
        }

        /// <summary>
        /// Shared success path for time and sound and, through ClearLogSuccess, log clearing: green
        /// status, refreshed title, full bar and buttons back on. The status update is skipped when
        /// the box is gone.
        /// </summary>
        private void SettingsDataSender_MsgListSendSuccess(object sender, int nrOfSentMessages, string successText)
        {
            if ((this.configSettingsStatusTxtBox != null) && !this.configSettingsStatusTxtBox.IsDisposed)
            {
                try
                {
                    Invoker.Gui(this, delegate {
                        this.configSettingsStatusTxtBox.Text = successText;
                        this.configSettingsStatusTxtBox.BackColor = Color.LightGreen;
                        this.UpdateTitleText();
                    });
                }
                catch (Exception exception)
                {
                    LordaDexMessageBox.Show(exception.Message + Environment.NewLine + exception.StackTrace, true);
                    logger.Error<Exception>(exception);
                }
            }
            Invoker.Gui(this.statusProgressBar, delegate {
                this.statusProgressBar.Value = this.statusProgressBar.Maximum;
            });
            this.EnableCommunicationButtons(true);
        }

        /// <summary>
        /// Shared failure path: red status, the target's IsBusy cleared before the enable call so
        /// setButtonEnableState does not keep the buttons off, then buttons and Close back on.
        /// </summary>
        private void SettingsDataSender_MsgListSendFail(object sender, int nrOfSentMessages, string failureText)
        {
            if ((this.configSettingsStatusTxtBox != null) && !this.configSettingsStatusTxtBox.IsDisposed)
            {
                if (this.configSettingsStatusTxtBox.InvokeRequired)
                {
                    base.Invoke((MethodInvoker) delegate {
                        this.configSettingsStatusTxtBox.Text = failureText;
                        this.configSettingsStatusTxtBox.BackColor = Color.Red;
                    });
                }
                else
                {
                    this.configSettingsStatusTxtBox.Text = failureText;
                    this.configSettingsStatusTxtBox.BackColor = Color.Red;
                }
            }
            Device device = (sender as MessagesListSender)?.TargetDevice;
            if (device != null)
            {
                device.IsBusy = false;
            }
            this.EnableCommunicationButtons(true);
            base.Invoke((MethodInvoker) delegate {
                EnableMenuItem(GetSystemMenu(base.Handle, false), 0xf060, 0);
            });
        }

        /// <summary>
        /// Hands each reply to the Bac target through HandleDeviceRxData; replies for other device
        /// types are dropped.
        /// </summary>
        private void SettingsDataSender_Reply(object sender, byte[] receivedData, int remainingMessagesToSend)
        {
            Bac device;
            if (sender is BacMessageListDataSender)
            {
                BacMessageListDataSender dataSender = sender as BacMessageListDataSender;
                if ((dataSender.TargetDevice != null) && (dataSender.TargetDevice is Bac))
                {
                    device = dataSender.TargetDevice as Bac;
                    device?.HandleDeviceRxData(receivedData, false);
                }
            }
        }

        /// <summary>
        /// Starts a log download. IsBusy is set after disabling, so later enable calls keep the
        /// buttons off until the download ends, and the cancel button is turned on explicitly. The
        /// bar starts at 0 to 100 until HandleOnLogSizeRecieved sets Maximum to the reported size.
        /// </summary>
        private void downLoadLogButton_Click(object sender, EventArgs e)
        {
            this.EnableCommunicationButtons(false);
            this.cancelLogDownloadButton.Enabled = true;
            this._selectedDevice.IsBusy = true;
            this.configSettingsStatusTxtBox.Text = OptionManager.GetApplicationMessageString("RequestingLogSize");
            this.statusProgressBar.Maximum = 100;
            this.statusProgressBar.Minimum = 0;
            this.statusProgressBar.Value = 0;
            BacLogDataSender logSender = new BacLogDataSender(this.SelectedDevice);
            logSender.MsgListSendFail += new OnMessageListSendFail(this.SettingsDataSender_MsgListSendFail);
            logSender.OnLogSizeRecieved += new BacLogDataSender.SetSizeDelegate(this.HandleOnLogSizeRecieved);
            logSender.MsgListSendReply += new OnMessageListSendReply(this.onLogMessageReply);
            logSender.MsgListSendSuccess += new OnMessageListSendSuccess(this.LogDownloadSuccess);
            logSender.StartTransmission();
            // Stored after the transfer starts; the size and cancel handlers reach the sender
            // through this field.
            this.MessageDataSender = logSender;
        }

        /// <summary>
        /// Acts only while MessageDataSender is the log sender; the size shown comes from
        /// sender.LogSize, not from the argument.
        /// </summary>
        private void HandleOnLogSizeRecieved(uint size)
        {
            BacMessageListDataSender messageDataSender = this.MessageDataSender;
            BacLogDataSender sender = messageDataSender as BacLogDataSender;
            if (sender != null)
            {
                base.Invoke((MethodInvoker) delegate {
                    this.configSettingsStatusTxtBox.Text = Environment.NewLine + string.Format("{0}: {1}", OptionManager.GetApplicationMessageString("LogSizeReceived"), sender.LogSize);
                    this.statusProgressBar.Maximum = (int) sender.LogSize;
                });
            }
        }

        /// <summary>
        /// Shows the remaining size and clamps progress to Maximum: with Maximum 250 and 300
        /// packages received, the bar shows 250.
        /// </summary>
        private void onLogMessageReply(object sender, byte[] receivedData, int remainingMessagesToSend)
        {
            BacLogDataSender dataSender = sender as BacLogDataSender;
            base.Invoke((MethodInvoker) delegate {
                this.configSettingsStatusTxtBox.Text = string.Format("{0}: {1}", OptionManager.GetApplicationMessageString("LogEventReceived"), dataSender.RemainingLogSize);
                this.statusProgressBar.Value = (this.statusProgressBar.Maximum > dataSender.LogPackagesRecieved) ? ((int) dataSender.LogPackagesRecieved) : this.statusProgressBar.Maximum;
            });
        }

        /// <summary>
        /// Saving runs on a pool task so the UI thread is not held; the returned task is not
        /// awaited here.
        /// </summary>
        private void LogDownloadSuccess(object sender, int remainingMessagesToSend, string sucessString)
        {
            BacLogDataSender bacLogDataSender = sender as BacLogDataSender;
            if (bacLogDataSender != null)
            {
                Task.Factory.StartNew<Task>(delegate {
                    return this.EndLogDownloadAsync(bacLogDataSender);
                });
            }
        }

        /// <summary>
        /// Finishes a log download: marks it complete, blocks the logbook menu while the events are
        /// written, saves them and logs service code 0x4c, then reopens the menu, clears IsBusy and
        /// re-enables the buttons. Without a MiWiFriend target it reports a lost connection instead
        /// of saving.
        /// </summary>
        private async Task EndLogDownloadAsync(BacLogDataSender bacLogDataSender)
        {
            MiWiFriend device = bacLogDataSender.TargetDevice as MiWiFriend;
            base.Invoke((MethodInvoker) delegate {
                this.configSettingsStatusTxtBox.Text = OptionManager.GetApplicationMessageString("LogDownloadCompleted");
                this.configSettingsStatusTxtBox.BackColor = Color.LightGreen;
                this.statusProgressBar.Value = this.statusProgressBar.Maximum;
            });
            ((BacMiMDIParent) base.MdiParent).EnableLogBookMenu(false);
            if (device != null)
            {
                this.m_interactionControls.SetStatusSuccess(OptionManager.GetOptionFormString("StartSavingToDb"));
                await LogXmlHandler.AddLogEventListToFileAsync(bacLogDataSender.TotalLogEventList, device.SerialNumber, device.Name, device, this.m_interactionControls);
                this.m_interactionControls.SetStatusSuccess(OptionManager.GetOptionFormString("LogSaveDone"));
                LogXmlHandler.LogServiceEvent(0x4c, device);
            }
            else
            {
                this.m_interactionControls.SetStatusFailed(OptionManager.GetOptionFormString("CantSaveLogLostConnection"));
            }
            ((BacMiMDIParent) base.MdiParent).EnableLogBookMenu(true);
            if (device != null)
            {
                device.IsBusy = false;
            }
            this.EnableCommunicationButtons(true);
        }

        /// <summary>
        /// Sends two messages: the current local time, then a fixed follow-up. The time bytes are
        /// seconds, minutes, hours, day of week (Sunday is 0), day, month and the year as its
        /// offset from 2000 (0x7D0); at 14:05:30 the first three are 30, 5, 14.
        /// </summary>
        private void setTimeButton_Click(object sender, EventArgs e)
        {
            this.EnableCommunicationButtons(false);
            List<Message> items = new List<Message>();
            RadioTxMessage item = new RadioTxMessage(this.SelectedMiwiFriend);
            item.AddByte(0x12);
            item.AddByte(0x38);
            item.AddByte(8);
            item.AddByte((byte) DateTime.Now.Second);
            item.AddByte((byte) DateTime.Now.Minute);
            item.AddByte((byte) DateTime.Now.Hour);
            item.AddByte((byte) DateTime.Now.DayOfWeek);
            item.AddByte((byte) DateTime.Now.Day);
            item.AddByte((byte) DateTime.Now.Month);
            item.AddByte((byte) (DateTime.Now.Year - 0x7d0));
            items.Add(item);
            item = new RadioTxMessage(this.SelectedMiwiFriend);
            item.AddByte(0x12);
            item.AddByte(0x38);
            item.AddByte(6);
            item.AddByte(0x24);
            items.Add(item);
            this.MessageDataSender = new BacMessageListDataSender(this._selectedDevice, items, OptionManager.GetApplicationMessageString("FailedToSetTime"), OptionManager.GetApplicationMessageString("TimeWasSetToDevice"));
            this.MessageDataSender.MsgListSendFail += new OnMessageListSendFail(this.SettingsDataSender_MsgListSendFail);
            this.MessageDataSender.MsgListSendSuccess += new OnMessageListSendSuccess(this.SettingsDataSender_MsgListSendSuccess);
            this.MessageDataSender.MsgListSendReply += new OnMessageListSendReply(this.SettingsDataSender_Reply);
            this.MessageDataSender.StartTransmission();
            // Set after StartTransmission; the success handler then fills the bar to this Maximum.
            this.statusProgressBar.Maximum = items.Count;
            this.statusProgressBar.Minimum = 0;
            this.statusProgressBar.Value = 0;
        }

        /// <summary>
        /// Clears the device log with one message whose bytes depend on the firmware: exactly
        /// "1.3.2" gets an eight-byte payload, any other version a three-byte one. Success goes
        /// through ClearLogSuccess.
        /// </summary>
        private void clearLogButton_Click(object sender, EventArgs e)
        {
            this.EnableCommunicationButtons(false);
            List<Message> items = new List<Message>();
            RadioTxMessage item = new RadioTxMessage(this.SelectedMiwiFriend);
            item.AddByte(0x12);
            if (this.SelectedMiwiFriend.SoftwareVersion.CompareTo("1.3.2") == 0)
            {
                item.AddByte(0x38);
                item.AddByte(5);
                item.AddByte(1);
                item.AddByte(0);
                item.AddByte(0);
                item.AddByte(0);
                item.AddByte(0);
            }
            else
            {
                item.AddByte(0x45);
                item.AddByte(2);
            }
            items.Add(item);
            this.MessageDataSender = new BacMessageListDataSender(this._selectedDevice, items, OptionManager.GetApplicationMessageString("FailedToEraseLog"), OptionManager.GetApplicationMessageString("LogWasErased"));
            this.MessageDataSender.MsgListSendFail += new OnMessageListSendFail(this.SettingsDataSender_MsgListSendFail);
            this.MessageDataSender.MsgListSendSuccess += new OnMessageListSendSuccess(this.ClearLogSuccess);
            this.MessageDataSender.MsgListSendReply += new OnMessageListSendReply(this.sendSettingsReply);
            this.MessageDataSender.StartTransmission();
            this.statusProgressBar.Maximum = items.Count;
            this.statusProgressBar.Minimum = 0;
            this.statusProgressBar.Value = 0;
        }

        /// <summary>
        /// Dispatches by device type: 1 writes a .bcf file here, 6 and 7 hand off to the Spirocom
        /// settings control and 5 to the ECB control. Other types that support configuration files
        /// do nothing.
        /// </summary>
        private void saveAsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if ((this.SelectedDevice != null) && this.SelectedDevice.SupportsConfigurationFile)
            {
                if (this.SelectedDevice.DeviceType == 1)
                {
                    this.SaveGarraTixSettingsFile();
                }
                else if ((this.SelectedDevice.DeviceType == 6) || (this.SelectedDevice.DeviceType == 7))
                {
                    this.spirocomSettingsControl?.GenerateConfiguration();
                }
                else if (this.SelectedDevice.DeviceType == 5)
                {
                    this.EcbSettingsControl?.GenerateConfiguration();
                }
            }
            else
            {
                LordaDexMessageBox.Show(OptionManager.GetOptionFormString("ConfigurationFileNotSupported"), false);
            }
        }

        /// <summary>
        /// Collects settings messages from the service, factory, HUD-for-Bac and user controls, in
        /// that order, and writes them as XML: a root GarraTixSettingsFile holding UtcOffset, one
        /// Message per payload in upper-case hex (bytes 12 38 05 become "123805"), Language, and
        /// AlternativeTexts with Name and Text attributes. Every message must be a RadioTxMessage,
        /// since the foreach casts each one.
        /// </summary>
        private void SaveGarraTixSettingsFile()
        {
            SaveFileDialog fileDialog = new SaveFileDialog();
            fileDialog.DefaultExt = "bcf";
            fileDialog.FileName = "BacSettings";
            fileDialog.Filter = "BCF Files|*.bcf|All Files|*.*";
            // Nothing is written unless the user confirms and the selected unit is a Bac.
            if ((fileDialog.ShowDialog() == DialogResult.OK) && (this.SelectedMiwiFriend is Bac))
            {
                List<Message> messages = new List<Message>();
                messages.InsertRange(messages.Count, this.CtrlBacServiceSettings.GenerateConfigurationMessages(false));
                messages.InsertRange(messages.Count, this.CtrlBacFactorySettings.GenerateConfigurationMessages(false));
                messages.InsertRange(messages.Count, this.hudSettingsForBacControl.GenerateConfigurationMessages());
                messages.InsertRange(messages.Count, this.CtrlBacUserSettings.GenerateConfigurationMessages(false));
                XmlDocument xmlDoc = new XmlDocument();
                XmlNode newChild = xmlDoc.CreateXmlDeclaration("1.0", "UTF-8", null);
                xmlDoc.AppendChild(newChild);
                XmlElement element = xmlDoc.CreateElement("GarraTixSettingsFile");
                xmlDoc.AppendChild(element);
                XmlElement element2 = xmlDoc.CreateElement("UtcOffset");
                element2.InnerText = this.CtrlBacFactorySettings.GetUTCOffset();
                element.AppendChild(element2);
                foreach (RadioTxMessage message in messages)
                {
                    List<byte> returnPayload = message.Payload;
                    XmlElement element3 = xmlDoc.CreateElement("Message");
                    string newText = "";
                    foreach (byte num2 in returnPayload)
                    {
                        newText = newText + string.Format("{0:X2}", num2);
                    }
                    XmlText text = xmlDoc.CreateTextNode(newText);
                    element3.AppendChild(text);
                    element.AppendChild(element3);
                }
                XmlElement element4 = xmlDoc.CreateElement("Language");
                XmlText text2 = xmlDoc.CreateTextNode((this.SelectedMiwiFriend as Bac).LanguageName);
                element4.AppendChild(text2);
                element.AppendChild(element4);
                XmlElement element5 = xmlDoc.CreateElement("AlternativeTexts");
                IEnumerable<Translation> translations = this.CtrlBacFactorySettings.GetControlAlternativeSelections().GetTranslations();
                if (translations.Any<Translation>())
                {
                    foreach (Translation translation in translations)
                    {
                        XmlElement element6 = xmlDoc.CreateElement("Text");
                        element6.SetAttribute("Name", translation.Name);
                        element6.SetAttribute("Text", translation.Text);
                        element5.AppendChild(element6);
                    }
                }
                element.AppendChild(element5);
                xmlDoc.Save(fileDialog.FileName);
                // Stores the folder through OptionManager, as openDialog_FileOk also does.
                OptionManager.SetDeviceConfigFileDirectory(Path.GetDirectoryName(fileDialog.FileName));
            }
        }

        /// <summary>
        /// Type 1 loads a .bcf here; 6 and 7 go to updateSpirocomControl, not the settings control
        /// that Save As uses; 5 goes to the ECB settings control.
        /// </summary>
        private void openToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if ((this.SelectedDevice != null) && this.SelectedDevice.SupportsConfigurationFile)
            {
                if (this.SelectedDevice.DeviceType == 1)
                {
                    this.TryOpenGarraTixSettingFile();
                }
                else if ((this.SelectedDevice.DeviceType == 6) || (this.SelectedDevice.DeviceType == 7))
                {
                    this.updateSpirocomControl?.OpenConfigurationFile();
                }
                else if (this.SelectedDevice.DeviceType == 5)
                {
                    this.EcbSettingsControl?.OpenConfigurationFile();
                }
            }
            else
            {
                LordaDexMessageBox.Show(OptionManager.GetOptionFormString("ConfigurationFileNotSupported"), false);
            }
        }

        /// <summary>
        /// Loads at once when no setting has unsaved edits; otherwise it asks, naming the changed
        /// Bac settings, and reports a cancel in the status box.
        /// </summary>
        private void TryOpenGarraTixSettingFile()
        {
            if ((this.SelectedDevice != null) && !this.SelectedDevice.AnySettingsChanged)
            {
                this.OpenGarraTixSettingFile();
            }
            else
            {
                string messageForSettingsChanged = (this.SelectedDevice != null) && (this.SelectedDevice is Bac) ? (this.SelectedDevice as Bac).GetMessageForDeviceSettingsChanged() : string.Empty;
                if (LordaDexMessageBox.Show(OptionManager.GetOptionFormString("WarningUnsavedChanges") + messageForSettingsChanged, OptionManager.GetOptionFormString("LoadConfiguration"), MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation, false) == DialogResult.Yes)
                {
                    this.OpenGarraTixSettingFile();
                }
                else
                {
                    this.m_interactionControls.SetStatusFailed(OptionManager.GetOptionFormString("LoadConfigurationCanceled"));
                }
            }
        }

        /// <summary>
        /// Starts in the DeviceConfigFilePath app setting when that folder exists; parsing happens
        /// in openDialog_FileOk after the user picks a file.
        /// </summary>
        private void OpenGarraTixSettingFile()
        {
            OpenFileDialog fileDialog = new OpenFileDialog();
            string str = ConfigurationManager.AppSettings["DeviceConfigFilePath"];
            if ((str != null) && Directory.Exists(str))
            {
                fileDialog.InitialDirectory = str;
            }
            fileDialog.Filter = "BCF Files|*.bcf|All Files|*.*";
            fileDialog.FileOk += new CancelEventHandler(this.openDialog_FileOk);
            fileDialog.ShowDialog();
        }

        /// <summary>
        /// Parses the .bcf layout written by SaveGarraTixSettingsFile. DTD processing and external
        /// resolution are turned off for the XML reader.
        /// </summary>
        private void openDialog_FileOk(object sender, CancelEventArgs e)
        {
            if (!e.Cancel)
            {
                XmlTextReader reader = new XmlTextReader(((OpenFileDialog) sender).FileName);
                reader.DtdProcessing = DtdProcessing.Prohibit;
                reader.XmlResolver = null;
                List<Message> messages = new List<Message>();
                string languageName = null;
                LanguageTranslation languageTranslation = null;
                OptionManager.SetDeviceConfigFileDirectory(Path.GetDirectoryName(((OpenFileDialog) sender).FileName));
                try
                {
                    while (reader.Read())
                    {
                        // UtcOffset is applied only for a Bac and parsed as a decimal with the
                        // current culture.
                        if (reader.Name == "UtcOffset")
                        {
                            if (this.SelectedMiwiFriend is Bac)
                            {
                                this.CtrlBacFactorySettings.SetUTCOffset(decimal.Parse(reader.ReadInnerXml()));
                            }
                            continue;
                        }
                        // ReadInnerXml moves the reader past the element, so this loop keeps
                        // consuming while the next node is another Message. Each two hex
                        // characters become one byte, so "123805" gives 12, 38, 05; an odd digit
                        // count throws in Substring and aborts the load.
                        while (reader.Name == "Message")
                        {
                            string str2 = reader.ReadInnerXml();
                            RadioTxMessage item = new RadioTxMessage();
                            while (str2.Length > 0)
                            {
                                item.AddByte(byte.Parse(str2.Substring(0, 2), NumberStyles.AllowHexSpecifier));
                                str2 = str2.Remove(0, 2);
                            }
                            messages.Add(item);
                            continue;
                        }
                        // A Language element starts the translation set that a later
                        // AlternativeTexts fills; AlternativeTexts seen before any Language is
                        // skipped, and SaveGarraTixSettingsFile writes Language first.
                        if (reader.Name == "Language")
                        {
                            languageName = reader.ReadInnerXml().Trim();
                            languageTranslation = new LanguageTranslation();
                            languageTranslation.Name = languageName;
                            continue;
                        }
                        if ((reader.Name != "AlternativeTexts") || (string.IsNullOrWhiteSpace(languageName) || !reader.ReadToDescendant("Text")))
                        {
                            continue;
                        }
                        // Collects every Text element's Name and Text attributes until the reader
                        // reaches the AlternativeTexts end tag or the document ends.
                        do
                        {
                            if (reader.Name == "Text")
                            {
                                Translation translation = new Translation();
                                translation.Name = reader.GetAttribute("Name");
                                translation.Text = reader.GetAttribute("Text");
                                languageTranslation.Translations.Add(translation);
                                continue;
                            }
                            if (reader.Name == "AlternativeTexts")
                            {
                                break;
                            }
                        }
                        while (reader.Read());
                    }
                    // IsReadingFromFile brackets the update; the four Bac controls are detached
                    // while the device applies the file's messages and are given the device again
                    // afterwards.
                    this.SelectedDevice.IsReadingFromFile = true;
                    this.CtrlBacFactorySettings.SelectedDevice = null;
                    this.CtrlBacServiceSettings.SelectedDevice = null;
                    this.CtrlBacUserSettings.SelectedDevice = null;
                    this.hudSettingsForBacControl.SelectedDevice = null;
                    (this.SelectedDevice as Bac).UpdateSettings(messages);
                    this.CtrlBacFactorySettings.SelectedDevice = this.SelectedDevice;
                    this.CtrlBacServiceSettings.SelectedDevice = this.SelectedDevice;
                    this.CtrlBacUserSettings.SelectedDevice = this.SelectedDevice;
                    this.hudSettingsForBacControl.SelectedDevice = this.SelectedDevice;
                    if (languageTranslation != null)
                    {
                        this.CtrlBacFactorySettings.SetLanguageToGuiFromFile(languageTranslation);
                    }
                    this.SelectedDevice.IsReadingFromFile = false;
                    // The bar is set to full range and success reported only after everything is
                    // applied; any exception shows its message and stack trace instead.
                    this.m_interactionControls.SetProgressBarStartValues(100);
                    this.m_interactionControls.SetStatusSuccess(OptionManager.GetOptionFormString("SuccesfullConfigurationLoading"));
                }
                catch (Exception exception)
                {
                    LordaDexMessageBox.Show(exception.Message + Environment.NewLine + exception.StackTrace, true);
                    logger.Error<Exception>(exception);
                }
                finally
                {
                    reader.Close();
                }
            }
        }

        /// <summary>
        /// After the four command bytes come the frequency as a 16-bit little-endian value and a
        /// sounder mask (left 1, right 2, both 3). Example: 2000 Hz is 0x07D0, sent as D0 07; the
        /// 500 to 5000 range of the control always fits 16 bits.
        /// </summary>
        private void testSoundButton_Click(object sender, EventArgs e)
        {
            this.EnableCommunicationButtons(false);
            List<Message> items = new List<Message>();
            RadioTxMessage item = new RadioTxMessage(this.SelectedMiwiFriend);
            item.AddByte(0x12);
            item.AddByte(0x43);
            item.AddByte(1);
            item.AddByte(1);
            ushort num = (ushort) this.frequencyUpDown.Value;
            item.AddByte((byte) (num & 0xff));
            item.AddByte((byte) ((num & 0xff00) >> 8));
            byte num2 = 0;
            if (this.leftSounderCheckBox.Checked)
            {
                num2 = (byte) (num2 | 1);
            }
            if (this.rightSounderCheckBox.Checked)
            {
                num2 = (byte) (num2 | 2);
            }
            item.AddByte(num2);
            items.Add(item);
            this.MessageDataSender = new BacMessageListDataSender(this._selectedDevice, items, "Failed to start sound", "Sound was started");
            this.MessageDataSender.MsgListSendFail += new OnMessageListSendFail(this.SettingsDataSender_MsgListSendFail);
            this.MessageDataSender.MsgListSendSuccess += new OnMessageListSendSuccess(this.SettingsDataSender_MsgListSendSuccess);
            this.MessageDataSender.StartTransmission();
            this.statusProgressBar.Maximum = items.Count;
            this.statusProgressBar.Minimum = 0;
            this.statusProgressBar.Value = 0;
        }

        /// <summary>
        /// Same command layout as the test sound, with frequency 0 and an empty sounder mask.
        /// </summary>
        private void stopSoundButton_Click(object sender, EventArgs e)
        {
            this.EnableCommunicationButtons(false);
            List<Message> items = new List<Message>();
            RadioTxMessage item = new RadioTxMessage(this.SelectedMiwiFriend);
            item.AddByte(0x12);
            item.AddByte(0x43);
            item.AddByte(1);
            item.AddByte(1);
            item.AddByte(0);
            item.AddByte(0);
            item.AddByte(0);
            items.Add(item);
            this.MessageDataSender = new BacMessageListDataSender(this._selectedDevice, items, "Failed to stop sound", "Sound was stoped");
            this.MessageDataSender.MsgListSendFail += new OnMessageListSendFail(this.SettingsDataSender_MsgListSendFail);
            this.MessageDataSender.MsgListSendSuccess += new OnMessageListSendSuccess(this.SettingsDataSender_MsgListSendSuccess);
            this.MessageDataSender.StartTransmission();
            this.statusProgressBar.Maximum = items.Count;
            this.statusProgressBar.Minimum = 0;
            this.statusProgressBar.Value = 0;
        }

        /// <summary>
        /// Differs from the pre-alarm message only in the fourth byte (2 here, 3 there); the
        /// sounder mask follows as in the test sound.
        /// </summary>
        private void startFullalarmButton_Click(object sender, EventArgs e)
        {
            this.EnableCommunicationButtons(false);
            List<Message> items = new List<Message>();
            RadioTxMessage item = new RadioTxMessage(this.SelectedMiwiFriend);
            item.AddByte(0x12);
            item.AddByte(0x43);
            item.AddByte(1);
            item.AddByte(2);
            byte num = 0;
            if (this.leftSounderCheckBox.Checked)
            {
                num = (byte) (num | 1);
            }
            if (this.rightSounderCheckBox.Checked)
            {
                num = (byte) (num | 2);
            }
            item.AddByte(num);
            items.Add(item);
            this.MessageDataSender = new BacMessageListDataSender(this._selectedDevice, items, "Failed to stop sound", "Sound was stoped");
            this.MessageDataSender.MsgListSendFail += new OnMessageListSendFail(this.SettingsDataSender_MsgListSendFail);
            this.MessageDataSender.MsgListSendSuccess += new OnMessageListSendSuccess(this.SettingsDataSender_MsgListSendSuccess);
            this.MessageDataSender.StartTransmission();
            this.statusProgressBar.Maximum = items.Count;
            this.statusProgressBar.Minimum = 0;
            this.statusProgressBar.Value = 0;
        }

        private void startPreAlarmButton_Click(object sender, EventArgs e)
        {
            this.EnableCommunicationButtons(false);
            List<Message> items = new List<Message>();
            RadioTxMessage item = new RadioTxMessage(this.SelectedMiwiFriend);
            item.AddByte(0x12);
            item.AddByte(0x43);
            item.AddByte(1);
            item.AddByte(3);
            byte num = 0;
            if (this.leftSounderCheckBox.Checked)
            {
                num = (byte) (num | 1);
            }
            if (this.rightSounderCheckBox.Checked)
            {
                num = (byte) (num | 2);
            }
            item.AddByte(num);
            items.Add(item);
            this.MessageDataSender = new BacMessageListDataSender(this._selectedDevice, items, "Failed to stop sound", "Sound was stoped");
            this.MessageDataSender.MsgListSendFail += new OnMessageListSendFail(this.SettingsDataSender_MsgListSendFail);
            this.MessageDataSender.MsgListSendSuccess += new OnMessageListSendSuccess(this.SettingsDataSender_MsgListSendSuccess);
            this.MessageDataSender.StartTransmission();
            this.statusProgressBar.Maximum = items.Count;
            this.statusProgressBar.Minimum = 0;
            this.statusProgressBar.Value = 0;
        }

        /// <summary>
        /// Bound to the cancel-download button: clears IsBusy so the buttons can come back, stops
        /// the current sender, shows a failed download and cancels any log save in progress. It
        /// needs MessageDataSender to be set, as downLoadLogButton_Click leaves it.
        /// </summary>
        private void cancelMessageDataSender(object sender, EventArgs e)
        {
            Device targetDevice = this.MessageDataSender?.TargetDevice;
            if (targetDevice != null)
            {
                targetDevice.IsBusy = false;
            }
            this.MessageDataSender.Stop();
            base.Invoke((MethodInvoker) delegate {
                this.configSettingsStatusTxtBox.Text = OptionManager.GetApplicationMessageString("LogDownloadFailed");
                this.configSettingsStatusTxtBox.BackColor = Color.Red;
                this.statusProgressBar.Value = 0;
            });
            this.EnableCommunicationButtons(true);
            LogXmlHandler.CancelLogSave();
        }

        /// <summary>
        /// Rebuilds the visible pages after a login changes the user's authorities.
        /// </summary>
        public void HandleUserLogin()
        {
            this.ShowRelatedTabs();
        }

        private void DongleOpenMacFile_Click(object sender, EventArgs e)
        {
            this.openMacFileDialog.ShowDialog();
        }

        /// <summary>
        /// Uses a local sender rather than MessageDataSender, so the cancel button and OnFormClosed
        /// do not reach it; its handlers only report status and re-enable the buttons.
        /// </summary>
        private void ClearNeedsServiceBac()
        {
            this.EnableCommunicationButtons(false);
            List<Message> items = new List<Message>();
            RadioTxMessage item = new RadioTxMessage(this.SelectedMiwiFriend);
            item.AddByte(0x12);
            item.AddByte(0x45);
            item.AddByte(7);
            items.Add(item);
            BacMessageListDataSender sender = new BacMessageListDataSender(this._selectedDevice, items, OptionManager.GetOptionFormString("failedClearNeedService"), OptionManager.GetOptionFormString("successClearNeedService"));
            sender.MsgListSendFail += delegate (object s, int nrOfSentMessages, string failString) {
                this.m_interactionControls.SetStatusFailed(failString);
                this.EnableCommunicationButtons(true);
            };
            sender.MsgListSendSuccess += delegate (object s, int r, string sucessString) {
                this.m_interactionControls.SetStatusSuccess(sucessString);
                this.EnableCommunicationButtons(true);
            };
            sender.StartTransmission();
        }

        /// <summary>
        /// Logs service code 0x4d for the unit before the shared success handling.
        /// </summary>
        private void ClearLogSuccess(object sender, int nrOfSentMessages, string successText)
        {
            MiWiFriend device = (sender as MessagesListSender)?.TargetDevice as MiWiFriend;
            LogXmlHandler.LogServiceEvent(0x4d, device);
            this.SettingsDataSender_MsgListSendSuccess(sender, nrOfSentMessages, successText);
        }

        /// <summary>
        /// Waits for the selected unit's ConfigurationRead change and ignores other senders and
        /// properties. A failed or erroneous read removes the unit; either way the handler
        /// unsubscribes itself and enables the buttons.
        /// </summary>
        private void OnConfigurationRead_SelectDevice(object sender, PropertyChangedEventArgs e)
        {
            if ((sender == this.SelectedDevice) && (e.PropertyName == "ConfigurationRead"))
            {
                if ((this.configSettingsStatusTxtBox != null) && !this.configSettingsStatusTxtBox.IsDisposed)
                {
                    string str = "";
                    Color red = Color.Red;
                    if (this.SelectedDevice.ConfigurationRead && !this.SelectedDevice.ConfigurationReadError)
                    {
                        str = OptionManager.GetApplicationMessageString("SettingsRequestCompleted");
                        red = Color.LightGreen;
                    }
                    else
                    {
                        str = OptionManager.GetApplicationMessageString("SettingsRequestFailed");
                        red = Color.Red;
                        this.SelectedMiwiFriend.Remove();
                    }
                    if (this.configSettingsStatusTxtBox.InvokeRequired)
                    {
                        base.Invoke((MethodInvoker) delegate {
                            this.configSettingsStatusTxtBox.Text = str;
                            this.configSettingsStatusTxtBox.BackColor = red;
                        });
                    }
                    else
                    {
                        this.configSettingsStatusTxtBox.Text = str;
                        this.configSettingsStatusTxtBox.BackColor = red;
                    }
                }
                ((MiWiFriend) sender).PropertyChanged -= new PropertyChangedEventHandler(this.OnConfigurationRead_SelectDevice);
                this.EnableCommunicationButtons(true);
            }
        }

        private void OnDevice_StringChanged(Device device)
        {
            this.UpdateTitleText();
        }

        private void btn_clearNeedsService_Click(object sender, EventArgs e)
        {
            this.ClearNeedsServiceBac();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout. Every page is added to optionTabControl here, but ShowRelatedTabs
        /// clears and re-adds only the permitted ones. The MAC boxes have MaxLength 2 and TabIndex
        /// 0 to 7 with SetMacButton at 8, which textbox_LostFocus and textbox_TextChanged depend
        /// on; frequency is limited to 500 to 5000 Hz (default 2000) and max pressure to 0 to 500
        /// (default 260).
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(OptionsForm));
            this.configSettingsStatusLable = new Label();
            this.configSettingsStatusTxtBox = new RichTextBox();
            this.openMacFileDialog = new OpenFileDialog();
            this.statusProgressBar = new ProgressBar();
            this.menuStrip1 = new MenuStrip();
            this.fileToolStripMenuItem = new ToolStripMenuItem();
            this.saveAsToolStripMenuItem = new ToolStripMenuItem();
            this.openToolStripMenuItem = new ToolStripMenuItem();
            this.UserSettingsTab = new TabPage();
            this.CtrlBacUserSettings = new BacUserSettings();
            this.HudSettingsTab = new TabPage();
            this.CtrlHudServiceSettings = new HudServiceSettings();
            this.serviceSettingsTab = new TabPage();
            this.CtrlBacServiceSettings = new BacServiceSettings();
            this.FactorySettingsTab = new TabPage();
            this.CtrlBacFactorySettings = new BacFactorySettings();
            this.SpirocomDongleSettingsTab = new TabPage();
            this.SpirocomDongleSettingsControl = new SpirocomDongleSettings();
            this.EcbSettingsTab = new TabPage();
            this.EcbSettingsControl = new EcbSettings();
            this.UpdateEcbTab = new TabPage();
            this.updateEcbControl = new UpdateEcb();
            this.UpdateSpirocomTab = new TabPage();
            this.updateSpirocomControl = new UpdateSpirocom();
            this.consoleTab = new TabPage();
            this.garratixConsoleControl = new GarratixConsole();
            this.spirocomSettingsTab = new TabPage();
            this.spirocomSettingsControl = new SpirocomSettings();
            this.deliveryTestTab = new TabPage();
            this.groupBox3 = new GroupBox();
            this.startPreAlarmButton = new Button();
            this.startFullalarmButton = new Button();
            this.groupBox2 = new GroupBox();
            this.label3 = new Label();
            this.frequencyUpDown = new NumericUpDown();
            this.testSoundButton = new Button();
            this.groupBox1 = new GroupBox();
            this.rightSounderCheckBox = new CheckBox();
            this.leftSounderCheckBox = new CheckBox();
            this.stopSoundButton = new Button();
            this.logTab = new TabPage();
            this.btn_clearNeedsService = new Button();
            this.cancelLogDownloadButton = new Button();
            this.clearLogButton = new Button();
            this.setTimeButton = new Button();
            this.downLoadLogButton = new Button();
            this.swUpdateTab = new TabPage();
            this.swUpdateControl = new SoftwareUpdate();
            this.hudSettingsForBacTab = new TabPage();
            this.hudSettingsForBacControl = new HudSettingsForBac();
            this.calibrationTab = new TabPage();
            this.label6 = new Label();
            this.calibMaxPressureLabel = new Label();
            this.calibMaxPressureUpDown = new NumericUpDown();
            this.calibrationTextBox = new RichTextBox();
            this.canselCalibrationButton = new Button();
            this.setCalibrationButton = new Button();
            this.macAddressTab = new TabPage();
            this.warningLable = new Label();
            this.manualMacButton = new Button();
            this.FileNameLable = new Label();
            this.fileNameTextBox = new TextBox();
            this.MacAddressTextBox8 = new TextBox();
            this.MacAddressTextBox7 = new TextBox();
            this.MacAddressTextBox6 = new TextBox();
            this.MacAddressTextBox5 = new TextBox();
            this.MacAddressTextBox4 = new TextBox();
            this.MacAddressTextBox3 = new TextBox();
            this.MacAddressTextBox2 = new TextBox();
            this.MacAddressTextBox1 = new TextBox();
            this.getMacFFileButton = new Button();
            this.openMacFile = new Button();
            this.eepromMacAddress = new Label();
            this.macAddressLable = new Label();
            this.SetMacButton = new Button();
            this.tabPassword = new TabPage();
            this.passwordUserControl = new PasswordUserControl();
            this.optionTabControl = new TabControl();
            this.SpirocomDongleUpdateTab = new TabPage();
            this.SpirocomDongleUpdateControl = new SpirocomDongleUpdate();
            this.UpdateNLightTab = new TabPage();
            this.updateNLightControl = new UpdateNLight();
            this.menuStrip1.SuspendLayout();
            this.UserSettingsTab.SuspendLayout();
            this.HudSettingsTab.SuspendLayout();
            this.serviceSettingsTab.SuspendLayout();
            this.FactorySettingsTab.SuspendLayout();
            this.SpirocomDongleSettingsTab.SuspendLayout();
            this.EcbSettingsTab.SuspendLayout();
            this.UpdateEcbTab.SuspendLayout();
            this.UpdateSpirocomTab.SuspendLayout();
            this.consoleTab.SuspendLayout();
            this.spirocomSettingsTab.SuspendLayout();
            this.deliveryTestTab.SuspendLayout();
            this.groupBox3.SuspendLayout();
            this.groupBox2.SuspendLayout();
            ((ISupportInitialize) this.frequencyUpDown).BeginInit();
            this.groupBox1.SuspendLayout();
            this.logTab.SuspendLayout();
            this.swUpdateTab.SuspendLayout();
            this.hudSettingsForBacTab.SuspendLayout();
            this.calibrationTab.SuspendLayout();
            ((ISupportInitialize) this.calibMaxPressureUpDown).BeginInit();
            this.macAddressTab.SuspendLayout();
            this.tabPassword.SuspendLayout();
            this.optionTabControl.SuspendLayout();
            this.SpirocomDongleUpdateTab.SuspendLayout();
            this.UpdateNLightTab.SuspendLayout();
            base.SuspendLayout();
            this.configSettingsStatusLable.AutoSize = true;
            this.configSettingsStatusLable.Location = new Point(13, 45);
            this.configSettingsStatusLable.Name = "configSettingsStatusLable";
            this.configSettingsStatusLable.Size = new Size(37, 13);
            this.configSettingsStatusLable.TabIndex = 46;
            this.configSettingsStatusLable.Text = "Status";
            this.configSettingsStatusTxtBox.BackColor = SystemColors.Control;
            this.configSettingsStatusTxtBox.Location = new Point(76, 42);
            this.configSettingsStatusTxtBox.Name = "configSettingsStatusTxtBox";
            this.configSettingsStatusTxtBox.ReadOnly = true;
            this.configSettingsStatusTxtBox.Size = new Size(207, 29);
            this.configSettingsStatusTxtBox.TabIndex = 45;
            this.configSettingsStatusTxtBox.Text = " ";
            this.openMacFileDialog.Filter = "Text files|*.txt|All files|*.*";
            this.statusProgressBar.Location = new Point(304, 42);
            this.statusProgressBar.Name = "statusProgressBar";
            this.statusProgressBar.Size = new Size(238, 27);
            this.statusProgressBar.TabIndex = 47;
            this.menuStrip1.AllowMerge = false;
            this.menuStrip1.ImageScalingSize = new Size(20, 20);
            this.menuStrip1.Items.AddRange(new ToolStripItem[] { this.fileToolStripMenuItem });
            this.menuStrip1.Location = new Point(0, 0);
            this.menuStrip1.Name = "menuStrip1";
            this.menuStrip1.Size = new Size(932, 24);
            this.menuStrip1.TabIndex = 48;
            this.menuStrip1.Text = "menuStrip1";
            this.fileToolStripMenuItem.DropDownItems.AddRange(new ToolStripItem[] { this.saveAsToolStripMenuItem, this.openToolStripMenuItem });
            this.fileToolStripMenuItem.Name = "fileToolStripMenuItem";
            this.fileToolStripMenuItem.Size = new Size(37, 20);
            this.fileToolStripMenuItem.Text = "File";
            this.saveAsToolStripMenuItem.Name = "saveAsToolStripMenuItem";
            this.saveAsToolStripMenuItem.Size = new Size(114, 22);
            this.saveAsToolStripMenuItem.Text = "Save As";
            this.saveAsToolStripMenuItem.Click += new EventHandler(this.saveAsToolStripMenuItem_Click);
            this.openToolStripMenuItem.Name = "openToolStripMenuItem";
            this.openToolStripMenuItem.Size = new Size(114, 22);
            this.openToolStripMenuItem.Text = "Open";
            this.openToolStripMenuItem.Click += new EventHandler(this.openToolStripMenuItem_Click);
            this.UserSettingsTab.Controls.Add(this.CtrlBacUserSettings);
            this.UserSettingsTab.Location = new Point(4, 22);
            this.UserSettingsTab.Name = "UserSettingsTab";
            this.UserSettingsTab.Padding = new Padding(3);
            this.UserSettingsTab.Size = new Size(902, 566);
            this.UserSettingsTab.TabIndex = 22;
            this.UserSettingsTab.Text = "New User Settings";
            this.UserSettingsTab.UseVisualStyleBackColor = true;
            this.CtrlBacUserSettings.Interaction = null;
            this.CtrlBacUserSettings.Location = new Point(0, 0);
            this.CtrlBacUserSettings.Margin = new Padding(2);
            this.CtrlBacUserSettings.MiMDIParent = null;
            this.CtrlBacUserSettings.Name = "CtrlBacUserSettings";
            this.CtrlBacUserSettings.SelectedDevice = null;
            this.CtrlBacUserSettings.Size = new Size(868, 437);
            this.CtrlBacUserSettings.TabIndex = 0;
            this.HudSettingsTab.Controls.Add(this.CtrlHudServiceSettings);
            this.HudSettingsTab.Location = new Point(4, 22);
            this.HudSettingsTab.Name = "HudSettingsTab";
            this.HudSettingsTab.Padding = new Padding(3);
            this.HudSettingsTab.Size = new Size(902, 566);
            this.HudSettingsTab.TabIndex = 21;
            this.HudSettingsTab.Text = "New Hud Settings";
            this.HudSettingsTab.UseVisualStyleBackColor = true;
            this.CtrlHudServiceSettings.Interaction = null;
            this.CtrlHudServiceSettings.Location = new Point(3, 0);
            this.CtrlHudServiceSettings.MiMDIParent = null;
            this.CtrlHudServiceSettings.Name = "CtrlHudServiceSettings";
            this.CtrlHudServiceSettings.SelectedDevice = null;
            this.CtrlHudServiceSettings.Size = new Size(779, 622);
            this.CtrlHudServiceSettings.TabIndex = 0;
            this.serviceSettingsTab.Controls.Add(this.CtrlBacServiceSettings);
            this.serviceSettingsTab.Location = new Point(4, 22);
            this.serviceSettingsTab.Name = "serviceSettingsTab";
            this.serviceSettingsTab.Padding = new Padding(3);
            this.serviceSettingsTab.Size = new Size(902, 566);
            this.serviceSettingsTab.TabIndex = 20;
            this.serviceSettingsTab.Text = "New Service Settings";
            this.serviceSettingsTab.UseVisualStyleBackColor = true;
            this.CtrlBacServiceSettings.Interaction = null;
            this.CtrlBacServiceSettings.Location = new Point(0, 0);
            this.CtrlBacServiceSettings.MiMDIParent = null;
            this.CtrlBacServiceSettings.Name = "CtrlBacServiceSettings";
            this.CtrlBacServiceSettings.SelectedDevice = null;
            this.CtrlBacServiceSettings.Size = new Size(906, 625);
            this.CtrlBacServiceSettings.TabIndex = 0;
            this.FactorySettingsTab.Controls.Add(this.CtrlBacFactorySettings);
            this.FactorySettingsTab.Location = new Point(4, 22);
            this.FactorySettingsTab.Name = "FactorySettingsTab";
            this.FactorySettingsTab.Padding = new Padding(3);
            this.FactorySettingsTab.Size = new Size(902, 566);
            this.FactorySettingsTab.TabIndex = 19;
            this.FactorySettingsTab.Text = "New Factory Settings";
            this.FactorySettingsTab.UseVisualStyleBackColor = true;
            this.CtrlBacFactorySettings.Interaction = null;
            this.CtrlBacFactorySettings.Location = new Point(0, 0);
            this.CtrlBacFactorySettings.MiMDIParent = null;
            this.CtrlBacFactorySettings.Name = "CtrlBacFactorySettings";
            this.CtrlBacFactorySettings.SelectedDevice = null;
            this.CtrlBacFactorySettings.Size = new Size(902, 561);
            this.CtrlBacFactorySettings.TabIndex = 0;
            this.SpirocomDongleSettingsTab.Controls.Add(this.SpirocomDongleSettingsControl);
            this.SpirocomDongleSettingsTab.Location = new Point(4, 22);
            this.SpirocomDongleSettingsTab.Name = "SpirocomDongleSettingsTab";
            this.SpirocomDongleSettingsTab.Padding = new Padding(3);
            this.SpirocomDongleSettingsTab.Size = new Size(902, 566);
            this.SpirocomDongleSettingsTab.TabIndex = 18;
            this.SpirocomDongleSettingsTab.Text = "SpirocomDongleSettings";
            this.SpirocomDongleSettingsTab.UseVisualStyleBackColor = true;
            this.SpirocomDongleSettingsControl.Interaction = null;
            this.SpirocomDongleSettingsControl.Location = new Point(0, 6);
            this.SpirocomDongleSettingsControl.Margin = new Padding(4);
            this.SpirocomDongleSettingsControl.MiMDIParent = null;
            this.SpirocomDongleSettingsControl.Name = "SpirocomDongleSettingsControl";
            this.SpirocomDongleSettingsControl.SelectedDevice = null;
            this.SpirocomDongleSettingsControl.Size = new Size(888, 553);
            this.SpirocomDongleSettingsControl.TabIndex = 0;
            this.EcbSettingsTab.Controls.Add(this.EcbSettingsControl);
            this.EcbSettingsTab.Location = new Point(4, 22);
            this.EcbSettingsTab.Name = "EcbSettingsTab";
            this.EcbSettingsTab.Padding = new Padding(3);
            this.EcbSettingsTab.Size = new Size(902, 566);
            this.EcbSettingsTab.TabIndex = 17;
            this.EcbSettingsTab.Text = "Ecb Settings";
            this.EcbSettingsTab.UseVisualStyleBackColor = true;
            this.EcbSettingsControl.Interaction = null;
            this.EcbSettingsControl.Location = new Point(3, 6);
            this.EcbSettingsControl.Margin = new Padding(4);
            this.EcbSettingsControl.MiMDIParent = null;
            this.EcbSettingsControl.Name = "EcbSettingsControl";
            this.EcbSettingsControl.SelectedDevice = null;
            this.EcbSettingsControl.Size = new Size(728, 537);
            this.EcbSettingsControl.TabIndex = 0;
            this.UpdateEcbTab.Controls.Add(this.updateEcbControl);
            this.UpdateEcbTab.Location = new Point(4, 22);
            this.UpdateEcbTab.Name = "UpdateEcbTab";
            this.UpdateEcbTab.Padding = new Padding(3);
            this.UpdateEcbTab.Size = new Size(902, 566);
            this.UpdateEcbTab.TabIndex = 16;
            this.UpdateEcbTab.Text = "Update Ecb";
            this.UpdateEcbTab.UseVisualStyleBackColor = true;
            this.updateEcbControl.Interaction = null;
            this.updateEcbControl.Location = new Point(6, 3);
            this.updateEcbControl.Margin = new Padding(4);
            this.updateEcbControl.MiMDIParent = null;
            this.updateEcbControl.Name = "updateEcbControl";
            this.updateEcbControl.SelectedDevice = null;
            this.updateEcbControl.Size = new Size(730, 535);
            this.updateEcbControl.TabIndex = 0;
            this.UpdateSpirocomTab.Controls.Add(this.updateSpirocomControl);
            this.UpdateSpirocomTab.Location = new Point(4, 22);
            this.UpdateSpirocomTab.Name = "UpdateSpirocomTab";
            this.UpdateSpirocomTab.Size = new Size(902, 566);
            this.UpdateSpirocomTab.TabIndex = 14;
            this.UpdateSpirocomTab.Text = "Update Spirocom";
            this.UpdateSpirocomTab.UseVisualStyleBackColor = true;
            this.updateSpirocomControl.Interaction = null;
            this.updateSpirocomControl.Location = new Point(0, 3);
            this.updateSpirocomControl.Margin = new Padding(4);
            this.updateSpirocomControl.MiMDIParent = null;
            this.updateSpirocomControl.Name = "updateSpirocomControl";
            this.updateSpirocomControl.SelectedDevice = null;
            this.updateSpirocomControl.Size = new Size(812, 479);
            this.updateSpirocomControl.TabIndex = 0;
            this.consoleTab.Controls.Add(this.garratixConsoleControl);
            this.consoleTab.Location = new Point(4, 22);
            this.consoleTab.Name = "consoleTab";
            this.consoleTab.Size = new Size(902, 566);
            this.consoleTab.TabIndex = 13;
            this.consoleTab.Text = "Console";
            this.consoleTab.UseVisualStyleBackColor = true;
            this.garratixConsoleControl.Interaction = null;
            this.garratixConsoleControl.Location = new Point(-4, 0);
            this.garratixConsoleControl.Margin = new Padding(4);
            this.garratixConsoleControl.MiMDIParent = null;
            this.garratixConsoleControl.Name = "garratixConsoleControl";
            this.garratixConsoleControl.SelectedDevice = null;
            this.garratixConsoleControl.Size = new Size(906, 479);
            this.garratixConsoleControl.TabIndex = 0;
            this.spirocomSettingsTab.Controls.Add(this.spirocomSettingsControl);
            this.spirocomSettingsTab.Location = new Point(4, 22);
            this.spirocomSettingsTab.Name = "spirocomSettingsTab";
            this.spirocomSettingsTab.Size = new Size(902, 566);
            this.spirocomSettingsTab.TabIndex = 12;
            this.spirocomSettingsTab.Text = "Spirocom Settings";
            this.spirocomSettingsTab.UseVisualStyleBackColor = true;
            this.spirocomSettingsControl.Interaction = null;
            this.spirocomSettingsControl.Location = new Point(0, 0);
            this.spirocomSettingsControl.Margin = new Padding(4);
            this.spirocomSettingsControl.MiMDIParent = null;
            this.spirocomSettingsControl.Name = "spirocomSettingsControl";
            this.spirocomSettingsControl.SelectedDevice = null;
            this.spirocomSettingsControl.Size = new Size(902, 479);
            this.spirocomSettingsControl.TabIndex = 0;
            this.deliveryTestTab.Controls.Add(this.groupBox3);
            this.deliveryTestTab.Controls.Add(this.groupBox2);
            this.deliveryTestTab.Controls.Add(this.groupBox1);
            this.deliveryTestTab.Controls.Add(this.stopSoundButton);
            this.deliveryTestTab.Location = new Point(4, 22);
            this.deliveryTestTab.Name = "deliveryTestTab";
            this.deliveryTestTab.Padding = new Padding(3);
            this.deliveryTestTab.Size = new Size(902, 566);
            this.deliveryTestTab.TabIndex = 8;
            this.deliveryTestTab.Text = "Delivery Tests";
            this.deliveryTestTab.UseVisualStyleBackColor = true;
            this.groupBox3.Controls.Add(this.startPreAlarmButton);
            this.groupBox3.Controls.Add(this.startFullalarmButton);
            this.groupBox3.Location = new Point(49, 103);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new Size(133, 79);
            this.groupBox3.TabIndex = 8;
            this.groupBox3.TabStop = false;
            this.groupBox3.Text = "Alarm";
            this.startPreAlarmButton.Location = new Point(6, 48);
            this.startPreAlarmButton.Name = "startPreAlarmButton";
            this.startPreAlarmButton.Size = new Size(71, 23);
            this.startPreAlarmButton.TabIndex = 5;
            this.startPreAlarmButton.Text = "Pre Alarm";
            this.startPreAlarmButton.UseVisualStyleBackColor = true;
            this.startPreAlarmButton.Click += new EventHandler(this.startPreAlarmButton_Click);
            this.startFullalarmButton.Location = new Point(6, 19);
            this.startFullalarmButton.Name = "startFullalarmButton";
            this.startFullalarmButton.Size = new Size(75, 23);
            this.startFullalarmButton.TabIndex = 4;
            this.startFullalarmButton.Text = "Full Alarm";
            this.startFullalarmButton.UseVisualStyleBackColor = true;
            this.startFullalarmButton.Click += new EventHandler(this.startFullalarmButton_Click);
            this.groupBox2.Controls.Add(this.label3);
            this.groupBox2.Controls.Add(this.frequencyUpDown);
            this.groupBox2.Controls.Add(this.testSoundButton);
            this.groupBox2.Location = new Point(49, 18);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new Size(258, 67);
            this.groupBox2.TabIndex = 7;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "Single frequenzy";
            this.label3.AutoSize = true;
            this.label3.Location = new Point(103, 16);
            this.label3.Name = "label3";
            this.label3.Size = new Size(78, 13);
            this.label3.TabIndex = 3;
            this.label3.Text = "Frequenzy (Hz)";
            this.frequencyUpDown.Location = new Point(106, 37);
            this.frequencyUpDown.Maximum = new decimal(new int[] { 5000, 0, 0, 0 });
            this.frequencyUpDown.Minimum = new decimal(new int[] { 500, 0, 0, 0 });
            this.frequencyUpDown.Name = "frequencyUpDown";
            this.frequencyUpDown.Size = new Size(85, 20);
            this.frequencyUpDown.TabIndex = 1;
            this.frequencyUpDown.Value = new decimal(new int[] { 2000, 0, 0, 0 });
            this.testSoundButton.Location = new Point(11, 32);
            this.testSoundButton.Name = "testSoundButton";
            this.testSoundButton.Size = new Size(75, 27);
            this.testSoundButton.TabIndex = 0;
            this.testSoundButton.Text = "Test Sound";
            this.testSoundButton.UseVisualStyleBackColor = true;
            this.testSoundButton.Click += new EventHandler(this.testSoundButton_Click);
            this.groupBox1.Controls.Add(this.rightSounderCheckBox);
            this.groupBox1.Controls.Add(this.leftSounderCheckBox);
            this.groupBox1.Location = new Point(329, 18);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new Size(89, 67);
            this.groupBox1.TabIndex = 6;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Sounder side";
            this.rightSounderCheckBox.AutoSize = true;
            this.rightSounderCheckBox.Location = new Point(8, 42);
            this.rightSounderCheckBox.Name = "rightSounderCheckBox";
            this.rightSounderCheckBox.Size = new Size(51, 17);
            this.rightSounderCheckBox.TabIndex = 1;
            this.rightSounderCheckBox.Text = "Right";
            this.rightSounderCheckBox.UseVisualStyleBackColor = true;
            this.leftSounderCheckBox.AutoSize = true;
            this.leftSounderCheckBox.Location = new Point(8, 19);
            this.leftSounderCheckBox.Name = "leftSounderCheckBox";
            this.leftSounderCheckBox.Size = new Size(44, 17);
            this.leftSounderCheckBox.TabIndex = 0;
            this.leftSounderCheckBox.Text = "Left";
            this.leftSounderCheckBox.UseVisualStyleBackColor = true;
            this.stopSoundButton.Location = new Point(54, 268);
            this.stopSoundButton.Name = "stopSoundButton";
            this.stopSoundButton.Size = new Size(113, 44);
            this.stopSoundButton.TabIndex = 2;
            this.stopSoundButton.Text = "Stop Sound";
            this.stopSoundButton.UseVisualStyleBackColor = true;
            this.stopSoundButton.Click += new EventHandler(this.stopSoundButton_Click);
            this.logTab.Controls.Add(this.btn_clearNeedsService);
            this.logTab.Controls.Add(this.cancelLogDownloadButton);
            this.logTab.Controls.Add(this.clearLogButton);
            this.logTab.Controls.Add(this.setTimeButton);
            this.logTab.Controls.Add(this.downLoadLogButton);
            this.logTab.Location = new Point(4, 22);
            this.logTab.Name = "logTab";
            this.logTab.Padding = new Padding(3);
            this.logTab.Size = new Size(902, 566);
            this.logTab.TabIndex = 4;
            this.logTab.Text = "Log";
            this.logTab.UseVisualStyleBackColor = true;
            this.btn_clearNeedsService.Location = new Point(32, 147);
            this.btn_clearNeedsService.Name = "btn_clearNeedsService";
            this.btn_clearNeedsService.Size = new Size(121, 29);
            this.btn_clearNeedsService.TabIndex = 5;
            this.btn_clearNeedsService.Text = "Clear Needs Services";
            this.btn_clearNeedsService.UseVisualStyleBackColor = true;
            this.btn_clearNeedsService.Click += new EventHandler(this.btn_clearNeedsService_Click);
            this.cancelLogDownloadButton.Enabled = false;
            this.cancelLogDownloadButton.Location = new Point(32, 182);
            this.cancelLogDownloadButton.Name = "cancelLogDownloadButton";
            this.cancelLogDownloadButton.Size = new Size(121, 29);
            this.cancelLogDownloadButton.TabIndex = 4;
            this.cancelLogDownloadButton.Text = "Cancel";
            this.cancelLogDownloadButton.UseVisualStyleBackColor = true;
            this.cancelLogDownloadButton.Click += new EventHandler(this.cancelMessageDataSender);
            this.clearLogButton.Location = new Point(32, 79);
            this.clearLogButton.Name = "clearLogButton";
            this.clearLogButton.Size = new Size(121, 27);
            this.clearLogButton.TabIndex = 3;
            this.clearLogButton.Text = "Clear Log";
            this.clearLogButton.UseVisualStyleBackColor = true;
            this.clearLogButton.Click += new EventHandler(this.clearLogButton_Click);
            this.setTimeButton.Location = new Point(32, 112);
            this.setTimeButton.Name = "setTimeButton";
            this.setTimeButton.Size = new Size(121, 29);
            this.setTimeButton.TabIndex = 2;
            this.setTimeButton.Text = "Set Time";
            this.setTimeButton.UseVisualStyleBackColor = true;
            this.setTimeButton.Click += new EventHandler(this.setTimeButton_Click);
            this.downLoadLogButton.Location = new Point(32, 45);
            this.downLoadLogButton.Name = "downLoadLogButton";
            this.downLoadLogButton.Size = new Size(121, 28);
            this.downLoadLogButton.TabIndex = 0;
            this.downLoadLogButton.Text = "Download Log";
            this.downLoadLogButton.UseVisualStyleBackColor = true;
            this.downLoadLogButton.Click += new EventHandler(this.downLoadLogButton_Click);
            this.swUpdateTab.Controls.Add(this.swUpdateControl);
            this.swUpdateTab.Location = new Point(4, 22);
            this.swUpdateTab.Name = "swUpdateTab";
            this.swUpdateTab.Padding = new Padding(3);
            this.swUpdateTab.Size = new Size(902, 566);
            this.swUpdateTab.TabIndex = 3;
            this.swUpdateTab.Text = "Update Software";
            this.swUpdateTab.UseVisualStyleBackColor = true;
            this.swUpdateControl.Interaction = null;
            this.swUpdateControl.Location = new Point(3, 4);
            this.swUpdateControl.Margin = new Padding(2, 2, 2, 2);
            this.swUpdateControl.MiMDIParent = null;
            this.swUpdateControl.Name = "swUpdateControl";
            this.swUpdateControl.SelectedDevice = null;
            this.swUpdateControl.Size = new Size(901, 406);
            this.swUpdateControl.TabIndex = 0;
            this.hudSettingsForBacTab.Controls.Add(this.hudSettingsForBacControl);
            this.hudSettingsForBacTab.Location = new Point(4, 22);
            this.hudSettingsForBacTab.Name = "hudSettingsForBacTab";
            this.hudSettingsForBacTab.Padding = new Padding(3);
            this.hudSettingsForBacTab.Size = new Size(902, 566);
            this.hudSettingsForBacTab.TabIndex = 6;
            this.hudSettingsForBacTab.Text = "HUD Settings";
            this.hudSettingsForBacTab.UseVisualStyleBackColor = true;
            this.hudSettingsForBacControl.Interaction = null;
            this.hudSettingsForBacControl.Location = new Point(2, 2);
            this.hudSettingsForBacControl.Margin = new Padding(2);
            this.hudSettingsForBacControl.MiMDIParent = null;
            this.hudSettingsForBacControl.Name = "hudSettingsForBacControl";
            this.hudSettingsForBacControl.SelectedDevice = null;
            this.hudSettingsForBacControl.Size = new Size(868, 437);
            this.hudSettingsForBacControl.TabIndex = 0;
            this.calibrationTab.Controls.Add(this.label6);
            this.calibrationTab.Controls.Add(this.calibMaxPressureLabel);
            this.calibrationTab.Controls.Add(this.calibMaxPressureUpDown);
            this.calibrationTab.Controls.Add(this.calibrationTextBox);
            this.calibrationTab.Controls.Add(this.canselCalibrationButton);
            this.calibrationTab.Controls.Add(this.setCalibrationButton);
            this.calibrationTab.Location = new Point(4, 22);
            this.calibrationTab.Name = "calibrationTab";
            this.calibrationTab.Padding = new Padding(3);
            this.calibrationTab.Size = new Size(902, 566);
            this.calibrationTab.TabIndex = 2;
            this.calibrationTab.Text = "Calibration";
            this.calibrationTab.UseVisualStyleBackColor = true;
            this.label6.AutoSize = true;
            this.label6.Location = new Point(554, 69);
            this.label6.Name = "label6";
            this.label6.Size = new Size(22, 13);
            this.label6.TabIndex = 5;
            this.label6.Text = "bar";
            this.calibMaxPressureLabel.AutoSize = true;
            this.calibMaxPressureLabel.Location = new Point(481, 51);
            this.calibMaxPressureLabel.Name = "calibMaxPressureLabel";
            this.calibMaxPressureLabel.Size = new Size(123, 13);
            this.calibMaxPressureLabel.TabIndex = 4;
            this.calibMaxPressureLabel.Text = "Calibration Max Pressure";
            this.calibMaxPressureUpDown.Location = new Point(484, 67);
            this.calibMaxPressureUpDown.Maximum = new decimal(new int[] { 500, 0, 0, 0 });
            this.calibMaxPressureUpDown.Name = "calibMaxPressureUpDown";
            this.calibMaxPressureUpDown.Size = new Size(64, 20);
            this.calibMaxPressureUpDown.TabIndex = 3;
            this.calibMaxPressureUpDown.Value = new decimal(new int[] { 260, 0, 0, 0 });
            this.calibrationTextBox.BackColor = SystemColors.Window;
            this.calibrationTextBox.Location = new Point(48, 54);
            this.calibrationTextBox.Name = "calibrationTextBox";
            this.calibrationTextBox.ReadOnly = true;
            this.calibrationTextBox.Size = new Size(339, 75);
            this.calibrationTextBox.TabIndex = 0;
            this.calibrationTextBox.Text = " ";
            this.canselCalibrationButton.Location = new Point(267, 250);
            this.canselCalibrationButton.Name = "canselCalibrationButton";
            this.canselCalibrationButton.Size = new Size(120, 45);
            this.canselCalibrationButton.TabIndex = 2;
            this.canselCalibrationButton.Text = "Cancel";
            this.canselCalibrationButton.UseVisualStyleBackColor = true;
            this.canselCalibrationButton.Click += new EventHandler(this.canselCalibrationButton_Click);
            this.setCalibrationButton.Location = new Point(77, 250);
            this.setCalibrationButton.Name = "setCalibrationButton";
            this.setCalibrationButton.Size = new Size(158, 45);
            this.setCalibrationButton.TabIndex = 1;
            this.setCalibrationButton.Text = "Set Calibration Value";
            this.setCalibrationButton.UseVisualStyleBackColor = true;
            this.setCalibrationButton.Click += new EventHandler(this.setCalibrationButton_Click);
            this.macAddressTab.Controls.Add(this.warningLable);
            this.macAddressTab.Controls.Add(this.manualMacButton);
            this.macAddressTab.Controls.Add(this.FileNameLable);
            this.macAddressTab.Controls.Add(this.fileNameTextBox);
            this.macAddressTab.Controls.Add(this.MacAddressTextBox8);
            this.macAddressTab.Controls.Add(this.MacAddressTextBox7);
            this.macAddressTab.Controls.Add(this.MacAddressTextBox6);
            this.macAddressTab.Controls.Add(this.MacAddressTextBox5);
            this.macAddressTab.Controls.Add(this.MacAddressTextBox4);
            this.macAddressTab.Controls.Add(this.MacAddressTextBox3);
            this.macAddressTab.Controls.Add(this.MacAddressTextBox2);
            this.macAddressTab.Controls.Add(this.MacAddressTextBox1);
            this.macAddressTab.Controls.Add(this.getMacFFileButton);
            this.macAddressTab.Controls.Add(this.openMacFile);
            this.macAddressTab.Controls.Add(this.eepromMacAddress);
            this.macAddressTab.Controls.Add(this.macAddressLable);
            this.macAddressTab.Controls.Add(this.SetMacButton);
            this.macAddressTab.Location = new Point(4, 22);
            this.macAddressTab.Name = "macAddressTab";
            this.macAddressTab.Padding = new Padding(3);
            this.macAddressTab.Size = new Size(902, 566);
            this.macAddressTab.TabIndex = 0;
            this.macAddressTab.Text = "Mac Address";
            this.macAddressTab.UseVisualStyleBackColor = true;
            this.warningLable.Font = new Font("Arial", 15.75f, FontStyle.Regular, GraphicsUnit.Point, (byte) 0);
            this.warningLable.ForeColor = Color.Red;
            this.warningLable.Location = new Point(496, 127);
            this.warningLable.Name = "warningLable";
            this.warningLable.Size = new Size(241, 102);
            this.warningLable.TabIndex = 17;
            this.warningLable.Text = "WARNING: The MAC address will not be stored to file!!!";
            this.manualMacButton.Location = new Point(500, 252);
            this.manualMacButton.Name = "manualMacButton";
            this.manualMacButton.Size = new Size(198, 23);
            this.manualMacButton.TabIndex = 16;
            this.manualMacButton.Text = "Enable Manual Mac";
            this.manualMacButton.UseVisualStyleBackColor = true;
            this.manualMacButton.Click += new EventHandler(this.manualMacButton_Click);
            this.FileNameLable.AutoSize = true;
            this.FileNameLable.Location = new Point(45, 96);
            this.FileNameLable.Name = "FileNameLable";
            this.FileNameLable.Size = new Size(57, 13);
            this.FileNameLable.TabIndex = 15;
            this.FileNameLable.Text = "File Name:";
            this.fileNameTextBox.Location = new Point(108, 93);
            this.fileNameTextBox.Name = "fileNameTextBox";
            this.fileNameTextBox.Size = new Size(187, 20);
            this.fileNameTextBox.TabIndex = 14;
            this.fileNameTextBox.TextChanged += new EventHandler(this.fileNameTextBox_TextChanged);
            this.MacAddressTextBox8.Location = new Point(270, 195);
            this.MacAddressTextBox8.MaxLength = 2;
            this.MacAddressTextBox8.Name = "MacAddressTextBox8";
            this.MacAddressTextBox8.Size = new Size(25, 20);
            this.MacAddressTextBox8.TabIndex = 7;
            this.MacAddressTextBox7.Location = new Point(239, 195);
            this.MacAddressTextBox7.MaxLength = 2;
            this.MacAddressTextBox7.Name = "MacAddressTextBox7";
            this.MacAddressTextBox7.Size = new Size(25, 20);
            this.MacAddressTextBox7.TabIndex = 6;
            this.MacAddressTextBox6.Location = new Point(208, 195);
            this.MacAddressTextBox6.MaxLength = 2;
            this.MacAddressTextBox6.Name = "MacAddressTextBox6";
            this.MacAddressTextBox6.Size = new Size(25, 20);
            this.MacAddressTextBox6.TabIndex = 5;
            this.MacAddressTextBox5.Location = new Point(177, 195);
            this.MacAddressTextBox5.MaxLength = 2;
            this.MacAddressTextBox5.Name = "MacAddressTextBox5";
            this.MacAddressTextBox5.Size = new Size(25, 20);
            this.MacAddressTextBox5.TabIndex = 4;
            this.MacAddressTextBox4.Location = new Point(146, 195);
            this.MacAddressTextBox4.MaxLength = 2;
            this.MacAddressTextBox4.Name = "MacAddressTextBox4";
            this.MacAddressTextBox4.Size = new Size(25, 20);
            this.MacAddressTextBox4.TabIndex = 3;
            this.MacAddressTextBox3.Location = new Point(115, 195);
            this.MacAddressTextBox3.MaxLength = 2;
            this.MacAddressTextBox3.Name = "MacAddressTextBox3";
            this.MacAddressTextBox3.Size = new Size(25, 20);
            this.MacAddressTextBox3.TabIndex = 2;
            this.MacAddressTextBox2.Location = new Point(84, 195);
            this.MacAddressTextBox2.MaxLength = 2;
            this.MacAddressTextBox2.Name = "MacAddressTextBox2";
            this.MacAddressTextBox2.Size = new Size(25, 20);
            this.MacAddressTextBox2.TabIndex = 1;
            this.MacAddressTextBox1.Location = new Point(53, 195);
            this.MacAddressTextBox1.MaxLength = 2;
            this.MacAddressTextBox1.Name = "MacAddressTextBox1";
            this.MacAddressTextBox1.Size = new Size(25, 20);
            this.MacAddressTextBox1.TabIndex = 0;
            this.getMacFFileButton.Enabled = false;
            this.getMacFFileButton.Location = new Point(168, 139);
            this.getMacFFileButton.Name = "getMacFFileButton";
            this.getMacFFileButton.Size = new Size(127, 23);
            this.getMacFFileButton.TabIndex = 12;
            this.getMacFFileButton.Text = "Get New Mac From File";
            this.getMacFFileButton.UseVisualStyleBackColor = true;
            this.getMacFFileButton.Click += new EventHandler(this.getMacFFileButton_Click);
            this.openMacFile.Location = new Point(301, 93);
            this.openMacFile.Name = "openMacFile";
            this.openMacFile.Size = new Size(56, 20);
            this.openMacFile.TabIndex = 11;
            this.openMacFile.Text = "Browse...";
            this.openMacFile.UseVisualStyleBackColor = true;
            this.openMacFile.Click += new EventHandler(this.openMacFile_Click);
            this.eepromMacAddress.AutoSize = true;
            this.eepromMacAddress.Location = new Point(20, 27);
            this.eepromMacAddress.Name = "eepromMacAddress";
            this.eepromMacAddress.Size = new Size(96, 13);
            this.eepromMacAddress.TabIndex = 10;
            this.eepromMacAddress.Text = "Unit MAC Address:";
            this.macAddressLable.AutoSize = true;
            this.macAddressLable.Location = new Point(167, 27);
            this.macAddressLable.Name = "macAddressLable";
            this.macAddressLable.Size = new Size(99, 13);
            this.macAddressLable.TabIndex = 9;
            this.macAddressLable.Text = "No device selected";
            this.SetMacButton.Location = new Point(149, 247);
            this.SetMacButton.Name = "SetMacButton";
            this.SetMacButton.Size = new Size(146, 28);
            this.SetMacButton.TabIndex = 8;
            this.SetMacButton.Text = "Set Mac Address To Unit";
            this.SetMacButton.UseVisualStyleBackColor = true;
            this.SetMacButton.Click += new EventHandler(this.SetMacButton_Click);
            this.tabPassword.Controls.Add(this.passwordUserControl);
            this.tabPassword.Location = new Point(4, 22);
            this.tabPassword.Margin = new Padding(2);
            this.tabPassword.Name = "tabPassword";
            this.tabPassword.Size = new Size(902, 566);
            this.tabPassword.TabIndex = 15;
            this.tabPassword.Text = "Password";
            this.tabPassword.UseVisualStyleBackColor = true;
            this.passwordUserControl.Interaction = null;
            this.passwordUserControl.Location = new Point(2, 2);
            this.passwordUserControl.Margin = new Padding(2, 2, 2, 2);
            this.passwordUserControl.MiMDIParent = null;
            this.passwordUserControl.Name = "passwordUserControl";
            this.passwordUserControl.SelectedDevice = null;
            this.passwordUserControl.Size = new Size(830, 516);
            this.passwordUserControl.TabIndex = 0;
            this.optionTabControl.Controls.Add(this.tabPassword);
            this.optionTabControl.Controls.Add(this.macAddressTab);
            this.optionTabControl.Controls.Add(this.calibrationTab);
            this.optionTabControl.Controls.Add(this.hudSettingsForBacTab);
            this.optionTabControl.Controls.Add(this.swUpdateTab);
            this.optionTabControl.Controls.Add(this.logTab);
            this.optionTabControl.Controls.Add(this.deliveryTestTab);
            this.optionTabControl.Controls.Add(this.spirocomSettingsTab);
            this.optionTabControl.Controls.Add(this.consoleTab);
            this.optionTabControl.Controls.Add(this.UpdateSpirocomTab);
            this.optionTabControl.Controls.Add(this.UpdateEcbTab);
            this.optionTabControl.Controls.Add(this.EcbSettingsTab);
            this.optionTabControl.Controls.Add(this.SpirocomDongleSettingsTab);
            this.optionTabControl.Controls.Add(this.SpirocomDongleUpdateTab);
            this.optionTabControl.Controls.Add(this.FactorySettingsTab);
            this.optionTabControl.Controls.Add(this.serviceSettingsTab);
            this.optionTabControl.Controls.Add(this.HudSettingsTab);
            this.optionTabControl.Controls.Add(this.UserSettingsTab);
            this.optionTabControl.Controls.Add(this.UpdateNLightTab);
            this.optionTabControl.Location = new Point(12, 91);
            this.optionTabControl.Name = "optionTabControl";
            this.optionTabControl.SelectedIndex = 0;
            this.optionTabControl.Size = new Size(910, 592);
            this.optionTabControl.TabIndex = 2;
            this.SpirocomDongleUpdateTab.Controls.Add(this.SpirocomDongleUpdateControl);
            this.SpirocomDongleUpdateTab.Location = new Point(4, 22);
            this.SpirocomDongleUpdateTab.Name = "SpirocomDongleUpdateTab";
            this.SpirocomDongleUpdateTab.Padding = new Padding(3);
            this.SpirocomDongleUpdateTab.Size = new Size(902, 566);
            this.SpirocomDongleUpdateTab.TabIndex = 19;
            this.SpirocomDongleUpdateTab.Text = "SpirocomDongleUpdateTab";
            this.SpirocomDongleUpdateTab.UseVisualStyleBackColor = true;
            this.SpirocomDongleUpdateControl.Interaction = null;
            this.SpirocomDongleUpdateControl.Location = new Point(6, 6);
            this.SpirocomDongleUpdateControl.MiMDIParent = null;
            this.SpirocomDongleUpdateControl.Name = "SpirocomDongleUpdateControl";
            this.SpirocomDongleUpdateControl.SelectedDevice = null;
            this.SpirocomDongleUpdateControl.Size = new Size(888, 553);
            this.SpirocomDongleUpdateControl.TabIndex = 0;
            this.UpdateNLightTab.Controls.Add(this.updateNLightControl);
            this.UpdateNLightTab.Location = new Point(4, 22);
            this.UpdateNLightTab.Name = "UpdateNLightTab";
            this.UpdateNLightTab.Padding = new Padding(3);
            this.UpdateNLightTab.Size = new Size(902, 566);
            this.UpdateNLightTab.TabIndex = 23;
            this.UpdateNLightTab.Text = "Update NLight";
            this.UpdateNLightTab.UseVisualStyleBackColor = true;
            this.updateNLightControl.Location = new Point(6, 6);
            this.updateNLightControl.Name = "updateNLightControl";
            this.updateNLightControl.Size = new Size(730, 535);
            this.updateNLightControl.TabIndex = 0;
            base.AutoScaleDimensions = new SizeF(6f, 13f);
            base.AutoScaleMode = AutoScaleMode.Font;
            base.ClientSize = new Size(932, 693);
            base.Controls.Add(this.statusProgressBar);
            base.Controls.Add(this.optionTabControl);
            base.Controls.Add(this.configSettingsStatusTxtBox);
            base.Controls.Add(this.configSettingsStatusLable);
            base.Controls.Add(this.menuStrip1);
            base.Icon = (Icon) resources.GetObject("$this.Icon");
            base.KeyPreview = true;
            base.Location = new Point(300, 0);
            base.MainMenuStrip = this.menuStrip1;
            base.MaximizeBox = false;
            this.MaximumSize = new Size(950, 739);
            this.MinimumSize = new Size(812, 648);
            base.Name = "OptionsForm";
            base.StartPosition = FormStartPosition.Manual;
            this.Text = "Options";
            base.Load += new EventHandler(this.OptionsForm_Load);
            this.menuStrip1.ResumeLayout(false);
            this.menuStrip1.PerformLayout();
            this.UserSettingsTab.ResumeLayout(false);
            this.HudSettingsTab.ResumeLayout(false);
            this.serviceSettingsTab.ResumeLayout(false);
            this.FactorySettingsTab.ResumeLayout(false);
            this.SpirocomDongleSettingsTab.ResumeLayout(false);
            this.EcbSettingsTab.ResumeLayout(false);
            this.UpdateEcbTab.ResumeLayout(false);
            this.UpdateSpirocomTab.ResumeLayout(false);
            this.consoleTab.ResumeLayout(false);
            this.spirocomSettingsTab.ResumeLayout(false);
            this.deliveryTestTab.ResumeLayout(false);
            this.groupBox3.ResumeLayout(false);
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            ((ISupportInitialize) this.frequencyUpDown).EndInit();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.logTab.ResumeLayout(false);
            this.swUpdateTab.ResumeLayout(false);
            this.hudSettingsForBacTab.ResumeLayout(false);
            this.calibrationTab.ResumeLayout(false);
            this.calibrationTab.PerformLayout();
            ((ISupportInitialize) this.calibMaxPressureUpDown).EndInit();
            this.macAddressTab.ResumeLayout(false);
            this.macAddressTab.PerformLayout();
            this.tabPassword.ResumeLayout(false);
            this.optionTabControl.ResumeLayout(false);
            this.SpirocomDongleUpdateTab.ResumeLayout(false);
            this.UpdateNLightTab.ResumeLayout(false);
            base.ResumeLayout(false);
            base.PerformLayout();
        }
    }
}
