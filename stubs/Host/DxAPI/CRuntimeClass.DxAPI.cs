// Stands in for the MFC run-time classes (CRuntimeClass) of the host's graphical objects that DxAPI
// tests pointers against, and for how a native pointer of DxAPI names a host object: a device placed
// on a drawing is a GInst, a link is a GLink, a drawing is a GDrawing (and the GView showing it), the
// main frame is a CMainFrame. Compiled into DxAPI.
using Host;

internal static unsafe class DxClasses
{
    public static readonly HostClass GObj = HostClass.Define("GObj", HostClass.CObject);
    public static readonly HostClass GRect = HostClass.Define("GRect", GObj);
    public static readonly HostClass GInst = HostClass.Define("GInst", GRect);
    public static readonly HostClass GLabel = HostClass.Define("GLabel", GRect);
    public static readonly HostClass GGraphicalLabel = HostClass.Define("GGraphicalLabel", GLabel);
    public static readonly HostClass GWiringCloset = HostClass.Define("GWiringCloset", GRect);
    public static readonly HostClass GDrawingInst = HostClass.Define("GDrawingInst", GRect);
    public static readonly HostClass GPoly = HostClass.Define("GPoly", GObj);
    public static readonly HostClass GLink = HostClass.Define("GLink", GPoly);
    public static readonly HostClass GView = HostClass.Define("GView", HostClass.CObject);
    public static readonly HostClass NXIDrawing = HostClass.Define("NXIDrawing", HostClass.NXIBase);
    public static readonly HostClass NXIProject = HostClass.Define("NXIProject", HostClass.NXIBase);
    public static readonly HostClass CMainFrame = HostClass.Define("CMainFrame", HostClass.CObject);

    public static CRuntimeClass* Ptr(HostClass cls)
    {
        return (CRuntimeClass*)NativeHeap.Ptr(cls);
    }

    /// <summary>The pointer DxAPI holds for a host object (one per object, see NativeHeap.Ptr).</summary>
    public static void* Of(object o)
    {
        return o is HostMainFrame ? NativeHeap.Ptr(o, 18200) : NativeHeap.Ptr(o);
    }

    public static T Get<T>(void* p) where T : class
    {
        return NativeHeap.Get<T>(p);
    }

    /// <summary>The classes a host object is of, as DxAPI sees it (a drawing is also its view).</summary>
    public static bool IsKindOf(void* p, HostClass wanted)
    {
        if (p == null || wanted == null) return false;
        object o = NativeHeap.Get<object>(p);
        if (o is HostDevice && ((HostDevice)o).Entry != null && GInst.IsDerivedFrom(wanted)) return true;
        if (o is HostLink && GLink.IsDerivedFrom(wanted)) return true;
        if (o is HostDrawing && (NXIDrawing.IsDerivedFrom(wanted) || GView.IsDerivedFrom(wanted))) return true;
        if (o is HostProject && NXIProject.IsDerivedFrom(wanted)) return true;
        HostClass c = NativeHeap.ClassOf(p);
        return c != null && c.IsDerivedFrom(wanted);
    }
}
