// The configurator's jobs as the host runs them after its CCW sign-in, against the Cisco services
// stand-in (started first with its settings written beside BeldeTia.dll) and memcached on
// 127.0.0.1:11211. Run from the folder of the configuration engine (062):
//   cd 062_SolbetiaConfigurationEngine/bin/Debug/net48 && MONO_IOMAP=all csharp ../../../../tests/NREConfigurationServiceBase.Tests/configurator-jobs.csx
// The host's library database (Library.sqlite beside Host.exe) is made from Library.sql when missing.
// It registers the memcached cache for CORE (014), opens an envelope of the project's switch through
// the converter (078), attaches a power supply, sets a quantity CORE refuses, then a good one,
// validates and syncs it back to the device; opens the router through the desktop configuration
// service (081) and the engine (062); and opens a device that CORE does not know.
LoadAssembly("System.Xml.Linq.dll");
LoadAssembly("System.Data.SQLite.dll");
LoadAssembly("Host.exe");
LoadAssembly("../../../../stubs/CiscoServices/bin/Debug/net48/CiscoServices.exe");
foreach (string a in new[] { "BeldeTia", "BribeTia", "CCWMediator", "NreAPI", "NreNgConfigConverter", "NREConfigurationServiceBase", "NreInternalConfigurationService",
    "Solbetia.ConfigurationEngine", "Solbetia.DeviceConfiguration", "Solbetia.CCWCrossContractTranslator", "Solbetia.CiscoCORE.Translator.Communicator",
    "Solbetia.Foundation.Configurator.ConfigurationServiceContract", "Solbetia.Foundation.Configurator.ConfigurationServiceContract.Extensions" })
    LoadAssembly(a + ".dll");
LoadAssembly("../../../../014_SolbetiaCache/bin/Debug/net48/Solbetia.Cache.dll");
using System.IO; using System.Linq; using System.Xml.Linq; using System.Data.SQLite; using Host; using BeldeTia; using CCWMediator;
using NreNgConfigConverter; using NREConfigurationServiceBase; using Solbetia.Foundation.Configurator;
using Solbetia.Foundation.Configurator.ConfigurationServiceContract; using Solbetia.Foundation.Configurator.ConfigurationServiceContract.Extensions;

string tests = "../../../../tests/";
if (!File.Exists("Library.sqlite"))
    using (var c = new SQLiteConnection("Data Source=Library.sqlite"))
    using (var cmd = new SQLiteCommand(File.ReadAllText(tests + "NREConfigurationServiceBase.Tests/Library.sql"), c)) { c.Open(); cmd.ExecuteNonQuery(); }
string file = tests + "NreNgConfigConverter.Tests/Branch.xml";
HostProject project = HostProject.Load(file, DeviceLibrary.LoadDefault());
NativeHost.Open(project);
CiscoServices.StandInServer.TrustCertificate();

// The host's sign-in: its CCW registration, the endpoints of CCWURLs.xml beside BeldeTia.dll.
XElement reg = XDocument.Load(file).Root.Element("CCW");
var p = new ConfigSetRequestParam { UserName = (string)reg.Attribute("User"), Password = (string)reg.Attribute("Password"), CountryCode = (string)reg.Attribute("Country"),
    ccw_ws_endpointAddress = new CCWEngineOAGI.CCW_WS_EndpointAddress(string.Empty),
    PriceListInfo = new PriceListInfo { PLID = 1109, ShortDescription = "GLUS", Currency = "USD" } };
Solbetia.CiscoCORE.Translator.Communicator.Communicator core = COREInvoker.GetOnlineUserCommunicator(p);
BribeTia.ParamsExplorer.SetCCWParamsToEngine(p, core);
Solbetia.Cache.CacheManager.CreateCache();
CORECommunicatorSetter.Init();
Console.WriteLine("CORE cache: " + ((COREInvoker.GetCommunicator() as Solbetia.CCWCrossContractTranslator.TokenBasedCommunicator)?.Cache?.GetType().FullName ?? "none"));

