/*
 * Shows the attached USB dongle's MAC (EUI) and software version, starts a firmware update on a
 * worker thread, and writes a new 8-byte MAC that comes either from eight two-hex-digit boxes
 * typed by hand or from the next free address in a range file. The USBSerialDevice setter moves
 * the removal and receive subscriptions onto the current device, Init wires the boxes, and
 * PopulateUSBSerialDeviceInfo fills the read-only fields. A MAC write subscribes
 * TxFailed/Txsuccess and UppdatedEUIevent before writing, and the handlers remove themselves when
 * a result arrives. The flags setManualMac and getMacFromFile choose the address source, and the
 * buttons never leave both set. When the dongle confirms, RadioRxMessageReceived shows the new MAC
 * and, in file mode, records it in the file as LAST USED.
 */
using CytaDor.Communication.Messages;
using CytaDor.Devices;
using CytaDor.Utilities;
using NationalInstruments.DAQmx;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Data.SqlClient;
using System.Drawing;
using System.IO;
using System.IO.Ports;
using System.Linq;
using System.Management;
using System.Text.RegularExpressions;
using System.Threading;
using System.Windows.Forms;

namespace CytaDor
{
    public partial class UpdateDongleForm : Form
    {
        /// <summary>
        /// Created anew on each btnUpdate click and runs StartBootloader, so the confirmation box
        /// and the device write happen off the UI thread.
        /// </summary>
        private Thread UpdateUSBDongleThread;
        /// <summary>
        /// Created once in the constructor and reused by the Browse button; its FileOk handler
        /// copies the chosen path into DonglefileNameTextBox.
        /// </summary>
        OpenFileDialog openFileForm;
        /// <summary>
        /// Set by DonglefileNameTextBox_TextChanged to whether the text names an existing file;
        /// SetOkBtnEnabled is its only reader.
        /// </summary>
        bool HexPathIsCorrect;
        /// <summary>
        /// True while the boxes hold an address taken from the range file; RadioRxMessageReceived
        /// then writes that address back to the file as LAST USED.
        /// </summary>
        bool getMacFromFile;
        /// <summary>
        /// True while the boxes are enabled for typing an address by hand; btnSetMacAddress_Click
        /// acts only while this or getMacFromFile is set.
        /// </summary>
        bool setManualMac;
        private static NLog.Logger logger = NLog.LogManager.GetCurrentClassLogger();
        /// <summary>
        /// Setting this moves both event subscriptions from the previous device to the new one, so
        /// the form listens to exactly one device, and then refreshes the info fields. The value
        /// must not be null, because the setter subscribes to it immediately.
        /// </summary>
        public CytaDor.Devices.USBSerialDevice USBSerialDevice
        {

            get
            {
                return m_usbSerialDevice;
            }
            set
            {
                // The old device is unhooked first; without this it would keep calling this form
                // after being replaced.
                if (m_usbSerialDevice != null)
                {
                    m_usbSerialDevice.USBSerialDeviceRemovedEvent -= this.m_serialportHandler_USBSerialRemoveEvent;
                    m_usbSerialDevice.RadioRxMessageReceived2 -= this.RadioRxMessageReceived;
                }

                m_usbSerialDevice = value;
                m_usbSerialDevice.USBSerialDeviceRemovedEvent += this.m_serialportHandler_USBSerialRemoveEvent;
                m_usbSerialDevice.RadioRxMessageReceived2 += this.RadioRxMessageReceived;

                this.PopulateUSBSerialDeviceInfo();
            }
        }
        private CytaDor.Devices.USBSerialDevice m_usbSerialDevice;

        public BacMiMDIParent MiMDI_Parent
        {
            get
            {
                return m_parent;
            }
            set
            {
                m_parent = value;
            }
        }
        private BacMiMDIParent m_parent;

        /// <summary>
        /// The order matters: the USBSerialDevice setter fills the info fields, but Init then
        /// blanks swVersionTextBox, DongleEUICurrentTextBox and lblMacOk. The
        /// PopulateUSBSerialDeviceInfo call at the end fills them again, this time with the
        /// TextChanged handlers of the MAC boxes already attached.
        /// </summary>
        public UpdateDongleForm(BacMiMDIParent a_parent, CytaDor.Devices.USBSerialDevice usbSerialDevice)
        {
            InitializeComponent();
            this.CreateControl();
            this.MiMDI_Parent = a_parent;
            this.USBSerialDevice = usbSerialDevice;
            Init();
            LoadDongleStrings();
            //Setup the file dialog.
            openFileForm = new OpenFileDialog();
            openFileForm.FileOk += new System.ComponentModel.CancelEventHandler(this.openFileForm_FileOk);
            // Attached after the setter's first populate, so HexPathIsCorrect follows every later
            // change to the path, including the one FileOk makes.
            DonglefileNameTextBox.TextChanged += new System.EventHandler(this.DonglefileNameTextBox_TextChanged);
            PopulateUSBSerialDeviceInfo();
        }

        /// <summary>
        /// Replaces the designer's fixed texts with localized strings looked up by key in
        /// OptionManager.
        /// </summary>
        public void LoadDongleStrings()
        {
            grpbox_DongleInfo.Text = OptionManager.GetOptionFormString("NorbelorDongle");
            swVersionLable.Text = OptionManager.GetOptionFormString("CurrentSoftwareVersion") + ":";
            btnUpdate.Text = OptionManager.GetOptionFormString("UpdateSW");
        }

