using System;
using System.Collections.Generic;
using System.Linq;
using CytaDor.Utilities.Communication;

namespace CytaDor.Communication.Messages
{
    /// <summary>
    /// Builds the raw firmware and voice update packets for a Spirocom/InCom unit. Each packet is a
    /// 36-byte frame like the unit's update replies: a big-endian sequence number, 32 content bytes
    /// and a big-endian CRC16 over the first 34 bytes. The unit acknowledges each packet with its
    /// sequence number + 1; the end packets use the sequence number 0xFFFF.
    /// </summary>
    public static class SpiroCommunication
    {
        private const int PACKET_CONTENT_LENGTH = 32;
        private const int VOICE_SIZE_LENGTH = 4;
        /// <summary>
        /// Voice sizes go in the two packets numbered 0 and 1, so at most 16 voices fit.
        /// </summary>
        private const int VOICE_SIZE_PACKETS = 2;
        private const ushort END_SEQUENCE_NUMBER = 0xFFFF;

        /// <summary>
        /// Splits the data into packets of 32 bytes, numbered from sequenceNumber on; the last one is
        /// padded with 0xFF.
        /// </summary>
        public static LinkedList<byte[]> CreateFirmwareDataPackets(ushort sequenceNumber, byte[] data)
        {
            LinkedList<byte[]> packets = new LinkedList<byte[]>();
            for (int offset = 0; offset < data.Length; offset += PACKET_CONTENT_LENGTH)
            {
                packets.AddLast(CreatePacket(sequenceNumber++, data.Skip(offset).Take(PACKET_CONTENT_LENGTH).ToArray(), 0xFF));
            }
            return packets;
        }

        public static byte[] CreateFirmwareEndPacket()
        {
            return CreatePacket(END_SEQUENCE_NUMBER, new byte[0], 0xFF);
        }

        /// <summary>
        /// The sizes of all voices, 4 bytes each, big-endian, in the packets numbered 0 and 1; unused
        /// places are 0.
        /// </summary>
        public static LinkedList<byte[]> CreateVoiceSizePackets(LinkedList<int> voiceSizes)
        {
            if (voiceSizes.Count * VOICE_SIZE_LENGTH > VOICE_SIZE_PACKETS * PACKET_CONTENT_LENGTH)
            {
                throw new Exception("Too many voices for the Spirocom voice size packets!");
            }

            byte[] sizes = voiceSizes.SelectMany(size => new byte[] { (byte)(size >> 24), (byte)(size >> 16), (byte)(size >> 8), (byte)size }).ToArray();
            LinkedList<byte[]> packets = new LinkedList<byte[]>();
            for (ushort sequenceNumber = 0; sequenceNumber < VOICE_SIZE_PACKETS; sequenceNumber++)
            {
                packets.AddLast(CreatePacket(sequenceNumber, sizes.Skip(sequenceNumber * PACKET_CONTENT_LENGTH).Take(PACKET_CONTENT_LENGTH).ToArray(), 0x00));
            }
            return packets;
        }

        /// <summary>
        /// One voice element block (32 bytes) with its sequence number; a shorter block is padded
        /// with 0.
        /// </summary>
        public static byte[] CreateVoiceDataPacket(int sequenceNumber, byte[] data)
        {
            return CreatePacket((ushort)sequenceNumber, data, 0x00);
        }

        public static byte[] CreateVoiceEndPacket()
        {
            return CreatePacket(END_SEQUENCE_NUMBER, new byte[0], 0xFF);
        }

        private static byte[] CreatePacket(ushort sequenceNumber, byte[] content, byte fill)
        {
            if (content.Length > PACKET_CONTENT_LENGTH) { throw new Exception("Spirocom update packet exceeded maximum size!"); }

            byte[] packet = new byte[2 + PACKET_CONTENT_LENGTH + SpircomFormatter.Crc16Length];
            packet[0] = (byte)(sequenceNumber >> 8);
            packet[1] = (byte)sequenceNumber;
            for (int i = 0; i < PACKET_CONTENT_LENGTH; i++)
            {
                packet[2 + i] = i < content.Length ? content[i] : fill;
            }

            // Same CRC as SpircomFormatter: over all bytes before it, high byte first.
            ushort crc = Crc16.CreateCRC16(packet.Take(packet.Length - SpircomFormatter.Crc16Length).ToArray(), 33800);
            packet[packet.Length - 2] = (byte)(crc >> 8);
            packet[packet.Length - 1] = (byte)(0xff & crc);
            return packet;
        }
    }
}
