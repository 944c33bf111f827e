// Stands in for DevExpress.Xpf.Editors.Popups.PopupListBox: the list in an editor's drop-down, a WPF ListBox.
using System.Windows.Controls;

namespace DevExpress.Xpf.Editors.Popups
{
    public class PopupListBox : ListBox
    {
    }
}
