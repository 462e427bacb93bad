using System;
using System.Linq;

using System.Runtime.InteropServices; //Marshal

namespace CytaDor
{
    /// <summary>
    /// Defines the <see cref="Utility" />.
    /// </summary>
    static class Utility
    {

        /// <summary>
        /// Defines the cubicInchConstant.
        /// </summary>
        private static double cubicInchConstant = 61.0237441;

        /// <summary>
        /// The ReachedBottom.
        /// </summary>
        /// <param name="rtb">The rtb<see cref="System.Windows.Forms.RichTextBox"/>.</param>
        /// <returns>The <see cref="bool"/>.</returns>
        public static bool ReachedBottom(this System.Windows.Forms.RichTextBox rtb)
        {

#pragma warning disable S3218 // Inner class members should not shadow outer class "static" or type members
            // SCROLLINFO is passed to user32 by reference, and cbSize must hold the struct size
            // before the call.
            SCROLLINFO scrollInfo = new SCROLLINFO();
            scrollInfo.cbSize = Marshal.SizeOf(scrollInfo);
            // The mask asks for range, track position and page size, the three values that the
            // bottom check below reads.
            scrollInfo.fMask = (int)(SIF.SIF_RANGE | SIF.SIF_TRACKPOS | SIF.SIF_PAGE);
            GetScrollInfo(rtb.Handle, (int)ScrollBarDirection.SB_VERT, ref scrollInfo);

            // -4 is my addition to fix a bug where the richTextBox did not autoscroll
#pragma warning restore 
            return scrollInfo.max - 4 <= scrollInfo.nTrackPos + scrollInfo.nPage;
        }
        #region hide_scroll_definitions

        /// <summary>
        /// Defines the SCROLLINFO.
        /// </summary>
        public struct SCROLLINFO
        {
            /// <summary>
            /// Defines the cbSize.
            /// </summary>
            public int cbSize;
            /// <summary>
            /// Defines the fMask.
            /// </summary>
            public int fMask;
            /// <summary>
            /// Defines the min.
            /// </summary>
            public int min;
            /// <summary>
            /// Defines the max.
            /// </summary>
            public int max;
            /// <summary>
            /// Defines the nPage.
            /// </summary>
            public int nPage;
            /// <summary>
            /// Defines the nPos.
            /// </summary>
            public int nPos;
            /// <summary>
            /// Defines the nTrackPos.
            /// </summary>
            public int nTrackPos;
        }

        /// <summary>
        /// Defines the SIF mask bits of SCROLLINFO.fMask (Win32 values).
        /// </summary>
        [Flags]
        public enum SIF
        {
            SIF_RANGE = 0x1,
            SIF_PAGE = 0x2,
            SIF_TRACKPOS = 0x10
        }

        /// <summary>
        /// Defines the scroll bar passed as nBar to GetScrollInfo (Win32 values).
        /// </summary>
        public enum ScrollBarDirection
        {
            SB_VERT = 1
        }

        /// <summary>
        /// The GetScrollInfo.
        /// </summary>
        /// <param name="hwnd">The hwnd<see cref="IntPtr"/>.</param>
        /// <param name="nBar">The nBar<see cref="int"/>.</param>
        /// <param name="scrollInfo">The scrollInfo<see cref="SCROLLINFO"/>.</param>
        /// <returns>The <see cref="int"/>.</returns>
        [DllImport("user32")]
        static extern int GetScrollInfo(IntPtr hwnd, int nBar, ref SCROLLINFO scrollInfo);
        #endregion

        #region Functions to create a bytearray from certain data types

        /// <summary>
        /// The ConvertLitersToCubicInch.
        /// </summary>
        /// <param name="liters">The liters<see cref="double"/>.</param>
        /// <returns>The <see cref="double"/>.</returns>
        public static double ConvertLitersToCubicInch(double liters)
        {
            // Liters times 61.0237441 gives cubic inches, so 2 L gives about 122.05 in³.
            return liters * cubicInchConstant;
        }

