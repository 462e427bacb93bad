/*
 * Edits a five-slot display order held in a byte array through child group boxes of radio buttons.
 * Each group stands for one display item, identified by a fragment of its name ("Value", "press",
 * "Time", "temp", "TAP"). Each button in a group stands for a slot, with the slot digit at the end
 * of its name, or for "Off". Setting SelectedArray checks the matching buttons. Checking a button
 * rebuilds the array from all checked buttons, and a click frees that slot in other groups and
 * closes gaps. Handlers are detached while code sets buttons so the two directions do not feed
 * back into each other.
 */
using System;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Linq;

namespace CytaDor.Utilities
{
    [System.ComponentModel.ToolboxItem(true), System.ComponentModel.DefaultBindingProperty("SelectedArray")]
    class DisplayOrderGroupBox : LordaDexGroupBox
    {
        /// <summary>
        /// Index is the slot (0 to 4) and the value is a DisplayOrder item code. UpdateOrderArray
        /// writes 0 into slots that have no item.
        /// </summary>
        byte[] _selected;
        [System.ComponentModel.Bindable(true)]
        public byte[] SelectedArray
        {
            get { return _selected; }
            set
            {
                // The array reference is kept, and later button changes are written into this same
                // array instance.
                _selected = value;
                if (value != null)
                    SetDisplayOrderValues();

                NotifyPropertyChanged("SelectedArray");
            }
        }

        /// <summary>
        /// Holds every radio button that was inside a group box at the moment that group box was
        /// added. The list is used to detach and reattach handlers.
        /// </summary>
        List<RadioButton> _radioButtons;
        /// <summary>
        /// This is only set on the first click. Its child count bounds the slot numbers used when
        /// closing gaps.
        /// </summary>
        GroupBox pressValueGroup;

        public DisplayOrderGroupBox()
            : base()
        {
            _radioButtons = new List<RadioButton>();
        }

        public override void DataBind(object obj, string propertyName, DataSourceUpdateMode dataSourceUpdateMode = DataSourceUpdateMode.OnPropertyChanged)
        {
            DataBindings.Add(new Binding("SelectedArray", obj, propertyName, false, dataSourceUpdateMode));
        }

