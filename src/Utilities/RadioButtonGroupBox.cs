using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using System.Linq;

namespace CytaDor.Utilities
{
    /// <summary>
    /// GroupBox including a number of RadioButtons. This type maps a serie of bytes to corresponding RadioButton.
    /// This is the property that should be data bound to and is bound against.
    /// </summary>
    [ToolboxItem(true)]
    [DefaultBindingProperty("Selected")]
    class RadioButtonGroupBox : LordaDexGroupBox
    {

        /// <summary>
        /// This dictionary holds references to the byte values and the IDs of the RadioButtons.
        /// </summary>
        Dictionary<RadioButton, byte> m_radioValues;

        /// <summary>
        /// This is the last value set, even if no button maps to it. In that case no button
        /// changes.
        /// </summary>
        byte selected;
        [Bindable(true)]
        public byte Selected
        {
            get { return selected; }
            set
            {
                selected = value;
                
                // An unmapped value is stored, but no button is checked and no PropertyChanged is
                // raised.
                if (m_radioValues.ContainsValue(value))
                {
                    // If two buttons share a value, the first one in dictionary order gets
                    // checked.
                    RadioButton rbtn = m_radioValues.Where(x => x.Value == (byte)value).FirstOrDefault().Key;
                    if (rbtn.InvokeRequired)
                    {
                        Invoke(new MethodInvoker(() => { rbtn.Checked = true; }));
                    }
                    else
                    {
                                        rbtn.Checked = true;
                    }
                    // PropertyChanged is raised only for mapped values, so OnPropertyChanged
                    // bindings never write back an unmapped value.
                    NotifyPropertyChanged("Selected");
                }
            }
        }

        /// <summary>
        /// Constructor. Call base and nessecary initializations.
        /// </summary>
        public RadioButtonGroupBox()
            : base()
        {
            m_radioValues = new Dictionary<RadioButton, byte>();
        }

        /// <summary>
        /// Maps a child radio button, found by its Name, to a byte. Calling it again for the same
        /// button overwrites the value. The controls must already be added.
        /// </summary>
        public void AssignValueToRadioButton(string radioButtonName, byte value){
            // The cast in foreach throws InvalidCastException if the group holds any child that is
            // not a RadioButton.
            foreach( RadioButton rbtn in this.Controls){
                if(rbtn.Name == radioButtonName){
                    if(m_radioValues.ContainsKey(rbtn)){
                        m_radioValues[rbtn] = value;
                    }
                    else{
                        m_radioValues.Add(rbtn, value);
                    }
                    return;
                }
            }
            throw new Exception("radiobutton "+ radioButtonName +" not found in RadioButtonGroupBox");
        }

        /// <summary>
        /// Intented for adding radio buttons at runtime
        /// </summary>
        /// <param name="e"></param>
        protected override void OnControlAdded(ControlEventArgs e)
        {
            // Only radio buttons are hooked. Other children skip the base handler.
            if (!(e.Control is RadioButton)) return;
            base.OnControlAdded(e);

            (e.Control as RadioButton).CheckedChanged+=new EventHandler(rbtn_CheckedChanged);
        }

        private void rbtn_CheckedChanged(object sender, EventArgs e)
        {
            RadioButton rbtn = sender as RadioButton;
            // Both the unchecked and the checked button fire CheckedChanged. Only the checked one
            // updates Selected and raises SelectionChanged.
            if (rbtn.Checked)
            {
                if (m_radioValues.ContainsKey(rbtn))
                {
                    // The compare skips a redundant set when Selected pushed this check.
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
        public override void DataBind(object obj, string propertyName,DataSourceUpdateMode dataSourceUpdateMode=DataSourceUpdateMode.OnPropertyChanged)
        {
            this.DataBindings.Add(new Binding("Selected", obj, propertyName, false,dataSourceUpdateMode));
        }


    }
}
