/*
 * Gives this partial settings control one static NLog logger, created once and named after the
 * class.
 */
using System.Management;
using System.Windows.Forms;
using CytaDor.Communication;
using CytaDor.Utilities;
using NLog;

namespace CytaDor.Forms
{
    public partial class BacServiceSettings : IGarratixUserControl
    {
        private static readonly Logger logger = LogManager.GetCurrentClassLogger();
    }
}
