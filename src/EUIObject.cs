/*
 * Holds an EUI as a growable byte list that can be built from a byte array or a hex string, read
 * or padded through the indexer, and turned back into hex text. Equals, GetHashCode and the ==
 * operators all work on the content, so two instances with the same bytes in the same order count
 * as equal and hash alike.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace CytaDor 
{
    public class EUIObject : IEquatable<EUIObject>
    {
        /// <summary>
        /// Backing bytes; each constructor replaces this list, and the indexer setter is the only
        /// member that grows it.
        /// </summary>
        private List<byte> _euibyte;

        public int Length
        {
            get
            {
                return _euibyte.Count;
            }
        }

        public EUIObject()
        {
            _euibyte = new List<byte>();
        }

        public EUIObject(byte[] euiByte)
            :this()
        {
            // The List constructor copies the array, so later changes to the caller's array do not
            // reach this EUI.
            _euibyte = new List<byte>(euiByte);
        }

        public EUIObject(string euiString)
            : this()
        {
            _euibyte = new List<byte>(Utility.convertHexStringToByteArray(euiString));
        }

        public byte[] ToArray()
        {
            return _euibyte.ToArray();
        }

        public int this[int key]
        {
            get
            {
                return _euibyte[key];
            }
            set
            {
                // Writing past the end pads with zero bytes first: setting index 5 on a 2-byte EUI
                // appends zeros at indexes 2 to 5, then stores the value at 5.
                if (_euibyte.Count <= key)
                {
                    while (_euibyte.Count <= key)
                    {
                        _euibyte.Add(0);
                    }
                }

                // The int is narrowed to its low byte, so 300 is stored as 44.
                _euibyte[key] = (byte)value;
            }
        }
        public override string ToString()
        {
            return Utility.ByteArrayToHexString(_euibyte.ToArray());
        }

        /// <summary>
        /// Get hash code for this EUI.
        /// </summary>
        /// <returns>Hash code.</returns>
        public override int GetHashCode()
        {
            // Sums the bytes, so equal EUIs get equal hashes, and reordered bytes share one too:
            // 01 02 and 02 01 both give 3.
            int value = 0;

            foreach (byte val in _euibyte)
            {
                value += val;
            }
            return value;
        }

        public override bool Equals(object eui)
        {
            return Equals(eui as EUIObject);
        }

        public virtual bool Equals(EUIObject euiObj)
        {
            // If parameter is null return false.
            if (euiObj == (object)null)
            {
                return false;
            }

            // Optimization for a common success case.
            if ((object)this == euiObj)
            {
                return true;
            }

            // Return true if the fields match.
            return AreEuiArraysEqual(ToArray(), euiObj.ToArray()) && Length == euiObj.Length;
        }

        private bool AreEuiArraysEqual(byte[] a1, byte[] a2)
        {
            if (a1.Length != a2.Length) return false;
            for (int i = 0; i < a1.Length; i++)
                if (a1[i] != a2[i]) return false;
            return true;
        }

        public static bool operator ==(EUIObject eui1, EUIObject eui2)
        {
            // The reference check comes first so that two null operands compare equal without
            // calling Equals.
            if (Object.ReferenceEquals(eui1, eui2))
            {
                return true;
            }

            if (((object)eui1 == null) || ((object)eui2 == null))
            {
                return false;
            }

            return eui1.Equals(eui2);
        }
        public static bool operator !=(EUIObject eui1, EUIObject eui2)
        {
            return !(eui1 == eui2);
        }
    }
}
