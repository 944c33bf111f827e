/*
 * Lists the children of a chosen apply-service item in a grid, with a check-box column, and passes
 * the checked children on to the hosting form to receive a service level. FillGrid builds a fresh
 * DataTable (InitMainTbl for the columns, FillMainTbl for one row per child) and binds it. While
 * filling, each DataRow is recorded against its child item in GridRow2Item, which
 * ApplyServicesToChildren later uses to turn grid rows back into items for MainForm.
 * Right-clicking a header opens a popup for showing and hiding columns; right-clicking the Select
 * column offers Check All or Uncheck All, depending on the current state.
 */
using NreAPI;
using JalreTix;
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Win;
using Infragistics.Win.UltraWinGrid;
using ZenviNo;

namespace SoldaLin
{
    /// <summary>
    /// Control to display list of instances &
    /// to select items to apply services
    /// </summary>
    public partial class ServicesControl : UserControl
    {
        /// <summary>
        /// main object that hosted 
        /// within this control
        /// </summary>
        public ApplyServicesForm MainForm { private get; set; }
        /// <summary>
        /// Returns the live column collection of the first band, so setting Width or Hidden through
        /// it changes the grid directly; it only holds the table's columns once a source is bound.
        /// </summary>
        public ColumnsCollection GridColumns
        {
            get { return ultraGridDevices.DisplayLayout.Bands[0].Columns; }
        }
        /// <summary>
        /// Keys are the DataRow objects created by FillMainTbl and values are their
        /// ApplyServiceItem children, so a lookup only succeeds for rows of the table built by the
        /// latest FillGrid.
        /// </summary>
        public Hashtable GridRow2Item { get; private set; }
        /// <summary>
        /// Table last built by FillGrid; ApplyServicesToChildren indexes it with each grid row's
        /// ListIndex, which matches only while this table is the bound source.
        /// </summary>
        private DataTable _DTbl = null;

        /// <summary>
        /// Column-chooser popup from the most recent header right-click; its FormClosing handler
        /// applies the choices.
        /// </summary>
        private MultiSelectPopup _SelectCoumns = null;

        /// <summary>
        /// Constructor
        /// </summary>
        public ServicesControl()
        {
            // InitializeComponent must run first to create ultraGridDevices; the map is created
            // here so FillMainTbl and ApplyServicesToChildren find it non-null.
            InitializeComponent();
            GridRow2Item = new Hashtable();
        }
        #region Initialization

        /// <summary>
        /// Binds an outside DataSet; _DTbl and GridRow2Item are left as they were.
        /// </summary>
        public void UpdateGrid(DataSet ds)
        {
            ultraGridDevices.DataSource = ds;
        }
        /// <summary>
        /// Rebinds the grid to _DTbl; before the first FillGrid, that value is null.
        /// </summary>
        public void UpdateGrid()
        {
            ultraGridDevices.DataSource = _DTbl;
        }
        /// <summary>
        /// A new table is built on every call, so its schema always matches InitMainTbl exactly;
        /// binding it brings the grid's InitializeLayout handler into play, which sets widths and
        /// hidden columns.
        /// </summary>
        internal void FillGrid(DxAPI.ApplyServiceItem selItem)
        {
            System.Data.DataTable dtbl = new System.Data.DataTable();
            InitMainTbl(dtbl);
            FillMainTbl(selItem, dtbl);
            _DTbl = dtbl;
            UpdateGrid();
        }

