/*
 * Holds a chapter's column names as a string list. ToString joins them with the shared separator
 * and, unlike CsvFileEntry, leaves separators inside names unchanged.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CytaDor.Utilities;

namespace CytaDor.DataBase.Csv
{
    internal class CsvFileHeader : List<string>
    {
        public int NumberOfColums
        {
            get
            {
                return this.Count;
            }
        }

        public CsvFileHeader()
        {
        }

        public CsvFileHeader(List<string> strings)
        {
            this.AddRange(strings);
        }

        public override string ToString()
        {
            return String.Join(CsvFile.Seperator.ToString(), this.ToArray());
        }
    }
}
