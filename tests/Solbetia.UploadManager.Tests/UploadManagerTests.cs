/*
 * Uploads project files through the upload manager to a local hub server and checks success,
 * authorization failure and refusal for a project owned by someone else. HubFixture, shared by
 * every test in the class, starts the hub on a fixed port with two accounts, writes a
 * HubDAL.config pointing at it into a temp folder, and removes both when the class is done. Upload
 * writes one file per id, queues them on a new manager and collects completion events until one
 * per project has arrived or 30 seconds pass without one, then shuts the queue down. The hub keeps
 * its projects across tests, so ownership set by one upload is visible to later ones.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Contract;
using JalreTix;
using JalreTix.interfaces;
using Xunit;

namespace Solbetia.UploadManager.Tests
{
    /// <summary>The Hub stand-in on 127.0.0.1 and a HubDAL.config beside a project folder that points at it.</summary>
    public class HubFixture : IDisposable
    {
        /// <summary>
        /// A fixed port; the hub's BaseUrl, which goes into the config file, is read from the
        /// server.
        /// </summary>
        public const int Port = 47321;
        /// <summary>
        /// Two accounts with their passwords; the tests use one of them with a wrong password to
        /// reach the authorization failure.
        /// </summary>
        public readonly HubServer.HubServer Hub = new HubServer.HubServer(Port, new Dictionary<string, string> { ["ann"] = "pw-ann", ["bob"] = "pw-bob" });
        public readonly string Folder = Path.Combine(Path.GetTempPath(), "UploadManagerTests-" + Guid.NewGuid().ToString("N"));
        public readonly string ConfigFile;

        public HubFixture()
        {
            // Installs a silent logger only when none is set, so a logger already installed in the
            // process is kept.
            if (ElterixLogger.Instance.DefaultLogger == null) ElterixLogger.InitManager(new NullLogger());
            Directory.CreateDirectory(Folder);
            ConfigFile = Path.Combine(Folder, "HubDAL.config");
            // HubServerName gets the base URL without its trailing slash, while AuthorizeURL
            // appends the token path to the base URL as it is.
            File.WriteAllText(ConfigFile, "<configuration><appSettings>" +
                "<add key=\"HubServerName\" value=\"" + Hub.BaseUrl.TrimEnd('/') + "\" />" +
                "<add key=\"AuthorizeURL\" value=\"" + Hub.BaseUrl + "oauth/ro\" />" +
                "</appSettings></configuration>");
            Hub.Start();
        }

        public void Dispose()
        {
            Hub.Stop();
            Directory.Delete(Folder, true);
        }
    }

    /// <summary>
    /// One fixture instance is made for the class and passed to each test, so all tests share one
    /// hub and one folder.
    /// </summary>
    public class UploadManagerTests : IClassFixture<HubFixture>
    {
        private readonly HubFixture _fx;
        public UploadManagerTests(HubFixture fx) { _fx = fx; }

        /// <summary>Queues the projects for one user and waits for one completion event per project.</summary>
        private List<Tuple<bool, string>> Upload(HubUserInfo user, params string[] projectIds)
        {
            var events = new BlockingCollection<Tuple<bool, string>>();
            // A new manager for each call; the config file path points it at the fixture's hub.
            var manager = new UploadManager(1, 0, _fx.ConfigFile);
            manager.UploadCompleted += (ok, message) => events.Add(Tuple.Create(ok, message));
            foreach (string id in projectIds)
            {
                string file = Path.Combine(_fx.Folder, id + ".dxp");
                File.WriteAllText(file, "project " + id);
                // UploadProjectAsync returns once the project is queued; its result arrives later
                // through UploadCompleted.
                Assert.True(manager.UploadProjectAsync(file, id, "Project " + id, user));
            }
            var results = new List<Tuple<bool, string>>();
            // TryTake waits up to 30 seconds for each event; a timeout ends the loop early and the
            // caller then sees fewer results than projects.
            while (results.Count < projectIds.Length && events.TryTake(out var e, TimeSpan.FromSeconds(30)))
                results.Add(e);
            // Shut down after the events are in, so this manager's queue is stopped before the
            // next test builds its own.
            manager.ShutDownUploadQueueAndWait();
            return results;
        }

        [Fact]
        public void ProjectsAreUploadedToTheHubAndTheirFilesRemoved()
        {
            var results = Upload(new HubUserInfo("ann", "pw-ann", null), "P-100", "P-101");

            Assert.Equal(2, results.Count);
            Assert.All(results, r => Assert.True(r.Item1, r.Item2));
            // The hub stores the bytes Upload wrote, checked here as the UTF-8 text of the second
            // file.
            Assert.Equal("project P-101", System.Text.Encoding.UTF8.GetString(_fx.Hub.Projects["P-101"].Content));
            Assert.Equal("ann", _fx.Hub.Projects["P-100"].Owner);
            // A successful upload deletes the local project file.
            Assert.False(File.Exists(Path.Combine(_fx.Folder, "P-100.dxp")));
        }

        [Fact]
        public void AWrongPasswordFailsAsAnAuthorizationFailure()
        {
            var result = Upload(new HubUserInfo("ann", "wrong", null), "P-200").Single();

            Assert.False(result.Item1);
            Assert.Equal("Failed to upload project 'Project P-200' to Hub - Authorization Failed.", result.Item2);
            // A failed authorization stores nothing under that id.
            Assert.False(_fx.Hub.Projects.ContainsKey("P-200"));
        }

        [Fact]
        public void AnotherUsersProjectIsRefusedForLackOfPermission()
        {
            // The first account uploads the project and becomes its owner; the second account's
            // upload of the same id must then be refused.
            Assert.True(Upload(new HubUserInfo("ann", "pw-ann", null), "P-300").Single().Item1);

            var result = Upload(new HubUserInfo("bob", "pw-bob", null), "P-300").Single();

            Assert.False(result.Item1);
            Assert.Equal("No permission to upload the project 'Project P-300' to the Hub.", result.Item2);
            // The refused upload leaves the owner unchanged.
            Assert.Equal("ann", _fx.Hub.Projects["P-300"].Owner);
        }
    }

    /// <summary>
    /// Discards every message; it serves as its own factory, manager and default logger, so
    /// InitManager can take it directly.
    /// </summary>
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
