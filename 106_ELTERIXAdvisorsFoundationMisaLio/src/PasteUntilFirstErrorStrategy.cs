/*
 * Pastes tab-separated clipboard rows downward from the focused row and stops at the first
 * problem, keeping any cells already written. Paste resets the instance's error list and flags and
 * takes the starting row from the focus. LoopOverColumns then writes values cell by cell, raising
 * the grid's per-cell paste events, until a size check, value check or non-editable column stops
 * it. The ThrowWarningMessages override shows the collected errors only if _hasError was set.
 */
using System.Linq;
using System.Windows;
using DevExpress.Xpf.Grid;

namespace ELTERIX.Advisors.Foundation.MisaLio
{
    public class PasteUntilFirstErrorStrategy : PasteStrategyBase
    {
        public override void Paste(GridViewBase gridViewBase, int startColumnIndex, string[] clipboardRows, int gridColCount)
        {
            // The strategy instance is reused across pastes, so the error list, pass counter and
            // error flag are reset first.
            _errorsList.Clear();
            _iterationNumber = 0;
            _hasError = false;

            _rowHandle = gridViewBase.FocusedRowHandle;
            _visibleIndex = _ownerGrid.GetRowVisibleIndexByHandle(_rowHandle);

            LoopOverColumns(gridViewBase, startColumnIndex, clipboardRows, gridColCount);
        }

        private void LoopOverColumns(GridViewBase gridView, int startColumnIndex,
                                     string[] clipboardRows, int gridColCount)
        {
            for (var clipboardRowIndex = 0; clipboardRowIndex < clipboardRows.Length; clipboardRowIndex++)
            {
                // Set by the validation or read-only column branches below; ends the whole paste,
                // not just this row.
                if (_hasError)
                {
                    break;
                }

                var clipboardRow = clipboardRows[clipboardRowIndex];
                var values = clipboardRow.Split('\t');

                // A row as wide as the grid pastes from column 0, and because the parameter is
                // reassigned, later rows keep that start. Example: with 4 columns and focus on
                // column 1, "x\ty\tz" fills columns 1 to 3.
                if (values.Length == _ownerGrid.Columns.Count)
                {
                    startColumnIndex = 0;
                }

                // A row that fails the size check ends the paste. No entry is added to the error
                // list here and _hasError is not set here.
                if (!ValidateSizeData(startColumnIndex, values, gridColCount))
                {
                    break;
                }

                for (var valueIndex = 0; valueIndex < values.Length; valueIndex++)
                {
                    // Stops the rest of this row's values once an earlier value has set the flag.
                    if (_hasError)
                    {
                        break;
                    }

                    // Values past the last column are skipped without an error.
                    if (_ownerGrid.Columns.Count > startColumnIndex + valueIndex)
                    {
                        if (!ValidateCheckboxData(gridView, startColumnIndex, values, valueIndex) ||
                            !ValidateComboBoxData(gridView, startColumnIndex, values, valueIndex))
                        {
                            // A failed checkbox or combo value ends the whole paste: the
                            // validators set _hasError and record the error.
                            break;
                        }

                        // Only columns marked True are written; Default is treated like read-only
                        // and ends the paste. Example: pasting "x\ty\tz" from column 1 with column
                        // 2 not editable writes x, records the error, and leaves y, z and all
                        // later rows.
                        if (_ownerGrid.Columns[startColumnIndex + valueIndex].AllowEditing == DevExpress.Utils.DefaultBoolean.True)
                        {
                            RoutedEventArgs previewCellPasteEventArgs = new RoutedEventArgs(ELTERIXExtendedDataGrid.PreviewCellPasteEvent);
                            _ownerGrid.RaiseEvent(previewCellPasteEventArgs);

                            // A handled PreviewCellPaste skips only this cell and is not counted
                            // as an error.
                            if (!previewCellPasteEventArgs.Handled)
                            {
                                _ownerGrid.SetCellValue(_rowHandle, _ownerGrid.Columns[startColumnIndex + valueIndex], values[valueIndex]);

                                RoutedEventArgs afterCellPasteEventArgs = new RoutedEventArgs(ELTERIXExtendedDataGrid.AfterCellPasteEvent);
                                _ownerGrid.RaiseEvent(afterCellPasteEventArgs);
                            }
                        }
                        else
                        {
                            // Read-only columns add to the error list and set _hasError,
                            // which is what ThrowWarningMessages checks.
                            _errorsList.Add(string.Format($"{ErrorDisabled}", gridView.Grid.Columns[startColumnIndex + valueIndex].HeaderCaption));
                            _hasError = true;
                            break;
                        }
                    }
                }

                // The row position still advances after an error, but the check at the top of the
                // loop ends the paste before it is used.
                _rowHandle = _ownerGrid.GetRowHandleByVisibleIndex(++_visibleIndex);
            }
        }
        /// <summary>
        /// Shows a warning only when a validation failure or read-only column stopped the paste.
        /// </summary>
        public override void ThrowWarningMessages()
        {
            if(_hasError)
            {
                MessageBox.Show(ArrangeErrorListForDisplay(), "Warning", MessageBoxButton.OK);
            }
        }
    }
}
