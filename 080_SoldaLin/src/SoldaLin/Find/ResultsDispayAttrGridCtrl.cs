/*
 * Shows the attributes of a QueryObject in an editable grid, one row per attribute with a
 * non-empty key, where the user can rename display names, toggle Show and Auto Replace, and
 * reorder rows. Init must run first: it builds a five-column table, binds it to the grid, and so
 * raises InitializeLayout. LoadGrid then fills the rows from obj.GetAttributes(). Each row keeps
 * the dictionary's own AttributeProperty object in a hidden wrapper column, and the cell-update
 * handlers write edits onto that object, so UpdateAttributes can hand the edited dictionary back.
 * Moving rows with the buttons or by drag-and-drop renumbers ResultIndex by grid position, and
 * Revert only raises RestorToDefault.
 */
using Infragistics.Win.UltraWinGrid;
using ZenviNo;
using MitaVel;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

namespace SoldaLin.Find
{
    public partial class ResultsDispayAttrGridCtrl : UserControl
    {
        /// <summary>
        /// Replaced with a new DataSet each time InitGridDS runs; the grid is bound to it rather
        /// than to MainTbl directly.
        /// </summary>
        private DataSet _DS;

        public DataTable MainTbl { get; private set; }
        /// <summary>
        /// Holds the dictionary from the last LoadGrid. The duplicate-name check and
        /// UpdateAttributes both read it, so it stays null until a load succeeds.
        /// </summary>
        private Dictionary<string, AttributeProperty> AttributeProperties { get; set; }

        FindType _findType;
        /// <summary>
        /// Shows or hides the Auto Replace column, hiding it for FindInLibrary. The setter reads
        /// Bands[0], so the grid must already be bound by Init, and it does nothing when the value
        /// is unchanged.
        /// </summary>
        public FindType findType
        {
            get
            {
                return _findType;
            }
            set
            {
                if (_findType != value)
                {
                    ultraGridQuery.DisplayLayout.Bands[0].Columns[Resource.IDS_AUTO_REPLACE].Hidden = value == FindType.FindInLibrary;
                    _findType = value;
                }
            }
        }

        /// <summary>
        /// The move and revert buttons start disabled; selection, edits and moves enable them
        /// later.
        /// </summary>
        public ResultsDispayAttrGridCtrl()
        {
            InitializeComponent();
            buttonRevert.Enabled = false;
            buttonMoveDown.Enabled = false;
            buttonMoveUp.Enabled = false;
        }

        /// <summary>
        /// _findType is set directly, not through the setter, because the band does not exist yet.
        /// It must be set before InitGridDS, since binding raises InitializeLayout, which reads
        /// findType to hide the Auto Replace column.
        /// </summary>
        public void Init(FindType type)
        {
            _findType = type;
            InitGridDS();
            AddToolTips();
        }

        private void AddToolTips()
        {
            var toolTip = new ToolTip
            {
                AutoPopDelay = 5000,
                InitialDelay = 1000,
                ReshowDelay = 500,
                ShowAlways = true
            };
            toolTip.SetToolTip(buttonMoveDown, "Move Down");
            toolTip.SetToolTip(buttonMoveUp, "Move Up");
            toolTip.SetToolTip(buttonRevert, "Restore to default values");
        }

        private void InitGridDS()
        {
            _DS = null;
            _DS = new DataSet();
            InitMainTbl();
            _DS.Tables.Add(MainTbl);

            // Binding here raises ultraGridQuery_InitializeLayout, which styles the columns by
            // key.
            ultraGridQuery.DataSource = _DS;
        }