        /// <summary>
        /// The ByteArrayToUint32.
        /// </summary>
        /// <param name="b">The b<see cref="byte[]"/>.</param>
        /// <returns>The <see cref="uint"/>.</returns>
        public static uint ByteArrayToUint32(byte[] b)
        {
            uint temp;
            // Big-endian: b[0] is the most significant byte, so {0x01,0x02,0x03,0x04} gives
            // 0x01020304. The array needs at least 4 bytes, and any extra bytes are ignored.
            temp = (uint)0 + (uint)b[0] * ((uint)1 << 24);
            temp += (uint)b[1] * ((uint)1 << 16);
            temp += (uint)b[2] * ((uint)1 << 8);
            temp += (uint)b[3];
            return temp;
        }
        /// <summary>
        /// The ByteArrayToUshort.
        /// </summary>
        /// <param name="b">The b<see cref="byte[]"/>.</param>
        /// <returns>The <see cref="ushort"/>.</returns>
        public static ushort ByteArrayToUshort(this byte[] b)
        {
            ushort temp;
            // Big-endian: {0x12,0x34} gives 0x1234, and the array needs at least 2 bytes.
            temp = (ushort)(0 + (ushort)((ushort)b[0] << 8));
            temp += (ushort)b[1];
            return temp;
        }
        /// <summary>
        /// The UshortToByteArray.
        /// </summary>
        /// <param name="u">The u<see cref="ushort"/>.</param>
        /// <returns>The <see cref="byte[]"/>.</returns>
        public static byte[] UshortToByteArray(this ushort u)
        {
            byte[] array = new byte[2] { 0, 0 };
            // The high byte comes first, so 0x1234 gives {0x12,0x34}, the reverse of
            // ByteArrayToUshort.
            array[0] = (byte)((u) >> 8);
            array[1] = (byte)(u);
            return array;
        }
        /// <summary>
        /// The Uint32ToByteArray.
        /// </summary>
        /// <param name="u">The u<see cref="uint"/>.</param>
        /// <returns>The <see cref="byte[]"/>.</returns>
        public static byte[] Uint32ToByteArray(uint u)
        {
            byte[] array = new byte[4] { 0, 0, 0, 0 };
            // The most significant byte comes first, so 0x01020304 gives {0x01,0x02,0x03,0x04}.
            array[0] = (byte)((u) >> 24);
            array[1] = (byte)((u) >> 16);
            array[2] = (byte)((u) >> 8);
            array[3] = (byte)(u);
            return array;
        }
        #endregion

        #region Byte conversion functions to Hex strings and back
        /// <summary>
        /// The ByteArrayToHexString.
        /// </summary>
        /// <param name="data">The data<see cref="byte[]"/>.</param>
        /// <returns>The <see cref="string"/>.</returns>
        public static string ByteArrayToHexString(byte[] data)
        {
            string temp = "";
            byte c = 0;
            byte d = 0;
            data.Reverse();

            // Bytes are written from the last index to the first, so {0x12,0xAB} gives "AB12".
            // Each byte gives two upper-case characters, and an empty array gives an empty string.
            for (int i = (data.Length - 1); i >= 0; i--)
            {
                d = (byte)(data[i] & 0x0F);
                c = (byte)((data[i] & 0xF0) >> 4);

                if (c < 10)
                {
                    temp += ((char)(c + (byte)'0')).ToString();
                }
                else
                {
                    // c - 9 + '@' maps 10 to 'A' and 15 to 'F'.
                    temp += ((char)(c - 9 + (byte)'@')).ToString();
                }

                if (d < 10)
                {
                    temp += ((char)(d + (byte)'0')).ToString();
                }
                else
                {
                    temp += ((char)(d - 9 + (byte)'@')).ToString();
                }

            }
            return temp;
        }

