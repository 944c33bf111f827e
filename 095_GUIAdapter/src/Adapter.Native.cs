using System;
using static Module1;

namespace GUIAdapter
{
    public partial class Adapter
    {
        /// <summary>
        /// Shows the host's busy indicator with a caption and a message over the window whose handle
        /// is given (an IntPtr); with none, over the host's main window. Destroy closes it.
        /// </summary>
        public unsafe static void Init(string caption, string msg, ValueType parentHwnd)
        {
            int handle = parentHwnd is IntPtr ? (int)((IntPtr)parentHwnd).ToInt64() : (parentHwnd == null ? 0 : Convert.ToInt32(parentHwnd));
            fixed (char* c = caption ?? "", m = msg ?? "")
            {
                ShowBusyIndicator(c, m, handle);
            }
        }

        /// <summary>
        /// Progress of the running operation: the message goes to the busy indicator, and isCanceled
        /// is set once the user has pressed its Cancel button.
        /// </summary>
        public unsafe static void ProgressCallbackMethod(string progressMsg, ref bool isCanceled)
        {
            fixed (char* m = progressMsg ?? "")
            {
                isCanceled = BusyIndicator_SetMessage(m) != 0;
            }
        }
    }
}
