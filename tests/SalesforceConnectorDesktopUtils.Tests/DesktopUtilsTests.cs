/*
 * Drives the salesforce.com desktop dialogs through Windows Forms on the test thread. The
 * constructor starts a local Salesforce server on the port of the production login address and
 * writes a system XML that points at it. Each test first queues steps with WhenShown, which starts
 * a 200 ms Windows Forms timer. The timer ticks inside the modal loop of the blocking dialog call
 * the test then makes. The steps type into controls, click buttons and read message boxes. The
 * test then asserts what the call handed back and what it wrote to the system XML.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using RenveRix.common;
using RenveRix.common.interfaces;
using QuaraVo.interfaces;
using SalesforceConnectorDesktopUtils;
using Xunit;
using Consts = RenveRix.common.Consts;
using Application = System.Windows.Forms.Application;
using Timer = System.Windows.Forms.Timer;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace ConnectorTests
{
    /// <summary>The salesforce.com desktop dialogs as the host opens them through ICRMDesktopUtils.</summary>
    public class DesktopUtilsTests : IDisposable
    {
        private readonly string _dir = Path.Combine(Path.GetTempPath(), "sfd-" + Guid.NewGuid().ToString("N"));
        private readonly SalesforceServer.SalesforceServer _server;
        private readonly TestContext _ctx;

        public DesktopUtilsTests()
        {
            Directory.CreateDirectory(_dir);
            // On the port of the login dialog's production address (App.config).
            _server = new SalesforceServer.SalesforceServer(new Uri(SalesforceConnector.SalesforceConsts.SfEnvironmentUrl.Production).Port,
                Path.Combine(_dir, "server"), "jo@design.test", "pw-1", "TOKEN").Start();
            string xml = Path.Combine(_dir, "Salesforce.xml");
            File.WriteAllText(xml, File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Salesforce.xml")).Replace("{TargetURL}", _server.LoginUrl));
            // No credentials are given: the login dialog test takes them from what its steps type,
            // and the customizer tests log in with crm.Login.
            _ctx = new TestContext(xml, Path.Combine(_dir, "Campus.npz"), null);
        }

        public void Dispose()
        {
            _server.Stop();
            Directory.Delete(_dir, true);
        }

        private ICRMDesktopUtils Utils(out ICRM crm)
        {
            // The utilities wrap the same CRM object that is handed back, so the tests log in on
            // crm before opening the customizer.
            crm = new SalesforceConnector.Creator().CreateCRM(_ctx.SystemXmlPath);
            return new Creator().CreateCRMDesktopUtils(crm);
        }

        /// <summary>Runs each step, in turn, on the open forms once the dialog is up; a step returns false to wait.</summary>
        private static void WhenShown(params Func<Form[], bool>[] steps)
        {
            // next indexes the step to run and advances only when that step returns true, so a
            // step that finds the wrong form on top is retried on the next tick.
            int next = 0;
            Timer timer = new Timer { Interval = 200 };
            timer.Tick += (s, e) =>
            {
                // The last entry of OpenForms is the one Step treats as the topmost form, for
                // example a message box opened over the login form.
                Form[] open = Application.OpenForms.Cast<Form>().ToArray();
                // Ticks before any dialog is shown do nothing and use up no step.
                if (open.Length == 0) return;
                // Once every step has run, the first later tick that finds a form open disposes
                // the timer.
                if (next < steps.Length) { if (steps[next](open)) next++; }
                else timer.Dispose();
            };
            timer.Start();
        }

        /// <summary>A step on the topmost form once it is a form of the given type.</summary>
        private static Func<Form[], bool> Step(string formType, Action<Form> act)
        {
            return open =>
            {
                // Forms are matched by type name, because the dialog types and the message box
                // form type are not referenced here.
                if (open.Last().GetType().Name != formType) return false;
                act(open.Last());
                return true;
            };
        }

        /// <summary>
        /// Find searches nested controls as well, and Single fails the test if the name is missing
        /// or appears twice.
        /// </summary>
        private static object[] List(Form form, string name) => ((ListBox)form.Controls.Find(name, true).Single()).Items.Cast<object>().ToArray();

        private static void Type(Form form, string name, string text) => form.Controls.Find(name, true).Single().Text = text;
        private static void Click(Form form, string name)
        {
            // Posted, so that a message box the click opens does not run inside the timer's tick.
            Button button = (Button)form.Controls.Find(name, true).Single();
            form.BeginInvoke(new Action(button.PerformClick));
        }

        /// <summary>The text of a message box (Mono draws it from a field of its message box form).</summary>
        private static string MessageText(Form box)
        {
            // Reads a non-public field by reflection. Where the field does not exist the text is
            // null, so the assertions on it fail instead of throwing.
            var field = box.GetType().GetField("msgbox_text", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic);
            return field == null ? null : (string)field.GetValue(box);
        }

        [Fact]
        public void TheLoginDialogAsksAgainForAMissingPasswordThenHandsBackWhatWasEntered()
        {
            ICRM crm;
            ICRMDesktopUtils utils = Utils(out crm);
            string refused = null;
            // The first submit has only the user name. The refusal box is read and closed, then
            // the password and token are filled in and the form is submitted again.
            WhenShown(
                Step("FormLogin", form => { Type(form, "textBoxUsername", "jo@design.test"); Click(form, "buttonOK"); }),
                Step("MessageBoxForm", box => { refused = MessageText(box); box.Close(); }),
                Step("FormLogin", form => { Type(form, "textBoxPassword", "pw-1"); Type(form, "textBoxToken", "TOKEN"); Click(form, "buttonOK"); }));

            // remember starts as true, so the later assertion that it is false shows that the
            // dialog wrote it.
            string user = "", password = "", token = "", errMsg = ""; bool remember = true; Consts.ReturnCode rc = Consts.ReturnCode.Success;
            DialogResult result = utils.GetDataFromLoginDialog(_ctx, ref user, ref password, ref token, ref remember, ref errMsg, ref rc);

            Assert.Equal(DialogResult.OK, result);
            Assert.Equal("Email or password are empty.", refused);
            Assert.Equal(new[] { "jo@design.test", "pw-1", "TOKEN" }, new[] { user, password, token });
            Assert.False(remember);
        }
    
        [Fact]
        public void TheCustomizerWalksThroughItsScreensAndRewritesTheSystemXml()
        {
            ICRM crm;
            ICRMDesktopUtils utils = Utils(out crm);
            string errMsg = "", finished = null; object[] selected = null, summary = null; Consts.ReturnCode rc = Consts.ReturnCode.Success;
            // The customizer is opened on a session that is already logged in.
            Assert.True(crm.Login(_ctx, "jo@design.test", "pw-1", "TOKEN", ref errMsg, ref rc), errMsg);
            Action<Form> next = form => Click(form, "ButtonNext");
            // Five customizer screens are passed with Next. The first sets the storage size to 20,
            // the second records the selected objects and the fifth records the summary list. Then
            // the completion message box is read and closed.
            WhenShown(
                Step("FormCustomizer", form => { ((NumericUpDown)form.Controls.Find("numericUpDownStorageSize", true).Single()).Value = 20; next(form); }),
                Step("FormCustomizer", form => { selected = List(form, "ListBoxSelectedObjects"); next(form); }),
                Step("FormCustomizer", next), Step("FormCustomizer", next),
                Step("FormCustomizer", form => { summary = List(form, "listBoxObjects"); next(form); }),
                Step("MessageBoxForm", box => { finished = MessageText(box); box.Close(); }));

            Assert.True(utils.CustomizeXml(_ctx, ref errMsg, ref rc), errMsg);

            Assert.Equal(new object[] { "Opportunity" }, selected);
            Assert.Equal(new object[] { "Opportunity" }, summary);
            // The message names the context's system XML path, which CustomizeXml rewrites in
            // place.
            Assert.Equal("File " + _ctx.SystemXmlPath + " was generated successfully.", finished);
            RenveRix.common.xml.CRMXml xml = new RenveRix.common.xml.CRMXml(_ctx.SystemXmlPath);
            Assert.Equal(20, xml.MaxUploadFileSize);
            Assert.Equal(_server.LoginUrl, xml.TargetUrl);
            // The rewritten file must map the project's Design Stage attribute to the
            // opportunity's StageName field.
            Assert.Equal("StageName", xml.GetBaseObject("Opportunity").DxToRepository.DxFiles.Single(f => f.Mapping.SourceObjectName == "Design Stage").Mapping.TargetField);
        }

        [Fact]
        public void TheCustomizerOpensASystemXmlWithoutAttachmentStorages()
        {
            string text = File.ReadAllText(_ctx.SystemXmlPath);
            // Removes the text from the indented <Attach> tag through the end of </Attach>. For
            // example, with the tag at 100 and the closing tag at 300, the count is 300 + 9 - 100
            // = 209 characters.
            int attach = text.IndexOf("  <Attach>");
            File.WriteAllText(_ctx.SystemXmlPath, text.Remove(attach, text.IndexOf("</Attach>") + "</Attach>".Length - attach));
            ICRM crm;
            ICRMDesktopUtils utils = Utils(out crm);
            string errMsg = "", error = null; object[] storages = null; Consts.ReturnCode rc = Consts.ReturnCode.Success;
            Assert.True(crm.Login(_ctx, "jo@design.test", "pw-1", "TOKEN", ref errMsg, ref rc), errMsg);
            // This single step closes any message box and keeps waiting, so an error shown while
            // the customizer loads is recorded. Once the customizer is on top, it reads the
            // selected storages and closes the form through CloseCustomizerBase(false).
            WhenShown(open =>
            {
                Form form = open.Last();
                if (form.GetType().Name == "MessageBoxForm") { error = MessageText(form); form.Close(); return false; }
                if (form.GetType().Name != "FormCustomizer") return false;
                storages = List(form, "ListBoxSelectedStorages");
                form.BeginInvoke(new Action(() => ((QuaraVo.ui.customizer.FormCustomizerBase)form).CloseCustomizerBase(false)));
                return true;
            });

            // The result is not asserted; the test checks only that no message box appeared and
            // that the storage list opened empty.
            utils.CustomizeXml(_ctx, ref errMsg, ref rc);

            Assert.Null(error);
            Assert.NotNull(storages);
            Assert.Empty(storages);
        }
    }
}