Func<ConfigurationEnvelop, string> opts = e => string.Join(", ", e.Options.Select(o => o.ProductName + " x" + o.Qty));
Func<ConfigurationEnvelop, string> msgs = e => string.Join(" | ", e.ValidationMessages.Select(m => m.Message));
int access = project.FindDevice("Access 1").Index;
IConfigurationService service = Converter.GetConfigurationService();
ConfigurationEnvelop env = Converter.GetIntialEnvelopByIndex(access, service);
Console.WriteLine("078 Access 1: " + opts(env) + ", total " + env.TotalPrice);
env = service.Attach(env, env.Options.Single(o => o.ProductName == "PWR-C1-715WAC").OriginalItem, 1);
env = service.SetQuantityForOption(env, env.Options.Single(o => o.ProductName == "PWR-C1-715WAC").OriginalItem, 3);
Console.WriteLine("  3 power supplies: " + msgs(env));
env = service.SetQuantityForOption(env, env.Options.Single(o => o.ProductName == "PWR-C1-715WAC").OriginalItem, 2);
env = service.Validate(env);
Console.WriteLine("  2 power supplies: valid " + env.Token.GetValue("IsValid") + ", total " + env.TotalPrice + ", synced " + Converter.SyncByIndex(access, env));
foreach (HostDevice d in project.FindDevice("Access 1").Sons) Console.WriteLine("    " + d.Entry.CatalogNumber + " x" + d.GetProperty(HostProperty.QuantityId));

var dx = new DXConfigurationEnvelopService();
var tree = DeviceGenerator.GenerateProductTreeItem(new IDHandlerInfo(), project.FindDevice("Edge").Index);
var resp = dx.GetInitialEnvelopeConfigurationByProductTree(new ProductTreeItemRequest { ProductTree = tree, PriceListID = 1109 });
Console.WriteLine("081 Edge: " + resp.Envelop.ConsolidatedTree.Name + ", total " + resp.Envelop.TotalPrice + ", options " + opts(resp.Envelop));
var final = dx.GetFinalConfigurationByProductTree(new FinalizeEnvelopeTreeItemRequest { State = resp.State }).ProductTree;
Console.WriteLine("  final tree: product " + final.ProductID + " x" + final.Quantity);

var engine = new Solbetia.ConfigurationEngine.ConfigurationEngine();
// WPF does not run under Mono: the engine gets as far as its window.
try { engine.OpenConfigurator(access); } catch (Exception e) { Console.WriteLine("062 window: " + e.Message.Split(',')[0]); }
Func<Solbetia.DeviceConfiguration.Models.DeviceTreeItem, string> show = null;
show = i => i.CatalogNumber + (i.ChildrenCollection.Count == 0 ? "" : " [" + string.Join(", ", i.ChildrenCollection.Select(show)) + "]");
Console.WriteLine("062 Access 1: " + show(engine.GetConsolidatedTreeVM().Single()));

Console.WriteLine("078 Server 1 (not a CORE product): " + (Converter.GetIntialEnvelopByIndex(project.FindDevice("Server 1").Index, service) == null ? "no envelope" : "envelope"));
Console.WriteLine("062 device #999: opened " + engine.OpenConfigurator(999));

// The CCW services window (077) over the host's DX logic, without the window (WPF): the devices
// selected in the office project, with the service programs CCW offers.
foreach (string a in new[] { "DxAPI", "CCWDXHelper", "CcwServices" })
    LoadAssembly("../../../../077_CcwServices/bin/Debug/net48/" + a + ".dll");
HostProject office = HostProject.Load(tests + "CcwServices.Tests/Office.xml", DeviceLibrary.LoadDefault());
NativeHost.Open(office);
BribeTia.ParamsExplorer.SetCCWParamsToEngine(p, core);
var services = new CCWDXHelper.ApplyServicesInvoker(HostDXLogicContext.Active());
string error = null;
Console.WriteLine("077 init " + services.Init(ref error) + ", programs: " + string.Join(", ", services.GetPrograms()));
foreach (var item in services.LoadApplyServicesItems(null))
{
    var row = new CcwServices.ViewModels.DeviceEntityViewModel(item) { PartNumber = item.PartNumber };
    Console.WriteLine("  " + row.PartNumber + string.Concat(row.ChildrenCollection.Select(c => ", " + c.PartNumber + " " + c.UnitListPrice)));
}
p.Password = null;
Console.WriteLine("077 without a password: init " + services.Init(ref error) + ": " + error);
