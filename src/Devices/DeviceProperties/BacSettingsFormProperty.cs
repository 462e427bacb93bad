/*
 * Links one BacProperties setting to the control that edits it on a settings form, extending
 * SettingsFormProperty with an optional combo box, numeric up-down or text box. Each constructor
 * passes the name, the group box and a radio-button list to the base, and that list is null unless
 * the radio-button overload is used. Each constructor stores at most one control.
 * IsPropertyNotSet, UnsetProperty and EnableControl branch on which control is present, checking
 * the combo box first and the up-down second. The first two fall back to the base class for text
 * boxes and radio buttons, while EnableControl does nothing for them.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using CytaDor.Utilities;

namespace CytaDor.Devices.DeviceProperties
{
    class BacSettingsFormProperty : SettingsFormProperty
    {
        public BacProperties PropertyType { get; set; }
        public ComboBox PropertyComboBox { get; set; }
        public NumericUpDown PropertyUpDown { get; set; }
        public TextBox PropertyTextBox { get; set; }

        public BacSettingsFormProperty(BacProperties propertyType, string propertyName, GroupBox groupBoxName)
            : base(propertyName, groupBoxName, null)
        {
            this.PropertyType = propertyType;
        }

        public BacSettingsFormProperty(BacProperties propertyType, string propertyName, GroupBox groupBoxName, List<RadioButton> radioButtonList, DataSourceUpdateMode dataSourceUpdateMode = DataSourceUpdateMode.OnPropertyChanged)
            : base(propertyName, groupBoxName, radioButtonList, dataSourceUpdateMode)
        {
            // PropertyType is assigned after the base constructor has returned, so the base cannot
            // read it during construction.
            this.PropertyType = propertyType;
        }

        public BacSettingsFormProperty(BacProperties propertyType, string propertyName, GroupBox groupBoxName, ComboBox comboBoxName, DataSourceUpdateMode dataSourceUpdateMode = DataSourceUpdateMode.OnPropertyChanged)
            : base(propertyName, groupBoxName, null, dataSourceUpdateMode)
        {
            this.PropertyType = propertyType;
            this.PropertyComboBox = comboBoxName;
        }

        public BacSettingsFormProperty(BacProperties propertyType, string propertyName, GroupBox groupBoxName, NumericUpDown upDownName, DataSourceUpdateMode dataSourceUpdateMode = DataSourceUpdateMode.OnPropertyChanged)
            : base(propertyName, groupBoxName, null, dataSourceUpdateMode)
        {
            this.PropertyType = propertyType;
            this.PropertyUpDown = upDownName;
        }

        public BacSettingsFormProperty(BacProperties propertyType, string propertyName, GroupBox groupBoxName, TextBox textBoxName, DataSourceUpdateMode dataSourceUpdateMode = DataSourceUpdateMode.OnPropertyChanged)
            : base(propertyName, groupBoxName, null, dataSourceUpdateMode)
        {
            this.PropertyType = propertyType;
            this.PropertyTextBox = textBoxName;
        }

        /// <summary>
        /// The control properties have public setters, so more than one may be non-null; the combo
        /// box then decides, and the up-down only if there is no combo box. An up-down reads as
        /// unset only when its Value is exactly -1, which needs a Minimum of -1 or lower. A text
        /// box is judged by the base class.
        /// </summary>
        public override bool IsPropertyNotSet()
        {
            if (PropertyComboBox != null)
            {
                return PropertyComboBox.SelectedIndex == -1;
            }
            else if (PropertyUpDown != null)
            {
                return PropertyUpDown.Value == -1;
            }
            else
            {
                return base.IsPropertyNotSet();
            }
        }

        public override void UnsetProperty()
        {
            if (PropertyComboBox != null)
            {
                // Setting SelectedIndex to -1 clears the selection, which is the state
                // IsPropertyNotSet reports as unset.
                Invoker.Gui(PropertyComboBox, () =>
                {
                    PropertyComboBox.SelectedIndex = -1;
                });
            }
            else if (PropertyUpDown != null)
            {
                Invoker.Gui(PropertyUpDown, () =>
                {
                    // NumericUpDown throws ArgumentOutOfRangeException when 0 lies outside its
                    // Minimum to Maximum range.
                    PropertyUpDown.Value = 0;
                });
            }
            else
            {
                base.UnsetProperty();
            }
        }

        /// <summary>
        /// Only a combo box or an up-down is enabled, combo box first. When neither is set the call
        /// does nothing, and nothing in this class disables a control.
        /// </summary>
        public void EnableControl()
        {
            if (PropertyComboBox != null)
            {
                Invoker.Gui(PropertyComboBox, () =>
                {
                    PropertyComboBox.Enabled = true;
                });
            }
            else
            {
                if (PropertyUpDown != null)
                {
                    Invoker.Gui(PropertyUpDown, () =>
                    {
                        PropertyUpDown.Enabled = true;
                    });
                }
            }
        }
    }
}
