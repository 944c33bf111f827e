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
    internal static int CObject_IsKindOf(CObject* obj, CRuntimeClass* cls)
    {
        return DxClasses.IsKindOf(obj, NativeHeap.Get<HostClass>(cls)) ? 1 : 0;
    }

    internal static CRuntimeClass* GGraphicalLabel_GetThisClass() { return DxClasses.Ptr(DxClasses.GGraphicalLabel); }

    internal static CRuntimeClass* GLabel_GetThisClass() { return DxClasses.Ptr(DxClasses.GLabel); }

    internal static CRuntimeClass* GLink_GetThisClass() { return DxClasses.Ptr(DxClasses.GLink); }

    internal static CRuntimeClass* GPoly_GetThisClass() { return DxClasses.Ptr(DxClasses.GPoly); }

    internal static CRuntimeClass* GDrawingInst_GetThisClass() { return DxClasses.Ptr(DxClasses.GDrawingInst); }

    internal static CRuntimeClass* GInst_GetThisClass() { return DxClasses.Ptr(DxClasses.GInst); }

    internal static CRuntimeClass* GWiringCloset_GetThisClass() { return DxClasses.Ptr(DxClasses.GWiringCloset); }

    internal static CRuntimeClass* GRect_GetThisClass() { return DxClasses.Ptr(DxClasses.GRect); }

    /// <summary>GRect::HasText / GetText: the stand-in's rectangles carry no text label.</summary>
    internal static int GRect_HasText(GObj* rect) { return 0; }

    internal static GLabel* GRect_GetText(GObj* rect) { return null; }
}

/// <summary>Where the graphical objects lie on their drawings, and the attributes of links.</summary>
internal static class HostGraphics
{
    public static readonly System.Collections.Generic.Dictionary<object, System.Drawing.RectangleF> Bounds =
        new System.Collections.Generic.Dictionary<object, System.Drawing.RectangleF>();
    public static readonly System.Collections.Generic.Dictionary<HostLink, System.Collections.Generic.Dictionary<string, string>> LinkAttributes =
        new System.Collections.Generic.Dictionary<HostLink, System.Collections.Generic.Dictionary<string, string>>();
    public static readonly System.Collections.Generic.Dictionary<object, int> GraphicLabels = new System.Collections.Generic.Dictionary<object, int>();

    /// <summary>The bounds of a device (placed in a row across its drawing at first; a component
    /// inside its parent) or of a link (the box between its two ends).</summary>
    public static System.Drawing.RectangleF Of(object o)
    {
        System.Drawing.RectangleF r;
        if (Bounds.TryGetValue(o, out r)) return r;
        HostDevice d = o as HostDevice;
        if (d != null && d.Parent != null)
        {
            int place = d.Parent.Sons.IndexOf(d);
            if (d.Parent.Entry == null) return new System.Drawing.RectangleF(20 + 150 * place, 40, 96, 96);
            System.Drawing.RectangleF p = Of(d.Parent);
            return new System.Drawing.RectangleF(p.X + 4, p.Y + 4 + 16 * place, p.Width - 8, 14);
        }
        HostLink l = o as HostLink;
        if (l != null)
        {
            System.Drawing.RectangleF a = Of(l.From.Device), b = Of(l.To.Device);
            return System.Drawing.RectangleF.Union(a, b);
        }
        return System.Drawing.RectangleF.Empty;
    }
}

internal static unsafe partial class Module1
{
    /// <summary>The device a component shape sits in, or null for a shape placed on the drawing.</summary>
    internal static GObj* GObj_GetParent(GObj* obj)
    {
        HostDevice d = NativeHeap.Get<HostDevice>(obj);
        return d != null && d.Parent != null && d.Parent.Entry != null ? (GObj*)DxClasses.Of(d.Parent) : null;
    }

    internal static System.Drawing.RectangleF GObj_GetBounds(GObj* obj, bool withLabels)
    {
        object o = NativeHeap.Get<object>(obj);
        System.Drawing.RectangleF r = o == null ? System.Drawing.RectangleF.Empty : HostGraphics.Of(o);
        int labels;
        if (withLabels && o != null && HostGraphics.GraphicLabels.TryGetValue(o, out labels)) r.Height += 16 * labels;
        return r;
    }

    internal static void GObj_SetBounds(GObj* obj, System.Drawing.RectangleF bounds)
    {
        object o = NativeHeap.Get<object>(obj);
        if (o != null) HostGraphics.Bounds[o] = bounds;
    }

    /// <summary>An attribute of a device, of a drawing (kept on the drawing's root) or of a link; null when missing.</summary>
    internal static string GObj_GetAttribute(GObj* obj, string name)
    {
        object o = NativeHeap.Get<object>(obj);
        HostDevice d = o as HostDevice ?? (o is HostDrawing ? ((HostDrawing)o).Root : null);
        if (d != null)
        {
            HostAttribute a = d.FindAttribute(name);
            return a == null ? null : a.Value;
        }
        System.Collections.Generic.Dictionary<string, string> attrs;
        string value;
        return o is HostLink && HostGraphics.LinkAttributes.TryGetValue((HostLink)o, out attrs) && attrs.TryGetValue(name, out value) ? value : null;
    }

    internal static bool GObj_SetAttribute(GObj* obj, string group, string name, string value)
    {
        object o = NativeHeap.Get<object>(obj);
        HostDevice d = o as HostDevice ?? (o is HostDrawing ? ((HostDrawing)o).Root : null);
        if (d != null)
        {
            HostAttribute a = d.FindAttribute(name);
            if (a != null && a.ReadOnly) return false;
            d.AddAttribute(name, value);
            return true;
        }
        HostLink l = o as HostLink;
        if (l == null) return false;
        System.Collections.Generic.Dictionary<string, string> attrs;
        if (!HostGraphics.LinkAttributes.TryGetValue(l, out attrs)) HostGraphics.LinkAttributes[l] = attrs = new System.Collections.Generic.Dictionary<string, string>();
        attrs[name] = value;
        return true;
    }

    /// <summary>Adds a graphic label (drawn from a symbol) under the shape; the stand-in counts them.</summary>
    internal static bool GObj_AddGraphicLabel(GObj* obj, string symbolPath, string nameId, System.Drawing.Size size, int slot)
    {
        object o = NativeHeap.Get<object>(obj);
        if (o == null) return false;
        int n;
        HostGraphics.GraphicLabels.TryGetValue(o, out n);
        HostGraphics.GraphicLabels[o] = n + 1;
        return true;
    }
}
