/*
 * Settings form entry for one SpirocomProperties kind, built from a group box alone, from a group
 * box with radio buttons, or from a group box with a combo box.
 */
using System.Collections.Generic;
using System.Windows.Forms;

namespace CytaDor.Devices.DeviceProperties
{
    internal class SpirocomSettingFormProperty : SettingsFormProperty
    {
        #region Properties (2)

        public ComboBox PropertyComboBox { get; set; }

        public SpirocomProperties PropertyType { get; set; }

        #endregion Properties

        #region Constructors (3)

        /// <summary>
        /// Without a radio button list, the base checks never report this property as unset, and
        /// UncheckRadioButton does nothing.
        /// </summary>
        public SpirocomSettingFormProperty(SpirocomProperties propertyType, string propertyName, GroupBox groupBoxName)
            : base(propertyName, groupBoxName, null, DataSourceUpdateMode.OnPropertyChanged)
        {
            PropertyType = propertyType;
        }

        public SpirocomSettingFormProperty(SpirocomProperties propertyType, string propertyName, GroupBox groupBoxName, List<RadioButton> radioButtonList)
            : base(propertyName, groupBoxName, radioButtonList, DataSourceUpdateMode.OnPropertyChanged)
        {
            PropertyType = propertyType;
        }

        /// <summary>
        /// The combo box is only stored; the base checks still see a null radio list, so
        /// IsPropertyNotSet returns false.
        /// </summary>
        public SpirocomSettingFormProperty(SpirocomProperties propertyType, string propertyName, GroupBox groupBoxName, ComboBox comboBoxName)
            : base(propertyName, groupBoxName, null, DataSourceUpdateMode.OnPropertyChanged)
        {
            PropertyType = propertyType;
            PropertyComboBox = comboBoxName;
        }


        #endregion Constructors
    }
}
