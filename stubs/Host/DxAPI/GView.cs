// Stands in for the host's GView, the window showing a drawing, and the view functions DxAPI calls
// (active layer, zoom, invalidate). A pointer to it names the Host.HostDrawing shown; the stand-in
// draws nothing, so zoom and invalidate have nothing to do. Compiled into DxAPI.
using Host;

public struct GView
{
}

internal static unsafe partial class Module1
{
    /// <summary>The run-time class of drawing views.</summary>
    internal static CRuntimeClass* GView_GetThisClass()
    {
        return DxClasses.Ptr(DxClasses.GView);
    }

    /// <summary>GView::GetActiveLayer: the foreground layer (1).</summary>
    internal static int GView_GetActiveLayer(GView* view)
    {
        return 1;
    }

    internal static void GView_ZoomToPage(GView* view) { }

    internal static void GView_Invalidate(GView* view, int erase, int update) { }

    internal static void drj(GView* view, int a, int b, int c) { }
}
