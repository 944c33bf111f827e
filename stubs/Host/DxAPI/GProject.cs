// Stands in for the host's GProject, the document of an open project. A pointer to it names a
// Host.HostProject (the same pointer as its NXIProject). Its drawing attributes are read from the
// project file when first asked for (see HostDrawingAttrs) and kept for the session.
public struct GProject
{
}

internal static unsafe partial class Module1
{
    private static readonly System.Collections.Generic.Dictionary<Host.HostProject, System.Collections.Generic.List<string[]>> drawingAttrs =
        new System.Collections.Generic.Dictionary<Host.HostProject, System.Collections.Generic.List<string[]>>();

    /// <summary>The drawing attributes the project gives new drawings: name, group, type, default value, access rights.</summary>
    internal static System.Collections.Generic.List<string[]> GProject_GetDrawingAttrs(GProject* project)
    {
        System.Collections.Generic.List<string[]> attrs;
        Host.HostProject p = Host.NativeHeap.Get<Host.HostProject>(project);
        if (p == null) return new System.Collections.Generic.List<string[]>();
        if (!drawingAttrs.TryGetValue(p, out attrs)) drawingAttrs[p] = attrs = HostDrawingAttrs.Read(p);
        return attrs;
    }

    internal static bool GProject_SetDrawingAttrs(GProject* project, System.Collections.Generic.List<string[]> attrs)
    {
        Host.HostProject p = Host.NativeHeap.Get<Host.HostProject>(project);
        if (p == null || p.ReadOnly) return false;
        drawingAttrs[p] = attrs;
        return true;
    }
}
