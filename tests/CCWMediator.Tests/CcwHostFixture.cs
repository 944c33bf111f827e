using System;
using System.IO;
using BeldeTia;
using CiscoServices;
using Host;
using NreAPI;
using Xunit;

namespace CCWMediator.Tests
{
    /// <summary>
    /// The Cisco services stand-in, started once, and the host's side of a CCW session: the CCW
    /// parameters of the registered user and the online CORE communicator registered with the
    /// mediator, as the host sets them at sign-in.
    /// </summary>
    public class CcwHostFixture : IDisposable
    {
        public StandInServer Cisco { get; }
        public ConfigSetRequestParam Param { get; }
        readonly string folder = Path.Combine(Path.GetTempPath(), "CCWMediator.Tests-" + Guid.NewGuid().ToString("N"));

        public CcwHostFixture()
        {
            Cisco = StandInServer.Start();
            StandInServer.TrustCertificate();
            Param = new ConfigSetRequestParam
            {
                UserName = "jdoe",
                Password = "secret",
                CountryCode = "US",
                ccw_ws_endpointAddress = new CCWEngineOAGI.CCW_WS_EndpointAddress(Cisco.WriteCcwUrls(folder)) { ForceUSEExternalVCS = true },
                PriceListInfo = new PriceListInfo { PLID = 1109, ShortDescription = "GLUS", Currency = "USD" },
            };
            var core = COREInvoker.GetOnlineUserCommunicator(Param);
            COREInvoker.RegisterCommunicatorCreator(() => core);
        }

        /// <summary>Opens a project of the test folder as the host opens it.</summary>
        public HostProject Open(string file)
        {
            HostProject project = HostProject.Load(Path.Combine(Path.GetDirectoryName(typeof(CcwHostFixture).Assembly.Location), file), DeviceLibrary.LoadDefault());
            NativeHost.Open(project);
            return project;
        }

        public static Device DeviceNamed(HostProject project, string name)
        {
            return Device.GetDevice(project.FindDevice(name).Index);
        }

        public void Dispose()
        {
            COREInvoker.RegisterCommunicatorCreator(null);
            Cisco.Stop();
            try { Directory.Delete(folder, true); } catch (IOException) { }
        }
    }

    [CollectionDefinition("CCW")]
    public class CcwCollection : ICollectionFixture<CcwHostFixture> { }
}
