using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using CDSAPI;
using CdsServer;
using Host;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace CDSAPI.Tests
{
    /// <summary>
    /// The CDS stand-in on 127.0.0.1:47340 (the port of the shipped settings), a temporary application-data folder,
    /// the test folder as working folder (where the CDS config and the agent modules are), the host's project
    /// open (Campus.xml: its &lt;CDS&gt; sign-in), and the engine started as the host starts it.
    /// </summary>
    [CollectionDefinition("CDS")]
    public class CdsCollection : ICollectionFixture<CdsFixture> { }

    public class CdsFixture : IDisposable
    {
        public const string User = "partner", Password = "s3cret";
        public static readonly string Project = Path.Combine(Path.GetDirectoryName(typeof(CdsFixture).Assembly.Location), "Campus.xml");
        public readonly CdsStandIn Cds;
        public readonly CDSEngine Engine;
        readonly string appData = Path.Combine(Path.GetTempPath(), "cds-" + Guid.NewGuid().ToString("N"));

        public CdsFixture()
        {
            Directory.CreateDirectory(appData);
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", appData);
            Environment.CurrentDirectory = Path.GetDirectoryName(typeof(CdsFixture).Assembly.Location);
            Cds = CdsStandIn.Start(CdsStandIn.DefaultPort, User, Password);
            Cds.Services.Inventory.ProcessingTime = TimeSpan.FromMilliseconds(300);
            HttpsHost.TrustCertificate();
            Open(Project);
            Assert.True(HostCds.Start());
            Engine = CDSEngine.CurrentEngine;
        }

        /// <summary>Opens a project in the host, as the user does.</summary>
        public static void Open(string project)
        {
            NativeHost.Open(HostProject.Load(project, DeviceLibrary.LoadDefault()));
        }

        public static List<CDSDevice> ThreeDevices(string prefix)
        {
            return new List<CDSDevice>
            {
                Device(prefix + "-sw1", "10.0.0.1", "WS-C3750G-24TS-S", "access-1", "Cisco IOS Software, C3750 Software (C3750-IPSERVICESK9-M), Version 12.2(55)SE5, RELEASE SOFTWARE (fc1)"),
                Device(prefix + "-rt1", "10.0.0.2", "CISCO2811", "edge-1", "Cisco IOS Software, 2800 Software (C2800NM-ADVIPSERVICESK9-M), Version 15.1(4)M4, RELEASE SOFTWARE (fc1)"),
                Device(prefix + "-sw2", "10.0.0.3", "WS-C3850-24T-S", "core-1", "Cisco IOS-XE Software, Catalyst L3 Switch Software (CAT3K_CAA-UNIVERSALK9-M), Version 16.3.7, RELEASE SOFTWARE (fc1)"),
            };
        }

        /// <summary>A discovered device of the host (its attributes, category, 24 ports and part number) as the host hands it to the engine.</summary>
        static CDSDevice Device(string name, string ip, string partNumber, string sysName, string sysDescr)
        {
            var ports = new List<string>();
            for (int i = 1; i <= 24; i++) ports.Add("Gi1/0/" + i);
            var device = new HostDevice(null, new LibraryEntry { CatalogNumber = partNumber, Ports = ports }) { Name = name };
            device.AddAttribute("IP Address", ip);
            device.AddAttribute("SysName", sysName);
            device.AddAttribute("sysDescr", sysDescr);
            device.AddAttribute("Serial Number", "FOC" + name.GetHashCode().ToString("X8"));
            device.AddAttribute("Category", "Switch");
            return new HostCdsDevice(device);
        }

        /// <summary>Creates a transaction, uploads the devices and completes the upload, as the host's collection does.</summary>
        public CDSTransaction Upload(string name, List<CDSDevice> devices, bool ipv6)
        {
            var t = new CDSTransaction(name, Path.Combine("Projects", name + ".ndx")) { RegId = "REG-1", ServiceType = "Network Assessment", NumOfDevices = devices.Count, EnableIpv6 = ipv6 };
            Assert.True(Engine.CreateTransaction(t), Engine.ErrorMessage);
            int uploads = 0;
            Assert.True(Engine.CreareXMLForDeviceList(t.TransactionId, devices, ref uploads));
            Assert.Equal(devices.Count, uploads);
            Assert.True(Engine.UploadTransaction(t.TransactionId), Engine.ErrorMessage);
            Assert.True(Engine.UploadComplete(t.TransactionId), Engine.ErrorMessage);
            return t;
        }

        /// <summary>Polls as the request manager's timer does until the status column holds the wanted status.</summary>
        public string PollUntil(string transactionId, string column, string wanted)
        {
            string status = null;
            for (int i = 0; i < 50 && status != wanted; i++)
            {
                System.Threading.Thread.Sleep(200);
                Engine.SendRequests();
                foreach (System.Data.DataRow row in Engine.DBManager.TransactionData.Rows)
                    if (row["TID"].ToString() == transactionId) status = row[column].ToString();
            }
            return status;
        }

        public void Dispose()
        {
            Cds.Dispose();
            try { Directory.Delete(appData, true); } catch (IOException) { }
        }
    }
}
