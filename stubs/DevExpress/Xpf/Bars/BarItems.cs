// Stands in for DevExpress.Xpf.Bars bar items (BarItem, BarButtonItem, ItemClick): an item keeps its name,
// caption, glyph and state, and PerformClick raises ItemClick as a click on it would.
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Media;

namespace DevExpress.Xpf.Bars
{
    public interface IBarItem
    {
    }

    public interface IControllerAction
    {
    }

    public delegate void ItemClickEventHandler(object sender, ItemClickEventArgs e);

    public class ItemClickEventArgs : RoutedEventArgs
    {
        public ItemClickEventArgs(BarItem item)
        {
            Item = item;
        }

        public BarItem Item { get; private set; }
    }

    public abstract partial class BarItem : FrameworkContentElement, IBarItem, IControllerAction
    {
        public static readonly DependencyProperty ContentProperty =
            DependencyProperty.Register("Content", typeof(object), typeof(BarItem));

        public static readonly DependencyProperty GlyphProperty =
            DependencyProperty.Register("Glyph", typeof(ImageSource), typeof(BarItem));

        public object Content
        {
            get { return GetValue(ContentProperty); }
            set { SetValue(ContentProperty, value); }
        }

        public ImageSource Glyph
        {
            get { return (ImageSource)GetValue(GlyphProperty); }
            set { SetValue(GlyphProperty, value); }
        }

        public event ItemClickEventHandler ItemClick;

        public void PerformClick()
        {
            if (ItemClick != null)
            {
                ItemClick(this, new ItemClickEventArgs(this));
            }
        }
    }

    public partial class BarButtonItem : BarItem
    {
    }

    /// <summary>Items and actions a menu customization adds.</summary>
    public class BarManagerActionCollection : ObservableCollection<IControllerAction>
    {
    }

    public class PopupMenu : FrameworkContentElement
    {
        private readonly ObservableCollection<IBarItem> _items = new ObservableCollection<IBarItem>();

        public ObservableCollection<IBarItem> Items { get { return _items; } }
    }

    public enum MDIMergeStyle
    {
        Always,
        WhenLoaded,
        WhenChildActivated,
        WhenLoadedOrChildActivated,
        Never
    }
}
