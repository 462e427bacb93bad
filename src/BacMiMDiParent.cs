/*
 * Hosts the application's child windows and coordinates them with the serial port handler and the
 * Bluetooth factory. The constructor clears a login the user chose not to keep, restores the
 * maximized state, builds the port handler and Bluetooth factory, opens the device list and wires
 * its selection event, then sets menu visibility and localized texts. Device-change window
 * messages start a 500 ms timer whose tick stops it and refreshes the ports, so messages arriving
 * before the tick lead to one refresh. Login, logout and language changes go through public
 * methods that redo menus, title and strings, and closing notifies the dongle before disposing the
 * handler.
 */
using CytaDor.Communication.LordaDexSerialPort;
using CytaDor.Communication.Bluetooth;
using CytaDor.DataBase;
using CytaDor.Devices;
using CytaDor.Forms;
using CytaDor.Forms.StandaloneForms;
using CytaDor.Utilities;
using System;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Device = CytaDor.Devices.Device;

namespace CytaDor
{
    public partial class BacMiMDIParent : Form
    {
        // https://msdn.microsoft.com/en-us/library/windows/desktop/aa363480(v=vs.85).aspx
        private const int WM_DEVICECHANGE = 537;
        private const int DBT_DEVNODES_CHANGED = 7;
        private const int DBT_DEVTYP_PORT = 3;
        /// <summary>
        /// WndProc compares these against WParam: 1 &lt;&lt; 15 is 32768 (0x8000), and 1 &lt;&lt;
        /// 15 | 1 &lt;&lt; 2 is 32768 + 4 = 32772 (0x8004).
        /// </summary>
        private const int DBT_DEVICEARRIVAL = 1 << 15;
        private const int DBT_DEVICEREMOVECOMPLETE = 1 << 15 | 1 << 2;

        /// <summary>
        /// May be null or disposed when no options form is open, so most users of it check both
        /// before calling into it.
        /// </summary>
        public OptionsForm ProductionOptionForm;
        /// <summary>
        /// Numbers the blank windows from ShowNewForm; the post-increment makes the first one
        /// "Window 0".
        /// </summary>
        private int childFormNumber = 0;
        /// <summary>
        /// Raised by LanguageChanged before this form reloads its own menu texts.
        /// </summary>
        public event ChangedLanguageEventHandler OnLanguageChange;

        /// <summary>
        /// Created once in the constructor and shared with the device list, production test, upload
        /// form and mock devices; disposed in OnClosing.
        /// </summary>
        private SerialPortHandler m_portHandler;
        public SerialPortHandler PortHandler { get { return m_portHandler; } private set { m_portHandler = value; } }

        /// <summary>
        /// Listening starts when the device list is opened and stops in OnClosing.
        /// </summary>
        private BluetoothFactory _bluetoothFactory;
        public BluetoothFactory BluetoothFactory { get { return _bluetoothFactory; } private set { _bluetoothFactory = value; } }

        public MiWiDeviceListForm MiWiDeviceListTreeForm;
        public ProductionTest ProductionTestForm;
        public ulong[] ConnectedDeviceList;
        public String MacAddressFileName = "";
        /// <summary>
        /// Built eagerly in the constructor and rebuilt on the menu click only if it has been
        /// disposed.
        /// </summary>
        private multiSwUploadForm swUploadForm;
        private UpdateFileCreationForm m_updateFileCreationForm;
        private UpdateDongleForm m_updateUsbDongleForm;
        static NLog.Logger logger = NLog.LogManager.GetCurrentClassLogger();
        /// <summary>
        /// Holds only the most recently opened log form; RefreshLogForm acts on this one alone.
        /// </summary>
        private LogForm Log;
        /// <summary>
        /// Base caption; UpdateTitleBarText restarts from it on every call so the login suffix
        /// never piles up.
        /// </summary>
        private String TitleBar = "LordaDex™";
        /// <summary>
        /// Created stopped by InitiateDongelDetectTimer; only WndProc starts it and only its own
        /// tick stops it.
        /// </summary>
        public System.Windows.Forms.Timer DongleDetectTimer;

