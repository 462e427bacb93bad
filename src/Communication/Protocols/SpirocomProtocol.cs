/*
 * Defines the byte values and the fixed 36-byte layout of Spirocom messages, plus a table of text
 * commands. Single-byte constants come in groups: a group identifier such as Info, AudioSettings,
 * Options, Update, Save or PowerOptions, then its sub-setting identifiers and their allowed
 * values. The same number therefore recurs under many names and has meaning only within its group.
 * Two chains of offset constants, one for command messages and one for firmware and voice
 * transfers, each fill the whole 36 bytes. COMMANDS maps every SpircomMessageID to a
 * SpirocomCommand holding the text to send and the text expected back.
 */
using System.Collections.Generic;

namespace CytaDor.Communication.Protocols
{
	/// <summary>
	/// Pairs a text command with the reply text expected for it; both strings are stored as given,
	/// with no check for null or empty.
	/// </summary>
	public class SpirocomCommand
	{
		public string Message { get; set; }
		public string ExpectedResponse { get; set; }

		public SpirocomCommand(string message, string expectedResponse)
		{
			Message = message;
			ExpectedResponse = expectedResponse;
		}
	}


	public class SpirocomProtocol
	{
		/// <summary>
		/// Both offset chains below end exactly here, since each places its two-byte CRC at bytes
		/// 34 and 35.
		/// </summary>
		public const int SpirocomMessageLength = 36;

		/// <summary>
		/// GET is 0x01 and SET is 0x00, the same values as the third byte of the query and set
		/// arrays in the ECB command table.
		/// </summary>
		public const byte GET = 0x01;
		public const byte SET = 0x00;

		//TRUE/FALSE
		public const byte FALSE = 0x00;
		public const byte TRUE = 0x01;

		//ACK/NACK
		public const byte AckByte = 0x06;
		public const byte NackByte = 0x15;

		//INFO SetConfigCommand
		public const byte Info = 0x00;
		/// <summary>
		/// SerialNumber through BroadcastDeviceId number the Info sub-identifiers from 0x00 to
		/// 0x08, while the ConnectionType values that follow start at 0x01.
		/// </summary>
		public const byte SerialNumber = 0x00;
		public const byte SwRevision = 0x01;
		public const byte HwRevision = 0x02;
		public const byte DeviceType = 0x03;
		public const byte ConnectionType = 0x04;
		public const byte ConnectionTypeRAI = 0x01;
		public const byte ConnectionTypeBluetooth = 0x02;
		public const byte ConnectionTypeCord = 0x03;
		public const byte BluetoothFwVersion = 0x05;
		public const byte DeviceName = 0x06;
		public const byte SwProtcolVersion = 0x07;
		public const byte BroadcastDeviceId = 0x08;

		public const byte AudioSettings = 0x01;

		//AUDIOSETTINGS_VPU
		public const byte Vpu = 0x00;
		public const byte VpuOff = 0x01;
		public const byte VpuToggle = 0x02;
		public const byte VpuXorTeamtalk = 0x03;
		public const byte VpuOn = 0x04;

		public const byte VpuAmplification = 0x01;
		public const byte VpuAmplificationHigh = 0x03;
		public const byte VpuAmplificationMid = 0x02;
		public const byte VpuAmplificationLow = 0x01;
		
		//AUDIOSETTINGS_TEAMTALK
		public const byte TeamTalk = 0x02;
		/// <summary>
		/// Here enabled is 0x00 and disabled is 0x01, the reverse of the VolumeControl values
		/// below, so the two pairs cannot be used interchangeably.
		/// </summary>
		public const byte TeamTalkEnabled = 0x00;
		public const byte TeamTalkDisabled = 0x01;

		//AUDIOSETTINGS_VOLUMECONTROL
		public const byte VolumeControl = 0x03;
		public const byte VolumeControlDisabled = 0x00;
		public const byte VolumeControlEnabled = 0x01;

		public const byte Options = 0x05;
		//====================================================================
		public const byte LockedGroup = 0x00;
		public const byte LockedGroupOff = 0x01;
		public const byte LockedGroupOn = 0x02;
		//====================================================================
		public const byte MuteMic = 0x01;
		public const byte MuteMicDisable = 0x01;
		public const byte MuteMicEnable = 0x02;

		public const byte RadioType = 0x02;
		public const byte RadioMotorola850S = 0x01;
		public const byte RadioMotorolaApx6000 = 0x02;
		public const byte RadioSepuraStp9000 = 0x03;
		public const byte RadioViking6000 = 0x04;
		public const byte RadioSepuraSc20 = 0x05;
		public const byte RadioPrymeBlue = 0x06;
		public const byte RadioSepuraSc21 = 0x07;
		public const byte RadioSepuraStp8x = 0x08;
		public const byte RadioVikingVp5000 = 0x09;
		public const byte RadioIcom40xx = 0x0a;
		public const byte RadioHarrisXl200 = 0x0b;
		public const byte RadioMotoTrbo = 0x0c;

		//FreqSettings
		public const byte BluetoothType = 3;
		public const byte BluetoothTypeInternal = 0x01;
		public const byte BluetoothTypePrymeBlueBt583 = 0x02;
		public const byte CountrySelection = 0x04;

		public const byte CountryUS = 0x01;
		public const byte CountryEU = 0x02;

		public const byte LeaderGroup = 0x0a;
		public const byte ResetToSixteenGroups = 0x00;
		public const byte GroupSixteenToLeaderOne = 0x01;

		public const byte TurnOffTime = 0x0b;
		public const byte TurnOffTime05 = 0x01;
		public const byte TurnOffTime15 = 0x02;
		public const byte TurnOffTime30 = 0x03;

