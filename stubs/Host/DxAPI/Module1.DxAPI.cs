// Stands in for the host application's global functions DxAPI's module calls: design protection and
// service mode, the report templates' folder, DPI scaling, the BOM preparation, the library options,
// the rule engine's price list, saved calculation states and the no-op notifications of its panes
// and dialogs. Compiled into DxAPI.
using System.Globalization;
using System.IO;
using Host;

internal static unsafe partial class Module1
{
    private static readonly int[] states = new int[8];

    /// <summary>Whether the open project is protected against design changes (opened read-only).</summary>
    internal static int IsDesignProtected()
    {
        return NativeHost.Project != null && NativeHost.Project.ReadOnly ? 1 : 0;
    }

    /// <summary>The host runs as a service, without its windows: the stand-in host always does.</summary>
    internal static int IsRunningAsService() { return 1; }

    /// <summary>The report settings and their template folder (Reports beside the host).</summary>
    internal static CString* GetReportTemplatePath()
    {
        return CString.Make(Path.Combine(HostMainFrame.AppPath, "Reports"));
    }

    internal static char* CString_GetString(CString* s) { return (char*)s->GetRawData; }

    /// <summary>Units scaled to the window's DPI; the stand-in's screen is 96 DPI, so unchanged.</summary>
    internal static int DpiScaleX(HWND__* wnd, int units) { return units; }

    internal static int DpiScaleY(HWND__* wnd, int units) { return units; }

    /// <summary>Prepares (or syncs) the open project for a bill of materials: 1 when a project is open.</summary>
    internal static int PrepareProjectForBOM() { return NativeHost.Project != null ? 1 : 0; }

    /// <summary>The library options, and whether they show end-of-life devices (off by default).</summary>
    internal static void* GetLibraryOptions() { return NativeHeap.Ptr(states); }

    internal static int LibraryOptions_GetShowEol(void* options) { return 0; }

    /// <summary>Sets a calculation state slot and returns its old value; RestoreCalculationState puts it back.</summary>
    internal static int SetCalculationState(int slot, int value, int unused)
    {
        int old = states[slot];
        states[slot] = value;
        return old;
    }

    internal static void RestoreCalculationState(int slot, int old) { states[slot] = old; }

    /// <summary>The rule engine of the open project (the pointer NreAPI holds for it).</summary>
    internal static void* GetRuleEngine() { return NativeHeap.Ptr(NativeHost.RuleEngine); }

    /// <summary>NreRuleEngine::ResetPriceList: device prices read again from the library, frozen ones kept.</summary>
    internal static void NreRuleEngine_ResetPriceList(NreAPI.NreRuleEngine* engine)
    {
        HostRuleEngine e = NativeHeap.Get<HostRuleEngine>(engine);
        if (e == null) return;
        HostMainFrame f = HostMainFrame.Current;
        foreach (HostDevice d in e.Project.Devices)
        {
            double frozen;
            if (f != null && f.FrozenPrices.TryGetValue(d, out frozen)) d.SetProperty(HostProperty.PriceId, frozen);
            else if (d.Entry != null) d.SetProperty(HostProperty.PriceId, d.Entry.Price);
        }
        e.PricesUpdated = true;
    }

    /// <summary>The graphics cache, the project repository switch, the price watcher, the panes'
    /// notifications: the stand-in keeps no caches or panes, so these have nothing to do.</summary>
    internal static void GCache_Clear() { }

    internal static void ProjectRepository_Enable(int enable) { }

    internal static void PriceWatcher_Init() { }

    internal static void SetAccountTeamManagementDialogWnd(int a) { }

    internal static void SetAssignmentDialogWnd(int a) { }

    internal static void drh(uint what, int a) { }

    /// <summary>The project-file extensions of templates, and the recently opened projects and templates.</summary>
    internal static void FillTemplatesList(System.Collections.Generic.List<string> extensions)
    {
        extensions.Add(".ntp");
    }

    internal static void LoadRecentLists(System.Collections.Generic.List<string> templateExtensions,
        System.Collections.Generic.List<string> simple, System.Collections.Generic.List<string> templates)
    {
        HostMainFrame f = HostMainFrame.Current;
        if (f == null) return;
        foreach (string path in f.Recent)
            (templateExtensions.Contains(Path.GetExtension(path).ToLower(CultureInfo.InvariantCulture)) ? templates : simple).Add(path);
    }

    /// <summary>Whether the vendor's devices may be used in the project (the engine may exclude one vendor).</summary>
    internal static int QueryResultsHelper_IsVendorAllowed(CProject* project, int vendorId)
    {
        HostRuleEngine e = NativeHost.RuleEngine;
        return e == null || e.ExcludeVendorId == 0 || e.ExcludeVendorId != vendorId ? 1 : 0;
    }

    /// <summary>The project's AD Enterprise flag: the stand-in's projects have none.</summary>
    internal static bool OpenDlgApi_IsADEnterprise(CProject* project) { return false; }

    /// <summary>The project's advisor (its rule engine as the NExpose type library shows it).</summary>
    internal static NExpose.NreRuleEngine* GetProjectAdviser()
    {
        return (NExpose.NreRuleEngine*)NativeHeap.Ptr(NativeHost.RuleEngine);
    }

    /// <summary>Uploading configurations through CCW is available in the host's default settings.</summary>
    internal static bool IsCCWUploadConfigurationAvailable() { return true; }

    /// <summary>The object factory and its resolution of a safe pointer (which names its object).</summary>
    internal static NreObjectFactory* NreObjectFactory_GetInstance()
    {
        return NativeHost.Project == null ? null : (NreObjectFactory*)NativeHeap.Ptr(NativeHost.Project);
    }

    internal static NXIObject* NreObjectFactory_ResolveSafePtr(NreObjectFactory* factory, NXISafePtr* ptr)
    {
        return NativeHeap.Get<object>(ptr) == null ? null : (NXIObject*)ptr;
    }
}

namespace NExpose
{
    /// <summary>The rule engine as the host's NExpose type library declares it (its advisor).</summary>
    internal struct NreRuleEngine
    {
        /// <summary>Drops the advisor's action sets; the stand-in's engine keeps none.</summary>
        public void CleanActionSets()
        {
        }
    }
}
