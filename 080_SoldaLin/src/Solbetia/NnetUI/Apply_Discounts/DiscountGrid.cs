/*
 * Shows a flattened tree of discount items in an editable grid, lets the user tick rows and type
 * per-item discounts, and passes those edits to the owner through delegate properties. Init builds
 * a DataTable with one row per item and descendant and records two lookups: item ID to row index,
 * and data row to item. It then binds the table, which fires the layout handler that sizes and
 * hides columns, and styles and fills the cells. RefreshGrid later hides every row, and UpdateGrid
 * shows again only the visible items of a list, copying their current values into the cells. Edits
 * pass through three handlers in turn: entering edit mode is limited to the select and specific
 * discount columns, each change is parsed and validated, and leaving edit mode reports an accepted
 * discount. Grid rows reach their items by ListIndex into the table and then through the
 * row-to-item map, so table and grid order must stay aligned.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Win;
using Infragistics.Win.UltraWinGrid;
using Solbetia.SetDiscount;

namespace Solbetia.NnetUI.Apply_Discounts
{
    public partial class DiscountGrid : UserControl
    {
        /// <summary>
        /// Table bound as the grid's data source; its row order is the order of FillMainTbl's
        /// depth-first walk, and the handlers reach an item by indexing it with a grid row's
        /// ListIndex.
        /// </summary>
        internal DataTable _DTbl;
        /// <summary>
        /// Set by CellChange only when the typed specific discount parses and lies in 0..100;
        /// AfterExitEditMode consumes and clears it, and reports nothing while it is false.
        /// </summary>
        internal bool _bCellValueLegal;
        /// <summary>
        /// Lower-cased text of the specific discount cell, captured on entering edit mode;
        /// CellChange writes it back when the new text is rejected.
        /// </summary>
        internal string _discountPreviousVal;

        /// <summary>
        /// Raised after a select cell changes or after Check All / Uncheck All; those callers
        /// invoke it without a null check, so it must be assigned before they run.
        /// </summary>
        public EventSelect EventRowsSelected { get; set; }
        /// <summary>
        /// Receives the sender, the item ID and the accepted discount when the user leaves a
        /// specific discount cell after a valid edit.
        /// </summary>
        public EventSetDiscount EventSetDisocuntItem { get; set; }
        /// <summary>
        /// Called to show the invalid-discount error with caption, buttons and icon; it is invoked
        /// directly, so it must be set before a discount is edited.
        /// </summary>
        public EventMessage EventMessage { get; set; }

        #region Public accessors
        public bool IsItemsSelected
        {
            get
            {
                // Scans every grid row, hidden ones included, and stops at the first select cell
                // whose text parses as true; an empty grid, or text that does not parse, counts as
                // not selected.
                foreach (UltraGridRow row in ultraGridDevices.Rows)
                {
                    var bSelected = false;
                    bool.TryParse(row.Cells[Const.GRID_COLUMN_SELECT].Text, out bSelected);
                    if (bSelected)
                        return true;
                }
                return false;
            }
        }
        #endregion
        #region Private accessors
        /// <summary>
        /// Filled by FillMainTbl with table row indices; RefreshGrid rebuilds it from the grid's ID
        /// cells and row indices, and UpdateGrid uses it to find the row that shows an item.
        /// </summary>
        internal Hashtable ItemIDToRowIndex { get; set; }    // DiscountItem ID to Table Row Index
        /// <summary>
        /// Keyed by the DataRow instance, so lookups must use rows taken from _DTbl, as the
        /// handlers do through ListIndex.
        /// </summary>
        internal Hashtable RowToItem { get; set; }    // Table Row to DiscountItem

        /// <summary>
        /// Set by Init only after the table is bound; RefreshGrid does not change it.
        /// </summary>
        internal DiscountItemList List { get; set; }
        /// <summary>
        /// Read by the layout handler to hide or show the custom group column, so it has to be set
        /// before the table is bound.
        /// </summary>
        internal bool ShowGroupColumn { get; set; }
        /// <summary>
        /// Instance scope turns on chassis styling and the per-drawing quantity, price and group
        /// values; any other scope only styles the specific discount cell.
        /// </summary>
        internal ScopeMode ScopeMode { get; set; }
        #endregion

        #region Public methods
        /// <summary>
        /// Rebuilds the whole grid from pList. The scope and group flag are set before binding
        /// because the layout and appearance code read them. The maps are cleared before filling
        /// because Hashtable.Add throws on a key already present. Values are pushed only after
        /// binding, so grid rows exist by then. A null list leaves the previous table and maps in
        /// place.
        /// </summary>
        public void Init(DiscountItemList pList, ScopeMode pScope, bool bShowGroupColumn = false)
        {
            ShowGroupColumn = bShowGroupColumn;
            ScopeMode = pScope;

            var dTbl = new DataTable();
            InitMainTbl(dTbl);
            dTbl.Clear();
            
            if (pList == null)
                return;

            ItemIDToRowIndex.Clear();
            RowToItem.Clear();
            // Only top-level items are passed here; FillMainTbl appends each item's descendants
            // right after it.
            foreach (var item in pList.Items)
            {
                FillMainTbl(item, dTbl);
            }
            _DTbl = dTbl; 

            // Binding raises InitializeLayout, which sizes and hides columns before any row is
            // styled.
            UpdateGrid();
            List = pList;

            SetCellsAppearance();
            // No drawing name is passed, so in Instance scope the per-drawing lookups get an empty
            // string.
            UpdateGrid(List, true);
        }

        /// <summary>
        /// Walks grid rows alongside _DTbl rows with a counter, which assumes both are in the same
        /// order, as they are when Init calls it right after binding.
        /// </summary>
        internal void SetCellsAppearance()
        {
            var i = 0;
            foreach (var row in ultraGridDevices.Rows)
            {
                var dRow = _DTbl.Rows[i];
                if (dRow != null && RowToItem.ContainsKey(dRow))
                {
                    var ditem = (DiscountItem)RowToItem[dRow];
                    if (ScopeMode == ScopeMode.Instance)
                    {
                        // Chassis rows are bold with a left-aligned name, while other rows
                        // right-align the name, which sets them apart from the chassis rows they
                        // follow.
                        if (ditem.IsChassis)
                        {
                            row.CellAppearance.FontData.Bold = DefaultableBoolean.True;
                            row.Cells[Const.GRID_COLUMN_INSTANCE_NAME].Appearance.TextHAlign = HAlign.Left;
                        }
                        else
                        {
                            row.Cells[Const.GRID_COLUMN_INSTANCE_NAME].Appearance.TextHAlign = HAlign.Right;
                        }
                    }
                    else
                    {
                        // Outside Instance scope the discount cell takes GetAppearance's red or
                        // bold styling.
                        row.Cells[Const.GRID_COLUMN_SPECIFIC_DISCOUNT].Appearance = GetAppearance(ditem);
                    }
                    // A unit price text equal, after upper-casing, to either no-price marker
                    // disables the discount cell, so no discount can be typed for that item.
                    if (row.Cells[Const.GRID_COLUMN_UNIT_PRICE].Value.ToString().ToUpper().Equals(Const.NO_PRICE_EOL)
                        || row.Cells[Const.GRID_COLUMN_UNIT_PRICE].Value.ToString().ToUpper().Equals(Const.NO_PRICE_NA))
                    {
                        row.Cells[Const.GRID_COLUMN_SPECIFIC_DISCOUNT].Activation = Activation.Disabled;
                    }

                    i++;
                }
            }
        }

        /// <summary>
        /// The maps are created here because Init and FillMainTbl clear and add to them without
        /// checking for null.
        /// </summary>
        public DiscountGrid()
        {
            InitializeComponent();

            ItemIDToRowIndex = new Hashtable();
            RowToItem = new Hashtable();
        }

        /// <summary>
        /// Setting DataSource rebinds the grid and fires InitializeLayout.
        /// </summary>
        internal void UpdateGrid()
        {
            ultraGridDevices.DataSource = _DTbl;
        }


        /// <summary>
        /// Narrows the displayed rows to the visible items of pList: every row is hidden, then
        /// UpdateGrid unhides the rows whose ID it finds. The map is rebuilt from grid row indices,
        /// so lookups match the grid rather than the table.
        /// </summary>
        public void RefreshGrid(DiscountItemList pList, bool bIsProjectSelected = true, string pDrawingSelected = "")
        {
            if (pList == null)
                return;

            ItemIDToRowIndex.Clear();
            foreach (var row in ultraGridDevices.Rows)
            {
                // Hashtable.Add throws if two rows carry the same ID.
                ItemIDToRowIndex.Add(row.Cells[Const.GRID_COLUMN_ID].Value, row.Index);
                row.Hidden = true;
            }

            UpdateGrid(pList, bIsProjectSelected, pDrawingSelected);
        }

        /// <summary>
        /// Copies the current values of every visible item in pList, descendants included, into the
        /// row recorded for its ID and unhides that row; IDs with no recorded row are skipped. Rows
        /// for items that are absent or not visible keep their state, so after RefreshGrid they
        /// stay hidden.
        /// </summary>
        public void UpdateGrid(DiscountItemList pList, bool bIsProjectSelected = true, string pDrawingSelected = "")
        {
            var idHash = new Hashtable();
            CreateHashID(pList, ref idHash);

            // loop through the table and update the changed
            foreach (var key in idHash.Keys)
            {
                if (!ItemIDToRowIndex.ContainsKey(key)) 
                    continue;

                // The stored index is an int, so the parse normally succeeds; a value that does
                // not parse skips the item.
                var rInd = ItemIDToRowIndex[key].ToString();
                var ind = -1;
                if (!int.TryParse(rInd, out ind)) 
                    continue;

                var item = (DiscountItem) idHash[key];
                ultraGridDevices.Rows[ind].Cells[Const.GRID_COLUMN_ACTUAL_DISCOUNT].Value = item.ActualDiscount;
                ultraGridDevices.Rows[ind].Cells[Const.GRID_COLUMN_FINAL_PRICE].Value = item.FinalPrice;
                ultraGridDevices.Rows[ind].Cells[Const.GRID_COLUMN_SELECT].Value = item.Selected;
                ultraGridDevices.Rows[ind].Cells[Const.GRID_COLUMN_SPECIFIC_DISCOUNT].Value =
                    item.SpecificDiscount;
                ultraGridDevices.Rows[ind].Cells[Const.GRID_COLUMN_SPECIFIC_DISCOUNT].Appearance =
                    GetAppearance(item);
                ultraGridDevices.Rows[ind].Hidden = false;

                // The drawing cell's tooltip repeats its full text, which may be wider than the
                // 75-pixel column.
                ultraGridDevices.Rows[ind].Cells[Const.GRID_COLUMN_DRAWING].ToolTipText =
                    ultraGridDevices.Rows[ind].Cells[Const.GRID_COLUMN_DRAWING].Value.ToString();

                if (ScopeMode != ScopeMode.Instance)
                    continue;

                // When the item has a mapping for the chosen drawing, the quantity cell and the
                // final price cell take the mapped qty and currency text; otherwise the item's own
                // Quantity and FinalPrice stay. For example, a mapping that returns true with qty
                // 4 shows 4 instead of item.Quantity.
                var qty = 0;
                var currency = string.Empty;
                var bMapQty = item.GetMapDrawingToQty(pDrawingSelected, out qty, out currency);
                ultraGridDevices.Rows[ind].Cells[Const.GRID_COLUMN_QUANTITY].Value = bMapQty ? qty : item.Quantity;
                ultraGridDevices.Rows[ind].Cells[Const.GRID_COLUMN_FINAL_PRICE].Value =
                    bMapQty ? currency : item.FinalPrice;

                // The custom group follows the same rule: the drawing's mapped group when one
                // exists, else item.CustomGroup.
                var group = string.Empty;
                var bMapGroup = item.GetMapDrawingToCustomGroup(pDrawingSelected, out group);
                var custGroup = bMapGroup ? group : item.CustomGroup;

                ultraGridDevices.Rows[ind].Cells[Const.GRID_COLUMN_CUSTOM_GROUP].Value =
                    custGroup;
            }
        }

        /// <summary>
        /// Collects visible items by ID from the whole tree, depth first, so the first visible item
        /// with a given ID wins. Visible children of a hidden parent are still collected. Because
        /// of the ContainsKey check, visiting the same children again adds nothing.
        /// </summary>
        internal static Hashtable CreateHashID(DiscountItemList pList, ref Hashtable idHash)
        {
            foreach (var item in pList.Items)
            {
                if (item.Visiable && !idHash.ContainsKey(item.ID))
                    idHash[item.ID] = item;
                if (item.HasChildren)
                    foreach (var child in item.Children.Items)
                        CreateHashID(item.Children, ref idHash);
            }
            return idHash;
        }
        
        /// <summary>
        /// A null type falls back to string, and null or empty names fall back to an empty string;
        /// columns are never unique, so the table itself puts no constraint on repeated IDs.
        /// </summary>
        internal DataColumn CreateColumn(string pColName, string pCaption, Type type, bool bReadOnly)
        {
            var dCol = new DataColumn
            {
                DataType = type != null ? type : typeof(string),
                ColumnName = string.IsNullOrEmpty(pColName) ? string.Empty : pColName,
                Caption = string.IsNullOrEmpty(pCaption) ? string.Empty : pCaption,
                ReadOnly = bReadOnly,
                Unique = false
            };
            return dCol;
        }

        /// <summary>
        /// Column order here becomes the grid's column order; the ID column is added first and the
        /// select column second.
        /// </summary>
        internal void InitMainTbl(DataTable pTbl)
        {
            if (pTbl == null) 
                return;

            var dCol = CreateColumn(Const.GRID_COLUMN_ID, " ", typeof(string), false);
            pTbl.Columns.Add(dCol);

            dCol = CreateColumn(Const.GRID_COLUMN_SELECT, " ", typeof(bool), false);
            pTbl.Columns.Add(dCol);
            
            dCol = CreateColumn(Const.GRID_COLUMN_INSTANCE_NAME, Const.GRID_NAME_LABEL, typeof(string), false);
            pTbl.Columns.Add(dCol);

            dCol = CreateColumn(Const.GRID_COLUMN_VENDOR, Const.GRID_VENOR_LABEL, typeof(string), false);
            pTbl.Columns.Add(dCol);

            dCol = CreateColumn(Const.GRID_COLUMN_DRAWING, Const.GRID_DRAWING_LABEL, typeof(string), false);
            pTbl.Columns.Add(dCol);
            
            dCol = CreateColumn(Const.GRID_COLUMN_CUSTOM_GROUP, Const.GRID_CUSTOM_GROUP_LABEL, typeof(string), false);
            pTbl.Columns.Add(dCol);
            
            dCol = CreateColumn(Const.GRID_COLUMN_PRODUCT_CATEGORY, Const.GRID_CATEGORY_LABEL, typeof(string), false);
            pTbl.Columns.Add(dCol);

            dCol = CreateColumn(Const.GRID_COLUMN_UNIT_PRICE, Const.GRID_UNIT_PRICE_LABEL, typeof(string), false);
            pTbl.Columns.Add(dCol);

            dCol = CreateColumn(Const.GRID_COLUMN_CURRENCY, Const.GRID_CURRENCY_LABEL, typeof(string), false);
            pTbl.Columns.Add(dCol);
            
            // Both discount columns are float so the grid edits them as numbers, while unit and
            // final price are strings that can hold text such as the no-price markers or a
            // currency value.
            dCol = CreateColumn(Const.GRID_COLUMN_SPECIFIC_DISCOUNT, Const.GRID_SPECIFIC_DISCOUNT_LABEL, typeof(float), false);
            pTbl.Columns.Add(dCol);

            dCol = CreateColumn(Const.GRID_COLUMN_ACTUAL_DISCOUNT, Const.GRID_ACTUAL_DISCOUNT_LABEL, typeof(float), false);
            pTbl.Columns.Add(dCol);

            dCol = CreateColumn(Const.GRID_COLUMN_QUANTITY, Const.GRID_QUANTITY_LABEL, typeof(int), false);
            pTbl.Columns.Add(dCol);

            dCol = CreateColumn(Const.GRID_COLUMN_FINAL_PRICE, Const.GRID_FINAL_PRICE_LABEL, typeof(string), false);
            pTbl.Columns.Add(dCol);
        }

        /// <summary>
        /// Appends one row for pItem, then recurses into its children, so each subtree directly
        /// follows its parent. Example: parent A with children B and C, then D, gives rows A=0,
        /// B=1, C=2, D=3.
        /// </summary>
        public void FillMainTbl(DiscountItem pItem, DataTable pTbl)
        {
            if (pItem == null || pTbl == null) 
                return;

            var dRow = pTbl.NewRow();
            dRow[Const.GRID_COLUMN_ID] = pItem.ID;
            dRow[Const.GRID_COLUMN_SELECT] = false;
            dRow[Const.GRID_COLUMN_INSTANCE_NAME] = pItem.InstanceName;
            dRow[Const.GRID_COLUMN_VENDOR] = pItem.Vendor;
            dRow[Const.GRID_COLUMN_DRAWING] = pItem.DrawingNames != null ? pItem.DrawingNames : string.Empty;
            dRow[Const.GRID_COLUMN_CUSTOM_GROUP] = pItem.CustomGroup;
            dRow[Const.GRID_COLUMN_PRODUCT_CATEGORY] = pItem.Category;
            dRow[Const.GRID_COLUMN_UNIT_PRICE] = pItem.UnitPrice;
            dRow[Const.GRID_COLUMN_CURRENCY] = pItem.Currency;
            dRow[Const.GRID_COLUMN_SPECIFIC_DISCOUNT] = pItem.SpecificDiscount;
            dRow[Const.GRID_COLUMN_ACTUAL_DISCOUNT] = pItem.ActualDiscount;
            dRow[Const.GRID_COLUMN_QUANTITY] = pItem.Quantity;
            dRow[Const.GRID_COLUMN_FINAL_PRICE] = pItem.FinalPrice;

            // Rows.Count before the Add is the index the new row will take; Hashtable.Add throws
            // if the same ID appears twice in the tree.
            ItemIDToRowIndex.Add(pItem.ID, pTbl.Rows.Count);
            RowToItem.Add(dRow, pItem);
            pTbl.Rows.Add(dRow);

            if (pItem.Children != null) 
                foreach (var child in pItem.Children.Items)
                    FillMainTbl(child, pTbl);
        }

        /// <summary>
        /// Sets the select cell of each shown row to bCheck and copies the value onto the bound
        /// item; BeginUpdate and EndUpdate hold painting until all rows are changed.
        /// </summary>
        internal void CheckAll(bool bCheck)
        {
            if (ultraGridDevices.Rows.Count == 0 || ultraGridDevices.Rows[0].Cells[0] == null)
                return;

            ultraGridDevices.BeginUpdate();
            // True only when the first grid column is the select column.
            var keyIsSelected = ultraGridDevices.Rows[0].Cells[0].Column.Key.Equals(Const.GRID_COLUMN_SELECT);
            foreach (var row in ultraGridDevices.Rows)
            {
                // Rows that are hidden or filtered out have VisibleIndex -1 and are left as they
                // are.
                if (row.VisibleIndex == -1) 
                    continue;
                
                bool oldState;
                var state = false;
                // A row is left unchanged when its value parses, differs from bCheck, the flag
                // above is false and the value is false. Traced: bCheck true with a false cell
                // skips the row, while bCheck false with a true cell sets it to false.
                if (bool.TryParse(row.Cells[Const.GRID_COLUMN_SELECT].Value.ToString(), out oldState) &&
                    oldState != bCheck && !keyIsSelected &&
                    bool.TryParse(row.Cells[Const.GRID_COLUMN_SELECT].Value.ToString(), out state) && !state)
                {
                    continue;
                }

                row.Cells[Const.GRID_COLUMN_SELECT].Value = bCheck;

                // ListIndex maps the grid row back to its _DTbl row, and RowToItem maps that row
                // to the item; a negative index yields no item.
                var item = row.ListIndex >= 0 ? RowToItem[_DTbl.Rows[row.ListIndex]] as DiscountItem : null;
                if (item != null)
                    item.Selected = bCheck;
            }
            ultraGridDevices.EndUpdate();
        }

        /// <summary>
        /// The return value says whether the scan could run, and bAllChecked holds its answer.
        /// Cells that do not parse as bool are ignored, and the first false one ends the scan with
        /// bAllChecked false. An empty grid, or one whose cells never parse, reports all checked.
        /// </summary>
        internal bool AllChecked(ref bool bAllChecked)
        {
            if (ultraGridDevices.Rows == null || ultraGridDevices.Rows.Count > 0 && ultraGridDevices.Rows[0].Cells[0] == null)
                return false;

            bAllChecked = true; // assume all are checked

            foreach (var row in ultraGridDevices.Rows)
            {
                var state = false;
                if (!bool.TryParse(row.Cells[0].Value.ToString(), out state)) 
                    continue;

                bAllChecked = state;   // for a break here
                if (bAllChecked)
                    continue;

                bAllChecked = false;
                return true;
            }
            return true;
        }

        /// <summary>
        /// Works like AllChecked on column pColInd: the first cell parsing as true ends the scan
        /// with bAllUnchecked false. Unparsable and false cells are passed over, so an empty grid
        /// reports all unchecked.
        /// </summary>
        internal bool AllUnchecked(int pColInd, ref bool bAllUnchecked)
        {
            if (ultraGridDevices.Rows == null || ultraGridDevices.Rows.Count > 0 && ultraGridDevices.Rows[0].Cells[pColInd] == null)
                return false;

            bAllUnchecked = true; // assume all are unchecked

            foreach (var row in ultraGridDevices.Rows)
            {
                bool state;
                if (!bool.TryParse(row.Cells[pColInd].Value.ToString(), out state))
                    continue;

                if (!state) 
                    continue;

                bAllUnchecked = state; // for a break here
                if (!bAllUnchecked)
                    continue;

                bAllUnchecked = false;
                return true;
            }
            return true;
        }

        // dual features for Check/Uncheck All
        public ContextMenuStrip CreateCheckUnCheckContextMenu(bool bCheck)
        {
            // bCheck true leaves only Uncheck All visible and false only Check All; the ampersands
            // mark the keyboard mnemonics.
            var contextMenu = new ContextMenuStrip();
            contextMenu.Closed +=
                new ToolStripDropDownClosedEventHandler(contextMenu_Closed);

            var menuItem = contextMenu.Items.Add("&Check All", null, OnCheckAll);
            var unCheckItem = contextMenu.Items.Add("&Uncheck All", null, OnUncheckAll);
            if (!bCheck)
            {
                unCheckItem.Visible = false;
                return contextMenu;
            }

            menuItem.Visible = false;
            return contextMenu;
        }
        #endregion
        #region Main Grid events and related methods
        /// <summary>
        /// Runs each time a data source is bound. Widths are in pixels. The ID column is hidden,
        /// yet RefreshGrid still reads its cells. The actual discount column is hidden as well.
        /// </summary>
        internal void ultraGridDevices_InitializeLayout(object sender, InitializeLayoutEventArgs e)
        {
            // Two header lines give room for captions that wrap.
            ultraGridDevices.DisplayLayout.Bands[0].ColHeaderLines = 2;

            ultraGridDevices.DisplayLayout.Override.TipStyleScroll = TipStyle.Hide;

            ultraGridDevices.DisplayLayout.Bands[0].Columns[Const.GRID_COLUMN_ID].Width = 1;    
            ultraGridDevices.DisplayLayout.Bands[0].Columns[Const.GRID_COLUMN_SELECT].Width = 30;   
            ultraGridDevices.DisplayLayout.Bands[0].Columns[Const.GRID_COLUMN_INSTANCE_NAME].Width = 100;  
            ultraGridDevices.DisplayLayout.Bands[0].Columns[Const.GRID_COLUMN_VENDOR].Width = 75;   
            ultraGridDevices.DisplayLayout.Bands[0].Columns[Const.GRID_COLUMN_DRAWING].Width = 75;  
            ultraGridDevices.DisplayLayout.Bands[0].Columns[Const.GRID_COLUMN_CUSTOM_GROUP].Width = 85;  
            ultraGridDevices.DisplayLayout.Bands[0].Columns[Const.GRID_COLUMN_PRODUCT_CATEGORY].Width = 90;   
            ultraGridDevices.DisplayLayout.Bands[0].Columns[Const.GRID_COLUMN_UNIT_PRICE].Width = 60;   
            ultraGridDevices.DisplayLayout.Bands[0].Columns[Const.GRID_COLUMN_CURRENCY].Width = 60;   
            ultraGridDevices.DisplayLayout.Bands[0].Columns[Const.GRID_COLUMN_SPECIFIC_DISCOUNT].Width = 75;   
            ultraGridDevices.DisplayLayout.Bands[0].Columns[Const.GRID_COLUMN_ACTUAL_DISCOUNT].Width = 75;
            ultraGridDevices.DisplayLayout.Bands[0].Columns[Const.GRID_COLUMN_QUANTITY].Width = 60;   
            ultraGridDevices.DisplayLayout.Bands[0].Columns[Const.GRID_COLUMN_FINAL_PRICE].Width = 70;

            ultraGridDevices.DisplayLayout.Bands[0].Columns[Const.GRID_COLUMN_ID].Hidden = true;

            ultraGridDevices.DisplayLayout.Bands[0].Columns[Const.GRID_COLUMN_UNIT_PRICE].CellAppearance.TextHAlign = HAlign.Right;
            ultraGridDevices.DisplayLayout.Bands[0].Columns[Const.GRID_COLUMN_CURRENCY].CellAppearance.TextHAlign = HAlign.Right;
            ultraGridDevices.DisplayLayout.Bands[0].Columns[Const.GRID_COLUMN_SPECIFIC_DISCOUNT].CellAppearance.TextHAlign = HAlign.Right;
            ultraGridDevices.DisplayLayout.Bands[0].Columns[Const.GRID_COLUMN_ACTUAL_DISCOUNT].Hidden = true;

            ultraGridDevices.DisplayLayout.Bands[0].Columns[Const.GRID_COLUMN_CUSTOM_GROUP].Hidden = !ShowGroupColumn;

            ultraGridDevices.DisplayLayout.Bands[0].Columns[Const.GRID_COLUMN_ACTUAL_DISCOUNT].CellAppearance.TextHAlign = HAlign.Right;

            ultraGridDevices.DisplayLayout.Bands[0].Columns[Const.GRID_COLUMN_QUANTITY].CellAppearance.TextHAlign = HAlign.Right;
            ultraGridDevices.DisplayLayout.Bands[0].Columns[Const.GRID_COLUMN_FINAL_PRICE].CellAppearance.TextHAlign = HAlign.Right;
        }

        private void contextMenu_Closed(object sender, ToolStripDropDownClosedEventArgs e)
        {
            var menu = (ContextMenuStrip)sender;
        }

        /// <summary>
        /// Updates cells and items first, then notifies the owner; EventRowsSelected must be
        /// assigned, or the call throws.
        /// </summary>
        internal void OnCheckAll(object sender, System.EventArgs e)
        {
            CheckAll(true);
            EventRowsSelected.Invoke(sender);
        }

        internal void OnUncheckAll(object sender, System.EventArgs e)
        {
            CheckAll(false);
            EventRowsSelected.Invoke(sender);
        }

        /// <summary>
        /// Cancels editing in every data column except select and specific discount, so the other
        /// columns stay read-only even though the layout sets AllowUpdate.
        /// </summary>
        internal void ultraGridDevices_BeforeEnterEditMode(object sender, CancelEventArgs e)
        {
            if (!ultraGridDevices.ActiveCell.Column.Key.Equals(Const.GRID_COLUMN_SELECT) &&
                !ultraGridDevices.ActiveCell.Column.Key.Equals(Const.GRID_COLUMN_SPECIFIC_DISCOUNT) &&
                ultraGridDevices.ActiveRow.Index >= 0)
            {
                e.Cancel = true;
            }

            // Captures the text before editing so CellChange can restore it after a rejected
            // value.
            if (ultraGridDevices.ActiveCell.Column.Key.Equals(Const.GRID_COLUMN_SPECIFIC_DISCOUNT))
                _discountPreviousVal = ultraGridDevices.ActiveCell.Row.Cells[Const.GRID_COLUMN_SPECIFIC_DISCOUNT]
                    .Text.ToLower();
        }

        /// <summary>
        /// Handles each change to a cell's text. A select change updates the item's Selected and
        /// raises EventRowsSelected; a discount change is validated and sets _bCellValueLegal for
        /// AfterExitEditMode.
        /// </summary>
        internal void ultraGridDevices_CellChange(object sender, CellEventArgs e)
        {
            if ( !ultraGridDevices.ActiveRow.IsDataRow )
                return;

            // Reset on every change, so only the latest discount text decides whether leaving edit
            // mode reports it.
            _bCellValueLegal = false;

            if (ultraGridDevices.ActiveCell.Column.Key.Equals(Const.GRID_COLUMN_SELECT))
            {
                bool bSelected;
                string sSelected = ultraGridDevices.ActiveCell.Row.Cells[Const.GRID_COLUMN_SELECT].Text.ToLower();
                if (!bool.TryParse(sSelected, out bSelected))
                    return;

                // ListIndex indexes _DTbl; a negative value means no data row stands behind the
                // grid row.
                var iRind = ultraGridDevices.ActiveCell.Row.ListIndex;
                if (iRind < 0)
                    return;

                var dRow = _DTbl.Rows[iRind];
                if (dRow == null)
                    return;

                if (!RowToItem.ContainsKey(dRow))
                    return;

                ((DiscountItem)RowToItem[dRow]).Selected = bSelected;
                EventRowsSelected.Invoke(sender);
            }

            if (ultraGridDevices.ActiveCell.Column.Key.Equals(Const.GRID_COLUMN_SPECIFIC_DISCOUNT))
            {
                var sDiscount =
                    ultraGridDevices.ActiveCell.Row.Cells[Const.GRID_COLUMN_SPECIFIC_DISCOUNT].Text.ToLower();
                var fDiscount = 0f;

                // Accepted values run from 0 to 100 inclusive: "12.5" passes, while "150", "-1" or
                // "abc" show the error and restore the earlier text.
                if (!float.TryParse(sDiscount, out fDiscount) || !(fDiscount >= 0 && fDiscount <= 100))
                {
                    EventMessage(this, Const.SET_DISCOUNT_WRONG_VALUE,
                        Const.SET_DISCOUNT_MESSAGE_CAPTION, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    ultraGridDevices.ActiveCell.Row.Cells[Const.GRID_COLUMN_SPECIFIC_DISCOUNT].Value =
                        _discountPreviousVal;
                    return;
                }
                _bCellValueLegal = true;
            }
        }

        /// <summary>
        /// Reports the discount only after CellChange accepted it, and clears the flag first so a
        /// later exit without a new change sends nothing.
        /// </summary>
        internal void ultraGridDevices_AfterExitEditMode(object sender, EventArgs ags)
        {
            if (!ultraGridDevices.ActiveRow.IsDataRow)
                return;

            if (ultraGridDevices.ActiveCell.Column.Key.Equals(Const.GRID_COLUMN_SPECIFIC_DISCOUNT))
            {
                if (!_bCellValueLegal) return; _bCellValueLegal = false;

                var sDiscount =
                    ultraGridDevices.ActiveCell.Row.Cells[Const.GRID_COLUMN_SPECIFIC_DISCOUNT].Text.ToLower();
                var fDiscount = 0f;
                // The text already passed validation in CellChange, so the parse result is not
                // checked again.
                float.TryParse(sDiscount, out fDiscount);

                var iRind = ultraGridDevices.ActiveCell.Row.ListIndex;
                if (iRind < 0)
                    return;

                var dRow = _DTbl.Rows[iRind];
                if (dRow == null)
                    return;

                if (!RowToItem.ContainsKey(dRow))
                    return;

                var item = (DiscountItem)RowToItem[dRow];
                EventSetDisocuntItem(sender, item.ID, fDiscount);
            }
        }
        #endregion

        #region Utilities
        /// <summary>
        /// Returns a new Appearance on each call, so cells do not share one object. Since
        /// &amp;&amp; binds tighter than ||, bold applies to null items, or to chassis items in
        /// Instance scope; a chassis item in another scope gets black, regular text.
        /// </summary>
        internal Infragistics.Win.Appearance GetAppearance(DiscountItem item)
        {
            if (item == null)
                return null;

            var appearance = new Infragistics.Win.Appearance();

            // set text color to black or red
            appearance.ForeColor = item.IsNull ? Color.Red : Color.Black;

            // set item font to Bold if null or if it's chassis card and current scope is project group
            appearance.FontData.Bold = item.IsNull ||
                                       item.IsChassis && ScopeMode == ScopeMode.Instance
                ? DefaultableBoolean.True
                : DefaultableBoolean.False;

            return appearance;
        }
        #endregion
    }
}
