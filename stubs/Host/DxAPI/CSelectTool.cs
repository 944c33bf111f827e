// Stands in for the host's CSelectTool, the drawing's select tool, and the mode it is in (kept by the
// main frame). Compiled into DxAPI.
using Host;

public struct CSelectTool
{
    public enum InSelect
    {
        None = 0,
        Replace = 1
    }
}

internal static unsafe partial class Module1
{
    internal static CSelectTool.InSelect CSelectTool_GetInSelect()
    {
        HostMainFrame f = HostMainFrame.Current;
        return f != null && f.ReplaceMode ? CSelectTool.InSelect.Replace : CSelectTool.InSelect.None;
    }

    internal static void CSelectTool_SetInSelect(CSelectTool.InSelect mode)
    {
        HostMainFrame f = HostMainFrame.Current;
        if (f != null) f.ReplaceMode = mode == CSelectTool.InSelect.Replace;
    }
}
