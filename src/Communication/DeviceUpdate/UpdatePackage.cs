/*
 * Collects raw byte packets in the order they are added, together with an optional description and
 * optional block names keyed by index. initialize creates new collections, so calling it again
 * discards any packets and names added before.
 */
using System;
using System.Collections.Generic;
using CytaDor.Communication.DeviceUpdate;

namespace CytaDor.Communication.DeviceUpdate
{
    public class UpdatePackage : IUpdatePackage
    {
        private string description;
        private Dictionary<int, string> names;
        private LinkedList<byte[]> packets;
        public String Description
        {
            get { return description; }
        }
        public LinkedList<byte[]> Packets
        {
            get { return packets; }
        }

        public UpdatePackage()
        {
            initialize(null);
        }

        public UpdatePackage(string description)
        {
            initialize(description);
        }
        public void initialize(string description)
        {
            this.description = description;
            names = new Dictionary<int, string>();
            packets = new LinkedList<byte[]>();
        }
        /// <summary>
        /// Dictionary.Add throws ArgumentException if a name for the same index was already added.
        /// </summary>
        public void addNameOfBlock(int index, string name)
        {
            names.Add(index, name);
        }
        /// <summary>
        /// Returns null when no name was added for the index.
        /// </summary>
        public string getNameOfBlock(int indexOfPacket)
        {
            string name = null;
            if (names.ContainsKey(indexOfPacket))
            {
                name = names[indexOfPacket];
            }
            return name;
        }
        public void addPacket(byte[] packet)
        {
            packets.AddLast(packet);
        }
        /// <summary>
        /// Each packet of the given list is appended in order; the list itself is not kept, only
        /// its arrays.
        /// </summary>
        public void addPackets(LinkedList<byte[]> packets)
        {
            foreach (byte[] packet in packets)
            {
                addPacket(packet);
            }
        }
    }
}
