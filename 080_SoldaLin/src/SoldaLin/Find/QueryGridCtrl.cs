/*
 * Edits a query as a grid of filter clauses, one clause per row, backed by MainTbl inside a
 * DataSet that also holds the lists for the drop-down columns. Init sets the find type and builds
 * the DataSet. When the grid lays out its bound band, four UltraCombo editors are created over
 * those list tables and attached to the AND/OR, group, name and operator columns. The combo
 * handlers work in a chain: a group pick clears the row's later cells, a name pick fills the unit
 * and group from the attribute table that QueryManager returns, the unit decides which operator
 * list is loaded before the operator combo opens, and the operator decides whether the value cell
 * is used. Bracket nesting is kept as strings of '(', '|' and ')' in two hidden columns.
 * UpdateBrackets recomputes the Enable flags that guard AddBrackets, RemoveBrackets, RemoveClause
 * and Find, and AttributeChanged tells the host about changes.
 */
using Infragistics.Win;
using Infragistics.Win.UltraWinGrid;
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using ColumnStyle = Infragistics.Win.UltraWinGrid.ColumnStyle;

namespace SoldaLin.Find
{
    public class QueryGridCtrl : UserControl
    {
        /// <summary>
        /// Backing field for findType; Init writes it directly, and every attribute lookup passes
        /// whether it differs from FindType.OptionParts to GetDeviceAttributesDt.
        /// </summary>
        private FindType _findType;    //find type
        /// <summary>
        /// Backing field for EnableFindButton, written only through its setter so a false-to-true
        /// change can raise AttributeChanged.
        /// </summary>
        private bool _enableFindButton = false;

        /// <summary>
        /// InitGridDS replaces it and adds MainTbl first, then the four list tables; the combos
        /// bind to those tables by name, so the names given in the Init methods must match the
        /// SetDataBinding calls.
        /// </summary>
        private DataSet _DS;                    // query data source. It contains all the below tables

        private DataTable _AttrGroupTbl;        // attribute group combo list table
        private DataTable _AttrNameTbl;         // attribute name/value combo list
        private DataTable _OperatorTbl;         // operator combo box list table
        /// <summary>
        /// Holds the nine date operators plus IN; CopyDTData loads it into _OperatorTbl when the
        /// row's unit is neither empty nor the date unit.
        /// </summary>
        private DataTable _OperatorUnitTbl;     // operator table with no unit column
        /// <summary>
        /// Holds the ten text operators, from equal through not blank; loaded into _OperatorTbl
        /// when the row's unit is empty.
        /// </summary>
        private DataTable _OperatorNoUnitTbl;   // operator table with unit
        /// <summary>
        /// Holds nine operators for date units and is also the base that InitOperatorTbl copies
        /// into _OperatorUnitTbl.
        /// </summary>
        private DataTable _OperatorDateTbl;     // operator table with date
        private DataTable _LogicOperTbl;        // query logical operator combo list table
        const int bracketStep = 15;             // number that is used to lighten the light blue bracket background

        /// <summary>
        /// Drop-down editors for the four list columns; they are created and attached only in
        /// ultraGridQuery_InitializeLayout, so they are null until that handler has run.
        /// </summary>
        private UltraCombo _AndOrCombo;
        private UltraCombo _AttrGroupCombo;
        private UltraCombo _AttrNameCombo;
        private UltraCombo _OperatorCombo;

        private System.ComponentModel.IContainer components = null;
        private UltraGrid ultraGridQuery;
        public TableLayoutPanel tableLayoutPanel1;
        private Label labelPredefineQuery;
        private CheckBox checkBoxShowDisplayAttributes;

        /// <summary>
        /// Cleared only by _AndOrCombo_BeforeDropDown; while it is false, the next AfterCellUpdate
        /// indents the AND/OR text once and sets it back to true, so the handler ignores any update
        /// raised by its own write.
        /// </summary>
        private bool _bCellUpdated = true;
        /// <summary>
        /// Group text seen at the last close-up of the group combo; it is one value for the whole
        /// grid, not kept per row.
        /// </summary>
        private string _GroupNameVal = string.Empty;
        /// <summary>
        /// _AttrNameVal and _AttrNameRow record the name and row last handled by _AttrNameChanged;
        /// picking the same name again on that row leaves its operator and value untouched.
        /// </summary>
        private string _AttrNameVal = string.Empty;
        private UltraGridRow _AttrNameRow = null;
        /// <summary>
        /// Group whose names are currently in _AttrNameTbl; null until the first name drop-down
        /// fills it.
        /// </summary>
        private string _AttrNameListGroup = null;
        /// <summary>
        /// Starts true and is set again on each group close-up, so the next name drop-down rebuilds
        /// its list even when the group text is unchanged.
        /// </summary>
        private bool _groupChanged = true;

        /// <summary>
        /// Builds only the child controls. Init must run before the grid is used, because the
        /// DataSet and the combos do not exist until then.
        /// </summary>
        public QueryGridCtrl()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Stores the type in the field rather than through findType, so no AttributeChanged is
        /// raised here; InitGridDS then loads the group list for this type.
        /// RadioButtonChangedGridUpdates must follow InitGridDS because it reads the columns of the
        /// bound band.
        /// </summary>
        public void Init(FindType type)
        {
            _findType = type;
            InitGridDS();
            RadioButtonChangedGridUpdates();
        }

        /// <summary>
        /// Attaches a tooltip to the display-attributes check box. The delays are in milliseconds,
        /// so the tip appears after 1 s, hides after 5 s and reshows after 0.5 s.
        /// </summary>
        private void AddToolTips()
        {
            ToolTip toolTip1 = new ToolTip();

            // Set up delays for the ToolTip. 
            toolTip1.AutoPopDelay = 5000;
            toolTip1.InitialDelay = 1000;
            toolTip1.ReshowDelay = 500;
            toolTip1.ShowAlways = true;

            toolTip1.SetToolTip(checkBoxShowDisplayAttributes, "Expand result display attributes table");
        }

        /// <summary>
        /// Rebuilds every table on each call. The grid is bound to the DataSet last, once every
        /// table that the grid and the combos need is in place; the layout code treats band 0 as
        /// MainTbl's columns.
        /// </summary>
        private void InitGridDS()
        {
            _DS = null;
            _DS = new DataSet();

            InitMainTbl();
            _DS.Tables.Add(MainTbl);

            InitAttrGroupTbl();
            InitAttrNameTbl();
            InitOperatorTbl();
            InitLogicOperTbl();

            _DS.Tables.Add(_LogicOperTbl);
            _DS.Tables.Add(_OperatorTbl);
            _DS.Tables.Add(_AttrGroupTbl);
            _DS.Tables.Add(_AttrNameTbl);

            ultraGridQuery.DataSource = _DS;
        }

        /// <summary>
        /// Replaces all clauses with the saved query's items, or leaves none when obj is null. It
        /// then appends one blank row, makes the first row active and raises AttributeChanged.
        /// Clearing MainTbl also drops the default row that InitMainTbl added.
        /// </summary>
        public void LoadGrid(FindType findType, MitaVel.QueryObject obj)
        {
            // The setter shows the name in the header label, or the plain title when there is no
            // name.
            queryName = (obj == null) ? string.Empty : obj.QueryName;

            MainTbl.Rows.Clear();

            if (obj != null)
            {
                LoadGridRec(obj.AdvancedOptions);
            }

            //add an extra empty row at the bottom of the grid to trigger the AddNew function of the grid
            ultraGridQuery.DisplayLayout.Bands[0].AddNew();
            if (ultraGridQuery.Rows.Count > 0)
            {
                ultraGridQuery.ActiveRow = ultraGridQuery.Rows[0];
            }

            FireAttributeChanged();
        }

        /// <summary>
        /// Walks the saved tree depth first. Items with CustomAttr true add no row of their own;
        /// their children are loaded in their place. Every other item becomes one grid row, in tree
        /// order, tagged as predefined. If an item has no group and the query manager or its
        /// attribute table is missing, the method returns and the remaining items are not loaded.
        /// </summary>
        private void LoadGridRec(List<MitaVel.QueryTreeItem> list)
        {
            if (list == null)
                return;
            foreach (var item in list)
            {
                if (item.CustomAttr == true)
                {
                    LoadGridRec(item.Items);
                    continue;
                }
                var row = ultraGridQuery.DisplayLayout.Bands[0].AddNew();
                row.Selected = true;

                // The tag lets _AttrNameChanged keep this row's saved operator and value the first
                // time its name is handled.
                row.Tag = Resource.IDS_PREDEFINED_QUERY_TAG;

                row.Cells[Resource.IDS_BRACKET_OPEN].Value = item.BracketsOpen;
                row.Cells[Resource.IDS_LOGIC_OPERATOR].Value = item.LogicOperator;

                // A saved item with no group gets the group of the first attribute row with the
                // same name, or "Design" when none matches; the item itself is updated, not just
                // the cell.
                if (item.AttrGroup == string.Empty)
                {
                    var qmgr = NNetDX.QueryBuilder.QueryManager.Instance;
                    if (qmgr == null) return;
                    var attrs = qmgr.GetDeviceAttributesDt(findType != FindType.OptionParts);
                    if (attrs == null) return;

                    var groupQuery = from DataRow Row in attrs.AsEnumerable()
                                     where Row.Field<string>("ATTRIBUTE_NAME") == item.AttrName
                                     select Row["GROUP_NAME"].ToString();
                    if (groupQuery.Count() > 0)
                    {
                        item.AttrGroup = groupQuery.First();
                    }
                    else
                    {
                        item.AttrGroup = "Design";
                    }
                }

                row.Cells[Resource.IDS_ATTR_GROUP].Value = item.AttrGroup;
                row.Cells[Resource.IDS_ATTR_NAME].Value = item.AttrName;
                row.Cells[Resource.IDS_OPERATOR].Value = item.Operator;
                row.Cells[Resource.IDS_ATTR_VALUE].Value = item.AttrVal;
                row.Cells[Resource.IDS_UNIT].Value = item.Unit;
                row.Cells[Resource.IDS_BRACKET_CLOSE].Value = item.BracketsClose;

                // With false, a date unit only switches the value cell to a date editor and keeps
                // the saved value; other units reset the editor to the default.
                SetColumnStyle(row.Cells, false);
            }
        }

