/*
 * Pastes tab-separated clipboard rows only after a full check pass finds no target column that is
 * not marked editable. Paste runs LoopOverColumns twice over the same rows. The first pass
 * (_iterationNumber 0) only checks sizes, values and editability. The second pass
 * (_iterationNumber 1) runs only if no error was flagged and writes the cells, raising the grid's
 * per-cell paste events. Row position, error list and flags live on the strategy instance and are
 * reset at the start of each Paste.
 */
using System.Linq;
using System.Windows;
using DevExpress.Xpf.Grid;

namespace ELTERIX.Advisors.Foundation.MisaLio
{
    public class PasteOnSuccessStrategy : PasteStrategyBase
    {
        public override void Paste(GridViewBase gridViewBase, int startColumnIndex, string[] clipboardRows, int gridColCount)
        {
            _errorsList.Clear();
            _iterationNumber = 0;
            _hasError = false;
            _insertValueAfterSuccess = true;

            _rowHandle = gridViewBase.FocusedRowHandle;
            _visibleIndex = _ownerGrid.GetRowVisibleIndexByHandle(_rowHandle);
            // The loop runs at most two passes. It stops before the second if the first set
            // _hasError or cleared _insertValueAfterSuccess, and it always stops after the second.
            while (_insertValueAfterSuccess)
            {
                if (_hasError)
                {
                    break;
                }
                // The first pass has already moved the row position down, so it is reset to the
                // focused row before writing. Example: with focus at visible index 3 and two
                // clipboard rows, the check pass ends at 5, and the write pass starts again at 3
                // and fills rows 3 and 4.
                if (_iterationNumber == 1)
                {
                    _rowHandle = gridViewBase.FocusedRowHandle;
                    _visibleIndex = _ownerGrid.GetRowVisibleIndexByHandle(_rowHandle);
                }
                LoopOverColumns(gridViewBase, startColumnIndex, clipboardRows, gridColCount);

                if (_iterationNumber == 1)
                {
                    break;
                }
                _iterationNumber++;
            }
        }

        private void LoopOverColumns(GridViewBase gridView, int startColumnIndex,
                                     string[] clipboardRows, int gridColCount)
        {
            for (var clipboardRowIndex = 0; clipboardRowIndex < clipboardRows.Length; clipboardRowIndex++)
            {
                var clipboardRow = clipboardRows[clipboardRowIndex];
                var values = clipboardRow.Split('\t');

                if (values.Length == _ownerGrid.Columns.Count)
                {
                    startColumnIndex = 0;
                }

                // A clipboard row that fails the size check stops this pass from looking at any
                // later rows, and this method adds no error for it.
                if (!ValidateSizeData(startColumnIndex, values, gridColCount))
                {
                    break;
                }

                for (var valueIndex = 0; valueIndex < values.Length; valueIndex++)
                {
                    if (_ownerGrid.Columns.Count > startColumnIndex + valueIndex)
                    {
                        // A failed checkbox or combo check only ends this row's values. This
                        // method sets neither flag for it, so it does not by itself block the
                        // write pass.
                        if (!ValidateCheckboxData(gridView, startColumnIndex, values, valueIndex) ||
                            !ValidateComboBoxData(gridView, startColumnIndex, values, valueIndex))
                        {
                            break;
                        }

                        if (_ownerGrid.Columns[startColumnIndex + valueIndex].AllowEditing == DevExpress.Utils.DefaultBoolean.True)
                        {
                            // Cells are written only on the second pass.
                            if (_iterationNumber == 1)
                            {
                                RoutedEventArgs previewCellPasteEventArgs = new RoutedEventArgs(ELTERIXExtendedDataGrid.PreviewCellPasteEvent);
                                _ownerGrid.RaiseEvent(previewCellPasteEventArgs);

                                if (!previewCellPasteEventArgs.Handled)
                                {
                                    _ownerGrid.SetCellValue(_rowHandle, _ownerGrid.Columns[startColumnIndex + valueIndex], values[valueIndex]);

                                    RoutedEventArgs afterCellPasteEventArgs = new RoutedEventArgs(ELTERIXExtendedDataGrid.AfterCellPasteEvent);
                                    _ownerGrid.RaiseEvent(afterCellPasteEventArgs);
                                }
                            }
                        }
                        else
                        {
                            // A column not marked True ends this row but not the outer loop. The
                            // check pass can therefore record one entry per clipboard row that
                            // reaches such a column, and the write pass is then skipped.
                            _insertValueAfterSuccess = false;
                            _errorsList.Add(string.Format($"{ErrorDisabled}", gridView.Grid.Columns[startColumnIndex + valueIndex].HeaderCaption));
                            _hasError = true;
                            break;
                        }
                    }
                }
                _rowHandle = _ownerGrid.GetRowHandleByVisibleIndex(++_visibleIndex);
            }
        }
    }
}
