/*
 * Lays out the grid's columns, moves the selected cell from the keyboard, and pastes clipboard
 * text into the grid. RecalcColumnLayout rebuilds the column key-to-index map and sets every
 * band-0 column's width and header image from its data source column. GetNextCell and GetPrevCell
 * find neighbouring cells while skipping hidden rows. OnEnter, MoveSelection and
 * MoveSelectionFirstLastCell use them after committing any edit, and share the m_bIsCommitedValue
 * flag. A paste runs PasteInternal, then Paste, which may reformat HTML table text and checks the
 * selection shape, then InternalPaste, which writes values one at a time through the SetCellValue
 * overloads; those check device state, boolean spellings, optional values and the event sink's
 * validation before changing the data source row.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Windows.Forms;
using Infragistics.Shared;
using Infragistics.Win;
using Infragistics.Win.UltraWinDataSource;
using Infragistics.Win.UltraWinGrid;
using ElterixAPI;
using WelveZo;
using NnetGEventSink;
using DataColumn = System.Data.DataColumn;
using NnetGUtils;
using System.Text;

namespace AlveRel
{
    public partial class AlveRelControl : UserControl
    {
        /// <summary>
        /// The key-to-index map is cleared first, so calling this again rebuilds it rather than
        /// piling up entries. Each column's width is recomputed from its data source column and is
        /// not added to its old width.
        /// </summary>
        public void RecalcColumnLayout()
        {
            ColumnsCollection cols = this.ultraGridCtrl.DisplayLayout.Bands[0].Columns;

            // The header Image values 0 and 1 set in the loop below are indexes into the image
            // list built here, so this call must come before the loop.
            CreateGridImageList();    // sets the imagelist to the column headers

            // Reset the column to index map and add each column - create a cross reference of column names to indexes
            m_ColumnKeyToIndexMap.Clear();

            // Set up a mandatory and help appearance.
            Infragistics.Win.Appearance mandatoryAndHelpAppearance = new Infragistics.Win.Appearance();
            // One Appearance object is built per call and given to every first-column cell whose
            // device has a hyperlink, so all those cells share it.
            mandatoryAndHelpAppearance.BackColorDisabled = m_HeaderBackColor;
            mandatoryAndHelpAppearance.BackColorDisabled2 = m_HeaderBackColor2;
            mandatoryAndHelpAppearance.BackGradientStyle = Infragistics.Win.GradientStyle.Vertical;

            mandatoryAndHelpAppearance.FontData.Name = m_Font.Name;
            mandatoryAndHelpAppearance.FontData.SizeInPoints = m_Font.SizeInPoints;
            mandatoryAndHelpAppearance.ForeColorDisabled = Color.MediumBlue;
            mandatoryAndHelpAppearance.ThemedElementAlpha = Alpha.UseAlphaLevel;
            mandatoryAndHelpAppearance.Cursor = Cursors.Hand;
            // Border settings are copied from the first column's header only when a column exists.
            // With no columns the appearance keeps its defaults and the loop below does not run.
            if (this.ultraGridCtrl.DisplayLayout.Bands[0].Columns.Count > 0)
            {
                mandatoryAndHelpAppearance.BorderColor = ultraGridCtrl.DisplayLayout.Bands[0].Columns[0].Header.Appearance.BorderColor;
                mandatoryAndHelpAppearance.BorderColor2 = ultraGridCtrl.DisplayLayout.Bands[0].Columns[0].Header.Appearance.BorderColor2;
                mandatoryAndHelpAppearance.BorderColor3DBase = ultraGridCtrl.DisplayLayout.Bands[0].Columns[0].Header.Appearance.BorderColor3DBase;
                mandatoryAndHelpAppearance.BorderAlpha = ultraGridCtrl.DisplayLayout.Bands[0].Columns[0].Header.Appearance.BorderAlpha;
            }


            int currWidth = 0;
            // This becomes 5 when column 0 is handled in static layout and is never reset inside
            // the loop. Every later column then also gets the extra 5 pixels: a static column
            // computed at 80 ends at 85.
            int mandatoryAndHelpPlus = 0;
            for (int colIndex = 0; colIndex < cols.Count; colIndex++)
            {
                UltraGridColumn column = cols[colIndex];
                Infragistics.Win.UltraWinGrid.ColumnHeader colHeader = column.Header;
                // The data source column is looked up by the grid column's Index, so the grid and
                // the data source must list their columns in the same order.
                ElmetecDataColumn dsColumn = this.m_DataSource.GetDataColumn(column.Index);

                if (dsColumn.HasColumnHeaderColor)
                {
                    column.Header.Appearance.BackColor = dsColumn.ColumnHeaderColor1;
                    column.Header.Appearance.BackColor2 = dsColumn.ColumnHeaderColor2;
                }

                // Only the first index seen for a key is kept. A repeated key keeps the earlier
                // column, and a null key is not mapped.
                string sKey = dsColumn.GetKey();
                if (sKey != null && !this.m_ColumnKeyToIndexMap.ContainsKey(sKey))
                    this.m_ColumnKeyToIndexMap.Add(sKey, colIndex);

                // In the static branch the width comes from the static data source's own
                // calculation for that column index, not from the column object.
                int colWidth;
                // The cast to ElmetecStaticDataSource needs the data source to be static whenever
                // m_bStatic is set and the column width is not fixed.
                if (!m_bStatic || IsFixedColumnWidth)             //Dynamic
                    colWidth = dsColumn.CalculateColumnWidth(m_Font);
                else                                    //Static
                    colWidth = ((ElmetecStaticDataSource)m_DataSource).CalcColumnWidth(m_Font, column.Index);

                // Outside enhanced mode, dynamic columns and columns with field help get header
                // image 1 when their help text contains "MANDATORY" and image 0 otherwise. They
                // are also 16 pixels wider for the image, so a computed width of 60 becomes 76.
                if (!this.EnhancedMode)
                {
                    if (dsColumn.IsDynamicColumn() || dsColumn.HasFieldHelp() == true)
                    {
                        string str = dsColumn.FieldHelp;
                        if (str != null && str.Contains("MANDATORY"))
                            colHeader.Appearance.Image = 1;
                        else
                            colHeader.Appearance.Image = 0;

                        if (dsColumn.FieldHyperlink != null)
                            colHeader.Appearance.Cursor = Cursors.Hand;

                        colWidth += 16;     // to make width of field column wider for HelpFlag images
                    }
                }
                if (!this.EnhancedMode)
                {
                    // WrapHeaderText is set on the layout's Override and not on this column, so
                    // one dynamic column turns header wrapping off for the whole layout.
                    if (dsColumn.IsDynamicColumn())
                        ultraGridCtrl.DisplayLayout.Override.WrapHeaderText = DefaultableBoolean.False;
                }

                // Check each cell in the first column(Static)
                bool hasMandatoryORHelpField = false;
                // In static layout only column 0 is scanned, across every row. The
                // hasMandatoryORHelpField flag makes the extra 16 pixels count at most once,
                // however many rows have field help.
                if (m_bStatic)
                {
                    if (colIndex == 0)
                    {
                        mandatoryAndHelpPlus = 5;      // v2.6.375 column with was growing every screen refresh
                        foreach (UltraGridRow row in ultraGridCtrl.Rows)
                        {
                            UltraGridCell cell = row.Cells[0];
                            if (cell != null)
                            {
                                // Cells with no data row behind them are skipped.
                                ElmetecDataRow r = GetDataRow(cell);
                                if (r != null)
                                {
                                    if (r.HasFieldHelp() && !hasMandatoryORHelpField)
                                    {
                                        colWidth += 16;
                                        hasMandatoryORHelpField = true;
                                    }

                                    IDevice dev = r.GetCell(0);
                                    if (dev != null)
                                    {
                                        if (dev.FieldHyperlink != null)     // VAR_1 is a hyperlink - set the cell appearance to give the user a hand cursor
                                            cell.Appearance = mandatoryAndHelpAppearance;
                                    }
                                }
                            }
                        }
                    }
                }

                // Worked example: static column 0 with a computed width of 100 and at least one
                // row with field help gives 100 + 16 + 0 + 5 = 121.
                column.Width = colWidth + currWidth + mandatoryAndHelpPlus;

                // A custom sort comparer is installed only on input grids with area selection, and
                // a new one replaces the old one on each recalculation.
                if (!m_bOutputGrid)
                {
                    if (m_bAreaSelection)
                        column.SortComparer = new NnetSortComparer(this);
                }
            }
        }

        #region For Selection
        private void ultraGridCtrl_AfterRowFilterChanged(object sender, AfterRowFilterChangedEventArgs e)
        {
            this.Invalidate();
        }

        /// <summary>
        /// While the event sink reports a UI update, losing focus is ignored. Otherwise the grid's
        /// own lost-focus handling runs, and then the row is committed so the typed text reaches
        /// the row.
        /// </summary>
        private void TextBox_LostFocus(object sender, EventArgs e)
        {
            if (m_EventSink.IsUpdateUI())
                return;
            ultraGridCtrl_LostFocus(sender, e);
            ultraGridCtrl.PerformAction(UltraGridAction.CommitRow);
        }

        /// <summary>
        /// The Enter key moves down the same column. Ctrl plus edit mode returns early so the
        /// keystroke is left to pasting. Otherwise any edit is committed first. GetNextCell with
        /// sameColumn true skips hidden rows and returns the same cell on the last row. Selection
        /// is then cleared so only the new cell is selected.
        /// </summary>
        public void OnEnter()
        {
            UltraGridCell currCell = ultraGridCtrl?.ActiveCell;
            if (currCell == null)
                return;

            if ((Control.ModifierKeys & Keys.Control) == Keys.Control && currCell.IsInEditMode)    //for pasting..
                return;

            if (currCell.IsInEditMode)
                ultraGridCtrl.PerformAction(UltraGridAction.CommitRow);

            currCell = GetNextCell(currCell, true);
            if (currCell == null)
                return;
            this.ClearAllSelection();
            currCell.Activate();
            currCell.Selected = true;
        }

        /// <summary>
        /// When m_bIsCommitedValue is false, this call only sets it back to true and returns false
        /// without moving, so the next call can move. A commit that fails also returns false and
        /// leaves the selection where it was.
        /// </summary>
        private bool MoveSelectionFirstLastCell(UltraGridCell cell, bool isFirst)
        {
            if (cell == null)
                return false;

            if (cell.IsInEditMode)
            {
                if (!ultraGridCtrl.PerformAction(UltraGridAction.CommitRow))
                    return false;
            }

            if (!m_bIsCommitedValue)
            {
                m_bIsCommitedValue = true;
                return false;
            }

            cell.Selected = false;
            ClearAllSelection();

            // GetFirstCell and GetLastCell may return null, and then nothing is activated even
            // though the old selection was already cleared.
            if (isFirst)
                cell = GetFirstCell();
            else
                cell = GetLastCell();

            if (cell == null)
                return false;

            cell.Activate();
            cell.Selected = true;

            return true;
        }

        /// <summary>
        /// Works like MoveSelectionFirstLastCell, including the one-shot m_bIsCommitedValue check.
        /// It only deselects the current cell instead of clearing all selections, and it commits
        /// through the grid passed in.
        /// </summary>
        private bool MoveSelection(UltraGridCell cell, UltraGrid grid, bool isNext, bool isSameColumn)
        {
            if (cell == null)
                return false;

            if (cell.IsInEditMode)
            {
                if (!grid.PerformAction(UltraGridAction.CommitRow))
                    return false;
            }

            if (!m_bIsCommitedValue)
            {
                m_bIsCommitedValue = true;
                return false;
            }

            cell.Selected = false;

            if (isNext)
                cell = GetNextCell(cell, isSameColumn);
            else
                cell = GetPrevCell(cell, isSameColumn);

            cell.Activate();
            cell.Selected = true;

            return true;
        }
        /// <summary>
        /// When sameColumn is false, the cell to the right is returned. At the end of a row it
        /// returns the first cell of the next row: column 1 in static layout, column 0 otherwise.
        /// After the last row it wraps to the top: static layout returns row 0 column 1, and
        /// dynamic layout returns the first row that is not hidden. For example, from the last cell
        /// of row 2 in a dynamic grid it returns row 3 column 0.
        /// </summary>
        private UltraGridCell GetNextCell(UltraGridCell cell, bool sameColumn)
        {
            if (cell == null)
                return null;

            UltraGridRow row = cell.Row;
            if (row == null)
                return null;

            if (!sameColumn)
            {
                if (cell.Column.Index + 1 < row.Cells.Count)
                    return row.Cells[cell.Column.Index + 1];

                if (row.Index + 1 < ultraGridCtrl.Rows.Count)
                {
                    if (this.Static)
                        return this.ultraGridCtrl.Rows[row.Index + 1].Cells[1];
                    else
                        return this.ultraGridCtrl.Rows[row.Index + 1].Cells[0];
                }
                if (this.Static)
                    return this.ultraGridCtrl.Rows[0].Cells[1];
                else                                          //v2.6.434- Selection with down arrow key not working properly
                {
                    // The loop has an empty body because its condition moves the index forward. It
                    // stops at the first visible row.
                    int firstUnHiddenRowIndex = 0;
                    for (; firstUnHiddenRowIndex < this.ultraGridCtrl.Rows.Count &&
                        this.ultraGridCtrl.Rows[firstUnHiddenRowIndex].Hidden; firstUnHiddenRowIndex++)
                    {
                    }
                    return this.ultraGridCtrl.Rows[firstUnHiddenRowIndex].Cells[0];
                }
            }

            // When sameColumn is true, the last row keeps the current cell. Otherwise hidden rows
            // below are skipped: from row 3 with row 4 hidden and row 5 visible, it returns row 5
            // in the same column. If every row below is hidden, the current cell is returned.
            if (row.Index + 1 == this.ultraGridCtrl.Rows.Count)
                return row.Cells[cell.Column.Index];

            int nextRowIndex = row.Index + 1;

            for (; nextRowIndex < this.ultraGridCtrl.Rows.Count &&
                this.ultraGridCtrl.Rows[nextRowIndex].Hidden; nextRowIndex++)
            {
            }

            if (nextRowIndex >= this.ultraGridCtrl.Rows.Count)
                return row.Cells[cell.Column.Index];
            else
                return this.ultraGridCtrl.Rows[nextRowIndex].Cells[cell.Column.Index];
        }

        /// <summary>
        /// Mirrors GetNextCell going left and up. In static layout a move left from column 1 does
        /// not go to column 0; it goes to the previous row's last cell. From the first row it wraps
        /// to the last row that is not hidden.
        /// </summary>
        private UltraGridCell GetPrevCell(UltraGridCell cell, bool sameColumn)
        {
            if (cell == null)
                return null;

            UltraGridRow row = cell.Row;
            if (row == null)
                return null;

            if (!sameColumn)
            {
                if (cell.Column.Index - 1 >= 0)
                {
                    if (!this.Static)
                        return row.Cells[cell.Column.Index - 1];

                    if (cell.Column.Index != 1)      //vt-13 when the column is hidden.
                        return row.Cells[cell.Column.Index - 1];
                }

                if (row.Index - 1 >= 0)
                    return this.ultraGridCtrl.Rows[row.Index - 1].Cells[row.Cells.Count - 1];

                int firstUnHiddenRowIndex = this.ultraGridCtrl.Rows.Count - 1;

                // The scan stops at row 0 without checking it, so row 0 is taken when every later
                // row is hidden.
                for (; firstUnHiddenRowIndex > 0 && this.ultraGridCtrl.Rows[firstUnHiddenRowIndex].Hidden; firstUnHiddenRowIndex--)
                {
                }

                return this.ultraGridCtrl.Rows[firstUnHiddenRowIndex].Cells[row.Cells.Count - 1];
            }

            if (row.Index - 1 < 0)
                return row.Cells[cell.Column.Index];

            // Hidden rows above are skipped, stopping at row 0. The check below then handles the
            // case where row 0 is hidden too.
            int prevRowIndex = row.Index - 1;

            for (; prevRowIndex > 0 && this.ultraGridCtrl.Rows[prevRowIndex].Hidden; prevRowIndex--)
            {
            }

            // When every row above is hidden, the selection stays on the current cell.
            if (this.ultraGridCtrl.Rows[prevRowIndex].Hidden)
                return row.Cells[cell.Column.Index];

            return this.ultraGridCtrl.Rows[prevRowIndex].Cells[cell.Column.Index];
        }

        /// <summary>
        /// Does nothing for read-only controls, output grids, or grids without area selection.
        /// Logging and UI updating are turned on and off in mirrored order around the paste. The
        /// trees are refreshed even after a failure, because cells written before the failing one
        /// stay changed. An error is shown only when a failure left a message; a failure with an
        /// empty message is silent. Focus goes back to the grid after the box closes.
        /// </summary>
        private void PasteInternal()
        {
            if (ReadOnly)
                return;

            if (m_bOutputGrid || !m_bAreaSelection)
                return;

            BeginUpdate();
            StartChangeLogging();

            string cause = "";
            bool retValue = Paste(this.ultraGridCtrl, ref cause);

            StopChangeLogging();
            EndUpdate();

            m_EventSink.RefreshTrees();

            if (!retValue && cause.Length > 0)
            {
                MessageBox.Show(cause, "DesignXpert Error Message", MessageBoxButtons.OK, MessageBoxIcon.Error);
                ultraGridCtrl.Focus();                       // v2.2.041
            }
        }

        /// <summary>
        /// Empties the selected cells, rows and columns collections. Each is cleared in turn so no
        /// selection of any kind is left.
        /// </summary>
        private void ClearAllSelection()
        {
            if (ultraGridCtrl.Selected == null)
                return;

            ultraGridCtrl.Selected.Cells.Clear();
            ultraGridCtrl.Selected.Rows.Clear();
            ultraGridCtrl.Selected.Columns.Clear();
        }

        /// <summary>
        /// An empty or non-text clipboard counts as success with nothing pasted. Error text is
        /// appended to errMsg, not assigned, so callers can collect messages.
        /// </summary>
        private bool Paste(UltraGrid grid, ref string errMsg)
        {
            if (!System.Windows.Forms.Clipboard.ContainsText())
                return true;

            string clipboardValue = GetClipboardValues();
            if (clipboardValue == null)
            {
                errMsg += "Trouble getting data from the clipboard.";
                return false;
            }

            //Getting the Clipboard data and converting to text format

            System.Windows.Forms.IDataObject iData = System.Windows.Forms.Clipboard.GetDataObject();
            iData.GetFormats();

            bool htmlFormatAvailable = false;
            if (iData != null)
            {
                object data = null;

                // "Html Format" is the Windows clipboard format name for HTML fragments. The
                // stream is read as ASCII only to look for a table tag in either case.
                if (iData.GetDataPresent("Html Format"))
                {
                    data = iData.GetData("Html Format");
                    System.IO.MemoryStream stream = null;
                    if (data != null)
                    {
                        if (data is System.IO.MemoryStream)
                            stream = (System.IO.MemoryStream)data;

                        if (stream != null)
                        {
                            byte[] buffer = new byte[stream.Capacity];

                            if (stream.CanRead && stream.Read(buffer, 0, stream.Capacity) != 0)
                            {
                                string str = System.Text.Encoding.ASCII.GetString(buffer);
                                if (str != null)
                                {
                                    if (str.Contains("<TABLE") || str.Contains("<table"))
                                        htmlFormatAvailable = true;
                                }
                            }
                        }
                    }
                }
            }

            // Tab-free text is reformatted only when the clipboard holds an HTML table and holds
            // neither the grid's own multi-cell copy format nor CSV, as when a table is copied
            // from an HTML source whose plain text uses spaces between cells.
            if (System.Windows.Forms.Clipboard.ContainsData("Html Format") &
                htmlFormatAvailable && !Clipboard.ContainsData("Infragistics.Win.UltraWinGrid.MultiCellOperationInfo+ClipboardData") &
                !Clipboard.ContainsData("Csv") && !clipboardValue.Contains("\t"))
            {
                clipboardValue = TextForamtTransformation(clipboardValue);
            }

            Selected curSelection = grid.Selected;
            // IsValidSelectionToPaste fills selectionType by reference, and InternalPaste uses it
            // to pick its branch. The wait cursor is ended on each of the three return paths.
            int selectionType = 0;
            m_EventSink.BeginWaitCursor();
            if (!IsValidSelectionToPaste(grid, curSelection, clipboardValue, ref selectionType))
            {
                errMsg += "The information cannot be pasted because the Copy area and the Paste area are not the same size and shape.\n" +
                    "Try one of the following:\n" +
                    "- Click a single cell, and then paste.\n" +
                    "- Select a rectangle that's the same size and shape, and then paste";
                m_EventSink.EndWaitCursor();
                return false;
            }

            if (!InternalPaste(grid, curSelection, clipboardValue, selectionType, ref errMsg))
            {
                m_EventSink.EndWaitCursor();
                return false;
            }

            m_EventSink.EndWaitCursor();
            return true;
        }

        /// <summary>
        /// Turns space-separated rows into tab-separated ones. Text without any space is returned
        /// unchanged. Each row found before a NEW_ROW_DELIMITER gets its spaces turned into tabs
        /// and is added back with the delimiter. The last piece is converted the same way, and
        /// finally each pair of tabs becomes one. For example "x  y" (two spaces) becomes "x\t\ty"
        /// and then "x\ty".
        /// </summary>
        private string TextForamtTransformation(string clipboardValue)
        {
            string b = (string)clipboardValue.Clone();

            string temp;
            string result = "";

            int index = b.IndexOf(NEW_ROW_DELIMITER);

            if (b.IndexOf(" ") < 0)
                return clipboardValue;

            // A delimiter at position 0 stops the loop, and the rest of the text is then converted
            // as one piece.
            while (b.Length > 0 && index > 0)
            {
                // Each pass keeps the first index characters and removes index + 2 from the
                // front. That drops the row text and two characters starting at the delimiter.
                temp = b.Substring(0, index);
                b = b.Remove(0, index + 2);

                temp = temp.Replace(' ', '\t');

                result = result.Insert(result.Length, temp);
                result = result.Insert(result.Length, NEW_ROW_DELIMITER);

                index = b.IndexOf(NEW_ROW_DELIMITER);
            }

            b = b.Replace(' ', '\t');

            result = result.Insert(result.Length, b);
            result = result.Replace("\t\t", "\t");

            return result;
        }
        /// <summary>
        /// The clipboard text is parsed into an array indexed [column, row]. Only the branch
        /// matching selectionType does any work. The first SetCellValue that returns false ends the
        /// paste; cells written before it keep their new values, and UpdateInvalidRows runs only
        /// when every write succeeded.
        /// </summary>
        private bool InternalPaste(UltraGrid grid, Selected selectedCells, string clipboardValues, int selectionType, ref string errMsg)
        {
            int numberOfCellsInClipboard = NumberOfCellsInClipboard(clipboardValues);
            int numberOfRowInClipboard = NumberOfRowInClipboard(clipboardValues);
            int numberOfColumnsInClipboard = NumberOfColumnsInClipboard(clipboardValues);
            string[,] clipboardListValueStr = GetClipboardListValues(clipboardValues, numberOfColumnsInClipboard, numberOfRowInClipboard);

            UltraGridCell cell;
            ColumnsCollection cols = this.ultraGridCtrl.DisplayLayout.Bands[0].Columns;
            RowsCollection rows = this.ultraGridCtrl.Rows;

            if (selectionType == (int)SelectionType.Cell)
            {
                cell = selectedCells.Cells[0];
                int rowIndexFirst = cell.Row.Index;
                int colIndexFirst = cell.Column.Index;

                // A single clipboard value goes into the one selected cell.
                if (numberOfCellsInClipboard == 1)
                {
                    if (!SetCellValue(cell, clipboardListValueStr[0, 0], ref errMsg))
                        return false;
                }
                else
                {
                    #region
                    // A block is pasted with its top-left corner at the selected cell. Hidden
                    // columns and rows are skipped without using up clipboard values: each skip
                    // raises the loop bound and is subtracted from the array index. With the
                    // anchor at column 2, two clipboard columns and column 3 hidden, the values
                    // land in columns 2 and 4. Values past the grid's edge are dropped.
                    int hiddenColumns = 0;
                    for (int colOffset = 0; colOffset < numberOfColumnsInClipboard + hiddenColumns &&
                            cols.Count > colIndexFirst + colOffset; colOffset++)
                    {
                        while (cols.Count > colIndexFirst + colOffset && cols[colIndexFirst + colOffset].Hidden)
                        {
                            colOffset++;
                            hiddenColumns++;
                        }

                        // hiddenRows starts again at 0 for each column, so every column skips the
                        // same hidden rows.
                        int hiddenRows = 0;
                        for (int rowOffset = 0; rowOffset < numberOfRowInClipboard + hiddenRows &&
                            rows.Count > rowIndexFirst + rowOffset; rowOffset++)
                        {
                            while (rows.Count > rowIndexFirst + rowOffset && rows[rowIndexFirst + rowOffset].Hidden)
                            {
                                rowOffset++;
                                hiddenRows++;
                            }

                            if (rowIndexFirst + rowOffset < rows.Count &&
                                colIndexFirst + colOffset < cols.Count)
                            {
                                int currRowIndex = rowIndexFirst + rowOffset;
                                int currRowListIndex = rows[rowIndexFirst + rowOffset].ListIndex;

                                if (!SetCellValue(currRowIndex, currRowListIndex, colIndexFirst + colOffset, clipboardListValueStr[colOffset - hiddenColumns, rowOffset - hiddenRows], ref errMsg))
                                    return false;
                            }
                        }
                    }
                    #endregion
                }
            }

            if (selectionType == (int)SelectionType.Cells)
            {
                // One clipboard value fills every selected cell.
                if (numberOfCellsInClipboard == 1)
                {
                    for (int count1 = 0; count1 < selectedCells.Cells.Count; count1++)
                    {
                        cell = selectedCells.Cells[count1];
                        if (!SetCellValue(cell, clipboardListValueStr[0, 0], ref errMsg))
                            return false;
                    }
                }
                else
                {
                    // Selected cells are placed into a grid of clipboard rows by clipboard columns
                    // in selection order, filling each row before the next. If fewer cells are
                    // selected than the clipboard holds, the unfilled entries stay null,
                    // SetCellValue returns false for them, and the paste stops there.
                    UltraGridCell[,] cellsArr = new UltraGridCell[numberOfRowInClipboard, numberOfColumnsInClipboard];
                    for (int index = 0, i = 0; i < numberOfRowInClipboard && index < selectedCells.Cells.Count; i++)
                    {
                        for (int j = 0; j < numberOfColumnsInClipboard && index < selectedCells.Cells.Count; index++, j++)
                        {
                            cellsArr[i, j] = selectedCells.Cells[index];
                        }
                    }

                    for (int col = 0; col < numberOfColumnsInClipboard; col++)
                    {
                        for (int row = 0; row < numberOfRowInClipboard; row++)
                        {
                            if (!SetCellValue(cellsArr[row, col], clipboardListValueStr[col, row], ref errMsg))
                                return false;
                        }
                    }
                }
            }

            if (selectionType == (int)SelectionType.Row)
            {
                // A one-row clipboard is spread across the selected row's visible cells from the
                // left, and rowIndex counts the clipboard columns used. In static layout column 0
                // is redirected to column 1.
                UltraGridRow row = selectedCells.Rows[0];
                if (numberOfRowInClipboard == 1)
                {
                    int rowIndex = 0;
                    int i = 0;
                    for (; i < row.Cells.Count && rowIndex < numberOfColumnsInClipboard; i++)
                    {
                        while (i < row.Cells.Count && row.Cells[i].Column.Hidden)
                        {
                            i++;
                        }

                        if (i >= row.Cells.Count)
                            break;

                        int index = i;

                        if (this.Static && i == 0)      // v2.6.398 first column is not editable in static layout
                            index = 1;

                        if (!SetCellValue(row.Cells[index], clipboardListValueStr[rowIndex, 0], ref errMsg))
                            return false;

                        rowIndex++;
                    }
                }
                else
                {
                    // A multi-row clipboard is pasted downward from cell 0 of the selected row.
                    // Hidden rows are skipped as in the single-cell case, but hidden columns are
                    // not.
                    cell = row.Cells[0];
                    int rowIndexFirst = cell.Row.Index;
                    int colIndexFirst = cell.Column.Index;
                    int rowIndex = 0;
                    int rowListIndex = 0;
                    for (int count = 0; count < numberOfColumnsInClipboard && cols.Count > colIndexFirst + count; count++)
                    {
                        int hiddenRows = 0;
                        for (int rowOffset = 0; rowOffset < (numberOfRowInClipboard + hiddenRows) &&
                            rows.Count > rowIndexFirst + rowOffset; rowOffset++)
                        {
                            while (rows.Count > rowIndexFirst + rowOffset && rows[rowIndexFirst + rowOffset].Hidden)
                            {
                                rowOffset++;
                                hiddenRows++;
                            }

                            if (rowIndexFirst + rowOffset < rows.Count && colIndexFirst + count < cols.Count)
                            {
                                rowIndex = rowIndexFirst + rowOffset;
                                rowListIndex = rows[rowIndexFirst + rowOffset].ListIndex;

                                if (!SetCellValue(rowIndex, rowListIndex, colIndexFirst + count, clipboardListValueStr[count, rowOffset - hiddenRows], ref errMsg))
                                    return false;
                            }
                        }
                    }
                }
            }

            if (selectionType == (int)SelectionType.Rows)
            {
                // A one-row clipboard is copied into every selected row, starting at column 0.
                // With several clipboard rows, selected rows and clipboard rows are paired by
                // position, and pairing stops at whichever runs out first.
                if (numberOfRowInClipboard == 1)
                {
                    for (int col = 0; col < numberOfColumnsInClipboard; col++)
                    {
                        for (int i = 0; i < selectedCells.Rows.Count; i++)
                        {
                            if (!SetCellValue(selectedCells.Rows[i].Cells[col], clipboardListValueStr[col, 0], ref errMsg))
                                return false;
                        }
                    }
                }
                else
                {
                    for (int col = 0; col < numberOfColumnsInClipboard; col++)
                    {
                        for (int rowIndex = 0; rowIndex < selectedCells.Rows.Count && rowIndex < numberOfRowInClipboard; rowIndex++)
                        {
                            if (!SetCellValue(selectedCells.Rows[rowIndex].Cells[col], clipboardListValueStr[col, rowIndex], ref errMsg))
                                return false;
                        }
                    }
                }
            }

            UpdateInvalidRows();

            return true;
        }

        /// <summary>
        /// Returns false for a null cell. Otherwise it passes the grid row's position and list
        /// index to the main overload and, outside static layout, resizes the row to fit the new
        /// text.
        /// </summary>
        private bool SetCellValue(UltraGridCell cell, string value, ref string errMsg)      // Used when user CTRL_V from the clipboard
        {
            if (cell == null)
                return false;

            bool retVal = SetCellValue(cell.Row.Index, cell.Row.ListIndex, cell.Column.Index, value, ref errMsg);

            if (!Static)
            {
                UltraGridRow row = cell.Row;
                row.PerformAutoSize();
            }

            return retVal;
        }

        /// <summary>
        /// Returns false for a null or hidden row. When on-show rules apply, the show event is
        /// fired with the row's source device index, and a false reply blocks the edit. Any
        /// exception is written to the console and counts as false. When the rules do not apply,
        /// the result is true.
        /// </summary>
        private bool FireOnShowRuleForRow(UltraGridRow row)
        {
            if (row == null)
                return false;
            if (row.Hidden)
                return false;

            if (ShouldFireOnShowRules(row))
            {
                try
                {
                    ElmetecDataRow r = (ElmetecDataRow)this.m_DataSource.Rows[row.ListIndex].Tag;
                    if (r == null)
                        return false;
                    IDevice dev = r.GetSource();
                    if (dev == null)
                        return false;
                    ArrayList args = new ArrayList();
                    args.Add(dev.Index);
                    if (this.m_EventSink.FireOnShowEvent2(args) == false)
                        return false;
                }
                catch (Exception e)
                {
                    Console.WriteLine(e.Message);
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// rowIndex is the row's position in the grid, and rowListIndex is its position in the data
        /// source; they can differ, so both are needed. Read-only or hidden devices and parents,
        /// and unrecognised boolean text, return true without writing, so a paste skips them and
        /// goes on. A missing device or parent, a failed on-show rule, a value not in the options
        /// table, or failed validation returns false.
        /// </summary>
        public bool SetCellValue(int rowIndex, int rowListIndex, int columnIndex, string value, ref string errMsg)
        {
            UltraDataRow row = m_DataSource.Rows[rowListIndex];
            if (row == null)
                return false;

            UltraGridRow gridRow = ultraGridCtrl.Rows[rowIndex];
            if (gridRow == null)
                return false;
            if (!FireOnShowRuleForRow(gridRow))
                return false;

            // The row's Tag is cast without a null check, so every data source row reached here
            // must carry its data row in Tag.
            ElmetecDataRow dsRow = (ElmetecDataRow)row.Tag;

            IDevice dev = dsRow.GetCell(columnIndex);
            if (dev == null)
                return false;

            IDevice parent = dev.cliParent;
            if (parent == null)
                return false;

            //  Check to see if parent freetext or array can have children
            if (parent.State == States.READ_ONLY)
                return true;                    // No cells editable in readonly mode

            if (parent.State == States.HIDDEN)
                return true;                    // No editable cells are hidden or child of hidden

            //  Check to see if child freetext or array can edit
            if (dev.State == States.READ_ONLY)
                return true;                    // No editable cells are readonly or child of readonly

            if (dev.State == States.HIDDEN)
                return true;                    // No editable cells are hidden or child of hidden

            // Boolean cells accept several spellings: "N", "0" or empty becomes "False", and "Y",
            // "1" or "-1" becomes "True". Any other text, such as "maybe", is skipped with true.
            if (dev.GetItemType() == ItemType.BOOLEAN_TYPE)
            {
                if (value == "NO" || value == "0" || value == "N" || value == "False" || value == "")
                    value = "False";
                else if (value == "YES" || value == "1" || value == "Y" || value == "-1" || value == "True")
                    value = "True";
                else
                    return true;
            }

            //Testing if the paste value is valid for the optional values table.
            bool isNotValidValue = false;
            // Checked only for devices with an options table, no free input and a non-empty value.
            // The value is split on the multi-select separator, and each part must equal the first
            // column of some table row. With separator ";", the value "A;B" needs both "A" and "B"
            // in the table.
            DataTable optValTable = dev.OptionalValuesTable;
            if (optValTable != null && !dev.HasFreeInput() && value != null && value.Length > 0)
            {
                string strTemp = value;
                string x = strTemp;
                ArrayList listOfValues = new ArrayList();
                string multiSep = dev.MultiSelectSeparator;

                if (multiSep != null)
                {
                    int index = x.IndexOf(multiSep);

                    // A separator at position 0 ends the split, and the rest is checked as one
                    // value.
                    while (strTemp.Length > 0 && index > 0)
                    {
                        string value1 = x.Substring(0, index);
                        x = x.Remove(0, index + multiSep.Length);
                        index = x.IndexOf(multiSep);

                        listOfValues.Add(value1);
                    }

                    listOfValues.Add(x);
                }
                else
                    listOfValues.Add(x);

                foreach (string value1 in listOfValues)
                {
                    bool isValidValue1 = false;
                    for (int rowIndex1 = 0; rowIndex1 < optValTable.Rows.Count; rowIndex1++)
                    {
                        string optTableValue = optValTable.Rows[rowIndex1][0].ToString();
                        if (value1 == optTableValue)
                        {
                            isValidValue1 = true;
                            break;
                        }
                    }

                    if (!isValidValue1)
                    {
                        isNotValidValue = true;
                        break;
                    }
                }

                if (isNotValidValue)
                    return false;
            }

            // Event sink validation runs only after all the local checks have passed, just before
            // the data row is written.
            if (!m_EventSink.ValidateData(dev, value, true, true))
                return false;

            row.SetCellValue(columnIndex, value, true);

            if (!Static)
            {
                UltraGridCell cell = this.ultraGridCtrl.Rows[rowIndex].Cells[columnIndex];
                if (cell != null)
                {
                    UltraGridRow fRow = cell.Row;
                    fRow.PerformAutoSize();
                }
            }

            // The refresh hint records the row's source device before the rows are repainted.
            m_RefreshHint = dsRow.GetSource();

            this.InvalidateRows();

            return true;
        }

        /// <summary>
        /// Here rowIndex is the data source list index, as the grid lookup by list index shows.
        /// This overload skips on-show rules, state checks, the options table and event sink
        /// validation. It writes both the data row and the device's FieldValue.
        /// </summary>
        public bool SetCellValue(int rowIndex, int columnIndex, string value)
        {
            UltraDataRow row = m_DataSource.Rows[rowIndex];
            if (row == null)
                return false;

            ElmetecDataRow dsRow = (ElmetecDataRow)row.Tag;
            if (dsRow == null)
                return false;

            IDevice dev = dsRow.GetCell(columnIndex);
            if (dev == null)
                return false;

            // Booleans are stored as a bool in the row and as "0" or "1" in the device.
            // Unrecognised text returns false. This branch returns before the refresh hint is set
            // and before the rows are repainted.
            if (dev.GetItemType() == ItemType.BOOLEAN_TYPE)
            {
                UltraGridCell cell = this.ultraGridCtrl.Rows.GetRowWithListIndex(rowIndex).Cells[columnIndex];

                if (value == "NO" || value == "0" || value == "N" || value == "False" || value == "")
                {
                    value = "False";
                    dev.FieldValue = "0";
                    row.SetCellValue(columnIndex, false, true);
                }
                else if (value == "YES" || value == "1" || value == "Y" || value == "-1" || value == "True")
                {
                    value = "True";
                    dev.FieldValue = "1";
                    row.SetCellValue(columnIndex, true, true);
                }
                else
                    return false;

                return true;
            }

            row.SetCellValue(columnIndex, value, true);
            dev.FieldValue = value;

            m_RefreshHint = dsRow.GetSource();
            this.InvalidateRows();
            return true;
        }
        #endregion
    }
}
