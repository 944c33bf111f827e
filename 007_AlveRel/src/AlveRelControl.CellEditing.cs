/*
 * Handles the editing side of a grid control. Before a value is committed, it checks the change
 * and forwards it to an event sink. Afterwards, AfterCellUpdate fires a field-exit event. It also
 * fills a cell's drop-down from a device's optional values, or opens a separate multi-select list
 * form instead. Each grid row maps by list index to an entry in m_DataSource whose Tag holds the
 * data row, and that data row yields the device for a column through GetCell. BeforeCellUpdate is
 * shared by the grid's own edit path and by ComboCloseUp, so both routes send new values through
 * m_EventSink.OnCellChanged. Focus, selection, mouse and paint handlers keep flags such as
 * m_bInFocus, m_bInEditMode and m_DragBoxFromMouseDown, while DDX refreshes columns and rows from
 * the sink's refresh hint.
 */
#pragma warning disable 1591

namespace AlveRel
{
	using System;
	using System.Drawing;
	using System.Data;
	using System.Windows.Forms;

	using Alvavik.Ab.Util;
	using ZenviNo;

	public partial class AlveRelControl : System.Windows.Forms.UserControl
	{
		// InternalAfterCellUpdate
        // -----------------------
		private void AfterCellUpdate(Infragistics.Win.UltraWinGrid.UltraGridCell cell)
		{
			// A null cell returns before progress reporting is switched off, so the
			// DisableProgress(true)/DisableProgress(false) pair below is either run completely or
			// not at all.
			if (cell == null)
				return;

			// Progress reporting stays off while the field-exit event and any item update run, and
			// is switched on again after them.
			m_EventSink.DisableProgress(true);

			// we are not in our update loop any more. We will
			// check cell rules if the user changed the cell
			WelveZo.ElmetecDataRow dataRow	= (WelveZo.ElmetecDataRow)m_DataSource.Rows[cell.Row.ListIndex].Tag;
            // The refresh hint is set to the edited row's source device before the field-exit
            // event fires, so handlers of that event can read it.
            m_RefreshHint               = dataRow.GetSource();

            // The UI refresh happens only when FireOnFieldExitEvent returns true, only in
            // SimpleGrid or EnhancedMode, and only for the first column (index 0); there the
            // cell's device is pushed back to the sink through UpdateItem.
            if (FireOnFieldExitEvent(dataRow, cell))
			{
                // update UI if needed
                if (SimpleGrid || EnhancedMode)
                {
                    if (cell.Column.Index == 0)
                    {
                        ElterixAPI.IDevice cellDev = dataRow.GetCell(cell.Column.Index);
						if(cellDev != null)
							m_EventSink.UpdateItem(cellDev);
                    }
                }
            }
			m_EventSink.DisableProgress(false);

			// Non-static grids resize the edited row to its content after every edit, whether or
			// not the field-exit event accepted it.
			if (Static == false)
                cell.Row.PerformAutoSize();
        }


		/// <summary>
		/// Turns the proposed value into text and lets BeforeCellUpdate decide whether the grid may
		/// commit it; a null NewValue is passed on as the empty string.
		/// </summary>
		private void ultraGridCtrl_BeforeCellUpdate(object sender, Infragistics.Win.UltraWinGrid.BeforeCellUpdateEventArgs e)
		{
			string strVal = e.NewValue != null ? e.NewValue.ToString() : "";
			if (e.NewValue != null)
			{
				if (e.NewValue.GetType() == typeof(float) || e.NewValue.GetType() == typeof(double))
				{
					try
					{
						double dFloat = Convert.ToDouble(e.NewValue);
						strVal = dFloat.ToString();
					}
					catch (ArgumentNullException)
					{
					}
					catch (FormatException)
					{
					}
					catch (OverflowException)
					{
					}
				}
			}

            // A false answer cancels the grid's commit, so the cell keeps its old value.
            if (!BeforeCellUpdate(e.Cell, strVal))
            {
                // cancel the update operation
                e.Cancel            = true;
				m_bIsCommitedValue  = true;		// this prevents the undo last last change
            }
        }


		/// <summary>
		/// Returns true, which means accept, for every case it cannot judge: a null cell, updates
		/// disabled through m_bDisableCellUpdate, a missing data row, or no device for the column.
		/// An unchanged text value is also accepted without asking anyone. Only a real change
		/// reaches m_EventSink.OnCellChanged, whose bool result decides acceptance. For example, a
		/// cell showing "5" with new text "5" returns true and the sink is never called.
		/// </summary>
		private bool BeforeCellUpdate(Infragistics.Win.UltraWinGrid.UltraGridCell cell, string strNewValue)
		{
			if (cell == null)
				return true;

			if (m_bDisableCellUpdate)
				return true;

			// get the device from the cell
			WelveZo.ElmetecDataRow dataRow = (WelveZo.ElmetecDataRow)m_DataSource.Rows[cell.Row.ListIndex].Tag;
			if (dataRow == null)
				return true;
			ElterixAPI.IDevice cellDev = dataRow.GetCell(cell.Column.Index);
			if (cellDev == null)
				return true;

			// no need to update if the value has not changed
			if (cell.Value.ToString() == strNewValue)
				return true;

			// set the new value while we're changing it...
			bool bRetVal = m_EventSink.OnCellChanged(cell.Column.Index,
													cell.Row.ListIndex,
													cellDev.Index,
													strNewValue);	// pass in the current selected row only

			return bRetVal;
		}