        /// <summary>
        /// Returns false when nothing is selected or the block is already at the top or bottom
        /// edge. The edge checks treat rows[0] and the last selected row as the ends of the block.
        /// When moving down, rows are moved from last to first: with rows 3 and 4 selected, 4 goes
        /// to 5 first and 3 then goes to 4, so row 3 never swaps places with row 4.
        /// </summary>
        public bool MoveRows(bool Up)
        {
            if (null == ultraGridQuery.Selected)
                return false;
            var rows = ultraGridQuery.Selected.Rows;
            if (null == rows)
                return false;
            if (0 == rows.Count)
                return false;

            if (Up)
            {
                if (rows[0].Index == 0)
                    return false;

                foreach (UltraGridRow row in rows)
                {
                    ultraGridQuery.Rows.Move(row, row.Index - 1);
                }
            }
            else
            {
                if (ultraGridQuery.Rows.Count - 1 == rows[rows.Count - 1].Index)
                    return false;
                for (int i = rows.Count - 1; i >= 0; i--)
                {
                    ultraGridQuery.Rows.Move(rows[i], rows[i].Index + 1);
                }
            }

            ScrollRowToMiddle(rows[0]);

            // Renumbers every wrapped attribute 0, 1, 2… by its new grid position, so ResultIndex
            // always matches the display order.
            int index = 0;
            foreach (UltraGridRow row in ultraGridQuery.Rows)
            {
                ((AttributeProperty)row.Cells[Resource.IDS_WRAPPER].Value).ResultIndex = index++;
            }

            buttonRevert.Enabled = true;
            // Reuses the selection handler to refresh the move buttons; that handler never reads
            // its event args, so passing null is harmless.
            ultraGridQuery_AfterSelectChange(this, null);

            return true;
        }

        /// <summary>
        /// Counts the visible rows as region height divided by row height, using integer division.
        /// For example, 238 / 20 gives 11 visible rows, so it steps back up to 5 siblings and makes
        /// that row the first one shown, leaving the target near the middle. The walk stops early
        /// at the first row.
        /// </summary>
        private void ScrollRowToMiddle(UltraGridRow row)
        {
            var grid = (UltraGrid)row.Band.Layout.Grid;
            var layoutUI = grid.DisplayLayout.UIElement;
            if (null == layoutUI)
                return;
            var regionUI = layoutUI.GetDescendant(typeof(RowColRegionIntersectionUIElement));
            if (null == regionUI)
                return;
            var rowCnt = regionUI.Rect.Height / row.Height;

            var firstRow = row;
            var n = rowCnt / 2;
            for (int i = 0; i < n; i++)
            {
                if (firstRow.HasPrevSibling(false, true))
                    firstRow = firstRow.GetSibling(SiblingRow.Previous, false, true);
            }

            grid.ActiveRowScrollRegion.FirstRow = firstRow;
        }

        /// <summary>
        /// Clears the table before reloading, so calling this again replaces the rows rather than
        /// appending to them.
        /// </summary>
        public void LoadGrid(QueryObject obj, FindType type)
        {
            MainTbl.Rows.Clear();
            LoadGridRec(obj);

            if(ultraGridQuery.Rows.Count > 0)
                ultraGridQuery.ActiveRow = ultraGridQuery.Rows[0];
        }

        /// <summary>
        /// Replaces AttributeProperties with the object's attributes. On null it returns false and
        /// leaves the grid empty, because LoadGrid has already cleared it.
        /// </summary>
        private bool LoadGridRec(QueryObject obj)
        {
            AttributeProperties = obj.GetAttributes();

            if (AttributeProperties == null)
                return false;

            return LoadGridRec();
        }

        private bool LoadGridRec()
        {
            if (AttributeProperties == null)
                return false;

            // Adding rows through Bands[0].AddNew needs AllowAddNew turned on; it is switched back
            // to No at the end so the user cannot add rows.
            ultraGridQuery.DisplayLayout.Override.AllowAddNew = AllowAddNew.Yes;

            // Suppresses BeforeCellUpdate and AfterCellUpdate while cells are filled, so loading
            // does not trigger the duplicate-name check or enable Revert.
            _lockCellUpdate = true;
            var orderNonBaseRetesControlIndex = 0;

            foreach (var attr in AttributeProperties)
            {
                if (attr.Key != string.Empty)
                {
                    var row = ultraGridQuery.DisplayLayout.Bands[0].AddNew();
                    // Only attributes with ResultIndex -1 take a number from this counter. For
                    // example, entries with -1, 5 and -1 end up with 0, 5 and 1.
                    if (attr.Value.ResultIndex == -1)
                    {
                        attr.Value.ResultIndex = orderNonBaseRetesControlIndex++;
                    }
                    row.Tag = Resource.IDS_RESULTS_DISPLAY_ATTR_TAG;
                    row.Cells[Resource.IDS_WRAPPER].Value = attr.Value;
                    row.Cells[Resource.IDS_ATTRIBUTE].Value = attr.Value.Name;
                    row.Cells[Resource.IDS_ATTR_DISPLAY_NAME].Value = attr.Value.DisplayName;
                    row.Cells[Resource.IDS_ATTR_SHOW].Value = attr.Value.Show;
                    // A null AutoReplace shows as unchecked, and BeforeCellActivate keeps such
                    // cells from being edited.
                    row.Cells[Resource.IDS_AUTO_REPLACE].Value = attr.Value.AutoReplace ?? false;
                }
            }
            _lockCellUpdate = false;

            ultraGridQuery.DisplayLayout.Override.AllowAddNew = AllowAddNew.No;
            return true;
        }

