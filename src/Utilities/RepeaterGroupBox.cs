/*
 * Binds a byte array to a set of NumericUpDowns, pairing each spinner with an array index by the
 * last digit of its name. Setting Selected copies the array into the spinners with their change
 * handler detached. Editing a spinner writes its value back into that same array in place, then
 * raises SelectionChanged. A null array leaves the spinners as they are, and spinner edits are
 * ignored until an array is set.
 */
using CytaDor.Devices;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;

namespace CytaDor.Utilities
{
    [ToolboxItem(true)]
    [DefaultBindingProperty("Selected")]
    class RepeaterGroupBox : LordaDexGroupBox
    {
        List<NumericUpDown> _numericUpDowns;

        byte[] _selected;
        [Bindable(true)]
        public byte[] Selected
        {
            get
            {
                return _selected;
            }
            set
            {
                // The array is kept by reference, so later spinner edits change the object the
                // caller passed in.
                _selected = value;
                if(value != null){
                    SetRepeaterValues();
                }
                NotifyPropertyChanged("Selected");
            }
        }

        public RepeaterGroupBox()
        {
            _numericUpDowns = new List<NumericUpDown>();
        }

        public override void DataBind(object obj, string propertyName, DataSourceUpdateMode dataSourceUpdateMode = DataSourceUpdateMode.OnPropertyChanged)
        {
            this.DataBindings.Add(new Binding("Selected", obj, propertyName, false, dataSourceUpdateMode));
        }

        private void SetRepeaterValues()
        {
            Invoker.Gui(this, () =>
            {
                foreach (NumericUpDown nud in _numericUpDowns)
                {
                    // Detaching first keeps each assignment below from copying spinners not yet
                    // updated back over the new values.
                    nud.ValueChanged -= new EventHandler(nud_ValueChanged);
                    int i = -1;
                    // A spinner named rep3 takes index 2. A name not ending in a digit, an index
                    // past the array, or a byte outside the spinner's range leaves the spinner
                    // unchanged.
                    if(int.TryParse(nud.Name.Last().ToString(),out i) && i - 1 < _selected.Length
                        && _selected[i - 1] <= nud.Maximum && _selected[i - 1] >= nud.Minimum)
                    {
                        nud.Value = (decimal)_selected[i -1];
                    }
                    nud.ValueChanged += new EventHandler(nud_ValueChanged);
                }
            });
        }

        private void UpdateRepeaterValues()
        {
            foreach (NumericUpDown nud in _numericUpDowns)
            {
                int i = 0;
                if (int.TryParse(nud.Name.Last().ToString(), out i) && i - 1 < _selected.Length)
                {
                        // As in SetRepeaterValues, a digit past the array length is skipped.
                        // The cast to byte truncates the decimal.
                        _selected[i - 1] = (byte)nud.Value;
                }
            }
        }

        private void nud_ValueChanged(object sender, EventArgs e)
        {
            if (_selected != null)
            {
                UpdateRepeaterValues();
                InvokeSelectionChanged(sender, e);
                this.Invalidate();
                this.Update();
            }
        }

        /// <summary>
        /// Event is raised when control is added to the groupbox at runtime.
        /// Control has added to groupbox in design. No need to do it at runtime
        /// </summary>
        /// <param name="e"></param>
        protected override void OnControlAdded(ControlEventArgs e)
        {
           
            // Unlike the other group boxes, base is called for every child, and only
            // NumericUpDowns are tracked.
            base.OnControlAdded(e);
            if ((e.Control is NumericUpDown))
            {
                NumericUpDown nud = e.Control as NumericUpDown;
                _numericUpDowns.Add(nud);
                nud.ValueChanged += new EventHandler(nud_ValueChanged);
            }

           
        }
    }

}
