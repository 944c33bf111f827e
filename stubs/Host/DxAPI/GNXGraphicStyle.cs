// Stands in for the host's GNXGraphicStyle, the line, fill and image style of a graphical object, and
// its accessors DxAPI's GraphicStyle calls. A pointer to it names a HostStyle, which keeps each value
// the style was given (the stand-in draws nothing with it). Compiled into DxAPI.
using System.Collections.Generic;
using Host;

/// <summary>
/// Each style pointer resolves through NativeHeap to a HostStyle, which keeps every value set under
/// a name and hands back the caller's default for a name never set, so a fresh style reads, for
/// example, FillAlpha 255 and Gamma 100. The Supports functions give 1 whatever the style, and
/// nothing is drawn from these values. Copying a style replaces all its values and shares the
/// source's shadow object, while setting a shadow stores a separate copy and a null shadow clears
/// it. Each project's default document style is made empty on first request and copied in or out as
/// a whole.
/// </summary>
public struct GNXGraphicStyle
{
}

/// <summary>The values of a graphic style by name; a value never set reads as its default.</summary>
internal class HostStyle
{
    private readonly Dictionary<string, object> values = new Dictionary<string, object>();

    public HostStyle Shadow { get; set; }
    public int Touched { get; set; }

    public T Get<T>(string name, T def)
    {
        object v;
        return values.TryGetValue(name, out v) ? (T)v : def;
    }

    public void Set(string name, object value)
    {
        values[name] = value;
    }

    public void CopyFrom(HostStyle other)
    {
        values.Clear();
        foreach (KeyValuePair<string, object> v in other.values) values[v.Key] = v.Value;
        Shadow = other.Shadow;
    }

    /// <summary>The default style of each open project's document.</summary>
    public static readonly Dictionary<HostProject, HostStyle> DocStyles = new Dictionary<HostProject, HostStyle>();
}

internal static unsafe partial class Module1
{
    private static HostStyle S(GNXGraphicStyle* p) { return NativeHeap.Get<HostStyle>(p); }

    /// <summary>A new style with default values.</summary>
    internal static GNXGraphicStyle* NewGraphicStyle() { return (GNXGraphicStyle*)NativeHeap.Ptr(new HostStyle()); }

    /// <summary>Copies one style's values into another (GNXGraphicStyle::operator=).</summary>
    internal static void CopyGraphicStyle(GNXGraphicStyle* dst, GNXGraphicStyle* src)
    {
        if (S(dst) != null && S(src) != null) S(dst).CopyFrom(S(src));
    }

