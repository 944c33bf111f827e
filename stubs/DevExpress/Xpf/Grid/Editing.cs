// Stands in for the editing side of DevExpress.Xpf.Grid: the focused row and column, batched data updates,
// writing a cell (the text converted to the column's property type), row handles by visible index (a row
// handle is the row's index, rows shown in source order), new rows, the cell menu's info, the in-place
// editor settings of a column and copying cells or rows to the clipboard as tab-separated text.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Windows;
using DevExpress.Xpf.Editors.Settings;

namespace DevExpress.Xpf.Grid
{
    public abstract partial class DataControlBase
    {
        private int _dataUpdateDepth;

        public bool IsDataUpdateLocked { get { return _dataUpdateDepth > 0; } }

        /// <summary>
        /// Only counts how deeply BeginDataUpdate calls are nested, and IsDataUpdateLocked reads
        /// that count. In DevExpress the grid also stops reacting to changes in its data until the
        /// outermost EndDataUpdate, which then refreshes it; this stub refreshes nothing.
        /// </summary>
        public void BeginDataUpdate() { _dataUpdateDepth++; }

        public void EndDataUpdate() { if (_dataUpdateDepth > 0) _dataUpdateDepth--; }

        public int GetRowVisibleIndexByHandle(int rowHandle)
        {
            return rowHandle >= 0 && rowHandle < VisibleRowCount ? rowHandle : GridControl.InvalidRowHandle;
        }

        /// <summary>
        /// In DevExpress a row handle and a visible index differ once rows are sorted, filtered or
        /// grouped, and group rows get negative handles. Here both are the row's position in the
        /// source, and a value outside 0 to VisibleRowCount - 1 gives InvalidRowHandle.
        /// </summary>
        public int GetRowHandleByVisibleIndex(int visibleIndex)
        {
            return visibleIndex >= 0 && visibleIndex < VisibleRowCount ? visibleIndex : GridControl.InvalidRowHandle;
        }

        public void SetCellValue(int rowHandle, ColumnBase column, object value)
        {
            object row = GetRow(rowHandle);
            if (row == null || column == null || string.IsNullOrEmpty(column.FieldName)) return;
            PropertyDescriptor property = TypeDescriptor.GetProperties(row).Find(column.FieldName, false);
            if (property == null || property.IsReadOnly) return;
            if (value != null && !property.PropertyType.IsInstanceOfType(value))
                value = property.Converter.ConvertFrom(null, CultureInfo.CurrentCulture, value);
            property.SetValue(row, value);
        }

        /// <summary>Adds a new item of the source's item type at the end of the rows.</summary>
        internal int AddNewRowCore()
        {
            IList list = ItemsSource as IList;
            if (list == null) return GridControl.InvalidRowHandle;
            Type itemType = list.GetType().GetInterfaces().Concat(new[] { list.GetType() })
                .Where(t => t.IsGenericType && t.GetGenericTypeDefinition() == typeof(IList<>))
                .Select(t => t.GetGenericArguments()[0]).FirstOrDefault()
                ?? (list.Count > 0 ? list[list.Count - 1].GetType() : typeof(object));
            list.Add(Activator.CreateInstance(itemType));
            return list.Count - 1;
        }

        internal abstract IEnumerable<ColumnBase> VisibleColumnsCore { get; }

        internal string RowText(int rowHandle, IEnumerable<ColumnBase> columns)
        {
            return string.Join("\t", columns.Select(c => Convert.ToString(GetCellValue(rowHandle, c), CultureInfo.CurrentCulture)));
        }
    }

    public partial class GridControl
    {
        public const int InvalidRowHandle = int.MinValue;

        internal override IEnumerable<ColumnBase> VisibleColumnsCore { get { return Columns.Where(c => c.Visible); } }
    }

    public partial class TreeListControl
    {
        internal override IEnumerable<ColumnBase> VisibleColumnsCore { get { return Columns.Where(c => c.Visible); } }
    }

    public abstract partial class ColumnBase
    {
        public BaseEditSettings EditSettings { get; set; }

        public BaseEditSettings ActualEditSettings { get { return EditSettings ?? new TextEditSettings(); } }

        public object HeaderCaption { get { return Header ?? FieldName; } }
    }

    public partial class GridCellMenuInfo : GridMenuInfo
    {
        public GridCellMenuInfo(ColumnBase column, object row) : base(column)
        {
            Row = row;
        }

        public object Row { get; private set; }
    }

    public class GridPopupMenu : DataControlPopupMenu
    {
        public GridMenuInfo MenuInfo { get; set; }
    }

    public abstract partial class DataViewBase
    {
        public int FocusedRowHandle { get; set; }

        /// <summary>No in-place editor is open in the stand-in, so there is nothing to close.</summary>
        public void CloseEditor()
        {
        }

        internal static void CopyToClipboard(IEnumerable<string> lines)
        {
            string text = string.Join(Environment.NewLine, lines);
            if (text.Length > 0) Clipboard.SetText(text);
        }
    }

    public abstract partial class GridViewBase
    {
        private readonly GridPopupMenu _gridMenu = new GridPopupMenu();

        public GridColumn FocusedColumn { get; set; }

        public GridControl Grid { get { return DataControl as GridControl; } }

        public GridPopupMenu GridMenu { get { return _gridMenu; } }
    }

    public partial class TableView
    {
        private int _selectionDepth;

        public void BeginSelection() { _selectionDepth++; }

        public void EndSelection() { if (_selectionDepth > 0) _selectionDepth--; }

        public void CopySelectedCellsToClipboard()
        {
            CopyToClipboard(GetSelectedCells().GroupBy(c => c.RowHandle).Select(r =>
                string.Join("\t", r.OrderBy(c => c.Column.VisibleIndex).Select(c =>
                    Convert.ToString(DataControl.GetCellValue(c.RowHandle, c.Column), CultureInfo.CurrentCulture)))));
        }

        public void CopyFocusedRowToClipboard()
        {
            if (DataControl != null && DataControl.GetRow(FocusedRowHandle) != null)
                CopyToClipboard(new[] { DataControl.RowText(FocusedRowHandle, DataControl.VisibleColumnsCore) });
        }

        public void AddNewRow()
        {
            if (DataControl != null) FocusedRowHandle = DataControl.AddNewRowCore();
        }

        public void MoveLastRow()
        {
            if (DataControl != null && DataControl.VisibleRowCount > 0) FocusedRowHandle = DataControl.VisibleRowCount - 1;
        }
    }

    public partial class TreeListView
    {
        public void CopySelectedRowsToClipboard()
        {
            if (DataControl == null) return;
            CopyToClipboard(GetSelectedCells().Select(c => c.RowHandle).Distinct()
                .Select(h => DataControl.RowText(h, DataControl.VisibleColumnsCore)));
        }
    }
}

namespace DevExpress.Xpf.Editors.Settings
{
    public partial class LookUpEditSettingsBase
    {
        public object ItemsSource { get; set; }
    }

    public class CheckEditSettings : BaseEditSettings
    {
    }
}
