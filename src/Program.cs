/*
 * Starts the application as a single instance: the first process resets database logging, points
 * it at the configured log directory, sets the Add/Remove Programs icon and runs the main MDI
 * window, while any later process only raises the one already running.
 */
using System;

using System.Windows.Forms;
using System.Deployment.Application;
using System.IO;
using Microsoft.Win32;
using CytaDor.Utilities;

namespace CytaDor
{
    /// <summary>
    /// Defines the <see cref="Program" />.
    /// </summary>
    static class Program
    {
        /// <summary>
        /// The Main.
        /// </summary>
        [STAThread]
        static void Main()
        {
            // The using scope covers the whole message loop, so the instance guard is disposed
            // only after the main window has closed.
            using (var singlePI = new SingleProgramInstance())
            {
                if (singlePI.IsFirstInstance)
                {

                    //Deactivate all Databaselogging from former session.
                    NLog.Extensions.NLogHelper.DeactivateLog();

                    //Set logging path to database call. Async in NlogHelper.
                    NLog.Extensions.NLogHelper.ChangeLogPath(OptionManager.GetLogDatabaseDirectory());

                    // "Add/Remove Programs" icon in Control Panel Start menu
                    SetAddRemoveProgramsIcon();

                    // Visual styles and text rendering are set before any form is created, as
                    // SetCompatibleTextRenderingDefault requires.
                    Application.EnableVisualStyles();
                    Application.SetCompatibleTextRenderingDefault(false);

                    var start = new BacMiMDIParent();

                    //initiate the messageBox https://www.codeproject.com/Tips/1017205/Implementing-modal-on-modaless-dialog
                    LordaDexMessageBox.Init(start);

                    // Blocks on the message loop until the main window closes.
                    Application.Run(start);
                }
                else
                {
                    singlePI.RaiseOtherProcess();
                }
            }
        }

        /// <summary>
        /// The SetAddRemoveProgramsIcon.
        /// </summary>
        private static void SetAddRemoveProgramsIcon()
        {
            // Only in deploymemnt
            if (ApplicationDeployment.IsNetworkDeployed && ApplicationDeployment.CurrentDeployment.IsFirstRun)
            {
                // Runs only on the first launch of a network-deployed install; any exception from
                // the file check or the registry walk is logged as a warning instead of stopping
                // startup.
                try
                {
                    string setupIconPath = Path.Combine(Application.StartupPath, "Mask.ico");
                    if (File.Exists(setupIconPath))
                    {
                        // Searches the per-user uninstall entries for one whose DisplayName starts
                        // with the product name and whose DisplayVersion equals the current
                        // deployment version, then points its DisplayIcon at the icon file beside
                        // the executable.
                        RegistryKey regkey = Registry.CurrentUser.OpenSubKey("Software\\Microsoft\\Windows\\CurrentVersion\\Uninstall");
                        string[] productkeys = regkey.GetSubKeyNames();
                        for (int i = 0; i < productkeys.Length; ++i)
                        {
                            // Opened writable so that SetValue below can change the entry.
                            RegistryKey product = regkey.OpenSubKey(productkeys[i], true);
                            var displayName = product.GetValue("DisplayName");
                            var displayVersion = product.GetValue("DisplayVersion");
                            if (displayName != null && displayName.ToString().StartsWith(Application.ProductName))
                            {
                                if (string.Compare(displayVersion.ToString(), ApplicationDeployment.CurrentDeployment.CurrentVersion.ToString()) == 0)
                                {
                                    product.SetValue("DisplayIcon", setupIconPath);
                                    // Stops at the first matching entry, so any later matching
                                    // entries keep their icon.
                                    break;
                                }
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    NLog.LogManager.GetCurrentClassLogger().Warn("Norbelor Logo could not be added to add remove programs. Error message: " + ex.Message);
                }
            }
        }
    }
}
