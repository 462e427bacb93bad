/*
 * Declares the callbacks for sending a list of messages, one each for a reply, an unsupported
 * message, success, failure and an aborted thread.
 */
using CytaDor.Communication.LordaDexSerialPort;

namespace CytaDor.Communication.MessageListSender
{
    /// <summary>
    /// Each reply passes on its raw bytes along with a count of messages still to send.
    /// </summary>
    public delegate void OnMessageListSendReply(object sender, byte[] receivedData, int remainingMessagesToSend);

    public delegate void OnMessageListSendNotSupported(object sender, byte[] numberOfNak, int notSupportedString);
    public delegate void OnMessageListSendSuccess(object sender, int remainingMessagesToSend, string sucessString);
    public delegate void OnMessageListSendFail(object sender, int nrOfSentMessages, string failString);

    public delegate void OnThreadAborted(object sender);
}
