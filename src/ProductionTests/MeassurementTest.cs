/*
 * Serves as the base for tests whose work is a supplied TestFunction. Run executes that function
 * on a thread-pool task, passing this test and the token so it can use the fixture controller and
 * text box stored by the constructor.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using CytaDor.Devices;
using System;
using CytaDor.Communication.Messages;
using System.Windows.Forms;
using System.Threading;
using CytaDor.Utilities;

namespace CytaDor.ProductionTests
{
    abstract class MeassurementTest : ITest
    {
        List<ProductionTestInfo> messages;
        IMiwiUnit testDevice;

        public MeassureTestDelegate TestFunction { get; set; }

        public MeassurementTest(IMiwiUnit unit, RichTextBox TextBoxToConnect, DAQController testFixtureDaqController)
        {
            testDevice = unit;
            messages = new List<ProductionTestInfo>();
            TestFixtureDaqController = testFixtureDaqController;

            ConnectedTextbox = TextBoxToConnect;
        }

        public async override Task<TestResult> Run(CancellationToken cancelToken)
        {
            return await Task.Factory.StartNew<TestResult>(() =>
                {
                    // TestFunction must be set before Run; if it is null, the task throws when
                    // invoked and the exception surfaces at the await.
                    return this.TestFunction(this, cancelToken);
                }
            );
        }
    }
}
