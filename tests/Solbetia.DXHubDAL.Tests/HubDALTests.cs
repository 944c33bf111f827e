/*
 * A single test starts a local Hub server on port 47322 with one account and writes a
 * HubDAL.config in a temp folder that sends the Hub and sign-in URLs to it. It then drives HubDAL
 * end to end. It checks that sign-in is rejected and then accepted, that the saved credentials
 * file hides the password yet loads it back, that two uploads are listed in order with their
 * count, and that a download returns the stored text. The temp folder also serves as
 * XDG_CONFIG_HOME, and the finally block stops the server and removes the folder whatever the
 * outcome.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using JalreTix;
using JalreTix.interfaces;
using Xunit;

namespace Solbetia.DXHubDAL.Tests
{
    public class HubDALTests
    {
        [Fact]
        public void SignsInSavesTheCredentialsEncryptedAndUploadsListsAndDownloadsProjects()
        {
            string folder = Path.Combine(Path.GetTempPath(), "HubDALTests-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", folder); // the saved credentials go under it
            // The logger is shared by the whole process, so it is set only if no earlier test has
            // set it.
            if (ElterixLogger.Instance.DefaultLogger == null) ElterixLogger.InitManager(new NullLogger());
            // Port 47322 differs from the integration fixture's 47351, so the two servers do not
            // clash if both run.
            var hub = new HubServer.HubServer(47322, new Dictionary<string, string> { ["ann"] = "pw-ann" });
            hub.Start();
            try
            {
                // A HubDAL.config beside the favourites overrides the shipped one key by key.
                File.WriteAllText(Path.Combine(folder, "HubDAL.config"), "<configuration><appSettings>" +
                    "<add key=\"HubServerName\" value=\"" + hub.BaseUrl.TrimEnd('/') + "\" />" +
                    "<add key=\"AuthorizeURL\" value=\"" + hub.BaseUrl + "oauth/ro\" /></appSettings></configuration>");
                // GetInstance runs after the config is written. AuthorizeURL appends 'oauth/ro'
                // straight to BaseUrl, which relies on BaseUrl ending in '/', while HubServerName
                // has that slash removed.
                HubDAL dal = HubDAL.GetInstance(Path.Combine(folder, "favorites.xml"));

                // A wrong password returns false rather than throwing, and the correct one then
                // succeeds on the same instance.
                Assert.False(dal.SetHubCredentials("ann", "wrong"));
                Assert.True(dal.SetHubCredentials("ann", "pw-ann"));
                // The search is recursive because the file may sit in a subfolder of
                // XDG_CONFIG_HOME, and Single also shows that only one such file was written.
                string saved = Directory.GetFiles(folder, "CloudUserInfo.json", SearchOption.AllDirectories).Single();
                Assert.DoesNotContain("pw-ann", File.ReadAllText(saved));
                // The password is absent from the file as plain text yet comes back intact, so it
                // is stored in a reversible encoded form.
                Assert.Equal("pw-ann", dal.LoadHubCredentialsFromFile().Password);

                foreach (string id in new[] { "P-1", "P-2" })
                {
                    // Each project gets distinct content, so the download can be checked against
                    // P-2's exact text.
                    File.WriteAllText(Path.Combine(folder, id + ".dxp"), "project " + id);
                    Assert.True(dal.UploadFile(Path.Combine(folder, id + ".dxp"), id, "Project " + id));
                }
                // Names are cast to string, and the out parameter gives the count separately from
                // the list.
                var listed = dal.GetProjects(out int total).Select(p => (string)p.Name).ToList();
                Assert.Equal(2, total);
                Assert.Equal(new[] { "Project P-1", "Project P-2" }, listed);
                Assert.True(dal.DownloadProject("P-2", Path.Combine(folder, "copy.dxp")));
                Assert.Equal("project P-2", File.ReadAllText(Path.Combine(folder, "copy.dxp")));
            }
            finally
            {
                hub.Stop();
                Directory.Delete(folder, true);
            }
        }
    }

    internal class NullLogger : ILogger, ILoggerManager, ILoggerFactory
    {
        public ILogger DefaultLogger => this;
        public ILogger GetLogger(string loggerName) => this;
        public void CreateOneMessageLogger(string logName, object message, Consts.LogMessageLevel level) { }
        public ILoggerManager CreateLoggerManager() => this;
        public void WriteFatal(object obj) { }
        public void WriteFatal(object obj, Exception exception) { }
        public void WriteError(object obj) { }
        public void WriteError(object obj, Exception exception) { }
        public void WriteWarning(object obj) { }
        public void WriteWarning(object obj, Exception exception) { }
        public void WriteInfo(object obj) { }
        public void WriteInfo(object obj, Exception exception) { }
        public void WriteDebug(object obj) { }
        public void WriteDebug(object obj, Exception exception) { }
        public void WriteFatal(string message, string assemblyName, string className, string methodName) { }
        public void WriteError(string message, string assemblyName, string className, string methodName) { }
        public void WriteWarning(string message, string assemblyName, string className, string methodName) { }
        public void WriteInfo(string message, string assemblyName, string className, string methodName) { }
        public void WriteDebug(string message, string assemblyName, string className, string methodName) { }
    }
}
