// Stands in for DevExpress.Xpf.Grid columns (ColumnBase, GridColumn, TreeListColumn, their collections, width,
// fixing and sort info): a column keeps its field name, caption, visibility, size and editing flags.
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Windows;
using DevExpress.Utils;

namespace DevExpress.Xpf.Grid
{
    public enum FixedStyle
    {
        None,
        Left,
        Right
    }

    public enum GridColumnUnitType
    {
        Pixel,
        Star
    }

    public struct GridColumnWidth
    {
        public GridColumnWidth(double value) : this(value, GridColumnUnitType.Pixel)
        {
        }

        public GridColumnWidth(double value, GridColumnUnitType unitType)
        {
            Value = value;
            UnitType = unitType;
        }

        public double Value { get; private set; }

        public GridColumnUnitType UnitType { get; private set; }

        public static implicit operator GridColumnWidth(double value)
        {
            return new GridColumnWidth(value);
        }
    }

    public abstract partial class ColumnBase : FrameworkContentElement
    {
        public static readonly DependencyProperty FieldNameProperty = DependencyProperty.Register("FieldName", typeof(string), typeof(ColumnBase));
        public static readonly DependencyProperty HeaderProperty = DependencyProperty.Register("Header", typeof(object), typeof(ColumnBase));
        public static readonly DependencyProperty VisibleProperty = DependencyProperty.Register("Visible", typeof(bool), typeof(ColumnBase), new PropertyMetadata(true));
        public static readonly DependencyProperty VisibleIndexProperty = DependencyProperty.Register("VisibleIndex", typeof(int), typeof(ColumnBase), new PropertyMetadata(-1));
        public static readonly DependencyProperty ReadOnlyProperty = DependencyProperty.Register("ReadOnly", typeof(bool), typeof(ColumnBase));
        public static readonly DependencyProperty AllowEditingProperty = DependencyProperty.Register("AllowEditing", typeof(DefaultBoolean), typeof(ColumnBase), new PropertyMetadata(DefaultBoolean.Default));
        public static readonly DependencyProperty AllowResizingProperty = DependencyProperty.Register("AllowResizing", typeof(DefaultBoolean), typeof(ColumnBase), new PropertyMetadata(DefaultBoolean.Default));
        public static readonly DependencyProperty AllowMovingProperty = DependencyProperty.Register("AllowMoving", typeof(DefaultBoolean), typeof(ColumnBase), new PropertyMetadata(DefaultBoolean.Default));
        public static readonly DependencyProperty FixedWidthProperty = DependencyProperty.Register("FixedWidth", typeof(bool), typeof(ColumnBase));
        public static readonly DependencyProperty FixedProperty = DependencyProperty.Register("Fixed", typeof(FixedStyle), typeof(ColumnBase), new PropertyMetadata(FixedStyle.None));
        public static readonly DependencyProperty WidthProperty = DependencyProperty.Register("Width", typeof(GridColumnWidth), typeof(ColumnBase), new PropertyMetadata(new GridColumnWidth(double.NaN)));
        public static readonly DependencyProperty MinWidthProperty = DependencyProperty.Register("MinWidth", typeof(double), typeof(ColumnBase), new PropertyMetadata(0d));
        public static readonly DependencyProperty TotalSummaryContentStyleProperty = DependencyProperty.Register("TotalSummaryContentStyle", typeof(Style), typeof(ColumnBase));

        public string FieldName { get { return (string)GetValue(FieldNameProperty); } set { SetValue(FieldNameProperty, value); } }

        public object Header { get { return GetValue(HeaderProperty); } set { SetValue(HeaderProperty, value); } }

        public bool Visible { get { return (bool)GetValue(VisibleProperty); } set { SetValue(VisibleProperty, value); } }

        public int VisibleIndex { get { return (int)GetValue(VisibleIndexProperty); } set { SetValue(VisibleIndexProperty, value); } }

        public bool ReadOnly { get { return (bool)GetValue(ReadOnlyProperty); } set { SetValue(ReadOnlyProperty, value); } }

        public DefaultBoolean AllowEditing { get { return (DefaultBoolean)GetValue(AllowEditingProperty); } set { SetValue(AllowEditingProperty, value); } }

        public DefaultBoolean AllowResizing { get { return (DefaultBoolean)GetValue(AllowResizingProperty); } set { SetValue(AllowResizingProperty, value); } }

        public DefaultBoolean AllowMoving { get { return (DefaultBoolean)GetValue(AllowMovingProperty); } set { SetValue(AllowMovingProperty, value); } }

        public bool FixedWidth { get { return (bool)GetValue(FixedWidthProperty); } set { SetValue(FixedWidthProperty, value); } }

        public FixedStyle Fixed { get { return (FixedStyle)GetValue(FixedProperty); } set { SetValue(FixedProperty, value); } }

        public GridColumnWidth Width { get { return (GridColumnWidth)GetValue(WidthProperty); } set { SetValue(WidthProperty, value); } }

        public double MinWidth { get { return (double)GetValue(MinWidthProperty); } set { SetValue(MinWidthProperty, value); } }

        public Style TotalSummaryContentStyle { get { return (Style)GetValue(TotalSummaryContentStyleProperty); } set { SetValue(TotalSummaryContentStyleProperty, value); } }
    }

    public class GridColumn : ColumnBase
    {
    }

    public class TreeListColumn : ColumnBase
    {
    }

    public class GridColumnCollection : ObservableCollection<GridColumn>
    {
    }

    public class TreeListColumnCollection : ObservableCollection<TreeListColumn>
    {
    }

    public class GridSortInfo
    {
        public string FieldName { get; set; }

        public ListSortDirection SortOrder { get; set; }
    }

    public class GridSortInfoCollection : ObservableCollection<GridSortInfo>
    {
    }
}