        /// <summary>
        /// Gives all eight MAC boxes the same Enter, Leave and TextChanged handlers, clears the
        /// status fields, and disables the boxes until manual mode is switched on. Without
        /// FactoryServices authority the manual and set buttons stay disabled. With that authority
        /// btnSetMacAddress starts enabled, but its click does nothing until a mode flag is set.
        /// </summary>
        public void Init()
        {
            this.txtMac1.Enter += new System.EventHandler(this.textBox_Enter);
            this.txtMac2.Enter += new System.EventHandler(this.textBox_Enter);
            this.txtMac3.Enter += new System.EventHandler(this.textBox_Enter);
            this.txtMac4.Enter += new System.EventHandler(this.textBox_Enter);
            this.txtMac5.Enter += new System.EventHandler(this.textBox_Enter);
            this.txtMac6.Enter += new System.EventHandler(this.textBox_Enter);
            this.txtMac7.Enter += new System.EventHandler(this.textBox_Enter);
            this.txtMac8.Enter += new System.EventHandler(this.textBox_Enter);

            this.txtMac1.Leave += new System.EventHandler(this.textBox_Leave);
            this.txtMac2.Leave += new System.EventHandler(this.textBox_Leave);
            this.txtMac3.Leave += new System.EventHandler(this.textBox_Leave);
            this.txtMac4.Leave += new System.EventHandler(this.textBox_Leave);
            this.txtMac5.Leave += new System.EventHandler(this.textBox_Leave);
            this.txtMac6.Leave += new System.EventHandler(this.textBox_Leave);
            this.txtMac7.Leave += new System.EventHandler(this.textBox_Leave);
            this.txtMac8.Leave += new System.EventHandler(this.textBox_Leave);

            this.txtMac1.TextChanged += new System.EventHandler(this.txtTextChanged);
            this.txtMac2.TextChanged += new System.EventHandler(this.txtTextChanged);
            this.txtMac3.TextChanged += new System.EventHandler(this.txtTextChanged);
            this.txtMac4.TextChanged += new System.EventHandler(this.txtTextChanged);
            this.txtMac5.TextChanged += new System.EventHandler(this.txtTextChanged);
            this.txtMac6.TextChanged += new System.EventHandler(this.txtTextChanged);
            this.txtMac7.TextChanged += new System.EventHandler(this.txtTextChanged);
            this.txtMac8.TextChanged += new System.EventHandler(this.txtTextChanged);

            this.swVersionTextBox.Text = "";
            lblMacOk.Text = "";
            this.DongleEUICurrentTextBox.Text = "";
            this.btnSetMacAddress.Enabled = false;
            this.EnableEUIWindows(false);

            if (LogInHandler.CurrentUserHasAuthority(LogInHandler.Authorities.FactoryServices))
            {
                this.btnEnableManualDongleMac.Enabled = true;
                this.btnSetMacAddress.Enabled = true;
            }
            else
            {
                this.btnEnableManualDongleMac.Enabled = false;
                this.btnSetMacAddress.Enabled = false;
            }
            // The debug button is also hidden, so btnDebug_Click cannot be reached from the UI
            // even though its Click handler stays wired.
            this.btnDebug.Enabled = false;
            this.btnDebug.Hide();
        }

        /// <summary>
        /// Populate the dongle info fields.
        /// </summary>
        private void PopulateUSBSerialDeviceInfo()
        {
            String deviceEUI2;
            
                // With no device attached, the fields keep whatever text they already hold.
                if (USBSerialDevice != null)
                {

                    if (CheckIfDongleSupportsMAC() == true)
                    {
                        string deviceEUI = USBSerialDevice.EUI.ToString();
                        deviceEUI = deviceEUI.Replace("-", " ");
                        deviceEUI2 = deviceEUI.Replace(" ", "");
                        DongleEUICurrentTextBox.Text = deviceEUI;
                        this.swVersionTextBox.Text = USBSerialDevice.SoftwareVersion;
                        this.SetOkBtnEnabled();
                        if (this.txtMac1.InvokeRequired)
                        {
                            this.Invoke((MethodInvoker)delegate ()
                            {
                                this.printMacAddress(deviceEUI2);
                            });
                        }
                        else
                        {
                            this.printMacAddress(deviceEUI2);
                        }

                    }
                    else
                    {
                        // Without a software version the fields show the localized "NA" text and
                        // manual MAC entry is blocked.
                        DongleEUICurrentTextBox.Text = OptionManager.GetOptionFormString("NA");
                        this.swVersionTextBox.Text = OptionManager.GetOptionFormString("NA");
                        this.btnEnableManualDongleMac.Enabled = false;
                    }
                }
           
        }

        /// <summary>
        /// Clear the dongle info fields.
        /// </summary>
        private void UnPopulateDongleInfo()
        {
            this.EnableEUIWindows(false);
        }

        private void EnableEUIWindows(bool EnableOrNot)
        {
            this.txtMac1.Enabled = EnableOrNot;
            this.txtMac2.Enabled = EnableOrNot;
            this.txtMac3.Enabled = EnableOrNot;
            this.txtMac4.Enabled = EnableOrNot;
            this.txtMac5.Enabled = EnableOrNot;
            this.txtMac6.Enabled = EnableOrNot;
            this.txtMac7.Enabled = EnableOrNot;
            this.txtMac8.Enabled = EnableOrNot;

        }

