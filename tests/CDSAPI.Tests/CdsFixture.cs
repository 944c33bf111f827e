using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using CDSAPI;
using CdsServer;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace CDSAPI.Tests
{
    /// <summary>The user's credentials as the host gives them to the engine; a test may change them.</summary>
    public class HostCredentials : CDSCredentialsReader
    {
        public static string User = CdsFixture.User, Password = CdsFixture.Password;
        public override NetworkCredential GetAppCridentials() { return new NetworkCredential(User, Password); }
    }

    /// <summary>A drawing's device as the host hands it to the engine: its attributes, category, ports and part number.</summary>
    public class HostDevice : CDSDevice
    {
        readonly Dictionary<string, string> attributes;
        readonly string partNumber;
        public HostDevice(string id, string ip, string partNumber, string sysName, string sysDescr) : base(id, ip)
        {
            this.partNumber = partNumber;
            attributes = new Dictionary<string, string> { ["SysName"] = sysName, ["sysDescr"] = sysDescr, ["Serial Number"] = "FOC" + id.GetHashCode().ToString("X8") };
        }
        public override string GetAttrVal(string attrName) { string v; return attributes.TryGetValue(attrName, out v) ? v : ""; }
        public override string GetCategory() { return "Switch"; }
        public override int GetPorts(bool recursive) { return 24; }
        public override string GetPartNumber() { return partNumber; }
    }

    /// <summary>
    /// The CDS stand-in on 127.0.0.1:47340 (the port of the shipped settings), a temporary application-data folder,
    /// the test folder as working folder (where the CDS config and the agent modules are), and the engine started
    /// with the host's credentials.
    /// </summary>
    [CollectionDefinition("CDS")]
    public class CdsCollection : ICollectionFixture<CdsFixture> { }

    public class CdsFixture : IDisposable
    {
        public const string User = "partner", Password = "s3cret";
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
            Assert.True(CDSEngine.InitCDSEngine(new HostCredentials()));
            Engine = CDSEngine.CurrentEngine;
            Engine.InitResultMaps();
            Engine.InitTelnetAttributes(new List<string> { "CLI show version" });
        }

        public static List<CDSDevice> ThreeDevices(string prefix)
        {
            return new List<CDSDevice>
            {
                new HostDevice(prefix + "-sw1", "10.0.0.1", "WS-C3750G-24TS-S", "access-1", "Cisco IOS Software, C3750 Software (C3750-IPSERVICESK9-M), Version 12.2(55)SE5, RELEASE SOFTWARE (fc1)"),
                new HostDevice(prefix + "-rt1", "10.0.0.2", "CISCO2811", "edge-1", "Cisco IOS Software, 2800 Software (C2800NM-ADVIPSERVICESK9-M), Version 15.1(4)M4, RELEASE SOFTWARE (fc1)"),
                new HostDevice(prefix + "-sw2", "10.0.0.3", "WS-C3850-24T-S", "core-1", "Cisco IOS-XE Software, Catalyst L3 Switch Software (CAT3K_CAA-UNIVERSALK9-M), Version 16.3.7, RELEASE SOFTWARE (fc1)"),
            };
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
