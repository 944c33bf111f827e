using System;
using System.Windows.Forms;

namespace SalesforceConnectorDesktopUtils.Customizer
{
    /// <summary>
    /// A message box that stays above every window, owned by the given window handle when one is
    /// given (0 for none).
    /// </summary>
    public static class TopMostMessageBox
    {
        public static DialogResult Show(long ownerHandle, string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon)
        {
            using (Form topMost = new Form { TopMost = true, ShowInTaskbar = false, Opacity = 0, StartPosition = FormStartPosition.CenterScreen })
            {
                NativeWindow owner = null;
                if (ownerHandle != 0)
                {
                    owner = new NativeWindow();
                    owner.AssignHandle(new IntPtr(ownerHandle));
                }
                try
                {
                    topMost.Show(owner);
                    return MessageBox.Show(topMost, text, caption, buttons, icon);
                }
                finally
                {
                    if (owner != null) owner.ReleaseHandle();
                }
            }
        }
    }
}