		// InternalOnGotFocus
		// ==================
		private void ultraGridCtrl_GotFocus(object sender, System.EventArgs e)
		{
			// The control records itself as the grid in focus; LostFocus does not clear this, so
			// it keeps pointing at the last grid that got focus.
			m_bInFocus		= true;
			g_pGridInFocus	= this;

			// No field-enter event is raised while the sink reports that a DDX pass is running, or
			// when there is no sink.
			if (m_EventSink != null && m_EventSink.IsInDDX() == false)
			{
				m_EventSink.EventFieldEnter(true);
			}
		}


		// InternalOnLostFocus
		// ====================
		private void ultraGridCtrl_LostFocus(object sender, System.EventArgs e)
		{
			m_bInFocus = false;

			// Only static grids drop their selection when focus leaves; other grids keep it.
			if(m_bStatic)
				Deactivate();
		}

		// InternalDeactivate
		// ====================
		public void Deactivate()
		{
			// Clears selected cells, then selected rows; the active cell itself is left unchanged.
			Infragistics.Win.UltraWinGrid.SelectedCellsCollection cellSelection = this.ultraGridCtrl.Selected.Cells;
			if (cellSelection != null)
				cellSelection.Clear();
			Infragistics.Win.UltraWinGrid.SelectedRowsCollection rowSelection = this.ultraGridCtrl.Selected.Rows;
			if (rowSelection != null)
				rowSelection.Clear();
		}


