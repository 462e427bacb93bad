/*
 * Wraps one NumericUpDown in a bindable group box whose decimal SelectedValue mirrors the spinner
 * both ways. Changes in the spinner set SelectedValue, which raises the base class notifications
 * and SelectionChanged. Values set from code or a binding are pushed into the spinner. The spinner
 * must be added before DataBind, which checks the source value against the spinner's range first.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using NLog;
using CytaDor.Devices;

namespace CytaDor.Utilities
{
    [ToolboxItem(true)]
    [DefaultBindingProperty("SelectedValue")]
    class NumericUpDownGroupBox : LordaDexGroupBox
    {
        protected static Logger logger = LogManager.GetCurrentClassLogger();

        private NumericUpDown _numericUpDown;
        private decimal _selectedValue;
        [Bindable(true)]
        public decimal SelectedValue
        {
            get { return _selectedValue; }
            set
            {
                _selectedValue = value;
                try
                {
                    // Setting Value to an equal number raises no ValueChanged, so the round trip
                    // through nud_ValueChanged stops here.
                    if (_numericUpDown.InvokeRequired)
                    {
                        Invoke(new MethodInvoker(() => _numericUpDown.Value = value));
                    }
                    else
                    {
                        _numericUpDown.Value = value;
                    }
                }
                catch (Exception)
                {
                    // A value outside Minimum..Maximum makes the spinner throw. It then shows
                    // Maximum while _selectedValue keeps the value that was set, e.g. 15 with
                    // Maximum 10.
                    _numericUpDown.Value = _numericUpDown.Maximum;
                }

                NotifyPropertyChanged("SelectedValue");
            }
        }

        public NumericUpDownGroupBox()
        {

        }


        /// <summary>
        /// Event is raised when control is added to the groupbox at runtime.
        /// Control has added to groupbox in design. No need to do it at runtime
        /// </summary>
        /// <param name="e"></param>
        protected override void OnControlAdded(ControlEventArgs e)
        {
            // Other controls return early, so base.OnControlAdded and the ControlAdded event are
            // skipped for them.
            if (!(e.Control is NumericUpDown)) return;

            if (_numericUpDown != null)
            {
                // With debugOnly true the message box shows nothing, and the newer spinner then
                // replaces the tracked one.
                LordaDexMessageBox.Show("The NumericUpDownGroupBox already has a numeric updown added, please check design!", true);
            }
            base.OnControlAdded(e);
            NumericUpDown nud = e.Control as NumericUpDown;
            _numericUpDown = nud;
            nud.ValueChanged += new EventHandler(nud_ValueChanged);
        }

        private void nud_ValueChanged(object sender, EventArgs e)
        {
            NumericUpDown nud = (NumericUpDown)sender;
            SelectedValue = nud.Value;
            InvokeSelectionChanged(sender, e);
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
            dynamic initValue = obj.GetType().GetProperty(propertyName).GetValue(obj, null);
            try
            {

                // With Minimum 1 and Maximum 10, a source value of 0 is logged and Minimum is
                // passed to SetUninitializedProperty. A value that cannot become decimal lands in
                // the catch with the same result.
                if ((decimal)initValue < _numericUpDown.Minimum || (decimal)initValue > _numericUpDown.Maximum)
                {
                    logger.Error("Property " + propertyName + "value is not in range:" + initValue);
                    (obj as Device).SetUninitializedProperty(propertyName, _numericUpDown.Minimum);
                }
            }
            catch (Exception e)
            {
                logger.Error(e);
                (obj as Device).SetUninitializedProperty(propertyName, _numericUpDown.Minimum);

            }

            this.DataBindings.Add(new Binding("SelectedValue", obj, propertyName, false, dataSourceUpdateMode));
        }
    }
}
