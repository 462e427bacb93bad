/*
 * Binds one HudProperties setting to a form control inside a group box, adding an optional combo
 * box, numeric up-down or text box to SettingsFormProperty. Every overload except the first passes
 * a DataSourceUpdateMode, OnPropertyChanged by default, on to the base. Only the radio-button
 * overload gives the base a non-null list. The methods test the combo box before the up-down. When
 * neither control is set, IsPropertyNotSet and UnsetProperty defer to the base class and
 * EnableControl does nothing.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using CytaDor.Utilities;

namespace CytaDor.Devices.DeviceProperties
{
    class HudSettingsFormProperty : SettingsFormProperty
    {
        public HudProperties PropertyType { get; set; }
        public ComboBox PropertyComboBox { get; set; }
        public NumericUpDown PropertyUpDown { get; set; }
        public TextBox PropertyTextBox { get; set; }

        public HudSettingsFormProperty(HudProperties propertyType, string propertyName, GroupBox groupBoxName)
            : base(propertyName, groupBoxName, null)
        {
            this.PropertyType = propertyType;
        }

        /// <summary>
        /// The radio-button list and the update mode are the only extra data sent to the base here.
        /// PropertyType is set after the base constructor returns, so the base cannot see it during
        /// construction.
        /// </summary>
        public HudSettingsFormProperty(HudProperties propertyType, string propertyName, GroupBox groupBoxName, List<RadioButton> radioButtonList, DataSourceUpdateMode dataSourceUpdateMode = DataSourceUpdateMode.OnPropertyChanged)
            : base(propertyName, groupBoxName, radioButtonList, dataSourceUpdateMode)
        {
            this.PropertyType = propertyType;
        }

        public HudSettingsFormProperty(HudProperties propertyType, string propertyName, GroupBox groupBoxName, ComboBox comboBoxName, DataSourceUpdateMode dataSourceUpdateMode = DataSourceUpdateMode.OnPropertyChanged)
            : base(propertyName, groupBoxName, null, dataSourceUpdateMode)
        {
            this.PropertyType = propertyType;
            this.PropertyComboBox = comboBoxName;
        }

        public HudSettingsFormProperty(HudProperties propertyType, string propertyName, GroupBox groupBoxName, NumericUpDown upDownName, DataSourceUpdateMode dataSourceUpdateMode = DataSourceUpdateMode.OnPropertyChanged)
            : base(propertyName, groupBoxName, null, dataSourceUpdateMode)
        {
            this.PropertyType = propertyType;
            this.PropertyUpDown = upDownName;
        }

        public HudSettingsFormProperty(HudProperties propertyType, string propertyName, GroupBox groupBoxName, TextBox textBoxName, DataSourceUpdateMode dataSourceUpdateMode = DataSourceUpdateMode.OnPropertyChanged)
            : base(propertyName, groupBoxName, null, dataSourceUpdateMode)
        {
            this.PropertyType = propertyType;
            this.PropertyTextBox = textBoxName;
        }

        /// <summary>
        /// If several control properties were assigned through their public setters, the combo box
        /// wins over the up-down. An up-down counts as unset only at Value -1 exactly, which
        /// requires its Minimum to allow -1. Text boxes and radio buttons are decided by the base.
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
                Invoker.Gui(PropertyComboBox, () =>
                {
                    // A SelectedIndex of -1 means no item is selected, which IsPropertyNotSet
                    // treats as unset.
                    PropertyComboBox.SelectedIndex = -1;
                });
            }
            else if (PropertyUpDown != null)
            {
                Invoker.Gui(PropertyUpDown, () =>
                {
                    // Assigning 0 throws ArgumentOutOfRangeException when the up-down's range
                    // excludes it.
                    PropertyUpDown.Value = 0;
                });
            }
            else
            {
                base.UnsetProperty();
            }
        }

        /// <summary>
        /// Only a combo box or an up-down can be enabled here; no branch disables one or touches a
        /// text box.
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