		/// <summary>
		/// Rebuilds the list for the active cell just before its drop-down opens. A device with
		/// optional values but no table gets a new one-column table. A device with a
		/// MultiSelectSeparator gets the separate list form instead. Every other device binds its
		/// own OptionalValuesTable and has the drop-down's layout, appearance and column widths
		/// set. For example, values {"A", ELTERIX_FREE_INPUT, null, "B"} produce a list of "A" and
		/// "B".
		/// </summary>
		private void ultraCombo_BeforeDropDown(object sender, System.ComponentModel.CancelEventArgs e)
		{
			Infragistics.Win.UltraWinGrid.UltraCombo	cbo		= null;
			Infragistics.Win.UltraWinGrid.UltraGridCell cell	= this.ultraGridCtrl.ActiveCell;

			if (cell == null)
				return;

			ElterixAPI.IDevice	dev = this.GetDataRow(cell).GetCell(cell.Column.Index);
			if (dev == null)
				return;

			// Devices with optional values but no table get a one-column "DisplayText" list built
			// from OptionalValuesArray, skipping null and ELTERIX_FREE_INPUT entries. Every other
			// device uses its own table, or the multi-select form when a separator is set.
			if(dev.OptionalValuesTable == null && dev.HasOptionalValues() && dev.GetItemType() != ElterixAPI.ItemType.Aspect)
			{
				System.Data.DataTable dataTable = new System.Data.DataTable();
				
				// m_CurrentDataTable tracks the table last bound to a drop-down and is what
				// CurrentDataTable returns.
				m_CurrentDataTable = dataTable;

				dataTable.Columns.Add("DisplayText", typeof(string));
				string[] Array = dev.OptionalValuesArray;
				foreach (string str in Array)
				{
					if (str != ELTERIX_FREE_INPUT)
					{
						if(str != null)
							dataTable.Rows.Add(new object[] { str });
					}
				}
				// AcceptChanges marks the added rows as unchanged, so the table starts with no
				// pending edits.
				dataTable.AcceptChanges();
		
				this.ultraComboList[cell.Column.Index].SetDataBinding(dataTable, null);
				this.ultraComboList[cell.Column.Index].DisplayMember = "DisplayText";

				// Every column except the last sizes the list to the column width. The last column
				// in a non-static grid uses the cell's on-screen rectangle width instead, and in a
				// static grid the width is left as it was.
				if (cell.Column.Index != this.ultraGridCtrl.DisplayLayout.Bands[0].Columns.Count-1)
					this.ultraComboList[cell.Column.Index].Width = cell.Column.Width;
				else
					if (Static == false)
				{
					Infragistics.Win.UIElement elem = cell.GetUIElement();
					this.ultraComboList[cell.Column.Index].Width = elem.Rect.Width;
				}
			}
			else
			{
				// The multi-select path returns before DropDownOpen(true) at the end of this
				// method; CreateMultiSelectDropList calls it itself.
				if (dev.MultiSelectSeparator != null)
				{
					this.CreateMultiSelectDropList(dev, cell);
					return;
				}

				System.Data.DataTable dataTable = dev.OptionalValuesTable;

				m_CurrentDataTable = dataTable;

				// The device's SelectedRowIndex is synced to its current value before the table is
				// bound.
				this.UpdateSelectedIndex(dev);	// keep selection in sync

				this.ultraComboList[cell.Column.Index].SetDataBinding(dataTable, null);

				Infragistics.Win.UIElement elem = cell.GetUIElement();
				if (cell.Column.Index != this.ultraGridCtrl.DisplayLayout.Bands[0].Columns.Count-1)
					this.ultraComboList[cell.Column.Index].Width = cell.Column.Width;
				else
					if (Static == false)
						this.ultraComboList[cell.Column.Index].Width = elem.Rect.Width;

				// The bound drop-down gets a flat, multi-line, non-autofit look, with appearances
				// shared from the control's appearance objects and fixed border colours.
				cbo = this.ultraComboList[cell.Column.Index];
				cbo.UseFlatMode	= Infragistics.Win.DefaultableBoolean.True;
				cbo.DisplayLayout.AutoFitStyle = Infragistics.Win.UltraWinGrid.AutoFitStyle.None;
				cbo.DisplayLayout.Override.RowSizing = Infragistics.Win.UltraWinGrid.RowSizing.AutoFree;
				cbo.DisplayLayout.Override.ColumnAutoSizeMode = Infragistics.Win.UltraWinGrid.ColumnAutoSizeMode.VisibleRows;
				cbo.DisplayLayout.Override.MinRowHeight = 10;	// hint - this works
				cbo.DisplayLayout.Override.CellMultiLine = Infragistics.Win.DefaultableBoolean.True;
				cbo.DisplayLayout.Override.WrapHeaderText = Infragistics.Win.DefaultableBoolean.False;

				cbo.DisplayLayout.Appearance        = this.appearance1;
				cbo.DisplayLayout.Override.CellAppearance = this.appearance5;
				
				// set fixed header appearence
				cbo.DisplayLayout.Override.ResetHeaderAppearance();
				cbo.DisplayLayout.Override.HeaderAppearance = this.appearance3;
				cbo.DisplayLayout.Override.BorderStyleHeader = Infragistics.Win.UIElementBorderStyle.Rounded1Etched;
				cbo.DisplayLayout.Override.CellAppearance.BorderColor = Color.FromArgb(214, 215, 231);
				cbo.DisplayLayout.Override.RowAppearance.BorderColor  = Color.FromArgb(214, 215, 231);

				cbo.DisplayLayout.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
				cbo.DisplayLayout.Appearance.BorderColor = Color.FromArgb(156, 182, 205);
				cbo.DisplayLayout.Override.RowSelectorAppearance = this.appearance4;
				cbo.DisplayLayout.Override.SelectedRowAppearance = this.appearance6;
				cbo.DisplayLayout.Override.SelectedCellAppearance = this.appearance6;

				// Headers stay hidden unless the table's SHOW_HEADER extended property is a string
				// that Convert.ToBoolean reads as true, such as "True".
				bool fShowHeader = false;
				if (dataTable != null)
				{
					object objShowHeader = dataTable.ExtendedProperties["SHOW_HEADER"];
					if (objShowHeader != null)
					{
						fShowHeader = Convert.ToBoolean((System.String)objShowHeader);
					}
				}
				cbo.DisplayLayout.Bands[0].ColHeadersVisible = fShowHeader;

				DataColumn dataCol = null;

				if (dataTable != null)
					dataCol = dataTable.Columns[0];
			
                // The first data column becomes the text shown in the cell.
                if (dataCol != null)
                    ((Infragistics.Win.UltraWinGrid.UltraDropDownBase)ultraComboList[cell.Column.Index]).DisplayMember = dataCol.ColumnName;

				Infragistics.Win.UltraWinGrid.ColumnsCollection columnCollection = cbo.DisplayLayout.Bands[0].Columns;
				System.Data.DataColumnCollection dataColumns = null;
				
				if (dataTable != null)
                    dataColumns = dataTable.Columns;

				// A null table returns here, so the sink is not told that a drop-down opened for
				// it.
				if (columnCollection == null || dataColumns == null)
					return;

				// Grid and data columns are matched by position. A WIDTH extended property sets
				// the width directly; when it is missing or zero, column 0 fills the drop-down's
				// width and every later column gets 60. For example, WIDTH "120" gives 120, and a
				// second column with no WIDTH gives 60.
				int		nColIndex = 0;
				foreach (Infragistics.Win.UltraWinGrid.UltraGridColumn col in columnCollection)
				{
					DataColumn dataColumn = dataColumns[nColIndex];

					// A null data column stops the width loop and also skips DropDownOpen(true).
					if (dataColumn == null)
						return;

					int nColWidth = 0;
					object objWidth = dataColumn.ExtendedProperties["WIDTH"];
					if (objWidth != null)
					{
						nColWidth = Convert.ToInt32((System.String)objWidth, 10);
					}

					if (nColWidth == 0)
					{
						if (nColIndex == 0)
							col.Width = cbo.Width;
						else
							col.Width = 60;
					}
					else
					{
						col.Width = nColWidth;
					}
					nColIndex++;
				}
			}

			// Reports an open drop-down to the sink; ultraCombo_AfterCloseUp and ComboCloseUp
			// report it closed again.
			m_EventSink.DropDownOpen(true);
		}