        /// <summary>
        /// Order matters: the port handler and Bluetooth factory must exist before the device list
        /// is opened, since it receives both and calls Refresh and StartListening on them, and the
        /// device list must exist before its event is wired and before the upload form is built
        /// from it.
        /// </summary>
        public BacMiMDIParent()
        {
            InitializeComponent();
            this.CreateControl(); // make sure a handle is created for onsubmit callback.  

            // Clearing the stored user here makes the title and menus computed below show the
            // logged-out state.
            if (!LogInHandler.KeepUserLoggedIn())
            {
                LogInHandler.ClearUser();
            }
            UpdateTitleBarText();
            // Reads back the flag that the Resize handler saves on every resize.
            if (OptionManager.GetMaximized())
            {
                this.WindowState = FormWindowState.Maximized;
            }
            InitiateDongelDetectTimer();
            // Must precede openLinkedMiWiDeviceList, which passes m_portHandler into the device
            // list and refreshes it.
            CreateSerialportHandler();
            CreateBluetoothFactory();

            openLinkedMiWiDeviceList();
            MiWiDeviceListTreeForm.DeviceSelected += new SelectDeviceEventHandler(MiWiDeviceListTreeForm_DeviceSelected);
            SetMenuVisibilities();
            swUploadForm = new multiSwUploadForm(MiWiDeviceListTreeForm, PortHandler);
            loadStrings();
            // Acts only on the first run of a network-deployed install.
            MoveDriverFiles();
        }

        /// <summary>
        /// Appends the localized "loggedInAs" label, ": " and the user name only when UserAuthority
        /// is nonzero; with zero the caption is just TitleBar.
        /// </summary>
        private void UpdateTitleBarText()
        {
            this.Text = TitleBar;

            if (GarraTixSettings.Default.UserAuthority != 0)
            {
                this.Text += OptionManager.GetOptionFormString("loggedInAs") + ": ";
                this.Text += GarraTixSettings.Default.UserCurrentyLogedIn;
            }
        }

        /// <summary>
        /// Runs at startup, after login and after logout, so it first resets a fixed baseline;
        /// without that, items unlocked for a previous user would stay visible after a logout.
        /// Items not set here keep their designer state.
        /// </summary>
        private void SetMenuVisibilities()
        {
            // first hide everything   
            productionTestToolstrip.Visible = false;
            generateMacFileToolStripMenuItem.Visible = false;
            generateValidHexFileToolStripMenuItem.Visible = false;
            opToolStripMenuItem.Visible = false;
            productionToolStripMenuItem.Visible = true;
            multiSwUploadToolStripMenuItem.Visible = false;
            refreshDongleToolStripMenuItem.Visible = false;
            windowsMenu.Visible = true;
            logToolStripMenuItem.Visible = false;
            helpMenu.Visible = true;
            handleUsersToolStripMenuItem.Visible = false;
            debugMenu.Visible = false;
            generateUpdateFileToolStripMenuItem.Visible = false;

            // The log-out item is shown only while a user is logged in.
            if (LogInHandler.UserLogedIn())
            {
                logOutToolStripMenuItem.Visible = true;
                opToolStripMenuItem.Visible = true;
            }
            else
            {
                logOutToolStripMenuItem.Visible = false;
                opToolStripMenuItem.Visible = false;
            }
            // then show according to authorities
            opToolStripMenuItem.Visible = true;
            productionToolStripMenuItem.Visible = true;
            refreshDongleToolStripMenuItem.Visible = true;
            miWiDeviceListToolStripMenuItem.Visible = true;
            aboutToolStripMenuItem.Visible = true;
            // Each authority check is independent, so the user sees the union: for example a user
            // holding Update and Log gets both the upload item and the log book item.
            if (LogInHandler.CurrentUserHasAuthority(LogInHandler.Authorities.Update))
            {
                multiSwUploadToolStripMenuItem.Visible = true;
            }
            if (LogInHandler.CurrentUserHasAuthority(LogInHandler.Authorities.ProductionTest))
            {
                productionTestToolstrip.Visible = true;
            }
            if (LogInHandler.CurrentUserHasAuthority(LogInHandler.Authorities.FactoryServices))
            {
                generateMacFileToolStripMenuItem.Visible = true;
                generateUpdateFileToolStripMenuItem.Visible = true;
            }
            if (LogInHandler.CurrentUserHasAuthority(LogInHandler.Authorities.HandleUsers))
            {
                handleUsersToolStripMenuItem.Visible = true;
            }
             if (LogInHandler.CurrentUserHasAuthority(LogInHandler.Authorities.Log))
            {
                logToolStripMenuItem.Visible = true;
            }
            // Developer authority also opens the debug menu with its mock ECB and mock dongle
            // creators.
            if (LogInHandler.CurrentUserHasAuthority(LogInHandler.Authorities.Developer))
            {
                generateValidHexFileToolStripMenuItem.Visible = true;
                debugMenu.Visible = true;
                createMockECBToolStripMenuItem.Visible = true;
                createMockSpirocomDongleToolStripMenuItem.Visible = true;
            }

        }
        /// <summary>
        /// Subscribed to the device list's firmware notification in openLinkedMiWiDeviceList; every
        /// notification opens a new firmware form with this window as parent.
        /// </summary>
        void CreatorUpdateSpirocom1aForm()
        {
            UpdateSpirocom1aFwForm productionForm = new UpdateSpirocom1aFwForm();
            productionForm.MdiParent = this;
            productionForm.Init(this);
            productionForm.Show();
        }

