/*
 * Hosts an Infragistics UltraGrid that shows rows from an ElmetecDataSource (or its static
 * variant), bound to a list of data picked by an integer binding context. Bind wires the event
 * sink and handler, binds the source and attaches it to the grid. ReloadData commits any pending
 * edit, empties the row caches and rebinds, then reruns InitializeLayout, which also runs from the
 * grid's InitializeLayout event handler. InitializeLayout builds one hidden UltraCombo per column,
 * sets column styles and the font, and for static grids finishes with InitializeLayoutStaticGrid,
 * which needs that font. ReCalcRowLayout marks rows that carry field help, using the image list
 * from CreateGridImageList.
 */
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win.UltraWinDataSource;
using Infragistics.Win;
using NnetGEventSink;
using ElterixAPI;
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.IO;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Timers;
using WelveZo;

namespace AlveRel
{
    public partial class AlveRelControl : System.Windows.Forms.UserControl
    {
        /// <summary>
        /// Custom .NET numeric format with at least one integer digit and exactly two decimals, so
        /// 1234.5 shows as "1234.50" and 0.456 as "0.46".
        /// </summary>
        private const string DEFAULT_FLOAT_FIELD_FORMAT = "###0.00";
        private Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
        private Infragistics.Win.Appearance appearance2 = new Infragistics.Win.Appearance();
        private Infragistics.Win.Appearance appearance3 = new Infragistics.Win.Appearance();
        private Infragistics.Win.Appearance appearance4 = new Infragistics.Win.Appearance();
        private Infragistics.Win.Appearance appearance5 = new Infragistics.Win.Appearance();
        private Infragistics.Win.Appearance appearance6 = new Infragistics.Win.Appearance();
        private System.ComponentModel.IContainer components;
        private UltraGrid ultraGridCtrl;

        /// <summary>
        /// Win32 import from user32 that synthesizes mouse input, with the flags and coordinates
        /// passed straight to the OS.
        /// </summary>
        [DllImport("user32.dll", EntryPoint = "mouse_event")]
        private static extern void mouse_event(uint dwFlags, uint dx, uint dy, uint dwData, IntPtr dwExtraInfo);

        /// <summary>
        /// Device for the current binding context, looked up again by Bind and ReloadData before
        /// each bind of the data source.
        /// </summary>
        private ElterixAPI.IDevice m_Source;
        private DataTable m_CurrentDataTable;
        /// <summary>
        /// Drop-down list helper, with dropDownColumnIndex naming the grid column it belongs to.
        /// </summary>
        private ElmeTecDropDownList gridForm;
        private int dropDownColumnIndex;

        private IntPtr m_hWndParent;//pointer to a MDI parent form

        private bool m_bIsInOnRemove;

        /// <summary>
        /// Search & replace dialog
        /// </summary>
        public NnetFindReplaceDialog m_FindAndReplaceDialog;

        /// <summary>
        /// Set while an update is being ended, so the drop-down can be reparented below the grid.
        /// </summary>
        private bool m_bInEndUpdate;//reparent the drop down below

        /// <summary>
        /// Switched to true by Bind for static grids and never set back to false there, so a later
        /// non-static Bind keeps the static flag.
        /// </summary>
        private bool m_bStatic = false;
        private bool m_bAllowSort = true;
        private bool m_bAllowFilter = false;

        private bool m_bIsDrawn;
        private bool m_bInFocus;// true, grid has a focus
        private bool m_bInitialized;

        private bool m_bAreaSelection;//true - data selected is cell area,  false - it is column selection

        protected ElterixAPI.IDevice m_RefreshHint;
        protected int m_nCurrentRowIndex;//current row index
        private int m_nDeletedRowIndex;//row index when deletion of a row occurs, or rows were inserted

        /// <summary>
        /// Default 0 leaves no column locked.
        /// </summary>
        private int m_nFreezePaneIndex;//if m_nFreezePaneIndex>0, then columns from index 0 to m_nFreezePane are Locked

        /// <summary>
        /// These three lists are reset together by ResetOnShowList whenever ReloadData rebinds.
        /// </summary>
        protected ArrayList m_onShowList;//list of NnetDataRows to be materialized on showing of a grid control
        protected ArrayList m_onShowIndexList;//list of indexes of rows to be activated
        protected ArrayList m_UninitializedRows;//list of rows that need to be initialized

        protected NnetEventSink m_EventSink;//pointer to an event sink
        protected ElmetecDataSource m_DataSource;//pointer to a data source