		/// <summary>
		/// Defaults to row 0, then picks the first row whose first-column text equals the device's
		/// FieldValue. For example, FieldValue "B" with rows "A", "B", "B" gives 1. A null table or
		/// no match leaves 0.
		/// </summary>
		private void UpdateSelectedIndex(ElterixAPI.IDevice cellDev)
		{
			cellDev.SelectedRowIndex = 0; // nothing for default

			System.Data.DataTable dataTable = cellDev.OptionalValuesTable;

			if (dataTable == null)
				return;
					
			for (int i = 0; i < dataTable.Rows.Count; i++)
			{
				string val = dataTable.Rows[i][0].ToString();
				if(cellDev.FieldValue.Equals(val))
				{
					cellDev.SelectedRowIndex = i;
					return;
				}
			}
		}



		/// <summary>
		/// Returns the table bound by the last non-multi-select drop-down; opening the multi-select
		/// form does not change it.
		/// </summary>
		public DataTable CurrentDataTable
		{
			get
			{
				return m_CurrentDataTable;
			}
		}



		/// <summary>
		/// Builds the multi-select list form for the cell's device, places it directly under the
		/// cell and shows it. Returns false for a null source or cell, or when the cell has no UI
		/// element, and true once the form is shown.
		/// </summary>
		private bool CreateMultiSelectDropList(ElterixAPI.IDevice source, Infragistics.Win.UltraWinGrid.UltraGridCell cell)
		{
			if(source == null || cell == null)
				return false;

			string delim = source.MultiSelectSeparator;
			// in presence of multiple multiselect fields,
			// dropList must be owned by hwndParent so that multiple
			// dropLists do not results in cross-talk (one field's selection
			// affecting another)
			WindowWrapper owner = new WindowWrapper(m_hWndParent);
			// gridForm holds the open list. Other handlers test it to know a list is open, and
			// ComboCloseUp closes it and sets it back to null.
			gridForm = new ElmeTecDropDownList();

			gridForm.Source = source;
			gridForm.Delimiter = delim;
			gridForm.ValueColumn = source.ValueColumnIndex;
			gridForm.Initialize();

			// Focus leaving the list's grid closes the list and commits the selection through
			// ComboCloseUp; mouse movement over it drives the one-time synthetic click.
			gridForm.Grid.LostFocus += new System.EventHandler(gridForm_LostFocus);
			gridForm.Grid.MouseMove += new System.Windows.Forms.MouseEventHandler(Grid_MouseMove);

			Infragistics.Win.UIElement elem = cell.GetUIElement();
			if (elem == null)
				return false;
			System.Drawing.Rectangle grd = this.ultraGridCtrl.RectangleToScreen(elem.Rect);
			// The form's top-left corner goes to the cell's bottom-left corner in screen
			// coordinates; for example, a cell at left 300 and bottom 420 puts the form at (300,
			// 420).
			System.Drawing.Rectangle rect = new System.Drawing.Rectangle(new Point(grd.Left, grd.Bottom), gridForm.Size);
			gridForm.Location = rect.Location;
			// The form starts with the cell's current text so existing selections can be shown in
			// it.
			gridForm.SetValue(cell.Value.ToString());
			m_EventSink.DropDownOpen(true);
			dropDownColumnIndex = cell.Column.Index;

			gridForm.TopMost = true;
			// Shown without blocking, topmost and owned by the wrapped parent window handle.
			gridForm.Show(owner);
			return true;
        }



		/// <summary>
		/// Timer callback whose Tag carries the control. It stops and drops the control's drop-down
		/// timer, then clicks 20 pixels inside the list form's top-left corner. For example, a form
		/// at (300, 420) gets a click at (320, 440).
		/// </summary>
		private static void DropDownTimerImpl(System.Object state ,System.EventArgs eventArgs)
		{
			System.Windows.Forms.Timer caller = (System.Windows.Forms.Timer)state;
			AlveRelControl source = (AlveRelControl)caller.Tag;

            if (source == null || source.ultraGridCtrl == null)
                return;

            if (source.g_DropDownTimer != null)
            {
                source.g_DropDownTimer.Stop();
                source.g_DropDownTimer = null;
            }
			
            if(source.gridForm == null)
                return;
				
			// Perform the call to display the drop list
			AlveRelControl.PerformSingleLeftMouseClick(new Point(source.gridForm.Location.X + 20, source.gridForm.Location.Y + 20));
		}
		
		// perform a left mouse click (button down and up) at the given location
		public static void PerformSingleLeftMouseClick(Point cursorLocation)
		{
			// Convert.ToUInt32 throws OverflowException for a negative coordinate, so only points
			// with non-negative X and Y can be clicked.
			uint xpos	= System.Convert.ToUInt32(cursorLocation.X);
			uint ypos	= System.Convert.ToUInt32(cursorLocation.Y);

			// The cursor is moved first so the down and up events land at that spot.
			System.Windows.Forms.Cursor.Position = cursorLocation;

			mouse_event((uint)MouseEventFlag.LeftDown, xpos, ypos, 0, IntPtr.Zero);
			mouse_event((uint)MouseEventFlag.LeftUp, xpos, ypos, 0, IntPtr.Zero);
		}
		
		
		// Show the DropDown for one selection in case the the Delimiter was not defined in the Template.
		// Mouse movement makes DropDown
		private void Grid_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			// The first mouse move inside the form's client area sends one click at the pointer
			// position. PseudoClicked then stops later moves from repeating it.
			if (this.gridForm == null)
				return;