        // Main data table. It is a table of all filter conditions, maps to filter clause grid.
        private void InitMainTbl()
        {
            // Builds eight string columns in a fixed order, so their indexes are 0 open bracket, 1
            // AND/OR, 2 group, 3 name, 4 operator, 5 value, 6 unit and 7 close bracket.
            // UpdateFindLegal relies on index 5 being the value column.
            MainTbl = new DataTable("Main Table");

            //temp data table
            DataColumn column = CreateColumn(Resource.IDS_BRACKET_OPEN, " ", typeof(System.String), false);
            MainTbl.Columns.Add(column);

            column = CreateColumn(Resource.IDS_LOGIC_OPERATOR, "AND/OR", typeof(System.String), false);
            MainTbl.Columns.Add(column);

            column = CreateColumn(Resource.IDS_ATTR_GROUP, "Attribute Group", typeof(System.String), false);
            MainTbl.Columns.Add(column);

            column = CreateColumn(Resource.IDS_ATTR_NAME, "Attribute", typeof(System.String), false);
            MainTbl.Columns.Add(column);

            column = CreateColumn(Resource.IDS_OPERATOR, Resource.IDS_OPERATOR, typeof(System.String), false);
            MainTbl.Columns.Add(column);

            column = CreateColumn(Resource.IDS_ATTR_VALUE, "Value", typeof(System.String), false);
            MainTbl.Columns.Add(column);

            column = CreateColumn(Resource.IDS_UNIT, Resource.IDS_UNIT, typeof(System.String), false);
            MainTbl.Columns.Add(column);

            column = CreateColumn(Resource.IDS_BRACKET_CLOSE, " ", typeof(System.String), false);
            MainTbl.Columns.Add(column);

            //add one empty row to main table
            DataRow row = MainTbl.NewRow();
            row[Resource.IDS_BRACKET_OPEN] = "";
            row[Resource.IDS_ATTR_GROUP] = "All";
            row[Resource.IDS_ATTR_NAME] = "";
            row[Resource.IDS_OPERATOR] = "";
            row[Resource.IDS_UNIT] = "";
            row[Resource.IDS_BRACKET_CLOSE] = "";
            row[Resource.IDS_LOGIC_OPERATOR] = "";
            MainTbl.Rows.Add(row);
        }

        // Create the data column to DataTable
        private DataColumn CreateColumn(string ColName, string ColCaption, Type type, bool bReadOnly)
        {
            DataColumn column = new DataColumn();

            column.DataType = type;
            column.Caption = ColCaption;
            column.ColumnName = ColName;
            column.ReadOnly = bReadOnly;
            column.Unique = false;
            column.AutoIncrement = false;

            return column;
        }

        //Attribute Group combo list table
        private void InitAttrGroupTbl()
        {
            var qmgr = NNetDX.QueryBuilder.QueryManager.Instance;
            if (qmgr == null) return;
            var attrs = qmgr.GetDeviceAttributesDt(findType != FindType.OptionParts);
            if (attrs == null) return;

            var attrGroupQuery = from row in attrs.AsEnumerable() select row["GROUP_NAME"];

            if (_AttrGroupTbl == null)
            {
                DataColumn column = CreateColumn(Resource.IDS_ATTR_GROUP, "Group Name", typeof(System.Object), true);
                _AttrGroupTbl = new DataTable("AttrGroupTbl");
                _AttrGroupTbl.Columns.Add(column);
            }
            _AttrGroupTbl.Rows.Clear();

            _AttrGroupTbl.Rows.Add(new object[] { "All" });

            foreach (var attrs1 in attrGroupQuery.Distinct())
            {
                // DBNull becomes an empty string through ToString, so missing group names are
                // skipped as well.
                if (!(attrs1.ToString().Equals(string.Empty)))
                    _AttrGroupTbl.Rows.Add(new object[] { attrs1.ToString() });
            }
        }

        //Attribute Name combo list table
        private void InitAttrNameTbl()
        {
            _AttrNameTbl = new DataTable("AttrNameTbl");

            DataColumn column = CreateColumn(Resource.IDS_ATTR_NAME, "Attribute Name", typeof(System.Object), true);
            _AttrNameTbl.Columns.Add(column);
        }

        // Operator combo list table
        private void InitOperatorTbl()
        {
            _OperatorTbl = new DataTable(Resource.IDS_OPERATOR);

            DataColumn column = CreateColumn(Resource.IDS_OPERATOR, Resource.IDS_OPERATOR, typeof(System.Object), true);
            _OperatorTbl.Columns.Add(column);

            _OperatorDateTbl = new DataTable();

            _OperatorDateTbl.Columns.Add(CreateColumn(Resource.IDS_OPERATOR, Resource.IDS_OPERATOR, typeof(System.Object), true));

            _OperatorDateTbl.Rows.Add(new object[] { MitaVel.Resource.IDS_FIND_OPERATOR_EQUAL });
            _OperatorDateTbl.Rows.Add(new object[] { MitaVel.Resource.IDS_FIND_OPERATOR_NOT_EQUAL });
            _OperatorDateTbl.Rows.Add(new object[] { MitaVel.Resource.IDS_FIND_OPERATOR_SMALLER });
            _OperatorDateTbl.Rows.Add(new object[] { MitaVel.Resource.IDS_FIND_OPERATOR_BIGGER });
            _OperatorDateTbl.Rows.Add(new object[] { MitaVel.Resource.IDS_FIND_OPERATOR_SMALLER_EQUAL });
            _OperatorDateTbl.Rows.Add(new object[] { MitaVel.Resource.IDS_FIND_OPERATOR_BIGGER_EQUAL });
            _OperatorDateTbl.Rows.Add(new object[] { MitaVel.Resource.IDS_FIND_OPERATOR_SHOW_ONLY });
            _OperatorDateTbl.Rows.Add(new object[] { MitaVel.Resource.IDS_FIND_OPERATOR_BLANK });
            _OperatorDateTbl.Rows.Add(new object[] { MitaVel.Resource.IDS_FIND_OPERATOR_NOT_BLANK });

            _OperatorUnitTbl = new DataTable();
            _OperatorUnitTbl.Columns.Add(CreateColumn(Resource.IDS_OPERATOR, Resource.IDS_OPERATOR, typeof(System.Object), true));

            // The copy comes first and IN is added after it, so IN is the last entry.
            CopyDTData(_OperatorDateTbl, _OperatorUnitTbl);
            _OperatorUnitTbl.Rows.Add(new object[] { MitaVel.Resource.IDS_FIND_OPERATOR_IN });

            _OperatorNoUnitTbl = new DataTable();
            _OperatorNoUnitTbl.Columns.Add(CreateColumn(Resource.IDS_OPERATOR, Resource.IDS_OPERATOR, typeof(System.Object), true));

            _OperatorNoUnitTbl.Rows.Add(new object[] { MitaVel.Resource.IDS_FIND_OPERATOR_EQUAL });
            _OperatorNoUnitTbl.Rows.Add(new object[] { MitaVel.Resource.IDS_FIND_OPERATOR_NOT_EQUAL });
            _OperatorNoUnitTbl.Rows.Add(new object[] { MitaVel.Resource.IDS_FIND_OPERATOR_BEGINS_WITH });
            _OperatorNoUnitTbl.Rows.Add(new object[] { MitaVel.Resource.IDS_FIND_OPERATOR_CONTAINS });
            _OperatorNoUnitTbl.Rows.Add(new object[] { MitaVel.Resource.IDS_FIND_OPERATOR_NOT_BEGINS_WITH });
            _OperatorNoUnitTbl.Rows.Add(new object[] { MitaVel.Resource.IDS_FIND_OPERATOR_NOT_CONTAINS });
            _OperatorNoUnitTbl.Rows.Add(new object[] { MitaVel.Resource.IDS_FIND_OPERATOR_IN });
            _OperatorNoUnitTbl.Rows.Add(new object[] { MitaVel.Resource.IDS_FIND_OPERATOR_SHOW_ONLY });
            _OperatorNoUnitTbl.Rows.Add(new object[] { MitaVel.Resource.IDS_FIND_OPERATOR_BLANK });
            _OperatorNoUnitTbl.Rows.Add(new object[] { MitaVel.Resource.IDS_FIND_OPERATOR_NOT_BLANK });
        }

        /// <summary>
        /// Recomputes the four button flags for the current selection. UpdateClauseRemoveLegal runs
        /// after UpdateBracketsLegal, so its value of EnableRemoveClause is the one that remains.
        /// Passing true lets UpdateFindLegal leave the Find flag unchanged, rather than enable it,
        /// while the value cell is active.
        /// </summary>
        public void UpdateBrackets()
        {
            UpdateBracketsLegal();
            UpdateClauseRemoveLegal();
            UpdateFindLegal(true);
        }

        // Query logical operator combo table
        private void InitLogicOperTbl()
        {
            _LogicOperTbl = new DataTable("AndOrTbl");

            DataColumn column = CreateColumn(Resource.IDS_LOGIC_OPERATOR, "AND / OR", typeof(System.Object), true);
            _LogicOperTbl.Columns.Add(column);

            _LogicOperTbl.Rows.Add(new object[] { "AND" });
            _LogicOperTbl.Rows.Add(new object[] { "OR" });
        }

        /// <summary>
        /// Clears TblTo and appends the IDS_OPERATOR value of each TblFrom row in order; both
        /// tables need that column. The rows are replaced in place, so a combo bound to TblTo keeps
        /// its binding.
        /// </summary>
        private static void CopyDTData(DataTable TblFrom, DataTable TblTo)
        {
            TblTo.Rows.Clear();
            foreach (DataRow row in TblFrom.Rows)
            {
                TblTo.Rows.Add(new object[] { row[Resource.IDS_OPERATOR] });
            }
        }

