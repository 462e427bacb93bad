/*
 * Declares the callback signature raised with a SpirocomDongle and the NorbelorMessage it
 * concerns.
 */
using CytaDor.Communication;
using CytaDor.Communication.LordaDexSerialPort;
using CytaDor.Communication.Messages;
using CytaDor.Communication.Protocols;
using CytaDor.Devices.DeviceProperties;
using CytaDor.Utilities;

namespace CytaDor.Devices
{
    public delegate void SpiroDongleEvent(SpirocomDongle dongle, NorbelorMessage message);


}
