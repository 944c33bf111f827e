/*
 * Drives the SharePoint desktop dialogs through Windows Forms against a local SharePoint test
 * server with one user. Utils creates the ECM connector, logs it in and wraps it in the desktop
 * utilities. Each test queues steps with WhenShown, then makes a blocking dialog call. WhenShown's
 * 200 ms timer runs the next step when the topmost open form has that step's type name. The tests
 * cover the sign-in dialog, the publish-location folder browser and the customizer wizard.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using QuaraVo.interfaces;
using RenveRix.common;
using RenveRix.common.interfaces;
using Xunit;
using Consts = RenveRix.common.Consts;
using Application = System.Windows.Forms.Application;
using Timer = System.Windows.Forms.Timer;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace ConnectorTests
{
    /// <summary>The SharePoint desktop dialogs as the host opens them through IECMDesktopUtils.</summary>
    public class DesktopUtilsTests : IDisposable
    {
        private readonly string _dir = Path.Combine(Path.GetTempPath(), "spd-" + Guid.NewGuid().ToString("N"));
        private readonly SharePointServer.SharePointServer _server;
        private readonly TestContext _ctx;

        public DesktopUtilsTests()
        {
            Directory.CreateDirectory(_dir);
            _server = new SharePointServer.SharePointServer(Ports.Free(), Path.Combine(_dir, "server")).AddUser("DESIGN\\jo", "pw-1", "Jo Miller", "jo@design.test").Start();
            // The sign-in test types only the password, so the user and domain it gets back come
            // from these credentials.
            _ctx = new TestContext(SystemXml.SharePoint(_server.SiteUrl, _dir), Path.Combine(_dir, "Campus.npz"), new Credentials("jo", "pw-1", "", "DESIGN", false));
        }

        public void Dispose()
        {
            _server.Stop();
            Directory.Delete(_dir, true);
        }

        private IECMDesktopUtils Utils(out IECM ecm)
        {
            ecm = new SharePointConnector.Creator().CreateECM(_ctx);
            string errMsg = ""; Consts.ReturnCode rc = Consts.ReturnCode.Success;
            // Login happens before the utilities are created, so every dialog opens on a signed-in
            // connector.
            Assert.True(ecm.Login(_server.SiteUrl, ref errMsg, ref rc), errMsg);
            return new SharePointConnectorDesktopUtils.Creator().CreateECMDesktopUtils(ecm, _ctx);
        }

        private static string MessageText(Form box)
        {
            // Reads the message box text from a non-public field of the form; the result is null
            // where that field does not exist.
            var field = box.GetType().GetField("msgbox_text", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic);
            return field == null ? null : (string)field.GetValue(box);
        }

        /// <summary>Runs each step, in turn, once the topmost open form is of the step's type.</summary>
        private static void WhenShown(params KeyValuePair<string, Action<Form>>[] steps)
        {
            // A step runs once, as soon as the topmost form has its type name; ticks with any
            // other form on top wait.
            int next = 0;
            Timer timer = new Timer { Interval = 200 };
            timer.Tick += (s, e) =>
            {
                Form top = Application.OpenForms.Cast<Form>().LastOrDefault();
                // After the last step, the next tick disposes the timer.
                if (next == steps.Length) timer.Dispose();
                else if (top != null && top.GetType().Name == steps[next].Key) steps[next++].Value(top);
            };
            timer.Start();
        }

        private static KeyValuePair<string, Action<Form>> Step(string formType, Action<Form> act) => new KeyValuePair<string, Action<Form>>(formType, act);
        /// <summary>
        /// Single fails the test if the name is missing or appears twice, and the cast fails if the
        /// control is of another type.
        /// </summary>
        private static T Find<T>(Form form, string name) where T : Control => (T)form.Controls.Find(name, true).Single();

        private static void Click(Form form, string name)
        {
            // Posted, so that a message box the click opens does not run inside the timer's tick.
            Button button = Find<Button>(form, name);
            form.BeginInvoke(new Action(button.PerformClick));
        }

        [Fact]
        public void TheSignInDialogHandsBackTheSiteAndTheAccount()
        {
            IECM ecm;
            IECMDesktopUtils utils = Utils(out ecm);
            WhenShown(Step("FormLogin", form =>
            {
                // The text boxes are taken by position among the form's direct controls, and the
                // third one receives the password.
                TextBox[] boxes = form.Controls.OfType<TextBox>().ToArray();
                boxes[2].Text = "pw-1";
                ((CheckBox)form.Controls.OfType<CheckBox>().Single()).Checked = true;
                // Clicks the form's accept button, posted so that the click runs after this tick.
                form.BeginInvoke(new Action(((Button)form.AcceptButton).PerformClick));
            }));
            // Each ref starts with a value the dialog must overwrite: token "x" must come back
            // empty, defaults true must come back false, and remember false must come back true.
            string user = "", password = "", domain = "", token = "x", serverUrl = "", errMsg = ""; bool defaults = true, remember = false;
            Consts.ReturnCode rc = Consts.ReturnCode.Success;
            Assert.Equal(DialogResult.OK, utils.GetDataFromLoginDialog(_ctx, ref user, ref password, ref domain, ref token, ref serverUrl, ref defaults, ref remember, ref errMsg, ref rc));
            Assert.Equal(new[] { "jo", "pw-1", "DESIGN", "", _server.SiteUrl }, new[] { user, password, domain, token, serverUrl });
            Assert.False(defaults);
            Assert.True(remember);
        }

        [Fact]
        public void ThePublishLocationDialogOpensOnTheCalculatedFolderAndReturnsTheOneChosen()
        {
            IECM ecm;
            IECMDesktopUtils utils = Utils(out ecm);
            string errMsg = ""; Consts.ReturnCode rc = Consts.ReturnCode.Success; long id = 0;
            string calculated = _server.SiteUrl + "/Projects/Acme Networks/Designs";
            // The project is first uploaded into the calculated folder, so that the folder exists
            // for the browser to open.
            File.WriteAllText(_ctx.Project.ProjectFile.FullName, "<project/>");
            Assert.True(ecm.UploadFile(_ctx.Project.ProjectFile.FullName, calculated, new Dictionary<string, object>(), "", ref id, ref errMsg, ref rc), errMsg);
            string[] libraries = null;
            string opened = null;
            WhenShown(Step("FormBrowseFolder", form =>
            {
                TreeView tree = Find<TreeView>(form, "treeViewFolders");
                libraries = tree.Nodes.Cast<TreeNode>().Select(n => n.Text).ToArray();
                opened = tree.SelectedNode.FullPath;
                // Selecting the parent node makes the dialog return the folder one level above the
                // calculated one.
                tree.SelectedNode = tree.SelectedNode.Parent;
                Click(form, "buttonOK");
            }));
            string selected = "";
            Assert.True(utils.GetPublishPathFromDialog(calculated, ref selected, ref errMsg, ref rc), errMsg);
            Assert.Equal(new[] { "Projects" }, libraries);
            // FullPath joins node texts with backslashes, but the chosen folder comes back as a
            // site URL with forward slashes.
            Assert.Equal("Projects\\Acme Networks\\Designs", opened);
            Assert.Equal(_server.SiteUrl + "/Projects/Acme Networks", selected);
        }

        [Fact]
        public void TheCustomizerWizardRewritesTheSystemXml()
        {
            IECM ecm;
            IECMDesktopUtils utils = Utils(out ecm);
            string finished = null;
            Action<Form> next = form => Click(form, "ButtonNext");
            // Four Next clicks: the first sets the storage size to 25 and the third ticks
            // always-check-out. Then the completion message box is read and closed.
            WhenShown(
                Step("FormCustomizer", form => { Find<NumericUpDown>(form, "NumericUpDownStorageSize").Value = 25; next(form); }),
                Step("FormCustomizer", next),
                Step("FormCustomizer", form => { Find<CheckBox>(form, "checkBoxAlwaysCheckOut").Checked = true; next(form); }),
                Step("FormCustomizer", next),
                Step("MessageBoxForm", box => { finished = MessageText(box); box.Close(); }));
            string errMsg = ""; Consts.ReturnCode rc = Consts.ReturnCode.Success;
            Assert.True(utils.CustomizeXml(_ctx, ref errMsg, ref rc), errMsg);

            Assert.Equal("File " + _ctx.SystemXmlPath + " was generated successfully.", finished);
            RenveRix.common.xml.ECMXml xml = new RenveRix.common.xml.ECMXml(_ctx.SystemXmlPath);
            Assert.Equal(25, xml.MaxUploadFileSize);
            Assert.True(xml.AlwaysCheckOutUponOpenProject);
            Assert.Equal(_server.SiteUrl, xml.TargetUrl);
            Assert.Equal(Consts.ECMPublishLocationMode.Automatic, xml.PublishLocationMode);
            Assert.Equal(2, xml.FileUploadLocation.Count);
        }
    }
}
