/*
 * Shows one GroupboxTranslationAlternative per added Translation in a flow panel and relays each
 * box's SelectedIndexChanged through its own SelectedIndexChanged. Add creates the box through
 * Invoker.Gui and records it in _alternativeTranslations, which GetTranslations, Clear and
 * ApplyPendingSelections all walk. Selections can be queued with AddPendingSelection and applied
 * later by ApplyPendingSelections, which matches them to boxes by Name. Clear detaches and
 * disposes every box and empties both the list and the panel.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

using CytaDor.Utilities;
using CytaDor.Language.BacLanguage.StorageObjects;

namespace CytaDor.Forms.GuiElements.BacLanguageUserControls
{
    public class AlternativeTranslations : UserControl
    {
        /// <summary>
        /// Boxes in the order they were added, kept alongside pnlMain.Controls so GetTranslations
        /// reports translations in that order.
        /// </summary>
        private List<GroupboxTranslationAlternative> _alternativeTranslations;
        /// <summary>
        /// Queued translations whose Text should be selected in the box with the same Name; emptied
        /// by ApplyPendingSelections.
        /// </summary>
        private List<Translation> _pendingSelections;

        /// <summary>
        /// Raised with the inner combo box as sender whenever a box's selection changes while its
        /// relay handler is attached.
        /// </summary>
        public EventHandler SelectedIndexChanged;

        private IContainer components;
        private FlowLayoutPanel pnlMain;

        /*-----------------------------------------------------------------------------*/
        /* Constructor                                                                 */
        /*-----------------------------------------------------------------------------*/
        public AlternativeTranslations()
        {
            InitializeComponent();
            _alternativeTranslations = new List<GroupboxTranslationAlternative>();
            _pendingSelections = new List<Translation>();
        }

        /*-----------------------------------------------------------------------------*/
        /* Methods                                                                     */
        /*-----------------------------------------------------------------------------*/
        public void Add(Translation translation)
        {
            GroupboxTranslationAlternative grpGui = null;

            Invoker.Gui(pnlMain, () =>
            {
                grpGui = new GroupboxTranslationAlternative(translation);
                grpGui.SelectedIndexChanged += GroupboxTranslationAlternative_SelectedIndexChanged;
                pnlMain.Controls.Add(grpGui);
            });

            // The list records the instance created inside the Invoker.Gui call, so the list and
            // the panel hold the same box.
            _alternativeTranslations.Add(grpGui);
        }

        public void Clear()
        {
            // Each box loses the relay handler before disposal, and grp.Clear removes the box's
            // own combo handler, so a disposed box no longer passes changes on.
            foreach (GroupboxTranslationAlternative grp in _alternativeTranslations)
            {
                grp.SelectedIndexChanged -= GroupboxTranslationAlternative_SelectedIndexChanged;
                grp.Clear();
                grp.Dispose();
            }

            _alternativeTranslations.Clear();
            // Removes the already disposed boxes from the panel's layout.
            pnlMain.Controls.Clear();
        }

        /// <summary>
        /// Lazy: the boxes are read only while the caller enumerates, and each step yields a new
        /// Translation with the box's Name and currently selected text, not the object passed to
        /// Add.
        /// </summary>
        public IEnumerable<Translation> GetTranslations()
        {
            foreach (GroupboxTranslationAlternative grp in _alternativeTranslations)
            {
                yield return grp.Translation;
            }
        }

        public void AddPendingSelection(Translation translation)
        {
            _pendingSelections.Add(translation);
        }

        public bool ApplyPendingSelections()
        {
            bool result = false;

            if (_pendingSelections != null && _alternativeTranslations != null)
            {
                foreach (var translation in _pendingSelections)
                {
                    // Matching takes the first box with an equal Name. With two boxes of the same
                    // name, only the first receives the selection, and a translation with no
                    // matching box is skipped.
                    GroupboxTranslationAlternative grp = _alternativeTranslations.FirstOrDefault(f => f.Translation?.Name == translation.Name);

                    if (grp != null)
                    {
                        // The relay handler is attached in Add; it is detached here only while
                        // the pending selection is applied.
                        Invoker.Gui(grp, () =>
                        {
                            // Selecting happens while the handler is detached, so the applied
                            // selection itself is not passed on to listeners.
                            grp.SelectedIndexChanged -= GroupboxTranslationAlternative_SelectedIndexChanged;
                            grp.SelectItem(translation.Text);
                            grp.SelectedIndexChanged += GroupboxTranslationAlternative_SelectedIndexChanged;
                        });
                    }
                }
                // The queue is emptied even for translations that matched no box, so they are not
                // retried on a later call.
                _pendingSelections.Clear();
            }
            return result;
        }

        /*-----------------------------------------------------------------------------*/
        /* Events                                                                      */
        /*-----------------------------------------------------------------------------*/
        private void GroupboxTranslationAlternative_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Passes the original sender and arguments through unchanged.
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
            pnlMain = new FlowLayoutPanel();
            SuspendLayout();

            pnlMain.Dock = DockStyle.Fill;
            pnlMain.Location = new Point(0, 0);
            pnlMain.Margin = new Padding(0);
            pnlMain.Name = "pnlMain";
            pnlMain.Size = new Size(197, 351);
            pnlMain.TabIndex = 0;

            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            Controls.Add(pnlMain);
            Name = "AlternativeTranslations";
            Size = new Size(197, 351);
            ResumeLayout(false);
        }
    }
}
