/*
 * Holds three fixed lookup tables that map a display name to a ConsoleMessage holding the raw
 * command bytes for one device family: ECB, Spirocom and NLight. The tables are built once, when
 * the class is first touched, and every caller then shares the same Dictionary instances, so
 * adding or removing an entry at runtime is seen by every user of the class. Each table is filled
 * through a collection initializer, which calls Add, so a repeated key makes type initialisation
 * throw instead of overwriting the earlier entry. Nothing here sends anything; the bytes are only
 * looked up by name.
 */
using System.Collections.Generic;
using CytaDor.Communication.Protocols;

namespace CytaDor.Communication.Messages
{
    /// <summary>
    /// Internal and static, so the tables are reachable only inside this assembly and exist once
    /// per application domain. Within EcbConsoleCommands the second ConsoleMessage argument, true,
    /// is passed for exactly the entries whose name starts with SET, and for none of the GET,
    /// Reboot or Turn Off entries. The inline ECB entries follow a three-byte pattern where the
    /// first two bytes pick the item and the last byte is 1 for its GET and 0 for its SET, e.g.
    /// Device Name is {0, 4, 1} to read and {0, 4, 0} to write; Reboot and Turn Off carry only two
    /// bytes.
    /// </summary>
    internal static class ConsoleTypes
    {
        /// <summary>
        /// ECB commands. Literal entries give their bytes inline; the rest copy an array from
        /// NorbelorProtocolForEcb.COMMANDS into a new list, so editing the list here leaves the
        /// protocol table untouched. A key missing from COMMANDS makes the first use of this class
        /// throw while the static fields are initialised.
        /// </summary>
        public static Dictionary<string, ConsoleMessage> EcbConsoleCommands { get; } = new Dictionary<string, ConsoleMessage>
        {
            {"GET Serial Number", new ConsoleMessage(new List<byte> {0, 0, 1})},
            {"GET Software Revision", new ConsoleMessage(new List<byte> {0, 1, 1})},
            {"GET Hardware Revision", new ConsoleMessage(new List<byte> {0, 2, 1})},
            {"GET Device Name", new ConsoleMessage(new List<byte> {0, 4, 1})},

            { "GET Tap Static", new ConsoleMessage(new List<byte>(NorbelorProtocolForEcb.COMMANDS[NorbelorProtocolForEcb.EcbCommandID.GET_TAP_STATIC])) },
            { "GET Cylinder Vol", new ConsoleMessage(new List<byte>(NorbelorProtocolForEcb.COMMANDS[NorbelorProtocolForEcb.EcbCommandID.GET_CYLINDER_VOLUME])) },
            { "GET Safety Margin", new ConsoleMessage(new List<byte>(NorbelorProtocolForEcb.COMMANDS[NorbelorProtocolForEcb.EcbCommandID.GET_SAFETY_MARGIN])) },
            { "GET Low Cylinder", new ConsoleMessage(new List<byte>(NorbelorProtocolForEcb.COMMANDS[NorbelorProtocolForEcb.EcbCommandID.GET_LOW_CYLINDER])) },
            { "GET Low Pressure", new ConsoleMessage(new List<byte>(NorbelorProtocolForEcb.COMMANDS[NorbelorProtocolForEcb.EcbCommandID.GET_LOW_PRESSURE])) },
            { "GET Consupmtion", new ConsoleMessage(new List<byte>(NorbelorProtocolForEcb.COMMANDS[NorbelorProtocolForEcb.EcbCommandID.GET_CONSUMPTION_LTR_MIN])) },
            { "GET Tap Pressure", new ConsoleMessage(new List<byte>(NorbelorProtocolForEcb.COMMANDS[NorbelorProtocolForEcb.EcbCommandID.GET_TAP_PRESSURE])) },
            { "GET Tap String", new ConsoleMessage(new List<byte>(NorbelorProtocolForEcb.COMMANDS[NorbelorProtocolForEcb.EcbCommandID.GET_TAP_STR])) },
            { "GET UTC", new ConsoleMessage(new List<byte>(NorbelorProtocolForEcb.COMMANDS[NorbelorProtocolForEcb.EcbCommandID.GET_UTC])) },
            { "GET ECO ACK FF WDRAW", new ConsoleMessage(new List<byte>(NorbelorProtocolForEcb.COMMANDS[NorbelorProtocolForEcb.EcbCommandID.GET_ECO_ACK])) },
            { "GET Rapid Deployment", new ConsoleMessage(new List<byte>(NorbelorProtocolForEcb.COMMANDS[NorbelorProtocolForEcb.EcbCommandID.GET_RAPID_DEPLOYMENT])) },
            { "GET Rapid Deployment String", new ConsoleMessage(new List<byte>(NorbelorProtocolForEcb.COMMANDS[NorbelorProtocolForEcb.EcbCommandID.GET_RAPID_DEPLOYMENT_STRING])) },
            { "GET Reentry Low Cyl", new ConsoleMessage(new List<byte>(NorbelorProtocolForEcb.COMMANDS[NorbelorProtocolForEcb.EcbCommandID.GET_REENTRY_LOW_CYLINDER])) },
            { "GET 50P WD ECO ACK", new ConsoleMessage(new List<byte>(NorbelorProtocolForEcb.COMMANDS[NorbelorProtocolForEcb.EcbCommandID.GET_50P_WD_ECO_ACK])) },

            {"Reboot Device", new ConsoleMessage(new List<byte> {6, 0})},
            {"Turn Off Device", new ConsoleMessage(new List<byte> {6, 1})},
            {"SET Device Name", new ConsoleMessage(new List<byte> {0, 4, 0}, true)},
            {"SET Serial Number", new ConsoleMessage(new List<byte> {0, 0, 0}, true)},

            { "SET Tap Static", new ConsoleMessage(new List<byte>(NorbelorProtocolForEcb.COMMANDS[NorbelorProtocolForEcb.EcbCommandID.SET_TAP_STATIC]), true) },
            { "SET Cylinder Vol", new ConsoleMessage(new List<byte>(NorbelorProtocolForEcb.COMMANDS[NorbelorProtocolForEcb.EcbCommandID.SET_CYLINDER_VOLUME]), true) },
            { "SET Safety Margin", new ConsoleMessage(new List<byte>(NorbelorProtocolForEcb.COMMANDS[NorbelorProtocolForEcb.EcbCommandID.SET_SAFETY_MARGIN]), true) },
            { "SET Low Cylinder", new ConsoleMessage(new List<byte>(NorbelorProtocolForEcb.COMMANDS[NorbelorProtocolForEcb.EcbCommandID.SET_LOW_CYLINDER]), true) },
            { "SET Low Pressure", new ConsoleMessage(new List<byte>(NorbelorProtocolForEcb.COMMANDS[NorbelorProtocolForEcb.EcbCommandID.SET_LOW_PRESSURE]), true) },
            { "SET Consupmtion", new ConsoleMessage(new List<byte>(NorbelorProtocolForEcb.COMMANDS[NorbelorProtocolForEcb.EcbCommandID.SET_CONSUMPTION_LTR_MIN]), true) },
            { "SET Tap Pressure", new ConsoleMessage(new List<byte>(NorbelorProtocolForEcb.COMMANDS[NorbelorProtocolForEcb.EcbCommandID.SET_TAP_PRESSURE]), true) },
            { "SET Tap String", new ConsoleMessage(new List<byte>(NorbelorProtocolForEcb.COMMANDS[NorbelorProtocolForEcb.EcbCommandID.SET_TAP_STR]), true) },
            { "SET UTC", new ConsoleMessage(new List<byte>(NorbelorProtocolForEcb.COMMANDS[NorbelorProtocolForEcb.EcbCommandID.SET_UTC]), true) },
            { "SET ECO ACK FF WDRAW", new ConsoleMessage(new List<byte>(NorbelorProtocolForEcb.COMMANDS[NorbelorProtocolForEcb.EcbCommandID.SET_ECO_ACK]), true) },
            { "SET Rapid Deployment", new ConsoleMessage(new List<byte>(NorbelorProtocolForEcb.COMMANDS[NorbelorProtocolForEcb.EcbCommandID.SET_RAPID_DEPLOYMENT]), true) },
            { "SET Rapid Deployment String", new ConsoleMessage(new List<byte>(NorbelorProtocolForEcb.COMMANDS[NorbelorProtocolForEcb.EcbCommandID.SET_RAPID_DEPLOYMENT_STRING]), true) },
            { "SET Reentry Low Cyl", new ConsoleMessage(new List<byte>(NorbelorProtocolForEcb.COMMANDS[NorbelorProtocolForEcb.EcbCommandID.SET_REENTRY_LOW_CYLINDER]), true) },
            { "SET 50P WD ECO ACK", new ConsoleMessage(new List<byte>(NorbelorProtocolForEcb.COMMANDS[NorbelorProtocolForEcb.EcbCommandID.SET_50P_WD_ECO_ACK]), true) }
        };

