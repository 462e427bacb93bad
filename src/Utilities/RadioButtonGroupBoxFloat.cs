/*
 * Maps float values onto the radio buttons inside a group box, so that one bindable Selected value
 * picks a button. AssignValueToRadioButton gives a named child its value. Checking a button copies
 * that value into Selected, and setting Selected checks the matching button and notifies bindings.
 * The value is stored first, so the CheckedChanged raised by checking finds it equal and does not
 * set it again.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.ComponentModel;

namespace CytaDor.Utilities
{
    [ToolboxItem(true)]
    [DefaultBindingProperty("Selected")]
    class RadioButtonGroupBoxFloat : LordaDexGroupBox
    {
        /// <summary>
        /// This dictionary holds references to the byte values and the IDs of the RadioButtons.
        /// </summary>
        Dictionary<RadioButton, float> m_radioValues;

        float selected;
        [Bindable(true)]
        public float Selected
        {
            get { return selected; }
            set
            {
                selected = value;
                // A value no button carries is still stored but checks nothing and raises no
                // notification. Matching uses exact float equality, and with duplicate values the
                // first pair enumerated wins.
                if (m_radioValues.ContainsValue(value))
                {
                    RadioButton rbtn = m_radioValues.Where(x => x.Value == value).FirstOrDefault().Key;
                    if (rbtn.InvokeRequired)
                    {
                        Invoke(new MethodInvoker(() => { rbtn.Checked = true; }));
                    }
                    else
                    {
                        rbtn.Checked = true;
                    }
                    NotifyPropertyChanged("Selected");
                }
            }
        }

        /// <summary>
        /// Constructor. Call base and nessecary initializations.
        /// </summary>
        public RadioButtonGroupBoxFloat()
            : base()
        {
            m_radioValues = new Dictionary<RadioButton, float>();
        }

        public void AssignValueToRadioButton(string radioButtonName, float value)
        {
            // The foreach casts every child, so a child that is not a RadioButton throws
            // InvalidCastException.
            foreach (RadioButton rbtn in this.Controls)
            {
                if (rbtn.Name == radioButtonName)
                {
                    // Calling again for the same button replaces its value.
                    if (m_radioValues.ContainsKey(rbtn))
                    {
                        m_radioValues[rbtn] = value;
                    }
                    else
                    {
                        m_radioValues.Add(rbtn, value);
                    }
                    return;
                }
            }
            throw new Exception("radiobutton " + radioButtonName + " not found in RadioButtonGroupBox");
        }

        /// <summary>
        /// Intented for adding radio buttons at runtime
        /// </summary>
        /// <param name="e"></param>
        protected override void OnControlAdded(ControlEventArgs e)
        {
            // Non-radio controls return before base.OnControlAdded, so the ControlAdded event is
            // not raised for them.
            if (!(e.Control is RadioButton)) return;
            base.OnControlAdded(e);

            (e.Control as RadioButton).CheckedChanged += new EventHandler(rbtn_CheckedChanged);
        }

        private void rbtn_CheckedChanged(object sender, EventArgs e)
        {
            RadioButton rbtn = sender as RadioButton;
            // CheckedChanged fires for the button turning off as well. Only the newly checked one
            // acts, and SelectionChanged is raised even if that button has no value assigned.
            if (rbtn.Checked)
            {
                if (m_radioValues.ContainsKey(rbtn))
                {
                    if (m_radioValues[rbtn] != Selected)
                    {
                        this.Selected = m_radioValues[rbtn];
                    }

                }
                InvokeSelectionChanged(sender, e);
            }
            this.Invalidate();
            this.Update();
        }

        /// <summary>
        /// Perfoms the actual data binding, calls the this.DataBindings.Add([...]).
        /// </summary>
        /// <param name="obj">The object who holds the </param>
        /// <param name="propertyName"></param>
        public override void DataBind(object obj, string propertyName, DataSourceUpdateMode dataSourceUpdateMode = DataSourceUpdateMode.OnPropertyChanged)
        {
            this.DataBindings.Add(new Binding("Selected", obj, propertyName, false, dataSourceUpdateMode));
        }

    }
}
