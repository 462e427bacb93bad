using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Resources;
using System.Reflection;
using System.IO;
using System.Windows.Forms;
using CytaDor.Properties;
using System.Globalization;
using CytaDor.Utilities;
using NLog;

namespace CytaDor
{
    /// <summary>
    /// Utility class to manage Preferences
    /// </summary>
    public static class OptionManager
    {
        /// <summary>
        /// Static for the whole process; every method here reads and writes the shared
        /// GarraTixSettings.Default instance.
        /// </summary>
        private static Logger logger = LogManager.GetCurrentClassLogger();
        /// <summary>
        /// Culture used by LookupString when the selected language has no entry for a key.
        /// </summary>
        private static string defualtCultureString = "en";

        /*****************************************
         *  List of all supported cultures
         ****************************************/
        public static CultureInfo[] SupportedCultures = new CultureInfo[] 
        {
             new CultureInfo("en"),
             new CultureInfo("en-GB"),
             new CultureInfo("fr"),
             new CultureInfo("sv"),
             new CultureInfo("de"),
             new CultureInfo("nl"),
             new CultureInfo("no")
        };
    
        /// <summary>
        /// returns the path to the directory where the log file should be stored
        /// </summary>
        /// <returns>string containing directory path</returns>
        public static string GetLogDirectory()
        {

            // The configured directory is created on first use, so a newly chosen path needs no
            // separate setup step.
            if (!Directory.Exists(GarraTixSettings.Default.LogFilePath))
            {
                try
                {
                    Directory.CreateDirectory(GarraTixSettings.Default.LogFilePath);
                }
                catch (Exception ex)
                {
                    // On failure the user is shown the path, the exception is logged, and null is
                    // returned. Callers must check for null before combining paths.
                    LordaDexMessageBox.Show(GetLogFormString("CantCreateLogDirectory") + " " + GarraTixSettings.Default.LogFilePath, false);
                    logger.Error(ex);
                    return null;
                }
            }
            return GarraTixSettings.Default.LogFilePath;

        }

        /// <summary>
        /// returns the path to the directory where the log database should be stored
        /// </summary>
        /// <returns>string containing directory path</returns>
        public static string GetLogDatabaseDirectory()
        {
            if (!Directory.Exists(GarraTixSettings.Default.LogDatabasePath))
            {
                try
                {
                    Directory.CreateDirectory(GarraTixSettings.Default.LogDatabasePath);
                }
                catch (Exception ex)
                {
                    // The log database directory uses the same message key as the log file
                    // directory.
                    LordaDexMessageBox.Show(GetLogFormString("CantCreateLogDirectory") + " " + GarraTixSettings.Default.LogDatabasePath, false);
                    logger.Error(ex);
                    return null;
                }
            }
            return GarraTixSettings.Default.LogDatabasePath;
        }

        /// <summary>
        /// returns the path and file name to where the log file should be stored
        /// </summary>
        /// <returns>string containing full path</returns>
        public static string GetLogFilePath()
        {
            // An empty name is replaced by the default and persisted before the directory is
            // checked, so the default is kept even when this method then returns null.
            if (GarraTixSettings.Default.LogFileName == "")
            {
                GarraTixSettings.Default.LogFileName = "Log.btl";
                GarraTixSettings.Default.Save();
            }
            // Null means the directory could not be created, and the user has already been told.
            string path = GetLogDirectory();
            if (path == null)
            {
                return null;
            }
            return Path.Combine(path, GarraTixSettings.Default.LogFileName);
        }

        /// <summary>
        /// returns the path and file name to where the log database should be stored
        /// </summary>
        /// <returns>string containing full path</returns>
        public static string GetLogDatabasePath()
        {
            // Same defaulting rule as the log file name, with its own default database name.
            if (GarraTixSettings.Default.LogDatabaseName == "")
            {
                GarraTixSettings.Default.LogDatabaseName = "BTLog.sdf";
                GarraTixSettings.Default.Save();
            }
            // Null means the database directory could not be created.
            string path = GetLogDatabaseDirectory();
            if (path == null)
            {
                return null;
            }
            return Path.Combine(path, GarraTixSettings.Default.LogDatabaseName);
        }

        /// <summary>
        /// Sets the log file directory to the specified path
        /// </summary>
        /// <param name="directoryPath">path to set the log file directory to</param>
        public static void SetLogFileDirectory(string directoryPath)
        {
            // The path is stored as given; it is checked and created only when GetLogDirectory is
            // next called.
            GarraTixSettings.Default.LogFilePath = directoryPath;
            GarraTixSettings.Default.Save();
        }

        /// <summary>
        /// Sets the log database directory to the specified path
        /// </summary>
        /// <param name="directoryPath">path to set the log database directory to</param>
        public static void SetLogDatabaseDirectory(string directoryPath)
        {
            // The path is stored as given; it is checked and created only when
            // GetLogDatabaseDirectory is next called.
            GarraTixSettings.Default.LogDatabasePath = directoryPath;
            GarraTixSettings.Default.Save();
        }

