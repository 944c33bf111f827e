using System;
using System.Collections.Generic;
using System.Drawing;
using System.Text.RegularExpressions;
using System.Windows.Forms;

using Infragistics.Win;
using Infragistics.Win.UltraWinGrid;
using NnetGUtils;
using WelveZo;

namespace AlveRel
{
    /// <summary>
    /// The rest of the grid control: the clipboard text a paste reads (cells split by tabs, rows by
    /// line ends), the grid events the designer wires (keys, mouse, scrolling, sorting, updates),
    /// and find and replace over the cells' text.
    /// </summary>
    public partial class AlveRelControl : System.Windows.Forms.UserControl
    {
        #region Clipboard

        /// <summary>
        /// The clipboard's text, without the line end that ends the last row; null when the
        /// clipboard holds no text or cannot be read.
        /// </summary>
        private string GetClipboardValues()
        {
            try
            {
                if (!Clipboard.ContainsText())
                    return null;
                string text = Clipboard.GetText();
                if (text.EndsWith(NEW_ROW_DELIMITER))
                    text = text.Substring(0, text.Length - NEW_ROW_DELIMITER.Length);
                return text;
            }
            catch (Exception e)
            {
                Console.WriteLine(e.Message);
                return null;
            }
        }

        private static string[] ClipboardRows(string clipboardValues)
        {
            if (string.IsNullOrEmpty(clipboardValues))
                return new string[0];
            return clipboardValues.Split(new[] { NEW_ROW_DELIMITER }, StringSplitOptions.None);
        }

        private int NumberOfRowInClipboard(string clipboardValues)
        {
            return ClipboardRows(clipboardValues).Length;
        }

        /// <summary>The columns of the widest clipboard row.</summary>
        private int NumberOfColumnsInClipboard(string clipboardValues)
        {
            int columns = 0;
            foreach (string row in ClipboardRows(clipboardValues))
                columns = Math.Max(columns, row.Split(new[] { NEW_CELL_DELIMITER }, StringSplitOptions.None).Length);
            return columns;
        }

        /// <summary>The cells of the clipboard's block (rows times columns); 0 for no text.</summary>
        private int NumberOfCellsInClipboard(string clipboardValues)
        {
            return NumberOfRowInClipboard(clipboardValues) * NumberOfColumnsInClipboard(clipboardValues);
        }

        /// <summary>The clipboard's values indexed [column, row]; a row shorter than the block gets "".</summary>
        private string[,] GetClipboardListValues(string clipboardValues, int numberOfColumns, int numberOfRows)
        {
            string[,] values = new string[numberOfColumns, numberOfRows];
            string[] rows = ClipboardRows(clipboardValues);
            for (int row = 0; row < numberOfRows && row < rows.Length; row++)
            {
                string[] cells = rows[row].Split(new[] { NEW_CELL_DELIMITER }, StringSplitOptions.None);
                for (int col = 0; col < numberOfColumns; col++)
                    values[col, row] = col < cells.Length ? cells[col] : "";
            }
            return values;
        }

        /// <summary>
        /// Decides how the selection takes the clipboard (selectionType): one cell takes any block
        /// from its corner; several cells take one value each or a block of their own shape; selected
        /// rows take rows. False for any other selection, or cells of another shape than the block.
        /// </summary>
        private bool IsValidSelectionToPaste(UltraGrid grid, Selected selection, string clipboardValues, ref int selectionType)
        {
            if (selection == null || NumberOfCellsInClipboard(clipboardValues) == 0)
                return false;

            if (selection.Rows.Count > 0)
            {
                selectionType = selection.Rows.Count == 1 ? (int)SelectionType.Row : (int)SelectionType.Rows;
                return true;
            }

            if (selection.Cells.Count == 1)
            {
                selectionType = (int)SelectionType.Cell;
                return true;
            }

            if (selection.Cells.Count > 1)
            {
                selectionType = (int)SelectionType.Cells;
                if (NumberOfCellsInClipboard(clipboardValues) == 1)
                    return true;

                Dictionary<int, int> rows = new Dictionary<int, int>();
                Dictionary<int, int> columns = new Dictionary<int, int>();
                foreach (UltraGridCell cell in selection.Cells)
                {
                    rows[cell.Row.Index] = 0;
                    columns[cell.Column.Index] = 0;
                }
                return rows.Count == NumberOfRowInClipboard(clipboardValues)
                    && columns.Count == NumberOfColumnsInClipboard(clipboardValues)
                    && selection.Cells.Count == rows.Count * columns.Count;
            }

            return false;
        }

