// Stand-in for WPF's window and message-box option enums (PresentationFramework) under Mono: the same values,
// so that signatures naming them (110's dialog service) load in the tests.
namespace System.Windows
{
    public enum ResizeMode { NoResize = 0, CanMinimize = 1, CanResize = 2, CanResizeWithGrip = 3 }

    public enum WindowStartupLocation { Manual = 0, CenterScreen = 1, CenterOwner = 2 }

    [Flags]
    public enum MessageBoxOptions { None = 0, DefaultDesktopOnly = 0x20000, RightAlign = 0x80000, RtlReading = 0x100000, ServiceNotification = 0x200000 }
}
