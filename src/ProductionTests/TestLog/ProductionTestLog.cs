/*
 * Collects production test entries in one static list shared by all callers, and writes them as an
 * XML file named after the current local time into a productionTests folder under the configured
 * log path. Callers Add entries during a run, call SaveLog to write them, and call Clear to empty
 * the list, because saving leaves it as it is. Before each write, SaveLog prunes the folder: first
 * the oldest files beyond a count limit, then files older than a day limit or whose names do not
 * parse as a timestamp.
 */
using CytaDor.Utilities;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Serialization;

namespace CytaDor.ProductionTests.TestLog
{
    public static class ProductionTestLog
    {
        /// <summary>
        /// These limits apply to existing files before the new one is written, so the folder can
        /// then hold 101 files.
        /// </summary>
        private static int _maxNumberOfLogs = 100;
        private static int _maxNumberOfDaysToStoreLog = 7;

        private static ProductionTestLogxml xmlRoot = new ProductionTestLogxml();

        private static string GetFolderPath()
        {
            string folderName = "productionTests";
            string fullPath = Path.Combine(GarraTixSettings.Default.LogFilePath, folderName);
            if (!Directory.Exists(fullPath))
            {
                Directory.CreateDirectory(fullPath);
            }
            return fullPath;
        }

        private static string GetFullPath()
        {
            // The name encodes the local time to the second, and RemoveOldLogs reads it back by
            // splitting on '-' and '_'.
            string fileName = String.Format("{0}.plog", DateTime.Now.ToString("yyyy-MM-dd_HH-mm-ss"));
            return Path.Combine(GetFolderPath(), fileName);
        }

        public static void Add(productionTestObj obj)
        {
            xmlRoot.entries.Add(obj);
        }

        public static void Clear()
        {
            xmlRoot.entries.Clear();
        }

        public static void SaveLog()
        {
            // Pruning runs before writing, so the file about to be written is never among the
            // files removed.
            RemoveLogs();
            XmlSerializer serializer = new XmlSerializer(typeof(ProductionTestLogxml));
            TextWriter textWriter = new StreamWriter(GetFullPath());
            serializer.Serialize(textWriter, xmlRoot);
            textWriter.Close();
        }

        private static void RemoveLogs()
        {
            List<string> allFilePaths = Directory.GetFiles(GetFolderPath()).ToList();
            RemoveExcessLogs(allFilePaths);
            RemoveOldLogs(allFilePaths);
        }

        private static void RemoveOldLogs(List<string> allFilePaths)
        {
            string fileName;
            foreach (string filePath in allFilePaths)
            {
                try
                {
                    fileName = Path.GetFileName(filePath);

                    // A name with no '.' makes IndexOf return -1, so Substring throws and the file
                    // goes to the catch below.
                    fileName = fileName.Substring(0, fileName.IndexOf('.'));
                    string[] dateTimeString = fileName.Split(new char[] { '-', '_' });
                    DateTime dateTime = new DateTime(
                        int.Parse(dateTimeString[0]),
                        int.Parse(dateTimeString[1]),
                        int.Parse(dateTimeString[2]),
                        int.Parse(dateTimeString[3]),
                        int.Parse(dateTimeString[4]),
                        int.Parse(dateTimeString[5])
                        );
                    if ((DateTime.Now - dateTime) > TimeSpan.FromDays(_maxNumberOfDaysToStoreLog))
                    {
                        File.Delete(filePath);
                    }
                }
                catch (Exception exc)
                {
                    LordaDexMessageBox.Show(exc.Message + Environment.NewLine + exc.StackTrace, true);
                    // Any file whose name does not yield six numbers is reported and then deleted,
                    // whatever its extension.
                    File.Delete(filePath);
                }
            }
        }

        private static void RemoveExcessLogs(List<string> allFilePaths)
        {
            if (allFilePaths.Count > _maxNumberOfLogs)
            {
                // Timestamp names sort oldest first, so with 103 files and a limit of 100 the loop
                // deletes indexes 0 to 2.
                allFilePaths.Sort();
                for (int i = 0; i < (allFilePaths.Count - _maxNumberOfLogs); i++)
                {
                    File.Delete(allFilePaths[i]);
                }
            }
        }
    }
}
