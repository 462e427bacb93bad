/*
 * Appends one timestamped line to a text file, and does nothing when the text or the path is null
 * or empty.
 */
using System;
using System.IO;

namespace CytaDor.Utilities
{
    static class DebugFunctions
    {
        public static void LogToFile(string dataInput, string path)
        {
            if (String.IsNullOrEmpty(dataInput) || String.IsNullOrEmpty(path)) { return; }

            if (!File.Exists(path))
            {
                File.Create(path).Dispose();
            }
            StreamWriter sw = File.AppendText(path);
            try
            {
                // Format "G" follows the current culture, and the text gets a trailing period.
                string logLine = String.Format(
                    "{0:G}: {1}.", System.DateTime.Now, dataInput);
                sw.WriteLine(logLine);
            }
            finally
            {
                sw.Close();
            }
        }
    }
}