        /// <summary>
        /// Row caches keyed by row index or by device; ReloadData clears them all on every rebind
        /// and OnDestroy sets them to null.
        /// </summary>
        private Dictionary<int, UltraGridRow> m_InvalidRows;//set of invalid rows ( row has changed it's content )
        private Dictionary<ElterixAPI.IDevice, UltraGridRow> m_DeviceToRowMap;//mapping gdev -> GridRow

        private Dictionary<string, int> m_ColumnKeyToIndexMap;//mapping column keys to column indexes

        private Dictionary<int, UltraGridRow> m_InitializedRows;//list of already initialized rows

        /// <summary>
        /// One hidden combo per grid column, inserted by CreateDropDown at the column's index.
        /// </summary>
        protected List<UltraCombo> ultraComboList;//list of available dropdown list 

        private UltraGridRow m_InsertedRow;//pointer to recently inserted row
        private UltraGridRow m_ActiveRow;//pointer to the current row

        /// <summary>
        /// Binding context of the loaded list; -1 means nothing is bound.
        /// </summary>
        private int m_nBindingContext;

        private UltraGridColumn m_ContextColumn;//column being edited

        /// <summary>
        /// Static, so it is shared by every instance; the constructor and OnDestroy of any instance
        /// set it to null.
        /// </summary>
        private static AlveRelControl g_pGridInFocus;//pointer to AlveRel control that is in focus

        private WelveZoEventHandler m_DsEventHandler;

        //timers
        private System.Windows.Forms.Timer g_UpdateTimer;
        /// <summary>
        /// Each timer starts as null in the constructor and is not created by the code here.
        /// </summary>
        private System.Windows.Forms.Timer g_FocusTimer;
        private System.Windows.Forms.Timer g_RedrawTimer;
        private System.Windows.Forms.Timer g_UpdateStateTimer;
        private System.Windows.Forms.Timer g_ActivateTimer;
        private System.Windows.Forms.Timer g_UpdateInvalidRegionTimer;
        private System.Windows.Forms.Timer g_DropDownTimer;

        private bool m_bInEditMode;
        private bool m_bOutputGrid;
        private bool m_bIsCommitedValue;
        private System.Drawing.Rectangle m_InvalidRect;

        private Font m_Font;

        private Color m_BackColorDisabled;
        private Color m_HeaderBackColor;
        private Color m_HeaderBackColor2;

        private bool m_bOnFieldExit;
        /// <summary>
        /// Starts at 0 in the constructor.
        /// </summary>
        private int  m_UpdateCounter;
        private bool m_bEscape;
        /// <summary>
        /// Default true; Bind overwrites it with its recursive argument.
        /// </summary>
        private bool m_bRecursive;

        public bool m_bAcumulateRedraw;

        private bool m_bDisableCellUpdate;

        private bool m_bReadOnly;

        /// <summary>
        /// Rectangle around the mouse-down point, used to detect when a drag starts.
        /// </summary>
        private Rectangle m_DragBoxFromMouseDown;

        protected bool m_bIsSort = false;

        private bool m_bFreezeSelection;
        private bool m_bFixedColumnWidth;

        private bool m_bUseInsertAfterHint;

        /// <summary>
        /// Tab between cells and CR LF between rows, the usual layout for tabular text.
        /// </summary>
        private const string NEW_CELL_DELIMITER = "\t";
        private const string NEW_ROW_DELIMITER = "\r\n";

        /// <summary>
        /// Codes for the six selection shapes: cells, rows or columns, each as a multi or a single
        /// selection.
        /// </summary>
        private const int MULTI_CELL_SELECTION = 1;
        private const int MULTI_ROW_SELECTION = 2;
        private const int MULTI_COLUMN_SELECTION = 3;
        private const int SINGLE_CELL_SELECTION = 4;
        private const int SINGLE_ROW_SELECTION = 5;
        private const int SINGLE_COLUMN_SELECTION = 6;

        private const string ELTERIX_FREE_INPUT = "ElterixFreeInput";

        #region CONSTRUCTOR / DESTRUCTOR