        /// <summary>
        /// sets the log file name
        /// </summary>
        /// <param name="fileName">name of log file to be set to</param>
        public static void SetLogFileName(string fileName)
        {
            // An empty name here is turned back into the default by GetLogFilePath.
            GarraTixSettings.Default.LogFileName = fileName;
            GarraTixSettings.Default.Save();
        }

        /// <summary>
        /// sets the log database name
        /// </summary>
        /// <param name="fileName">name of log database to be set to</param>
        public static void SetLogDatabaseName(string fileName)
        {
            // An empty name here is turned back into the default by GetLogDatabasePath.
            GarraTixSettings.Default.LogDatabaseName = fileName;
            GarraTixSettings.Default.Save();
        }

        /// <summary>
        /// sets the preferred language
        /// </summary>
        /// <param name="language">preferred language</param>
        public static void SetLanguage(string language)
        {
            // The match is on DisplayName, not the culture name. A value that matches no supported
            // culture returns without saving, so the previous language stays.
            foreach (CultureInfo culture in SupportedCultures)
            {
                if (language.CompareTo(culture.DisplayName) == 0)
                {
                    GarraTixSettings.Default.Language = culture;
                    GarraTixSettings.Default.Save();
                    return;
                }
        }
    }

    /// <summary>
    /// Sets the options for the tree view.
    /// </summary>
        public static bool  SetTreeNodeView(bool EUIView, bool DeviceNameView, bool SerialNumberView)
        {
          // Settings are saved only when at least one flag differs. The return value tells the
          // caller whether anything changed, for example so the tree can be redrawn.
          if ( EUIView != GarraTixSettings.Default.EUIView ||  DeviceNameView != GarraTixSettings.Default.DeviceNameView || SerialNumberView != GarraTixSettings.Default.SerialNumberView)
            {
                GarraTixSettings.Default.EUIView = EUIView;
                GarraTixSettings.Default.DeviceNameView = DeviceNameView;
                GarraTixSettings.Default.SerialNumberView = SerialNumberView;
                GarraTixSettings.Default.Save();
                return true;
            }
            return false;
        }

        /// <returns>The value of this property is the option settings in GarraTix.</returns>
        public static bool GetEUIViewSettings()
        {
            return GarraTixSettings.Default.EUIView;
        }

        /// <returns>The value of this property is the option settings in GarraTix.</returns>
        public static bool GetDeviceNameViewSettings()
        {
            return GarraTixSettings.Default.DeviceNameView;
        }

        /// <returns>The value of this property is the option settings in GarraTix.</returns>
        public static bool GetSerialNumberViewSettings()
        {
            return GarraTixSettings.Default.SerialNumberView;
        }
    



        /// <summary>
        /// returns the preferred language
        /// </summary>
        /// <returns>culture of the preferred language</returns>
        public static CultureInfo GetLanguage()
        {
            // Verify that the selected language is one of the supported ones.
            CultureInfo toVerify = GarraTixSettings.Default.Language;
            // The stored culture is accepted only if its DisplayName exactly matches one in
            // SupportedCultures. A stored culture outside the list is replaced by
            // SupportedCultures[0] and saved, so that reset is persisted.
            foreach (CultureInfo curCultureInfo in SupportedCultures)
            {
                if (toVerify.DisplayName.CompareTo(curCultureInfo.DisplayName) == 0)
                {
                    // It's supported!!
                    return GarraTixSettings.Default.Language;
                }
            }
            // Not supported. Use the first language in the list
            SetLanguage(OptionManager.SupportedCultures[0].DisplayName);
            // SetLanguage has just stored SupportedCultures[0], so this returns that culture.
            return GarraTixSettings.Default.Language;
        }

        /// <summary>
        /// returns the selected pressure unit
        /// </summary>
        /// <returns>string containing selected pressure unit</returns>
        public static string GetSelectedPressureUnit()
        {
            // Any stored value other than exactly "bar" or "psi", including an empty one, is reset
            // to "bar" and saved before it is returned.
            if (GarraTixSettings.Default.PressureUnit == "" || (GarraTixSettings.Default.PressureUnit.CompareTo("bar") != 0 && GarraTixSettings.Default.PressureUnit.CompareTo("psi") != 0))
            {
                GarraTixSettings.Default.PressureUnit = "bar";
                GarraTixSettings.Default.Save();
            }
            return GarraTixSettings.Default.PressureUnit;
        }

        /// <summary>
        /// sets the selected pressure unit
        /// </summary>
        /// <param name="BarOrPsi">the pressure unit to set as current</param>
        public static void SetSelectedPressureUnit(string BarOrPsi)
        {
            // A null argument falls back to "bar" instead of throwing in ToLower below.
            if (BarOrPsi == null)
            {
                BarOrPsi = "bar";
            }
            // The check ignores case, but the value is stored with the caller's casing.
            if (BarOrPsi.ToLower().CompareTo("bar") != 0 && BarOrPsi.ToLower().CompareTo("psi") != 0) //if different from bar and psi, bar is used
            {
                BarOrPsi = "bar";
            }
            GarraTixSettings.Default.PressureUnit = BarOrPsi;
            GarraTixSettings.Default.Save();
        }

