using System.Windows.Forms;

namespace CytaDor.Utilities
{
    /// <summary>
    /// Message box wrapper. Adds possibillity for message box generation from another thread and adds the functionality of not generate anything when debugging is done
    /// (and the debugger is destached)
    /// </summary>
    public static class LordaDexMessageBox
    {
        /// <summary>
        /// Set once by Init. Every Show call marshals onto this form's thread.
        /// </summary>
        private static Form _mainForm;

        /// <summary>
        /// Initieates the MessageBox with the mainForm.
        /// </summary>
        /// <param name="mainForm">The main form of the program. GUI thread.</param>
        public static void Init(Form mainForm)
        {
            // Only the first call takes effect. Later forms are ignored.
            if (_mainForm == null)
            {
                _mainForm = mainForm;
            }
        }

        /// <param name="text">Content of the message box</param>
        /// <param name="debugOnly">If only the debugger is to be notified of the popup</param>
        /// <returns>How the user responded to the popup</returns>
        public static DialogResult Show(string text, bool debugOnly = false)
        {
            // Abort is returned whenever no box is shown: before Init, or when debugOnly is set.
            DialogResult result = DialogResult.Abort;
            if (_mainForm != null && !debugOnly)
            {
                // Invoke blocks the caller until the user closes the box. Calling this from the
                // GUI thread runs it directly.
                _mainForm.Invoke(new MethodInvoker(() => result = MessageBox.Show(_mainForm, text)));
            }
            return result;
        }
        /// <param name="text">Content of the message box</param>
        /// <param name="caption">Text to display in the title bar of the message box.</param>
        /// <param name="debugOnly">If only the debugger is to be notified of the popup</param>
        /// <returns>How the user responded to the popup</returns>
        public static DialogResult Show(string text, string caption, bool debugOnly = false)
        {
            // Abort means nothing was shown.
            DialogResult result = DialogResult.Abort;
            if (_mainForm != null && !debugOnly)
            {
                _mainForm.Invoke(new MethodInvoker(() => result = MessageBox.Show(_mainForm, text, caption)));
            }
            return result;
        }
        /// <param name="text">Content of the message box</param>
        /// <param name="caption">Text to display in the title bar of the message box.</param>
        ///<param name="buttons">Which buttons are present in the message box</param>
        /// <param name="debugOnly">If only the debugger is to be notified of the popup</param>
        /// <returns>How the user responded to the popup</returns>
        public static DialogResult Show(string text, string caption, MessageBoxButtons buttons, bool debugOnly = false)
        {
            // Abort means nothing was shown.
            DialogResult result = DialogResult.Abort;
            if (_mainForm != null && !debugOnly)
            {
                _mainForm.Invoke(new MethodInvoker(() => result = MessageBox.Show(_mainForm, text, caption, buttons)));
            }
            return result;
        }
        /// <param name="text">Content of the message box</param>
        /// <param name="caption">Text to display in the title bar of the message box.</param>
        ///<param name="buttons">Which buttons are present in the message box</param>
        ///<param name="icon">The icon to display in the messagebox</param>
        /// <param name="debugOnly">If only the debugger is to be notified of the popup</param>
        /// <returns>How the user responded to the popup</returns>
        public static DialogResult Show(string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon, bool debugOnly = false)
        {

            // Abort means nothing was shown.
            DialogResult result = DialogResult.Abort;
            if (_mainForm != null && !debugOnly)
            {
                _mainForm.Invoke(new MethodInvoker(() => result = MessageBox.Show(_mainForm, text, caption, buttons, icon)));
            }
            return result;
        }
        /// <param name="text">Content of the message box</param>
        /// <param name="caption">Text to display in the title bar of the message box.</param>
        ///<param name="buttons">Which buttons are present in the message box</param>
        ///<param name="icon">The icon to display in the messagebox</param>
        ///<param name="defaultButton">The button with eventHandler added by default</param>
        /// <param name="debugOnly">If only the debugger is to be notified of the popup</param>
        /// <returns>How the user responded to the popup</returns>
        public static DialogResult Show(string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon, MessageBoxDefaultButton defaultButton, MessageBoxOptions options, bool debugOnly = false)
        {
            // Abort means nothing was shown.
            DialogResult result = DialogResult.Abort;
            if (_mainForm != null && !debugOnly)
            {
                _mainForm.Invoke(new MethodInvoker(() => result = MessageBox.Show(_mainForm, text, caption, buttons, icon, defaultButton, options)));
            }
            return result;
        }
    }
}
