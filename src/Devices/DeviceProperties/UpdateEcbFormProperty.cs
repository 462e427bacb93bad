/*
 * Display entry for one EcbProperties kind. It adds the kind to the base pair of name and value
 * labels, which the constructor passes through unchanged.
 */
using System.Windows.Forms;

namespace CytaDor.Devices.DeviceProperties
{
    internal class UpdateEcbFormProperty : UpdateFormProperty
    {
        #region Properties (1)

        public EcbProperties PropertyType { get; set; }

        #endregion Properties

        #region Constructors (1)

        public UpdateEcbFormProperty(EcbProperties propertyType, string propertyName, Label labelName, Label labelValue)
            : base(propertyName, labelName, labelValue)
        {
            PropertyType = propertyType;
        }

        #endregion Constructors
    }
}