        #endregion

        #region Grid events

        private void ultraGridCtrl_AfterCellUpdate(object sender, CellEventArgs e)
        {
            AfterCellUpdate(e.Cell);
        }

        private void ultraGridCtrl_AfterRowsDeleted(object sender, EventArgs e)
        {
            InvalidateRows();
            UpdateInvalidRows();
        }

        /// <summary>A multi-select list shown under a cell would be left behind by scrolling, so it closes first.</summary>
        private void ultraGridCtrl_BeforeRowRegionScroll(object sender, BeforeRowRegionScrollEventArgs e)
        {
            ComboCloseUp();
        }

        private void ultraGridCtrl_BeforeColRegionScroll(object sender, BeforeColRegionScrollEventArgs e)
        {
            ComboCloseUp();
        }

        /// <summary>Rows scrolled into view get the states and colours kept for them while they were out of it.</summary>
        private void ultraGridCtrl_AfterRowRegionScroll(object sender, RowScrollRegionEventArgs e)
        {
            UpdateInvalidRows();
        }

        private void ultraGridCtrl_AfterColRegionScroll(object sender, ColScrollRegionEventArgs e)
        {
            UpdateInvalidRows();
        }

        private void ultraGridCtrl_AfterPerformAction(object sender, AfterUltraGridPerformActionEventArgs e)
        {
            if (e.UltraGridAction == UltraGridAction.CommitRow)
                UpdateInvalidRows();
        }

        /// <summary>Sorting is refused while AllowSort is off; otherwise the edit in progress is committed first.</summary>
        private void ultraGridCtrl_BeforeSortChange(object sender, BeforeSortChangeEventArgs e)
        {
            if (!m_bAllowSort)
            {
                e.Cancel = true;
                return;
            }
            ultraGridCtrl.PerformAction(UltraGridAction.CommitRow);
            m_bIsSort = true;
        }

        /// <summary>After a sort every row has a new position, so all are brought up to date.</summary>
        private void ultraGridCtrl_AfterSortChange(object sender, BandEventArgs e)
        {
            InvalidateAllRows();
            UpdateGrid();
        }

        private void AlveRelControl_SizeChanged(object sender, EventArgs e)
        {
            if (ultraGridCtrl != null)
                ultraGridCtrl.SetBounds(0, 0, ClientSize.Width, ClientSize.Height);
        }

        /// <summary>
        /// Keys of the grid: copy, paste, delete, find; Enter moves down the column, the arrows and
        /// Tab move the selection, Ctrl+Home/End go to the first or last cell, + and - expand or
        /// collapse the active row.
        /// </summary>
        private void ultraGridCtrl_KeyDown(object sender, KeyEventArgs e)
        {
            UltraGridCell cell = ultraGridCtrl.ActiveCell;
            bool editing = cell != null && cell.IsInEditMode;

            switch (e.KeyCode)
            {
                case Keys.C:
                    if (!e.Control || editing)
                        return;
                    ultraGridCtrl.PerformAction(UltraGridAction.CellCopy);
                    break;
                case Keys.V:
                    if (!e.Control || editing)
                        return;
                    PasteInternal();
                    break;
                case Keys.F:
                case Keys.H:
                    if (!e.Control)
                        return;
                    ShowFindAndReplaceDialog();
                    break;
                case Keys.Delete:
                    if (editing)
                        return;
                    Delete();
                    break;
                case Keys.Enter:
                    OnEnter();
                    break;
                case Keys.Escape:
                    m_bEscape = editing;
                    return;
                case Keys.Up:
                case Keys.Down:
                    if (editing)
                        return;
                    MoveSelection(cell, ultraGridCtrl, e.KeyCode == Keys.Down, true);
                    break;
                case Keys.Left:
                case Keys.Right:
                    if (editing)
                        return;
                    MoveSelection(cell, ultraGridCtrl, e.KeyCode == Keys.Right, false);
                    break;
                case Keys.Tab:
                    MoveSelection(cell, ultraGridCtrl, !e.Shift, false);
                    break;
                case Keys.Home:
                case Keys.End:
                    if (!e.Control || editing)
                        return;
                    MoveSelectionFirstLastCell(cell, e.KeyCode == Keys.Home);
                    break;
                case Keys.Add:
                case Keys.Subtract:
                    if (editing)
                        return;
                    ExpandCollapseToggle();
                    break;
                default:
                    return;
            }
            e.Handled = true;
        }

        /// <summary>A read-only or output grid takes no typing.</summary>
        private void ultraGridCtrl_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (ReadOnly || m_bOutputGrid)
                e.Handled = true;
        }

