/*
 * Ties an EcbProperties setting to its editing control on a settings form, adding an optional
 * combo box, up-down or text box to SettingsFormProperty. No constructor takes a
 * DataSourceUpdateMode, so every instance uses what the base applies when that argument is not
 * given. The three methods branch on which control is set, with the combo box checked first.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using CytaDor.Utilities;

namespace CytaDor.Devices.DeviceProperties
{
    class EcbSettingsFormProperty : SettingsFormProperty
    {
        public EcbProperties PropertyType { get; set; }
        public ComboBox PropertyComboBox { get; set; }
        public NumericUpDown PropertyUpDown { get; set; }
        public TextBox PropertyTextBox { get; set; }

        public EcbSettingsFormProperty(EcbProperties propertyType, string propertyName, GroupBox groupBoxName)
            : base(propertyName, groupBoxName, null)
        {
            this.PropertyType = propertyType;
        }

        public EcbSettingsFormProperty(EcbProperties propertyType, string propertyName, GroupBox groupBoxName, List<RadioButton> radioButtonList)
            : base(propertyName, groupBoxName, radioButtonList)
        {
            this.PropertyType = propertyType;
        }

        public EcbSettingsFormProperty(EcbProperties propertyType, string propertyName, GroupBox groupBoxName, ComboBox comboBoxName)
            : base(propertyName, groupBoxName, null)
        {
            this.PropertyType = propertyType;
            this.PropertyComboBox = comboBoxName;
        }

        public EcbSettingsFormProperty(EcbProperties propertyType, string propertyName, GroupBox groupBoxName, NumericUpDown upDownName)
            : base(propertyName, groupBoxName, null)
        {
            this.PropertyType = propertyType;
            this.PropertyUpDown = upDownName;
        }

        public EcbSettingsFormProperty(EcbProperties propertyType, string propertyName, GroupBox groupBoxName, TextBox textBoxName)
            : base(propertyName, groupBoxName, null)
        {
            this.PropertyType = propertyType;
            this.PropertyTextBox = textBoxName;
        }

        #region Functions

        /// <summary>
        /// A combo box with no selection, or a text box with no characters, counts as unset. An
        /// up-down is not inspected here; like radio buttons, it goes to the base. The text box is
        /// tested here, but UnsetProperty has no text box branch and still hands it to the base.
        /// </summary>
        public override bool IsPropertyNotSet()
        {
            return PropertyComboBox != null ? PropertyComboBox.SelectedIndex == -1 : (PropertyTextBox != null ? PropertyTextBox.Text.Length == 0 : base.IsPropertyNotSet());
        }

        public override void UnsetProperty()
        {
            if (PropertyComboBox != null)
            {
                Invoker.Gui(PropertyComboBox, () =>
                {
                    // SelectedIndex -1 is exactly the state IsPropertyNotSet reports as unset for
                    // a combo box.
                    PropertyComboBox.SelectedIndex = -1;
                });
            }
            else
            {
                if (PropertyUpDown != null)
                {
                    Invoker.Gui(PropertyUpDown, () =>
                    {
                        // NumericUpDown throws ArgumentOutOfRangeException if 0 is outside its
                        // Minimum to Maximum range.
                        PropertyUpDown.Value = 0;
                    });
                }
                else
                {
                    // Text boxes and radio buttons are both cleared by the base class here.
                    base.UnsetProperty();
                }
            }
        }

        /// <summary>
        /// Enables only a combo box or an up-down, combo box first; text boxes and radio buttons
        /// are left as they are.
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

        #endregion

    }
}