        /// <summary>
        /// Copies two driver files from the deployment's "USB driver" data folder into a "Usb
        /// Driver" folder under the configured log path, creating that folder first. Each file is
        /// copied only when absent, because File.Copy without overwrite throws on an existing
        /// target. Access-denied and other failures show different messages, both ending with the
        /// source path.
        /// </summary>
        private void MoveDriverFiles()
        {
            if (System.Deployment.Application.ApplicationDeployment.IsNetworkDeployed &&
                   System.Deployment.Application.ApplicationDeployment.CurrentDeployment.IsFirstRun)
            {
                string dllSource = System.Deployment.Application.ApplicationDeployment.CurrentDeployment.DataDirectory + "\\USB driver";
                String docPath = GarraTixSettings.Default.LogFilePath;
                docPath = System.IO.Path.Combine(docPath, "Usb Driver");
                if (!System.IO.Directory.Exists(docPath))
                    System.IO.Directory.CreateDirectory(docPath);
                try
                {
                    if (!System.IO.File.Exists(docPath + "\\mchpcdc.inf"))
                        System.IO.File.Copy(dllSource + "\\mchpcdc.inf", docPath + "\\mchpcdc.inf");
                    if (!System.IO.File.Exists(docPath + "\\mchpcdc.cat"))
                        System.IO.File.Copy(dllSource + "\\mchpcdc.cat", docPath + "\\mchpcdc.cat");
                }
                catch (UnauthorizedAccessException)
                {
                    LordaDexMessageBox.Show(OptionManager.GetOptionFormString("UnathorizedToCopyDrivers") 
                        + dllSource, false);
                }
                catch (Exception)
                {
                    LordaDexMessageBox.Show(OptionManager.GetOptionFormString("failedToCopyDrivers") + dllSource, false);
                }
            }
        }

        private void CreateSerialportHandler()
        {
            m_portHandler = new SerialPortHandler();
        }

        private void CreateBluetoothFactory()
        {
            _bluetoothFactory = new BluetoothFactory();
        }

        /// <summary>
        /// Base processing runs first; then node-change, arrival and remove-complete notifications
        /// start the timer instead of refreshing at once, so the refresh runs on the timer tick on
        /// the UI thread. Other WParam values are ignored.
        /// </summary>
        protected override void WndProc(ref Message m)
        {    // called when a device is added of removed
            base.WndProc(ref m);
            if (m.Msg == WM_DEVICECHANGE)
            {
                if (m.WParam.ToInt32() == DBT_DEVNODES_CHANGED
                    || m.WParam.ToInt32() == DBT_DEVICEARRIVAL
                    || m.WParam.ToInt32() == DBT_DEVICEREMOVECOMPLETE)
                {
                    DongleDetectTimer.Start(); // if timer is already started the count starts from 0 
                }
            }
        }

