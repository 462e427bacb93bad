/*
 * Wraps one Translation in a group box titled with its Name and a drop-down list whose first item
 * is the Translation's Text, followed by its AlternativeText entries. Selection changes in the
 * combo box are forwarded through SelectedIndexChanged once the initial selection is set, and
 * Clear removes that forwarding. The Translation property reports the current choice as a new
 * Translation.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using CytaDor.Utilities;
using CytaDor.Language.BacLanguage.StorageObjects;

namespace CytaDor.Forms.GuiElements.BacLanguageUserControls
{
    public class GroupboxTranslationAlternative : UserControl
    {
        /// <summary>
        /// The translation given to the constructor; after construction only its Name is read.
        /// </summary>
        private Translation _translation;

        public EventHandler SelectedIndexChanged;

        private IContainer components;
        private GroupBox grpName;
        private ComboBox cmbAlternatives;

        public Translation Translation
        {
            // Builds a new Translation from the stored Name and the combo box's selected item.
            // AlternativeText is not copied, and Text is null if the selected item is not a
            // string.
            get
            {
                Translation t = new Translation();
                t.Name = _translation.Name;

                Invoker.Gui(cmbAlternatives, () =>
                {
                    t.Text = cmbAlternatives.SelectedItem as string;
                });

                return t;
            }
        }

        /*-----------------------------------------------------------------------------*/
        /* Constructor                                                                 */
        /*-----------------------------------------------------------------------------*/
        public GroupboxTranslationAlternative(Translation translation)
        {
            InitializeComponent();

            _translation = translation;
            grpName.Text = translation.Name;
            SetAlternatives(translation);
        }

        /*-----------------------------------------------------------------------------*/
        /* Methods                                                                     */
        /*-----------------------------------------------------------------------------*/
        public void SelectItem(string text)
        {
            // The selection changes only when text is non-empty and present among the items;
            // otherwise the current selection stays. For items "A", "B" and "C", SelectItem("C")
            // sets index 2 and raises the combo box's SelectedIndexChanged.
            if (cmbAlternatives.Items != null && !string.IsNullOrEmpty(text) && cmbAlternatives.Items.Contains(text))
            {
                int index = cmbAlternatives.Items.IndexOf(text);

                if (index >= 0)
                {
                    cmbAlternatives.SelectedIndex = index;
                }
            }
        }

        public void Clear()
        {
            // After this, selection changes in the combo box no longer reach SelectedIndexChanged,
            // and nothing here attaches the handler again.
            cmbAlternatives.SelectedIndexChanged -= CmbAlternatives_SelectedIndexChanged;
        }

        private void SetAlternatives(Translation translation)
        {
            cmbAlternatives.Items.Clear();
            // Index 0 always holds the main Text, so the default selection below is the primary
            // translation.
            cmbAlternatives.Items.Add(translation.Text);

            foreach (string s in translation.AlternativeText)
            {
                cmbAlternatives.Items.Add(s);
            }

            // This is set before the handler is attached, so the initial selection raises no
            // SelectedIndexChanged.
            cmbAlternatives.SelectedIndex = 0;
            cmbAlternatives.SelectedIndexChanged += CmbAlternatives_SelectedIndexChanged;
        }

        /*-----------------------------------------------------------------------------*/
        /* Events                                                                      */
        /*-----------------------------------------------------------------------------*/
        private void CmbAlternatives_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Forwards the event with the combo box as sender.
            SelectedIndexChanged?.Invoke(sender, e);
        }

        /*-----------------------------------------------------------------------------*/
        /* Designer                                                                    */
        /*-----------------------------------------------------------------------------*/
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            grpName = new GroupBox();
            cmbAlternatives = new ComboBox();
            grpName.SuspendLayout();
            SuspendLayout();

            grpName.Controls.Add(cmbAlternatives);
            grpName.Location = new Point(0, 2);
            grpName.Name = "grpName";
            grpName.Size = new Size(182, 49);
            grpName.TabIndex = 0;
            grpName.TabStop = false;
            grpName.Text = "groupBox1";

            cmbAlternatives.DropDownStyle = ComboBoxStyle.DropDownList;
            cmbAlternatives.FormattingEnabled = true;
            cmbAlternatives.Location = new Point(3, 19);
            cmbAlternatives.Name = "cmbAlternatives";
            cmbAlternatives.Size = new Size(173, 21);
            cmbAlternatives.TabIndex = 0;

            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            Controls.Add(grpName);
            Name = "GroupboxTranslationAlternative";
            Size = new Size(182, 53);
            grpName.ResumeLayout(false);
            ResumeLayout(false);
        }
    }
}
