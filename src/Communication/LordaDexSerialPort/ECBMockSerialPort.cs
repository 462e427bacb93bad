/*
 * Simulates the remote device end of the serial link. Each outgoing frame handed to Write is
 * parsed into a NorbelorMessage. A request gets a reply that echoes its sequence number and
 * command, with the reply payload read from or stored into the private setting fields; any other
 * message type gets an ErrorMessageNotTranslated reply. The serialized reply goes into the
 * inherited buffer with BytesToRead set to its length, and port_DataReceived then raises
 * DataRecieved on a background thread so the listener fetches the reply through GetData. Settings
 * persist for the life of the instance, so a value stored by one request is returned by a later
 * read.
 */
using CytaDor.Communication.Messages;
using CytaDor.Utilities.Communication;
using System.Linq;
using System.Text;


namespace CytaDor.Communication.LordaDexSerialPort
{
    /// <summary>
    /// Inherits open state, buffer, logging and event raising from the base mock and replaces only
    /// Write, so a frame sent through SendData while the port is open is answered with a simulated
    /// reply instead of being looped back.
    /// </summary>
    internal class ECBMockSerialPort : LordaDexMockSerialPort
    {
        /// <summary>
        /// Simulated device settings, starting at these defaults; a Write request overwrites a
        /// field and a later Read request returns the stored value.
        /// </summary>
        private byte onOffSetting = 0;
        private byte tapStr = 1;
        private byte[] hardwareRevision = { 0, 4, 0 };
        private byte[] softwareVersion = { 1, 10, 0 };
        /// <summary>
        /// Two-byte settings like this one go out little-endian on read: 6700 is 0x1A2C, so the
        /// reply payload is 0x2C, 0x1A.
        /// </summary>
        private ushort cylinderVolume = 6700;
        private ushort safetyMargin = 60;
        private ushort lowCylinder = 240;
        private ushort lowPressure = 65;
        private ushort consumptionLtrMin = 50;
        private ushort tapPressure = 100;
        /// <summary>
        /// Only readable, through DeviceMessageSize; no branch in Write changes it. 64 is sent as
        /// 0x40, 0x00.
        /// </summary>
        private ushort messageSize = 64;
        private byte utc = 245;
        private byte ecoAck = 1;
        private byte rapidDeployment = 1;
        /// <summary>
        /// Kept as text and sent as ASCII, one byte per character, so the default reads back as
        /// four bytes.
        /// </summary>
        private string rapidDeploymentString = "TEST";
        private ushort reEntryLowCylinder = 200;
        private byte alertEnabled = 1;
        private byte fiftyPercWDEcoAck = 2;
        private string deviceName = "defa";
        /// <summary>
        /// A DeviceSerialnumber write replaces the whole array, so its length afterwards is
        /// whatever length the written payload had.
        /// </summary>
        private byte[] serialNumber = { 3, 0, 0, 0 };
        private byte[] hwRevision = { 0, 1, 2, 3, 4, 5 };

        public ECBMockSerialPort() { }

