/*
 * Runs the SharePoint connector's customizer against a local test server that is stopped part-way,
 * so the site's document libraries cannot be listed. Each test starts a server with one user on a
 * free port and builds a context from a generated system XML and a project path. It then logs in
 * before creating the desktop utilities. One test checks that CustomizeXml returns false and logs
 * a line naming the site, with no NullReferenceException. The other, starting in manual path
 * creation, stops the server while the customizer is open and picks Automatic, then checks that
 * only the automatic publish control shows and no libraries are listed.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using QuaraVo.interfaces;
using QuaraVo.ui.customizer;
using RenveRix.common;
using JalreTix;
using Xunit;
using Consts = RenveRix.common.Consts;
using Application = System.Windows.Forms.Application;
using Timer = System.Windows.Forms.Timer;

namespace ConnectorTests
{
    /// <summary>The customizer's general settings when the site's libraries cannot be listed.</summary>
    public class GeneralSettingsDataTests : IDisposable
    {
        private readonly string _dir = Path.Combine(Path.GetTempPath(), "spg-" + Guid.NewGuid().ToString("N"));
        private readonly SharePointServer.SharePointServer _server;
        private readonly TestContext _ctx;
        /// <summary>
        /// Set once the server has been stopped, so a test that stops it early does not make
        /// Dispose stop it a second time.
        /// </summary>
        private bool _stopped;

        public GeneralSettingsDataTests()
        {
            Directory.CreateDirectory(_dir);
            _server = new SharePointServer.SharePointServer(Ports.Free(), Path.Combine(_dir, "server")).AddUser("DESIGN\\jo", "pw-1", "Jo Miller", "jo@design.test").Start();
            _ctx = new TestContext(SystemXml.SharePoint(_server.SiteUrl, _dir), Path.Combine(_dir, "Campus.npz"), new Credentials("jo", "pw-1", "", "DESIGN", false));
        }

        public void Dispose()
        {
            StopServer();
            Directory.Delete(_dir, true);
        }

        private void StopServer()
        {
            if (!_stopped) _server.Stop();
            _stopped = true;
        }

        private IECMDesktopUtils Utils()
        {
            var ecm = new SharePointConnector.Creator().CreateECM(_ctx);
            string errMsg = ""; Consts.ReturnCode rc = Consts.ReturnCode.Success;
            // Login must succeed while the server is still up, and errMsg becomes the assertion
            // message if it fails.
            Assert.True(ecm.Login(_server.SiteUrl, ref errMsg, ref rc), errMsg);
            return new SharePointConnectorDesktopUtils.Creator().CreateECMDesktopUtils(ecm, _ctx);
        }

        [Fact]
        public void TheWizardDoesNotOpenAndNamesTheSiteWhenItsLibrariesCannotBeListed()
        {
            IECMDesktopUtils utils = Utils();
            string log = Path.Combine(_dir, "log.txt"), before = Environment.GetEnvironmentVariable("CONNECTOR_TEST_LOG");
            // The logger's private manager is swapped for a NullLogger for the call and restored
            // in finally. The assertions afterwards read only the file set in CONNECTOR_TEST_LOG.
            FieldInfo manager = typeof(ElterixLogger).GetField("_manager", BindingFlags.Instance | BindingFlags.NonPublic);
            object logger = manager.GetValue(ElterixLogger.Instance);
            ElterixLogger.InitManager(new NullLogger());
            Environment.SetEnvironmentVariable("CONNECTOR_TEST_LOG", log);
            try
            {
                // Stopping the server after login but before CustomizeXml makes the listing of
                // libraries fail during the call.
                StopServer();
                string errMsg = ""; Consts.ReturnCode rc = Consts.ReturnCode.Success;
                Assert.False(utils.CustomizeXml(_ctx, ref errMsg, ref rc));
            }
            finally
            {
                Environment.SetEnvironmentVariable("CONNECTOR_TEST_LOG", before);
                manager.SetValue(ElterixLogger.Instance, logger);
            }
            string text = File.ReadAllText(log);
            Assert.Contains("Failed to read the document libraries of SharePoint site '" + _server.SiteUrl + "'", text);
            Assert.DoesNotContain("NullReferenceException", text);
        }

        [Fact]
        public void PickingProjectFolderModeWhileTheSiteIsDownShowsNoLibraries()
        {
            // Switches the system XML from Automatic to Manual path creation, so the customizer
            // opens in the other mode and the tick can then pick Automatic.
            File.WriteAllText(_ctx.SystemXmlPath, File.ReadAllText(_ctx.SystemXmlPath).Replace(">Automatic<", ">Manual<"));
            IECMDesktopUtils utils = Utils();
            Exception failure = null;
            string[] shown = null;
            int libraries = -1;
            // The checks run from a WinForms timer tick on the UI thread, polling every 200 ms
            // until a FormCustomizer is the last open form.
            Timer timer = new Timer { Interval = 200 };
            timer.Tick += (s, e) =>
            {
                Form top = Application.OpenForms.Cast<Form>().LastOrDefault();
                if (top == null || top.GetType().Name != "FormCustomizer") return;
                // The timer is disposed on the first match, so the checks and the close run only
                // once.
                timer.Dispose();
                StopServer();
                // Any exception from the mode change is kept and asserted null after CustomizeXml
                // returns, instead of being thrown inside the tick handler.
                try { ((ComboBox)top.Controls.Find("comboBoxPathCreationMode", true).Single()).SelectedItem = "Automatic"; }
                catch (Exception ex) { failure = ex; }
                shown = top.Controls.Find("panelPublishUserControl", true).Single().Controls.Cast<Control>().Select(c => c.Name).ToArray();
                // SingleOrDefault gives 0 when no comboBoxLibraries control exists, so the
                // expected 0 holds both for a missing combo box and for an empty one.
                libraries = top.Controls.Find("comboBoxLibraries", true).Cast<ComboBox>().Select(c => c.Items.Count).SingleOrDefault();
                ((FormCustomizerBase)top).CloseCustomizerBase(false);
            };
            timer.Start();
            string errMsg = ""; Consts.ReturnCode rc = Consts.ReturnCode.Success;
            utils.CustomizeXml(_ctx, ref errMsg, ref rc);

            Assert.Null(failure);
            Assert.Equal(new[] { "AutomaticPublishLocationUserControl" }, shown);
            Assert.Equal(0, libraries);
        }
    }
}