        /// <summary>
        /// Passes the dictionary, with edits already applied to its objects, to the query object,
        /// and always returns true.
        /// </summary>
        public bool UpdateAttributes(QueryObject obj)
        {
            obj.UpdateAttributes(AttributeProperties);
            return true;
        }

        /// <summary>
        /// The order of the columns fixes the indices the handlers test: 0 is the wrapper, 2 the
        /// display name, 3 Show and 4 Auto Replace.
        /// </summary>
        private void InitMainTbl()
        {
            MainTbl = new DataTable("Main Table");

            DataColumn column = CreateColumn(Resource.IDS_WRAPPER, "", typeof(object), true);
            MainTbl.Columns.Add(column);
            column = CreateColumn(Resource.IDS_ATTRIBUTE, "Attribute", typeof(string), true);
            MainTbl.Columns.Add(column);
            column = CreateColumn(Resource.IDS_ATTR_DISPLAY_NAME, "Display Name", typeof(string), false);
            MainTbl.Columns.Add(column);
            column = CreateColumn(Resource.IDS_ATTR_SHOW, "Show", typeof(bool), false);
            MainTbl.Columns.Add(column);
            column = CreateColumn(Resource.IDS_AUTO_REPLACE, "Auto Replace", typeof(bool), false);
            MainTbl.Columns.Add(column);
        }

        private DataColumn CreateColumn(string ColName, string ColCaption, Type type, bool bReadOnly)
        {
            DataColumn myDataColumn = new DataColumn();
            myDataColumn.DataType = type;
            myDataColumn.Caption = ColCaption;
            myDataColumn.ColumnName = ColName;
            myDataColumn.ReadOnly = bReadOnly;
            myDataColumn.Unique = false;
            myDataColumn.AutoIncrement = false;
            return myDataColumn;
        }

        /// <summary>
        /// Called when the grid is bound. It hides the wrapper column, sets the edit and checkbox
        /// styles and the header tooltips, and hides Auto Replace according to findType.
        /// </summary>
        private void ultraGridQuery_InitializeLayout(object sender, InitializeLayoutEventArgs e)
        {
            GridUniqueAppearance.SetGridCellAppearance(ultraGridQuery);
            GridUniqueAppearance.SetSelectedGridRowAppearance(ultraGridQuery);
            GridUniqueAppearance.SetGridHeaderAppearance(ultraGridQuery);
            GridUniqueAppearance.SetGridRowSelectorAppearance(ultraGridQuery);
            ultraGridQuery.DisplayLayout.Override.BorderStyleHeader = Infragistics.Win.UIElementBorderStyle.RaisedSoft;
            ultraGridQuery.DisplayLayout.AutoFitStyle = AutoFitStyle.ResizeAllColumns;
            ultraGridQuery.DisplayLayout.Override.AllowAddNew = AllowAddNew.No;

            e.Layout.Bands[0].Columns[Resource.IDS_WRAPPER].Hidden = true;

            e.Layout.Bands[0].Columns[Resource.IDS_ATTRIBUTE].Style = Infragistics.Win.UltraWinGrid.ColumnStyle.Edit;
            e.Layout.Bands[0].Columns[Resource.IDS_ATTRIBUTE].Header.ToolTipText = "Attribute Name";

            e.Layout.Bands[0].Columns[Resource.IDS_ATTR_DISPLAY_NAME].Style = Infragistics.Win.UltraWinGrid.ColumnStyle.Edit;
            e.Layout.Bands[0].Columns[Resource.IDS_ATTR_DISPLAY_NAME].Header.ToolTipText = "Attribute Display Name in Find Results";

            e.Layout.Bands[0].Columns[Resource.IDS_ATTR_SHOW].Style = Infragistics.Win.UltraWinGrid.ColumnStyle.CheckBox;
            e.Layout.Bands[0].Columns[Resource.IDS_ATTR_SHOW].Header.ToolTipText = "Show in Find Results";

            e.Layout.Bands[0].Columns[Resource.IDS_AUTO_REPLACE].Style = Infragistics.Win.UltraWinGrid.ColumnStyle.CheckBox;
            e.Layout.Bands[0].Columns[Resource.IDS_AUTO_REPLACE].Header.ToolTipText = "Autoreplaced in Find Results";
            e.Layout.Bands[0].Columns[Resource.IDS_AUTO_REPLACE].Header.Appearance.Image = Resource.autoreplace;
            e.Layout.Bands[0].Columns[Resource.IDS_AUTO_REPLACE].Hidden = findType == FindType.FindInLibrary;
        }

