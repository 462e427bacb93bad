using System;
using System.IO;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Windows.Forms;

namespace CytaDor.Tests
{
    /// <summary>
    /// What every test shares: a fresh data folder for the log database, the user store and the logs, and a
    /// WinForms thread to run forms on.
    /// </summary>
    internal static class TestEnvironment
    {
        public static readonly string DataFolder;

        static TestEnvironment()
        {
            DataFolder = Path.Combine(Path.GetTempPath(), "cytador-tests-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(DataFolder);
            GarraTixSettings.Default.LogDatabasePath = DataFolder;

            // The program finds its Resources folder from the working directory, cut before "bin", as when it
            // runs from its build folder.
            string programBin = Path.Combine(SourceFolder(), "..", "..", "src", "bin");
            Directory.CreateDirectory(programBin);
            Directory.SetCurrentDirectory(programBin);
        }

        /// <summary>
        /// Runs when the test assembly is loaded, so the settings point at the test folder before any test reads
        /// or keeps them.
        /// </summary>
        [ModuleInitializer]
        internal static void Initialize()
        {
        }

        private static string SourceFolder([CallerFilePath] string path = "")
        {
            return Path.GetDirectoryName(path);
        }

        /// <summary>Makes a new empty folder under the data folder.</summary>
        public static string NewFolder(string name)
        {
            string path = Path.Combine(DataFolder, name + "-" + Guid.NewGuid().ToString("N").Substring(0, 8));
            Directory.CreateDirectory(path);
            return path;
        }

        private static Control _uiThread;
        private static Exception _uiThreadFailure;

        /// <summary>
        /// Runs <paramref name="drive"/> on the UI thread (one thread with a message loop for the whole run, as
        /// Mono's WinForms keeps one per process); rethrows what it or the forms threw.
        /// </summary>
        public static void OnUiThread(Action drive, int timeoutMs = 60000)
        {
            Exception failure = null;
            var done = new ManualResetEvent(false);
            _uiThreadFailure = null;
            UiThread().BeginInvoke(new Action(() =>
            {
                try { drive(); }
                catch (Exception ex) { failure = ex; }
                finally { done.Set(); }
            }));
            if (!done.WaitOne(timeoutMs))
                throw new TimeoutException("the UI thread did not finish");
            failure = failure ?? _uiThreadFailure;
            if (failure != null)
                throw new Exception("failed on the UI thread", failure);
        }

        private static Control UiThread()
        {
            lock (typeof(TestEnvironment))
            {
                if (_uiThread == null)
                {
                    var ready = new ManualResetEvent(false);
                    var thread = new Thread(() =>
                    {
                        Application.ThreadException += (s, e) => _uiThreadFailure = _uiThreadFailure ?? e.Exception;
                        var control = new Control();
                        IntPtr handle = control.Handle;
                        _uiThread = control;
                        ready.Set();
                        Application.Run();
                    });
                    thread.IsBackground = true;
                    thread.SetApartmentState(ApartmentState.STA);
                    thread.Start();
                    ready.WaitOne();
                }
                return _uiThread;
            }
        }

        /// <summary>Lets the message loop run for a while (on the UI thread).</summary>
        public static void Pump(int ms)
        {
            DateTime end = DateTime.Now.AddMilliseconds(ms);
            while (DateTime.Now < end)
            {
                Application.DoEvents();
                Thread.Sleep(10);
            }
        }

        /// <summary>Waits (pumping messages) until the condition holds or the time is up.</summary>
        public static bool WaitFor(Func<bool> condition, int timeoutMs = 10000)
        {
            DateTime end = DateTime.Now.AddMilliseconds(timeoutMs);
            while (!condition())
            {
                if (DateTime.Now > end)
                    return false;
                Application.DoEvents();
                Thread.Sleep(10);
            }
            return true;
        }
    }
}

namespace System.Runtime.CompilerServices
{
    /// <summary>Marks a method the runtime calls when the assembly is loaded (not in net48's library).</summary>
    [AttributeUsage(AttributeTargets.Method)]
    internal sealed class ModuleInitializerAttribute : Attribute
    {
    }
}