        /// <summary>
        /// Default constructor
        /// </summary>
        public AlveRelControl()
        {
            // Grey for disabled cells and a light-to-darker blue pair for header gradients;
            // InitializeLayoutStaticGrid reuses the blue pair for the title column.
            m_BackColorDisabled = System.Drawing.Color.FromArgb(224, 224, 224);
            m_HeaderBackColor = System.Drawing.Color.FromArgb(223, 230, 255);
            m_HeaderBackColor2 = System.Drawing.Color.FromArgb(174, 192, 255);
            
            // Designer setup runs first so that ultraGridCtrl and the appearance objects exist
            // before InitializeGridAppearance and the field resets.
            InitializeComponent();
            InitializeGridAppearance();

            //BEGIN Init members
            m_EventSink = null;

            m_bInitialized = false;

            // Clearing this static drops whichever grid was in focus, even if it belongs to
            // another instance.
            g_pGridInFocus = null;
            m_bInFocus = false;
            m_RefreshHint = null;
            g_RedrawTimer = null;
            g_UpdateTimer = null;
            g_FocusTimer = null;
            g_ActivateTimer = null;

            m_nCurrentRowIndex = -1;
            m_InsertedRow = null;
            m_nBindingContext = -1;

            g_UpdateStateTimer = null;
            m_DsEventHandler = null;

            m_nFreezePaneIndex = 0;
            m_onShowList = null;
            m_onShowIndexList = null;
            m_UninitializedRows = null;
            m_ActiveRow = null;
            // Only m_bIsDrawn, m_bIsCommitedValue, m_bAreaSelection and m_bRecursive start as true
            // among the flags set here.
            m_bIsDrawn = true;
            m_ContextColumn = null;

            m_bInEditMode = false;
            m_bIsCommitedValue = true;

            g_UpdateInvalidRegionTimer = null;
            m_Font = null;

            m_nDeletedRowIndex = -1;

            m_bDisableCellUpdate = false;

            m_bAreaSelection = true;

            // Non-static data source by default; Bind swaps in ElmetecStaticDataSource when asked
            // for a static grid.
            m_DataSource = new ElmetecDataSource();

            m_InvalidRows = new Dictionary<int, UltraGridRow>();
            m_DeviceToRowMap = new Dictionary<ElterixAPI.IDevice, UltraGridRow>();
            m_ColumnKeyToIndexMap = new Dictionary<string, int>();
            m_InitializedRows = new Dictionary<int, UltraGridRow>();

            ultraComboList = new List<UltraCombo>();

            m_bStatic = false;
            m_bAllowSort = true;
            m_bAllowFilter = false;

            m_bOutputGrid = false;
            m_bOnFieldExit = false;
            m_UpdateCounter = 0;
            m_bEscape = false;
            m_bRecursive = true;
            m_bAcumulateRedraw = false;
            m_bIsSort = false;

            m_bFreezeSelection = false;

            m_Source = null;

            m_bUseInsertAfterHint = false;
            //END Init members

            ClearInvalidRect();
        }

        /// <summary>
        /// Clear any allocated data of this window
        /// </summary>
        public void ClearContent()
        {
            // Unlike ReloadData, this leaves the row caches and the grid's active row as they are
            // and only resets the binding and clears the data source.
            m_nBindingContext = -1;
            m_bInitialized = false;

            m_DataSource.ClearContent();
        }

        /// <summary>
        /// Destroy the grid and release its resources
        /// </summary>
        public void OnDestroy()
        {
            // Order matters: the grid is detached from the data source before the source is
            // disposed, and the draw filter, which holds the data source, is dropped before the
            // grid itself is disposed.
            m_DataSource.OnDestroy();
            ultraGridCtrl.DataSource = null;
            m_DataSource.Dispose();
            ultraGridCtrl.DrawFilter = null;
            ultraGridCtrl.Rows.DeallocateCells(true);
            ultraGridCtrl.Dispose();
            m_Font = null;

            // After this every field the other methods use is null, so any later call on this
            // instance, such as ReloadData reading ultraGridCtrl, throws NullReferenceException.
            m_DataSource = null;
            ultraGridCtrl = null;
            m_RefreshHint = null;
            ultraComboList = null;
            m_InsertedRow = null;
            m_ActiveRow = null;
            m_ContextColumn = null;

            m_InvalidRows = null;
            m_DeviceToRowMap = null;
            m_ColumnKeyToIndexMap = null;
            m_InitializedRows = null;

            g_pGridInFocus = null;
            m_EventSink = null;
            m_DsEventHandler = null;
        }

        #endregion // CONSTRUCTOR / DESTRUCTOR

        //BEGIN CLASS methods

        #region PUBLIC methods