        /// <summary>
        /// Walks every grid row and hands the mapped item to MainForm when its Select value is
        /// true, or for every visible mapped row when bRecursive is true. Example: three visible
        /// rows with Select true, false, true and bRecursive false pass the first and third items;
        /// with bRecursive true, all three are passed.
        /// </summary>
        public void ApplyServicesToChildren(ServiceLevelInfo levelInfo, bool bRecursive)
        {
            // for each row in control
            foreach (UltraGridRow gridRow in this.ultraGridDevices.Rows)
            {
                // Rows with no visible position, such as those removed by the header filter icons,
                // are skipped even when bRecursive is true.
                if (gridRow.VisibleIndex < 0) continue;

                // ListIndex is the row's position in the bound table, not its on-screen order, so
                // sorting by a header click does not break the lookup into _DTbl.Rows.
                int nIndex = gridRow.ListIndex;
                if (nIndex < 0) continue;
                // get row item
                DataRow row = this._DTbl.Rows[nIndex];
                if (row == null)
                    continue;
                // The DataRow reference itself is the key, so only rows created in the latest
                // FillMainTbl are found.
                if (this.GridRow2Item.Contains(row))
                {
                    DxAPI.ApplyServiceItem item = (DxAPI.ApplyServiceItem)this.GridRow2Item[row];
                    if (item != null)
                    {
                        // get 'Selected' field to understand current status                 
                        string sVal = (row[0] != null) ? row[0].ToString() : string.Empty;
                        bool bVal;
                        // With bRecursive true, the check short-circuits, so the Select value is
                        // not read.
                        if (bRecursive || (bool.TryParse(sVal, out bVal) && bVal))
                        {
                            MainForm.ApplyServiceLevelRecursive(levelInfo, item);
                        }
                    }
                }
            }
        }

