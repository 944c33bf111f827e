/*
 * Handles the row-level behaviour of a hierarchical grid control. Row queries in this file map a
 * grid row to its data row through m_DataSource.Rows[row.ListIndex].Tag, and to a device through
 * that data row's source or cell. Rows needing "on show" rules are queued by HandleOnShowEvent,
 * then sent to the event sink as one batch by FireOnShowEvent. Other methods forward edits, expand
 * and collapse branches, insert and remove rows, and schedule redraw, focus and activation on
 * WinForms timers. Grid changes are wrapped in BeginUpdate/EndUpdate, and structural changes also
 * in SuspendRowSynchronization/ResumeRowSynchronization. DeleteRow records m_nDeletedRowIndex,
 * which Activate(true) reads and then resets to -1.
 */
using System;
using System.Drawing;
using System.Windows;
using System.Windows.Forms;
using System.Windows.Forms.Integration;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win.UltraWinDataSource;

namespace AlveRel
{
    public partial class AlveRelControl : System.Windows.Forms.UserControl
    {
        /// <summary>
        /// Sends the queued device indexes to the event sink in one call, reloads the queued grid
        /// rows, and clears the queue. Returns true when there is nothing to send or the control is
        /// static. Otherwise it returns the sink's result, which stays false if the sink throws.
        /// </summary>
        private bool FireOnShowEvent()
        {
            // In static mode the queue is thrown away without notifying the sink.
            if (m_bStatic)
            {
                ResetOnShowList();
                return true;
            }

            if (SimpleGrid)
            {
                // Runs once per control, on the first call that has a binding context. If that
                // context's device is not physical, its row is hidden and its data row is marked
                // virtual.
                if (m_bInitialized == false && m_nBindingContext != -1)
                {
                    m_bInitialized = true;
                    ElterixAPI.IDevice device = ElterixAPI.IDevice.GetIDevice(m_nBindingContext);
                    if (device != null && device.cliIsPhysical() == false)
                    {
                        HideGridRow(device);
                    }
                }
            }

            bool result = false;

            // Both parallel lists must exist. HandleOnShowEvent creates them together, but
            // ResetOnShowList may have nulled them.
            if (m_onShowList == null || m_onShowIndexList == null)
            {
                return true;
            }

            if (m_onShowList.Count == 0)
            {
                return true;
            }

            // The active cell is captured before the refresh so it can be restored afterwards in
            // enhanced mode.
            UltraGridCell activeCell = ultraGridCtrl.ActiveCell;
            BeginUpdate();

            // A sink exception is only written to the console. Execution continues so that the
            // rows are still refreshed and EndUpdate is still reached.
            try
            {
                result = m_EventSink.FireOnShowEvent(m_onShowIndexList);
            }
            catch (Exception e)
            {
                System.Console.WriteLine(e.Message);
            }

            // Each queued row reloads its data from the source, so the grid shows whatever the
            // sink changed.
            try
            {
                if (m_onShowList != null)
                {
                    foreach (UltraGridRow row in m_onShowList)
                    {
                        if (row != null)
                        {
                            row.Refresh(RefreshRow.ReloadData, false);
                            InvalidateRow(row);
                        }
                    }
                }
            }
            catch (Exception e)
            {
                System.Console.WriteLine(e.Message);
            }

            // Checked again because the sink call and row refresh ran since the first check. If
            // the list is gone, the update is closed and true is returned.
            if (m_onShowList == null)
            {
                EndUpdate();
                return true;
            }

            // Taken before ResetOnShowList nulls the list, because the count is needed to decide
            // whether dynamic columns must be rebuilt.
            bool bNeedToUpdateDynColumns = m_onShowList.Count > 0;

            ResetOnShowList();

            UpdateInvalidRows();
            if (SimpleGrid && bNeedToUpdateDynColumns)
            {
                UpdateDynamicColumns(true);
            }

            // In enhanced, non-simple mode the previous active cell is reselected. Without one,
            // Activate(false) picks the second row when more than one row exists. Either way,
            // focus returns to the grid.
            if (EnhancedMode && !SimpleGrid)
            {
                if (activeCell == null)
                {
                    this.Activate(false);
                }
                else
                {
                    this.ultraGridCtrl.ActiveCell = activeCell;
                    this.ultraGridCtrl.ActiveCell.Selected = true;
                }
                this.ultraGridCtrl.Focus();
            }

            EndUpdate();
            return result;
        }

        /// <summary>
        /// Drops the on-show queue and the list of rows waiting to be initialized. The next
        /// HandleOnShowEvent call starts fresh lists.
        /// </summary>
        public void ResetOnShowList()
        {
            if (m_onShowList != null)
            {
                m_onShowList = null;
            }

            if (m_onShowIndexList != null)
            {
                m_onShowIndexList = null;
            }

            if (m_UninitializedRows != null)
            {
                m_UninitializedRows = null;
            }
        }