        /// <summary>
        /// Replaces DongleDetectTimer with a new, stopped 500 ms timer wired to
        /// DongleDetectCallBack.
        /// </summary>
        public void InitiateDongelDetectTimer()
        {
            DongleDetectTimer = new System.Windows.Forms.Timer();
            DongleDetectTimer.Interval = 500;
            DongleDetectTimer.Tick += new EventHandler(DongleDetectCallBack);
        }

        /// <summary>
        /// Stopping first makes each start of the timer yield one tick; the next device message
        /// starts it again.
        /// </summary>
        private void DongleDetectCallBack(object sender, System.EventArgs e)
        {
            DongleDetectTimer.Stop(); // disable timer
            m_portHandler.Refresh();
        }

        /// <summary>
        /// Minimized and normal both save false; only a maximized window saves true for the next
        /// start.
        /// </summary>
        private void BacMiMDIParent_Resize(object sender, EventArgs e)
        {
            if (this.WindowState == FormWindowState.Maximized)
            {
                OptionManager.SetMaximized(true);
            }
            else
            {
                OptionManager.SetMaximized(false);
            }
        }

        /// <summary>
        /// The log database is initialized before any child form opens. A user with ProductionTest
        /// authority and the startup setting on gets the production test form instead of the
        /// options form, which the return skips.
        /// </summary>
        private void BacMiMDIParent_Shown(object sender, EventArgs e)
        {
            LogXmlHandler.InitiateDatabase();
            if (LogInHandler.CurrentUserHasAuthority(LogInHandler.Authorities.ProductionTest) 
                 && GarraTixSettings.Default.ShowProductionTestAtStartup)
            {
                ShowProductioneTestForm();
                return;
            }
            ShowDeviceOptionForm();
        }

        /// <summary>
        /// Runs a query over all Devices and discards the list; the using block disposes the
        /// context afterwards.
        /// </summary>
        private void Prefetch()
        {
            using (LogEntities _context = new LogEntities(LogXmlHandler.ConnectionString))
            {
                _context.Devices.ToList();
            }

        }

        /// <summary>
        /// Called from the constructor and after each language change; items not listed keep their
        /// designer resource text. The update-file item's text comes from the option-form string
        /// table, not the parent's.
        /// </summary>
        private void loadStrings()
        {
            toolsMenu.Text = OptionManager.GetMDIParentString("Tools");
            opToolStripMenuItem.Text = OptionManager.GetMDIParentString("Options");
            productionToolStripMenuItem.Text = OptionManager.GetMDIParentString("Production");
            helpMenu.Text = OptionManager.GetMDIParentString("Help");
            aboutToolStripMenuItem.Text = OptionManager.GetMDIParentString("About");
            windowsMenu.Text = OptionManager.GetMDIParentString("Window");
            logToolStripMenuItem.Text = OptionManager.GetMDIParentString("LogBook");
            miWiDeviceListToolStripMenuItem.Text = OptionManager.GetMDIParentString("ConnectedDeviceList");
            generateUpdateFileToolStripMenuItem.Text = OptionManager.GetOptionFormString("UpdateFileCreator");
        }

        /// <summary>
        /// Clears a non-kept login as the constructor does. The closing message must go to the
        /// dongle before the handler is disposed; Bluetooth listening stops next, then the base
        /// raises Closing.
        /// </summary>
        protected override void OnClosing(CancelEventArgs e)
        {
            if (!LogInHandler.KeepUserLoggedIn())
            {
                LogInHandler.ClearUser();
            }
            m_portHandler.SendGarraTixClosingToDongle();
            m_portHandler.Dispose();
            _bluetoothFactory.StopListening();
            base.OnClosing(e);
        }

        /// <summary>
        /// Language goes first so subscribers and menus use the new culture; the visible log form
        /// is then rebuilt and open forms apply their options, each guarded by a null check.
        /// </summary>
        public void ApplyOptionsToAllForms()
        {
            LanguageChanged(this, OptionManager.GetLanguage());
            RefreshLogForm();

            if (MiWiDeviceListTreeForm != null)
                MiWiDeviceListTreeForm.ApplyOptions();

            if (ProductionOptionForm != null)
                ProductionOptionForm.ApplyOptions();
        }