        /// <summary>
        /// Parses the whole data array; index and length are not used. The reply replaces the
        /// inherited buffer, and the base loopback Write is not called.
        /// </summary>
        public override void Write(byte[] data, int index, int length)
        {

            NorbelorMessage message = new NorbelorMessage(null);
            message.CreateMessageFromList(data.ToList());
            // Frames that parse to no command bytes are dropped without a trace: no reply is built
            // and no DataRecieved event is raised.
            if (message.CommandSizeInt > 0)
            {
                // Built fresh for each frame, so no payload from an earlier reply carries over.
                NorbelorMessage reply = new NorbelorMessage(null);

                if (message.MessageType == (byte)NorbelorMessage.MessageTypes.Request)
                {
                    // Success is set up front; only the unknown HUD and device sub-command
                    // branches change it to an error type. Echoing the sequence number and command
                    // lets the caller pair this reply with its request.
                    reply.MessageType = (byte)NorbelorMessage.MessageTypes.SuccessfullReply;
                    reply.SequenceNumber = message.SequenceNumber;
                    reply.SetCommand(message.Command);

                    // Command bytes are read by position: [0] picks the category, [1] the
                    // sub-command and, where used, [2] the read/write flag or a further
                    // sub-command, so a command shorter than a branch expects throws when indexed.
                    switch (message.Command[0])
                    {
                        case (byte)NorbelorMessage.CommandType.CloseDevice:
                            // Only Shutdown and Reset produce an empty acknowledgement; any other
                            // close sub-command leaves buffer and BytesToRead as they were, while
                            // the event at the end of Write still fires.
                            switch (message.Command[1])
                            {
                                case (byte)NorbelorMessage.CloseDevice.Shutdown:
                                case (byte)NorbelorMessage.CloseDevice.Reset:
                                    buffer = reply.GetBytes().ToArray();
                                    BytesToRead = buffer.Length;
                                    break;
                            }
                            break;
                        case (byte)NorbelorMessage.CommandType.System:
                            switch (message.Command[1])
                            {
                                case (byte)NorbelorMessage.SystemCommand.Status:
                                    // Echoes the first two bytes of the request payload; GetRange
                                    // throws if the payload holds fewer than two bytes, and bytes
                                    // beyond the second are not returned.
                                    reply.SetPayload(message.Payload.GetRange(0, 2));
                                    buffer = reply.GetBytes().ToArray();
                                    BytesToRead = buffer.Length;
                                    break;
                                case (byte)NorbelorMessage.SystemCommand.SoftwareVerify:
                                    // Here Command[2] is a further sub-command, not the read/write
                                    // flag.
                                    switch (message.Command[2])
                                    {
                                        case (byte)NorbelorMessage.SoftwareVerify.Verify:
                                            // Verify is answered with the single payload byte
                                            // 0x01, while Erase below is acknowledged with no
                                            // payload.
                                            reply.SetPayload((byte)0x01);
                                            buffer = reply.GetBytes().ToArray();
                                            BytesToRead = buffer.Length;
                                            break;
                                        case (byte)NorbelorMessage.SoftwareVerify.Erase:
                                            buffer = reply.GetBytes().ToArray();
                                            BytesToRead = buffer.Length;
                                            break;
                                        default:
                                            // Nothing is written to buffer in this case, so the
                                            // listener reads whatever an earlier reply left there.
                                            logger.Error("unexpected software verify command");
                                            break;
                                    }
                                    break;
                                default:
                                    // Every other system sub-command gets an empty success reply.
                                    buffer = reply.GetBytes().ToArray();
                                    BytesToRead = buffer.Length;
                                    break;
                            }
                            break;
                        case (byte)NorbelorMessage.CommandType.Hud:
                            switch (message.Command[1])
                            {
                                case (byte)NorbelorMessage.HudCommand.Onoffsetting:
                                    // Single-byte HUD settings share one pattern: a Write stores
                                    // Payload[0] and replies with no payload, a Read replies with
                                    // the stored byte, and any other Command[2] value gets an
                                    // empty success reply without touching the setting. An empty
                                    // payload on Write makes Payload[0] throw.
                                    if (message.Command[2] == (byte)NorbelorMessage.RW.Write)
                                    {
                                        onOffSetting = message.Payload[0];
                                    }
                                    if (message.Command[2] == (byte)NorbelorMessage.RW.Read)
                                    {
                                        reply.SetPayload(onOffSetting);
                                    }
                                    buffer = reply.GetBytes().ToArray();
                                    BytesToRead = buffer.Length;
                                    break;

                                case (byte)NorbelorMessage.HudCommand.TapStr:
                                    if (message.Command[2] == (byte)NorbelorMessage.RW.Write)
                                    {
                                        tapStr = message.Payload[0];
                                    }
                                    if (message.Command[2] == (byte)NorbelorMessage.RW.Read)
                                    {
                                        reply.SetPayload(tapStr);
                                    }
                                    buffer = reply.GetBytes().ToArray();
                                    BytesToRead = buffer.Length;
                                    break;

                                case (byte)NorbelorMessage.HudCommand.CylinderVolume:
                                    // Two-byte settings are decoded from the payload with
                                    // NorbelorBitConverter.ToUInt16 on write and encoded
                                    // little-endian on read, following the same read/write pattern
                                    // as the byte settings.
                                    if (message.Command[2] == (byte)NorbelorMessage.RW.Write)
                                    {
                                        cylinderVolume = NorbelorBitConverter.ToUInt16(message.Payload.ToArray());
                                    }
                                    if (message.Command[2] == (byte)NorbelorMessage.RW.Read)
                                    {
                                        reply.SetPayload(NorbelorBitConverter.GetBytesLittleEndian(cylinderVolume));
                                    }
                                    buffer = reply.GetBytes().ToArray();
                                    BytesToRead = buffer.Length;
                                    break;

                                case (byte)NorbelorMessage.HudCommand.Safetymargin:
                                    // For example, the default 60 reads back as the payload 0x3C,
                                    // 0x00.
                                    if (message.Command[2] == (byte)NorbelorMessage.RW.Write)
                                    {
                                        safetyMargin = NorbelorBitConverter.ToUInt16(message.Payload.ToArray());
                                    }
                                    if (message.Command[2] == (byte)NorbelorMessage.RW.Read)
                                    {
                                        reply.SetPayload(NorbelorBitConverter.GetBytesLittleEndian(safetyMargin));
                                    }
                                    buffer = reply.GetBytes().ToArray();
                                    BytesToRead = buffer.Length;
                                    break;

                                case (byte)NorbelorMessage.HudCommand.LowestAllowedCylinder:
                                    if (message.Command[2] == (byte)NorbelorMessage.RW.Write)
                                    {
                                        lowCylinder = NorbelorBitConverter.ToUInt16(message.Payload.ToArray());
                                    }
                                    if (message.Command[2] == (byte)NorbelorMessage.RW.Read)
                                    {
                                        reply.SetPayload(NorbelorBitConverter.GetBytesLittleEndian(lowCylinder));
                                    }
                                    buffer = reply.GetBytes().ToArray();
                                    BytesToRead = buffer.Length;
                                    break;

                                case (byte)NorbelorMessage.HudCommand.LowestAllowedPressure:
                                    if (message.Command[2] == (byte)NorbelorMessage.RW.Write)
                                    {
                                        lowPressure = NorbelorBitConverter.ToUInt16(message.Payload.ToArray());
                                    }
                                    if (message.Command[2] == (byte)NorbelorMessage.RW.Read)
                                    {
                                        reply.SetPayload(NorbelorBitConverter.GetBytesLittleEndian(lowPressure));
                                    }
                                    buffer = reply.GetBytes().ToArray();
                                    BytesToRead = buffer.Length;
                                    break;

                                case (byte)NorbelorMessage.HudCommand.ConsumptionLtrMin:
                                    if (message.Command[2] == (byte)NorbelorMessage.RW.Write)
                                    {
                                        consumptionLtrMin = NorbelorBitConverter.ToUInt16(message.Payload.ToArray());
                                    }
                                    if (message.Command[2] == (byte)NorbelorMessage.RW.Read)
                                    {
                                        reply.SetPayload(NorbelorBitConverter.GetBytesLittleEndian(consumptionLtrMin));
                                    }
                                    buffer = reply.GetBytes().ToArray();
                                    BytesToRead = buffer.Length;
                                    break;

                                case (byte)NorbelorMessage.HudCommand.TapPressureSensitivity:
                                    if (message.Command[2] == (byte)NorbelorMessage.RW.Write)
                                    {
                                        tapPressure = NorbelorBitConverter.ToUInt16(message.Payload.ToArray());
                                    }
                                    if (message.Command[2] == (byte)NorbelorMessage.RW.Read)
                                    {
                                        reply.SetPayload(NorbelorBitConverter.GetBytesLittleEndian(tapPressure));
                                    }
                                    buffer = reply.GetBytes().ToArray();
                                    BytesToRead = buffer.Length;
                                    break;

                                // Held as a single byte, unlike the two-byte settings around it,
                                // so a Write keeps only Payload[0].
                                case (byte)NorbelorMessage.HudCommand.UTC:
                                    if (message.Command[2] == (byte)NorbelorMessage.RW.Write)
                                    {
                                        utc = message.Payload[0];
                                    }
                                    if (message.Command[2] == (byte)NorbelorMessage.RW.Read)
                                    {
                                        reply.SetPayload(utc);
                                    }
                                    buffer = reply.GetBytes().ToArray();
                                    BytesToRead = buffer.Length;
                                    break;

                                case (byte)NorbelorMessage.HudCommand.EcoAck:
                                    if (message.Command[2] == (byte)NorbelorMessage.RW.Write)
                                    {
                                        ecoAck = message.Payload[0];
                                    }
                                    if (message.Command[2] == (byte)NorbelorMessage.RW.Read)
                                    {
                                        reply.SetPayload(ecoAck);
                                    }
                                    buffer = reply.GetBytes().ToArray();
                                    BytesToRead = buffer.Length;
                                    break;

                                case (byte)NorbelorMessage.HudCommand.RapidDeployment:
                                    if (message.Command[2] == (byte)NorbelorMessage.RW.Write)
                                    {
                                        rapidDeployment = message.Payload[0];
                                    }
                                    if (message.Command[2] == (byte)NorbelorMessage.RW.Read)
                                    {
                                        reply.SetPayload(rapidDeployment);
                                    }
                                    buffer = reply.GetBytes().ToArray();
                                    BytesToRead = buffer.Length;
                                    break;

                                case (byte)NorbelorMessage.HudCommand.RapidDeploymentString:
                                    if (message.Command[2] == (byte)NorbelorMessage.RW.Write)
                                    {
                                        // A null payload clears the string instead of failing;
                                        // reading an empty string then yields an empty payload.
                                        if (message.Payload != null)
                                        {
                                            // ASCII decoding turns any byte above 0x7F into '?',
                                            // so such bytes read back as 0x3F rather than as
                                            // written.
                                            rapidDeploymentString = System.Text.Encoding.ASCII.GetString(message.Payload.ToArray());
                                        }
                                        else
                                        {
                                            rapidDeploymentString = "";
                                        }
                                    }
                                    if (message.Command[2] == (byte)NorbelorMessage.RW.Read)
                                    {
                                        reply.SetPayload(System.Text.Encoding.ASCII.GetBytes(rapidDeploymentString).ToList());
                                    }
                                    buffer = reply.GetBytes().ToArray();
                                    BytesToRead = buffer.Length;
                                    break;

                                case (byte)NorbelorMessage.HudCommand.ReEntryLowCylinder:
                                    if (message.Command[2] == (byte)NorbelorMessage.RW.Write)
                                    {
                                        reEntryLowCylinder = NorbelorBitConverter.ToUInt16(message.Payload.ToArray());
                                    }
                                    if (message.Command[2] == (byte)NorbelorMessage.RW.Read)
                                    {
                                        reply.SetPayload(NorbelorBitConverter.GetBytesLittleEndian(reEntryLowCylinder));
                                    }
                                    buffer = reply.GetBytes().ToArray();
                                    BytesToRead = buffer.Length;
                                    break;

                                case (byte)NorbelorMessage.HudCommand.EnableAlerts:
                                    if (message.Command[2] == (byte)NorbelorMessage.RW.Write)
                                    {
                                        alertEnabled = message.Payload[0];
                                    }
                                    if (message.Command[2] == (byte)NorbelorMessage.RW.Read)
                                    {
                                        reply.SetPayload(alertEnabled);
                                    }
                                    buffer = reply.GetBytes().ToArray();
                                    BytesToRead = buffer.Length;
                                    break;

                                case (byte)NorbelorMessage.HudCommand.FiftyPercEcoAck:
                                    if (message.Command[2] == (byte)NorbelorMessage.RW.Write)
                                    {
                                        fiftyPercWDEcoAck = message.Payload[0];
                                    }
                                    if (message.Command[2] == (byte)NorbelorMessage.RW.Read)
                                    {
                                        reply.SetPayload(fiftyPercWDEcoAck);
                                    }
                                    buffer = reply.GetBytes().ToArray();
                                    BytesToRead = buffer.Length;
                                    break;

                                // Unknown HUD sub-commands are answered with
                                // ErrorDeviceNotSupported, still carrying the request's sequence
                                // number and command.
                                default:
                                    reply.MessageType = (byte)NorbelorMessage.MessageTypes.ErrorDeviceNotSupported;
                                    reply.SequenceNumber = message.SequenceNumber;
                                    reply.SetCommand(message.Command);
                                    buffer = reply.GetBytes().ToArray();
                                    BytesToRead = buffer.Length;
                                    break;
                            }
                            break;
                        // Device commands follow the same read/write pattern as the HUD settings,
                        // except that the software version and message size can only be read.
                        case (byte)NorbelorMessage.CommandType.Device:
                            switch (message.Command[1])
                            {
                                case (byte)NorbelorMessage.DeviceCommand.DeviceSerialnumber:
                                    if (message.Command[2] == (byte)NorbelorMessage.RW.Write)
                                    {
                                        // Any payload length is accepted and becomes the stored
                                        // serial number as it stands.
                                        serialNumber = message.Payload.ToArray();
                                    }
                                    if (message.Command[2] == (byte)NorbelorMessage.RW.Read)
                                    {
                                        reply.SetPayload(serialNumber.ToList());
                                    }
                                    buffer = reply.GetBytes().ToArray();
                                    BytesToRead = buffer.Length;
                                    break;

                                case (byte)NorbelorMessage.DeviceCommand.DeviceSoftwareversion:
                                    // Read-only: a Write request gets an empty success reply and
                                    // softwareVersion stays unchanged.
                                    if (message.Command[2] == (byte)NorbelorMessage.RW.Read)
                                    {
                                        reply.SetPayload(softwareVersion.ToList());
                                    }
                                    buffer = reply.GetBytes().ToArray();
                                    BytesToRead = buffer.Length;
                                    break;
                                case (byte)NorbelorMessage.DeviceCommand.DeviceHWRevision:
                                    if (message.Command[2] == (byte)NorbelorMessage.RW.Write)
                                    {
                                        hardwareRevision = message.Payload.ToArray();
                                    }
                                    if (message.Command[2] == (byte)NorbelorMessage.RW.Read)
                                    {
                                        reply.SetPayload(hardwareRevision.ToList());
                                    }
                                    buffer = reply.GetBytes().ToArray();
                                    BytesToRead = buffer.Length;
                                    break;
                                case (byte)NorbelorMessage.DeviceCommand.DeviceName:
                                    if (message.Command[2] == (byte)NorbelorMessage.RW.Write)
                                    {
                                        // Stored as ASCII text, so the read reply carries one byte
                                        // per character of the stored name.
                                        deviceName = System.Text.Encoding.ASCII.GetString(message.Payload.ToArray());
                                    }
                                    if (message.Command[2] == (byte)NorbelorMessage.RW.Read)
                                    {
                                        reply.SetPayload(System.Text.Encoding.ASCII.GetBytes(deviceName).ToList());
                                    }
                                    buffer = reply.GetBytes().ToArray();
                                    BytesToRead = buffer.Length;
                                    break;
                                case (byte)NorbelorMessage.DeviceCommand.DeviceMessageSize:
                                    // Read-only like the software version; the default 64 goes out
                                    // as 0x40, 0x00.
                                    if (message.Command[2] == (byte)NorbelorMessage.RW.Read)
                                    {
                                        reply.SetPayload(NorbelorBitConverter.GetBytesLittleEndian(messageSize));
                                    }
                                    buffer = reply.GetBytes().ToArray();
                                    BytesToRead = buffer.Length;
                                    break;

                                default:
                                    // Unknown device sub-commands get ErrorDeviceNotSupported with
                                    // the original sequence number and command.
                                    reply.MessageType = (byte)NorbelorMessage.MessageTypes.ErrorDeviceNotSupported;
                                    reply.SequenceNumber = message.SequenceNumber;
                                    reply.SetCommand(message.Command);
                                    buffer = reply.GetBytes().ToArray();
                                    BytesToRead = buffer.Length;
                                    break;
                            }
                            break;
                        default:
                            // An unknown command category builds no reply, so buffer keeps its
                            // previous content while the event below is still raised.
                            break;
                    }
                }
                else
                {
                    // Any message that is not a request is answered with
                    // ErrorMessageNotTranslated, echoing its sequence number and command.
                    reply.MessageType = (byte)NorbelorMessage.MessageTypes.ErrorMessageNotTranslated;
                    reply.SequenceNumber = message.SequenceNumber;
                    reply.SetCommand(message.Command);
                    buffer = reply.GetBytes().ToArray();
                    BytesToRead = buffer.Length;
                }

                // Raises DataRecieved on a new background thread, so Write returns before the
                // listener runs; the listener then reads the reply through GetData. Reached for
                // every frame that has command bytes, whether or not a new reply was placed in
                // buffer.
                port_DataReceived(this, null);
            }
        }
    }
}