        /// <summary>
        /// True once a data source event handler has been assigned.
        /// </summary>
        public bool Bound => m_DsEventHandler != null;

        /// <summary>
        /// Reloads every deferred row, clears that list, and then flushes the on-show queue. Does
        /// nothing when no rows are deferred, and in that case it does not fire the queue either.
        /// </summary>
        public void InitializeRows()
        {
            if (m_UninitializedRows == null)
            {
                return;
            }

            foreach (UltraGridRow row in m_UninitializedRows)
            {
                if (row != null)
                {
                    row.Refresh(RefreshRow.ReloadData, false);
                }
            }
            m_UninitializedRows = null;

            FireOnShowEvent();
        }

        /// <summary>
        /// Sends an edited cell's value to the event sink through OnFieldExit. Returns false when
        /// the row or its cell device is missing. Returns true, without notifying, when the device
        /// does not notify the engine. Otherwise it returns the sink's answer. The cell must not be
        /// null, because its column index is read before any check.
        /// </summary>
        protected bool FireOnFieldExitEvent(WelveZo.ElmetecDataRow dataRow, UltraGridCell cell)
        {
            if (dataRow == null)
            {
                return false;
            }

            ElterixAPI.IDevice cellDevice = dataRow.GetCell(cell.Column.Index);

            if (cellDevice == null)
            {
                return false;
            }

            if (!cellDevice.IsNotifyEngine())
            {
                return true;
            }

            // Raised only for the duration of the sink call, so other code in this control can see
            // that a field-exit notification is in progress.
            m_bOnFieldExit = true;

            string strValue = cell.Value != null ? cell.Value.ToString() : string.Empty;

            if (cell.Value != null)
            {
                if (cell.Value.GetType() == typeof(float) ||
                    cell.Value.GetType() == typeof(double))
                {
                    try
                    {
                        strValue = Convert.ToDouble(cell.Value).ToString();
                    }
                    catch (ArgumentNullException) { }
                    catch (FormatException) { }
                    catch (OverflowException) { }
                }
            }

            bool bReturnValue = m_EventSink.OnFieldExit(cell.Column.Index, cell.Row.ListIndex, cellDevice.Index, strValue);
            m_bOnFieldExit = false;

            // The sink may have changed any row, so every row is marked invalid and updated. A
            // non-accumulating redraw is then scheduled 300 ms later.
            InvalidateRows();
            UpdateInvalidRows();
            if (SimpleGrid)
            {
                UpdateDynamicColumns(true);
            }

            DelayedRedraw(300, false);

            return bReturnValue;
        }

        /// <summary>
        /// Expands or collapses the row of the active cell. Nothing happens without an active cell,
        /// a data row, or children.
        /// </summary>
        public void ExpandCollapseToggle()
        {
            UltraGridCell cell = this.ActiveCell;
            if (cell == null)
            {
                return;
            }

            UltraGridRow row = cell.Row;
            if (row == null)
            {
                return;
            }

            // ListIndex gives the position in the data source, which can differ from the grid's
            // visual Index once rows are hidden or reordered.
            WelveZo.ElmetecDataRow dataRow = (WelveZo.ElmetecDataRow)m_DataSource.Rows[row.ListIndex].Tag;
            if (dataRow == null)
            {
                return;
            }

            if (dataRow.HasChildren() == false)
            {
                return;
            }

            m_EventSink.BeginWaitCursor();

            try
            {
                // After a collapse, the invalid rows are updated on a 10 ms timer. After an
                // expand, they are updated immediately.
                if (dataRow.IsExpanded())
                {
                    this.Collapse(dataRow);
                    this.DelayedUpdateInvalidRows(10);
                }
                else
                {
                    this.Expand(row, dataRow, false);
                    this.UpdateInvalidRows();
                }
            }
            catch (Exception e)
            {
                System.Console.WriteLine(e.Message);
            }

            // Reached even after an exception, because the catch above swallows it, so the wait
            // cursor is always ended.
            m_EventSink.EndWaitCursor();
        }

        /// <summary>
        /// Collapses a branch in the data source while grid painting and row synchronization are
        /// held. The selection freeze flag is set before synchronization resumes, so it is already
        /// true when the grid resyncs.
        /// </summary>
        private void Collapse(WelveZo.ElmetecDataRow dataRow)
        {
            BeginUpdate();
            this.ultraGridCtrl.SuspendRowSynchronization();
            m_DataSource.Collapse(dataRow);  
            m_bFreezeSelection = true;
            this.ultraGridCtrl.ResumeRowSynchronization();        
            EndUpdate();
        }

