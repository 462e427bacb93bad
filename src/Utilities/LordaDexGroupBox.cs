using CytaDor.Devices;
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace CytaDor.Utilities
{
    /// <summary>
    /// Base for group boxes that expose one bindable value built from their child controls.
    /// Subclasses pick up children in OnControlAdded and raise PropertyChanged when the value is
    /// set, so a Binding can push changes back to the source.
    /// </summary>
    abstract class LordaDexGroupBox : GroupBox, INotifyPropertyChanged
    {
        #region Eventhandleing
        /// <summary>
        /// Triggered when selection in radiobutton group is changed
        /// </summary>
        public event EventHandler SelectionChanged;
        /// <summary>
        /// Declared but never raised by any code shown here; subscribers only get SelectionChanged.
        /// </summary>
        public event EventHandler SelectedPropertyChanged;

        /// <summary>
        /// Raise the selection changed event.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void InvokeSelectionChanged(object sender, EventArgs e)
        {
            // Null check so that raising with no subscribers does nothing instead of throwing.
            if (SelectionChanged != null)
            {
                SelectionChanged(sender, e);
            }
        }

        /// <summary>
        /// Clears the databinding, should be called before databind.
        /// </summary>
        public void ClearDataBinding()
        {
            // Binding the same property twice throws, so call this before binding the control to a
            // different object.
            this.DataBindings.Clear();
        }
        #endregion
        /// <summary>
        /// The data binding is given in the class that uses it.
        /// </summary>
        /// <param name="obj">The object that holds the value of the property to be bound</param>
        /// <param name="propertyName">Name of the property to bind to the value of the groupbox</param>
        /// <param name="dataSourceUpdateMode">Wheter change is made realtime or first when object is updated</param>
        public abstract void DataBind(object obj, string propertyName, DataSourceUpdateMode dataSourceUpdateMode = DataSourceUpdateMode.OnPropertyChanged);

        public event PropertyChangedEventHandler PropertyChanged; // INotifyPropertyChanged inmplementation

        /// <summary>
        /// Mono's Binding follows a data source and a control only through "&lt;Property&gt;Changed"
        /// events, not INotifyPropertyChanged, so the bound value is read again when the source
        /// reports it, and written back when this box reports it (not while it is being read).
        /// </summary>
        private INotifyPropertyChanged _boundSource;
        private bool _readingBoundValue;

        protected LordaDexGroupBox()
        {
            DataBindings.CollectionChanged += (s, e) =>
            {
                if (_boundSource != null) _boundSource.PropertyChanged -= BoundSource_PropertyChanged;
                _boundSource = DataBindings.Count > 0 ? DataBindings[0].DataSource as INotifyPropertyChanged : null;
                if (_boundSource != null) _boundSource.PropertyChanged += BoundSource_PropertyChanged;
            };
        }

        private void BoundSource_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            foreach (Binding binding in DataBindings)
            {
                if (binding.BindingMemberInfo.BindingField == e.PropertyName)
                {
                    Invoker.Gui(this, () => { _readingBoundValue = true; binding.ReadValue(); _readingBoundValue = false; });
                }
            }
        }

        /// <summary>
        /// The name passed must match the bound property name, such as "SelectedValue", or
        /// OnPropertyChanged bindings will not write back.
        /// </summary>
        protected void NotifyPropertyChanged(string fieldName)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(fieldName));
            foreach (Binding binding in DataBindings)
            {
                if (!_readingBoundValue && binding.PropertyName == fieldName && binding.DataSourceUpdateMode == DataSourceUpdateMode.OnPropertyChanged)
                {
                    // A value the source cannot take (the run time shown as "h:m") is not written,
                    // as .NET's Binding leaves it, instead of throwing on the GUI thread.
                    try { binding.WriteValue(); } catch (ArgumentException) { }
                }
            }
        }

    }
}
