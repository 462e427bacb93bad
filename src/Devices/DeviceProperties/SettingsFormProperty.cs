/*
 * Ties a named setting to its Windows Forms group box and optional radio buttons, so a settings
 * form can test whether the user picked a value and clear the choice again. The base checks look
 * only at the radio button list. A property built without one reports itself as set and cannot be
 * unset here.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using CytaDor.Utilities;

namespace CytaDor.Devices.DeviceProperties
{
    internal class SettingsFormProperty
    {
        #region Properties (4)

        public DataSourceUpdateMode DataSourceUpdateMode { get; set; }

        public GroupBox GroupBoxName { get; set; }

        public string PropertyName { get; set; }

        public List<RadioButton> RadioButtonList { get; set; }

        #endregion Properties

        #region Constructors (1)

        public SettingsFormProperty(string propertyName, GroupBox groupBoxName, List<RadioButton> radioButtonList, DataSourceUpdateMode dataSourceUpdateMode = DataSourceUpdateMode.OnPropertyChanged)
        {
            PropertyName = propertyName;
            GroupBoxName = groupBoxName;
            RadioButtonList = radioButtonList;
            DataSourceUpdateMode = dataSourceUpdateMode;
        }

        #endregion Constructors

        #region Methods (4)

        /// <summary>
        /// Returns true only for a non-null list with no checked button. Null entries count as
        /// unchecked, and an empty list gives true, while a null list gives false.
        /// </summary>
        public bool IsGroupBoxRadioButtonUnchecked()
        {
            if (RadioButtonList != null)
            {
                foreach (var rb in RadioButtonList)
                {
                    if (rb?.Checked ?? false)
                    {
                        return false;
                    }
                }

                return true;
            }

            return false;
        }

        public virtual bool IsPropertyNotSet()
        {
            return IsGroupBoxRadioButtonUnchecked();
        }

        public void UncheckRadioButton()
        {
            if (RadioButtonList != null)
            {
                foreach (var rb in RadioButtonList)
                {
                    if (rb != null)
                    {
                        // Each uncheck goes through Invoker.Gui together with the button it
                        // targets; the cast gives the lambda the System.Action delegate type.
                        Invoker.Gui(rb, (Action)(() =>
                        {
                            rb.Checked = false;
                        }));
                    }
                }
            }
        }

        public virtual void UnsetProperty()
        {
            UncheckRadioButton();
        }

        #endregion Methods
    }
}
