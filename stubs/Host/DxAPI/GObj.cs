// Stands in for the host's GObj, the base of every graphical object on a drawing, and the run-time
// class functions DxAPI tests shapes with. A pointer to it names a host object: a device placed on
// a drawing (Host.HostDevice, a GInst) or a link (Host.HostLink, a GLink). Compiled into DxAPI.
using Host;

public struct GObj
{
}

internal static unsafe partial class Module1
{
    /// <summary>CObject::IsKindOf.</summary>
    internal static int dsl(CObject* obj, CRuntimeClass* cls)
    {
        return DxClasses.IsKindOf(obj, NativeHeap.Get<HostClass>(cls)) ? 1 : 0;
    }

    internal static CRuntimeClass* ene() { return DxClasses.Ptr(DxClasses.GGraphicalLabel); }

    internal static CRuntimeClass* end() { return DxClasses.Ptr(DxClasses.GLabel); }

    internal static CRuntimeClass* ebn() { return DxClasses.Ptr(DxClasses.GLink); }

    internal static CRuntimeClass* enc() { return DxClasses.Ptr(DxClasses.GPoly); }

    internal static CRuntimeClass* enb() { return DxClasses.Ptr(DxClasses.GDrawingInst); }

    internal static CRuntimeClass* ena() { return DxClasses.Ptr(DxClasses.GInst); }

    internal static CRuntimeClass* emz() { return DxClasses.Ptr(DxClasses.GWiringCloset); }

    internal static CRuntimeClass* emy() { return DxClasses.Ptr(DxClasses.GRect); }

    /// <summary>GRect::HasText / GetText: the stand-in's rectangles carry no text label.</summary>
    internal static int emx(GObj* rect) { return 0; }

    internal static GLabel* emw(GObj* rect) { return null; }
}
