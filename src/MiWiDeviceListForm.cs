/*
 * Keeps a tree view of connected host devices and the wireless units attached to them in step with
 * the device collections of a serial port handler and a Bluetooth factory, and lets a logged-in
 * user act on them. Collection-changed events add or remove top-level host nodes, and each
 * dongle's unit collection adds or removes child nodes. Property and display-string events
 * recolour and relabel nodes. Tree selection, double-clicks, check boxes and right-click menus are
 * turned into DeviceSelected, DeviceCheckedChanged and update events, or into reboot, shutdown and
 * disconnect calls. Many handlers run off the UI thread, so node edits are marshalled through
 * Invoke or Invoker.Gui, and MiWiDongleBaseNodes is the list that node lookups search.
 */
using CytaDor.Communication.Bluetooth;
using CytaDor.Communication.LordaDexSerialPort;
using CytaDor.Devices;
using CytaDor.Utilities;
using NLog;
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using System.Management;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace CytaDor
{
    /// <summary>
    /// Tool window that hosts the device tree. Hosts are top-level nodes listed in
    /// MiWiDongleBaseNodes, and wireless units are their children.
    /// </summary>
    public class MiWiDeviceListForm : Form
    {
        /// <summary>
        /// Win32 TVITEM mask flag that marks the state and stateMask members as valid for
        /// TVM_SETITEM.
        /// </summary>
        private const int TVIF_STATE = 0x8;
        /// <summary>
        /// Win32 mask for the state image index bits of a tree item. These bits select the check
        /// box image, so RemoveNodeCheckBoxes clears them to hide a node's box.
        /// </summary>
        private const int TVIS_STATEIMAGEMASK = 0xF000;
        /// <summary>
        /// Base value of the Win32 tree-view message range. TVM_SETITEM is counted from it.
        /// </summary>
        private const int TV_FIRST = 0x1100;
        private const int TVM_SETITEM = TV_FIRST + 63;
        private const int TIMEOUTTIMERVALUE = 10000; // Ten seconds
        /// <summary>
        /// One-second delay, in milliseconds, before an emptied dongle is disposed and removed in
        /// DongleRemoveMiwiDevices_CollectionChanged.
        /// </summary>
        private const int SHUTDOWNTIMERVALUE = 1000;
        /// <summary>
        /// Backing object for FriendLock. It is created on first read of that property.
        /// </summary>
        public static Object _FriendLock;
        /// <summary>
        /// Raw Win32 SendMessage. It is used to send TVM_SETITEM straight to the tree's window
        /// handle.
        /// </summary>
        [DllImport("user32.dll")]
        static extern IntPtr SendMessage(IntPtr hWnd, uint Msg, IntPtr wParam,
        IntPtr lParam);
        /// <summary>
        /// Leading fields of the Win32 tree-view item record. They are marshalled to unmanaged
        /// memory in RemoveNodeCheckBoxes, with hItem taken from TreeNode.Handle.
        /// </summary>
        struct TVITEM
        {
            public int mask;
            public IntPtr hItem;
            public int state;
            public int stateMask;
        }

        /// <summary>
        /// Lock shared by every instance of this form. RemoveMiWiDevice holds it while a child node
        /// is taken out of the tree.
        /// </summary>
        public static Object FriendLock
        {
            get
            {
                if (_FriendLock == null)
                {
                    _FriendLock = new Object();
                }
                return _FriendLock;
            }
        }

        /// <summary>
        /// Node of the last device passed to SelectDevice. MiWiDeviceTree_select compares against
        /// it so that reselecting the same node does not raise DeviceSelected again.
        /// </summary>
        private TreeNode LastSelectedNode;
        public event SelectDeviceEventHandler DeviceSelected;
        public event DeviceCheckedChangedEventHandler DeviceCheckedChanged;
        public event UpdateSpirocom1aFwEventHandler UpdateSpirocom1aFwNotification;
        private BacMiMDIParent m_parent;
        private SerialPortHandler m_portHandler;
        private BluetoothFactory _bluetoothFactory;
        /// <summary>
        /// Top-level host nodes in the order they were added. GetNode, GetUSBSerialDeviceNode and
        /// GetCheckedDevices search this list, not MiWiDeviceTree.Nodes, so a node outside it is
        /// never found by them.
        /// </summary>
        private List<TreeNode> MiWiDongleBaseNodes;
        private System.ComponentModel.IContainer components;
        public TreeView MiWiDeviceTree;
        private static Logger logger = LogManager.GetCurrentClassLogger();
        /// <summary>
        /// Setting the handler subscribes to its attached-device collection. OnFormClosed detaches
        /// that subscription again.
        /// </summary>
        public SerialPortHandler PortHandler
        {
            get
            {
                return m_portHandler;
            }
            set
            {
                m_portHandler = value;
                m_portHandler.AttachedUSBSerialDevices.CollectionChanged += AttacheDongles_CollectionChanged;
            }
        }

        /// <summary>
        /// Replacing the factory first detaches the handler from the previous factory's collection,
        /// so one factory never drives the tree twice.
        /// </summary>
        public BluetoothFactory BluetoothFactory
        {
            get
            {
                return _bluetoothFactory;
            }
            set
            {
                if (_bluetoothFactory != null)
                {
                    _bluetoothFactory.BluetoothDevices.CollectionChanged -= AttacheDongles_CollectionChanged;
                }
                _bluetoothFactory = value;
                _bluetoothFactory.BluetoothDevices.CollectionChanged += AttacheDongles_CollectionChanged;
            }
        }

        /// <summary>
        /// Shared handler for the port handler's and the Bluetooth factory's collections. Only Add
        /// and Remove are handled; Replace, Move and Reset change nothing in the tree.
        /// </summary>
        private void AttacheDongles_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (e.Action == NotifyCollectionChangedAction.Add)
            {
                // Each new item is cast to USBSerialDevice. A dongle also subscribes to its unit
                // collection, so its children appear through AttachMiWiDevices_CollectionChanged.
                foreach (USBSerialDevice usbSerialDevice in e.NewItems)
                {
                    AddHost(usbSerialDevice);
                    usbSerialDevice.UppdatedEUIevent += UpdatedUSBSerialDeviceEUI;
                    usbSerialDevice.UppdatedSoftwareInformationEvent += UpdatedUSBSerialDeviceSoftwareversion;
                    usbSerialDevice.DisplaystringChangedEvent += UpdatedUSBSerialDeviceDisplaystring;

                    if (usbSerialDevice is Dongle)
                    {
                        Dongle dongle = usbSerialDevice as Dongle;
                        dongle.ConnectedMiwiDevices.CollectionChanged += AttachMiWiDevices_CollectionChanged;
                        dongle.PropertyChanged += PropertyChanged;
                    }
                    if (usbSerialDevice is Ecb)
                    {
                        (usbSerialDevice as Ecb).PropertyChanged += PropertyChanged;
                    }
                }
            }
            else if (e.Action == NotifyCollectionChangedAction.Remove)
            {
                foreach (USBSerialDevice usbSerialDevice in e.OldItems)
                {
                    // Events are detached before the node is torn down, so late EUI, version or
                    // text updates do not look up a node that is being removed.
                    usbSerialDevice.UppdatedEUIevent -= UpdatedUSBSerialDeviceEUI;
                    usbSerialDevice.UppdatedSoftwareInformationEvent -= UpdatedUSBSerialDeviceSoftwareversion;
                    usbSerialDevice.DisplaystringChangedEvent -= UpdatedUSBSerialDeviceDisplaystring;
                    // Found by reference in MiWiDongleBaseNodes. The child loop below reads this
                    // node's Nodes.
                    TreeNode basenode = GetUSBSerialDeviceNode(usbSerialDevice);
                    if (usbSerialDevice is Dongle)
                    {
                        Dongle dongle = usbSerialDevice as Dongle;
                        dongle.PropertyChanged -= PropertyChanged;
                        if (dongle.ConnectedMiwiDevices != null)
                        {
                            dongle.ConnectedMiwiDevices.CollectionChanged -= AttachMiWiDevices_CollectionChanged;
                        }
                    }
                    // Runs backwards because RemoveMiWiDevice removes each child from
                    // basenode.Nodes. With a base node of three children, indices 2, 1 and 0 stay
                    // valid, where a forward loop would skip entries.
                    for (int i = basenode.Nodes.Count - 1; i >= 0; i--)
                    {
                        TreeNode Friendnode = basenode.Nodes[i];
                        if (Friendnode != null)
                        {
                            IMiwiUnit friendUnit = Friendnode.Tag as IMiwiUnit;
                            RemoveMiWiDevice(friendUnit);
                            // Each removed unit is also cleared from the production option form,
                            // so that form no longer holds a unit that has left the tree.
                            m_parent.ProductionOptionForm.ClearDevice(friendUnit);
                        }
                    }
                    // Dropped from the lookup list before the tree, so GetNode and
                    // GetUSBSerialDeviceNode stop returning this host at once.
                    MiWiDongleBaseNodes.Remove(basenode);
                    // The collection event may arrive on a worker thread, and TreeView nodes must
                    // be changed on the UI thread.
                    if (MiWiDeviceTree.InvokeRequired)
                    {
                        MiWiDeviceTree.Invoke((MethodInvoker)delegate ()
                        {
                            MiWiDeviceTree.Nodes.Remove(basenode);
                        });
                    }
                    else
                    {
                        MiWiDeviceTree.Nodes.Remove(basenode);
                    }
                    // Clears the host itself from the production option form, after its children
                    // were cleared.
                    m_parent.ProductionOptionForm.ClearDevice(basenode.Tag as Device);
                    if (usbSerialDevice is Ecb)
                    {
                        (usbSerialDevice as Ecb).PropertyChanged -= PropertyChanged;
                        // The unsaved-settings warning for an Ecb is shown only after its node is
                        // gone, so it tells the user that the changes were not saved.
                        if ((usbSerialDevice as Ecb).AnySettingsChanged)
                        {
                            LordaDexMessageBox.Show((usbSerialDevice as Ecb).DisplayString + " " + OptionManager.GetOptionFormString("RemoveDeviceUnsavedWarning") + usbSerialDevice.GetMessageForDeviceSettingsChanged(), OptionManager.GetOptionFormString("RemoveDevice"));
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Adds or removes child nodes when a dongle's unit collection changes. Added units that
        /// are neither MiWiFriend nor SpiroUnit get no node.
        /// </summary>
        private void AttachMiWiDevices_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (e.Action == NotifyCollectionChangedAction.Add)
            {
                foreach (IMiwiUnit miwiDevice in e.NewItems)
                {
                    if (miwiDevice is MiWiFriend)
                    {
                        AddMiwiDevice(miwiDevice as MiWiFriend);
                    }
                    else if (miwiDevice is SpiroUnit)
                    {
                        AddSpiroDevice(miwiDevice as SpiroUnit);
                    }
                }
            }
            else if (e.Action == NotifyCollectionChangedAction.Remove)
            {
                foreach (IMiwiUnit miwiDevice in e.OldItems)
                {
                    RemoveMiWiDevice(miwiDevice);
                }
            }
        }

        private void AddDongle(Dongle d)
        {

        }

        /// <summary>
        /// Order matters here. CreateControl creates the window handle so that InvokeRequired and
        /// Invoke work for events from worker threads, and detection is enabled last, after every
        /// tree handler is attached.
        /// </summary>
        public MiWiDeviceListForm(SerialPortHandler a_porthandler, BluetoothFactory bluetoothFactory, BacMiMDIParent a_parent)
        {
            InitializeComponent();
            this.CreateControl();
            PortHandler = a_porthandler;
            m_parent = a_parent;
            BluetoothFactory = bluetoothFactory;
            MiWiDongleBaseNodes = new List<TreeNode>();
            // The designer also clears MaximizeBox; it is set again here after the designer
            // settings.
            MaximizeBox = false;
            LoadStrings();
            MiWiDeviceTree.DoubleClick += MiWiDeviceTree_DoubleClick;
            MiWiDeviceTree.AfterSelect += MiWiDeviceTree_select;
            MiWiDeviceTree.NodeMouseClick += MiWiDeviceTree_NodeMouseClick;
            MiWiDeviceTree.AfterCheck += MiWiDeviceTree_AfterCheck;
            MiWiDeviceTree.BeforeSelect += MiWiDeviceTree_BeforeSelect;
            PortHandler.EnableDeviceDetection();
        }

        /// <summary>
        /// Reads the title through OptionManager, so it follows the current language. The
        /// language-change handler calls it again.
        /// </summary>
        private void LoadStrings()
        {
            Text = OptionManager.GetOptionFormString("ConnectedDevices");
        }

        /// <summary>
        /// Raises DeviceSelected for a newly selected node whose tag is a Device. Nodes with other
        /// tags are ignored.
        /// </summary>
        protected void MiWiDeviceTree_select(object sender, TreeViewEventArgs e)
        {
            {
                Device selectedDevice = GetSelectedNodeTag() as Device;
                if (selectedDevice == null)
                {
                    return;
                }
                // The checks run inside the GUI delegate so that SelectedNode and LastSelectedNode
                // are read on the UI thread.
                Invoker.Gui(this, delegate
                {
                    if (MiWiDeviceTree.SelectedNode != null && LastSelectedNode != MiWiDeviceTree.SelectedNode)
                    {
                        // Selecting an ISTransiever host clears the selection for subscribers by
                        // passing null.
                        if (selectedDevice is ISTransiever)
                        {
                            SelectDevice(null);
                        }
                        else if ((selectedDevice is SpirocomDongle) || (!selectedDevice.GrayOutDevice && selectedDevice.ConfigurationRead && !selectedDevice.PendingReconnection))
                        {
                            SelectDevice(selectedDevice);
                        }
                    }
                });
            }
        }
        /// <summary>
        /// Records the device's node before raising the event. A null device still raises
        /// DeviceSelected with null.
        /// </summary>
        private void SelectDevice(Device device)
        {
            LastSelectedNode = GetNode(device);
            DeviceSelected?.Invoke(this, device);
        }

        /// <summary>
        /// Shared PropertyChanged handler for dongles, Ecb units, spiro units and MiWiFriend units.
        /// It reacts only to the GrayOutDevice, ConfigurationRead, ConfigurationReadError and
        /// PendingReconnection property names.
        /// </summary>
        private void PropertyChanged(Object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            {

                Device tempDevice = sender as Device;
                if (e.PropertyName == "GrayOutDevice" || e.PropertyName == "ConfigurationRead")
                {
                    // Both flags are copied before the blocking Invoke, so the UI code works on
                    // the values seen when the event fired.
                    bool GrayOutDevice = tempDevice.GrayOutDevice;
                    bool ConfigurationRead = tempDevice.ConfigurationRead;
                    // Note! See deadlock issue at subscriber method Miwi_StatusUpdated.
                    this.Invoke((MethodInvoker)delegate
                    {
                        TreeNode DeviceNode = GetNode(tempDevice);
                        if (DeviceNode != null)
                        {
                            Invoker.Gui(this, delegate {
                                // Gray when either flag blocks use. For example, a unit with
                                // ConfigurationRead false stays gray even when GrayOutDevice is
                                // false.
                                if (GrayOutDevice || (!ConfigurationRead))
                                {
                                    DeviceNode.ForeColor = Device.GrayOutColor;
                                }
                                else
                                {
                                    DeviceNode.ForeColor = Device.ActiveUnitColor;
                                }
                            });                        
                        }

                        // When the changed device is the selected one (matched by EUI),
                        // subscribers are told again: it is reselected when enabled, and the
                        // selection is cleared with null when not.
                        if (GetSelectedNodeTag() is Device)
                        {
                            if ((GetSelectedNodeTag() as Device)?.EUI == tempDevice.EUI)
                            {
                                if (tempDevice.Enabled)
                                {
                                    SelectDevice(tempDevice);
                                }
                                else
                                {
                                    DeviceSelected?.Invoke(this, null);
                                }
                            }
                        }
                    });
                }
                else if (e.PropertyName == "ConfigurationReadError")
                {
                    // A MiWiFriend whose configuration read failed removes itself. Its removal
                    // then reaches AttachMiWiDevices_CollectionChanged through its dongle's
                    // collection.
                    if (tempDevice.ConfigurationReadError && tempDevice is MiWiFriend)
                    {
                        (tempDevice as MiWiFriend).Remove();
                    }
                }
                else if (e.PropertyName == "PendingReconnection")
                {
                    // Captured before Invoke, like the flags above. The node shows the
                    // reconnecting colour while the flag is true and the active colour once it
                    // clears.
                    bool PendingReconnection = tempDevice.PendingReconnection;

                    this.Invoke((MethodInvoker)delegate
                    {
                        TreeNode DeviceNode = GetNode(tempDevice);
                        if (DeviceNode != null)
                        {
                            Invoker.Gui(this, delegate {
                                if (PendingReconnection)
                                {
                                    DeviceNode.ForeColor = Device.ReconnectingColor;
                                }
                                else
                                {
                                    DeviceNode.ForeColor = Device.ActiveUnitColor;
                                }
                            });
                        }
                    });
                }
            }
        }


        /// <summary>
        /// Returns the tag of the current selection when it is an IMiwiUnit. It returns null when
        /// nothing is selected or the selection is a host.
        /// </summary>
        public IMiwiUnit LastSelectedMiWi()
        {
            if (MiWiDeviceTree.SelectedNode != null)
            {
                return GetSelectedNodeTag() as IMiwiUnit;
            }
            return null;
        }

        /// <summary>
        /// Scans top-level nodes only and returns the first SpirocomDongle tag. It returns null
        /// when there is none.
        /// </summary>
        public SpirocomDongle GetSpirocomDongle()
        {
            foreach (TreeNode node in MiWiDeviceTree.Nodes)
            {
                if (node.Tag is SpirocomDongle)
                {
                    return node.Tag as SpirocomDongle;
                }
            }
            return null;
        }

        /// <summary>
        /// Detaches the language and device-collection handlers. A failure is shown and logged, but
        /// base.OnFormClosed still runs.
        /// </summary>
        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            try
            {
                ((BacMiMDIParent)MdiParent).OnLanguageChange -= MiWiDeviceListForm_OnLanguageChange;

                if (m_portHandler.AttachedUSBSerialDevices != null)
                {
                    m_portHandler.AttachedUSBSerialDevices.CollectionChanged -= AttacheDongles_CollectionChanged;
                }
            }
            catch (Exception Ex)
            {
                LordaDexMessageBox.Show(Ex.Message + Environment.NewLine + Ex.StackTrace, true);
                logger.Error(Ex);
            }
            base.OnFormClosed(e);
        }

        /// <summary>
        /// Changing CheckBoxes gives every node a box again, so RemoveNodeCheckBoxes runs right
        /// after to hide the boxes on non-MiWiFriend nodes.
        /// </summary>
        public void EnableCheckBoxes(bool enableCheckBoxes)
        {
            if (InvokeRequired)
            {
                Invoke((MethodInvoker)delegate
                       {
                           MiWiDeviceTree.CheckBoxes = enableCheckBoxes;
                           RemoveNodeCheckBoxes();
                       });
            }
            else
            {
                MiWiDeviceTree.CheckBoxes = enableCheckBoxes;
                RemoveNodeCheckBoxes();
            }
        }

        protected override void OnResize(EventArgs e)
        {
            // Keeps a 12-pixel offset and takes fixed amounts off the form's outer size. For
            // example, a 400 by 900 form gives a tree of 368 by 842 at (12, 12).
            MiWiDeviceTree.SetBounds(12, 12, Width - 32, Height - 58);
        }

        /// <summary>
        /// Sends the full list of checked units after each single check change, not just the node
        /// that changed.
        /// </summary>
        private void MiWiDeviceTree_AfterCheck(object sender, TreeViewEventArgs e)
        {
            if (DeviceCheckedChanged != null)
            {
                DeviceCheckedChanged(this, GetCheckedDevices());
            }
        }

        /// <summary>
        /// Looks only at the direct children of host nodes, and only at MiWiFriend tags. Checked
        /// hosts and spiro units are left out.
        /// </summary>
        public List<MiWiFriend> GetCheckedDevices()
        {
            List<MiWiFriend> checkedDevices = new List<MiWiFriend>();
            foreach (TreeNode dongle in MiWiDongleBaseNodes)
            {
                foreach (TreeNode Friend in dongle.Nodes)
                {
                    if (Friend.Checked && Friend.Tag is MiWiFriend)
                    {
                        checkedDevices.Add((MiWiFriend)Friend.Tag);
                    }
                }
            }
            return checkedDevices;
        }

        /// <summary>
        /// The sender must be the BacMiMDIParent. OnFormClosed removes the same handler through
        /// MdiParent.
        /// </summary>
        public void AssignLanguageChangeEvent(Object sender)
        {
            ((BacMiMDIParent)sender).OnLanguageChange += MiWiDeviceListForm_OnLanguageChange;
        }

        private void MiWiDeviceListForm_OnLanguageChange(Object sender, System.Globalization.CultureInfo culture)
        {
            LoadStrings();
        }

        /// <summary>
        /// Builds a right-click menu for a logged-in user, chosen by the clicked node's tag type. A
        /// grayed-out device gets no menu, and the Tag is used as a Device without a null check.
        /// </summary>
        private void MiWiDeviceTree_NodeMouseClick(Object o, TreeNodeMouseClickEventArgs e)
        {
            {

                if (LogInHandler.UserLogedIn())
                {
                    Device selectedDevice = e.Node.Tag as Device;
                    // Menu items are enabled only when the device's configuration is read and it
                    // is not busy. For example, a unit still reading its configuration shows every
                    // item disabled.
                    bool noOperationInProgress = (selectedDevice.ConfigurationRead && !selectedDevice.IsBusy);
                    if (e.Button == MouseButtons.Right && !selectedDevice.GrayOutDevice)
                    {
                        try
                        {
                            // MiWiDeviceTree_BeforeSelect cancels selections made in code, so it
                            // is detached while the clicked node is selected. The finally block
                            // attaches it again.
                            MiWiDeviceTree.BeforeSelect -= MiWiDeviceTree_BeforeSelect;
                            MiWiDeviceTree.SelectedNode = e.Node;
                            ContextMenuStrip contextMenuStrip = new ContextMenuStrip();
                            if (e.Node.Tag is ISTransiever)
                            {
                                // ISTransiever menus are built only for users with FactoryServices
                                // authority. Other users get nothing.
                                if (LogInHandler.CurrentUserHasAuthority(LogInHandler.Authorities.FactoryServices))
                                {
                                    contextMenuStrip.Items.Add(OptionManager.GetOptionFormString("DongleInfo"));
                                    contextMenuStrip.Items.Add(OptionManager.GetOptionFormString("SafelyDisconnect"));
                                    contextMenuStrip.Show(this, e.Location);
                                    contextMenuStrip.Items[0].Click += SetMacAddressClick;
                                    contextMenuStrip.Items[1].Click += DisconnectUSBDevice;
                                }
                            }
                            else if (e.Node.Tag is SpirocomDongle)
                            {
                                // Click handlers are wired by item index, so the order of Add
                                // calls must match the indices below.
                                contextMenuStrip.Items.Add(OptionManager.GetOptionFormString("SpirocomBluetoth_InCom"));
                                contextMenuStrip.Items.Add("Spirocom");
                                contextMenuStrip.Items.Add(OptionManager.GetOptionFormString("SafelyDisconnect"));
                                contextMenuStrip.Items[0].Click += SetSpirocomDongleToByteProtocolClick;
                                contextMenuStrip.Items[1].Click += SetSpirocomDongleToStringProtocolClick;
                                contextMenuStrip.Items[2].Click += DisconnectUSBDevice;

                                if (LogInHandler.CurrentUserHasAuthority(LogInHandler.Authorities.Developer))
                                {
                                    // The mock-InCom entry becomes item 3 only for Developer users
                                    // on a mock dongle.
                                    if ((e.Node.Tag as SpirocomDongle).IsMockDevice())
                                    {
                                        contextMenuStrip.Items.Add("Add MockInCom");
                                        contextMenuStrip.Items[3].Click += SpirocomDongleCreateMockIncom;
                                    }
                                }

                                // The firmware-update entry is offered only on a dongle with no
                                // units under it, to users with Update authority. Because earlier
                                // items vary, it is wired by the last index.
                                if (e.Node.Nodes.Count == 0 && LogInHandler.CurrentUserHasAuthority(LogInHandler.Authorities.Update))
                                {
                                    contextMenuStrip.Items.Add(OptionManager.GetOptionFormString("UpdateSoftwareSpirocom"));
                                    contextMenuStrip.Items[contextMenuStrip.Items.Count - 1].Click += EnableFwUpdateForOldSpirocomClick;
                                }

                                contextMenuStrip.Show(this, e.Location);
                            }
                            else if (e.Node.Tag is Ecb)
                            {
                                contextMenuStrip.Items.Add(OptionManager.GetOptionFormString("ResetDevice"));
                                contextMenuStrip.Items.Add(OptionManager.GetOptionFormString("ShutDown"));
                                contextMenuStrip.Items[0].Click += RebootEcb;
                                contextMenuStrip.Items[1].Click += TurnOffEcb;
                                contextMenuStrip.Show(this, e.Location);
                            }
                            else if (e.Node.Tag is MiWiFriend)
                            {
                                contextMenuStrip.Items.Add(OptionManager.GetOptionFormString("ShutDown"));
                                contextMenuStrip.Show(this, e.Location);
                                contextMenuStrip.Items[0].Click += shutDownDeviceClick;
                            }
                            else if (e.Node.Tag is SpiroUnit)
                            {
                                // Only byte-protocol spiro units get a menu. Other spiro units
                                // build an empty strip that is never shown.
                                SpiroUnit spiroDevice = GetSelectedNodeTag() as SpiroUnit;
                                if (spiroDevice?.UsesByteProtocol == true)
                                {
                                    contextMenuStrip.Items.Add(OptionManager.GetOptionFormString("ShutDown"));
                                    contextMenuStrip.Show(this, e.Location);
                                    contextMenuStrip.Items[0].Click += ShutDownSpiroDevice;
                                    if (LogInHandler.CurrentUserHasAuthority(LogInHandler.Authorities.Developer))
                                    {
                                        if (spiroDevice is IMockDevice)
                                        {
                                            // Developer users get extra items on a mock unit. The
                                            // strip is shown again after they are added.
                                            contextMenuStrip.Items.Add("Read Configuration");
                                            contextMenuStrip.Show(this, e.Location);
                                            contextMenuStrip.Items[1].Click += GetMockUnitConfiguration;
                                            contextMenuStrip.Items.Add("Reboot and reconnect");
                                            contextMenuStrip.Items[2].Click += RebootMockInCom;
                                        }
                                    }
                                }
                            }
                            else if (e.Node.Tag is NLight)
                            {
                                // NLight gets reset and shutdown entries, wired by index the same
                                // way as the Ecb menu.
                                Device nLight = GetSelectedNodeTag() as NLight;
                                contextMenuStrip.Items.Add(OptionManager.GetOptionFormString("ResetDevice"));
                                contextMenuStrip.Items.Add(OptionManager.GetOptionFormString("ShutDown"));
                                contextMenuStrip.Items[0].Click += RebootNLight;
                                contextMenuStrip.Items[1].Click += ShutDownNLight;
                                contextMenuStrip.Show(this, e.Location);
                            }
                            // Applies the enable rule to whatever menu was built, after all Click
                            // handlers are attached.
                            foreach (var item in contextMenuStrip.Items)
                            {
                                (item as ToolStripItem).Enabled = noOperationInProgress;
                            }
                        }
                        catch (Exception Ex)
                        {
                            logger.Error(Ex);
                        }
                        finally
                        {
                            MiWiDeviceTree.BeforeSelect += MiWiDeviceTree_BeforeSelect;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Sets the protocol on the SpirocomDongle type, not on one dongle, so it affects every
        /// Spirocom dongle. Any value other than the two known ones falls back to ByteProtocol.
        /// </summary>
        private void SetSpirocomDongleProtocol(MiwiUnitProtocolType protocolType)
        {
            switch (protocolType)
            {
                case MiwiUnitProtocolType.ByteProtocol:
                    {
                        SpirocomDongle.MiwiUnitProtocol = MiwiUnitProtocolType.ByteProtocol;
                        break;
                    }
                case MiwiUnitProtocolType.StringProtocol:
                    {
                        SpirocomDongle.MiwiUnitProtocol = MiwiUnitProtocolType.StringProtocol;
                        break;
                    }
                default:
                    {
                        SpirocomDongle.MiwiUnitProtocol = MiwiUnitProtocolType.ByteProtocol;
                        break;
                    }
            }
        }

        private void MiWiDeviceTree_NodeMouseDoubleClick(Object sender, TreeNodeMouseClickEventArgs e)
        {
            {
                // Same conditions as the firmware-update menu entry. A double-click is a shortcut
                // that needs Update authority and a dongle with no units under it.
                if (LogInHandler.UserLogedIn() && LogInHandler.CurrentUserHasAuthority(LogInHandler.Authorities.Update) && e.Node.Tag is SpirocomDongle && e.Node.Nodes.Count == 0)
                {
                    SetSpirocomDongleProtocol(MiwiUnitProtocolType.StringProtocol);
                    EnableFwUpdateForOldSpirocomClick(sender, e);
                }
            }
        }

        /// <summary>
        /// Opens the parent's update dialog for the selected host. It does nothing when the
        /// selection is not a USBSerialDevice.
        /// </summary>
        private void SetMacAddressClick(object o, EventArgs e)
        {
            if (GetSelectedNodeTag() is USBSerialDevice)
            {
                m_parent.ShowUpdateUSBSerialDevice((USBSerialDevice)GetSelectedNodeTag());
            }
        }

        /// <summary>
        /// Disconnects a dongle in steps. Units are shut down first, and the dongle is disposed
        /// only after its collection empties, or at once when it has no units.
        /// </summary>
        private void DisconnectUSBDevice(object o, EventArgs e)
        {
            try
            {
                if (GetSelectedNodeTag() is Dongle)
                {
                    Dongle dongle = GetSelectedNodeTag() as Dongle;
                    dongle.PrepareToRemove(OptionManager.GetOptionFormString("Disconnecting"));
                    // A copy is iterated because ShutDownAndRemove can remove units from
                    // ConnectedMiwiDevices during the loop.
                    List<IMiwiUnit> devices = new List<IMiwiUnit>(dongle.ConnectedMiwiDevices);
                    if (devices.Count > 0)
                    {
                        // Temporary handler that watches the collection until it is empty. It
                        // captures the dongle so the delayed dispose knows which one to remove.
                        NotifyCollectionChangedEventHandler dongleRemoveMiwiDeviceEvent = (object obj, NotifyCollectionChangedEventArgs evt) =>
                              {
                                  DongleRemoveMiwiDevices_CollectionChanged(obj, dongle);
                              };
                        dongle.ConnectedMiwiDevices.CollectionChanged += dongleRemoveMiwiDeviceEvent;
                        foreach (IMiwiUnit device in devices)
                        {
                            // The first unit that refuses to shut down stops the disconnect. The
                            // watcher is detached and the dongle's removal is cancelled, so units
                            // already shut down stay removed while the dongle remains.
                            if (!device.ShutDownAndRemove())
                            {
                                dongle.ConnectedMiwiDevices.CollectionChanged -= dongleRemoveMiwiDeviceEvent;
                                dongle.CancelRemove();
                                break;
                            }
                        }
                    }
                    else
                    {
                        // With no units, the collection handler is detached before dispose, so
                        // nothing reacts to a collection from a disposed dongle.
                        dongle.ConnectedMiwiDevices.CollectionChanged -= AttachMiWiDevices_CollectionChanged;
                        dongle.Dispose();
                        dongle.Remove();
                    }
                }
            }
            catch (Exception Ex)
            {
                LordaDexMessageBox.Show(Ex.Message + Environment.NewLine + Ex.StackTrace, true);
                logger.Error(Ex);
            }
        }

        /// <summary>
        /// Finishes a disconnect once the unit collection reports zero items. Earlier change events
        /// are ignored.
        /// </summary>
        private void DongleRemoveMiwiDevices_CollectionChanged(object sender, Dongle dongle)
        {
            if (sender != null && sender is System.Collections.ObjectModel.ObservableCollection<IMiwiUnit> && (sender as System.Collections.ObjectModel.ObservableCollection<IMiwiUnit>).Count == 0)
            {
                // Reads the private field behind the collection's CollectionChanged event through
                // reflection. Setting it to null drops every subscriber at once, including the
                // temporary watcher and the tree handler.
                System.Reflection.FieldInfo field = dongle.ConnectedMiwiDevices.GetType().GetField("CollectionChanged",
                                                     System.Reflection.BindingFlags.Instance
                                                   | System.Reflection.BindingFlags.NonPublic);
                // When the field cannot be found, the handlers stay attached and the dongle is not
                // disposed.
                if (field == null)
                {
                    return;
                }
                field.SetValue(dongle.ConnectedMiwiDevices, null);
                //Fix a short delay that will help parent application to react correctly
                System.Timers.Timer timer = new System.Timers.Timer((double)SHUTDOWNTIMERVALUE);
                // Runs on a timer thread, not the UI thread. Dispose comes before Remove, as in
                // the no-unit branch.
                timer.Elapsed += (object objt, System.Timers.ElapsedEventArgs args) =>
                {
                    dongle.Dispose();
                    dongle.Remove();
                };
                // One-shot: the dispose and remove run once, one second after the collection
                // empties.
                timer.AutoReset = false;
                timer.Start();
            }
        }

        /// <summary>
        /// Switches Spirocom dongles to the string protocol before raising the notification, so the
        /// firmware update starts in that mode.
        /// </summary>
        private void EnableFwUpdateForOldSpirocomClick(Object o, EventArgs e)
        {
            SetSpirocomDongleToStringProtocolClick(o, e);
            UpdateSpirocom1aFwNotification?.Invoke();
        }

        /// <summary>
        /// A selection of another type makes the cast throw. A null tag skips the call.
        /// </summary>
        private void ShutDownSpiroDevice(Object o, EventArgs e)
        {
            {
                ((SpiroUnit)GetSelectedNodeTag())?.ShutDownAndRemove();
            }
        }

        /// <summary>
        /// Asks the selected mock spiro unit to read its device information again.
        /// </summary>
        private void GetMockUnitConfiguration(object o, EventArgs e)
        {
            ((SpiroUnit)GetSelectedNodeTag())?.GetDeviceInfo();
        }

        /// <summary>
        /// Failures from the cast or MockReset are logged only, and nothing is shown to the user.
        /// </summary>
        private void RebootMockInCom(object o, EventArgs e)
        {
            {
                try
                {
                    ((MockInCom)GetSelectedNodeTag())?.MockReset();
                }
                catch (Exception Ex)
                {
                    logger.Error(Ex);
                }
            }
        }

        /// <summary>
        /// Reboots right away when there are no unsaved settings. Otherwise it asks with a yes/no
        /// box that lists the changes. Errors are logged.
        /// </summary>
        private void RebootEcb(object o, EventArgs e)
        {
            {
                try
                {
                    Ecb device = (Ecb)GetSelectedNodeTag();
                    if (device != null && !device.AnySettingsChanged)
                    {
                        device.RebootDevice();
                    }
                    else if (LordaDexMessageBox.Show(OptionManager.GetOptionFormString("WarningUnsavedChanges") + device?.GetMessageForDeviceSettingsChanged(), OptionManager.GetOptionFormString("ResetDevice"), MessageBoxButtons.YesNo) == DialogResult.Yes)
                    {
                        device.RebootDevice();
                    }
                }
                catch (Exception Ex)
                {
                    logger.Error(Ex);
                }
            }

        }

        /// <summary>
        /// Turns the Ecb off and then disposes it, asking first when settings are unsaved, the same
        /// way as RebootEcb.
        /// </summary>
        private void TurnOffEcb(object o, EventArgs e)
        {
            {
                try
                {
                    Ecb device = (Ecb)GetSelectedNodeTag();
                    if (device != null && !device.AnySettingsChanged)
                    {
                        device.TurnOffDevice();
                        device.Dispose();
                    }
                    else if (LordaDexMessageBox.Show(OptionManager.GetOptionFormString("WarningUnsavedChanges") + device?.GetMessageForDeviceSettingsChanged(), OptionManager.GetOptionFormString("ShutDown"), MessageBoxButtons.YesNo) == DialogResult.Yes)
                    {
                        device.TurnOffDevice();
                        device.Dispose();
                    }
                }
                catch (Exception Ex)
                {
                    logger.Error(Ex);
                }
            }
        }

        /// <summary>
        /// Same confirm-then-reboot flow as RebootEcb, for an NLight selection.
        /// </summary>
        private void RebootNLight(object o, EventArgs e)
        {
            {
                try
                {
                    NLight device = (NLight)GetSelectedNodeTag();
                    if (device != null && !device.AnySettingsChanged)
                    {
                        device.RebootDevice();
                    }
                    else if (LordaDexMessageBox.Show(OptionManager.GetOptionFormString("WarningUnsavedChanges") + device?.GetMessageForDeviceSettingsChanged(), OptionManager.GetOptionFormString("ResetDevice"), MessageBoxButtons.YesNo) == DialogResult.Yes)
                    {
                        device.RebootDevice();
                    }
                }
                catch (Exception Ex)
                {
                    logger.Error(Ex);
                }
            }
        }

        /// <summary>
        /// Same confirm-then-shutdown flow as TurnOffEcb. The NLight is disposed after it is turned
        /// off.
        /// </summary>
        private void ShutDownNLight(object o, EventArgs e)
        {
            {
                try
                {
                    NLight device = (NLight)GetSelectedNodeTag();
                    if (device != null && !device.AnySettingsChanged)
                    {
                        device.TurnOffDevice();
                        device.Dispose();
                    }
                    else if (LordaDexMessageBox.Show(OptionManager.GetOptionFormString("WarningUnsavedChanges") + device?.GetMessageForDeviceSettingsChanged(), OptionManager.GetOptionFormString("ShutDown"), MessageBoxButtons.YesNo) == DialogResult.Yes)
                    {
                        device.TurnOffDevice();
                        device.Dispose();
                    }
                }
                catch (Exception Ex)
                {
                    logger.Error(Ex);
                }
            }
        }

        /// <summary>
        /// Shuts down the selected wireless unit. A failure is shown to the user and logged.
        /// </summary>
        private void shutDownDeviceClick(Object o, EventArgs e)
        {
            {
                try
                {
                    ((IMiwiUnit)GetSelectedNodeTag()).ShutDownAndRemove();
                }
                catch (Exception Ex)
                {
                    LordaDexMessageBox.Show(Ex.Message + Environment.NewLine + Ex.StackTrace, true);
                    logger.Error(Ex);
                }
            }
        }

        /// <summary>
        /// For a logged-in user, opens the device option form for a selected IMiwiUnit with a
        /// nonzero DeviceType that is enabled, or for a selected Ecb. The form is shown before the
        /// device is handed to it.
        /// </summary>
        private void MiWiDeviceTree_DoubleClick(Object sender, EventArgs e)
        {
            {
                if (LogInHandler.UserLogedIn() && MiWiDeviceTree.SelectedNode != null)
                {
                    if (GetSelectedNodeTag() is IMiwiUnit)
                    {
                        if (((IMiwiUnit)GetSelectedNodeTag()) != null && ((IMiwiUnit)GetSelectedNodeTag()).DeviceType != 0 && ((IMiwiUnit)GetSelectedNodeTag()).Enabled)
                        {
                            ((BacMiMDIParent)MdiParent).ShowDeviceOptionForm();
                            ((BacMiMDIParent)MdiParent).ProductionOptionForm.SetDevice((IMiwiUnit)GetSelectedNodeTag());
                        }
                    }
                    else if (GetSelectedNodeTag() is Ecb)
                    {
                        if (((Ecb)GetSelectedNodeTag()) != null)
                        {
                            ((BacMiMDIParent)MdiParent).ShowDeviceOptionForm();
                            ((BacMiMDIParent)MdiParent).ProductionOptionForm.SetDevice((Ecb)GetSelectedNodeTag());
                        }
                    }
                    else
                    {
                        return;
                    }
                }
            }
        }

        /// <summary>
        /// Depth-first search by reference. Without a parent it starts from MiWiDongleBaseNodes,
        /// and with a parent it searches that node's descendants. It returns null when nothing
        /// matches.
        /// </summary>
        private TreeNode GetNode(Device device, TreeNode parent = null)
        {
            if (parent != null)
            {
                foreach (TreeNode node in parent.Nodes)
                {
                    if (node.Tag == device)
                    {
                        return node;
                    }
                    if (node.Nodes.Count > 0)
                    {
                        TreeNode foundNode = GetNode(device, node);
                        if (foundNode != null)
                        {
                            return foundNode;
                        }
                    }
                }
                return null;
            }
            else
            {
                foreach (TreeNode dongleNode in MiWiDongleBaseNodes)
                {
                    if (dongleNode.Tag == device)
                    {
                        return dongleNode;
                    }
                    if (dongleNode.Nodes.Count > 0)
                    {
                        TreeNode foundNode = GetNode(device, dongleNode);
                        if (foundNode != null)
                        {
                            return foundNode;
                        }
                    }
                }
                return null;
            }
        }

        /// <summary>
        /// Unsubscribes the unit even when it has no node. It returns true only when a node was
        /// found, and in that case the node's Tag is cleared.
        /// </summary>
        public bool RemoveMiWiDevice(IMiwiUnit device)
        {
            Dongle dongle = device.Dongle;
            bool retVal = false;
            UnsubscribeFromEvents(device);
            TreeNode deviceNode = GetNode(device);
            if (deviceNode != null)
            {
                // Only a node with a parent is taken out of the tree. A matching top-level node
                // stays in place with its Tag cleared.
                if (deviceNode.Parent != null)
                {
                    lock (FriendLock)
                    {
                        Invoker.Gui(this, delegate
                        {
                            if (device.AnySettingsChanged)
                            {
                                LordaDexMessageBox.Show(device.DisplayString + " " + OptionManager.GetOptionFormString("RemoveDeviceUnsavedWarning") + device.GetMessageForDeviceSettingsChanged(), OptionManager.GetOptionFormString("RemoveDevice"));
                            }
                            // The selection is cleared before removal, so removing the selected
                            // node does not move the selection to a sibling.
                            deviceNode.TreeView.SelectedNode = null;
                            deviceNode.Parent.Nodes.Remove(deviceNode);
                        });
                    }
                }
                deviceNode.Tag = null;
                retVal = true;
            }
            return retVal;
        }

        /// <summary>
        /// Clears only the TreeView's nodes on the UI thread. MiWiDongleBaseNodes keeps its
        /// entries.
        /// </summary>
        public void ClearAllNodes()
        {
            try
            {
                this.Invoke(new MethodInvoker(delegate
                {
                    MiWiDeviceTree.Nodes.Clear();
                }));
            }
            catch (Exception Ex)
            {
                LordaDexMessageBox.Show(Ex.Message + Environment.NewLine + Ex.StackTrace, true);
                logger.Error(Ex);
            }
        }

        /// <summary>
        /// Adds a spiro unit under its dongle's node, or does nothing if that dongle has no node.
        /// It then subscribes to text and property changes and colours the node by
        /// ConfigurationRead.
        /// </summary>
        private void AddSpiroDevice(SpiroUnit spiro)
        {
            TreeNode dongleNode = GetUSBSerialDeviceNode(spiro.Dongle);
            TreeNode node = new TreeNode(spiro.DisplayString);
            if (dongleNode == null)
            {
                return;
            }
            node.Tag = spiro;
            Invoker.Gui(this, () =>
            {
                dongleNode.Nodes.Add(node);
                dongleNode.ExpandAll();
                // Adding a node can give it a check box, so boxes on non-MiWiFriend nodes are
                // hidden again.
                RemoveNodeCheckBoxes();
            });
            SetTreenodeTextFromTag(node);
            spiro.DisplaystringChangedEvent += MiwiUnitDisplaystringChanged;
            spiro.PropertyChanged += PropertyChanged;
            Invoker.Gui(this, delegate
            {
                if (!spiro.ConfigurationRead)
                {
                    node.ForeColor = Device.GrayOutColor;
                }
                else
                {
                    node.ForeColor = Device.ActiveUnitColor;
                }
            });
        }

        /// <summary>
        /// Relabels the unit's node when its display string changes. A unit without a node is
        /// ignored.
        /// </summary>
        private void MiwiUnitDisplaystringChanged(Device device)
        {
            TreeNode node = GetNode(device);
            if (node == null)
            {
                return;
            }
            SetTreenodeTextFromTag(node);
        }

        /// <summary>
        /// A naming-compatible unit is asked for its name and serial and then added. Any other unit
        /// is added only if the tree has at least one top-level node. In both cases the timeout
        /// timer is reset and PropertyChanged is subscribed.
        /// </summary>
        private void AddMiwiDevice(MiWiFriend device)
        {
            device.CheckMiWiFriendCompatibilites();
            if (device.NameingCompatible)
            {
                device.AskForNameAndSerialMiWiDevice();
                AddChildNode(device);
            }
            else if (HostNodeExist())
            {
                AddChildNode(device);
            }
            device.MessageTimeoutTimerReset();
            device.PropertyChanged += PropertyChanged;
        }

        /// <summary>
        /// A unit with ProductionTest authority is looked up on its dongle by EUI. It stays in
        /// place, with its timeout reset, while a production test is running, and is removed
        /// otherwise. Without that authority the unit is removed directly.
        /// </summary>
        private void DeviceRemoved(IMiwiUnit device)
        {
            if (LogInHandler.CurrentUserHasAuthority(LogInHandler.Authorities.ProductionTest))
            {
                Dongle dongle = device.Dongle;
                if (dongle != null)
                {
                    if (dongle.ConnectedMiwiDevices != null)
                    {
                        foreach (IMiwiUnit miwi in dongle.ConnectedMiwiDevices)
                        {
                            if (miwi.EUI == device.EUI)
                            {
                                if (((BacMiMDIParent)MdiParent).ProductionTestForm == null)
                                {
                                    RemoveMiWiDevice(miwi);
                                }
                                else if (((BacMiMDIParent)MdiParent).ProductionTestForm.IsDisposed)
                                {
                                    RemoveMiWiDevice(miwi);
                                }
                                else if (!((BacMiMDIParent)MdiParent).ProductionTestForm.IsTestRunning())
                                {
                                    RemoveMiWiDevice(miwi);
                                }
                                else
                                {
                                    miwi.MessageTimeoutTimerReset();
                                }
                                // Only the first unit with a matching EUI is handled.
                                return;
                            }
                        }
                    }
                }
            }
            else
            {
                RemoveMiWiDevice(device);
            }
        }


        public void ApplyOptions()
        {
            refreshMiWiDeviceListTree();
        }

        /// <summary>
        /// After the texts are rewritten, Invalidate followed by Update forces the tree to repaint
        /// at once instead of on a later paint message.
        /// </summary>
        public void refreshMiWiDeviceListTree()
        {
            updateAllTreeNodesText(MiWiDeviceTree);
            MiWiDeviceTree.Invalidate();
            MiWiDeviceTree.Update();
        }

        private void updateAllTreeNodesText(TreeView tree)
        {
            foreach (TreeNode node in tree.Nodes)
            {
                updateTreenodesTextsRecursivly(node);
            }
        }

        /// <summary>
        /// Relabels this node and then its whole subtree, top-down.
        /// </summary>
        private void updateTreenodesTextsRecursivly(TreeNode tn)
        {
            SetTreenodeTextFromTag(tn);
            foreach (TreeNode node in tn.Nodes)
            {
                updateTreenodesTextsRecursivly(node);
            }
        }

        /// <summary>
        /// Picks a label from the tag's type. The specific types are checked before
        /// USBSerialDevice, which uses Name instead of DisplayString, and a null or other tag gives
        /// "unknown device".
        /// </summary>
        private void SetTreenodeTextFromTag(TreeNode tn)
        {
            string text;
            if (tn.Tag is IMiwiUnit)
            {
                IMiwiUnit tagDevice = (tn.Tag as IMiwiUnit);
                text = tagDevice.DisplayString;
            }
            else if (tn.Tag is Ecb)
            {
                Ecb device = (tn.Tag as Ecb);
                text = device.DisplayString;
            }
            else if (tn.Tag is SpirocomDongle)
            {
                SpirocomDongle spd = (tn.Tag as SpirocomDongle);
                text = spd.DisplayString;
            }
            else if (tn.Tag is NLight)
            {
                NLight nLight = (tn.Tag as NLight);
                text = nLight.DisplayString;
            }
            else if (tn.Tag is USBSerialDevice)
            {
                USBSerialDevice usbDevice = tn.Tag as USBSerialDevice;
                text = usbDevice.Name;
            }
            else
            {
                text = "unknown device";
            }
            Invoker.Gui(this, () => { tn.Text = text; });
        }

        /// <summary>
        /// Creates a top-level node for a host. It is added to MiWiDongleBaseNodes before the tree,
        /// so lookups find it as soon as it is visible.
        /// </summary>
        private void AddHost(USBSerialDevice usbSerialDevice)
        {
            TreeNode tempNode = new TreeNode();
            tempNode.Name = usbSerialDevice.Name;
            tempNode.Tag = usbSerialDevice;
            SetTreenodeTextFromTag(tempNode);
            MiWiDongleBaseNodes.Add(tempNode);

            // If the new node is an Ecb, it has no diplay string yet. To get the color correct, we have to set the color directly here.
            if (usbSerialDevice is Ecb)
            {
                Invoker.Gui(this, delegate {
                    if (!usbSerialDevice.ConfigurationRead)
                    {
                        tempNode.ForeColor = Device.GrayOutColor;
                    }
                    else
                    {
                        tempNode.ForeColor = Device.ActiveUnitColor;
                    }
                });
            }
            // Collection events can arrive on a worker thread, so the tree is changed on the UI
            // thread.
            if (MiWiDeviceTree.InvokeRequired)
            {
                Invoke((MethodInvoker)delegate
                {
                    MiWiDeviceTree.Nodes.Add(tempNode);
                    RemoveNodeCheckBoxes();
                });
            }
            else
            {
                MiWiDeviceTree.Nodes.Add(tempNode);
                RemoveNodeCheckBoxes();
            }
        }

        /// <summary>
        /// The label is set before the parent is looked up. When the dongle has no node, the unit
        /// is logged and left out, and it gets no display-string subscription.
        /// </summary>
        private void AddChildNode(MiWiFriend device)
        {
            TreeNode tempNode = new TreeNode();
            tempNode.Tag = device;
            SetTreenodeTextFromTag(tempNode);
            TreeNode DongleBaseNode = GetUSBSerialDeviceNode(device.Dongle);
            if (DongleBaseNode == null)
            {
                logger.Debug("could not find dongle node where to add miwiDevice!!!");
                return;
            }


            Invoker.Gui(this, delegate
            {
                DongleBaseNode.Nodes.Add(tempNode);
                MiWiDeviceTree.ExpandAll();
                if (!device.ConfigurationRead)
                {
                    tempNode.ForeColor = Device.GrayOutColor;
                }
                else
                {
                    tempNode.ForeColor = Device.ActiveUnitColor;

                    // A newly configured unit is selected automatically only when nothing is
                    // selected or a dongle is selected, so a user's selection of another unit is
                    // kept.
                    if (MiWiDeviceTree.SelectedNode == null || MiWiDeviceTree.SelectedNode.Tag is Dongle)
                    {
                        SelectTreeNode(tempNode);
                        SelectDevice(device);
                    }
                }
            });

            device.DisplaystringChangedEvent += MiwiUnitDisplaystringChanged;
        }

        /// <summary>
        /// Selection in code goes through BeforeSelect with an Unknown action, which
        /// MiWiDeviceTree_BeforeSelect cancels, so the handler is detached around the assignment.
        /// </summary>
        private void SelectTreeNode(TreeNode node)
        {
            MiWiDeviceTree.BeforeSelect -= MiWiDeviceTree_BeforeSelect;
            MiWiDeviceTree.SelectedNode = node;
            MiWiDeviceTree.BeforeSelect += MiWiDeviceTree_BeforeSelect;
        }
        private TreeNode GetUSBSerialDeviceNode(USBSerialDevice usbSerialDevice)
        {
            var nodeCollection = MiWiDongleBaseNodes; //to prevent SIGSEGV on Mono
            if (nodeCollection == null)
            {
                return null;
            }
            // Matches the host by reference. It returns null when the host has no node.
            return nodeCollection.FirstOrDefault(f => f.Tag == usbSerialDevice);
        }

        private bool HostNodeExist()
        {
            // True when the tree has any top-level node, whatever its type.
            return MiWiDeviceTree.Nodes.Count > 0;
        }

        /// <summary>
        /// Relabels a host node after its EUI changes.
        /// </summary>
        private void UpdatedUSBSerialDeviceEUI(USBSerialDevice usbSerialDevice)
        {
            SetTreenodeTextFromTag(GetUSBSerialDeviceNode(usbSerialDevice));
        }

        /// <summary>
        /// Relabels a host node after its software information changes.
        /// </summary>
        private void UpdatedUSBSerialDeviceSoftwareversion(USBSerialDevice usbSerialDevice)
        {
            SetTreenodeTextFromTag(GetUSBSerialDeviceNode(usbSerialDevice));
        }

        /// <summary>
        /// The Device argument is cast to USBSerialDevice, because only host devices subscribe to
        /// this handler.
        /// </summary>
        private void UpdatedUSBSerialDeviceDisplaystring(Device usbSerialDevice)
        {
            SetTreenodeTextFromTag(GetUSBSerialDeviceNode((USBSerialDevice)usbSerialDevice));
        }

        /// <summary>
        /// Reads the selected tag from any thread. Off the UI thread, a blocking Invoke fills the
        /// captured local before it is returned.
        /// </summary>
        private Object GetSelectedNodeTag()
        {
            Object ret = null;
            if (InvokeRequired)
            {
                MiWiDeviceTree.Invoke((MethodInvoker)delegate
                      {
                          if (MiWiDeviceTree.SelectedNode != null)
                          {
                              ret = MiWiDeviceTree.SelectedNode.Tag;
                          }
                      });
                return ret;
            }
            else
            {
                if (MiWiDeviceTree.SelectedNode != null)
                {
                    return MiWiDeviceTree.SelectedNode.Tag;
                }
                return null;
            }
        }

        /// <summary>
        /// Detaches every per-unit handler this form may have added, so removed units no longer
        /// reach it.
        /// </summary>
        private void UnsubscribeFromEvents(IMiwiUnit unit)
        {
            unit.Removed -= DeviceRemoved;
            unit.DisplaystringChangedEvent -= MiwiUnitDisplaystringChanged;
            unit.PropertyChanged -= PropertyChanged;
        }

        private void MiWiDeviceTree_KeyDown(object sender, KeyEventArgs e)
        {
            // Ctrl+U on a selected MiWiFriend calls its NoConnectionCountIncrease. Other
            // selections are ignored.
            if (e.Modifiers == Keys.Control && e.KeyCode == Keys.U)
            {
                (MiWiDeviceTree.SelectedNode?.Tag as MiWiFriend)?.NoConnectionCountIncrease();
            }
        }

        /// <summary>
        /// Hides check boxes on every node that is not a MiWiFriend, and only while CheckBoxes is
        /// on. Checking is then limited to units.
        /// </summary>
        private void RemoveNodeCheckBoxes()
        {
            if (MiWiDeviceTree.CheckBoxes)
            {
                List<TreeNode> dongleNodes = new List<TreeNode>();
                foreach (TreeNode node in MiWiDeviceTree.Nodes)
                {
                    dongleNodes.AddRange(GetNotMiWiFriendNodes(node));
                }
                foreach (TreeNode dongleNode in dongleNodes)
                {
                    TVITEM item;
                    item.hItem = dongleNode.Handle;
                    item.mask = TVIF_STATE;
                    item.stateMask = TVIS_STATEIMAGEMASK;
                    // A state image index of 0 under this mask means no state image, so the node
                    // draws without a box.
                    item.state = 0;
                    Int32 lParam = Marshal.SizeOf(item);
                    // Each item is copied to its own unmanaged buffer. SendMessage is synchronous,
                    // so the buffer can be freed right after it returns.
                    IntPtr lParamPtr = Marshal.AllocHGlobal(lParam);
                    Marshal.StructureToPtr(item, lParamPtr, false);
                    SendMessage(MiWiDeviceTree.Handle, TVM_SETITEM, IntPtr.Zero, lParamPtr);
                    Marshal.FreeHGlobal(lParamPtr);
                }
            }
        }

        /// <summary>
        /// Adds the node itself unless it is a MiWiFriend. Its children are visited only when the
        /// node's own Tag is not a MiWiFriend.
        /// </summary>
        private List<TreeNode> GetNotMiWiFriendNodes(TreeNode node)
        {
            List<TreeNode> nodes = new List<TreeNode>();
            if (!(node.Tag is MiWiFriend))
            {
                nodes.Add(node);
            }
            foreach (TreeNode child in node.Nodes)
            {
                if (!(node.Tag is MiWiFriend))
                {
                    nodes.AddRange(GetNotMiWiFriendNodes(child));
                }
            }
            return nodes;
        }

        /// <summary>
        /// Lets mouse and keyboard selections through and cancels those with an Unknown action,
        /// which is what assigning SelectedNode in code produces.
        /// </summary>
        private void MiWiDeviceTree_BeforeSelect(object sender, TreeViewCancelEventArgs e)
        {
            if (e.Action == TreeViewAction.Unknown)
            {
                e.Cancel = true;
            }
        }

        /// <summary>
        /// Menu wrapper that switches every Spirocom dongle to the byte protocol.
        /// </summary>
        private void SetSpirocomDongleToByteProtocolClick(object o, EventArgs e)
        {
            SetSpirocomDongleProtocol(MiwiUnitProtocolType.ByteProtocol);
        }

        /// <summary>
        /// Menu wrapper that switches every Spirocom dongle to the string protocol. It is also used
        /// before a firmware update.
        /// </summary>
        private void SetSpirocomDongleToStringProtocolClick(object o, EventArgs e)
        {
            SetSpirocomDongleProtocol(MiwiUnitProtocolType.StringProtocol);
        }

        /// <summary>
        /// Asks the selected mock Spirocom dongle to create a mock InCom unit. The cast throws if
        /// another node is selected.
        /// </summary>
        private void SpirocomDongleCreateMockIncom(object o, EventArgs e)
        {
            ((SpirocomDongle)GetSelectedNodeTag()).CreateMockDevice(MiwiDeviceTypes.InCom);
        }

        /// <summary>
        /// Disposes the components container, if one exists, before the form's own resources.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the docked tree and the form chrome. Only the double-click and KeyDown handlers
        /// are attached here; the constructor attaches the rest.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MiWiDeviceListForm));
            this.MiWiDeviceTree = new TreeView();
            this.SuspendLayout();
            // 
            // MiWiDeviceTree
            // 
            this.MiWiDeviceTree.Cursor = Cursors.Arrow;
            this.MiWiDeviceTree.Dock = DockStyle.Fill;
            this.MiWiDeviceTree.FullRowSelect = true;
            this.MiWiDeviceTree.HideSelection = false;
            this.MiWiDeviceTree.Indent = 7;
            this.MiWiDeviceTree.Location = new System.Drawing.Point(0, 0);
            this.MiWiDeviceTree.Margin = new Padding(4);
            this.MiWiDeviceTree.Name = "MiWiDeviceTree";
            this.MiWiDeviceTree.ShowNodeToolTips = true;
            this.MiWiDeviceTree.Size = new System.Drawing.Size(379, 853);
            this.MiWiDeviceTree.TabIndex = 0;
            this.MiWiDeviceTree.NodeMouseDoubleClick += new TreeNodeMouseClickEventHandler(this.MiWiDeviceTree_NodeMouseDoubleClick);
            this.MiWiDeviceTree.KeyDown += new KeyEventHandler(this.MiWiDeviceTree_KeyDown);
            // 
            // MiWiDeviceListForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Control;
            this.ClientSize = new System.Drawing.Size(379, 853);
            this.ControlBox = false;
            this.Controls.Add(this.MiWiDeviceTree);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Margin = new Padding(4);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "MiWiDeviceListForm";
            this.Text = "Connected Devices";
            this.ResumeLayout(false);
        }
    }
}
