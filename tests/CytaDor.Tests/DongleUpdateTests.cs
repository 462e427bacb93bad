using System;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using CytaDor.Devices;
using CytaDor.Utilities;
using Xunit;

namespace CytaDor.Tests
{
    /// <summary>
    /// Dongle info › "Update Software" on the stand-in transceiver: the dongle takes the bootloader command and
    /// leaves the port list; Dongle info is closed; the next scan (Tools › refresh dongles) drops it and tries to start the bootloader program.
    /// </summary>
    public class DongleUpdateTests : IClassFixture<StandInWindow>
    {
        private const BindingFlags Private = BindingFlags.NonPublic | BindingFlags.Instance;
        private readonly StandInWindow _window;

        public DongleUpdateTests(StandInWindow window)
        {
            _window = window;
            _window.LogIn();
        }

        [Fact]
        public void DongleInBootloaderLeavesTheTreeAtTheNextScan()
        {
            MiWiDeviceListForm list = _window.Main.MiWiDeviceListTreeForm;
            ISTransiever dongle = _window.Ui(() =>
            {
                TreeNode node = list.MiWiDeviceTree.Nodes.Cast<TreeNode>().First(n => n.Tag is ISTransiever);
                StandInWindow.SelectNode(list, node);
                typeof(MiWiDeviceListForm).GetMethod("SetMacAddressClick", Private).Invoke(list, new object[] { null, EventArgs.Empty });
                return (ISTransiever)node.Tag;
            });
            UpdateDongleForm form = StandInWindow.Field<UpdateDongleForm>(_window.Main, "m_updateUsbDongleForm");
            try
            {
                _window.Answer("Yes");
                _window.Click(form, "btnUpdate");
                Assert.True(_window.WaitFor(() => StandInWindow.Field<Label>(form, "lblMacOk").Text == OptionManager.GetOptionFormString("MacSet")), "the dongle did not take the command");
                Assert.True(dongle.IsWaitingForUpdateStart);

                Assert.True(_window.WaitFor(() => !System.Management.ManagementObjectSearcher.ExtraSerialPorts.ContainsKey(Stubs.TransceiverStandIn.PortName)), "the dongle did not restart");
                // A user may close Dongle info first; the closed window must not handle the dongle's removal.
                _window.Ui(() => form.Close());
                _window.Ui(() => StandInWindow.Field<ToolStripMenuItem>(_window.Main, "refreshDongleToolStripMenuItem").PerformClick());
                Assert.True(_window.WaitFor(() => !list.MiWiDeviceTree.Nodes.Cast<TreeNode>().Any(n => n.Tag is ISTransiever || n.Tag is MiWiFriend)), "the dongle stayed in the tree");
                // Disposing the dongle started the bootloader program (here: found missing), which clears the flag.
                Assert.True(_window.WaitFor(() => !dongle.IsWaitingForUpdateStart), "the bootloader program was not started");
            }
            finally
            {
                _window.Ui(() => { if (!form.IsDisposed) form.Close(); });
                Stubs.TransceiverStandIn.SwitchOn();
            }
        }
    }
}
