/*
 * Settings form entry for one SpirocomDongleProperties kind. It adds the kind to the base group
 * box and radio button binding, and always uses DataSourceUpdateMode.OnPropertyChanged.
 */
using System.Collections.Generic;
using System.Windows.Forms;

namespace CytaDor.Devices.DeviceProperties
{
    internal class SpirocomDongleSettingsFormProperty : SettingsFormProperty
    {
        #region Properties (1)

        public SpirocomDongleProperties PropertyType { get; set; }

        #endregion Properties

        #region Constructors (1)

        public SpirocomDongleSettingsFormProperty(SpirocomDongleProperties propertyType, string propertyName, GroupBox groupBoxName, List<RadioButton> radioButtonList)
            : base(propertyName, groupBoxName, radioButtonList, DataSourceUpdateMode.OnPropertyChanged)
        {
            PropertyType = propertyType;
        }

        #endregion Constructors
    }
}
