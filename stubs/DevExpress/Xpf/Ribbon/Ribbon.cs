// Stands in for DevExpress.Xpf.Ribbon controls (RibbonControl, RibbonStatusBarControl): they keep their items;
// the ribbon look is not drawn. IRibbonStatusBarControl and IRibbonWindow are part 103's own fragment.
using System.Collections.ObjectModel;
using System.Windows.Controls;

namespace DevExpress.Xpf.Ribbon
{
    public interface IRibbonControl
    {
    }

    public class RibbonControl : Control, IRibbonControl
    {
        private readonly ObservableCollection<object> _items = new ObservableCollection<object>();

        public ObservableCollection<object> Items { get { return _items; } }
    }

    public class RibbonStatusBarControl : Control
    {
        private readonly ObservableCollection<object> _leftItems = new ObservableCollection<object>();
        private readonly ObservableCollection<object> _rightItems = new ObservableCollection<object>();

        public ObservableCollection<object> LeftItems { get { return _leftItems; } }

        public ObservableCollection<object> RightItems { get { return _rightItems; } }
    }
}