        /// <summary>
        /// Every Spirocom command is exactly four bytes, and none passes the second ConsoleMessage
        /// argument. Entries are grouped so that all choices for one setting share their first two
        /// bytes and differ only in the last two: the ConnectionType entries all start 0x00, 0x04
        /// and end 0x00 0x01, 0x00 0x02 or 0x00 0x03. Values inside a group are not always
        /// consecutive (the Vpu group uses 1, 2 and 4), so the last byte of a new entry can't be
        /// derived by counting from its neighbours. Restart, Turn off and both Save entries end in
        /// two zero bytes.
        /// </summary>
        public static Dictionary<string, ConsoleMessage> SpirocomConsoleCommands { get; } = new Dictionary<string, ConsoleMessage>()
        {
                { "ConnectionType Rai", new ConsoleMessage(new List<byte>(){ 0x00, 0x04, 0x00, 0x01 })},
                { "ConnectionType Bluetooth", new ConsoleMessage(new List<byte>(){ 0x00, 0x04, 0x00, 0x02 })},
                { "ConnectionType Cord", new ConsoleMessage(new List<byte>(){ 0x00, 0x04, 0x00, 0x03 })},

                { "Vpu Off", new ConsoleMessage(new List<byte>(){ 0x01, 0x00, 0x00, 0x01 })},
                { "Vpu Xor Toggle", new ConsoleMessage(new List<byte>(){ 0x01, 0x00, 0x00, 0x02 })},
                { "Vpu On", new ConsoleMessage(new List<byte>(){ 0x01, 0x00, 0x00, 0x04 })},

                { "VpuAmp Low", new ConsoleMessage(new List<byte>(){ 0x01, 0x01, 0x00, 0x01 })},
                { "VpuAmp LMid", new ConsoleMessage(new List<byte>(){ 0x01, 0x01, 0x00, 0x02 })},
                { "VpuAmp High", new ConsoleMessage(new List<byte>(){ 0x01, 0x01, 0x00, 0x03 })},

                { "TeamTalk Enable", new ConsoleMessage(new List<byte>(){ 0x01, 0x02, 0x00, 0x00 })},
                { "TeamTalk Disable", new ConsoleMessage(new List<byte>(){ 0x01, 0x02, 0x00, 0x01 })},

                { "LockedGroup Off", new ConsoleMessage(new List<byte>(){ 0x05, 0x00, 0x00, 0x01 })},
                { "LockedGroup On", new ConsoleMessage(new List<byte>(){ 0x05, 0x00, 0x00, 0x02 })},

                { "MuteMic Disable", new ConsoleMessage(new List<byte>(){ 0x05, 0x01, 0x00, 0x01 })},
                { "MuteMic Enable", new ConsoleMessage(new List<byte>(){ 0x05, 0x01, 0x00, 0x02 })},

                { "RadioType MotorolaApx6000", new ConsoleMessage(new List<byte>(){ 0x05, 0x02, 0x00, 0x02 })},
                { "RadioType SepuraStp9000", new ConsoleMessage(new List<byte>(){ 0x05, 0x02, 0x00, 0x03 })},
                { "RadioType Viking6000", new ConsoleMessage(new List<byte>(){ 0x05, 0x02, 0x00, 0x04 })},
                { "RadioType SepuraSc20", new ConsoleMessage(new List<byte>(){ 0x05, 0x02, 0x00, 0x05 })},
                { "RadioType PrymeBlue", new ConsoleMessage(new List<byte>(){ 0x05, 0x02, 0x00, 0x06 })},
                { "RadioType SepuraSc21", new ConsoleMessage(new List<byte>(){ 0x05, 0x02, 0x00, 0x07 })},
                { "RadioType SepuraStp8x", new ConsoleMessage(new List<byte>(){ 0x05, 0x02, 0x00, 0x08 })},
                { "RadioType VikingVp5000", new ConsoleMessage(new List<byte>(){ 0x05, 0x02, 0x00, 0x09 })},
                { "RadioType Icom40xx", new ConsoleMessage(new List<byte>(){ 0x05, 0x02, 0x00, 0x0A })},
                { "RadioType Harris", new ConsoleMessage(new List<byte>(){ 0x05, 0x02, 0x00, 0x0B })},
                { "RadioType Mototrbo", new ConsoleMessage(new List<byte>(){ 0x05, 0x02, 0x00, 0x0C })},

                { "BluetoothType Internal", new ConsoleMessage(new List<byte>(){ 0x05, 0x03, 0x00, 0x01 })},
                { "BluetoothType PrymeBlueBt", new ConsoleMessage(new List<byte>(){ 0x05, 0x03, 0x00, 0x02 })},

                { "System Mode Normal", new ConsoleMessage(new List<byte>(){ 0x04, 0x02, 0x00, 0x01 })},
                { "System Mode Configuration", new ConsoleMessage(new List<byte>(){ 0x04, 0x02, 0x00, 0x02 })},
                { "System Mode Bt Pairing", new ConsoleMessage(new List<byte>(){ 0x04, 0x02, 0x00, 0x03 })},


                { "Restart", new ConsoleMessage(new List<byte>(){ 0x04, 0x00, 0x00, 0x00 })},
                { "Turn off", new ConsoleMessage(new List<byte>(){ 0x04, 0x01, 0x00, 0x00 })},

                { "Save with restart", new ConsoleMessage(new List<byte>(){ 0x03, 0x00, 0x00, 0x00 })},
                { "Save without restart", new ConsoleMessage(new List<byte>(){ 0x03, 0x01, 0x00, 0x00 })}
        };

        /// <summary>
        /// NLight uses only three-byte read requests, and each one carries the same bytes as the
        /// ECB entry of the same name; GET Hardware Type, item 0x03, is the one key with no ECB
        /// counterpart. The final 0x01 matches the last byte of the ECB GET entries, and no entry
        /// here passes the second ConsoleMessage argument, so this table holds no write command for
        /// NLight.
        /// </summary>
        public static Dictionary<string, ConsoleMessage> NLightConsoleCommands { get; } = new Dictionary<string, ConsoleMessage>
        {
                { "GET Serial Number", new ConsoleMessage(new List<byte>(){ 0x00, 0x00, 0x01 })},
                { "GET Software Revision", new ConsoleMessage(new List<byte>(){ 0x00, 0x01, 0x01 })},
                { "GET Hardware Type", new ConsoleMessage(new List<byte>(){ 0x00, 0x03, 0x01 })},
                { "GET Hardware Revision", new ConsoleMessage(new List<byte>(){ 0x00, 0x02, 0x01 })},
                { "GET Device Name", new ConsoleMessage(new List<byte>(){ 0x00, 0x04, 0x01 })}
        };
    }
}
