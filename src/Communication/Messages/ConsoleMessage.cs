/*
 * Pairs a list of command bytes with a flag, false by default, marking whether a payload must
 * accompany them.
 */
using System.Collections.Generic;

namespace CytaDor.Communication.Messages
{
	internal class ConsoleMessage
	{
		public List<byte> Command { get; set; }
		public bool NeedsPayload { get; set; }

		public ConsoleMessage(List<byte> command, bool needsPayload = false)
		{
			Command = command;
			NeedsPayload = needsPayload;
		}
	}
}
