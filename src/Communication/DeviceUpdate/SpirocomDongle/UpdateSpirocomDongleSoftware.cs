/*
 * Flashes a SpirocomDongle from an Intel HEX file over a serial port, line by line, and shows
 * progress and status on an options form through Invoker.Gui. A caller first passes the file to
 * ValidateFirmware, which keeps the path in shared static state. The caller then calls
 * ExecuteBootloader, which sends each data record, waits for a one-character acknowledgement and
 * ends with the end-of-file record. CancelUpdate can be called from another thread; it only sets a
 * flag that the sending loop reads. All state is static and shared by every caller. The path is
 * cleared after each attempt, so validation must be repeated before the next run.
 */
using System;
using System.IO;
using System.Threading;
using CytaDor;
using CytaDor.Devices;
using System.Globalization;
using CytaDor.Utilities;
using NLog;

namespace CytaDor.Communication.DeviceUpdate.SpirocomDongle
{
    public static class UpdateSpirocomDongleSoftware
    {
        /// <summary>
        /// Set by ValidateFirmware and read by FirmwareIsValid and ExecuteBootloader. It is reset
        /// to null on a failed validation and after each flashing attempt.
        /// </summary>
        private static string _firmwareFilePath;
        private static Logger _logger = LogManager.GetCurrentClassLogger();
        private static Forms.OptionsFormInteraction _optionsFormInteraction;
        private static Forms.OptionsFormTabs.SpirocomTabs.SpirocomDongleUpdate _optionForm;
        /// <summary>
        /// Guards every write of _updateCancel; CancelUpdate also reads _isUpdating under it.
        /// </summary>
        private static object _locker = new object();
        private static bool _updateCancel = false;
        private static bool _isUpdating = false;
        
        public static Forms.OptionsFormInteraction OptionsFormInteraction 
        {
            set { _optionsFormInteraction = value; }
        }

        public static Forms.OptionsFormTabs.SpirocomTabs.SpirocomDongleUpdate OptionsForm
        {
            set {_optionForm = value;}
        }

        public static bool IsUpdating
        {
            get { return _isUpdating; }
        }

        /// <summary>
        /// Keeps the path only when it names an existing .hex file; otherwise clears it and returns
        /// false. For example, "fw.bin" or a missing file gives false.
        /// </summary>
        public static bool  ValidateFirmware(string filepath)
        {
            _firmwareFilePath = filepath;

            if (FirmwareIsValid())
            {
                return true;
            }
            else
            {
                _firmwareFilePath = null;
                return false;
            }
        }

