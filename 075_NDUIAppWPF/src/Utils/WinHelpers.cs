using System;
using System.Collections.Generic;
using System.Threading;
using System.Windows;
using System.Windows.Interop;
using System.Windows.Media;
using System.Windows.Threading;

namespace NDUIApp.WPF.Utils
{
    /// <summary>Window helpers: letting the UI thread work while it waits.</summary>
    public static class WinHelpers
    {
        /// <summary>Runs the UI thread's pending work, then sleeps a little.</summary>
        public static void DoEventAndSleep()
        {
            DispatcherFrame frame = new DispatcherFrame();
            Dispatcher.CurrentDispatcher.BeginInvoke(DispatcherPriority.Background, new Action(() => frame.Continue = false));
            Dispatcher.PushFrame(frame);
            Thread.Sleep(50);
        }
    }

    /// <summary>Visual-tree helpers.</summary>
    public static class TreeHelpers
    {
        /// <summary>Every element below the given one in the visual tree, depth first.</summary>
        public static IEnumerable<DependencyObject> GetVisualChildren(DependencyObject parent)
        {
            for (int i = 0; i < VisualTreeHelper.GetChildrenCount(parent); i++)
            {
                DependencyObject child = VisualTreeHelper.GetChild(parent, i);
                yield return child;
                foreach (DependencyObject grandChild in GetVisualChildren(child))
                    yield return grandChild;
            }
        }
    }

    /// <summary>A WPF window as the owner of a Windows Forms dialog.</summary>
    public class WindowWrapper : System.Windows.Forms.IWin32Window
    {
        public WindowWrapper(Window window)
        {
            Handle = window == null ? IntPtr.Zero : new WindowInteropHelper(window).Handle;
        }

        public IntPtr Handle { get; private set; }
    }
}