        /// <summary>
        /// The null check covers the case of no subscribers, where the event delegate is null.
        /// </summary>
        public void LanguageChanged(object sender, CultureInfo culture)
        {
            if (OnLanguageChange != null)
            {
                OnLanguageChange(sender, culture);
            }
            loadStrings();
        }

        /// <summary>
        /// Menus are recomputed for the new user's authorities before the options form hears of the
        /// login and the title changes.
        /// </summary>
        public void HandleSuccessfulLogin()
        {
            SetMenuVisibilities();
            ProductionOptionForm.HandleUserLogin();
            UpdateTitleBarText();
        }

        /// <summary>
        /// Closing the modeless options form disposes it, so ShowDeviceOptionForm then builds a
        /// fresh one. Menus and title follow and see whatever login state the caller left.
        /// </summary>
        public void HandleLogout()
        {
            if (ProductionOptionForm != null && !ProductionOptionForm.IsDisposed)
            {
                ProductionOptionForm.Close();
                ShowDeviceOptionForm();
            }
              
            SetMenuVisibilities();
            UpdateTitleBarText();
        }

        /// <summary>
        /// The options form gets any enabled device, and a null or disabled one clears it; both
        /// calls hold MiWiDeviceListForm.FriendLock. The production test form gets only a
        /// MiWiFriend that is not an ECB: selecting an enabled ECB sets the options form's device
        /// but clears the production test form's.
        /// </summary>
        void MiWiDeviceListTreeForm_DeviceSelected(object sender, Device device)
        {
            if (ProductionOptionForm != null && !ProductionOptionForm.IsDisposed)
            {
                if (device != null && device.Enabled)
                {
                    lock (MiWiDeviceListForm.FriendLock)
                    {
                        ProductionOptionForm.SetDevice(device);
                    }
                }
                else
                {
                    lock (MiWiDeviceListForm.FriendLock)
                    {
                        ProductionOptionForm.ClearDevice();
                    }
                }
            }

            if (ProductionTestForm != null && !ProductionTestForm.IsDisposed)
            {
                if (device != null && device.DeviceType != EDeviceType.Ecb 
                    && device is MiWiFriend)
                    ProductionTestForm.SetDevice(device as MiWiFriend);
                else
                    ProductionTestForm.ClearDevice();
            }
        }

        /// <summary>
        /// Opens a blank child window with the next number in its caption.
        /// </summary>
        private void ShowNewForm(object sender, EventArgs e)
        {
            Form childForm = new Form();
            childForm.MdiParent = this;
            childForm.Text = "Window " + childFormNumber++;
            childForm.Show();
        }

        /// <summary>
        /// Acts only when a log form exists and is visible: it is closed and replaced with a new
        /// instance wired to this window's language event; a hidden one is left alone.
        /// </summary>
        public void RefreshLogForm()
        {
            if (Log != null && Log.Visible)
            {
                Log.Close();
                Log = new LogForm();
                Log.MdiParent = this;
                Log.AssignLanguageChangeEvent(this);
                Log.Show();
            }
        }

        /// <summary>
        /// Opens in the user's documents folder with text files listed first in the filter.
        /// </summary>
        private void OpenFile(object sender, EventArgs e)
        {
            OpenFileDialog openFileDialog = new OpenFileDialog();
            openFileDialog.InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
            openFileDialog.Filter = "Text Files (*.txt)|*.txt|All Files (*.*)|*.*";
            if (openFileDialog.ShowDialog(this) == System.Windows.Forms.DialogResult.OK)
            {
                string FileName = openFileDialog.FileName;
            }
        }

        private void SaveAsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            SaveFileDialog saveFileDialog = new SaveFileDialog();
            saveFileDialog.InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
            saveFileDialog.Filter = "Text Files (*.txt)|*.txt|All Files (*.*)|*.*";
            if (saveFileDialog.ShowDialog(this) == System.Windows.Forms.DialogResult.OK)
            {
                string FileName = saveFileDialog.FileName;
            }
        }

