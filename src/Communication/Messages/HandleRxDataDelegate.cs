/*
 * Declares the callback that receives one radio message for handling.
 */
namespace CytaDor.Communication.Messages
{
    public delegate void HandleRxDataDelegate(RadioRxMessage rxMessage);
}
