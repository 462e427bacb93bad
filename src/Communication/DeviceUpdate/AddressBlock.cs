/*
 * Collects the bytes that follow one start address into a chain of AddressElementBlock chunks,
 * each holding at most 512 bytes. Bytes go into a current chunk. When that chunk fills, it is
 * appended to ElementBlocks and a new current chunk opens at the given address plus one. Gaps are
 * filled with padding bytes through addPaddingElements. Trailing chunks that hold only padding can
 * be dropped with removePaddedElementBlocks. The current chunk joins ElementBlocks only when
 * closeElementBlock is called, so callers must close it before reading the list.
 */
using System.Collections.Generic;
using System.Linq;

namespace CytaDor.Communication.DeviceUpdate
{
    public class AddressBlock
    {
        private LinkedList<AddressElementBlock> elementBlocks;
        private AddressElementBlock currentElementBlock;

        public LinkedList<AddressElementBlock> ElementBlocks
        {
            get { return elementBlocks; }
            set { }
        }

        public AddressElementBlock CurrentElementBlock
        {
            get { return currentElementBlock; }
            set { }
        }

        public AddressBlock(int elementAddress)
        {
            elementBlocks = new LinkedList<AddressElementBlock>();
            currentElementBlock = new AddressElementBlock(elementAddress);
        }

        /// <summary>
        /// elementAddress is the address of the byte being added; it is only used to place the next
        /// chunk when this byte fills the current one.
        /// </summary>
        public bool addElement(int elementAddress, byte element)
        {
            bool success = currentElementBlock.addElement(element);
            if (currentElementBlock.isFull())
            {
                closeElementBlock(elementAddress);
            }
            return success;
        }
        public void closeElementBlock(int elementAddress)
        {
            elementBlocks.AddLast(currentElementBlock);
            // The next chunk starts right after the last stored byte; for example, a byte at
            // 0x11FF that fills a chunk makes the next chunk start at 0x1200.
            int index = elementAddress + 1;
            currentElementBlock = new AddressElementBlock(index);
        }
        private bool isElementBlockFull(AddressElementBlock eb)
        {
            return eb.isFull();        
        }

        public bool addPaddingElements(int numberOfElements)
        {
            for (int i = 0; i < numberOfElements; i++)
            {
                // The fullness check comes before adding, so no chunk ever goes past its capacity.
                if (currentElementBlock.isFull())
                {
                    // The address of the last byte in a full chunk is StartAddress + Count - 1;
                    // for a 512-byte chunk from 0x1000 that is 0x11FF, so the new chunk opens at
                    // 0x1200.
                    int actualStartAddr = currentElementBlock.Elements.Count;
                    closeElementBlock(currentElementBlock.StartAddress + actualStartAddr - 1);
                }
                bool b = currentElementBlock.addPaddingElement();
                if (!b)
                {
                    return false;
                }
            }
            return true;    
        }
        /// <summary>
        /// Recursively pops the last chunk while it contains nothing but padding bytes, and returns
        /// how many chunks were removed.
        /// </summary>
        public int removePaddedElementBlocks()
        {
            int count = 0;
            if (elementBlocks.Last().isEmpty())
            {
                elementBlocks.RemoveLast();
                count++;
                count += removePaddedElementBlocks();
            }
            return count;
        }
    }
}