        /// <summary>
        /// The right button selects the cell under the mouse (unless it is in the selection) and opens
        /// the context menu for its column; the left button records where a drag may start.
        /// </summary>
        private void ultraGridCtrl_MouseDown(object sender, MouseEventArgs e)
        {
            UIElement element = ultraGridCtrl.DisplayLayout.UIElement.ElementFromPoint(e.Location);
            UltraGridCell cell = element == null ? null : (UltraGridCell)element.GetContext(typeof(UltraGridCell));

            if (e.Button == MouseButtons.Left)
            {
                Size dragSize = SystemInformation.DragSize;
                m_DragBoxFromMouseDown = new Rectangle(new Point(e.X - dragSize.Width / 2, e.Y - dragSize.Height / 2), dragSize);
                // Without area selection a press on a selected cell keeps the selection for a drag.
                ultraGridCtrl.BlockMouseDown = !AreaSelection && cell != null && cell.Selected;
                return;
            }

            if (e.Button != MouseButtons.Right)
                return;

            bool bRowHeader = element is RowSelectorUIElement;
            if (cell != null && !cell.Selected)
            {
                ClearAllSelection();
                cell.Activate();
                cell.Selected = true;
            }
            if (cell == null && ultraGridCtrl.ActiveCell == null)
                return;

            m_ContextColumn = cell != null ? cell.Column : ultraGridCtrl.ActiveCell.Column;
            bool bCheckBox = m_ContextColumn.DataType == typeof(bool);
            ContextMenuStrip menu = CreateContextMenu(bCheckBox, bRowHeader);
            menu.Show(ultraGridCtrl, e.Location);
        }

        /// <summary>A click on the expand sign of a row's first cell expands or collapses the row.</summary>
        private void ultraGridCtrl_MouseClick(object sender, MouseEventArgs e)
        {
            if (e.Button != MouseButtons.Left || EnhancedMode || IsDisableHierarchyView())
                return;

            UIElement element = ultraGridCtrl.DisplayLayout.UIElement.ElementFromPoint(e.Location);
            UltraGridCell cell = element == null ? null : (UltraGridCell)element.GetContext(typeof(UltraGridCell));
            if (cell == null || cell.Column.Index != 0)
                return;

            ElmetecDataRow dataRow = GetDataRow(cell);
            if (dataRow == null || !dataRow.HasChildren())
                return;

            // The sign is drawn 8 pixels further right for each level (see NnetUIElementDrawFilter.DrawSign).
            int signLeft = element.Rect.X + 8 * (dataRow.GetLevel() + 1);
            if (e.X >= signLeft - 2 && e.X <= signLeft + 12)
                ExpandCollapseToggle();
        }

        /// <summary>
        /// A double click on a large text opens it in the text editor (and writes it back through the
        /// form); on the first cell of a row with children it expands or collapses the row.
        /// </summary>
        private void ultraGridCtrl_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            UIElement element = ultraGridCtrl.DisplayLayout.UIElement.ElementFromPoint(e.Location);
            UltraGridCell cell = element == null ? null : (UltraGridCell)element.GetContext(typeof(UltraGridCell));
            if (cell == null)
                return;

            ElmetecDataRow dataRow = GetDataRow(cell);
            if (dataRow == null)
                return;

            ElterixAPI.IDevice dev = dataRow.GetCell(cell.Column.Index);
            if (dev != null && dev.IsLargeText())
            {
                bool readOnly = ReadOnly || m_bOutputGrid || dev.State == ElterixAPI.States.READ_ONLY;
                NnetTextEditDlg dlg = new NnetTextEditDlg(dev.FieldValue, readOnly);
                if (dlg.ShowDialog(this) == DialogResult.OK && !readOnly && dlg.TextVal != dev.FieldValue)
                {
                    string errMsg = "";
                    SetCellValue(cell.Row.Index, cell.Row.ListIndex, cell.Column.Index, dlg.TextVal, ref errMsg);
                }
                return;
            }

