using System;
using System.Runtime.InteropServices;

namespace Solbetia.Foundation.WPF.Core.Win32
{
    /// <summary>
    /// Screen point as user32 returns it; the drag feedback window follows it.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    internal struct POINT
    {
        public int X;
        public int Y;
    }

    /// <summary>
    /// The user32 calls the drag-and-drop feedback makes: the cursor position and the window's extended style.
    /// </summary>
    internal static class NativeMethods
    {
        [DllImport("user32.dll")]
        [return: MarshalAs(UnmanagedType.Bool)]
        internal static extern bool GetCursorPos(out POINT pt);

        [DllImport("user32.dll", SetLastError = true)]
        internal static extern int GetWindowLong(IntPtr hWnd, int nIndex);

        [DllImport("user32.dll", SetLastError = true)]
        internal static extern int SetWindowLong(HandleRef hWnd, int nIndex, int dwNewLong);
    }
}