        private void FillMainTbl(DxAPI.ApplyServiceItem selItem, System.Data.DataTable tbl)
        {
            // When there are no children, the method returns before GridRow2Item is cleared, so
            // the map keeps the previous fill's entries while the table stays empty.
            tbl.Clear();
            if (selItem.Children == null)
                return;
            this.GridRow2Item.Clear();
            foreach (DxAPI.ApplyServiceItem child in selItem.Children)
            {
                DataRow row = tbl.NewRow();
                // The detached row from NewRow is stored as the key before Rows.Add; the same
                // reference then lives in the table, which is what later lookups rely on. Each
                // NewRow is a new object, so Add never meets a duplicate key.
                this.GridRow2Item.Add(row, child);
                // Every row starts unchecked.
                row["Select"] = false;
                row["InstName"] = child.Name;

                // PartNum is filled although it is hidden by default; ShortDesc, ProdCateg,
                // Platform, PhysLoc and ProdFamily are never set here and stay DBNull.
                row["PartNum"] = child.PartNumber;
                row["Path"] = child.FullName;
                row["Source"] = child.CreatedBy;
                // convert code to SWSL and HWSL...
                NNetApplyServices.ApplyServices svc = NNetApplyServices.ApplyServices.ServiceManager;
                if (svc != null)
                {
                    // A service-level code is shown through the manager's lookup table when it is
                    // a key there, and as the raw code otherwise. Example: if Code2HWSL maps "A"
                    // to "Level A", a child with code "A" shows "Level A", and an unlisted code
                    // "Z" shows "Z".
                    string sCode = svc.Code2HWSL.Contains(child.HwServiceLevel) ? svc.Code2HWSL[child.HwServiceLevel].ToString() : child.HwServiceLevel;
                    row["HWSL"] = sCode;
                    sCode = svc.Code2SWSL.Contains(child.SwServiceLevel) ? svc.Code2SWSL[child.SwServiceLevel].ToString() : child.SwServiceLevel;
                    row["SWSL"] = sCode;
                }
                else
                {
                    // Without a service manager, both raw codes are shown untranslated.
                    row["HWSL"] = child.HwServiceLevel;
                    row["SWSL"] = child.SwServiceLevel;
                }

                // Lengths are copied as they are, with no lookup.
                row["HWPSel"] = child.HwServiceLength;
                row["SWPSel"] = child.SwServiceLength;

                // Rows are added in the order of Children, so table row i holds child i.
                tbl.Rows.Add(row);
            }
        }
        /// <summary>
        /// Init main table columns
        /// </summary>
        /// <param name="tbl"></param>
        private static void InitMainTbl(DataTable tbl)
        {
            // Defines 14 columns. Select must stay at index 0, because ApplyServicesToChildren,
            // AllChecked and CheckAll read position 0. The column names must match the keys used
            // by FillMainTbl and ultraGridDevices_InitializeLayout.
            DataColumn column;

            column = new DataColumn();
            // Resolves to typeof(bool), so cells hold real booleans that show as check boxes.
            column.DataType = System.Type.GetType("System.Boolean");
            column.ColumnName = "Select";
            // A single-space caption leaves the header of the check-box column blank, while its
            // key stays "Select".
            column.Caption = " ";
            column.ReadOnly = false;
            column.Unique = false;
            tbl.Columns.Add(column);

            column = new DataColumn();
            column.DataType = System.Type.GetType("System.String");
            column.ColumnName = "InstName";
            column.Caption = "Instance\nName";
            // Every column except Select is read-only in the table; the grid also blocks editing
            // them in ultraGridDevices_BeforeEnterEditMode.
            column.ReadOnly = true;
            column.Unique = false;
            tbl.Columns.Add(column);

            column = new DataColumn();
            column.DataType = System.Type.GetType("System.String");
            column.ColumnName = "PartNum";
            column.Caption = "Part Number";
            column.ReadOnly = true;
            column.Unique = false;
            tbl.Columns.Add(column);

            column = new DataColumn();
            column.DataType = System.Type.GetType("System.String");
            column.ColumnName = "ShortDesc";
            column.Caption = "Short\nDescription";
            column.ReadOnly = true;
            column.Unique = false;
            tbl.Columns.Add(column);

            column = new DataColumn();
            column.DataType = System.Type.GetType("System.String");
            column.ColumnName = "Path";
            column.Caption = "Path";
            column.ReadOnly = true;
            column.Unique = false;
            tbl.Columns.Add(column);

            column = new DataColumn();
            column.DataType = System.Type.GetType("System.String");
            column.ColumnName = "Source";
            column.Caption = "Source";
            column.ReadOnly = true;
            column.Unique = false;
            tbl.Columns.Add(column);

            column = new DataColumn();
            column.DataType = System.Type.GetType("System.String");
            column.ColumnName = "ProdCateg";
            column.Caption = "Product\nCategory";
            column.ReadOnly = true;
            column.Unique = false;
            tbl.Columns.Add(column);

            column = new DataColumn();
            column.DataType = System.Type.GetType("System.String");
            column.ColumnName = "Platform";
            column.Caption = "Platform";
            column.ReadOnly = true;
            column.Unique = false;
            tbl.Columns.Add(column);

            column = new DataColumn();
            column.DataType = System.Type.GetType("System.String");
            column.ColumnName = "PhysLoc";
            column.Caption = "Physical\nLocation";
            column.ReadOnly = true;
            column.Unique = false;
            tbl.Columns.Add(column);

            column = new DataColumn();
            column.DataType = System.Type.GetType("System.String");
            column.ColumnName = "ProdFamily";
            column.Caption = "Product\nFamily";
            column.ReadOnly = true;
            column.Unique = false;
            tbl.Columns.Add(column);

            column = new DataColumn();
            column.DataType = System.Type.GetType("System.String");
            // The "\n" in captions splits the header text over the two header lines set in
            // ultraGridDevices_InitializeLayout.
            column.ColumnName = "HWSL";
            column.Caption = "HW Service\nLevel"; ;
            column.ReadOnly = true;
            column.Unique = false;
            column.AutoIncrement = false;
            tbl.Columns.Add(column);

            column = new DataColumn();
            column.DataType = System.Type.GetType("System.String");
            column.ColumnName = "HWPSel";
            column.Caption = "HW Service\nLength";
            column.ReadOnly = true;
            column.Unique = false;
            column.AutoIncrement = false;
            tbl.Columns.Add(column);

            column = new DataColumn();
            column.DataType = System.Type.GetType("System.String");
            column.ColumnName = "SWSL";
            column.Caption = "SW Service\nLevel"; ;
            column.ReadOnly = true;
            column.Unique = false;
            column.AutoIncrement = false;
            tbl.Columns.Add(column);

            column = new DataColumn();
            column.DataType = System.Type.GetType("System.String");
            column.ColumnName = "SWPSel";
            column.Caption = "SW Service\nLength";
            column.ReadOnly = true;
            column.Unique = false;
            column.AutoIncrement = false;
            tbl.Columns.Add(column);
        }
        #endregion

