// Stands in for MFC's CWnd as the host hands out its main window (AfxGetMainWnd). A pointer to it
// names the Host.HostMainFrame; its window handle at +32 is that of the host's frame window while it
// is up (HostPaneFrame), else zero.
public struct CWnd
{
}

internal static unsafe partial class Module1
{
    internal static int InvalidateRect(int hwnd, int rect, int erase) { return hwnd != 0 ? 1 : 0; }

    internal static int UpdateWindow(int hwnd) { return hwnd != 0 ? 1 : 0; }

    /// <summary>PostMessageW: there is no window to post to; the message (and what it owns) is dropped.</summary>
    internal static int PostMessageW(int hwnd, uint msg, void* wParam, int lParam) { return 0; }
}