        /// <summary>
        /// Closing runs OnClosing, which releases the dongle and Bluetooth resources.
        /// </summary>
        private void ExitToolsStripMenuItem_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void CutToolStripMenuItem_Click(object sender, EventArgs e)
        {

        }

        private void CopyToolStripMenuItem_Click(object sender, EventArgs e)
        {

        }

        private void PasteToolStripMenuItem_Click(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// This and the next three handlers arrange the child windows through LayoutMdi.
        /// </summary>
        private void CascadeToolStripMenuItem_Click(object sender, EventArgs e)
        {
            LayoutMdi(MdiLayout.Cascade);
        }

        private void TileVerticalToolStripMenuItem_Click(object sender, EventArgs e)
        {
            LayoutMdi(MdiLayout.TileVertical);
        }

        private void TileHorizontalToolStripMenuItem_Click(object sender, EventArgs e)
        {
            LayoutMdi(MdiLayout.TileHorizontal);
        }

        private void ArrangeIconsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            LayoutMdi(MdiLayout.ArrangeIcons);
        }

        /// <summary>
        /// MdiChildren returns an array, so closing forms inside the loop does not disturb the
        /// iteration.
        /// </summary>
        private void CloseAllToolStripMenuItem_Click(object sender, EventArgs e)
        {
            foreach (Form childForm in MdiChildren)
            {
                childForm.Close();
            }
        }

        private void toolStripButton1_Click(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Each click opens a new options window, so several can be open at once.
        /// </summary>
        private void opToolStripMenuItem_Click(object sender, EventArgs e)
        {
            GarraTixOptions options = new GarraTixOptions();
            options.MdiParent = this;
            options.Show();
        }

        /// <summary>
        /// Creates the list only when none exists or it is disposed, so at most one live list is
        /// kept. Each new list is subscribed to the firmware notification, shown, and followed by a
        /// port refresh and Bluetooth start.
        /// </summary>
        private void openLinkedMiWiDeviceList()
        {
            if (MiWiDeviceListTreeForm == null || MiWiDeviceListTreeForm.IsDisposed)
            {
                MiWiDeviceListTreeForm = new MiWiDeviceListForm(m_portHandler, _bluetoothFactory, this);
                MiWiDeviceListTreeForm.UpdateSpirocom1aFwNotification +=
                    new UpdateSpirocom1aFwEventHandler(CreatorUpdateSpirocom1aForm);
                MiWiDeviceListTreeForm.MdiParent = this;
                MiWiDeviceListTreeForm.Show();
                m_portHandler.Refresh();
                // start bluetooth factory
                _bluetoothFactory.StartListening();
                MiWiDeviceListTreeForm.AssignLanguageChangeEvent(this);
            }
        }

        /// <summary>
        /// When the list is already open, nothing happens.
        /// </summary>
        private void miWiDeviceListToolStripMenuItem1_Click(object sender, EventArgs e)
        {
            if (MiWiDeviceListTreeForm == null)
            {
                openLinkedMiWiDeviceList();
            }
            else if (MiWiDeviceListTreeForm.IsDisposed)
            {
                openLinkedMiWiDeviceList();
            }
        }

        private void toolStripMenuItem1_Click(object sender, EventArgs e)
        {
            ShowProductioneTestForm();
        }

        /// <summary>
        /// Reuses a live form or creates one on the shared port handler, then passes in the device
        /// list's last selected MiWi so the form starts with the current selection.
        /// </summary>
        private void ShowProductioneTestForm()
        {
            if (ProductionTestForm == null)
            {
                ProductionTestForm = new ProductionTest(m_portHandler);
                ProductionTestForm.MdiParent = this;
            }
            else if (ProductionTestForm.IsDisposed)
            {
                ProductionTestForm = new ProductionTest(m_portHandler);
                ProductionTestForm.MdiParent = this;
            }
            ProductionTestForm.Show();
            if (MiWiDeviceListTreeForm != null)
            {
                ProductionTestForm.SetDevice(MiWiDeviceListTreeForm.LastSelectedMiWi());
            }
        }

        /// <summary>
        /// Modal, so the rest of the application waits until it closes.
        /// </summary>
        private void generateMacFileToolStripMenuItem_Click(object sender, EventArgs e)
        {
            macAddressFileCreator macAddressFileCreatorForm = new macAddressFileCreator();
            macAddressFileCreatorForm.ShowDialog(this);
        }

        /// <summary>
        /// Modal; appendMdiParent hands this window to the creator before it is shown.
        /// </summary>
        private void generateValidHexFileToolStripMenuItem_Click(object sender, EventArgs e)
        {
            HexFileCreator productionOptionForm = new HexFileCreator();
            productionOptionForm.appendMdiParent(this);
            productionOptionForm.ShowDialog(this);
        }

        /// <summary>
        /// Each click opens a new log form and repoints Log at it; earlier instances stay open but
        /// are no longer tracked.
        /// </summary>
        private void logToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Log = new LogForm();
            Log.MdiParent = this;
            Log.AssignLanguageChangeEvent(this);
            Log.Show();
        }

