// Stands in for the native half of ElterixAPI's grid members (019, IDevice.Grid.cs and Action.Grid.cs):
// the C++ functions that answer for a device shown in a table field (its row and cells, see
// Host.HostGridView), for a field device (caption, value, item type, optional values, help, colours)
// and for an option's value in a column. Compiled into 019 with Module1.cs.
using System;
using System.Globalization;
using System.Linq;
using Host;

internal static unsafe partial class Module1
{
    private static HostGridCell Cell(void* p)
    {
        return NativeHeap.Get<HostGridCell>(p);
    }

    /// <summary>The column behind a field device: a cell's column, or the column device itself.</summary>
    private static HostGridColumn Column(void* p)
    {
        HostGridCell cell = Cell(p);
        return cell != null ? cell.Column : NativeHeap.Get<HostGridColumn>(p);
    }

    private static NXICollection* List(System.Collections.Generic.IEnumerable<object> items)
    {
        return (NXICollection*)NativeHeap.Ptr(new HostCollection(items));
    }

    // ---- the tree: parents, sons, rows and fields

    /// <summary>A cell's row, a row's device, a device's parent.</summary>
    internal static ElterixDevice* ELTERIXDevice_GetCliParent(ElterixDevice* p)
    {
        HostDevice d = Dev(p);
        HostDevice parent = d is HostGridCell ? ((HostGridCell)d).Row
            : d is HostGridRow ? ((HostGridRow)d).Owner : d == null ? null : d.Parent;
        return (ElterixDevice*)NativeHeap.Ptr(parent);
    }

    /// <summary>Sons attached inside the device (its physical sons).</summary>
    internal static NXICollection* ELTERIXDevice_GetPhysicalSons(ElterixDevice* p)
    {
        HostDevice d = Dev(p);
        return d == null ? null : List(d.Sons.Where(s => s.IsKindOf(HostClass.NreDevice)));
    }

    /// <summary>A device of the project is physical; drawing objects, rows and fields are not.</summary>
    internal static int ELTERIXDevice_IsPhysical(ElterixDevice* p)
    {
        HostDevice d = Dev(p);
        return d != null && d.IsKindOf(HostClass.NreDevice) && d.Entry != null ? 1 : 0;
    }

    /// <summary>The cells of a row device; null for any other device.</summary>
    internal static NXICollection* ELTERIXDevice_GetCustomizedFields(ElterixDevice* p)
    {
        HostGridRow row = NativeHeap.Get<HostGridRow>(p);
        return row == null ? null : List(row.Cells);
    }

    /// <summary>The column devices of the table rooted at the device; null when it roots none.</summary>
    internal static NXICollection* ELTERIXDevice_GetFieldsDefinition(ElterixDevice* p)
    {
        HostGridView view = HostGridView.Rooted(Dev(p));
        return view == null ? null : List(view.Columns);
    }

    /// <summary>The row devices of the table rooted at the device; null when it roots none.</summary>
    internal static NXICollection* ELTERIXDevice_GetFields(ElterixDevice* p)
    {
        HostGridView view = HostGridView.Rooted(Dev(p));
        return view == null ? null : List(view.Rows);
    }

    // ---- a field's texts

    /// <summary>A field's caption; a row's or a device's name.</summary>
    internal static string ELTERIXDevice_GetShortDescription(ElterixDevice* p)
    {
        HostGridColumn c = Column(p);
        if (c != null) return c.Caption;
        HostDevice d = Dev(p);
        return d == null ? null : d.Name;
    }

    internal static string ELTERIXDevice_GetColumnHeaderText(ElterixDevice* p)
    {
        HostGridColumn c = Column(p);
        return c == null ? null : c.Caption;
    }

    /// <summary>A field's key (the property or attribute it shows); a device's name.</summary>
    internal static string ELTERIXDevice_GetName(ElterixDevice* p)
    {
        HostGridColumn c = Column(p);
        if (c != null) return c.Key;
        HostDevice d = Dev(p);
        return d == null ? null : d.Name;
    }

    internal static string ELTERIXDevice_GetFieldValue(ElterixDevice* p)
    {
        HostGridCell cell = Cell(p);
        return cell == null ? null : cell.Value;
    }

    /// <summary>Writes a cell's value into its device as it stands (the grid has checked it); false for no cell.</summary>
    internal static int ELTERIXDevice_SetFieldValue(ElterixDevice* p, string value)
    {
        HostGridCell cell = Cell(p);
        if (cell == null) return 0;
        string reason;
        string stored = cell.Check(value, out reason);
        if (stored == null) return 0;
        cell.Write(stored);
        return 1;
    }

