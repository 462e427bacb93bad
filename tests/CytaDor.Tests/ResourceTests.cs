/*
 * Checks that each embedded string table, read through its OptionManager getter with the language
 * set to English, gives the expected text for a key. It also checks that a real main window's
 * Tools, Window and Help menus and three Tools entries show their English captions. That window is
 * built, shown and closed on the UI thread.
 */
using System.Windows.Forms;
using CytaDor.Utilities;
using Xunit;

namespace CytaDor.Tests
{
    /// <summary>
    /// The embedded string tables as the program reads them, and the main window's menu texts.
    /// </summary>
    public class ResourceTests
    {
        [Theory]
        [InlineData("Strings", "Browse", "Browse...")]
        [InlineData("OptionsForm", "MissingConfigurationRecord", "Missing configuration record")]
        [InlineData("ApplicationMessages", "CouldNotRetriveMACAddressFromFile", "Could not retrive serial number from file")]
        [InlineData("MDIParent", "LogBook", "Log book")]
        [InlineData("LogForm", "Battery", "Battery")]
        [InlineData("LogEvent", "50PercentPressure", "50% pressure")]
        public void EachStringTableGivesItsText(string table, string key, string text)
        {
            // The language is set on every case, so the expected English texts do not depend on
            // the machine's culture or on a language left by another test.
            GarraTixSettings.Default.Language = new System.Globalization.CultureInfo("en");
            // The table name only chooses which OptionManager getter is asked; every getter gets
            // the same key and must return the text exactly.
            switch (table)
            {
                case "Strings": Assert.Equal(text, OptionManager.GetString(key)); break;
                case "OptionsForm": Assert.Equal(text, OptionManager.GetOptionFormString(key)); break;
                case "ApplicationMessages": Assert.Equal(text, OptionManager.GetApplicationMessageString(key)); break;
                case "MDIParent": Assert.Equal(text, OptionManager.GetMDIParentString(key)); break;
                case "LogForm": Assert.Equal(text, OptionManager.GetLogFormString(key)); break;
                case "LogEvent": Assert.Equal(text, OptionManager.GetLogEventString(key)); break;
            }
        }

        [Fact]
        public void MainWindowMenusCarryTheirTexts()
        {
            TestEnvironment.OnUiThread(() =>
            {
                var main = new BacMiMDIParent();
                main.Show();
                try
                {
                    // MainMenuStrip is null when no strip was assigned to the form, so the strip
                    // is then looked up by the name "menuStrip" through all nested controls; Find
                    // returns an empty array when there is none, and the index then throws.
                    MenuStrip menu = main.MainMenuStrip ?? (MenuStrip)main.Controls.Find("menuStrip", true)[0];
                    var tools = (ToolStripMenuItem)menu.Items["toolsMenu"];
                    Assert.Equal("Tools", tools.Text);
                    Assert.Equal("Window", menu.Items["windowsMenu"].Text);
                    Assert.Equal("Help", menu.Items["helpMenu"].Text);
                    Assert.Equal("Generate valid hex file", tools.DropDownItems["generateValidHexFileToolStripMenuItem"].Text);
                    Assert.Equal("Update file creator", tools.DropDownItems["generateUpdateFileToolStripMenuItem"].Text);
                    Assert.Equal("Generate MAC file", tools.DropDownItems["generateMacFileToolStripMenuItem"].Text);
                }
                finally
                {
                    // Closing and then pumping lets the window's closing messages run on the UI
                    // thread before the next test uses it.
                    main.Close();
                    TestEnvironment.Pump(200);
                }
            });
        }
    }
}
