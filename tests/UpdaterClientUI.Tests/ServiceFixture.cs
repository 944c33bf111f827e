/*
 * Hosts the updater service for the view-model tests and tears it down again. The constructor
 * starts a local DDS server and saves the updater config with its update addresses pointing at
 * that server. It then writes a copy of the service config with the root folder moved into a temp
 * folder and starts the service proxy in a new AppDomain that uses that copy. Tests reach the
 * service through the UI contract wrapper, register an application over a net.tcp channel, and
 * poll with WaitFor while the service works in the background. Dispose unsubscribes the UI first,
 * then stops the service and the server and deletes the temp root.
 */
using System;
using System.IO;
using System.Linq;
using System.ServiceModel;
using System.Threading;
using System.Xml.Linq;
using Contract;
using UpdaterClientUI.Infra;
using UpdaterServiceSetting;
using UpdaterUtils;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace UpdaterClientUI.Tests
{
    /// <summary>
    /// The updater service hosted as 137 hosts it: WinService's UpdaterServiceProxy in an AppDomain of its own whose
    /// config is 137's WinService.exe.config (its endpoints on 127.0.0.1) with the updater root folder in a temp
    /// folder; its DDS addresses pointed at the DDS stand-in serving version 2.0.0.0. This assembly's config is the
    /// tray UI's own app.config, so the view models reach the service at the address the tray UI names.
    /// </summary>
    public class ServiceFixture : IDisposable
    {
        /// <summary>
        /// The DDS server listens on this fixed port, and the update addresses below are built from
        /// it.
        /// </summary>
        public const int DdsPort = 47315;
        /// <summary>
        /// A new id for each fixture, so the tests find the registered application by this id in
        /// the service's list.
        /// </summary>
        public readonly Guid AppId = Guid.NewGuid();
        public readonly string Root = Path.Combine(Path.GetTempPath(), "UpdaterClientUITests-" + Guid.NewGuid().ToString("N"));
        readonly DdsServer.DdsServer _dds;
        readonly AppDomain _domain;
        readonly WinService.UpdaterServiceProxy _proxy;
        readonly string _updaterAddress;

        public ServiceFixture()
        {
            string baseDir = AppDomain.CurrentDomain.BaseDirectory;
            // Removes any PersistServiceData.xml left in the base folder before the service is
            // started.
            File.Delete(Path.Combine(baseDir, "PersistServiceData.xml"));
            // The server is given the base folder's release folder and the version 2.0.0.0.
            _dds = new DdsServer.DdsServer(DdsPort, Path.Combine(baseDir, "release"), "2.0.0.0");
            _dds.Start();
            string dds = "http://127.0.0.1:" + DdsPort;
            Config.SetVal("Updater", "DDS_GetUpdateUrl", dds + "/distributor/api/v1/get-dx-updates");
            Config.SetVal("Updater", "DDS_GetAvailbaleCrsUrl", dds + "/distributor/api/v1/get-plugin-packages");
            Config.SetVal("Updater", "ValidateRegistrationURL", dds + "/services/updateV4/updateserver.aspx");
            // The three addresses are set and saved to UpdaterConfig.xml in the base folder before
            // the service is started below.
            Config.Save(Path.Combine(baseDir, "UpdaterConfig.xml"));

            var config = XDocument.Load(Path.Combine(baseDir, "WinService.exe.config"));
            // Single throws unless exactly one add element has this key, so a config without it
            // fails the fixture at once.
            config.Descendants("add").Single(a => (string)a.Attribute("key") == "UpdaterRootFolder").SetAttributeValue("value", Path.Combine(Root, "updater"));
            // The endpoint address for the updater contract is kept for RegisterApplication, which
            // opens its own channel to it.
            _updaterAddress = (string)config.Descendants("endpoint").Single(e => (string)e.Attribute("contract") == "Contract.IUpdaterService").Attribute("address");
            Directory.CreateDirectory(Root);
            string configFile = Path.Combine(Root, "WinService.exe.config");
            config.Save(configFile);
            // The new domain uses the test output folder as its base, so it loads the same
            // assemblies, but it reads the rewritten config file.
            _domain = AppDomain.CreateDomain("SolbetiaUpdaterHost", null, new AppDomainSetup { ApplicationBase = baseDir, ConfigurationFile = configFile });
            // The service object is created inside the new domain, and Run starts it there.
            _proxy = (WinService.UpdaterServiceProxy)_domain.CreateInstanceAndUnwrap(
                typeof(WinService.UpdaterServiceProxy).Assembly.FullName, typeof(WinService.UpdaterServiceProxy).FullName);
            _proxy.Run();
        }

        public IUpdaterUIService Ui => ServiceContractWrapper.Instance.UIServiceProxy;

        /// <summary>
        /// What the launcher's /regToService sends: the application at version 1.0.0.0.
        /// </summary>
        public bool RegisterApplication()
        {
            // The channel is made for one call, with no security on the binding, and the factory
            // is disposed right after that call.
            using (var factory = new ChannelFactory<IUpdaterService>(new NetTcpBinding(SecurityMode.None), _updaterAddress))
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

        /// <summary>
        /// Polls up to 100 more times at 200 ms intervals, about 20 seconds in all. It returns the
        /// last value even if done never held, so the caller's assertions report the timeout.
        /// </summary>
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
            // The UI subscription is dropped before the service is stopped.
            ServiceContractWrapper.Instance.Unsubscribe();
            _proxy.Stop(true);
            _dds.Stop();
            // Deleting the root also removes the updater folder that the service was given.
            Directory.Delete(Root, true);
        }
    }
}
