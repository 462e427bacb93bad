/*
 * Drives the multi-device upload form through its private handlers, in order. The menu handler
 * opens the form on the main window, and a device node is checked in the tree. The firmware file
 * is then set, and the start button is clicked. The class fixture shares one window across the
 * tests, and the constructor logs in before each one. Control work goes through _window.Ui, and
 * the result is awaited by polling the row's info box colour.
 */
using System;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using CytaDor.Devices;
using CytaDor.Forms.GuiElements;
using CytaDor.Utilities;
using Xunit;

namespace CytaDor.Tests
{
    /// <summary>
    /// Tools › multi-device upload, over the stand-in transceiver: a unit checked in the device tree gets a
    /// row, and "Start Upload" sends the chosen firmware file to it.
    /// </summary>
    public class MultiUploadTests : IClassFixture<StandInWindow>
    {
        /// <summary>
        /// Flags for reaching the private handlers and fields of BacMiMDIParent and
        /// multiSwUploadForm.
        /// </summary>
        private const BindingFlags Private = BindingFlags.NonPublic | BindingFlags.Instance;
        private readonly StandInWindow _window;

        public MultiUploadTests(StandInWindow window)
        {
            _window = window;
            _window.LogIn();
        }

        [Fact]
        public void HudFirmwareIsUploadedToTheCheckedHud()
        {
            string bsf = _window.MakeFirmware("HUD");
            Hud hud = _window.Select<Hud>();
            MiWiDeviceListForm list = _window.Main.MiWiDeviceListTreeForm;
            // Invokes the menu handler directly with a null sender; the form it opens is then read
            // from the main window's swUploadForm field.
            _window.Ui(() => typeof(BacMiMDIParent).GetMethod("multiSwUploadToolStripMenuItem_Click", Private).Invoke(_window.Main, new object[] { null, EventArgs.Empty }));
            multiSwUploadForm form = StandInWindow.Field<multiSwUploadForm>(_window.Main, "swUploadForm");
            try
            {
                SwUploadObject row = _window.Ui(() =>
                {
                    Assert.True(list.MiWiDeviceTree.CheckBoxes);
                    // Only second-level nodes are searched, through SelectMany, and the one whose
                    // Tag is the selected Hud is checked.
                    list.MiWiDeviceTree.Nodes.Cast<TreeNode>().SelectMany(n => n.Nodes.Cast<TreeNode>()).First(n => n.Tag == hud).Checked = true;
                    // What the Browse dialog's OK does.
                    OpenFileDialog dialog = StandInWindow.Field<OpenFileDialog>(form, "openFileForm");
                    dialog.FileName = bsf;
                    typeof(multiSwUploadForm).GetMethod("openFileForm_FileOk", Private).Invoke(form, new object[] { dialog, new System.ComponentModel.CancelEventArgs() });
                    // Single asserts that exactly one row was made, for the one checked device.
                    return form.Controls.OfType<SwUploadObject>().Single();
                });
                Assert.Same(hud, row.MiWiDevice);
                _window.Click(form, "startUploadButton");
                // Waits up to 60 s for either colour, so a failed upload also ends the wait; the
                // message carries the info text.
                Assert.True(_window.WaitFor(() => row.infoTextBox.BackColor == System.Drawing.Color.LightGreen || row.infoTextBox.BackColor == System.Drawing.Color.Red, 60000),
                    "no result: " + _window.Ui(() => row.infoTextBox.Text));
                Assert.Equal(OptionManager.GetOptionFormString("SoftwareUploadComplete"), _window.Ui(() => row.infoTextBox.Text));
                // The row must also have cleared TxStarted, and the start button must be enabled
                // again, before the form is closed.
                Assert.True(_window.WaitFor(() => !row.TxStarted && StandInWindow.Field<Button>(form, "startUploadButton").Enabled));
            }
            finally
            {
                // Closing in finally keeps the shared window usable by later tests, even when an
                // assertion fails.
                _window.Ui(() => form.Close());
            }
            // Closing the form must turn the tree's check boxes off again.
            Assert.False(_window.Ui(() => list.MiWiDeviceTree.CheckBoxes));
        }
    }
}
