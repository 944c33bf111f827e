// Stands in for DevExpress.Xpf.Core.Internal.ItemsSourcePanel: a panel whose children are the UI elements of its
// items source, filled again whenever the source is set.
using System.Collections;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace DevExpress.Xpf.Core.Internal
{
    public class ItemsSourcePanel : Panel
    {
        public static readonly DependencyProperty ItemsSourceProperty =
            DependencyProperty.Register("ItemsSource", typeof(IEnumerable), typeof(ItemsSourcePanel), new PropertyMetadata(null, (d, e) => ((ItemsSourcePanel)d).PopulateChildren()));

        public IEnumerable ItemsSource { get { return (IEnumerable)GetValue(ItemsSourceProperty); } set { SetValue(ItemsSourceProperty, value); } }

        protected virtual void PopulateChildren()
        {
            Children.Clear();
            if (ItemsSource == null) return;
            foreach (var element in ItemsSource.OfType<UIElement>())
            {
                Children.Add(element);
            }
        }
    }
}
