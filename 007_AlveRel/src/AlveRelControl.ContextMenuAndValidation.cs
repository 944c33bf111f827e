/*
 * Builds the grid's right-click menu, runs its commands, and tracks which grid rows need their
 * cell state redrawn. Menu items and their enabled flags come from several inputs: the device
 * under a single-row selection, the event sink m_EventSink, the source m_Source, and the static
 * and read-only flags. Most handlers forward the work to the sink and then schedule a redraw. Rows
 * are marked dirty in m_InvalidRows, keyed by each grid row's integer Tag, either all at once or
 * from the sink's refresh hint. UpdateInvalidRows later pushes editability and colours into the
 * visible marked rows and drops them from the set. Grid rows reach their data through ListIndex
 * into m_DataSource, whose rows carry an ElmetecDataRow that yields one IDevice per column.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using System.Reflection;

using Microsoft.Win32;

using Infragistics.Win;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win.UltraWinDataSource;
using Infragistics.Win.UltraWinEditors;
using ElterixAPI;

namespace AlveRel
{
	public partial class AlveRelControl : System.Windows.Forms.UserControl
	{
        /// <summary>
        /// Builds a new ContextMenuStrip on each call, so its items and enabled flags reflect the
        /// selection at that moment. bCheckBox adds Check All and Uncheck All when the control is
        /// not ReadOnly, and bRowHeader disables Find and Replace. Copy, Clone, Expand All and
        /// Collapse All stay null when their conditions fail, which is why the enabling code below
        /// checks them before use.
        /// </summary>
        public System.Windows.Forms.ContextMenuStrip CreateContextMenu(bool bCheckBox, bool bRowHeader)
        {
            System.Windows.Forms.ContextMenuStrip contextMenu = new System.Windows.Forms.ContextMenuStrip();
            // Once the menu closes, the Closed handler records the screen area it covered.
            contextMenu.Closed += new ToolStripDropDownClosedEventHandler(contextMenu_Closed);

            // GetCurrentRowDevice returns null unless every selected cell lies in one row. With
            // cells selected in rows 2 and 4, Copy is not added and no custom menu items are
            // appended below.
            IDevice deviceUnderCursor = GetCurrentRowDevice();
            ToolStripItem Copy = null;
            ToolStripItem Clone = null;

            if (deviceUnderCursor != null && deviceUnderCursor.IsClrDefaultMenuItemEnabled(ConfigurationControlMenuItemType.CCMT_COPY))
            {
                Copy = contextMenu.Items.Add("&Copy", null, new EventHandler(this.OnCopy));
            }

            ToolStripItem Paste = contextMenu.Items.Add("&Paste", null, new EventHandler(this.OnPaste));
            contextMenu.Items.Add(new System.Windows.Forms.ToolStripSeparator());

            // bIsCloneHidden starts true only when a sink exists and IsCloneHidden returns false.
            // When a device is under the cursor, its CCMT_CLONE setting replaces that value. Clone
            // Line is added only while the flag is true.
            bool bIsCloneHidden = m_EventSink != null && !m_EventSink.IsCloneHidden();
            if (bIsCloneHidden && deviceUnderCursor != null)
            {
                bIsCloneHidden = deviceUnderCursor.IsClrDefaultMenuItemEnabled(ConfigurationControlMenuItemType.CCMT_CLONE);
            }

            if (bIsCloneHidden)
            {
                Clone = contextMenu.Items.Add("C&lone Line", null, new EventHandler(this.OnClone));
            }

            ToolStripItem Remove = contextMenu.Items.Add("&Remove Line", null, new EventHandler(this.OnRemove));
            contextMenu.Items.Add(new System.Windows.Forms.ToolStripSeparator());

            ToolStripItem Expand = contextMenu.Items.Add("&Expand", null, new EventHandler(this.OnExpand));
            contextMenu.Items.Add(new System.Windows.Forms.ToolStripSeparator());

            ToolStripItem ExpandAll = null;
            ToolStripItem CollapseAll = null;

            // Expand All, Collapse All and their separator appear only when the source asks for
            // them.
            if (m_Source != null && m_Source.ShowExpandCollapseAll())
            {
                ExpandAll = contextMenu.Items.Add("E&xpand All", null, new EventHandler(this.OnExpandAll));
                CollapseAll = contextMenu.Items.Add("C&olapse All", null, new EventHandler(this.OnColapsedAll));
                contextMenu.Items.Add(new System.Windows.Forms.ToolStripSeparator());
            }

            ToolStripItem FindAndReplace = contextMenu.Items.Add("&Find and Replace", null, new EventHandler(this.OnFindAndReplace));
            ToolStripItem Configure = contextMenu.Items.Add("&Configure", null, new EventHandler(this.OnProperties));

            if (bCheckBox && !ReadOnly)
            {
                contextMenu.Items.Add(new System.Windows.Forms.ToolStripSeparator());
                contextMenu.Items.Add("&Check All", null, new EventHandler(this.OnCheckAll));
                contextMenu.Items.Add("&Uncheck All", null, new EventHandler(this.OnUncheckAll));
            }

            string clipboardValues = GetClipboardValues();

            int nrOfSelectedCells = 0;
            if (ultraGridCtrl.Selected != null && ultraGridCtrl.Selected.Cells != null)
            {
                nrOfSelectedCells = ultraGridCtrl.Selected.Cells.Count;
            }

            if (Copy != null)
            {
                Copy.Enabled = nrOfSelectedCells > 0;
            }

            if (Paste != null)
            {
                // Paste needs at least one cell in the clipboard text and at least one selected
                // grid cell, and it is never enabled while ReadOnly.
                Paste.Enabled = !ReadOnly && NumberOfCellsInClipboard(clipboardValues) > 0 && nrOfSelectedCells > 0 && !ReadOnly;
            }

            // With a sink, each command follows the sink's answer unless m_bStatic forces it off;
            // Remove and Configure are also forced off by ReadOnly. Without a sink, every command
            // except Copy and Paste is disabled.
            if (m_EventSink != null)
            {
                if (Clone != null)
                {
                    Clone.Enabled = !m_bStatic && m_EventSink.IsCloneEnabled();
                }

                Expand.Enabled = !m_bStatic && this.IsExpandedEnabled();
                // Find and Replace needs an active cell and is off when the menu was opened on a
                // row header.
                FindAndReplace.Enabled = ActiveCell == null || bRowHeader ? false : true;

                if (ExpandAll != null && CollapseAll != null)
                {
                    bool isExpandAllEnabled = false;
                    bool isCollapseAllEnabled = false;
                    // Both flags are reset inside the call and then set by a scan of all grid
                    // rows.
                    CheckIsExpandCollapseAllEnabled(ref isExpandAllEnabled, ref isCollapseAllEnabled);

                    ExpandAll.Enabled = m_bStatic == true ? false : isExpandAllEnabled;
                    CollapseAll.Enabled = m_bStatic == true ? false : isCollapseAllEnabled;
                }

                if (m_bStatic == true || ReadOnly)
                {
                    Remove.Enabled = false;
                }
                else
                {
                    Remove.Enabled = m_EventSink.IsRemoveEnabled();
                }

                if (m_bStatic == true || ReadOnly)
                {
                    Configure.Enabled = false;
                }
                else
                {
                    Configure.Enabled = m_EventSink.IsConfigureEnabled();
                }
            }
            else
            {
                if (Clone != null)
                {
                    Clone.Enabled = false;
                }

                if (ExpandAll != null)
                {
                    ExpandAll.Enabled = false;
                }

                if (CollapseAll != null)
                {
                    CollapseAll.Enabled = false;
                }

                Remove.Enabled = false;
                Expand.Enabled = false;
                FindAndReplace.Enabled = false;
                Configure.Enabled = false;
            }

            // Custom items come from the source's MenuInfo list. Each entry gets its own
            // MenuInvoker, so a click calls back with that entry. An entry is added only when a
            // device is under the cursor and that device enables it, so a multi-row selection
            // shows none.
            if (m_Source != null && m_EventSink != null)
            {
                List<ElterixAPI.MenuInfo> menuInfoList = m_Source.GetMenuInfoList();
                if (menuInfoList != null)
                {
                    foreach (ElterixAPI.MenuInfo menuInfo in menuInfoList)
                    {
                        if (menuInfo != null && deviceUnderCursor != null
                            && (deviceUnderCursor == null || deviceUnderCursor.IsMenuEnabled(menuInfo)))
                        {
                            MenuInvoker menu = new MenuInvoker(menuInfo);
                            contextMenu.Items.Add(menuInfo.MenuName, null, new EventHandler(menu.OnInvoke));
                        }
                    }
                }
            }

            return contextMenu;
        }

        /// <summary>
        /// Stores the screen rectangle of the closed menu's client area in m_InvalidRect.
        /// </summary>
        private void contextMenu_Closed(object sender, ToolStripDropDownClosedEventArgs e)
        {
             System.Windows.Forms.ContextMenuStrip menu = (System.Windows.Forms.ContextMenuStrip)sender;
             m_InvalidRect = menu.RectangleToScreen(menu.ClientRectangle);
        }

        private void OnCheckAll(Object sender, System.EventArgs e)
        {
            CheckAll(true);
        }

        private void OnUncheckAll(Object sender, System.EventArgs e)
        {
            CheckAll(false);
        }

        /// <summary>
        /// Writes the same boolean into the context column of every eligible row. The text "True"
        /// or "False" is validated and written, while "1" or "0" is compared with the cell's
        /// current FieldValue so that cells already in the target state are skipped.
        /// m_ContextColumn must be set before the call and is cleared at the end, so it serves one
        /// operation.
        /// </summary>
        private void CheckAll(bool bCheck)
        {
            string szCheck = "True";
            string szCheckValue = "1";
            if (!bCheck)
            {
                szCheck = "False";
                szCheckValue = "0"; // unchecked
            }

            // The calls are nested: the sink's update and wait cursor open first, then this
            // control's update, then the change-logging bracket. Below they are closed in reverse
            // order.
            m_EventSink.BeginUpdate();
            m_EventSink.BeginWaitCursor();

            int columnIndex = m_ContextColumn.Index;

            this.BeginUpdate();

            // disable storing into a change log list because with multiple changes after a while an exception is produced with too big a parameter, 
            // the size is greader than the maximum allowed.
            // After this operation, the updates of the whole document are expected.
            m_EventSink.StartChangeLogging();

            // A static grid touches all rows; otherwise only rows accepted by FireOnShowRuleForRow
            // are touched. Each grid row reaches its data row through ListIndex into m_DataSource,
            // whose Tag holds the ElmetecDataRow.
            foreach (UltraGridRow gridRow in ultraGridCtrl.Rows)
            {
                if (m_bStatic == true || FireOnShowRuleForRow(gridRow) == true)
                {
                    UltraDataRow ultraDataRow = m_DataSource.Rows[gridRow.ListIndex];
                    if (ultraDataRow != null)
                    {
                        WelveZo.ElmetecDataRow nnetDataRow = (WelveZo.ElmetecDataRow)ultraDataRow.Tag;
                        IDevice device = nnetDataRow.GetCell(columnIndex);
                        if (device != null && device.FieldValue != szCheckValue)
                        {
                            IDevice deviceRow = device.cliParent;
                            // A cell is written only when neither it nor its parent row device is
                            // in STA_NAME or STA_NAME_S and the sink's ValidateData accepts the
                            // new text. Rejected cells keep their value.
                            if (deviceRow != null
                                && deviceRow.State != States.STA_NAME // not in ADD, COPY
                                && deviceRow.State != States.STA_NAME_S // not in ADD, COPY
                                && device.State != States.STA_NAME // not in ADD, COPY
                                && device.State != States.STA_NAME_S // not in ADD, COPY
                                && m_EventSink.ValidateData(device, szCheck, true, true) )
                            {
                                ultraDataRow.SetCellValue(columnIndex, szCheck, true);
                            }
                        }
                    }
                }
            }

            m_EventSink.StopChangeLogging();

            // All rows are invalidated and then updated, because changes can be spread across the
            // whole grid.
            this.InvalidateAllRows();
            this.UpdateInvalidRows();

            this.EndUpdate();

            // The trees and the toolbar are refreshed after all writes, so they see the final
            // values.
            m_EventSink.RefreshTrees();

            m_ContextColumn = null;

            m_EventSink.EndWaitCursor();
            m_EventSink.EndUpdate();
            m_EventSink.RefreshToolbar();
            m_EventSink.Repaint();
        }

		/// <summary>
		/// The grid's CellCopy action copies the selected cells. The menu enables Copy only when
		/// cells are selected.
		/// </summary>
		private void OnCopy(Object sender, System.EventArgs e)
		{
            ultraGridCtrl.PerformAction(UltraGridAction.CellCopy);
		}

        /// <summary>
        /// Drops everything up to and including the first NEW_ROW_DELIMITER, and returns null for
        /// null or empty input. IndexOf returns -1 when the delimiter is missing, so the sum
        /// becomes the delimiter length minus one. The removal only happens when the sum exceeds 1,
        /// so with a two-character delimiter, text without one is returned unchanged.
        /// </summary>
        private string RemoveColumnHeaderFromCopiedString(string clipboardValues)
        {
            if (clipboardValues == null)
            {
                return null;
            }

            string strWithoutFirstLine = (string)clipboardValues.Clone();
            if (strWithoutFirstLine.Length == 0)
            {
                return null;
            }

            // remove the header line
            int nFirstCarriageReturn = 0;
            nFirstCarriageReturn = strWithoutFirstLine.IndexOf(NEW_ROW_DELIMITER) + NEW_ROW_DELIMITER.Length;
            if (nFirstCarriageReturn > 1)
            {
                strWithoutFirstLine = strWithoutFirstLine.Remove(0, nFirstCarriageReturn);
            }

            return strWithoutFirstLine;
        }

		private void OnPaste(Object sender, System.EventArgs e)
		{
	        this.PasteInternal();
		}

		/// <summary>
		/// The sink performs the clone, and then a redraw is scheduled through DelayedRedraw(10,
		/// false).
		/// </summary>
		private void OnClone(System.Object sender, System.EventArgs e)
		{
            m_EventSink.Clone();
            DelayedRedraw(10, false);
		}

		/// <summary>
		/// True only while OnRemove is calling the sink's Remove, so code that runs during that
		/// call can tell a removal is under way.
		/// </summary>
		public bool IsInOnRemove
		{
			get {return m_bIsInOnRemove;}
		}
		private void OnRemove(System.Object sender, System.EventArgs e)
		{
            m_bIsInOnRemove = true;
            m_EventSink.Remove();
            m_bIsInOnRemove = false;
		}

	    /// <summary>
	    /// When GetSelectedCells returns null, the active cell's row is expanded. Otherwise each
	    /// selected cell's row is expanded, and a row is skipped only when the previous cell was
	    /// already in it; non-adjacent cells of one row pass it to ExpandRow again.
	    /// </summary>
	    private void OnExpand(System.Object sender, System.EventArgs e)
		{
            UltraGridCell activeCell = this.ActiveCell;

            if (activeCell == null)
            {
                return;
            }

            SelectedCellsCollection cells = this.GetSelectedCells();
            if (cells == null)
            {
                UltraGridRow row = activeCell.Row;
                if (row == null)
                {
                    return;
                }

                this.ExpandRow(row);
                return;
            }

            UltraGridRow previousRow = null;
            foreach (Infragistics.Win.UltraWinGrid.UltraGridCell cell in cells)
            {
                UltraGridRow currentRow = cell.Row;
                if (previousRow != currentRow)
                {
                    this.ExpandRow(currentRow);
                }
                previousRow = currentRow;
            }
		}

        /// <summary>
        /// Expands every grid row whose data row has children, all inside one wait cursor.
        /// </summary>
        private void OnExpandAll(System.Object sender, System.EventArgs e)
        {
            m_EventSink.BeginWaitCursor();
            foreach (UltraGridRow row in ultraGridCtrl.Rows)
            {
                if (row == null)
                {
                    return;
                }

                WelveZo.ElmetecDataRow nnetDataRow = (WelveZo.ElmetecDataRow)m_DataSource.Rows[row.ListIndex].Tag;
                if (nnetDataRow != null && nnetDataRow.HasChildren())
                {
                    this.Expand(row, nnetDataRow, true);
                }
            }
            m_EventSink.EndWaitCursor();
        }

        /// <summary>
        /// Collapses each row whose data row has a parent; rows without a parent are left alone.
        /// </summary>
        private void OnColapsedAll(System.Object sender, System.EventArgs e)
        {
            foreach (UltraGridRow row in ultraGridCtrl.Rows)
            {
                WelveZo.ElmetecDataRow nnetDataRow = (WelveZo.ElmetecDataRow)m_DataSource.Rows[row.ListIndex].Tag;
                if (nnetDataRow != null && nnetDataRow.Parent != null)
                {
                    this.Collapse(nnetDataRow);
                }
            }
        }

        /// <summary>
        /// Does nothing for a null row, a missing data row or a row without children. Otherwise it
        /// expands the row inside a wait cursor.
        /// </summary>
        private void ExpandRow(UltraGridRow row)
        {
            if (row == null)
            {
                return;
            }

            WelveZo.ElmetecDataRow nnetDataRow = (WelveZo.ElmetecDataRow)m_DataSource.Rows[row.ListIndex].Tag;
            if (nnetDataRow == null)
            {
                return;
            }

            if (!nnetDataRow.HasChildren())
            {
                return;
            }

            m_EventSink.BeginWaitCursor();
            Expand(row, nnetDataRow, true);
            m_EventSink.EndWaitCursor();
        }

        private void OnFindAndReplace(Object sender, System.EventArgs e)
        {
            ShowFindAndReplaceDialog();
        }

        /// <summary>
        /// At most one dialog is open at a time: a call while m_FindAndReplaceDialog is set returns
        /// at once. Setting FindAndReplaceDialog to null lets a later call open a new dialog.
        /// Show(null) opens it modeless and without an owner.
        /// </summary>
        public void ShowFindAndReplaceDialog()
        {
            if (m_FindAndReplaceDialog != null)
            {
                return;
            }

            m_FindAndReplaceDialog = new NnetFindReplaceDialog(this);
            m_FindAndReplaceDialog.Show(null);
        }

        public NnetFindReplaceDialog FindAndReplaceDialog {
            get { return m_FindAndReplaceDialog; }
            set { m_FindAndReplaceDialog = value; }
        }

        private void OnProperties(Object sender, System.EventArgs e)
        {
            OpenProperties();
        }

        /// <summary>
        /// Follows the chain from active row to data row (by ListIndex) to source device, and hands
        /// the source's cliParent to the sink's OnProperties. A missing link anywhere ends the call
        /// silently. DDX and DelayedRedraw(50, false) run only after the sink call.
        /// </summary>
        public void OpenProperties()
        {
            UltraGridRow curRow = ultraGridCtrl.ActiveRow;
            if (curRow == null)
            {
                return;
            }

            int index = curRow.ListIndex;
            WelveZo.ElmetecDataRow dataRow = m_DataSource.GetDataRow(index);
            if (dataRow == null)
            {
                return;
            }

            ElterixAPI.IDevice source = dataRow.GetSource();
            if (source == null)
            {
                return;
			}

            m_EventSink.OnProperties(source.cliParent);
            DDX(false, true, false);
            DelayedRedraw(50, false);
        }

        /// <summary>
        /// Works like OpenProperties() but for the row at position nListRowIndex in
        /// ultraGridCtrl.Rows. Any exception from the indexer, such as one for an index out of
        /// range, gives false. True means the sink was called.
        /// </summary>
        public bool OpenProperties(int nListRowIndex)
        {
            UltraGridRow gridRow = null;
            try
            {
                gridRow = ultraGridCtrl.Rows[nListRowIndex];
            }
            catch (Exception)
            {
                return false;
            }
            
            if (gridRow == null)
            {
                return false;
            }

            int index = gridRow.ListIndex;
            WelveZo.ElmetecDataRow dataRow = m_DataSource.GetDataRow(index);
            if (dataRow == null)
            {
                return false;
            }

            ElterixAPI.IDevice source = dataRow.GetSource();
            if (source == null)
            {
                return false;
            }

            m_EventSink.OnProperties(source.cliParent);
            DDX(false, true, false);
            DelayedRedraw(50, false);

            return true;
        }


        /// <summary>
        /// Returns the row shared by all selected cells. Cells in rows 3, 3 and 3 give row 3. Cells
        /// in rows 3 and 5 give null, and so does an empty selection. Null entries are skipped.
        /// </summary>
        public UltraGridRow GetSelectedRowSingle()
        {
            if (ultraGridCtrl.Selected == null)
            {
                return null;
            }
            
            SelectedCellsCollection selectedCells = ultraGridCtrl.Selected.Cells;
            if (selectedCells == null)
            {
                return null;
            }

            bool bFirst = true;

            UltraGridRow selectedRow = null;

            foreach (UltraGridCell selCell in selectedCells)
            {
                if (selCell != null)
                {
                    if (bFirst == true)
                    {
                        selectedRow = selCell.Row;
                        bFirst = false;
                    }
                    else if (!selectedRow.Equals(selCell.Row))
                    {
                        selectedRow = null;
                        break;
                    }
                }
            }

            return selectedRow;
        }

        /// <summary>
        /// The order follows ultraGridCtrl.Rows, so the list matches the grid's row order. Rows
        /// without a data row or a source device are left out.
        /// </summary>
        public List<ElterixAPI.IDevice> GetDevicesAsDisplayed()
        {
            List<ElterixAPI.IDevice> devicesAsDisplayed = new List<IDevice>();

            foreach (UltraGridRow gridRow in ultraGridCtrl.Rows)
            {
                int index = gridRow.ListIndex;
                WelveZo.ElmetecDataRow dataRow = m_DataSource.GetDataRow(index);
                if (dataRow != null)
                {
                    ElterixAPI.IDevice source = dataRow.GetSource();
                    if (source != null)
                    {
                        devicesAsDisplayed.Add(source);
                    }
                }
            }
            return devicesAsDisplayed;
        }

        /// <summary>
        /// Only a single-row selection yields a device; the active cell is not consulted.
        /// </summary>
        public ElterixAPI.IDevice GetCurrentRowDevice()
        {
            UltraGridRow curRow = GetSelectedRowSingle();
            if (curRow == null)
            {
                return null;
            }

            int index = curRow.ListIndex;
            WelveZo.ElmetecDataRow dataRow = m_DataSource.GetDataRow(index);
            if (dataRow == null)
            {
                return null;
            }

            return dataRow.GetSource();
        }

        /// <summary>
        /// Works like OpenProperties, except that the sink receives the row's source device itself,
        /// not its cliParent, together with the method to call.
        /// </summary>
        public void InvokeClrMethodForCurentRow(ElterixAPI.ClrMethodInfo methodInfo)
        {
            if (methodInfo == null)
            {
                return;
            }

            IDevice device = GetCurrentRowDevice();
            if (device == null)
            {
                return;
            }

            m_EventSink.OnCallClrMethod(device, methodInfo);
            DDX(false, true, false);
            DelayedRedraw(50, false);
        }

        /// <summary>
        /// True when some row touched by the selection has children and is not expanded. When
        /// GetSelectedCells returns null, the active cell's row decides.
        /// </summary>
        public bool IsExpandedEnabled()
        {
            WelveZo.ElmetecDataRow row = null;
            SelectedCellsCollection cells = this.GetSelectedCells();
            if (cells == null)
            {
                row = this.GetCurrentDataRow();
                if (row == null)
                {
                    return false;
                }

                return row.HasChildren() && !row.IsExpanded();
            }

            UltraGridRow previousRow = null;
            foreach (Infragistics.Win.UltraWinGrid.UltraGridCell cell in cells)
            {
                UltraGridRow currentRow = cell.Row;
                if (previousRow != currentRow)
                {
                    row = this.GetDataRow(cell);
                    if (row.HasChildren() && !row.IsExpanded())
                    {
                        return true;
                    }
                    previousRow = currentRow;
                }
            }

            return false;
        }

        /// <summary>
        /// Scans the grid rows and stops as soon as both answers are known. Expand All is possible
        /// if some non-hidden data row has children and is collapsed. Collapse All is possible if
        /// some non-hidden data row with a parent is expanded. Each data row is found through its
        /// row's first cell, so the band needs at least one column.
        /// </summary>
        public void CheckIsExpandCollapseAllEnabled(ref bool isExpandAllEnabled, ref bool isCollapseAllEnabled)
        {
            isExpandAllEnabled = false;
            isCollapseAllEnabled = false;
            WelveZo.ElmetecDataRow nnetDataRow = null;
            foreach (UltraGridRow row in ultraGridCtrl.Rows)
            {
                nnetDataRow = this.GetDataRow(row.Cells[0]);
                if (!isExpandAllEnabled && nnetDataRow.HasChildren() && !nnetDataRow.IsExpanded() && !nnetDataRow.Hidden)
                {
                    isExpandAllEnabled = true;
                }

                if (!isCollapseAllEnabled && nnetDataRow.Parent != null && nnetDataRow.IsExpanded() && !nnetDataRow.Hidden)
                {
                    isCollapseAllEnabled = true;
                }

                if (isExpandAllEnabled && isCollapseAllEnabled)
                {
                    break;
                }
            }

        }

        /// <summary>
        /// Returns the ElmetecDataRow behind the active cell's row, or null when there is no active
        /// cell.
        /// </summary>
        private WelveZo.ElmetecDataRow GetCurrentDataRow()
        {
            UltraGridCell activeCell = this.ActiveCell;
            if (activeCell == null)
            {
                return null;
            }

            UltraGridRow activeRow = activeCell.Row;
            if (activeRow == null)
            {
                return null;
            }

            return (WelveZo.ElmetecDataRow)m_DataSource.Rows[activeRow.ListIndex].Tag;
        }

        /// <summary>
        /// Returns true when the row's Tag is in m_InvalidRows. The Tag must hold a boxed int,
        /// because it is unboxed directly.
        /// </summary>
        public bool IsRowValid(UltraGridRow row)
        {
            return (m_InvalidRows.ContainsKey((int)row.Tag));
        }

        /// <summary>
        /// Adds the row once, keyed by its integer Tag. A null row or a Tag that is already marked
        /// changes nothing.
        /// </summary>
        public void InvalidateRow(UltraGridRow row)
        {
            if (row == null)
            {
                return;
            }

            int tag = (int)row.Tag;
            if (!m_InvalidRows.ContainsKey(tag))
            {
                m_InvalidRows.Add(tag, row);
            }
        }

        /// <summary>
        /// Removes the row's Tag from the set if it is present. The row must not be null.
        /// </summary>
        public void SetRowValid(UltraGridRow row)
        {
            int tag = (int)row.Tag;
            if (m_InvalidRows.ContainsKey(tag))
            {
                m_InvalidRows.Remove(tag);
            }
        }

        /// <summary>
        /// Rebuilds the set from scratch with every grid row that has a Tag. It also resets the
        /// cached values of each row's data row, so the next update reads fresh values.
        /// </summary>
        public void InvalidateAllRows()
        {
            m_InvalidRows.Clear();
            foreach (UltraGridRow row in ultraGridCtrl.Rows)
            {
                if(row != null && row.Tag != null)
                {
                    if (!m_InvalidRows.ContainsKey((int)row.Tag))
                    {
                        m_InvalidRows.Add((int)row.Tag, row);
                    }

                    WelveZo.ElmetecDataRow nnetDataRow = (WelveZo.ElmetecDataRow)m_DataSource.Rows[row.ListIndex].Tag;
                    if (nnetDataRow != null)
                    {
                        nnetDataRow.UltraDataRow.ResetCachedValues();
                    }
                }
            }
        }

        /// <summary>
        /// Turns the sink's refresh hint into a set of invalid rows. A simple grid always does a
        /// full invalidation. THIS_DEVICE invalidates nothing here. The row-based hints need
        /// m_RefreshHint and clear it, so each hint is used once.
        /// </summary>
        public void InvalidateRows()
        {
            // Without a sink there is no hint to read, so nothing is invalidated.
            if (m_EventSink == null)
            {
                return;
            }

            NnetGEventSink.NnetEventSink.RefreshHint refreshHint = m_EventSink.GetRefreshHintType();

            // Forcing NO_REFRESH sends a simple grid into the full-invalidation branch below.
            if (this.SimpleGrid)
            {
                refreshHint = NnetGEventSink.NnetEventSink.RefreshHint.NO_REFRESH;

            }

            if (refreshHint == NnetGEventSink.NnetEventSink.RefreshHint.NO_REFRESH || refreshHint == NnetGEventSink.NnetEventSink.RefreshHint.UNKNOWN)
            {
                this.InvalidateAllRows();
            }
            else if (refreshHint == NnetGEventSink.NnetEventSink.RefreshHint.THIS_DEVICE)
            {
                return;
            }
            else if (m_RefreshHint != null)
            {
                // The hint device's parent is the starting device. When it is null, the method
                // returns and m_RefreshHint is kept.
                IDevice device = m_RefreshHint.cliParent;
                if (device == null)
                {
                    return;
                }

                if (refreshHint == NnetGEventSink.NnetEventSink.RefreshHint.THIS_ROW)
                {
                    // THIS_ROW marks just the row of the hint device's parent.
                    UltraGridRow gridRow = this.GetGridRow(device.Row);
                    this.InvalidateRow(gridRow);
                    m_RefreshHint = null;
                }
                else if( refreshHint == NnetGEventSink.NnetEventSink.RefreshHint.THIS_ROW_AND_SONS)
                {
                    UltraGridRow gridRow = this.GetGridRow(device.Row);
                    this.InvalidateRow(gridRow);

                    IDevice hintDevice = m_RefreshHint.cliParent;
                    m_RefreshHint = null;
                    if (hintDevice == null)
                    {
                        return;
                    }

                    // THIS_ROW_AND_SONS also marks the rows of the physical and logical sons of the
                    // hint device's parent.
                    List<ElterixAPI.IDevice> physAndLogSons = hintDevice.GetPhysicalAndLogicalSons().Cast<ElterixAPI.IDevice>().ToList();
                    foreach (ElterixAPI.IDevice son in physAndLogSons)
                    { 
                        UltraGridRow gridRowSon = this.GetGridRow(son.Row);
                        this.InvalidateRow(gridRowSon);
                    }
                }
                else if (refreshHint == NnetGEventSink.NnetEventSink.RefreshHint.THIS_ROW_AND_PARENTS)
                {
                    // In a non-static grid, the device and each ancestor reached through cliParent
                    // are marked, stopping at the first one without a grid row; a device with a
                    // parent and a grandparent gives three rows. A static grid marks only the row
                    // that GetGridRow finds for the device itself.
                    if (m_bStatic == false)
                    {
                        // empty the hint for the next smaller range 
                        m_RefreshHint = null;
                        while (device != null)
                        {
                            UltraGridRow gridRow = GetGridRow(device.Row);
                            if (gridRow == null)
                            {
                                break;
                            }

                            this.InvalidateRow(gridRow);
                            device = device.cliParent;
                        }
                    }
                    else
                    {
                        m_RefreshHint = null;
                        UltraGridRow gridRow = GetGridRow(device);
                        this.InvalidateRow(gridRow);
                    }
                }
            }
        }

        /// <summary>
        /// Clears the set without touching any cells, so rows marked so far will not be updated.
        /// </summary>
        public void ValidateAllRows()
        {
            m_InvalidRows.Clear();
        }

        /// <summary>
        /// Applies cell state only to marked rows inside the visible range of the active scroll
        /// region, then drops those rows from the set. Rows outside that range stay marked for a
        /// later call; for visible indexes 10 to 30, a marked row at index 45 is kept.
        /// </summary>
        public void UpdateInvalidRows()
        {
            if (m_bStatic)
            {
                // the update must be done for all rows in order to support change states and colors for example
                foreach (UltraGridRow gridRow in ultraGridCtrl.Rows)
                {
                    UpdateCellsState(gridRow);
                }
            }

            if (m_InvalidRows.Count == 0)
            {
                return;
            }

            // When no rows are visible, both bounds stay -1, and the VisibleIndex != -1 test then
            // excludes every row.
            int firstVisibleRow = -1;
            int lastVisibleRow = -1;

            VisibleRowsCollection visibleRows = ultraGridCtrl.ActiveRowScrollRegion.VisibleRows;
            if (visibleRows != null && visibleRows.Count > 0)
            {
                VisibleRow firstRow = visibleRows[0];
                if (firstRow != null)
                {
                    firstVisibleRow = firstRow.Row.VisibleIndex;
                }

                VisibleRow lastRow = visibleRows[visibleRows.Count - 1];
                if (lastRow != null)
                {
                    lastVisibleRow = lastRow.Row.VisibleIndex;
                }
            }

            // Tags are collected here and removed after the loop, because the set is being
            // enumerated during it.
            ArrayList processedRowsList = new ArrayList();

            // Before the range test, each marked row's Hidden flag is synced. Virtual data rows
            // are always hidden, and other rows copy their data row's Hidden value.
            foreach (UltraGridRow gridRow in m_InvalidRows.Values)
            {
                WelveZo.ElmetecDataRow nnetDataRow = (WelveZo.ElmetecDataRow)m_DataSource.Rows[gridRow.ListIndex].Tag;
                if (nnetDataRow != null)
                {
                    if (nnetDataRow.Virtual == true)
                    {
                        gridRow.Hidden = true;
                    }
                    else
                    {
                        gridRow.Hidden = nnetDataRow.Hidden;
                    }

                    nnetDataRow.UltraDataRow.ResetCachedValues();
                }

                if (gridRow.Hidden == false && gridRow.VisibleIndex != -1 
                    && gridRow.VisibleIndex >= firstVisibleRow && gridRow.VisibleIndex <= lastVisibleRow)
                {
                    UpdateCellsState(gridRow);

                    int tag = -1;
                    if (gridRow.Tag != null)
                    {
                        tag = (int)gridRow.Tag;
                    }

                    if (tag != -1)
                    {
                        processedRowsList.Add(tag);
                    }
                }
            }

            foreach (int tag in processedRowsList)
            {
                if (m_InvalidRows.ContainsKey(tag))
                {
                    m_InvalidRows.Remove(tag);
                }
            }
        }

        /// <summary>
        /// Sets the editability and colours of each band-0 cell from its device. If the data-row
        /// lookup fails, the message is written to the console and the call ends.
        /// </summary>
        private void UpdateCellsState(UltraGridRow row)
        {
            WelveZo.ElmetecDataRow nnetDataRow = null;
            try
            {
                nnetDataRow = (WelveZo.ElmetecDataRow)m_DataSource.Rows[row.ListIndex].Tag;
            }
            catch (Exception ex)
            {
                System.Console.WriteLine(ex.Message);
            }

            if (nnetDataRow == null)
            {
                return;
            }

            // IsFormEnabled is read once and applied to every cell of the row.
            bool bEnabled = m_EventSink.IsFormEnabled();

            ColumnEnumerator enm = ultraGridCtrl.DisplayLayout.Bands[0].Columns.GetEnumerator();
            try
            {
                while (enm.MoveNext())
                {
                    UltraGridColumn currCol = enm.Current;

                    UltraGridCell currCell = row.Cells[currCol.Index];
                    if (currCell != null)
                    {
                        ElterixAPI.IDevice device = nnetDataRow.GetCell(currCol.Index);
                        // A cell is disabled in an output grid, when the form is disabled, when
                        // its device is in state STA_NAME, or when it holds large text. State
                        // STA_0 makes it editable, and any other state leaves Activation as it
                        // was.
                        if (device != null)
                        {
                            ////////////////////////////////////////////////////////////////////////////////
                            // Editing
                            if (m_bOutputGrid == true || !bEnabled || device.State == ElterixAPI.States.STA_NAME || device.IsLargeText())
                            {
                                currCell.Activation = Activation.Disabled;
                            }
                            else if (device.State == ElterixAPI.States.STA_0)
                            {
                                currCell.Activation = Activation.AllowEdit;
                            }

                            ////////////////////////////////////////////////////////////////////////////////				
                            // Colors
                            if (bEnabled == false)
                            {
                                // A disabled form paints every cell with m_BackColorDisabled.
                                // Otherwise the cell uses the device's RgbColor, and a font colour
                                // goes to ForeColor for an STA_0 cell and to ForeColorDisabled for
                                // any other state.
                                currCell.Appearance.BackColor = m_BackColorDisabled;
                            }
                            else
                            {
                                currCell.Appearance.BackColor = device.RgbColor;

                                if (device.HasFontColor)
                                {
                                    if (device.State == ElterixAPI.States.STA_0)
                                        currCell.Appearance.ForeColor = device.FontColor;
                                    else
                                        currCell.Appearance.ForeColorDisabled = device.FontColor;
                                }
                            }
                        }
                    }

                }
            }
            finally
            {
                // The enumerator is disposed if it implements IDisposable, even when the loop
                // throws.
                IDisposable disposable = enm as IDisposable;
                if (disposable != null)
                {
                    disposable.Dispose();
                }
            }

            nnetDataRow.ResetCachedValues();
        }

        /// <summary>
        /// The timer's Tag carries this control, so the static Tick handler can find it. A WinForms
        /// Timer ticks on the UI thread, so the update runs there after the delay.
        /// </summary>
        public void DelayedUpdateInvalidRows(int delay)
		{
            if (g_UpdateTimer == null)
            {
                g_UpdateTimer = new Timer();
            }

            g_UpdateTimer.Tag = this;
            g_UpdateTimer.Tick += new EventHandler(DelayedUpdateInvalidRowsImpl);
            g_UpdateTimer.Interval = delay;
            g_UpdateTimer.Start();
        }

        /// <summary>
        /// Stops and clears g_UpdateTimer before updating, so the timer does not tick again; the
        /// next call to DelayedUpdateInvalidRows creates a fresh timer.
        /// </summary>
        private static void DelayedUpdateInvalidRowsImpl(Object state, EventArgs eventArgs)
        {
            AlveRelControl alveRelControl = (AlveRelControl)((Timer)state).Tag;
            if (alveRelControl == null || alveRelControl.ultraGridCtrl == null)
            {
                return;
            }

            if (alveRelControl.g_UpdateTimer != null)
            {
                alveRelControl.g_UpdateTimer.Stop();
                alveRelControl.g_UpdateTimer = null;
            }

            alveRelControl.UpdateInvalidRows();
        }

        /// <summary>
        /// Marked rows are processed even when the grid is hidden; only the repaint is skipped.
        /// </summary>
        public void UpdateGrid()
        {
            this.UpdateInvalidRows();
            if (ultraGridCtrl.Visible == false)
            {
                return;
            }

            ultraGridCtrl.Refresh();
        }

		/// <summary>
		/// Returns the first embedded resource whose full manifest name ends with resource, so a
		/// bare file name matches whatever prefix comes before it. Returns null when nothing
		/// matches.
		/// </summary>
		private System.IO.Stream GetResourceStream(String resource)
		{
			System.Reflection.Assembly assembly = System.Reflection.Assembly.GetExecutingAssembly();
			foreach(string name in assembly.GetManifestResourceNames()) 
			{
				if(name.EndsWith(resource))
					return assembly.GetManifestResourceStream(name);
			}
			return null;
		}

        /// <summary>
        /// Gives the right edge of the rectangle of the last cell in the last visible row, or -1
        /// when no row is visible.
        /// </summary>
        public int GetRightCornerCorrdinates()
        {
            UIElement bottomRightCellUI = this.GetBottomRightCellUIElement();
            if (bottomRightCellUI == null)
            {
                return -1;
            }

            return bottomRightCellUI.Rect.Right;
        }

        /// <summary>
        /// Gives the bottom edge of the same cell, or -1 when no row is visible.
        /// </summary>
        public int GetBottomCornerCorrdinates()
        {
            UIElement bottomRightCellUI = this.GetBottomRightCellUIElement();
            if (bottomRightCellUI == null)
            {
                return -1;
            }

            return bottomRightCellUI.Rect.Bottom;
        }

        /// <summary>
        /// Picks the last visible row of the active scroll region and returns the UI element of
        /// that row's last cell.
        /// </summary>
        public UIElement GetBottomRightCellUIElement()
        {
            Infragistics.Win.UltraWinGrid.VisibleRowsCollection visibleRows = ultraGridCtrl.ActiveRowScrollRegion.VisibleRows;
            if (visibleRows == null || visibleRows.Count == 0)
            {
                return null;
            }

            Infragistics.Win.UltraWinGrid.VisibleRow lastVisibleRow = visibleRows[visibleRows.Count - 1];
            Infragistics.Win.UltraWinGrid.CellsCollection cells = lastVisibleRow.Row.Cells;
            return cells[cells.Count - 1].GetUIElement();
        }

        /// <summary>
        /// x and y are screen coordinates; they are converted to grid client coordinates before hit
        /// testing.
        /// </summary>
        public string GetInfoTipText(int x, int y)
        {
            Point pos = ultraGridCtrl.PointToClient(new Point(x, y));
            UIElement elem = ultraGridCtrl.DisplayLayout.UIElement.ElementFromPoint(pos);
            if (elem == null)
            {
                return null;
            }

            Infragistics.Win.UltraWinGrid.ColumnHeader columnHeader =
            (Infragistics.Win.UltraWinGrid.ColumnHeader)elem.GetContext(typeof(Infragistics.Win.UltraWinGrid.ColumnHeader));

            Infragistics.Win.UltraWinGrid.UltraGridCell gridCell = null;
            // Over a header, a normal column returns its own tooltip. A dynamic column has no
            // fixed text, so the cell of that column in the active row is used instead. With no
            // active cell, the lookup falls back to a cell under the point.
            if (columnHeader != null)
            {
                if (columnHeader.Column.Index == -1)
                {
                    return null;
                }

                WelveZo.ElmetecDataColumn nnetDataColumn = m_DataSource.GetDataColumn(columnHeader.Column.Index);
                if (nnetDataColumn == null)
                {
                    return null;
                }

                if (!nnetDataColumn.IsDynamicColumn())
                {
                    return nnetDataColumn.GetTooltipText();
                }

                gridCell = ultraGridCtrl.ActiveCell;
                if (gridCell != null)
                {
                    UltraGridRow activeRow = gridCell.Row;
                    if (activeRow != null)
                    {
                        gridCell = activeRow.Cells[columnHeader.Column.Index];
                    }
                }
            }

            if(gridCell == null)
            {
                gridCell = (Infragistics.Win.UltraWinGrid.UltraGridCell)elem.GetContext(typeof(Infragistics.Win.UltraWinGrid.UltraGridCell));
            }
            
            if (gridCell == null)
            {
                return null;
            }

            WelveZo.ElmetecDataRow nnetDataRow = GetDataRow(gridCell);
            if (nnetDataRow == null)
            {
                return null;
            }

            ElterixAPI.IDevice deviceUnderCursor = nnetDataRow.GetCell(gridCell.Column.Index);
            if (deviceUnderCursor == null)
            {
                return null;
            }
            
            string tooltip;
            // A non-static grid shows the device's DynamicHelp, and a static one shows its
            // FieldHelp.
            if (!m_bStatic)
            {
                tooltip = deviceUnderCursor.DynamicHelp; 
            }
            else
            {
                tooltip = deviceUnderCursor.FieldHelp;
            }

            return tooltip;
        }
    }
}
