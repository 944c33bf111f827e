// Stands in for DevExpress.Xpf.Grid data controls (DataControlBase, GridDataControlBase, GridControl,
// TreeListControl): a control keeps its rows (ItemsSource; a row handle is the row's index), its columns, its
// view, the selected row and the list of selected rows, reads cell values by field name, and saves and restores
// its column layout as XML.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Xml.Linq;

namespace DevExpress.Xpf.Grid
{
    public abstract partial class DataControlBase : Control
    {
        public static readonly DependencyProperty ItemsSourceProperty = DependencyProperty.Register("ItemsSource", typeof(object), typeof(DataControlBase));
        public static readonly DependencyProperty SelectedItemProperty = DependencyProperty.Register("SelectedItem", typeof(object), typeof(DataControlBase));
        public static readonly DependencyProperty SelectedItemsProperty = DependencyProperty.Register("SelectedItems", typeof(IList), typeof(DataControlBase));

        private DataViewBase _view;

        public object ItemsSource { get { return GetValue(ItemsSourceProperty); } set { SetValue(ItemsSourceProperty, value); } }

        public object SelectedItem { get { return GetValue(SelectedItemProperty); } set { SetValue(SelectedItemProperty, value); } }

        public IList SelectedItems { get { return (IList)GetValue(SelectedItemsProperty); } set { SetValue(SelectedItemsProperty, value); } }

        public DataViewBase View
        {
            get { return _view; }
            set
            {
                if (_view != null) _view.DataControl = null;
                _view = value;
                if (_view != null) _view.DataControl = this;
            }
        }

        /// <summary>
        /// Counts every item of ItemsSource, whereas DevExpress counts only the rows shown after
        /// filtering and grouping.
        /// </summary>
        public int VisibleRowCount { get { return Rows.Count; } }

        protected IList<object> Rows
        {
            get
            {
                var source = ItemsSource as IEnumerable;
                return source == null ? new List<object>() : source.Cast<object>().ToList();
            }
        }

        /// <summary>
        /// Treats the handle as a plain index into ItemsSource in source order and ignores
        /// SortInfo, whereas DevExpress row handles follow the sorted and filtered rows and give
        /// group rows negative handles.
        /// </summary>
        public object GetRow(int rowHandle)
        {
            var rows = Rows;
            return rowHandle >= 0 && rowHandle < rows.Count ? rows[rowHandle] : null;
        }

        public object GetCellValue(int rowHandle, string fieldName)
        {
            object row = GetRow(rowHandle);
            if (row == null || string.IsNullOrEmpty(fieldName)) return null;
            PropertyDescriptor property = TypeDescriptor.GetProperties(row).Find(fieldName, false);
            return property == null ? null : property.GetValue(row);
        }

        public object GetCellValue(int rowHandle, ColumnBase column)
        {
            return column == null ? null : GetCellValue(rowHandle, column.FieldName);
        }
    }

    public abstract class GridDataControlBase : DataControlBase
    {
        protected abstract IEnumerable<ColumnBase> ColumnsCore { get; }

        /// <summary>
        /// Writes only these five attributes per column under a Layout root. This is not the
        /// DevExpress layout format, so a layout saved by one is not read back by the other.
        /// </summary>
        public void SaveLayoutToXml(string path)
        {
            var layout = new XElement("Layout",
                ColumnsCore.Select(c => new XElement("Column",
                    new XAttribute("FieldName", c.FieldName ?? string.Empty),
                    new XAttribute("Visible", c.Visible),
                    new XAttribute("VisibleIndex", c.VisibleIndex),
                    new XAttribute("Width", c.Width.Value.ToString(CultureInfo.InvariantCulture)),
                    new XAttribute("Fixed", c.Fixed))));
            layout.Save(path);
        }

        public void RestoreLayoutFromXml(string path)
        {
            var layout = XElement.Load(path);
            foreach (var saved in layout.Elements("Column"))
            {
                var column = ColumnsCore.FirstOrDefault(c => (c.FieldName ?? string.Empty) == (string)saved.Attribute("FieldName"));
                if (column == null) continue;
                column.Visible = (bool)saved.Attribute("Visible");
                column.VisibleIndex = (int)saved.Attribute("VisibleIndex");
                column.Width = double.Parse((string)saved.Attribute("Width"), CultureInfo.InvariantCulture);
                column.Fixed = (FixedStyle)Enum.Parse(typeof(FixedStyle), (string)saved.Attribute("Fixed"));
            }
        }
    }

    public partial class GridControl : GridDataControlBase
    {
        private readonly GridColumnCollection _columns = new GridColumnCollection();
        private readonly GridSortInfoCollection _sortInfo = new GridSortInfoCollection();

        public GridControl()
        {
            View = new TableView();
        }

        public GridColumnCollection Columns { get { return _columns; } }

        public GridSortInfoCollection SortInfo { get { return _sortInfo; } }

        protected override IEnumerable<ColumnBase> ColumnsCore { get { return _columns; } }
    }

    public partial class TreeListControl : GridDataControlBase
    {
        private readonly TreeListColumnCollection _columns = new TreeListColumnCollection();

        public TreeListControl()
        {
            View = new TreeListView();
        }

        public TreeListColumnCollection Columns { get { return _columns; } }

        protected override IEnumerable<ColumnBase> ColumnsCore { get { return _columns; } }
    }
}
