// Stands in for the host's functions on any project object DxAPI wraps (NXIBase): whether it still
// exists in its project, and its id in the project database (a device's index, a drawing's place, a
// link's place among the project's links). Compiled into DxAPI.
using Host;

internal static unsafe partial class Module1
{
    internal static bool NXIBase_IsAlive(NXIBase* obj)
    {
        object o = NativeHeap.Get<object>(obj);
        HostDevice d = o as HostDevice;
        if (d != null) return d.Entry == null || (d.Project != null && d.Project.GetDevice(d.Index) == d);
        HostDrawing drawing = o as HostDrawing;
        if (drawing != null) return drawing.Project.Drawings.Contains(drawing);
        HostLink l = o as HostLink;
        if (l != null) return l.From.Device.Project != null && l.From.Device.Project.Links.Contains(l);
        return o != null;
    }

    internal static int NXIBase_GetDBID(NXIBase* obj)
    {
        object o = NativeHeap.Get<object>(obj);
        if (o is HostDevice) return ((HostDevice)o).Index;
        if (o is HostDrawing) return HostDrawings.IdOf((HostDrawing)o);
        if (o is HostLink) return ((HostLink)o).From.Device.Project.Links.IndexOf((HostLink)o) + 1;
        if (o is HostProject) return HostMainFrame.IdOf((HostProject)o);
        return 0;
    }
}
