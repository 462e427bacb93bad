/*
 * Runs an LED production test step: once the unit acknowledges the LED message, it shows a bitmap
 * of the LEDs in a picture box and asks the operator to confirm what they see. The operator's
 * answer decides success or failure. A send that gets no answer yields TEST_NO_ANSWER, and a
 * bitmap that can't be loaded yields TEST_ERROR.
 */
using CytaDor.Communication.Messages;
using CytaDor.Devices;
using System.Threading;
using System;
using System.Threading.Tasks;
using CytaDor.Utilities;
using System.Windows.Forms;
using System.IO;

namespace CytaDor.ProductionTests
{
    class LedTestPartJpg : ILedTestParts
    {
        PictureBox InfoPicBox;

        public LedTestPartJpg(IMiwiUnit unit, byte messageId, bool onOff, string messageToUser, bool showQuestion, PictureBox PicBox, string failMessage)
            : base(unit, messageId, onOff, messageToUser, showQuestion, failMessage)
        {
            InfoPicBox = PicBox;
        }

        public async override Task<TestResult> Run(CancellationToken cancelToken)
        {
            if (await SendLedMessage(message, cancelToken))
            {
                System.Drawing.Image leds;
                try
                {
                    // The bitmap is loaded from a symbols folder next to the executable; a missing
                    // file counts as a test error, not a failure. The path is built with the
                    // platform's separator (the picture loader off Windows takes no "\").
                    leds = System.Drawing.Image.FromFile(Path.Combine(Path.GetDirectoryName(Application.ExecutablePath), "symbols", "HUD LEDs.bmp"));
                }
                catch (FileNotFoundException)
                {
                    return TestResult.TEST_ERROR;
                }
                catch (Exception e)
                {
                    // Any load error other than a missing file is shown to the operator with its
                    // stack trace before the step ends as an error.
                    LordaDexMessageBox.Show(e.Message + Environment.NewLine + e.StackTrace, true);
                    return TestResult.TEST_ERROR;
                }

                // Control.Invoke runs the assignment on the thread that owns the picture box,
                // because Run may continue on another thread after the await and WinForms controls
                // may only be changed on their own thread.
                InfoPicBox.Invoke(new MethodInvoker(
                    delegate
                    {
                        InfoPicBox.Image = leds;
                    }
                    ));

                if (ShowQuestionMessage(MessageToUser))
                {
                    return TestResult.TEST_SUCCESS;
                }
                return TestResult.TEST_FAIL;
            }
            return TestResult.TEST_NO_ANSWER;
        }
    }
}
