/*
 * Turns a six-byte hardware revision reading into a product type name and a revision number.
 * SetHwRevisionValues splits the bytes into three 16-bit values. InterpretHwRevisionValues looks
 * up the first value in the HwRevList table to pick the product type, and the second value in the
 * same table to pick the revision number. GetHwRevision joins the two into display text. Product
 * type names come from OptionManager.GetOptionFormString, and a reading that matches no named
 * product yields the NA option string.
 */
using System.Collections.Generic;
using System.Linq;

namespace CytaDor.Devices.DeviceProperties
{
    public class HwRevisionSetting
    {
        /// <summary>
        /// Half-open ranges [LowerThreshold, UpperThreshold) follow each other without gaps or
        /// overlap from 0 up to 2359, so any value below 2359 matches exactly one entry and any
        /// higher value matches none. For example, 70 lies in [65, 114), which gives the
        /// SpirocomBT_EU product type and revision 2. Several ranges carry the NA product type, so
        /// a value in them still yields a revision number but no product name.
        /// </summary>
        private static readonly List<HwRevisionType> HwRevList = new List<HwRevisionType>
                                                                     {
                                                                         new HwRevisionType(0, 65, OptionManager.GetOptionFormString("SpirocomBT_US"), 1),
                                                                         new HwRevisionType(65, 114, OptionManager.GetOptionFormString("SpirocomBT_EU"), 2),
                                                                         new HwRevisionType(114, 163, OptionManager.GetOptionFormString("NA"), 3),
                                                                         new HwRevisionType(163, 212, OptionManager.GetOptionFormString("NA"), 4),
                                                                         new HwRevisionType(212, 311, OptionManager.GetOptionFormString("NA"), 5),
                                                                         new HwRevisionType(311, 409, OptionManager.GetOptionFormString("InCom_US"), 6),
                                                                         new HwRevisionType(409, 491, OptionManager.GetOptionFormString("InCom_EU"), 7),
                                                                         new HwRevisionType(491, 573, OptionManager.GetOptionFormString("NA"), 8),
                                                                         new HwRevisionType(573, 688, OptionManager.GetOptionFormString("NA"), 9),
                                                                         new HwRevisionType(688, 802, OptionManager.GetOptionFormString("NA"), 10),
                                                                         new HwRevisionType(802, 933, OptionManager.GetOptionFormString("RAIUS"), 11),
                                                                         new HwRevisionType(933, 1081, OptionManager.GetOptionFormString("RAIEU"), 12),
                                                                         new HwRevisionType(1081, 1228, OptionManager.GetOptionFormString("NA"), 13),
                                                                         new HwRevisionType(1228, 1392, OptionManager.GetOptionFormString("NA"), 14),
                                                                         new HwRevisionType(1392, 1556, OptionManager.GetOptionFormString("NA"), 15),
                                                                         new HwRevisionType(1556, 1753, OptionManager.GetOptionFormString("GENUS"), 16),
                                                                         new HwRevisionType(1753, 1949, OptionManager.GetOptionFormString("GENEU"), 17),
                                                                         new HwRevisionType(1949, 2146, OptionManager.GetOptionFormString("NA"), 18),
                                                                         new HwRevisionType(2146, 2359, OptionManager.GetOptionFormString("NA"), 19),
                                                                     };

        /// <summary>
        /// Raw values decoded from the last accepted six-byte input; they stay zero until
        /// SetHwRevisionValues succeeds.
        /// </summary>
        private ushort _revA;
        private ushort _revB;
        private ushort _revC;
        private string _productType;
        private int _hwRevision;

        public string ProductType
        {
            get
            {
                return _productType;
            }
            set
            {
                _productType = value;
            }
        }

        public int HwRevision
        {
            get
            {
                return _hwRevision;
            }
            set
            {
                _hwRevision = value;
            }
        }


        /// <summary>
        /// Both lookups use the same table: revA picks the product type column and revB the
        /// revision column. With revA = 70 and revB = 120, the result is the SpirocomBT_EU type at
        /// revision 3.
        /// </summary>
        private void InterpretHwRevisionValues(ushort revA, ushort revB, ushort revC)
        {
            ProductType = GetProductType(revA);
            HwRevision = GetHwRevisionValue(revB);
        }

        /// <summary>
        /// Checks every entry and keeps the last match. Because the ranges do not overlap, at most
        /// one can match; with no match, the NA option string is returned.
        /// </summary>
        private string GetProductType(ushort revA)
        {
            string productType = OptionManager.GetOptionFormString("NA");

            foreach (var v in HwRevList)
            {
                if(revA >= v.LowerThreshold && revA < v.UpperThreshold)
                {
                    productType = v.ProductType;
                }
            }

            return productType;
        }

        private int GetHwRevisionValue(ushort revB)
        {
            // int.MaxValue is what a revB of 2359 or more yields, since no range covers it.
            int hwRevision = int.MaxValue;

            foreach (var v in HwRevList)
            {
                if (revB >= v.LowerThreshold && revB < v.UpperThreshold)
                {
                    hwRevision = v.HwRevision;
                }
            }

            return hwRevision;
        }

        /// <summary>
        /// Ignores any input whose length is not exactly six, leaving the earlier values and
        /// results in place; a null input throws when its Length is read. Each two-byte pair is
        /// reversed before BitConverter.ToUInt16 reads it, so on a little-endian host the first
        /// byte of a pair is the high byte: bytes 0x00, 0x46 give 70.
        /// </summary>
        public void SetHwRevisionValues(byte[] input)
        {
            if(input.Length == 6)
            {
                _revA = System.BitConverter.ToUInt16(input.Skip(0).Take(2).Reverse().ToArray(), 0);
                _revB = System.BitConverter.ToUInt16(input.Skip(2).Take(2).Reverse().ToArray(), 0);
                _revC = System.BitConverter.ToUInt16(input.Skip(4).Take(2).Reverse().ToArray(), 0);
                InterpretHwRevisionValues(_revA, _revB, _revC);
            }
        }

        public string GetHwRevision()
        {
            string hwRevision = OptionManager.GetOptionFormString("NA");

            // A reading whose revA falls in an NA range, or outside the table, shows only the NA
            // text even when revB found a revision. Otherwise the result is the product type
            // followed by " Rev " and the number.
            if (ProductType != OptionManager.GetOptionFormString("NA"))
            {
                hwRevision = ProductType + " Rev " + HwRevision.ToString();
            }

            return hwRevision;
        }
    }

    /// <summary>
    /// One row of the lookup table: a value range plus the product type and revision number that
    /// the range maps to.
    /// </summary>
    internal class HwRevisionType
    {
        private ushort _lowerThreshold;
        private ushort _upperThreshold;
        private string _productType;
        private int _hwRevision;

        public HwRevisionType(ushort lowerThreshold, ushort upperThreshold, string productType, int hwRevision)
        {
            LowerThreshold = lowerThreshold;
            UpperThreshold = upperThreshold;
            ProductType = productType;
            HwRevision = hwRevision;
        }

        public ushort LowerThreshold
        {
            get
            {
                return _lowerThreshold;
            }
            set
            {
                _lowerThreshold = value;
            }
        }

        public ushort UpperThreshold
        {
            get
            {
                return _upperThreshold;
            }
            set
            {
                _upperThreshold = value;
            }
        }

        public string ProductType
        {
            get
            {
                return _productType;
            }
            set
            {
                _productType = value;
            }
        }

        public int HwRevision
        {
            get
            {
                return _hwRevision;
            }
            set
            {
                _hwRevision = value;
            }
        }
    }
}
