using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using CytaDor.Communication.Messages;
using CytaDor.Devices;
using CytaDor.Forms;
using Xunit;

namespace CytaDor.Tests
{
    /// <summary>
    /// The old "1a" Spirocom unit behind the stand-in Spirocom dongle (stubs/SpirocomDongleStandIn.cs), which only
    /// the string protocol reaches. The dongle is found by the program's port scan and double-clicked while empty.
    /// </summary>
    public class SpirocomOldUnitTests : IClassFixture<StandInWindow>, IDisposable
    {
        private readonly StandInWindow _window;
        private readonly string _firmware;

        public SpirocomOldUnitTests(StandInWindow window)
        {
            _window = window;
            _window.LogIn();
            _firmware = Path.Combine(TestEnvironment.NewFolder("firmware-1a"), "unit.txt");
            File.WriteAllText(_firmware, "@4400\n" + string.Join(" ", Enumerable.Range(0, 100).Select(i => i.ToString("X2"))) + "\nq\n");
        }

        [Fact]
        public void FirmwareIsUploadedToTheOldUnit()
        {
            string notFirmware = Path.Combine(TestEnvironment.NewFolder("firmware-1a"), "notes.txt");
            File.WriteAllText(notFirmware, "12 34 56\nq\n");
            UpdateSpirocom1aFwForm form = OpenUpdateWindow();

            _window.TakeDialogs();
            Upload(form, notFirmware);
            Assert.Contains(_window.TakeDialogs(), d => d.EndsWith(OptionManager.GetOptionFormString("PleaseSelectAValidSoftwareFile")));

            Upload(form, _firmware);
            Assert.True(_window.WaitFor(() => Status(form) == OptionManager.GetOptionFormString("SoftwareUploadComplete")), Status(form));
            // 100 bytes are 4 packets of 32 bytes, then the end packet
            Assert.Equal(5, _window.Ui(() => StandInWindow.Field<ToolStripProgressBar>(form, "progressBar").Value));
        }

        [Fact]
        public void TransferFailsWhenTheUnitStopsAcking()
        {
            UpdateSpirocom1aFwForm form = OpenUpdateWindow();
            SpirocomDongle dongle = _window.Ui(() => _window.Main.GetSpirocomDongle());
            int acks = 0;
            // Subscribed before the transfer starts, so it runs before the program takes each ack: the unit goes off
            // after its second.
            dongle.MessageReceived += (s, m) => { if (m is RadioRxMessage && ++acks == 2) Stubs.SpirocomDongleStandIn.SwitchUnit(false); };

            Upload(form, _firmware);
            Assert.True(_window.WaitFor(() => Status(form) == OptionManager.GetOptionFormString("SoftwareUploadFailed"), 30000), Status(form));
            Assert.Equal(2, _window.Ui(() => StandInWindow.Field<ToolStripProgressBar>(form, "progressBar").Value));
        }

        /// <summary>
        /// Plugs the dongle in and rescans (Tools › "Refresh dongles"), double-clicks it while it is empty, and waits for
        /// the old unit to show under it with its software version.
        /// </summary>
        private UpdateSpirocom1aFwForm OpenUpdateWindow()
        {
            Stubs.SpirocomDongleStandIn.SwitchOn();
            MiWiDeviceListForm list = _window.Main.MiWiDeviceListTreeForm;
            _window.Ui(() => StandInWindow.Field<ToolStripMenuItem>(_window.Main, "refreshDongleToolStripMenuItem").PerformClick());
            TreeNode node = null;
            Assert.True(_window.WaitFor(() => (node = list.MiWiDeviceTree.Nodes.Cast<TreeNode>().FirstOrDefault(n => (n.Tag as SpirocomDongle)?.IsPolling == true)) != null, 20000), "no Spirocom dongle");
            Assert.Equal(0, _window.Ui(() => node.Nodes.Count));

            _window.Ui(() => typeof(MiWiDeviceListForm).GetMethod("MiWiDeviceTree_NodeMouseDoubleClick", BindingFlags.NonPublic | BindingFlags.Instance)
                .Invoke(list, new object[] { list.MiWiDeviceTree, new TreeNodeMouseClickEventArgs(node, MouseButtons.Left, 2, 0, 0) }));
            UpdateSpirocom1aFwForm form = _window.Ui(() => _window.Main.MdiChildren.OfType<UpdateSpirocom1aFwForm>().Single());
            Assert.True(_window.WaitFor(() => node.Nodes.Count == 1 && (node.Nodes[0].Tag as Spirocom)?.SoftwareVersion == "1.4.0", 15000), "the old unit did not show");
            return form;
        }

        /// <summary>Browse (the file picked in the open dialog), then "Software update".</summary>
        private void Upload(UpdateSpirocom1aFwForm form, string file)
        {
            _window.Answer("Open", file);
            _window.Click(form, "browseButton");
            _window.Click(form, "updateButton");
        }

        private string Status(UpdateSpirocom1aFwForm form)
        {
            return _window.Ui(() => StandInWindow.Field<ToolStripStatusLabel>(form, "statusLabel").Text);
        }

        public void Dispose()
        {
            Stubs.SpirocomDongleStandIn.SwitchUnit(true);
            Stubs.SpirocomDongleStandIn.SwitchOff();
            _window.Ui(() =>
            {
                foreach (Form form in _window.Main.MdiChildren.OfType<UpdateSpirocom1aFwForm>().ToList())
                { form.Close(); }
                StandInWindow.Field<ToolStripMenuItem>(_window.Main, "refreshDongleToolStripMenuItem").PerformClick();
            });
            // The scan thread disposes the dongle after it leaves the tree.
            _window.WaitFor(() => _window.Main.GetSpirocomDongle() == null && !_window.Main.PortHandler.SerialPortManagerThread.IsAlive);
        }
    }
}