        #region Actions
        #region Grid events

        /// <summary>
        /// Widths here replace the designer's widths. The visible columns add up to 785 pixels, and
        /// with ExtendLastColumn set in the designer, the last visible column takes any remaining
        /// width.
        /// </summary>
        private void ultraGridDevices_InitializeLayout(object sender, InitializeLayoutEventArgs e)
        {
            int nWidth = ultraGridDevices.Width;

            // Columns are looked up by key, so this handler assumes the schema from InitMainTbl.
            ultraGridDevices.DisplayLayout.Bands[0].Columns["Select"].Width = 30;
            ultraGridDevices.DisplayLayout.Bands[0].Columns["InstName"].Width = 100;
            ultraGridDevices.DisplayLayout.Bands[0].Columns["PartNum"].Width = 110;
            ultraGridDevices.DisplayLayout.Bands[0].Columns["ShortDesc"].Width = 110;
            ultraGridDevices.DisplayLayout.Bands[0].Columns["Path"].Width = 90;
            ultraGridDevices.DisplayLayout.Bands[0].Columns["Source"].Width = 85;
            ultraGridDevices.DisplayLayout.Bands[0].Columns["ProdCateg"].Width = 100;
            ultraGridDevices.DisplayLayout.Bands[0].Columns["Platform"].Width = 100;
            ultraGridDevices.DisplayLayout.Bands[0].Columns["PhysLoc"].Width = 100;
            ultraGridDevices.DisplayLayout.Bands[0].Columns["ProdFamily"].Width = 150;
            ultraGridDevices.DisplayLayout.Bands[0].Columns["HWSL"].Width = 160;
            ultraGridDevices.DisplayLayout.Bands[0].Columns["HWPSel"].Width = 80;
            ultraGridDevices.DisplayLayout.Bands[0].Columns["SWSL"].Width = 160;
            ultraGridDevices.DisplayLayout.Bands[0].Columns["SWPSel"].Width = 80;


            // Enable column headers to support multiple rows
            ultraGridDevices.DisplayLayout.Bands[0].ColHeaderLines = 2;
            // Hide columns
            ultraGridDevices.DisplayLayout.Bands[0].Columns["PartNum"].Hidden = true;
            // Hidden columns stay in the table and can be shown again from the header popup.
            ultraGridDevices.DisplayLayout.Bands[0].Columns["ShortDesc"].Hidden = true;
            ultraGridDevices.DisplayLayout.Bands[0].Columns["ProdCateg"].Hidden = true;
            ultraGridDevices.DisplayLayout.Bands[0].Columns["Platform"].Hidden = true;
            ultraGridDevices.DisplayLayout.Bands[0].Columns["PhysLoc"].Hidden = true;
            ultraGridDevices.DisplayLayout.Bands[0].Columns["ProdFamily"].Hidden = true;
        }

