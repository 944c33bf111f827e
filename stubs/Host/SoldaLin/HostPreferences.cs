// Stands in for the host's Preferences command as it opens the Cisco page (080 CiscoLoginControl): the
// host is signed in to CCW with its registration (the project's <CCW User=".." Password=".." Country=".."/>,
// which the host keeps in the registry; its Cisco price list the project's <PriceList Vendor="88" ID=".."/>)
// and hands the CCW parameters to the engine (ParamsExplorer.SetCCWParamsToEngine, as the host does at
// sign-in); then it shows the page in its preferences dialog (the host's frame, with OK and Cancel). The
// endpoints are CCWURLs.xml under db\files\common beside BeldeTia.dll. Compiled into 080; the host
// program calls it by name:
//   Host <project.xml> call SoldaLin.dll HostPreferences Cisco
using System;
using System.IO;
using System.Xml.Linq;
using BeldeTia;
using BribeTia;
using Host;

internal static class HostPreferences
{
    internal static void Cisco()
    {
        HostProject project = NativeHost.Project;
        XElement ccw = project == null || !File.Exists(project.FilePath) ? null : XDocument.Load(project.FilePath).Root.Element("CCW");
        if (ccw == null)
            Console.WriteLine("No CCW registration: the page signs in without CCW parameters.");
        else
            ParamsExplorer.SetCCWParamsToEngine(new ConfigSetRequestParam()
            {
                UserName = (string)ccw.Attribute("User"),
                Password = (string)ccw.Attribute("Password"),
                CountryCode = (string)ccw.Attribute("Country") ?? "US",
                ccw_ws_endpointAddress = new CCWEngineOAGI.CCW_WS_EndpointAddress(string.Empty),
                PriceListInfo = new PriceListInfo() { PLID = NreAPI.Device.GetVendorPriceListID(88) },
            }, null);
        HostPaneFrame.Dock(new SoldaLin.CiscoLoginControl());
    }
}
