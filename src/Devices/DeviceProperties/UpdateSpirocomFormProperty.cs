/*
 * Display entry for one SpirocomProperties kind. The constructor hands the name and both labels to
 * UpdateFormProperty unchanged and records the kind alongside them.
 */
using System.Windows.Forms;

namespace CytaDor.Devices.DeviceProperties
{
    internal class UpdateSpirocomFormProperty : UpdateFormProperty
    {
        #region Properties (1)

        public SpirocomProperties PropertyType { get; set; }

        #endregion Properties

        #region Constructors (1)

        public UpdateSpirocomFormProperty(SpirocomProperties propertyType, string propertyName, Label labelName, Label labelValue)
            : base(propertyName, labelName, labelValue)
        {
            PropertyType = propertyType;
        }

        #endregion Constructors
    }
}
