/*
 * Holds a fixed array of ELEMENTS_IN_BLOCK two-character byte strings, all set to "00" at the
 * start, plus a count of the slots filled so far. Slots that are never filled keep "00", so
 * ElementsAsBytes always yields the full fixed count of bytes even for a partly filled chunk.
 * isEmpty checks every slot. A chunk whose added strings are all "00" therefore counts as empty,
 * the same as one with nothing added.
 */
using System;

namespace CytaDor.Communication.DeviceUpdate
{
    public class VoiceElementBlock
    {
        private string[] elements;
        private int addedElements;
        public string[] Elements
        {
            get { return elements; }
            set { }
        }
        public int AddedElements
        {
            get { return addedElements; }
            set { }
        }
        public byte[] ElementsAsBytes
        {
            get 
            {
                // All ELEMENTS_IN_BLOCK slots are converted through Utility.convertStringToByte,
                // including unfilled "00" slots.
                byte[] elBytes = new byte[ELEMENTS_IN_BLOCK];
                for (int i = 0; i < ELEMENTS_IN_BLOCK; i++)
                {
                    elBytes[i] = Utility.convertStringToByte(elements[i]);
                }
                return elBytes;
            }
            set { }
        }

        public readonly int ELEMENTS_IN_BLOCK = 32;// 512/16 and because data bytes 512 / page 16
        public readonly string PADDING_ELEMENT = "00";

        public VoiceElementBlock()
        {
            elements = new string[ELEMENTS_IN_BLOCK];
            for (int i = 0; i < ELEMENTS_IN_BLOCK; i++)
            {
                elements[i] = PADDING_ELEMENT;
            }
            addedElements = 0;
        }

        public bool addElement(string element)
        {
            element.Trim();
            // Once ELEMENTS_IN_BLOCK slots are used, the string is not stored and false is
            // returned.
            if (addedElements < ELEMENTS_IN_BLOCK)
            {
                elements[addedElements] = element;
                addedElements++;
                return true;
            }
            return false;
        }

        /// <summary>
        /// Returns false as soon as the count reaches ELEMENTS_IN_BLOCK, even when the last string
        /// exactly fills the chunk; strings after that point are not stored. VoiceBlock only calls
        /// this when all the strings fit.
        /// </summary>
        public bool addElementBlock(string[] elements)
        {
            for (int i = 0; i < elements.Length; i++)
            {
                this.elements[addedElements] = elements[i];
                addedElements++;
                if (addedElements >= ELEMENTS_IN_BLOCK)
                {
                    return false;
                }
            }
            return true;
        }

        public bool isEmpty()
        {
            bool isEmpty = true;
            foreach (string element in elements)
            {
                if (!element.Equals(PADDING_ELEMENT))
                {
                    isEmpty = false;
                    break;
                }
            }
            return isEmpty;
        }
    }
}