        /// <summary>
        /// Recursively removes the grid rows below an expanded data row, depth first. Each child's
        /// own children are removed before the child's grid row is deleted. Nothing is done when
        /// the row is not expanded or its source device has no parent.
        /// </summary>
        private void CollapseHelper(WelveZo.ElmetecDataRow dataRow)
        {
            if (dataRow.Expanded == false)
            {
                return;
            }

            ElterixAPI.IDevice dataDevice = dataRow.GetSource();
            if (dataDevice == null)
            {
                return;
            }

            ElterixAPI.IDevice dataParent = dataDevice.cliParent;
            if (dataParent == null)
            {
                return;
            }

            foreach (ElterixAPI.IDevice device in dataDevice.GetPhysicalAndLogicalSons())
            {
                UltraGridRow childRow;
                this.m_DeviceToRowMap.TryGetValue(device.Row, out childRow);
                // The first child without a grid row or data row ends the whole walk, leaving
                // later siblings in place and the parent still flagged as expanded.
                if (childRow == null)
                {
                    return;
                } 

                WelveZo.ElmetecDataRow childDataRow = this.m_DataSource.GetDataRow(device.Row);
                if (childDataRow == null)
                {
                    return;
                }

                // Expanded is cleared inside the loop, so a row whose device has no sons keeps its
                // Expanded flag.
                this.CollapseHelper(childDataRow);
                childRow.Delete(false);
                dataRow.Expanded = false;
            }
        }

        /// <summary>
        /// Expands a data row through the data source, with painting and row synchronization held.
        /// An already expanded row is left alone.
        /// </summary>
        private void Expand(UltraGridRow row , WelveZo.ElmetecDataRow dataRow, bool recursive)
        {
            if (dataRow.Expanded)
            {
                return;
            }

            BeginUpdate();
            this.ultraGridCtrl.SuspendRowSynchronization();
            this.m_DataSource.Expand(dataRow , recursive);
            this.ultraGridCtrl.ResumeRowSynchronization();
            EndUpdate();
        }

        /// <summary>
        /// Same expansion without BeginUpdate or sync suspension. InsertBranch uses it because it
        /// already holds both.
        /// </summary>
        private void ExpandInternal(UltraGridRow row, WelveZo.ElmetecDataRow dataRow, bool recursive)
        {
            if (dataRow.Expanded)
            {
                return;
            }

            this.m_DataSource.Expand(dataRow, recursive);
            return;
        }

        /// <summary>
        /// Queues the row of a shown cell for the next FireOnShowEvent batch. Rows are queued only
        /// when the control is not static, ShouldFireOnShowRules accepts the row, and the row has a
        /// source device.
        /// </summary>
        public void HandleOnShowEvent(UltraGridCell cell)
        {
            if (m_bStatic)
            {
                return;
            }
            
            if (cell == null)
            {
                return;
            }

            UltraGridRow row = cell.Row;
            if (row == null)
            {
                return;
            }

            if (!this.ShouldFireOnShowRules(row))
            {
                return;
            }

            WelveZo.ElmetecDataRow dataRow = (WelveZo.ElmetecDataRow)m_DataSource.Rows[row.ListIndex].Tag;
            if (dataRow == null)
            {
                return;
            }

            ElterixAPI.IDevice rowDevice = dataRow.GetSource();

            if (rowDevice == null)
            {
                return;
            }

            if (m_onShowList == null)
            {
                m_onShowList = new ArrayList();
            }

            if (m_onShowIndexList == null)
            {
                m_onShowIndexList = new ArrayList();
            }

            // The row and its device index are added together, so both lists keep the same length
            // and order for the batch call.
            m_onShowList.Add(row);
            m_onShowIndexList.Add(rowDevice.Index);

            this.OnShowRuleFired(row);
        }

        /// <summary>
        /// Returns the parent of the source device behind the current row, not the device itself.
        /// The current cell is tried first, then the first cell of the active row, then the grid's
        /// first row.
        /// </summary>
        public ElterixAPI.IDevice SelectedItem
        {
            get
            {
                UltraGridCell cell = this.ActiveCell;
                if (cell == null)
                {
                    UltraGridRow activeRow = this.ultraGridCtrl.ActiveRow;
                    if (activeRow != null)
                    {
                        cell = activeRow.Cells[0];
                    }
                }

                if (cell != null)
                {
                    WelveZo.ElmetecDataRow dataRow = (WelveZo.ElmetecDataRow)m_DataSource.Rows[cell.Row.ListIndex].Tag;
                    if (dataRow == null)
                    {
                        return null;
                    }

                    ElterixAPI.IDevice rowDevice = dataRow.GetSource();

                    return rowDevice != null ? rowDevice.cliParent : null;
                }

                // select the first row in the grid even with if the focus is on a different window ( such as line graph )
                if (ultraGridCtrl.Rows.Count == 0)
                {
                    return null;
                }

                // The grid's first row is used whether it is hidden or not.
                UltraGridRow row = ultraGridCtrl.Rows[0];
                if (row == null)
                {
                    return null;
                }


                WelveZo.ElmetecDataRow dataRow2 = (WelveZo.ElmetecDataRow)m_DataSource.Rows[row.ListIndex].Tag;
                if (dataRow2 == null)
                {
                    return null;
                }

                ElterixAPI.IDevice rowDevice2 = dataRow2.GetSource();
                return rowDevice2 != null ? rowDevice2.cliParent : null;
            }
        }