        /// <summary>
        /// Executes the update routine of the SpirocomDongle.
        /// The _optionsFormInteraction is manipulated here.
        /// This might hit nullReference pointers.
        /// </summary>
        /// <param name="spirocomDongle"> The Device to update</param>
        /// <param name="portName">the Serial port location of the Dongle </param>
        /// <returns></returns>
        public static Boolean ExecuteBootloader(Devices.SpirocomDongle spirocomDongle, string portName)
        {
            // Set first, so a CancelUpdate that arrives during the run is accepted.
            _isUpdating = true;
            Boolean Updatesucces = false;
            lock (_locker)
            {
                // Clears any cancel request left over from before this run.
                _updateCancel = false;
            }

            if (FirmwareIsValid())
            {
                RJCP.IO.Ports.SerialPortStream SpirocomDonglePort = new RJCP.IO.Ports.SerialPortStream();
                try
                {
                    //Init port setttings
                    SpirocomDonglePort.BaudRate = 115200;
                    SpirocomDonglePort.DataBits = 8;
                    // The 300 ms timeouts limit how long sending one line or reading its
                    // acknowledgement can block.
                    SpirocomDonglePort.WriteTimeout = 300;
                    SpirocomDonglePort.ReadTimeout = 300;
                    SpirocomDonglePort.RtsEnable = false;
                    SpirocomDonglePort.DtrEnable = false;

                    // Open Port
                    if(SpirocomDonglePort.IsOpen == true)
                        SpirocomDonglePort.Close();
                    SpirocomDonglePort.PortName = portName;
                    SpirocomDonglePort.OpenDirect();

                    // Read firmware and update the device line by line
                    string[] fileLines = File.ReadAllLines(@_firmwareFilePath);
                    // Set when the dongle rejects a line, so the end-of-file record is not sent
                    // and the run counts as failed.
                    bool lineRejected = false;

                    Invoker.Gui(_optionForm, delegate()
                    {
                        _optionsFormInteraction?.SetStatusText(OptionManager.GetOptionFormString("SpirocomDongleUpdatingFirmware"));
                        _optionsFormInteraction?.SetProgressBarStartValues(fileLines.Length);
                    });

                    // A cancel requested before the loop starts skips sending entirely.
                    if (!_updateCancel)
                    {
                        for (int lineIndex = 0; lineIndex < fileLines.Length; lineIndex++)
                        {
                            // Characters 7 and 8 of an Intel HEX record hold the record type, and
                            // only type 00 (data) lines are sent. For example, ":10010000..."
                            // yields "00" and is sent, while ":00000001FF" yields "01" and is
                            // skipped. A line shorter than nine characters makes Substring throw,
                            // and the general catch below turns that into a failed status.
                            string line = fileLines[lineIndex];

                            //0 = data type 0x00 is normal data
                            if (int.Parse(line.Substring(7, 2), NumberStyles.HexNumber) == 0)
                            {
                                // Once a cancel is requested, the loop still sends the remaining
                                // data lines and only the status text changes. The cancel takes
                                // effect after the loop, which skips the end record and reports
                                // failure.
                                if (!_updateCancel)
                                { 
                                    Invoker.Gui(_optionForm, delegate()
                                    {
                                        _optionsFormInteraction?.SetStatusText(OptionManager.GetOptionFormString("SpirocomDongleUpdatingFirmware"));   
                                    });
                                }
                                else
                                {
                                    Invoker.Gui(_optionForm, delegate()
                                    {
                                        _optionsFormInteraction?.SetStatusText(OptionManager.GetOptionFormString("UpdateCanceling"));
                                    });
                                }

                                // Called directly rather than through Invoker.Gui like the status
                                // updates, and skipped when no interaction was set.
                                _optionsFormInteraction?.UpdateProgressbar(lineIndex);
                
                                SpirocomDonglePort.WriteLine(line);

                                var reply = SpirocomDonglePort.ReadChar(); //Data reply 0x30 = '0', 0x31 = '1'
                                // Any reply other than '0' stops sending at this line and marks
                                // the run failed.
                                if (reply != '0')
                                {
                                    Invoker.Gui(_optionForm, delegate()
                                    {
                                        _optionsFormInteraction?.SetStatusFailed(OptionManager.GetOptionFormString("SpirocomDongleUpdateFirmwareFailed"));
                                    });
                                    lineRejected = true;
                                    break;
                                }
                            }
                        }
                    }

                    if (!_updateCancel && !lineRejected)
                    {
                        // Sends the Intel HEX end-of-file record, which goes out only after every
                        // data line was accepted and no cancel was requested.
                        SpirocomDonglePort.WriteLine(":00000001FF\n");
                        Invoker.Gui(_optionForm, delegate()
                        {
                            _optionsFormInteraction?.SetStatusSuccess(OptionManager.GetOptionFormString("SpirocomDongleUpdateFirmwareSuccess"));
                        });

                        Updatesucces = true;

                    }
                    else
                    {
                        Invoker.Gui(_optionForm, delegate()
                        {
                            _optionsFormInteraction?.SetStatusFailed(OptionManager.GetOptionFormString("SpirocomDongleUpdateFirmwareFailed"));
                        });
                    }
                }
                catch (IOException e)
                {
                    // Both handlers log the error and show the same failed status. An exception
                    // skips the end record, so Updatesucces stays false.
                    _logger.Error(e.Message + " " + e.StackTrace);
                    Invoker.Gui(_optionForm, delegate()
                    {
                        _optionsFormInteraction?.SetStatusFailed(OptionManager.GetOptionFormString("SpirocomDongleUpdateFirmwareFailed"));
                    });
                }
                catch (Exception e)
                {
                    _logger.Error(e.Message + " " + e.StackTrace);
                    Invoker.Gui(_optionForm, delegate()
                    {
                        _optionsFormInteraction?.SetStatusFailed(OptionManager.GetOptionFormString("SpirocomDongleUpdateFirmwareFailed"));
                    });
                }

                try // Close port avoid restart enumarate not find 
                {
                    // Runs whether or not sending succeeded. Clearing the path means the next run
                    // needs a fresh ValidateFirmware.
                    Thread.Sleep(500);
                    _firmwareFilePath = null;
                    SpirocomDonglePort.Close();
                    SpirocomDonglePort.Dispose();
                }
                catch (Exception e)
                {
                    // Errors while closing are only logged at debug level and do not change the
                    // result.
                    _logger.Debug("Error on Execute SpirocomDongle Bootloader closing port: " + e.Message);
                }
            }
            else
            {
                // With an invalid file nothing is sent, but the state reset and the BootLoaderMode
                // change below still run.
                LordaDexMessageBox.Show(OptionManager.GetOptionFormString("SpirocomDongleUpdateFirmwareNotValid"), false);
                _logger.Error("Firmware is not valid");
            }

            lock (_locker)
            {
                // Reset here so a late cancel request does not carry into the next run.
                _updateCancel = false;
            }

            _isUpdating = false;
            // Reached after success, failure, cancel and an invalid file alike, so the dongle is
            // taken out of bootloader mode in each of these cases.
            spirocomDongle.BootLoaderMode = false; // restart SpirocomDongle
            return Updatesucces;
        }

        /// <summary>
        /// Has an effect only while ExecuteBootloader is running; a request made before or after a
        /// run is ignored.
        /// </summary>
        public static void CancelUpdate()
        {
            lock (_locker)
            {
                if (_isUpdating)            
                    _updateCancel = true;                               
            }
        }

        static private Boolean FirmwareIsValid()
        {
            Boolean returnvalue = false;

            // Null or empty paths fail before File.Exists is called. The extension comparison is
            // case-sensitive, so "fw.HEX" is rejected.
            if (!string.IsNullOrEmpty(_firmwareFilePath) && System.IO.File.Exists(_firmwareFilePath) && System.IO.Path.GetExtension(_firmwareFilePath) == ".hex")
            {
                return true;
            }
            return returnvalue;
        }
    }
}
