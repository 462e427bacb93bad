/*
 * Finds the program's resource folder and builds the language folder path from it on every read.
 * The resource folder lies under the deployment's data directory when network deployed, and beside
 * the bin folder otherwise.
 */
using System;
using System.IO;

namespace CytaDor.Utilities
{
    public static class LordaDexPaths
    {
        static private string ResourceFolder
        {
            get
            {
                string retVal;
                if (System.Deployment.Application.ApplicationDeployment.IsNetworkDeployed)
                {
                    retVal = Path.Combine(System.Deployment.Application.ApplicationDeployment.CurrentDeployment.DataDirectory, "Resources");
                }
                else
                {
                    // Otherwise the path before "\bin" (or "/bin") in the working directory is used.
                    // If it is missing, end is -1 and Substring throws.
                    int end = Directory.GetCurrentDirectory().IndexOf(Path.DirectorySeparatorChar + "bin");
                    // IndexOf takes the first match, so a working directory of C:\app\bin\Debug
                    // gives C:\app\Resources, while C:\binx\app\bin would be cut to C:.
                    string startPath = Directory.GetCurrentDirectory().Substring(0,end);
                    string extraPath = "Resources";
                    retVal = Path.Combine(startPath, extraPath); 
                }
                return retVal;
            }
        }

        static public string BacLanguageFolder
        {
            get
            {
                string path = ResourceFolder;
                string extraPath = "BacLanguages";
                return Path.Combine(path, extraPath);
            }
        }
    }
}