    internal static void GNXGraphicStyle_Touch(GNXGraphicStyle* s) { S(s).Touched++; }
    internal static void GNXGraphicStyle_SetState(GNXGraphicStyle* s, GNXStyleState.State state) { S(s).Set("State", state); }
    internal static int GNXGraphicStyle_HasOutLine(GNXGraphicStyle* s) { return S(s).Get("OutLine", 1); }
    internal static void GNXGraphicStyle_SetOutLine(GNXGraphicStyle* s, int v) { S(s).Set("OutLine", v); }
    internal static void GNXGraphicStyle_SetLineColor(GNXGraphicStyle* s, uint color) { S(s).Set("LineColor", color); }
    /// <summary>Line width of a DxAPILineWidth value, in tenths of a point (the enum counts from 0).</summary>
    internal static int ConvertLineWidth(int lineWidth) { return (lineWidth + 1) * 10; }
    internal static void GNXGraphicStyle_SetLineWidth(GNXGraphicStyle* s, int width) { S(s).Set("LineWidth", width); }
    internal static int GNXGraphicStyle_SupportsArrow(GNXGraphicStyle* s) { return 1; }
    internal static ArrowType GNXGraphicStyle_GetArrow(GNXGraphicStyle* s) { return S(s).Get("Arrow", ArrowType.None); }
    internal static void GNXGraphicStyle_SetArrow(GNXGraphicStyle* s, ArrowType v) { S(s).Set("Arrow", v); }
    internal static ArrowSize GNXGraphicStyle_GetArrowSize(GNXGraphicStyle* s) { return S(s).Get("ArrowSize", ArrowSize.Medium); }
    internal static void GNXGraphicStyle_SetArrowSize(GNXGraphicStyle* s, ArrowSize v) { S(s).Set("ArrowSize", v); }
    internal static void GNXGraphicStyle_SetLineStyle(GNXGraphicStyle* s, uint penStyle) { S(s).Set("LineStyle", penStyle); }
    internal static int GNXGraphicStyle_SupportsLineRoundness(GNXGraphicStyle* s) { return 1; }
    internal static int GNXGraphicStyle_SupportsFill(GNXGraphicStyle* s) { return 1; }
    internal static GFillType GNXGraphicStyle_GetFillType(GNXGraphicStyle* s) { return S(s).Get("FillType", GFillType.FillNone); }
    internal static void GNXGraphicStyle_SetFillType(GNXGraphicStyle* s, GFillType v) { S(s).Set("FillType", v); }
    internal static void GNXGraphicStyle_SetFillColor(GNXGraphicStyle* s, uint color) { S(s).Set("FillColor", color); }
    internal static byte GNXGraphicStyle_GetFillAlpha(GNXGraphicStyle* s) { return S(s).Get("FillAlpha", (byte)255); }
    internal static void GNXGraphicStyle_SetFillAlpha(GNXGraphicStyle* s, byte v) { S(s).Set("FillAlpha", v); }
    internal static void GNXGraphicStyle_SetPatternForeColor(GNXGraphicStyle* s, uint color) { S(s).Set("PatternFore", color); }
    internal static void GNXGraphicStyle_SetPatternBackColor(GNXGraphicStyle* s, uint color) { S(s).Set("PatternBack", color); }
    internal static void GNXGraphicStyle_SetPattern(GNXGraphicStyle* s, uint resourceId) { S(s).Set("Pattern", resourceId); }
    internal static void GNXGraphicStyle_SetGradientColor1(GNXGraphicStyle* s, uint color) { S(s).Set("Gradient1", color); }
    internal static void GNXGraphicStyle_SetGradientType(GNXGraphicStyle* s, GRADIENT_TYPE v) { S(s).Set("GradientType", v); }
    internal static void GNXGraphicStyle_SetGradientForward(GNXGraphicStyle* s, int v) { S(s).Set("GradientForward", v); }
    internal static void GNXGraphicStyle_SetGradientCentered(GNXGraphicStyle* s, int v) { S(s).Set("GradientCentered", v); }
    internal static int GNXGraphicStyle_SupportsImageEffects(GNXGraphicStyle* s) { return 1; }
    internal static byte GNXGraphicStyle_GetImageAlpha(GNXGraphicStyle* s) { return S(s).Get("ImageAlpha", (byte)255); }
    internal static void GNXGraphicStyle_SetImageAlpha(GNXGraphicStyle* s, byte v) { S(s).Set("ImageAlpha", v); }
    internal static int GNXGraphicStyle_GetContrast(GNXGraphicStyle* s) { return S(s).Get("Contrast", 0); }
    internal static void GNXGraphicStyle_SetContrast(GNXGraphicStyle* s, int v) { S(s).Set("Contrast", v); }
    internal static int GNXGraphicStyle_GetIntensity(GNXGraphicStyle* s) { return S(s).Get("Intensity", 0); }
    internal static void GNXGraphicStyle_SetIntensity(GNXGraphicStyle* s, int v) { S(s).Set("Intensity", v); }
    internal static uint GNXGraphicStyle_GetGamma(GNXGraphicStyle* s) { return S(s).Get("Gamma", 100u); }
    internal static void GNXGraphicStyle_SetGamma(GNXGraphicStyle* s, uint v) { S(s).Set("Gamma", v); }
    internal static int GNXGraphicStyle_GetSharpness(GNXGraphicStyle* s) { return S(s).Get("Sharpness", 0); }
    internal static void GNXGraphicStyle_SetSharpness(GNXGraphicStyle* s, int v) { S(s).Set("Sharpness", v); }

    /// <summary>The shadow style: get, set (a copy, or none), whether a style casts one, make it visible.</summary>
    internal static GNXGraphicStyle* GNXGraphicStyle_GetShadowStyle(GNXGraphicStyle* s)
    {
        return S(s).Shadow == null ? null : (GNXGraphicStyle*)NativeHeap.Ptr(S(s).Shadow);
    }

    internal static void GNXGraphicStyle_SetShadowStyle(GNXGraphicStyle* s, GNXGraphicStyle* shadow)
    {
        if (shadow == null) { S(s).Shadow = null; return; }
        HostStyle copy = new HostStyle();
        copy.CopyFrom(S(shadow));
        S(s).Shadow = copy;
    }

    internal static int GNXGraphicStyle_HasFill(GNXGraphicStyle* s) { return S(s).Get("FillType", GFillType.FillNone) != GFillType.FillNone ? 1 : 0; }

    internal static void GNXGraphicStyle_ShowShadow(GNXGraphicStyle* s) { S(s).Set("ShadowVisible", 1); }

    private static HostStyle DocStyle(GDocBase* doc)
    {
        HostProject p = NativeHeap.Get<HostProject>(doc);
        HostStyle style;
        if (!HostStyle.DocStyles.TryGetValue(p, out style)) HostStyle.DocStyles[p] = style = new HostStyle();
        return style;
    }

    /// <summary>GDocBase::GetDefaultStyle / SetDefaultStyle.</summary>
    internal static void GDocBase_GetDefaultStyle(GDocBase* doc, GNXGraphicStyle* s) { S(s).CopyFrom(DocStyle(doc)); }

    internal static void GDocBase_SetDefaultStyle(GDocBase* doc, GNXGraphicStyle* s) { DocStyle(doc).CopyFrom(S(s)); }
}