        public event RestorToDefaultEventHandler RestorToDefault;
        internal void FireRestorToDefault()
        {
            RestorToDefault?.Invoke(this);
        }

        private void buttonMoveDown_Click(object sender, EventArgs e)
        {
            MoveRows(false);
        }

        private void buttonMoveUp_Click(object sender, EventArgs e)
        {
            MoveRows(true);
        }

        private void buttonRevert_Click(object sender, EventArgs e)
        {
            FireRestorToDefault();
        }

        private void ResultsDispayAttrGridCtrl_Load(object sender, EventArgs e)
        {
            buttonMoveUp.Enabled = false;
            buttonMoveDown.Enabled = false;
        }

        /// <summary>
        /// Cells[0] is the wrapper object. Activation of the Auto Replace column (index 4) is
        /// cancelled for attributes whose AutoReplace is null, so those rows cannot be toggled
        /// there.
        /// </summary>
        private void ultraGridQuery_BeforeCellActivate(object sender, CancelableCellEventArgs e)
        {
            var attrib = (AttributeProperty)ultraGridQuery.Rows[e.Cell.Row.Index].Cells[0].Value;
            if (attrib != null)
            {
                if (!attrib.AutoReplace.HasValue && e.Cell.Column.Index == 4)
                {
                    e.Cancel = true;
                }
            }
        }

        private void ultraGridQuery_CellChange(object sender, CellEventArgs e)
        {
            if (e.Cell.Value == null)
                return;

            // Commits the row as soon as a Show or Auto Replace checkbox changes, so the update
            // handlers run without the user leaving the row.
            if (e.Cell.Column.Index == 3 || e.Cell.Column.Index == 4)
            {
                ultraGridQuery.PerformAction(UltraGridAction.CommitRow);
            }
            if (e.Cell.Column.Key == Resource.IDS_AUTO_REPLACE)
            {
                // The cell text is parsed as a Boolean. Checking Auto Replace makes it the only
                // checked row through SetSelectedCell.
                if (Boolean.Parse(e.Cell.Text) == true)
                {
                    SetSelectedCell(e.Cell);
                }
            }
        }

        /// <summary>
        /// Clears Auto Replace on every row and then sets it on the given cell, so at most one row
        /// ends up checked.
        /// </summary>
        private void SetSelectedCell(UltraGridCell cell)
        {
            if (cell.Value == null)
                return;

            foreach (UltraGridRow row in ultraGridQuery.Rows)
            {
                row.Cells[Resource.IDS_AUTO_REPLACE].Value = false;
            }

            cell.Value = true;
        }

        /// <summary>
        /// Set only while LoadGridRec fills rows; both cell-update handlers return at once while it
        /// is true.
        /// </summary>
        bool _lockCellUpdate;

