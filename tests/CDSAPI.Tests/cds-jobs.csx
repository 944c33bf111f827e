// The CDS engine's jobs as the host runs them, against the CDS stand-in (stubs/CdsServer, started first with
// the same user and password). Run from the folder of CDSAPI.dll (its db/cds/CDSUrls.xml and CDS config):
//   cd 149_CDSGUI/bin/Debug/net48 && CDS_USER=partner CDS_PASSWORD=s3cret MONO_IOMAP=all csharp ../../../../tests/CDSAPI.Tests/cds-jobs.csx
// It signs in once with a wrong password (refused), then uploads an inventory of three devices as a
// transaction, polls until it is complete and prints what came back for each device.
LoadAssembly("System.Windows.Forms.dll");
LoadAssembly("CDSAPI.dll");
LoadAssembly("../../../../stubs/CdsServer/bin/Debug/net48/CdsServer.exe");
using System.Linq; using System.Net; using System.Collections.Generic; using CDSAPI;

class HostCredentials : CDSCredentialsReader
{
    public static string Password = Environment.GetEnvironmentVariable("CDS_PASSWORD");
    public override NetworkCredential GetAppCridentials() { return new NetworkCredential(Environment.GetEnvironmentVariable("CDS_USER"), Password); }
}
class HostDevice : CDSDevice
{
    string part; Dictionary<string, string> attrs;
    public HostDevice(string id, string ip, string part, string name, string descr) : base(id, ip) { this.part = part; attrs = new Dictionary<string, string> { { "SysName", name }, { "sysDescr", descr } }; }
    public override string GetAttrVal(string n) { string v; return attrs.TryGetValue(n, out v) ? v : ""; }
    public override string GetPartNumber() { return part; }
    public override string GetCategory() { return "Switch"; }
}

CdsServer.HttpsHost.TrustCertificate();
CDSEngine.InitCDSEngine(new HostCredentials());
var engine = CDSEngine.CurrentEngine;
engine.InitResultMaps();
engine.InitTelnetAttributes(new List<string>());

string right = HostCredentials.Password;
HostCredentials.Password = "wrong-" + right;
var refused = new CDSTransaction("Refused", "Refused.ndx") { RegId = "REG-1", ServiceType = "Network Assessment" };
Console.WriteLine("Wrong password: CreateTransaction " + engine.CreateTransaction(refused) + ", " + engine.ErrorMessage);
HostCredentials.Password = right;

var devices = new List<CDSDevice> {
    new HostDevice("sw-access-1", "10.0.0.1", "WS-C3750G-24TS-S", "access-1", "Cisco IOS Software, C3750 Software (C3750-IPSERVICESK9-M), Version 12.2(55)SE5, RELEASE SOFTWARE (fc1)"),
    new HostDevice("rt-edge-1", "10.0.0.2", "CISCO2811", "edge-1", "Cisco IOS Software, 2800 Software (C2800NM-ADVIPSERVICESK9-M), Version 15.1(4)M4, RELEASE SOFTWARE (fc1)"),
    new HostDevice("sw-core-1", "10.0.0.3", "WS-C3850-24T-S", "core-1", "Cisco IOS-XE Software, Catalyst L3 Switch Software, Version 16.3.7, RELEASE SOFTWARE (fc1)") };
var t = new CDSTransaction("Campus", "Projects/Campus.ndx") { RegId = "REG-1", ServiceType = "Network Assessment", NumOfDevices = 3, EnableIpv6 = false };
Console.WriteLine("CreateTransaction " + engine.CreateTransaction(t) + ": " + t.TransactionId);
int uploads = 0;
Console.WriteLine("Device XML " + engine.CreareXMLForDeviceList(t.TransactionId, devices, ref uploads) + ": " + uploads + " devices");
Console.WriteLine("UploadTransaction " + engine.UploadTransaction(t.TransactionId) + ", UploadComplete " + engine.UploadComplete(t.TransactionId));
for (int i = 0; i < 30 && engine.GetTransactionStatus(t.TransactionId) != "COMPLETE"; i++) { System.Threading.Thread.Sleep(500); engine.SendRequests(); }
Console.WriteLine("Status " + engine.GetTransactionStatus(t.TransactionId));
string[] ids = devices.Select(d => d.PartyId).ToArray();
Console.WriteLine("Store " + engine.StoreTransactionResponce(t, ids) + " " + engine.ErrorMessage + ", load " + engine.LoadTransactionResponse(t, ids, devices.ToDictionary(d => d.PartyId)));
var hw = new List<CDSDevice>(); engine.GetSerializedHwEoxBulletins(hw);
foreach (var d in devices)
{
    var sw = d.SoftwareInstalled.Values.FirstOrDefault();
    Console.WriteLine(d.PartyId + " (" + d.CatalogNum + "): hardware EoX " + (hw.Any(h => h.PartyId == d.PartyId) ? "yes" : "none")
        + ", migration " + d.GetLocalAttrVal("Misc", "Migration PID") + ", PSIRTs " + d.GetLocalAttrVal("PSIRT", "PSIRTs")
        + ", field notices " + d.GetLocalAttrVal("FN", "Field Notices") + ", software " + (sw == null ? "" : sw.CatalogNum + " " + sw.GetLocalAttrVal("SwEox", "Bulletin Number") + " end of support " + sw.GetLocalAttrVal("SwEox", "End of Support")));
}
