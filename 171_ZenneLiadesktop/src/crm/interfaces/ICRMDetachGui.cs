/*
 * Abstracts the prompt before detaching, taking MessageBox-style arguments and returning a
 * DialogResult.
 */
using System.Windows.Forms;

namespace ZenneLia.desktop.crm.interfaces
{
	public interface ICRMDetachGui
    {
        DialogResult AskUserIfToDetach(IWin32Window owner, string text, string caption,
          MessageBoxButtons buttons, MessageBoxIcon icon);
    }
}
