// Stands in for more of DevExpress.Xpf.Grid, as 101 (Solbetia.WpfControls) uses it: column cell and header
// templates, the control's SelectedItemChanged event, raised when its selected row changes, and the tree list's
// child-nodes selector.
using System.Windows;

namespace DevExpress.Xpf.Grid
{
    public abstract partial class ColumnBase
    {
        public static readonly DependencyProperty CellTemplateProperty = DependencyProperty.Register("CellTemplate", typeof(DataTemplate), typeof(ColumnBase));
        public static readonly DependencyProperty HeaderTemplateProperty = DependencyProperty.Register("HeaderTemplate", typeof(DataTemplate), typeof(ColumnBase));

        public DataTemplate CellTemplate { get { return (DataTemplate)GetValue(CellTemplateProperty); } set { SetValue(CellTemplateProperty, value); } }

        public DataTemplate HeaderTemplate { get { return (DataTemplate)GetValue(HeaderTemplateProperty); } set { SetValue(HeaderTemplateProperty, value); } }
    }

    public delegate void SelectedItemChangedEventHandler(object sender, SelectedItemChangedEventArgs e);

    public class SelectedItemChangedEventArgs : RoutedEventArgs
    {
        public SelectedItemChangedEventArgs(object oldItem, object newItem)
        {
            OldItem = oldItem;
            NewItem = newItem;
        }

        public object OldItem { get; private set; }

        public object NewItem { get; private set; }
    }

    public abstract partial class DataControlBase
    {
        public event SelectedItemChangedEventHandler SelectedItemChanged;

        protected override void OnPropertyChanged(DependencyPropertyChangedEventArgs e)
        {
            base.OnPropertyChanged(e);
            if (e.Property == SelectedItemProperty && SelectedItemChanged != null)
                SelectedItemChanged(this, new SelectedItemChangedEventArgs(e.OldValue, e.NewValue));
        }
    }
}

namespace DevExpress.Xpf.Grid
{
    /// <summary>Gives a tree list the child items of a node's item.</summary>
    public interface IChildNodesSelector
    {
        System.Collections.IEnumerable SelectChildren(object item);
    }
}

namespace DevExpress.Xpf.Grid
{
    using System.Collections.Generic;
    using System.Linq;
    using DevExpress.Xpf.Bars;

    public enum GridMenuType
    {
        Column,
        RowCell,
        GroupPanel,
        TotalSummary,
        FixedTotalSummary,
        GroupFooter
    }

    public partial class GridMenuInfo
    {
        /// <summary>A column header's menu; a cell's menu for GridCellMenuInfo.</summary>
        public virtual GridMenuType MenuType { get { return GridMenuType.Column; } }
    }

    public partial class GridCellMenuInfo
    {
        public override GridMenuType MenuType { get { return GridMenuType.RowCell; } }
    }

    /// <summary>
    /// A menu being shown: its kind, the items it already holds (a handler may hide them) and the
    /// items the handler adds for this showing.
    /// </summary>
    public partial class GridMenuEventArgs
    {
        private readonly BarManagerActionCollection _customizations = new BarManagerActionCollection();
        private readonly List<BarItem> _items = new List<BarItem>();

        public GridMenuEventArgs(GridMenuInfo menuInfo, IEnumerable<BarItem> items) : this(menuInfo)
        {
            if (items != null) _items.AddRange(items);
        }

        public GridMenuType MenuType { get { return MenuInfo == null ? GridMenuType.Column : MenuInfo.MenuType; } }

        public IList<BarItem> Items { get { return _items; } }

        public BarManagerActionCollection Customizations { get { return _customizations; } }
    }

    /// <summary>The data of a cell whose in-place editor is shown.</summary>
    public class EditGridCellData : GridCellData
    {
    }

    public abstract partial class ColumnBase
    {
        /// <summary>The column's width; NaN until one is set (nothing is measured in the stand-in).</summary>
        public double ActualWidth { get { return Width.Value; } }
    }

    public partial class TableView
    {
        public static readonly DependencyProperty IndicatorWidthProperty = DependencyProperty.Register("IndicatorWidth", typeof(double), typeof(TableView), new PropertyMetadata(0d));

        /// <summary>The row indicator's width; 0, as the stand-in draws no indicator column.</summary>
        public double IndicatorWidth { get { return (double)GetValue(IndicatorWidthProperty); } set { SetValue(IndicatorWidthProperty, value); } }
    }
}

namespace DevExpress.Xpf.Grid
{
    using System.Windows;

    /// <summary>How a tree list finds a node's children.</summary>
    public enum TreeDerivationMode
    {
        Selfreference,
        ChildNodesSelector,
        HierarchicalDataTemplate
    }

    public partial class TreeListView
    {
        public static readonly DependencyProperty ChildNodesSelectorProperty = DependencyProperty.Register("ChildNodesSelector", typeof(IChildNodesSelector), typeof(TreeListView));
        public static readonly DependencyProperty TreeDerivationModeProperty = DependencyProperty.Register("TreeDerivationMode", typeof(TreeDerivationMode), typeof(TreeListView), new PropertyMetadata(TreeDerivationMode.Selfreference));

        /// <summary>Gives a node's children (with TreeDerivationMode ChildNodesSelector).</summary>
        public IChildNodesSelector ChildNodesSelector { get { return (IChildNodesSelector)GetValue(ChildNodesSelectorProperty); } set { SetValue(ChildNodesSelectorProperty, value); } }

        public TreeDerivationMode TreeDerivationMode { get { return (TreeDerivationMode)GetValue(TreeDerivationModeProperty); } set { SetValue(TreeDerivationModeProperty, value); } }
    }
}
