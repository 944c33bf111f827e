using System;
using System.IO;
using System.Linq;
using Contract;
using DDS;
using UpdaterServiceSetting;
using UpdaterUtils;
using Xunit;

namespace DDS.Tests
{
    /// <summary>Starts the DDS stand-in on the port App.config names, with the release shipped beside it.</summary>
    public class DdsServerFixture : IDisposable
    {
        /// <summary>
        /// A fixed port, so two runs of these tests at the same time would collide.
        /// </summary>
        public const int Port = 47311;
        public readonly DdsServer.DdsServer Server;

        public DdsServerFixture()
        {
            Server = new DdsServer.DdsServer(Port, Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "release"), "2.0.0.0");
            Server.Start();
            // The settings the updater reads for its DDS addresses.
            Utils.SetValToAppConfig("DDS_GetUpdateUrl", Server.BaseUrl + "distributor/api/v1/get-dx-updates");
            Utils.SetValToAppConfig("DDS_GetAvailbaleCrsUrl", Server.BaseUrl + "distributor/api/v1/get-plugin-packages");
            Utils.SetValToAppConfig("ValidateRegistrationURL", Server.BaseUrl + "services/updateV4/updateserver.aspx");
        }

        /// <summary>
        /// Runs once, after every test in the class.
        /// </summary>
        public void Dispose() => Server.Stop();
    }

    public class DdsTests : IClassFixture<DdsServerFixture>
    {
        /// <summary>
        /// Kept so tests can read what the server recorded.
        /// </summary>
        private readonly DdsServerFixture _fixture;

        public DdsTests(DdsServerFixture fixture)
        {
            _fixture = fixture;
        }

        private static DdsRequest Request(string password, string software, string db)
        {
            var versions = new VersionInfo { SoftwareVersion = software, DBVersion = db, FileVersion = "2.0.0.0" };
            versions.AddPluginInfo("NetPlanner", "NetPlanner", "1.0.0.0");
            var clientParams = new ClientParams
            {
                RegInfo = new RegistrationInfo("SN-1001", "ann", password),
                Versions = versions,
                DatabaseType = "Sqlite",
                AppType = ApplicationType.DesignXpert,
                ComputerId = "PC-1"
            };
            return new DdsRequest(clientParams, new VersionInfo(versions), "1.0.0.0", "Production");
        }

        /// <summary>
        /// A new client per call; each URL is read from the Updater section with an empty default.
        /// </summary>
        private static IDds Dds() => new DdsServiceImpl(null)
        {
            DxUpdatesUrl = Utils.GetValFromAppConfig("DDS_GetUpdateUrl", "", "Updater"),
            AvailableCrsUrl = Utils.GetValFromAppConfig("DDS_GetAvailbaleCrsUrl", "", "Updater")
        };

        [Fact]
        public void UpdateCheckListsEveryPackageNewerThanTheClient()
        {
            // A client at software 1.5 and database 1.0, against server 2.0, expects one delta
            // software package and a database package to 2.0.0.0.
            DdsResponse response = Dds().GetUpdateResponse(Request("pw", "1.5.0.0", "1.0.0.0"));

            Assert.Equal(DdsResponse.ErrorCode.None, response.ServerErrorCode);
            Assert.Equal(UpdateType.Delta, response.SoftwarePackages.Single().PackageType);
            Assert.Equal("2.0.0.0", response.DbPackages.Single().ToVersion);
            Assert.Single(response.UpdaterPackages);
            Assert.Empty(response.FilesPackages); // the client already has content files 2.0.0.0
            Assert.Equal("NetPlanner", response.PluginPackages.Single().Name);
            Assert.Equal(new[] { "NetPlanner" }, response.PluginsThatHaveAvailableCrs);
            Assert.Equal(0, response.LicenseRemainingDays);
            UrlData url = response.SoftwarePackages[0].UrlDataList.Single();
            Assert.EndsWith("-2.0.0.0-P1-SW.zip", url.Url);
            // The hash must be 64 characters long.
            Assert.Equal(64, url.Hash.Length);
        }

        [Fact]
        public void AMissingPasswordComesBackAsTheServersValidationError()
        {
            // An empty password must bring back the server's PasswordIsEmpty code, not a client
            // exception.
            DdsResponse response = Dds().GetUpdateResponse(Request("", "1.5.0.0", "1.0.0.0"));

            Assert.Equal(DdsResponse.ErrorCode.PasswordIsEmpty, response.ServerErrorCode);
            Assert.False(response.HasUpdates());
        }

        [Fact]
        public void PluginChangeRequestsComeWithTheGaPluginPackage()
        {
            DdsResponse response = Dds().GetAvailableCrsForPlugin(new RegistrationInfo("SN-1001", "ann", "pw"), "NetPlanner", "2.0.0.0");

            Assert.Equal("NetPlanner", response.PluginPackages.Single().Name);
            CrUpdatePackage cr = response.CrPackages.Single();
            Assert.Equal("CR100", cr.Name);
            Assert.Equal("NetPlanner", cr.PluginName);
        }

        [Fact]
        public void TheRegistrationCheckIsRefusedWithTheServersMessage()
        {
            string message = null;
            string url = Utils.GetValFromAppConfig("ValidateRegistrationURL", "", "Updater");

            // The server's refusal text comes back through message.
            RegistrationStatus status = Dds().ValidateUserRegistrationData(new RegistrationInfo("SN-1001", "ann", "pw"), url, ref message);

            Assert.Equal(RegistrationStatus.Failed, status);
            Assert.Equal("Serial number SN-1001 is not registered for user ann.", message);
        }

        [Fact]
        public void AnUnreachableRegistrationServerIsAConnectionFailure()
        {
            string message = null;

            // Nothing listens on port 9 on the loopback address, and the refused connection is
            // reported as Timeout, not Failed.
            RegistrationStatus status = Dds().ValidateUserRegistrationData(new RegistrationInfo("SN-1001", "ann", "pw"), "http://127.0.0.1:9/none", ref message);

            Assert.Equal(RegistrationStatus.Timeout, status);
        }

        [Fact]
        public void TrackingInformationGoesThroughTheOldService()
        {
            bool sent = Dds().SendTrackingInformation(Request("pw", "2.0.0.0", "2.0.0.0"), "ProjectOpened", "devices=12", 2);

            Assert.True(sent);
            // Each tracking row holds serial number, event, data and count, all as strings.
            Assert.Contains(_fixture.Server.Tracking, t => t.SequenceEqual(new[] { "SN-1001", "ProjectOpened", "devices=12", "2" }));
        }
    }
}
