/*
 * A group box that exposes the selected value of the ComboBox placed inside it as a bindable
 * SelectedValue. A selection change in the combo box updates SelectedValue, raises the change
 * notification and the selection event, and redraws the box. Setting SelectedValue from code
 * pushes the value into the combo box, switching to the UI thread when needed.
 */
using System;
using System.Windows.Forms;

namespace CytaDor.Utilities
{    
    [System.ComponentModel.ToolboxItem(true), System.ComponentModel.DefaultBindingProperty("SelectedValue")]
    class ComboBoxGroupBox : LordaDexGroupBox
    {
        object _selectedValue;
        [System.ComponentModel.Bindable(true)]
        public object SelectedValue
        {
            get { return _selectedValue; }
            set
            {
                // The value is ignored when it is null or when the combo box has no ValueMember.
                // In that case no notification is raised either.
                if (_comboBox.ValueMember != "" && value != null)
                {
                    _selectedValue = value;

                    if (_comboBox.InvokeRequired)
                        this.Invoke(new MethodInvoker(() => { _comboBox.SelectedValue = value; }));
                    else
                        _comboBox.SelectedValue = value;

                    NotifyPropertyChanged("SelectedValue");
                }
                
            }
        }

        private ComboBox _comboBox;

        public ComboBoxGroupBox()
            : base()
        {
            
        }

        protected override void OnControlAdded(ControlEventArgs e)
        {
            if (!(e.Control is ComboBox))
            {
                base.OnControlAdded(e);
                return;
            }

            base.OnControlAdded(e);

            ComboBox cmb = e.Control as ComboBox;
            // Only the most recently added ComboBox is tracked.
            _comboBox = cmb;
            cmb.SelectedValueChanged += new EventHandler(cmb_SelectedValueChanged);
        }

        void cmb_SelectedValueChanged(object sender, EventArgs e)
        {
            ComboBox cmb = sender as ComboBox;
            SelectedValue = cmb.SelectedValue;
            InvokeSelectionChanged(sender, e);
            Invalidate();
            Update();
        }        
        
        public override void DataBind(object obj, string propertyName, DataSourceUpdateMode dataSourceUpdateMode = DataSourceUpdateMode.OnPropertyChanged)
        {
            DataBindings.Add(new Binding("SelectedValue", obj, propertyName, false, dataSourceUpdateMode));
        }
    }
}
