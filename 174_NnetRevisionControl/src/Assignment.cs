/*
 * Loads the task rows of a user-selected assignment view into the main grid, lets the user edit
 * them under per-column rules, and submits the edits, showing any returned conflicts in a second
 * grid. AssignmentLogic fetches views, tasks and allowed values. DataTableToGrid turns each
 * DataColumn's extended properties into grid column settings and fills the static m_OptionalVals
 * map, which BeforeCellUpdate and Paste check edits against. Switching views and closing the form
 * both pass through CloseView, which saves the sort column per view and asks before discarding
 * changes. Export writes the filtered grid to a temporary workbook, formats it through Excel
 * interop and reopens it.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using System.Xml;
using Microsoft.Win32;
using System.Globalization;
using DxAPI;
using Infragistics.Win;
using Infragistics.Win.UltraWinGrid;
using System.Runtime.InteropServices;
using Solbetia.Hub.Sprint.Connector;
using Solbetia.Hub.Sprint.Connector.Interfaces;
using ZenviNo;
using Solbetia.Hub.Sprint.ApiClient;
using ElterixAPI;
using JalreTix;
using Color = System.Drawing.Color;
using TipStyle = Infragistics.Win.UltraWinGrid.TipStyle;
using Appearance = Infragistics.Win.Appearance;
using AutoCompleteMode = Infragistics.Win.AutoCompleteMode;
using ColumnStyle = Infragistics.Win.UltraWinGrid.ColumnStyle;
using ToolTip = System.Windows.Forms.ToolTip;
using Excel = Microsoft.Office.Interop.Excel;

namespace NnetRevisionControl
{
	public partial class Assignment : Form
	{
		#region Assignment members

		/// <summary>
		/// Prefix of the paste error text; Paste appends each rejected clipboard value once, each
		/// followed by a line break.
		/// </summary>
		public const string NOT_SUPPORTED_FOR_PASTE_MSG       = "Pasted values are not supported: \r\n";

		/// <summary>
		/// Format string with one placeholder; the cell-change handler fills it with the owner
		/// column key when the row's owner fails the assignment check.
		/// </summary>
		public const string NOT_SUPPORTED_FOR_ASSIGNMENT_MSG  = "This entity cannot be assigned as the {0} value contains a non supported value.";

		/// <summary>
		/// CloseView asks this question only when the view being left is enabled and the logic
		/// object reports unsaved changes; answering Yes lets the view switch or form close go
		/// ahead.
		/// </summary>
		public const string LOOSE_CHANGES_MSG                 = "You are about to lose your changes. Are you sure you want to continue?";

		public const string WARNING_TITLE                     = "Warning";

		public const string ERROR_TITLE                       = "Error";

		public const string INFORMATION_TITLE                 = "Information";

        /// <summary>
        /// Initial text of the task count label; RefreshGrid and the filter handler later write a
        /// padded literal of the same wording followed by the filtered-in row count, so editing
        /// this constant alone does not change those later texts.
        /// </summary>
        public const string TOTAL_TASK_NO = "Total of tasks:";

        /// <summary>
        /// Initial text of the conflict count label; ApplyChanges writes its own padded literal
        /// plus the number of conflict rows returned.
        /// </summary>
        public const string TOTAL_CNFLCT_NO = "Total of conflicts:";

        public const string MESSAGE_EXPORT_ERROR_NO_EXCEL = "Cannot export to Excel.\r\nExcel is not installed.";

        /// <summary>
        /// Asked only when the filtered-in row count is below the total row count; answering No
        /// cancels the export before any file is written.
        /// </summary>
        public const string MESSAGE_EXPORT_FILTERED = "Assignment table is filtered, therefore, only filtered entries will be exported.\r\n\r\nDo you want to proceed?";
        
        public const string MESSAGE_EXPORT_UNKNOWN_ERROR_PREFIX = "Error occured while exporting to excel: \r\n";

        public const string MESSAGE_EXPORT_NO_ENTRIES = "No entries to export.";

        public const string CAPTION_EXPORT_ERROR = "Export Error";

        public const string CAPTION_EXPORT_WARNING = "Export to Excel";

        public const string CAPTION_PASTE_ERROR = "Paste Error";

        /// <summary>
        /// Hidden by DataTableToGrid whenever the data table also has the COLUMN_ID column, so
        /// users see the display form of the id instead.
        /// </summary>
        public const string COLUMN_ENTITY_ID = "ENTITY_ID";

        /// <summary>
        /// SetUniqeID rewrites this column's values into a display form after every load, before
        /// the rows are shown.
        /// </summary>
        public const string COLUMN_ID = "UNIQUE_ID";

        /// <summary>
        /// Extended property key: the value "Hidden" hides the column and makes it read-only,
        /// "Disabled" only makes it read-only, and any other value changes nothing.
        /// </summary>
        public const string COLUMN_STATE = "State";

        /// <summary>
        /// Extended property holding a width in characters, not pixels; CalculateColumnWidth
        /// converts it to pixels by measuring that many characters.
        /// </summary>
        public const string COLUMN_WIDTH = "Width";

        /// <summary>
        /// Extended property on the conflict table's columns; it is shown as the tooltip when the
        /// mouse enters that column's header in the conflict grid.
        /// </summary>
        public const string COLUMN_TOOLTIP = "Tooltip";

        /// <summary>
        /// Used both as a column extended property and as the display column of the views table
        /// bound to the combo; the active view's value also becomes the exported worksheet name.
        /// </summary>
        public const string COLUMN_DISPLAY_NAME = "DisplayName";

        public const string COLUMN_ASSIGNMNET = "ASSIGNMENT";

        /// <summary>
        /// Grid column whose value in the edited row is passed to CellSupportedForAssignment; when
        /// that check fails, the edit is cancelled and an error is shown.
        /// </summary>
        public const string COLUMN_OWNER = "OWNER";

        public const string COLUMN_TITLE = "TITLE";

        public const string COLUMN_COL_NAME = "COLUMN_NAME";

        public const string COLUMN_ORG_DATA = "ORIGINAL_DATA";

        public const string COLUMN_LATEST_DATA = "LATEST_DATA";

        public const string COLUMN_UESR_DATA = "USER_DATA";

        /// <summary>
        /// Conflict grid column whose exact text is compared with the ACTION_ values below to
        /// choose a cell tooltip.
        /// </summary>
        public const string COLUMN_ACTION = "ACTION";

        /// <summary>
        /// The three ACTION_ strings must match the conflict rows' ACTION text character for
        /// character, because CreateCellToolTipMessage switches on them.
        /// </summary>
        public const string ACTION_NA = "Outside the assignment scope.";

        public const string ACTION_UPDATED = "Modified by other user.";

        public const string ACTION_DELETED = "The project/task was deleted.";

        /// <summary>
        /// Extended property holding "key|value" pairs separated by semicolons; for example
        /// "1|Open;2|Closed" becomes two rows of a Key/Value table, and the drop-down built from it
        /// shows Value while storing Key.
        /// </summary>
        public const string COLUMN_LOOKUP = "Lookup";

        public const string LOOKUP_VAL = "Value";

        public const string LOOKUP_KEY = "Key";

        /// <summary>
        /// Extended property that selects drop-down, hyperlink or long-text handling in
        /// DataTableToGrid; the hyperlink value also drives hyperlink formatting during Excel
        /// export.
        /// </summary>
        public const string COLUMN_EDITOR_TYPE = "EditorType";

        public const string DROP_DOWN_TYPE = "DropDown";

        public const string HYPER_LNK_TYPE = "HyperLink";

        public const string LONG_TEXT_TYPE = "LongText";

        public const string COLUMN_RETURN_TO_SRV = "ReturnToServer";

        /// <summary>
        /// Extended property read for DateTime columns; when its value is anything other than
        /// exactly "DateTime", the text after its first comma and the following character is used
        /// as the date pattern.
        /// </summary>
        public const string COLUMN_CONTROL_TYPE = "ControlType";

        public const string DATE_TIME_TYPE = "DateTime";

        /// <summary>
        /// Date pattern used when ControlType is exactly DateTime; the export also applies it as
        /// the Excel number format of that column.
        /// </summary>
        public const string COLUMN_CONTROL_FORMAT = "Format";

        /// <summary>
        /// Extended property: "Ascending" sets an ascending sort indicator, and any other non-empty
        /// value sets a descending one.
        /// </summary>
        public const string COLUMN_SORT = "Sort";

        public const string COLUMN_SORT_ASCEND = "Ascending";

        public const string COLUMN_ALIGNMENT = "Alignment";

        public const string ALGNMT_RIGHT = "Right";

        public const string ALGNMT_LEFT = "Left";

        public const string ALGNMT_CENTER = "Center";

        /// <summary>
        /// Double-clicking a cell in this column opens the accumulated comments dialog; when the
        /// column's editor type is LongText, its cells are shown trimmed on one line with cell tips
        /// hidden.
        /// </summary>
        private const string COMMENT_INFO = "COMMENT_INFO";

        public const string VIEW_NAME_NON_VAS = "NON-VAS";

		/// <summary>
		/// The same Appearance instances are assigned to both grids and to every drop-down combo
		/// that CreateDropDown builds; InitializeGrid sets their colours and fonts.
		/// </summary>
		private Appearance appearance1 = new Appearance();
		private Appearance appearance2 = new Appearance();
		private Appearance appearance3 = new Appearance();
        private Appearance appearance4 = new Appearance();
		private Appearance appearance5 = new Appearance();
        private Appearance appearance6 = new Appearance();

		/// <summary>
		/// Owns the task table m_dt bound to the main grid and makes every server call this form
		/// relies on: views, task list, optional values, change tracking and apply.
		/// </summary>
		private AssignmentLogic m_Logic;

        /// <summary>
        /// Set in the constructor before InitializeGrid reads them for the header and row-selector
        /// gradients; CreateLinkLabel uses the two header colours for disabled link cells.
        /// </summary>
        private Color m_HeaderBackColor;
        private Color m_HeaderBackColor2;
        private Color m_BackColorDisabled;
        private Color m_LocalRowColor;

        //This dictionaries map the db name (m_DbNameToDispNameMap) and display name(m_DispNameToDbNameMap) of one column
        public Dictionary<string, string> m_DbNameToDispNameMap = new Dictionary<string, string>();
        /// <summary>
        /// DataTableToGrid fills m_DbNameToDispNameMap with the display name as key and the data
        /// column name as value, and the first column seen for a display name keeps that entry.
        /// </summary>
        public Dictionary<string, string> m_DispNameToDbNameMap = new Dictionary<string, string>();

        /// <summary>
        /// Static, so one map is shared by every instance of this form. It is keyed by DataColumn
        /// object; DataTableToGrid overwrites the entry for each column it configures. A null table
        /// means that column has no value restriction, and a column with no entry at all makes
        /// Paste stop and return false.
        /// </summary>
        public static Dictionary<DataColumn, DataTable> m_OptionalVals = new Dictionary<DataColumn, DataTable>();

		/// <summary>
		/// View row that was active before the latest combo change; CloseView reads its name and
		/// Enabled flag, and the combo handler reselects it when the user refuses to drop unsaved
		/// changes.
		/// </summary>
		private DataRowView m_PreviousView = null;
        /// <summary>
        /// Maps a view name to the first sorted column and its direction when that view was left;
        /// it is created on first use with a capacity equal to the number of views.
        /// </summary>
        private Dictionary<string, SortInfo> m_arrSortOrder = null;
        /// <summary>
        /// Splitter position saved when the conflict checkbox is cleared and restored when it is
        /// ticked again; zero means no position has been saved yet.
        /// </summary>
        private int m_lastSpliterDistance = 0;
        private string m_HelpFilePath;
        private ToolTip m_tooltip;
        /// <summary>
        /// Text the conflict grid's tooltip shows; it is set by the mouse-enter handler, and null
        /// clears the tooltip.
        /// </summary>
        private string m_toolTipMsg = String.Empty;
		#endregion Assignment members
		#region code initialization
        private string _username;
        private string _password;
        /// <summary>
        /// Server object built from the user's credentials in the constructor; its Timeout
        /// configures the long-operation helper.
        /// </summary>
        private ISxServer _sprintSxServer;

        /// <summary>
        /// Used by the export to find the process id that owns the Excel main window, so that
        /// process can be ended and its executable path reused.
        /// </summary>
        [DllImport("user32.dll", CharSet = CharSet.Auto, SetLastError = true)]
        public static extern int GetWindowThreadProcessId(int handle, out int processId);

        public ISxServer SprintSxServerDAL
        {
            get { return _sprintSxServer; }
        }

        /// <summary>
        /// Number of views loaded into the combo by InitializeViews; the constructor stops setup
        /// when it is zero.
        /// </summary>
        internal int ViewsCount
        {
            get { return AssignmentViewsCombo.Items.Count; }
        }

		/// <summary>
		/// The logic object must exist before InitializeViews and InitializeGrid run, and the
		/// designer controls must exist before the views are bound. Any exception during setup is
		/// logged and not rethrown, so the form can still open with an empty or partly set-up grid.
		/// The finally block ends the helper's long operation on every path, including the early
		/// return when there are no views.
		/// </summary>
		public Assignment(string username,string password, XmlDocument ViewsXml, XmlDocument UserDetailsXml, string FileServerUrl, string SitePath, string HelpFilePath)
		{
            _username = username;
            _password = password; 
            m_BackColorDisabled = Color.FromArgb(224, 224, 224);
            m_HeaderBackColor = Color.FromArgb(223, 230, 255);
            m_HeaderBackColor2 = Color.FromArgb(174, 192, 255);
            m_LocalRowColor = Color.FromArgb(255, 255, 168);

            _sprintSxServer = new SprintDAL(_username, _password).SxServer;
            m_HelpFilePath = HelpFilePath;
            m_lastSpliterDistance = 0;

            // The helper is given this form and the server's timeout; it brackets the whole setup
            // below between BeginLongOperation and EndLongOperation.
            WebServiceHelper webServiceHelper = new WebServiceHelper(this, SprintSxServerDAL.Timeout);
            
            try
            {
                if (webServiceHelper != null)
                {
                    webServiceHelper.BeginLongOperation();
                }
                m_Logic = new AssignmentLogic(_username, _password, ViewsXml, UserDetailsXml, FileServerUrl, SitePath);

                InitializeComponent();

                InitializeViews();
                
                // With no views there is nothing to load, so grid styling, binding and the first
                // refresh are all skipped.
                if (ViewsCount < 1)
                {
                    return;
                }

                InitializeGrid();

                ultraGrid1.DataSource = m_Logic.m_dt;
                // The conflict pane starts collapsed, and the conflict count starts at zero until
                // ApplyChanges returns conflict rows.
                ShowConflicts(false);
                lblTasksNoTxt.Text = TOTAL_TASK_NO;
                lblConflictsNoTxt.Text = "Total of conflicts:   " + "0";

                RefreshGrid();

 
            }
            catch (Exception ex)
            {
                ElterixLogger.Instance.DefaultLogger.WriteError(
                    "Assignment Ctor failed with exception." + ex);
            }
            finally
            {
                if (webServiceHelper != null)
                {
                    webServiceHelper.EndLongOperation();
                }
            }

		}

        /// <summary>
        /// Collapses the lower split pane that holds the conflict grid when bShow is false and
        /// shows it when bShow is true.
        /// </summary>
        private void ShowConflicts(bool bShow)
        {
            splitGridConflict.Panel2Collapsed = !bShow;
        }

        /// <summary>
        /// The view table bound here has the ViewName, DisplayName and Enabled columns that
        /// ActiveView and PreviousView are indexed by. A selected index of -1 from the logic object
        /// leaves the combo's own default selection in place.
        /// </summary>
        private void InitializeViews()
        {
            DataTable dt;
            int selectedIndex;
            m_Logic.GetUserViews(out dt, out selectedIndex);

            AssignmentViewsCombo.DataSource = dt;
            AssignmentViewsCombo.DisplayMember = Assignment.COLUMN_DISPLAY_NAME;
            AssignmentViewsCombo.ValueMember = "ViewName";

            if (selectedIndex > -1)
            {
                AssignmentViewsCombo.SelectedIndex = selectedIndex;
            }
        }

		/// <summary>
		/// Gives both grids the same look and behaviour and then attaches the main grid's editing
		/// handlers in code. The constructor calls it once, after InitializeComponent; calling it
		/// again would attach every handler a second time.
		/// </summary>
		private void InitializeGrid()
		{
			appearance1.BackColor = Color.White;
			this.ultraGrid1.DisplayLayout.Appearance = appearance1;
            
			appearance5.FontData.Name = "Arial";
			appearance5.FontData.SizeInPoints = 8F;
			this.ultraGrid1.DisplayLayout.Override.CellAppearance = appearance5;
			this.ultraGrid1.DisplayLayout.GroupByBox.Hidden = true;
			this.ultraGrid1.DisplayLayout.MaxColScrollRegions = 1;
			this.ultraGrid1.DisplayLayout.MaxRowScrollRegions = 1;
            
			this.ultraGrid1.DisplayLayout.Override.AllowColMoving = AllowColMoving.NotAllowed;
			this.ultraGrid1.DisplayLayout.Override.AllowColSwapping = AllowColSwapping.NotAllowed;
			this.ultraGrid1.DisplayLayout.Override.AllowGroupBy = DefaultableBoolean.False;
			// Multi-cell operations are allowed except Copy and Cut; Ctrl+V on the main grid goes
			// to this form's own Paste method instead.
			this.ultraGrid1.DisplayLayout.Override.AllowMultiCellOperations = AllowMultiCellOperation.All & ~(AllowMultiCellOperation.Copy | AllowMultiCellOperation.Cut);
			this.ultraGrid1.DisplayLayout.Override.AllowRowFiltering = DefaultableBoolean.True;
			appearance2.BackColor = Color.Transparent;
			this.ultraGrid1.DisplayLayout.Override.CardAreaAppearance = appearance2;
			// A click selects the whole row; the click and key handlers below decide separately
			// when a cell enters edit mode.
			this.ultraGrid1.DisplayLayout.Override.CellClickAction = CellClickAction.RowSelect;

			this.ultraGrid2.DisplayLayout.Appearance = appearance1;
			this.ultraGrid2.DisplayLayout.Override.CellAppearance = appearance5;
			this.ultraGrid2.DisplayLayout.GroupByBox.Hidden = true;
			this.ultraGrid2.DisplayLayout.MaxColScrollRegions = 1;
			this.ultraGrid2.DisplayLayout.MaxRowScrollRegions = 1;
            
			this.ultraGrid2.DisplayLayout.Override.AllowColMoving = AllowColMoving.NotAllowed;
			this.ultraGrid2.DisplayLayout.Override.AllowColSwapping = AllowColSwapping.NotAllowed;
			this.ultraGrid2.DisplayLayout.Override.AllowGroupBy = DefaultableBoolean.False;
			this.ultraGrid2.DisplayLayout.Override.AllowMultiCellOperations = AllowMultiCellOperation.All & ~(AllowMultiCellOperation.Copy | AllowMultiCellOperation.Cut);
			this.ultraGrid2.DisplayLayout.Override.AllowRowFiltering = DefaultableBoolean.True;
			this.ultraGrid2.DisplayLayout.Override.CardAreaAppearance = appearance2;
			this.ultraGrid2.DisplayLayout.Override.CellClickAction = CellClickAction.RowSelect;
            
			// The header appearance is reset before the shared header appearance is assigned, so
			// no earlier header settings stay mixed in.
			this.ultraGrid1.DisplayLayout.Override.ResetHeaderAppearance();

			appearance3.BackColor = m_HeaderBackColor;
			appearance3.BackColor2 = m_HeaderBackColor2;
			appearance3.BackGradientStyle = Infragistics.Win.GradientStyle.BackwardDiagonal;
			appearance3.FontData.Name = "Arial";
			appearance3.FontData.SizeInPoints = 8F;
			appearance3.ForeColor = Color.Black;
			appearance3.ThemedElementAlpha = Alpha.Transparent;
			appearance3.BorderColor = Color.FromArgb(156,182,205);
			appearance3.BorderColor2 = Color.FromArgb(156,182,205);
			appearance3.BorderColor3DBase = Color.FromArgb(156,182,205);

            this.ultraGrid2.DisplayLayout.Override.ResetHeaderAppearance();

			this.ultraGrid1.DisplayLayout.Override.ResetHeaderAppearance();
			this.ultraGrid1.DisplayLayout.Override.HeaderAppearance = appearance3;
			this.ultraGrid1.DisplayLayout.Override.BorderStyleHeader = Infragistics.Win.UIElementBorderStyle.RaisedSoft;

            // change colors for grid cell and row
			this.ultraGrid1.DisplayLayout.Override.CellAppearance.BorderColor = System.Drawing.Color.FromArgb(214, 215, 231);
			this.ultraGrid1.DisplayLayout.Override.RowAppearance.BorderColor = System.Drawing.Color.FromArgb(214, 215, 231); //these parameters part of row property 
			this.ultraGrid1.DisplayLayout.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
			this.ultraGrid1.DisplayLayout.Appearance.BorderColor = Color.FromArgb(156,182,205);

            this.ultraGrid2.DisplayLayout.Override.ResetHeaderAppearance();
            this.ultraGrid2.DisplayLayout.Override.HeaderAppearance = appearance3;
            this.ultraGrid2.DisplayLayout.Override.BorderStyleHeader = Infragistics.Win.UIElementBorderStyle.RaisedSoft;

            // change colors for grid cell and row
            this.ultraGrid2.DisplayLayout.Override.CellAppearance.BorderColor = System.Drawing.Color.FromArgb(214, 215, 231);
            this.ultraGrid2.DisplayLayout.Override.RowAppearance.BorderColor = System.Drawing.Color.FromArgb(214, 215, 231); //these parameters part of row property 
            this.ultraGrid2.DisplayLayout.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
            this.ultraGrid2.DisplayLayout.Appearance.BorderColor = Color.FromArgb(156, 182, 205);

            this.ultraGrid1.DisplayLayout.Override.HeaderClickAction = HeaderClickAction.SortSingle;
			this.ultraGrid1.DisplayLayout.Override.MergedCellStyle = Infragistics.Win.UltraWinGrid.MergedCellStyle.Always;
			this.ultraGrid1.DisplayLayout.Override.MultiCellSelectionMode = MultiCellSelectionMode.Standard;

            this.ultraGrid2.DisplayLayout.Override.HeaderClickAction = HeaderClickAction.SortSingle;
            this.ultraGrid2.DisplayLayout.Override.MergedCellStyle = Infragistics.Win.UltraWinGrid.MergedCellStyle.Always;
            this.ultraGrid2.DisplayLayout.Override.MultiCellSelectionMode = MultiCellSelectionMode.Standard;

            this.ultraGrid1.DisplayLayout.Override.HeaderClickAction = HeaderClickAction.SortSingle;
			this.ultraGrid1.DisplayLayout.Override.MergedCellStyle = Infragistics.Win.UltraWinGrid.MergedCellStyle.Always;
			this.ultraGrid1.DisplayLayout.Override.MultiCellSelectionMode = MultiCellSelectionMode.Standard;

            this.ultraGrid2.DisplayLayout.Override.HeaderClickAction = HeaderClickAction.SortSingle;
            this.ultraGrid2.DisplayLayout.Override.MergedCellStyle = Infragistics.Win.UltraWinGrid.MergedCellStyle.Always;
            this.ultraGrid2.DisplayLayout.Override.MultiCellSelectionMode = MultiCellSelectionMode.Standard;

            appearance4.BackColor = m_HeaderBackColor;
            appearance4.BackColor2 = m_HeaderBackColor2;
			appearance4.BorderColor = Color.FromArgb(156,182,205);
			appearance4.BorderColor2 = Color.FromArgb(156,182,205);
			appearance4.BackGradientStyle = Infragistics.Win.GradientStyle.BackwardDiagonal;
			appearance4.BorderColor3DBase = Color.FromArgb(156,182,205);
			this.ultraGrid1.DisplayLayout.Override.RowSelectorAppearance = appearance4;

            this.ultraGrid2.DisplayLayout.Override.RowSelectorAppearance = appearance4;
            
			// Headers wrap their text; with AutoFree row sizing and multi-line cells, rows can
			// grow to fit wrapped cell text as well.
			this.ultraGrid1.DisplayLayout.Override.WrapHeaderText = DefaultableBoolean.True;
			this.ultraGrid1.DisplayLayout.ScrollBounds = ScrollBounds.ScrollToLastItem;
			this.ultraGrid1.DisplayLayout.ScrollStyle = ScrollStyle.Immediate;

            this.ultraGrid2.DisplayLayout.Override.WrapHeaderText = DefaultableBoolean.True;
            this.ultraGrid2.DisplayLayout.ScrollBounds = ScrollBounds.ScrollToLastItem;
            this.ultraGrid2.DisplayLayout.ScrollStyle = ScrollStyle.Immediate;
            
			appearance6.ForeColor = Color.FromArgb(0,0,0);
			appearance6.BackColor = Color.FromArgb(255,205,145);
			this.ultraGrid1.DisplayLayout.Override.SelectedRowAppearance = appearance6;
			this.ultraGrid1.DisplayLayout.Override.SelectedCellAppearance = appearance6;

            this.ultraGrid2.DisplayLayout.Override.SelectedRowAppearance = appearance6;
            this.ultraGrid2.DisplayLayout.Override.SelectedCellAppearance = appearance6;

            // Extended selection of rows, columns and cells; Paste walks Selected.Cells, so only
            // cells the user has selected receive pasted values.
            this.ultraGrid1.DisplayLayout.Override.SelectTypeRow = SelectType.Extended;
			this.ultraGrid1.DisplayLayout.Override.SelectTypeCol = SelectType.Extended;
			this.ultraGrid1.DisplayLayout.Override.SelectTypeCell = SelectType.Extended;
			this.ultraGrid1.DisplayLayout.Override.CellDisplayStyle = CellDisplayStyle.FormattedText;

            this.ultraGrid2.DisplayLayout.Override.SelectTypeRow = SelectType.Extended;
            this.ultraGrid2.DisplayLayout.Override.SelectTypeCol = SelectType.Extended;
            this.ultraGrid2.DisplayLayout.Override.SelectTypeCell = SelectType.Extended;
            this.ultraGrid2.DisplayLayout.Override.CellDisplayStyle = CellDisplayStyle.FormattedText;

			// These grid events are hooked in code; the form, combo, button and splitter events
			// are hooked in the designer file.
			ultraGrid1.CellChange += new CellEventHandler(m_ultraGrid1_CellChange);
			ultraGrid1.AfterCellActivate +=new EventHandler(m_ultraGrid1_AfterCellActivate);
			this.ultraGrid1.MouseClick += new MouseEventHandler(ultraGrid1_MouseClick);
			this.ultraGrid1.MouseDoubleClick += new MouseEventHandler(m_ultraGrid1_MouseDoubleClick);
			this.ultraGrid1.KeyDown += new KeyEventHandler(ultraGrid1_KeyDown);
			this.ultraGrid1.BeforeCellUpdate += new BeforeCellUpdateEventHandler(ultraGrid1_BeforeCellUpdate);
			this.ultraGrid1.MouseDown +=new MouseEventHandler(ultraGrid1_MouseDown);
			this.ultraGrid1.KeyPress += new KeyPressEventHandler(ultraGrid1_KeyPress);

            // The last column stretches to fill any spare grid width.
            this.ultraGrid1.DisplayLayout.AutoFitStyle = Infragistics.Win.UltraWinGrid.AutoFitStyle.ExtendLastColumn;
            this.ultraGrid1.DisplayLayout.AutoFitStyle = Infragistics.Win.UltraWinGrid.AutoFitStyle.ExtendLastColumn;

            this.ultraGrid1.DisplayLayout.Override.CellMultiLine = Infragistics.Win.DefaultableBoolean.True;
            this.ultraGrid1.DisplayLayout.Override.CellAppearance.TextTrimming = Infragistics.Win.TextTrimming.EllipsisWord;

			this.ultraGrid1.DisplayLayout.Override.RowSizing = Infragistics.Win.UltraWinGrid.RowSizing.AutoFree;

			this.ultraGrid1.DisplayLayout.CellHottrackInvalidationStyle = CellHottrackInvalidationStyle.OnCellClick;
		

            this.ultraGrid2.DisplayLayout.AutoFitStyle = Infragistics.Win.UltraWinGrid.AutoFitStyle.ExtendLastColumn;
            this.ultraGrid2.DisplayLayout.AutoFitStyle = Infragistics.Win.UltraWinGrid.AutoFitStyle.ExtendLastColumn;

            this.ultraGrid2.DisplayLayout.Override.CellMultiLine = Infragistics.Win.DefaultableBoolean.True;
            this.ultraGrid2.DisplayLayout.Override.CellAppearance.TextTrimming = Infragistics.Win.TextTrimming.EllipsisWord;

            this.ultraGrid2.DisplayLayout.Override.RowSizing = Infragistics.Win.UltraWinGrid.RowSizing.AutoFree;

            this.ultraGrid2.DisplayLayout.CellHottrackInvalidationStyle = CellHottrackInvalidationStyle.OnCellClick;

			// The purpose is to enter the edit mode just by selecting the cell. In this way the user
			// doesn't need to press the enter key or to write into the cell for changing the values.
            ultraGrid1.UpdateMode = Infragistics.Win.UltraWinGrid.UpdateMode.OnCellChangeOrLostFocus;
            // Filters on different columns are combined with AND, so a row stays visible only if
            // it passes every column filter.
            this.ultraGrid1.DisplayLayout.Bands[0].ColumnFilters.LogicalOperator = FilterLogicalOperator.And;
		}
  
		/// <summary>
		/// Acts only when the click lands on a cell element. A left click on a link cell opens its
		/// URL and then toggles edit mode through OnEnter. An editable combo cell that is not yet
		/// in edit mode gets its column style set to DropDownValidate. Exceptions are logged and
		/// not rethrown.
		/// </summary>
		private void ultraGrid1_MouseClick(object sender, MouseEventArgs e)
		{
            UltraGrid grid = (UltraGrid)sender;

			if (grid.DisplayLayout.UIElement.LastElementEntered is CellUIElement)
			{
			UltraGridCell cell = grid.ActiveCell;

                if(cell == null)
                {
                    return;
                }

                try
                {
                    if (e.Button == MouseButtons.Left)
                    {
                        EmbeddableEditorBase editor = cell.EditorResolved;

                        if(editor == null)
                        {
                            return;
                        }

                        if (editor is Infragistics.Win.FormattedLinkLabel.FormattedLinkEditor)
                        {
                            OpenUrl(cell);
                            OnEnter();
                        }


                        if (editor is Infragistics.Win.EditorWithCombo &&
                            !cell.IsInEditMode &&
                            cell.CanEnterEditMode &&
                            !cell.Column.IsReadOnly)
                        {
                            cell.Column.Style = ColumnStyle.DropDownValidate;
                        }
                    }
              }
              catch (Exception ex)
              {
                    ElterixLogger.Instance.DefaultLogger.WriteError(
                        "Assignment::ultraGrid1_MouseClick failed with exception." + ex);
              }
			}
		}

		/// <summary>
		/// Trims the cell text and opens it only when it parses as an absolute URI with an http or
		/// https scheme; a relative path or any other scheme is ignored. It returns true in every
		/// case, and neither caller reads the result.
		/// </summary>
		private bool OpenUrl(UltraGridCell cell)
		{
			string uri = cell.Value.ToString();
			Uri target;
			if (uri != null && uri.Length > 0 &&
			    Uri.TryCreate(uri.Trim(), UriKind.Absolute, out target) &&
			    (target.Scheme == Uri.UriSchemeHttp || target.Scheme == Uri.UriSchemeHttps))
            {
                System.Diagnostics.Process.Start(target.AbsoluteUri);
            }
			return true;
		}

		/// <summary>
		/// A right click builds a new context menu each time and shows it at the click coordinates.
		/// </summary>
		private void ultraGrid1_MouseDown(object sender, MouseEventArgs e)
		{
			if (e.Button == System.Windows.Forms.MouseButtons.Right)
			{
				ContextMenuStrip menu = CreateContextMenu();
				menu.Show(this, e.X, e.Y);
			}
        }

		/// <summary>
		/// Copy is enabled when at least one cell is selected. Paste also requires the active view
		/// to be enabled and the clipboard to hold text. Selecting whole rows without cells leaves
		/// the cell count at zero, so both items are disabled.
		/// </summary>
		private ContextMenuStrip CreateContextMenu()
		{
            ContextMenuStrip contextMenuStrip = new ContextMenuStrip();
            ToolStripItem copy = contextMenuStrip.Items.Add("&Copy", null, OnCopy);
            ToolStripItem paste = contextMenuStrip.Items.Add("&Paste", null, OnPaste);

			int cells = 0;
			if (ultraGrid1.Selected != null && ultraGrid1.Selected.Cells != null)
            {
                cells = ultraGrid1.Selected.Cells.Count;
            }

			bool bEnabled = (bool)ActiveView["Enabled"];
            copy.Enabled = cells > 0;
            paste.Enabled = (cells > 0) && (bEnabled) && Clipboard.ContainsText();
            return contextMenuStrip;
		}

		/// <summary>
		/// Runs two checks before a cell value is committed. If the column has an optional-values
		/// table, the new value must match a primary key in that table. In every case, the row's
		/// owner must pass CellSupportedForAssignment. Any exception is logged, and e.Cancel keeps
		/// whatever value it already had.
		/// </summary>
		private void ultraGrid1_BeforeCellUpdate(object sender, BeforeCellUpdateEventArgs e)
		{
			try
			{
				DataTable dt = null;

				if(m_OptionalVals == null)
				{
					return;
				}

				DataTable gridDataSource = ultraGrid1.DataSource as DataTable;

				// The lookup uses the DataColumn object of the grid's current data source; columns
				// with no entry skip the first check, and a null entry returns early, skipping the
				// owner check too.
				if (m_OptionalVals.TryGetValue(gridDataSource.Columns[e.Cell.Column.Key], out dt))
				{
					if (dt == null)
						return;

					// DataRowCollection.Find searches by primary key, so the optional-values table
					// needs a primary key on the column holding the allowed values.
					if (dt.Rows.Find(e.NewValue.ToString()) == null)
					{
						e.Cancel = true;
					}
					// Apply is enabled for any update on a column that has an optional-values
					// table.
					applyButton.Enabled = true;
				}
                //check if the new values is outside the assignment scope
                UltraGrid grid = (UltraGrid)sender;
                // The owner value is read from the same row as the cell being updated, not from
                // the active row.
                UltraGridColumn ownerCol = grid.DisplayLayout.Bands[0].Columns[COLUMN_OWNER];
                string currentOwner = e.Cell.Row.Cells[ownerCol].Value.ToString();
                if (m_Logic.CellSupportedForAssignment(currentOwner) == false)
                {
                    e.Cancel = true;
                }
             
			}
			catch (Exception ex)
			{
                ElterixLogger.Instance.DefaultLogger.WriteError(
                    "Assignment::ultraGrid1_BeforeCellUpdate failed with exception." + ex);
			}
		}

		// This method is called either in the constructor or when the user selects a new view from the combo.
		// According to the chosen view, the method retrieves the relevant data from the web server (via the
		// Data Access Layer component), and refresh the grid.

		private void RefreshGrid()
		{
			// Shows the wait cursor, loads the task table for the active view, binds it, counts
			// visible rows, rewrites ids, configures every column, reapplies the saved sort for
			// this view and resets the buttons. If loading fails, the error is shown and the grid
			// keeps its previous data.
			Cursor.Current = Cursors.WaitCursor;
			            
			string errMsg;
			UltraGrid grid = ultraGrid1;
			
			if(! m_Logic.GetTaskList(this, ActiveView["ViewName"] as string, out errMsg))
			{
				System.Windows.Forms.MessageBox.Show(this, errMsg, ERROR_TITLE, System.Windows.Forms.MessageBoxButtons.OK, MessageBoxIcon.Stop);
				return;
			}

			grid.DataSource = m_Logic.m_dt;
			grid.DataBind();
			// The count reflects the grid's filter as it stands right after binding.
			lblTasksNoTxt.Text = "Total of tasks:      " + ultraGrid1.Rows.FilteredInRowCount;

			// SetUniqeID replaces each row's COLUMN_ID value with its display form, then BeginEdit
			// is called on that row.
			foreach (DataRow dr in m_Logic.m_dt.Rows)
			{
                SetUniqeID(m_Logic.m_dt, dr);
                dr.BeginEdit();
			}

			// The error text from DataTableToGrid is not used here, because that method shows its
			// own message box before returning.
			DataTableToGrid(grid, out errMsg);
			RestoreSortOrder();
			UpdateButtons();

			Cursor.Current = Cursors.Default;
		}

        /// <summary>
        /// Set the UniqueID value in orger to display user friendly value of EntityID
        /// </summary>
        /// <param name="dt"> Data Table</param>
        /// <param name="row"> Data Row that contain the EntityID vlaue</param>
        public static void SetUniqeID(DataTable dt, DataRow row)
        {
            // A null table or row does nothing, and a table without the COLUMN_ID column is left
            // unchanged; otherwise the stored value is passed through Service.EntityID2DisplayVal
            // and written back.
            if (dt == null || row == null)
                return;

            if (dt.Columns.Contains(COLUMN_ID))
            {
                row[COLUMN_ID] = Service.EntityID2DisplayVal(row[COLUMN_ID].ToString());
            }
         }

        /// <summary>
        /// Shared by the task grid and the conflict grid. For each data column it fetches that
        /// column's optional values from the server and stores them in m_OptionalVals. It then
        /// applies state, read-only flag, width, display-name mapping, lookup and editor
        /// drop-downs, links, sort indicator and date format from the column's extended properties.
        /// If a fetch fails, or a DropDown column gets no values, the method returns, and later
        /// columns stay unconfigured.
        /// </summary>
        private void DataTableToGrid(UltraGrid grid, out string errMsg)
		{
			errMsg = "";

			DataTable dt = grid.DataSource as DataTable;
			
			ColumnsCollection cols = grid.DisplayLayout.Bands[0].Columns;

			if(cols == null)
			{
				return;
			}			
			foreach (DataColumn col in dt.Columns)
			{
				UltraGridColumn uCol = cols[col.ColumnName];

				DataTable filteredData;
				
				// True when no row of the views table has Enabled=true; for example, three views
				// that are all disabled give a count of 0. It is recomputed for each column and
				// passed with the request for optional values.
				bool bIsNoViewEnabled = ((int)(AssignmentViewsCombo.DataSource as DataTable).Compute("count(Enabled)", "Enabled=true")) < 1;
				if (!m_Logic.GetOptionalValues(this, uCol.Key, ActiveView["ViewName"] as string, bIsNoViewEnabled, out filteredData, out errMsg))
				{
					System.Windows.Forms.MessageBox.Show (this, errMsg, Assignment.ERROR_TITLE, System.Windows.Forms.MessageBoxButtons.OK, MessageBoxIcon.Stop);
					return;
				}
				// Overwrites any earlier table for this column, including with null, which later
				// turns off the value check in BeforeCellUpdate and Paste.
				m_OptionalVals[dt.Columns[uCol.Key]] = filteredData;
				
				string colState = col.ExtendedProperties[COLUMN_STATE] as string;
				if(colState != null)
				{
					if(colState == "Hidden")
					{
						if(uCol != null)
						{
							uCol.Hidden = true;
							col.ReadOnly = true;
						}
					}
					else if(colState == "Disabled")
					{
						col.ReadOnly = true;
					}
				}
				//special case to handle: make the id col appear and the entity id col remain hidden
				if (col.ColumnName == COLUMN_ID)
				{
					uCol.Hidden = false;
					cols[COLUMN_ENTITY_ID].Hidden = true;
				}

			    // When the active view is disabled, every column becomes read-only; any read-only
			    // column, for whatever reason, gets a lavender cell background.
			    bool enabled = (bool) ActiveView["Enabled"];
				if(!enabled)
				{
					col.ReadOnly = true;
				}
				if (col.ReadOnly)
                {
                    uCol.CellAppearance.BackColor = Color.Lavender;
                }
                
				// A missing Width property is a null string, which Convert.ToInt32 turns into 0
				// characters.
				int width = Convert.ToInt32(col.ExtendedProperties[COLUMN_WIDTH] as string);
				int cWidth = CalculateColumnWidth(width);
				uCol.Width = cWidth;

				string displayName = col.ExtendedProperties[COLUMN_DISPLAY_NAME] as string;
				// The display name is the key and the data column name the value; a display name
				// already present keeps its first column.
				if (displayName != null && !m_DbNameToDispNameMap.ContainsKey(displayName))
				{
					m_DbNameToDispNameMap[displayName] = col.ColumnName;
				}

				// Each semicolon-separated piece is split on '|' into Key and Value, so "1|Open"
				// gives Key "1" and Value "Open". A piece without '|' fills only Key. A piece with
				// more than two parts has more values than the table's two columns, so adding the
				// row throws.
				string lookup = col.ExtendedProperties[COLUMN_LOOKUP] as string;
				if(!string.IsNullOrEmpty(lookup))
				{
					string[] values = lookup.Split(';');
					DataTable lookupVals = new DataTable("LookupTable");
					lookupVals.Columns.Add(LOOKUP_KEY, typeof(string));
					lookupVals.Columns.Add(LOOKUP_VAL, typeof(string));
					foreach(string val in values)
					{
						lookupVals.Rows.Add(val.Split('|'));
					}
					
					if (lookupVals != null)
					{
						// A lookup drop-down displays the Value column and stores the Key.
						CreateDropDown(uCol, lookupVals, true);
					}
				}

                // DropDown uses the server's optional values with an empty display member.
                // HyperLink gives link cells. LongText is honoured only for COMMENT_INFO. Any
                // other editor type leaves the default editor.
                string cType = col.ExtendedProperties[COLUMN_EDITOR_TYPE] as string;
				if(cType != null)
				{
					if (cType == DROP_DOWN_TYPE)
					{
						if (filteredData == null)
							return;
						CreateDropDown(uCol, filteredData, false);
					}
					else if (cType == HYPER_LNK_TYPE)
					{
						CreateLinkLabel(uCol);
					}
					else if (cType == LONG_TEXT_TYPE && col.ColumnName == COMMENT_INFO)
					{
						uCol.CellAppearance.TextTrimming = TextTrimming.EllipsisWord;
                        uCol.CellMultiLine = DefaultableBoolean.False;
						uCol.Layout.Override.TipStyleCell = TipStyle.Hide;
					}
				}

				string sString = col.ExtendedProperties[COLUMN_SORT] as string;
				if (!string.IsNullOrEmpty(sString))
				{
					if (sString == COLUMN_SORT_ASCEND)
					{
						uCol.SortIndicator = SortIndicator.Ascending;
					}
					else
					{
                        uCol.SortIndicator = SortIndicator.Descending;
					}
				}

				// The pattern comes from ControlType unless it is exactly DateTime, in which case
				// the Format property is used when present. For example, "Date, dd/MM/yyyy" has
				// its comma at index 4, so Substring(6) gives "dd/MM/yyyy". With no comma, IndexOf
				// returns -1 and only the first character is dropped.
				if (col.DataType == typeof(DateTime))
				{
				    DateTimeFormatInfo format = new DateTimeFormatInfo();

                    object ct = col.ExtendedProperties[COLUMN_CONTROL_TYPE];

				    if (ct != null)
				    {
				        var pattern = ct as string;
				        if (pattern != DATE_TIME_TYPE)
				        {
				            int i = pattern.IndexOf(',');
                            pattern = pattern.Substring(i + 2);
				        }
				        else
				        {
				            object f = col.ExtendedProperties[COLUMN_CONTROL_FORMAT];
				            if (f != null)
				            {
                                pattern = f as string;
				            }
				        }
				        // The pattern becomes the short date pattern, and the "d" format makes the
				        // grid render cells with it.
				        format.ShortDatePattern = pattern;
				        uCol.FormatInfo = format;
				        uCol.Format = "d";
				    }
				}
			}
		}

		/// <summary>
		/// Gives each cell of the column, in the rows currently in ultraGrid1, an underlined
		/// hand-cursor appearance and a link editor that treats the value as a URL. One editor and
		/// one appearance instance serve all those cells. Rows loaded later are covered because
		/// DataTableToGrid runs again after every refresh. Border colours are copied from the first
		/// column's header.
		/// </summary>
		private void CreateLinkLabel(UltraGridColumn gridColumn)
		{
            var appearance = new Infragistics.Win.Appearance
            {
                BackColorDisabled = m_HeaderBackColor,
                BackColorDisabled2 = m_HeaderBackColor2,
                BackGradientStyle = GradientStyle.BackwardDiagonal,
                ForeColorDisabled = Color.MediumBlue,
                ForeColor = Color.MediumBlue,
                ThemedElementAlpha = Alpha.Transparent,
                BorderColor = ultraGrid1.DisplayLayout.Bands[0].Columns[0].Header.Appearance.BorderColor,
                BorderColor2 = ultraGrid1.DisplayLayout.Bands[0].Columns[0].Header.Appearance.BorderColor2,
                BorderColor3DBase = ultraGrid1.DisplayLayout.Bands[0].Columns[0].Header.Appearance.BorderColor3DBase,
                BorderAlpha = ultraGrid1.DisplayLayout.Bands[0].Columns[0].Header.Appearance.BorderAlpha,
                FontData = {Underline = DefaultableBoolean.True},
                Cursor = Cursors.Hand
            };
            var linkEditor = new Infragistics.Win.FormattedLinkLabel.FormattedLinkEditor(false)
			{
				UnderlineLinks = Infragistics.Win.FormattedLinkLabel.UnderlineLink.Always,
				TreatValueAs = Infragistics.Win.FormattedLinkLabel.TreatValueAs.URL              						
			};

			foreach (UltraGridRow row in ultraGrid1.Rows)
			{
				UltraGridCell cell = row.Cells[gridColumn];
				cell.Appearance = appearance;
				cell.Editor = linkEditor;

			}

		}

		/// <summary>
		/// Builds a new UltraCombo bound to the given table with Key as the stored value. Lookup
		/// tables display their Value column; server option tables get an empty display member. The
		/// combo uses the shared appearances and the column's width. DropDownValidate keeps typed
		/// text to list entries, and SuggestAppend completes as the user types.
		/// </summary>
		private void CreateDropDown(UltraGridColumn gridColumn, DataTable optionalValues, bool bIsLookUp)
		{
			UltraCombo combo = new UltraCombo();			
			combo.DataSource = optionalValues;
			combo.ValueMember = LOOKUP_KEY;
			combo.DisplayMember = "";
            
			if (bIsLookUp)
			{
				combo.DisplayMember = LOOKUP_VAL;
			}
			combo.Width = gridColumn.Width;
			combo.UseFlatMode = DefaultableBoolean.True;		   
			combo.DisplayLayout.AutoFitStyle = AutoFitStyle.None;
			combo.DisplayLayout.Override.RowSizing = RowSizing.AutoFixed;
			combo.DisplayLayout.Override.ColumnAutoSizeMode = ColumnAutoSizeMode.AllRowsInBand;
			combo.DisplayLayout.Override.MinRowHeight = 10;
			combo.DisplayLayout.Override.CellMultiLine = DefaultableBoolean.True;
			combo.DisplayLayout.ScrollBounds = ScrollBounds.ScrollToLastItem;
			combo.DisplayLayout.Override.WrapHeaderText = DefaultableBoolean.False;
			combo.DisplayLayout.Bands[0].ColHeadersVisible = false;
			combo.DropDownSearchMethod = DropDownSearchMethod.Linear;
			combo.DisplayLayout.Override.TipStyleScroll = TipStyle.Hide;

			combo.DisplayLayout.Appearance = appearance1;
			combo.DisplayLayout.Override.CellAppearance = appearance5;
			combo.DisplayLayout.Override.ResetHeaderAppearance();
			combo.DisplayLayout.Override.HeaderAppearance = appearance3;
			combo.DisplayLayout.Override.BorderStyleHeader = Infragistics.Win.UIElementBorderStyle.RaisedSoft;
            
			combo.DisplayLayout.Override.CellAppearance.BorderColor =System.Drawing.Color.FromArgb(214,215,231);
			combo.DisplayLayout.Override.RowAppearance.BorderColor = Color.FromArgb(214,215,231);
			combo.DisplayLayout.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
			combo.DisplayLayout.Appearance.BorderColor = Color.FromArgb(156,182,205);
			combo.DisplayLayout.Override.RowSelectorAppearance = appearance4;
			combo.DisplayLayout.Override.SelectedRowAppearance = appearance6;
			combo.DisplayLayout.Override.SelectedCellAppearance = appearance6;

			gridColumn.EditorControl = combo;
			gridColumn.AutoCompleteMode = AutoCompleteMode.SuggestAppend;
			gridColumn.Style = ColumnStyle.DropDownValidate;
			gridColumn.ButtonDisplayStyle = Infragistics.Win.UltraWinGrid.ButtonDisplayStyle.Always;
		}

		/// <summary>
		/// Builds a string of numOfChars letters and measures it in 8-point Arial, returning the
		/// pixel width. For example, 10 gives the width of ten 'a' characters. Zero or a negative
		/// count leaves the string null.
		/// </summary>
		public int CalculateColumnWidth(int numOfChars)
		{
			string str = null;
			for (int i = 0; i < numOfChars; i++)
            {
                str += "a";
            }
			Font font = new Font("Arial", 8f, FontStyle.Regular);
			Size textSize = System.Windows.Forms.TextRenderer.MeasureText(str, font);
			return textSize.Width;
		}

		/// <summary>
		/// Enter toggles edit mode and opens a link cell's URL. Space enters edit mode on an
		/// editable cell. Ctrl+A selects the editor text or adds every row to the selection. Ctrl+V
		/// pastes through the form's own Paste. Ctrl+C returns at once. Navigation keys fall
		/// through. The last block then forces edit mode for printable keys.
		/// </summary>
		private void ultraGrid1_KeyDown(object sender, KeyEventArgs e)
		{
            UltraGrid grid = (UltraGrid)sender; 
            UltraGridCell cell = grid.ActiveCell;

            if (cell == null)
            {
                return;
            }

			EmbeddableEditorBase editor = cell.EditorResolved;
              
            if (editor == null)
			{
				return;
            }

            bool bHandled = false;
            UltraGridAction action = UltraGridAction.ToggleEditMode;

			switch (e.KeyCode)
			{
				// handle keys events on the grid (copy, paste, arrows etc)

				case Keys.Enter:
                {
					// Handle events for hyperlink fileds: if the user hits the Enter key and the active cell is 'hot' (URL field)
					// then open the associated url address.

                    if(editor is Infragistics.Win.FormattedLinkLabel.FormattedLinkEditor)
                    {
                        this.OpenUrl(cell);
                    }
					// Enter always goes through OnEnter and is marked handled, so the grid's own
					// Enter handling does not also run.
					OnEnter();
					e.Handled = true;
					break;
				}
                case Keys.Space:
                {
					// Problem: when we hit the spacebar key the grid doesn't enter the edit mode in all kind of columns,
					// e.g. textbox, combobox etc.
					// Solution: making the appropriate invocation resolve this problem

					if (cell.IsInEditMode)
					{
						break;
					}
					if (!cell.CanEnterEditMode)
					{
						break;
					}
					if (cell.Column.IsReadOnly)
					{
						break;
					}

					ultraGrid1.PerformAction(UltraGridAction.EnterEditMode);
					break;
				}
                
                case Keys.A:
                {
                    // ctrl+A
                    if (e.Control)
					{
						if (cell.IsInEditMode)
						{
                            cell.SelectAll();
						}
						else
						{
							// Outside edit mode, every row in the grid's row collection is added
							// to the selection.
							grid.Selected.Rows.AddRange((UltraGridRow[])grid.Rows.All);
						}
						e.Handled = true;
						return;
					}
                    break;
                }

                //Copy, paste, cut cell/rows
				case Keys.C:
                {
                    // ctrl+C
                    if (e.Control)
					{
						// Returns before the printable-key block below, so Ctrl+C does not enter
						// edit mode on the cell.
						return;
					}
                    break;
                }
                case Keys.V:
                {
                    // ctrl+V
                    if (e.Control)
					{
						// The paste is marked handled so the grid's own paste does not run as
						// well.
						OnPaste(grid, e);
						e.Handled = true;
						return;
					}
                    break;
                }

                case Keys.Right:
                case Keys.Left:
                case Keys.Down:
                case Keys.Up:
                case Keys.PageDown:
                case Keys.PageUp:
                case Keys.Home:
                case Keys.End:
                {
					break;
				}
   			}

			// exit edit mode
            if (bHandled && grid.PerformAction(UltraGridAction.ExitEditMode, false, false))
            {
                if (grid.PerformAction(action, false, false))
                {
                    e.Handled = true;
                }
            }

			// handle issue of editing mode when using spacebar, chars, etc
            if (e.KeyCode == Keys.Space ||
                e.KeyCode == Keys.Oemcomma ||
                e.KeyCode == Keys.Decimal ||
                e.KeyCode == Keys.OemQuestion ||
                e.KeyCode == Keys.OemPipe ||
                e.KeyCode == Keys.OemBackslash ||
                e.KeyCode == Keys.OemSemicolon ||
                e.KeyCode == Keys.OemQuotes ||
                e.KeyCode == Keys.OemOpenBrackets ||
                e.KeyCode == Keys.OemCloseBrackets ||
                (e.KeyCode >= Keys.D0 && e.KeyCode <= Keys.D9) ||
                (e.KeyCode >= Keys.A && e.KeyCode <= Keys.Z))
            {
                // Digits, letters, space and some punctuation enter edit mode on an editable cell
                // that is not yet editing. A letter is also written as the key name, so Keys.B
                // writes "B" whatever the Shift state. The key is marked handled in every such
                // case, even when the cell was already in edit mode.
                if (!cell.IsInEditMode && cell.CanEnterEditMode && !cell.Column.IsReadOnly)
                {
					ultraGrid1.PerformAction(UltraGridAction.EnterEditMode);
                    if ((e.KeyCode >= Keys.A && e.KeyCode <= Keys.Z))
                    {
                        cell.SelText = e.KeyCode.ToString();
                    }
                }
				e.Handled = true;
			}
		}

		private void m_ultraGrid1_AfterCellActivate(object sender, EventArgs e)
		{
            UltraGrid grid = (UltraGrid)sender;
            UltraGridCell cell = grid.ActiveCell;
        }

        /// <summary>
        /// After the read-only and editability checks, an unsupported owner closes any open combo
        /// list and shows the error. The edited value itself is rejected by BeforeCellUpdate, which
        /// runs the same owner check.
        /// </summary>
        private void m_ultraGrid1_CellChange(object sender, CellEventArgs e)
        {
            UltraGrid grid = (UltraGrid)sender;
            UltraGridCell cell = grid.ActiveCell;

            if (cell == null)
            {
                return;
            }

            if(cell.Column.IsReadOnly || !cell.CanEnterEditMode)
            {
                return;
            }

            UltraGridColumn ownerCol = grid.DisplayLayout.Bands[0].Columns[COLUMN_OWNER];
            // The owner is read from the grid's active row, which is the row holding the active
            // cell being changed.
            string currentOwner = grid.ActiveRow.Cells[ownerCol].Value.ToString();

            if (m_Logic.CellSupportedForAssignment(currentOwner) == false)
            {
                if (cell.EditorResolved is Infragistics.Win.EditorWithCombo)
                {
                    ((Infragistics.Win.UltraWinGrid.UltraGridComboEditor)(grid.ActiveCell.EditorResolved)).CloseUp();
                }
                
                string errorMsg = string.Format(NOT_SUPPORTED_FOR_ASSIGNMENT_MSG, COLUMN_OWNER);
                MessageBox.Show(this, errorMsg, ERROR_TITLE, System.Windows.Forms.MessageBoxButtons.OK, MessageBoxIcon.Stop);
            }
        }

        /// <summary>
        /// A double-click on a COMMENT_INFO cell opens the comments dialog even when the column is
        /// read-only. Editable cells then enter edit mode, and combo cells also drop their list
        /// down.
        /// </summary>
        private void m_ultraGrid1_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            UltraGrid grid = (UltraGrid)sender;
            UltraGridCell cell = grid.ActiveCell;

            if (cell == null)
            {
                return;
            }

            if (cell.Column.Key == COMMENT_INFO)
            {
                OpenAccumulatedComments(cell.Text);
            }

            if (cell.Column.IsReadOnly || !cell.CanEnterEditMode)
            {
                return;
            }

            if (!cell.IsInEditMode)
            {
                grid.PerformAction(UltraGridAction.EnterEditMode);

                if (cell.EditorResolved is Infragistics.Win.EditorWithCombo)
                {
                    ((UltraGridComboEditor)grid.ActiveCell.EditorResolved).DropDown();
                }
            }
        }

        /// <summary>
        /// For a printable character on an editable cell that is not yet editing and not styled
        /// DropDownValidate, the grid enters edit mode and the typed character replaces the whole
        /// text. For example, typing 7 into a cell holding "12" selects both characters and writes
        /// "7". Combo editors also drop down and get the Return handler; masked editors are only
        /// cleared, and the key then passes through.
        /// </summary>
        private void ultraGrid1_KeyPress(object sender, KeyPressEventArgs e)
        {
            UltraGrid grid = sender as UltraGrid;
            UltraGridCell cell = grid == null ? null : grid.ActiveCell;

            if (cell == null)
            {
                return;
            }

            if (cell.IsInEditMode || !cell.CanEnterEditMode || cell.StyleResolved == ColumnStyle.DropDownValidate || cell.Column.IsReadOnly)
            {
                return;
            }

            UIElement ce = cell.GetUIElement();

            if (char.IsControl(e.KeyChar) || ce == null)
            {
                return;
            }

			grid.PerformAction(UltraGridAction.EnterEditMode);
        
            // If entering edit mode moved the active cell or did not start editing, nothing more
            // is done.
            if (grid.ActiveCell != cell || !cell.IsInEditMode)
            {
                return;
            }

            EmbeddableEditorBase editor = grid.ActiveCell.EditorResolved;

            if (editor is Infragistics.Win.EditorWithCombo)
            {
                UltraGridComboEditor ce1 = (UltraGridComboEditor)grid.ActiveCell.EditorResolved;
                ce1.DropDown();
                ce1.KeyDown += comboEditor_KeyDown;
            }

            if (!editor.SupportsSelectableText)
            {
                return;
            }

            editor.SelectionStart = 0;
            editor.SelectionLength = editor.TextLength;

            if (editor is Infragistics.Win.EditorWithMask)
            {
                editor.SelectedText = string.Empty;
                return;
            }

            editor.SelectedText = new string(e.KeyChar, 1);
            e.Handled = true;
        }

        /// <summary>
        /// Return on a combo that is editing with its list open commits the choice and leaves edit
        /// mode; Return is marked handled in every case.
        /// </summary>
        void comboEditor_KeyDown(object sender, KeyEventArgs e)
        {
            UltraGridComboEditor combo = (UltraGridComboEditor)sender;

            if (e.KeyCode == Keys.Return)
            {
                if (combo.IsInEditMode && combo.IsDroppedDown)
                {
                    combo.ExitEditMode(true, true);
                }
                e.Handled = true;
            }
        }

		private void OnCopy(object sender, EventArgs e)
		{
			ultraGrid1.PerformAction(UltraGridAction.Copy);
		}

		/// <summary>
		/// The error box appears only when Paste returns false with a message. A false result with
		/// an empty message, which happens when a selected column has no optional-values entry, is
		/// silent.
		/// </summary>
		private void OnPaste(object sender, EventArgs e)
		{
			string errMsg = "";
			if (!Paste(ultraGrid1, ref errMsg))
			{
				if (errMsg.Length > 0)
				{
					System.Windows.Forms.MessageBox.Show (this, errMsg, CAPTION_PASTE_ERROR, System.Windows.Forms.MessageBoxButtons.OK, MessageBoxIcon.Stop);
				}
			}
		}

		/// <summary>
		/// Writes the whole clipboard text, as one value, into each visible, editable selected cell
		/// whose column has a non-null options table and lists that text as a key. Rejected texts
		/// are collected once each. A column with no entry in m_OptionalVals stops the loop with
		/// false, and cells already written stay changed. For example, three selected cells and a
		/// clipboard "X" not in the list change nothing and report "X" once.
		/// </summary>
		private bool Paste(UltraGrid grid, ref string errMsg)
		{
			if (!Clipboard.ContainsText())
            {
                return true;
            }
			Dictionary<string,bool> errValues = new Dictionary<string, bool>();
			// Invalid values might be introduced into the table (via PASTE action) hence the new value should be compared
			// to the optional values of the combo
			foreach (UltraGridCell cell in grid.Selected.Cells)
			{
				if (cell.Hidden || cell.Column.IsReadOnly)
                {
                    continue;
                }

			    DataTable dt = null;
				DataTable gridDataSource = ultraGrid1.DataSource as DataTable;
				
				if (m_OptionalVals.TryGetValue(gridDataSource.Columns[cell.Column.Key], out dt))
				{
					if (dt == null)
                    {
                        continue;
                    }

				    // The clipboard is read again for every cell; multi-line text is still treated
				    // as a single value.
				    string str = Clipboard.GetText();
					if (dt.Rows.Find(str) == null)
					{
						if (!errValues.ContainsKey(str))
                        {
                            errValues.Add(str, true);
                        }
                    }
					else
					{
						cell.Value = str;
					}
				}
				else
				{
					return false; // optional values not avialable for specified columns
				}
			}
			if (errValues.Count > 0)
			{
				string wrongValues = string.Empty;
				foreach (string str in errValues.Keys)
				{
					wrongValues = wrongValues + str + "\r\n";
				}
				errMsg = NOT_SUPPORTED_FOR_PASTE_MSG + wrongValues;
				return false; // invalid values were encountered in paste
			}
			return true;
		}

		/// <summary>
		/// Toggles the active cell's edit mode. With Ctrl held while editing it does nothing.
		/// Leaving edit mode clears all selections and then reactivates and reselects only that
		/// cell.
		/// </summary>
		public void OnEnter()
		{
			UltraGridCell cell = ultraGrid1 == null ? null : ultraGrid1.ActiveCell;
			if (cell == null)
			{
				return;
			}
            if ((Control.ModifierKeys & Keys.Control) == Keys.Control && cell.IsInEditMode)
			{
				return;
			}
			if (cell.IsInEditMode)
			{
				ultraGrid1.PerformAction(UltraGridAction.ExitEditMode);
				ClearAllSelection();
				cell.Activate();
				cell.Selected = true;
			}
			else
			{
				ultraGrid1.PerformAction(UltraGridAction.EnterEditMode);
			}
		}

        private void ClearAllSelection()
		{
			if (ultraGrid1.Selected == null)
				return;

			ultraGrid1.Selected.Cells.Clear();
			ultraGrid1.Selected.Rows.Clear();
			ultraGrid1.Selected.Columns.Clear();
		}

		#endregion

		/// <summary>
		/// Callers index this row directly, so they all need a view to be selected in the combo.
		/// </summary>
		private DataRowView ActiveView
		{
			get { return (AssignmentViewsCombo.SelectedItem as DataRowView); }
		}

        /// <summary>
        /// On first read it takes the active view, so the first combo change compares a view with
        /// itself and triggers no refresh.
        /// </summary>
        public DataRowView PreviousView
        {
            get
            {
                if (m_PreviousView == null)
                {
                    m_PreviousView = ActiveView;
                }

                return m_PreviousView;
            }
            set { m_PreviousView = value; }
        }

		#region Button event

		/// <summary>
		/// A real change refreshes through RefreshView, which may ask about unsaved changes. If the
		/// user refuses, the previous view is reselected; that raises this handler again with equal
		/// views, so no refresh runs and PreviousView stays the old view.
		/// </summary>
		private void AssignmentViewsCombo_SelectedIndexChanged(object sender, EventArgs e)
		{
			if (PreviousView != ActiveView)
			{
				bool bRes;
				RefreshView(out bRes);
				if(!bRes)
				{
					AssignmentViewsCombo.SelectedItem = PreviousView;
				}
			}

			PreviousView = ActiveView;
		}

		/// <summary>
		/// The layout is cloned before the reload and its column filters are copied back
		/// afterwards, so the user's filters survive a refresh. They are copied back even when the
		/// user declined the reload.
		/// </summary>
		private void refreshButton_Click(object sender, EventArgs e)
		{
            UltraGridLayout oldLayout = ultraGrid1.DisplayLayout.Clone();            
			try
			{
			    bool bRes;

				RefreshView(out bRes);

                //Set old column filter setting - After changeing the View
                this.ultraGrid1.DisplayLayout.Bands[0].ColumnFilters.CopyFrom(oldLayout.Bands[0].ColumnFilters);
			}
			catch(Exception ex)
			{
                ElterixLogger.Instance.DefaultLogger.WriteError(
                    "Assignment::refreshButton_Click failed with exception." + ex);
			}
		}

        /// <summary>
        /// Checks that visible rows exist, that Excel is registered, and that the user accepts a
        /// filtered export. It then exports to a temp file, formats it in a hidden Excel instance,
        /// saves, ends that process and reopens the file in a new Excel process. On any exception
        /// it logs, restores the cursor, ends the Excel process when its id is known and shows the
        /// error.
        /// </summary>
        private void ExportButton_Click(object sender, EventArgs e)
        {
            int excelProcessId = 0;
            try
            {
                if(ultraGrid1.Rows.FilteredInRowCount < 1)
                {
                    System.Windows.Forms.MessageBox.Show(Assignment.MESSAGE_EXPORT_NO_ENTRIES, Assignment.CAPTION_EXPORT_WARNING, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    return;
                }

                // Excel is treated as installed only when the Excel.Application key exists under
                // HKEY_CLASSES_ROOT.
                RegistryKey excel97Guid = Registry.ClassesRoot.OpenSubKey("Excel.Application");
                if (excel97Guid == null)
                {
                    System.Windows.Forms.MessageBox.Show(Assignment.MESSAGE_EXPORT_ERROR_NO_EXCEL, Assignment.CAPTION_EXPORT_ERROR, MessageBoxButtons.OK, MessageBoxIcon.Stop);
                    return;
                }

                if (ultraGrid1.Rows.FilteredInRowCount < ultraGrid1.Rows.Count &&
                    System.Windows.Forms.MessageBox.Show(Assignment.MESSAGE_EXPORT_FILTERED, Assignment.CAPTION_EXPORT_WARNING, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
                {
                    return;
                }
                this.Cursor = Cursors.WaitCursor;
                // GetTempFileName creates a .tmp file; the workbook is written under the same name
                // with .xls in its place.
                string fileName = System.IO.Path.GetTempFileName().Replace(".tmp", ".xls");
                ultraGridExcelExporter1.Export(ultraGrid1, fileName);
                Excel.Application excelApplication = new Excel.Application();
                // The process id is taken from the Excel main window handle; the catch block needs
                // it to end the instance if a later step fails.
                GetWindowThreadProcessId(excelApplication.Hwnd, out excelProcessId);
                //Excel application process
                string excelAppPath = System.Diagnostics.Process.GetProcessById(excelProcessId).MainModule.FileName;
                
                excelApplication.Visible = false;
                Excel.Workbook wb = excelApplication.Workbooks.Open(fileName,
                                                                    0,false,5,"","",false,Excel.XlPlatform.xlWindows,"",true,
                                                                    false, 0, true, false, false);
                
                Excel.Worksheet ws = wb.ActiveSheet as Excel.Worksheet;
                                
                // The worksheet is named after the display name of the active view.
                ws.Name = ActiveView[COLUMN_DISPLAY_NAME] as string;
                
                #region Hyperlinks for specific columns

                SetColumnsFormat(ws); //Set Rows Format for column of type Hyperlink, Date
                
                #endregion

                //freezing panes
                Excel.Range firstTaskRow = (Excel.Range)ws.Rows[2 , Type.Missing];
                // With row 2 active, freezing panes keeps the header row visible while scrolling.
                firstTaskRow.Activate();
                excelApplication.ActiveWindow.FreezePanes = true;
                
                // Turns on the filter drop-downs on the header row of the exported sheet.
                ws.Cells.AutoFilter(1, Type.Missing,Excel.XlAutoFilterOperator.xlAnd, Type.Missing, true);
                
                Excel.Range firstCol = (Excel.Range)ws.Rows[1, Type.Missing];
                firstCol.WrapText = true;

                //select cell A1
                Excel.Range cellA1 = (Excel.Range)ws.Cells[1 , 1 ];
                cellA1.Activate();
                //unselect all cell
                Excel.Range cellA2 = (Excel.Range)ws.Cells[2 , 1 ];
                cellA2.Activate();

                wb.Save();
                wb.Close(false, Type.Missing, false);
                excelApplication.Quit();
                //kill the process
                System.Diagnostics.Process.GetProcessById(excelProcessId).Kill();
                System.Diagnostics.Process proc = new System.Diagnostics.Process();
                proc.StartInfo.FileName = excelAppPath;
                proc.StartInfo.Arguments = "/e \"" + fileName + "\"";
                proc.StartInfo.UseShellExecute = true;
                proc.Start();
                this.Cursor = Cursors.Default;

            }
            catch (Exception ex)
            {
                ElterixLogger.Instance.DefaultLogger.WriteError(
                    "Assignment::ExportButton_Click failed with exception." + ex);
                this.Cursor = Cursors.Default;
                if (excelProcessId != 0)
                {
                    System.Diagnostics.Process.GetProcessById(excelProcessId).Kill();
                }
                System.Windows.Forms.MessageBox.Show(Assignment.MESSAGE_EXPORT_UNKNOWN_ERROR_PREFIX + ex.Message, Assignment.CAPTION_EXPORT_ERROR, MessageBoxButtons.OK, MessageBoxIcon.Stop);
            }
        }

        /// <summary>
        /// Maps each grid column to a sheet column letter by skipping the hidden columns counted so
        /// far: position = i − hiddenCol + 1, and the letter is 64 + position. For example, with
        /// ENTITY_ID hidden first, a link column at index 3 gets position 3, which is 'C'. Data
        /// rows run from 2 to taskNum + 1 because row 1 holds the headers.
        /// </summary>
        private void SetColumnsFormat(Excel.Worksheet excelWorksheet)
        {
            DataTable dt = ultraGrid1.DataSource as DataTable;
            int taskNum = ultraGrid1.Rows.FilteredInRowCount;
            ColumnsCollection cols = ultraGrid1.DisplayLayout.Bands[0].Columns;
            int hiddenCol = 0;
            for (int i = 0; i < cols.Count; i++)
            {
                UltraGridColumn gCol = cols[i];
                
                if(gCol.Hidden)
                {
                    hiddenCol++;
                }

                // Extended properties come from the grid's data table column with the same key.
                PropertyCollection p = dt.Columns[gCol.Key].ExtendedProperties;

                
                if (p[COLUMN_EDITOR_TYPE] as string == HYPER_LNK_TYPE)
                {
                    int colPosition = i - hiddenCol + 1;
                    string colRange = (((char)(64 + colPosition))).ToString(); //65 = A
                    // For example, with 5 visible tasks in column C, the range is C2 to C6.
                    Excel.Range firstColRange1 = excelWorksheet.get_Range(colRange + "2", colRange + (taskNum + 1).ToString());
                    
                    //Excel hyperlink format
                    foreach (Excel.Range cellRgn in firstColRange1)
                    {
                        // Each non-empty cell becomes a hyperlink whose address is the cell's own
                        // displayed text.
                        string hyperLinkString = cellRgn.Text as string;

                        if (!string.IsNullOrEmpty(hyperLinkString))
                        {
                            excelWorksheet.Hyperlinks.Add(cellRgn, hyperLinkString, Type.Missing, Type.Missing, Type.Missing);
                        }
                    }
                    firstColRange1.Font.Size = 8;
                    firstColRange1.Font.Color = System.Drawing.ColorTranslator.ToOle(System.Drawing.Color.Blue);
                }
                else //date column should have the same format as in the ultragrid window
                {
                    string cType = p[COLUMN_CONTROL_TYPE] as string;
                    string cFormat = p[COLUMN_CONTROL_FORMAT] as string;

                    // Only DateTime columns with a non-empty Format get an Excel number format;
                    // other columns keep the exporter's defaults.
                    if(cType == DATE_TIME_TYPE && !string.IsNullOrEmpty(cFormat))
                    {
                        int colPosition = i - hiddenCol + 1;
                        string colRange = (((char)(64 + colPosition))).ToString(); //65 - A;
                        Excel.Range dateRange = excelWorksheet.get_Range(colRange + "2", colRange + (taskNum + 1).ToString());
                        // The number format is set through a late-bound SetProperty call that
                        // passes a fixed culture argument.
                        typeof(Excel.Range).InvokeMember("NumberFormat",
                             System.Reflection.BindingFlags.SetProperty,
                             null,
                             dateRange,
                             new object[] { cFormat },System.Globalization.CultureInfo.GetCultureInfo(1033));
                    }
                }

            }
            //clear borders and format (color filter) for the first row
            int colNum = ultraGrid1.DisplayLayout.Bands[0].Columns.Count - hiddenCol;
            string lastCol = (((char)(64 + colNum))).ToString(); //65 - A
            Excel.Range firstRow = excelWorksheet.get_Range("A1", lastCol + "1");
            Excel.Border border_Renamed1 = firstRow.Borders[Excel.XlBordersIndex.xlInsideHorizontal];
            border_Renamed1.ColorIndex = 3;
            border_Renamed1.Weight = Excel.XlBorderWeight.xlMedium;
            border_Renamed1.LineStyle = Excel.XlLineStyle.xlContinuous;
            firstRow.BorderAround(Type.Missing, Excel.XlBorderWeight.xlMedium, Excel.XlColorIndex.xlColorIndexAutomatic, Type.Missing);

            //add borders and format (filter color) for the task rows
            if (taskNum > 0)
            {
                // Task rows get a fill, inside horizontal lines and a medium outline; inside
                // vertical lines are added only when there is more than one task row.
                Excel.Range taskRows = excelWorksheet.get_Range("A2", lastCol + (taskNum + 1).ToString());
                taskRows.Interior.ColorIndex = 19; //Color (very light grey)
                if (taskNum > 1)
                {
                    Excel.Border border_Renamed2 = taskRows.Borders[Excel.XlBordersIndex.xlInsideVertical];
                    border_Renamed2.ColorIndex = 3;
                    border_Renamed2.Weight = Excel.XlBorderWeight.xlThin;
                    border_Renamed2.LineStyle = Excel.XlLineStyle.xlContinuous;
                }
                Excel.Border border_Renamed3 = taskRows.Borders[Excel.XlBordersIndex.xlInsideHorizontal];
                border_Renamed3.ColorIndex = 3;
                border_Renamed3.Weight = Excel.XlBorderWeight.xlThin;
                border_Renamed3.LineStyle = Excel.XlLineStyle.xlContinuous;                
                taskRows.BorderAround(Type.Missing, Excel.XlBorderWeight.xlMedium, Excel.XlColorIndex.xlColorIndexAutomatic, Type.Missing);
            }
        }

        /// <summary>
        /// Keeps the task count in line with the rows the current filter leaves visible.
        /// </summary>
        private void ultraGrid1_AfterRowFilterChanged(object sender, AfterRowFilterChangedEventArgs e)
        {
            lblTasksNoTxt.Text = "Total of tasks:      " + ultraGrid1.Rows.FilteredInRowCount;
        }

        /// <summary>
        /// Apply asks the logic object to return updated values and keeps the form open whether or
        /// not conflicts come back.
        /// </summary>
        private void applyButton_Click(object sender, EventArgs e)
		{
			bool bRes;
			ApplyChanges (true, out bRes);
		}

		/// <summary>
		/// OK closes only when no conflict rows came back. Closing still runs FormClosing, which
		/// may ask about unsaved changes if the logic object still reports any.
		/// </summary>
		private void okButton_Click(object sender, EventArgs e)
		{
			bool bConflict;
			ApplyChanges (false, out bConflict);
			if (!bConflict)
			{
				Close();
			}
		}

		/// <summary>
		/// Closing goes through FormClosing, so a refused discard prompt keeps the form open.
		/// </summary>
		private void cancelButton_Click(object sender, EventArgs e)
		{
			Close();
		}

		/// <summary>
		/// CloseView decides the outcome: a refused prompt cancels the close; otherwise the active
		/// application, when there is one, is told that the dialog closed.
		/// </summary>
		private void Form1_FormClosing(object sender, FormClosingEventArgs e)
		{
			bool bContinue;
			CloseView(out bContinue);

			if(!bContinue)
			{
				e.Cancel = true;
			}
            else
            {
                DxAPI.Application app = DxAPI.Application.ActiveApplication;
                if (app != null)
                {
                    app.OnAssignmentDialogClosed();
                }
            }
		}

		#endregion Button events

		#region business logic

		/// <summary>
		/// Reloads only when CloseView lets the user leave the current data; the conflict pane is
		/// then collapsed before the grid is refreshed.
		/// </summary>
		private void RefreshView(out bool bRes)
		{
			CloseView(out bRes);
			if(bRes)
			{
				ShowConflicts(false);
				RefreshGrid();
			}
		}

		/// <summary>
		/// Commits any pending cell edit, then saves the first sorted column under the name of the
		/// view being left. It uses PreviousView because during a combo change ActiveView is
		/// already the new view. For example, sorting by TITLE descending in view A stores (TITLE,
		/// false) under "A". The prompt appears only for an enabled view with changes; a null logic
		/// object counts as unchanged.
		/// </summary>
		private void CloseView(out bool bContinue)
		{
			bContinue = true;
            ultraGrid1.UpdateData();
            if (ultraGrid1.DisplayLayout.Bands[0].SortedColumns != null && ultraGrid1.DisplayLayout.Bands[0].SortedColumns.Count > 0)
            {
                if (m_arrSortOrder == null)
                {
                    m_arrSortOrder = new Dictionary<string,SortInfo>(AssignmentViewsCombo.Items.Count);
                }
                UltraGridColumn col = ultraGrid1.DisplayLayout.Bands[0].SortedColumns[0];
                SortInfo si = new SortInfo(col.Key, (col.SortIndicator==SortIndicator.Ascending));
                m_arrSortOrder[PreviousView["ViewName"] as string] = si;
            }

            bool bEnabled = (bool)PreviousView["Enabled"];
			bool bIsChanged = (m_Logic != null) ? m_Logic.GetIsChanged() : false;

			if(bEnabled && bIsChanged)
			{
				DialogResult res = System.Windows.Forms.MessageBox.Show (this, LOOSE_CHANGES_MSG, Assignment.WARNING_TITLE, System.Windows.Forms.MessageBoxButtons.YesNo, MessageBoxIcon.Question);
				bContinue = (res == DialogResult.Yes);
			}
		}

        /// <summary>
        /// Reapplies the sort saved for the newly active view after its data is reloaded; a view
        /// with no saved entry or an empty column name keeps the sort set by DataTableToGrid.
        /// </summary>
        private void RestoreSortOrder()
        {
            if (m_arrSortOrder == null)
            {
                return;
            }
            string viewName = ActiveView["ViewName"] as string;
            if (string.IsNullOrEmpty(viewName) || !m_arrSortOrder.ContainsKey(viewName))
            {
                return;
            }
            SortInfo si = m_arrSortOrder[viewName];
            if (string.IsNullOrEmpty(si.m_colName))
            {
                return;
            }
            SortIndicator sortIndicator = SortIndicator.Ascending;
            if(!si.m_IsAscending)
            {
                sortIndicator = SortIndicator.Descending;
            }

            ultraGrid1.DisplayLayout.Bands[0].Columns[si.m_colName].SortIndicator = sortIndicator;
        }

		/// <summary>
		/// Commits the pending edit and submits changes for the active view. A failure shows the
		/// user message, but any returned table is still handled. A non-empty table is bound to the
		/// conflict grid, configured through DataTableToGrid, which also adds its columns to
		/// m_OptionalVals, and counted. With no conflicts, the conflict grid keeps its previous
		/// rows, and the collapsed pane hides them.
		/// </summary>
		private void ApplyChanges(bool bReturnUpdatedValue, out bool bConflicts)
		{
			Cursor.Current = Cursors.WaitCursor;

			bConflicts = false;
            ultraGrid1.UpdateData();
		    string errMsg;
            string userMsg;
            var dt = new DataTable();
            
			if(!m_Logic.ApplyChanges(this, ActiveView["ViewName"] as string, bReturnUpdatedValue, out errMsg, out userMsg, out dt))
			{
				System.Windows.Forms.MessageBox.Show (this, userMsg, Assignment.ERROR_TITLE, System.Windows.Forms.MessageBoxButtons.OK, MessageBoxIcon.Stop);
			}
			
			if(dt != null && dt.Rows.Count > 0)
			{
				bConflicts = true;
				ultraGrid2.DataSource = dt;
				DataTableToGrid (ultraGrid2, out errMsg);
				ultraGrid2.DataBind();
				lblConflictsNoTxt.Text = "Total of conflicts:   " + Convert.ToString(dt.Rows.Count);
			}
            // The non-short-circuit | evaluates both flags; the result is the same as a logical OR
            // here.
            if (bConflicts | bReturnUpdatedValue)
            {
                ultraGrid1.UpdateData();
            }
            // Setting Checked raises the checkbox handler, which saves or restores the splitter
            // position before ShowConflicts collapses or shows the pane.
            ckbShowConflicts.Checked = bConflicts;
            ShowConflicts(bConflicts);
            UpdateButtons();
            Cursor.Current = Cursors.Default;
        }

		/// <summary>
		/// Apply starts disabled and becomes enabled only through BeforeCellUpdate. Cancel is
		/// enabled only when the active view is enabled.
		/// </summary>
		private void UpdateButtons()
		{
			bool bEnabled = (bool)ActiveView["Enabled"];
			applyButton.Enabled = false;
			cancelButton.Enabled = bEnabled;
		}

		#endregion business logic

        /// <summary>
        /// These handlers keep the grid panel, and through it the main grid, the same size as the
        /// upper split pane when the splitter moves or the form resizes.
        /// </summary>
        private void GridPanel_Resize(object sender, EventArgs e)
        {
            ultraGrid1.Size = GridPanel.Size;
        }

        private void splitGridConflict_SplitterMoved(object sender, SplitterEventArgs e)
        {
            GridPanel.Size = splitGridConflict.Panel1.Size;
        }

        private void Assignment_Resize(object sender, EventArgs e)
        {
            GridPanel.Size = splitGridConflict.Panel1.Size;
        }

        private void tableLayoutPanel4_Paint(object sender, PaintEventArgs e)
        {

        }

        /// <summary>
        /// Clearing the box saves the splitter position and moves it down so only the checkbox row
        /// of the lower pane remains. For example, a height of 589, the 30-pixel first row and a
        /// 4-pixel splitter give 589 − 30 − 4 = 555. Ticking it again restores the saved position,
        /// if one was saved.
        /// </summary>
        private void ckbShowConflicts_CheckedChanged(object sender, EventArgs e)
        {
            if (ckbShowConflicts.Checked)
            {
                if (m_lastSpliterDistance > 0)
                {
                    splitGridConflict.SplitterDistance = m_lastSpliterDistance;
                }
            }
            else
            {
                m_lastSpliterDistance = splitGridConflict.SplitterDistance;
                splitGridConflict.SplitterDistance = splitGridConflict.Size.Height - Convert.ToInt32(tableLayoutPanel4.RowStyles[0].Height) - splitGridConflict.SplitterWidth;
            }
        }

        /// <summary>
        /// An empty help path shows an error; otherwise the file is opened with Help.ShowHelp.
        /// </summary>
        private void Assignment_HelpRequested(object sender, HelpEventArgs hlpevent)
        {
            if (m_HelpFilePath == "")
            {
                System.Windows.Forms.MessageBox.Show(this, "Unable to open the help file.", Assignment.ERROR_TITLE, System.Windows.Forms.MessageBoxButtons.OK, MessageBoxIcon.Stop);
            }
            else
            {
                Help.ShowHelp(this, m_HelpFilePath);
            }
        }

        /// <summary>
        /// The built-in cell tips of the conflict grid are hidden so that only the form's own
        /// tooltip, with an 800 ms delay, shows the action and header texts.
        /// </summary>
        private void Assignment_Load(object sender, EventArgs e)
        {
            ultraGrid2.DisplayLayout.Override.TipStyleCell = TipStyle.Hide;
            m_tooltip = new ToolTip();
            m_tooltip.AutomaticDelay = 800;
        }

        /// <summary>
        /// Cells take their text from the ACTION value, and headers from the data column's Tooltip
        /// property. Any other element returns early and leaves the tooltip unchanged. The text is
        /// set on the whole grid, and null clears it.
        /// </summary>
        private void ultraGrid2_MouseEnterElement(object sender, Infragistics.Win.UIElementEventArgs e)
        {
            if (e.Element is CellUIElement)
            {
                UltraGridCell cell = e.Element.GetContext(typeof(UltraGridCell)) as UltraGridCell;

                if (cell != null)
                {
                    CreateCellToolTipMessage(cell);
                }
            }
            else if(e.Element is HeaderUIElement)
            {
                UltraGridColumn col = e.Element.GetContext(typeof(UltraGridColumn)) as UltraGridColumn;

                if (col != null)
                {
                    DataColumn dataCol = (ultraGrid2.DataSource as DataTable).Columns[col.ToString()];
                    m_toolTipMsg = dataCol.ExtendedProperties[COLUMN_TOOLTIP] as string;
                }
                else
                {
                    m_toolTipMsg = null;
                }
            }
            else
            {
                return;
            }

            if (m_tooltip != null)
            {
                m_tooltip.SetToolTip(ultraGrid2, m_toolTipMsg);
            }
        }

        private void ultraGrid2_MouseLeaveElement(object sender, Infragistics.Win.UIElementEventArgs e)
        {
        }

        /// <summary>
        /// Only ACTION column cells get a message, chosen by exact match with the three ACTION_
        /// constants; any other value or column clears it.
        /// </summary>
        private void CreateCellToolTipMessage(UltraGridCell cell)
        {
            if (cell.Column.Key == COLUMN_ACTION)
            {
                string toolTip = cell.Value.ToString();

                switch (toolTip)
                {
                    case ACTION_UPDATED:
                        m_toolTipMsg = "The conflict attribute was modified by another user.";
                        break;
                    case ACTION_NA:
                        m_toolTipMsg = "The task was changed, and is now irrelevant to the assignment grid criteria.";
                        break;
                    case ACTION_DELETED:
                        m_toolTipMsg = "The Project/Task and all assocciated data was deleted";
                        break;
                    default:
                        m_toolTipMsg = null;
                        break;
                }
            }
            else
            {
                m_toolTipMsg = null;
            }
        }

        /// <summary>
        /// Shows the comment text in a modal dialog owned by this form and disposes the dialog
        /// after it closes.
        /// </summary>
        private void OpenAccumulatedComments(string comments)
        {
            using (AccumulatedComments p = new AccumulatedComments(comments))
            {
                p.ShowDialog(this);
            }
        }

        /// <summary>
        /// TopMost is cleared when another window becomes active and set again on activation, so
        /// the form stays on top only while it is the active window.
        /// </summary>
        private void Assignment_Deactivate(object sender, EventArgs e)
        {
            TopMost = false;
        }

        private void Assignment_Activated(object sender, EventArgs e)
        {
            TopMost = true;
        }

	}
}
