/*
 * Extension helpers: one brings a process's main window forward through user32's
 * SwitchToThisWindow, and the other deletes a file even when it is read-only.
 */
using System;
using System.IO;
using System.Diagnostics;
using System.Runtime.InteropServices;

namespace Solbetia.Extensions
{
    public static class ExtensionMethods
    {
        [DllImport("user32.dll", EntryPoint = "SwitchToThisWindow")]
        public static extern void SwitchToThisWindow(IntPtr hWnd, bool fAltTab);

        public static void SetFocus(this Process proc)
        {
            SwitchToThisWindow(proc.MainWindowHandle, true);
        }

        public static void DeletePermanent(this FileInfo fi)
        {
            // A null or missing file returns quietly instead of throwing.
            if (fi == null || !fi.Exists)
                return;

            // A read-only file cannot be deleted, so the flag is cleared first.
            fi.IsReadOnly = false;
            fi.Delete();
        }
    }
}