        /// <summary>
        /// Populate the device mac fields.
        /// </summary>
        /// <param name="device">The iNetRadio.</param>

        private void PopulateEUI(MiWiFriend device)
        {
            this.txtMac1.Text = String.Format("{0:X}", device.EUI[0]);
            this.txtMac2.Text = String.Format("{0:X}", device.EUI[1]);
            this.txtMac3.Text = String.Format("{0:X}", device.EUI[2]);
            this.txtMac4.Text = String.Format("{0:X}", device.EUI[3]);
            this.txtMac5.Text = String.Format("{0:X}", device.EUI[4]);
            this.txtMac6.Text = String.Format("{0:X}", device.EUI[5]);
            this.txtMac7.Text = String.Format("{0:X}", device.EUI[6]);
            this.txtMac8.Text = String.Format("{0:X}", device.EUI[7]);
        }

        /// <summary>
        /// Unsubscribes from the device so a closed form gets no more removal or receive events;
        /// removing a new delegate works because delegates compare equal by target and method. The
        /// transfer result handlers are not touched here; they are removed only by
        /// RemoveTxResponseCB once a result arrives.
        /// </summary>
        protected override void OnClosed(EventArgs e)
        {
            //Unsub
            this.USBSerialDevice.RadioRxMessageReceived2 -= new RadioRxMessageEvent2(RadioRxMessageReceived);
            this.USBSerialDevice.USBSerialDeviceRemovedEvent -= this.m_serialportHandler_USBSerialRemoveEvent;
            base.OnClosed(e);
        }

        private void DonglefileNameTextBox_TextChanged(object sender, EventArgs e)
        {
            // Re-checked on every keystroke and on each FileOk, since a path can point to a file
            // that disappears later.
            this.HexPathIsCorrect = File.Exists(DonglefileNameTextBox.Text);
        }

        /// <summary>
        /// Enables reading an address from the chosen file, copies the path into the text box
        /// (which updates HexPathIsCorrect), and stores the path through
        /// OptionManager.SetMacFilePath.
        /// </summary>
        private void openFileForm_FileOk(object sender, CancelEventArgs e)
        {
            if (!e.Cancel)
            {
                this.DonglegetMacFFileButton.Enabled = true;
                this.Invoke((MethodInvoker)delegate ()
                {
                    this.DonglefileNameTextBox.Text = ((OpenFileDialog)sender).FileName;
                });
                OptionManager.SetMacFilePath(((OpenFileDialog)sender).FileName);
            }
        }


        /// <summary>
        /// A new thread per click; the confirmation box and the write in StartBootloader run on it,
        /// not on the UI thread.
        /// </summary>
        private void btnUpdate_Click(object sender, EventArgs e)
        {
            // Bootload in a separate thread.
            UpdateUSBDongleThread = new Thread(StartBootloader);
            UpdateUSBDongleThread.Start();
        }

        /// <summary>
        /// Acts only after the user answers Yes and only if the device also implements
        /// ISTransiever. IsWaitingForUpdateStart is set before the command is written, so it is
        /// already true when the command goes out. The result comes back through the same
        /// TxFailed/Txsuccess handlers used for MAC writes, so lblMacOk shows the MAC set or
        /// could-not-set texts for this command as well.
        /// </summary>
        private void StartBootloader()
        {
            if (LordaDexMessageBox.Show(OptionManager.GetOptionFormString("updateSure"), OptionManager.GetOptionFormString("ImportantQuestion"), MessageBoxButtons.YesNo, false) == DialogResult.Yes)
            {
                ISTransiever isEq = USBSerialDevice as ISTransiever;
                if (isEq != null)
                {
                    isEq.IsWaitingForUpdateStart = true;

                    byte[] data = new byte[2];
                    data[0] = 0x48;
                    data[1] = 0x02;
                    USBSerialDevice.TransferFailed += new RadioRxMessageEvent(this.TxFailed);
                    USBSerialDevice.TransferSucceded += new RadioRxMessageEvent(this.Txsuccess);
                    USBSerialDevice.Write(data);
                }
            }
        }
       

        private void btnBrowse_Click(object sender, EventArgs e)
        {
            this.openFileForm.ShowDialog();
        }

        /// <summary>
        /// May be raised off the UI thread, so Close is marshalled when needed; closing runs
        /// OnClosed, which drops the device subscriptions.
        /// </summary>
        void m_serialportHandler_USBSerialRemoveEvent(USBSerialDevice usbSerialDevice)
        {
                if (this.InvokeRequired)
                {
                    this.Invoke((MethodInvoker)delegate ()
                    {
                        this.Close();
                    });
                }
                else
                {
                    this.Close();
                }
            
        }