        //Prepare and init the grid
        private void ultraGridQuery_InitializeLayout(object sender, InitializeLayoutEventArgs e)
        {
            ZenviNo.GridUniqueAppearance.SetGridCellAppearance(this.ultraGridQuery);                //cell appearance
            ZenviNo.GridUniqueAppearance.SetSelectedGridRowAppearance(this.ultraGridQuery);         //select row appearance
            ZenviNo.GridUniqueAppearance.SetGridHeaderAppearance(this.ultraGridQuery);              //Header appearance
            ZenviNo.GridUniqueAppearance.SetGridRowSelectorAppearance(this.ultraGridQuery);         //Row selector appearance

            // Keeps a blank add-row fixed at the bottom of the grid, where new clauses are
            // entered.
            e.Layout.Override.AllowAddNew = AllowAddNew.FixedAddRowOnBottom;

            //hide open bracket column
            e.Layout.Bands[0].Columns[Resource.IDS_BRACKET_OPEN].Hidden = true;
            e.Layout.Bands[0].Columns[Resource.IDS_BRACKET_OPEN].Width = 0;

            //set column width
            e.Layout.Bands[0].Columns[Resource.IDS_LOGIC_OPERATOR].Width = 70;
            e.Layout.Bands[0].Columns[Resource.IDS_ATTR_GROUP].Width = 120;
            e.Layout.Bands[0].Columns[Resource.IDS_ATTR_NAME].Width = 270;
            e.Layout.Bands[0].Columns[Resource.IDS_OPERATOR].Width = 100;
            e.Layout.Bands[0].Columns[Resource.IDS_UNIT].Width = 80;

            //hide close bracket
            e.Layout.Bands[0].Columns[Resource.IDS_BRACKET_CLOSE].Hidden = true;
            e.Layout.Bands[0].Columns[Resource.IDS_BRACKET_CLOSE].Width = 0;

            // The first row's AND/OR cell can be activated but not edited.
            e.Layout.Rows[0].Cells[Resource.IDS_LOGIC_OPERATOR].Activation = Activation.ActivateOnly;

            e.Layout.Bands[0].Columns[Resource.IDS_LOGIC_OPERATOR].Style = ColumnStyle.DropDownList;
            e.Layout.Bands[0].Columns[Resource.IDS_ATTR_GROUP].Style = ColumnStyle.DropDownList;
            e.Layout.Bands[0].Columns[Resource.IDS_ATTR_NAME].Style = ColumnStyle.DropDownList;
            e.Layout.Bands[0].Columns[Resource.IDS_OPERATOR].Style = ColumnStyle.DropDownList;
            // The unit cell can be selected, but ultraGridQuery_BeforeEnterEditMode cancels
            // editing it, so it changes only when a name is chosen.
            e.Layout.Bands[0].Columns[Resource.IDS_UNIT].CellClickAction = CellClickAction.CellSelect;

            e.Layout.Bands[0].Columns[Resource.IDS_LOGIC_OPERATOR].Header.ToolTipText = "Logic Operator";
            e.Layout.Bands[0].Columns[Resource.IDS_ATTR_GROUP].Header.ToolTipText = "Attribute Group";
            e.Layout.Bands[0].Columns[Resource.IDS_ATTR_NAME].Header.ToolTipText = "Attribute Name";
            e.Layout.Bands[0].Columns[Resource.IDS_OPERATOR].Header.ToolTipText = "Operator";
            e.Layout.Bands[0].Columns[Resource.IDS_UNIT].Header.ToolTipText = "Unit";
            e.Layout.Bands[0].Columns[Resource.IDS_ATTR_VALUE].Header.ToolTipText = "Value";

            _AndOrCombo = new UltraCombo();

            _AndOrCombo.DropDownStyle = Infragistics.Win.UltraWinGrid.UltraComboStyle.DropDownList;

            _AndOrCombo.BeforeDropDown += new System.ComponentModel.CancelEventHandler(this._AndOrCombo_BeforeDropDown);
            _AndOrCombo.DisplayLayout.ScrollBounds = ScrollBounds.ScrollToLastItem;
            this.Controls.Add(this._AndOrCombo);
            // Binding by name selects the table that InitLogicOperTbl created as "AndOrTbl".
            _AndOrCombo.SetDataBinding(_DS, "AndOrTbl");
            _AndOrCombo.ValueMember = "";
            _AndOrCombo.DisplayMember = Resource.IDS_LOGIC_OPERATOR;
            _AndOrCombo.DisplayLayout.Bands[0].ColHeadersVisible = false;
            _AndOrCombo.DisplayLayout.Bands[0].Override.AllowAddNew = AllowAddNew.No;
            _AndOrCombo.DisplayLayout.Bands[0].Columns[0].Width = 93;

            _AttrGroupCombo = new UltraCombo();
            _AttrGroupCombo.DropDownStyle = UltraComboStyle.DropDownList;
            _AttrGroupCombo.DisplayLayout.ScrollBounds = ScrollBounds.ScrollToLastItem;
            // Closing this list resets the row's dependent cells. The combo has no BeforeDropDown
            // handler because InitAttrGroupTbl fills its list.
            this._AttrGroupCombo.AfterCloseUp += new System.EventHandler(this._AttrGroupCombo_AfterCloseUp);

            this.Controls.Add(this._AttrGroupCombo);
            _AttrGroupCombo.SetDataBinding(_DS, "AttrGroupTbl");
            _AttrGroupCombo.ValueMember = "";
            _AttrGroupCombo.DisplayMember = Resource.IDS_ATTR_GROUP;
            _AttrGroupCombo.DisplayLayout.Bands[0].ColHeadersVisible = false;
            _AttrGroupCombo.DisplayLayout.Bands[0].Override.AllowAddNew = AllowAddNew.No;
            _AttrGroupCombo.DisplayLayout.Bands[0].Columns[0].Width = 120;

            _AttrNameCombo = new UltraCombo();

            // BeforeDropDown builds the name list for the row's group; AfterCloseUp and
            // ValueChanged both run _AttrNameChanged.
            _AttrNameCombo.BeforeDropDown += new System.ComponentModel.CancelEventHandler(this._AttrNameCombo_BeforeDropDown);
            _AttrNameCombo.AfterCloseUp += new System.EventHandler(this._AttrNameCombo_AfterCloseUp);
            _AttrNameCombo.ValueChanged += new EventHandler(_AttrNameCombo_ValueChanged);
            this._AttrNameCombo.DropDownStyle = Infragistics.Win.UltraWinGrid.UltraComboStyle.DropDownList;
            this._AttrNameCombo.DisplayLayout.ScrollBounds = ScrollBounds.ScrollToLastItem;
            this._AttrNameCombo.DisplayLayout.Override.CellClickAction = Infragistics.Win.UltraWinGrid.CellClickAction.CellSelect;

            this.Controls.Add(this._AttrNameCombo);
            _AttrNameCombo.SetDataBinding(_DS, "AttrNameTbl");
            _AttrNameCombo.ValueMember = "";
            _AttrNameCombo.DisplayMember = Resource.IDS_ATTR_NAME;
            _AttrNameCombo.DisplayLayout.Bands[0].ColHeadersVisible = false;
            _AttrNameCombo.DisplayLayout.Bands[0].Override.AllowAddNew = AllowAddNew.No;
            _AttrNameCombo.DisplayLayout.Bands[0].Columns[0].Width = 270;

            _OperatorCombo = new UltraCombo();

            _OperatorCombo.DisplayLayout.ScrollBounds = ScrollBounds.ScrollToLastItem;
            _OperatorCombo.DropDownStyle = UltraComboStyle.DropDownList;

            _OperatorCombo.BeforeDropDown += new System.ComponentModel.CancelEventHandler(this._OperatorCombo_BeforeDropDown);
            _OperatorCombo.AfterCloseUp += new System.EventHandler(this._OperatorCombo_AfterCloseUp);

            this.Controls.Add(this._OperatorCombo);
            // Bound to _OperatorTbl, whose rows _OperatorCombo_BeforeDropDown replaces before each
            // opening.
            _OperatorCombo.SetDataBinding(_DS, Resource.IDS_OPERATOR);
            _OperatorCombo.ValueMember = "";
            _OperatorCombo.DisplayMember = Resource.IDS_OPERATOR;

            _OperatorCombo.DisplayLayout.Bands[0].ColHeadersVisible = false;
            _OperatorCombo.DisplayLayout.Bands[0].Override.AllowAddNew = AllowAddNew.No;
            _OperatorCombo.DisplayLayout.Bands[0].Columns[0].Width = 125;
            // The nine-row date list fits exactly; the text and unit lists have ten rows, so they
            // scroll by one.
            _OperatorCombo.MaxDropDownItems = 9;

            //set style
            e.Layout.Bands[0].Columns[Resource.IDS_LOGIC_OPERATOR].ValueList = _AndOrCombo;
            e.Layout.Bands[0].Columns[Resource.IDS_ATTR_GROUP].ValueList = _AttrGroupCombo;
            e.Layout.Bands[0].Columns[Resource.IDS_ATTR_NAME].ValueList = _AttrNameCombo;
            e.Layout.Bands[0].Columns[Resource.IDS_OPERATOR].ValueList = _OperatorCombo;
        }

        /// <summary>
        /// All four combos must already exist, since they are read without null checks. The cast
        /// holds because WinForms passes HandledMouseEventArgs for wheel events.
        /// </summary>
        private void ultraGridQuery_MouseWheel(object sender, MouseEventArgs e)
        {
            // If the combo is dropped down, then we don't want to
            // touch the mousewheel...
            bool dropped = _AndOrCombo.IsDroppedDown      ||
                           _AttrGroupCombo.IsDroppedDown  ||
                           _AttrNameCombo.IsDroppedDown   ||
                           _OperatorCombo.IsDroppedDown;

            // Otherwise eat the mousewheel
            if (!dropped)
                ((HandledMouseEventArgs)e).Handled = true;
        }

        // This function is used to update cell values.
        private void _AndOrCombo_BeforeDropDown(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // Only this combo clears the flag, so only an AND/OR pick triggers the indenting in
            // ultraGridQuery_AfterCellUpdate.
            _bCellUpdated = false;  //cell updated flag, assume not updated yet
        }

