// Stands in for small DevExpress.Xpf.Core controls: the tab control and its items (a WPF TabControl keeps the
// tabs and selection), the pixel snapper (a plain decorator) and the data content presenter.
using System.Windows.Controls;

namespace DevExpress.Xpf.Core
{
    public class DXTabControl : TabControl
    {
        protected override System.Windows.DependencyObject GetContainerForItemOverride()
        {
            return new DXTabItem();
        }

        protected override bool IsItemItsOwnContainerOverride(object item)
        {
            return item is DXTabItem;
        }
    }

    public class DXTabItem : TabItem
    {
    }

    public class MeasurePixelSnapper : Decorator
    {
    }

    public class DataContentPresenter : ContentPresenter
    {
    }
}
