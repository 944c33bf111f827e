/*
 * Checks that the recent-projects list keeps one entry per project when the same project is
 * published again. The configuration home is pointed at the test's folder and the logger is set up
 * before any call. A new system name for each test keeps entries from other runs out of the list.
 */
using System;
using System.Collections.Generic;
using System.IO;
using ConnectorHostTests;
using RenveRix.common;
using Xunit;

namespace ZenneLia.desktop.Tests
{
    /// <summary>The recent-projects list the connectors keep of what was published.</summary>
    public class PersistanceTests : IDisposable
    {
        private readonly string _dir = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "recent-" + Guid.NewGuid().ToString("N"))).FullName;

        public PersistanceTests()
        {
            JalreTix.ElterixLogger.InitManager(new TestLog());
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", Path.Combine(_dir, "appdata"));
        }

        public void Dispose() => Directory.Delete(_dir, true);

        [Fact]
        public void AProjectPublishedAgainIsListedWithItsNewFile()
        {
            string system = "Recent" + Guid.NewGuid().ToString("N");
            Persistance.Instance.AddActiveProject(system, Consts.ConnectorType.ECM, "http://site/lib/Campus-v1.npz", "Campus", @"C:\p\Campus.npz");
            Persistance.Instance.AddActiveProject(system, Consts.ConnectorType.ECM, "http://site/lib/Branch.npz", "Branch", @"C:\p\Branch.npz");
            Persistance.Instance.AddActiveProject(system, Consts.ConnectorType.ECM, "http://site/lib/Campus-v2.npz", "Campus", @"C:\p\Campus.npz");

            var recent = new List<ECMProjectInfo>();
            Persistance.Instance.GetRecentProjects(system, 10, ref recent);

            // Campus is added twice with the same name and local path, so its entry is replaced:
            // the list holds two projects, and Campus has the v2 URL.
            Assert.Equal(2, recent.Count);
            Assert.Equal("http://site/lib/Campus-v2.npz", recent.Find(p => p.ProjectName == "Campus").FileURL);
        }
    }
}