        /// <summary>
        /// Returns the device behind the active cell's column, unlike SelectedItem, which returns
        /// the row's parent device.
        /// </summary>
        public ElterixAPI.IDevice ActiveItem
        {
            get
            {
                UltraGridCell cell = this.ActiveCell;
                if (cell == null)
                {
                    return null;
                }

                WelveZo.ElmetecDataRow dataRow = (WelveZo.ElmetecDataRow)m_DataSource.Rows[cell.Row.ListIndex].Tag;
                if (dataRow == null)
                {
                    return null;
                }

                return dataRow.GetCell(cell.Column.Index);
            }
        }

        public UltraGridCell ActiveCell
        {
            get
            {
                return this.ultraGridCtrl.ActiveCell;
            }
        }

        /// <summary>
        /// Deletes the devices behind the current selection through the event sink, then activates
        /// a nearby visible row. An empty selection counts as success.
        /// </summary>
        public bool DeleteRow()
        {
            ArrayList list = GetSelectedItemsData();
            if (list == null)
            {
                return true;
            }
           
            if (list.Count == 0)
            {
                return true;
            }

            BeginUpdate();
            m_nDeletedRowIndex = -1;

            SelectedCellsCollection cells = GetSelectedCells();
            SelectedRowsCollection  rows  = this.ultraGridCtrl.Selected.Rows;

            // Selected rows take precedence over selected cells. The stored index is one above the
            // first selected row; for example, a selection starting at row 5 stores 4.
            // Activate(true) searches from that index and clamps -1 to 0.
            if (rows != null && rows.Count > 0)
            {
                m_nDeletedRowIndex = rows[0].Index - 1;
            }
            else if (cells != null && cells.Count > 0)
            {
                m_nDeletedRowIndex = cells[0].Row.Index - 1;
            }

            // On failure the grid is released and the stored index is discarded, so a later
            // Activate(true) does not use it.
            if (m_EventSink.DeleteRows(list) == false)
            {
                EndUpdate();
                m_nDeletedRowIndex = -1;
                return false;
            }       

            this.InvalidateRows();
            UpdateInvalidRows();
            Activate(true);
            EndUpdate();
            return true;
        }

        /// <summary>
        /// Collects the parent devices of the selected rows or, when no rows are selected, of the
        /// rows of the selected cells. Rows and cells without a source or parent are skipped.
        /// Returns an empty list when nothing is selected.
        /// </summary>
        public ArrayList GetSelectedItemsData()
        {
            ArrayList list = new ArrayList();

            SelectedRowsCollection rows = this.ultraGridCtrl.Selected.Rows;

            // Each selected row adds its own parent, so two selected siblings add the same parent
            // twice.
            if (rows.Count > 0)
            {
                for (int index = 0 ; index < rows.Count ; index++)
                {
                    UltraGridRow row = rows[index];
                    if (row != null)
                    {
                        ElterixAPI.IDevice dev = this.m_DataSource.GetRowObjectSource(row.ListIndex);

                        if (dev != null)
                        {
                            ElterixAPI.IDevice parent = dev.cliParent;
                            if (parent != null)
                            {
                                list.Add(parent);
                            }
                        }
                    }
                }
                return list;
            }

            SelectedCellsCollection cells = this.ultraGridCtrl.Selected.Cells;
            if (cells.Count < 1)
            {
                return list;
            }

            // Cells are reduced to distinct rows first, so three selected cells in one row add one
            // entry. Rows sharing a parent still add that parent more than once.
            Dictionary<UltraGridRow, UltraGridRow> rowMap = new Dictionary<UltraGridRow, UltraGridRow>();
            for (int index = 0; index < cells.Count; index++)
            {
                UltraGridCell cell = cells[index];
                if (cell != null)
                {
                    UltraGridRow row = cell.Row;

                    if (!rowMap.ContainsKey(row))
                    {
                        rowMap.Add(row, row);

                        ElterixAPI.IDevice dev = this.m_DataSource.GetRowObjectSource(row.ListIndex);

                        if (dev != null)
                        {
                            ElterixAPI.IDevice parent = dev.cliParent;
                            if (parent != null)
                            {
                                list.Add(parent);
                            }
                        }
                    }
                }
            }

            return list;
        }