        void SetDisplayOrderValues()
        {
            Invoker.Gui(this, () =>
            {
                // Without detaching, each programmatic check would call UpdateOrderArray, which
                // rewrites _selected while this loop is still reading it.
                foreach (var rbtn in _radioButtons)
                {
                    rbtn.CheckedChanged -= new System.EventHandler(this.rbtn_CheckedChanged);
                    rbtn.Click -= new System.EventHandler(this.displayOrderRadio_Click);
                }

                // setAFalse marks which items were placed in some slot. An unmarked flag at index
                // i means the item whose code is i+1 gets its "Off" button.
                bool[] setAFalse = new[] { false, false, false, false, false };

                // Exactly five entries are read, so the array needs at least five elements.
                // Example: _selected[2] holding PRINT_TEMP checks "radioDispTemp3" in the first
                // group whose name contains "temp".
                for (int i = 0; i < 5; i++)
                {
                    switch (_selected[i])
                    {
                        case (byte)DisplayOrder.PRINT_PRESSURE:
                            foreach (var grp in Controls)
                            {
                                if (grp is GroupBox && (grp as GroupBox).Name.Contains("Value"))
                                {
                                    foreach (Control rbti in (grp as GroupBox).Controls)
                                    {
                                        if (rbti.Name.CompareTo("radioDispPress" + (i + 1).ToString()) == 0)
                                        {
                                            (rbti as RadioButton).Checked = true;
                                            break;
                                        }
                                    }
                                    // Only the first group whose name contains the fragment is
                                    // used.
                                    break;
                                }
                            }
                            setAFalse[0] = true;
                            break;

                        case (byte)DisplayOrder.PRINT_PRESSURE_BAR_GRAPH:
                            foreach (var grp in Controls)
                            {
                                if (grp is GroupBox && (grp as GroupBox).Name.Contains("press"))
                                {
                                    foreach (Control rbti in (grp as GroupBox).Controls)
                                    {
                                        if (rbti.Name.CompareTo("radioPressGraph" + (i + 1).ToString()) == 0)
                                        {
                                            (rbti as RadioButton).Checked = true;
                                            break;
                                        }
                                    }
                                    break;
                                }
                            }
                            setAFalse[3] = true;
                            break;

                        case (byte)DisplayOrder.PRINT_REMAINING_TIME:
                            foreach (var grp in Controls)
                            {
                                if (grp is GroupBox && (grp as GroupBox).Name.Contains("Time"))
                                {
                                    foreach (Control rbti in (grp as GroupBox).Controls)
                                    {
                                        if (rbti.Name.CompareTo("radioDispRemT" + (i + 1).ToString()) == 0)
                                        {
                                            (rbti as RadioButton).Checked = true;
                                            break;
                                        }
                                    }
                                    break;
                                }
                            }
                            setAFalse[1] = true;
                            break;

                        case (byte)DisplayOrder.PRINT_TEMP:
                            foreach (var grp in Controls)
                            {
                                if (grp is GroupBox && (grp as GroupBox).Name.Contains("temp"))
                                {
                                    foreach (Control rbti in (grp as GroupBox).Controls)
                                    {
                                        if (rbti.Name.CompareTo("radioDispTemp" + (i + 1).ToString()) == 0)
                                        {
                                            (rbti as RadioButton).Checked = true;
                                            break;
                                        }
                                    }
                                    break;
                                }
                            }
                            setAFalse[2] = true;
                            break;

                        case (byte)DisplayOrder.PRINT_TAP_PRESSURE:
                            foreach (var grp in Controls)
                            {
                                if (grp is GroupBox && (grp as GroupBox).Name.Contains("TAP"))
                                {
                                    foreach (Control rbti in (grp as GroupBox).Controls)
                                    {
                                        if (rbti.Name.CompareTo("radioDispTAP" + (i + 1).ToString()) == 0)
                                        {
                                            (rbti as RadioButton).Checked = true;
                                            break;
                                        }
                                    }
                                    break;
                                }
                            }
                            setAFalse[4] = true;
                            break;

                        // Codes that match no item, including 0, leave that slot with nothing
                        // checked in this pass.
                        default:
                            break;
                    }
                }

                // The second pass checks the first button whose name contains "Off" in each item's
                // group that was not placed in any slot.
                for (int i = 0; i < 5; i++)
                {
                    // If i+1 matches no item code, this "NONE" fragment is the one searched for.
                    string searchFor = "NONE";
                    if (!setAFalse[i])
                    {
                        switch (i + 1)
                        {
                            case (int)DisplayOrder.PRINT_PRESSURE:
                                searchFor = "Value";
                                break;
                            case (int)DisplayOrder.PRINT_PRESSURE_BAR_GRAPH:
                                searchFor = "press";
                                break;
                            case (int)DisplayOrder.PRINT_REMAINING_TIME:
                                searchFor = "Time";
                                break;
                            case (int)DisplayOrder.PRINT_TEMP:
                                searchFor = "temp";
                                break;
                            case (int)DisplayOrder.PRINT_TAP_PRESSURE:
                                searchFor = "TAP";
                                break;
                            default:
                                break;
                        }

                        foreach (var grp in Controls)
                        {
                            if (grp is GroupBox && (grp as GroupBox).Name.Contains(searchFor))
                            {
                                foreach (Control rbti in (grp as GroupBox).Controls)
                                {
                                    if (rbti.Name.Contains("Off"))
                                    {
                                        (rbti as RadioButton).Checked = true;
                                        break;
                                    }
                                }
                                break;
                            }
                        }
                    }
                }

                foreach (var rbtn in _radioButtons)
                {
                    rbtn.CheckedChanged += new System.EventHandler(this.rbtn_CheckedChanged);
                    rbtn.Click += new System.EventHandler(this.displayOrderRadio_Click);
                }
            });
        }

        /// <summary>
        /// Clears all five slots to 0, then for every checked button reads the last character of
        /// its name as the slot digit. "Off" buttons end in "f" and are skipped. Example:
        /// "radioDispTemp3" checked in the temp group sets _selected[2] to PRINT_TEMP. Every direct
        /// child is cast to GroupBox here.
        /// </summary>
        void UpdateOrderArray()
        {
            // Before any array is set there is nothing to update. The caller still raises the
            // selection event.
            if (_selected == null)
                return;

            foreach (var rbtn in _radioButtons)
            {
                rbtn.CheckedChanged -= new System.EventHandler(this.rbtn_CheckedChanged);
                rbtn.Click -= new System.EventHandler(this.displayOrderRadio_Click);
            }

            for (int i = 0; i < 5; i++)
            {
                _selected[i] = 0;
            }

            foreach (var grp in Controls)
            {
                foreach (Control rbti in (grp as GroupBox).Controls)
                {
                    if (rbti is RadioButton)
                    {
                        RadioButton b = rbti as RadioButton;
                        if (b.Checked)
                        {
                            string result;
                            result = b.Name.Last().ToString();
                            if (result != "f")
                            {
                                // The slot digits 1 to 5 become indexes 0 to 4.
                                int value = int.Parse(result) - 1;
                                // "Value" is tested before "press", so a group whose name contains
                                // both fragments is treated as pressure.
                                if ((grp as GroupBox).Name.Contains("Value"))
                                {
                                    _selected[value] = (byte)DisplayOrder.PRINT_PRESSURE;
                                }
                                else if ((grp as GroupBox).Name.Contains("press"))
                                {
                                    _selected[value] = (byte)DisplayOrder.PRINT_PRESSURE_BAR_GRAPH;
                                }
                                else if ((grp as GroupBox).Name.Contains("Time"))
                                {
                                    _selected[value] = (byte)DisplayOrder.PRINT_REMAINING_TIME;
                                }
                                else if ((grp as GroupBox).Name.Contains("temp"))
                                {
                                    _selected[value] = (byte)DisplayOrder.PRINT_TEMP;
                                }
                                else if ((grp as GroupBox).Name.Contains("TAP"))
                                {
                                    _selected[value] = (byte)DisplayOrder.PRINT_TAP_PRESSURE;
                                }
                            }
                        }
                    }
                }
            }
            foreach (var rbtn in _radioButtons)
            {
                rbtn.CheckedChanged += new System.EventHandler(this.rbtn_CheckedChanged);
                rbtn.Click += new System.EventHandler(this.displayOrderRadio_Click);
            }
        }

