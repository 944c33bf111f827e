// Stands in for DevExpress.Xpf.Grid visual parts (rows, headers, cell presenters, detail expanders, summary
// items, detail descriptors): they only draw in the real grid, so here they are plain WPF elements.
using System.Windows;
using System.Windows.Controls;

namespace DevExpress.Xpf.Grid
{
    public class GridRow : Control
    {
    }

    public class GridRowContent : ContentControl
    {
    }

    public class GridColumnHeader : ContentControl
    {
    }

    public class CellContentPresenter : ContentPresenter
    {
    }

    public class GridDetailExpandButton : Control
    {
    }

    public class GridSummaryItem : FrameworkContentElement
    {
    }

    public class ContentDetailDescriptor : FrameworkContentElement
    {
    }
}