        /// <summary>
        /// Reload the newly assigned list of data
        /// </summary>
        /// <param name="nBindingContext">index of newly assigned list of data</param>
        /// <param name="recursive">if true then subnodes of each node will also be bound to a table, if false then only this node will be bound</param>
        /// <returns>true if successful / false otherwise</returns>
        public bool ReloadData(int nBindingContext, bool recursive)
        {
            // An open editor's typed text is written into the cell value and passed through
            // AfterCellUpdate before the data is cleared; otherwise the edit would be lost when
            // the rows go away.
            UltraGridCell pVisibleCell = ultraGridCtrl.ActiveCell;
            if (m_bInEditMode && (pVisibleCell != null) && pVisibleCell.IsInEditMode)
            {
                pVisibleCell.Value = pVisibleCell.Text;   
                AfterCellUpdate(pVisibleCell);
            }

            // All per-row caches point at rows of the old binding, so they are emptied together
            // before anything is rebound.
            m_ActiveRow = null;
            m_DataSource.ClearContent();
            m_InvalidRows.Clear();
            m_DeviceToRowMap.Clear();
            m_InitializedRows.Clear();
            m_bInitialized = false;

            ResetOnShowList();

            m_nBindingContext = nBindingContext;
            // Binding context -1 just leaves the grid empty and counts as success; m_Source keeps
            // its previous value.
            if (m_nBindingContext == -1)
            {
                return true;
            }

            // m_Source and m_nBindingContext are already updated when Bind fails, so after a false
            // return they name the failed context.
            m_Source = IDevice.GetIDevice(nBindingContext);

            if (!m_DataSource.Bind(nBindingContext, recursive))
            {
                return false;
            }

            // The layout is rebuilt only after a successful bind, so a failed reload leaves the
            // grid without the layout pass.
            InitializeLayout();
            return true;
        }
  
        /// <summary>
        /// The second version of ReloadData, reload the current content with no change in the bindingSet
        /// </summary>
        /// <param name="recursive"></param>
        /// <returns></returns>
        public bool ReloadData(bool recursive)
        {
           // Rebinds the current context; when it is -1 this only clears the grid.
           return ReloadData(m_nBindingContext, recursive);
        }

