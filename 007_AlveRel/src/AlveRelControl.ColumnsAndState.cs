/*
 * Sizes, sorts, navigates and edits an Infragistics grid (ultraGridCtrl) whose columns all sit in
 * band 0, with m_DataSource mapping grid rows and columns to data rows and devices. Sort state is
 * exchanged as "key;AS" or "key;DS" strings. Delete brackets its edits with BeginUpdate/EndUpdate
 * and change logging. BeginUpdate and EndUpdate share a counter, so the grid update is only ended,
 * refreshed and the pending invalid region redrawn when the outermost pair closes. State changes
 * go to m_EventSink either at once or through a one-shot WinForms timer whose Tag carries the
 * control.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.IO;

using ElterixAPI;
using WelveZo;
using NnetGEventSink;

using Infragistics.Win;
using Infragistics.Win.UltraWinGrid;

namespace AlveRel
{
	/// <summary>
	/// Summary description for AlveRelControl.
	/// </summary>
	public partial class AlveRelControl : System.Windows.Forms.UserControl
	{
		/// <summary>
		/// Sums the widths of the non-hidden band-0 columns plus 2 each; for example, visible
		/// widths 100 and 50 and one hidden column give 154.
		/// </summary>
		public int CalcTableWidth()
		{
			int width = 0;

			// Get the columns collection
			// The column width is calculted by the columns visibility and the width + 2 for the line
			foreach(Infragistics.Win.UltraWinGrid.UltraGridColumn col in this.ultraGridCtrl.DisplayLayout.Bands[0].Columns)
			{
				if(false == col.Hidden)
				{
					width += col.Width + 2;		// Add 2 for the border
				}
			}

			return width;
		}

		public int CalcTableHeight()
		{
			// The first column's header height plus each non-hidden row's height plus 1; for
			// example, header 20 and two rows of 18 give 58. With no columns it returns 0 before
			// touching the header.
			int height = 0;
			UltraGrid grid = this.ultraGridCtrl;
		
			// Height should be calculated only if grid is not empty
			if(0 == grid.DisplayLayout.Bands[0].Columns.Count)
				return 0;

			// Calc the header height
			height += grid.DisplayLayout.Bands[0].Columns[0].Header.Height;
		
			// Get the rows collection
			// The height of the table is the sum of: rows visibilities and the rows height + 1 for the line
			foreach(UltraGridRow row in grid.Rows)
			{
				if(row.Hidden == true)
					continue;
				height += row.Height + 1;	//add 1 for the border
			}

			return height;
		}

		public int FreezePaneIndex
		{
			get
			{
				return m_nFreezePaneIndex;
			}
			set
			{
				m_nFreezePaneIndex = value;
			}
		}


		public bool EnhancedMode
		{
			get
			{
				// The value lives only in m_DataSource, so it must be set before this is read or
				// written; SimpleGrid works the same way.
				return m_DataSource.EnhancedMode;
			}
			set
			{
				m_DataSource.EnhancedMode = value;
			}
		}

		public bool SimpleGrid
		{
			get
			{
				return m_DataSource.SimpleGrid;
			}
			set
			{
				m_DataSource.SimpleGrid = value;
			}
		}

		public bool InFocus
		{
			get
			{
				return m_bInFocus;
			}
		}

		public void UpdateStateDelayed(int delay)
		{
			// The timer is created lazily and reused, and the Interval is reset on each call. Tag
			// holds this control so the static tick handler can find it.
			if (this.g_UpdateStateTimer == null)
				this.g_UpdateStateTimer = new Timer();
			g_UpdateStateTimer.Tag = this;
			g_UpdateStateTimer.Tick += new System.EventHandler(DelayedUpdateStateImpl);
			g_UpdateStateTimer.Interval = delay;
			g_UpdateStateTimer.Start();
		}

		private static void DelayedUpdateStateImpl(System.Object state, System.EventArgs eventArgs)
		{
			// The control is recovered from the timer's Tag because the handler is static. The
			// timer is stopped and dropped before UpdateState, so it fires once and the next
			// UpdateStateDelayed builds a new one.
			AlveRelControl ctrl = (AlveRelControl) ((System.Windows.Forms.Timer) state).Tag;

			if (ctrl == null)
				return;
			if (ctrl.ultraGridCtrl == null)
				return;

			if (ctrl.g_UpdateStateTimer != null)
			{
				ctrl.g_UpdateStateTimer.Stop();
				ctrl.g_UpdateStateTimer = null;
			}
			ctrl.UpdateState();
		}

		public void UpdateState()
		{
			// Without an event sink this does nothing.
			if (m_EventSink != null)
				m_EventSink.UpdateState();
		}

		//---------------------------
		// Desc: Returns the AlveRel that is currently in focus.
		//       Returns null in case that none of the Nnet Grids is in focus
		//---------------------------
		public static AlveRelControl GetGridInFocus()
		{
			return g_pGridInFocus;
		}

		//---------------------------
		// Desc: Returns true if the grid is static and cannot be changed run-time.
		//---------------------------
		public bool Static
		{
			get {return m_bStatic;}
		}

		private SelectedCellsCollection GetSelectedCells()
		{
			// When any cells are selected they are returned as they are. If only rows are
			// selected, every cell of each such row is added, so 2 rows of 3 cells give 6 cells.
			// Columns are used only when there are no selected cells or rows. Returns null when
			// nothing is selected.
			if(this.ultraGridCtrl.Selected == null)
				return null;
			Infragistics.Win.UltraWinGrid.SelectedCellsCollection cells = this.ultraGridCtrl.Selected.Cells;
			Infragistics.Win.UltraWinGrid.SelectedRowsCollection rows = this.ultraGridCtrl.Selected.Rows;
			Infragistics.Win.UltraWinGrid.SelectedColsCollection cols = this.ultraGridCtrl.Selected.Columns;

			//---------------------------------------------------------
			//				Create a list of cells to handle
			//---------------------------------------------------------
			if(cells.Count < 1 && rows.Count < 1 && cols.Count < 1)
				return null;

			//--- Only rows are selected: ALL COLUMNES CELLS ARE SELECTED -------
			if(cells.Count < 1 && rows.Count > 0)
			{
				// Adds to the collection obtained from Selected.Cells. Once anything is added
				// here, the column branch below is skipped.
				foreach(UltraGridRow row in rows)
					foreach(UltraGridCell cell in row.Cells)
						cells.Add(cell);
			}
			//--- Only columns are selected: ALL ROWS CELLS ARE SELECTED -------
			if(cells.Count < 1 && rows.Count < 1 && cols.Count > 0)
			{
				// Takes the cell at each selected column's index from every row in
				// ultraGridCtrl.Rows, hidden rows included.
				foreach(Infragistics.Win.UltraWinGrid.ColumnHeader col in cols)
					foreach(UltraGridRow row in this.ultraGridCtrl.Rows)
						cells.Add(row.Cells[col.Column.Index]);
			}

			return cells;
		}

		//------------------------------------------------------------------
		// Desc: Deletes the value of the selected cells in the Grid.
		//		 NOTE: simple implementation!
		//------------------------------------------------------------------
		public void Delete()
		{
			// A read-only grid ignores Delete.
			if (ReadOnly)
				return;

			// Get the selected cells and handle:
			Infragistics.Win.UltraWinGrid.SelectedCellsCollection cells =  GetSelectedCells();
			if(cells == null)
				return;

			// The update, change logging and wait cursor are opened in this order and closed in
			// reverse, both on the failure path and at the end.
			BeginUpdate();

			StartChangeLogging();
			m_EventSink.BeginWaitCursor();

			// Used as a set, so a row that holds several cleared cells is auto-sized only once.
			Dictionary<UltraGridRow, UltraGridRow> rows = new Dictionary<UltraGridRow, UltraGridRow>();
			for(int i=0 ; i<cells.Count ; ++i)
			{
				UltraGridCell cell = cells[i];
				if(cell == null)
					continue;

				string pOutMsg = "";
				// Clears the cell by writing an empty string. The first refusal stops the loop:
				// cells cleared before it stay cleared, and no auto-size, invalid-row update or
				// tree refresh runs.
				if (false == this.SetCellValue(cell.Row.Index, cell.Row.ListIndex, cell.Column.Index, "", ref pOutMsg))
				{
					m_EventSink.EndWaitCursor();
					StopChangeLogging();
					EndUpdate();
					return;
				}

				// Store the changed row

				UltraGridRow row = cell.Row;
				if (false == rows.ContainsKey(row))
					rows.Add(row, row);
			}
			
			// Rows of a static grid keep their size.
			if (false == Static)
			{
				foreach (UltraGridRow row in rows.Values)
				{
					row.PerformAutoSize();
				}
			}

			UpdateInvalidRows();

			m_EventSink.EndWaitCursor();
			
			StopChangeLogging();

			EndUpdate();

			// refresh all the trees this grid is attached to, since most probably the columns that are
			// being auto sized, are used in those trees
			m_EventSink.RefreshTrees();
		}

		public int NumberOfRows
		{
			get
			{
				return this.ultraGridCtrl.Rows.Count;
			}
		}

		public int NumberOfColumns
		{
			get
			{
				return this.ultraGridCtrl.DisplayLayout.Bands[0].Columns.Count;
			}
		}

		public int GetColumnWidth(int index)
		{
			if(index < 0 || index >= this.ultraGridCtrl.DisplayLayout.Bands[0].Columns.Count)
				return -1;
			UltraGridColumn col = this.ultraGridCtrl.DisplayLayout.Bands[0].Columns[index];
			if(col == null)
				return -1;

			return col.Width;
		}

		public string GetColumnKeyFromIndex(int index)
		{
			if(index < 0 || index >= this.ultraGridCtrl.DisplayLayout.Bands[0].Columns.Count)
				return null;
			UltraGridColumn col = this.ultraGridCtrl.DisplayLayout.Bands[0].Columns[index];
			if(col == null)
				return null;

			ElmetecDataColumn dataCol = m_DataSource.GetDataColumn(col.Index);
			if(dataCol == null)
				return null;

			return dataCol.GetKey();
		}
		
		public bool SetColumnWidth(string key, int width)
		{
			// An unknown key maps to -1, which fails the range check.
			int index = GetColumnIndexFromKey(key);
			if(index < 0 || index >= this.ultraGridCtrl.DisplayLayout.Bands[0].Columns.Count)
				return false;

			UltraGridColumn col = this.ultraGridCtrl.DisplayLayout.Bands[0].Columns[index];
			if(col == null)
				return false;

			col.Width = width;
			return true;
		}

		public bool SetSortByColumn(string key, bool force)
		{
			// force bypasses AllowSort.
			if(false == force && m_bAllowSort == false)
				return false;

			// Extract column key & direction:
			string columnKey = key;
			string direction = "AS";
			const char pSeperator = ';';
			string pMsgCopy = key;
			// The text is split at the last ';', so a key can itself contain ';'. "Name;DS" gives
			// key "Name" and descending. "Name" alone stays ascending. Any direction other than
			// "AS", even an empty one after a trailing ';', gives descending.
			int lastColonLocation = pMsgCopy.LastIndexOf(pSeperator);
			if(lastColonLocation != -1)
			{
				direction = pMsgCopy.Substring(lastColonLocation + 1, pMsgCopy.Length -lastColonLocation - 1);
				columnKey = pMsgCopy.Substring(0, lastColonLocation);
			}

			// Find column index:
			int index = GetColumnIndexFromKey(columnKey);
			if(index < 0 || index >= this.ultraGridCtrl.DisplayLayout.Bands[0].Columns.Count)
				return false;
			UltraGridColumn col = this.ultraGridCtrl.DisplayLayout.Bands[0].Columns[index];
			if(col == null)
				return false;

			// Set column sort:
			if(direction == "AS")
				col.SortIndicator = Infragistics.Win.UltraWinGrid.SortIndicator.Ascending;
			else
				col.SortIndicator = Infragistics.Win.UltraWinGrid.SortIndicator.Descending;

			return true;
		}

		//--index is a required index in  the Infragistics grid indexes:
		public bool SetSortByColumn(int index, bool bAscending)
		{
			// Unlike the key overload, this one has no force flag and always respects AllowSort.
			// Only this column's indicator is set; indicators on other columns are left unchanged.
			if(m_bAllowSort == false)
				return false;
			if(index < 0 || index >= this.ultraGridCtrl.DisplayLayout.Bands[0].Columns.Count)
				return false;
			UltraGridColumn col = this.ultraGridCtrl.DisplayLayout.Bands[0].Columns[index];
			if(col == null)
				return false;

			if(bAscending)
				col.SortIndicator = Infragistics.Win.UltraWinGrid.SortIndicator.Ascending;
			else
				col.SortIndicator = Infragistics.Win.UltraWinGrid.SortIndicator.Descending;

			return true;
		}

		public string GetSortByColumn()
		{
			// Returns the first column in band order whose indicator is Ascending or Descending,
			// in the same "key;AS"/"key;DS" form the key overload of SetSortByColumn parses. If
			// that column has no data column, the search stops with null instead of going on.
			for(int j=0 ; j<this.ultraGridCtrl.DisplayLayout.Bands[0].Columns.Count ; ++j)
			{
				SortIndicator si = this.ultraGridCtrl.DisplayLayout.Bands[0].Columns[j].SortIndicator;
				if(si == Infragistics.Win.UltraWinGrid.SortIndicator.None || si == Infragistics.Win.UltraWinGrid.SortIndicator.Disabled)
					continue;

				ElmetecDataColumn dataCol = m_DataSource.GetDataColumn(j);
				if(dataCol == null)
					return null;
				string key = dataCol.GetKey();
				
				string dir = "AS";
				if(si == Infragistics.Win.UltraWinGrid.SortIndicator.Descending)
					dir = "DS";
				
				return key + ";" + dir;
			}
			
			return null;
		}

		public int GetColumnIndexFromKey(string key)
		{
            int value;
            // Looks up m_ColumnKeyToIndexMap; a missing key gives -1.
            if (m_ColumnKeyToIndexMap.TryGetValue(key, out value))
            {
                return value;
            }
            return -1;
		}

		public void Enable(bool bEnable)
		{
			// Sets every cell of every row. Enabling always paints the cell white, whatever color
			// it had before; disabling uses m_BackColorDisabled.
			foreach(UltraGridRow row in this.ultraGridCtrl.Rows)
			{
				int nCells = row.Cells.Count;
				for(int i=0 ; i<nCells ; ++i)
				{
					UltraGridCell cell = row.Cells[i];
					if (bEnable)
					{
						cell.Activation = Activation.AllowEdit;
						cell.Appearance.BackColor = System.Drawing.Color.White;
					}
					else
					{
						cell.Activation = Activation.Disabled;
						cell.Appearance.BackColor = m_BackColorDisabled;
					}
				}
			}
		}

		public bool AllowSort
		{
			get
			{
				return m_bAllowSort;
			}
			set
			{
				m_bAllowSort = value;
			}
		}

		public bool AllowFilter
		{
			get
			{
				return m_bAllowFilter;
			}
			set
			{
				m_bAllowFilter = value;
			}
		}

		public bool IsInEditMode	
		{
			get
			{
				return m_bInEditMode;
			}
		}

		public bool ActivateCell(IDevice rowDev, IDevice cellDev)
		{
			UltraGridRow row = this.GetGridRow(rowDev);
			if(row == null)
				return false;

			ElmetecDataRow dataRow = this.m_DataSource.GetDataRow(rowDev);
			if(dataRow == null)
				return false;

			UltraGridCell cell = null;
			
			// The row is made active before the cell checks, so a failed cell lookup below still
			// leaves this row active.
			this.ultraGridCtrl.ActiveRow = row;
			if(cellDev != null)
			{
				// The cell's position in the data row is used directly as the grid cell index and
				// is bounds-checked against the row's cells. With no cell device the first cell is
				// used.
				int i = dataRow.FindCell(cellDev);
				if(i == -1)
					return false;
				if(i >= row.Cells.Count)
					return false;
				cell = row.Cells[i];
			}
			else
			{
				cell = row.Cells[0];
			}

			if(cell == null)
				return false;
			
			// Clears the row and cell selection so only the target cell stays selected before the
			// dynamic columns are updated.
			this.ultraGridCtrl.Selected.Rows.Clear();
			this.ultraGridCtrl.Selected.Cells.Clear();
			this.ultraGridCtrl.ActiveCell = cell;
			this.ultraGridCtrl.Selected.Cells.Add(cell);
			UpdateDynamicColumns(false);
			
			RowScrollRegion    rowScrollRegion = ultraGridCtrl.ActiveRowScrollRegion;
			ColScrollRegion    colScrollRegion = ultraGridCtrl.ActiveColScrollRegion;
			
			rowScrollRegion.ScrollCellIntoView(cell, colScrollRegion);

			// Redraw after 50 ms and focus after 100 ms, so focus follows the redraw.
			this.DelayedRedraw(50, false);
			this.DelayedSetFocus(100);
			
			return true;
		}

		public bool OutputGrid
		{
			get
			{
				return m_bOutputGrid;
			}
			set
			{
				m_bOutputGrid = value;
			}
		}

		public void FireOnShowRules()
		{
			// Clearing the set makes ShouldFireOnShowRules true again for every row that has a
			// Tag.
			m_InitializedRows.Clear();
		}

		public bool ShouldFireOnShowRules(UltraGridRow row)
		{
			if (row == null)
				return false;
			if (row.Tag == null)
				return false;

			// Rows are tracked by the int stored in their Tag; a row without a Tag never
			// qualifies.
			return !(m_InitializedRows.ContainsKey((int) row.Tag));
		}

		public void OnShowRuleFired(UltraGridRow row)
		{
			if (row == null)
				return;

			// Tag must hold an int. Recording a row twice leaves a single entry.
			int index = (int) row.Tag;
			if (!m_InitializedRows.ContainsKey(index))
				m_InitializedRows.Add(index, row);
		}

		public void FireOnShowRule(UltraGridRow row)
		{
			// Forgets a single row so ShouldFireOnShowRules returns true for it again.
			int index = (int) row.Tag;
			if (m_InitializedRows.ContainsKey(index))
				m_InitializedRows.Remove(index);
		}

		public bool IsLastCell()
		{
			UltraGridCell activeCell = this.ultraGridCtrl.ActiveCell;
			if (activeCell == null)
				return false;

			// The row is compared by visible position and the column by raw index against the last
			// band-0 column, hidden or not. With 5 visible rows and 4 columns, only visible row 4,
			// column 3 returns true.
			if (activeCell.Row.VisibleIndex == this.ultraGridCtrl.Rows.VisibleRowCount - 1 
				&& activeCell.Column.Index == this.ultraGridCtrl.DisplayLayout.Bands[0].Columns.Count - 1)
			{
				return true;
			}
			else
				return false;
		}

		public UltraGridCell GetLastCell()
		{
			// Walks back past hidden rows and columns but stops at index 0 even if that one is
			// hidden as well.
			int rowIndex = this.ultraGridCtrl.Rows.Count - 1;
			while(rowIndex > 0 && this.ultraGridCtrl.Rows[rowIndex].Hidden)
				--rowIndex;
			int colIndex = this.ultraGridCtrl.DisplayLayout.Bands[0].Columns.Count - 1;
			while(colIndex > 0 && this.ultraGridCtrl.DisplayLayout.Bands[0].Columns[colIndex].Hidden)
				--colIndex;

			return this.ultraGridCtrl.Rows[rowIndex].Cells[colIndex];
		}

		public bool IsFirstCell()
		{
			UltraGridCell activeCell = this.ultraGridCtrl.ActiveCell;
			if (activeCell == null)
				return false;
			int rowIndex = 0;
			// Finds the first non-hidden row by Index. The cell counts as first only in column 0.
			while(rowIndex < ultraGridCtrl.Rows.Count && ultraGridCtrl.Rows[rowIndex].Hidden)
				++rowIndex;

			if (activeCell.Row.Index == rowIndex && activeCell.Column.Index == 0)
			{
				return true;
			}
			else
				return false;
		}

		public UltraGridCell GetFirstCell()
		{
			int rowIndex = 0;
			while(rowIndex < ultraGridCtrl.Rows.Count && ultraGridCtrl.Rows[rowIndex].Hidden)
				++rowIndex;
			// Returns null when there are no rows or all rows are hidden. A static grid starts at
			// cell 1 instead of 0.
			if (rowIndex == ultraGridCtrl.Rows.Count)
				return null;

			return Static ? this.ultraGridCtrl.Rows[rowIndex].Cells[1] : this.ultraGridCtrl.Rows[rowIndex].Cells[0];
		}

		private void ultraGridCtrl_Error(object sender, Infragistics.Win.UltraWinGrid.ErrorEventArgs e)
		{
			// Only data errors raised by a cell update are handled; other grid errors pass
			// through.
			if(e.ErrorType == ErrorType.Data && e.DataErrorInfo.Source == DataErrorSource.CellUpdate)
			{
				Infragistics.Win.UltraWinGrid.UltraGridCell cell = e.DataErrorInfo.Cell;
				if(cell == null)
					return;

				// The device is found through the data row stored in the Tag of the list row at
				// the cell's ListIndex, taken at the cell's column index.
				ElterixAPI.IDevice dev = ((WelveZo.ElmetecDataRow)m_DataSource.Rows[cell.Row.ListIndex].Tag).GetCell(cell.Column.Index);
				if(dev == null)
					return;

				Infragistics.Win.EmbeddableEditorBase e1 = cell.EditorResolved;
				string cellValue = "";
				// The editor's pending text is used only while the cell is in edit mode; otherwise
				// an empty string is sent.
				if(cell.IsInEditMode && e1 != null)
				{
					cellValue = e1.CurrentEditText;
				}
				// If the sink rejects the value, the error is cancelled and the cell gets back the
				// sink's last field value.
				if (false == m_EventSink.OnCellChanged(cell.Column.Index, cell.Row.ListIndex, dev.Index, cellValue))
				{
					e.Cancel = true;
					string val = m_EventSink.GetLastFieldValue();
					cell.Value = val;
				}

			}
		}

		private void ultraGridCtrl_DragOver(object sender, System.Windows.Forms.DragEventArgs e)
		{
			ElterixAPI.IDevice pDevice = m_DataSource.Source;
			if (pDevice == null)
			{
				e.Effect = DragDropEffects.None;
				return;
			}

			// Copy is offered only for data in the "GTemplateDevice" format when the source device
			// allows a drop; with no source device nothing is accepted.
			if (e.Data.GetDataPresent ("GTemplateDevice") && pDevice.IsDropAllowed())
				e.Effect = DragDropEffects.Copy;
			else
				e.Effect = DragDropEffects.None;
		}

		private void ultraGridCtrl_DragDrop(object sender, System.Windows.Forms.DragEventArgs e)
		{
			if(e.Data.GetDataPresent("GTemplateDevice"))
			{
				ElterixAPI.IDevice pDevice = m_DataSource.Source;
				// The source device handles the drop itself; the dropped data is not read here.
				if (pDevice != null)
					pDevice.HandleDropToControl();
			}
		}

		//--------------------------------
		// Desc: According to the root device property "HierarchyType" determines if
		// to use the less efficient grid row version updating, or not
		//--------------------------------
		public bool IsDisableHierarchyView()
		{
			return m_EventSink.IsDisableHierarchyView();
		}

		public System.Drawing.Rectangle InvalidRect
		{
			get
			{
				return m_InvalidRect;
			}
			set
			{
				m_InvalidRect = value;
			}
		}

		public bool HasInvalidRect()
		{
			// An empty rectangle means no region is waiting for a redraw; ClearInvalidRect sets
			// exactly that.
			return !m_InvalidRect.IsEmpty;
		}

		public void ClearInvalidRect()
		{
			m_InvalidRect = new Rectangle(0, 0, 0, 0);
		}

		public int RowCount
		{
			get
			{
				return ultraGridCtrl.Rows.Count;
			}
		}

		public void BeginUpdate()
		{
			// Calls made while EndUpdate is running are ignored, so a refresh triggered there
			// cannot push the counter up.
			if (m_bInEndUpdate)
				return;
			m_UpdateCounter++;
			ultraGridCtrl.BeginUpdate();
		}

		public void EndUpdate()
		{
			EndUpdate(true);
		}

		private void EndUpdate(bool bShouldRefresh)
		{
			if (m_bInEndUpdate)
				return;

			// Guards against re-entry while the grid ends its update and refreshes.
			m_bInEndUpdate = true;

			m_UpdateCounter--;
			// Only the outermost call ends the grid update. After Begin, Begin and End the counter
			// is 1 and the grid stays suspended; the next End brings it to 0, refreshes when
			// asked, and redraws any pending invalid region after 10 ms.
			if (m_UpdateCounter == 0)
			{
				{
					ultraGridCtrl.EndUpdate();
					if(bShouldRefresh)
						ultraGridCtrl.Refresh();

					if (HasInvalidRect())
						DelayedUpdateInvalidRegion(10);
				}
			}

			m_bInEndUpdate = false;
		}

		public int ActiveRowIndex
		{
			get
			{
				UltraGridRow row = ultraGridCtrl.ActiveRow;
				if(row == null)
					return -1;
				return row.Index;
			}
		}

		public bool ReadOnly
		{
			get
			{
				return m_bReadOnly;
			}
			set
			{
				m_bReadOnly = value;
			}
		}

		public bool AreaSelection
		{
			get
			{
				return m_bAreaSelection;
			}
			set
			{
				m_bAreaSelection = value;
				// The grid flag has the opposite sense, so allowing area selection clears
				// BlockAreaSelection.
				ultraGridCtrl.BlockAreaSelection = !value;
			}
		}

        public bool ShouldSort
        {
            get
            {
                return m_bIsSort;
            }
        }

		//-----------------------------------------------
		// Desc: Logs changes to device storage if it is permanent,
		//		 otherwise the changes are only in memory
		//-----------------------------------------------
		private void StartChangeLogging()
		{
            // The root device comes from m_nBindingContext. Nothing is logged when it is missing
            // or when cliIsPhysical is true.
            ElterixAPI.IDevice root = ElterixAPI.IDevice.GetIDevice(m_nBindingContext);
            if (root != null)
			{
				if (!root.cliIsPhysical())
				{
					root.StartChangeLogging();
				}
			}
		}

		private void StopChangeLogging()
		{
			ElterixAPI.IDevice root = ElterixAPI.IDevice.GetIDevice(m_nBindingContext);
			if(root != null)
			{
				// Uses the same condition as StartChangeLogging, so starts and stops pair up.
				if (!root.cliIsPhysical())
				{
					ElterixAPI.IDevice.StopChangeLogging();
				}
			}
		}
		
		public UltraGridRow TranslateListindexToRow(int listIndex)
		{
			// listIndex indexes m_DataSource.Rows, not the grid. The grid row is then found
			// through the data row's source device rather than by position.
			if(listIndex < 0 || listIndex >= m_DataSource.Rows.Count)
				return null;
					
			ElmetecDataRow dataRow = (ElmetecDataRow)m_DataSource.Rows[listIndex].Tag;
			if(dataRow == null)
				return null;
					
			ElterixAPI.IDevice rowDev = dataRow.GetSource();
			return GetGridRow(rowDev);
		}

		public bool IsFixedColumnWidth
		{
			get
			{
				return m_bFixedColumnWidth;
			}
			set
			{
				m_bFixedColumnWidth = value;
			}
		}

		public void SendExternalRefresh()
		{
			if (m_EventSink == null)
				return;

			// Refreshes only when the sink's hint is EXTERNAL.
			if (m_EventSink.GetRefreshHintType() == NnetEventSink.RefreshHint.EXTERNAL)
				m_EventSink.Refresh();
		}

        private void ultraGridCtrl_CellDataError(object sender, CellDataErrorEventArgs e)
        {
            // Stops the grid from raising its own error for bad cell data and takes the cell out
            // of edit mode.
            e.RaiseErrorEvent = false;
            e.StayInEditMode = false;
        }

		public bool UseInsertAfterHint
		{
			get
			{
				return m_bUseInsertAfterHint;
			}
			set
			{
				m_bUseInsertAfterHint = value;
			}
		}
  		
		private void AlveRelControl_Paint(object sender, PaintEventArgs e)
        {
			// Refreshes the grid each time the control itself paints.
			ultraGridCtrl.Refresh();
        }

        //--------------------------------
        // Desc: By the index row and cells get the string representation of the cell value 
        //---------------------------------
		public string GetCellValue(int column, int row)
		{
			// The arguments are column first, then row; row indexes ultraGridCtrl.Rows.
			// Out-of-range indexes or a null value give null; otherwise the value's ToString.
			if(row >= this.ultraGridCtrl.Rows.Count || row < 0)
				return null;
			if(column >= this.ultraGridCtrl.Rows[row].Cells.Count || column < 0)
				return null;

			UltraGridCell cell = this.ultraGridCtrl.Rows[row].Cells[column];
			if(cell == null)
				return null;
			if(cell.Value == null)
				return null;
			else
				return cell.Value.ToString();
		}

        //----------------------------------
        // Desc: Returns the drop down values of a cell, without the free input entry
        //
        // Arguments: (int) column, (int) row
        //-----------------------------------
		public List<string> GetDropDownContent(int column, int row)
		{
			// The same column index is used for the grid cell and for the device taken from the
			// data row.
			if(row >= this.ultraGridCtrl.Rows.Count || row < 0)
				return null;
			if(column >= this.ultraGridCtrl.Rows[row].Cells.Count || column < 0)
				return null;

			UltraGridCell cell = this.ultraGridCtrl.Rows[row].Cells[column];
			if(cell == null)
				return null;

			ElmetecDataRow dataRow = this.GetDataRow(cell);
			if(dataRow == null)
				return null;

			IDevice dev = dataRow.GetCell(column);
			if(dev == null)
				return null;
			string[] values = dev.OptionalValuesArray;

			// Remove the free input type.
			List<string> content = new List<string>();
			// Drops the ELTERIX_FREE_INPUT entry and any null entries, keeping the order of the
			// rest.
			foreach(string val in values)
				if(ELTERIX_FREE_INPUT != val && null != val)
					content.Add(val);

			return content;
		}

		public bool SelectDropDownValue(int column, int row, string value)
		{
			if(row >= this.ultraGridCtrl.Rows.Count || row < 0)
				return false;
			if(column >= this.ultraGridCtrl.Rows[row].Cells.Count || column < 0)
				return false;

			// A column without a combo in ultraComboList is refused. The value is written as
			// given, without checking that it is one of the drop-down entries.
			UltraCombo combo = ultraComboList[column];
			if(combo == null)
				return false;

			this.ultraGridCtrl.Rows[row].Cells[column].Value = value;

			return true;
		}

		//--------------------------
		// Desc: Needed when we cant use the Device's getValueAsString() because we have presicion limitations
		//--------------------------
		private string GetFloatColumnPresicionFormat(ElmetecDataColumn dataCol)
		{
			// A null column or source gives DEFAULT_FLOAT_FIELD_FORMAT.
			if (dataCol == null || dataCol.Source == null)
				return DEFAULT_FLOAT_FIELD_FORMAT;

			string formatStr = "###0.";

			int precision = dataCol.Source.FloatColumnPresicion;
			// Adds one '0' per digit of precision, so precision 3 gives "###0.000". A precision of
			// 2, 0 or less falls back to DEFAULT_FLOAT_FIELD_FORMAT.
			if (precision > 0 && precision != 2)
			{
				for (int i = 0; i < precision; ++i)
				{
					formatStr += "0";
				}
			}
			else
				formatStr = DEFAULT_FLOAT_FIELD_FORMAT;
			return formatStr;
		}

		public bool HasVisibleChild(ElmetecDataRow dataRow)
		{
			return m_DataSource.HasVisibleChild(dataRow);
		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Designer components are disposed only on an explicit dispose; base.Dispose always
			// runs.
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
    }
}
