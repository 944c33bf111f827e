// Stands in for the host functions the DesignXpert glue (065) calls on the running host: its main
// frame and application object (AfxGetMainWnd, message boxes, the progress bar, shown as the host
// stand-in's busy indicator), the open project (its VLANs, its database), the glue's own native helper
// object (NreDXClrHelperImplEx), ATL's static GDI+/DC-cache initialisers, the CCW import of
// configuration sets and the network-discovery import of devices into the project. Windows only draw:
// those calls are no-ops. Compiled into 065.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using Host;

internal unsafe partial class Module1
{
    private static NreDXClrHelperImplEx** clrHelperSlot;
    private static ATL.CImage.CInitGDIPlus* initGdiPlus;
    private static ATL.CImage.CDCCache* dcCache;

    // ---- main frame and application

    /// <summary>AfxGetMainWnd: the main frame (the pointer DxAPI gives it), or null before the host has started.</summary>
    internal static CWnd* AfxGetMainWnd()
    {
        return (CWnd*)NativeHeap.Ptr(HostMainFrame.Current, 18200);
    }

    /// <summary>CMainFrame: the PromotionXpert pane is redrawn with the new data; there is nothing to draw.</summary>
    internal static void CMainFrame_UpdatePromotionXpertPane(CMainFrame* frame) { }

    /// <summary>CMainFrame::ShowUploadErrors: the upload-errors pane only draws; the stand-in keeps no upload errors.</summary>
    internal static void ShowUploadErrors(CMainFrame* frame) { }

    /// <summary>The glue's handler of a managed exception it caught: the host logs it.</summary>
    internal static void MyCatch(Exception e)
    {
        string line = "Error: " + (e == null ? "unknown" : e.GetType().Name + ": " + e.Message);
        Console.Error.WriteLine(line);
        NativeHost.Log(line);
    }

    /// <summary>
    /// CWinApp::DoMessageBox: the host shows the text (on its console and in its log) and answers with
    /// the box's default button, as nobody sits at the stand-in to press another.
    /// </summary>
    internal static int DoMessageBox(GApp* app, char* text, char* caption, uint type, uint helpId)
    {
        string line = "Message box: " + (caption == null ? "" : new string(caption) + ": ") + (text == null ? "" : new string(text));
        Console.WriteLine(line);
        NativeHost.Log(line);
        int[][] buttons = { new[] { 1 }, new[] { 1, 2 }, new[] { 3, 4, 5 }, new[] { 6, 7, 2 }, new[] { 6, 7 }, new[] { 4, 2 }, new[] { 2, 10, 11 } };
        int[] shown = buttons[Math.Min((int)(type & 0xF), buttons.Length - 1)];
        return shown[Math.Min((int)((type >> 8) & 0xF), shown.Length - 1)];
    }

    /// <summary>DoMessageBox with a caption from the host's resources: the stand-in has none, so no caption.</summary>
    internal static int DoMessageBox(GApp* app, char* text, uint captionId, uint type, uint helpId)
    {
        return DoMessageBox(app, text, (char*)null, type, helpId);
    }

    /// <summary>GApp::StartProgressBar: the host's busy indicator over the main window; none while progress is disabled.</summary>
    internal static GProgressDlg* StartAppProgressBar(GApp* app, char* text, int max)
    {
        HostMainWindow main = HostMainWindow.Instance;
        if (main != null && main.ProgressDisabled) return null;
        HostBusyIndicator bar = HostBusyIndicator.Show(text == null ? "" : new string(text), "", main == null ? 0 : main.Handle);
        return (GProgressDlg*)NativeHeap.Ptr(bar);
    }

    internal static GProgressDlg* StartAppProgressBar(GApp* app, int show)
    {
        return show == 0 ? null : StartAppProgressBar(app, null, 1);
    }

    /// <summary>GApp::EndProgressBar: the indicator is closed when it is to be hidden.</summary>
    internal static void EndAppProgressBar(GApp* app, int hide)
    {
        if (hide != 0) HostBusyIndicator.Hide();
    }

    /// <summary>GProgressDlg::StepIt: a step only redraws the bar.</summary>
    internal static void StepIt(uint progressDlg) { }

    // ---- the open project

    /// <summary>The active project, or null when none is open.</summary>
    internal static GProject* GetActiveProject()
    {
        return (GProject*)NativeHeap.Ptr(NativeHost.Project);
    }

    /// <summary>The connection string of the active project's database.</summary>
    internal static string GetProjectConnectionString()
    {
        return GetActiveProjectConnectionString();
    }

    /// <summary>The project an object belongs to: a device's own, else the open project.</summary>
    internal static GProject* GetProject(int objId)
    {
        HostDevice device = NativeHeap.Get<HostDevice>((void*)objId);
        return (GProject*)NativeHeap.Ptr(device != null && device.Project != null ? device.Project : NativeHost.Project);
    }

    /// <summary>The VLAN manager of a project, or null without one.</summary>
    internal static NreAPI.VlanManager CreateVlanManager(GProject* project)
    {
        HostProject p = NativeHeap.Get<HostProject>(project);
        return p == null ? null : NreAPI.VlanManager.Create(NativeHeap.Ptr(p.Vlans));
    }

    // ---- the glue's native helper object and ATL's static initialisers

    /// <summary>The process-wide NreDXClrHelperImplEx the glue makes on first use.</summary>
    internal static NreDXClrHelperImplEx** clrHelperInstance
    {
        get { return clrHelperSlot != null ? clrHelperSlot : (clrHelperSlot = (NreDXClrHelperImplEx**)NativeHeap.Alloc((uint)sizeof(IntPtr))); }
    }

