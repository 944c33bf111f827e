/*
 * Shows the detach question as a standard message box owned by the given window, and returns the
 * button the user chose to CRMDetachAction through ICRMDetachGui.
 */
using System.Diagnostics.CodeAnalysis;
using System.Windows.Forms;
using ZenneLia.desktop.crm.interfaces;

namespace ZenneLia.desktop.crm.classes
{
    [ExcludeFromCodeCoverage]
    class CRMDetachGui : ICRMDetachGui
    {
        public System.Windows.Forms.DialogResult AskUserIfToDetach(IWin32Window owner, string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon)
        {
            DialogResult ret = MessageBox.Show(owner, text, caption, buttons, icon);
            return ret;
        }
    }
}
