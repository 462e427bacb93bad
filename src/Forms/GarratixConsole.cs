/*
 * A console control for the selected device. It shows BTLog output filtered by level checkboxes
 * and colored by level, and sends raw bytes that the user types as hex or picks from a predefined
 * command list. Setting SelectedDevice reloads the command list from ConsoleTypes for the device
 * kind. Sends go either to a raw byte path for a byte-protocol SpiroUnit, where a sequence number
 * and the EUI are prefixed, or through a NorbelorMessage for Ecb and NLight devices, which splits
 * the bytes into command and payload. Sent commands go into a 15-entry history that the Up and
 * Down keys walk through. Init subscribes to BTLog printing and Destroy removes that subscription.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using CytaDor.Communication.Messages;
using CytaDor.Devices;
using CytaDor.Utilities;

namespace CytaDor.Forms
{
    public partial class GarratixConsole : IGarratixUserControl
    {
        /// <summary>
        /// BTLog_OnPrint indexes this map directly, so every printed level other than RadioRx and
        /// RadioTx must be a key. Developer shares chkVerbose with verbose.
        /// </summary>
        private readonly Dictionary<LogLevel, CheckBox> _filterBoxes;
        /// <summary>
        /// Maps a display name to its message for the current device kind. It stays null until
        /// SelectedDevice is first set and is replaced on each later set.
        /// </summary>
        private Dictionary<string, ConsoleMessage> _commands;
        /// <summary>
        /// Index into _oldCommands that Up and Down move. Each send resets it to 0.
        /// </summary>
        private int _upKeyIndex;
        /// <summary>
        /// Recent sent commands, oldest first, each stored as its own copy. There are never more
        /// than 15.
        /// </summary>
        private readonly List<List<byte>> _oldCommands;
        /// <summary>
        /// Next sequence number per device EUI, kept across sends. The Norbelor path wraps it after
        /// 255 and the Spirocom path after 65535.
        /// </summary>
        private readonly Dictionary<EUIObject, int> _sequenceNumbers;
        private const int WmUser = 0x0400;
        /// <summary>
        /// Rich edit messages that read and write the scroll position as a Point passed through
        /// lParam.
        /// </summary>
        private const int EmGetScrollPos = WmUser + 221;
        private const int EmSetScrollPos = WmUser + 222;

        /// <summary>
        /// The lParam is passed by ref so that EmGetScrollPos can write the position into the
        /// Point.
        /// </summary>
        [DllImport("user32.dll")]
        private static extern IntPtr SendMessage(IntPtr hWnd, int wMsg, int wParam, ref Point lParam);
        /// <summary>
        /// Passing a handle stops that window from redrawing. Passing IntPtr.Zero releases the
        /// lock.
        /// </summary>
        [DllImport("user32.dll")]
        public static extern bool LockWindowUpdate(IntPtr hWndLock);

        /// <summary>
        /// <para>tells if the currently selected device is a NLight</para>
        /// </summary>
        /// <returns>if the currently selected device is a NLight</returns>
        public NLight SelectedNLightDevice => selectedDevice as NLight;
        /// <summary>
        /// <para>tells if the currently selected device is a SpiroUnit</para>
        /// </summary>
        /// <returns>if the currently selected device is a SpiroUnit</returns>
        public SpiroUnit SelectedSpiroDevice => selectedDevice as SpiroUnit;
        /// <summary>
        /// <para>tells if the currently selected device is a Ecb</para>
        /// </summary>
        /// <returns>if the currently selected device is a Ecb</returns>
        public Ecb SelectedEcbDevice { get { return selectedDevice as Ecb; } }
        /// <summary>
        /// Setting the device also rebuilds the command list and button states for its kind.
        /// </summary>
        public override Device SelectedDevice
        {
            get { return base.SelectedDevice; }
            set
            {
                base.SelectedDevice = value;
                SetCommandListValues();
            }

        }

        public GarratixConsole()
        {
            InitializeComponent();

            // Creates the handle before first display, so InvokeRequired and SendMessage on
            // txtOutput have a real window to work with.
            CreateControl();

            _oldCommands = new List<List<byte>>();
            _sequenceNumbers = new Dictionary<EUIObject, int>();
            txtCommands.KeyUp += txtCommand_keyRelease;
            _filterBoxes = new Dictionary<LogLevel, CheckBox>
            {
                {LogLevel.error, chkErrors},
                {LogLevel.Warning, chkWarnings},
                {LogLevel.Info, chkInfo},
                {LogLevel.Debug, chkDebug},
                {LogLevel.verbose, chkVerbose},
                {LogLevel.Developer, chkVerbose},
            };
        }

        /// <summary>
        /// Each call adds one more OnPrint subscription, and Destroy removes one, so calls must be
        /// paired or lines print twice.
        /// </summary>
        public override void Init(BacMiMDIParent parent, OptionsFormInteraction ofi)
        {
            base.Init(parent, ofi);
            BTLog.OnPrint += BTLog_OnPrint;
        }

        public void Destroy()
        {
            BTLog.OnPrint -= BTLog_OnPrint;
        }

        public override void LoadStrings()
        {
        }

        public override void EnableCommunicationButtons(bool enable)
        {
            // Marshalled through Invoker.Gui because the caller may be on another thread.
            Action enableCommunicationButtonsDele = () =>
            {
                btnSendPreDefCmd.Enabled = enable;
                btnSend.Enabled = enable;
                btnClear.Enabled = enable;
                txtCommands.Enabled = enable;
                cmdListBox.Enabled = enable;
            };

            Invoker.Gui(this, enableCommunicationButtonsDele);
        }

        /// <summary>
        /// Checks run in this order: a byte-protocol SpiroUnit, then Ecb, then NLight. Any device
        /// matched by none of these gets an empty table and a cleared list. The serial checkbox is
        /// disabled for Ecb because its send path never reads it. NLight gets its list, but the
        /// options form's communication buttons are turned off.
        /// </summary>
        private void SetCommandListValues()
        {
            Invoker.Gui(this, () =>
            {
                if (SelectedSpiroDevice?.UsesByteProtocol == true)
                {
                    GetOptionsForm()?.EnableCommunicationButtons(true);
                    cmdListBox.Enabled = true;
                    _commands = ConsoleTypes.SpirocomConsoleCommands;
                    cmdListBox.DataSource = GenerateStringList();
                    chkSendSerial.Enabled = true;
                }
                else if (SelectedEcbDevice != null)
                {
                    GetOptionsForm()?.EnableCommunicationButtons(true);
                    cmdListBox.Enabled = true;
                    _commands = ConsoleTypes.EcbConsoleCommands;
                    cmdListBox.DataSource = GenerateStringList();
                    chkSendSerial.Enabled = false;
                }
                else if (SelectedNLightDevice != null)
                {
                    GetOptionsForm()?.EnableCommunicationButtons(false);
                    _commands = new Dictionary<string, ConsoleMessage>();
                    _commands = ConsoleTypes.NLightConsoleCommands;
                    cmdListBox.DataSource = GenerateStringList();
                    chkSendSerial.Enabled = true;
                }
                else
                {
                    GetOptionsForm()?.EnableCommunicationButtons(false);
                    _commands = new Dictionary<string, ConsoleMessage>();
                    cmdListBox.DataSource = null;
                    chkSendSerial.Enabled = true;
                }
            });
       }

        /// <summary>
        /// Radio traffic has no checkbox of its own and shows only while Verbose is checked. For
        /// example, level Info with title "X" and text "abc" prints "[Info](X)abc". An
        /// ObjectDisposedException is ignored because a log line can arrive from another thread
        /// after the control has been disposed.
        /// </summary>
        private void BTLog_OnPrint(LogItem li)
        {
            if (li.level == LogLevel.RadioRx || li.level == LogLevel.RadioTx)
            {
                if (!_filterBoxes[LogLevel.verbose].Checked) return;
            }
            else
            {
                if (!_filterBoxes[li.level].Checked) return;
            }
            string output = "[" + li.level + "]";
            if (li.title != null)
            {
                output += "(" + li.title + ")";
            }
            output += li.text;
            try
            {
                if (txtOutput.InvokeRequired)
                {
                    Invoke(new MethodInvoker(() =>
                    {
                        PrintTextToConsole(output, li);
                    }));
                }
                else
                {
                    PrintTextToConsole(output, li);
                }
            }
            catch (ObjectDisposedException)
            { }
        }

        /// <summary>
        /// The user's selection is saved first, because appending moves the caret and it must be
        /// put back afterwards.
        /// </summary>
        private void PrintTextToConsole(string s, LogItem li)
        {
            var p = new Point();
            var selectionPosition= txtOutput.SelectionStart;
            var selectionLength = txtOutput.SelectionLength;
            // When already at the bottom, the box scrolls to the new line so the view follows the
            // output. The position is read after that scroll, so restoring the selection does not
            // jump the view back up.
            if (Utility.ReachedBottom(txtOutput))
            {
                // Moving the empty selection to the end makes SelectionColor apply to the appended
                // text only. Setting it to ForeColor afterwards keeps later typing in the default
                // color.
                txtOutput.SelectionStart = txtOutput.TextLength;
                txtOutput.SelectionLength = 0;
                txtOutput.SelectionColor = BTLog.Colors[li.level];
                txtOutput.AppendText(s +Environment.NewLine);
                txtOutput.SelectionColor = txtOutput.ForeColor;
                txtOutput.ScrollToCaret();
                // Get the current scroll position   
                SendMessage(txtOutput.Handle, EmGetScrollPos, 0, ref p);
                // Set the current caret position back to original  
                txtOutput.Select(selectionPosition, selectionLength);
                // Restore the previous scroll position.  
                SendMessage(txtOutput.Handle, EmSetScrollPos, 0, ref p);
            }
            else
            {
                // When not at the bottom, the position is read before appending and redraw is
                // locked. The append and selection restore are then invisible, and the view stays
                // where the user was reading.
                SendMessage(txtOutput.Handle, EmGetScrollPos, 0, ref p);
                LockWindowUpdate(txtOutput.Handle);
                txtOutput.SelectionStart = txtOutput.TextLength;
                txtOutput.SelectionLength = 0;
                txtOutput.SelectionColor = BTLog.Colors[li.level];
                txtOutput.AppendText(s + Environment.NewLine);
                txtOutput.SelectionColor = txtOutput.ForeColor;
                // Set the current caret position back to original  
                txtOutput.Select(selectionPosition, selectionLength);
                // Restore the previous scroll position.  
                SendMessage(txtOutput.Handle, EmSetScrollPos, 0, ref p);
                LockWindowUpdate(IntPtr.Zero);
            }
        }

        /// <summary>
        /// Returns false without sending when the input is empty or no Spiro, Ecb or NLight device
        /// is selected. Only in the true case is the command added to the history.
        /// </summary>
        private bool SendMessageToDevice(List<byte> input)
        {
            bool send = input.Count != 0;
            if ((SelectedSpiroDevice == null) && (SelectedEcbDevice == null) && (SelectedNLightDevice == null))
            {
                BTLog.Error("please select a valid device");
                send = false;
            }

            if (send)
            {
                AddToOldCommands(input);
                if (SelectedSpiroDevice?.UsesByteProtocol == true)
                {
                    SendMessageToSpirocom(input);
                }
                else if (SelectedEcbDevice != null)
                {
                    SendMessageToNorbelorProtocolUSBDevice(input, SelectedEcbDevice);
                }
                else if (SelectedNLightDevice != null)
                {
                    SendMessageToNorbelorProtocolUSBDevice(input, SelectedNLightDevice);
                }
            }
            return send;
        }

        /// <summary>
        /// A separate list is stored so that later changes to input cannot alter the history. After
        /// the reset to 0, the first Up press goes to index -1, which wraps to Count-1, the newest
        /// entry.
        /// </summary>
        private void AddToOldCommands(List<byte> input)
        {
            _oldCommands.Add(new List<byte>());
            _oldCommands.Last().AddRange(input);
            if (_oldCommands.Count > 15) _oldCommands.RemoveAt(0);
            _upKeyIndex = 0;
        }

        /// <summary>
        /// Up to three leading bytes form the command and the rest become the payload. For example,
        /// 01 02 03 04 05 gives command 01-02-03 and payload 04-05, while 01 02 gives command 01-02
        /// with no payload.
        /// </summary>
        private void SendMessageToNorbelorProtocolUSBDevice(List<byte> input, USBSerialDevice usbDevice)
        {

            var message = new NorbelorMessage(usbDevice);
            if (input.Count <= 3)
                message.SetCommand(input.GetRange(0, input.Count));
            else
            {
                message.SetCommand(input.GetRange(0, 3));
                message.SetPayload(input.GetRange(3, input.Count - 3));
            }
            if (chkSendSequence.Checked)
            {
                // A new device starts at 250. With incrementing on, sends carry 250 through 255;
                // after 255 the stored value becomes 256 and is reset, so the next send carries 0.
                if (!_sequenceNumbers.ContainsKey(usbDevice.EUI))
                    _sequenceNumbers.Add(usbDevice.EUI, 250);
                message.SequenceNumber = (byte)_sequenceNumbers[usbDevice.EUI];
                if (chkIncSequence.Checked)
                {
                    _sequenceNumbers[usbDevice.EUI]++;
                    if (_sequenceNumbers[usbDevice.EUI] > 255)
                        _sequenceNumbers[usbDevice.EUI] = 0;
                }
            }
            else
                message.SequenceNumber = 0;

            message.MessageType = 0;
            BTLog.Info(byteCommandsToString(message.GetBytes()), "message Sent from");
            message.Send();
        }

        /// <summary>
        /// Builds the frame on a copy of input, so the caller's list and the history entry stay
        /// unchanged.
        /// </summary>
        private void SendMessageToSpirocom(List<byte> input)
        {
            var message = new List<byte>(input);
            if (chkSendSequence.Checked)
            {
                if (!_sequenceNumbers.ContainsKey(SelectedSpiroDevice.EUI))
                    _sequenceNumbers.Add(SelectedSpiroDevice.EUI, 65530);
                var lowerByte = (byte)(_sequenceNumbers[SelectedSpiroDevice.EUI]);
                var higherByte = (byte)(_sequenceNumbers[SelectedSpiroDevice.EUI] >> 8);
                // The low byte is inserted first and the high byte then goes in front of it, so
                // the number goes out high byte first: 65530 (0xFFFA) becomes FF FA before the
                // command bytes.
                message.Insert(0, lowerByte);
                message.Insert(0, higherByte);
                if (chkIncSequence.Checked)
                {
                    _sequenceNumbers[SelectedSpiroDevice.EUI]++;
                    if (_sequenceNumbers[SelectedSpiroDevice.EUI] > UInt16.MaxValue)
                        _sequenceNumbers[SelectedSpiroDevice.EUI] = 0;
                }
            }
            if (chkSendSerial.Checked)
            {
                // Inserted after the sequence bytes, so the final order is EUI bytes, sequence
                // high byte, sequence low byte, then the input.
                message.InsertRange(0, SelectedSpiroDevice.EUI.ToArray());
            }
            BTLog.Info(byteCommandsToString(message), "message Sent from");
            SelectedSpiroDevice.Dongle.SendRawMessage(message.ToArray());
        }

        /// <summary>
        /// BitConverter formats bytes as uppercase hex pairs joined by dashes, such as "01-0A-FF",
        /// which RetreiveByteCommands can read back.
        /// </summary>
        private string byteCommandsToString(List<byte> commands)
        {
            return "" + BitConverter.ToString(commands.ToArray());
        }
        /// <summary>
        /// Appends "-(Payload)" to flag commands that need extra bytes before they can be sent.
        /// </summary>
        private string byteCommandsToString(ConsoleMessage message)
        {
            var ret = "";
            ret += BitConverter.ToString(message.Command.ToArray());
            if(message.NeedsPayload)
                ret += "-(Payload)";
            return ret;
        }

        /// <summary>
        /// Tokens are split on space, comma or dash, lowercased and stripped of a leading "0x".
        /// Only tokens that Utility.isValueValideHexNuber accepts and that have one or two
        /// characters become bytes; anything else is skipped silently. For example, "0x1A,b 3f-123"
        /// gives 1A, 0B and 3F, and "123" is dropped as too long.
        /// </summary>
        private List<byte> RetreiveByteCommands(string inputStr)
        {
            var byteCommands = new List<byte>();

            var inputByteCommands = inputStr.Split(' ', ',', '-');

            foreach (var s in inputByteCommands)
            {
                var inputByteCommand = s;
                inputByteCommand = inputByteCommand.ToLower();

                if (inputByteCommand.IndexOf("0x") == 0)
                    inputByteCommand = inputByteCommand.Substring(2);

                if (Utility.isValueValideHexNuber(inputByteCommand))
                {
                    byte valByte = 0;

                    // Empty tokens from adjacent separators fail the length test and add nothing.
                    if ((inputByteCommand.Length <= 2) && (inputByteCommand.Length != 0))
                    {
                        if (inputByteCommand.Length == 1)
                            valByte += Utility.HexCharToByte(inputByteCommand[0]);
                        else
                        {
                            // Two digits are combined as low nibble plus high nibble times 16. For
                            // "3f" that is 15 + 3*16 = 63, which is 0x3F.
                            valByte += Utility.HexCharToByte(inputByteCommand[1]);
                            valByte += (byte)(Utility.HexCharToByte(inputByteCommand[0]) * 16);
                        }
                        byteCommands.Add(valByte);
                    }
                }
            }

            return byteCommands;
        }

        /// <summary>
        /// Names come out in the dictionary's enumeration order.
        /// </summary>
        private List<string> GenerateStringList()
        {
            var ret = new List<string>();

            foreach (var cmd in _commands)
            {
                ret.Add(cmd.Key);
            }

            return ret;
        }

        /// <summary>
        /// Sends only commands that need no payload; a command that needs one returns false and is
        /// left for the user to complete in the prompt. Exceptions are shown in a message box
        /// instead of propagating.
        /// </summary>
        private bool SendPreDefinedCommand(string command)
        {
            var ret = false;
            if (string.IsNullOrEmpty(command))
                return false;
            try
            {
                if ((_commands.ContainsKey(command)) && (!_commands[command].NeedsPayload))
                {
                    if (SendMessageToDevice(_commands[command].Command))
                    {
                        ret = true;
                        txtCommands.Clear();
                    }
                }
            }
            catch (Exception ex)
            {
                LordaDexMessageBox.Show(ex.ToString(), false);
            }
            return ret;
        }

        /// <summary>
        /// Returns null when the name is not in the current table.
        /// </summary>
        private string PrintPreDefinedCommandToCommandPromt(string selectedCommand)
        {
            string commands = null;
            if (_commands.ContainsKey(selectedCommand))
            {
                commands = byteCommandsToString(_commands[selectedCommand]);
            }
            return commands;
        }

        private void HandleSendPreDefinedCommand()
        {
            if (SendPreDefinedCommand(cmdListBox.Text))
            {
                txtCommands.Clear();
            }
        }

        private void HandleSendCommandLineCommand()
        {
            if (SendMessageToDevice(RetreiveByteCommands(txtCommands.Text)))
            {
                txtCommands.Clear();
            }
        }

        /// <summary>
        /// Fills the prompt with the command's hex so the user can add a payload and send it by
        /// hand. The cursor is placed after the text for typing.
        /// </summary>
        private void HandleCommandBoxClicks()
        {
            txtCommands.Text = PrintPreDefinedCommandToCommandPromt(cmdListBox.Text);

            txtCommands.Focus();
            //Place cursor at end of string 
            txtCommands.SelectionStart = txtCommands.Text.Length;
        }

        private void btnSendPreDefCmd_Click(object sender, EventArgs e)
        {
            HandleSendPreDefinedCommand();
        }

        private void btnSend_Click(object sender, EventArgs e)
        {
            HandleSendCommandLineCommand();
        }

        private void btnClear_Click(object sender, EventArgs e)
        {
            txtOutput.Clear();
            txtCommands.Clear();
        }

        private void cmdListBox_MouseClick(object sender, MouseEventArgs e)
        {
            HandleCommandBoxClicks();
        }

        private void cmdListBox_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            HandleCommandBoxClicks();
        }

        /// <summary>
        /// Down and Up walk the history and wrap at both ends. For example, with 3 entries and the
        /// index at 2, Down goes to 0. Escape empties the prompt.
        /// </summary>
        private void txtCommand_keyRelease(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Down)
            {
                if (_oldCommands.Count == 0)
                    return;
                _upKeyIndex++;
                if (_upKeyIndex >= _oldCommands.Count)
                    _upKeyIndex = 0;
                txtCommands.Text = byteCommandsToString(_oldCommands[_upKeyIndex]);
            }
            else if (e.KeyCode == Keys.Up)
            {
                if (_oldCommands.Count == 0)
                    return;
                _upKeyIndex--;
                if (_upKeyIndex < 0)
                    _upKeyIndex = _oldCommands.Count - 1;
                txtCommands.Text = byteCommandsToString(_oldCommands[_upKeyIndex]);
            }
            else if (e.KeyCode == Keys.Enter)
            {
                HandleSendCommandLineCommand();
                e.Handled = true;
                e.SuppressKeyPress = true; //Stops the 'Beep'
            }
            else if (e.KeyCode == Keys.Escape)
            {
                txtCommands.Clear();
            }
        }
    }
}