        /// <summary>
        /// The IsArrayEqualTo.
        /// </summary>
        /// <param name="a1">The a1<see cref="byte[]"/>.</param>
        /// <param name="a2">The a2<see cref="byte[]"/>.</param>
        /// <returns>The <see cref="bool"/>.</returns>
        public static Boolean IsArrayEqualTo(byte[] a1, byte[] a2)
        {
            // Arrays of different lengths are never equal, and two empty arrays are equal.
            if (a1.Length == a2.Length)
            {
                for (int i = 0; i < a1.Length; i++)
                {
                    if (a1[i] != a2[i])
                    {
                        return false;
                    }
                }
                return true;
            }
            return false;
        }
        /// <summary>
        /// The convertHexStringToUInt64.
        /// </summary>
        /// <param name="value">The value<see cref="string"/>.</param>
        /// <returns>The <see cref="UInt64"/>.</returns>
        public static UInt64 convertHexStringToUInt64(string value)
        {
            UInt64 temp = 0;
            // Every character is weighted by its distance from the end, so "1F" gives 1*16 + 15 =
            // 31.
            int hexadecimalPlace = value.Length;
            foreach (char b in value)
            {
                hexadecimalPlace--;
                //if it is larger then 9, it is a hexadecimal character
                if (char.IsDigit(b))
                {
                    temp += (((UInt64)(Convert.ToByte(b) & 0x0F)) << (4 * hexadecimalPlace));
                }
                else
                {
                    // A non-digit is taken as a letter; the low four bits of 'A' and of 'a' are
                    // both 1, and adding 9 makes them 10. No other character is checked.
                    temp += ((UInt64)(((byte)b & 0x0F) + 9)) << (4 * hexadecimalPlace);
                }
            }
            return temp;
        }

