namespace CytaDor.Communication.DeviceUpdate
{
    /// <summary>
    /// enumerator made available for bin-file update packages
    /// </summary>
    public enum inmUpdateStates
    {
        /// <summary>
        /// Read in order, each device part is updated and then verified, DDU before BAC.
        /// </summary>
        NotStarted,
        UpdateDdu,
        UpdateDduVerified,
        UpdateBac,
        UpdateBacVerified,
        Cancelled
    }
}
