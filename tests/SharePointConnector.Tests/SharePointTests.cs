/*
 * Exercises the SharePoint ECM connector against a local SharePoint test server, started for each
 * test on a free port with two domain users. Connect builds a context from a generated SharePoint
 * system XML and the given credentials, then creates the connector. Each test logs in and then
 * publishes and versions a file, checks a refused password, or checks a check-out blocked by the
 * other user. Dispose stops the server and deletes the test's temporary folder.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using RenveRix.common;
using RenveRix.common.interfaces;
using Xunit;
using Consts = RenveRix.common.Consts;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace ConnectorTests
{
    public class SharePointTests : IDisposable
    {
        private readonly string _dir = Path.Combine(Path.GetTempPath(), "sp-" + Guid.NewGuid().ToString("N"));
        private readonly SharePointServer.SharePointServer _server;

        public SharePointTests()
        {
            Directory.CreateDirectory(_dir);
            // Users are registered under domain-qualified names, while Connect passes the bare
            // name and DESIGN as the domain.
            _server = new SharePointServer.SharePointServer(Ports.Free(), Path.Combine(_dir, "server"))
                .AddUser("DESIGN\\jo", "pw-1", "Jo Miller", "jo@design.test").AddUser("DESIGN\\kim", "pw-2", "Kim Lee", "kim@design.test").Start();
        }

        public void Dispose()
        {
            _server.Stop();
            Directory.Delete(_dir, true);
        }

        private IECM Connect(string user, string password, string project)
        {
            TestContext ctx = new TestContext(SystemXml.SharePoint(_server.SiteUrl, _dir), project, new Credentials(user, password, "", "DESIGN", false));
            return new SharePointConnector.Creator().CreateECM(ctx);
        }

        [Fact]
        public void PublishCheckOutCheckInLeavesANewVersion()
        {
            string project = Path.Combine(_dir, "Campus.npz");
            File.WriteAllText(project, "<project>first</project>");
            IECM ecm = Connect("jo", "pw-1", project);
            string errMsg = ""; Consts.ReturnCode rc = Consts.ReturnCode.Success;
            Assert.True(ecm.Login(_server.SiteUrl, ref errMsg, ref rc), errMsg);

            // The folder names are joined under the site's Projects library, as the next assertion
            // expects.
            string folder = ecm.BuildURLDirectoriesPath(new List<string> { "Acme", "Designs" }, ref errMsg, ref rc, ref errMsg);
            Assert.Equal(_server.SiteUrl + "/Projects/Acme/Designs", folder);
            long id = 0;
            // The first upload creates version 1.0 holding the first contents.
            Assert.True(ecm.UploadFile(project, folder, new Dictionary<string, object>(), "", ref id, ref errMsg, ref rc), errMsg);
            string fileUrl = folder + "/Campus.npz";

            Consts.ECMFileInfo status = null;
            Assert.True(ecm.CheckOutProjectFile(fileUrl, ref id, ref status, ref errMsg, ref rc), errMsg);
            Assert.True(status.IsCheckOut);
            File.WriteAllText(project, "<project>second</project>");
            Assert.True(ecm.UploadFile(project, folder, new Dictionary<string, object>(), "", ref id, ref errMsg, ref rc), errMsg);
            // A major check-in of the re-uploaded file makes version 2.0, which carries the
            // comment.
            Assert.True(ecm.CheckInFile(project, folder, "second design", Consts.CheckInTypes.Major.DisplayName, ref errMsg, ref rc), errMsg);

            var versions = new List<Consts.ECMVersionInfo>();
            Assert.True(ecm.GetVersions(fileUrl, "Projects", ref versions, ref errMsg, ref rc), errMsg);
            // Versions come back newest first.
            Assert.Equal(new[] { "2.0", "1.0" }, versions.Select(v => v.VersionNumber));
            Assert.Equal("second design", versions[0].Comments);
            string old = Path.Combine(_dir, "old.npz");
            // Downloading 1.0 must return the first contents, so the older version was kept.
            Assert.True(ecm.DownloadVersion(fileUrl, "Projects", "1.0", old, ref errMsg, ref rc), errMsg);
            Assert.Equal("<project>first</project>", File.ReadAllText(old));
        }

        [Fact]
        public void AWrongPasswordIsRefused()
        {
            IECM ecm = Connect("jo", "wrong", null);
            string errMsg = ""; Consts.ReturnCode rc = Consts.ReturnCode.Success;
            // The stand-in answers 401; Mono words the SOAP client's error differently from .NET,
            // so only the refusal itself is checked.
            Assert.False(ecm.Login(_server.SiteUrl, ref errMsg, ref rc));
            Assert.NotEqual(Consts.ReturnCode.Success, rc);
            Assert.NotEqual("", errMsg);
        }

        [Fact]
        public void AFileCheckedOutByAnotherUserCannotBeCheckedOut()
        {
            string project = Path.Combine(_dir, "Branch.npz");
            File.WriteAllText(project, "<project/>");
            IECM jo = Connect("jo", "pw-1", project);
            string errMsg = ""; Consts.ReturnCode rc = Consts.ReturnCode.Success; long id = 0;
            Assert.True(jo.Login(_server.SiteUrl, ref errMsg, ref rc), errMsg);
            string folder = _server.SiteUrl + "/Projects";
            Assert.True(jo.UploadFile(project, folder, new Dictionary<string, object>(), "", ref id, ref errMsg, ref rc), errMsg);
            // The server marks the file as checked out to the other user directly, so jo's
            // check-out meets a lock it did not take.
            _server.CheckOutAs("Projects/Branch.npz", "DESIGN\\kim");
            Consts.ECMFileInfo status = null;
            Assert.False(jo.CheckOutProjectFile(folder + "/Branch.npz", ref id, ref status, ref errMsg, ref rc));
            Assert.Equal(Consts.ReturnCode.ErrorFileCheckOutByOtherUser, rc);
        }
    }
}
