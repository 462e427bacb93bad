using System;
using System.Windows.Forms;

namespace CytaDor.Utilities
{
    /// <summary>
    /// Runs GUI work on the thread that owns a control, so it can be called from any thread.
    /// </summary>
    public static class Invoker
    {
        /// <summary>
        /// Runs the action on the control's GUI thread. From another thread the action is queued
        /// and the call returns at once, so it may run later; on the GUI thread it runs directly.
        /// </summary>
        /// <param name="target">Control whose thread runs the action</param>
        /// <param name="action">The GUI work</param>
        public static void Gui(Control target, Action action)
        {
            if (target.InvokeRequired)
            {
                target.BeginInvoke(action);
            }
            else
            {
                action();
            }
        }
    }
}
