/*
 * Dialog code-behind for editing a grid of IP ranges before import. Save and Cancel close the
 * window with DialogResult true or false. Clipboard pastes and Delete-key presses become calls on
 * ImportRangesViewModel, and the grid's own paste handling is suppressed. Deletion splits the
 * selection per row: rows with every column selected are deleted whole, and other rows pass their
 * selected column indexes on for field deletion. The parameterless constructor leaves the view
 * model null, so those handlers rely on the other constructor.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using DevExpress.Xpf.Grid;
using log4net;
using NDUIApp.WPF.ViewModels;

namespace NDUIApp.WPF.Views
{
    /// <summary>
    /// Interaction logic for ImportRangesView.xaml
    /// </summary>
    public partial class ImportRangesView
    {
        protected static readonly ILog _log = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
        #region --- Ctor ---

        /// <summary>
        /// Set only by the second constructor and also used as DataContext, so bindings and
        /// handlers share one instance.
        /// </summary>
        private readonly ImportRangesViewModel _viewModel;

        public ImportRangesView()
        {
            InitializeComponent();
        }

        public ImportRangesView(ImportRangesViewModel viewModel)
        {
            InitializeComponent();
            _viewModel = viewModel;
            DataContext = viewModel;
        }

        #endregion
        #region ---- UI Event Handlers
        private void CancelButton_OnClick(object sender, RoutedEventArgs e)
        {
            DialogResult = false;
            Close();
        }

        private void SaveButton_OnClick(object sender, RoutedEventArgs e)
        {
            DialogResult = true;
            Close();
        }

        private void RangesGridControl_OnPastingFromClipboard(object sender, PastingFromClipboardEventArgs e)
        {
            try
            {
                // Reads the clipboard directly instead of relying on the grid's own paste
                // handling.
                string text = System.Windows.Clipboard.GetText();
                if (String.IsNullOrWhiteSpace(text))
                    return;

                // Splitting on both CR and LF with empty entries removed gives one entry per
                // non-empty line for any line-ending style; for example "a\r\nb\r\n" gives ["a",
                // "b"].
                string[] lines = text.Split(new[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries);

                ////If we received only a row seperator
                if (lines.Length == 0 || (lines.Length == 1 && lines[0] == "\0"))
                    return;

                // The paste target is the focused column's index plus the focused row's object;
                // start is null when that row is not an ImportRangeRowData.
                int columnIndex = RangesGridControl.Columns.IndexOf(RangesGridControl.CurrentColumn);
                var start = RangesGridControl.GetRow(IpsTableView.FocusedRowHandle) as ImportRangeRowData;

                _viewModel.PasteMultipleRanges(lines, start, columnIndex);
            }
            catch (Exception ex)
            {
                _log.ErrorFormat("Exception while trying to paste data to grid. <Exception = {0}>", ex);
            }
            // Marked handled even after a failure, so the grid never applies its own paste on top
            // of the view model's.
            e.Handled = true;
        }

        private void IpsTableView_OnPreviewKeyDown(object sender, KeyEventArgs e)
        {
            try
            {
                if (e.Key == Key.Delete)
                {
                    var cells = IpsTableView.GetSelectedCells();
                    // Groups the selected cells by their row object; cells whose row cannot be
                    // resolved are logged and skipped.
                    var rowDataCellListDic = new Dictionary<ImportRangeRowData, List<GridCell>>();
                    foreach (var cell in cells)
                    {
                        ImportRangeRowData rowData = RangesGridControl.GetRow(cell.RowHandle) as ImportRangeRowData;
                        if (rowData == null)
                        {
                            _log.ErrorFormat("Failed to get range data for row. RowHandle = {0}", cell.RowHandle);
                            continue;
                        }

                        if (!rowDataCellListDic.ContainsKey(rowData))
                        {
                            rowDataCellListDic[rowData] = new List<GridCell>();
                        }
                        rowDataCellListDic[rowData].Add(cell);
                    }
                    int columnCount = RangesGridControl.Columns.Count;
                    var rangesToDelete = new List<ImportRangeRowData>();
                    var rangesFieldsToDelete = new Dictionary<ImportRangeRowData, List<int>>();
                    foreach (var kvp in rowDataCellListDic)
                    {
                        var rowData = kvp.Key;
                        var cellList = kvp.Value;
                        // A row counts as fully selected when its cell count equals the grid's
                        // column count. For example, with two columns, selecting IpStart and IpEnd
                        // deletes the row, while selecting only IpEnd passes [1] as its fields.
                        if (cellList.Count == columnCount)
                        {
                            rangesToDelete.Add(rowData);
                            continue;
                        }
                        rangesFieldsToDelete[rowData] = new List<int>();
                        foreach (var cell in cellList)
                        {
                            int columnIndex = GetColumnIndex(cell);
                            rangesFieldsToDelete[rowData].Add(columnIndex);
                        }
                    }
                    // Each row goes to exactly one of the two collections, and whole-row deletions
                    // are sent before field deletions.
                    _viewModel.DeleteMultipleRanges(rangesToDelete);
                    _viewModel.DeleteMultipleRangesFields(rangesFieldsToDelete);
                }
            }
            catch (Exception ex)
            {
                _log.ErrorFormat("Exception while trying to delete data from the grid. <Exception = {0}>", ex);
            }
        }

        private static int GetColumnIndex(GridCell gridCell)
        {
            int columnIndex = -1;
            // Maps by column Name, not by position: IpStart gives 0, IpEnd gives 1, and any other
            // column gives -1, which is passed on unchanged.
            if (gridCell.Column.Name == "IpStart")
                columnIndex = 0;
            else if (gridCell.Column.Name == "IpEnd")
                columnIndex = 1;
            return columnIndex;
        }

        #endregion
    }
}
