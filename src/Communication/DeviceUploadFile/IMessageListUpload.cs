/*
 * Callback signatures for upload success, upload failure and progress by remaining message count.
 */
namespace CytaDor.Communication.DeviceUploadFile
{
    public delegate void OnUploadSucces(object sender, string successString);
    public delegate void OnUploadFailure(object sender, string failString);
    public delegate void OnUploadReply(object sender, int remainingMessagesToSend);    
}
