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
    internal static NXIProject* GetActiveProject()
    {
        return (NXIProject*)DxClasses.Of(NativeHost.Project);
    }

    /// <summary>The document (GProject) of a project object.</summary>
    internal static GProject* GetProjectDocument(NXIBase* project)
    {
        return NativeHeap.Get<HostProject>(project) == null ? null : (GProject*)project;
    }

    /// <summary>NXIProject::CreateDrawing: a new empty drawing at the end of the project.</summary>
    internal static NXIDrawing* NXIProject_CreateDrawing(NXIProject* project)
    {
        HostProject p = NativeHeap.Get<HostProject>(project);
        if (p == null || p.ReadOnly) return null;
        return (NXIDrawing*)DxClasses.Of(p.AddDrawing("Drawing-" + (p.Drawings.Count + 1)));
    }

    /// <summary>Invalidate the project's and the drawings' labels; check the CCW infrastructure: nothing drawn here.</summary>
    internal static void NXIProject_InvalidateProjectLabels(NXIProject* project) { }

    internal static void NXIProject_InvalidateDrawingLabels(NXIProject* project) { }

    internal static void NXIProject_CheckCCWInfra(NXIProject* project, bool coreOnly) { }
}

internal static unsafe partial class Module1
{
    private static HostProject P(void* p) { return NativeHeap.Get<HostProject>(p); }

    internal static int NXIProject_GetId(NXIProject* project) { return HostMainFrame.IdOf(P(project)); }

    /// <summary>An open project by id (the active one, or one opened before), or null.</summary>
    internal static NXIProject* NXIProject_FromId(int id) { return (NXIProject*)DxClasses.Of(HostMainFrame.ProjectById(id)); }

    internal static string NXIProject_GetName(NXIProject* project) { return P(project) == null ? null : P(project).Name; }

    /// <summary>A drawing by its id (its place in the project, from 1), or null.</summary>
    internal static NXIDrawing* NXIProject_GetDrawing(NXIProject* project, int id)
    {
        return (NXIDrawing*)DxClasses.Of(HostDrawings.ById(P(project), id));
    }

    /// <summary>A drawing by its name or full name (parent names first, joined by backslashes).</summary>
    internal static NXIDrawing* NXIProject_FindDrawing(NXIProject* project, string name)
    {
        HostProject p = P(project);
        if (p == null) return null;
        foreach (HostDrawing d in p.Drawings)
        {
            string full = d.Name;
            for (HostDrawing up = HostDrawings.ParentOf(d); up != null; up = HostDrawings.ParentOf(up)) full = up.Name + "\\" + full;
            if (name == d.Name || name == full) return (NXIDrawing*)DxClasses.Of(d);
        }
        return null;
    }

    /// <summary>The drawings under a drawing (or the project's top-level ones), all below it when recursive.</summary>
    internal static NXICollection* NXIProject_GetSubDrawings(NXIProject* project, GDrawing* parent, bool recursive)
    {
        HostDrawing top = NativeHeap.Get<HostDrawing>(parent);
        HostProject p = top != null ? top.Project : P(project);
        if (p == null) return null;
        System.Collections.Generic.List<object> found = new System.Collections.Generic.List<object>();
        foreach (HostDrawing d in p.Drawings)
        {
            HostDrawing up = HostDrawings.ParentOf(d);
            if (recursive ? IsUnder(d, top) : up == top) found.Add(d);
        }
        return (NXICollection*)NativeHeap.Ptr(new HostCollection(found));
    }

    private static bool IsUnder(HostDrawing d, HostDrawing top)
    {
        if (top == null) return true;
        for (HostDrawing up = HostDrawings.ParentOf(d); up != null; up = HostDrawings.ParentOf(up))
            if (up == top) return true;
        return false;
    }

    /// <summary>The indexes of the devices placed on the project's drawings, with their components when asked.</summary>
    internal static System.Collections.Generic.List<int> NXIProject_GetDeviceIndexes(NXIProject* project, bool withComponents)
    {
        System.Collections.Generic.List<int> indexes = new System.Collections.Generic.List<int>();
        HostProject p = P(project);
        if (p == null) return indexes;
        foreach (HostDrawing d in p.Drawings)
            foreach (HostDevice dev in withComponents ? d.Root.GetSons(true) : d.Root.Sons)
                indexes.Add(dev.Index);
        return indexes;
    }

    /// <summary>Opens a project file as the active project; null when it cannot be read.</summary>
    internal static NXIProject* NXIProject_Open(string path, bool readOnly)
    {
        try
        {
            return (NXIProject*)DxClasses.Of(HostMainFrame.OpenProject(path, readOnly));
        }
        catch (System.Exception e)
        {
            NativeHost.Log("Host: cannot open " + path + ": " + e.Message);
            return null;
        }
    }

    internal static bool NXIProject_Save(NXIProject* project) { return HostMainFrame.SaveProject(P(project)); }

    /// <summary>
    /// Replaces a device of the active project (one placed on a drawing, or a component when
    /// component is set) by a device of the product; false when either is missing or the project is
    /// protected.
    /// </summary>
    internal static bool NXIProject_ReplaceDevice(int index, int productId, bool component)
    {
        HostProject p = NativeHost.Project;
        HostMainFrame f = HostMainFrame.Current;
        if (p == null || f == null || p.ReadOnly) return false;
        HostDevice old = p.GetDevice(index);
        LibraryEntry entry = p.Library.Find(productId);
        if (old == null || entry == null || old.Parent == null || (old.Parent.Entry != null) != component) return false;
        return f.ReplaceDevice(old, entry) != null;
    }
}
