namespace CytaDor.Communication.Protocols
{
    /// <summary>
    /// File type values sent with UPLOAD_FILE_INFO_FILE_TYPE.
    /// </summary>
    public enum FileTypes : byte
    {
        /// <summary>
        /// An S-record update file (NorbelorProtocol.SREC); the NLight accepts only this type.
        /// </summary>
        UPDATE = NorbelorProtocol.SREC
    }
}
