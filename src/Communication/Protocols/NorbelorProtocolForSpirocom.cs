using System.Collections.Generic;

namespace CytaDor.Communication.Protocols
{
	public class NorbelorProtocolForSpirocom
	{
		/// <summary>
		/// 24 matches the length field 0x18 in the example frames below.
		/// </summary>
		public const int SpirocomDongleMessageLength = 24;

		//Intro 2/13

		//
		//1. Communicate with  Garratix software
		//0: Settings
		public const byte DongleSettings = 0x07;
		/// <summary>
		/// These region codes are used twice: as dictionary keys and as the third byte of their own
		/// configuration block.
		/// </summary>
		public const byte EU = 0x24;
		public const byte US = 0x25;

		/// <summary>
		/// Each value is three 3-byte groups. The first group ends with the region code itself, and
		/// the other two differ between EU (00) and US (D5).
		/// </summary>
		public static readonly Dictionary<byte, byte[]> ConfigurationValues = new Dictionary<byte, byte[]>
		{
			{ EU, new byte[] { 0x09, 0xDF, EU, 0x0A, 0xDF, 0x00, 0x0B, 0xDF, 0x00 } },
			{ US, new byte[] { 0x09, 0xDF, US, 0x0A, 0xDF, 0xD5, 0x0B, 0xDF, 0xD5 } },
		};


		/// <summary>
		/// Enum values are 0 and 1, not the 0x24/0x25 region bytes. Map through EU/US before
		/// indexing ConfigurationValues.
		/// </summary>
		public enum ConfigurationOptions
		{
			EU,
			US
		}
		//1.2: get form
		//usage:
		//len:0x00 cmd:DongleSettings op:OPER_GET
		//
		//1.3:
		//usage:
		//len:0x00 cmd:DongleSettings op:OPER_GET
		//
		//2: INFO
		public const byte DongleInfo = 0x00;
		public const byte SwRevision = 0x01;
		//example:
		//00181200DDE702A97E00
		//
		//2.2: get
		//usage:
		//len:0x00 cmd:DongleInfo op:OPER_GET arg:SwRevision
		//
		//0012002002017E00
		//3: dongle sw update
		public const byte DongleSwUpdate = 0x08;

		//
		//2. Communicating between spirocom keyboard (console) and ecb
		//

		//SET SOFTWARE CONFIGURATION
		//0x00 [000c] [0000] [0007 01 ff  ff ff ff ff ff ff fc 39] LAST 5 bytes manual says nothing about last bytes, leave at FF (might be the bluetooth rssi)
		//NOTE: and this might not be possible for garratix
		//
		//3.2.1 SEND SPIROCOM DONGLE COMMAND TO ENTER SOFTWARE UPDATE MODE
		//
		//[000C] [7CE12000 00 02 00 01] [CRC]

		public enum SpirocomDongleCommandID
		{
			GET_SETTINGS,
			SET_SETTINGS,
			GET_INFO_SWREVISION,
			ENTER_SOFTWARE_UPDATE_MODE,
		}
		

		/// <summary>
		/// GET_SETTINGS and SET_SETTINGS are DongleSettings (0x07) followed by 0x01 for get or 0x00
		/// for set. GET_INFO_SWREVISION starts with DongleInfo (0x00). ENTER_SOFTWARE_UPDATE_MODE
		/// is the single byte DongleSwUpdate.
		/// </summary>
		public static readonly Dictionary<SpirocomDongleCommandID, byte[]> COMMANDS = new Dictionary<SpirocomDongleCommandID, byte[]>
		{
			{SpirocomDongleCommandID.GET_SETTINGS, new byte[]{0x07, 0x01}  },
			{SpirocomDongleCommandID.SET_SETTINGS, new byte[]{0x07, 0x00}  },
			{SpirocomDongleCommandID.GET_INFO_SWREVISION, new byte[]{ 0x00, 0x01, 0x01 }},
			{SpirocomDongleCommandID.ENTER_SOFTWARE_UPDATE_MODE, new byte [] {0x08}}
		};
	}





	//spirocom manual
	// CRC for garratix messages 
	//example:
	//00 18 12 00701E7E00007007E22A7E00
	//{00  18}  	1 0 1
	//{12 00}		2 4 2
	//{xx xx}		3 6 2
	//{xx xx xx xx}	4 8 4
	//{xx}			5 12 1
	//{xx xx xx}	6 16 3
	//{xx}			7 20 1
	//{xx}			8 22 1
	//{xx}			9 24 1
	//
	//len:0x18 = 24 bytes
}