        /// <summary>
        /// Initialize appearance of a static grid
        /// </summary>
        private void InitializeLayoutStaticGrid()
        {
            // Static grids never sort, so the check further down always sets header clicks to
            // Select.
            m_bAllowSort = false;
            // Rows are preloaded and row selectors hidden, turning the grid into a fixed form-like
            // table.
            this.ultraGridCtrl.DisplayLayout.Override.RowSelectors = DefaultableBoolean.False;
            this.ultraGridCtrl.DisplayLayout.LoadStyle = LoadStyle.PreloadRows;
            this.ultraGridCtrl.DisplayLayout.Scrollbars = Scrollbars.Default;
            this.ultraGridCtrl.DisplayLayout.Override.WrapHeaderText = DefaultableBoolean.True;
            // Column 0 becomes a read-only title column: wrapped text and a fixed width, with the
            // last column's width also locked. This needs at least one column, or Columns[0]
            // throws.
            this.ultraGridCtrl.DisplayLayout.Bands[0].Columns[0].CellMultiLine = DefaultableBoolean.True;
            this.ultraGridCtrl.DisplayLayout.Bands[0].Columns[0].AutoSizeMode = ColumnAutoSizeMode.None;
            this.ultraGridCtrl.DisplayLayout.Bands[0].Columns[0].LockedWidth = true;
            this.ultraGridCtrl.DisplayLayout.Bands[0].Columns[this.ultraGridCtrl.DisplayLayout.Bands[0].Columns.Count - 1].LockedWidth = true;
            // Title cells are drawn with the header gradient in the disabled colours and with
            // m_Font, so InitializeLayout must set m_Font before calling here or this throws.
            Infragistics.Win.Appearance appGridTitleCell = new Infragistics.Win.Appearance();
            appGridTitleCell.BackColorDisabled = m_HeaderBackColor;
            appGridTitleCell.BackColorDisabled2 = m_HeaderBackColor2;
            appGridTitleCell.BackGradientStyle = Infragistics.Win.GradientStyle.Vertical;
            appGridTitleCell.FontData.Name = m_Font.Name;
            appGridTitleCell.FontData.SizeInPoints = m_Font.SizeInPoints;
            appGridTitleCell.ForeColorDisabled = System.Drawing.Color.Black;
            appGridTitleCell.ThemedElementAlpha = Alpha.Transparent;
            // Borders are copied from column 0's header so the title column looks like a header
            // strip.
            appGridTitleCell.BorderColor = this.ultraGridCtrl.DisplayLayout.Bands[0].Columns[0].Header.Appearance.BorderColor;
            appGridTitleCell.BorderColor2 = this.ultraGridCtrl.DisplayLayout.Bands[0].Columns[0].Header.Appearance.BorderColor2;
            appGridTitleCell.BorderColor3DBase = this.ultraGridCtrl.DisplayLayout.Bands[0].Columns[0].Header.Appearance.BorderColor3DBase;
            appGridTitleCell.BorderAlpha = this.ultraGridCtrl.DisplayLayout.Bands[0].Columns[0].Header.Appearance.BorderAlpha;
            // Resetting first drops any appearance set earlier so that only appGridTitleCell
            // applies.
            this.ultraGridCtrl.DisplayLayout.Bands[0].Columns[0].ResetCellAppearance();
            this.ultraGridCtrl.DisplayLayout.Bands[0].Columns[0].CellAppearance = appGridTitleCell;
            this.ultraGridCtrl.DisplayLayout.Bands[0].Columns[0].CellActivation = Activation.NoEdit;
            this.ultraGridCtrl.DisplayLayout.Bands[0].Columns[0].Header.Caption = "";

            if (m_bAllowSort == false)
                this.ultraGridCtrl.DisplayLayout.Override.HeaderClickAction = HeaderClickAction.Select;

            // Columns whose data column reports no caption flag get their Caption text, or an
            // empty header when that text is empty.
            foreach (UltraDataColumn uColumn in m_DataSource.Band.Columns)
            {
                ElmetecDataColumn nColumn = (ElmetecDataColumn)uColumn.Tag;
                if (!nColumn.HasCaption)
                {
                    if (nColumn.Caption.Length < 1)
                        this.ultraGridCtrl.DisplayLayout.Bands[0].Columns[uColumn.Index].Header.Caption = "";
                    else
                        this.ultraGridCtrl.DisplayLayout.Bands[0].Columns[uColumn.Index].Header.Caption = nColumn.Caption;
                }
            }
        }

        /// <summary>
        /// Binds the data to the UltraGrid.
        /// </summary>
        public bool Bind(int nBindingContext, NnetEventSink eventSink, bool recursive, bool staticGrid)
        {
            // Mark current as static
            if (staticGrid)
            {
                // The static source replaces the default one made in the constructor, so it must
                // be created before the event handler is attached below.
                m_bStatic = true;
                m_DataSource = new ElmetecStaticDataSource(); // Create static grid
            }

            m_bRecursive = recursive;
            m_EventSink = eventSink;
            // Every return path below calls EndWaitCursor, so the wait cursor is always restored.
            // A null eventSink would throw here.
            m_EventSink.BeginWaitCursor();

            // Create a delegate handler
            m_DsEventHandler = new WelveZoEventHandler(this);
            m_DataSource.SetEventHandler(m_DsEventHandler); // Notification for Init property

            // With -1 the source stays unbound and m_nBindingContext is left unchanged; a later
            // ReloadData is expected to load data.
            if (nBindingContext == -1)
            {
                m_EventSink.EndWaitCursor();
                return true; // Wait for reload to do the trick
            }

            // m_Source is set before binding, so it changes even when the bind fails and returns
            // false.
            m_Source = ElterixAPI.IDevice.GetIDevice(nBindingContext);
            if (!m_DataSource.Bind(nBindingContext, recursive))
            {
                m_EventSink.EndWaitCursor();
                return false; // #fail
            }

            m_nBindingContext = nBindingContext;

            // Grid appearance
            ultraGridCtrl.DisplayLayout.LoadStyle = LoadStyle.LoadOnDemand;
            ultraGridCtrl.DisplayLayout.ScrollStyle = ScrollStyle.Immediate;
            
            // Set the DataSource after an UltraLayout has been created
            ultraGridCtrl.DataSource = m_DataSource;

            //  If the Grid is static the MaxLength of the column is
            // stored in the elterix_data_provider.cflags field
            if (staticGrid && (m_Source != null))
            {
                // A positive MaxColumnWidth caps every column; 0 or less leaves widths uncapped.
                // Static grids get multi-line cells either way.
                int maxLength = m_Source.MaxColumnWidth;
                if (maxLength > 0)
                {
                    foreach (UltraGridColumn col in ultraGridCtrl.DisplayLayout.Bands[0].Columns)
                        col.MaxWidth = maxLength;
                }
                ultraGridCtrl.DisplayLayout.Override.CellMultiLine = Infragistics.Win.DefaultableBoolean.True;
            }
            
            m_EventSink.EndWaitCursor();
            return true; // Normal finish
        }