        /// <summary>
        /// Validates edits to columns 2–4 before they are stored. A new display name is rejected
        /// with a message if any attribute in AttributeProperties already uses exactly that text.
        /// Changes to Auto Replace are always cancelled for the part-number and collection-name
        /// attributes.
        /// </summary>
        private void ultraGridQuery_BeforeCellUpdate(object sender, BeforeCellUpdateEventArgs e)
        {
            if (_lockCellUpdate)
                return;

            if (e.Cell.Column.Index >= 2 && e.Cell.Column.Index <= 4)
            {
                var gridRow = ultraGridQuery.Rows[e.Cell.Row.Index];

                if (gridRow == null)
                    return;

                var cell = gridRow.Cells[0];
                if (cell == null)
                    return;

                var attrib = (AttributeProperty)cell.Value;
                if (attrib == null)
                    return;

                // Renamed by user
                if (e.Cell.Column.Index == 2 && attrib.DisplayName != e.Cell.Text)
                {
                    foreach (KeyValuePair<string, AttributeProperty> attr in AttributeProperties)
                    {
                        if (attr.Value.DisplayName == e.Cell.Text)
                        {
                            MessageBox.Show("Column name '" + attr.Value.DisplayName + "' already exists.\nPlease choose another name.", "Solbetia DesignXpert", MessageBoxButtons.OK, MessageBoxIcon.Error);
                            e.Cancel = true;
                            return;
                        }
                    }
                }
                if (e.Cell.Column.Index == 4)
                {
                    if (attrib.Name == Resource.IDS_PART_NUMBER ||
                        attrib.Name == Resource.IDS_COLL_NAME)
                    {
                        e.Cancel = true;
                        return;
                    }
                }
            }
        }

        /// <summary>
        /// Copies the committed value onto the wrapped AttributeProperty, choosing the field by
        /// column index, and enables Revert; edits to columns 0 and 1 are ignored.
        /// </summary>
        private void ultraGridQuery_AfterCellUpdate(object sender, CellEventArgs e)
        {
            if (_lockCellUpdate)
                return;

            int rowNum = e.Cell.Row.Index;
            var gridRow = ultraGridQuery.Rows[rowNum];

            if (gridRow == null)
                return;

            var cell = gridRow.Cells[0];
            if (cell == null)
                return;

            var attrib = (AttributeProperty)cell.Value;
            if (attrib == null)
                return;

            switch (e.Cell.Column.Index)
            {
                case 2:
                    attrib.DisplayName = e.Cell.Text;
                    buttonRevert.Enabled = true;
                    break;
                case 3:
                    attrib.Show = (bool)e.Cell.Value;
                    buttonRevert.Enabled = true;
                    break;
                case 4:
                    attrib.AutoReplace = (bool)e.Cell.Value;
                    buttonRevert.Enabled = true;
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// On releasing Space in an Auto Replace cell whose value is still false, the cell is
        /// checked and every other row is cleared, which matches the exclusive behaviour of
        /// clicking.
        /// </summary>
        private void ultraGridQuery_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.KeyData != Keys.Space)
                return;

            var activeCell = ultraGridQuery.ActiveCell;
            if (activeCell == null)
                return;

            if (activeCell.Column.Key == Resource.IDS_AUTO_REPLACE)
            {
                if (((bool)activeCell.Value) == false)
                {
                    SetSelectedCell(activeCell);
                }
            }
        }

        /// <summary>
        /// Row deletion is always cancelled, so the row set only changes through LoadGrid.
        /// </summary>
        private void ultraGridQuery_BeforeRowsDeleted(object sender, BeforeRowsDeletedEventArgs e)
        {
            e.Cancel = true;
        }

        /// <summary>
        /// The drag carries the SelectedRowsCollection itself, which DragDrop reads back by type.
        /// </summary>
        private void ultraGridQuery_SelectionDrag(object sender, CancelEventArgs e)
        {
            ultraGridQuery.DoDragDrop(ultraGridQuery.Selected.Rows, DragDropEffects.Move);
        }

