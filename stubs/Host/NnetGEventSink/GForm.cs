// Stands in for the host's GForm (a CGFormWnd in its CContainerFormView). A pointer to it names the
// Host.HostForm; its window handle sits at byte 32, as in an MFC CWnd (see Host.HostWindow.Pointer).
public struct GForm
{
}
