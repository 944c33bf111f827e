// Stands in for the host's Apply Services command and the CCW services window it opens (077,
// CcwServices.MainWindow.InitCcwServices, WPF, which does not run here): the host signs in with its
// CCW registration (the project's <CCW User=".." Password=".." Country=".."/>, its Cisco price list
// the project's <PriceList Vendor="88" ID=".."/>) and hands the window the context of the open
// project's DX logic; the window initialises CCWDXHelper's ApplyServicesInvoker, loads the devices
// of a drawing (or the selection), and applies the service level the user chose or clears the
// services. The endpoints are CCWURLs.xml under db\files\common beside BeldeTia.dll. Compiled into
// CCWDXHelper (043) only; the host program calls the commands by name:
//   Host <project.xml> call CCWDXHelper.dll CcwServicesWindow <Command> [arguments]
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using BeldeTia;
using BeldeTia.Contract;
using BribeTia;
using CCWDXHelper;
using CCWMediator;
using Host;

internal static class CcwServicesWindow
{
    /// <summary>The window's invoker over the open project, initialised; null (with the reason shown) when it cannot start.</summary>
    private static ApplyServicesInvoker Open()
    {
        HostProject project = NativeHost.Project;
        XElement ccw = project == null || !File.Exists(project.FilePath) ? null : XDocument.Load(project.FilePath).Root.Element("CCW");
        ConfigSetRequestParam p = new ConfigSetRequestParam()
        {
            UserName = ccw == null ? null : (string)ccw.Attribute("User"),
            Password = ccw == null ? null : (string)ccw.Attribute("Password"),
            CountryCode = ccw == null ? "US" : (string)ccw.Attribute("Country") ?? "US",
            ccw_ws_endpointAddress = new CCWEngineOAGI.CCW_WS_EndpointAddress(string.Empty),
            PriceListInfo = new PriceListInfo() { PLID = NreAPI.Device.GetVendorPriceListID(88) },
        };
        if (ccw != null)
        {
            Solbetia.CiscoCORE.Translator.Communicator.Communicator core = COREInvoker.GetOnlineUserCommunicator(p);
            COREInvoker.RegisterCommunicatorCreator(() => core);
            ParamsExplorer.SetCCWParamsToEngine(p, core);
        }
        else
            ParamsExplorer.SetCCWParamsToEngine(p, null);
        ApplyServicesInvoker invoker = new ApplyServicesInvoker(HostDXLogicContext.Active());
        string err = null;
        if (!invoker.Init(ref err))
        {
            Console.WriteLine("Solbetia DesignXpert: " + err);
            return null;
        }
        return invoker;
    }

    private static void Show(IEnumerable<ApplyServicesItem> items)
    {
        foreach (ApplyServicesItem root in items ?? Enumerable.Empty<ApplyServicesItem>())
        {
            Console.WriteLine("  " + root.GetNreDevice().DeviceName + " (" + root.PartNumber + "): " + root.ActionStatus);
            foreach (ApplyServicesItem service in (root.Children ?? Enumerable.Empty<ApplyServicesItem>()).Where(c => c.IsService))
                Console.WriteLine("    service " + service.PartNumber);
        }
    }

    /// <summary>
    /// Applies the service level of the program (its description, as the window lists it) and
    /// hardware replacement, for the months given, to the Cisco devices of the drawing (all its
    /// devices; the selection when the drawing is ""); the number of devices it succeeded for.
    /// </summary>
    internal static int ApplyServices(string drawing, string program, string hardwareReplacement, int months)
    {
        ApplyServicesInvoker invoker = Open();
        if (invoker == null)
            return 0;
        Console.WriteLine("Programs: " + string.Join(", ", invoker.GetPrograms()));
        string err = null;
        List<ApplyServicesItem> applied = invoker.ApplyServices(ref err, invoker.LoadApplyServicesItems(drawing),
            new ServicePreferences() { ServiceProgramDescription = program, AdvHardwareReplacement = hardwareReplacement, DurationInMonth = months }).ToList();
        if (!string.IsNullOrEmpty(err))
            Console.WriteLine("CCW: " + err);
        Show(applied);
        return applied.Count(i => i.ActionStatus == ApplyServicesItemActionStatus.SUCCEED);
    }

    /// <summary>Clears the services of the Cisco devices of the drawing (the selection for ""); the devices left.</summary>
    internal static int ClearServices(string drawing)
    {
        ApplyServicesInvoker invoker = Open();
        if (invoker == null)
            return 0;
        List<ApplyServicesItem> items = invoker.LoadApplyServicesItems(drawing).ToList();
        Show(items);
        List<ApplyServicesItem> cleared = invoker.ClearServices(items).ToList();
        Console.WriteLine("Cleared:");
        Show(cleared);
        return cleared.Count;
    }
}