		//system operation settings
		public const byte Update = 0x02; //submit this to get the VPU sw/voice info
		public const byte FwUpdate = 0x00;
		public const byte VoiceUpdate = 0x01;

		public const byte Save = 0x03;
		public const byte WithRestart = 0x00;
		public const byte WithoutRestart = 0x01;

		public const byte PowerOptions = 0x04;
		public const byte Reboot = 0x00;
		public const byte TurnOff = 0x01;

		public const byte ScStartupMode = 0x02;
		public const byte ScStartupModeNormal = 0x01;
		public const byte ScStartupModeConfiguration = 0x02;
		public const byte ScStartupModeBtPairing = 0x03;

		//
		// message byte positions
		//
		//CMD DONGLE
		public const int CmdDongleMessageIdStart = 0;
		public const int CmdDongleMessageIdLength = 2;

		public const int CmdSerialNumberStart = CmdDongleMessageIdStart + CmdDongleMessageIdLength;
		public const int CmdSerialNumberLength = 4;

		public const int CmdAckNackBytePositionStart = CmdSerialNumberStart + CmdSerialNumberLength;
		public const int CmdAckNackBytePositionLength = 1;

		/// <summary>
		/// The extra + 1 leaves byte 7 outside every named field: message ID at 0–1, serial number
		/// at 2–5, ack/nack at 6, command at 8–10, payload at 11–33 and CRC at 34–35.
		/// </summary>
		public const int CmdCommandStart = CmdAckNackBytePositionStart + CmdAckNackBytePositionLength + 1;
		public const int CmdCommandLength = 3;

		public const int CmdPayloadStart = CmdCommandStart + CmdCommandLength;
		public const int CmdPayloadLength = 23;

		public const int CmdCrcStart = CmdPayloadStart + CmdPayloadLength;
		public const int CmdCrcLength = 2;

		//FW/VOICE
		public const int FwVoiceAckNackBytePositionStart = 0;
		public const int FwVoiceAckNackBytePositionLength = 1;

		/// <summary>
		/// Traced through the chain: ack/nack at 0, message type at 1, sequence number at 2–3,
		/// package status at 4, serial number at 5–8, payload at 9–33 and CRC at 34–35, with no
		/// gaps.
		/// </summary>
		public const int FwVoiceTypeOfMessageIdStart = FwVoiceAckNackBytePositionStart + FwVoiceAckNackBytePositionLength;
		public const int FwVoiceTypeOfMessageIdLength = 1;

		public const int FwVoiceSequenceNumberStart = FwVoiceTypeOfMessageIdStart + FwVoiceTypeOfMessageIdLength;
		public const int FwVoiceSequenceNumberLength = 2;

		public const int FwVoicePackageStatusStart = FwVoiceSequenceNumberStart + FwVoiceSequenceNumberLength;
		public const int FwVoicePackageStatusLength = 1;

		public const int FwVoiceSerialNumberStart = FwVoicePackageStatusStart + FwVoicePackageStatusLength;
		public const int FwVoiceSerialNumberLength = 4;

		public const int FwVoicePayloadStart = FwVoiceSerialNumberStart + FwVoiceSerialNumberLength;
		public const int FwVoicePayloadLength = 25;

		public const int FwVoiceCrcStart = FwVoicePayloadStart + FwVoicePayloadLength;
		public const int FwVoiceCrcLength = 2;

		/// <summary>
		/// These are ints rather than bytes, though the largest value, 255, still fits in one byte.
		/// </summary>
		public const int BroadcastDeviceIdSpirocomBt = 0;
		public const int BroadcastDeviceIdSpirocomLegacy = 255;
		public const int BroadcastDeviceIdInCom = 1;

		public enum SpircomMessageID
		{
			DONGLE_QUERY,
			RADIO_NR,
			PROD_ID,
			SW_REV,
			VPU_TOGGLE_ON,
			VPU_TOGGLE_OFF,
			VPU_XOR_TEAMTALK_ON,
			VPU_XOR_TEAMTALK_OFF,
			COUNTRY,
		}

		/// <summary>
		/// Each of the nine enum values has one entry. Most expected replies repeat the message
		/// text followed by ": ". DONGLE_QUERY expects a different word, and COUNTRY expects the
		/// bare word with no colon or space.
		/// </summary>
		public static readonly Dictionary<SpircomMessageID, SpirocomCommand> COMMANDS = new Dictionary<SpircomMessageID, SpirocomCommand>
		{
			{SpircomMessageID.DONGLE_QUERY, new SpirocomCommand("dongleTypeQuery", "IAmSpirocomDongle") },
			{SpircomMessageID.RADIO_NR, new SpirocomCommand("RadioNr", "RadioNr: ") },
			{SpircomMessageID.SW_REV, new SpirocomCommand("SwRev", "SwRev: ") },
			{SpircomMessageID.PROD_ID, new SpirocomCommand("ProdId", "ProdId: ") },
			{SpircomMessageID.VPU_TOGGLE_ON, new SpirocomCommand("VpuToggleOn", "VpuToggleOn: ") },
			{SpircomMessageID.VPU_TOGGLE_OFF, new SpirocomCommand("VpuToggleOff", "VpuToggleOff: ")  },
			{SpircomMessageID.VPU_XOR_TEAMTALK_ON, new SpirocomCommand("VpuXorTtOn", "VpuXorTtOn: ") },
			{SpircomMessageID.VPU_XOR_TEAMTALK_OFF, new SpirocomCommand("VpuXorTtOff", "VpuXorTtOff: ")  },
			{SpircomMessageID.COUNTRY, new SpirocomCommand("Country", "Country")  },
		};
	}
}