        /// <summary>
        /// The convertHexStringToByteArray.
        /// </summary>
        /// <param name="value">The value<see cref="string"/>.</param>
        /// <returns>The <see cref="byte[]"/>.</returns>
        public static byte[] convertHexStringToByteArray(string value)
        {
            //check if the given string is a negative 2's complement hex value
            bool is2sComplement = false;
            if (value.StartsWith("-"))
            {
                value = value.Substring(1);
                is2sComplement = true;
            }
            if (value.Length % 2 == 1)
            {
                value = "0" + value;
            }
            //create a byte array that has the length of the numBytes of the hex sting pluss 1
            // if it is an odd hex string
            int numBytes = value.Length / 2 + value.Length % 2;
            byte[] returnArray = new byte[numBytes];
            int valueIndex = 0;

            // for each byte in the returnarray
            for (int byteIndex = numBytes - 1; byteIndex >= 0; byteIndex--)
            {
                // The characters are read in order from the front; an odd length is padded with a
                // leading zero, so "ABC" gives {0xBC,0x0A}.
                for (int i = 0; i < 2; valueIndex++, i++)
                {
                    // if it is a odd hex sting this will be true if it is reached again
                    if (valueIndex >= value.Length)
                    {
                        break;
                    }
                    if (char.IsDigit(value[valueIndex]))
                    {
                        byte temp = (byte)char.GetNumericValue(value[valueIndex]);
                        returnArray[byteIndex] = (byte)((returnArray[byteIndex] << 4) | temp);
                    }
                    else
                    {
                        // A character that is not a digit and not A to F, in either case, leaves
                        // the byte unchanged.
                        switch (value[valueIndex])
                        {
                            case 'A':
                                returnArray[byteIndex] = (byte)((returnArray[byteIndex] << 4) | 0x0a);
                                break;
                            case 'B':
                                returnArray[byteIndex] = (byte)((returnArray[byteIndex] << 4) | 0x0b);
                                break;
                            case 'C':
                                returnArray[byteIndex] = (byte)((returnArray[byteIndex] << 4) | 0x0c);
                                break;
                            case 'D':
                                returnArray[byteIndex] = (byte)((returnArray[byteIndex] << 4) | 0x0d);
                                break;
                            case 'E':
                                returnArray[byteIndex] = (byte)((returnArray[byteIndex] << 4) | 0x0e);
                                break;
                            case 'F':
                                returnArray[byteIndex] = (byte)((returnArray[byteIndex] << 4) | 0x0f);
                                break;
                            case 'a':
                                returnArray[byteIndex] = (byte)((returnArray[byteIndex] << 4) | 0x0a);
                                break;
                            case 'b':
                                returnArray[byteIndex] = (byte)((returnArray[byteIndex] << 4) | 0x0b);
                                break;
                            case 'c':
                                returnArray[byteIndex] = (byte)((returnArray[byteIndex] << 4) | 0x0c);
                                break;
                            case 'd':
                                returnArray[byteIndex] = (byte)((returnArray[byteIndex] << 4) | 0x0d);
                                break;
                            case 'e':
                                returnArray[byteIndex] = (byte)((returnArray[byteIndex] << 4) | 0x0e);
                                break;
                            case 'f':
                                returnArray[byteIndex] = (byte)((returnArray[byteIndex] << 4) | 0x0f);
                                break;
                        }
                    }
                }
                if (is2sComplement)
                {
                    // A leading '-' inverts each byte; one is added over the whole array below.
                    returnArray[byteIndex] = (byte)~returnArray[byteIndex];
                }
            }
            if (is2sComplement)
            {
                for (int i = 0; i < numBytes && ++returnArray[i] == 0; i++) { }
            }
            return returnArray;
        }
        /// <summary>
        /// The convertStringToByte.
        /// </summary>
        /// <param name="value">The value<see cref="string"/>.</param>
        /// <returns>The <see cref="byte"/>.</returns>
        public static byte convertStringToByte(string value)
        {
            byte returnValue;
            //check if the given string is a negative 2's complement hex value
            if (value.StartsWith("-"))
            {
                value = value.Substring(1);
                // "-1" gives 255 and "-128" gives 128. The value is parsed as a decimal, and
                // anything outside the byte range wraps when cast.
                returnValue = (byte)(256 - int.Parse(value));
            }
            else
            {
                returnValue = (byte)int.Parse(value);
            }
            return returnValue;
        }
        /// <summary>
        /// The HexToUshort.
        /// </summary>
        /// <param name="hexStr">The hexStr<see cref="string"/>.</param>
        /// <returns>The <see cref="ushort"/>.</returns>
        public static ushort HexToUshort(string hexStr)
        {
            ushort tempNumber = 0;
            short sInx = (short)hexStr.Length;
            ushort tempChar = 0;

            // At most four hex characters fit in 16 bits; an empty string returns 0.
            if (hexStr.Length > 4)
            {
                throw new Exception("the hexadecimal string is to large to fit in a ushort");
            }

            //for each character in hexStr
            for (sInx = 0; sInx < hexStr.Length; sInx++)
            {
                // convert hexStr[sInx] to  a number and store it temporary in the tempChar variable
                tempChar = HexCharToByte(hexStr[sInx]);
                // if the tempChar variable does not contain a hexdigit or if there are more then 4 bytes in hexStr
                if (tempChar == byte.MaxValue || sInx >= 4)
                {
                    // throw an exception
                    throw new Exception("Trying to convert a non hexadecimal string to number");
                }
                // tharefore we assume that the the byte is numberbyte and added by the 16(*16) on the correct place.
                tempNumber += (ushort)(tempChar << ((hexStr.Length - sInx - 1) * 4));
            }
            return tempNumber;
        }
        /// <summary>
        /// The HexCharToByte.
        /// </summary>
        /// <param name="c">The c<see cref="char"/>.</param>
        /// <returns>The <see cref="byte"/>.</returns>
        public static byte HexCharToByte(char c)
        {
            // char.IsDigit also accepts Unicode digits from other scripts, and GetNumericValue
            // returns their value.
            if (char.IsDigit(c))
            {
                return (byte)char.GetNumericValue(c);
            }
            switch (c)
            {
                case 'A':
                case 'a': return 0x0a;
                case 'B':
                case 'b': return 0x0b;
                case 'C':
                case 'c': return 0x0c;
                case 'D':
                case 'd': return 0x0d;
                case 'E':
                case 'e': return 0x0e;
                case 'F':
                case 'f': return 0x0f;
                // 0xFF marks a character that is not hex; callers compare against byte.MaxValue.
                default: return 0xFF;

            }
        }
        /// <summary>
        /// The isValueValideHexNuber.
        /// </summary>
        /// <param name="value">The value<see cref="string"/>.</param>
        /// <returns>The <see cref="bool"/>.</returns>
        public static bool isValueValideHexNuber(string value)
        {
            foreach (var ch in value)
            {
                if (!isValueValideHexNuber(ch))
                {
                    return false;
                }
            }
            return true;
        }
        /// <summary>
        /// The isValueValideHexNuber.
        /// </summary>
        /// <param name="c">The c<see cref="char"/>.</param>
        /// <returns>The <see cref="bool"/>.</returns>
        public static Boolean isValueValideHexNuber(char c)
        {
            // Only A to F in either case pass among letters; for other characters char.IsNumber is
            // broader than hex digits.
            if (char.IsLetter(c))
            {
                switch (c)
                {
                    case 'A':
                    case 'a':
                    case 'B':
                    case 'b':
                    case 'C':
                    case 'c':
                    case 'D':
                    case 'd':
                    case 'E':
                    case 'e':
                    case 'F':
                    case 'f':
                        break;
                    default:
                        return false;
                }
            }
            else if (!char.IsNumber(c))
            {
                return false;
            }
            return true;
        }
        #endregion


