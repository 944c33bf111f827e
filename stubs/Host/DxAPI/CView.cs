// Stands in for MFC's CView as the host's main frame hands it out: the active view. A pointer to it names the Host.HostDrawing shown.
// The struct itself holds nothing; the host stand-in gives its pointer meaning (see Host.NativeHeap).
public struct CView
{
}