        /// <summary>
        /// Forwards the grid's layout event to InitializeLayout, so the same setup runs whether the
        /// grid raises the event or ReloadData calls it directly.
        /// </summary>
        private void ultraGridCtrl_InitializeLayout(object sender, Infragistics.Win.UltraWinGrid.InitializeLayoutEventArgs e)
        {
            InitializeLayout();
        }

        /// <summary>
        /// Initialize appearance and appearance params for a grid control
        /// </summary>
        protected void InitializeLayout()
        {
            UltraGrid uGrid = ultraGridCtrl;

            // Rows start at 20 pixels and AutoFree sizing lets them grow with multi-line content;
            // the last column stretches to fill the width.
            ultraGridCtrl.DisplayLayout.CellHottrackInvalidationStyle = CellHottrackInvalidationStyle.Never;
            ultraGridCtrl.DisplayLayout.Override.RowSizing = RowSizing.AutoFree;
            ultraGridCtrl.DisplayLayout.Override.CellMultiLine = DefaultableBoolean.True;
            ultraGridCtrl.DisplayLayout.AutoFitStyle = AutoFitStyle.ExtendLastColumn;
            ultraGridCtrl.DisplayLayout.Override.MinRowHeight = 20;
            ultraGridCtrl.DisplayLayout.Override.DefaultRowHeight = 20;

            // BEGIN ELTERIX-323 Grid Controls
            if (m_bAllowSort == false)
                ultraGridCtrl.DisplayLayout.Override.HeaderClickAction = HeaderClickAction.Select;
            // Each call with filtering on attaches the filter-changed handler once more.
            if (m_bAllowFilter)
            {
                ultraGridCtrl.DisplayLayout.Override.AllowRowFiltering = DefaultableBoolean.True;
                ultraGridCtrl.AfterRowFilterChanged += new Infragistics.Win.UltraWinGrid.AfterRowFilterChangedEventHandler(ultraGridCtrl_AfterRowFilterChanged);
            }
            // END ELTERIX-323

            // Register a delegate for the display data drawing
            NnetUIElementDrawFilter drawFilter = new NnetUIElementDrawFilter(m_DataSource, this);
            uGrid.DrawFilter = drawFilter;
            
            // Grid appearance
            // create fonts
            m_Font = new Font("Arial", 8, FontStyle.Bold);

            if (m_bAllowSort)
            {
                //user changes order of columns
                ultraGridCtrl.DisplayLayout.Override.HeaderClickAction = HeaderClickAction.SortSingle;
            }
            else
            {
                ultraGridCtrl.DisplayLayout.Override.HeaderClickAction = HeaderClickAction.Select;
            }
            // Edits are written to the data source only when an update is requested, and leaving
            // the grid ends edit mode.
            ultraGridCtrl.UpdateMode = UpdateMode.OnUpdate;
            ultraGridCtrl.ExitEditModeOnLeave = true;

            RecalcColumnLayout();

            // One combo per column, in column order, so combo list positions follow column
            // indexes.
            foreach (UltraGridColumn uColumn in ultraGridCtrl.DisplayLayout.Bands[0].Columns)
            {
                CreateDropDown(uColumn);
            }

            ultraGridCtrl.DisplayLayout.UseFixedHeaders = true;
            // Columns with an index below FreezePaneIndex get fixed headers; with 2, columns 0 and
            // 1 stay in place while the rest scroll, and with 0 none are fixed.
            for (int i = 0; i < FreezePaneIndex; i++)
            {
                ultraGridCtrl.DisplayLayout.Bands[0].Columns[i].Header.Fixed = true;
            }

            for (int i = 0; i < ultraGridCtrl.DisplayLayout.Bands[0].Columns.Count; i++)
            {
                UltraGridColumn uGridColumn = ultraGridCtrl.DisplayLayout.Bands[0].Columns[i];
                uGridColumn.Header.FixedHeaderIndicator = FixedHeaderIndicator.Button;
                // Captions come from the data column when one exists; otherwise the grid's own
                // caption stays.
                ElmetecDataColumn nNetColumn = m_DataSource.GetDataColumn(uGridColumn.Index);
                if (nNetColumn != null)
                    uGridColumn.Header.Caption = nNetColumn.Caption;
                // set appearance for a date type column
                if ((nNetColumn != null) && nNetColumn.IsDateColumn())
                {
                    uGridColumn.Style = Infragistics.Win.UltraWinGrid.ColumnStyle.Date;
                }
                else if (uGridColumn.DataType == typeof(string))
                {
                    uGridColumn.CellAppearance.TextHAlign = HAlign.Left;
                }
                else if (uGridColumn.DataType != typeof(bool))
                {
                    uGridColumn.CellAppearance.TextHAlign = HAlign.Right;
                }

                // Float data columns are changed to double on the data-source side; float and
                // double grid columns then get a format from GetFloatColumnPresicionFormat.
                UltraDataColumn uColumn = m_DataSource.GetUltraDataColumn(uGridColumn.Index);
                if ((uColumn != null) && (uColumn.DataType == typeof(float)))
                {
                    uColumn.DataType = typeof(double);
                }

                if (uGridColumn.DataType == typeof(float) || uGridColumn.DataType == typeof(float) || uGridColumn.DataType == typeof(double))
                {
                    uGridColumn.Format = GetFloatColumnPresicionFormat(nNetColumn);
                }

                // Header gradient colours apply only when the data column defines them.
                if ((nNetColumn != null) && nNetColumn.HasColumnHeaderColor)
                {
                    uGridColumn.Header.Appearance.BackColor = nNetColumn.ColumnHeaderColor1;
                    uGridColumn.Header.Appearance.BackColor2 = nNetColumn.ColumnHeaderColor2;
                }
            }

            // The static setup runs last so its settings win, such as blanking column 0's caption
            // set in the loop above.
            if (Static)
                InitializeLayoutStaticGrid();
        }

