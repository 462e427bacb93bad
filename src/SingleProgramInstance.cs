using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;

namespace CytaDor
{
    /// <summary>
    /// Guards against a second running copy of the program. The first instance holds a lock on
    /// the first byte of a file in the temp folder for as long as this object lives (Windows'
    /// LockFile, a POSIX record lock under Mono, so other processes see it on both); a later start
    /// finds the lock taken and hands control to the running instance through RaiseOtherProcess.
    /// </summary>
    public class SingleProgramInstance : IDisposable
    {
        private static NLog.Logger logger = NLog.LogManager.GetCurrentClassLogger();
        private const int SW_RESTORE = 9;

        [DllImport("user32.dll")]
        private static extern bool SetForegroundWindow(IntPtr hWnd);

        [DllImport("user32.dll")]
        private static extern bool ShowWindowAsync(IntPtr hWnd, int nCmdShow);

        [DllImport("user32.dll")]
        private static extern bool IsIconic(IntPtr hWnd);

        private FileStream _processSync;
        private bool _owned;

        public SingleProgramInstance()
        {
            string path = Path.Combine(Path.GetTempPath(), Assembly.GetExecutingAssembly().GetName().Name + "SingleProgramInstance");
            _processSync = new FileStream(path, FileMode.OpenOrCreate, FileAccess.ReadWrite, FileShare.ReadWrite);
            try
            {
                _processSync.Lock(0, 1);
                _owned = true;
            }
            catch (IOException)
            {
                // Another process holds the lock.
            }
        }

        /// <summary>
        /// True when this process took the lock, so it is the only running instance.
        /// </summary>
        public bool IsFirstInstance
        {
            get { return _owned; }
        }

        /// <summary>
        /// Brings the main window of the other running instance to the front. Nothing happens when
        /// that process or its window cannot be found, or the window calls are not available (as
        /// under Mono, where the main window handle is not known).
        /// </summary>
        public void RaiseOtherProcess()
        {
            Process current = Process.GetCurrentProcess();
            foreach (Process other in Process.GetProcessesByName(current.ProcessName))
            {
                if (other.Id == current.Id)
                {
                    continue;
                }
                IntPtr hWnd = other.MainWindowHandle;
                if (hWnd == IntPtr.Zero)
                {
                    continue;
                }
                try
                {
                    if (IsIconic(hWnd))
                    {
                        ShowWindowAsync(hWnd, SW_RESTORE);
                    }
                    SetForegroundWindow(hWnd);
                }
                catch (Exception ex)
                {
                    logger.Warn("The running instance could not be brought to the front: " + ex.Message);
                }
                return;
            }
        }

        public void Dispose()
        {
            if (_processSync != null)
            {
                if (_owned)
                {
                    _processSync.Unlock(0, 1);
                    _owned = false;
                }
                _processSync.Close();
                _processSync = null;
            }
        }
    }
}
