// Stands in for the host's NXIConstraint, a layout constraint a drawing keeps on some of its shapes
// (grouped, aligned, fixed). A pointer to it names a HostConstraint. Compiled into DxAPI.
using System;
using System.Collections.Generic;
using System.Linq;
using Host;

public struct NXIConstraint
{
}

/// <summary>A constraint of a drawing: its sub type and the objects it holds together.</summary>
internal class HostConstraint
{
    public static readonly List<HostConstraint> All = new List<HostConstraint>();

    public HostDrawing Drawing;
    public int SubType;
    public List<object> Targets;
}

internal static unsafe partial class Module1
{
    /// <summary>Adds a layout constraint on objects of the drawing; null when one of them is not on it.</summary>
    internal static NXIConstraint* NXIDrawing_AddConstraint(NXIDrawing* drawing, int subType, List<IntPtr> targets)
    {
        HostDrawing d = NativeHeap.Get<HostDrawing>(drawing);
        if (d == null) return null;
        List<object> objects = targets.Select(t => NativeHeap.Get<object>((void*)t)).ToList();
        if (objects.Any(o => !(o is HostDevice && ((HostDevice)o).Parent == d.Root) && !(o is HostLink))) return null;
        HostConstraint c = new HostConstraint { Drawing = d, SubType = subType, Targets = objects };
        HostConstraint.All.Add(c);
        // The host shows the new constraint on its console: its kind and the objects it holds.
        Console.WriteLine("Drawing " + d.Name + ": " + (DxAPI.DxAPILayoutConstraintType)subType + " constraint on "
            + string.Join(", ", objects.Select(o => o is HostDevice ? ((HostDevice)o).Name : "a link")));
        return (NXIConstraint*)NativeHeap.Ptr(c);
    }
}