    /// <summary>NreDXClrHelperImplEx constructor, in place (12 bytes): its configuration-engine slot at +8 gets a handle.</summary>
    internal static NreDXClrHelperImplEx* ConstructClrHelper(NreDXClrHelperImplEx* helper)
    {
        for (int i = 0; i < 12; i++) ((byte*)helper)[i] = 0;
        AllocConfigurationEngineHandle((zq*)((byte*)helper + 8));
        return helper;
    }

    internal static void ___CxxCallUnwindDelDtor(delegate*<void*, void> deleter, void* memory)
    {
        deleter(memory);
    }

    /// <summary>ATL's static CImage::CInitGDIPlus, constructed once.</summary>
    internal static void ConstructGdiPlusInitializer()
    {
        if (initGdiPlus != null) return;
        initGdiPlus = (ATL.CImage.CInitGDIPlus*)NativeHeap.Alloc((uint)sizeof(ATL.CImage.CInitGDIPlus));
        ConstructInitGDIPlus(initGdiPlus);
    }

    /// <summary>ATL's static CImage::CDCCache, constructed once.</summary>
    internal static void ConstructDCCacheInitializer()
    {
        if (dcCache != null) return;
        dcCache = (ATL.CImage.CDCCache*)NativeHeap.Alloc((uint)sizeof(ATL.CImage.CDCCache));
        ConstructDCCache(dcCache);
    }

    // ---- imports into the project

    /// <summary>
    /// NreDXClrHelperImplEx::InstantiateConfigFiles: each configuration set of a CCW answer becomes a
    /// device in the drawing shown (through the CCW import of 061), added to the device list; the part
    /// numbers that could not be placed are reported. 1 when any device was made.
    /// </summary>
    internal static int InstantiateConfigFiles(NreDXClrHelperImplEx* helper, BeldeTia.Services.GetConfigSetServiceResponse response, IEnumerable<IEnumerable<BeldeTia.ConfigItem>> configSets, CPtrList* deviceList)
    {
        List<string> unloaded = new List<string>();
        BeldeTia.ConfigSetRequestParam param = null;
        Solbetia.CiscoCORE.Translator.Implementation.ICommunicator communicator = null;
        BribeTia.ParamsExplorer.GetCCWParamsFromEngine(ref param, ref communicator);
        bool any = BribeTia.CommunicatorHelper.ParseToNreDevices(device => { if (deviceList != null) AddTail(deviceList, device); },
            response, configSets, unloaded, communicator, param);
        foreach (string part in unloaded) NativeHost.Log("Not loaded: " + part);
        return any ? 1 : 0;
    }

    private static HostDevice DeviceNamed(string name)
    {
        HostProject project = NativeHost.Project;
        return project == null || string.IsNullOrEmpty(name) ? null
            : project.Devices.FirstOrDefault(d => string.Equals(d.Name, name, StringComparison.OrdinalIgnoreCase));
    }

    /// <summary>
    /// NreDXNGNDImport: the project device of a discovered output device, made from the library entry of
    /// its product model under the root's device (else in the drawing shown) and named as discovered;
    /// null when the library has no such product.
    /// </summary>
    internal static NreDevice* CreateImportedDevice(NDEngine.General.Device root, NDEngine.Output.Device child)
    {
        HostProject project = NativeHost.Project;
        LibraryEntry entry = project == null || child == null || string.IsNullOrEmpty(child.productModel) ? null : project.Library.Find(child.productModel);
        HostDevice parent = root == null ? null : DeviceNamed(root.CalculatedName);
        if (parent == null && HostMainFrame.Current != null && HostMainFrame.Current.ActiveDrawing != null) parent = HostMainFrame.Current.ActiveDrawing.Root;
        if (entry == null || parent == null) return null;
        HostDevice device = parent.Attach(entry);
        if (!string.IsNullOrEmpty(child.name)) device.Name = child.name;
        return (NreDevice*)NativeHeap.Ptr(device);
    }

    /// <summary>
    /// NreDXNGNDImport: records an imported device: it joins the imported list and its sync group is
    /// its connectivity key.
    /// </summary>
    internal static void RecordImportedDevice(NreDXNGNDImport* import, NDEngine.General.Device context, NreDevice* device, NDEngine.Output.Device child, Dictionary<object, NDEngine.General.INode> toSourceMap, ATL.eh* syncGroup, aei* outList, aej* connectivityKeys)
    {
        if (outList != null) AddTail(outList, &device);
        if (connectivityKeys != null && syncGroup != null) SetAt(connectivityKeys, device, syncGroup);
    }

    /// <summary>NreDXNGNDImport: the project device of a discovered device, by its name or by its id (the device's index).</summary>
    internal static NreDevice* FindNreDeviceBy(NreDXNGNDImport* import, NDEngine.General.Device device, NreDXNGNDImport.SearchNodeBy by)
    {
        HostProject project = NativeHost.Project;
        if (project == null || device == null) return null;
        HostDevice found = by == NreDXNGNDImport.SearchNodeBy.ById ? project.Devices.FirstOrDefault(d => d.Index == device.Id) : DeviceNamed(device.CalculatedName);
        return (NreDevice*)NativeHeap.Ptr(found);
    }

    /// <summary>The output device an OutputDevicePtr's handle holds.</summary>
    internal static NDEngine.Output.Device GetOutputDevice(OutputDeviceRoot* handle)
    {
        return *(int*)handle == 0 ? null : (NDEngine.Output.Device)GCHandle.FromIntPtr(new IntPtr(*(int*)handle)).Target;
    }
}
