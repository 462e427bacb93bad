/*
 * Callback signatures for a dongle's software-version and EUI query results, with the received
 * bytes.
 */
using System.Collections.Generic;

namespace CytaDor.Communication.LordaDexSerialPort
{
    public delegate void DongleHasSwVersionEventHandler(bool success, List<byte> RxBuffer);
    public delegate void DongleHasEUIEventHandler(bool donglehasEUI, List<byte> RxBuffer);
}
