/*
 * Display entry for one NLightProperties kind. The constructor hands the name and both labels to
 * UpdateFormProperty unchanged and records the kind alongside them.
 */
using System.Windows.Forms;

namespace CytaDor.Devices.DeviceProperties
{
    internal class UpdateNLightFormProperty : UpdateFormProperty
    {
        #region Properties (1)

        public NLightProperties PropertyType { get; set; }

        #endregion Properties

        #region Constructors (1)

        public UpdateNLightFormProperty(NLightProperties propertyType, string propertyName, Label labelName, Label labelValue)
            : base(propertyName, labelName, labelValue)
        {
            PropertyType = propertyType;
        }

        #endregion Constructors
    }
}