    /// <summary>Which text of a field: 0 help, 1 hyperlink, 2 dynamic help, 3 dynamic title, 4 sort type, 5 multi-select separator.</summary>
    internal static string ELTERIXDevice_GetFieldText(ElterixDevice* p, int which)
    {
        HostGridColumn c = Column(p);
        if (c == null) return null;
        switch (which)
        {
            case 0: return c.Help;
            case 1: return c.Hyperlink;
            case 2: return c.Help;
            case 4: return c.SortType;
            case 5: return c.Separator;
            default: return null;
        }
    }

    // ---- a field's kind

    internal static int ELTERIXDevice_GetItemType(ElterixDevice* p)
    {
        HostGridColumn c = Column(p);
        return c == null ? 0 : (int)c.Kind;
    }

    /// <summary>Flags of a field: 0 date, 1 large text, 2 dynamic column, 3 optional values, 4 free input,
    /// 5 only free input, 6 notifies the engine, 7 takes duplicate values.</summary>
    internal static int ELTERIXDevice_GetFieldFlag(ElterixDevice* p, int which)
    {
        HostGridColumn c = Column(p);
        if (c == null) return 0;
        switch (which)
        {
            case 0: return c.IsDate ? 1 : 0;
            case 1: return c.IsLargeText ? 1 : 0;
            case 3: return c.Values.Count > 0 ? 1 : 0;
            case 4: return c.FreeInput || c.Values.Count == 0 ? 1 : 0;
            case 5: return c.Values.Count == 0 && !c.IsDate && c.Kind != HostFieldKind.Checkbox ? 1 : 0;
            case 6: return c.NotifyEngine ? 1 : 0;
            default: return 0;
        }
    }

    internal static string[] ELTERIXDevice_GetOptionalValuesArray(ElterixDevice* p)
    {
        HostGridColumn c = Column(p);
        return c == null || c.Values.Count == 0 ? null : c.Values.ToArray();
    }

    internal static int ELTERIXDevice_GetSelectedRowIndex(ElterixDevice* p)
    {
        HostGridCell cell = Cell(p);
        return cell == null ? -1 : cell.SelectedRowIndex;
    }

    internal static void ELTERIXDevice_SetSelectedRowIndex(ElterixDevice* p, int index)
    {
        HostGridCell cell = Cell(p);
        if (cell != null) cell.SelectedRowIndex = index;
    }

    // ---- a field's colours (ARGB; 0 when the field has none)

    /// <summary>Which colour: 0 background, 1 and 2 the column header's gradient, 3 font.</summary>
    internal static int ELTERIXDevice_GetFieldColor(ElterixDevice* p, int which)
    {
        HostGridColumn c = Column(p);
        if (c == null) return 0;
        if (which == 0)
        {
            if (c.Color.HasValue) return c.Color.Value.ToArgb();
            HostGridCell cell = Cell(p);
            bool readOnly = c.ReadOnly || (cell != null && cell.State == 1);
            return readOnly ? System.Drawing.Color.FromArgb(240, 240, 240).ToArgb() : System.Drawing.Color.White.ToArgb();
        }
        return 0;
    }

    // ---- a device in the grid

    internal static int ELTERIXDevice_IsClrDefaultMenuItemEnabled(ElterixDevice* p, int item)
    {
        HostDevice d = Dev(p);
        return d != null && !(d is HostGridCell) ? 1 : 0;
    }

    /// <summary>Expand All / Collapse All make sense once a son of the device has sons of its own.</summary>
    internal static int ELTERIXDevice_ShowExpandCollapseAll(ElterixDevice* p)
    {
        HostDevice d = Dev(p);
        return d != null && d.Sons.Any(s => s.Sons.Count > 0) ? 1 : 0;
    }

    /// <summary>The engine logs changes (for undo) from the root the grid edits until logging stops.</summary>
    internal static void ELTERIXDevice_StartChangeLogging(ElterixDevice* p)
    {
        HostDevice d = Dev(p);
        if (d != null) HostGridView.ChangeLogRoot = d;
    }

    internal static void ELTERIXDevice_StopChangeLogging()
    {
        HostGridView.ChangeLogRoot = null;
    }

    /// <summary>A template device dropped on the grid of a device: the host attaches nothing by itself, it reports it.</summary>
    internal static void ELTERIXDevice_HandleDropToControl(ElterixDevice* p)
    {
        HostDevice d = Dev(p);
        if (d != null) NativeHost.Log("Host: template dropped on the grid of " + d.Name);
    }

    // ---- an option's value in a column of the options table

    internal static string ELTERIXAction_GetColumnValue(ElterixAction* a, ElterixDevice* column)
    {
        HostAction action = NativeHeap.Get<HostAction>(a);
        HostGridColumn c = Column(column);
        if (action == null || action.Item == null || c == null || c.Property == null) return null;
        HostDevice item = NativeHost.Project == null ? null : NativeHost.Project.Library.DeviceOf(action.Item);
        HostProperty p = item == null ? null : item.FindProperty(c.Property);
        return p == null || p.Value == null ? null : Convert.ToString(p.Value, CultureInfo.InvariantCulture);
    }
}