        /// <summary>
        /// Creates a new drop down list and registers for event notification
        /// </summary>
        /// <param name="column">pointer to a column for which a dropdown list is created</param>
        private void CreateDropDown(UltraGridColumn column)
        {
            // The combo is hidden, flat and headerless, and its width is the column's width at
            // creation.
            UltraCombo ultraCombo = new UltraCombo();
            ultraCombo.ValueMember = "";
            ultraCombo.DisplayMember = "";
            ultraCombo.UseFlatMode = DefaultableBoolean.True;
            ultraCombo.DisplayLayout.Bands[0].ColHeadersVisible = false;
            ultraCombo.DisplayLayout.AutoFitStyle = AutoFitStyle.ExtendLastColumn;
            ultraCombo.DisplayLayout.Override.RowSizing = RowSizing.AutoFixed;
            ultraCombo.DisplayLayout.Override.ColumnAutoSizeMode = ColumnAutoSizeMode.VisibleRows;

            ultraCombo.DisplayLayout.Override.MinRowHeight = 10;
            ultraCombo.DisplayLayout.Override.CellMultiLine = DefaultableBoolean.True;
            ultraCombo.DisplayLayout.Override.WrapHeaderText = DefaultableBoolean.True;
            ultraCombo.DisplayLayout.ScrollBounds = ScrollBounds.ScrollToLastItem;

            ultraCombo.Visible = false;
            ultraCombo.TabIndex = 1;
            ultraCombo.Width = column.Width;

            // The handlers let a selection in the combo reach the active grid cell's device.
            ultraCombo.RowSelected += new Infragistics.Win.UltraWinGrid.RowSelectedEventHandler(ultraCombo_RowSelected);
            ultraCombo.AfterCloseUp += new EventHandler(ultraCombo_AfterCloseUp);
            ultraCombo.BeforeDropDown += ultraCombo_BeforeDropDown;

            // List.Insert throws ArgumentOutOfRangeException when column.Index exceeds the current
            // count, so columns must arrive in ascending order from an empty list for positions to
            // match indexes.
            ultraComboList.Insert(column.Index, ultraCombo);
        }

