using System;
using System.IO;
using System.ServiceModel;
using System.Threading;
using Contract;
using UpdaterClientUI.Infra;
using UpdaterServiceSetting;
using UpdaterUtils;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace UpdaterClientUI.Tests
{
    /// <summary>
    /// The updater service (018) hosted here on 127.0.0.1 with a fresh state, its DDS addresses
    /// pointed at the DDS stand-in serving version 2.0.0.0, and the tray UI's channel to it.
    /// </summary>
    public class ServiceFixture : IDisposable
    {
        public const int DdsPort = 47315;
        public readonly Guid AppId = Guid.NewGuid();
        readonly DdsServer.DdsServer _dds;
        readonly ServiceHost _host;

        public ServiceFixture()
        {
            string baseDir = AppDomain.CurrentDomain.BaseDirectory;
            File.Delete(Path.Combine(baseDir, "PersistServiceData.xml"));
            Utils.DeleteDirectory(Utils.GetUpdaterRootFolder()); // the service's root folder (App.config)
            _dds = new DdsServer.DdsServer(DdsPort, Path.Combine(baseDir, "release"), "2.0.0.0");
            _dds.Start();
            string dds = "http://127.0.0.1:" + DdsPort;
            Config.SetVal("Updater", "DDS_GetUpdateUrl", dds + "/distributor/api/v1/get-dx-updates");
            Config.SetVal("Updater", "DDS_GetAvailbaleCrsUrl", dds + "/distributor/api/v1/get-plugin-packages");
            Config.SetVal("Updater", "ValidateRegistrationURL", dds + "/services/updateV4/updateserver.aspx");
            Config.Save(Path.Combine(baseDir, "UpdaterConfig.xml"));
            _host = new ServiceHost(new UpdaterService.UpdaterService()); // one instance behind both endpoints, as 137 hosts it
            _host.Open();
        }

        public IUpdaterUIService Ui => ServiceContractWrapper.Instance.UIServiceProxy;

        /// <summary>
        /// What the launcher's /regToService sends: the application at version 1.0.0.0.
        /// </summary>
        public bool RegisterApplication()
        {
            using (var factory = new ChannelFactory<IUpdaterService>("updaterEndpoint"))
            {
                var clientParams = new ClientParams
                {
                    Versions = new VersionInfo { SoftwareVersion = "1.0.0.0", FileVersion = "1.0.0.0" },
                    RegInfo = new RegistrationInfo("SN-1", "user", "secret"),
                    AppType = ApplicationType.DesignXpert,
                    RunnerExePath = Path.Combine(Path.GetTempPath(), "DesignXpert", "Launcher.exe")
                };
                return factory.CreateChannel().RegisterApplication(AppId, clientParams, null, null, true, true);
            }
        }

        public static T WaitFor<T>(Func<T> get, Func<T, bool> done)
        {
            T value = get();
            for (int i = 0; i < 100 && !done(value); i++)
            {
                Thread.Sleep(200);
                value = get();
            }
            return value;
        }

        public void Dispose()
        {
            ServiceContractWrapper.Instance.Unsubscribe();
            _host.Abort();
            _dds.Stop();
        }
    }
}