        /// <summary>
        /// After an AND/OR pick, re-indents the operator text to match the row's bracket depth: two
        /// spaces per character of the open-bracket string, followed by the trimmed choice. For an
        /// open string "((" and the pick "OR", the cell becomes four spaces plus "OR". The flag is
        /// set before the write, so any AfterCellUpdate raised by that write returns at once.
        /// </summary>
        private void ultraGridQuery_AfterCellUpdate(object sender, Infragistics.Win.UltraWinGrid.CellEventArgs e)
        {
            if (_bCellUpdated == true)
                return;
            _bCellUpdated = true;
            UltraGridCell gridCell = ultraGridQuery.ActiveCell; //activeCell
            if (gridCell == null)
                return;
            if (!gridCell.Column.Key.Equals(Resource.IDS_LOGIC_OPERATOR))     //only for logic And/OR operator cell which is not updated
                return;
            var gridCellCollection = ultraGridQuery.ActiveRow.Cells;    //active row cells
            string bracketOpenVal = gridCellCollection[Resource.IDS_BRACKET_OPEN].Value != null ? gridCellCollection[Resource.IDS_BRACKET_OPEN].Value.ToString() : string.Empty;  //open bracket
            // Rows with no brackets keep the plain choice.
            if (bracketOpenVal.Equals(string.Empty))
                return;

            int bracketOpenValLen = bracketOpenVal.Length;
            if (bracketOpenValLen <= 0)
                return;

            string andOrOperator = string.Empty;
            for (int i = 0; i < bracketOpenValLen; i++)         //set spaces for under bracketed And/Or operators
            {
                andOrOperator += "  ";
            }
            // Trimming drops any old indent before the new one is added, so repeated picks do not
            // stack spaces.
            andOrOperator += gridCellCollection[Resource.IDS_LOGIC_OPERATOR].Value.ToString().Trim();
            gridCellCollection[Resource.IDS_LOGIC_OPERATOR].Value = andOrOperator;     //update And/Or operator
        }

        //some changes should be made after attr group list is closed
        private void _AttrGroupCombo_AfterCloseUp(object sender, System.EventArgs e)
        {
            var gridCellCollection = ultraGridQuery.ActiveRow.Cells;   //activeRow cells
            if (gridCellCollection == null || gridCellCollection[Resource.IDS_ATTR_GROUP] == null || gridCellCollection[Resource.IDS_ATTR_NAME] == null 
                || gridCellCollection[Resource.IDS_OPERATOR] == null || gridCellCollection[Resource.IDS_UNIT] == null)
                return;

            string attrGroupName = gridCellCollection[Resource.IDS_ATTR_GROUP].Text;
            if (!attrGroupName.Equals(_GroupNameVal))
            {
                gridCellCollection[Resource.IDS_ATTR_NAME].Value = string.Empty;    //clear attr name - >'reset attr name value
                gridCellCollection[Resource.IDS_OPERATOR].Value = "";               //reset operator
                gridCellCollection[Resource.IDS_UNIT].Value = string.Empty;         //reset unit
                gridCellCollection[Resource.IDS_ATTR_VALUE].Value = string.Empty;   //reset ATTR_VALUE
                SetColumnStyle(gridCellCollection, true);
            }
            _GroupNameVal = attrGroupName;   //Att group Value
            this.ultraGridQuery.PerformAction(UltraGridAction.ExitEditMode);
            _groupChanged = true;
        }

        //create the attributes list binding to combo box
        private void _AttrNameCombo_BeforeDropDown(object sender, System.ComponentModel.CancelEventArgs e)
        {
            var qmgr = NNetDX.QueryBuilder.QueryManager.Instance;
            if (qmgr == null) return;
            var attrs = qmgr.GetDeviceAttributesDt(findType != FindType.OptionParts);
            if (attrs == null) return;

            if (_AttrNameTbl == null)
            {
                DataColumn column = CreateColumn(Resource.IDS_ATTR_NAME, "Name", typeof(System.Object), true);
                _AttrNameTbl = new DataTable("AttrNameTbl");
                _AttrNameTbl.Columns.Add(column);
            }
            string groupName = ultraGridQuery.ActiveRow.Cells[Resource.IDS_ATTR_GROUP].Value as string;
            if (string.IsNullOrEmpty(groupName))
                return;

            // The name list is rebuilt after a group change or when the row's group differs from
            // the cached list, so repeated drop-downs in the same group reuse the cached rows.
            if (_groupChanged || !groupName.Equals(_AttrNameListGroup))
            {
                _AttrNameTbl.Rows.Clear();
                _AttrNameListGroup = groupName;

                IEnumerable<Object> query = null;
                if (groupName.Equals("All"))
                {
                    query = from row in attrs.AsEnumerable()
                            select row["ATTRIBUTE_NAME"];

                    query = query.OrderBy(row => row);
                }
                else
                {
                    query = from row in attrs.AsEnumerable()
                            where row.Field<string>("GROUP_NAME") == groupName
                            select row["ATTRIBUTE_NAME"];

                    query = query.OrderBy(row => row);
                }

                foreach (var attrs1 in query)
                {
                    if (!(attrs1.ToString().Equals(string.Empty)))
                        _AttrNameTbl.Rows.Add(new object[] { attrs1.ToString() });
                }

                // Work Around: Orderable Attribute does not exist in the Enriched Data, so it is not in the datatable above. Since it is design related attribute, it will be added to design group.
                if (groupName == "Design")
                {
                    // These two names are added after the sorted names, so they end the Design
                    // list. They have no row in the attribute table, so picking one leaves the
                    // unit empty and the group unchanged.
                    _AttrNameTbl.Rows.Add(new object[] { "Orderable via Legacy" });
                    _AttrNameTbl.Rows.Add(new object[] { "Orderable via CCW" });
                }
                // Cleared only after a rebuild, so the next drop-down in the same group reuses the
                // list.
                _groupChanged = false;
            }
        }

        /// <summary>
        /// Sets the value cell's editor from the unit: the date unit gives a date editor, and any
        /// other unit the default editor. With setDefaultValue true, the value is also reset, to
        /// today for dates or to an empty string otherwise; with false, the current value is kept.
        /// The unit cell must hold a value, because it is read with ToString.
        /// </summary>
        private void SetColumnStyle(CellsCollection rowCells, bool setDefaultValue)
        {
            if (rowCells[Resource.IDS_UNIT].Value.ToString().Equals(Resource.IDS_DATE_UNIT))
            {
                rowCells[Resource.IDS_ATTR_VALUE].Style = Infragistics.Win.UltraWinGrid.ColumnStyle.Date;
                if (setDefaultValue)
                    rowCells[Resource.IDS_ATTR_VALUE].Value = DateTime.Today;
                else
                {
                    DateTime dateValue;
                    DateTime.TryParse(rowCells[Resource.IDS_ATTR_VALUE].Value.ToString(),out dateValue);
                }
            }
            else
            {
                rowCells[Resource.IDS_ATTR_VALUE].Style = Infragistics.Win.UltraWinGrid.ColumnStyle.Default;
                if (setDefaultValue)
                    rowCells[Resource.IDS_ATTR_VALUE].Value = string.Empty;
            }
        }

        /// <summary>
        /// Opens the value cell for editing and restyles it when the operator uses a value.
        /// Otherwise it disables the cell, resets its editor and clears it, so show-only and blank
        /// conditions carry no value.
        /// </summary>
        private void SetColumnActivation(CellsCollection rowCells)
        {
            if (EditValueColumnAllowed(rowCells))
            {
                rowCells[Resource.IDS_ATTR_VALUE].Activation = Activation.AllowEdit;
                SetColumnStyle(rowCells, false);
            }
            else
            {
                rowCells[Resource.IDS_ATTR_VALUE].Activation = Activation.Disabled;
                rowCells[Resource.IDS_ATTR_VALUE].Style = Infragistics.Win.UltraWinGrid.ColumnStyle.Default;
                rowCells[Resource.IDS_ATTR_VALUE].Value = string.Empty;
            }
        }

        /// <summary>
        /// Tests the operator's display text with Contains against the blank, not-blank and
        /// show-only texts; any match means the condition takes no value.
        /// </summary>
        private bool EditValueColumnAllowed(CellsCollection rowCells)
        {
            string value = rowCells[Resource.IDS_OPERATOR].Text.ToString();
            return (!value.Contains(MitaVel.Resource.IDS_FIND_OPERATOR_BLANK) &&
                    !value.Contains(MitaVel.Resource.IDS_FIND_OPERATOR_NOT_BLANK) &&
                    !value.Contains(MitaVel.Resource.IDS_FIND_OPERATOR_SHOW_ONLY));
        }

        /// <summary>
        /// Also raises AttributeChanged when Find is enabled. Because AfterCloseUp runs
        /// _AttrNameChanged too, the same-name guard inside it stops the second call from clearing
        /// the operator and value again.
        /// </summary>
        private void _AttrNameCombo_ValueChanged(object sender, EventArgs e)
        {
            _AttrNameChanged();

            if (EnableFindButton)
                FireAttributeChanged();
        }

        //update the unit & group & operator column infor
        private void _AttrNameCombo_AfterCloseUp(object sender, System.EventArgs e)
        {
            _AttrNameChanged();
        }

