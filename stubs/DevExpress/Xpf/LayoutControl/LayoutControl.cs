// Stands in for DevExpress.Xpf.LayoutControl.LayoutControl, a panel that lays out its items; 063's localizer only
// imports its namespace. A plain stack panel here.
using System.Windows.Controls;

namespace DevExpress.Xpf.LayoutControl
{
    public class LayoutControl : StackPanel
    {
    }
}
