/*
 * Declares the event signatures that pass on received data: a parsed message, a Norbelor message,
 * a radio message as an object or as raw bytes, and a dongle's software version string.
 */
using System.Collections.Generic;
using CytaDor.Devices;
using CytaDor.Communication.LordaDexSerialPort;

namespace CytaDor.Communication.Messages
{
    public delegate void MessageReceivedEvent(object sender, Message message);

    public delegate void NorbelorMessageEvent(object sender, NorbelorMessage message);

    public delegate void RadioRxMessageEvent(object sender, RadioRxMessage message);

    public delegate void RadioRxMessageEvent2(object sender, List<byte> message);

    public delegate void UsbDongleDetect(object sender, string dongleSwVersion);
}
