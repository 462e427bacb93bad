using System.Windows.Forms;
using System.Threading.Tasks;
using System.Threading;

#nullable enable

namespace CytaDor.ProductionTests
{
    /// <summary>
    /// Defines the <see cref="ITest" />.
    /// </summary>
    public abstract class ITest
    {
        /// <summary>
        /// Gets the Name.
        /// </summary>
        public abstract string Name { get; }

        /// <summary>
        /// Gets or sets the SuccessMessage.
        /// </summary>
        public string SuccessMessage { get; set; } = "ok!";

        /// <summary>
        /// Gets or sets the FailureMessage.
        /// </summary>
        public string FailureMessage { get; set; } = "fail! ";

        /// <summary>
        /// Gets or sets the NoAnswerMessage.
        /// </summary>
        public string NoAnswerMessage { get; set; } = "No Answer";

        /// <summary>
        /// Gets or sets the ConnectedTextbox.
        /// </summary>
        public RichTextBox? ConnectedTextbox { get; set; }

        /// <summary>
        /// Gets or sets the ConnectedCheckBox.
        /// </summary>
        public CheckBox? ConnectedCheckBox { get; set; }

        /// <summary>
        /// Defines the TestFixtureDaqController.
        /// </summary>
        protected DAQController TestFixtureDaqController;

        /// <summary>
        /// Defines the logger.
        /// </summary>
        protected static NLog.Logger logger = NLog.LogManager.GetCurrentClassLogger();

        /// <summary>
        /// The Run.
        /// </summary>
        /// <param name="cancelToken">The cancelToken<see cref="CancellationToken"/>.</param>
        /// <returns>The <see cref="Task{TestResult}"/>.</returns>
        public abstract Task<TestResult> Run(CancellationToken cancelToken);
    }
}
