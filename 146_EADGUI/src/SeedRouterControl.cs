/*
 * A user control that edits a two-column grid of IP addresses and hop counts and moves its rows to
 * and from a DataTable, with copy, paste, delete and select-all available from a context menu or
 * the keyboard. The Data setter appends the table's rows to the grid, and the getter rebuilds the
 * table from the grid, dropping incomplete and duplicate rows. Copy fills the private m_clipboard
 * array and clears the system clipboard. Paste parses tab- and CRLF-delimited text when the system
 * clipboard holds text, and otherwise reuses m_clipboard, with INTERNAL_MODE carrying that choice
 * into InternalPaste. IsValidSelectionToPaste checks bounds and values and grows the grid before
 * PasteData writes any cell.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;

namespace EADGUI
{
    public partial class SeedRouterControl : UserControl
    {
        
        /// <summary>
        /// Separates cells inside one line of clipboard text, as spreadsheets produce when several
        /// columns are copied.
        /// </summary>
        private const string NEW_CELL_DELIMITER = "\t";
        /// <summary>
        /// Separates lines of clipboard text; every parser below skips two characters past it, so a
        /// bare "\n" is not treated as a row break.
        /// </summary>
        private const string NEW_ROW_DELIMITER = "\r\n";
        private const int NUM_OF_COLUMNS = 2;        
        /// <summary>
        /// Rectangular block indexed [column, row], as built both by Copy and by
        /// GetClipboardListValues. PasteData and GetSelectedBounds rely on that order.
        /// </summary>
        private string[,] m_clipboard;
        /// <summary>
        /// Table supplied through Data; its first column holds the IP and its second the hop count.
        /// </summary>
        private DataTable m_data;
        private const int IP_COLUMN_INDEX = 0;
        private const int HOPS_COLUMN_INDEX = 1;
        /// <summary>
        /// Set by Paste before each call to InternalPaste: true means paste the m_clipboard block,
        /// false means parse the text passed in.
        /// </summary>
        bool INTERNAL_MODE;



        #region Constructor
        public SeedRouterControl()
        {
            InitializeComponent();
        }
        #endregion



        #region Properties

        /// <summary>
        /// Reading this property has a side effect: it clears and refills m_data from the grid on
        /// every call. When no table was ever assigned it returns null and the grid contents are
        /// not captured.
        /// </summary>
        public DataTable Data
        {
            get
            {
                ConvertDataGridToDataTable();
                return m_data;
            }
            set
            {
                m_data = value;
                ConvertDataTableToDataGrid();
            }
        }

        #endregion
        
        #region Convert Objects methods

        /// <summary>
        /// Rows are appended after any rows already in the grid, and nothing is cleared first, so
        /// assigning Data twice shows both tables. Each table row must have at least two items;
        /// null items come through ItemArray as DBNull, which ToString turns into an empty string.
        /// </summary>
        private void ConvertDataTableToDataGrid()
        {
            if (m_data != null && m_data.Rows.Count > 0)
            {
                foreach (DataRow row in m_data.Rows)
                {
                    object[] cells = row.ItemArray;

                    seedDataGridView.Rows.Add(new object[] { cells[IP_COLUMN_INDEX].ToString(),
                                                           cells[HOPS_COLUMN_INDEX].ToString()});
                }
            }
        }

        private void ConvertDataGridToDataTable()
        {
            if (m_data == null)
            {
                return;
            }
            // The table's previous rows are discarded first, so the table mirrors the grid rather
            // than accumulating across reads.
            m_data.Rows.Clear();
            Hashtable htRecords = new Hashtable();
            
            foreach (DataGridViewRow dr in seedDataGridView.Rows)
            {

                if (dr.Cells[0] != null && dr.Cells[0].Value != null && dr.Cells[1] != null && dr.Cells[1].Value != null && !dr.Cells[0].Value.ToString().Equals(string.Empty) && !dr.Cells[1].Value.ToString().Equals(string.Empty ))
                {
                    var name = dr.Cells[0].Value.ToString();
                    var mac = dr.Cells[1].Value.ToString();
                    var concat = name + "^" + mac;
                    if (!htRecords.Contains(concat))
                    {
                        m_data.Rows.Add(new object[] { name, mac});
                        htRecords.Add(concat, 1);
                    }
                }
            }
            htRecords = null;
        }
        #endregion


        #region Menu Events

        /// <summary>
        /// Paste reports its own failures in a message box, so the error text and result are not
        /// used here.
        /// </summary>
        private void pasteToolStripMenuItem_Click(object sender, EventArgs e)
        {
            string sErrMsg = string.Empty;
            Paste(sender, ref sErrMsg);
        }

        /// <summary>
        /// Delete clears the cell values and leaves the grid rows in place.
        /// </summary>
        private void deleteToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Delete(sender);
        }

        private void copyToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Copy(sender);
        }

        private void selectAllToolStripMenuItem_Click(object sender, EventArgs e)
        {
            seedDataGridView.SelectAll();
        }
        #endregion


        #region Keyboard Events

        private void seedDataGridView_KeyDown(object sender, KeyEventArgs e)
        {
            string sErrMsg = string.Empty;
            // Each shortcut returns once handled, so only one action runs per key press.
            if (e.Control && e.KeyCode == Keys.C)
            {
                Copy(sender);
                return;
            }

            if (e.Control && e.KeyCode == Keys.V)
            {
                Paste(sender, ref sErrMsg);
                return;
            }

            // Ctrl+D or the Delete key (Keys.Delete has the value 46) clears the selected cells.
            if ((e.Control && e.KeyCode == Keys.D) || e.KeyValue == 46)
            {
                Delete(sender);
                return;
            }

            if (e.Control && e.KeyCode == Keys.A)
            {
                seedDataGridView.SelectAll();
                return;
            }

        }
        #endregion

        #region Clean Up..

        private void seedDataGridView_SortCompare_1(object sender, DataGridViewSortCompareEventArgs e)
        {
            string strCell1 = e.CellValue1.ToString();
            string strCell2 = e.CellValue2.ToString();

            uint dwCell1 = 0;
            uint dwCell2 = 0;

            //*** Convert the IP address strings to numeric values
            IPUtilsServices.StrToIP(ref dwCell1, strCell1);
            IPUtilsServices.StrToIP(ref dwCell2, strCell2);

            if (dwCell1 == dwCell2)
            {
                e.SortResult = 0;
            }
            else
            {
                // Numbers are compared directly rather than subtracted, so unsigned wrap-around
                // cannot flip the order of two far-apart values.
                e.SortResult = dwCell1 > dwCell2 ? 1 : -1;
            }
            e.Handled = true;
        }

        private void contextMenuSripSeedRouter_Opening(object sender, CancelEventArgs e)
        {

        }

        /// <summary>
        /// Runs after each cell edit: nulls become empty strings, IPs are checked and possibly
        /// rewritten by ValidateIP, and hop counts are checked by IsHopCountLegal. On a failed
        /// check the message is shown and the cell is emptied.
        /// </summary>
        private void seedDataGridView_CellEndEdit(object sender, DataGridViewCellEventArgs e)
        {
            if (seedDataGridView.Rows[e.RowIndex].Cells[e.ColumnIndex].Value == null)
            {
                // Not accepting NULL!
                seedDataGridView.Rows[e.RowIndex].Cells[e.ColumnIndex].Value = string.Empty;   
                return;
            }

            string strVal = seedDataGridView.Rows[e.RowIndex].Cells[e.ColumnIndex].Value.ToString();
            string strErrMsg = string.Empty;            
            if (e.ColumnIndex == IP_COLUMN_INDEX)
            {
                string newIP = strVal;
                // Checking the IP value...
                if (IPUtilsServices.ValidateIP(ref newIP, false))
                {
                    // ValidateIP takes the string by ref and may return it in a different form;
                    // only a changed value is written back.
                    if (!newIP.Equals(strVal))
                    {
                        seedDataGridView.Rows[e.RowIndex].Cells[e.ColumnIndex].Value = newIP;
                    }
                }
                else
                {
                    strErrMsg = string.Format(Resources.IDS_CLIPBOARD_INVALID_IP);
                }
            }
            else if (e.ColumnIndex == HOPS_COLUMN_INDEX)
            {
                if (!IPUtilsServices.IsHopCountLegal(strVal))
                {
                    strErrMsg = string.Format(Resources.IDS_CLIPBOARD_INVALID_HOPS);
                }
            }

            // Only an IP or hops column can set an error, so edits to any other column pass
            // through untouched.
            if (!strErrMsg.Equals(string.Empty))
            {
                MessageBox.Show(strErrMsg, Resources.IDS_AD_CAPTION, MessageBoxButtons.OK, MessageBoxIcon.Stop);
                seedDataGridView.Rows[e.RowIndex].Cells[e.ColumnIndex].Value = string.Empty;
            }
        }


        #endregion


        #region This member added to validate grid data
        /// <summary>
        /// Meant to run before the grid is accepted. It fails on the first row where exactly one of
        /// the two cells is filled, shows the matching message and returns false. Rows with both
        /// cells empty, such as a blank trailing row, pass.
        /// </summary>
        public bool ValidateData()
        {
            if (seedDataGridView.Rows == null)
            {
                return true;
            }

            string sErrorMSG = string.Empty;

            foreach (DataGridViewRow dr in seedDataGridView.Rows)
            {
                if(dr.Cells[0] == null || dr.Cells[0].Value == null || dr.Cells[0].Value.ToString().Equals(string.Empty))
                {
                    // A row with neither cell filled falls through both checks and is accepted.
                    if(dr.Cells[1] != null && dr.Cells[1].Value != null && !dr.Cells[1].Value.ToString().Equals(string.Empty))
                    {
                        sErrorMSG = string.Format(Resources.IDS_CLIPBOARD_MISSING_IP);
                        break;
                    }
                }
                if (dr.Cells[1] == null || dr.Cells[1].Value == null || dr.Cells[1].Value.ToString().Equals(string.Empty))
                {
                    if (dr.Cells[0] != null && dr.Cells[0].Value != null && !dr.Cells[0].Value.ToString().Equals(string.Empty))
                    {
                        sErrorMSG = string.Format(Resources.IDS_CLIPBOARD_MISSING_HOPS);
                        break;
                    }
                }                
            }

            if (!sErrorMSG.Equals(string.Empty))
            {
                MessageBox.Show(sErrorMSG, Resources.IDS_AD_CAPTION, MessageBoxButtons.OK, MessageBoxIcon.Stop);
                return false;
            }
            return true;
        }
        #endregion


        #region Clipboard Actions Methods

        /// <summary>
        /// Returns false when the clipboard holds no text. In that case the data-error text has
        /// already been appended to errMsg, which Paste shows if the internal paste that follows
        /// also fails.
        /// </summary>
        private bool GetClipboardString(ref string clipboardStr, ref string errMsg)
        { 
            clipboardStr = GetClipboardValues();
            if (clipboardStr == null)
            {
                errMsg = errMsg + string.Format(Resources.IDS_CLIPBOADR_DATA_ERR);
                return false;
            }          
            return true;
        }


        /// <summary>
        /// Returns the contents of the clipboard.
        /// </summary>
        /// <returns>Clipboard contents.</returns>
        private string GetClipboardValues()
        {
            string clipboardContents = null;

            // Get the current contents of the clipboard.
            IDataObject objData = Clipboard.GetDataObject();

            // Check for text in the clipboard.
            if (objData != null && objData.GetDataPresent(DataFormats.Text))
            {
                clipboardContents = (string)objData.GetData(DataFormats.Text);
            }

            if (clipboardContents == null)
            {
                return null;
            }
            else
            {
                // Trim removes surrounding whitespace, including a trailing "\r\n" that
                // spreadsheets append. That keeps the row count from gaining an empty last row;
                // leading and trailing tabs are dropped as well.
                return clipboardContents.Trim();
            }
        }

        #endregion



        #region Select,Delete,Copy,Paste Methods


        /// <summary>
        /// Always returns true and leaves errMsg untouched.
        /// </summary>
        private bool SelectAll(object grid, ref string errMsg)
        {
            seedDataGridView.SelectAll();
            return true;
        }

        /// <summary>
        /// Clears every non-empty cell in the bounding rectangle of the selection, including
        /// unselected cells inside it. GetGridBoundsSelected writes the row span into the first
        /// ref, so here the outer loop walks columns and the inner loop walks rows. With no
        /// selection both spans stay at -1 and nothing runs.
        /// </summary>
        private void Delete(object grid)
        {
            int nNumOfColumnsSelected = -1;
            int nNumOfRowsSelected = -1;
            int gridColIndexMin = 0;
            int gridRowIndexMin = 0;
            GetGridBoundsSelected(ref nNumOfColumnsSelected, ref nNumOfRowsSelected, ref gridRowIndexMin, ref gridColIndexMin);
            int gridRowIndex = gridRowIndexMin;
            int gridColumnIndex = gridColIndexMin;
            for (int x = 0; x < nNumOfRowsSelected; x++)
            {
                gridRowIndex = gridRowIndexMin;
                for (int y = 0; y < nNumOfColumnsSelected; y++)
                {
                    if (seedDataGridView[gridColumnIndex, gridRowIndex] != null && seedDataGridView[gridColumnIndex, gridRowIndex].Value != null && !seedDataGridView[gridColumnIndex, gridRowIndex].Value.ToString().Equals(string.Empty))
                    {
                        seedDataGridView[gridColumnIndex, gridRowIndex].Value = string.Empty;
                    }
                    gridRowIndex++;
                }
                gridColumnIndex++;
            }

        }

        /// <summary>
        /// Snapshots the bounding rectangle of the selection into m_clipboard as [column, row]
        /// rather than onto the system clipboard. Clearing the system clipboard first makes the
        /// next Paste take the internal path.
        /// </summary>
        private void Copy(object grid)
        {
            Clipboard.Clear();
            int nNumOfColumnsSelected = -1;
            int nNumOfRowsSelected = -1;
            int gridColIndexMin = 0;
            int gridRowIndexMin = 0;
            GetGridBoundsSelected(ref nNumOfColumnsSelected, ref nNumOfRowsSelected, ref gridRowIndexMin, ref gridColIndexMin);

            m_clipboard = new string[nNumOfRowsSelected, nNumOfColumnsSelected];
            int gridRowIndex = gridRowIndexMin;
            int gridColumnIndex = gridColIndexMin;
            for (int x = 0; x < nNumOfRowsSelected; x++)
            {
                gridRowIndex = gridRowIndexMin;
                for (int y = 0; y < nNumOfColumnsSelected; y++)
                {
                    // Each slot starts empty; a null cell value makes ToString throw, the catch
                    // swallows it, and the slot stays empty.
                    m_clipboard[x, y] = string.Empty;
                    try
                    {
                        m_clipboard[x, y] = seedDataGridView[gridColumnIndex, gridRowIndex].Value.ToString();
                    }
                    catch
                    {
                    }
                    gridRowIndex++;
                }
                gridColumnIndex++;
            }
        }

        /// <summary>
        /// When the clipboard has no text, the earlier Copy block is pasted; otherwise the text is
        /// parsed. INTERNAL_MODE must be set before InternalPaste runs because it decides which
        /// path InternalPaste takes. Any failure is shown in a message box and false is returned.
        /// </summary>
        private bool Paste(Object grid, ref string errMsg)
        {
            bool bRet = true;
            string clipboardValues = string.Empty;
            if (!GetClipboardString(ref clipboardValues, ref errMsg))
            {
                INTERNAL_MODE = true;
                bRet = InternalPaste(grid, ref errMsg);
            }
            else
            {
                INTERNAL_MODE = false;
                bRet = InternalPaste(grid, ref errMsg, clipboardValues);
            }
            if (!bRet)
            {
                MessageBox.Show(errMsg, Resources.IDS_AD_CAPTION, MessageBoxButtons.OK, MessageBoxIcon.Stop);
                return false;
            }
            return true;
        }


        /// <summary>
        /// InternalPaste
        /// </summary>
        /// <param name="grid"></param>
        /// <param name="errMsg">In case of Error in the clipboard CSV format, errMsg will be set with appropriate error message</param>
        /// <param name="clipboardStrArr">Values from clipboard pasted as string in CSV format</param>
        /// <returns></returns>
        private bool InternalPaste(Object grid, ref string errMsg, params string[] clipboardStrArr)
        {
            int numOfColumnsInClipboard = 0;
            int numOfRowInClipboard = 0;
            int minColumnIndex = 0;
            int minRowIndex = 0;
            if (clipboardStrArr != null && clipboardStrArr.Length > 0 && !INTERNAL_MODE)
            {
                string clipboardStr = clipboardStrArr[0];
                // Both counts come from the text itself: columns from the first line's tabs and
                // rows from the "\r\n" breaks. For "a\tb\r\nc\td" they are 2 and 2.
                numOfColumnsInClipboard = NumberOfColumnsInClipboard(clipboardStr);
                numOfRowInClipboard = NumberOfRowInClipboard(clipboardStr);
                NumberOfCellsInClipboard(clipboardStr);

                // Parsed text replaces any block left by an earlier Copy.
                m_clipboard = GetClipboardListValues(clipboardStr, numOfColumnsInClipboard, numOfRowInClipboard, ref errMsg);
                GetTopLeftCellIndex(ref minRowIndex, ref minColumnIndex);
            }
            else
            {
                // On this path the block size is read back from m_clipboard, and the paste anchors
                // at the top-left selected cell.
                GetSelectedBounds(ref numOfRowInClipboard, ref numOfColumnsInClipboard, ref minRowIndex, ref minColumnIndex);

            }

            return PasteData(grid, ref errMsg, numOfColumnsInClipboard, numOfRowInClipboard, minColumnIndex, minRowIndex, m_clipboard);

        }

        /// <summary>
        /// Writes the block starting at the top-left anchor, column by column. Validation runs
        /// first, and it may also add grid rows and rewrite IP strings in the array. Each cell is
        /// cleared before it is set, and exceptions from out-of-range indexes are swallowed per
        /// cell, so a failing cell does not stop the rest.
        /// </summary>
        private bool PasteData(Object grid, ref string errMsg, int numOfColumnsInClipboard, int numOfRowsInClipboard, int minColumnIndex, int minRowIndex, string[,] clipboardListValues)
        {

            if (!IsValidSelectionToPaste(grid, minRowIndex, minColumnIndex, ref numOfRowsInClipboard, numOfColumnsInClipboard, clipboardListValues, ref errMsg))
            {
                return false;
            }


            int gridRowIndex = minRowIndex;
            int gridColumnIndex = minColumnIndex;
            for (int columnIndex = 0; columnIndex < numOfColumnsInClipboard; columnIndex++)
            {
                gridRowIndex = minRowIndex;
                for (int rowIndex = 0; rowIndex < numOfRowsInClipboard; rowIndex++)
                {
                    try
                    {
                        seedDataGridView[gridColumnIndex, gridRowIndex].Value = string.Empty;
                    }
                    catch
                    {
                    }

                    try
                    {
                        seedDataGridView[gridColumnIndex, gridRowIndex].Value = clipboardListValues[columnIndex, rowIndex];
                    }
                    catch
                    {
                    }

                    gridRowIndex++;
                }

                gridColumnIndex++;
            }
            return true;
        }





        /// <summary>
        /// Finds the paste anchor. The row is the smallest selected row index, but a cell's column
        /// is considered only when its row is at or above the current minimum. Every selected cell
        /// must be a DataGridViewTextBoxCell, or the cast in the loop throws. With no selection the
        /// refs keep their incoming values.
        /// </summary>
        private void GetTopLeftCellIndex(ref int minRowIndex, ref int minColumnIndex)
        {
            if (seedDataGridView.SelectedCells == null || seedDataGridView.SelectedCells.Count == 0)
            {
                return;
            }

            minColumnIndex = seedDataGridView.SelectedCells[0].ColumnIndex;
            minRowIndex = seedDataGridView.SelectedCells[0].RowIndex;

            foreach (DataGridViewTextBoxCell tb in seedDataGridView.SelectedCells)
            {
                if (tb.RowIndex <= minRowIndex)
                {
                    minRowIndex = tb.RowIndex;
                    if (tb.ColumnIndex <= minColumnIndex)
                    {
                        minColumnIndex = tb.ColumnIndex;
                    }
                }
            }
        }


        /// <summary>
        /// Computes the selection's bounding rectangle; the column extremes follow the same
        /// row-gated rule as GetTopLeftCellIndex. A rectangle over rows 1 to 3 and columns 0 to 1
        /// yields 3 rows (3-1+1) and 2 columns (1-0+1). With no selection the refs keep their
        /// incoming values.
        /// </summary>
        private void GetGridBoundsSelected(ref int numOfRowsSelected, ref int numOfColumnsSelected, ref int minRowIndex, ref int minColumnIndex)
        {
            if (seedDataGridView.SelectedCells == null || seedDataGridView.SelectedCells.Count == 0)
            {
                return;
            }

            minRowIndex = seedDataGridView.SelectedCells[0].RowIndex;
            minColumnIndex = seedDataGridView.SelectedCells[0].ColumnIndex;

            int maxRowIndex = seedDataGridView.SelectedCells[0].RowIndex;
            int maxColIndex = seedDataGridView.SelectedCells[0].ColumnIndex;

            foreach (DataGridViewTextBoxCell tb in seedDataGridView.SelectedCells)
            {
                if (tb.RowIndex <= minRowIndex)
                {
                    minRowIndex = tb.RowIndex;
                    if (tb.ColumnIndex <= minColumnIndex)
                    {
                        minColumnIndex = tb.ColumnIndex;
                    }
                }
                if (tb.RowIndex >= maxRowIndex)
                {
                    maxRowIndex = tb.RowIndex;
                    if (tb.ColumnIndex >= maxColIndex)
                    {
                        maxColIndex = tb.ColumnIndex;
                    }
                }
            }

            numOfRowsSelected = maxRowIndex - minRowIndex + 1;
            numOfColumnsSelected = maxColIndex - minColumnIndex + 1;
        }

        private void GetSelectedBounds(ref int selectedRows, ref int selectedColumns, ref int rowMinIndex, ref int colMinIndex)
        {

            // Returning early leaves the callers' sizes at zero; IsValidSelectionToPaste then
            // rejects the paste because the block or the selection is missing.
            if (seedDataGridView.SelectedCells == null || seedDataGridView.SelectedCells.Count == 0 || m_clipboard == null)
            {
                return;
            }
            // m_clipboard is [column, row], so dimension 1 is the row count and dimension 0 the
            // column count.
            selectedRows = m_clipboard.GetLength(1);
            selectedColumns = m_clipboard.GetLength(0);
            GetTopLeftCellIndex(ref rowMinIndex, ref colMinIndex);

        }


        /// <summary>
        /// Gatekeeper for PasteData: rejects a missing sender, block or selection, and blocks wider
        /// than the columns right of the anchor. It grows the grid for tall blocks, then validates
        /// values, writing normalized IPs back into the block.
        /// </summary>
        private bool IsValidSelectionToPaste(Object grid, int gridRowIndexMin, int gridColIndexMin, ref int numOfRowsInClipboard, int numOfColumnsInClipboard, string[,] clipboardListValues, ref string errMsg)
        {
            if (grid == null || clipboardListValues == null)
            {
                return false;
            }


            if (seedDataGridView.SelectedCells == null || seedDataGridView.SelectedCells.Count == 0)
            {
                return false;
            }


            // Pasting two columns with the anchor in the hops column gives 1 + 2 > 2, so the paste
            // is refused.
            if (gridColIndexMin + numOfColumnsInClipboard > seedDataGridView.ColumnCount )
            {
                errMsg = string.Format(Resources.IDS_CLIPBOARD_AREA_SELECTION_ERR);
                return false;
            }

            if (gridRowIndexMin + numOfRowsInClipboard >= seedDataGridView.RowCount)
            {
                // Adds enough rows that one blank row remains after the block. With RowCount 3,
                // anchor row 1 and 3 block rows: 1 + 3 - 3 + 1 = 2 rows are added. Rows are added
                // before values are checked, so they stay even if a value then fails.
                int extra = gridRowIndexMin + numOfRowsInClipboard - seedDataGridView.RowCount + 1;

                AddingRowsToGrid(extra);

            }

            for (int i = 0; i < clipboardListValues.GetLength(0); i++)
            {
                for (int j = 0; j < clipboardListValues.GetLength(1); j++)
                {

                    // First IP validation...
                    string strVal = (string)clipboardListValues[i, j];
                    if (!strVal.Equals(string.Empty))
                    {
                        // IP checks apply only when block column 0 lands in grid column 0; hops
                        // checks apply to whichever block column lands in grid column 1.
                        if ((IP_COLUMN_INDEX == i) && (IP_COLUMN_INDEX == gridColIndexMin))
                        {
                            bool isValid = IPUtilsServices.ValidateIP(ref strVal, false);
                            if (!isValid)
                            {

                                errMsg = string.Format(Resources.IDS_CLIPBOARD_INVALID_IP);
                                return false;
                            }
                        }
                        else if (HOPS_COLUMN_INDEX == gridColIndexMin + i)
                        {
                            if (!IPUtilsServices.IsHopCountLegal(strVal))
                            {
                                errMsg = string.Format(Resources.IDS_CLIPBOARD_INVALID_HOPS);
                                return false;
                            }
                        }                            
                        // Stores the possibly reformatted IP, so PasteData writes the normalized
                        // value into the grid.
                        clipboardListValues[i, j] = strVal;
                    }
                }

            }
            return true;
        }

        /// <summary>
        /// Appends blank two-cell rows; a count of zero or less adds none.
        /// </summary>
        private void AddingRowsToGrid(int extra)
        {
            while(extra-- > 0)
            {
                seedDataGridView.Rows.Add(new object[] { string.Empty , string.Empty});
            }

        }


        private string[,] GetClipboardListValues(string clipboardValues, int numOfColumnsInClipboard, int numOfRowInClipboard, ref string errMsg)
        {
            string restOfClipboardString = (string)clipboardValues.Clone();
            string[,] clipboardListValues = new string[numOfColumnsInClipboard, numOfRowInClipboard];
            int newRowIndex = 0;
            int newCellIndex = 0;
            int rowIndex = 0;
            int columnIndex = 0;
            bool isNewRowDelimiter = false;
            while (restOfClipboardString.Length > 0)
            {

                newRowIndex = restOfClipboardString.IndexOf(NEW_ROW_DELIMITER);
                newCellIndex = restOfClipboardString.IndexOf(NEW_CELL_DELIMITER);

                //   Else if like this in order : first if(row.index > cell.index ) : as tab may be part of the data ,as command data along with many parameters are using tabs.
                //   so consider first the row index as a delimeter if the row index is less.
                // i.e 
                // if both found and rindex found ealier than cIndex then, select ColValue from rIndex and -=2,+=2   restOfClipboardString and isNewRowDelimiter=true; As row delimiter is 2 chars..(\r\n)
                // else then select ColValue from cIndex and -=1 and restOfClipboardString and isNewRowDelimiter = false;


                if (newRowIndex > -1 && newCellIndex > -1)
                {
                    if (newCellIndex > newRowIndex)
                    {
                        // The row break comes first, so this value ends the current line.
                        clipboardListValues[columnIndex, rowIndex] = restOfClipboardString.Substring(0, newRowIndex);
                        restOfClipboardString = restOfClipboardString.Remove(0, newRowIndex + 2);
                        isNewRowDelimiter = true;
                    }
                    else
                    {
                        clipboardListValues[columnIndex, rowIndex] = restOfClipboardString.Substring(0, newCellIndex);
                        restOfClipboardString = restOfClipboardString.Remove(0, newCellIndex + 1);
                        isNewRowDelimiter = false;
                    }

                }
                else if (newRowIndex == -1 && newCellIndex != -1)
                {
                    // Only tabs remain, so the text is on its last line.
                    clipboardListValues[columnIndex, rowIndex] = restOfClipboardString.Substring(0, newCellIndex);
                    restOfClipboardString = restOfClipboardString.Remove(0, newCellIndex + 1);
                    isNewRowDelimiter = false;
                }
                else if (newRowIndex != -1 && newCellIndex == -1)
                {
                    // No more tabs, but further lines follow.
                    clipboardListValues[columnIndex, rowIndex] = restOfClipboardString.Substring(0, newRowIndex);
                    restOfClipboardString = restOfClipboardString.Remove(0, newRowIndex + 2);
                    isNewRowDelimiter = true;
                }
                else
                {
                    // No Row ending delimiter found., as this is the last line..
                    clipboardListValues[columnIndex, rowIndex] = restOfClipboardString;
                    break;
                }


                if (isNewRowDelimiter)
                {
                    rowIndex++;
                    columnIndex = 0;
                }
                else
                {
                    // When a line has more cells than the first line, the column index wraps to 0,
                    // and the extra values overwrite earlier cells of the same row.
                    if (columnIndex + 1 >= numOfColumnsInClipboard)
                    {
                        //***** Here the COLS are more than user selected cols.. because data in clipboard
                        columnIndex = 0;
                    }
                    else columnIndex++;
                }

            }


            return clipboardListValues;

        }
        /// <summary>
        /// Counts lines as the number of "\r\n" breaks plus one for a final unterminated line:
        /// "a\r\nb" gives 2, "a\r\n" gives 1, and an empty string gives 0.
        /// </summary>
        private int NumberOfRowInClipboard(string clipboardValues)
        {
            int numOfRows = 0;
            string restOfClipboardString = (string)clipboardValues.Clone();
            int newRowIndex = 0;

            while (restOfClipboardString.Length > 0)
            {
                newRowIndex = restOfClipboardString.IndexOf(NEW_ROW_DELIMITER);

                if (newRowIndex > -1)
                {
                    newRowIndex += 2;
                    restOfClipboardString = restOfClipboardString.Remove(0, newRowIndex);
                }
                else
                {
                    numOfRows++;
                    break;
                }

                numOfRows++;
            }
            return numOfRows;
        }


        /// <summary>
        /// Counts the tabs that come before the first "\r\n", plus one. "a\tb\r\nc\td" gives 2,
        /// text without tabs gives 1, and an empty string also gives 1. Only the first line is
        /// measured.
        /// </summary>
        private int NumberOfColumnsInClipboard(string clipboardValues)
        {
            int numOfColumns = 0;
            string restOfClipboardString = (string)clipboardValues.Clone();
            int newRowIndex;
            int newCellIndex = 0;

            newRowIndex = restOfClipboardString.IndexOf(NEW_ROW_DELIMITER);
            newCellIndex = restOfClipboardString.IndexOf(NEW_CELL_DELIMITER);



            // The loop stops at the first tab that lies after a row break, so tabs on later lines
            // never add columns.
            while (restOfClipboardString.Length > 0 && ((newRowIndex > newCellIndex || newRowIndex == -1) && newCellIndex > -1))
            {
                restOfClipboardString = restOfClipboardString.Remove(0, newCellIndex + 1);
                newRowIndex = restOfClipboardString.IndexOf(NEW_ROW_DELIMITER);
                newCellIndex = restOfClipboardString.IndexOf(NEW_CELL_DELIMITER);

                numOfColumns++;
            }



            return numOfColumns = numOfColumns + 1;

        }

        /// <summary>
        /// Counts cells separated by either delimiter, although the running total is named
        /// numOfRows: "a\tb\r\nc" gives 3. Null or empty text gives 0.
        /// </summary>
        private int NumberOfCellsInClipboard(string clipboardValues)
        {
            if (clipboardValues == null)
            {
                return 0;
            }
            string restOfClipboardString = (string)clipboardValues.Clone();
            if (restOfClipboardString.Length == 0)
            {
                return 0;
            }

            int numOfRows = 0;
            int newRowIndex = 0;
            int newCellIndex = 0;

            while (restOfClipboardString.Length > 0)
            {
                newRowIndex = restOfClipboardString.IndexOf(NEW_ROW_DELIMITER);
                newCellIndex = restOfClipboardString.IndexOf(NEW_CELL_DELIMITER);

                if (newRowIndex > -1 && newCellIndex > -1)
                {
                    newRowIndex += 2;
                    newCellIndex++;
                    // Both indexes have been moved past their delimiters before this comparison,
                    // so the nearer delimiter is the one consumed.
                    if (newCellIndex > newRowIndex)
                    {
                        restOfClipboardString = restOfClipboardString.Remove(0, newRowIndex);
                    }
                    else
                    {
                        restOfClipboardString = restOfClipboardString.Remove(0, newCellIndex);
                    }

                }
                else if (newRowIndex == -1 && newCellIndex != -1)
                {
                    newCellIndex++;
                    restOfClipboardString = restOfClipboardString.Remove(0, newCellIndex);
                }
                else if (newRowIndex != -1 && newCellIndex == -1)
                {
                    newRowIndex += 2;
                    restOfClipboardString = restOfClipboardString.Remove(0, newRowIndex);
                }
                else
                {
                    // No Row ending delimiter found., as this is the last line..
                    numOfRows++;
                    break;
                }
                numOfRows++;

            }


            return numOfRows;

        }




        #endregion Select,Delete,Copy,Paste Methods

    }
}