        /// <summary>
        /// returns the selected temperature unit
        /// </summary>
        /// <returns>string containing selected temperature unit</returns>
        public static string GetSelectedTempUnit()
        {
            // Only an empty value is defaulted here; any other stored text is returned unchanged.
            if (GarraTixSettings.Default.TempUnit == "")
            {
                GarraTixSettings.Default.TempUnit = "C";
                GarraTixSettings.Default.Save();
            }
            return GarraTixSettings.Default.TempUnit;
        }

        /// <summary>
        /// sets the selected temperature unit
        /// </summary>
        /// <param name="CorF">the temperature unit to set as current</param>
        public static void SetSelectedTempUnit(string CorF)
        {
            // CorF must not be null, because ToUpper is called on it directly.
            if (CorF.ToUpper().CompareTo("C") != 0 && CorF.ToUpper().CompareTo("F") != 0) //if different from C and F, Celsius is used
            {
                CorF = "C";
            }
            GarraTixSettings.Default.TempUnit = CorF;
            GarraTixSettings.Default.Save();
        }

        /// <summary>
        /// Gets a string from the language files. If the string does not exist in the language file, the default string will be returned.
        /// </summary>
        /// <param name="stringName">The name of the string to retrieve</param>
        /// <returns>the string from the language file</returns>
        public static string GetString(string stringName)
        {
            // GetLanguage runs on every string lookup and may save settings as a side effect.
            CultureInfo culture = GetLanguage();
            // A new ResourceManager is built per call. The base name must match the embedded
            // resource name exactly.
            ResourceManager rm = new ResourceManager("CytaDor.Language.Strings.strings", Assembly.GetExecutingAssembly());
            return LookupString(rm, culture, stringName);
        }

        public static string GetLogEventString(string stringName)
        {
            CultureInfo culture = GetLanguage();
            ResourceManager rm = new ResourceManager("CytaDor.Language.LogEventStrings.LogEventStrings", Assembly.GetExecutingAssembly());
            return LookupString(rm, culture, stringName);
        }

        public static string GetOptionFormString(string stringName)
        {
            CultureInfo culture = GetLanguage();
            ResourceManager rm = new ResourceManager("CytaDor.Language.OptionsFormStrings.OptionsFormStrings", Assembly.GetExecutingAssembly());
            return LookupString(rm, culture, stringName);
        }

        public static string GetLogFormString(string stringName)
        {
            CultureInfo culture = GetLanguage();
            ResourceManager rm = new ResourceManager("CytaDor.Language.LogFormStrings.LogFormStrings", Assembly.GetExecutingAssembly());
            return LookupString(rm, culture, stringName);
        }
        public static string GetApplicationMessageString(string stringName)
        {
            CultureInfo culture = GetLanguage();
            ResourceManager rm = new ResourceManager("CytaDor.Language.ApplicationMessagesStrings.ApplicationMessagesStrings", Assembly.GetExecutingAssembly());
            return LookupString(rm, culture, stringName);
        }

        public static string GetMDIParentString(string stringName)
        {
            CultureInfo culture = GetLanguage();
            ResourceManager rm = new ResourceManager("CytaDor.Language.BacMiMDIParentString.BacMiMDIParentStrings", Assembly.GetExecutingAssembly());
            return LookupString(rm, culture, stringName);
        }

        /// <summary>
        /// Looks the key up in the selected culture first. ResourceManager already walks the parent
        /// cultures (en-GB to en), so the second lookup only matters when the chain yields null. If
        /// the key is missing from the "en" resources as well, the result is null.
        /// </summary>
        private static string LookupString(ResourceManager rm, CultureInfo ci,  string lookupString)
        {
            // A null here means the key was not found for this culture or its parents; an empty
            // string in the resources is returned as it is.
            string retVal = rm.GetString(lookupString, ci);
            if (retVal == null)
            {
                return rm.GetString(lookupString, CultureInfo.GetCultureInfo(defualtCultureString));
            }
            return retVal;
        }


        public static string GetMacFilePath()
        {
            return GarraTixSettings.Default.MacAddressFile;
        }

        public static void SetMacFilePath(string filePath)
        {
            // The file path is stored without checking that the file exists.
            GarraTixSettings.Default.MacAddressFile = filePath;
            GarraTixSettings.Default.Save();
        }

        public static void SetDeviceConfigFileDirectory(string path)
        {
            // The directory is stored without checking that it exists or creating it.
            GarraTixSettings.Default.DeviceConfigFileDirectoryPath = path;
            GarraTixSettings.Default.Save();
        }

        public static string GetDeviceConfigFileDirectory()
        {
            return GarraTixSettings.Default.DeviceConfigFileDirectoryPath;
        }

        public static bool GetMaximized()
        {
            return GarraTixSettings.Default.Maximized;
        }

        public static void SetMaximized(bool maximized)
        {
            // Only the in-memory setting changes here; it is written to disk by the next Save call
            // anywhere in this class.
            GarraTixSettings.Default.Maximized = maximized;
        }
    }
}
