// Stands in for DevExpress.Xpf.Docking (DockLayoutManager, LayoutGroup, LayoutPanel): the layout tree is kept
// (a manager's root group, a group's items, a panel's caption and content); docking and floating only draw.
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;

namespace DevExpress.Xpf.Docking
{
    public abstract class BaseLayoutItem : ContentControl
    {
        public static readonly DependencyProperty CaptionProperty =
            DependencyProperty.Register("Caption", typeof(object), typeof(BaseLayoutItem));

        public object Caption { get { return GetValue(CaptionProperty); } set { SetValue(CaptionProperty, value); } }
    }

    public partial class LayoutPanel : BaseLayoutItem
    {
    }

    [ContentProperty("Items")]
    public class LayoutGroup : BaseLayoutItem
    {
        private readonly ObservableCollection<BaseLayoutItem> _items = new ObservableCollection<BaseLayoutItem>();

        public ObservableCollection<BaseLayoutItem> Items { get { return _items; } }

        public Orientation Orientation { get; set; }
    }

    [ContentProperty("LayoutRoot")]
    public partial class DockLayoutManager : Control
    {
        public LayoutGroup LayoutRoot { get; set; }
    }
}