			Rectangle rect  = this.gridForm.ClientRectangle;
			Point	  point = new Point(e.X, e.Y);

			if(this.gridForm.PseudoClicked == false && rect.Contains(point))
			{
				PerformSingleLeftMouseClick(((System.Windows.Forms.Control)sender).PointToScreen(point));
				this.gridForm.PseudoClicked	= true;
			}
		}


		private void gridForm_LostFocus(object sender, System.EventArgs e)
		{
			ComboCloseUp();
		}


		/// <summary>
		/// Collects the form's selected values, joined by its Delimiter; for example, "A" and "C"
		/// with ";" give "A;C", and no selection gives the empty string. It then closes the form,
		/// deactivates the active cell and, when the text differs from the device's GetValue,
		/// writes it to the cell only after BeforeCellUpdate accepts it. Any exception after the
		/// form is closed is swallowed.
		/// </summary>
		public void ComboCloseUp()
		{
			if (this.gridForm == null)
				return;

			// The sink is told the drop-down closed both here and again inside the try block.
			m_EventSink.DropDownOpen(false);

			System.Collections.ArrayList	arrayList	= this.gridForm.SelectedValues;
			string							newValue	= null;
			
			for (int i = 0; i < arrayList.Count; i++ )
			{
				object elem = arrayList[i];
				newValue += elem.ToString();

				if (i < arrayList.Count - 1)
					newValue += this.gridForm.Delimiter;
			}

			// gridForm is cleared before the grid is touched, so the paint and combo close-up
			// handlers treat the list as gone.
			this.gridForm.Close();
			this.gridForm = null;
			
			// The active cell is read before DeactivateCell so the edited cell is still known
			// afterwards.
			Infragistics.Win.UltraWinGrid.UltraGridCell cell = this.ultraGridCtrl.ActiveCell;
			try
			{
				this.ultraGridCtrl.PerformAction(Infragistics.Win.UltraWinGrid.UltraGridAction.DeactivateCell);
				m_EventSink.DropDownOpen(false);
				
				if (cell != null)
				{
					if (newValue == null )
						newValue = "";
					
					WelveZo.ElmetecDataRow dataRow = (WelveZo.ElmetecDataRow)m_DataSource.Rows[cell.Row.ListIndex].Tag;
					if (dataRow == null)
						return;
					ElterixAPI.IDevice cellDev = dataRow.GetCell(cell.Column.Index);
					if (cellDev == null)
						return;
					// The cell's drop-down is reset to the "DisplayText" member with headers
					// hidden.
					this.ultraComboList[cell.Column.Index].DisplayMember = "DisplayText";
					this.ultraComboList[cell.Column.Index].DisplayLayout.Bands[0].ColHeadersVisible = false;
				
					// compare old value with new value to see warnings
					string oldValue = cellDev.GetValue();
					if (newValue != oldValue)
					{
						if(BeforeCellUpdate(cell, newValue))
						{
							cell.Value				= newValue;
							cell.Activated			= true;
							cell.Selected			= true;
						}
					}
				}
			}
			catch (System.Exception)
			{
			}

		}




		// because mouse ops are strictly Win32, we need to accept HWND from
		// client (C++) code
		public IntPtr HWndParent
		{
			// The handle is used as the owner window of the multi-select list form.
			get {return m_hWndParent;}
			set {m_hWndParent = value;}
		}