        /// <summary>
        /// Removes the data row of a device from the data source. Returns false when there is no
        /// data source, no data row, or the removal fails. The device must not be null.
        /// </summary>
        public bool RemoveBranch(ElterixAPI.IDevice rowDev)
        {
            if (this.m_DataSource == null)
            {
                return false;
            }

            WelveZo.ElmetecDataRow dataRow = this.m_DataSource.GetDataRow(rowDev.Row);
            if (dataRow == null)
            {
                return false;
            }

            if (!this.m_DataSource.RemoveRow(dataRow.UltraDataRow.Index, true))
            {
                return false;
            }

            // When only one row is left visible, the first hidden row in grid order is activated
            // instead.
            if (this.ultraGridCtrl.Rows.VisibleRowCount == 1 && this.ultraGridCtrl.Rows.Count != 0)
            {
                foreach (UltraGridRow row in this.ultraGridCtrl.Rows)
                {
                    if (row.Hidden == true)
                    {
                        row.Activate();
                        return true;
                    }
                }
            }

            return true;
        }


        /// <summary>
        /// Inserts a device's row under its parent's row. On entry, index is a list-index hint, or
        /// -1 for none. On exit, it is the inserted row's list index, or -1 when no row was
        /// inserted or recorded. Returns false on failure. Returns true on success and also when
        /// the row already exists or the parent is a collapsed non-root outside enhanced mode; in
        /// those cases nothing is inserted.
        /// </summary>
        public bool InsertBranch(ElterixAPI.IDevice dev, ElterixAPI.IDevice parent , ElterixAPI.IDevice insertAfter , ref int index)
        {
            UltraGridRow parentRow = GetGridRow(parent.Row);
            int deviceIndex = index;

            // Reset early so that every early return reports -1.
            index = -1;

            if (parentRow == null)
            {
                return false;
            }

            // An existing row is treated as success, and no second row is added.
            if (m_DataSource.RowExists(dev.Row))
            {
                return true;
            }

            // The row to insert after is chosen in order: the insertAfter device's row when the
            // hint is enabled, the parent's last descendant row when index is -1, the row for the
            // given list index, and finally the parent row itself.
            UltraGridRow row = null;
            if (this.UseInsertAfterHint)
            {
                row = GetGridRow(insertAfter.Row);
            }

            if (row == null)
            {
                if (deviceIndex == -1)
                {
                    row = FindLastChildRow(parent);
                }
                else
                {
                    row = TranslateListindexToRow(deviceIndex);
                }

                if (row == null)
                {
                    row = parentRow;
                }
            }

            WelveZo.ElmetecDataRow dataRow = (WelveZo.ElmetecDataRow)m_DataSource.Rows[parentRow.ListIndex].Tag;
            if (dataRow == null)
            {
                return false;
            }

            // Outside enhanced mode, children of a collapsed non-root row are not materialized;
            // expanding that row later adds them.
            if (!this.EnhancedMode && !dataRow.IsExpanded() && dataRow.GetLevel() > 0)
            {
                return true;
            }

            int nLevel = dataRow.GetLevel() + 1;

            // Row synchronization is only suspended when the hierarchy view is enabled. Every exit
            // below resumes it under the same condition before EndUpdate.
            bool bSuspendSync = !this.IsDisableHierarchyView();

            BeginUpdate();
            if (bSuspendSync)
            {
                this.ultraGridCtrl.SuspendRowSynchronization();
            }
            m_InsertedRow = null;

            // Holds the target position only while AddRow and InitializeNewRow run, and is reset
            // to -1 afterwards.
            m_nCurrentRowIndex = row.Index+1;

            // The new row goes directly after the anchor in the data source, one level below the
            // parent. For example, a parent at level 0 gives a row at level 1.
            WelveZo.ElmetecDataRow newDataRow = m_DataSource.AddRow(dev.Row, dataRow, row.ListIndex + 1, nLevel , false);

            if (newDataRow == null)
            {
                if (bSuspendSync)
                {
                    this.ultraGridCtrl.ResumeRowSynchronization();
                }
                EndUpdate();
                return false;
            }

            UltraGridRow newRow = this.ultraGridCtrl.Rows[newDataRow.UltraDataRow.Index];
            if (newRow == null)
            {
                if (bSuspendSync)
                {
                    this.ultraGridCtrl.ResumeRowSynchronization();
                }
                EndUpdate();
                return false;
            }

            this.InitializeNewRow(newRow);

            m_nCurrentRowIndex = -1;

            // m_InsertedRow was cleared before AddRow. Only when it was set by the insertion does
            // the new row get HandleNewRow, possible expansion, and an out index.
            if (m_InsertedRow != null)
            {
                UltraGridRow insertedRow = m_InsertedRow;
                m_InsertedRow = null;

                WelveZo.ElmetecDataRow insertedDataRow = (WelveZo.ElmetecDataRow)m_DataSource.Rows[insertedRow.ListIndex].Tag;
                if (insertedDataRow != null)
                {
                    this.HandleNewRow(insertedDataRow, insertedRow);
                    // The inserted row is expanded with all its descendants when the hierarchy
                    // view is disabled, or when it sits below the first level (nLevel > 1).
                    if (this.IsDisableHierarchyView())
                    {
                        this.ExpandInternal(insertedRow, insertedDataRow, true);
                    }
                    else if (nLevel > 1)
                    {
                        this.ExpandInternal(insertedRow, insertedDataRow, true);
                    }
                    index = insertedRow.ListIndex;
                }
            }

            if (bSuspendSync)
            {
                this.ultraGridCtrl.ResumeRowSynchronization();
            }
            EndUpdate();
            return true;
        }

