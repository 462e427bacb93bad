/*
 * Simulates an NLight device behind a serial port. Each Write is parsed as a NorbelorMessage and
 * answered in memory. The reply bytes go into the inherited buffer and BytesToRead before
 * port_DataReceived is raised, so the normal read path picks them up. Service-mode requests either
 * read or replace stored device attributes, or drive a file upload sequence guarded by mockStatus:
 * CanMockReceiveUploadFileCommand pairs each status with a validator listing the commands allowed
 * next, and the handled command then moves the status forward. Verification finishes only when a
 * ten-second timer fires, and a rejected upload command or a non-service-mode request drops the
 * mock back to ServiceMode.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Timers;

using CytaDor.Communication.Messages;
using CytaDor.Communication.Protocols;
using CytaDor.Devices;
using CytaDor.Utilities.Communication;

namespace CytaDor.Communication.LordaDexSerialPort
{
    /// <summary>
    /// Stands in for a real NLight port by answering writes in-process; it inherits the receive
    /// buffer, BytesToRead, the logger and port_DataReceived from LordaDexMockSerialPort.
    /// </summary>
    public class NLightMockSerialPort : LordaDexMockSerialPort
    {
        /// <summary>
        /// System.Timers.Timer takes its interval in milliseconds, so verification takes 10 seconds
        /// from the verify-start command.
        /// </summary>
        private const double UPLOAD_VERIFY_TIMER_INTERVAL = 10000;

        /// <summary>
        /// Only reported through attribute 0x05; 512 is 0x0200, so a little-endian encoding sends
        /// 0x00 before 0x02.
        /// </summary>
        private ushort maximumMessageSize = 512;
        private string deviceName = " ";
        /// <summary>
        /// Byte 0 is replaced at construction. A set command replaces the whole array with the
        /// received payload, so later reads return whatever length was last written.
        /// </summary>
        private byte[] serialNumber = new byte[] { 0x00, 0x0A, 0x00, 0x00 };
        private byte[] softwareVersion = new byte[] { 0x00, 0x00, 0x01 };
        private byte hardwareType = 0X0B;
        private byte[] hardwareRevision = new byte[] { 0x01, 0x00, 0x01 };
        /// <summary>
        /// The upload fields below are filled by the 0x04 0x02 subcommands.
        /// InitializeUploadFileInfo puts them back to these starting values at each new upload.
        /// </summary>
        private byte uploadFileType = 0xFF;
        private ushort uploadNumberOfPackages;
        private uint uploadFileSize = 0xFFFFFFFF;
        private uint uploadCrc32;
        private byte[] uploadSrecSwVersion;
        private byte uploadSrecHwType = 0xFF;
        private byte[] uploadSrecHwVersion;
        /// <summary>
        /// Current step of the upload sequence. Any 0x00 group command also forces it back to
        /// ServiceMode, so reading device info aborts an upload in progress.
        /// </summary>
        private NLightMockStatus mockStatus;
        /// <summary>
        /// Exists only between the verify-start command and the timer firing; the elapsed handler
        /// sets it back to null.
        /// </summary>
        private System.Timers.Timer uploadVerifyTimer;

        public NLightMockSerialPort()
        {
            var rnd = new Random();
            // Random.Next(0xFF) returns 0 through 254, so the first serial byte differs per
            // instance but is never 0xFF.
            serialNumber[0] = (byte)rnd.Next(0xFF);
            mockStatus = NLightMockStatus.ServiceMode;
        }

        /// <summary>
        /// index and length are not used: the whole data array is parsed as one message.
        /// </summary>
        public override void Write(byte[] data, int index, int length)
        {
            NorbelorMessage message = new NorbelorMessage(null);
            message.CreateMessageFromList(data.ToList());

            // Writes that parse to an empty command produce no reply and raise no data event.
            if (message.CommandSizeInt > 0)
            {
                NorbelorMessage response = new NorbelorMessage(null);

                // The response echoes the request's sequence number and command bytes, so the
                // reader can match it to the request.
                if (message.MessageType == NorbelorProtocol.MessageTypes.SERVICE_MODE_REQUEST)
                {
                    response.MessageType = NorbelorProtocol.MessageTypes.SERVICE_MODE_RESPONSE;
                    response.SequenceNumber = message.SequenceNumber;
                    response.SetCommand(message.Command);

                    // Command[0] selects a group: 0x00 device attributes, 0x04 file upload, 0x06
                    // two echo-only commands. The attribute branches read Command[1] and
                    // Command[2], so they need at least three command bytes.
                    switch (message.Command[0])
                    {
                        case 0x00:
                            mockStatus = NLightMockStatus.ServiceMode;
                            // For each attribute, Command[2] 0x00 stores the request payload and
                            // 0x01 copies the stored value into the reply payload. Any other value
                            // still gets an empty-payload acknowledgement.
                            switch (message.Command[1])
                            {
                                case 0x00:
                                    if (message.Command[2] == 0x00)
                                    {
                                        serialNumber = message.Payload.ToArray();
                                    }
                                    if (message.Command[2] == 0x01)
                                    {
                                        response.SetPayload(serialNumber.ToList());
                                    }
                                    // buffer and BytesToRead are the base class's receive side.
                                    // Each answering branch sets both so the read after
                                    // port_DataReceived sees this reply.
                                    buffer = response.GetBytes().ToArray();
                                    BytesToRead = buffer.Length;
                                    break;
                                case 0x01:
                                    if (message.Command[2] == 0x01)
                                    {
                                        response.SetPayload(softwareVersion.ToList());
                                    }
                                    buffer = response.GetBytes().ToArray();
                                    BytesToRead = buffer.Length;
                                    break;
                                case 0x02:
                                    if (message.Command[2] == 0x00)
                                    {
                                        hardwareRevision = message.Payload.ToArray();
                                    }
                                    if (message.Command[2] == 0x01)
                                    {
                                        response.SetPayload(hardwareRevision.ToList());
                                    }
                                    buffer = response.GetBytes().ToArray();
                                    BytesToRead = buffer.Length;
                                    break;
                                case 0x04:
                                    if (message.Command[2] == 0x00)
                                    {
                                        // The name round-trips as ASCII. Non-ASCII payload bytes
                                        // decode to '?' and are stored that way.
                                        deviceName = Encoding.ASCII.GetString(message.Payload.ToArray());
                                    }
                                    if (message.Command[2] == 0x01)
                                    {
                                        response.SetPayload(Encoding.ASCII.GetBytes(deviceName).ToList());
                                    }
                                    buffer = response.GetBytes().ToArray();
                                    BytesToRead = buffer.Length;
                                    break;
                                case 0x03:
                                    if (message.Command[2] == 0x00)
                                    {
                                        // Only the first payload byte is kept; extra bytes are
                                        // ignored.
                                        hardwareType = message.Payload[0];
                                    }
                                    if (message.Command[2] == 0x01)
                                    {
                                        response.SetPayload(hardwareType);
                                    }
                                    buffer = response.GetBytes().ToArray();
                                    BytesToRead = buffer.Length;
                                    break;
                                case 0x05:
                                    if (message.Command[2] == 0x01)
                                    {
                                        response.SetPayload(NorbelorBitConverter.GetBytesLittleEndian(maximumMessageSize));
                                    }
                                    buffer = response.GetBytes().ToArray();
                                    BytesToRead = buffer.Length;
                                    break;
                                default:
                                    // An unknown attribute under group 0x00 is answered with the
                                    // UNKNOWN_COMMAND type instead of a service-mode response.
                                    response.MessageType = NorbelorProtocol.MessageTypes.UNKNOWN_COMMAND;
                                    response.SequenceNumber = message.SequenceNumber;
                                    response.SetCommand(message.Command);
                                    buffer = response.GetBytes().ToArray();
                                    BytesToRead = buffer.Length;
                                    break;
                            }
                            break;
                        case 0x04:
                            // The command must be one of the commands allowed for the current
                            // mockStatus. Otherwise the else branch rejects it and resets the
                            // sequence.
                            if (CanMockReceiveUploadFileCommand(message.Command))
                            {
                                switch (message.Command[1])
                                {
                                    case 0x01:
                                        // Clears what a previous upload left behind before new
                                        // file info arrives.
                                        InitializeUploadFileInfo();
                                        mockStatus = NLightMockStatus.UploadFileInfo;
                                        buffer = response.GetBytes().ToArray();
                                        BytesToRead = buffer.Length;
                                        break;
                                    case 0x03:
                                        mockStatus = NLightMockStatus.UploadFileData;
                                        buffer = response.GetBytes().ToArray();
                                        BytesToRead = buffer.Length;
                                        break;
                                    case 0x05:
                                        // Only the packet id in the first two payload bytes is
                                        // read and echoed back; the data itself is not kept. The
                                        // payload must hold at least two bytes.
                                        ushort requestedPacketId = NorbelorBitConverter.ToUInt16(message.Payload.GetRange(0, 2).ToArray());
                                        response.SetPayload(NorbelorBitConverter.GetBytesLittleEndian(requestedPacketId));
                                        buffer = response.GetBytes().ToArray();
                                        BytesToRead = buffer.Length;
                                        break;
                                    case 0x04:
                                        mockStatus = NLightMockStatus.UploadFileEnd;
                                        buffer = response.GetBytes().ToArray();
                                        BytesToRead = buffer.Length;
                                        break;
                                    case 0x02:
                                        switch (message.Command[2])
                                        {
                                            case 0x01:
                                                // Only file type 0x01 is accepted. Any other value
                                                // gets an ERROR-type reply, but mockStatus stays
                                                // UploadFileInfo, so the host can resend.
                                                if (message.Payload[0] == 0x01)
                                                {
                                                    uploadFileType = message.Payload[0];
                                                }
                                                else
                                                {
                                                    logger.Error("Unexpected upload file type");
                                                    response.MessageType = NorbelorProtocol.MessageTypes.ERROR;
                                                }
                                                buffer = response.GetBytes().ToArray();
                                                BytesToRead = buffer.Length;
                                                break;
                                            case 0x02:
                                                // The whole payload is handed to the converter, so
                                                // it is expected to carry exactly the four size
                                                // bytes.
                                                uploadFileSize = NorbelorBitConverter.ToUInt32(message.Payload.ToArray());
                                                buffer = response.GetBytes().ToArray();
                                                BytesToRead = buffer.Length;
                                                break;
                                            case 0x03:
                                                uploadNumberOfPackages = NorbelorBitConverter.ToUInt16(message.Payload.ToArray());
                                                buffer = response.GetBytes().ToArray();
                                                BytesToRead = buffer.Length;
                                                break;
                                            case 0x04:
                                                uploadCrc32 = NorbelorBitConverter.ToUInt32(message.Payload.ToArray());
                                                buffer = response.GetBytes().ToArray();
                                                BytesToRead = buffer.Length;
                                                break;
                                            // The version payloads are copied only when present,
                                            // so a missing payload keeps the previous value, which
                                            // is null after InitializeUploadFileInfo.
                                            case 0x20:
                                                if (message.Payload != null)
                                                {
                                                    uploadSrecSwVersion = message.Payload.ToArray();                                                    
                                                }
                                                buffer = response.GetBytes().ToArray();
                                                BytesToRead = buffer.Length;
                                                break;
                                            case 0x21:
                                                uploadSrecHwType = message.Payload[0];
                                                buffer = response.GetBytes().ToArray();
                                                BytesToRead = buffer.Length;
                                                break;
                                            case 0x22:
                                                if (message.Payload != null)
                                                {
                                                    uploadSrecHwVersion = message.Payload.ToArray();
                                                }
                                                buffer = response.GetBytes().ToArray();
                                                BytesToRead = buffer.Length;
                                                break;
                                            default:
                                                break;
                                        }
                                        break;
                                    case 0x07:
                                        if (message.Command[2] == 0x01)
                                        {
                                            // Each verify start creates a fresh timer. Its Elapsed
                                            // event is raised on a thread-pool thread, so
                                            // mockStatus changes there, apart from the writing
                                            // thread.
                                            mockStatus = NLightMockStatus.UploadFileVerifying;
                                            uploadVerifyTimer = new System.Timers.Timer(UPLOAD_VERIFY_TIMER_INTERVAL);
                                            uploadVerifyTimer.Elapsed += new ElapsedEventHandler(HandleUploadVerifyTimerElapsed);
                                            uploadVerifyTimer.Start();
                                            buffer = response.GetBytes().ToArray();
                                            BytesToRead = buffer.Length;
                                        }
                                        else if (message.Command[2] == 0x02)
                                        {
                                            // A verify-done query before the timer fires gets
                                            // UPDATE_ERROR. mockStatus stays UploadFileVerifying,
                                            // so the host can keep polling until the status turns
                                            // to UploadFileVerifyDone.
                                            if (mockStatus == NLightMockStatus.UploadFileVerifyDone)
                                            {
                                                mockStatus = NLightMockStatus.ServiceMode;
                                                // A single 0x01 payload byte is the success answer.
                                                // The mock then returns to ServiceMode, ready for
                                                // another upload.
                                                response.SetPayload(0x01);
                                                buffer = response.GetBytes().ToArray();
                                                BytesToRead = buffer.Length;
                                            }
                                            else
                                            {
                                                response.MessageType = NorbelorProtocol.MessageTypes.UPDATE_ERROR;
                                                buffer = response.GetBytes().ToArray();
                                                BytesToRead = buffer.Length;
                                            }
                                        }
                                        else
                                        {
                                            logger.Error("Unexpected upload file verify command");
                                        }
                                        break;
                                    default:
                                        break;
                                }
                            }
                            else
                            {
                                // A command out of sequence ends the upload: status returns to
                                // ServiceMode, so the next upload must begin again with the start
                                // command.
                                logger.Error("Received wrong FileUpload command");
                                mockStatus = NLightMockStatus.ServiceMode;
                                response.MessageType = NorbelorProtocol.MessageTypes.ERROR;
                                buffer = response.GetBytes().ToArray();
                                BytesToRead = buffer.Length;
                            }
                            break;
                        case 0x06:
                            switch (message.Command[1])
                            {
                                case 0x01:
                                case 0x00:
                                    buffer = response.GetBytes().ToArray();
                                    BytesToRead = buffer.Length;
                                    break;
                                default:
                                    break;
                            }
                            break;
                        default:
                            break;
                    }

                }
                else
                {
                    // Any request that is not a service-mode request is answered with ERROR,
                    // echoing its sequence number and command, and also resets the upload
                    // sequence.
                    mockStatus = NLightMockStatus.ServiceMode;
                    response.MessageType = NorbelorProtocol.MessageTypes.ERROR;
                    response.SequenceNumber = message.SequenceNumber;
                    response.SetCommand(message.Command);
                    buffer = response.GetBytes().ToArray();
                    BytesToRead = buffer.Length;
                }

                // Raised synchronously on the writing thread, so listeners read the reply before
                // Write returns.
                port_DataReceived(this, null);
            }
        }

        /// <summary>
        /// Restores the same starting values the field initializers give, so nothing from an
        /// earlier upload leaks into the next one.
        /// </summary>
        private void InitializeUploadFileInfo()
        {
            uploadFileType = 0xFF;
            uploadFileSize = 0xFFFFFFFF;
            uploadNumberOfPackages = 0;
            uploadCrc32 = 0;
            uploadSrecSwVersion = null;
            uploadSrecHwType = 0xFF;
            uploadSrecHwVersion = null;
        }

        /// <summary>
        /// Checks only the validator that belongs to the current mockStatus. For example, in
        /// UploadFileData a file-info command fails even though it would pass in UploadFileInfo.
        /// </summary>
        private bool CanMockReceiveUploadFileCommand(List<byte> uploadFileCommand)
        {
            if ((mockStatus == NLightMockStatus.ServiceMode && IsUploadFileCommandValidForServiceModeStatus(uploadFileCommand)) ||
                (mockStatus == NLightMockStatus.UploadFileInfo && IsUploadFileCommandValidForUploadFileInfoStatus(uploadFileCommand)) ||
                (mockStatus == NLightMockStatus.UploadFileData && IsUploadFileCommandValidForUploadFileDataStatus(uploadFileCommand)) ||
                (mockStatus == NLightMockStatus.UploadFileEnd && IsUploadFileCommandValidForUploadFileEndStatus(uploadFileCommand)) ||
                (mockStatus == NLightMockStatus.UploadFileVerifying && IsUploadFileCommandValidForUploadFileVerifyingStatus(uploadFileCommand)) ||
                (mockStatus == NLightMockStatus.UploadFileVerifyDone && IsUploadFileCommandValidForUploadFileVerifyDoneStatus(uploadFileCommand)))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Reads element 0, so the list must not be empty.
        /// </summary>
        private bool IsAnUploadFileCommand(List<byte> uploadFileCommand)
        {
            return (uploadFileCommand[0] == 0x04);
        }

        /// <summary>
        /// In ServiceMode only an exact match with the UPLOAD_FILE_START command bytes is accepted.
        /// </summary>
        private bool IsUploadFileCommandValidForServiceModeStatus(List<byte> uploadFileCommand)
        {
            return (IsAnUploadFileCommand(uploadFileCommand) &&
                uploadFileCommand.SequenceEqual(NorbelorProtocol.COMMANDS[NorbelorProtocol.NorbelorCommandID.UPLOAD_FILE_START]));    
        }

        /// <summary>
        /// Any command starting 0x04 0x02 passes regardless of its remaining bytes, so file-info
        /// attributes may arrive in any order and more than once. Only the exact
        /// data-transfer-start sequence moves on.
        /// </summary>
        private bool IsUploadFileCommandValidForUploadFileInfoStatus(List<byte> uploadFileCommand)
        {
            return (IsAnUploadFileCommand(uploadFileCommand) &&
                ((uploadFileCommand.Count() > 1 && uploadFileCommand[1] == 0x02) ||
                uploadFileCommand.SequenceEqual(NorbelorProtocol.COMMANDS[NorbelorProtocol.NorbelorCommandID.UPLOAD_FILE_DATA_TRANSFER_START])));
        }

        /// <summary>
        /// Data packages may repeat any number of times until the end command arrives.
        /// </summary>
        private bool IsUploadFileCommandValidForUploadFileDataStatus(List<byte> uploadFileCommand)
        {
            return (IsAnUploadFileCommand(uploadFileCommand) &&
                (uploadFileCommand.SequenceEqual(NorbelorProtocol.COMMANDS[NorbelorProtocol.NorbelorCommandID.UPLOAD_FILE_DATA_PACKAGE]) ||
                uploadFileCommand.SequenceEqual(NorbelorProtocol.COMMANDS[NorbelorProtocol.NorbelorCommandID.UPLOAD_FILE_END])));
        }

        /// <summary>
        /// After the end command only verify start is allowed, so a verification must begin before
        /// anything else.
        /// </summary>
        private bool IsUploadFileCommandValidForUploadFileEndStatus(List<byte> uploadFileCommand)
        {
            return (IsAnUploadFileCommand(uploadFileCommand) &&
                (uploadFileCommand.SequenceEqual(NorbelorProtocol.COMMANDS[NorbelorProtocol.NorbelorCommandID.UPLOAD_FILE_VERIFY_START])));
        }

        /// <summary>
        /// While verifying and after verification completes, only the verify-done command passes. A
        /// second verify start is rejected and resets the sequence.
        /// </summary>
        private bool IsUploadFileCommandValidForUploadFileVerifyingStatus(List<byte> uploadFileCommand)
        {
            return (IsAnUploadFileCommand(uploadFileCommand) &&
                uploadFileCommand.SequenceEqual(NorbelorProtocol.COMMANDS[NorbelorProtocol.NorbelorCommandID.UPLOAD_FILE_VERIFY_DONE]));
        }

        private bool IsUploadFileCommandValidForUploadFileVerifyDoneStatus(List<byte> uploadFileCommand)
        {
            return (IsAnUploadFileCommand(uploadFileCommand) &&
                uploadFileCommand.SequenceEqual(NorbelorProtocol.COMMANDS[NorbelorProtocol.NorbelorCommandID.UPLOAD_FILE_VERIFY_DONE]));
        }

        /// <summary>
        /// Runs once per verification: it marks verification complete, then stops and detaches the
        /// timer. Removing a new delegate with the same target and method unsubscribes the one
        /// added at verify start.
        /// </summary>
        void HandleUploadVerifyTimerElapsed(object sender, ElapsedEventArgs e)
        {
            mockStatus = NLightMockStatus.UploadFileVerifyDone;
            uploadVerifyTimer.Stop();
            uploadVerifyTimer.Elapsed -= new ElapsedEventHandler(HandleUploadVerifyTimerElapsed);
            uploadVerifyTimer = null;
        }
    }
}
