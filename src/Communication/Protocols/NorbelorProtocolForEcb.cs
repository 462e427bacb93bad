using System.Collections.Generic;
using System.Linq;

namespace CytaDor.Communication.Protocols
{
	/// <summary>
	/// The Keys (commands) are taken from 117-021-4 (rev 1.4)
	/// </summary>
	public static class NorbelorProtocolForEcb
	{
		//0: OnOffSetting//1:MultiOptionSetting
		//Query value "none"
		// Set value "1" ( = ON) or "0" (OFF)
		public const byte OnOffSetting = 0x00;

		//0: OnOffSetting//1:MultiOptionSetting
		//Query value "none"
		// Set value "1" ( = ON) or "0" (OFF)
		public const byte MultiOptionSetting = 0x01;

		/// <summary>
		/// Option values for MultiOptionSetting start at 1, so 0x00 is not a valid option here.
		/// </summary>
		public const byte MOSOption1 = 0x01;
		public const byte MOSOption2 = 0x02;

		//1: cylinder volume
		//Query value "none"
		// Set value mm^3 as ul unsigned short HB * 64 + low byte
		public const byte CylinderVolume = 0x02;

		//2: Safety Margin
		//Query value "none"
		// Set value "50" 50% ...until “95”. No rounding applied.
		public const byte SafetyMargin = 0x03;
		
		//3: Low Cylinder Warning
		//Query value "none"
		//Set value mbar as ul unsigned short HB * 64 + low byte.
		public const byte LowCylinder = 0x04;
		
		//4: Low Pressure Warning
		//Query value "none"
		//Set value mbar as ul unsigned short HB * 64 + low byte.
		public const byte LowPressure = 0x05;
		
		//5: Stated Air Consumption
		//Query value "none"
		//Set value ul unsigned short HB * 64 + low byte.
		public const byte ConsumptionLtrMin = 0x06;
		
		//6: Tap Setting
		//Query value "none"
		//"1" -> static is selected, "0" -> dynamic is selected.
		public const byte TapStatic = 0x07;
		/// <summary>
		/// These match the key comment above: 1 selects static and 0 selects dynamic.
		/// </summary>
		public const byte StaticTap = 0x01;
		public const byte DynamicTap = 0x00;
		
		//7: Tap Pressure
		//Query value "none"
		//Set value mbar as ul unsigned short HB * 64 + low byte.
		public const byte TapPressure = 0x08;

		//800: 50% working duration Eco Ack
		public const byte FiftyPercWDEcoAck = 0x09;
		/// <summary>
		/// Three-state value: Auto is 0x02, beyond the plain 0/1 used by the on/off keys.
		/// </summary>
		public const byte FiftyPercWDEcoAckOff = 0x00;
		public const byte FiftyPercWDEcoAckOn = 0x01;
		public const byte FiftyPercWDEcoAckAuto = 0x02;
		
		//9: Tap Str
		public const byte TapStr = 0x0A;
		/// <summary>
		/// TapStr values start at 1; 0x00 is not one of the listed choices.
		/// </summary>
		public const byte TapStrETAP = 0x01;
		public const byte TapStrTAP = 0x02;
		public const byte TapStrTRP = 0x03;
		
		//10 Utc
		public const byte Utc = 0x0B;
		
		//11: Eco Ack
		public const byte EcoAckFFWdraw = 0x0C;

		//12: Rapid deployment
		public const byte RapidDeployment = 0x0D;
		/// <summary>
		/// This is its own key, 0x0E, one above RapidDeployment, so both keys are read and written
		/// separately.
		/// </summary>
		public const byte RapidDeploymentString = 0x0E;

		//13: Re-entry low pressure
		//Query value “none”
		//Set value “1” (=ON) or “0” (OFF).
		public const byte ReEntryLowCylinder = 0x0F;

		//800: Alert Enabled
		//Query value “none”
		//Set value “1” (=ON) or “0” (OFF).
		public const byte AlertEnabled = 0x10;


		/// <summary>
		/// The enum order has no effect on the wire bytes, which come only from COMMANDS. Each GET
		/// has a matching SET with the same setting name.
		/// </summary>
		public enum EcbCommandID
		{
			GET_TAP_STATIC,
			GET_MULTI_OPTION_SETTING,
			GET_CYLINDER_VOLUME,
			GET_SAFETY_MARGIN,
			GET_LOW_CYLINDER,
			GET_LOW_PRESSURE,
			GET_CONSUMPTION_LTR_MIN,
			GET_TAP_PRESSURE,
			GET_TAP_ACK,
			GET_TAP_STR,
			GET_UTC,
			GET_ECO_ACK,
			GET_RAPID_DEPLOYMENT,
			GET_RAPID_DEPLOYMENT_STRING,
			GET_REENTRY_LOW_CYLINDER,
			GET_ALERT_ENABLED,
			GET_50P_WD_ECO_ACK,