        /// <summary>
        /// Returns the grid row with the highest visual Index among the device's own row and its
        /// descendants' rows. For example, a parent at row 3 with sons at rows 4 and 7, where the
        /// son at 7 has a child at row 8, returns row 8. A son without a grid row is not searched
        /// further. Returns null when the device has no grid row.
        /// </summary>
        private UltraGridRow FindLastChildRow(ElterixAPI.IDevice dev)
        {
            if (dev == null)
            {
                return null;
            }

            UltraGridRow row = GetGridRow(dev.Row);
            if (row == null)
            {
                return null;
            }

            int nLastIndex = row.Index;
            ElterixAPI.IDevice[] sons = dev.GetPhysicalAndLogicalSons().Cast<ElterixAPI.IDevice>().ToArray();

            foreach (ElterixAPI.IDevice son in sons)
            {
                UltraGridRow rowTmp = GetGridRow(son.Row);
                if (rowTmp != null)
                {
                    if (rowTmp.Index > nLastIndex)
                    {
                        nLastIndex = rowTmp.Index;
                        row = rowTmp;
                    }

                    UltraGridRow rowTmp1 = FindLastChildRow(son);
                    if (rowTmp1 != null)
                    {
                        if (rowTmp1.Index > nLastIndex)
                        {
                            nLastIndex = rowTmp1.Index;
                            row = rowTmp1;
                        }
                    }
                }
            }

            return row;
        }

        public int GetVisibleRowsCount()
        {
            if (this.ultraGridCtrl == null || this.ultraGridCtrl.Rows == null)
            {
                return 0;
            }

            return this.ultraGridCtrl.Rows.VisibleRowCount;
        }

        /// <summary>
        /// Returns the visual index of the first non-hidden row. The result is 0 both when row 0 is
        /// visible and when no row is visible.
        /// </summary>
        public int GetFirstVisibleRowIndex()
        {
            if (this.ultraGridCtrl == null || this.ultraGridCtrl.Rows == null)
            {
                return 0;
            }

            int nIndex = 0;

            foreach (UltraGridRow row in this.ultraGridCtrl.Rows)
            {
                if (!row.Hidden)
                {
                    nIndex = row.Index;
                    break;
                }
            }

            return nIndex;
        }

        /// <summary>
        /// Looks up by the device object itself, whereas the other lookups here pass device.Row.
        /// </summary>
        public WelveZo.ElmetecDataRow DataRowFromDevice(ElterixAPI.IDevice device)
        {
            return this.m_DataSource.GetDataRow(device);
        }

        /// <summary>
        /// Schedules one repaint of the grid after delay milliseconds. With accumulate set, the
        /// grid is invalidated at once and later requests are ignored until the timer fires.
        /// Exceptions are swallowed.
        /// </summary>
        public void DelayedRedraw(int delay , bool accumulate)
        {
            try
            {
                if (g_RedrawTimer == null)
                {
                    g_RedrawTimer = new Timer();
                }

                // An accumulated redraw is already pending, so this request is absorbed by it.
                if (m_bAcumulateRedraw)
                {
                    return;
                }

                if (accumulate)
                {
                    m_bAcumulateRedraw = true;

                    if (this.ultraGridCtrl != null)
                    {
                        this.ultraGridCtrl.Invalidate(this.ultraGridCtrl.ClientRectangle);
                    }
                }

                // The timer's Tag carries the control, because the static tick handler has no
                // other way to reach it.
                g_RedrawTimer.Tag = this;
                g_RedrawTimer.Tick += new EventHandler(DelayedRedrawImpl);
                g_RedrawTimer.Interval = delay;
                g_RedrawTimer.Start();

            }
            catch { }
        }

