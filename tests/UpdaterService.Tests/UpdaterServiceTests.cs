/*
 * Runs the updater service in a second AppDomain against a local distribution server and exercises
 * it over WCF. ServiceFixture is built once per test class: a seed SQLite database, the server on
 * a fixed port, updater settings pointing at it, a copy of the config file with UpdaterRootFolder
 * added, and the domain that hosts the service proxy; Dispose stops the proxy and the server and
 * deletes the temp root. Tests register clients through the updaterEndpoint channel and poll for
 * results. Two tests call private members of an UpdaterService created without its constructor,
 * setting its fields by reflection. UiCallback collects balloon messages sent over the duplex UI
 * channel.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Data.SQLite;
using System.IO;
using System.Reflection;
using System.Runtime.Serialization;
using System.ServiceModel;
using System.Threading;
using System.Xml.Linq;
using Contract;
using UpdaterServiceSetting;
using UpdaterUtils;
using Xunit;

namespace UpdaterService.Tests
{
    /// <summary>
    /// The DDS stand-in, the updater's settings pointing at it (UpdaterConfig.xml beside the assemblies) and the
    /// service hosted as 137 hosts it: WinService's UpdaterServiceProxy in an AppDomain of its own, whose config file
    /// is this assembly's App.config (the WCF endpoints on 127.0.0.1) with the updater root folder in a temp folder.
    /// </summary>
    public class ServiceFixture : IDisposable
    {
        /// <summary>
        /// Because the port is fixed, a server restarted by StartDds has the same BaseUrl, so the
        /// URLs saved in the settings stay valid.
        /// </summary>
        public const int DdsPort = 47331;
        /// <summary>
        /// Unique for each fixture; every client folder, the seed database and the updater root
        /// live under it, and Dispose deletes it all.
        /// </summary>
        public readonly string Root = Path.Combine(Path.GetTempPath(), "UpdaterServiceTests-" + Guid.NewGuid().ToString("N"));
        /// <summary>
        /// Replaced by StartDds, which a test calls again after stopping the server.
        /// </summary>
        public DdsServer.DdsServer Dds;
        private readonly AppDomain _domain;
        private readonly WinService.UpdaterServiceProxy _proxy;

        public ServiceFixture()
        {
            string bin = AppDomain.CurrentDomain.BaseDirectory;
            Directory.CreateDirectory(Root);
            // The clients' content database, made before the service's AppDomain loads SQLite: under Mono a second
            // AppDomain's SQLite leaves this domain's writes uncommitted.
            using (var connection = new SQLiteConnection("Data Source=" + Path.Combine(Root, "lib.sqlite") + ";Version=3;"))
            using (var command = new SQLiteCommand("CREATE TABLE TBL_DB_PROP (PROPERTY TEXT, PROPERTY_VALUE TEXT)", connection))
            {
                connection.Open();
                command.ExecuteNonQuery();
            }
            // Started before the settings are written, because the URLs are built from its
            // BaseUrl.
            StartDds();
            Utils.SetValToAppConfig("DDS_GetUpdateUrl", Dds.BaseUrl + "distributor/api/v1/get-dx-updates");
            Utils.SetValToAppConfig("ValidateRegistrationURL", Dds.BaseUrl + "services/updateV4/updateserver.aspx");
            // Writes the changed settings to the config file; the fixture fails here if that write
            // fails.
            Assert.True(Utils.SaveConfigFile());
            // Removes any persisted data left beside the assemblies, so the service starts with no
            // clients registered.
            File.Delete(Path.Combine(bin, "PersistServiceData.xml"));

            // Copies this domain's config, with its WCF endpoints, and adds an appSettings entry
            // at the front so that the updater folder lies under Root.
            var config = XDocument.Load(AppDomain.CurrentDomain.SetupInformation.ConfigurationFile);
            config.Root.AddFirst(new XElement("appSettings", new XElement("add",
                new XAttribute("key", "UpdaterRootFolder"), new XAttribute("value", Path.Combine(Root, "updater")))));
            string configFile = Path.Combine(Root, "UpdaterService.config");
            config.Save(configFile);
            // ApplicationBase stays the test bin folder so the new domain loads the same
            // assemblies; only the config file differs.
            _domain = AppDomain.CreateDomain("SolbetiaUpdater_Tests", null,
                new AppDomainSetup { ApplicationBase = bin, ConfigurationFile = configFile });
            // CreateInstanceAndUnwrap returns a proxy to an object living in the other domain, so
            // Run and Stop execute there.
            _proxy = (WinService.UpdaterServiceProxy)_domain.CreateInstanceAndUnwrap(
                typeof(WinService.UpdaterServiceProxy).Assembly.FullName, typeof(WinService.UpdaterServiceProxy).FullName);
            _proxy.Run();
        }

        public void StartDds()
        {
            Dds = new DdsServer.DdsServer(DdsPort, Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "release"), "2.0.0.0");
            Dds.Start();
        }

        public void Dispose()
        {
            // Stop(true) is called before Root is deleted, since the service's updater folder lies
            // under Root.
            _proxy.Stop(true);
            Dds.Stop();
            Directory.Delete(Root, true);
        }
    }

    /// <summary>The tray UI's side of the duplex channel: keeps what the service sends.</summary>
    [CallbackBehavior(ConcurrencyMode = ConcurrencyMode.Multiple, UseSynchronizationContext = false)]
    public class UiCallback : IUIContractCallBack
    {
        /// <summary>
        /// A blocking collection, so a test can wait with a timeout for a message the service sends
        /// on a WCF thread.
        /// </summary>
        public readonly BlockingCollection<string> Balloons = new BlockingCollection<string>();
        /// <summary>
        /// Stores each message as "icon: message"; the title and the timeout are dropped.
        /// </summary>
        public void SendBalloonMessage(string title, string message, BalloonTipIcon icon, int timeout) => Balloons.Add(icon + ": " + message);
        /// <summary>
        /// The remaining callbacks are accepted and ignored, or answer with null, false, Failed or
        /// an empty list.
        /// </summary>
        public void UpdateVersionsInfo(List<ClientVersionInfo> versionInfoCollection) { }
        public void NotifyServiceStatus(Guid id, ServiceStatus status, string statusMsg) { }
        public void NotifyDownloadProgressAndStatus(long downloadedsize, long totalFilesSize) { }
        public void InvokeRunProcess(string processPath, string args) { }
        public void SendPluginCrsList(string pluginName, List<CrInfo> crsList) { }
        public DdsResponse GetUpdateResponseEx(DdsRequest ddsRequest) => null;
        public void DownloadFilesEx(Guid id, Dictionary<string, string> downloadDic, Dictionary<string, string> hashToUrlValidatorDict) { }
        public RegistrationStatus ValidateUserRegistrationData(RegistrationInfo regInfo, string validateServerUrl, ref string errorMessage) => RegistrationStatus.Failed;
        public bool SendTrackingInformationEx(DdsRequest ddsRequest, string name, string data, int version) => false;
        public bool UploadProjectToHubEx(string file, string projectId, string projectName, HubUserInfo hubUserInfo, bool deleteUponCompletion = true) => false;
        public List<ProjectUploadStatus> GetProjectsStatusEx() => new List<ProjectUploadStatus>();
        public void SetHubDalConfigFilePathEx(string newConfigFilePath) { }
        public DdsResponse GetPluginCrsListEx(RegistrationInfo registrationInfo, string pluginName, string designXpertVersion) => null;
    }

    public class UpdaterServiceTests : IClassFixture<ServiceFixture>
    {
        private readonly ServiceFixture _fx;
        /// <summary>
        /// Built from the updaterEndpoint client entry in this assembly's config; since xUnit
        /// creates a new class instance for each test, each test gets a fresh channel.
        /// </summary>
        private readonly IUpdaterService _service = new ChannelFactory<IUpdaterService>("updaterEndpoint").CreateChannel();

        public UpdaterServiceTests(ServiceFixture fx) { _fx = fx; }

        /// <summary>Registers a DesignXpert client at version 1.0.0.0 with its SQLite content database.</summary>
        private Guid Register(string name, ScheduleMode mode)
        {
            // Each client gets its own folder under Root, named by the caller, holding a copy of
            // the seed database.
            string dbFolder = Directory.CreateDirectory(Path.Combine(_fx.Root, name, "db")).FullName;
            File.Copy(Path.Combine(_fx.Root, "lib.sqlite"), Path.Combine(dbFolder, "lib.sqlite"));
            var client = new ClientParams
            {
                Versions = new VersionInfo { SoftwareVersion = "1.0.0.0", DBVersion = "1.0.0.0", FileVersion = "1.0.0.0" },
                RegInfo = new RegistrationInfo("SN-1001", "ann", "pw"),
                DatabaseType = "Sqlite",
                ClientDbPath = dbFolder,
                ComputerId = "PC-1",
                AppType = ApplicationType.DesignXpert,
                RunnerExePath = Path.Combine(_fx.Root, name, "DesignXpert.exe")
            };
            var id = Guid.NewGuid();
            // Registration must succeed; the returned id is how later calls refer to this client.
            Assert.True(_service.RegisterApplication(id, client, new ProxyInfo(ProxyType.Http, ProxyMode.None, null, null, null, 0),
                new ScheduleInfo { Mode = mode }, true, false));
            return id;
        }

        [Fact]
        public void ARegisteredApplicationGetsTheNewVersionDownloadedAndBuilt()
        {
            // In Auto mode the service checks and downloads on its own, so the test only polls for
            // the result.
            Guid id = Register("auto", ScheduleMode.Auto);

            UpdateInfo update = null;
            // Polls every half second, up to 120 times (about a minute), until GetUpdateInfo
            // returns an update.
            for (int i = 0; i < 120 && update == null; i++)
            {
                Thread.Sleep(500);
                update = _service.GetUpdateInfo(id, 1234, true);
            }

            Assert.NotNull(update);
            Assert.Equal(UpdateState.NewUpdate, update.Status);
            Assert.Equal("2.0.0.0", update.Versions.SoftwareVersion);
            Assert.Equal("2.0.0.0", update.Versions.DBVersion);
            // The update sits under Root because the domain's UpdaterRootFolder points inside it.
            Assert.StartsWith(_fx.Root, update.UpdatesPath);
            Assert.True(File.Exists(Path.Combine(update.UpdatesPath, "Software", "ReadMe.txt")));
        }

        [Fact]
        public void AnUnreachableServerIsReportedToTheUserInterface()
        {
            var callback = new UiCallback();
            // Uses the UpdaterUiService duplex endpoint; Subscribe is what lets the service call
            // this callback.
            var ui = new DuplexChannelFactory<IUpdaterUIService>(new InstanceContext(callback), "UpdaterUiService").CreateChannel();
            ui.Subscribe();
            Guid id = Register("manual", ScheduleMode.Manual);
            // Stopping the server after registration makes the next check fail to connect.
            _fx.Dds.Stop();
            try
            {
                string balloon = null;
                // Each round asks for a check and waits up to two seconds for a balloon, for at
                // most 20 rounds.
                for (int i = 0; i < 20 && balloon == null; i++)
                {
                    ui.CheckForUpdates(id, true);
                    callback.Balloons.TryTake(out balloon, TimeSpan.FromSeconds(2));
                }

                Assert.Equal("Info: Failed to connect to Solbetia DDS Server.\nPlease check your internet settings.", balloon);
                // A failed check leaves no update info for the client.
                Assert.Null(_service.GetUpdateInfo(id, 1234, true));
            }
            finally
            {
                ui.Unsubscribe();
                // Restarted on the same port, so later tests in the class still reach the server.
                _fx.StartDds();
            }
        }

        [Fact]
        public void TheServerRefusesTheProductRegistration()
        {
            Guid id = Register("refused", ScheduleMode.Manual);

            // Uses a serial number and user different from those the client was registered with,
            // which the server refuses.
            RegistrationStatus status = _service.RegisterProduct(id, new RegistrationInfo("SN-2002", "bob", "secret"), out string message);

            Assert.Equal(RegistrationStatus.Failed, status);
            Assert.Equal("Serial number SN-2002 is not registered for user bob.", message);
            // A refused registration leaves the client's earlier serial number in place.
            Assert.Equal("SN-1001", _service.GetRegistrationInfo(id).SerialNumber);
        }

        [Fact]
        public void AnOfflineUpdateDuringADownloadLeavesTheBuildStateFree()
        {
            // Created without running a constructor; only the fields set by reflection below are
            // filled in.
            var service = (UpdaterService)FormatterServices.GetUninitializedObject(typeof(UpdaterService));
            // The client is in the middle of a download when the offline update is requested.
            var client = new ClientData { ID = Guid.NewGuid(), CurDownloadState = DownloadState.Downloading };
            var data = new PersistServiceData { ClientDataDictionary = new SerializableSafeDictionary<Guid, ClientData>() };
            data.ClientDataDictionary[client.ID] = client;
            string folder = Directory.CreateDirectory(Path.Combine(_fx.Root, "offline", "@UpdateMe@")).FullName;
            File.WriteAllText(Path.Combine(folder, "DesignXpert-2.0.0.0-Software.zip"), "");
            const BindingFlags Instance = BindingFlags.NonPublic | BindingFlags.Instance;
            typeof(UpdaterService).GetField("_updaterFolder", Instance).SetValue(service, Path.GetDirectoryName(folder));
            typeof(UpdaterService).GetField("_syncObj", Instance).SetValue(service, new object());
            typeof(UpdaterService).GetProperty("ServiceData", Instance).SetValue(service, data);

            // The call returns false, and CurUpdateStatus must still be NotInUse afterwards, not
            // held by a build.
            Assert.False(service.UpdateFromLocalFolder(client.ID));
            Assert.Equal(UpdateStatus.NotInUse, client.CurUpdateStatus);
        }

        [Fact]
        public void ANewDropLocationIsTakenWhileNoApplicationIsRegistered()
        {
            // Created without running a constructor, with only ServiceData set and no clients in
            // its dictionary.
            var service = (UpdaterService)FormatterServices.GetUninitializedObject(typeof(UpdaterService));
            var data = new PersistServiceData { ClientDataDictionary = new SerializableSafeDictionary<Guid, ClientData>(), UpdaterWorkingLocation = Path.Combine(_fx.Root, "drop") };
            const BindingFlags Instance = BindingFlags.NonPublic | BindingFlags.Instance;
            typeof(UpdaterService).GetProperty("ServiceData", Instance).SetValue(service, data);
            // Saves both static root folders so that the finally block can restore them after the
            // call.
            string newLocation = Path.Combine(_fx.Root, "newdrop"), dbsRoot = Updater.DbInfoManager.DbsRootFolder, privateRoot = PrivateContentHelper.PrivateContentRootFolder;
            // Points the private content root under the old drop location.
            PrivateContentHelper.PrivateContentRootFolder = Path.Combine(_fx.Root, "drop", "private");
            try
            {
                // A private method, invoked by reflection; with no client registered, the new
                // location is expected to be accepted.
                typeof(UpdaterService).GetMethod("ChangePreparedUpdatesDropLocation", Instance).Invoke(service, new object[] { newLocation });
            }
            finally
            {
                Updater.DbInfoManager.DbsRootFolder = dbsRoot;
                PrivateContentHelper.PrivateContentRootFolder = privateRoot;
            }

            // The persisted working location now holds the new path.
            Assert.Equal(newLocation, data.UpdaterWorkingLocation);
        }
    }
}
