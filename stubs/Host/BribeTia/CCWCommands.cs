// Stands in for the host's CCW commands as its native CCW helper (ElterixCCWHelperImpl, the native
// half of 061) runs them: it signs in with the host's CCW registration, hands the parameters and the
// online CORE communicator to the engine (ParamsExplorer.SetCCWParamsToEngine, as the host does at
// sign-in), then calls the managed half and the CCW mediator (020). The registration is the
// project's <CCW User=".." Password=".." Country=".."/> element (the host keeps it in the registry);
// the endpoints are CCWURLs.xml under db\files\common beside BeldeTia.dll, where 038 reads them.
// Compiled into 061. The host program calls them by name:
//   Host <project.xml> call BribeTia.dll Module1 <Command> [arguments]
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Xml.Linq;
using BeldeTia;
using BeldeTia.Services;
using BribeTia;
using CCWMediator;
using Host;

internal static unsafe partial class Module1
{
    /// <summary>The CCW parameters of the host's registration (the user, and the system user of the IP-to-CP service), handed to the engine; null without one.</summary>
    private static ConfigSetRequestParam SignIn()
    {
        Initializer();
        HostProject project = NativeHost.Project;
        XElement ccw = project == null || !File.Exists(project.FilePath) ? null : XDocument.Load(project.FilePath).Root.Element("CCW");
        if (ccw == null)
        {
            Console.WriteLine("No CCW registration: sign in to Cisco first.");
            return null;
        }
        ConfigSetRequestParam p = new ConfigSetRequestParam()
        {
            UserName = (string)ccw.Attribute("User"),
            Password = (string)ccw.Attribute("Password"),
            CountryCode = (string)ccw.Attribute("Country") ?? "US",
            SystemUserName = (string)ccw.Attribute("SystemUser"),
            SystemPassword = (string)ccw.Attribute("SystemPassword"),
            ccw_ws_endpointAddress = new CCWEngineOAGI.CCW_WS_EndpointAddress(string.Empty),
        };
        p.PriceListInfo = GeneratePLInfo();
        Solbetia.CiscoCORE.Translator.Communicator.Communicator core = COREInvoker.GetOnlineUserCommunicator(p);
        COREInvoker.RegisterCommunicatorCreator(() => core);
        ParamsExplorer.SetCCWParamsToEngine(p, core);
        return GenerateConfigSetRequestParam(null);
    }

    private static List<NreAPI.Device> DevicesNamed(string names)
    {
        HostProject project = NativeHost.Project;
        return names.Split(',').Select(n => project.FindDevice(n.Trim())).Where(d => d != null)
            .Select(d => NreAPI.Device.GetDevice(d.Index)).ToList();
    }

    /// <summary>Imports a CCW estimate, configuration set or quote into the drawing shown.</summary>
    internal static bool ImportFromCCW(string kind, string id)
    {
        ConfigSetRequestParam p = SignIn();
        if (p == null)
            return false;
        p.ConfigSetID = id;
        GetConfigSetServiceResponse response = kind == "Quote" ? GetQuoteServiceOAGI.GetConfigSetResponse(p)
            : kind == "ConfigSet" ? new GetConfigSetService().GetConfigSet(p) : GetEstimateServiceOAGI.GetConfigSetResponse(p);
        if (response == null || response.ContainError)
        {
            Console.WriteLine("CCW: " + (response == null ? "no answer" : response.ErrorMessage));
            return false;
        }
        List<string> unloaded = new List<string>();
        ConfigSetRequestParam param = null;
        Solbetia.CiscoCORE.Translator.Implementation.ICommunicator communicator = null;
        ParamsExplorer.GetCCWParamsFromEngine(ref param, ref communicator);
        bool ret = CommunicatorHelper.ParseToNreDevices(pDev => Console.WriteLine("  placed #" + new NreAPI.Device(pDev).Index),
            response, ConfigCheckServiceOAGI.SplitPayLoad(response), unloaded, communicator, param);
        foreach (string part in unloaded)
            Console.WriteLine("  not loaded: " + part);
        return ret;
    }

    /// <summary>Validates the named devices (comma separated) with CCW and writes the prices it gives.</summary>
    internal static int ValidateDevices(string names)
    {
        ConfigSetRequestParam p = SignIn();
        if (p == null)
            return 0;
        List<ValidateResult> results = ValidateWrapper.Validate(new BeldeTia.Contract.ValidateGlobalParams() { VcsParams = p, UpdatePrice = true }, DevicesNamed(names)).ToList();
        foreach (ValidateResult r in results)
        {
            Console.WriteLine("  " + r.Source?.GetPropertyValue("Name") + ": " + r.Status);
            foreach (ConfigItem item in r.ConfigItems ?? new ConfigItem[0])
                Console.WriteLine("    " + item.PartNumber + " x" + item.Qty + " " + item.Price + (item.IsValid ? "" : " INVALID")
                    + string.Concat((item.ConfigMessages ?? new ConfigMessage[0]).Select(m => " " + m.MsgType + ": " + m.Message)));
        }
        return results.Count;
    }

    /// <summary>Uploads the named devices (comma separated) to CCW as a new estimate; its id, or null.</summary>
    internal static string UploadEstimate(string names)
    {
        ConfigSetRequestParam p = SignIn();
        if (p == null)
            return null;
        UploadServiceInputParam param = CreateUploadServiceInputParam();
        param.ConfigSetRequestParam = p;
        param.DeviceList = DevicesNamed(names);
        param.UploadSystemType = CCWUploadSystemType.ESTIMATE_TYPE;
        bool bCancel = false;
        UploadServiceOutputParam result = UploadService.UploadOrder(UploadService.PrepareOrder(param, ref bCancel));
        if (!string.IsNullOrEmpty(result?.ResponseParam?.ErrorMsg))
            Console.WriteLine("  CCW: " + result.ResponseParam.ErrorMsg);
        return result?.ResponseParam?.ConfigSetID;
    }

    /// <summary>Whether CORE knows the part in the engine's price list (the host's part-number check).</summary>
    internal static bool IsPartNumberSupported(string partNumber)
    {
        if (SignIn() == null)
            return false;
        ElterixCCWHelperImpl helper = new ElterixCCWHelperImpl();
        fixed (char* p = partNumber)
            return IsPartNumberSupportedEx(&helper, p) != 0;
    }

    /// <summary>Whether the user's CCW profile lacks a bill-to site (the host warns at sign-in).</summary>
    internal static bool MissingBillToSite()
    {
        if (SignIn() == null)
            return false;
        ElterixCCWHelperImpl helper = new ElterixCCWHelperImpl();
        return IsMissingBillToSite(&helper, false) != 0;
    }
}
