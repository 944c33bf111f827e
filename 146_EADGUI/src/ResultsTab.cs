/*
 * Shows the discovery results from the database in a grid and lets the user mark which discovered
 * nodes to import. Two form timers drive polling: one refreshes the device count and the main
 * form's status every 500 ms, and an optional second one reloads the whole grid at the user's
 * chosen interval. Each reload replaces the grid's data source, and while `_allowUpdateResults` is
 * true the row-initialize handler derives each row's Import checkbox from its persistent flags and
 * colours error and warning rows. Checkbox edits made by mouse or keyboard only mark the grid as
 * modified. `SaveImportColumnToDb` later turns the changes into batched `FlagsPersistent` updates
 * on NODE_TABLE.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using NDDB;
using EADAPI;
using Infragistics.Win;
using Infragistics.Win.UltraWinGrid;

namespace EADGUI
{
    /// <summary>
    /// form for display of discovery results
    /// </summary>
    public partial class ResultsTab : UserControl
    {
        /// <summary>
        /// Background for rows whose error text starts with "Error:", applied both in the
        /// row-initialize handler and in `CheckForErrorsInTable`.
        /// </summary>
        private static readonly Color RowErrorBackColor = Color.FromArgb(251, 158, 133);
        /// <summary>
        /// Background for rows whose error text starts with "Warning:".
        /// </summary>
        private static readonly Color RowWarningBackColor = Color.FromArgb(255, 255, 153);
        private static readonly Color BorderColor = Color.FromArgb(156, 182, 205);
        /// <summary>
        /// Starts true so the first `OnTabOpen` loads data. It is held true during a reload so
        /// `resultsGrid_InitializeRow` rebuilds the Import checkboxes, then set false so later row
        /// initializations leave user edits alone.
        /// </summary>
        private bool _allowUpdateResults = true;
        /// <summary>
        /// Built in the constructor with items in a fixed order. `ShowContextMenu` enables or
        /// disables items 0 and 1 by position, so adding or reordering items changes which ones it
        /// toggles.
        /// </summary>
        private readonly ContextMenuStrip _resultsGridContextMenu;

        #region Grid Headers Strings

        /// <summary>
        /// These captions double as column keys: `InitGrid` matches captions to attach sort
        /// comparers, and the context-menu handlers look columns up by these keys.
        /// </summary>
        private const string ADDRESS_COL_NAME = "Address";
        private const string OID_COL_NAME = "System Object ID";
        private const string ERR_COL_NAME = "Error";
        private const string TYPE_COL_NAME = "Type";
        /// <summary>
        /// Key of the hidden node identifier column. The device-details dialog casts this cell to
        /// int.
        /// </summary>
        private const string NODE_ID_COL_NAME = "NodeId";

        #endregion

        #region Constants

        /// <summary>
        /// Bit 0x02 in `FlagsPersistent` marks a node that may not be imported; such rows get a
        /// read-only, unchecked Import cell.
        /// </summary>
        private const int IMPORT_NOT_ALLOWED_MASK = 0x02;
        /// <summary>
        /// Bit 0x04 in `FlagsPersistent` records that import is skipped; when it is clear on an
        /// importable row, the Import box shows checked.
        /// </summary>
        private const int SKIP_IMPORT_MASK = 0x04;

        /// <summary>
        /// Exact `FlagsPersistent` values used in the UPDATE statements. Together with the masks,
        /// the saved states are 0, 1, 4 (0x04) and 5 (0x01|0x04).
        /// </summary>
        private const int IMPORT_NOT_SET = 0x00;
        private const int IMPORT_ALLOWED = 0x01;
        private const int IMPORT_SKIP_BY_USER = 0x04;

        /// <summary>
        /// Only band 0 carries node rows; the row-initialize handler ignores rows of any other
        /// band.
        /// </summary>
        private const int NODE_BAND_IDX = 0;
        private const int NODE_ID_COL_IDX = 0;

        /// <summary>
        /// Positional indexes into band 0's columns. They must match the column order of the bound
        /// results table, with the node id at position 0.
        /// </summary>
        private const int FLAGS_PERSISTENT_COL_IDX = 12;
        private const int IMPORT_COL_IDX = 13;

        /// <summary>
        /// The owning main form: used for status text, the long-operation cursor and the pause-mode
        /// flag. `BeginUpdate` and `EndUpdate` call it without a null check.
        /// </summary>
        private Main m_MainForm;

        /// <summary>
        /// Columns hidden in `InitGrid`, and left out of the column chooser, when
        /// `EADEngine.RunUnderDX` is false. The const indexes referenced here are compile-time
        /// values, so declaring them further down is fine.
        /// </summary>
        private List<int> _columnsIdxsToHideInStandaloneList = new List<int>()
        {
            TYPE_COLUMN_INDEX, //Type Index
            SERIAL_NUMBER_COLUMN_INDEX, // Serial Number Index
            CATALOG_COLUMN_INDEX, // Catalog Index
            INTERFACES_COLUMN_INDEX, // Interfaces Index
            IMPORT_COL_IDX // Import Index
        };

        private const int TYPE_COLUMN_INDEX = 2;
        private const int SERIAL_NUMBER_COLUMN_INDEX = 6;
        private const int CATALOG_COLUMN_INDEX = 7;
        private const int INTERFACES_COLUMN_INDEX = 8;
        /// <summary>
        /// Nesting depth of `BeginUpdate` calls. The grid only leaves update mode when this falls
        /// back to zero, or when `ForcedEndUpdate` resets it.
        /// </summary>
        private int m_UpdateCounter = 0;

        /// <summary>
        /// Gradient colours for headers and row selectors. They are set in `InitializeAppearance`,
        /// not at construction.
        /// </summary>
        private Color m_HeaderBackColor;
        private Color m_HeaderBackColor2;
        #endregion

        /// <summary>
        /// Windows Forms timers, so their ticks run on the UI thread. Each is disposed and replaced
        /// rather than reconfigured.
        /// </summary>
        private Timer g_UpdateGridTimer;
        private Timer g_UpdateStatisticsTimer;

        #region Constructor

        /// <summary>
        /// `InitializeComponent` must run first because it creates `resultsGrid`, which receives
        /// the draw filter at the end.
        /// </summary>
        public ResultsTab(Main MainForm)
        {
            InitializeComponent();
            m_MainForm = MainForm;
            _resultsGridContextMenu = new ContextMenuStrip();

            // Add "SNMP Walk" and "Device Details" commands
            _resultsGridContextMenu.Items.Add(Resources.IDS_SNMPWALK_MENU, null, OnSNMPWalk_ContextMenuClicked);
            // Item index 1: launches a console against the row's address. Enabled together with
            // item 0 in `ShowContextMenu`.
            _resultsGridContextMenu.Items.Add(Resources.IDS_TELNET_CONSOLE_CONTEXTMENU, null, OnTelnetConsole_ContextMenuClicked);
            // Item index 2: opens the device-details dialog. `ShowContextMenu` never disables it.
            _resultsGridContextMenu.Items.Add(Resources.IDS_DEVICE_DETAILS_CONTEXTMENU, null, OnDeviceDetails_ContextMenuClicked);
            // Suppresses the dotted focus rectangle the grid would otherwise draw on the active
            // cell or row.
            resultsGrid.DrawFilter = new NoFocusRect();
        }

        #endregion

        #region Properties
        /// <summary>
        /// Set when the user changes any editable Import checkbox. Cleared when a new data table is
        /// bound or after a successful save. While set, `UpdateResults` asks before discarding the
        /// edits.
        /// </summary>
        public bool IsImportColModified { get; set; }
        #endregion
        #region Polling

        /// <summary>
        /// Any existing statistics timer is disposed first, so repeated calls never leave two
        /// timers running. The grid timer is started after it because `StartGridUpdating` only runs
        /// once the statistics timer exists.
        /// </summary>
        public void StartPolling()
        {
            if (g_UpdateStatisticsTimer != null)
            {
                g_UpdateStatisticsTimer.Stop();
                g_UpdateStatisticsTimer.Dispose();
                g_UpdateStatisticsTimer = null;
            }
            g_UpdateStatisticsTimer = new Timer
            {
                Tag = this
            };
            g_UpdateStatisticsTimer.Tick += UpdateStatisticsImpl;
            // Half-second interval for refreshing the device count and the main form's status
            // text.
            g_UpdateStatisticsTimer.Interval = 500;
            g_UpdateStatisticsTimer.Start();

            StartGridUpdating();
        }

        /// <summary>
        /// Called again whenever the refresh checkbox or interval changes. It always tears down the
        /// old grid timer, then starts a new one only if auto-refresh is checked and polling is
        /// active, so unchecking the box simply stops grid reloads.
        /// </summary>
        private void StartGridUpdating()
        {
            if (g_UpdateGridTimer != null)
            {
                g_UpdateGridTimer.Stop();
                g_UpdateGridTimer.Dispose();
                g_UpdateGridTimer = null;
            }
            if (checkBoxRefresh.Checked && IsInUpdateStatistics())
            {
                g_UpdateGridTimer = new Timer
                {
                    Tag = this
                };
                g_UpdateGridTimer.Tick += UpdateResultsImpl;
                // The control holds seconds. With the designer's minimum of 2 and default of 30,
                // the interval is at least 2000 ms and starts at 30000 ms.
                g_UpdateGridTimer.Interval = 1000 * (int)refreshInterval.Value;
                g_UpdateGridTimer.Start();
            }
        }

        /// <summary>
        /// Disposes both timers, restores the cursor and forces the grid out of update mode. This
        /// covers a stop that arrives while an update is still counted as open.
        /// </summary>
        public void StopPolling()
        {
            if (g_UpdateGridTimer != null)
            {
                g_UpdateGridTimer.Stop();
                g_UpdateGridTimer.Dispose();
                g_UpdateGridTimer = null;
            }
            if (g_UpdateStatisticsTimer != null)
            {
                g_UpdateStatisticsTimer.Stop();
                g_UpdateStatisticsTimer.Dispose();
                g_UpdateStatisticsTimer = null;
            }
            Cursor = Cursors.Default;
            ForcedEndUpdate(resultsGrid);
        }

        /// <summary>
        /// Polling counts as active exactly when the statistics timer exists. That is why the grid
        /// timer cannot start before `StartPolling`.
        /// </summary>
        private bool IsInUpdateStatistics()
        {
            return g_UpdateStatisticsTimer != null;
        }



        /// <summary>
        /// The timer is stopped around the reload. `UpdateResults` may show a modal message box
        /// that pumps messages, and further ticks must not fire during it.
        /// </summary>
        private void UpdateResultsImpl(object state, EventArgs eventArgs)
        {
            g_UpdateGridTimer.Stop();
            UpdateResults();
            g_UpdateGridTimer.Start();
        }

        /// <summary>
        /// Reloads the table from the database, recolours error rows, rebuilds grid settings and
        /// refreshes the count. The whole reload runs inside one counted grid update.
        /// </summary>
        public void UpdateResults()
        {
            // this may be called before the grid is created!

            if (resultsGrid != null && resultsGrid.Rows != null)
            {
                // Binding a new table drops the current Import edits, so the user may cancel.
                // Cancelling returns before any update state is touched.
                if (IsImportColModified) //warn
                {
                    // OK continues the reload and discards the edits; Cancel keeps the current
                    // grid as it is.
                    var btnClicked = MessageBox.Show("This action will reset the Import column. All changes to this column will be lost. \n\nWould you like to proceed? ",
                        "Solbetia Discovery",
                    MessageBoxButtons.OKCancel,
                    MessageBoxIcon.Asterisk);
                    if (btnClicked == DialogResult.Cancel)
                    {
                        return;
                    }
                }
                // Paired with `EndUpdate` in the finally block, so the counter and the main form's
                // long-operation state are released even on early return or exception.
                BeginUpdate(resultsGrid);
                try
                {
                    // Must be true before the data source changes, because binding fires
                    // `InitializeRow` for every row and that handler only sets Import values while
                    // this flag is true.
                    _allowUpdateResults = true;

                    // update data table
                    if (!UpdateDataTable()) return;

                    // Runs after binding so the grid rows exist to be coloured. It maps each
                    // data-table row to its grid row by list index.
                    CheckForErrorsInTable();

                    // Hidden by key here and again by index in `InitGrid`.
                    resultsGrid.DisplayLayout.Bands[NODE_BAND_IDX].Columns[NODE_ID_COL_NAME].Hidden = true;
                   
                   

                    InitGrid();
                    UpdateStatistics();

                    // Left true when `UpdateDataTable` fails, so the next `OnTabOpen` tries the
                    // load again.
                    _allowUpdateResults = false;
                }
                finally
                {
                    EndUpdate(resultsGrid);
                }
            }
        }

        /// <summary>
        /// Colours rows whose error text starts with "Error:" or "Warning:"; rows with any other
        /// text keep their colour. It reads the error value from the data row at the grid error
        /// column's index, which assumes both use the same column order.
        /// </summary>
        private void CheckForErrorsInTable()
        {
            var dt = resultsGrid.DataSource as DataTable;
            if (dt == null) return;

            // ADO.NET filter expression selecting rows whose error field differs from the empty
            // string.
            var errorRows = dt.Select("error <> ''");
            if (errorRows == null || errorRows.Length == 0)
            {
                return;
            }

            // Looked up once by key, outside the loop.
            int errClmIdx = GetErrorDescColumn().Index;

            // Each row is coloured on the UI thread through resultsGrid.
            foreach (var row in errorRows)
            {
                // Null is read as empty text, so such rows are skipped.
                var err = (row[errClmIdx] == null) ? "" : row[errClmIdx].ToString();
                if (err != string.Empty)
                {
                    if (err.StartsWith("Error:"))
                    {
                        // `IndexOf` gives the row's position in the table, which is its list index
                        // in the bound grid. This holds even when the grid is sorted or filtered.
                        resultsGrid.Rows.GetRowWithListIndex(dt.Rows.IndexOf(row)).Appearance.BackColor = RowErrorBackColor;
                        continue;
                    }

                    if (err.StartsWith("Warning:"))
                    {
                        resultsGrid.Rows.GetRowWithListIndex(dt.Rows.IndexOf(row)).Appearance.BackColor = RowWarningBackColor;
                        continue;
                    }

                }
            }
        }

        #endregion
       

        /// <summary>
        /// Stopped and restarted around the work, like the grid timer, so ticks do not pile up
        /// behind a slow engine call.
        /// </summary>
        private void UpdateStatisticsImpl(object state, EventArgs eventArgs)
        {
            g_UpdateStatisticsTimer.Stop();
            UpdateStatistics();
            g_UpdateStatisticsTimer.Start();
        }


        /// <summary>
        /// Returns without touching the count label when there is no current engine or it has no
        /// statistics. While polling, the label is rewritten every 500 ms with the total row count,
        /// which replaces the filtered count set in `resultsGrid_AfterRowFilterChanged`.
        /// </summary>
        public void UpdateStatistics()
        {
            // update counters
            var eng = EADEngine.CurrentEngine;
            if (eng == null) return;

            var stats = eng.GetEADStatistics();
            if (stats == null) return;

            if (m_MainForm != null)
            {
                m_MainForm.UpdateStatistics(stats.UpdatesStatusMessage);
            }

           // Shows the grid's row count, or "0" before rows exist.
           lblDevices.Text = (resultsGrid.Rows == null) ? "0" : resultsGrid.Rows.Count.ToString();
        }

        #region Results Display Grid

        #region Helper functions

        /// <summary>
        /// Begin Update operation for the control
        /// </summary>
        /// <param name="grid"></param>
        public void BeginUpdate(UltraGrid grid)
        {
            // Each call also starts a long operation on the main form, so the matching `EndUpdate`
            // must always run. Only the field grid is suspended; the `grid` argument is not used.
            m_UpdateCounter++;
            m_MainForm.StartLongOperation();
            resultsGrid.BeginUpdate();
        }

        /// <summary>
        /// End update of the control. Refresh control
        /// </summary>
        /// <param name="grid"></param>
        public void EndUpdate(UltraGrid grid)
        {
            // The main form's long operation is stopped on every call. The grid itself repaints
            // only when the outermost update ends, e.g. two nested begins need two ends before
            // `EndUpdate(true)`.
            m_UpdateCounter--;
            m_MainForm.StopLongOperation();
            if (m_UpdateCounter == 0)
            {
                resultsGrid.EndUpdate(true);
            }
        }

        /// <summary>
        /// By-pass counter and mandatory end update
        /// </summary>
        /// <param name="grid"></param>
        public void ForcedEndUpdate(UltraGrid grid)
        {
            // Sets the counter to zero without stopping long operations, then ends grid update
            // mode unconditionally.
            m_UpdateCounter = 0;
            resultsGrid.EndUpdate(true);
        }
        #endregion

        /// <summary>
        /// On tab opened updates the results grid
        /// </summary>
        /// <returns>true if tab is activated succeffully, false overwise</returns>
        public bool OnTabOpen()
        {
            // Loads and prepares the grid only on the first opening, or after `OnCloseProject` or
            // a failed load set `_allowUpdateResults`. Otherwise it just returns true.
            var retVal = false;
            try
            {
                // update results
                if (_allowUpdateResults == true)
                {
                    // update results tab
                    m_MainForm.StartLongOperation();

                    // update data table
                    if (!UpdateDataTable()) return false;

                    // init grid
                    InitGrid();

                    // In pause mode the Import column is hidden right after load;
                    // `HideImportColumn` ignores this in standalone mode.
                    if (m_MainForm.IsInPauseMode)
                    {
                        HideImportColumn(true);
                    }

                    _allowUpdateResults = false;
                    m_MainForm.StopLongOperation();
                }

                retVal = true;
            }
            catch (Exception ex)
            {
                // Any exception is written to trace and reported as false.
                Trace.WriteLine(ex.Message);
            }

            return retVal;
        }

        /// <summary>
        /// Clears filters and resets sorting to ascending Type, matching the designer's initial
        /// sort, and flags the next tab opening to reload. Nothing happens if band 0 has no columns
        /// yet.
        /// </summary>
        public void OnCloseProject()
        {
            // remove any filters and sorting
            if (resultsGrid.DisplayLayout.Bands[0].Columns.Count > 0)
            {
                resultsGrid.DisplayLayout.Bands[0].ColumnFilters.ClearAllFilters();
                resultsGrid.DisplayLayout.Bands[0].SortedColumns.Clear();
                resultsGrid.DisplayLayout.Bands[0].SortedColumns.Add(TYPE_COL_NAME, false);
                _allowUpdateResults = true;
            }
        }
        /// <summary>
        /// Applies settings that a new data source resets. Address and object-ID columns get
        /// comparers that sort by IP or OID order rather than text, and internal or standalone-only
        /// columns are hidden. It then repaints and refreshes the count.
        /// </summary>
        private void InitGrid()
        {
            var columns = resultsGrid.DisplayLayout.Bands[0].Columns;
            for (var i = 0; i < columns.Count; i++)
            {
                var column = columns[i];
                // Matched by header caption, so renaming a caption removes its custom sort.
                if (column.Header.Caption.Equals(ADDRESS_COL_NAME))
                {
                    column.SortComparer = new UltraGridSortIpComparer();
                }
                else if (column.Header.Caption.Equals(OID_COL_NAME))
                {
                    column.SortComparer = new UltraGridSortOidComparer();
                }
            }
            resultsGrid.DisplayLayout.Bands[0].Columns[NODE_ID_COL_IDX].Hidden = true;
            resultsGrid.DisplayLayout.Bands[0].Columns[FLAGS_PERSISTENT_COL_IDX].Hidden = true;

            // Without `RunUnderDX` the type, serial, catalog, interfaces and Import columns stay
            // hidden, and `ShowColumnsMenu` skips them too.
            if (!EADEngine.RunUnderDX)
            {
                foreach (int colIdx in _columnsIdxsToHideInStandaloneList)
                {
                    resultsGrid.DisplayLayout.Bands[0].Columns[colIdx].Hidden = true;
                }
            }
            resultsGrid.Refresh();
            UpdateStatistics();
        }

        /// <summary>
        /// Update results tab
        /// </summary>
        private bool UpdateDataTable()
        {
            var bRetVal = false;
            try
            {
                // get results from the database
                var results = DBAccess.Instance.GetDiscoveryResults();

                // attach data to result grid
                resultsGrid.DataSource = results;
                // The new rows carry Import values rebuilt from the database, so earlier unsaved
                // edits no longer exist.
                IsImportColModified = false;
                bRetVal = true;
            }
            catch (Exception exc)
            {
                Trace.WriteLine(exc.Message);
                EADEngine.CurrentEngine.WriteToErrLogFile(exc.Message);
            }

            return bRetVal;
        }

        /// <summary>
        /// Sets the Import checkbox and row colour for band-0 rows backed by a list item. Rows with
        /// a negative list index are skipped. Work is done only while a reload holds
        /// `_allowUpdateResults` true.
        /// </summary>
        private void resultsGrid_InitializeRow(object sender, InitializeRowEventArgs e)
        {
            if (e.Row.Band.Index != NODE_BAND_IDX)
            {
                return;
            }

            if (e.Row.ListIndex < 0)
            {
                return;
            }

            if (_allowUpdateResults == true)
            {
                // Set Import value
                if (((int)e.Row.Cells[FLAGS_PERSISTENT_COL_IDX].Value & IMPORT_NOT_ALLOWED_MASK) == 0)
                {
                    // Import is allowed
                    var cell = e.Row.Cells[IMPORT_COL_IDX];
                    cell.Activation = Activation.AllowEdit;
                    cell.Value = ((int)e.Row.Cells[FLAGS_PERSISTENT_COL_IDX].Value & SKIP_IMPORT_MASK) == 0;
                }
                else
                {
                    var cell = e.Row.Cells[IMPORT_COL_IDX];
                    cell.Activation = Activation.NoEdit;
                    cell.Value = false;
                }

                // Commits the computed Import value to the bound row right away.
                e.Row.Update();

                // Assign color to a row with invalid values
                var err = e.Row.GetCellText(GetErrorDescColumn());
                // Rows without error text keep the default colour.
                if (err == string.Empty)
                {
                    return;
                }

                if (err.StartsWith("Error:"))
                {
                    e.Row.Appearance.BackColor = RowErrorBackColor;
                    return;
                }

                if (err.StartsWith("Warning:"))
                {
                    e.Row.Appearance.BackColor = RowWarningBackColor;
                    return;
                }
            }
        }

        /// <summary>
        /// Initializes the grid's appearance
        /// </summary>
        public void InitializeAppearance()
        {
            //Setting row appearance
            var normalAppearance = new Infragistics.Win.Appearance();
            var rowAlternateAppearance = new Infragistics.Win.Appearance();
            var headerAppearance = new Infragistics.Win.Appearance();
            var rowSelectorAppearance = new Infragistics.Win.Appearance();
            var selectedRowAppearance = new Infragistics.Win.Appearance();
            var cellAppearance = new Infragistics.Win.Appearance();

            m_HeaderBackColor = Color.FromArgb(223, 230, 255);
            m_HeaderBackColor2 = Color.FromArgb(174, 192, 255);

            normalAppearance.BackColor = Color.White;
            resultsGrid.DisplayLayout.Appearance = normalAppearance;

            // Setting Cell Appearance
            cellAppearance.FontData.Name = "Arial";
            cellAppearance.FontData.SizeInPoints = 8;

            resultsGrid.DisplayLayout.Override.CellAppearance = cellAppearance;
            resultsGrid.DisplayLayout.MaxColScrollRegions = 1;
            resultsGrid.DisplayLayout.MaxRowScrollRegions = 1;

            resultsGrid.DisplayLayout.Override.AllowMultiCellOperations = AllowMultiCellOperation.All;

            rowAlternateAppearance.BackColor = Color.Transparent;
            resultsGrid.DisplayLayout.Override.CardAreaAppearance = rowAlternateAppearance;

            // Clicking any cell selects its whole row. Import toggling is handled separately in
            // `resultsGrid_MouseClick`.
            resultsGrid.DisplayLayout.Override.CellClickAction = CellClickAction.RowSelect;
            headerAppearance.BackColor = m_HeaderBackColor;
            headerAppearance.BackColor2 = m_HeaderBackColor2;
            headerAppearance.BackGradientStyle = GradientStyle.Vertical;
            headerAppearance.FontData.Name = "Arial";
            headerAppearance.FontData.SizeInPoints = 8;
            headerAppearance.ForeColor = Color.Black;
            headerAppearance.ThemedElementAlpha = Alpha.Transparent;
            headerAppearance.BorderColor = BorderColor;
            headerAppearance.BorderColor2 = BorderColor;
            headerAppearance.BorderColor3DBase = BorderColor;
            // Resets the header appearance before assigning the new one, so no earlier header
            // settings remain.
            resultsGrid.DisplayLayout.Override.ResetHeaderAppearance();
            resultsGrid.DisplayLayout.Override.HeaderAppearance = headerAppearance;
            resultsGrid.DisplayLayout.Override.BorderStyleHeader = UIElementBorderStyle.Rounded1Etched;
            resultsGrid.DisplayLayout.Override.CellAppearance.BorderColor = Color.FromArgb(214, 215, 231);
            resultsGrid.DisplayLayout.Override.RowAppearance.BorderColor = Color.FromArgb(214, 215, 231);
            resultsGrid.DisplayLayout.BorderStyle = UIElementBorderStyle.Solid;
            resultsGrid.DisplayLayout.Appearance.BorderColor = BorderColor;
            resultsGrid.DisplayLayout.Override.HeaderClickAction = HeaderClickAction.SortMulti;
            resultsGrid.DisplayLayout.Override.MergedCellStyle = MergedCellStyle.Always;
            resultsGrid.DisplayLayout.Override.MultiCellSelectionMode = MultiCellSelectionMode.Standard;
            rowSelectorAppearance.BackColor = m_HeaderBackColor;
            rowSelectorAppearance.BackColor2 = m_HeaderBackColor2;
            rowSelectorAppearance.BorderColor = BorderColor;
            rowSelectorAppearance.BorderColor2 = BorderColor;
            rowSelectorAppearance.BackGradientStyle = GradientStyle.Vertical;
            rowSelectorAppearance.BorderColor3DBase = BorderColor;
            resultsGrid.DisplayLayout.Override.RowSelectorAppearance = rowSelectorAppearance;
            resultsGrid.DisplayLayout.Override.WrapHeaderText = DefaultableBoolean.True;
            resultsGrid.DisplayLayout.ScrollBounds = ScrollBounds.ScrollToLastItem;
            resultsGrid.DisplayLayout.ScrollStyle = ScrollStyle.Immediate;
            selectedRowAppearance.ForeColor = Color.Black;
            selectedRowAppearance.BackColor = Color.FromArgb(255, 205, 145);
            resultsGrid.DisplayLayout.Override.SelectedRowAppearance = selectedRowAppearance;
            resultsGrid.DisplayLayout.Override.SelectedCellAppearance = selectedRowAppearance;
            // Row selection is single-row with drag selection; columns and individual cells cannot
            // be selected.
            resultsGrid.DisplayLayout.Override.SelectTypeRow = SelectType.SingleAutoDrag;
            resultsGrid.DisplayLayout.Override.SelectTypeCol = SelectType.None;
            resultsGrid.DisplayLayout.Override.SelectTypeCell = SelectType.None;
            resultsGrid.DisplayLayout.Override.CellDisplayStyle = CellDisplayStyle.FormattedText;
            resultsGrid.DisplayLayout.AutoFitStyle = AutoFitStyle.ResizeAllColumns;
            resultsGrid.DisplayLayout.Override.CellAppearance.TextTrimming = TextTrimming.EllipsisWord;

            resultsGrid.DisplayLayout.Override.RowSizing = RowSizing.AutoFree;

            // Prevents direct cell editing. The Import checkbox still changes because the click
            // and key handlers write cell values in code.
            resultsGrid.DisplayLayout.Override.AllowUpdate = DefaultableBoolean.False;
        }

        #endregion


        #region Functions

        /// <summary>
        /// Only resets the count label; grid data stays bound.
        /// </summary>
        public void Clear()
        {
            lblDevices.Text = "0";
        }

        #endregion

        #region Grid Tab Specific Event Handlers

        /// <summary>
        /// Rebuilds the grid timer so a change to the checkbox takes effect immediately.
        /// </summary>
        private void checkBoxRefresh_CheckedChanged(object sender, EventArgs e)
        {
            StartGridUpdating();
        }

        /// <summary>
        /// Rebuilds the grid timer so the new interval applies at once, without waiting for the old
        /// one to fire.
        /// </summary>
        private void refreshInterval_ValueChanged(object sender, EventArgs e)
        {
            StartGridUpdating();
        }

        /// <summary>
        /// Shows how many rows pass the current filter. The next statistics tick replaces this with
        /// the total row count.
        /// </summary>
        private void resultsGrid_AfterRowFilterChanged(object sender, AfterRowFilterChangedEventArgs e)
        {
            lblDevices.Text = resultsGrid.Rows.FilteredInRowCount.ToString();
        }

        /// <summary>
        /// Export to excel route.
        /// </summary>
        /// <returns></returns>
        public bool ExportResultsGrid(string fileName)
        {
            // Export the grid to excel 
            using (var gridExporter = new Infragistics.Win.UltraWinGrid.ExcelExport.UltraGridExcelExporter())
            {
                // Export grid data to file
                var workbook = gridExporter.Export(resultsGrid, fileName);
                if (workbook == null)
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Counts the grid's top-level rows, ignoring filtering.
        /// </summary>
        public int GetDeviceCount()
        {
            return resultsGrid.Rows.Count;
        }
        #endregion

        /// <summary>
        /// Looks up the error column by key in band 0.
        /// </summary>
        private UltraGridColumn GetErrorDescColumn()
        {
            return resultsGrid.DisplayLayout.Bands[0].Columns[ERR_COL_NAME];
        }

        /// <summary>
        /// Uses the element under the pointer to find the row and column. Clicks that hit no row
        /// are ignored. A left click on the Import cell toggles import; a left click on another
        /// cell selects only that row. A right click on a header opens the column chooser, and
        /// elsewhere on a row opens the row context menu.
        /// </summary>
        private void resultsGrid_MouseClick(object sender, MouseEventArgs e)
        {
            var grid = (UltraGrid)sender;
            if (grid == null)
            {
                return;
            }
            var element = grid.DisplayLayout.UIElement.ElementFromPoint(e.Location);
            if (element == null)
            {
                return;
            }
            var row = (UltraGridRow)element.GetContext(typeof(UltraGridRow));
            if (row == null)
            {
                return;
            }
            if (e.Button == MouseButtons.Left)
            {
                var column = (UltraGridColumn)element.GetContext(typeof(UltraGridColumn));
                if (column != null)
                {
                    if (column.Index == IMPORT_COL_IDX) // Import column clicked
                    {
                        UpdateImportSelection(row);
                    }
                    else
                    {
                        SelectOnlyGivenRow(row);
                    }
                }
            }
            if (e.Button == MouseButtons.Right)
            {
                // Right-clicks on a header also carry a row context, so the header test must come
                // before the row menu.
                var headerUIElement = element.GetAncestor(typeof(HeaderUIElement));
                if (headerUIElement is HeaderUIElement)
                {
                    ShowColumnsMenu(e.Location);
                    return;
                }

                ShowContextMenu(e, row);
            }
        }

        /// <summary>
        /// Rows with a negative index get no menu. The row is stored in the menu's Tag, where the
        /// item handlers read it back through each item's parent strip.
        /// </summary>
        private void ShowContextMenu(MouseEventArgs e, UltraGridRow row)
        {
            if (row != null && row.Index >= 0)
            {
                // Select only right clicked row
                SelectOnlyGivenRow(row);

                // Store right clicked row
                _resultsGridContextMenu.Tag = row;

                // Enable SNMP Walk Menu item only if the node has that active interface(address) - fix for EAD-294, EAD-301
                string address = row.GetCellValue(resultsGrid.DisplayLayout.Bands[0].Columns[ADDRESS_COL_NAME]).ToString();
                string type = row.GetCellValue(resultsGrid.DisplayLayout.Bands[0].Columns[TYPE_COL_NAME]).ToString();

                // Items 0 and 1 (SNMP walk and console) are enabled only when the row has an
                // address and its type is not "PC". Device details stays available.
                _resultsGridContextMenu.Items[0].Enabled = _resultsGridContextMenu.Items[1].Enabled = !String.IsNullOrEmpty(address) && type!="PC";

                // Show pop-up menu
                _resultsGridContextMenu.Show(this, e.Location);
            }
        }

        /// <summary>
        /// Opens the SNMP walk dialog for the address of the row stored when the menu was shown.
        /// </summary>
        private void OnSNMPWalk_ContextMenuClicked(object sender, EventArgs evt)
        {
            ToolStripItem menuItem = sender as ToolStripItem;
            if (menuItem == null || menuItem.GetCurrentParent() == null)
            {
                return;
            }

            var row = menuItem.GetCurrentParent().Tag as UltraGridRow;
            if (row == null)
            {
                return;
            }

            SNMPWalkDlg.CreateInstance(row.GetCellValue(resultsGrid.DisplayLayout.Bands[0].Columns[ADDRESS_COL_NAME]).ToString(), String.Empty);
        }

        /// <summary>
        /// Starts an executable from the application directory with the row's address as its only
        /// argument.
        /// </summary>
        private void OnTelnetConsole_ContextMenuClicked(object sender, EventArgs evt)
        {
            ToolStripItem menuItem = sender as ToolStripItem;
            if (menuItem == null || menuItem.GetCurrentParent() == null)
            {
                return;
            }

            var row = menuItem.GetCurrentParent().Tag as UltraGridRow;
            if (row == null)
            {
                return;
            }

            var ipAddress = row.GetCellValue(resultsGrid.DisplayLayout.Bands[0].Columns[ADDRESS_COL_NAME]).ToString();
            Process.Start(Path.Combine(EADEngine.GetAppDir(), "ElterixTelnet.exe"), ipAddress);
        }

        /// <summary>
        /// Opens the details dialog modally for the node id of the stored row. The `using` disposes
        /// the dialog once it closes.
        /// </summary>
        private void OnDeviceDetails_ContextMenuClicked(object sender, EventArgs evt)
        {
            ToolStripItem menuItem = sender as ToolStripItem;
            if (menuItem == null || menuItem.GetCurrentParent() == null)
            {
                return;
            }

            var row = menuItem.GetCurrentParent().Tag as UltraGridRow;
            if (row == null || row.Index < 0)
            {
                return;
            }

            using (var dlg = new DeviceDetailsForm((int)row.GetCellValue(resultsGrid.DisplayLayout.Bands[0].Columns[NODE_ID_COL_NAME])))
            {
                // Show the form as a modal dialog box.
                dlg.ShowDialog();
            }

        }

        /// <summary>
        /// Builds a menu with a checked item per visible column and an unchecked one per hidden
        /// column. It leaves out the node id and flags columns, the Import column while discovery
        /// runs or is paused, and columns hidden in standalone mode.
        /// </summary>
        private void ShowColumnsMenu(Point p)
        {
            var menu = new ContextMenu();

            int activeColsCount = 0;
            foreach (UltraGridColumn col in resultsGrid.DisplayLayout.Bands[NODE_BAND_IDX].Columns)
            {
                if (col.Header.Caption == NODE_ID_COL_NAME || col.Index == FLAGS_PERSISTENT_COL_IDX)
                {
                    continue;
                }

                // While the engine is running or paused, the Import column cannot be shown or
                // hidden from this menu.
                if (col.Index == IMPORT_COL_IDX && (EADEngine.CurrentEngine.IsADRunning() || m_MainForm.IsInPauseMode))
                {
                    continue;
                }
                if (!EADEngine.RunUnderDX && _columnsIdxsToHideInStandaloneList.Contains(col.Index))
                {
                    continue;
                }

                var item = new MenuItem(col.Header.Caption);
                item.Checked = !col.Hidden;
                if (!col.Hidden) activeColsCount++;
                item.Click += ClickColumnsMenu;

                menu.MenuItems.Add(item);
            }

            // Stops the user from hiding everything. For example, if only the Address item is
            // checked, it is disabled, and the unchecked items stay enabled.
            if (activeColsCount <= 1) // disable the last visible column
            {
                foreach (MenuItem item in menu.MenuItems)
                {
                    if (item.Checked)
                    {
                        item.Enabled = false;
                    }
                }
            }

            menu.Show(resultsGrid, p);
        }

        /// <summary>
        /// The item's `Checked` still shows the state before the click. Clicking a checked item
        /// hides its column, and clicking an unchecked one shows it. The column is found by the
        /// item text, so each caption must equal its column key.
        /// </summary>
        private void ClickColumnsMenu(Object sender, EventArgs e)
        {
            var mi = (MenuItem)sender;
            resultsGrid.DisplayLayout.Bands[0].Columns[mi.Text].Hidden = mi.Checked;
        }

        /// <summary>
        /// Opens device details for the double-clicked row, except on the Import column.
        /// Exceptions, such as a node id that is not an int, are only traced.
        /// </summary>
        private void resultsGrid_DoubleClickCell(object sender, DoubleClickCellEventArgs e)
        {
            if (e.Cell != null)
            {
                var row = e.Cell.Row;
                if (row == null)
                {
                    return;
                }

                if (e.Cell.Column.Index == resultsGrid.DisplayLayout.Bands[0].Columns[IMPORT_COL_IDX].Index)
                {
                    // Prevent opening child window upon clicking a checkbutton column, but leave all other actions
                    return;
                }

                try
                {
                    using (var dlg = new DeviceDetailsForm((int)row.GetCellValue(resultsGrid.DisplayLayout.Bands[0].Columns[NODE_ID_COL_NAME])))
                    {
                        // Show the form as a modal dialog box.
                        dlg.ShowDialog();
                    }
                }
                catch (Exception ex)
                {
                    Trace.WriteLine("resultsGrid_DoubleClickCell: Exception -" + ex.Message);
                }
            }
        }

        /// <summary>
        /// Space toggles Import for all selected rows. Ctrl+A replaces the selection with every
        /// filtered-in row that is not a group-by row.
        /// </summary>
        private void resultsGrid_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Space)
            {
                ChangeImportSelectionOfMultipleRows();
            }
            else if (e.Modifiers == Keys.Control && e.KeyCode == Keys.A && resultsGrid.Selected.Rows != null)
            {
                resultsGrid.Selected.Rows.Clear();
                resultsGrid.Selected.Rows.AddRange(resultsGrid.Rows.GetFilteredInNonGroupByRows());
            }
        }

        /// <summary>
        /// When the clicked row is already in a selection, the whole selection is toggled.
        /// Otherwise the row becomes the only selection and its own checkbox is inverted. Rows with
        /// index -1 are ignored.
        /// </summary>
        private void UpdateImportSelection(UltraGridRow row)
        {
            if (resultsGrid.Selected.Rows != null && row != null && row.Index != -1) //row was clicked 
            {
                if (resultsGrid.Selected.Rows.Contains(row))
                {
                    ChangeImportSelectionOfMultipleRows();
                }
                else
                {
                    SelectOnlyGivenRow(row);
                    var checkValue = (bool)(row.Cells[IMPORT_COL_IDX].Value);

                    UpdateImportCheckBox(row, !checkValue);
                }
            }
        }

        /// <summary>
        /// Read-only cells are left unchanged. Editable ones take the value, are committed to the
        /// bound row, and mark the column as modified.
        /// </summary>
        private void UpdateImportCheckBox(UltraGridRow row, bool val)
        {
            if (row != null && row.Cells[IMPORT_COL_IDX].Activation == Activation.AllowEdit)
            {
                //Update import checkbox
                row.Cells[IMPORT_COL_IDX].Value = val;
                row.Update();
                IsImportColModified = true;
            }
        }
        /// <summary>
        /// Rows with a negative index are not selected.
        /// </summary>
        private void SelectOnlyGivenRow(UltraGridRow row)
        {
            if (row != null && row.Index >= 0 && resultsGrid.Selected.Rows != null) 
            {
                resultsGrid.Selected.Rows.Clear();
                row.Selected = true;
            }
        }

        /// <summary>
        /// If any selected editable row is unchecked, all selected editable rows become checked;
        /// otherwise they all become unchecked. For example, a selection of one checked, one
        /// unchecked and one read-only row ends with both editable rows checked.
        /// </summary>
        private void ChangeImportSelectionOfMultipleRows()
        {
            if (resultsGrid.Selected.Rows != null && resultsGrid.Selected.Rows.Count > 0)
            {
                bool bSearchMode = false;

                //Make sure user is not trying to select/unselect disabled checkboxes
                foreach (UltraGridRow row in resultsGrid.Selected.Rows)
                {
                    var cell = row.Cells[IMPORT_COL_IDX];

                    if (cell.Activation == Activation.AllowEdit && ((bool)cell.Value) == false)
                    {
                        bSearchMode = true;
                        break;
                    }
                }

                // Select/Deselect all rows
                foreach (UltraGridRow row in resultsGrid.Selected.Rows)
                {
                    UpdateImportCheckBox(row, bSearchMode);
                }

                // Clear any active row border
                resultsGrid.ActiveRow = null;

                return;
            }
        }

        /// <summary>
        /// Keeps every bit except 0x04, then sets 0x04 only when unchecked. Examples: origVal 5
        /// checked gives (5 &amp; ~4) | 0 = 1; origVal 0 unchecked gives 0 | 4 = 4; unchanged cases
        /// return origVal.
        /// </summary>
        private int BuildFlagsPersistentValue(bool cellChecked, int origVal)
        {
            int retVal = (cellChecked) ? IMPORT_NOT_SET : IMPORT_SKIP_BY_USER;
            retVal = (origVal & ~SKIP_IMPORT_MASK) | retVal;

            return retVal;
        }

        /// <summary>
        /// Writes Import edits to the database only when something changed. Any exception is
        /// swallowed and the modified flag stays set, so a later call tries again.
        /// </summary>
        public void SaveImportColumnToDb()
        {
            if (IsImportColModified == true)
            {
                try
                {
                    var rowList = GetAllGridRows(resultsGrid.Rows);

                    SaveImportColumn(rowList);
                    IsImportColModified = false;
                }
                catch (Exception)
                {
                }
            }
        }

        /// <summary>
        /// Flattens rows recursively. Rows with no child bands are collected, while rows that have
        /// child bands contribute only their descendants' rows.
        /// </summary>
        private List<UltraGridRow> GetAllGridRows(System.Collections.IEnumerable gridRows)
        {
            var gridRowsList = new List<UltraGridRow>();
            if (gridRows != null)
            {
                foreach (UltraGridRow row in gridRows)
                {
                    if (row.ChildBands == null)
                    {
                        gridRowsList.Add(row);
                    }
                    else
                    {
                        foreach (UltraGridChildBand band in row.ChildBands)
                        {
                            var cRows = GetAllGridRows(band.Rows);
                            gridRowsList.AddRange(cRows);
                        }
                    }
                }
            }

            return gridRowsList;
        }

        /// <summary>
        /// Compares each editable row's rebuilt flags with the loaded ones and groups changed node
        /// ids by their new value. Changes are flushed every 75 changed rows and once more at the
        /// end. Only new values 0, 1, 4 and 5 go to a list; any other changed value still counts
        /// toward the batch of 75.
        /// </summary>
        private void SaveImportColumn(IEnumerable<UltraGridRow> rowsCollection)
        {
            var numRowsProcessed = 0;
            var ImportValueToUpdateToNodeIDListFlag1 = new List<string>();
            var importValueToUpdateToNodeIDListFlag5 = new List<string>();
            var importValueToUpdateToNodeIDListFlag0 = new List<string>();
            var importValueToUpdateToNodeIDListFlag4 = new List<string>();

            foreach (var row in rowsCollection)
            {
                var cell = row.Cells[IMPORT_COL_IDX];

                //Read-only checkbox does not count as user interaction
                if (cell.Activation == Activation.NoEdit)
                {
                    continue;
                }

                // The loaded flags are not updated here, so saving twice without reloading
                // compares against the same original values.
                var origVal = (int)(row.Cells[FLAGS_PERSISTENT_COL_IDX].Value);
                var newVal = BuildFlagsPersistentValue((bool)(cell.Value), origVal);

                //If value has been changed
                if (newVal != origVal)
                {
                    numRowsProcessed++;
                    var nodeId = (row.Cells[NODE_ID_COL_IDX].Value).ToString();
                    switch (newVal)
                    {
                        //determine which setting gets what nodeList
                        case 1://Setting to import to 1
                            ImportValueToUpdateToNodeIDListFlag1.Add(nodeId);
                            break;

                        case 5://Setting to import to 5
                            importValueToUpdateToNodeIDListFlag5.Add(nodeId);
                            break;

                        case 0:
                            importValueToUpdateToNodeIDListFlag0.Add(nodeId);
                            break;

                        case 4:
                            importValueToUpdateToNodeIDListFlag4.Add(nodeId);
                            break;
                    }

                    if (numRowsProcessed >= 75)
                    {
                        SaveImportValuesToDb(ImportValueToUpdateToNodeIDListFlag1, importValueToUpdateToNodeIDListFlag5,
                            importValueToUpdateToNodeIDListFlag0, importValueToUpdateToNodeIDListFlag4);
                        ImportValueToUpdateToNodeIDListFlag1.Clear();
                        importValueToUpdateToNodeIDListFlag5.Clear();
                        importValueToUpdateToNodeIDListFlag0.Clear();
                        importValueToUpdateToNodeIDListFlag4.Clear();
                        numRowsProcessed = 0;
                    }
                }
            }
            //update whatever was left 
            SaveImportValuesToDb(ImportValueToUpdateToNodeIDListFlag1, importValueToUpdateToNodeIDListFlag5, importValueToUpdateToNodeIDListFlag0, importValueToUpdateToNodeIDListFlag4);
        }

        /// <summary>
        /// Keeps only ids that parse as int and joins them with commas. For example, "12", "x" and
        /// "7" give "12,7".
        /// </summary>
        private static string ToNodeIdList(IEnumerable<string> nodeIds)
        {
            return string.Join(",", nodeIds.Select(id => { int value; return int.TryParse(id, out value) ? value.ToString() : null; }).Where(id => id != null));
        }

        /// <summary>
        /// Each UPDATE changes a node only if its stored flags still equal the value loaded into
        /// the grid. For example, a 5-to-1 change runs "SET FlagsPersistent=1 ... AND
        /// FlagsPersistent=5", and nodes whose stored value has since changed are left as they are.
        /// The parameters follow the order 1, 5, 0, 4 passed by `SaveImportColumn`.
        /// </summary>
        private void SaveImportValuesToDb(List<string> setChecked, List<string> setUnChecked, List<string> unsetChecked, List<string> unsetUnChecked)
        {
            if (setChecked.Count > 0)
            {
                string updateUserSetsImportOn = string.Format("UPDATE NODE_TABLE SET FlagsPersistent={0} WHERE NodeId IN ({1}) AND FlagsPersistent={2}", IMPORT_ALLOWED, ToNodeIdList(setChecked), IMPORT_ALLOWED | IMPORT_SKIP_BY_USER);
                DBAccess.Instance.ExecuteNonQuery(updateUserSetsImportOn);
            }

            if (setUnChecked.Count > 0)
            {
                string updateUserSetsImportOff = string.Format("UPDATE NODE_TABLE SET FlagsPersistent={0} WHERE NodeId IN ({1}) AND FlagsPersistent={2}", IMPORT_ALLOWED | IMPORT_SKIP_BY_USER, ToNodeIdList(setUnChecked), IMPORT_ALLOWED);
                DBAccess.Instance.ExecuteNonQuery(updateUserSetsImportOff);
            }

            if (unsetChecked.Count > 0)
            {
                string updateUserUnSetsImportOn = string.Format("UPDATE NODE_TABLE SET FlagsPersistent={0} WHERE NodeId IN ({1}) AND FlagsPersistent={2}", IMPORT_NOT_SET, ToNodeIdList(unsetChecked), SKIP_IMPORT_MASK);
                DBAccess.Instance.ExecuteNonQuery(updateUserUnSetsImportOn);
            }

            if (unsetUnChecked.Count > 0)
            {
                string updateUserUnSetsImportOff = string.Format("UPDATE NODE_TABLE SET FlagsPersistent={0} WHERE NodeId IN ({1}) AND FlagsPersistent={2}", SKIP_IMPORT_MASK, ToNodeIdList(unsetUnChecked), IMPORT_NOT_SET);
                DBAccess.Instance.ExecuteNonQuery(updateUserUnSetsImportOff);
            }
        }

        /// <summary>
        /// Has no effect without `RunUnderDX`, because `InitGrid` already hides the Import column
        /// there. It also does nothing before band 0 has columns.
        /// </summary>
        public void HideImportColumn(bool hide)
        {
            if (!EADEngine.RunUnderDX)
            {
                return;
            }

            if (resultsGrid.DisplayLayout.Bands[0].Columns.Count > 0)
            {
                resultsGrid.DisplayLayout.Bands[0].Columns[IMPORT_COL_IDX].Hidden = hide;
            }
        }

        // NoFocusRect helper function for the Win Grid
        private class NoFocusRect : IUIElementDrawFilter
        {
            public bool DrawElement(DrawPhase drawPhase, ref UIElementDrawParams drawParams)
            {
                return true; // do not let anything draw the focus rect
            }

            public DrawPhase GetPhasesToFilter(ref UIElementDrawParams drawParams)
            {
                return DrawPhase.BeforeDrawFocus;
            }
        }

        /// <summary>
        /// Polling is stopped before components are disposed, so no timer tick runs against a
        /// disposed control. Both steps run only when disposing with a component container.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                StopPolling();
                components.Dispose();
            }

            base.Dispose(disposing);
        }
    }
}
