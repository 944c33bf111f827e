// Stands in for the host's filter tool bar and its protocol filter; the stand-in shows no tool bars,
// so there is no filter bar to refresh. Compiled into DxAPI.
public unsafe struct GUFilterBar
{
}

internal static unsafe partial class Module1
{
    /// <summary>The main frame's filter bar: none.</summary>
    internal static GUFilterBar* GetFilterBar() { return null; }

    internal static void GUProtocolFilter_Closed(GUProtocolFilter* filter) { }

    internal static void GUProtocolFilter_RefreshView(GUProtocolFilter* filter, int visible) { }
}
