using System.Windows.Forms;
using CytaDor.Utilities;

namespace CytaDor
{
    /// <summary>
    /// A small window with a progress bar, shown while the log is imported into the database.
    /// </summary>
    public partial class ProgressDialog : Form
    {
        public ProgressDialog()
        {
            InitializeComponent();
            // The handle must exist before a worker thread reports progress through Invoker.Gui.
            this.CreateControl();
            this.Text = OptionManager.GetLogFormString("importDb");
        }

        /// <summary>
        /// Sets the progress in percent (0 to 100); values outside that range are clamped. Safe to
        /// call from any thread.
        /// </summary>
        public void UpdateProgress(int percent)
        {
            Invoker.Gui(this, () =>
            {
                progressBar.Value = System.Math.Max(progressBar.Minimum, System.Math.Min(progressBar.Maximum, percent));
            });
        }
    }
}
