/*
 * Holds one named sound from a voice file, written as "[name]", with its byte strings split into
 * VoiceElementBlock chunks of 32. Strings go into the current chunk. When it reaches 32, the chunk
 * is appended to VoiceElementBlocks and a new one is started. The current chunk only joins the
 * list through closeVoiceElementBlock. Trailing chunks whose slots are all "00" can be removed
 * with removePaddedVoiceElementBlocks.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace CytaDor.Communication.DeviceUpdate
{
    public class VoiceBlock
    {
        private LinkedList<VoiceElementBlock> voiceElementBlocks;
        private VoiceElementBlock currentVoiceElementBlock;

        private string sound;
        public string Sound
        {
            get { return sound; }
            set { }
        }

        private int size;
        public int Size
        {
            get { return size; }
            set { size = value; }
        }

        public LinkedList<VoiceElementBlock> VoiceElementBlocks
        {
            get { return voiceElementBlocks; }
            set { }
        }

        /// <summary>
        /// The block can only be used when the name starts with "[" and ends with "]"; otherwise
        /// the chunk list and the current chunk stay null.
        /// </summary>
        public VoiceBlock(string sound)
        {
            sound.Trim();
            if (sound.StartsWith("[") && sound.EndsWith("]"))
            {
                string v = sound;
                this.sound = v;
                voiceElementBlocks = new LinkedList<VoiceElementBlock>();
                currentVoiceElementBlock = new VoiceElementBlock();
            }
        }
        public bool addVoiceElement(string voiceElement)
        {
            bool success = currentVoiceElementBlock.addElement(voiceElement);
            if (isVoiceElementBlockFull(currentVoiceElementBlock))
            {
                closeVoiceElementBlock();
            }
            return success;
        }
        public bool addVoiceElementBlock(string[] voiceElements)
        {
            // If more strings arrive than there is room for, they are added one by one so the
            // overflow rolls into new chunks. For example, with 30 already added, 5 new strings
            // fill the last 2 slots, the chunk is closed, and 3 go into the next one.
            if (voiceElements.Length > currentVoiceElementBlock.ELEMENTS_IN_BLOCK - currentVoiceElementBlock.AddedElements)
            {
                foreach (string voiceElement in voiceElements)
                {
                    addVoiceElement(voiceElement);
                }
                return false;
            }
            // When everything fits, the strings are copied into the current chunk in one step.
            currentVoiceElementBlock.addElementBlock(voiceElements);
            if (isVoiceElementBlockFull(currentVoiceElementBlock))
            {
                closeVoiceElementBlock();
            } 
            return false;
        }
        public void closeVoiceElementBlock()
        {
            voiceElementBlocks.AddLast(currentVoiceElementBlock);
            currentVoiceElementBlock = new VoiceElementBlock();
        }
        private bool isVoiceElementBlockFull(VoiceElementBlock veb)
        {
            // A chunk is full at exactly 32 added strings.
            return (veb.AddedElements == veb.ELEMENTS_IN_BLOCK);
        }
        /// <summary>
        /// Recursively pops trailing chunks whose 32 slots all hold "00", and returns how many were
        /// removed.
        /// </summary>
        public int removePaddedVoiceElementBlocks()
        {
            int count = 0;
            if (voiceElementBlocks.Last().isEmpty())
            {
                voiceElementBlocks.RemoveLast();
                count++;
                count += removePaddedVoiceElementBlocks();
            }
            return count;
        }
    }
}