        /// <summary>
        /// Tick handler for DelayedRedraw. Stops the timer and clears the field so the next request
        /// builds a new timer. Then it invalidates the grid unless an accumulated invalidation
        /// already did, forces a synchronous paint, and ends accumulation.
        /// </summary>
        static void DelayedRedrawImpl(object state, EventArgs eventArgs)
        {
            if (state == null)
            {
                return;
            }

            Timer timer = state as Timer;
            if (timer == null)
            {
                return;
            }

            AlveRelControl obj = (AlveRelControl)timer.Tag;

            // Stopping here makes the timer fire once, even though WinForms timers repeat.
            if (obj != null && obj.g_RedrawTimer != null)
            {
                obj.g_RedrawTimer.Stop();
                obj.g_RedrawTimer = null;
            }

            if (obj == null || obj.ultraGridCtrl == null)
            {
                return;
            }

            if (!obj.m_bAcumulateRedraw)
            {
                obj.ultraGridCtrl.Invalidate(obj.ultraGridCtrl.ClientRectangle);
            }

            // In dialog mode the whole control area is invalidated as well before the synchronous
            // update.
            if (obj.m_EventSink != null && obj.m_EventSink.IsInDialogMode())
            {
                obj.ultraGridCtrl.Invalidate();
            }

            obj.ultraGridCtrl.Update();

            obj.m_bAcumulateRedraw = false;
        }

        /// <summary>
        /// Schedules UpdateInvalidRegion after delay milliseconds, using the same single-shot timer
        /// pattern as DelayedRedraw.
        /// </summary>
        public void DelayedUpdateInvalidRegion(int delay)
        {
            if (this.g_UpdateInvalidRegionTimer == null)
            {
                this.g_UpdateInvalidRegionTimer = new Timer();
            }

            this.g_UpdateInvalidRegionTimer.Tag = this;
            this.g_UpdateInvalidRegionTimer.Tick += new EventHandler(DelayedUpdateInvalidRegionImpl);
            this.g_UpdateInvalidRegionTimer.Interval = delay;
            this.g_UpdateInvalidRegionTimer.Start();
        }

        /// <summary>
        /// Tick handler: stops and clears the timer, then repaints the pending invalid rectangle.
        /// </summary>
        static void DelayedUpdateInvalidRegionImpl(object state, EventArgs eventArgs)
        {
            AlveRelControl obj = (AlveRelControl)((Timer)state).Tag;
            if (obj == null || obj.ultraGridCtrl == null)
            {
                return;
            }

            if (obj.g_UpdateInvalidRegionTimer != null)
            {
                obj.g_UpdateInvalidRegionTimer.Stop();
                obj.g_UpdateInvalidRegionTimer = null;
            }
            
            obj.UpdateInvalidRegion();
        }

        /// <summary>
        /// InvalidRect is held in screen coordinates and converted to grid client coordinates
        /// before invalidating. It is painted synchronously, then cleared so the same area is not
        /// repainted twice.
        /// </summary>
        private void UpdateInvalidRegion()
        {
            if (this.HasInvalidRect())
            {
                Rectangle rc = this.ultraGridCtrl.RectangleToClient( this.InvalidRect );
                this.ultraGridCtrl.Invalidate(rc);
                this.ultraGridCtrl.Update();
                this.ClearInvalidRect();
            }
        }

        /// <summary>
        /// Gives the grid focus after delay milliseconds, through a single-shot timer stopped and
        /// cleared in its tick handler.
        /// </summary>
        public void DelayedSetFocus(int delay)
        {
            if (this.g_FocusTimer == null)
            {
                this.g_FocusTimer = new Timer();
            }

            this.g_FocusTimer.Tag = this;
            this.g_FocusTimer.Tick += new EventHandler(DelayedSetFocusImpl);
            this.g_FocusTimer.Interval = delay;
            this.g_FocusTimer.Start();
        }

        static void DelayedSetFocusImpl(object state, EventArgs eventArgs)
        {
            AlveRelControl obj = (AlveRelControl)((Timer)state).Tag;
            if (obj == null || obj.ultraGridCtrl == null)
            {
                return;
            }

            if (obj.g_FocusTimer != null)
            {
                obj.g_FocusTimer.Stop();
                obj.g_FocusTimer = null;
            }

            obj.ultraGridCtrl.Focus();
        }

        /// <summary>
        /// Calls Activate(true) after delay milliseconds, through a single-shot timer stopped and
        /// cleared in its tick handler.
        /// </summary>
        public void DelayedActivate(int delay)
        {
            if (this.g_ActivateTimer == null)
            {
                this.g_ActivateTimer = new Timer();
            }

            this.g_ActivateTimer.Tag = this;
            this.g_ActivateTimer.Tick += new EventHandler(DelayedActivateImpl);
            this.g_ActivateTimer.Interval = delay;
            this.g_ActivateTimer.Start();
        }

        static void DelayedActivateImpl(object state, EventArgs eventArgs)
        {
            AlveRelControl obj = (AlveRelControl)((Timer)state).Tag;
            if (obj == null || obj.ultraGridCtrl == null)
            {
                return;
            }

            if (obj.g_ActivateTimer != null)
            {
                obj.g_ActivateTimer.Stop();
                obj.g_ActivateTimer = null;
            }

            obj.Activate(true);
        }

