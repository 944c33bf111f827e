/*
 * Each test starts a local SharePoint server with two users in its own temp folder. The shared
 * helper saves a project with a Customer attribute, logs in, publishes, checks out and checks the
 * project file in as a major version. Each handler comes from the one before it: login, then
 * publish, then file actions. The tests then read the file's version list from the server.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using RenveRix.common;
using SolreTo.classes.ecm;
using SolreTo.interfaces.ecm;
using Xunit;
using static RenveRix.common.xml.DxToSystem;
using Consts = RenveRix.common.Consts;

namespace ConnectorTests
{
    /// <summary>A hook named by an InvokeBeforeSync element of the system XML.</summary>
    public static class BeforeSyncHooks
    {
        /// <summary>
        /// Always returns false; the hook test names it in the system XML and expects the check-in
        /// to fail.
        /// </summary>
        public static bool Refuse() { return false; }
    }

    public class SolreToTests : IDisposable
    {
        /// <summary>
        /// xUnit builds a new instance for each test, so each test gets its own folder, server
        /// files and project; Dispose removes the folder recursively.
        /// </summary>
        private readonly string _dir = Path.Combine(Path.GetTempPath(), "syncg-" + Guid.NewGuid().ToString("N"));
        private readonly SharePointServer.SharePointServer _server;

        public SolreToTests()
        {
            Directory.CreateDirectory(_dir);
            // The second user's display name holds an ampersand, which the first test relies on.
            _server = new SharePointServer.SharePointServer(Ports.Free(), Path.Combine(_dir, "server"))
                .AddUser("DESIGN\\jo", "pw-1", "Jo Miller", "jo@design.test")
                .AddUser("DESIGN\\ann", "pw-2", "Miller & Sons", "ann@design.test").Start();
        }

        public void Dispose()
        {
            _server.Stop();
            Directory.Delete(_dir, true);
        }

        /// <summary>Publishes the project as the user, checks it out and checks it in again.</summary>
        private bool PublishCheckOutAndCheckIn(string systemXml, string user, string password, out Consts.ReturnCode rc)
        {
            TestContext ctx = new TestContext(systemXml, Path.Combine(_dir, "Campus.npz"), new Credentials(user, password, "", "DESIGN", false));
            // The tests expect the file under Projects/Acme/Designs, so this Customer value
            // appears in the server path.
            ctx.Project.SetAttributeValue("", "Customer", "Acme");
            ctx.Project.SaveProject();
            ECMConnector connector = new ECMConnector(ctx);
            string errMsg = "", toOutput = "", downloaded = ""; rc = Consts.ReturnCode.Success;
            // errMsg is the assert message, so a failed step reports the handler's own error text.
            Assert.True(connector.LoginHandler.Login(ref errMsg, ref rc), errMsg);
            IECMPublishHandler publish = connector.LoginHandler.GetECMPublishHandler(ref errMsg, ref rc);
            Assert.True(publish.Publish(null, "", ref downloaded, ref errMsg, ref rc), errMsg);
            IECMFileActionsHandler actions = publish.GetECMFileActionsHandler(ref errMsg, ref rc);
            Consts.ECMFileInfo status = null;
            Assert.True(actions.CheckOut(false, ref downloaded, ref status, ref errMsg, ref rc), errMsg);

            // The first DxFile of the system XML's DxToECM section is checked in as the project
            // file.
            DXFile projectFile = new RenveRix.common.xml.ECMXml(ctx.SystemXmlPath).DxToECM.DxFiles[0];
            // One selected file with a comment and no metadata, checked in as a major version, so
            // a published 1.0 should become 2.0.
            SyncInfo info = new SyncInfo
            {
                FilesToUpload = new Dictionary<object, string> { { projectFile, "Project File" } },
                NumSelectedFiles = 1,
                ProjectFilesComments = new Dictionary<DXFile, string> { { projectFile, "new racks" } },
                AuxiliaryFilesComments = new Dictionary<string, string>(),
                ProjectFilesMetadata = new Dictionary<DXFile, Dictionary<string, ProjectAttrToListColumnPair>>(),
                AuxiliaryFilesMetadata = new Dictionary<string, Dictionary<string, ProjectAttrToListColumnPair>>(),
                VersionType = Consts.CheckInTypes.Major.DisplayName,
                MetadataSyncDirection = Consts.MetadataSynchDirection.Project2System
            };
            return actions.CheckIn(_server.SiteUrl, "Projects", new RecordingObserver(), info, ref errMsg, ref rc, ref toOutput);
        }

        /// <summary>The server user's name (kept in the project's status record) holds an ampersand.</summary>
        [Fact]
        public void AUserNameWithAnAmpersandChecksIn()
        {
            Consts.ReturnCode rc;
            Assert.True(PublishCheckOutAndCheckIn(SystemXml.SharePoint(_server.SiteUrl, _dir), "ann", "pw-2", out rc), rc.ToString());
            // Publish makes 1.0 and the major check-in makes 2.0.
            Assert.Equal(new[] { "1.0", "2.0" }, _server.VersionsOf("Projects/Acme/Designs/Campus.npz"));
        }

        [Fact]
        public void ABeforeSyncHookReturningFalseStopsTheCheckIn()
        {
            string xml = SystemXml.SharePoint(_server.SiteUrl, _dir);
            // Puts the hook element just before DxToECM, naming this assembly's Refuse method.
            File.WriteAllText(xml, File.ReadAllText(xml).Replace("<DxToECM ", "<InvokeBeforeSync assembly=\"" + typeof(BeforeSyncHooks).Assembly.Location
                + "\" class=\"ConnectorTests.BeforeSyncHooks\" method=\"Refuse\" />\n  <DxToECM "));
            Consts.ReturnCode rc;
            Assert.False(PublishCheckOutAndCheckIn(xml, "jo", "pw-1", out rc));
            // Only the published version is left, so the refused check-in wrote nothing.
            Assert.Equal(new[] { "1.0" }, _server.VersionsOf("Projects/Acme/Designs/Campus.npz"));
        }
    }
}
