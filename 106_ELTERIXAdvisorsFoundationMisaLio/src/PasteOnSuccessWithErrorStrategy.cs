/*
 * Pastes tab-separated clipboard rows into the grid as all-or-nothing. Paste runs LoopOverColumns
 * in up to two passes. The first pass (_iterationNumber 0) only runs the checks and collects
 * errors. The second pass writes cells, and it runs only if the first pass left
 * _insertValueAfterSuccess set. Each pass starts at the focused row and moves down one visible row
 * per clipboard row. ThrowWarningMessages then shows whatever errors were collected.
 */
using System;
using System.Linq;
using DevExpress.Xpf.Grid;
using DevExpress.Xpf.Editors.Settings;
using System.Windows;

namespace ELTERIX.Advisors.Foundation.MisaLio
{
    public class PasteOnSuccessWithErrorStrategy : PasteStrategyBase
    {
        public override void Paste(GridViewBase gridViewBase, int startColumnIndex, string[] clipboardRows, int gridColCount)
        {
            _errorsList.Clear();
            _insertValueAfterSuccess = true;
            _iterationNumber = 0;
            _hasError = false;

            // The focused row is the first target row, and the paste moves down from its visible
            // index.
            _rowHandle = gridViewBase.FocusedRowHandle;
            _visibleIndex = _ownerGrid.GetRowVisibleIndexByHandle(_rowHandle);

            while (_insertValueAfterSuccess)
            {
                // The first pass advanced the row position, so it is reset to the focused row
                // before writing.
                if (_iterationNumber == 1)
                {
                    _rowHandle = gridViewBase.FocusedRowHandle;
                    _visibleIndex = _ownerGrid.GetRowVisibleIndexByHandle(_rowHandle);
                }
                if (_hasError == false)
                {
                    LoopOverColumns(gridViewBase, startColumnIndex, clipboardRows, gridColCount);
                }

                // The loop never runs more than twice. If a check failed in the first pass,
                // _insertValueAfterSuccess is false and the while condition ends the loop before
                // the second pass.
                if (_iterationNumber == 1)
                {
                    break;
                }

                _iterationNumber++;
            }
        }

        private void LoopOverColumns(GridViewBase gridView, int startColumnIndex, string[] clipboardRows, int gridColCount)
        {
            for (var rowCount = 0; rowCount < clipboardRows.Length; rowCount++)
            {
                var clipboardCells = clipboardRows[rowCount].Split('\t');

                // A row as wide as the grid is pasted from column 0. The parameter keeps that
                // value for all later rows.
                if (clipboardCells.Length == _ownerGrid.Columns.Count)
                {
                    startColumnIndex = 0;
                }

                var isTrueSizeData = ValidateSizeData(startColumnIndex, clipboardCells, gridColCount);
                if (!isTrueSizeData)
                {
                    // A size failure stops processing of this row and of all rows after it.
                    break;
                }

                for (var i = 0; i < clipboardCells.Length; i++)
                {
                    // The bounds test comes first so the validators never index past Columns. For
                    // example, 3 cells pasted at column 3 of a 5-column grid fill columns 3 and 4,
                    // and the third cell is skipped.
                    if ((_ownerGrid.Columns.Count > (startColumnIndex + i)) && ValidateCheckboxData(gridView, startColumnIndex, clipboardCells, i) &&
                       ValidateComboBoxData(gridView, startColumnIndex, clipboardCells, i))
                    {
                        if (_ownerGrid.Columns[startColumnIndex + i].AllowEditing == DevExpress.Utils.DefaultBoolean.True)
                        {
                            // Cells are written only in the second pass, which runs after every
                            // check has passed.
                            if (_iterationNumber == 1)
                            {
                                var previewCellPasteEventArgs = new RoutedEventArgs(ELTERIXExtendedDataGrid.PreviewCellPasteEvent);
                                _ownerGrid.RaiseEvent(previewCellPasteEventArgs);
                                // A handler that marks the preview event handled cancels the write
                                // for this cell, and the after-paste event is then not raised
                                // either.
                                if (!previewCellPasteEventArgs.Handled)
                                {
                                    _ownerGrid.SetCellValue(_rowHandle, _ownerGrid.Columns[startColumnIndex + i], clipboardCells[i]);
                                    var afterCellPasteEventArgs = new RoutedEventArgs(ELTERIXExtendedDataGrid.AfterCellPasteEvent);
                                    _ownerGrid.RaiseEvent(afterCellPasteEventArgs);
                                }
                            }
                        }
                        else
                        {
                            _insertValueAfterSuccess = false;
                            _errorsList.Add(string.Format(ErrorDisabled, gridView.Grid.Columns[startColumnIndex + i].HeaderCaption));
                            _hasError = true;
                        }
                    }
                }
                // Advances to the next visible row for the next clipboard row.
                _rowHandle = _ownerGrid.GetRowHandleByVisibleIndex(++_visibleIndex);
            }
        }

        public override void ThrowWarningMessages()
        {
            // Shows a message only when some check failed.
            if (_hasError)
            {
                MessageBox.Show(ArrangeErrorListForDisplay(), "Warning", MessageBoxButton.OK);
            }
        }
    }
}
