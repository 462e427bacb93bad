/*
 * Drives a status text box and a progress bar from any thread, colouring both to show neutral,
 * success, failure or warning states and moving the bar either to an absolute value or by how many
 * steps remain. Callers assign both controls through the properties before calling any method,
 * because the constructor leaves them null. Each method checks InvokeRequired. Off the UI thread
 * it sends the same updates through a synchronous Invoke and returns, so the caller waits until
 * the UI thread has applied them. Dispose only drops the two control references and does not
 * dispose the controls themselves.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

namespace CytaDor.Forms
{
    public class OptionsFormInteraction : IDisposable
    {
        #region Fields / Backing Fields

        /// <summary>
        /// State colours are applied to both controls at once; the neutral colour is the system
        /// control background, which Clear uses to restore the default look.
        /// </summary>
        private Color m_successColor = Color.LightGreen;
        private Color m_failColor = Color.Red;
        private Color m_neutralColor = System.Drawing.SystemColors.Control;
        private Color m_warning = Color.Yellow;

        #endregion Fields / Backing Fields


        #region Properties

        /// <summary>
        /// Must be assigned before any progress method runs, and the status methods write to it as
        /// well.
        /// </summary>
        public ProgressBar ProgressBar { get; set; }
        public RichTextBox StatusBox { get; set; }

        /// <summary>
        /// Reports whether Dispose has run; from then on both control properties are null, so no
        /// other method may be called.
        /// </summary>
        public bool IsDisposed { get { return disposedValue_; } }

        #endregion Properties


        #region Constructors

        public OptionsFormInteraction()
        {

        }

        #endregion Constructors


        #region Methods

        public void Clear()
        {
            // The status methods test only the text box's thread yet also write to the bar, so
            // both controls need to belong to the same UI thread.
            if (StatusBox.InvokeRequired)
            {
                // Invoke blocks until the UI thread has run the delegate, and the return below
                // keeps the direct writes from running again on this thread.
                StatusBox.Invoke((MethodInvoker)delegate
                {
                    StatusBox.BackColor = m_neutralColor;
                    StatusBox.Text = "";
                    ProgressBar.BackColor = m_neutralColor;
                    ProgressBar.Value = ProgressBar.Minimum;
                });
                return;
            }

            StatusBox.BackColor = m_neutralColor;
            StatusBox.Text = "";

            ProgressBar.BackColor = m_neutralColor;
            ProgressBar.Value = ProgressBar.Minimum;
        }

        public void SetStatusFailed(string failString)
        {
            if (StatusBox.InvokeRequired)
            {
                StatusBox.Invoke((MethodInvoker)delegate
                {
                    StatusBox.BackColor = m_failColor;
                    StatusBox.Text = failString;

                    ProgressBar.BackColor = m_failColor;
                    // Failure and warning reset the bar to its minimum, while success fills it to
                    // its maximum.
                    ProgressBar.Value = ProgressBar.Minimum;
                });
                return;
            }

            StatusBox.BackColor = m_failColor;
            StatusBox.Text = failString;

            ProgressBar.BackColor = m_failColor;
            ProgressBar.Value = ProgressBar.Minimum;
        }

        public void SetStatusSuccess(string successString)
        {
            if (StatusBox.InvokeRequired)
            {
                StatusBox.Invoke((MethodInvoker)delegate
                {
                    StatusBox.BackColor = m_successColor;
                    StatusBox.Text = successString;

                    ProgressBar.BackColor = m_successColor;
                    ProgressBar.Value = ProgressBar.Maximum;
                });
                return;
            }

            StatusBox.BackColor = m_successColor;
            StatusBox.Text = successString;

            ProgressBar.BackColor = m_successColor;
            ProgressBar.Value = ProgressBar.Maximum;
        }

        public void SetStatusWarning(string warningString)
        {
            if (StatusBox.InvokeRequired)
            {
                StatusBox.Invoke((MethodInvoker)delegate
                {
                    StatusBox.BackColor = m_warning;
                    StatusBox.Text = warningString;

                    ProgressBar.BackColor = m_warning;
                    ProgressBar.Value = ProgressBar.Minimum;
                });
                return;
            }

            StatusBox.BackColor = m_warning;
            StatusBox.Text = warningString;

            ProgressBar.BackColor = m_warning;
            ProgressBar.Value = ProgressBar.Minimum;
        }

        /// <summary>
        /// Replaces only the text, keeping the colours and bar position left by the last status
        /// call.
        /// </summary>
        public void SetStatusText(string statusText)
        {
            if (StatusBox.InvokeRequired)
            {
                StatusBox.Invoke((MethodInvoker)delegate
                {
                    StatusBox.Text = statusText;
                });
                return;
            }

            StatusBox.Text = statusText;
        }

        /// <summary>
        /// Resets the range for a new run: with max 40 the bar spans 0 to 40 and starts empty.
        /// Value is set after Maximum so it stays inside the range.
        /// </summary>
        public void SetProgressBarStartValues(int max)
        {
            if (ProgressBar.InvokeRequired)
            {
                ProgressBar.Invoke((MethodInvoker)delegate
                {
                    ProgressBar.Minimum = 0;
                    ProgressBar.Maximum = max;
                    ProgressBar.Value = 0;
                });
                return;
            }

            ProgressBar.Minimum = 0;
            ProgressBar.Maximum = max;
            ProgressBar.Value = 0;
        }

        public void UpdateProgressbar(int value)
        {
            try
            {
                if (ProgressBar.InvokeRequired)
                {
                    try
                    {
                        ProgressBar.Invoke((MethodInvoker)delegate
                        {
                            // Re-enters this method on the UI thread, where InvokeRequired is
                            // false, so the value is applied directly and the range fallback below
                            // can run there.
                            UpdateProgressbar(value);
                        });
                    }
                    catch (Exception)
                    {
                        // Runs on the calling background thread after Invoke threw, so the bar
                        // is not touched from here.
                    }

                    return;
                }

                ProgressBar.Value = value;
            }
            catch (Exception)
            {
                // Setting a value above Maximum throws, so for example value 150 with Maximum 100
                // raises Maximum to 150 and shows the bar full.
                ProgressBar.Maximum = value;
                ProgressBar.Value = value;
            }
        }

        /// <summary>
        /// Takes the number of steps still to go and shows the bar at Maximum minus that number:
        /// with Maximum 100 and 30 left the bar shows 70. A count of zero or less leaves the bar
        /// unchanged.
        /// </summary>
        public void UpdateProgressbarValuesLeft(int value)
        {
            try
            {
                if (value > 0)
                {
                    if (ProgressBar.InvokeRequired)
                    {
                        ProgressBar.Invoke((MethodInvoker)delegate
                        {
                            try
                            {
                                ProgressBar.Value = (ProgressBar.Maximum - value);
                            }
                            catch (Exception)
                            {
                                // A count larger than Maximum yields a negative value that the bar
                                // rejects, so the bar is shown full instead.
                                ProgressBar.Value = ProgressBar.Maximum;
                            }
                        });

                        return;
                    }

                    ProgressBar.Value = (ProgressBar.Maximum - value);
                }
            }
            catch (Exception)
            {
                ProgressBar.Value = ProgressBar.Maximum;
            }
        }

        #endregion Methods


        #region IDisposable Support

        /// <summary>
        /// Set once by Dispose(bool) so that later calls do nothing further.
        /// </summary>
        private bool disposedValue_ = false; // To detect redundant calls

        protected virtual void Dispose(bool disposing)
        {
            if (disposedValue_ == false)
            {
                // Only the references are released here; the controls themselves are not disposed.
                ProgressBar = null;
                StatusBox = null;

                disposedValue_ = true;
            }
        }

        public void Dispose()
        {
            // Dispose(bool) never reads the disposing flag, so every call clears the same two
            // references.
            Dispose(true);
        }

        #endregion
    }
}
