using System.Windows.Forms;

namespace CytaDor
{
    /// <summary>
    /// Custom Panel Class that supports sorted 
    /// Adding of CheckBox Controls.  This allows 
    /// adding & rearranging checkBoxes dynamically
    /// </summary>
    public class CheckBoxPanel : Panel
    {
        /// <summary>
        /// Add sets Height to the new checkbox's height, then adds 10 for every control, including
        /// the new one. Panel height therefore depends only on the last box added and the control
        /// count. For example, three 17-pixel boxes give 17 + 30 = 47. Each box goes 10 pixels
        /// below the Top of an overlapping box, whatever its height.
        /// </summary>
        public CheckBoxPanel() { }

        /// <summary>
        ///  Adds Checkboxes in the panel in a lisitng, vertically.  Useful for Image Selector Control.
        ///  I.e. you don’t have to manually position each check box, the panel will handle all of that for you.
        ///  </summary>
        ///  <param name="checkBoxItem">CheckBox Item</param>
        public void Add(CheckBox checkBoxItem)
        {
            // Add the Checkbox to the Panel Control
            Controls.Add(checkBoxItem);

            // Set top property of checkbox to two;
            checkBoxItem.Top = 2;

            // Set the height of the panel to be equal to the height of the checkbox
            Height = checkBoxItem.Height;

            // When adding multiple Checkboxes to the same panel, ensure that they are added underneath 
            // existing checkbox controls, and the height of the panel is expanded when required.

            // 1. For each Checkbox in the control...
            foreach (Control ctr in Controls)
            {
                // If it's top property is less than or equal to the bottom 
                // property of the item being added...
                if (ctr != checkBoxItem && checkBoxItem.Top <= ctr.Bottom)
                {
                    // Put it below the existing checkbox
                    checkBoxItem.Top = ctr.Top + 10;
                }
                // Expand the panel by 10 pixels
                Height += 10;
            }

        }
    }
}
