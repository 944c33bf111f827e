/*
 * Shows a table of found parts in an Infragistics grid and lets the user pick, per row, a
 * replacement device from that row's auto-replace options text. LoadGrid binds the caller's table
 * and a one-column options table in one shared DataSet. The sixth column of the caller's table
 * becomes a dropdown whose list is rebuilt from the active row's options each time it opens. Row
 * initialisation, combo value changes and leaving edit mode all check the chosen device against
 * the part number and the device library, then enable or disable the row's Selected checkbox and
 * Configuration button to match. Changes raise SelectedChanged with whether any row is checked.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Infragistics.Win.UltraWinGrid;
using System.Data;

using ZenviNo;
using NNetApplyServices;
using DxAPI;
using System.ComponentModel;
using ColumnStyle = Infragistics.Win.UltraWinGrid.ColumnStyle;

namespace SoldaLin.Find
{
	public partial class AutoReplaceGridCtrl : UserControl
	{

		/// <summary>
		/// Holds both MainTbl and _AutoreplaceTbl so the grid and the combo bind to one source; it
		/// is rebuilt on every load.
		/// </summary>
		private DataSet _DS;
		/// <summary>
		/// Rows are the options of whichever row last opened the dropdown; its single column is
		/// named after MainTbl's sixth column so the combo can display it.
		/// </summary>
		private DataTable _AutoreplaceTbl;
		/// <summary>
		/// Created in ultraGrid_InitializeLayout and installed as the sixth column's value list.
		/// </summary>
		private UltraCombo _AutoreplaceCombo;
		/// <summary>
		/// Tokens that split an options string into device names. The " or " token is matched
		/// with its spaces, so "A or B" splits to { "A", "B" } while a name such as "Router"
		/// stays whole.
		/// </summary>
		private string[] separator = { " or ", ",", " ", "&", " ,", "Select" };



		public AutoReplaceGridCtrl()
		{
			InitializeComponent();
		}

		/// <summary>
		/// Always returns true. Expand is stored before binding because InitializeLayout, raised by
		/// the binding, reads it to show or hide the Name column.
		/// </summary>
		public bool LoadGrid(bool expand, DataTable table)
		{
			Expand = expand;
			InitGridDS(table);
			return true;
		}

		/// <summary>
		/// The old tables are first detached from the previous DataSet, because a DataTable that
		/// still belongs to one DataSet cannot be added to another. On the first load both are null
		/// and nothing is removed.
		/// </summary>
		private void InitGridDS(DataTable table)
		{
			if (MainTbl != null)
				_DS.Tables.Remove(MainTbl);
			if (_AutoreplaceTbl != null)
				_DS.Tables.Remove(_AutoreplaceTbl);
			_DS = null;
			_DS = new DataSet();
			// Must be assigned before InitAutoreplaceTbl, which reads the caption of this table's
			// sixth column.
			MainTbl = table;
			if (MainTbl.Columns[Resource.IDS_CONFIGURATION] == null)
			{
				DataColumn col = CreateColumn(Resource.IDS_CONFIGURATION, Resource.IDS_CONFIGURATION, typeof(object), false);
				MainTbl.Columns.Add(col);
			}
			if (MainTbl.Columns[Resource.IDS_AUTOREPLACE_CONFIGURED_DEVICE] == null)
			{
				DataColumn col = CreateColumn(Resource.IDS_AUTOREPLACE_CONFIGURED_DEVICE, Resource.IDS_AUTOREPLACE_CONFIGURED_DEVICE, typeof(object), false);
				MainTbl.Columns.Add(col);
				// The new column starts empty in every row, which ultraGrid_ClickCellButton treats
				// as nothing configured yet whether it reads back as null or DBNull.
				foreach (var row in MainTbl.Rows)
					((DataRow)row)[Resource.IDS_AUTOREPLACE_CONFIGURED_DEVICE] = null;
			}
			_DS.Tables.Add(MainTbl);
			InitAutoreplaceTbl();
			_DS.Tables.Add(_AutoreplaceTbl);
			// Binding raises InitializeLayout and InitializeRow, which rely on every column added
			// above.
			ultraGrid.DataSource = _DS;
		}

		private void InitAutoreplaceTbl()
		{
			_AutoreplaceTbl = null;
			_AutoreplaceTbl = new DataTable("AutoreplaceTbl");
			// The column name is the caption of MainTbl's sixth column, the key used by the grid,
			// by the combo's DisplayMember and by the lookup in _AutoreplaceCombo_ValueChanged.
			DataColumn col = CreateColumn(MainTbl.Columns[5].Caption, "Auto-Replace Options", typeof(object), true);
			col.DefaultValue = Resource.IDS_CONFIGURATION;
			_AutoreplaceTbl.Columns.Add(col);
		}

		private DataColumn CreateColumn(string ColName, string ColCaption, Type type, bool bReadOnly)
		{
			return new DataColumn
			{
				DataType = type,
				Caption = ColCaption,
				ColumnName = ColName,
				ReadOnly = bReadOnly,
				Unique = false,
				AutoIncrement = false
			};
		}

		/// <summary>
		/// Decides whether the Name column is shown.
		/// </summary>
		public bool Expand { get; private set; }
		/// <summary>
		/// Caller's table; its sixth column, found by index and keyed by caption, holds the chosen
		/// replacement.
		/// </summary>
		public DataTable MainTbl { get; private set; }

		/// <summary>
		/// Beyond styling, hides the bookkeeping columns, then creates a new combo on each call,
		/// binds it to the AutoreplaceTbl member of _DS and makes it the sixth column's value list.
		/// </summary>
		private void ultraGrid_InitializeLayout(object sender, InitializeLayoutEventArgs e)
		{
			GridUniqueAppearance.SetGridCellAppearance(ultraGrid);
			GridUniqueAppearance.SetSelectedGridRowAppearance(ultraGrid);
			GridUniqueAppearance.SetGridHeaderAppearance(ultraGrid);
			GridUniqueAppearance.SetGridRowSelectorAppearance(ultraGrid);
			ultraGrid.DisplayLayout.AutoFitStyle = AutoFitStyle.ResizeAllColumns;
			e.Layout.Bands[0].Columns[Resource.IDS_SELECTED].Style = ColumnStyle.CheckBox;
			e.Layout.Bands[0].Columns[Resource.IDS_PART_NUMBER].Style = ColumnStyle.Edit;
			e.Layout.Bands[0].Columns[Resource.IDS_COLL_NAME].Style = ColumnStyle.Edit;
			e.Layout.Bands[0].Columns[Resource.IDS_QUANTITY].Style = ColumnStyle.Edit;
			e.Layout.Bands[0].Columns[MainTbl.Columns[5].Caption].Style = ColumnStyle.DropDown;
			e.Layout.Bands[0].Columns[Resource.IDS_CONFIGURATION].Style = ColumnStyle.Button;

			e.Layout.Bands[0].Columns[Resource.IDS_SELECTED].Header.ToolTipText = "Select";
			e.Layout.Bands[0].Columns[Resource.IDS_PART_NUMBER].Header.ToolTipText = "Part Number";
			e.Layout.Bands[0].Columns[Resource.IDS_COLL_NAME].Header.ToolTipText = "Name";
			e.Layout.Bands[0].Columns[Resource.IDS_QUANTITY].Header.ToolTipText = "Quantity";
			e.Layout.Bands[0].Columns[MainTbl.Columns[5].Caption].Header.ToolTipText = "Autoreplace options";
			e.Layout.Bands[0].Columns[MainTbl.Columns[5].Caption].Header.Caption = Resource.IDS_AUTO_REPLACE_COLUMN_NAME;
			e.Layout.Bands[0].Columns[Resource.IDS_CONFIGURATION].Header.ToolTipText = Resource.IDS_CONFIGURATION;
			e.Layout.Bands[0].Columns[Resource.IDS_AUTOREPLACE_CONFIGURED_DEVICE].Hidden = true;
			e.Layout.Bands[0].Columns[Resource.IDS_WRAPPER].Hidden = true;
			e.Layout.Bands[0].Columns[Resource.IDS_AUTOREPLACE_OPTIONS].Hidden = true;
			if (!Expand)
				e.Layout.Bands[0].Columns[Resource.IDS_COLL_NAME].Hidden = true;
			else e.Layout.Bands[0].Columns[Resource.IDS_COLL_NAME].Hidden = false;

			_AutoreplaceCombo = new UltraCombo();
			_AutoreplaceCombo.BeforeDropDown += new System.ComponentModel.CancelEventHandler(_AutoreplaceCombo_BeforeDropDown);
			_AutoreplaceCombo.ValueChanged += new EventHandler(_AutoreplaceCombo_ValueChanged);
			_AutoreplaceCombo.DropDownStyle = UltraComboStyle.DropDownList;
			_AutoreplaceCombo.DisplayLayout.ScrollBounds = ScrollBounds.ScrollToLastItem;
			_AutoreplaceCombo.DisplayLayout.Override.CellClickAction = CellClickAction.CellSelect;
			this.Controls.Add(_AutoreplaceCombo);
			_AutoreplaceCombo.SetDataBinding(_DS, "AutoreplaceTbl");
			_AutoreplaceCombo.ValueMember = "";
			_AutoreplaceCombo.DisplayMember = MainTbl.Columns[5].Caption;
			_AutoreplaceCombo.DisplayLayout.Bands[0].ColHeadersVisible = false;
			_AutoreplaceCombo.DisplayLayout.Bands[0].Override.AllowAddNew = AllowAddNew.Yes;
			_AutoreplaceCombo.AutoSize = true;
			e.Layout.Bands[0].Columns[MainTbl.Columns[5].Caption].ValueList = _AutoreplaceCombo;
		}

		/// <summary>
		/// Skips rows that lack the replacement cell before any cell is touched.
		/// </summary>
		private void ultraGrid_InitializeRow(object sender, InitializeRowEventArgs e)
		{
			if (e.Row == null || e.Row.Cells == null || e.Row.Cells[MainTbl.Columns[5].Caption] == null)
				return;
			internal_InitializeRow(e.Row);
		}

		/// <summary>
		/// Recomputes a row's state. When the replacement cell still shows the raw options text, or
		/// back2Def asks for a reset, the options decide it; otherwise an empty cell is filled from
		/// the options and left disabled, and any other value checks the row unless it is "Select".
		/// </summary>
		private void internal_InitializeRow(UltraGridRow row,bool back2Def=false)
		{
			if (row == null)
				return;

			row.Cells[Resource.IDS_PART_NUMBER].Activation = Activation.NoEdit;
			row.Cells[Resource.IDS_QUANTITY].Activation = Activation.NoEdit;
			// Caption of the Configuration button.
			row.Cells[Resource.IDS_CONFIGURATION].Value = "Configuration";
			string cell = row.Cells[MainTbl.Columns[5].Caption].Text;
			string rowRplText = row.Cells[Resource.IDS_AUTOREPLACE_OPTIONS].Text;
			if (cell == rowRplText || back2Def ==true)
			{
				if (row.Cells[Resource.IDS_AUTOREPLACE_OPTIONS] != null && row.Cells[Resource.IDS_AUTOREPLACE_OPTIONS].Value != null && !string.IsNullOrEmpty(rowRplText))
				{
					string[] parts;
					parts = rowRplText.Split(separator, StringSplitOptions.RemoveEmptyEntries);
					// Example: "X,Y" splits to {"X","Y"}, so the cell becomes "Select" and the row
					// is disabled; "X" alone is enabled only if the library has it. Zero parts
					// occur when the text holds only separators.
					if (parts.Length > 1 || parts.Length == 1 && !DxAPI.Application.IsDeviceExistInLibrary(parts[0]))
					{
						row.Cells[MainTbl.Columns[5].Caption].Value = "Select";
						row.Cells[Resource.IDS_SELECTED].Activation = Activation.Disabled;
						row.Cells[Resource.IDS_CONFIGURATION].Activation = Activation.Disabled;
					}
					else if (parts.Length == 1)
					{
						row.Cells[Resource.IDS_SELECTED].Activation = Activation.AllowEdit;
						row.Cells[Resource.IDS_CONFIGURATION].Activation = Activation.AllowEdit;
					}
					else
					{
						row.Cells[Resource.IDS_SELECTED].Activation = Activation.Disabled;
						row.Cells[Resource.IDS_CONFIGURATION].Activation = Activation.Disabled;
					}
				}
				else
				{
					row.Cells[Resource.IDS_SELECTED].Value = false;
					row.Cells[Resource.IDS_SELECTED].Activation = Activation.Disabled;
					row.Cells[Resource.IDS_CONFIGURATION].Activation = Activation.Disabled;
				}
			}
			else
			{
				// A single option is copied into the cell, but the row stays unchecked and
				// disabled until the user confirms a choice.
				if (string.IsNullOrEmpty(cell))
				{
					if (!string.IsNullOrEmpty(rowRplText))
					{
						string[] parts;
						parts = rowRplText.Split(separator, StringSplitOptions.RemoveEmptyEntries);
						if (parts.Length > 1)
							row.Cells[MainTbl.Columns[5].Caption].Value = "Select";
						else if (parts.Length == 1)
							row.Cells[MainTbl.Columns[5].Caption].Value = parts[0];
					}
					row.Cells[Resource.IDS_SELECTED].Value = false;
					row.Cells[Resource.IDS_SELECTED].Activation = Activation.Disabled;
					row.Cells[Resource.IDS_CONFIGURATION].Activation = Activation.Disabled;
					return;
				}
				// "Select" means no device chosen yet, so the checkbox and button are off; any
				// other value checks the row.
				bool bSelected = (cell == "Select");
				row.Cells[Resource.IDS_SELECTED].Value = !bSelected;
				row.Cells[Resource.IDS_SELECTED].Activation = bSelected ? Activation.Disabled : Activation.AllowEdit;
				row.Cells[Resource.IDS_CONFIGURATION].Activation = bSelected ? Activation.Disabled : Activation.AllowEdit;
			}
		}

		/// <summary>
		/// While the list is closed the wheel is marked handled, so it does not reach the grid's
		/// own wheel handling; the cast assumes the args are HandledMouseEventArgs.
		/// </summary>
		private void ultraGrid_MouseWheel(object sender, MouseEventArgs e)
		{
			if (!_AutoreplaceCombo.IsDroppedDown)
				((System.Windows.Forms.HandledMouseEventArgs)e).Handled = true;
		}

		/// <summary>
		/// Acts only if the displayed text matches one of the options loaded by the last dropdown,
		/// so text that is not from the list is ignored.
		/// </summary>
		private void _AutoreplaceCombo_ValueChanged(object sender, EventArgs e)
		{
			UltraGridRow row = ultraGrid.ActiveRow;
			if (row == null)
				return;
			CellsCollection cells;
			cells = row.Cells;
			if (cells == null)
				return;
			if (cells[MainTbl.Columns[5].Caption] == null)
				return;
			string cell = cells[MainTbl.Columns[5].Caption].Text;
			bool bExist = false;
			foreach (DataRow Arow in _AutoreplaceTbl.Rows)
			{
				if (Arow[MainTbl.Columns[5].Caption] != null
					&& Arow.Field<string>(MainTbl.Columns[5].Caption) == cell)
				{
					bExist = true;
					break;
				}
			}
			if (!bExist) return;
			// A device equal to the part number, or missing from the library, is turned back to
			// "Select" and unchecked after IsDeviceExistInLibrary has warned and reset the row.
			if (!string.IsNullOrEmpty(cell) && cell != "Select")
			{
				if (!IsDeviceExistInLibrary(cells[Resource.IDS_PART_NUMBER].Text, cell))
				{
					cells[Resource.IDS_CONFIGURATION].Activation = Activation.Disabled;
					cells[Resource.IDS_SELECTED].Activation = Activation.Disabled;
					cells[Resource.IDS_SELECTED].Value = false;
					cells[MainTbl.Columns[5].Caption].Value = "Select";
				}
				else
				{
					cells[Resource.IDS_CONFIGURATION].Activation = Activation.AllowEdit;
					cells[Resource.IDS_SELECTED].Activation = Activation.AllowEdit;
					cells[Resource.IDS_SELECTED].Value = true;
				}
				FireSelectedChanged();
			}
		}

		/// <summary>
		/// Cancels the dropdown unless the active row's options text yields at least one name. The
		/// table is cleared only after that check, so a cancelled open keeps the previous list.
		/// Example: "A, B" splits on "," and " " into {"A","B"}, giving two list rows.
		/// </summary>
		private void _AutoreplaceCombo_BeforeDropDown(object sender, CancelEventArgs e)
		{
			e.Cancel = true;
			if (ultraGrid.ActiveRow == null || ultraGrid.ActiveRow.Cells[Resource.IDS_AUTOREPLACE_OPTIONS] == null)
				return;

			string text = ultraGrid.ActiveRow.Cells[Resource.IDS_AUTOREPLACE_OPTIONS].Value as string;
			if (string.IsNullOrEmpty(text))
				return;
			string[] parts;
			parts = text.Split(separator, StringSplitOptions.RemoveEmptyEntries);
			if (parts == null || parts.Length == 0)
				return;
			_AutoreplaceTbl.Clear();

			foreach (string str in parts)
			{
				string option = str.Trim();
				if (string.IsNullOrEmpty(option))
					continue;
				_AutoreplaceTbl.Rows.Add(option);
			}
			e.Cancel = false;
		}

		/// <summary>
		/// Only toggles of the Selected checkbox raise the event here; other edits raise it in
		/// ultraGrid_AfterExitEditMode.
		/// </summary>
		private void ultraGrid_CellChange(object sender, CellEventArgs e)
		{
			if (e.Cell != null && e.Cell.Column != null && e.Cell.Column.Key.Equals(Resource.IDS_SELECTED))
			{
				FireSelectedChanged();				
			}
		}

		/// <summary>
		/// Leaving the replacement cell at "Select" unchecks and disables the row; leaving it with
		/// a device that fails the check cancels the exit, so the cell stays in edit mode.
		/// </summary>
		private void ultraGrid_BeforeExitEditMode(object sender, BeforeExitEditModeEventArgs e)
		{
			if (ultraGrid.ActiveCell != null && ultraGrid.ActiveCell.Column != null
				&& ultraGrid.ActiveCell.Column.Key == MainTbl.Columns[5].Caption
				&& !string.IsNullOrEmpty(ultraGrid.ActiveCell.Text))
			{
				if ("Select" == ultraGrid.ActiveCell.Text)
				{
					ultraGrid.ActiveCell.Row.Cells[Resource.IDS_SELECTED].Value = false;
					ultraGrid.ActiveCell.Row.Cells[Resource.IDS_SELECTED].Activation = Activation.Disabled;
					ultraGrid.ActiveCell.Row.Cells[Resource.IDS_CONFIGURATION].Activation = Activation.Disabled;
				}
				else if (!IsDeviceExistInLibrary(ultraGrid.ActiveCell.Row.Cells[Resource.IDS_PART_NUMBER].Text, ultraGrid.ActiveCell.Text))
				{
					e.Cancel = true;
				}
			}
		}

		/// <summary>
		/// Returns false both when the replacement equals the current part number and when the
		/// library lacks it. Each failure shows a warning and resets the active cell's row through
		/// internal_InitializeRow with back2Def, so an active cell is required.
		/// </summary>
		private bool IsDeviceExistInLibrary(string currDevice, string replDevice)
		{
            if (currDevice == replDevice)
            {
                MessageBox.Show("The device (" + currDevice + ") cannot be replaced by an identical device.", "Auto Replace", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                internal_InitializeRow(ultraGrid.ActiveCell.Row,true);
                return false;
            }
            else if (!DxAPI.Application.IsDeviceExistInLibrary(replDevice))
            {
                MessageBox.Show("The device (" + ultraGrid.ActiveCell.Text + ") doesn't exist in the library!", "Auto Replace", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                internal_InitializeRow(ultraGrid.ActiveCell.Row,true);
                return false;
            }
            return true;
		}



		/// <summary>
		/// Hides the control's grandparent while a replacement device is created from the
		/// replacement cell's value, then stores the result in the hidden configured-device column.
		/// A previously stored device is passed to RemoveTempDevices before it is overwritten, so
		/// each row keeps only the latest one.
		/// </summary>
		private void ultraGrid_ClickCellButton(object sender, CellEventArgs e)
		{
			if (e.Cell == null)
				return;
			if (e.Cell.Column.Key == Resource.IDS_CONFIGURATION)
			{
				Parent.Parent.Hide();
				object wrapper = DxAPI.FindResultsWrapper.CreateRepalcementDevice(e.Cell.Row.Cells[MainTbl.Columns[5].Caption].Value.ToString(), true);
				if (e.Cell.Row.Cells[Resource.IDS_AUTOREPLACE_CONFIGURED_DEVICE].Value != null && !DBNull.Value.Equals(e.Cell.Row.Cells[Resource.IDS_AUTOREPLACE_CONFIGURED_DEVICE].Value))
				{
					DxAPI.FindResultsWrapper.RemoveTempDevices(new List<object>() { e.Cell.Row.Cells[Resource.IDS_AUTOREPLACE_CONFIGURED_DEVICE].Value });
				}
				e.Cell.Row.Cells[Resource.IDS_AUTOREPLACE_CONFIGURED_DEVICE].Value = wrapper;
				Parent.Parent.Show();
			}
		}

		private void ultraGrid_AfterExitEditMode(object sender, EventArgs e)
		{
			FireSelectedChanged();
		}

		private void AutoReplaceResolutionCtrl_Load(object sender, EventArgs e)
		{

		}

		public event SelectedChangedEventHandler SelectedChanged;
		/// <summary>
		/// Computes only when there are subscribers, reporting true if any top-level grid row's
		/// Selected cell reads "True" and stopping at the first match.
		/// </summary>
		internal void FireSelectedChanged()
		{
			Boolean IsActive = false;
			if (SelectedChanged != null)
			{
				foreach (UltraGridRow r in ultraGrid.Rows)
				{
					if (r.Cells[Resource.IDS_SELECTED] != null && r.Cells[Resource.IDS_SELECTED].Value != null && r.Cells[Resource.IDS_SELECTED].Text == "True")
					{
						IsActive = true;
						break;
					}
				}
				SelectedChanged(this, IsActive);
			}
				
		}

		#region IDisposable Support
		private IContainer components;
		/// <summary>
		/// Disposes designer components only on an explicit dispose, then defers to the base
		/// control.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}
		#endregion

	}

}
