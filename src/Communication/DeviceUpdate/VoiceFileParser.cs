using System;
using System.Collections.Generic;
using CytaDor.Communication.DeviceUpdate;

namespace CytaDor.Communication.DeviceUpdate
{
    public class VoiceFileParser
    {
        public static LinkedList<VoiceBlock> Parse(string fileContent)
        {
            // Spaces are not separators, so a line like "size = 12" stays a single token, while
            // commas and braces split the byte lists into separate strings.
            char[] charArray = new char[] { ',', '\n', '\t', '\r', '{', '}' };
            string[] lines = fileContent.Split(charArray);
            VoiceBlock voiceBlock = null;
            LinkedList<VoiceBlock> list = new LinkedList<VoiceBlock>();

            // Each token is sorted in this order: empty or "voice =" is skipped, "[END]" finishes,
            // "[name]" starts a block, "size = n" sets the size, and anything else is treated as a
            // byte string.
            foreach (string line in lines)
            {
                string trimmedLine = line.Trim();
                if (trimmedLine.Length == 0 || trimmedLine.StartsWith("voice ="))
                {
                    continue;
                }
                else if (trimmedLine.Length == 5 && trimmedLine.StartsWith("[END]"))
                {
                    // "[END]" is checked before the general bracket case so it does not start a
                    // new block. The open block is closed and stored, and the rest of the text is
                    // ignored.
                    if (voiceBlock != null)
                    {
                        voiceBlock.closeVoiceElementBlock();
                        list.AddLast(voiceBlock);
                    }
                    voiceBlock = null;
                    break;
                }
                else if (trimmedLine.Length > 2 && trimmedLine.StartsWith("[") && trimmedLine.EndsWith("]"))
                {
                    // A new name closes and stores the previous block, so the list keeps blocks in
                    // file order.
                    if (voiceBlock != null)
                    {
                        voiceBlock.closeVoiceElementBlock();
                        list.AddLast(voiceBlock);
                    }
                    voiceBlock = new VoiceBlock(trimmedLine);
                }
                else if (trimmedLine.Length > 7 && trimmedLine.StartsWith("size = "))
                {
                    // Int32.Parse throws FormatException if the text after "size = " is not a
                    // whole number.
                    int size = Int32.Parse(trimmedLine.Substring(7));
                    voiceBlock.Size = size;
                }
                else 
                {
                    // Any other token is stored as a byte string in the current block; when a
                    // chunk fills, the block rolls over into a new one.
                    voiceBlock.addVoiceElement(trimmedLine);
                }   
            }
            return list;
        }       
    }
}