        /// <summary>
        /// Brings the active row in line with its attribute name. An empty name clears the unit,
        /// operator and value. A new name, or the same name on another row, clears the operator and
        /// value and then takes the unit and group from the first attribute-table row with that
        /// name. The value cell is restyled after the unit is set, so a date unit gets today as its
        /// value.
        /// </summary>
        private void _AttrNameChanged()
        {
            var gridCellCollection = ultraGridQuery.ActiveRow.Cells;    //activeRow cells
            if (gridCellCollection == null)
                return;
            string attrName = gridCellCollection[Resource.IDS_ATTR_NAME].Text;  //attr name
            if(attrName.Equals(string.Empty))
            {
                // Falls back to the raw value when the cell shows no text.
                attrName = gridCellCollection[Resource.IDS_ATTR_NAME].Value.ToString();
            }

            string attrNameTag = ultraGridQuery.ActiveRow.Tag == null ? string.Empty : ultraGridQuery.ActiveRow.Tag.ToString();
            //if predefined-query, the first time you move attributes it gets printed empty (this needs to go here before the change back check below)
            if ((string.IsNullOrEmpty(_AttrNameVal)) && 
                (attrNameTag.Equals(Resource.IDS_PREDEFINED_QUERY_TAG)))
            {
                // Clearing the tag makes this apply only once per loaded row. Recording the name
                // and row makes the guard below return, which keeps the saved operator and value.
                ultraGridQuery.ActiveRow.Tag = string.Empty;
                _AttrNameVal = attrName;
                _AttrNameRow = ultraGridQuery.ActiveRow;
            }

            if (string.Empty.Equals(attrName))
            {
                gridCellCollection[Resource.IDS_UNIT].Value = string.Empty;         //reset unit
                gridCellCollection[Resource.IDS_OPERATOR].Value = "";               //reset operator
                gridCellCollection[Resource.IDS_ATTR_VALUE].Value = "";             //reset ATTR_VALUE
                _AttrNameVal = attrName;
                SetColumnStyle(gridCellCollection, true);
                return;
            }

            // Selecting the same name again on the same row does nothing, so the operator and value are kept.
            if (attrName.Equals(_AttrNameVal) && (ultraGridQuery.ActiveRow == _AttrNameRow || attrNameTag.Equals(Resource.IDS_PREDEFINED_QUERY_TAG)))
                return;

            // The reset comes before the lookups, so a name with no unit row ends with an empty
            // unit and the default value editor.
            gridCellCollection[Resource.IDS_UNIT].Value = string.Empty;         //reset unit
            gridCellCollection[Resource.IDS_OPERATOR].Value = string.Empty;     //May05, In CCC, the operator should also be reset
            gridCellCollection[Resource.IDS_ATTR_VALUE].Value = string.Empty;     //reset ATTR_VALUE
            SetColumnStyle(gridCellCollection, true);


            var qmgr = NNetDX.QueryBuilder.QueryManager.Instance;
            if (qmgr == null) return;
            var attrs = qmgr.GetDeviceAttributesDt(findType != FindType.OptionParts);
            if (attrs == null) return;

            // When a name appears more than once, the first row's unit and group are used. No
            // match leaves the cleared unit and the current group.
            var unitQuery = from row in attrs.AsEnumerable()
                            where row.Field<string>("ATTRIBUTE_NAME") == attrName
                            select row["UNIT_NAME"].ToString();
            if (unitQuery.Count() != 0)
            {
                gridCellCollection[Resource.IDS_UNIT].Value = unitQuery.First();
            }

            var groupQuery = from row in attrs.AsEnumerable()
                             where row.Field<string>("ATTRIBUTE_NAME") == attrName
                             select row["GROUP_NAME"].ToString();
            if (groupQuery.Count() != 0)
            {
                // Under "All", this replaces "All" with the attribute's own group.
                gridCellCollection[Resource.IDS_ATTR_GROUP].Value = groupQuery.First();
            }

            _AttrNameVal = attrName;
            _AttrNameRow = ultraGridQuery.ActiveRow;
            // A second restyle, now that the unit is known.
            SetColumnStyle(gridCellCollection, true);
        }

        // active operator column binding data
        private void _OperatorCombo_AfterCloseUp(object sender, System.EventArgs e)
        {
            var gridCellCollection = ultraGridQuery.ActiveRow.Cells;    //activeRow cells
            if (gridCellCollection == null)
                return;

            SetColumnActivation(gridCellCollection);
        }

        /// <summary>
        /// Loads the operator list for the active row before it opens. The list is empty when the
        /// row has no name. It is the text list when the unit is empty, the date list for the date
        /// unit, and the date list plus IN for any other unit.
        /// </summary>
        private void _OperatorCombo_BeforeDropDown(object sender, System.ComponentModel.CancelEventArgs e)
        {
            //create operator table
            var gridCellCollection = ultraGridQuery.ActiveRow.Cells;    //activeRow cells
            if (gridCellCollection == null)
                return;

            if (gridCellCollection[Resource.IDS_ATTR_NAME].Value.ToString().Equals(string.Empty))
            {
                this._OperatorTbl.Rows.Clear();       //clear Operator table if attr name is null
                return;
            }

            if (gridCellCollection[Resource.IDS_UNIT].Value.ToString().Equals(string.Empty))
            {
                CopyDTData(_OperatorNoUnitTbl, _OperatorTbl);
                return;
            }
            if (gridCellCollection[Resource.IDS_UNIT].Value.ToString().Equals(Resource.IDS_DATE_UNIT))
            {
                CopyDTData(_OperatorDateTbl, _OperatorTbl);
                return;
            }

            CopyDTData(_OperatorUnitTbl, _OperatorTbl);
        }

        private void ultraGridQuery_CellChange(object sender, CellEventArgs e)
        {
            if (e.Cell != null && e.Cell.Column != null)
                e.Cell.Column.Key.Equals(Resource.IDS_LOGIC_OPERATOR);
            {
                return;
            }
        }

        // for new inserted rows
        private void ultraGridQuery_AfterRowInsert(object sender, RowEventArgs e)
        {
            UltraGridRow row = e.Row;   //new inseted row
            if (row == null)
                return;

            row.Cells[Resource.IDS_LOGIC_OPERATOR].Value = "AND";

            ultraGridQuery.Update();
        }

        /// <summary>
        /// Cancels edit mode for the unit cell only; other cells edit as normal.
        /// </summary>
        private void ultraGridQuery_BeforeEnterEditMode(object sender, System.ComponentModel.CancelEventArgs e)
        {
            if (this.ultraGridQuery.ActiveRow.Cells == null)
                return;
            UltraGridCell gridCell = ultraGridQuery.ActiveCell;     //active cell
            if (gridCell == null)
                return;
            if (gridCell.Column.Key == Resource.IDS_UNIT)
            {
                e.Cancel = true;
                return;
            }
        }

        /// <summary>
        /// Deleting clauses, including through RemoveClause, raises AttributeChanged.
        /// </summary>
        private void ultraGridQuery_AfterRowsDeleted(object sender, EventArgs e)
        {
            FireAttributeChanged();
        }

        /// <summary>
        /// Refreshes the Find flag as an edit ends. With false, the flag is enabled whenever all
        /// rows are complete, whatever cell is active.
        /// </summary>
        public void ultraGridQuery_BeforeExitEditMode(object sender, Infragistics.Win.UltraWinGrid.BeforeExitEditModeEventArgs e)
        {
            UpdateFindLegal(false);
        }

        /// <summary>
        /// Makes the AND/OR column visible; the grid must already be bound.
        /// </summary>
        private void RadioButtonChangedGridUpdates()
        {
            ultraGridQuery.DisplayLayout.Bands[0].Columns[Resource.IDS_LOGIC_OPERATOR].Hidden = false;
        }