        private void ultraGridDevices_MouseClick(object sender, MouseEventArgs e)
        {
            try
            {
                // Only right clicks are handled; left clicks go on to the grid's own editing and
                // selection.
                if (e.Button == MouseButtons.Right)
                {
                    UltraGrid grid = (UltraGrid)sender;
                    if (grid == null)
                        return;
                    // ElementFromPoint finds the UI element under the cursor, and GetContext looks
                    // for the header or column it belongs to. The header test comes first, so a
                    // click on a header opens the column chooser, and a click in a cell falls to
                    // the column branch.
                    UIElement element = grid.DisplayLayout.UIElement.ElementFromPoint(e.Location);
                    if (element == null)
                        return;
                    Infragistics.Win.UltraWinGrid.ColumnHeader header = element.GetContext(typeof(Infragistics.Win.UltraWinGrid.ColumnHeader)) as Infragistics.Win.UltraWinGrid.ColumnHeader;
                    UltraGridColumn column = element.GetContext(typeof(UltraGridColumn)) as UltraGridColumn;
                    if (header != null)
                    {
                        List<CheckedItem> items = new List<CheckedItem>();
                        foreach (UltraGridColumn gridColumn in ultraGridDevices.DisplayLayout.Bands[0].Columns)
                        {
                            string sName = gridColumn.Key;
                            // Select and InstName are left out, so the popup can never hide them.
                            if (sName.Equals("Select") || sName.Equals("InstName"))//can't hide those two columns
                                continue;
                            items.Add(new CheckedItem() { Name = sName, Checked = !gridColumn.Hidden });
                        }

                        // e.X and e.Y are relative to the grid, but they are converted through
                        // this control; the grid is docked to fill at (0,0), so the two coordinate
                        // spaces coincide.
                        System.Drawing.Point loc = PointToScreen(new System.Drawing.Point(e.X, e.Y));
                        // A new popup is created on every header right-click; its FormClosing
                        // handler copies the choices to the columns.
                        _SelectCoumns = new MultiSelectPopup(loc, items);
                        _SelectCoumns.FormClosing += _SelectCoumns_FormClosing;
                        _SelectCoumns.Show();
                    }
                    else if (column != null)
                    {
                        string sColumn = column.Key;
                        //For boolean columns
                        if (!(sColumn.Equals(" ") || sColumn.Equals("Select")))
                            return;
                        // AllChecked returns false only when the rows cannot be read; otherwise
                        // bCheckAll says whether every row is checked. Example: rows True, False,
                        // True give false, so the menu offers only Check All.
                        bool bCheckAll = true;
                        if (!AllChecked(ref bCheckAll))
                            return;
                        ContextMenuStrip contextMenu = CreateCheckUnCheckContextMenu(bCheckAll);
                        // The menu is placed relative to this control, which shares the grid's
                        // origin.
                        contextMenu.Show(this, e.X, e.Y);
                    }
                }
            }
            catch (ReadOnlyException exc)
            {
                // Only ReadOnlyException is caught; it is logged both to the default logger and to
                // the output log file, and other exceptions propagate.
                ElterixLogger.Instance.DefaultLogger.WriteError(exc);
                DxAPI.Application.SendOutputData(exc.Message, DxAPI.OutputDestination.LogFile);
            }
        }
        private void ultraGridDevices_BeforeEnterEditMode(object sender, CancelEventArgs e)
        {
            // Cancelling edit mode outside Select means clicks on other cells only select them,
            // even though CellClickAction is EditAndSelectText.
            if (!((string)this.ultraGridDevices.ActiveCell.Column.Key).Equals("Select"))
            {
                e.Cancel = true;
            }
        }

