/*
 * Runs a production LED check on a unit as an ordered list of parts, each of which sends one LED
 * command and may ask the operator to confirm what is seen. The constructor stores the unit, the
 * display-test flag, the picture box and the DAQ controller, then builds the list once. Which
 * parts are built depends on whether the unit is a MiWiFriend, whether the display test was
 * chosen, and the unit's hardware version. Run later walks that same list in order, logs each
 * failed part to the production test log and returns the first non-success result.
 */
using CytaDor.Devices;
using CytaDor.ProductionTests.TestLog;
using CytaDor.Utilities;
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;

#nullable enable

namespace CytaDor.ProductionTests
{
    /// <summary>
    /// Defines the <see cref="LedTest" />.
    /// </summary>
    internal class LedTest : ITest
    {
        /// <summary>
        /// Defines the testDevice.
        /// </summary>
        private IMiwiUnit testDevice;

        /// <summary>
        /// Defines the LedMessages.
        /// </summary>
        List<ILedTestParts>? LedMessages;

        /// <summary>
        /// Defines the InfoPicBox.
        /// </summary>
        private PictureBox InfoPicBox;

        /// <summary>
        /// Defines the rbtDisplayChecked.
        /// </summary>
        private Boolean rbtDisplayChecked;

        /// <summary>
        /// Gets the Name.
        /// </summary>
        public override string Name { get { return "LedTest"; } }

        /// <summary>
        /// Initializes a new instance of the <see cref="LedTest"/> class.
        /// </summary>
        /// <param name="unit">The unit<see cref="IMiwiUnit"/>.</param>
        /// <param name="TextBoxToConnect">The TextBoxToConnect<see cref="RichTextBox"/>.</param>
        /// <param name="TestDisplay">The TestDisplay<see cref="bool"/>.</param>
        /// <param name="PicBox">The PicBox<see cref="PictureBox"/>.</param>
        /// <param name="TestFixtureDaq">The TestFixtureDaq<see cref="DAQController"/>.</param>
        public LedTest(IMiwiUnit unit, RichTextBox TextBoxToConnect, bool TestDisplay, PictureBox PicBox, DAQController TestFixtureDaq)
        {
            this.testDevice = unit;
            this.ConnectedTextbox = TextBoxToConnect;
            this.rbtDisplayChecked = TestDisplay;
            this.InfoPicBox = PicBox;
            this.TestFixtureDaqController = TestFixtureDaq;
            // Must run after the fields above are set, since building the list reads testDevice,
            // rbtDisplayChecked and InfoPicBox.
            CreateLedMessages();
        }

        /// <summary>
        /// The CreateLedMessages.
        /// </summary>
        private void CreateLedMessages()
        {
            // A new list is made on each call; for a unit that is not a MiWiFriend it stays empty,
            // so Run returns TEST_SUCCESS without sending anything.
            this.LedMessages = new List<ILedTestParts>();

            if (this.testDevice is MiWiFriend)
            {
                // The display flag takes priority: when it is set, the hardware version is not
                // checked at all.
                if (rbtDisplayChecked == true)
                {
                    //Display PCB test.
                    LedMessages.Add(new LedTestPart(testDevice, 0xEF, true, "Does the red LED flash on the display PCB?", true, "Red LED display"));
                    LedMessages.Add(new LedTestPart(testDevice, 0xF0, true, "Does the yellow LED flash on the display PCB?", true, "Yellow LED display"));
                    // Repeats the id of the previous part with onOff false, which sends the byte
                    // 0, and asks no question, so this part passes as soon as the send succeeds.
                    LedMessages.Add(new LedTestPart(testDevice, 0xF0, false, "", false, ""));
                    LedMessages.Add(new LedTestPart(testDevice, 0xF1, true, "Is the red backlight lit on the display PCB?", true, "Red background light"));
                    LedMessages.Add(new LedTestPart(testDevice, 0xF2, true, "Is the yellow backlight lit on the display PCB ? ", true, "Yellow background light"));
                    LedMessages.Add(new LedTestPart(testDevice, 0xF2, false, "", false, ""));
                }
                else
                {
                    //Miwi Friend test, HUD or HUD+
                    if ((this.testDevice as MiWiFriend).HwVersion.CompareTo("HUD") != 0)
                    {
                        //HUD+ model
                        LedMessages.Add(new LedTestPart(testDevice, 0xD4, false, "Are all LEDs flashing or Lit?", true, "All LEDs on"));
                        LedMessages.Add(new LedTestPartWithoutMessage(testDevice, 0xD5, false));
                        // Any hardware version string that does not compare equal to "HUD" takes
                        // this branch.
                        LedMessages.Add(new LedTestPart(testDevice, 0xEB, false, "Are only red LEDs rotating?", true, "Rotate red LEDs"));
                        LedMessages.Add(new LedTestPart(testDevice, 0xEC, false, "Are only Yellow LEDs rotating?", true, "Rotate yellow LEDs"));                        
                    }
                    else
                    {
                        //HUD model
                        LedMessages.Add(new LedTestPartJpg(testDevice, 0xD4, false, "Are all LEDs lit according to the picture?", true, this.InfoPicBox , "All LEDs on"));
                        LedMessages.Add(new LedTestPartWithoutMessage(testDevice, 0xD5, false));
                    }
                    // Added after both the HUD and HUD+ branches, so the HUD list ends with two
                    // 0xD5 parts.
                    LedMessages.Add(new LedTestPartWithoutMessage(testDevice, 0xD5, false));
                }

            }
        }

        /// <summary>
        /// The Run.
        /// </summary>
        /// <param name="cancelToken">The cancelToken<see cref="CancellationToken"/>.</param>
        /// <returns>The <see cref="Task{TestResult}"/>.</returns>     
        async public override Task<TestResult> Run(CancellationToken cancelToken)
        {
            TestResult result = TestResult.TEST_SUCCESS;
            // Parts run one after another, each awaited before the next starts, and a failed part
            // does not stop the loop.
            foreach (var x in LedMessages)
            {
                TestResult partResult = await x.Run(cancelToken);
                if (partResult == TestResult.TEST_FAIL)
                {
                    // Only TEST_FAIL is logged; a TEST_NO_ANSWER from a part can become the
                    // overall result but adds no log entry.
                    productionTestError TestLogAdd = new();
                    TestLogAdd.Test = this.Name;
                    TestLogAdd.Message = string.Format("failing ledtest had message: {0}.", x.MessageToUser);
                    ProductionTestLog.Add(TestLogAdd);
                }
                // Keeps the first non-success result: parts returning SUCCESS, NO_ANSWER, FAIL
                // give NO_ANSWER overall, though the FAIL is still logged.
                if (result == TestResult.TEST_SUCCESS)
                {
                    result = partResult;
                }

            }
            return result;
        }
    }
}