        /// <summary>
        /// Enables btnUpdate whenever a device is attached and disables it otherwise, marshalling
        /// onto the UI thread when called from another one.
        /// </summary>
        private void SetOkBtnEnabled()
        {
            if (this.HexPathIsCorrect && m_usbSerialDevice != null)
            {
                if (!btnUpdate.InvokeRequired)
                {
                    btnUpdate.Enabled = true;
                }
                else
                {
                    this.Invoke(new MethodInvoker(delegate
                    {
                        btnUpdate.Enabled = true;
                    }));
                }
            }
            else if (m_usbSerialDevice != null)
            {
                if (!btnUpdate.InvokeRequired)
                {
                    btnUpdate.Enabled = true;
                }
                else
                {
                    this.Invoke(new MethodInvoker(delegate
                    {
                        btnUpdate.Enabled = true;
                    }));
                }
            }
            else
            {
                if (!btnUpdate.InvokeRequired)
                {
                    btnUpdate.Enabled = false;
                }
                else
                {
                    this.Invoke(new MethodInvoker(delegate
                    {
                        btnUpdate.Enabled = false;
                    }));
                }
            }
        }

        private void btnDebug_Click(object sender, EventArgs e)
        {
                // Writes only while the port is open; with no device or a closed port the click
                // does nothing.
                if (m_usbSerialDevice != null && m_usbSerialDevice.PortIsOpen)
                {
                    byte[] data = new byte[2];
                    data[0] = 0x4B;
                    data[1] = 0x02;
                    USBSerialDevice.Write(data);
                }
        }

        /// <summary>
        /// Clears a MAC box when it gains focus, so the user always types both digits fresh. The
        /// cleared text raises txtTextChanged with length 0, which neither edits the box nor moves
        /// focus.
        /// </summary>
        private void textBox_Enter(Object sender, EventArgs e)
        {
            ((TextBox)sender).Text = "";
        }

