/*
 * Holds a property name together with a name label and a value label on a form. The Ecb, NLight
 * and Spirocom subclasses add their own property kind enum to it.
 */
using System.Windows.Forms;

namespace CytaDor.Devices.DeviceProperties
{
    internal class UpdateFormProperty
    {
        #region Properties (3)

        public Label LabelName { get; set; }

        public Label LabelValue { get; set; }

        public string PropertyName { get; set; }

        #endregion Properties

        #region Constructors (1)

        public UpdateFormProperty(string propertyName, Label labelName, Label labelValue)
        {
            PropertyName = propertyName;
            LabelName = labelName;
            LabelValue = labelValue;
        }

        #endregion Constructors
    }
}
