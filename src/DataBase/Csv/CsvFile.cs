using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Collections.ObjectModel;
using CytaDor.Utilities;

namespace CytaDor.DataBase.Csv
{
    internal class CsvFile
    {
        List<CsvChapter> _chapters = new List<CsvChapter>();
        public ReadOnlyCollection<CsvChapter> Chapters
        {
            get { return _chapters.AsReadOnly(); }
        }

        public Version FileVersionNumber { get; set; }
        /// <summary>
        /// Files with a higher version are rejected by Load, and a new instance starts with this
        /// version, so saved files carry 2.0.0.0.
        /// </summary>
        System.Version LatestFileVersionNumber = new Version(2, 0, 0, 0);

        /// <summary>
        /// The same separator is used by CsvFileHeader and CsvFileEntry when they write rows, and
        /// it is also trimmed off the version line on loading.
        /// </summary>
        public static char Seperator { get { return ';'; } }
        char[] _seperator = new[] { Seperator };
        /// <summary>
        /// ReadChapter ends a chapter at the first line that contains this text anywhere, not only
        /// at a line that equals it.
        /// </summary>
        const string endOfChapter = "endOfChapter";

        /// <summary>
        /// Creates a new instance of <see cref="CsvFile"/> with the latest file version number.
        /// </summary>
        public CsvFile()
        {
            FileVersionNumber = LatestFileVersionNumber;
        }

        /// <summary>
        /// Add a new chapter to the csv file.
        /// </summary>
        public void AddChapter(CsvChapter chapter)
        {
            _chapters.Add(chapter);
        }

        /// <summary>
        /// Loads the csv file.
        /// </summary>
        public bool Load(string path)
        {
            if (IsPathValid(path))
            {
                StreamReader reader = new StreamReader(path);
                try
                {
                    string line = reader.ReadLine();
                    line = line.Trim(new char[] { ' ', ';' });
                    FileVersionNumber = new Version(line);

                    if (FileVersionNumber > LatestFileVersionNumber)
                    {
                        LordaDexMessageBox.Show(OptionManager.GetLogFormString("newCsvFileNotSupported"), false);
                        return false;
                    }

                    CsvChapter newChapter = null;
                    // EndOfStream is tested first, so ReadChapter is always called with at least
                    // one line left for its header. A null result stops the loop.
                    while (!reader.EndOfStream && (newChapter = ReadChapter(reader)) != null)
                    {
                        _chapters.Add(newChapter);
                    }

                    //Not all data was loaded,
                    if (!reader.EndOfStream)
                    {
                        // This is reached when ReadChapter returned null before the end of the
                        // stream. Chapters read before the bad one remain in _chapters.
                        return false;
                    }
                }
                catch (Exception ex)
                {
                    LordaDexMessageBox.Show(ex.Message + Environment.NewLine + ex.StackTrace, true);
                    return false;
                }
                finally
                {
                    // The finally block also runs on the early return for a too-new version, so
                    // the file is closed on every path.
                    if (reader != null)
                        reader.Dispose();
                }
            }

            return true;
        }

        /// <summary>
        /// The first line becomes the header. Each following line up to the marker or the end of
        /// the stream must split into exactly as many fields as the header has names: for example,
        /// a 10-name header needs 10 fields, which is 9 separators. Any other count returns null
        /// and discards the whole chapter.
        /// </summary>
        CsvChapter ReadChapter(StreamReader reader)
        {
            CsvChapter chapter = new CsvChapter();
            string line = reader.ReadLine();
            string[] tmp = line.Split(_seperator);
            chapter.Header = new CsvFileHeader(tmp.ToList());

            while ((line = reader.ReadLine()) != null)
            {
                if (line.Contains(endOfChapter)) //End of Chapter Reached
                {
                    break;
                }

                tmp = line.Split(_seperator);
                // Split keeps empty fields, so "1;;3" yields three values and passes a
                // three-column header.
                if (tmp.Count() == chapter.Header.Count)
                {
                    chapter.AddEntry(new CsvFileEntry(tmp.ToList()));
                }
                else
                {
                    return null;
                }
            }

            return chapter;
        }

        /// <summary>
        /// Saves the csv file.
        /// </summary>
        public void Save(string path)
        {
            if (IsPathValid(path))
            {
                try
                {
                    using (StreamWriter writer = new StreamWriter(path))
                    {
                        if (FileVersionNumber == null)
                            writer.WriteLine(new Version(0, 0, 0, 0).ToString(4));
                        else
                            writer.WriteLine(FileVersionNumber.ToString(4));

                        foreach (var chapter in _chapters)
                        {
                            // The order of header, then entries, then marker is the layout that
                            // ReadChapter expects when the file is loaded again.
                            writer.WriteLine(chapter.Header.ToString());

                            foreach (var entry in chapter.Entries)
                            {
                                writer.WriteLine(entry.ToString());
                            }

                            writer.WriteLine(endOfChapter);
                        }
                    }
                }
                catch (IOException ex)
                {
                    // IO errors show a detailed message with the stack trace, followed by a short
                    // one. Any other failure shows a localized export-failed text.
                    LordaDexMessageBox.Show(ex.Message + Environment.NewLine + ex.StackTrace, true);
                    LordaDexMessageBox.Show(ex.Message, false);
                }
                catch (Exception)
                {
                    LordaDexMessageBox.Show(OptionManager.GetLogFormString("csvExportFailed"), false);
                }
            }
        }

        /// <summary>
        /// Returns true whenever a FileInfo can be built from the path. It does not check that the
        /// file or its folder exists. The three caught exceptions are shown and lead to false.
        /// </summary>
        private bool IsPathValid(string path)
        {
            FileInfo info = null;
            try
            {
                info = new FileInfo(path);
            }
            catch (ArgumentException ex)
            {
                LordaDexMessageBox.Show(ex.Message + Environment.NewLine + ex.StackTrace, true);
            }
            catch (PathTooLongException ex)
            {
                LordaDexMessageBox.Show(ex.Message + Environment.NewLine + ex.StackTrace, true);
            }
            catch (NotSupportedException ex)
            {
                LordaDexMessageBox.Show(ex.Message + Environment.NewLine + ex.StackTrace, true);
            }
            if (info == null)
                return false;

            return true;
        }

        /// <summary>
        /// Returns true at the first null or empty element, and false for an array with no
        /// elements.
        /// </summary>
        private bool ContainsEmptyString(string[] stringArray)
        {
            foreach (string text in stringArray)
            {
                if (String.IsNullOrEmpty(text))
                    return true;
            }

            return false;
        }
    }
}
