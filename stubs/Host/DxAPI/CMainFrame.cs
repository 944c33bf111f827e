// Stands in for the host's CMainFrame, its MFC main window, and the main-frame functions DxAPI calls
// (active drawing and view, favourites tree, freeze prices, find results, document). A pointer to it
// names the Host.HostMainFrame; there is none before the host has started. Compiled into DxAPI.
using Host;

public struct CMainFrame
{
}

internal static unsafe partial class Module1
{
    /// <summary>AfxGetMainWnd: the main frame, or null before the host has started; its window handle (at +32) is the host's frame window while that is up.</summary>
    internal static CWnd* AfxGetMainWnd()
    {
        CWnd* wnd = (CWnd*)DxClasses.Of(HostMainFrame.Current);
        System.Windows.Forms.Form frame = HostPaneFrame.Window;
        if (wnd != null) *(int*)((byte*)wnd + 32) = frame != null && frame.IsHandleCreated ? (int)frame.Handle : 0;
        return wnd;
    }

    private static HostMainFrame Frame(void* p)
    {
        return NativeHeap.Get<HostMainFrame>(p);
    }

    /// <summary>CMainFrame::GetActiveDrawing.</summary>
    internal static GDrawing* CMainFrame_GetActiveDrawing(CMainFrame* frame)
    {
        HostMainFrame f = Frame(frame);
        return f == null ? null : (GDrawing*)DxClasses.Of(f.ActiveDrawing);
    }

    /// <summary>CMainFrame::GetActiveView: the view of the active drawing.</summary>
    internal static CView* CMainFrame_GetActiveView(CMainFrame* frame)
    {
        return (CView*)CMainFrame_GetActiveDrawing(frame);
    }

    /// <summary>The run-time class of CMainFrame.</summary>
    internal static CRuntimeClass* CMainFrame_GetThisClass()
    {
        return DxClasses.Ptr(DxClasses.CMainFrame);
    }

    /// <summary>CMainFrame::ActivateDrawing.</summary>
    internal static void CMainFrame_ActivateDrawing(CMainFrame* frame, NXIDrawing* drawing)
    {
        HostMainFrame f = Frame(frame);
        HostDrawing d = NativeHeap.Get<HostDrawing>(drawing);
        if (f != null && d != null) f.ActiveDrawing = d;
    }

    /// <summary>CMainFrame::GetFavoritesTree.</summary>
    internal static GProjectTree* CMainFrame_GetFavoritesTree(CMainFrame* frame)
    {
        HostMainFrame f = Frame(frame);
        return f == null ? null : (GProjectTree*)NativeHeap.Ptr(f.Favorites);
    }

    /// <summary>CMainFrame::GetActiveDocument: the open project.</summary>
    internal static GDocBase* CMainFrame_GetActiveDocument(CMainFrame* frame)
    {
        return Frame(frame) == null ? null : (GDocBase*)DxClasses.Of(NativeHost.Project);
    }

    /// <summary>Freeze prices: all devices (CMainFrame_FreezeAllPrices), devices added from now on (CMainFrame_FreezeNewPrices), none (CMainFrame_UnfreezePrices).</summary>
    internal static void CMainFrame_FreezeAllPrices(CMainFrame* frame) { Frame(frame).SetFreezeMode(HostFreezeMode.All); }

    internal static void CMainFrame_FreezeNewPrices(CMainFrame* frame) { Frame(frame).SetFreezeMode(HostFreezeMode.New); }

    internal static void CMainFrame_UnfreezePrices(CMainFrame* frame) { Frame(frame).SetFreezeMode(HostFreezeMode.None); }

    /// <summary>CMainFrame::ShowFindResults: shows the find-results pane.</summary>
    internal static void CMainFrame_ShowFindResults(CMainFrame* frame, int paneId)
    {
        Frame(frame).FindResultsPane = paneId;
    }

    /// <summary>CMainFrame::HasAdvisorOpen: the stand-in opens no advisor windows.</summary>
    internal static int CMainFrame_HasAdvisorOpen(CMainFrame* frame, int kind, int index)
    {
        return 0;
    }

    /// <summary>The CCW ordering-system flex flag kept in the application data: not set.</summary>
    internal static int CMainFrame_GetCCWOrderingSystemFlexFlag(CMainFrame* frame)
    {
        return 0;
    }

    /// <summary>Library pane: show or hide end-of-life devices; country flags changed; upload to the
    /// design repository. The stand-in has no panes to redraw and no repository: nothing to do.</summary>
    internal static void CMainFrame_ShowHideLibraryEOLDevices(CMainFrame* frame) { }

    internal static void CMainFrame_DrawingCountryFlagsChanged(CMainFrame* frame, int redraw) { }

    internal static void CMainFrame_UploadToDraviRia(CMainFrame* frame) { }
}

internal static unsafe partial class Module1
{
    internal static bool CMainFrame_RunReport(string xml, string folder, int range, out string outputFile, out string error)
    {
        HostMainFrame f = HostMainFrame.Current;
        if (f == null)
        {
            outputFile = null;
            error = "The host has not started";
            return false;
        }
        return f.RunReport(xml, folder, range, out outputFile, out error);
    }

    /// <summary>The device's configuration dialog: the stand-in host shows no dialogs, so none is configured.</summary>
    internal static bool CMainFrame_ConfigureDevice(int deviceIndex) { return false; }
}
