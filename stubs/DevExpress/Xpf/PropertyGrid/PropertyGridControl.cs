// Stands in for DevExpress.Xpf.PropertyGrid.PropertyGridControl, which edits the properties of a selected object;
// 063's localizer only imports its namespace, so nothing of it is called.
using System.Windows.Controls;

namespace DevExpress.Xpf.PropertyGrid
{
    public class PropertyGridControl : Control
    {
    }
}
