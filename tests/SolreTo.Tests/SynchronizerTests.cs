/*
 * Tests that check-in through the ECM connector reaches a SharePoint server run locally for each
 * test, with its files kept under a new temporary folder. Each test publishes a project, checks it
 * out with PublishAndCheckOut, and then calls CheckIn. The assertions then read back the server's
 * versions and stored fields, the project file on disk, and the progress messages the observer
 * recorded. A check-in needs a prior check-out: the second test discards it first and expects a
 * refusal. The assembly attribute turns off parallel test runs.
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

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace ConnectorTests
{
    public class SynchronizerTests : IDisposable
    {
        /// <summary>
        /// xUnit builds a new instance for each test, so each test gets its own folder and its own
        /// server.
        /// </summary>
        private readonly string _dir = Path.Combine(Path.GetTempPath(), "sync-" + Guid.NewGuid().ToString("N"));
        private readonly SharePointServer.SharePointServer _server;

        public SynchronizerTests()
        {
            Directory.CreateDirectory(_dir);
            // The user's domain, login and password match the Credentials the tests pass to
            // TestContext, so Login succeeds against this server.
            _server = new SharePointServer.SharePointServer(Ports.Free(), Path.Combine(_dir, "server"))
                .AddUser("DESIGN\\jo", "pw-1", "Jo Miller", "jo@design.test").Start();
        }

        public void Dispose()
        {
            // The server is stopped before the folder is deleted, because its storage lives inside
            // _dir.
            _server.Stop();
            Directory.Delete(_dir, true);
        }

        /// <summary>Publishes the project as the framework does and checks it out for editing.</summary>
        private IECMFileActionsHandler PublishAndCheckOut(TestContext ctx, out IECMPublishHandler publish)
        {
            // Logging in, publishing and checking out must run in this order: each handler is
            // obtained from the one before it, and each step asserts success with errMsg as the
            // failure text.
            ECMConnector connector = new ECMConnector(ctx);
            string errMsg = ""; Consts.ReturnCode rc = Consts.ReturnCode.Success;
            Assert.True(connector.LoginHandler.Login(ref errMsg, ref rc), errMsg);
            publish = connector.LoginHandler.GetECMPublishHandler(ref errMsg, ref rc);
            string downloaded = "";
            // Publishing places the project by the system XML's FileUploadLocation. With Customer
            // "Acme" it lands at Projects/Acme/Designs/Campus.npz, version 1.0.
            Assert.True(publish.Publish(null, "", ref downloaded, ref errMsg, ref rc), errMsg);
            IECMFileActionsHandler actions = publish.GetECMFileActionsHandler(ref errMsg, ref rc);
            Consts.ECMFileInfo status = null;
            // The downloaded path from Publish is passed on to CheckOut by ref.
            Assert.True(actions.CheckOut(false, ref downloaded, ref status, ref errMsg, ref rc), errMsg);
            return actions;
        }

        [Fact]
        public void CheckInUploadsTheProjectAndAuxiliaryFilesWithMetadataAndProgress()
        {
            string project = Path.Combine(_dir, "Campus.npz");
            TestContext ctx = new TestContext(SystemXml.SharePoint(_server.SiteUrl, _dir), project, new Credentials("jo", "pw-1", "", "DESIGN", false));
            // Customer is saved before publishing because the upload location is built from it.
            ctx.Project.SetAttributeValue("", "Customer", "Acme");
            ctx.Project.SaveProject();
            IECMPublishHandler publish;
            IECMFileActionsHandler actions = PublishAndCheckOut(ctx, out publish);

            string bom = Path.Combine(_dir, "Campus.bom.csv");
            File.WriteAllText(bom, "part,qty\nWS-C9300,4\n");
            // The attribute is changed only in memory. The assertion that the file on disk holds
            // "Acme Retail" shows that CheckIn saves the project itself.
            ctx.Project.SetAttributeValue("", "Customer", "Acme Retail");
            // The first DxFile is the system XML's single mandatory project-file entry.
            DXFile projectFile = new RenveRix.common.xml.ECMXml(ctx.SystemXmlPath).DxToECM.DxFiles[0];
            string errMsg = "", toOutput = ""; Consts.ReturnCode rc = Consts.ReturnCode.Success;
            var columns = new Dictionary<string, ListColumnMetadata>();
            // The library's columns are needed by InitMetadata to pair the project attributes with
            // list columns.
            Assert.True(publish.GetListMetadata(_server.SiteUrl, "Projects", ref errMsg, ref rc, ref columns), errMsg);
            // FilesToUpload mixes a DXFile and an AuxiliaryFile as keys. One selected file plus
            // one auxiliary file is why the Start message reports two uploads.
            SyncInfo info = new SyncInfo
            {
                FilesToUpload = new Dictionary<object, string> { { projectFile, "Project File" }, { new SyncInfo.AuxiliaryFile(bom, "Bill of materials", ""), bom } },
                NumSelectedFiles = 1,
                NumAuxiliaryFiles = 1,
                ProjectFilesComments = new Dictionary<DXFile, string> { { projectFile, "new racks" } },
                AuxiliaryFilesComments = new Dictionary<string, string> { { bom, "first BOM" } },
                ProjectFilesMetadata = new Dictionary<DXFile, Dictionary<string, ProjectAttrToListColumnPair>>
                {
                    { projectFile, Helper.Instance.InitMetadata(columns, projectFile.Metadata) }
                },
                AuxiliaryFilesMetadata = new Dictionary<string, Dictionary<string, ProjectAttrToListColumnPair>>(),
                VersionType = Consts.CheckInTypes.Major.DisplayName,
                MetadataSyncDirection = Consts.MetadataSynchDirection.Project2System
            };
            RecordingObserver observer = new RecordingObserver();
            bool ok = actions.CheckIn(_server.SiteUrl, "Projects", observer, info, ref errMsg, ref rc, ref toOutput);
            Assert.True(ok, rc + " " + string.Join("; ", observer.Messages.Where(m => m.State == SyncProgressState.Failed).Select(m => m.Message)));

            // A major check-in adds 2.0 after the published 1.0.
            Assert.Equal(new[] { "1.0", "2.0" }, _server.VersionsOf("Projects/Acme/Designs/Campus.npz"));
            Assert.NotEmpty(_server.VersionsOf("Projects/Acme/Designs/Campus.bom.csv"));
            Assert.Contains("Acme Retail", File.ReadAllText(project));
            var stored = _server.FieldsOf("Projects/Acme/Designs/Campus.npz");
            Assert.Equal("Acme Retail", stored["Customer"]);
            // Stage comes from the static metadata item "Review" in the system XML, not from a
            // project attribute.
            Assert.Equal("Review", stored["Stage"]);
            // Apart from Initialize messages, Start must come first, and there must be one
            // InProgress message per uploaded file.
            Assert.Equal(SyncProgressState.Start, observer.Messages.First(m => m.State != SyncProgressState.Initialize).State);
            Assert.Equal(2, observer.Messages.First(m => m.State == SyncProgressState.Start).NumUploads);
            Assert.Equal(2, observer.Messages.Count(m => m.State == SyncProgressState.InProgress));
        }

        [Fact]
        public void CheckInOfAProjectNotCheckedOutIsRefused()
        {
            string project = Path.Combine(_dir, "Branch.npz");
            TestContext ctx = new TestContext(SystemXml.SharePoint(_server.SiteUrl, _dir), project, new Credentials("jo", "pw-1", "", "DESIGN", false));
            ctx.Project.SetAttributeValue("", "Customer", "Zeta");
            ctx.Project.SaveProject();
            IECMPublishHandler publish;
            IECMFileActionsHandler actions = PublishAndCheckOut(ctx, out publish);
            string errMsg = "", toOutput = ""; Consts.ReturnCode rc = Consts.ReturnCode.Success;
            // After the check-out is discarded, the project is published but not checked out.
            Assert.True(actions.DiscardCheckOut(ref errMsg, ref rc), errMsg);
            RecordingObserver observer = new RecordingObserver();
            // No SyncInfo is given. The refusal must show as a false result, no new version on the
            // server, and a Failed message mentioning check-out.
            Assert.False(actions.CheckIn(_server.SiteUrl, "Projects", observer, null, ref errMsg, ref rc, ref toOutput));
            Assert.Equal(new[] { "1.0" }, _server.VersionsOf("Projects/Zeta/Designs/Branch.npz"));
            Assert.Contains(observer.Messages, m => m.State == SyncProgressState.Failed && m.Message.Contains("checked out"));
        }
    }
}