        private void QueryGridCtrl_Load(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Passes the check box's new state to OnDisplayAttributes subscribers.
        /// </summary>
        private void checkBoxShowDisplayAttributes_CheckedChanged(object sender, EventArgs e)
        {
            var ctrl = (CheckBox)sender;
            if (ctrl != null)
            {
                FireOnDisplayAttributes(ctrl.Checked);
            }
        }

        //Determine if bracket buttons are active
        private void UpdateBracketsLegal()
        {
            if (this.ultraGridQuery.Selected.Rows.Count < 2)
            {
                EnableAddBrackets = false;
                EnableRemoveBrackets = false;
                return;
            }

            //create list of brackets open and close for those that are selected
            List<string> bracketsList = new List<string>();

            //Get first selected row
            int firstSelectedRowIndex = ultraGridQuery.Selected.Rows[0].Index;
            //Get last selected row
            int lastSelectedRowIndex = ultraGridQuery.Selected.Rows[ultraGridQuery.Selected.Rows.Count - 1].Index;
            if (firstSelectedRowIndex > lastSelectedRowIndex)
            {
                //swap first and last selected row index
                int temp = firstSelectedRowIndex;
                firstSelectedRowIndex = lastSelectedRowIndex;
                lastSelectedRowIndex = temp;
            }

            for (int i = firstSelectedRowIndex; i <= lastSelectedRowIndex; i++)
            {
                UltraGridRow row = ultraGridQuery.Rows[i];
                DataRow mainTblRow = (row.ListIndex > -1) ? MainTbl.Rows[row.ListIndex] : null;
                if (mainTblRow == null)
                {
                    EnableAddBrackets = false;
                    EnableRemoveBrackets = false;
                    EnableRemoveClause = false;
                    return;
                }


                // A DBNull cell reads as an empty string.
                string bracketOpenVal = mainTblRow[Resource.IDS_BRACKET_OPEN] != null ? mainTblRow[Resource.IDS_BRACKET_OPEN].ToString() : string.Empty;
                string bracketCloseVal = mainTblRow[Resource.IDS_BRACKET_CLOSE] != null ? mainTblRow[Resource.IDS_BRACKET_CLOSE].ToString() : string.Empty;
                // Exclusive or: true when exactly one of the row's two strings is empty.
                if (bracketCloseVal.Equals(string.Empty) ^ bracketOpenVal.Equals(string.Empty))
                {
                    EnableAddBrackets = false;
                    EnableRemoveBrackets = false;
                    EnableRemoveClause = false;
                    return;
                }

                bracketsList.AddRange(new string[] { bracketOpenVal, bracketCloseVal });

            }

            EnableAddBrackets = BracketsAddLegal(bracketsList);
            EnableRemoveBrackets = BracketsRemoveLegal(bracketsList);
        }

        //Determines if Remove Clause button is active
        private void UpdateClauseRemoveLegal()
        {
            if (ultraGridQuery.Selected.Rows == null || ultraGridQuery.Selected.Rows.Count == 0)
            {
                EnableRemoveClause = false;
                return;
            }

            foreach (UltraGridRow row in ultraGridQuery.Selected.Rows)
            {
                int i = row.Index;

                UltraGridRow gridRow = ultraGridQuery.Rows[i];
                if (gridRow != null && gridRow.ListIndex >= 0 && MainTbl.Rows.Count > gridRow.ListIndex)
                {
                    DataRow mainTblRow = MainTbl.Rows[gridRow.ListIndex];
                    if (mainTblRow != null && (
                        (mainTblRow[Resource.IDS_BRACKET_OPEN] != null && !string.IsNullOrEmpty(mainTblRow[Resource.IDS_BRACKET_OPEN].ToString())) ||
                        (mainTblRow[Resource.IDS_BRACKET_CLOSE] != null && !string.IsNullOrEmpty(mainTblRow[Resource.IDS_BRACKET_CLOSE].ToString()))
                       ))
                    {
                        EnableRemoveClause = false;
                        return;
                    }
                }
            }

            EnableRemoveClause = true;
        }

        /// <summary>
        /// Enables Find only when every grid row has group, name and operator text, plus value text
        /// unless the operator takes no value. One incomplete row, or no rows at all, turns it off.
        /// </summary>
        private void UpdateFindLegal(bool bFromUpdateUI)
        {
            if (this.ultraGridQuery.Rows.Count <= 0)
            {
                EnableFindButton = false;
                return;
            }

            foreach (UltraGridRow row in ultraGridQuery.Rows)
            {
                if (string.IsNullOrEmpty(row.Cells[Resource.IDS_ATTR_GROUP].Text.ToString()) ||
                    string.IsNullOrEmpty(row.Cells[Resource.IDS_ATTR_NAME].Text.ToString()) ||
                    string.IsNullOrEmpty(row.Cells[Resource.IDS_OPERATOR].Text.ToString()) ||
                    (string.IsNullOrEmpty(row.Cells[Resource.IDS_ATTR_VALUE].Text.ToString()) && EditValueColumnAllowed(row.Cells)))
                {
                    EnableFindButton = false;
                    return;
                }
            }


            // With bFromUpdateUI true and the active cell in column 5, the value column, the flag
            // is left as it was instead of being set. The column index is read only when the
            // active cell and its column exist.
            if (!(ultraGridQuery.ActiveCell != null && ultraGridQuery.ActiveCell.Column != null && bFromUpdateUI) ||
                (5 != ultraGridQuery.ActiveCell.Column.Index))
            {
                EnableFindButton = true;
            }
        }

        /// <summary>
        /// Decides whether one more bracket pair may wrap the selection, using the list of open and
        /// close strings that UpdateBracketsLegal built. When the first row's open string and the
        /// last row's close string are both empty, it allows the pair at once; two plain rows give
        /// ["", "", "", ""] and return true. Otherwise it tracks the bracket depth through the list
        /// and applies the rules below.
        /// </summary>
        private static bool BracketsAddLegal(List<string> bracketsList)
        {
            string openBracket = bracketsList[0];
            string closeBracket = bracketsList[bracketsList.Count - 1];

            if (openBracket.Equals(string.Empty) && closeBracket.Equals(string.Empty)) { return true; } //case 3
            // True when the first row opens a bracket and the last row closes one.
            bool arbitraryBrackets = (openBracket.Contains("(") && closeBracket.Contains(")"));
            int totalOpenBracketsSelected = openBracket.Where(c => c == ('(')).Select(c => c).Count();    //number of beginning open brackets selected
            int totalCloseBracketsSelected = closeBracket.Where(c => c == (')')).Select(c => c).Count();    //number of ending close brackets selected
            int bracketDiff = totalOpenBracketsSelected - totalCloseBracketsSelected;
            // When both ends have markers but one of them has no bracket character, the surplus
            // count is trimmed from the start of the first string and the end of the last, in the
            // list as well. Example: a first open "(" and a last close "|" give 1 - 0 = 1, so both
            // become empty.
            if (!openBracket.Equals(string.Empty) && !closeBracket.Equals(string.Empty))            //Arbitrary Brackets Working( Case 1)
            {
                if (totalOpenBracketsSelected == 0 || totalCloseBracketsSelected == 0)
                {
                    if (bracketDiff > 0)
                    {
                        openBracket = openBracket.Remove(0, bracketDiff);                           //smart delete
                        bracketsList[0] = bracketsList[0].Remove(0, bracketDiff);

                        if (closeBracket.Length >= bracketDiff)
                        {
                            int removeLoc = (closeBracket.Length - bracketDiff);
                            closeBracket = closeBracket.Remove(removeLoc, bracketDiff);                           //smart delete
                            bracketsList[bracketsList.Count - 1] = bracketsList[bracketsList.Count - 1].Remove(removeLoc, bracketDiff);
                        }
                    }
                    else if (bracketDiff < 0)
                    {
                        bracketDiff = Math.Abs(bracketDiff);

                        int removeLoc = (closeBracket.Length - bracketDiff);
                        closeBracket = closeBracket.Remove(removeLoc, bracketDiff);                           //smart delete
                        bracketsList[bracketsList.Count - 1] = bracketsList[bracketsList.Count - 1].Remove(removeLoc, bracketDiff);

                        if (openBracket.Length >= bracketDiff)
                        {
                            openBracket = openBracket.Remove(0, bracketDiff);                           //smart delete
                            bracketsList[0] = bracketsList[0].Remove(0, bracketDiff);
                        }
                    }
                }
            }

            bool first = true;              //keeps track of first encounter
            int firstBracketCounter = 0;    //records bracket count of first encounter
            int runningBracketCount = 0;
            int closeBracketsCounter = 0;   //keep track of number of close brackets
            bool sameRow = false;           //used in intercept same row removals
            bool openBracktEmpty = false;   //set when a row without brackets is in the selection
            int arbitraryBracketCounter = 0;  //a counter used in order to figure out if there is "arbitrary" brackets

            // Walks the strings in order, keeping the depth as opens minus closes.
            // arbitraryBracketCounter counts each time a positive depth drops to zero or below,
            // which means a group has closed inside the selection.
            foreach (string bracket in bracketsList)
            {
                // Inside a character class, | is literal, so this matches any character other than
                // (, | and ).
                if (Regex.Match(bracket, @"[^(|)]").Length > 0)                  //see if list contains any other character other than ( | )
                {
                    return false;   //illegal
                }

                // A depth that went negative on an earlier string rejects the selection.
                if (runningBracketCount < 0)                                      //e.g. the running list becomes ")("
                {
                    return false;   //illegal
                }

                int previousBracketCount = runningBracketCount;

                if (bracket.Equals(string.Empty))
                    openBracktEmpty = true;

                IEnumerable<char> curOpenBracketCount = bracket.Where(c => c == ('(')).Select(c => c); //current number of open brackets at index i
                runningBracketCount += curOpenBracketCount.Count();             //update running count of open brackets

                sameRow = (runningBracketCount > 0);

                IEnumerable<char> curCloseBracketCount = bracket.Where(c => c == (')')).Select(c => c); //current number of close brackets at index i
                runningBracketCount -= curCloseBracketCount.Count();           //update running count of close brackets, if this turns negative this setup is not compatible,it most likely contains ")"

                if ((runningBracketCount == 0 || ((previousBracketCount > 0) && (runningBracketCount < 0))) && sameRow) //Intercept same row bracket removals
                {
                    arbitraryBracketCounter++;
                    sameRow = false;
                }

                if (curCloseBracketCount.Count() > 0)
                    closeBracketsCounter = curCloseBracketCount.Count();

                // firstBracketCounter keeps the first nonzero depth reached.
                if (runningBracketCount != 0)
                {
                    if (first)
                    {
                        first = false;
                        firstBracketCounter = runningBracketCount;
                    }
                }
            }

            // Balanced depth is rejected only when exactly one group closed and no string was
            // empty. Selecting exactly the rows of one group, ["(", "|", "|", ")"], closes one
            // group and returns false, so the same rows cannot be wrapped twice.
            if (runningBracketCount == 0)   //this means brackets matched for example ((()))
            {
                return (arbitraryBracketCounter != 1 || openBracktEmpty);
            }
            else if (runningBracketCount < 0)  //check |(|, add another bracket condition , e.g. "(|)|" -> "((|))|"
            {
                // More closes than opens: allowed when the first open string's length equals the
                // last close count seen and not exactly one group closed, or when that close count
                // makes up the whole deficit.
                if (openBracket.Length == closeBracketsCounter)
                {
                    return !(arbitraryBracketCounter == 1);
                }
                else if ((runningBracketCount + closeBracketsCounter) == 0)
                    return true;
            }
            else
            {
                // More opens than closes: rejected when the first depth equals the last close
                // string's length, or when both ends hold brackets; otherwise allowed only when
                // the final depth exceeds the first depth.
                if (firstBracketCounter == closeBracket.Length)
                {
                    return false;
                }
                else if (arbitraryBrackets)
                {
                    return false;
                }
                else if (firstBracketCounter > 0)
                {
                    if ((firstBracketCounter - runningBracketCount) < 0) //e.g. (|))))), (((())||||))
                        return true;
                }
            }

            // Any case not matched above is rejected.
            return false;
        }

        /// <summary>
        /// Decides whether the outer bracket pair of the selection may be removed. The first row's
        /// open string must hold a '(' and the last row's close string a ')', and the depth must
        /// not fall to zero before the last string, so the pair opened at the start is the one
        /// closed at the end. A three-row group ["(", "|", "|", "|", "|", ")"] stays at depth 1
        /// until the final ")" and returns true; two adjacent groups selected together reach zero
        /// at the fourth string and return false.
        /// </summary>
        private bool BracketsRemoveLegal(List<string> bracketsList)
        {
            string openBracket = bracketsList[0];
            string closeBracket = bracketsList[bracketsList.Count - 1];

            if (!openBracket.Contains("(") || !closeBracket.Contains(")"))   //must contain open brackets in open bracket and close brackets in close bracket
                //i.e. the first and the last selected row must contain brackets only in the beginning/end
            {
                return false;
            }

            bool first = true;              //keeps track of first encounter
            int firstBracketCounter = 0;    //records bracket count of first encounter
            int closeBracketsCounter = 0;   //number of close brackets of the current row
            int runningBracketCount = 0;

            for (int i = 0; i < bracketsList.Count; i++)
            {
                string bracket = bracketsList[i];
                if (Regex.Match(bracket, @"[^(|)]").Length > 0)                  //see if list contains any other character other than ( | )
                {
                    return false;   //illegal remove
                }

                if (runningBracketCount < 0)                                      //e.g. the running list becomes ")("
                {
                    return false;   //illegal
                }

                IEnumerable<char> curOpenBracketCount = bracket.Where(c => c == ('(')).Select(c => c); //current number of open brackets at index i
                runningBracketCount += curOpenBracketCount.Count();             //update running count of open brackets

                IEnumerable<char> curCloseBracketCount = bracket.Where(c => c == (')')).Select(c => c); //current number of close brackets at index i
                runningBracketCount -= curCloseBracketCount.Count();           //update running count of close brackets, if this turns negative this setup is not compatible,it most likely contains ")"

                closeBracketsCounter = curCloseBracketCount.Count();

                if (first)
                {
                    first = false;
                    firstBracketCounter = runningBracketCount;
                }

                if (runningBracketCount == 0 && i < bracketsList.Count - 1)
                {
                    return false;
                }
            }

            if (runningBracketCount == 0) //this means brackets matched for example ((()))
            {
                return true;
            }
            else if (runningBracketCount < 0)
            {
                // Even when the depth is unbalanced in either direction, removal is allowed when
                // the first open string and the last close string have the same length. A deficit
                // is also allowed when the last row's closes cover it, and a surplus when the
                // first depth is at least the final depth.
                if (openBracket.Length == closeBracket.Length)
                    return true;
                else if ((runningBracketCount + closeBracketsCounter) >= 0)
                    return true;

            }
            else
            {
                if (openBracket.Length == closeBracket.Length)
                    return true;
                else if (firstBracketCounter > 0)
                {
                    if ((firstBracketCounter - runningBracketCount) >= 0)
                        return true;
                }
            }

            return false;
        }

        // Bracket Filters
        // Add brackets
        public void AddBrackets()
        {
            //Get first selected row
            int firstSelectedRowIndex = ultraGridQuery.Selected.Rows[0].Index;
            //Get last selected row
            int lastSelectedRowIndex = ultraGridQuery.Selected.Rows[ultraGridQuery.Selected.Rows.Count - 1].Index;
            if (firstSelectedRowIndex > lastSelectedRowIndex)
            {
                //swap first and last selected row index
                int temp = firstSelectedRowIndex;
                firstSelectedRowIndex = lastSelectedRowIndex;
                lastSelectedRowIndex = temp;
            }

            // Wraps every row from the first to the last selected index in one more bracket level,
            // which needs at least one selected row. A row with no data row stops the loop,
            // leaving the rows before it already changed.
            for (int i = firstSelectedRowIndex; i <= lastSelectedRowIndex; i++)
            {
                UltraGridRow row = ultraGridQuery.Rows[i];
                if (row == null || row.ListIndex < 0)
                    return;

                //GRID
                Color gridCellColor = row.Appearance.BackColor;
                // Each level darkens the row by 15 per channel. An unset color counts as white, so
                // one level gives (240, 240, 240) and a second gives (225, 225, 225). The shade
                // lives only on the grid row, not in MainTbl.
                if (gridCellColor == System.Drawing.Color.Empty)
                    row.Appearance.BackColor = Color.FromArgb(Color.White.R - bracketStep, Color.White.G - bracketStep, Color.White.B - bracketStep);
                else
                    row.Appearance.BackColor = Color.FromArgb(gridCellColor.R - bracketStep, gridCellColor.G - bracketStep, gridCellColor.B - bracketStep);

                //MAIN TABLE
                DataRow mainRow = MainTbl.Rows[row.ListIndex];
                if (mainRow == null)
                    return;
                if (i == firstSelectedRowIndex)                       //if first row
                    mainRow[Resource.IDS_BRACKET_OPEN] = "(" + mainRow[Resource.IDS_BRACKET_OPEN];        //add open bracket
                else
                    mainRow[Resource.IDS_BRACKET_OPEN] = mainRow[Resource.IDS_BRACKET_OPEN] + "|";        //add open bracket

                if (i == lastSelectedRowIndex)                       //if last row
                    mainRow[Resource.IDS_BRACKET_CLOSE] = mainRow[Resource.IDS_BRACKET_CLOSE] + ")";       //add close bracket
                else
                    mainRow[Resource.IDS_BRACKET_CLOSE] = "|" + mainRow[Resource.IDS_BRACKET_CLOSE];         //add close bracket


                // Two spaces per level match the indent that ultraGridQuery_AfterCellUpdate
                // computes from the open string's length.
                mainRow[Resource.IDS_LOGIC_OPERATOR] = "  " + mainRow[Resource.IDS_LOGIC_OPERATOR];   //add 2 spaces for the operator
            }
        }

        // Remove Clauses
        public void RemoveClause()
        {
            // Does nothing when no row is selected; a deletion then raises AttributeChanged
            // through AfterRowsDeleted.
            if (ultraGridQuery.Selected.Rows == null || ultraGridQuery.Selected.Rows.Count == 0)
                return;

            ultraGridQuery.DeleteSelectedRows();
        }

        // Remove brackets
        public void RemoveBrackets()
        {
            //Get first selected row
            int firstSelectedRowIndex = ultraGridQuery.Selected.Rows[0].Index;
            //Get last selected row
            int lastSelectedRowIndex = ultraGridQuery.Selected.Rows[ultraGridQuery.Selected.Rows.Count - 1].Index;
            if (firstSelectedRowIndex > lastSelectedRowIndex)
            {
                //swap first and last selected row index
                int temp = firstSelectedRowIndex;
                firstSelectedRowIndex = lastSelectedRowIndex;
                lastSelectedRowIndex = temp;
            }

            // Undoes one AddBrackets level on each row from the first to the last selected index.
            // The first row loses its leading open character and the other rows their trailing
            // one; the last row loses its trailing close character and the others their leading
            // one; every row loses two leading operator characters. Each trimmed string must be
            // long enough, because String.Remove throws otherwise.
            for (int i = firstSelectedRowIndex; i <= lastSelectedRowIndex; i++)
            {
                UltraGridRow gridRow = ultraGridQuery.Rows[i];
                if (gridRow == null || gridRow.ListIndex < 0)
                    return;

                //main table
                DataRow row = MainTbl.Rows[gridRow.ListIndex];
                if (row == null)
                    return;
                row[Resource.IDS_BRACKET_OPEN] = (i == firstSelectedRowIndex) ? row[Resource.IDS_BRACKET_OPEN].ToString().Remove(0, 1) : row[Resource.IDS_BRACKET_OPEN].ToString().Remove(row[Resource.IDS_BRACKET_OPEN].ToString().Length - 1, 1);
                row[Resource.IDS_BRACKET_CLOSE] = (i == lastSelectedRowIndex) ? row[Resource.IDS_BRACKET_CLOSE].ToString().Remove(row[Resource.IDS_BRACKET_CLOSE].ToString().Length - 1, 1) : row[Resource.IDS_BRACKET_CLOSE] = row[Resource.IDS_BRACKET_CLOSE].ToString().Remove(0, 1);
                row[Resource.IDS_LOGIC_OPERATOR] = row[Resource.IDS_LOGIC_OPERATOR].ToString().Remove(0, 2);
            }
        }

        /// <summary>
        /// Event is fired when attributes are changed
        /// </summary>
        public event AttributeChangedEventHandler AttributeChanged;

        /// <summary>
        /// Raises AttributeChanged with this control as the sender when there is a subscriber.
        /// </summary>
        internal void FireAttributeChanged()
        {
            if (AttributeChanged != null)
            {
                AttributeChanged(this);
            }
        }

        /// <summary>
        /// Raised from the display-attributes check box with its new checked state.
        /// </summary>
        public event DisplayResultAttributes OnDisplayAttributes;

        internal void FireOnDisplayAttributes(bool On)
        {
            if (OnDisplayAttributes != null)
            {
                OnDisplayAttributes(this, On);
            }
        }

        /// <summary>
        /// EnableAddBrackets and EnableRemoveBrackets are written only by UpdateBracketsLegal and
        /// keep their last values until UpdateBrackets runs again.
        /// </summary>
        public bool EnableAddBrackets { get; private set; }

        public bool EnableRemoveBrackets { get; private set; }

        public bool EnableRemoveClause { get; private set; }

        /// <summary>
        /// The setter raises AttributeChanged only on a false-to-true change, and it does so before
        /// the field is updated, so a handler reading this property during that event still gets
        /// false.
        /// </summary>
        public bool EnableFindButton
        {
            get { return _enableFindButton; }
            private set 
            { 
                if(!_enableFindButton && value)
                {
                    FireAttributeChanged();
                }
                _enableFindButton = value; 
            }
        }

        /// <summary>
        /// Write-only: shows the name in the header label, or the plain title for null or empty.
        /// </summary>
        public string queryName
        {
            set
            {
                labelPredefineQuery.Text = (string.IsNullOrEmpty(value)) ? "Predefined Query" : string.Format("Predefined Query -   [{0}]", value);
            }
        }

        /// <summary>
        /// Changing the type rebuilds the group list in place, retitles the check box and raises
        /// AttributeChanged; existing rows are kept. Setting the same type does nothing.
        /// </summary>
        public FindType findType
        {
            get { return _findType; }
            set 
            {
                if (_findType != value)
                {
                    _findType = value;
                    InitAttrGroupTbl(); // The attribute group may be different because of different attributes for device and option-parts. Rebuild the attribute group tbl
                    checkBoxShowDisplayAttributes.Text = (value == FindType.OptionParts) ?
                        "Set Result Display Attributes" : "Set Result Display Attributes/ Auto Replace";
                    FireAttributeChanged();
                }
            }
        }
        /// <summary>
        /// Created by InitMainTbl; the bracket code finds a grid row's data through
        /// MainTbl.Rows[row.ListIndex].
        /// </summary>
        public DataTable MainTbl { get; private set; }
        /// <summary>
        /// Leaves edit mode before returning the grid, so an edit in progress is committed before
        /// the caller reads the rows.
        /// </summary>
        public UltraGrid Grid
        {
            get
            {
                if (ultraGridQuery.ActiveCell != null && ultraGridQuery.ActiveCell.IsInEditMode == true)
                    ultraGridQuery.PerformAction(UltraGridAction.ExitEditMode);
                return ultraGridQuery;
            }
        }

        /// <summary>
        /// Marks Enter as handled, so the grid does not act on it.
        /// </summary>
        private void ultraGridQuery_KeyDown(object sender, KeyEventArgs e)
        {
            // eat the enter key
            try
            {
                if (e.KeyCode == Keys.Enter)
                    e.Handled = true;
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Disposes the designer components when disposing; the combos added to Controls are
        /// disposed by the base Control along with the other child controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout: a one-column table with the title label in a 27-pixel row, the grid
        /// filling the middle row and the check box in a 26-pixel row, plus the grid's appearance
        /// defaults and its event wiring.
        /// </summary>
        private void InitializeComponent()
        {
            Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance2 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance3 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance4 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance5 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance6 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance7 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance8 = new Infragistics.Win.Appearance();
            this.ultraGridQuery = new Infragistics.Win.UltraWinGrid.UltraGrid();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.labelPredefineQuery = new System.Windows.Forms.Label();
            this.checkBoxShowDisplayAttributes = new System.Windows.Forms.CheckBox();
            ((System.ComponentModel.ISupportInitialize)(this.ultraGridQuery)).BeginInit();
            this.tableLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // ultraGridQuery
            // 
            this.ultraGridQuery.BlockAreaSelection = false;
            this.ultraGridQuery.BlockMouseDown = false;
            appearance1.BackColor = System.Drawing.Color.White;
            appearance1.BorderColor = System.Drawing.Color.FromArgb(156, 182, 205);
            this.ultraGridQuery.DisplayLayout.Appearance = appearance1;
            this.ultraGridQuery.DisplayLayout.AutoFitStyle = Infragistics.Win.UltraWinGrid.AutoFitStyle.ResizeAllColumns;
            this.ultraGridQuery.DisplayLayout.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
            this.ultraGridQuery.DisplayLayout.EmptyRowSettings.Style = Infragistics.Win.UltraWinGrid.EmptyRowStyle.AlignWithDataRows;
            appearance2.BackColor = System.Drawing.SystemColors.ActiveBorder;
            appearance2.BackColor2 = System.Drawing.SystemColors.ControlDark;
            appearance2.BorderColor = System.Drawing.SystemColors.Window;
            this.ultraGridQuery.DisplayLayout.GroupByBox.Appearance = appearance2;
            appearance3.ForeColor = System.Drawing.SystemColors.GrayText;
            this.ultraGridQuery.DisplayLayout.GroupByBox.BandLabelAppearance = appearance3;
            appearance4.BackColor = System.Drawing.SystemColors.ControlLightLight;
            appearance4.BackColor2 = System.Drawing.SystemColors.Control;
            appearance4.ForeColor = System.Drawing.SystemColors.GrayText;
            this.ultraGridQuery.DisplayLayout.GroupByBox.PromptAppearance = appearance4;
            this.ultraGridQuery.DisplayLayout.MaxColScrollRegions = 1;
            this.ultraGridQuery.DisplayLayout.MaxRowScrollRegions = 1;
            this.ultraGridQuery.DisplayLayout.Override.AllowAddNew = Infragistics.Win.UltraWinGrid.AllowAddNew.FixedAddRowOnBottom;
            this.ultraGridQuery.DisplayLayout.Override.AllowColMoving = Infragistics.Win.UltraWinGrid.AllowColMoving.NotAllowed;
            this.ultraGridQuery.DisplayLayout.Override.AllowColSwapping = Infragistics.Win.UltraWinGrid.AllowColSwapping.NotAllowed;
            this.ultraGridQuery.DisplayLayout.Override.AllowRowFiltering = Infragistics.Win.DefaultableBoolean.False;
            this.ultraGridQuery.DisplayLayout.Override.AllowUpdate = Infragistics.Win.DefaultableBoolean.True;
            this.ultraGridQuery.DisplayLayout.Override.BorderStyleHeader = Infragistics.Win.UIElementBorderStyle.Rounded1Etched;
            appearance5.BackColor = System.Drawing.SystemColors.Window;
            this.ultraGridQuery.DisplayLayout.Override.CardAreaAppearance = appearance5;
            this.ultraGridQuery.DisplayLayout.Override.CellClickAction = Infragistics.Win.UltraWinGrid.CellClickAction.EditAndSelectText;
            this.ultraGridQuery.DisplayLayout.Override.ColumnSizingArea = Infragistics.Win.UltraWinGrid.ColumnSizingArea.EntireColumn;
            appearance6.BackColor = System.Drawing.Color.FromArgb(255, 205, 145);
            appearance6.ForeColor = System.Drawing.Color.Black;
            this.ultraGridQuery.DisplayLayout.Override.EditCellAppearance = appearance6;
            appearance7.BackColor = System.Drawing.SystemColors.Control;
            appearance7.BackColor2 = System.Drawing.SystemColors.ControlDark;
            appearance7.BorderColor = System.Drawing.SystemColors.Window;
            this.ultraGridQuery.DisplayLayout.Override.GroupByRowAppearance = appearance7;
            this.ultraGridQuery.DisplayLayout.Override.MergedCellStyle = Infragistics.Win.UltraWinGrid.MergedCellStyle.Always;
            this.ultraGridQuery.DisplayLayout.Override.RowSelectorHeaderStyle = Infragistics.Win.UltraWinGrid.RowSelectorHeaderStyle.SeparateElement;
            this.ultraGridQuery.DisplayLayout.Override.RowSizingArea = Infragistics.Win.UltraWinGrid.RowSizingArea.EntireRow;
            appearance8.BackColor = System.Drawing.SystemColors.ControlLight;
            this.ultraGridQuery.DisplayLayout.Override.TemplateAddRowAppearance = appearance8;
            this.ultraGridQuery.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ultraGridQuery.Location = new System.Drawing.Point(3, 30);
            this.ultraGridQuery.Name = "ultraGridQuery";
            this.ultraGridQuery.Size = new System.Drawing.Size(732, 249);
            this.ultraGridQuery.TabIndex = 0;
            this.ultraGridQuery.AfterCellUpdate += new Infragistics.Win.UltraWinGrid.CellEventHandler(this.ultraGridQuery_AfterCellUpdate);
            this.ultraGridQuery.InitializeLayout += new Infragistics.Win.UltraWinGrid.InitializeLayoutEventHandler(this.ultraGridQuery_InitializeLayout);
            this.ultraGridQuery.AfterRowsDeleted += new System.EventHandler(this.ultraGridQuery_AfterRowsDeleted);
            this.ultraGridQuery.AfterRowInsert += new Infragistics.Win.UltraWinGrid.RowEventHandler(this.ultraGridQuery_AfterRowInsert);
            this.ultraGridQuery.CellChange += new Infragistics.Win.UltraWinGrid.CellEventHandler(this.ultraGridQuery_CellChange);
            this.ultraGridQuery.BeforeEnterEditMode += new System.ComponentModel.CancelEventHandler(this.ultraGridQuery_BeforeEnterEditMode);
            this.ultraGridQuery.BeforeExitEditMode += new Infragistics.Win.UltraWinGrid.BeforeExitEditModeEventHandler(this.ultraGridQuery_BeforeExitEditMode);
            this.ultraGridQuery.KeyDown += new System.Windows.Forms.KeyEventHandler(this.ultraGridQuery_KeyDown);
            this.ultraGridQuery.MouseWheel += new System.Windows.Forms.MouseEventHandler(this.ultraGridQuery_MouseWheel);
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnCount = 1;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.Controls.Add(this.ultraGridQuery, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.labelPredefineQuery, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.checkBoxShowDisplayAttributes, 0, 2);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 3;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 27F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 26F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(738, 308);
            this.tableLayoutPanel1.TabIndex = 1;
            // 
            // labelPredefineQuery
            // 
            this.labelPredefineQuery.Dock = System.Windows.Forms.DockStyle.Top;
            this.labelPredefineQuery.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.labelPredefineQuery.Location = new System.Drawing.Point(3, 0);
            this.labelPredefineQuery.Name = "labelPredefineQuery";
            this.labelPredefineQuery.Size = new System.Drawing.Size(732, 27);
            this.labelPredefineQuery.TabIndex = 1;
            this.labelPredefineQuery.Text = "Predefined Query";
            // 
            // checkBoxShowDisplayAttributes
            // 
            this.checkBoxShowDisplayAttributes.AutoSize = true;
            this.checkBoxShowDisplayAttributes.Location = new System.Drawing.Point(3, 285);
            this.checkBoxShowDisplayAttributes.Name = "checkBoxShowDisplayAttributes";
            this.checkBoxShowDisplayAttributes.Size = new System.Drawing.Size(159, 17);
            this.checkBoxShowDisplayAttributes.TabIndex = 2;
            this.checkBoxShowDisplayAttributes.Text = "Set Result Display Attributes";
            this.checkBoxShowDisplayAttributes.UseVisualStyleBackColor = true;
            this.checkBoxShowDisplayAttributes.CheckedChanged += new System.EventHandler(this.checkBoxShowDisplayAttributes_CheckedChanged);
            // 
            // QueryGridCtrl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.tableLayoutPanel1);
            this.Name = "QueryGridCtrl";
            this.Size = new System.Drawing.Size(738, 308);
            this.Load += new System.EventHandler(this.QueryGridCtrl_Load);
            ((System.ComponentModel.ISupportInitialize)(this.ultraGridQuery)).EndInit();
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.ResumeLayout(false);
        }
    }
}