        private void productionToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ShowDeviceOptionForm();
        }

        /// <summary>
        /// Creates the options form only when none is live, then replays the tree's selected node
        /// through the device selection handler so the form shows the current device. A Tag that is
        /// not a Device becomes null through "as" and clears the form. The device list must exist
        /// here, as it is dereferenced without a check.
        /// </summary>
        public void ShowDeviceOptionForm()
        {
            if (ProductionOptionForm == null || ProductionOptionForm.IsDisposed)
            {
                ProductionOptionForm = new OptionsForm();
                ProductionOptionForm.InitForm(this);
                ProductionOptionForm.AssignLanguageChangeEvent(this);
                ProductionOptionForm.Show();
            }
            if (MiWiDeviceListTreeForm.MiWiDeviceTree.SelectedNode != null)
                MiWiDeviceListTreeForm_DeviceSelected(this, MiWiDeviceListTreeForm.MiWiDeviceTree.SelectedNode.Tag as Device);
        }

        private void aboutToolStripMenuItem_Click(object sender, EventArgs e)
        {
            AboutBox1 AboutForm = new AboutBox1();
            AboutForm.ShowDialog(this);
        }

        /// <summary>
        /// Invoke runs the change on the UI thread and blocks the caller until done, so worker
        /// threads may call it; it needs the handle made in the constructor.
        /// </summary>
        public void EnableLogBookMenu(bool enable)
        {
            this.Invoke((MethodInvoker)delegate
            {
                logToolStripMenuItem.Enabled = enable;
            });
        }

        /// <summary>
        /// The serial manager thread is aborted, joined without timeout if still alive (blocking
        /// the UI meanwhile), and the ports are refreshed only once it has ended.
        /// </summary>
        private void refreshDongleToolStripMenuItem_Click(object sender, EventArgs e)
        {
            m_portHandler.SerialPortManagerThread.Abort();
            if (m_portHandler.SerialPortManagerThread.IsAlive)
                m_portHandler.SerialPortManagerThread.Join();
            if (!m_portHandler.SerialPortManagerThread.IsAlive)
                m_portHandler.Refresh();
        }

        /// <summary>
        /// A disposed form is rebuilt on the shared device list and port handler. Device list
        /// checkboxes are enabled while the form is open and disabled by the Disposed handler when
        /// it goes away.
        /// </summary>
        private void multiSwUploadToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (swUploadForm.IsDisposed)
                swUploadForm = new multiSwUploadForm(MiWiDeviceListTreeForm, PortHandler);

            swUploadForm.MdiParent = this;
            swUploadForm.Disposed += swUploadForm_Disposed;
            swUploadForm.Show();

            MiWiDeviceListTreeForm.EnableCheckBoxes(true);

        }

        void swUploadForm_Disposed(object sender, EventArgs e)
        {
            MiWiDeviceListTreeForm.EnableCheckBoxes(false);
        }

        /// <summary>
        /// Keeps one update form; the device is assigned and the form shown only when it is not
        /// visible, so a call while it is visible leaves its current device unchanged.
        /// </summary>
        public void ShowUpdateUSBSerialDevice(USBSerialDevice usbSerialDevice)
        {
            if (m_updateUsbDongleForm == null || m_updateUsbDongleForm.IsDisposed)
            {
                m_updateUsbDongleForm = new UpdateDongleForm(this, usbSerialDevice);
            }
            if (!m_updateUsbDongleForm.Visible)
            {
                m_updateUsbDongleForm.USBSerialDevice = usbSerialDevice;
                m_updateUsbDongleForm.MdiParent = this;
                m_updateUsbDongleForm.Show();
            }
        }

        /// <summary>
        /// Requires the device list to exist; the lookup is done there.
        /// </summary>
        public SpirocomDongle GetSpirocomDongle()
        {
            return MiWiDeviceListTreeForm.GetSpirocomDongle();
        }

        /// <summary>
        /// The user is cleared before HandleLogout so its menu and title updates see no user.
        /// </summary>
        private void logOutToolStripMenuItem_Click(object sender, EventArgs e)
        {
            LogInHandler.ClearUser();
            HandleLogout();
        }

        /// <summary>
        /// Each click opens a new user management window.
        /// </summary>
        private void handleUsersToolStripMenuItem_Click(object sender, EventArgs e)
        {
            UserForm userForm = new UserForm();
            userForm.MdiParent = this;
            userForm.Show();
        }

        /// <summary>
        /// Builds a mock serial port at 19200 baud, opens it under a name carrying the shared mock
        /// index, wraps it in an Ecb and registers it with the port handler as a serial device. The
        /// next two handlers do the same for a dongle and an NLight.
        /// </summary>
        private void createMockECBToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ECBMockSerialPort m_port = new ECBMockSerialPort();
            m_port.Create(19200);
            m_port.Open("MockEcb-" + LordaDexMockSerialPort.MockSerialPortIndex);
            var ecb = new CytaDor.Devices.Ecb(m_port);
            m_portHandler.AddNewUSBSerialDevice(ecb);
        }

        private void createMockSpirocomDongleToolStripMenuItem_Click(object sender, EventArgs e)
        {
            SpirocomDongleMockSerialPort m_port = new SpirocomDongleMockSerialPort();
            m_port.Create(19200);
            m_port.Open("MockSpirocomDongle-" + LordaDexMockSerialPort.MockSerialPortIndex);
            var ecb = new CytaDor.Devices.SpirocomDongle(m_port);
            m_portHandler.AddNewUSBSerialDevice(ecb);
        }

        private void createMockNLightToolStripMenuItem_Click(object sender, EventArgs e)
        {
            NLightMockSerialPort m_port = new NLightMockSerialPort();
            m_port.Create(19200);
            m_port.Open("MockNLight-" + LordaDexMockSerialPort.MockSerialPortIndex);
            var nlight = new CytaDor.Devices.NLight(m_port);
            m_portHandler.AddNewUSBSerialDevice(nlight);
        }

        /// <summary>
        /// Keeps one creation form and subscribes its Disposed handler only when it is created;
        /// showing it also turns on the device list checkboxes.
        /// </summary>
        private void generateUpdateFileToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (m_updateFileCreationForm == null || m_updateFileCreationForm.IsDisposed)
            {
                m_updateFileCreationForm = new UpdateFileCreationForm();
                m_updateFileCreationForm.Disposed += new EventHandler(updateFileCreationForm_Disposed);
            }
            m_updateFileCreationForm.MdiParent = this;
            m_updateFileCreationForm.AssignLanguageChangeEvent(this);
            m_updateFileCreationForm.Show();
            MiWiDeviceListTreeForm.EnableCheckBoxes(true);
        }

        /// <summary>
        /// The field still points at the disposed form, which lets the handler unsubscribe itself
        /// and the language event before turning the checkboxes off.
        /// </summary>
        private void updateFileCreationForm_Disposed(object obj, EventArgs args)
        {
            m_updateFileCreationForm.Disposed -= updateFileCreationForm_Disposed;
            m_updateFileCreationForm.RemoveLanguageChangeEvent(this);
            MiWiDeviceListTreeForm.EnableCheckBoxes(false);
        }
}
}
