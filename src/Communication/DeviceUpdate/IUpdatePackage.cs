using System.Collections.Generic;

namespace CytaDor.Communication.DeviceUpdate
{
    /// <summary>
    /// Update package interface that provides the method to get a specific block name.
    /// </summary>
    public interface IUpdatePackage
    {
        /// <summary>
        /// The current packages of the update packages
        /// </summary>
        LinkedList<byte[]> Packets { get; }

        /// <summary>
        /// The description of the current packages
        /// </summary>
        string Description { get; }

        /// <summary>
        /// Provides the name of the block at the index
        /// </summary>
        /// <param name="indexOfPacket"> the index of the package to get the name from.</param>
        /// <returns></returns>
        string getNameOfBlock(int indexOfPacket);
    }
}