        /// <summary>
        /// Activates a row and selects its first cell. With bVisibleRow, the row is the nearest
        /// non-hidden row to m_nDeletedRowIndex. Otherwise it is the first row, or the second row
        /// in enhanced non-simple mode when there are at least two. Nothing happens when there is
        /// no eligible row.
        /// </summary>
        public void Activate(bool bVisibleRow)
        {
            if (bVisibleRow && this.ultraGridCtrl.Rows.VisibleRowCount == 0)
            {
                return;
            }

            if (!bVisibleRow && this.ultraGridCtrl.Rows.Count == 0)
            {
                return;
            }

            UltraGridRow row = null;

            if (bVisibleRow) 
            {
                int nRowsCount = this.ultraGridCtrl.Rows.Count;
                if (nRowsCount > 0)
                {
                    // The stored index is clamped to the valid range. For example, with 10 rows,
                    // -1 becomes 0 and 12 becomes 9.
                    if (m_nDeletedRowIndex < 0)
                    {
                        m_nDeletedRowIndex = 0;
                    }

                    if (m_nDeletedRowIndex >= nRowsCount)
                    {
                        m_nDeletedRowIndex = nRowsCount - 1;
                    }

                    // Visible rows above or at the stored index are preferred. Only if none exists
                    // is the search repeated downward from the same index.
                    for (int index = m_nDeletedRowIndex; index >= 0; index--)
                    {
                        if (!this.ultraGridCtrl.Rows[index].Hidden)
                        {
                            row = this.ultraGridCtrl.Rows[index];
                            break;
                        }
                    }

                    if (row == null)
                    {
                        for (int index = m_nDeletedRowIndex; index < this.ultraGridCtrl.Rows.Count; index++)
                        {
                            if (!this.ultraGridCtrl.Rows[index].Hidden)
                            {
                                row = this.ultraGridCtrl.Rows[index];
                                break;
                            }
                        }
                    }

                    // Consumed once, so the next Activate(true) starts from row 0 unless DeleteRow
                    // stores a new index.
                    m_nDeletedRowIndex = -1;
                }
            }
            else
            {
                if (this.EnhancedMode && !SimpleGrid && this.ultraGridCtrl.Rows.Count > 1)
                {
                row = this.ultraGridCtrl.Rows[1];
                }
                else
                {
                    row = this.ultraGridCtrl.Rows[0];
                }
            }

            if (row == null)
            {
                return;
            }

            // Existing selection is cleared so that only the activated cell ends up selected.
            ClearAllSelection();

            row.Activate();

            if (row.Cells.Count == 0)
            {
                return;
            }

            UltraGridCell cell = row.Cells[0];
            if (cell == null)
            {
                return;
            }

            cell.Activate();
            // The cell is not selected when its row has no valid index.
            if (cell.Row.Index == -1)
            {
                return;
            }

            cell.Selected = true;

            // Dynamic columns are rebuilt for the new active cell, then a redraw at 50 ms and a
            // focus change at 100 ms are scheduled.
            UpdateDynamicColumns(true);

            DelayedRedraw(50, false);
            DelayedSetFocus(100);
        }

        /// <summary>
        /// Looks up the device by its index and hides its row. An unknown index ends as a no-op in
        /// the device overload.
        /// </summary>
        public void HideGridRow(int nDeviceIndext)
        {
            ElterixAPI.IDevice dev = ElterixAPI.IDevice.GetIDevice(nDeviceIndext);
            HideGridRow(dev);
        }

        /// <summary>
        /// Hides a device's grid row and marks its data row virtual. Nothing changes when the
        /// device, grid row or data row is missing.
        /// </summary>
        public void HideGridRow(ElterixAPI.IDevice device)
        {
            if (device == null)
            {
                return;
            }

            UltraGridRow row = GetGridRow(device.Row);
            if (row == null)
            {
                return;
            }

            WelveZo.ElmetecDataRow dataRow = (WelveZo.ElmetecDataRow)m_DataSource.Rows[row.ListIndex].Tag;
            if (dataRow == null)
            {
                return;
            }

            row.Hidden = true;
            dataRow.Virtual = true;
        }

        /// <summary>
        /// Drops the device's entries from the row map and from the invalid-row and initialized-row
        /// dictionaries, which are keyed by device Index. Missing entries are skipped. Always
        /// returns true. The source must not be null.
        /// </summary>
        public bool OnDataRowDeleted(ElterixAPI.IDevice source)
        {
            if (this.m_DeviceToRowMap.ContainsKey(source))
            {
                this.m_DeviceToRowMap.Remove(source);
            }

            if (this.m_InvalidRows.ContainsKey(source.Index))
            {
                this.m_InvalidRows.Remove(source.Index);
            }

            if (this.m_InitializedRows.ContainsKey(source.Index))
            {
                this.m_InitializedRows.Remove(source.Index);
            }

            return true;
        }
    }
}
