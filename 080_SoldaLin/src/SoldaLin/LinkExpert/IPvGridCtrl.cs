/*
 * Shows a DataTable of IP addresses in an UltraGrid and reports selection changes through the
 * SelectedChanged event. LoadGrid binds the table, and InitializeLayout then styles the address
 * and prefix columns and hides a wrapper column. That wrapper column holds the IPvAddress object
 * for each row, which GetSelected reads back. Both row selection and cell activation call
 * FireSelectedChanged.
 */
using Infragistics.Win.UltraWinGrid;
using NreAPI;
using System;
using System.Collections.Generic;
using System.Data;

using System.Windows.Forms;
using ColumnStyle = Infragistics.Win.UltraWinGrid.ColumnStyle;

namespace SoldaLin.LinkExpert
{
    public partial class IPvGridCtrl : UserControl
    {
        private DataTable _dataTable;

        public IPvGridCtrl()
        {
            InitializeComponent();

            // Hooked in code next to the designer's AfterSelectChange. Activating a cell without
            // selecting a row therefore also raises SelectedChanged.
            ultraGrid.AfterCellActivate += new EventHandler(ultraGrid_CellChange);

        }

        public bool LoadGrid(DataTable table)
        {
            InitGridDS(table);
            // Always returns true.
            return true;
        }

        private void InitGridDS(DataTable table)
        {
            DTbl = table;

            ultraGrid.DataSource = DTbl;
            this.Update();

        }

        public void Empty()
        {
            // Clears the rows of the bound table itself, so the grid shows it empty while staying
            // bound.
            if (DTbl != null)
                DTbl.Rows.Clear();
        }

        public List<IPvAddress> GetSelected()
        {
            List<IPvAddress> lst = new List<IPvAddress>();

			Selected selCollection = ultraGrid.Selected;

			// Selected rows take priority. With none selected, the row of the active cell is used.
			// With neither, the method returns null instead of an empty list.
			if (selCollection != null && ( selCollection.Rows.Count > 0)) {
				foreach (UltraGridRow row in selCollection.Rows) {
					if (row.Cells != null && row.Cells[Resource.IDS_WRAPPER] != null) {
						// The as cast stores null in the list when the cell value is not an
						// IPvAddress.
						IPvAddress addr = row.Cells[Resource.IDS_WRAPPER].Value as IPvAddress;
						lst.Add(addr);
					}
				}

				return lst;
			} else {
				if (ultraGrid.ActiveCell != null && ultraGrid.ActiveCell.Row != null && ultraGrid.ActiveCell.Row.Cells != null && ultraGrid.ActiveCell.Row.Cells[Resource.IDS_WRAPPER] != null) {
					IPvAddress addr = ultraGrid.ActiveCell.Row.Cells[Resource.IDS_WRAPPER].Value as IPvAddress;
					lst.Add(addr);
					return lst;
				} else
					return null;
			}
        }

        private void ultraGrid_InitializeLayout(object sender, Infragistics.Win.UltraWinGrid.InitializeLayoutEventArgs e)
        {
            ultraGrid.DisplayLayout.Override.BorderStyleHeader = Infragistics.Win.UIElementBorderStyle.Rounded1Etched;
            ultraGrid.DisplayLayout.AutoFitStyle = Infragistics.Win.UltraWinGrid.AutoFitStyle.ResizeAllColumns;
            // Expects the bound table to contain columns named by the IDS_IP_ADDRESS,
            // IDS_IP_PREFIX and IDS_WRAPPER resources.
            e.Layout.Bands[0].Columns[Resource.IDS_IP_ADDRESS].Style = ColumnStyle.Edit;
            e.Layout.Bands[0].Columns[Resource.IDS_IP_PREFIX].Style = ColumnStyle.Edit;
            e.Layout.Bands[0].Columns[Resource.IDS_IP_ADDRESS].Header.ToolTipText = "IP Address";
            e.Layout.Bands[0].Columns[Resource.IDS_IP_PREFIX].Header.ToolTipText = "Prefix";
            e.Layout.Bands[0].Columns[Resource.IDS_WRAPPER].Hidden = true;
            // The columns split the width 99:11 using integer division. For example, a width of
            // 483 gives 434 for the address column and 48 for the prefix column.
            e.Layout.Bands[0].Columns[Resource.IDS_IP_ADDRESS].Width = 99 * ultraGrid.Width / 110; // different in percentage: 10%
            e.Layout.Bands[0].Columns[Resource.IDS_IP_PREFIX].Width = 11 * ultraGrid.Width / 110;
        }



        private void ultraGrid_AfterSelectChange(object sender, Infragistics.Win.UltraWinGrid.AfterSelectChangeEventArgs e)
        {
            FireSelectedChanged();
        }

        private void ultraGrid_CellChange(object sender, EventArgs e)
        {
            FireSelectedChanged();
        }

        public event SelectedChangedEventHandler SelectedChanged;
        internal void FireSelectedChanged()
        {
            // The null check avoids a call when there are no subscribers. Handlers receive only
            // this control.
            if (SelectedChanged != null)
                SelectedChanged(this);
        }

        public DataTable DTbl
        {
            get { return _dataTable; }
            set { _dataTable = value; }
        }
    }
}