        private void textBox_Leave(Object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Strips characters that are not hex digits and moves focus on once a box holds two
        /// characters. For example, typing "G" after "A" gives "AG": "A" passes with offset 1, 'G'
        /// fails, the text becomes "A" with the caret at the end, and the reentrant call finds
        /// nothing more to remove. Setting Text from a populate method also raises this handler, so
        /// filling the boxes in code moves focus too.
        /// </summary>
        private void txtTextChanged(Object sender, EventArgs e)
        {
            
            // offset counts positions in the original text; only the first invalid character is
            // removed here, because setting Text raises this handler again for the rest.
            byte offset = 0;
            TextBox tempBox = (TextBox)sender;
            String tempVal = ((TextBox)sender).Text;
            for (int i = 0; i < tempVal.Length; i++)
            {
                if (!Utility.isValueValideHexNuber(tempVal[i]))
                {
                    ((TextBox)sender).Text = ((TextBox)sender).Text.Remove(offset, 1);
                    ((TextBox)sender).Select(((TextBox)sender).Text.Length, 0);
                    break;
                }
                offset++;
            }

            // Two characters is one full byte, so focus jumps to the next control in tab order,
            // which for these boxes is the next box.
            if (tempBox.Text.Length == 2)
            {
                this.GetNextControl((Control)sender, true).Focus();
            }
            
        }

        /// <summary>
        /// Does nothing unless manual or file mode is active. The eight boxes must join to exactly
        /// 16 characters, so each box must hold two digits. The message is two header bytes
        /// followed by the eight EUI bytes. For example, "0004A30000000001" fills data[2] through
        /// data[9] with 00 04 A3 00 00 00 00 01.
        /// </summary>
        private void btnSetMacAddress_Click(object sender, EventArgs e)
        {


            if ((this.setManualMac == true) || this.getMacFromFile == true)
            {
                string eui = "" + this.txtMac1.Text + this.txtMac2.Text + this.txtMac3.Text + this.txtMac4.Text + this.txtMac5.Text + this.txtMac6.Text + this.txtMac7.Text + this.txtMac8.Text;
                if (eui.Length != 16)
                {
                    this.lblMacOk.Text = OptionManager.GetOptionFormString("MacCouldNotSet");
                    this.lblMacOk.ForeColor = Color.Red;
                    return;
                }
                byte[] data = new byte[10];
                data[0] = 0x54;
                data[1] = 0x0A;
                // The length check above ensures 16 hex digits, so exactly 8 bytes are copied.

                Array.Copy(Utility.convertHexStringToByteArray(eui), 0, data, 2, 8);
                // All three handlers are attached before Write, so a reply that arrives at once is
                // not missed. Each click adds one more subscription of each handler, and
                // RemoveTxResponseCB removes one of each per result.
                USBSerialDevice.TransferFailed += new RadioRxMessageEvent(this.TxFailed);
                USBSerialDevice.TransferSucceded += new RadioRxMessageEvent(this.Txsuccess);
                USBSerialDevice.UppdatedEUIevent += new USBSerialDeviceEvent(this.Dongle_UppdatedEUIevent);
                USBSerialDevice.Write(data);
                this.lblMacOk.Text = "";
            }

        }

        /// <summary>
        /// Unsubscribes itself first, so it runs once for each set-MAC click, and then asks the
        /// dongle for its address with SetRealMAcAddress.
        /// </summary>
        private void Dongle_UppdatedEUIevent(USBSerialDevice dong)
        {
            dong.UppdatedEUIevent -= this.Dongle_UppdatedEUIevent;
            this.SetRealMAcAddress();
        }
        /// <summary>
        /// Mac address is not set, no response received form the device.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void TxFailed(object sender, RadioRxMessage e)
        {
            RemoveTxResponseCB();

            if (this.lblMacOk.InvokeRequired)
            {
                this.Invoke(new MethodInvoker(delegate
                {
                    lblMacOk.Text = OptionManager.GetOptionFormString("MacCouldNotSet");
                    lblMacOk.ForeColor = Color.Red;
                }));
            }
            else
            {
                this.lblMacOk.Text = OptionManager.GetOptionFormString("MacCouldNotSet");
                this.lblMacOk.ForeColor = Color.Red;
            }
                
        }


        /// <summary>
        /// Mac address is set.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void Txsuccess(object sender, RadioRxMessage e)
        {
            RemoveTxResponseCB();
            Invoker.Gui(lblMacOk, () =>
                {
                    lblMacOk.Text = OptionManager.GetOptionFormString("MacSet"); 
                lblMacOk.ForeColor = Color.Green;
                });
        }

        /// <summary>
        /// Removes the response time out call backs.
        /// </summary>
        private void RemoveTxResponseCB()
        {
            USBSerialDevice.TransferFailed -= new RadioRxMessageEvent(this.TxFailed);
            USBSerialDevice.TransferSucceded -= new RadioRxMessageEvent(this.Txsuccess);
        }

        /// <summary>
        /// Sends a two-byte command and re-attaches the result handlers, which the previous result
        /// removed, so its outcome shows in lblMacOk too.
        /// </summary>
        private void SetRealMAcAddress()
        {
            byte[] data = new byte[2];
            data[0] = 0x55;
            data[1] = 0x02;
            USBSerialDevice.TransferFailed += new RadioRxMessageEvent(this.TxFailed);
            USBSerialDevice.TransferSucceded += new RadioRxMessageEvent(this.Txsuccess);
            USBSerialDevice.Write(data);
        }
        private void SetRealSwVersion()
        {
            byte[] data = new byte[2];
            data[0] = 0x56;
            data[1] = 0x02;
            USBSerialDevice.TransferFailed += new RadioRxMessageEvent(this.TxFailed);
            USBSerialDevice.TransferSucceded += new RadioRxMessageEvent(this.Txsuccess);
            USBSerialDevice.Write(data);
        }

        /// <summary>
        /// Called when a message is received from my iNet radio.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="msg"></param>
        void RadioRxMessageReceived(object sender, List<byte> msg)
        {
            if (msg.Count > 1)
            {
                switch (msg[0])
                {
                        
                    case Communication.Protocols.FromDongleMessaes.DONGLE_MAC_ADDRESS_SET:
                        {
                            if (lblMacOk.InvokeRequired)
                            {
                                this.Invoke(new MethodInvoker(delegate
                                {
                                    lblMacOk.Text = OptionManager.GetOptionFormString("MacSet");
                                    lblMacOk.ForeColor = Color.Green;
                                }));
                            }
                            else
                            {
                                lblMacOk.Text = OptionManager.GetOptionFormString("MacSet");
                                lblMacOk.ForeColor = Color.Green;
                            }
                            string tempMacAddress = "";
                            // Invoke waits for the delegate to finish, so tempMacAddress is filled
                            // before it is used below, whichever thread this runs on.
                            if (lblMacOk.InvokeRequired)
                            {
                                this.Invoke(new MethodInvoker(delegate
                                {
                                    lblMacOk.Text = OptionManager.GetOptionFormString("MacSet");
                                    lblMacOk.ForeColor = Color.Green;
                                    tempMacAddress = tempMacAddress + this.txtMac1.Text;
                                    tempMacAddress = tempMacAddress + " " + this.txtMac2.Text;
                                    tempMacAddress = tempMacAddress + " " + this.txtMac3.Text;
                                    tempMacAddress = tempMacAddress + " " + this.txtMac4.Text;
                                    tempMacAddress = tempMacAddress + " " + this.txtMac5.Text;
                                    tempMacAddress = tempMacAddress + " " + this.txtMac6.Text;
                                    tempMacAddress = tempMacAddress + " " + this.txtMac7.Text;
                                    tempMacAddress = tempMacAddress + " " + this.txtMac8.Text;
                                    this.DongleEUICurrentTextBox.Text = tempMacAddress;
                                }));
                            }
                            else
                            {
                                lblMacOk.Text = OptionManager.GetOptionFormString("MacSet");
                                lblMacOk.ForeColor = Color.Green;
                                tempMacAddress = tempMacAddress + this.txtMac1.Text;
                                tempMacAddress = tempMacAddress + " " + this.txtMac2.Text;
                                tempMacAddress = tempMacAddress + " " + this.txtMac3.Text;
                                tempMacAddress = tempMacAddress + " " + this.txtMac4.Text;
                                tempMacAddress = tempMacAddress + " " + this.txtMac5.Text;
                                tempMacAddress = tempMacAddress + " " + this.txtMac6.Text;
                                tempMacAddress = tempMacAddress + " " + this.txtMac7.Text;
                                tempMacAddress = tempMacAddress + " " + this.txtMac8.Text;
                                this.DongleEUICurrentTextBox.Text = tempMacAddress;
                            }
                            // Replace with a null new value removes every space, giving the
                            // 16-character form that EUIObject receives.
                            USBSerialDevice.EUI = new EUIObject(tempMacAddress.Replace(" ",null));
                            if (this.getMacFromFile == true)
                            {
                                string ss = "";
                                ss += this.txtMac1.Text;
                                ss += this.txtMac2.Text;
                                ss += this.txtMac3.Text;
                                ss += this.txtMac4.Text;
                                ss += this.txtMac5.Text;
                                ss += this.txtMac6.Text;
                                ss += this.txtMac7.Text;
                                ss += this.txtMac8.Text; 
                                // The return value is ignored; on any failure
                                // setLastUsedAddressInFile clears getMacFromFile itself. The set
                                // button is then disabled, and only a new Get New Mac From File
                                // click, which sets getMacFromFile and recomputes the button,
                                // enables it again.
                                setLastUsedAddressInFile(ss);
                                if (this.btnSetMacAddress.InvokeRequired)
                                {
                                    this.Invoke(new MethodInvoker(delegate
                                    {
                                        this.btnSetMacAddress.Enabled = false;
                                    }));
                                }
                                else
                                {
                                    this.btnSetMacAddress.Enabled = false;
                                }
                            }
                        }
                        break;
                }
            }
        }

        private void groupBox2_Enter(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Toggles manual entry. Switching it on clears file mode and enables the boxes only when
        /// the dongle reports a software version; otherwise lblMacOk says MAC is not supported.
        /// Switching it off disables the boxes. In both cases the button caption swaps, and the set
        /// button follows the flags.
        /// </summary>
        private void btnEnableManualDongleMac_Click(object sender, EventArgs e)
        {
          
            if (this.setManualMac == false)
            {
                this.setManualMac = true;
                this.getMacFromFile = false;
                if (this.btnEnableManualDongleMac.InvokeRequired)
                {
                    this.Invoke((MethodInvoker)delegate ()
                    {
                        this.btnEnableManualDongleMac.Text = OptionManager.GetOptionFormString("DisableManualMac");
                    });
                }
                else
                {
                    this.btnEnableManualDongleMac.Text = OptionManager.GetOptionFormString("DisableManualMac");
                }
                this.getMacFromFile = false;
                if (this.CheckIfDongleSupportsMAC() == true)
                {
                    this.EnableEUIWindows(true);
                }
                else
                {
                    if (this.lblMacOk.InvokeRequired)
                    {
                        this.Invoke((MethodInvoker)delegate ()
                        {
                            this.lblMacOk.Text = OptionManager.GetOptionFormString("DongleDoesNotSupportMAC");
                        });
                    }
                    else
                    {
                        this.lblMacOk.Text = OptionManager.GetOptionFormString("DongleDoesNotSupportMAC");
                    }
                }
            }
            else
            {
                this.setManualMac = false;
                if (this.btnEnableManualDongleMac.InvokeRequired)
                {
                    this.Invoke((MethodInvoker)delegate ()
                    {
                        this.btnEnableManualDongleMac.Text = OptionManager.GetOptionFormString("EnableManualMac");
                    });
                }
                else
                {
                    this.btnEnableManualDongleMac.Text = OptionManager.GetOptionFormString("EnableManualMac");
                }
                if (this.CheckIfDongleSupportsMAC() == true)
                {
                    this.EnableEUIWindows(false);
                }
            }
            this.UpdateEnablebtnSetMacAddress();
        }

        /// <summary>
        /// A non-null software version is the only test for MAC support. USBSerialDevice must be
        /// set, because its SoftwareVersion is read without a null check.
        /// </summary>
        private bool CheckIfDongleSupportsMAC()
        {
            if (this.USBSerialDevice.SoftwareVersion != null)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// ShowDialog is modal, so the reset below runs after the dialog closes, whether a file was
        /// chosen or not. Both modes are cleared, the boxes are disabled and the set button goes
        /// off, so a fresh address has to be read from the file before it can be sent.
        /// </summary>
        private void USBSerialDeviceOpenMacFile_Click(object sender, EventArgs e)
        {
            this.openFileForm.ShowDialog();
            this.EnableEUIWindows(false);
            this.getMacFromFile = false;
            this.setManualMac = false;
            this.UpdateEnablebtnSetMacAddress();
            if (this.btnEnableManualDongleMac.InvokeRequired)
            {
                this.Invoke((MethodInvoker)delegate ()
                {
                    this.btnEnableManualDongleMac.Text = OptionManager.GetOptionFormString("EnableManualMac");
                });
            }
            else
            {
                this.btnEnableManualDongleMac.Text = OptionManager.GetOptionFormString("EnableManualMac");
            }
        }

        /// <summary>
        /// Reads the next free address from the range file and shows it in the disabled boxes, so
        /// the user cannot edit a file-issued address. File mode is switched on and manual mode
        /// off. On failure only a message is shown and the flags are left unchanged.
        /// </summary>
        private void DonglegetMacFFileButton_Click(object sender, EventArgs e)
        {
            String newEUI = "";
            

            // An empty string, returned on some parse failures, is treated like null.
            if (!String.IsNullOrEmpty(newEUI = this.getMacAddressFromFile()))
            {
                this.EnableEUIWindows(false);
                this.getMacFromFile = true;
                this.setManualMac = false;
                this.printMacAddress(newEUI);
                macAddressFromFile = newEUI;
            }
            else
            {
                LordaDexMessageBox.Show(OptionManager.GetApplicationMessageString("CouldNotRetriveMACAddressFromFile"),false);
            }
            this.UpdateEnablebtnSetMacAddress();
        }

        /// <summary>
        /// The set button is enabled exactly when one of the two address sources is active.
        /// </summary>
        private void UpdateEnablebtnSetMacAddress()
        {
            if (this.getMacFromFile == true || this.setManualMac == true)
            {
                this.btnSetMacAddress.Enabled = true;
            }
            else
            {
                this.btnSetMacAddress.Enabled = false;
            }
        }
        /// <summary>
        /// Written by DonglegetMacFFileButton_Click with the last address read from the range file.
        /// </summary>
        string macAddressFromFile = "";

        /// <summary>
        /// Splits a 16-character hex string into eight two-character boxes. For example,
        /// "0004A30000000001" gives "00", "04", "A3", "00", "00", "00", "00", "01". Strings of 14
        /// characters or fewer leave the boxes unchanged. Each assignment raises txtTextChanged,
        /// which moves focus along as each box reaches two characters.
        /// </summary>
        private void printMacAddress(String eui)
        {
            if (eui.Length > 14)
            {
                if (this.txtMac1.InvokeRequired)
                {
                    this.Invoke((MethodInvoker)delegate ()
                    {
                        this.txtMac1.Text = eui.Substring(0, 2);
                        this.txtMac2.Text = eui.Substring(2, 2);
                        this.txtMac3.Text = eui.Substring(4, 2);
                        this.txtMac4.Text = eui.Substring(6, 2);
                        this.txtMac5.Text = eui.Substring(8, 2);
                        this.txtMac6.Text = eui.Substring(10, 2);
                        this.txtMac7.Text = eui.Substring(12, 2);
                        this.txtMac8.Text = eui.Substring(14, 2);
                    });
                }
                else
                {
                    this.txtMac1.Text = eui.Substring(0, 2);
                    this.txtMac2.Text = eui.Substring(2, 2);
                    this.txtMac3.Text = eui.Substring(4, 2);
                    this.txtMac4.Text = eui.Substring(6, 2);
                    this.txtMac5.Text = eui.Substring(8, 2);
                    this.txtMac6.Text = eui.Substring(10, 2);
                    this.txtMac7.Text = eui.Substring(12, 2);
                    this.txtMac8.Text = eui.Substring(14, 2);
                }
                
            }


        }

        /// <summary>
        /// Records eui as the last issued address, but only if it equals the next free address the
        /// file yields now. The numbers are compared as values, so case and leading zeros make no
        /// difference. The file is then rewritten as its first two lines plus "LAST USED
        /// &lt;eui&gt;". For example, with LAST USED 5 the next address is 6, so eui
        /// "0000000000000006" passes and becomes the new LAST USED. Any failure clears
        /// getMacFromFile and returns false.
        /// </summary>
        private bool setLastUsedAddressInFile(String eui)
        {
            string partOneOfFile = "";
            string partTwoOfFile = "";
            string currentUsedAddress = "";
            if (this.DonglefileNameTextBox.Text == "")
            {
                this.getMacFromFile = false;
                return false;
            }

            currentUsedAddress = this.getMacAddressFromFile();
            if (!String.IsNullOrEmpty(currentUsedAddress))
            {
                // AllowHexSpecifier reads the 16 digits as a two's-complement 64-bit value, so an
                // address with the top bit set parses as a negative number.
                long currentEUI = long.Parse(currentUsedAddress, System.Globalization.NumberStyles.AllowHexSpecifier);
                long newEUI = long.Parse(eui, System.Globalization.NumberStyles.AllowHexSpecifier);

                if (currentEUI != newEUI)
                {
                    LordaDexMessageBox.Show(
                        OptionManager.GetApplicationMessageString("MacNotNextNr") + ".\n" +
                        OptionManager.GetApplicationMessageString("AddressNotStoredFile") + " %s!", DonglefileNameTextBox.Text,false);
                    this.getMacFromFile = false;
                    return false;
                }
            }

            FileStream fsA;
                try
                {
                    // FileMode.Open needs the file to exist already; a missing or locked file ends
                    // here with a message.
                    fsA = new FileStream(this.DonglefileNameTextBox.Text, FileMode.Open);
                }catch(Exception ex)
                {
                    logger.Error(ex);
                    LordaDexMessageBox.Show(OptionManager.GetApplicationMessageString("CouldNotSaveAddressToFile") +" "+ DonglefileNameTextBox.Text,false);
                    this.getMacFromFile = false;
                    return false;
                }
                StreamReader sr = new StreamReader(fsA);
                try
                {
                    // Only the START and END lines are kept; the old LAST USED line is dropped and
                    // written again below.
                    partOneOfFile = sr.ReadLine();
                    partTwoOfFile = sr.ReadLine();
                    fsA.Close();
                }
                catch(Exception ex)
                {
                    logger.Error(ex);
                    LordaDexMessageBox.Show(ex.Message,false);
                    this.getMacFromFile = false;
                    return false;
                }

                try
                {
                    // This StreamWriter constructor overwrites the file, so the three lines
                    // written here are its whole new content, with no newline after the last line.
                    StreamWriter fsWriteToFile = new StreamWriter(this.DonglefileNameTextBox.Text);
                    fsWriteToFile.Write(partOneOfFile + Environment.NewLine);
                    fsWriteToFile.Write(partTwoOfFile + Environment.NewLine);
                    fsWriteToFile.Write("LAST USED " + eui);
                    fsWriteToFile.Close();
                    return true;
                }catch(Exception ex)
                {
                    logger.Error(ex);
                    LordaDexMessageBox.Show(ex.Message,false);
                    this.getMacFromFile = false;
                    return false;
                }
        }

        /// <summary>
        /// The range file has a START line, an END line and an optional LAST USED line, each
        /// holding a hex address; the markers and all spaces are removed before parsing. The result
        /// is START+1 when there is no LAST USED line and LAST USED+1 otherwise, as 16 upper-case
        /// hex digits. For example, START 0000000000000000 gives "0000000000000001". The method
        /// returns null on most failures and "" on a bad LAST USED value or an exception, and it
        /// shows a message box before returning either.
        /// </summary>
        public String getMacAddressFromFile()
        {
            Regex fileStart = new Regex("START");
            Regex fileEnd = new Regex("END");
            long startEUI = 0;
            long endEUI = 0;
            String partOneOfFile = "";
            String partTwoOfFile = "";
            String partThreeOfFile = "";
            if (this.DonglefileNameTextBox.Text == "")
            {
                return null;
            }

            FileStream fsA = null;
            StreamReader sr = null;
                try
                {
                    fsA = new FileStream(this.DonglefileNameTextBox.Text, FileMode.Open);
                }
                catch (Exception ex)
                {
                    logger.Error(ex);
                    LordaDexMessageBox.Show(OptionManager.GetApplicationMessageString("CouldNotOpenFile"),false);
                    return null;
                }
                sr = new StreamReader(fsA);
                try
                {
                    partOneOfFile = sr.ReadLine();
                    partTwoOfFile = sr.ReadLine();

                    // The third line is read only when the file is longer than the first two lines
                    // plus two characters. For "START 0000000000000000" (22) and "END
                    // 00000000000000FF" (20) the limit is 44, so a file of 46 bytes, with CRLF
                    // after both lines, is read again; ReadLine then returns null, which becomes
                    // "". An empty file makes the first ReadLine return null, and the Length
                    // access falls through to the catch below.
                    if ((partOneOfFile.Length+partTwoOfFile.Length+2) < fsA.Length)
                    {
                        partThreeOfFile = sr.ReadLine() ?? "";
                    }
                    else
                    {
                        partThreeOfFile = "";
                    }

                    fsA.Close();
                    sr.Close();
                    // Each regex is a plain substring test: "START" or "END" may appear anywhere
                    // in its line.
                    if (fileEnd.Match(partTwoOfFile).Success == false || fileStart.Match(partOneOfFile).Success == false)
                    {
                        LordaDexMessageBox.Show(OptionManager.GetApplicationMessageString("InvalideFile"),false);
                        return null;
                    }

                    partOneOfFile = partOneOfFile.Replace("START", "");
                    partOneOfFile = partOneOfFile.Replace(" ", "");

                    partTwoOfFile = partTwoOfFile.Replace("END", "");
                    partTwoOfFile = partTwoOfFile.Replace(" ", "");

                    partThreeOfFile = partThreeOfFile.Replace("LAST USED", "");
                    partThreeOfFile = partThreeOfFile.Replace(" ", "");

                    if (Utility.isValueValideHexNuber(partTwoOfFile))
                    {
                        endEUI = long.Parse(partTwoOfFile, System.Globalization.NumberStyles.AllowHexSpecifier);
                    }
                    else
                    {
                        LordaDexMessageBox.Show(OptionManager.GetApplicationMessageString("InvalideFile"),false);
                        return null;
                    }
                    if (partThreeOfFile == "")
                    {
                        if (Utility.isValueValideHexNuber(partOneOfFile))
                        {
                            startEUI = long.Parse(partOneOfFile, System.Globalization.NumberStyles.AllowHexSpecifier);
                            startEUI++;
                        }
                        else
                        {
                            LordaDexMessageBox.Show(OptionManager.GetApplicationMessageString("InvalideFile"),false);
                            return null;
                        }
                    }
                    else
                    {
                        if (Utility.isValueValideHexNuber(partThreeOfFile))
                        {
                            startEUI = long.Parse(partThreeOfFile, System.Globalization.NumberStyles.AllowHexSpecifier);
                            startEUI++;
                        }
                        else
                        {
                            LordaDexMessageBox.Show(OptionManager.GetApplicationMessageString("InvalideFile"),false);
                            return "";
                        }

                    }
                    // When the next address passes END, the range is used up; for example, END
                    // 00000000000000FF with LAST USED 00000000000000FF gives 0x100 and stops here.
                    if (startEUI > endEUI)
                    {
                        LordaDexMessageBox.Show(OptionManager.GetApplicationMessageString("AllAdressesUsedInFile"),false);
                        return null;
                    }


                    // Padding to 16 digits keeps the leading zeros, so printMacAddress and the
                    // 16-character check in btnSetMacAddress_Click accept the value.
                    return startEUI.ToString("X").PadLeft(16, '0');
                }catch(Exception ex)
                {
                    logger.Error(ex);
                    LordaDexMessageBox.Show(ex.Message,false);
                    // After an unexpected error, reading from the file stays disabled until a file
                    // is chosen again through the dialog.
                    this.DonglegetMacFFileButton.Enabled = false;
                    return "";
                }
        }
    }
}
