// Stands in for the MFC/BCG members the DesignXpert glue (065) calls on the host's application,
// windows and drawing values: the module state names the host's main frame (as DxAPI's does), a
// window's default handling does nothing (the stand-in has no native windows), and BCG values
// (brush, point, segment half) are plain copies of their memory.
using System;
using Host;

internal unsafe partial class Module1
{
    private static AFX_MODULE_STATE* glueModuleState;
    private static AFX_MSGMAP* wndMessageMap;

    /// <summary>AfxGetModuleState: m_pCurrentWinApp (+4) names the host's main frame, 0 before the host starts.</summary>
    internal static AFX_MODULE_STATE* AfxGetModuleState()
    {
        if (glueModuleState == null) glueModuleState = (AFX_MODULE_STATE*)NativeHeap.Alloc((uint)sizeof(AFX_MODULE_STATE));
        // The same block (and size) DxAPI gives the main frame, whichever asks first.
        glueModuleState->m_pCurrentWinApp = (int)(long)NativeHeap.Ptr(HostMainFrame.Current, 18200);
        return glueModuleState;
    }

    /// <summary>CWnd::Default: there is no native window procedure to pass the message on to.</summary>
    internal static int Default(CWnd* wnd) { return 0; }

    /// <summary>CWnd::GetThisClass: the run-time class of MFC's window.</summary>
    internal static CRuntimeClass* GetThisClass()
    {
        return (CRuntimeClass*)NativeHeap.Ptr(HostClass.Define("CWnd", HostClass.CObject));
    }

    /// <summary>CWnd::GetThisMessageMap: MFC's window map, with no base map and no entries here.</summary>
    internal static AFX_MSGMAP* GetThisMessageMap()
    {
        if (wndMessageMap == null) wndMessageMap = (AFX_MSGMAP*)NativeHeap.Alloc(8);
        return wndMessageMap;
    }

    /// <summary>IElterixHubDAL::operator=: the interface holds no data of its own.</summary>
    internal static IElterixHubDAL* op_Assign(IElterixHubDAL* e, IElterixHubDAL* source) { return e; }

    /// <summary>operator= of a digit segment's 56-byte half.</summary>
    internal static qx* op_Assign(qx* e, qx* source)
    {
        if (e != source) Buffer.MemoryCopy(source, e, 56, 56);
        return e;
    }

    /// <summary>CBCGPBrush::operator= (680 bytes, as an arrow lays out its two brushes).</summary>
    internal static CBCGPBrush* op_Assign(CBCGPBrush* e, CBCGPBrush* source)
    {
        if (e != source) Buffer.MemoryCopy(source, e, 680, 680);
        return e;
    }

    /// <summary>CBCGPPoint(x, y, z).</summary>
    internal static CBCGPPoint* ConstructPoint(CBCGPPoint* e, double x, double y, double z)
    {
        double* p = (double*)e;
        p[0] = x;
        p[1] = y;
        p[2] = z;
        return e;
    }
}