			SET_TAP_STATIC,
			SET_MULTI_OPTION_SETTING,
			SET_CYLINDER_VOLUME,
			SET_SAFETY_MARGIN,
			SET_LOW_CYLINDER,
			SET_LOW_PRESSURE,
			SET_CONSUMPTION_LTR_MIN,
			SET_TAP_PRESSURE,
			SET_TAP_ACK,
			SET_TAP_STR,
			SET_UTC,
			SET_ECO_ACK,
			SET_RAPID_DEPLOYMENT,
			SET_RAPID_DEPLOYMENT_STRING,
			SET_REENTRY_LOW_CYLINDER,
			SET_ALERT_ENABLED,
			SET_50P_WD_ECO_ACK,
		}

		/// <summary>
		/// Each frame is 0x01, then the setting key, then 0x01 to read or 0x00 to write. For
		/// example, GET_SAFETY_MARGIN sends 01 03 01 and SET_SAFETY_MARGIN sends 01 03 00. The last
		/// byte uses the same values as SpirocomProtocol.GET and SET.
		/// </summary>
		public static readonly Dictionary<EcbCommandID, byte[]> COMMANDS = new Dictionary<EcbCommandID, byte[]>
		{
			{ EcbCommandID.GET_TAP_STATIC, new byte[] { 0x01, TapStatic, 0x01 } },
			{ EcbCommandID.GET_MULTI_OPTION_SETTING, new byte[] { 0x01, MultiOptionSetting, 0x01 } },
			{ EcbCommandID.GET_CYLINDER_VOLUME, new byte[] { 0x01, CylinderVolume, 0x01 } },
			{ EcbCommandID.GET_SAFETY_MARGIN, new byte[] { 0x01, SafetyMargin, 0x01 } },
			{ EcbCommandID.GET_LOW_CYLINDER, new byte[] { 0x01, LowCylinder, 0x01 } },
			{ EcbCommandID.GET_LOW_PRESSURE, new byte[] { 0x01, LowPressure, 0x01 } },
			{ EcbCommandID.GET_CONSUMPTION_LTR_MIN, new byte[] { 0x01, ConsumptionLtrMin, 0x01 } },
			{ EcbCommandID.GET_TAP_PRESSURE, new byte[] { 0x01, TapPressure, 0x01 } },
			{ EcbCommandID.GET_TAP_STR, new byte[] { 0x01, TapStr, 0x01 } },
			{ EcbCommandID.GET_UTC, new byte[] { 0x01, Utc, 0x01 } } ,
			{ EcbCommandID.GET_ECO_ACK, new byte[] { 0x01, EcoAckFFWdraw, 0x01 } } ,
			{ EcbCommandID.GET_RAPID_DEPLOYMENT, new byte[] { 0x01, RapidDeployment, 0x01 } } ,
		    { EcbCommandID.GET_RAPID_DEPLOYMENT_STRING, new byte[] { 0x01, RapidDeploymentString, 0x01 } } ,
			{ EcbCommandID.GET_REENTRY_LOW_CYLINDER, new byte[] { 0x01, ReEntryLowCylinder, 0x01 } } ,
			{ EcbCommandID.GET_ALERT_ENABLED, new byte[] { 0x01, AlertEnabled, 0x01 } },
			{ EcbCommandID.GET_50P_WD_ECO_ACK, new byte[] { 0x01, FiftyPercWDEcoAck, 0x01 } },
			{ EcbCommandID.SET_TAP_STATIC, new byte[] { 0x01, TapStatic, 0x00 } },
			{ EcbCommandID.SET_MULTI_OPTION_SETTING, new byte[] { 0x01, MultiOptionSetting, 0x00 } },
			{ EcbCommandID.SET_CYLINDER_VOLUME, new byte[] { 0x01, CylinderVolume, 0x00 } },
			{ EcbCommandID.SET_SAFETY_MARGIN, new byte[] { 0x01, SafetyMargin, 0x00 } },
			{ EcbCommandID.SET_LOW_CYLINDER, new byte[] { 0x01, LowCylinder, 0x00 } },
			{ EcbCommandID.SET_LOW_PRESSURE, new byte[] { 0x01, LowPressure, 0x00 } },
			{ EcbCommandID.SET_CONSUMPTION_LTR_MIN, new byte[] { 0x01, ConsumptionLtrMin, 0x00 } },
			{ EcbCommandID.SET_TAP_PRESSURE, new byte[] { 0x01, TapPressure, 0x00 } },
			{ EcbCommandID.SET_TAP_STR, new byte[] { 0x01, TapStr, 0x00 } },
			{ EcbCommandID.SET_UTC, new byte[] { 0x01, Utc, 0x00 } } ,
			{ EcbCommandID.SET_ECO_ACK, new byte[] { 0x01, EcoAckFFWdraw, 0x00 } } ,
			{ EcbCommandID.SET_RAPID_DEPLOYMENT, new byte[] { 0x01, RapidDeployment, 0x00 } } ,
		    { EcbCommandID.SET_RAPID_DEPLOYMENT_STRING, new byte[] { 0x01, RapidDeploymentString, 0x00 } } ,
			{ EcbCommandID.SET_REENTRY_LOW_CYLINDER, new byte[] { 0x01, ReEntryLowCylinder, 0x00 } } ,
			{ EcbCommandID.SET_ALERT_ENABLED, new byte[] { 0x01, AlertEnabled, 0x00 } },
			{ EcbCommandID.SET_50P_WD_ECO_ACK, new byte[] { 0x01, FiftyPercWDEcoAck, 0x00 } },
		};
	}
}