        /// <summary>
        /// While dragging within 20 pixels of the grid's top or bottom edge, the grid scrolls one
        /// line so that rows outside the view can be reached.
        /// </summary>
        private void ultraGridQuery_DragOver(object sender, DragEventArgs e)
        {
            e.Effect = DragDropEffects.Move;

            var grid = sender as UltraGrid;
            var clientPoint = grid.PointToClient(new Point(e.X, e.Y));

            if (clientPoint.Y < 20)
            {
                ultraGridQuery.ActiveRowScrollRegion.Scroll(RowScrollAction.LineUp);
            }
            else if (clientPoint.Y > grid.Height - 20)
            {
                ultraGridQuery.ActiveRowScrollRegion.Scroll(RowScrollAction.LineDown);
            }
        }

        /// <summary>
        /// Moves each dragged row to the index of the row under the drop point. If the drop lands
        /// on no row, nothing moves, but the rows are still renumbered and Revert is still enabled.
        /// </summary>
        private void ultraGridQuery_DragDrop(object sender, DragEventArgs e)
        {
            if (e.Data.GetData(typeof(SelectedRowsCollection)) == null)
                return;

            var rowUI = ((Infragistics.Win.UIElement)ultraGridQuery.DisplayLayout.UIElement)
                .ElementFromPoint(ultraGridQuery.PointToClient(new Point(e.X, e.Y)))
                .GetContext(typeof(UltraGridRow), true) as UltraGridRow;
            if (rowUI != null)
            {
                var index = rowUI.Index;

                var rows = (SelectedRowsCollection)e.Data.GetData(typeof(SelectedRowsCollection));
                foreach (UltraGridRow row in rows)
                {
                    ultraGridQuery.Rows.Move(row, index);
                }

                ScrollRowToMiddle(rows[0]);
            }

            int orderNonBaseControlIndex = 0;
            foreach (UltraGridRow row in ultraGridQuery.Rows)
            {
                ((AttributeProperty)row.Cells[Resource.IDS_WRAPPER].Value).ResultIndex = orderNonBaseControlIndex++;
            }

            {
                var rowsCollection = (SelectedRowsCollection)e.Data.GetData(typeof(SelectedRowsCollection));
                // The last dragged row's new index decides both buttons: Move Up is disabled at
                // index 0 and Move Down at the final row.
                buttonMoveUp.Enabled = rowsCollection[rowsCollection.Count - 1].Index == 0 ? false : true;
                buttonMoveDown.Enabled = rowsCollection[rowsCollection.Count - 1].Index == ultraGridQuery.Rows.Count - 1 ? false : true;
                buttonRevert.Enabled = true;
            }
        }

        /// <summary>
        /// Shows the grid if it is hidden and hides it if it is shown.
        /// </summary>
        private void Title_Click(object sender, EventArgs e)
        {
            ultraGridQuery.Visible = ultraGridQuery.Visible == true ? false : true;
        }

        /// <summary>
        /// When rows are selected, Move Up is disabled if the first selected row is at the top, and
        /// Move Down if the last one is at the bottom. With no selection both are enabled, and
        /// MoveRows then returns false.
        /// </summary>
        private void ultraGridQuery_AfterSelectChange(object sender, AfterSelectChangeEventArgs e)
        {
            var uiselected = ultraGridQuery.Selected;
            if (uiselected != null && uiselected.Rows != null && uiselected.Rows.Count != 0)
            {
                buttonMoveUp.Enabled = (uiselected.Rows[0].Index == 0) ? false : true;
                buttonMoveDown.Enabled = (ultraGridQuery.Rows.Count - 1 == uiselected.Rows[uiselected.Rows.Count - 1].Index) ? false : true;
                return;
            }
            buttonMoveUp.Enabled = true;
            buttonMoveDown.Enabled = true;
        }

        /// <summary>
        /// Disables both move buttons when the active row changes while nothing is selected.
        /// </summary>
        private void ultraGridQuery_BeforeRowDeactivate(object sender, CancelEventArgs e)
        {
            var uiselected = ultraGridQuery.Selected;
            if (uiselected == null || uiselected.Rows.Count == 0)
            {
                buttonMoveUp.Enabled = false;
                buttonMoveDown.Enabled = false;
            }
        }
    }
}
