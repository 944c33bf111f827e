// Stands in for the host's GDrawing, a drawing (page) of the open project, and the drawing functions
// DxAPI calls (its object lists, moving it under another drawing, the drawing browser). A pointer to
// it names a Host.HostDrawing. Compiled into DxAPI.
using System.Linq;
using Host;

public struct GDrawing
{
}

internal static unsafe partial class Module1
{
    /// <summary>
    /// GObjContainer::GetList: the graphical objects of a drawing in one list: the foreground (and
    /// root) list holds the devices placed on it and the links between them; the background none.
    /// </summary>
    internal static GObjList* dur(GObjContainer* container, GListId listId)
    {
        HostDrawing d = NativeHeap.Get<HostDrawing>(container);
        if (d == null) return null;
        object[] items = listId == GListId.LIST_BACKGROUND ? new object[0]
            : d.Root.Sons.Cast<object>().Concat(d.Project.Links.Where(l => d.Root.Sons.Contains(l.From.Device) || d.Root.Sons.Contains(l.To.Device))).ToArray();
        return GObjList.Make(items);
    }

    /// <summary>The run-time class of drawings (NXIDrawing).</summary>
    internal static CRuntimeClass* dxo()
    {
        return DxClasses.Ptr(DxClasses.NXIDrawing);
    }

    /// <summary>
    /// Moves a drawing under another one (the stand-in keeps drawings in one list, so the move only
    /// records the new parent); the moved drawing, or null when either is no drawing of the project.
    /// </summary>
    internal static NXIDrawing* dxn(int flags, NXIDrawing* drawing, ElterixAPI.NXIBaseObject* newParent, int a, int b)
    {
        HostDrawing d = NativeHeap.Get<HostDrawing>(drawing);
        HostDrawing parent = NativeHeap.Get<HostDrawing>(newParent);
        if (d == null || parent == null || d == parent || d.Project != parent.Project) return null;
        HostDrawings.SetParent(d, parent);
        return drawing;
    }

    /// <summary>The drawing browser and the drawings' window extents: the stand-in draws no windows.</summary>
    internal static void dre(int what, int a, int b) { }

    internal static void dre(int what, void* a, void* b) { }

    internal static void dwp(int what) { }

    /// <summary>Viewport and window extents of a drawing view, in logical units.</summary>
    internal static int dxi() { return 1000; }

    internal static int dxh() { return 1000; }
}
