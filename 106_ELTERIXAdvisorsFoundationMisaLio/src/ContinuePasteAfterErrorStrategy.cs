/*
 * Pastes tab-separated clipboard rows into the grid, starting at the focused row and moving down
 * one visible row at a time, and keeps going past cells that fail a check. Paste resets the
 * strategy's shared state and takes the starting row from the focus. LoopOverColumns then maps
 * each row's values onto consecutive columns. Each written cell sits between the grid's
 * PreviewCellPaste and AfterCellPaste events.
 */
using DevExpress.Xpf.Grid;
using System.Linq;
using System.Windows;

namespace ELTERIX.Advisors.Foundation.MisaLio
{
    public class ContinuePasteAfterErrorStrategy : PasteStrategyBase
    {
        public override void Paste(GridViewBase gridViewBase, int startColumnIndex, string[] clipboardRows, int gridColCount)
        {
            // The strategy instance keeps its counters and error list between pastes, so they are
            // cleared before each run.
            _errorsList.Clear();
            _iterationNumber = 0;
            _hasError = false;

            _rowHandle = gridViewBase.FocusedRowHandle;
            // The visible index, not the handle, is what gets incremented to reach the next row
            // down.
            _visibleIndex = _ownerGrid.GetRowVisibleIndexByHandle(_rowHandle);

            LoopOverColumns(gridViewBase, startColumnIndex, clipboardRows, gridColCount);
        }

        private void LoopOverColumns(GridViewBase gridView, int startColumnIndex,
                                     string[] clipboardRows, int gridColCount)
        {
            for (var clipboardRowIndex = 0; clipboardRowIndex < clipboardRows.Length; clipboardRowIndex++)
            {
                var clipboardRow = clipboardRows[clipboardRowIndex];
                var values = clipboardRow.Split('\t');

                // A clipboard row as wide as the grid is pasted from column 0. Because the
                // parameter itself is reassigned, later narrower rows also start at column 0.
                // Example: with 5 columns and focus on column 2, "a\tb\tc" fills columns 2 to 4,
                // while a 5-value row fills 0 to 4.
                if (values.Length == _ownerGrid.Columns.Count)
                {
                    startColumnIndex = 0;
                }

                if (ValidateSizeData(startColumnIndex, values, gridColCount))
                {
                    for (var valueIndex = 0; valueIndex < values.Length; valueIndex++)
                    {
                        if (_ownerGrid.Columns.Count > startColumnIndex + valueIndex)
                        {
                            if (!ValidateCheckboxData(gridView, startColumnIndex, values, valueIndex))
                            {
                                // A failed check skips only this cell, and the next value is still
                                // tried.
                                continue;
                            }
                            if (!ValidateComboBoxData(gridView, startColumnIndex, values, valueIndex))
                            {
                                continue;
                            }

                            // Only columns marked True are written; Default and False are passed
                            // over without any error.
                            if (_ownerGrid.Columns[startColumnIndex + valueIndex].AllowEditing == DevExpress.Utils.DefaultBoolean.True)
                            {
                                RoutedEventArgs previewCellPasteEventArgs = new RoutedEventArgs(ELTERIXExtendedDataGrid.PreviewCellPasteEvent);
                                _ownerGrid.RaiseEvent(previewCellPasteEventArgs);

                                // A PreviewCellPaste handler that sets Handled suppresses this
                                // cell's write and its AfterCellPaste, nothing more.
                                if (!previewCellPasteEventArgs.Handled)
                                {
                                    _ownerGrid.SetCellValue(_rowHandle, _ownerGrid.Columns[startColumnIndex + valueIndex], values[valueIndex]);

                                    RoutedEventArgs afterCellPasteEventArgs = new RoutedEventArgs(ELTERIXExtendedDataGrid.AfterCellPasteEvent);
                                    _ownerGrid.RaiseEvent(afterCellPasteEventArgs);
                                }
                            }
                        }
                    }

                    // The row advance sits inside the size check, so a clipboard row that fails it
                    // leaves the target row in place for the next clipboard row.
                    _rowHandle = _ownerGrid.GetRowHandleByVisibleIndex(++_visibleIndex);
                }
            }
        }
    }
}
