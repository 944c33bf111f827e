using System;
namespace ZenviNo
{
    /// <summary>
    /// Wrapper Class that exposes a native window handle as a System.Windows.Forms.IWin32Window,
    /// e.g. to use it as the owner of popup Forms.
    /// </summary>
    public class WindowWrapper : System.Windows.Forms.IWin32Window
    {
        /// <summary>
        /// The handle is stored as given and returned by Handle; this class never checks or
        /// releases it.
        /// </summary>
        public WindowWrapper(IntPtr handle)
        {
            _hwnd = handle;
        }

        public IntPtr Handle
        {
            get
            {
                return _hwnd;
            }
        }

        private IntPtr _hwnd;
    }
}
