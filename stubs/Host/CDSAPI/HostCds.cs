// Stands in for the host's side of the CDS engine (148): the native host starts the engine with its
// credentials reader (CDSEngine.InitCDSEngine, as it does before it opens the CDS window, 149's MainForm)
// and hands it its devices to upload as a transaction. The credentials are the project's
// <CDS User=".." Password=".." Registration=".."/> (the host keeps the user's CDS sign-in in its settings),
// the proxy the engine's default (ProxySetting); the devices are the project's placed devices with their
// attributes (IP Address, SysName, sysDescr, Serial Number, Category), ports and catalog number. The
// endpoints are db\cds\CDSUrls.xml beside CDSAPI.dll and the CDS config in the working folder.
// Compiled into 148; the host program calls it by name (and starts the engine before its `object` verb
// makes a window of a part over the engine, CdsEngineStart):
//   Host <project.xml> call CDSAPI.dll Host.HostCds Upload
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Xml.Linq;
using CDSAPI;

namespace Host
{
    /// <summary>The host's credentials for the CDS services: the open project's &lt;CDS User Password&gt;.</summary>
    public class HostCdsCredentials : CDSCredentialsReader
    {
        public override NetworkCredential GetAppCridentials()
        {
            XElement cds = HostCds.Registration();
            return cds == null ? null : new NetworkCredential((string)cds.Attribute("User"), (string)cds.Attribute("Password"));
        }
    }

    /// <summary>A device of the host's project as the engine collects it.</summary>
    public class HostCdsDevice : CDSDevice
    {
        readonly HostDevice device;

        public HostCdsDevice(HostDevice device) : base(device.Name, Attribute(device, "IP Address"))
        {
            this.device = device;
        }

        static string Attribute(HostDevice device, string name)
        {
            HostAttribute a = device.FindAttribute(name);
            return a == null ? "" : a.Value ?? "";
        }

        public override string GetAttrVal(string attrName) { return Attribute(device, attrName); }
        public override string GetCategory() { return Attribute(device, "Category"); }
        public override int GetPorts(bool recursive) { return device.Ports.Count + (recursive ? device.GetSons(true).Sum(d => d.Ports.Count) : 0); }
        public override string GetPartNumber() { return device.Entry == null ? "" : device.Entry.CatalogNumber; }
    }

    public static class HostCds
    {
        /// <summary>The open project's CDS registration, or null.</summary>
        internal static XElement Registration()
        {
            HostProject project = NativeHost.Project;
            return project == null || !File.Exists(project.FilePath) ? null : XDocument.Load(project.FilePath).Root.Element("CDS");
        }

        /// <summary>Starts the engine with the host's credentials, as the host does at its start.</summary>
        public static bool Start()
        {
            if (!CDSEngine.InitCDSEngine(new HostCdsCredentials()))
                return false;
            CDSEngine.CurrentEngine.InitResultMaps();
            CDSEngine.CurrentEngine.InitTelnetAttributes(new List<string>());
            return true;
        }

        /// <summary>
        /// Uploads the project's placed devices as a transaction, polls until it is complete, then prints what
        /// came back for each device (hardware and software end of life, PSIRTs, field notices); the transaction's id.
        /// </summary>
        public static string Upload()
        {
            XElement cds = Registration();
            if (cds == null)
            {
                Console.WriteLine("No CDS registration: sign in to CDS first.");
                return null;
            }
            if (!Start())
                return null;
            CDSEngine engine = CDSEngine.CurrentEngine;
            HostProject project = NativeHost.Project;
            List<CDSDevice> devices = project.Drawings.SelectMany(dr => dr.Root.Sons).Select(d => (CDSDevice)new HostCdsDevice(d)).ToList();
            var t = new CDSTransaction(project.Name, project.FilePath) { RegId = (string)cds.Attribute("Registration"), ServiceType = "Network Assessment", NumOfDevices = devices.Count };
            if (!engine.CreateTransaction(t))
            {
                Console.WriteLine("CreateTransaction failed: " + engine.ErrorMessage);
                return null;
            }
            int uploads = 0;
            engine.CreareXMLForDeviceList(t.TransactionId, devices, ref uploads);
            Console.WriteLine("Transaction " + t.TransactionId + ": " + uploads + " devices, upload " + engine.UploadTransaction(t.TransactionId)
                + ", complete " + engine.UploadComplete(t.TransactionId));
            // The request manager's polling, until the service has profiled the devices.
            for (int i = 0; i < 60 && engine.GetTransactionStatus(t.TransactionId) != "COMPLETE" && engine.GetTransactionStatus(t.TransactionId) != "ERROR"; i++)
            {
                System.Threading.Thread.Sleep(500);
                engine.SendRequests();
            }
            Console.WriteLine("Status " + engine.GetTransactionStatus(t.TransactionId));
            string[] ids = devices.Select(d => d.PartyId).ToArray();
            if (!engine.StoreTransactionResponce(t, ids) || !engine.LoadTransactionResponse(t, ids, devices.ToDictionary(d => d.PartyId)))
            {
                Console.WriteLine("No results: " + engine.ErrorMessage);
                return t.TransactionId;
            }
            var hw = new List<CDSDevice>();
            engine.GetSerializedHwEoxBulletins(hw);
            foreach (CDSDevice d in devices)
            {
                CDSDevice sw = d.SoftwareInstalled.Values.FirstOrDefault();
                CDSDevice eox = hw.FirstOrDefault(h => h.PartyId == d.PartyId);
                Console.WriteLine("  " + d.PartyId + " (" + d.CatalogNum + "): hardware EoX " + (eox == null ? "none" : "yes")
                    + ", migration " + d.GetLocalAttrVal("Misc", "Migration PID") + ", PSIRTs " + d.GetLocalAttrVal("PSIRT", "PSIRTs")
                    + ", field notices " + d.GetLocalAttrVal("FN", "Field Notices") + ", software "
                    + (sw == null ? "" : sw.CatalogNum + " " + sw.GetLocalAttrVal("SwEox", "Bulletin Number") + " end of support " + sw.GetLocalAttrVal("SwEox", "End of Support")));
            }
            return t.TransactionId;
        }
    }
}