            if (cell.Column.Index == 0 && !EnhancedMode && dataRow.HasChildren())
                ExpandCollapseToggle();
        }

        #endregion

        #region Find and replace

        private static Regex FindPattern(string findWhat, bool matchWholeWord, bool matchCase)
        {
            string pattern = Regex.Escape(findWhat);
            if (matchWholeWord)
                pattern = @"(?<![\w])" + pattern + @"(?![\w])";
            return new Regex(pattern, matchCase ? RegexOptions.None : RegexOptions.IgnoreCase);
        }

        /// <summary>
        /// The cells searched from a start cell (excluded) in display order, down or up, over the
        /// rows not hidden: the start cell's column only, or every column that is not hidden.
        /// </summary>
        private List<UltraGridCell> CellsToSearch(UltraGridCell start, bool searchDown, bool currentColumnOnly)
        {
            List<UltraGridCell> cells = new List<UltraGridCell>();
            foreach (UltraGridRow row in ultraGridCtrl.Rows)
            {
                if (row.Hidden)
                    continue;
                foreach (UltraGridCell cell in row.Cells)
                {
                    if (cell.Column.Hidden)
                        continue;
                    if (currentColumnOnly && start != null && cell.Column != start.Column)
                        continue;
                    cells.Add(cell);
                }
            }
            if (!searchDown)
                cells.Reverse();
            int from = start == null ? -1 : cells.IndexOf(start);
            return cells.GetRange(from + 1, cells.Count - from - 1);
        }

        private void SelectFound(UltraGridCell cell)
        {
            ClearAllSelection();
            ultraGridCtrl.ActiveCell = cell;
            cell.Selected = true;
            ultraGridCtrl.ActiveRowScrollRegion.ScrollCellIntoView(cell, ultraGridCtrl.ActiveColScrollRegion);
        }

        /// <summary>Finds the next cell whose text holds the text looked for and makes it the active one; false when none is left.</summary>
        public bool Find(UltraGridCell start, string findWhat, bool matchWholeWord, bool matchCase, bool searchDown, bool currentColumnOnly)
        {
            if (string.IsNullOrEmpty(findWhat))
                return false;

            Regex pattern = FindPattern(findWhat, matchWholeWord, matchCase);
            foreach (UltraGridCell cell in CellsToSearch(start, searchDown, currentColumnOnly))
            {
                if (pattern.IsMatch(cell.Text))
                {
                    SelectFound(cell);
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Replaces the text in the active cell when it holds what is looked for (through the form,
        /// as a paste writes), then finds the next one. False, with the reason in description, when
        /// the form refuses the new value or nothing is left to find.
        /// </summary>
        public bool Replace(UltraGridCell start, string findWhat, string replaceWith, bool matchWholeWord, bool matchCase, bool searchDown, bool currentColumnOnly, ref string description)
        {
            Regex pattern = FindPattern(findWhat, matchWholeWord, matchCase);
            if (start != null && pattern.IsMatch(start.Text))
            {
                if (!ReplaceInCell(start, pattern, replaceWith, ref description))
                    return false;
            }

            if (!Find(start, findWhat, matchWholeWord, matchCase, searchDown, currentColumnOnly))
            {
                description = "Finished search, item not found.";
                return false;
            }
            return true;
        }

        /// <summary>Replaces the text in every cell searched that holds it; false when none did or the form refused a value.</summary>
        public bool ReplaceAll(UltraGridCell start, string findWhat, string replaceWith, bool matchWholeWord, bool matchCase, bool searchDown, bool currentColumnOnly, ref string description)
        {
            Regex pattern = FindPattern(findWhat, matchWholeWord, matchCase);
            List<UltraGridCell> cells = CellsToSearch(null, true, false);
            if (currentColumnOnly && start != null)
                cells = cells.FindAll(c => c.Column == start.Column);

            int replaced = 0;
            BeginUpdate();
            StartChangeLogging();
            foreach (UltraGridCell cell in cells)
            {
                if (!pattern.IsMatch(cell.Text))
                    continue;
                if (!ReplaceInCell(cell, pattern, replaceWith, ref description))
                    break;
                replaced++;
            }
            StopChangeLogging();
            EndUpdate();
            m_EventSink.RefreshTrees();

            if (replaced == 0 && string.IsNullOrEmpty(description))
                description = "Finished search, item not found.";
            return replaced > 0 && string.IsNullOrEmpty(description);
        }

        private bool ReplaceInCell(UltraGridCell cell, Regex pattern, string replaceWith, ref string description)
        {
            string newValue = pattern.Replace(cell.Text, (replaceWith ?? "").Replace("$", "$$"));
            string errMsg = "";
            if (SetCellValue(cell.Row.Index, cell.Row.ListIndex, cell.Column.Index, newValue, ref errMsg))
                return true;

            description = errMsg.Length > 0 ? errMsg : "The value '" + newValue + "' cannot be set in " + cell.Column.Header.Caption.Replace('\n', ' ') + ".";
            return false;
        }

        #endregion
    }
}