		// InternalMouseButtonUp
		// =====================
		private void ultraGridCtrl_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			// Clearing the drag box means no drag can start from later moves until it is set
			// again.
			m_DragBoxFromMouseDown = Rectangle.Empty;
			// set block mouse down for drag-drop case too (restore Ultra default
			// behavior of row and/or cell selection when mouse is down)
			this.ultraGridCtrl.BlockMouseDown = false;
		}


		// InternalMouseMove
		// =================
		private void ultraGridCtrl_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			// Does nothing while area selection is on. With the left button down over a row
			// selector, row, scroll thumb, header or text element (exact types only), area
			// selection is allowed and the method returns. Otherwise a drag starts through the
			// sink when an item is selected, the drag box is set and the pointer has left it over
			// some element. Every path that reaches the end blocks area selection again.
			if (AreaSelection)
                return;

            Infragistics.Win.UltraWinGrid.UltraGrid ultraGrid = (Infragistics.Win.UltraWinGrid.UltraGrid)sender;

            if ((e.Button & MouseButtons.Left) == MouseButtons.Left)
			{
				Infragistics.Win.UIElement element = ((Infragistics.Win.UIElement)(ultraGrid.DisplayLayout.UIElement)).ElementFromPoint(e.Location);
				if(element != null)
					if(element.GetType() == typeof(Infragistics.Win.UltraWinGrid.RowSelectorUIElement)
						|| element.GetType() == typeof(Infragistics.Win.UltraWinGrid.RowUIElement)
						|| element.GetType() == typeof(Infragistics.Win.UltraWinScrollBar.ScrollThumbUIElement)
						|| element.GetType() == typeof(Infragistics.Win.UltraWinGrid.HeaderUIElement)
						|| element.GetType() == typeof(Infragistics.Win.TextUIElement))
				{
					ultraGrid.BlockAreaSelection = false;
					return;
				}

				if(SelectedItem != null && m_DragBoxFromMouseDown != Rectangle.Empty && !(m_DragBoxFromMouseDown.Contains(e.X, e.Y)) && element != null)
				{
					int id = ultraGridCtrl.Handle.ToInt32();
					m_EventSink.DoDragAndDrop(e.X,e.Y,id);
				}
			}
			ultraGrid.BlockAreaSelection = true;
        }


		private void ultraGridCtrl_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
		{
			// The show event fires on every paint. Static grids then report the screen position of
			// the point from GetRightCornerCorrdinates and GetBottomCornerCorrdinates once per
			// time m_bIsDrawn is set.
			FireOnShowEvent();

			if (m_bStatic)
			{
				int nLeft		= GetRightCornerCorrdinates();
				int nTop		= GetBottomCornerCorrdinates();
				Point point		= new Point(nLeft, nTop);
				Point screenPoint = this.ultraGridCtrl.PointToScreen(point);
				if (m_bIsDrawn)
				{
					m_EventSink.SetFieldPositionAfterPaint(screenPoint.X, screenPoint.Y);
					m_bIsDrawn = false;
				}
			}

			// don't loose the dropList!
			if(gridForm != null)
				gridForm.Refresh();

		    // The sort flag lasts only until the next paint.
		    m_bIsSort		= false;
		}


		private void ultraGridCtrl_AfterCellActivate(object sender, System.EventArgs e)
		{
		}


		private void ultraGridCtrl_AfterRowActivate(object sender, System.EventArgs e)
		{
			// Dynamic column headers follow the newly active row before the sink is told anything.
			UpdateDynamicColumns(false);

			Infragistics.Win.UltraWinGrid.UltraGridRow gridRow = ultraGridCtrl.ActiveRow;
			if (gridRow == null)
				return;
			ElterixAPI.IDevice record = m_DataSource.GetRowObjectSource(gridRow.ListIndex);
			if (record == null)
				return;

			// in non-simple, non-static mode, notify STL of visible set changed
			if(!SimpleGrid && !Static)
				m_EventSink.ActiveRowChanged(record.cliParent);
		}


		private void ultraGridCtrl_AfterEnterEditMode(object sender, System.EventArgs e)
		{
			m_bInEditMode = true;
		}


		private void ultraGridCtrl_BeforeEnterEditMode(object sender, System.ComponentModel.CancelEventArgs e)
		{
            // A ReadOnly control cancels every attempt to enter edit mode.
            e.Cancel = ReadOnly;
		}


		private void ultraGridCtrl_AfterExitEditMode(object sender, System.EventArgs e)
		{
			m_bInEditMode = false;
		}


		/// <summary>
		/// Selection changes made with Ctrl held, or while m_bFreezeSelection is set, are
		/// cancelled. The freeze flag is one-shot and is cleared by the first change it cancels.
		/// </summary>
		private void ultraGridCtrl_BeforeSelectChange(object sender, Infragistics.Win.UltraWinGrid.BeforeSelectChangeEventArgs e)
		{
			// cancel multiselect
			if((System.Windows.Forms.Control.ModifierKeys & Keys.Control) == Keys.Control || m_bFreezeSelection)
			{
				// cancel selecting multiple rows by using the Control key
				e.Cancel			= true;
				m_bFreezeSelection	= false;
			}
			else
			{
				// Opened here and closed in ultraGridCtrl_AfterSelectChange, so the sink sees the
				// selection change as an open drop-down.
				m_EventSink.DropDownOpen(true);
			}
		}


		private void ultraGridCtrl_AfterSelectChange(object sender, Infragistics.Win.UltraWinGrid.AfterSelectChangeEventArgs e)
		{
			// Outside area selection, and unless the modifiers are exactly Shift, the first
			// selected cell becomes the active cell.
			if (AreaSelection == false && this.ultraGridCtrl.Selected != null && System.Windows.Forms.Control.ModifierKeys != Keys.Shift)
			{
				Infragistics.Win.UltraWinGrid.SelectedCellsCollection cellSelection = this.ultraGridCtrl.Selected.Cells;
				if(cellSelection != null && cellSelection.Count > 0)
				{
					Infragistics.Win.UltraWinGrid.UltraGridCell cell = cellSelection[0] as Infragistics.Win.UltraWinGrid.UltraGridCell;
					if(cell != null)
						cell.Activate();
				}
			}
			m_EventSink.DropDownOpen(false);
		}



		/// <summary>
		/// Runs only when the active row changed, unless force is true. m_ActiveRow is updated even
		/// to null. Each dynamic column gets its header text from the active row's device for that
		/// column. In EnhancedMode a null caption hides the column, and any other caption restores
		/// the data column's Hidden state.
		/// </summary>
		public void UpdateDynamicColumns(bool force)
		{
            Infragistics.Win.UltraWinGrid.UltraGridRow gridRow = ultraGridCtrl.ActiveRow;

		    if (force == false && m_ActiveRow == gridRow)
                return;

			m_ActiveRow = gridRow;

			if (gridRow == null)
				return;
			
			Infragistics.Win.UltraWinGrid.ColumnsCollection columns	= ultraGridCtrl.DisplayLayout.Bands[0].Columns;
			for(int i = 0; i < columns.Count; i++)
			{
				Infragistics.Win.UltraWinGrid.UltraGridColumn col = columns[i];
				WelveZo.ElmetecDataColumn dataColumn = m_DataSource.GetDataColumn(col.Index);

				if(dataColumn.IsDynamicColumn())
				{
					WelveZo.ElmetecDataRow dataRow = GetDataRow(m_ActiveRow.Cells[i]);

					if (dataRow == null)
						continue;

					ElterixAPI.IDevice cellDev = dataRow.GetCell(i);
					if (cellDev == null)
                        continue;

					string strCapt = dataColumn.GetDynamicColumnText(cellDev);
                    col.Header.Caption = strCapt;

					// the column visibility state
					if(EnhancedMode)
					{
                        if (strCapt != null)
						    col.Hidden = dataColumn.Hidden;
						else
							col.Hidden = true;
					}
				}
			}
		}


		public void UpdateActiveCellType()
		{
			// Re-applies the editor style for the active cell's column from its device, then sets
			// the minimum and default row height to 20 and repaints the cell.
			Infragistics.Win.UltraWinGrid.UltraGridCell	cell	= ActiveCell;

			if (cell == null)
				return;

			ElterixAPI.IDevice	dev = GetDataRow(cell).GetCell(cell.Column.Index);

			UpdateCellType(dev, cell.Column);
			ultraGridCtrl.DisplayLayout.Override.MinRowHeight = 20;
			ultraGridCtrl.DisplayLayout.Override.DefaultRowHeight = 20;
		    cell.Refresh();
		}


		private void ultraGridCtrl_AfterCellListCloseUp(object sender, Infragistics.Win.UltraWinGrid.CellEventArgs e)
		{
			RepaintGrid();
		}


		/// <summary>
		/// Invalidates and then immediately repaints both the control and the grid, instead of
		/// waiting for the next paint cycle.
		/// </summary>
		private void RepaintGrid()
		{
			this.Invalidate();
			this.Update();
			this.ultraGridCtrl.Invalidate();
			this.ultraGridCtrl.Update();
		}


		private void ultraCombo_AfterCloseUp(object sender, System.EventArgs e)
		{
			// Ignored while the multi-select form is open, because ComboCloseUp handles that close
			// instead.
			if(gridForm != null)
				return;

			try
			{
				ultraGridCtrl.PerformAction(Infragistics.Win.UltraWinGrid.UltraGridAction.DeactivateCell);
			}
			catch (System.Exception)
			{
			}

			m_EventSink.DropDownOpen(false);

            Infragistics.Win.UltraWinGrid.UltraGridCell cell = this.ultraGridCtrl.ActiveCell;

			if(cell == null)
				return;
		    
			// The active cell is activated and selected again after the deactivation above.
			cell.Activated			= true;
			cell.Selected			= true;
            
            WelveZo.ElmetecDataRow dataRow = (WelveZo.ElmetecDataRow)m_DataSource.Rows[cell.Row.ListIndex].Tag;
			if (dataRow == null)
				return;
			ElterixAPI.IDevice cellDev = dataRow.GetCell(cell.Column.Index);
			if (cellDev == null)
				return;
                
		    // Field-exit processing runs directly from this handler only for devices with
		    // SupportDuplicateValues.
		    if (cellDev.SupportDuplicateValues)
			    AfterCellUpdate(cell);
		}


		private void ultraGridCtrl_InitializeRow(object sender, Infragistics.Win.UltraWinGrid.InitializeRowEventArgs e)
		{
		    InitializeNewRow(e.Row);
		}


		private void InitializeNewRow(Infragistics.Win.UltraWinGrid.UltraGridRow row)
		{
			if (row == null)
				return;

			// A row whose data entry has no Tag yet is queued in m_UninitializedRows. If needed it
			// is moved to m_nCurrentRowIndex (when that is not -1) and remembered as
			// m_InsertedRow. Rows that have a data entry take its Hidden state, and virtual rows
			// are always hidden.
			WelveZo.ElmetecDataRow dataRow = (WelveZo.ElmetecDataRow)m_DataSource.Rows[row.ListIndex].Tag;

			// if it's not there, an Initialize has to happen after it is added to the recordset
			if (dataRow == null)
			{
				if (m_UninitializedRows == null)
					m_UninitializedRows = new System.Collections.ArrayList();

				m_UninitializedRows.Add(row);

				// New row added by API in non active row
				if(m_nCurrentRowIndex != -1 && row.Index != m_nCurrentRowIndex)
					this.ultraGridCtrl.Rows.Move(row, m_nCurrentRowIndex);

				m_InsertedRow = row;
			}
			// This procedure is caled for every rows during
			// UltraGid.DataBind();
			else
			{
				row.Hidden = dataRow.Hidden;

				// Force Virtual Hidden have top priority
				if(dataRow.Virtual)
					row.Hidden = true;

				HandleNewRow(dataRow, row);
			}
		}


		/// <summary>
		/// Stores the source device's Index in row.Tag and maps the device to the row. A device
		/// that is already mapped keeps its first row.
		/// </summary>
		private void HandleNewRow(WelveZo.ElmetecDataRow dataRow, Infragistics.Win.UltraWinGrid.UltraGridRow row)
		{
			if (row == null)
				return;
			
			if (dataRow == null)
				return;

			// get the device from the cell (that have to be one and only one)
			ElterixAPI.IDevice recordSet = dataRow.GetSource();
			if (recordSet != null)
			{
				int recordSetID = recordSet.Index;

				// support row binding of row to record later
				row.Tag = recordSetID;

				if (!m_DeviceToRowMap.ContainsKey(recordSet))
					m_DeviceToRowMap.Add(recordSet, row);
			}
		}


		public WelveZo.ElmetecDataRow GetDataRow(Infragistics.Win.UltraWinGrid.UltraGridCell cell)
		{
			// The cell must not be null; the data row is looked up by the cell row's list index.
			return m_DataSource.GetDataRow(cell.Row.ListIndex);
		}

		
		// returns row associated with a device, or null if no mapping is found...
		public Infragistics.Win.UltraWinGrid.UltraGridRow GetGridRow(ElterixAPI.IDevice device)
		{
			// Returns null for a null device or one that HandleNewRow never mapped.
			if (device == null)
				return null;

			Infragistics.Win.UltraWinGrid.UltraGridRow gridRow;
			if(m_DeviceToRowMap.TryGetValue(device, out gridRow))
				return gridRow;

			return null;
		}



		/// <summary>
		/// Aspect items are left unchanged. A device with optional values or a table gets the
		/// column's drop-down editor, which is a DropDown when free input is allowed and a
		/// DropDownList otherwise, unless only free input is allowed, in which case a plain Edit
		/// style is used. Devices without options get plain Edit, except date fields, which keep
		/// their current style.
		/// </summary>
		public void UpdateCellType(ElterixAPI.IDevice cell, Infragistics.Win.UltraWinGrid.UltraGridColumn column)
		{
			if(cell == null || column == null)
				return;

			// early out for aspect
			if (cell.GetItemType() == ElterixAPI.ItemType.Aspect)
				return;

			if (cell.HasOptionalValues() || cell.OptionalValuesTable != null)
			{
				if(!cell.IsOnlyFreeInput())
				{
					// ultraCombo can not support only free input case
					column.EditorControl = ultraComboList[column.Index];

					if(cell.HasFreeInput())
						column.Style = Infragistics.Win.UltraWinGrid.ColumnStyle.DropDown;
					else
						column.Style = Infragistics.Win.UltraWinGrid.ColumnStyle.DropDownList;

					if(ultraComboList[column.Index] != null)
						this.ultraComboList[column.Index].Width = column.Width;
				}
				else
				{
					column.EditorControl = null;
					column.Style = Infragistics.Win.UltraWinGrid.ColumnStyle.Edit;
				}
			}
			else
			{
				// Cell that can't do automatically NET_DATETIME
				if(cell.IsDateField())
					return;

				column.EditorControl = null;
				column.Style = Infragistics.Win.UltraWinGrid.ColumnStyle.Edit;
			}
		}



		// InternalDDX
		// ===========
		// in BuildComplexGrid, SETs and GETs are ignored for dialog m_pDataSource
		// in BuildSimpleGrid, set up mapping between device and ultraGridCell (for reverse mapping during SET)
		// Must expose a DataTable containing map of ElterixAPI.IDevice
		public void DDX(bool bSaveAndValidate, bool bReinitializeAllRows, bool IsForceGUIRefrseh)
		{
			// The current cell is always deactivated first, even on a save-and-validate pass,
			// which then returns at once.
			this.ultraGridCtrl.PerformAction(Infragistics.Win.UltraWinGrid.UltraGridAction.DeactivateCell);

			if (bSaveAndValidate)
				return;
            
		    if (bReinitializeAllRows)
		    {
			    FireOnShowRules();
			    InvalidateAllRows();
		    }

			// update header text if show all columns
			foreach (Infragistics.Win.UltraWinGrid.UltraGridColumn col in this.ultraGridCtrl.DisplayLayout.Bands[0].Columns)
			{
				WelveZo.ElmetecDataColumn dataCol = m_DataSource.GetDataColumn(col.Index);
				// Column visibility is reset from the data columns on every load pass.
				col.Hidden = dataCol.Hidden;
			}
			
			NnetGEventSink.NnetEventSink.RefreshHint refHint = m_EventSink.GetRefreshHintType();

			// A refresh hint of ALL outside field-exit processing invalidates every row and
			// rebuilds the grid after UpdateInvalidRows. With IsForceGUIRefrseh also true,
			// UpdateGrid runs twice.
			if (refHint == NnetGEventSink.NnetEventSink.RefreshHint.ALL && !m_bOnFieldExit)
				InvalidateAllRows();

			if (IsForceGUIRefrseh)
			    UpdateGrid();
		    
            UpdateInvalidRows();
            
			if (refHint == NnetGEventSink.NnetEventSink.RefreshHint.ALL && !m_bOnFieldExit)
				UpdateGrid();
		}



	} // class AlveRelControl
} // namespace AlveRel
