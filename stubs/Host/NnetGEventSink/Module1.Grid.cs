// Stands in for the native half of the event sink's grid members (034, NnetEventSink.Grid.cs): the
// C++ functions of the form (CGFormWnd / CContainerFormView) that a grid field calls, working on the
// form's table views through Host.HostGridForm. Compiled into 034 with Module1.cs.
using System.Linq;
using Host;

internal static unsafe partial class Module1
{
    private static HostGridForm GridForm(GForm* p)
    {
        return HostGridForm.Of(Form(p));
    }

    private static HostField SinkField(NnetField* p)
    {
        return NativeHeap.Get<HostField>(p);
    }

    private static HostDevice Device(ElterixDevice* p)
    {
        return NativeHeap.Get<HostDevice>(p);
    }

    private static string NameOf(HostDevice d)
    {
        HostGridRow row = d as HostGridRow;
        return d == null ? "(none)" : row != null ? row.Owner.Name : d.Name;
    }

    internal static void CGFormWnd_BeginWaitCursor(GForm* p)
    {
        HostGridForm f = GridForm(p);
        if (f != null) f.WaitCursors++;
    }

    internal static int CGFormWnd_OnFieldEnter(GForm* p, NnetField* field, int fromGrid)
    {
        HostGridForm f = GridForm(p);
        return f != null && f.FieldEnter(SinkField(field)) ? 1 : 0;
    }

    internal static int CGFormWnd_OnCellChanged(GForm* p, NnetField* field, int column, int row, int deviceIndex, string value, out string kept)
    {
        kept = value;
        HostGridForm f = GridForm(p);
        return f != null && f.CellChanged(deviceIndex, value, out kept) ? 1 : 0;
    }

    internal static int CGFormWnd_OnFieldExit(GForm* p, NnetField* field, int column, int row, int deviceIndex, string value)
    {
        HostGridForm f = GridForm(p);
        return f != null && f.FieldExit(deviceIndex, value) ? 1 : 0;
    }

    internal static int CGFormWnd_ValidateData(GForm* p, ElterixDevice* device, string value, int update, int notify)
    {
        HostGridForm f = GridForm(p);
        return f != null && f.Validate(Device(device), value, update != 0, notify != 0) ? 1 : 0;
    }

    internal static int CGFormWnd_OnShow(GForm* p, int[] deviceIndexes)
    {
        HostGridForm f = GridForm(p);
        return f != null && f.Show(deviceIndexes) ? 1 : 0;
    }

    internal static int CContainerFormView_GetRefreshHintType(GForm* p)
    {
        HostGridForm f = GridForm(p);
        return f == null ? HostGridForm.HintNoRefresh : f.RefreshHintType;
    }

    internal static void CGFormWnd_UpdateItem(GForm* p, ElterixDevice* field)
    {
        HostGridForm f = GridForm(p);
        HostGridCell cell = Device(field) as HostGridCell;
        if (f == null || cell == null) return;
        f.Form.TreeRefreshes++;
        f.Note("item " + cell.Device.Name + " updated");
    }

    internal static void CGFormWnd_ActiveRowChanged(GForm* p, ElterixDevice* device)
    {
        HostGridForm f = GridForm(p);
        if (f != null) f.RowActivated(Device(device));
    }

    /// <summary>Deletes the devices with these indexes from the open project; 1 when the form did.</summary>
    internal static int CGFormWnd_DeleteRows(GForm* p, int[] deviceIndexes)
    {
        HostGridForm f = GridForm(p);
        HostProject project = NativeHost.Project;
        if (f == null || project == null) return 0;
        return f.DeleteDevices(deviceIndexes.Select(i => project.GetDevice(i))) ? 1 : 0;
    }

    internal static void CGFormWnd_Clone(GForm* p)
    {
        HostGridForm f = GridForm(p);
        if (f != null) f.Clone();
    }

    /// <summary>Settings of the sink's table field: 0 clone enabled, 1 clone hidden, 2 configure enabled,
    /// 3 remove enabled, 4 hierarchy view off.</summary>
    internal static int CGFormWnd_GetFieldFlag(GForm* p, NnetField* field, int which)
    {
        HostForm form = Form(p);
        if (form == null) return 0;
        HostGridView view = HostGridView.Of(SinkField(field)) ?? HostGridView.Of(form).FirstOrDefault();
        if (view == null) return which == 3 && form.Removable ? 1 : 0;
        switch (which)
        {
            case 0: return view.CloneEnabled ? 1 : 0;
            case 1: return view.CloneHidden ? 1 : 0;
            case 2: return view.ConfigureEnabled ? 1 : 0;
            case 3: return view.RemoveEnabled && form.Enabled ? 1 : 0;
            case 4: return view.DisableHierarchyView ? 1 : 0;
            default: return 0;
        }
    }

    internal static void CGFormWnd_OnProperties(GForm* p, ElterixDevice* device)
    {
        HostGridForm f = GridForm(p);
        if (f != null) f.Note("properties of " + NameOf(Device(device)) + " opened");
    }

    internal static void CGFormWnd_CallClrMethod(GForm* p, ElterixDevice* device, string module, string className, string method)
    {
        HostGridForm f = GridForm(p);
        if (f != null) f.Note("menu command " + className + "." + method + " (" + module + ") on " + NameOf(Device(device)));
    }

    internal static void CGFormWnd_OnSelChanged(GForm* p, NnetField* field)
    {
        HostGridForm f = GridForm(p);
        HostField hf = SinkField(field);
        if (f != null) f.Note("selection of " + (hf == null ? "the field" : hf.Name) + " changed");
    }

    /// <summary>The whole view is refreshed: its trees and its paint.</summary>
    internal static void CContainerFormView_Refresh(GForm* p)
    {
        HostForm form = Form(p);
        if (form == null) return;
        form.TreeRefreshes++;
        if (form.UpdateDepth == 0) form.Repaints++;
    }

    internal static void CGFormWnd_SetFieldPosition(GForm* p, NnetField* field, int x, int y)
    {
        HostGridForm f = GridForm(p);
        if (f != null) f.FieldPosition = new System.Drawing.Point(x, y);
    }

    internal static void CGFormWnd_DoDragAndDrop(GForm* p, int x, int y, int hWnd)
    {
        HostGridForm f = GridForm(p);
        if (f != null) f.Note("drag started at " + x + "," + y);
    }
}