        #region Pressure functionst
        /// <summary>
        /// The ConvertPsiToBar.
        /// </summary>
        /// <param name="psiVal">The psiVal<see cref="float"/>.</param>
        /// <returns>The <see cref="float"/>.</returns>
        public static float ConvertPsiToBar(float psiVal)
        {
            // One bar is 14.503774 psi, so 29.0075 psi gives about 2 bar.
            return psiVal / (float)14.503774;
        }
        /// <summary>
        /// The ConvertBarToPsi.
        /// </summary>
        /// <param name="barValue">The barValue<see cref="float"/>.</param>
        /// <returns>The <see cref="float"/>.</returns>
        public static float ConvertBarToPsi(float barValue)
        {
            return barValue * (float)14.503774;
        }
        #endregion

        #region FlowFunctions
        /// <summary>
        /// The ConvertLitersPerMinToCubicInchPerMin.
        /// </summary>
        /// <param name="LiterPerMin">The LiterPerMin<see cref="float"/>.</param>
        /// <returns>The <see cref="float"/>.</returns>
        public static float ConvertLitersPerMinToCubicInchPerMin(float LiterPerMin)
        {
            // This uses a rounded factor of 61.024, so the result can differ slightly from
            // ConvertLitersToCubicInch for the same amount.
            return LiterPerMin * (float)61.024;
        }
        #endregion

        #region Temperature Functions
        /// <summary>
        /// The ConvertCtoF.
        /// </summary>
        /// <param name="c">The c<see cref="float"/>.</param>
        /// <returns>The <see cref="float"/>.</returns>
        public static float ConvertCtoF(float c)
        {
            // 100 °C gives 212 °F, and 0 °C gives 32 °F.
            return (c * 1.8f) + 32;
        }
        /// <summary>
        /// The ConvertFtoC.
        /// </summary>
        /// <param name="f">The f<see cref="float"/>.</param>
        /// <returns>The <see cref="float"/>.</returns>
        public static float ConvertFtoC(float f)
        {
            // 212 °F gives 100 °C.
            return (f - 32) / 1.8f;
        }
        #endregion

    }
}
