/*
 * Declares the callback that carries one translation and its identifier for a unit.
 */
using CytaDor.Devices;

namespace CytaDor.Language.BacLanguage
{
    public delegate void BacLanguageTransmissionEventHandler(IMiwiUnit miWiDevice, ushort identifier, string translation);

}
