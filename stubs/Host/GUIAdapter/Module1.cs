// Stands in for the native half of the GUIAdapter mixed assembly (095): the C++ functions its Adapter
// calls (decompiled as Module1) on the host's main window and busy indicator (Host.HostMainWindow,
// Host.HostBusyIndicator). Compiled into 095.
using Host;

internal static unsafe class Module1
{
    /// <summary>The host's CGMainHostWnd; a pointer to it names the Host.HostMainWindow.</summary>
    internal struct GMainHostWnd
    {
    }

    /// <summary>The host's main window, or null when the host shows none.</summary>
    internal static GMainHostWnd* DoBase()
    {
        return (GMainHostWnd*)NativeHeap.Ptr(HostMainWindow.Instance);
    }

    internal static bool IsInternal(GMainHostWnd* wnd)
    {
        HostMainWindow main = NativeHeap.Get<HostMainWindow>(wnd);
        return main != null && main.Internal;
    }

    internal static void BeginOperationInPlace(GMainHostWnd* wnd)
    {
        HostMainWindow main = NativeHeap.Get<HostMainWindow>(wnd);
        if (main != null) main.BeginOperationInPlace();
    }

    internal static void EndOperationInPlace(GMainHostWnd* wnd)
    {
        HostMainWindow main = NativeHeap.Get<HostMainWindow>(wnd);
        if (main != null) main.EndOperationInPlace();
    }

    /// <summary>Shows the busy indicator over the window with the given handle (0: the main window).</summary>
    internal static void ShowBusyIndicator(char* caption, char* message, int parentHandle)
    {
        HostMainWindow main = HostMainWindow.Instance;
        if (parentHandle == 0 && main != null) parentHandle = main.Handle;
        HostBusyIndicator.Show(new string(caption), new string(message), parentHandle);
    }

    /// <summary>Shows a progress message on the busy indicator; 1 when its Cancel button was pressed.</summary>
    internal static int BusyIndicator_SetMessage(char* message)
    {
        HostBusyIndicator busy = HostBusyIndicator.Current;
        if (busy == null) return 0;
        busy.SetMessage(new string(message));
        return busy.Canceled ? 1 : 0;
    }

    internal static void DestroyNative()
    {
        HostBusyIndicator.Hide();
    }
}
