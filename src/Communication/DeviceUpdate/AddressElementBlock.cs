/*
 * Holds up to MAX_ELEMENTS_IN_BLOCK firmware bytes in insertion order, tied to the address of the
 * first byte. Adding a byte fails without changing anything once the chunk is at capacity. Padding
 * uses the byte 0xFF. isEmpty treats a chunk made only of padding bytes, or one with no bytes at
 * all, as empty, and AddressBlock relies on this to trim trailing padding.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CytaDor.Communication.Messages;

namespace CytaDor.Communication.DeviceUpdate
{
    public class AddressElementBlock
    {
        private int startAddress;
        private LinkedList<byte> elementList;
        public int StartAddress
        {
            get { return startAddress; }
            set { }
        }
        public LinkedList<byte> Elements
        {
            get { return elementList; }
            set { }
        }

        public int AddedElements
        {
            get { return elementList.Count; }
            set { }
        }

        public byte[] ElementsAsArray
        {
            get { return elementList.ToArray(); }
            set { }
        }

        public readonly int MAX_ELEMENTS_IN_BLOCK = 512; // four times the package size to speed up FLASH
        public readonly byte PADDING_ELEMENT = 0xFF;

        public AddressElementBlock(int startAddress)
        {
            this.startAddress = startAddress;
            elementList = new LinkedList<byte>();
        }
        public bool addElement(byte element)
        {
            // At capacity the byte is rejected and false is returned; the list is never longer
            // than MAX_ELEMENTS_IN_BLOCK.
            if (AddedElements < MAX_ELEMENTS_IN_BLOCK)
            {
                elementList.AddLast(element);
                return true;
            }
            return false;
        }

        /// <summary>
        /// Stops at the first byte that does not fit, returning false; bytes of the array stored
        /// before that point stay in the chunk.
        /// </summary>
        public bool addElementBlock(byte[] elements)
        {
            foreach (byte element in elements)
            {
                bool success = addElement(element);
                if (!success)
                {
                    return false;
                }
            }
            return true;
        }
        public bool addPaddingElement()
        {
            return addElement(PADDING_ELEMENT);
        }
        /// <summary>
        /// A chunk with no bytes also returns true, because the loop finds no byte that differs
        /// from padding.
        /// </summary>
        public bool isEmpty()
        {
            foreach (byte element in elementList)
            {
                if (!element.Equals(PADDING_ELEMENT))
                {
                    return false;
                }
            }
            return true;
        }
        /// <summary>
        /// Equality is enough here because addElement never lets the count pass
        /// MAX_ELEMENTS_IN_BLOCK.
        /// </summary>
        public bool isFull()
        {
            return (elementList.Count == MAX_ELEMENTS_IN_BLOCK);
        }
        
    }
}
