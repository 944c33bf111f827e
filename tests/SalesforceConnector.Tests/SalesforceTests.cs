/*
 * Exercises the Salesforce CRM connector end to end against a local Salesforce test server,
 * started for each test on a free port. Each test builds a context from a copy of the shared
 * Salesforce.xml whose {TargetURL} placeholder points at that server, then logs in through the
 * connector's login handler. The tests cover linking a project to an opportunity and synchronising
 * it, a refused link, object lookups by label or case, and a refused password. Tests run one at a
 * time. Each test owns its temporary folder, which Dispose deletes after stopping the server.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using RenveRix.common;
using SolreTo.classes.crm;
using SolreTo.interfaces.crm;
using Xunit;
using Consts = RenveRix.common.Consts;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace ConnectorTests
{
    public class SalesforceTests : IDisposable
    {
        /// <summary>
        /// xUnit makes a new instance for each test, so each test gets its own GUID-named folder,
        /// and server data and project files never carry over between tests.
        /// </summary>
        private readonly string _dir = Path.Combine(Path.GetTempPath(), "sf-" + Guid.NewGuid().ToString("N"));
        private readonly SalesforceServer.SalesforceServer _server;
        private readonly string _opportunity;

        public SalesforceTests()
        {
            Directory.CreateDirectory(_dir);
            // The server accepts this user, password and token, and Context passes the same user
            // and token, so the password given to Context alone decides whether login succeeds.
            _server = new SalesforceServer.SalesforceServer(Ports.Free(), Path.Combine(_dir, "server"), "jo@design.test", "pw-1", "TOKEN").Start();
            string account = _server.Insert("Account", new Dictionary<string, string> { { "Name", "Acme Networks" } });
            // The opportunity refers to the account through AccountId; the link test expects the
            // account's name to arrive in the project's Customer attribute.
            _opportunity = _server.Insert("Opportunity", new Dictionary<string, string> { { "Name", "Campus refresh" }, { "StageName", "Prospecting" }, { "Amount", "125000" }, { "AccountId", account } });
        }

        public void Dispose()
        {
            _server.Stop();
            Directory.Delete(_dir, true);
        }

        private TestContext Context(string password, string project)
        {
            string xml = Path.Combine(_dir, "Salesforce.xml");
            // The template is rewritten into the test folder on each call, so the context points
            // at this test's server without the shared file being changed.
            File.WriteAllText(xml, File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Salesforce.xml")).Replace("{TargetURL}", _server.LoginUrl));
            return new TestContext(xml, project, new Credentials("jo@design.test", password, "TOKEN", "", false));
        }

        [Fact]
        public void LinkToAnOpportunityThenSynchroniseAttachesTheProjectAndUpdatesTheRecord()
        {
            TestContext ctx = Context("pw-1", Path.Combine(_dir, "Campus.npz"));
            CRMConnector crm = new CRMConnector(ctx);
            string errMsg = ""; Consts.ReturnCode rc = Consts.ReturnCode.Success;
            Assert.True(crm.LoginHandler.Login(ref errMsg, ref rc), errMsg);

            ICRMLinkHandler link = crm.LoginHandler.GetCRMLinkHandler(ref errMsg, ref rc);
            string asked = null;
            // The callback takes the place of the host's confirmation prompt: it records the
            // question it is asked and answers Yes, so the link goes ahead.
            Assert.True(link.Link("Opportunity", _opportunity, (question, system) => { asked = question; return "Yes"; }, ref errMsg, ref rc), errMsg);
            Assert.Equal("You chose to link project 'Campus' to Salesforce Opportunity 'Campus refresh', continue?", asked);
            // The project is reloaded from its file, so these checks show that linking saved the
            // Id and Customer to disk and not only to the in-memory project.
            TestProject saved = new TestProject(ctx.Project.ProjectFile.FullName);
            Assert.Equal(_opportunity, saved.GetAttributeValue("", "Opportunity Id"));
            Assert.Equal("Acme Networks", saved.GetAttributeValue("", "Customer"));

            ICRMSynchHandler synch = link.GetCRMSynchHandler(ref errMsg, ref rc);
            // Set just before synchronising, so the assertions below can see this value carried
            // into the opportunity's StageName.
            ctx.Project.SetAttributeValue("SFDC", "Design Stage", "Qualification");
            RecordingObserver observer = new RecordingObserver();
            string toOutput = "";
            bool ok = synch.Synchronize("", "", observer, null, ref errMsg, ref rc, ref toOutput);
            // On failure the message shows the return code and every failed progress message the
            // observer recorded.
            Assert.True(ok, rc + " " + string.Join("; ", observer.Messages.Where(m => m.State == SyncProgressState.Failed).Select(m => m.Message)));

            var record = _server.Records("Opportunity").Single(r => r.Fields["Id"] == _opportunity);
            Assert.Equal("Qualification", record.Fields["StageName"]);
            Assert.Equal("Designed in DesignXpert", record.Fields["Description"]);
            var attachment = _server.Records("Attachment").Single();
            Assert.Equal(_opportunity, attachment.Fields["ParentId"]);
            // The attachment body is stored as Base64; decoded as UTF-8, it must contain the
            // Design Stage attribute name.
            Assert.Contains("Design Stage", System.Text.Encoding.UTF8.GetString(Convert.FromBase64String(attachment.Fields["Body"])));
        }

        [Fact]
        public void LinkingToARecordThatDoesNotExistIsRefused()
        {
            TestContext ctx = Context("pw-1", Path.Combine(_dir, "Branch.npz"));
            CRMConnector crm = new CRMConnector(ctx);
            string errMsg = ""; Consts.ReturnCode rc = Consts.ReturnCode.Success;
            Assert.True(crm.LoginHandler.Login(ref errMsg, ref rc), errMsg);
            ICRMLinkHandler link = crm.LoginHandler.GetCRMLinkHandler(ref errMsg, ref rc);
            // No record on the server has this Id, so Link must fail with the not-exist code and
            // leave the project's Opportunity Id empty.
            Assert.False(link.Link("Opportunity", "006000000000099AAA", (question, system) => "Yes", ref errMsg, ref rc));
            Assert.Equal(Consts.ReturnCode.ErrorCRMInstanceObjectNotExist, rc);
            Assert.Equal("", ctx.Project.GetAttributeValue("SFDC", "Opportunity Id"));
        }

        [Fact]
        public void AnObjectGivenByItsLabelOrInAnotherCaseIsFoundUnderItsApiName()
        {
            // No project path is given, because these object lookups only need a logged-in
            // session.
            CRMConnector crm = new CRMConnector(Context("pw-1", null));
            string errMsg = ""; Consts.ReturnCode rc = Consts.ReturnCode.Success;
            Assert.True(crm.LoginHandler.Login(ref errMsg, ref rc), errMsg);
            // ObjectsManager is reached by casting the connector's underlying CRM object to
            // SalesforceCore.
            var objects = ((SalesforceConnector.SalesforceCore)crm.CRM.CRMUnderlineObject).ObjectsManager;

            // The object is given in lower case and must still match. HasLineItem must report no
            // line item for Price Book, and OpportunityLineItem for Opportunity.
            Assert.True(objects.IsObjectRelatedTo("opportunity", "Attachment"));
            Assert.False(objects.HasLineItem("Price Book", out string lineItem));
            Assert.True(objects.HasLineItem("Opportunity", out lineItem));
            Assert.Equal("OpportunityLineItem", lineItem);
        }

        [Fact]
        public void AWrongPasswordIsRefused()
        {
            // Only the password differs from the one the server accepts, so the refusal must carry
            // the incorrect-username-or-password code.
            CRMConnector crm = new CRMConnector(Context("wrong", null));
            string errMsg = ""; Consts.ReturnCode rc = Consts.ReturnCode.Success;
            Assert.False(crm.LoginHandler.Login(ref errMsg, ref rc));
            Assert.Equal(Consts.ReturnCode.ErrorIncorrectUsernameOrPassword, rc);
        }
    }
}
