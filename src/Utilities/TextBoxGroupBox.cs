using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace CytaDor.Utilities
{
    [ToolboxItem(true)]
    [DefaultBindingProperty("SelectedValue")]
    class TextBoxGroupBox : LordaDexGroupBox
    {
        /// <summary>
        /// The single TextBox found among the children, set in OnControlAdded.
        /// </summary>
        private TextBox _textBox;
        private string _selectedValue;
        [Bindable(true)]
        public string SelectedValue
        {
            get { return _selectedValue; }
            set
            {
                // The setter also runs from txt_TextChanged. Setting Text to the value it already
                // has does not raise TextChanged again, so this does not recurse.
                _selectedValue = value;
                if (_textBox.InvokeRequired)
                {
                    // The setter can be reached from a non-GUI thread through the binding, so the
                    // text write is marshalled.
                    Invoke(new MethodInvoker(delegate { _textBox.Text = value; }));
                }
                else
                {
                    _textBox.Text = value;
                }
                NotifyPropertyChanged("SelectedValue");
            }
        }

        public TextBoxGroupBox():base()
        {
        }


        /// <summary>
        /// Event is raised when control is added to the groupbox at runtime.
        /// Control has added to groupbox in design. No need to do it at runtime
        /// </summary>
        /// <param name="e"></param>
        protected override void OnControlAdded(ControlEventArgs e)
        {
            // Only TextBox children are tracked.
            if (!(e.Control is TextBox)) return;


            // A second TextBox replaces the first, and the first keeps its handler.
            if (_textBox != null)
            {
                LordaDexMessageBox.Show("The TextBoxGroup already has a textBox added, please check design!", true);

            }
            base.OnControlAdded(e);
            TextBox txt = e.Control as TextBox;
            _textBox = txt;
            txt.TextChanged += new EventHandler(txt_TextChanged);
        }

        private void txt_TextChanged(object sender, EventArgs e)
        {
            TextBox nud = (TextBox)sender;
            // Each keystroke updates SelectedValue, so OnPropertyChanged bindings write on every
            // change.
            SelectedValue = nud.Text;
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
            this.DataBindings.Add(new Binding("SelectedValue", obj, propertyName, false, dataSourceUpdateMode));
        }
    }
}
