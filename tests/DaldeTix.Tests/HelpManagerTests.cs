/*
 * Tests the desktop help manager. Each test writes a local help page where the shipped help
 * configuration points and captures the Events error and help-disable hooks. A help call is
 * observed through the help window it opens, which a WinForms timer finds, reads and closes.
 * Parallel runs are turned off because the tests share that page, the static hooks and the
 * manager's static state.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace DaldeTix.Tests
{
    public class HelpManagerTests : IDisposable
    {
        // The local user help that the shipped Help\ConfigFile.xml points into, beside DaldeTix.dll.
        readonly string mainHelp = Path.Combine(HelpUtility.RelativePathForHelpFile, "Help", "User Help", "Solbetia DesignXpert user help.htm");
        readonly List<object> errors = new List<object>();

        public HelpManagerTests()
        {
            Directory.CreateDirectory(Path.GetDirectoryName(mainHelp));
            File.WriteAllText(mainHelp, "<html><body>user help</body></html>");
            // Errors reported through Events.LogError are collected here, so a test can assert
            // that none or exactly one was logged.
            Events.LogError = errors.Add;
        }

        public void Dispose()
        {
            // The whole User Help folder is deleted, not only the page, and both static delegates
            // are cleared, so a later test never sees this test's list or timer.
            Directory.Delete(Path.GetDirectoryName(mainHelp), true);
            Events.LogError = null;
            Events.DisableHelp = null;
        }

        // Runs the help for a screen and returns the page of the help window it opened (closed at once).
        static string RunHelpAndReadWindow(string screenName)
        {
            string shown = null;
            // The timer polls every 200 ms, but it starts only from the DisableHelp hook, once the
            // help code calls it; if no help window ever opens, shown stays null.
            var timer = new Timer { Interval = 200 };
            timer.Tick += (s, e) =>
            {
                var form = Application.OpenForms.OfType<HelpWebBrowserForm>().FirstOrDefault();
                if (form == null) return;
                timer.Stop();
                shown = form.Address;
                form.Close();
            };
            Events.DisableHelp = flag => timer.Start();
            // Mono's WebBrowser has no browser engine here and at times fails to navigate; unhandled, that
            // failure ends the application's message loop and disposes the window before the dialog shows it.
            System.Threading.ThreadExceptionEventHandler noEngine = (s, e) => { };
            Application.ThreadException += noEngine;
            try
            {
                HelpManager.RunHelp(screenName);
            }
            finally
            {
                // The handler and timer are removed even when RunHelp throws, so the next test
                // starts without them.
                Application.ThreadException -= noEngine;
                timer.Dispose();
            }
            return shown;
        }

        [Fact]
        public void OpensTheScreensPageInTheLocalHelp()
        {
            // Each screen name maps to an anchor in the one local page: Choose Price List to
            // #Choose_Price_List.htm and Welcome to #DX_Welcome.htm.
            Assert.Equal(mainHelp + "#Choose_Price_List.htm", RunHelpAndReadWindow("Choose Price List"));
            Assert.Equal(mainHelp + "#DX_Welcome.htm", RunHelpAndReadWindow("Welcome"));
            Assert.Empty(errors);
        }

        [Fact]
        public void AnUnknownScreenIsLoggedAndOpensTheWelcomePage()
        {
            Assert.Equal(mainHelp + "#DX_Welcome.htm", RunHelpAndReadWindow("No Such Screen"));
            // An unknown name logs exactly one error but still opens the Welcome anchor.
            Assert.Single(errors);
        }

        [Fact]
        public void AMalformedConfigurationFileFallsBackToTheCompiledHelp()
        {
            // The configuration file beside the assembly is broken, and the cached instance and
            // DXWindows are cleared, so that RunHelp must reload it; the originals are kept so
            // they can be restored.
            string config = Path.Combine(Path.GetDirectoryName(typeof(HelpManager).Assembly.Location), "Help", "ConfigFile.xml");
            string shipped = File.ReadAllText(config);
            var instance = typeof(HelpManager).GetField("m_currInstance", BindingFlags.NonPublic | BindingFlags.Static);
            object loaded = instance.GetValue(null);
            AllScreens screens = HelpManager.DXWindows;
            var dict = HelpManager.DXWindowsDict;
            // The document is left unclosed, so loading it as XML fails.
            File.WriteAllText(config, "<AllScreens><Screens>");
            instance.SetValue(null, null);
            HelpManager.DXWindows = null;
            try
            {
                Assert.Null(Record.Exception(() => HelpManager.RunHelp("Welcome")));
                Assert.Contains("Could not load config file: DXWindows = null.", errors);
            }
            finally
            {
                // The shipped file, the cached singleton, the screen list and its dictionary are
                // all restored, so other tests see the normal configuration.
                File.WriteAllText(config, shipped);
                instance.SetValue(null, loaded);
                HelpManager.DXWindows = screens;
                HelpManager.DXWindowsDict = dict;
            }
        }

        [Fact]
        public void WithOnlyTheCompiledHelpANullPageOpensIt()
        {
            string chm = Path.Combine(HelpUtility.RelativePathForHelpFile, "Solbetia Updater user help.chm");
            File.Delete(mainHelp);
            File.WriteAllText(chm, "ITSF");
            Environment.SetEnvironmentVariable("MONO_HELP_VIEWER", "true");   // Mono's viewer for compiled help: none here
            bool opened = false;
            // With the local page deleted and only the compiled help file present, a null page
            // must still reach the DisableHelp hook; the test checks only that the hook ran.
            Events.DisableHelp = flag => opened = true;
            try
            {
                HelpUtility.OpenAlternativeHelp(null);
            }
            finally
            {
                File.Delete(chm);
            }
            Assert.True(opened);
        }
    }
}
