// Stands in for the host's parts that the desktop dialogs of 080 (SoldaLin) reach through DxAPI: the values of a
// graphic style as the format dialog reads them back, the style each graphical object of a drawing is drawn with,
// the layers of a drawing (layer constraints: name, visible, printable, reportable, active, the objects on them),
// the protocol filter of the views (which link protocols are shown and editable on each layer), and the devices
// the find results hid. The stand-in draws no view, so it keeps these and answers them. Compiled into DxAPI.
using System;
using System.Collections.Generic;
using System.Linq;
using Host;

internal static unsafe partial class Module1
{
    // ---- style values read back (GNXGraphicStyle getters)

    internal static uint GS_GetLineColor(GNXGraphicStyle* s) { return S(s).Get("LineColor", 0u); }
    /// <summary>The stored width is in tenths of a point, (enum value + 1) * 10.</summary>
    internal static int GS_GetLineWidth(GNXGraphicStyle* s) { return Math.Max(0, S(s).Get("LineWidth", 10) / 10 - 1); }
    internal static uint GS_GetPenStyle(GNXGraphicStyle* s) { return S(s).Get("LineStyle", 0u); }
    internal static uint GS_GetFillColor(GNXGraphicStyle* s) { return S(s).Get("FillColor", 0xFFFFFFu); }
    internal static uint GS_GetPatternFore(GNXGraphicStyle* s) { return S(s).Get("PatternFore", 0u); }
    internal static uint GS_GetPatternBack(GNXGraphicStyle* s) { return S(s).Get("PatternBack", 0xFFFFFFu); }
    internal static uint GS_GetPattern(GNXGraphicStyle* s) { return S(s).Get("Pattern", 0u); }
    internal static uint GS_GetGradient1(GNXGraphicStyle* s) { return S(s).Get("Gradient1", 0xFFFFFFu); }
    internal static uint GS_GetGradient2(GNXGraphicStyle* s) { return S(s).Get("Gradient2", 0u); }
    internal static void GS_SetGradient2(GNXGraphicStyle* s, uint color) { S(s).Set("Gradient2", color); }
    /// <summary>Horizontal (3) until a gradient type is set.</summary>
    internal static GRADIENT_TYPE GS_GetGradientType(GNXGraphicStyle* s) { return S(s).Get("GradientType", (GRADIENT_TYPE)3); }
    internal static T GS_Get<T>(GNXGraphicStyle* s, string name, T def) { return S(s).Get(name, def); }
    internal static void GS_Set(GNXGraphicStyle* s, string name, object value) { S(s).Set(name, value); }

    /// <summary>The properties whose values differ among the objects a style was gathered from.</summary>
    internal static HashSet<int> GS_Fuzzy(GNXGraphicStyle* s)
    {
        HashSet<int> fuzzy = S(s).Get<HashSet<int>>("Fuzzy", null);
        if (fuzzy == null) S(s).Set("Fuzzy", fuzzy = new HashSet<int>());
        return fuzzy;
    }

    /// <summary>The named values of a style (for comparing the styles of several objects).</summary>
    internal static object GS_Value(GNXGraphicStyle* s, string name) { return S(s).Get<object>(name, null); }

    // ---- the style of each graphical object

    /// <summary>The style an object is drawn with: the document's default until it is given its own.</summary>
    internal static GNXGraphicStyle* GObj_GetStyle(GObj* obj)
    {
        object o = NativeHeap.Get<object>(obj);
        if (o == null) return null;
        HostStyle style;
        if (!HostObjectStyles.Styles.TryGetValue(o, out style))
        {
            style = new HostStyle();
            HostProject project = NativeHost.Project;
            HostStyle doc;
            if (project != null && HostStyle.DocStyles.TryGetValue(project, out doc)) style.CopyFrom(doc);
            HostObjectStyles.Styles[o] = style;
        }
        return (GNXGraphicStyle*)NativeHeap.Ptr(style);
    }

    /// <summary>Gives an object a copy of the style's values.</summary>
    internal static bool GObj_SetStyle(GObj* obj, GNXGraphicStyle* style)
    {
        object o = NativeHeap.Get<object>(obj);
        HostStyle values = NativeHeap.Get<HostStyle>(style);
        if (o == null || values == null) return false;
        HostStyle own = new HostStyle();
        own.CopyFrom(values);
        own.Set("Fuzzy", null);
        HostObjectStyles.Styles[o] = own;
        return true;
    }

    /// <summary>The host object a pointer names (a device, a link, a drawing), or null.</summary>
    internal static object HostObjectOf(void* p) { return p == null ? null : NativeHeap.Get<object>(p); }

    internal static void* PointerOf(object o) { return o == null ? null : DxClasses.Of(o); }
}

/// <summary>The styles given to the graphical objects of the open drawings.</summary>
internal static class HostObjectStyles
{
    public static readonly Dictionary<object, HostStyle> Styles = new Dictionary<object, HostStyle>();
}

/// <summary>A layer of a drawing: a constraint holding the objects placed on it, with its switches.</summary>
internal class HostLayer
{
    /// <summary>The constraint sub-type that marks a layer among a drawing's constraints.</summary>
    public const int SubType = 1000;

    public static readonly Dictionary<HostConstraint, HostLayer> Of = new Dictionary<HostConstraint, HostLayer>();

    public bool Visible = true;
    public bool Printable = true;
    public bool Reportable = true;
    public bool Active;
}

/// <summary>The link protocols of the open project and whether each is shown and editable, by view layer.</summary>
internal static class HostProtocols
{
    private static readonly Dictionary<int, Dictionary<string, bool[]>> states = new Dictionary<int, Dictionary<string, bool[]>>();

    /// <summary>The protocols of the project's links (their media types), each shown and editable at first.</summary>
    public static Dictionary<string, bool[]> OfLayer(int layer)
    {
        Dictionary<string, bool[]> state;
        if (!states.TryGetValue(layer, out state)) states[layer] = state = new Dictionary<string, bool[]>();
        HostProject project = NativeHost.Project;
        IEnumerable<string> protocols = project == null ? Enumerable.Empty<string>()
            : project.Links.Select(l => l.MediaType).Where(m => !string.IsNullOrEmpty(m)).Distinct();
        foreach (string protocol in protocols)
            if (!state.ContainsKey(protocol)) state[protocol] = new[] { true, true };
        return state;
    }
}

/// <summary>The devices hidden from the drawings by the find results.</summary>
internal static class HostHidden
{
    public static readonly HashSet<HostDevice> Devices = new HashSet<HostDevice>();
}
