using System;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using System.Data.SQLite;
using BeldeTia;
using BribeTia;
using CCWMediator;
using CiscoServices;
using Host;

namespace NREConfigurationServiceBase.Tests
{
    /// <summary>
    /// The Cisco services stand-in and the host signed in to CCW as its user: a project of the test
    /// folder open, the CCW parameters and the online CORE communicator handed to the engine, as
    /// the host does at sign-in; the host's library database beside it.
    /// </summary>
    public sealed class CcwSession : IDisposable
    {
        public readonly StandInServer Cisco = StandInServer.Start();
        public readonly HostProject Project;
        readonly string folder = Path.Combine(Path.GetTempPath(), "ccw-" + Guid.NewGuid().ToString("N"));

        /// <param name="settings">more CCWURLs.xml settings, each "Name=value"</param>
        public CcwSession(string projectFile, params string[] settings)
        {
            StandInServer.TrustCertificate();
            string dir = Path.GetDirectoryName(typeof(CcwSession).Assembly.Location);
            MakeLibrary(dir);
            Project = HostProject.Load(Path.Combine(dir, projectFile), DeviceLibrary.LoadDefault());
            NativeHost.Open(Project);
            var param = new ConfigSetRequestParam
            {
                UserName = "jdoe",
                Password = "secret",
                CountryCode = "US",
                ccw_ws_endpointAddress = new CCWEngineOAGI.CCW_WS_EndpointAddress(WriteCcwUrls(settings)),
                PriceListInfo = new PriceListInfo { PLID = 1109, ShortDescription = "GLUS", Currency = "USD" },
            };
            var core = COREInvoker.GetOnlineUserCommunicator(param);
            COREInvoker.RegisterCommunicatorCreator(() => core);
            ParamsExplorer.SetCCWParamsToEngine(param, core);
        }

        /// <summary>The host's library database (Library.sqlite beside the host) from Library.sql.</summary>
        static void MakeLibrary(string dir)
        {
            string path = Path.Combine(dir, "Library.sqlite");
            if (File.Exists(path))
                return;
            using (var c = new SQLiteConnection("Data Source=" + path))
            using (var cmd = new SQLiteCommand(File.ReadAllText(Path.Combine(dir, "Library.sql")), c))
            {
                c.Open();
                cmd.ExecuteNonQuery();
            }
        }

        string WriteCcwUrls(string[] settings)
        {
            string path = Cisco.WriteCcwUrls(folder);
            XDocument urls = XDocument.Load(path);
            // As the host is set up: validation through CCW's external validation service.
            foreach (string setting in new[] { "ForceUSEExternalVCSEx1=1" }.Concat(settings))
                urls.Root.Add(new XElement(setting.Split('=')[0], new XAttribute("value", setting.Split('=')[1])));
            urls.Save(path);
            return path;
        }

        public int Index(string device)
        {
            return Project.FindDevice(device).Index;
        }

        public void Dispose()
        {
            COREInvoker.RegisterCommunicatorCreator(null);
            Cisco.Dispose();
            Directory.Delete(folder, true);
        }
    }
}
