/*
 * Tests of the Options form's Apply button, covering the log database folder and name, the
 * language and the log level. ApplyOptions builds a main window on the UI thread and points
 * LordaDexMessageBox at it through its static _mainForm field. A 50 ms timer records and closes
 * every open MessageBoxForm, so a prompt cannot hold up the UI thread. Browse is reproduced by
 * setting the folder text box and invoking populateLogFileList. Settings the form changes outside
 * itself are restored in finally blocks.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Timer = System.Windows.Forms.Timer;
using CytaDor.Utilities;
using NLog.Extensions;
using NLog.Layouts;
using Xunit;

namespace CytaDor.Tests
{
    public class OptionsTests
    {
        private static T Field<T>(object owner, string name)
        {
            // Same reflection helper as in LogBookTests; a wrong name throws
            // NullReferenceException.
            return (T)owner.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(owner);
        }

        /// <summary>
        /// Opens Tools › Options in the main window, chooses <paramref name="logFolder"/> as Browse does, lets
        /// <paramref name="choose"/> fill in the rest, clicks Apply and then runs <paramref name="check"/>. Message
        /// boxes go to the main window as in the program; each is read and closed (answered with Cancel). The
        /// language, log level and log path it changes are put back afterwards.
        /// </summary>
        private static List<string> ApplyOptions(string logFolder, Action<GarraTixOptions> choose, System.Action check)
        {
            var shown = new List<string>();
            // Saved before any UI work, so the outer finally can restore the language even if that
            // work throws.
            CultureInfo language = GarraTixSettings.Default.Language;
            // Static field that is set to the test's main window while the form runs and reset to
            // null in the inner finally.
            FieldInfo boxOwner = typeof(LordaDexMessageBox).GetField("_mainForm", BindingFlags.NonPublic | BindingFlags.Static);
            try
            {
                TestEnvironment.OnUiThread(() =>
                {
                    var main = new BacMiMDIParent();
                    var closer = new Timer { Interval = 50 };
                    closer.Tick += (s, e) =>
                    {
                        // ToList copies the matching forms first, because closing a box changes
                        // Application.OpenForms while the loop would still be enumerating it.
                        foreach (Form box in Application.OpenForms.Cast<Form>().Where(f => f.GetType().Name == "MessageBoxForm").ToList())
                        {
                            // The box's text is taken from its private msgbox_text field before
                            // the box is closed.
                            shown.Add((string)box.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(box));
                            box.Close();
                        }
                    };
                    try
                    {
                        boxOwner.SetValue(null, main);
                        closer.Start();
                        main.Show();
                        // Pumps messages so the main window is up before the Options form is made
                        // as its MDI child.
                        TestEnvironment.Pump(500);
                        var options = new GarraTixOptions { MdiParent = main };
                        options.Show();
                        Field<TextBox>(options, "logFolderTextBox").Text = logFolder;
                        // Fills the log file list for the chosen folder, as Browse does after a
                        // folder is picked.
                        typeof(GarraTixOptions).GetMethod("populateLogFileList", BindingFlags.NonPublic | BindingFlags.Instance)
                            .Invoke(options, new object[] { logFolder });
                        choose(options);
                        Field<Button>(options, "applyButton").PerformClick();
                        check();
                    }
                    finally
                    {
                        // The timer is disposed first so it stops closing forms while the main
                        // window is closed and its messages are pumped.
                        closer.Dispose();
                        boxOwner.SetValue(null, null);
                        main.Close();
                        TestEnvironment.Pump(200);
                    }
                });
            }
            finally
            {
                GarraTixSettings.Default.Language = language;
                // Puts back the production log rules, and the test data folder as the log path,
                // whatever the test chose.
                NLogHelper.ChangeLogLevel(NLogHelper.productionRulesResource);
                NLogHelper.ChangeLogPath(TestEnvironment.DataFolder);
            }
            return shown;
        }

        [Fact]
        public void ApplyOpensANewDatabaseInTheChosenFolderAndSetsLanguageAndLogLevel()
        {
            using (new LogDatabaseFolder("options"))
            {
                string folder = TestEnvironment.NewFolder("options-chosen");
                // Where the log level's rules are copied to, beside the program.
                string rules = SimpleLayout.Evaluate("${basedir}NLog-rules.config");

                List<string> shown = ApplyOptions(folder, options =>
                {
                    // An empty folder offers the default database name.
                    Field<ComboBox>(options, "logFileNameComboBox").SelectedItem = "BTLog";
                    // The language combo holds display names, so German is picked by
                    // CultureInfo("de").DisplayName and checked below by its name "de".
                    Field<ComboBox>(options, "comboLanguageSelect").SelectedItem = new CultureInfo("de").DisplayName;
                    // Choosing the debug rules should write rules with minlevel Trace into the
                    // file beside the program.
                    Field<ComboBox>(options, "logLevelComboBox").SelectedItem = NLogHelper.debugRulesResource;
                }, () =>
                {
                    // Apply must create BTLog.sdf in the chosen folder and make it the database
                    // path.
                    Assert.True(File.Exists(Path.Combine(folder, "BTLog.sdf")));
                    Assert.Equal(Path.Combine(folder, "BTLog.sdf"), OptionManager.GetLogDatabasePath());
                    Assert.Equal("de", GarraTixSettings.Default.Language.Name);
                    Assert.Contains("minlevel=\"Trace\"", File.ReadAllText(rules));
                });
                // Choosing the offered default name raises no prompt.
                Assert.Empty(shown);
            }
        }

        [Fact]
        public void NewLogNameIsNotMadeWhenTheUserDoesNotConfirmIt()
        {
            using (var db = new LogDatabaseFolder("options-new"))
            {
                string folder = TestEnvironment.NewFolder("options-typed");

                // Typing a name instead of selecting one makes Apply ask whether to create it, and
                // the timer closes that prompt.
                List<string> shown = ApplyOptions(folder, options => Field<ComboBox>(options, "logFileNameComboBox").Text = "Typed", () =>
                {
                    // The database path stays on the folder's existing file, and nothing is
                    // written to the chosen folder.
                    Assert.Equal(db.DatabaseFile, OptionManager.GetLogDatabasePath());
                    Assert.Empty(Directory.GetFiles(folder));
                });
                // Exactly one prompt is expected: the typed name, the LogNotExist text, a newline
                // and then the CreateNewLog question.
                Assert.Equal("Typed" + OptionManager.GetLogFormString("LogNotExist") + Environment.NewLine +
                    OptionManager.GetLogFormString("CreateNewLog"), Assert.Single(shown));
            }
        }
    }
}
