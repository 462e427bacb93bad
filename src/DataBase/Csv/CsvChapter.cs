using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace CytaDor.DataBase.Csv
{
    /// <summary>
    /// A named block of a CSV file: one header row of column names followed by data rows, closed by
    /// an end marker when saved.
    /// </summary>
    internal class CsvChapter
    {
        CsvFileHeader _header = new CsvFileHeader();
        /// <summary>
        /// The <see cref="CsvFileHeader"/> that contains the column names.
        /// </summary>
        public CsvFileHeader Header
        {
            get { return _header; }
            set { _header = value; }
        }

        List<CsvFileEntry> _entries = new List<CsvFileEntry>();
        /// <summary>
        /// The <see cref="CsvFileEntry"/> items that contain all data of this chapter.
        /// </summary>
        public ReadOnlyCollection<CsvFileEntry> Entries
        {
            // Callers get a read-only view; new rows go through AddEntry so the list itself cannot
            // be replaced or cleared from outside.
            get { return _entries.AsReadOnly(); }
        }

        /// <summary>
        /// Creates a new instance of <see cref="CsvChapter"/>.
        /// </summary>
        public CsvChapter() { }
        public CsvChapter(CsvFileHeader header) : this() { _header = header; }

        /// <summary>
        /// Add a new entry to the chapter.
        /// </summary>
        public void AddEntry(CsvFileEntry entry)
        {
            _entries.Add(entry);
        }
    }
}
