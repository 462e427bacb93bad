/*
 * Declares handler signatures for sent message bytes and received data, and numbers the
 * service-mode and file-upload steps from 0 to 5.
 */
namespace CytaDor.Communication.LordaDexSerialPort
{
    public delegate void MiwiMessageSentEventHandler(object sender, byte[] messageSent);

    public delegate void RxMsgEventHandler(object sender);

    public enum NLightMockStatus
    {
        ServiceMode = 0,
        UploadFileInfo = 1,
        UploadFileData = 2,
        UploadFileEnd = 3,
        UploadFileVerifying = 4,
        UploadFileVerifyDone = 5
    }
}
