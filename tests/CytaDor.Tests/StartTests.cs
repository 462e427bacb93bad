using System.Windows.Forms;
using Xunit;

namespace CytaDor.Tests
{
    public class StartTests
    {
        [Fact]
        public void MainWindowStartsWithDeviceListAndOptionsAndCloses()
        {
            TestEnvironment.OnUiThread(() =>
            {
                var main = new BacMiMDIParent();
                main.Show();
                TestEnvironment.Pump(1500);
                Assert.Contains(main.MdiChildren, f => f is MiWiDeviceListForm);
                Assert.Contains(main.MdiChildren, f => f is OptionsForm);
                main.Close();
                TestEnvironment.Pump(200);
            });
        }
    }
}