        /// <summary>
        /// Closes gaps in the slot numbers. For each number i, it finds the group holding the
        /// lowest checked number that is i or higher and checks that group's button with Text i.
        /// Example: if no group uses 1 and the time group has 2, the time group moves to 1, and its
        /// "2" button is unchecked because buttons in one group exclude each other.
        /// </summary>
        void setValideDisplayRadioButtons()
        {
            for (int i = 1; i < pressValueGroup.Controls.Count; i++)
            {
                int numberOfGroup = getnextCheckedDispRadio(i);
                // The value 1000 means nothing was found and is always skipped here.
                if (numberOfGroup <= this.Controls.Count)
                {
                    foreach (var radio in Controls[numberOfGroup].Controls)
                    {
                        if (radio is RadioButton && ((RadioButton)radio).Text.CompareTo(i.ToString()) == 0)
                        {
                            ((RadioButton)radio).Checked = true;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Returns the index of the first group with a checked button whose Text equals the lowest
        /// number from startFromRadioNr upward, or 1000 when there is none.
        /// </summary>
        int getnextCheckedDispRadio(int startFromRadioNr)
        {
            for (int i = startFromRadioNr; i < pressValueGroup.Controls.Count; i++)
            {
                for (int j = 0; j < this.Controls.Count; j++)
                {
                    foreach (var radio in this.Controls[j].Controls)
                    {
                        if (radio is RadioButton && ((RadioButton)radio).Text.CompareTo(i.ToString()) == 0 && ((RadioButton)radio).Checked)
                        {
                            return j;
                        }
                    }
                }
            }
            return 1000;
        }

        /// <summary>
        /// Finds the clicked button's group by button name. In every other group, if a checked
        /// button has the same Text, that group's "Off" button is checked, so each slot number
        /// belongs to one item only. Gaps are then closed. Example: clicking "2" in the temp group
        /// while the time group has "2" turns the time group off.
        /// </summary>
        private void displayOrderRadio_Click(object sender, EventArgs e)
        {
            string groupName = "";

            // Set here, before setValideDisplayRadioButtons runs, because that method and
            // getnextCheckedDispRadio read its child count.
            pressValueGroup = this.Controls["pressValueGroup"] as GroupBox;

            foreach (var grp in Controls)
            {
                foreach (var rbtn in (grp as GroupBox).Controls)
                {
                    if (rbtn is RadioButton && (rbtn as RadioButton).Name == (sender as RadioButton).Name)
                        groupName = (grp as GroupBox).Name;
                }
            }

            foreach (var grp in Controls)
            {
                if ((grp as GroupBox).Name != groupName)
                {
                    foreach (var rbtn in (grp as GroupBox).Controls)
                    {
                        if (rbtn is RadioButton && (rbtn as RadioButton).Text == (sender as RadioButton).Text && (rbtn as RadioButton).Checked)
                        {
                            foreach (var offRbtn in (grp as GroupBox).Controls)
                            {
                                if (offRbtn is RadioButton && (offRbtn as RadioButton).Text == "Off")
                                {
                                    (offRbtn as RadioButton).Checked = true;
                                }
                            }
                        }
                    }
                }
            }

            setValideDisplayRadioButtons();
        }

        protected override void OnControlAdded(ControlEventArgs e)
        {
            // Only buttons already inside the group box when it is added get handlers. Buttons
            // added to that group box later are not tracked.
            base.OnControlAdded(e);

            // Check if it is a groupbox and attach eventhandlers to radiobuttons
            if (e.Control is GroupBox)
            {
                foreach (var rbtn in e.Control.Controls)
                {
                    RadioButton b = rbtn as RadioButton;
                    if (b != null)
                    {
                        _radioButtons.Add(b);
                        b.CheckedChanged += new System.EventHandler(this.rbtn_CheckedChanged);
                        b.Click += new System.EventHandler(this.displayOrderRadio_Click);
                    }
                }
            }
        }

        /// <summary>
        /// WinForms raises CheckedChanged on the button losing its check as well as on the one
        /// gaining it, so one click can rebuild the array more than once.
        /// </summary>
        private void rbtn_CheckedChanged(object sender, EventArgs e)
        {
            UpdateOrderArray();
            InvokeSelectionChanged(sender, e);
            Invalidate();
            Update();
        }
    }
}
