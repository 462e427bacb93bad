using CytaDor.Communication.MessageListSender;
using CytaDor.Devices;
using CytaDor.Forms;

namespace CytaDor.Communication.DeviceUpdate
{
    /// <summary>
    /// Interface used for devices that can be updated by supplying a firmware-file
    /// </summary>
    public interface ISoftwareUpdater
    {
        /// <summary>
        /// Provides the ability to update the firmware of the CytaDor.Devices.
        /// </summary>
        /// <param name="filepath"> the location of the firmware file.</param>
        /// <param name="device">the miWiFriend of the CytaDor.Device</param>
        /// <param name="interaction"> the optioform option class.</param>
        void StartUpdate(string filepath, MiWiFriend device, OptionsFormInteraction interaction);

        /// <summary>
        /// Cancels the has been started with the StartUpdate
        /// </summary>
        void CancelUpdate();

        /// <summary>
        /// provides the ability to see if the update can be canceld.
        /// </summary>
        bool CanCancelUpdate { get; }

        /// <summary>
        /// Event that can be subscribed to to get notified of the end of the update
        /// </summary>
        event EndOfSoftwareUpdateEventHandler OnSoftwareUpdateDone;

        /// <summary>
        /// Event that can be subscribed to to get notified of the update can be canceld
        /// </summary>
        event CanCancelUpdateChangedEventHandler OnCanCancelUpdateChanged; 
    }
}
