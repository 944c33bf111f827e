/*
 * Starts the Main form either as the application's own message loop or as a modal dialog owned by
 * the host's main window. Main runs it standalone with no favorites path, and Invoke chooses the
 * dialog path when EADEngine reports a non-zero window handle.
 */
using EADAPI;
using System;

namespace EADGUI
{
    public static class Program
    {
        [STAThread]
        private static void Main()
        {
            System.Windows.Forms.Application.EnableVisualStyles();
            System.Windows.Forms.Application.SetCompatibleTextRenderingDefault(false);
            System.Windows.Forms.Application.Run(new Main(null));
        }

        [STAThread]
        public static bool Invoke(string favoritesPath)
        {
            if (EADEngine.MainWindowHandle != 0)
            {
                System.Windows.Forms.NativeWindow win = new System.Windows.Forms.NativeWindow();
                // Wrapping the host handle in a NativeWindow gives ShowDialog an owner;
                // ReleaseHandle detaches it afterwards without destroying the window.
                win.AssignHandle(new IntPtr(EADEngine.MainWindowHandle));
                using (Main frm = new Main(favoritesPath))
                {
                    frm.ShowDialog(win);
                }
                win.ReleaseHandle();
            }
            else
            {
                System.Windows.Forms.Application.EnableVisualStyles();
                System.Windows.Forms.Application.SetCompatibleTextRenderingDefault(false);
                // The standalone path passes favoritesPath as well, so it is used with or without a
                // host window.
                using (Main frm = new Main(favoritesPath))
                {
                    System.Windows.Forms.Application.Run(frm);
                }
            }

            return true;
        }
    }
}