        /// <summary>
        /// Event handler for new selected row in a dropdown control
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ultraCombo_RowSelected(object sender, Infragistics.Win.UltraWinGrid.RowSelectedEventArgs e)
        {
            // The target is found from the grid's active cell, not from the sender combo. Each
            // step (cell, data row, cell device) returns silently when it is null.
            UltraGridCell cell = ultraGridCtrl.ActiveCell;
            if (cell == null) {
                return;
            }

            ElmetecDataRow nRow = GetDataRow(cell);
            if (nRow == null)
            {
                return;
            }

            IDevice pDevice = nRow.GetCell(cell.Column.Index);
            if (pDevice == null)
            {
                return;
            }

            // A null row leaves the device's SelectedRowIndex unchanged; otherwise it takes the
            // combo row's index.
            if (e.Row != null)
            {
                pDevice.SelectedRowIndex = e.Row.Index;
            }
        }

        /// <summary>
        /// Recalculates ColumnWidth - called after data gridCtrl has been bound
        /// </summary>
        public void ReCalcRowLayout()
        {
            // Without an image list there is nothing to show, so rows are left as they are.
            if (ultraGridCtrl.ImageList == null)
            {
                return;
            }

            bool bChanged = false;

            // The loop stops entirely, not just skips, at the first row with no data row or no
            // first cell.
            foreach (UltraGridRow pRow in ultraGridCtrl.Rows)
            {
                ElmetecDataRow pDataRow = m_DataSource.GetDataRow(pRow.ListIndex);
                if (pDataRow == null)
                {
                    return;
                }

                UltraGridCell pCell = pRow.Cells[0];
                if (pCell == null)
                {
                    return;
                }

                // Rows with field help get an icon in their first cell: index 1 (Mandatory.bmp in
                // CreateGridImageList's order) when the help text contains "MANDATORY", otherwise
                // index 0 (Infotip.bmp).
                if (pDataRow.HasFieldHelp())
                {
                    string fieldHelp1 = pDataRow.FieldHelp;
                    if (fieldHelp1 != null && fieldHelp1.Contains("MANDATORY"))
                    {
                        pCell.Appearance.Image = 1; // Change MANDATORY BackgroundImage
                    }
                    else
                    {
                        pCell.Appearance.Image = 0;
                    }

                    // Column 0 widens by 16 pixels at most once per call to make room for the
                    // icon, for example from 100 to 116. Each call that finds field help adds
                    // another 16.
                    if (!bChanged)
                    {
                        pCell.Column.Width += 16;
                        bChanged = true;
                    }
                }
            }

        }

        /// <summary>
        /// Create a grid control ImageList - images to be displayed in grid cells
        /// </summary>
        private void CreateGridImageList()
        {
            // The two field-help images must load first so they land at indexes 0 and 1, which
            // ReCalcRowLayout relies on.
            Stream stream = GetResourceStream("Infotip.bmp");
            Stream stream1 = GetResourceStream("Mandatory.bmp");

            // If either stream is missing, the grid gets no image list from this call and
            // ReCalcRowLayout then does nothing.
            if (stream == null || stream1 == null)
            {
                return;
            }

            System.Windows.Forms.ImageList imageList = new ImageList();
            // Images are scaled to 12x12 and white pixels are drawn transparent.
            imageList.ImageSize = new Size(12, 12);
            imageList.TransparentColor = Color.White;

            Image image = Image.FromStream(stream);
            imageList.Images.Add(image);

            Image image1 = Image.FromStream(stream1);
            imageList.Images.Add(image1);

            // The checkbox images take indexes 2 to 5: unchecked, checked, checked disabled and
            // disabled.
            Stream pStream;
            pStream = GetResourceStream("checkbox.bmp");
            Stream pStream1;
            pStream1 = GetResourceStream("checkbox_checked.bmp");
            Stream pStream2;
            pStream2 = GetResourceStream("checkbox_checked_disabled.bmp");
            Stream pStream3;
            pStream3 = GetResourceStream("checkbox_disabled.bmp");

            // A missing checkbox image also stops the list from being assigned, even though the
            // first two images were loaded.
            if (pStream == null || pStream1 == null || pStream2 == null || pStream3 == null)
            {
                return;
            }

            Image image2 = Image.FromStream(pStream);
            imageList.Images.Add(image2);
            Image image3 = Image.FromStream(pStream1);
            imageList.Images.Add(image3);
            Image image4 = Image.FromStream(pStream2);
            imageList.Images.Add(image4);
            Image image5 = Image.FromStream(pStream3);
            imageList.Images.Add(image5);

            // The list is assigned only when all six images loaded.
            ultraGridCtrl.ImageList = imageList;
        }

        #endregion
    }
}
