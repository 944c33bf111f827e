// Stands in for the host's NXIProject interface of an open project and the project functions DxAPI
// calls (the active project, its document, new drawings, labels). A pointer to it names a
// Host.HostProject. Compiled into DxAPI.
using Host;

public struct NXIProject
{
}

internal static unsafe partial class Module1
{
    /// <summary>The active project, or null when none is open.</summary>
    internal static NXIProject* dqp()
    {
        return (NXIProject*)DxClasses.Of(NativeHost.Project);
    }

    /// <summary>The document (GProject) of a project object.</summary>
    internal static GProject* dwn(NXIBase* project)
    {
        return NativeHeap.Get<HostProject>(project) == null ? null : (GProject*)project;
    }

    /// <summary>NXIProject::CreateDrawing: a new empty drawing at the end of the project.</summary>
    internal static NXIDrawing* ejd(NXIProject* project)
    {
        HostProject p = NativeHeap.Get<HostProject>(project);
        if (p == null || p.ReadOnly) return null;
        return (NXIDrawing*)DxClasses.Of(p.AddDrawing("Drawing-" + (p.Drawings.Count + 1)));
    }

    /// <summary>Invalidate the project's and the drawings' labels; check the CCW infrastructure: nothing drawn here.</summary>
    internal static void eji(NXIProject* project) { }

    internal static void ejh(NXIProject* project) { }

    internal static void eiw(NXIProject* project, bool coreOnly) { }
}