        private void _SelectCoumns_FormClosing(object sender, FormClosingEventArgs e)
        {
            MultiSelectPopup popup = sender as MultiSelectPopup;
            //show / hide columns like in popup
            foreach (CheckedItem item in popup.CheckedItems)
            {
                ColumnsCollection columns = ultraGridDevices.DisplayLayout.Bands[0].Columns;
                // Only names that resolve to a column in the first band are applied.
                if (columns[item.Name] != null && !(columns[item.Name].Equals(string.Empty)))
                    columns[item.Name].Hidden = !item.Checked;
            }
            // Repaints so the new column visibility shows at once.
            ultraGridDevices.Refresh();
        }
        #endregion
        public ContextMenuStrip CreateCheckUnCheckContextMenu(bool bCheck)
        {
            ContextMenuStrip contextMenu = new ContextMenuStrip();
            contextMenu.Closed += new ToolStripDropDownClosedEventHandler(contextMenu_Closed);
            // The "&" marks the following letter as the menu's keyboard mnemonic.
            ToolStripItem tsiCheckAll = contextMenu.Items.Add("&Check All", null, OnCheckAll);
            ToolStripItem tsiUncheckAll = contextMenu.Items.Add("&Uncheck All", null, OnUncheckAll);
            // bCheck true means every row is checked, so only Uncheck All stays visible; false
            // leaves only Check All visible.
            if (!bCheck)
            {
                tsiUncheckAll.Visible = false; //if one at least is unchecked or all are unchecked
                return contextMenu;
            }
            tsiCheckAll.Visible = false;
            return contextMenu;

        }
        private void contextMenu_Closed(object sender, ToolStripDropDownClosedEventArgs e)
        {
            ContextMenuStrip ctx = (ContextMenuStrip)sender;
        }
        private void OnCheckAll(Object sender, EventArgs e)
        {
            CheckAll(true);
        }
        private void OnUncheckAll(Object sender, EventArgs e)
        {
            CheckAll(false);
        }
        private void CheckAll(bool bCheck)
        {
            if (this.ultraGridDevices.Rows[0].Cells[0] == null)
                return;
            // BeginUpdate suspends painting while every row changes, so the grid redraws once at
            // EndUpdate; the two calls must stay paired.
            ultraGridDevices.BeginUpdate();
            // With the InitMainTbl schema, the first column is Select, so this is true and the
            // condition below passes for each visible row, setting every visible Select cell to
            // bCheck.
            bool bIsBoolean = this.ultraGridDevices.Rows[0].Cells[0].Column.Key.Equals("Select");
            foreach (UltraGridRow row in this.ultraGridDevices.Rows)
            {
                // Rows filtered out of view keep their value, so Check All and Uncheck All only
                // reach rows visible under the current filter.
                if (row.VisibleIndex != -1) // for manually added rows - indexes are negative , -1 is token for "updateRow"
                {
                    bool bChecked;
                    bool bRowWithoutSelect;
                    if (!bool.TryParse(row.Cells["Select"].Value.ToString(), out bChecked) || bChecked == bCheck
                        || bIsBoolean || !bool.TryParse(row.Cells["Select"].Value.ToString(), out bRowWithoutSelect) || bRowWithoutSelect)
                    {
                        row.Cells["Select"].Value = bCheck;
                    }
                }
            }
            this.ultraGridDevices.EndUpdate();
        }
        private bool AllChecked(ref bool bAllChecked)
        {
            // && binds tighter than ||, so this reads: Rows is null, or there are rows and the
            // first cell is null.
            if (this.ultraGridDevices.Rows == null ||
                this.ultraGridDevices.Rows.Count > 0 &&
                this.ultraGridDevices.Rows[0].Cells[0] == null)
            {
                return false;
            }
            // With an empty grid, the loop does not run and the result stays "all checked".
            bAllChecked = true;
            foreach (UltraGridRow gridRow in this.ultraGridDevices.Rows)
            {
                bool bChecked;
                // Values that do not parse, such as DBNull, are skipped and so count as checked;
                // the scan stops at the first false.
                if (bool.TryParse(gridRow.Cells[0].Value.ToString(), out bChecked) == true)
                {
                    if (bChecked == false)
                    {
                        bAllChecked = false;
                        return true;
                    }
                }
            }
            return true;
        }
        /// <summary>
        /// Works like AllChecked, but on any column index: it returns true with bAllUnchecked false
        /// at the first cell that parses as true, and unparsable cells count as unchecked.
        /// </summary>
        private bool AllUnchecked(int nColInd, ref bool bAllUnchecked)
        {
            if (this.ultraGridDevices.Rows == null || this.ultraGridDevices.Rows[0].Cells[nColInd] == null)
                return false;
            bAllUnchecked = true;
            foreach (UltraGridRow gridRow in this.ultraGridDevices.Rows)
            {
                bool bChecked;
                if (bool.TryParse(gridRow.Cells[nColInd].Value.ToString(), out bChecked))
                {
                    if (bChecked)
                    {
                        bAllUnchecked = false;
                        return true;
                    }
                }
            }
            return true;
        }
        #endregion
    }
}
