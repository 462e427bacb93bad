// Stands in for System.Deployment.Application (ClickOnce), which Mono does not have. This program is never
// installed by ClickOnce here, so it is never network deployed.
using System;

namespace System.Deployment.Application
{
    public class ApplicationDeployment
    {
        private ApplicationDeployment()
        {
        }

        public static bool IsNetworkDeployed => false;

        /// <summary>
        /// Throws, as there is no deployment when the program is not network deployed.
        /// </summary>
        public static ApplicationDeployment CurrentDeployment
        {
            get { throw new InvalidOperationException("The application is not network deployed."); }
        }

        public bool IsFirstRun { get; }

        public string DataDirectory { get; }

        public Version CurrentVersion { get; }
    }
}
