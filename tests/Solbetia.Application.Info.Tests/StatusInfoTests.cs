/*
 * Builds a SQLite services package from Services.sql in a temp XDG_CONFIG_HOME and opens the host
 * project from Office.xml. Each test then calls StatusInfoImpl.Init and reads results through the
 * registered provider and IStatusInfo.Instance. The first test checks provider lookups and that a
 * fresh package is present and not expired. The second test backdates the file and expects it to
 * be expired.
 */
using System;
using System.Data;
using System.Data.SQLite;
using System.IO;
using System.Linq;
using Host;
using Solbetia.Application.Contract;
using Solbetia.Foundation.Configurator.EnvelopProviders;
using Xunit;

namespace Solbetia.Application.Info.Tests
{
    /// <summary>
    /// The application's info on the Cisco services package kept in the user's application data
    /// (Mono takes that folder from XDG_CONFIG_HOME): the host registers the package's data provider
    /// for the configurator at start, and the configurator reads the package's status.
    /// </summary>
    public class StatusInfoTests : IDisposable
    {
        readonly string folder = Path.Combine(Path.GetTempPath(), "AppInfo.Tests-" + Guid.NewGuid().ToString("N"));
        readonly string package;

        public StatusInfoTests()
        {
            // This changes the whole test process, and it is set before the package is written and
            // before Init resolves the folder.
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", folder);
            string dir = Path.Combine(folder, "Solbetia", "DesignXpert", "CCWDownloadedData");
            Directory.CreateDirectory(dir);
            package = Path.Combine(dir, "services.db");
            // The connection is disposed once the script has run, so the file is not held open
            // while the tests read it.
            using (var c = new SQLiteConnection("Data Source=" + package + ";Version=3"))
            {
                c.Open();
                using (var cmd = c.CreateCommand())
                {
                    // The whole script runs as one command, read from the test output folder.
                    cmd.CommandText = File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Services.sql"));
                    cmd.ExecuteNonQuery();
                }
            }
            string office = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Office.xml");
            NativeHost.Open(HostProject.Load(office, DeviceLibrary.LoadDefault()));
        }

        public void Dispose()
        {
            // Pooled connections can keep the database file open; clearing them lets the recursive
            // delete remove it.
            SQLiteConnection.ClearAllPools();
            Directory.Delete(folder, true);
        }

        [Fact]
        public void AtStartTheServicesPackageServesTheConfiguratorAndItsStatusIsReported()
        {
            Assert.True(StatusInfoImpl.Init());

            // The provider is found under this engine-variable name only after Init has registered
            // it; the cast fails if something else is stored there.
            var provider = (IExternalServiceDataProvider)NreAPI.Device.EngineVariable[".CiscoExternalServiceDataProvider"];
            Assert.Equal(new[] { "SNT", "SNTP" }, provider.GetServiceLevels("C9300-24T").AsEnumerable().Select(r => r.Field<string>("SERVICETYPE")).OrderBy(s => s));
            Assert.Equal("SNTC-8X5XNBD Cisco ISR 4331", provider.GetDescription("con-snt-isr4331k"));
            DownloadInfo info = IStatusInfo.Instance.GetServiceFileInfo();
            Assert.True(info.IsFileExist);
            Assert.False(info.IsExpired);
        }

        [Fact]
        public void APackageDownloadedMoreThanThirtyDaysAgoIsExpired()
        {
            StatusInfoImpl.Init();
            // Moving the last write time back 31 days puts the package past the thirty days named
            // in the test.
            File.SetLastWriteTime(package, DateTime.Now.AddDays(-31));

            DownloadInfo info = IStatusInfo.Instance.GetServiceFileInfo();

            Assert.True(info.IsExpired);
            // Only the dates are compared, so the time that passes between the two DateTime.Now
            // calls does not matter.
            Assert.Equal(DateTime.Now.AddDays(-31).Date, info.LastDownladedTime.Value.Date);
        }
    }
}
