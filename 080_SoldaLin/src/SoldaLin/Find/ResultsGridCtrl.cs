/*
 * Shows find results in an Infragistics grid under one of two alternative toolbars: one for
 * library results, one for project, favorites and saved-find results. Toolbar buttons, mouse
 * actions and context-menu items become calls on DxAPI.FindResultsWrapper. Results arrive through
 * the shared FindCtrl, and only events whose tab id equals TabID are handled. A GotResults event
 * stores the query object and find type, rebinds the grid and picks the toolbar; the layout
 * handler then shapes the columns from that query's attributes, and OnIdle events re-enable
 * buttons from the row and selection counts. Every row carries its device as a QueryResultsWrapper
 * in column 0, which all actions read through GetRowDevice.
 */
using System;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Collections.Generic;
using System.Linq;

using Infragistics.Win.UltraWinGrid;
using Infragistics.Win.UltraWinGrid.ExcelExport;
using Infragistics.Win;
using NreAPI;
using MitaVel;
using ElterixAPI;
using JalreTix;
using ColumnStyle = Infragistics.Win.UltraWinGrid.ColumnStyle;

namespace SoldaLin.Find
{
    public partial class ResultsGridCtrl : UserControl
    {
        /// <summary>
        /// Row of the last click that did not start editing. A later click on an editable cell of
        /// this same row puts that cell into edit mode.
        /// </summary>
        private UltraGridRow _activeRow;
        /// <summary>
        /// Cursor shown over the control while DxAPI replace mode is on. InitCursor builds it from
        /// a resource bitmap and falls back to the default cursor.
        /// </summary>
        private Cursor _replaceCursor;
        /// <summary>
        /// Cursor restored when replace mode is off; InitCursor sets it to the default cursor.
        /// </summary>
        private Cursor _previousCursor;
        /// <summary>
        /// Kind of search behind the current results, derived in GotResults from the query's search
        /// type string. It picks the toolbar, the button rules applied in OnIdle, and whether the
        /// replacement lookups appear in the context menu.
        /// </summary>
        private FindType _findType;
        /// <summary>
        /// Query behind the current results, null until the first results arrive. It is reused to
        /// rerun the search, to reopen it in the advanced find form, to shape columns from its
        /// attributes and to drive auto replace.
        /// </summary>
        private QueryObject _queryObj;
        /// <summary>
        /// Column under the pointer at the last right click. It is kept so the Mark as Auto Replace
        /// menu item knows which column to mark.
        /// </summary>
        private UltraGridColumn _activeColumn;

        #region - Link -
        /// <summary>
        /// Pattern that decides whether a cell's text is a web link; see
        /// MakeHyperLinkIfMatchesPattern for how a match is judged.
        /// </summary>
        private const string URL_REGEX_PATTERN = @"http(s)?://([\w+?\.\w+])+([a-zA-Z0-9\~\!\@\#\$\%\^\&amp;\*\(\)_\-\=\+\\\/\?\.\:\;\'\,]*)?";

        /// <summary>
        /// Built once per control and reused for every cell that InitializeRow visits; matching
        /// ignores case.
        /// </summary>
        private Regex m_URL_Regex = new Regex(URL_REGEX_PATTERN, RegexOptions.IgnoreCase);
        #endregion

        #region - ToolTip -
        /// <summary>
        /// Table currently bound to the grid. It starts empty so the grid has a source before any
        /// results arrive, and it is replaced only through the DataSource property.
        /// </summary>
        private DataTable _DTbl = new DataTable();
        /// <summary>
        /// Current custom tooltip. It is recreated on every timer tick and disposed when the
        /// pointer leaves a cell element.
        /// </summary>
        private ToolTip tooltip;
        /// <summary>
        /// One-shot delay for the tooltip: each qualifying element entry restarts it, and its tick
        /// shows the tooltip and then stops the timer.
        /// </summary>
        private Timer timer = new Timer();
        /// <summary>
        /// Text that the next timer tick shows, filled by CreateToolTipMessage from a cell's text
        /// or a column header's caption.
        /// </summary>
        private string msgToolTip = string.Empty;
        #endregion

        public ResultsGridCtrl()
        {
            InitializeComponent();

            // Initialize the toolbar ImageScalingSize because the Iconsize property of the toolbar doesn't accept size greater than 24 pixels
            Size size = toolStripLibResults.ImageScalingSize;
            // Each size is passed through DxAPI's scale functions along with this control's
            // Handle. Reading Handle creates the window handle if it does not exist yet, so this
            // runs after InitializeComponent.
            toolStripLibResults.ImageScalingSize = new Size(DxAPI.Application.AlignUnitsToScaleX(this.Handle, size.Width), DxAPI.Application.AlignUnitsToScaleY(this.Handle, size.Height));
            //We need to scale the buttons as well as the entire toolbar, in order to make the toolbar bigger
            foreach (var item in toolStripLibResults.Items)
            {
                // Only buttons are resized. The found-count label keeps its designer size.
                var button = item as ToolStripButton;
                if (button != null)
                {
                    var buttonSize = button.Size;
                    button.Size = new Size(DxAPI.Application.AlignUnitsToScaleX(this.Handle, buttonSize.Width),
                        DxAPI.Application.AlignUnitsToScaleY(this.Handle, buttonSize.Height));
                }
            }

            // The project and favorites toolbar is scaled now as well, even though it starts
            // hidden, so it has the same sizes when GotResults switches to it.
            size = toolStripProjAndFavResults.ImageScalingSize;
            toolStripProjAndFavResults.ImageScalingSize = new Size(DxAPI.Application.AlignUnitsToScaleX(this.Handle, size.Width), DxAPI.Application.AlignUnitsToScaleY(this.Handle, size.Height));
            //We need to scale the buttons as well as the entire toolbar, in order to make the toolbar bigger
            foreach (var item in toolStripProjAndFavResults.Items)
            {
                var button = item as ToolStripButton;
                if (button != null)
                {
                    var buttonSize = button.Size;
                    button.Size = new Size(DxAPI.Application.AlignUnitsToScaleX(this.Handle, buttonSize.Width),
                        DxAPI.Application.AlignUnitsToScaleY(this.Handle, buttonSize.Height));
                }
            }

            ultraGridResults.ControlAdded += new ControlEventHandler(ultraGrid_ControlAdded);
            ultraGridResults.ControlRemoved += new ControlEventHandler(ultraGrid_ControlRemoved);
            // Per-row setup: tooltip text for each cell and the URL style for link cells.
            ultraGridResults.InitializeRow += new InitializeRowEventHandler(ultraGridResults_InitializeRow);

            // Element enter and leave events drive the delayed custom tooltip in place of the
            // grid's own cell tips, which LoadToolTip hides.
            ultraGridResults.MouseEnterElement += new UIElementEventHandler(ultraGridResults_MouseEnterElement);
            ultraGridResults.MouseLeaveElement += new UIElementEventHandler(ultraGridResults_MouseLeaveElement);

            // An empty menu is attached up front; MouseUp hides it and replaces it with a freshly
            // built one on every right click.
            ultraGridResults.ContextMenuStrip = new ContextMenuStrip();
            ultraGridResults.DisplayLayout.Scrollbars = Scrollbars.Both;
            // The empty table is bound so the grid has a data source before any results.
            ultraGridResults.DataSource = _DTbl;

            // The events are subscribed only if the find control already exists when this control
            // is built. Otherwise this grid never receives results, rerun requests or idle
            // updates.
            FindCtrl findCtrl = FindCtrl.GetFindCtrl();
            if (findCtrl != null)
            {
                // StartRerun and GotResults carry a results tab id; each handler ignores events
                // whose id differs from TabID.
                findCtrl.StartRerun += new FindResultsRerunEventHandler(ctrl_StartRerun);
                findCtrl.GotResults += new FindResultsEventHandler(ctrl_GotResults);
                findCtrl.OnIdle += new IdleEventHandler(ctrl_OnIdle);
            }

            InitCursor();
        }

        private void ultraGrid_ControlAdded(object sender, ControlEventArgs e)
        {
            e.Control.MouseUp += new MouseEventHandler(ultraGridResults_MouseDown);
        }

        private void ultraGrid_ControlRemoved(object sender, ControlEventArgs e)
        {
            e.Control.MouseDown -= ultraGridResults_MouseDown;
        }

        #region - Private function -
        /// <summary>
        /// Two-step editing. The first click on a row records it as _activeRow and leaves edit
        /// mode. A later click on a cell of that same row enters edit mode when the cell can be
        /// edited and its resolved style is Edit. Example: click row 3 once to select it, then
        /// click a text cell in row 3 again to edit it. A Currency cell, which the layout handler
        /// sets for double columns, never enters edit mode this way.
        /// </summary>
        public void ultraGrid_Click(object sender, EventArgs e)
        {
            Type type = e.GetType();
            MouseEventArgs mouseEvent = (MouseEventArgs)e;

            if (mouseEvent == null)
                return;

            // Lookup the element the mouse is over and then get the cell context 
            UIElement elem = ((UIElement)ultraGridResults.DisplayLayout.UIElement).ElementFromPoint(new Point(mouseEvent.X, mouseEvent.Y));

            if (elem == null)
                return;

            // GetContext gives the cell the element belongs to, or null for headers, row selectors
            // and empty areas.
            UltraGridCell cell = (UltraGridCell)elem.GetContext(typeof(UltraGridCell));

            // Do nothing if the click doesn't fall on a cell
            if (cell == null)
            {
                // refresh will avoid a problem with a datarow after single click (I needed double click to select row)
                ultraGridResults.Refresh();
                return;
            }

            // if clicking a cell in an unselected row or clicking a non-editable cell
            // select row, exit edit mode and return
            if (cell.Row == _activeRow && cell.CanEnterEditMode
                && cell.StyleResolved == ColumnStyle.Edit)
            {
                cell.Activated = true;
                ultraGridResults.PerformAction(UltraGridAction.EnterEditMode);
                // Multi-cell operations are allowed only while a cell is being edited, and they go
                // back to the default when editing ends.
                ultraGridResults.DisplayLayout.Override.AllowMultiCellOperations = AllowMultiCellOperation.All;
            }
            else
            {
                cell.Activated = false;
                ultraGridResults.PerformAction(UltraGridAction.ExitEditMode);
                ultraGridResults.DisplayLayout.Override.AllowMultiCellOperations = AllowMultiCellOperation.Default;
                // Remembering this row lets the next click on one of its cells start editing.
                _activeRow = cell.Row;
            }
        }

        /// <summary>
        /// Second half of replace mode. It resolves the clicked row's device, hands it to DxAPI,
        /// switches replace mode off and restores the cursor. It does nothing unless replace mode
        /// is on and a row is given.
        /// </summary>
        private void ReplaceDevice(UltraGridRow row)
        {
            // Do nothing when we are out of replace mode
            if (!DxAPI.Application.ReplaceMode || row == null)
                return;

            Device device = GetRowDevice(row);
            if (device != null)
                DxAPI.FindResultsWrapper.ReplaceDevice(device);

            // Replace mode is cleared even when the row has no device, so a single click always
            // ends the mode.
            DxAPI.Application.ReplaceMode = false;
            SetReplaceModeCursor();

            if (device != null)
            {
                // The other results tab is rerun through FindCtrl, then this tab's own query.
                // Example: with TabID 1 the find control is asked to rerun tab 2; any TabID other
                // than 1 makes it rerun tab 1.
                int nRerunTabID = TabID == 1 ? 2 : 1;
                FindCtrl.GetFindCtrl().FireRerunQuery(nRerunTabID);
                RerunQuery();
            }
        }

        /// <summary>
        /// Only refreshes the grid when the double click falls outside every cell. Double clicks on
        /// rows go to the DoubleClickRow handler, which opens configuration.
        /// </summary>
        private void ultraGridResults_DoubleClick(object sender, EventArgs e)
        {
            Type type = e.GetType();
            MouseEventArgs mouseEvent = (MouseEventArgs)e;

            if (mouseEvent == null)
                return;

            // Lookup the element the mouse is over and then get the cell context 
            UIElement elem = ((UIElement)ultraGridResults.DisplayLayout.UIElement).ElementFromPoint(new Point(mouseEvent.X, mouseEvent.Y));
            if (elem == null)
                return;

            UltraGridCell cell = (UltraGridCell)elem.GetContext(typeof(UltraGridCell));

            // Do nothing if the click doesn't fall on a cell
            if (cell == null)
            {
                // refresh will avoid a problem with a datarow after single click (I needed double click to select row)
                ultraGridResults.Refresh();
                return;
            }
        }

        /// <summary>
        /// Builds the replace cursor from the cursor bitmap with white made transparent. Any
        /// failure leaves the default cursor, so replace mode still works, just without a distinct
        /// pointer.
        /// </summary>
        private void InitCursor()
        {
            try
            {
                var cursorBmp = Resource.cursor_replace;
                cursorBmp.MakeTransparent(Color.White);
                _replaceCursor = new Cursor(cursorBmp.GetHicon());
            }
            catch (Exception) //not critical, save for logging
            {
                _replaceCursor = Cursors.Default;
            }

            _previousCursor = Cursors.Default;
        }
        #endregion

        #region - Public functions & events -
        /// <summary>
        /// Write-only. _DTbl is updated before the grid is rebound, so the layout handler, which
        /// reads _DTbl, sees the new table. GotResults sets null first to unbind the old table.
        /// </summary>
        public DataTable DataSource
        {
            set
            {
                _DTbl = value;
                ultraGridResults.DataSource = _DTbl;
            }
        }

        /// <summary>
        /// Results tab this control serves; it is not assigned in this class. It is compared with
        /// the tab id of each FindCtrl event and passed on to FindReplacement and ShowFindResults.
        /// </summary>
        public int TabID
        {
            get;
            set;
        }

        /// <summary>
        /// Recomputes toolbar button states from the grid's total row count and selected row count.
        /// Library results use the library rules and project results the project rules. Every other
        /// type, favorites and saved finds alike, uses the favorites rules.
        /// </summary>
        private void ctrl_OnIdle(object sender, EventArgs e)
        {
            int nGridCount = 0;

            RowsCollection rows = ultraGridResults.Rows;
            if (rows != null && rows.Count > 0)
            {
                nGridCount = rows.Count;
            }

            int nSelectedRows = 0;

            SelectedRowsCollection selectedRows = ultraGridResults.Selected.Rows;
            if (selectedRows != null && selectedRows.Count > 0)
            {
                nSelectedRows = selectedRows.Count;
            }

            if (_findType == Find.FindType.FindInLibrary)
            {
                SetLibButtons(nSelectedRows, nGridCount);
            }
            else if (_findType == Find.FindType.FindInProject)
            {
                SetProjectButtons(nSelectedRows, nGridCount);
            }
            else
            {
                SetFavoritesButtons(nSelectedRows, nGridCount);
            }
        }

        /// <summary>
        /// Reruns the stored query only when the request targets this tab. ReplaceDevice raises
        /// such a request to refresh the other tab.
        /// </summary>
        private void ctrl_StartRerun(object sender, int nResultTabId)
        {
            if (TabID != nResultTabId)
                return;

            RerunQuery();
        }

        /// <summary>
        /// Takes new results for this tab. It stores the query and its find type, rebinds the grid,
        /// shows the matching toolbar with the found count, selects the first row, expands the
        /// toolbar row and asks the application to show the results view for this tab.
        /// </summary>
        private void ctrl_GotResults(object sender, FindResultsEventArgs e)
        {
            if (TabID != e.ResultsTab)
                return;

            // Set Type and Count
            _queryObj = e.QueryObj;
            // The type is derived before binding so the toolbar choice below and the next idle
            // update both use the new type.
            _findType = GetType(_queryObj.SearchType);

            int nGridCount = 0;
            // The count comes from the incoming table rather than from the grid; a null table or
            // null row collection counts as zero.
            if (e.DataSource != null && e.DataSource.Rows != null) 
                nGridCount = e.DataSource.Rows.Count;

            // Unbinding first makes the grid drop the old table before the new one is attached.
            DataSource = null;

            try
            {
                DataSource = e.DataSource;
            }
            catch (Exception)
            {
                // If binding fails, the method returns here, so the toolbars, label and selection
                // keep their previous state.
                return;
            }

            // Both toolbars sit in row 0 of the layout panel. Only one is visible and docked to
            // fill at any time.
            if (_findType == FindType.FindInLibrary)
            {
                toolStripProjAndFavResults.Dock = DockStyle.None;
                toolStripProjAndFavResults.Visible = false;

                toolStripLibResults.Dock = DockStyle.Fill;
                toolStripLibResults.Visible = true;
                toolStripLabelTotalFoundLib.Text = "Devices Found in Library: " + nGridCount.ToString();
            }
            else
            {
                toolStripLibResults.Dock = DockStyle.None;
                toolStripLibResults.Visible = false;

                toolStripProjAndFavResults.Dock = DockStyle.Fill;
                toolStripProjAndFavResults.Visible = true;
                // Saved-find results also get the favorites label here.
                string title = (_findType == FindType.FindInProject) ? "Devices Found in Project: " : "Devices Found in Favorites: ";
                toolStripLabelTotalFoundProjAndFav.Text = title + nGridCount.ToString();
            }

            // select the first row of the results
            if (nGridCount > 0)
                ultraGridResults.Rows[0].Selected = true;

            // Expands the toolbar row that Load collapsed to zero height, so a toolbar only
            // appears once results exist.
            tableLayoutPanel1.RowStyles[0].Height = 25;

            //new active view by search type
            DxAPI.Application.ActiveApplication.ShowFindResults((int)TabID);

            ElterixLogger.Instance.DefaultLogger.WriteDebug($"Got {_findType} search results, {nGridCount} devices found");
        }

        /// <summary>
        /// Maps the query's search type string to a FindType by exact comparison with the resource
        /// strings. Any other value becomes SavedFind.
        /// </summary>
        private Find.FindType GetType(string p)
        {
            if (p.Equals(Resource.IDS_SEARCH_TYPE_LIB))
            {
                return FindType.FindInLibrary;

            }
            else if (p.Equals(Resource.IDS_SEARCH_TYPE_PROJECT))
            {
                return FindType.FindInProject;

            }
            else if (p.Equals(Resource.IDS_SEARCH_TYPE_FAVORITES))
            {
                return FindType.FindInFavorites;
            }
            else
            {
                return FindType.SavedFind;
            }
        }

        #endregion

        #region - Drag & Drop -
        /// <summary>
        /// Starts dragging the selected devices while the left button is held. It does not start
        /// when the pointer is over a row, the scroll thumb, a header or a text element, so
        /// selecting, scrolling and sorting still work. The type checks are exact, so derived
        /// element types are not excluded. The grid's handle is passed to DxAPI as an int together
        /// with the pointer position.
        /// </summary>
        private void ultraGridResults_MouseMove(object sender, MouseEventArgs e)
        {
            // if left button is not pressed - skip
            if ((e.Button & MouseButtons.Left) != MouseButtons.Left)
                return;

            UIElement uiElemnt = ((UIElement)ultraGridResults.DisplayLayout.UIElement).ElementFromPoint(e.Location);
            if (uiElemnt != null && ((uiElemnt.GetType() == typeof(RowUIElement)) ||
                (uiElemnt.GetType() == typeof(Infragistics.Win.UltraWinScrollBar.ScrollThumbUIElement)) ||
                (uiElemnt.GetType() == typeof(HeaderUIElement)) ||
                (uiElemnt.GetType() == typeof(TextUIElement))))
                return;

            var devices = GetSelectedDevices();
            int nHandler = ultraGridResults.Handle.ToInt32();

            DxAPI.FindResultsWrapper.DoDragAndDrop(devices, e.X, e.Y, nHandler);
        }
        #endregion

        #region - Layout -
        /// <summary>
        /// Runs when the grid builds its layout for a bound table. It applies the shared
        /// appearance, hides the wrapper column, takes visibility, captions, editability and
        /// auto-replace icons from the query's attributes, styles each column by data type and then
        /// fits the column widths to the grid.
        /// </summary>
        private void ultraGridResults_InitializeLayout(object sender, InitializeLayoutEventArgs e)
        {
            ZenviNo.GridUniqueAppearance.SetGridCellAppearance(ultraGridResults);
            ZenviNo.GridUniqueAppearance.SetSelectedGridRowAppearance(ultraGridResults);
            ZenviNo.GridUniqueAppearance.SetFullGridRowAppearance(ultraGridResults);
            ZenviNo.GridUniqueAppearance.SetGridHeaderAppearance(ultraGridResults);
            // Set again after the shared appearance calls, so the etched header border stays in
            // effect whatever those calls set.
            ultraGridResults.DisplayLayout.Override.BorderStyleHeader = UIElementBorderStyle.Rounded1Etched;

            UltraGridLayout layout = e.Layout;
            if (layout == null)
                return;

            UltraGridBand band = layout.Bands[0];
            if (band == null)
                return;

            // The Wrapper column is the first one
            if (layout.Bands.Count > 0 && band.Columns.Count > 2)
                band.Columns[0].Hidden = true;

            // With no columns in the bound table there is nothing to match attributes against or
            // to restyle.
            if (_DTbl.Rows == null || _DTbl.Columns.Count <= 0)
                return;

            int visibleColumnsWidth = 0;
            int visibleColumnsCount = 0;

            // Each attribute is matched to a table column by comparing its Name with the column's
            // Caption. The first matching column takes the attribute's visibility, read-only state
            // and auto-replace header icon, then the search moves to the next attribute.
            Dictionary<string, AttributeProperty> attributes = _queryObj.GetAttributes();
            if (attributes != null)
            {
                foreach (KeyValuePair<string, AttributeProperty> entry in attributes)
                {
                    string attributeName = entry.Value.Name;
                    if (string.IsNullOrEmpty(attributeName))
                        continue;

                    for (int i = 0; i < _DTbl.Columns.Count; i++)
                    {
                        if (_DTbl.Columns[i] == null)
                            continue;

                        if (attributeName != _DTbl.Columns[i].Caption)
                            continue;

                        band.Columns[i].Hidden = !entry.Value.Show;
                        // ColumnName becomes the attribute Name and Caption its DisplayName, so
                        // the header shows the display name.
                        _DTbl.Columns[i].ColumnName = entry.Value.Name;
                        _DTbl.Columns[i].Caption = entry.Value.DisplayName;
                        _DTbl.Columns[i].ReadOnly = !entry.Value.Editable;

                        if (entry.Value.AutoReplace == true)
                            band.Columns[i].Header.Appearance.Image = Resource.autoreplace;

                        // Only shown columns add to the width total. These widths are read before
                        // the auto resize below, and they are what the grid width is compared
                        // against.
                        if (!band.Columns[i].Hidden && entry.Value.Show)
                        {
                            visibleColumnsWidth += band.Columns[i].Width;
                            visibleColumnsCount++;
                        }
                        break;
                    }
                }
            }

            // Double columns get the Currency style and every other column gets Edit.
            // ultraGrid_Click only enters edit mode for Edit cells.
            for (int i = 0; i < _DTbl.Columns.Count; i++)
            {
                if (_DTbl.Columns[i].DataType == typeof(double))
                    band.Columns[i].Style = ColumnStyle.Currency;
                else
                    band.Columns[i].Style = ColumnStyle.Edit;
            }

            // Sizes columns to fit the content of the rows currently visible.
            layout.PerformAutoResizeColumns(false, PerformAutoSizeType.VisibleRows);

            // When the grid is wider than the total measured before the resize, the grid stretches
            // all columns to fill it and the capping below is skipped.
            if (ultraGridResults.Width > visibleColumnsWidth)
            {
                ultraGridResults.DisplayLayout.AutoFitStyle = AutoFitStyle.ResizeAllColumns;
                return;
            }

            ultraGridResults.DisplayLayout.AutoFitStyle = AutoFitStyle.None;

            // Limit the width of the columns so that they share the grid width
            int maxColumnWidth = ultraGridResults.Width / visibleColumnsCount;
            int remainingWidth = ultraGridResults.Width;
            int lastVisibleColumn = 0;
            for (int i = 0; i < _DTbl.Columns.Count; i++)
            {
                if (band.Columns[i].Hidden)
                    continue;

                if (band.Columns[i].Width > maxColumnWidth)
                    band.Columns[i].Width = maxColumnWidth;

                remainingWidth -= band.Columns[i].Width;
                lastVisibleColumn = i;
            }

            // Continuing the example: the extra is 6, which is 1% of 600, plus the remaining 100,
            // giving 106. The last column takes the larger of the share and its width plus the
            // extra, so 200 against 206 makes it 206.
            int extraWidth = (int)(0.01 * ultraGridResults.Width) + remainingWidth;
            if (maxColumnWidth > band.Columns[lastVisibleColumn].Width + extraWidth)
                band.Columns[lastVisibleColumn].Width = maxColumnWidth;
            else
                band.Columns[lastVisibleColumn].Width += extraWidth;
        }
        #endregion

        #region buttons click

        /// <summary>
        /// Starts with the library toolbar docked but its row collapsed to zero height, so no
        /// toolbar shows until GotResults sets the row height to 25.
        /// </summary>
        private void ResultsGridCtrl_Load(object sender, EventArgs e)
        {
            // start with hidden toolbar until got results
            toolStripProjAndFavResults.Dock = DockStyle.None;
            toolStripProjAndFavResults.Visible = false;

            toolStripLibResults.Dock = DockStyle.Fill;
            toolStripLibResults.Visible = true;

            // collapse the tool bar
            tableLayoutPanel1.RowStyles[0].Height = 0;

            // The tooltip timer is set up here, once per load.
            LoadToolTip();
        }

        /// <summary>
        /// Leaves replace mode, then passes every selected device to DxAPI to be added. The count
        /// is logged only when a device list was obtained.
        /// </summary>
        private void ButtonAdd_Clicked(object sender, EventArgs e)
        {
            CancleReplaceMode();
            var devices = GetSelectedDevices();
            DxAPI.FindResultsWrapper.AddDevices(devices);
            if (devices != null)
                ElterixLogger.Instance.DefaultLogger.WriteDebug(devices.Count.ToString() + " Devices Added");
        }

        /// <summary>
        /// Configuration only goes ahead when exactly one device is selected; see ConfigureDevice.
        /// </summary>
        private void ButtonConfigure_Clicked(object sender, EventArgs e)
        {
            ElterixLogger.Instance.DefaultLogger.WriteDebug("Configure button clicked");
            CancleReplaceMode();
            ConfigureDevice();
        }

        //returns the number of objects selected on the active drawing panel, 0 if none is selected
        private int NumberOfSelectedDevicesInDrawing
        {
            get
            {
                // Counts the objects currently selected in the active drawing. A null collection
                // counts as zero.
                ElterixAPI.Collection collection = DxAPI.Application.ActiveApplication.Selection;
                if (collection != null && collection.GetCount() > 0)
                {
                    return collection.GetCount();
                }
                return 0;
            }
        }

        /// <summary>
        /// Replaces the device selected in the drawing with the single device selected in the grid.
        /// It returns silently unless exactly one grid device is selected, and shows a message when
        /// nothing is selected in the drawing.
        /// </summary>
        private void toolStripButtonReplaceSelectedDeviceLib_Clicked(object sender, EventArgs e)
        {
            CancleReplaceMode();
            var devices = GetSelectedDevices();
            if (devices == null || devices.Count != 1)
                return;

            if (NumberOfSelectedDevicesInDrawing == 0)
            {
                MessageBox.Show(Resource.IDS_NO_SELECTION_MESSAGE, "Replace Selected Device");
                return;
            }

            //Replace the selected device from the grid with the selected device in the drawing.
            DxAPI.FindResultsWrapper.ReplaceDevice(devices[0]);

        }

        /// <summary>
        /// Double clicking a row opens configuration, which happens only when exactly one device is
        /// selected.
        /// </summary>
        private void ultraGridResults_DoubleClickRow(object sender, DoubleClickRowEventArgs e)
        {
            ElterixLogger.Instance.DefaultLogger.WriteDebug("Double click on results grid");
            ConfigureDevice();
        }

        /// <summary>
        /// Needs at least one selected device; all of them are passed to DxAPI to move to a new
        /// drawing.
        /// </summary>
        private void toolStripButtonMoveProjAndFav_Click(object sender, EventArgs e)
        {
            CancleReplaceMode();
            var devices = GetSelectedDevices();
            if (devices == null || devices.Count <= 0)
                return;
            ElterixLogger.Instance.DefaultLogger.WriteDebug(string.Format("Move button clicked, {0} devices selected", devices.Count));
            DxAPI.FindResultsWrapper.MoveDevices(devices);
        }

        /// <summary>
        /// Go to works on exactly one device; with zero or several selected it does nothing.
        /// </summary>
        private void toolStripButtonGoToProjAndFav_Click(object sender, EventArgs e)
        {
            CancleReplaceMode();

            var devices = GetSelectedDevices();
            if (devices == null || devices.Count != 1)
                return;

            ElterixLogger.Instance.DefaultLogger.WriteDebug(string.Format("GoTo button clicked, Device '{0}' selected", devices[0].Name));
            DxAPI.FindResultsWrapper.GoTo(devices[0]);
        }

        /// <summary>
        /// Works as a toggle: if replace mode is already on, a click cancels it. Otherwise the
        /// selected devices go to DxAPI's Replace. The replacement finishes in the MouseDown
        /// handler, which calls ReplaceDevice for the row clicked while ReplaceMode is set.
        /// </summary>
        private void toolStripButtonReplaceProjAndFav_Click(object sender, EventArgs e)
        {
            if (DxAPI.Application.ReplaceMode)
            {
                CancleReplaceMode();
                return;
            }

            var devices = GetSelectedDevices();
            if (devices == null || devices.Count <= 0)
                return;

            // The cursor follows ReplaceMode as it stands at this call. MouseEnter reads the flag
            // again, so the replace cursor appears whenever the pointer enters the grid while the
            // mode is on.
            SetReplaceModeCursor();
            ElterixLogger.Instance.DefaultLogger.WriteDebug(string.Format("Replace button clicked, {0} devices selected", devices.Count));
            DxAPI.FindResultsWrapper.Replace(devices);
        }

        /// <summary>
        /// Needs at least one selected device; the devices are selected in the active drawing
        /// through DxAPI.
        /// </summary>
        private void toolStripButtonSelectProjAndFav_Click(object sender, EventArgs e)
        {
            CancleReplaceMode();
            var devices = GetSelectedDevices();
            if (devices == null || devices.Count <= 0)
                return;

            ElterixLogger.Instance.DefaultLogger.WriteDebug(string.Format("Select button clicked, {0} devices selected", devices.Count));
            DxAPI.FindResultsWrapper.SelectFromActiveDrawing(devices);
        }

        /// <summary>
        /// Needs at least one selected device; the devices are hidden through DxAPI.
        /// </summary>
        private void toolStripButtonHide_Click(object sender, EventArgs e)
        {
            CancleReplaceMode();
            var devices = GetSelectedDevices();
            if (devices == null || devices.Count <= 0)
                return;

            ElterixLogger.Instance.DefaultLogger.WriteDebug(string.Format("Hide button clicked, {0} devices selected", devices.Count));
            DxAPI.FindResultsWrapper.Hide(devices);
        }

        /// <summary>
        /// Needs at least one selected device; hidden devices are shown again through DxAPI.
        /// </summary>
        private void toolStripButtonUnhide_Click(object sender, EventArgs e)
        {
            CancleReplaceMode();
            var devices = GetSelectedDevices();
            if (devices == null || devices.Count <= 0)
                return;

            ElterixLogger.Instance.DefaultLogger.WriteDebug(string.Format("UnHide button clicked, {0} devices selected", devices.Count));
            DxAPI.FindResultsWrapper.UnHide(devices);
        }

        /// <summary>
        /// Asks for confirmation, then deletes through DxAPI. The deleted rows are hidden in the
        /// grid but stay in the bound table, and the found-count label is not changed until new
        /// results arrive.
        /// </summary>
        private void toolStripButtonDelete_Click(object sender, EventArgs e)
        {
            CancleReplaceMode();
            var devices = GetSelectedDevices();
            if (devices == null || devices.Count <= 0)
                return;

            // Plural suffix for the message: one device gives an empty suffix, three devices give
            // "s".
            string addition = (devices.Count == 1) ? string.Empty : "s";
            if (MessageBox.Show(string.Format(Resource.IDS_DELETE_MESSAGE, devices.Count, addition), "Delete Row", MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.Yes)
            {
                ElterixLogger.Instance.DefaultLogger.WriteDebug(string.Format("Delete button clicked, {0} devices selected", devices.Count));
                DxAPI.FindResultsWrapper.Delete(devices);

                // Remove the rows from a grid
                SelectedRowsCollection rowsCollection = ultraGridResults.Selected.Rows;
                if (rowsCollection != null && rowsCollection.Count > 0)
                {
                    foreach (Infragistics.Win.UltraWinGrid.UltraGridRow row in rowsCollection)
                    {
                        // Each row is deselected before it is hidden, so hidden rows drop out of
                        // later selection-based actions and out of the idle selection count.
                        row.Selected = false;
                        row.Hidden = true;
                    }
                }
            }
        }

        private void toolStripButtonAddToFavorites_Click(object sender, EventArgs e)
        {
            CancleReplaceMode();
            var devices = GetSelectedDevices();
            if (devices == null || devices.Count <= 0)
                return;

            ElterixLogger.Instance.DefaultLogger.WriteDebug(string.Format("AddToFavorites button clicked, {0} devices selected", devices.Count));
            DxAPI.FindResultsWrapper.AddToFavorites(devices);
        }

        /// <summary>
        /// The library toolbar and the project toolbar both export through the same method.
        /// </summary>
        private void toolStripButtonExportToExcel_Click(object sender, System.EventArgs e)
        {
            ExportResultsToExcel();
        }

        private void toolStripButtonExportToExcelProjAndFav_Click(object sender, System.EventArgs e)
        {
            ExportResultsToExcel();
        }
        #endregion
        #region - Buttons Enable/Disable -
        /// <summary>
        /// Library toolbar rules. Last Query needs advanced options on the stored query, and Export
        /// needs at least one row. Add works for any selection, while Configure and Replace need
        /// exactly one selected row. Without an active view, Add and Replace stay off.
        /// </summary>
        private void SetLibButtons(int numberOfSelectedRows, int numberOfGridRows)
        {
            
            toolStripButtonLastQueryLib.Enabled = true;

            // A missing query or a query without advanced options means there is nothing to reopen
            // in the advanced find form.
            if (_queryObj == null || _queryObj.AdvancedOptions == null || _queryObj.AdvancedOptions.Count == 0)
            {
                toolStripButtonLastQueryLib.Enabled = false;
            }

            if (numberOfGridRows == 0)
            {
                toolStripButtonExportToExcelLib.Enabled = false;
            }
            else
            {
                toolStripButtonExportToExcelLib.Enabled = true;
            }
            // No selection disables all three device buttons; several selected rows leave only
            // Add, since Configure and Replace act on a single device.
            if (numberOfSelectedRows <= 0)
            {
                toolStripButtonAddLib.Enabled = false;
                toolStripButtonConfigureLib.Enabled = false;
                toolStripButtonReplaceSelectedDeviceLib.Enabled = false; // Active transaction is required for Replace
            }
            else if (numberOfSelectedRows == 1)
            {
                toolStripButtonAddLib.Enabled = true;
                toolStripButtonConfigureLib.Enabled = true;
                toolStripButtonReplaceSelectedDeviceLib.Enabled = true;//replace device
            }
            else
            {
                toolStripButtonAddLib.Enabled = true;
                toolStripButtonConfigureLib.Enabled = false;
                toolStripButtonReplaceSelectedDeviceLib.Enabled = false;
            }

            // This check comes last, so it overrides the selection rules above.
            if (!DxAPI.Application.ActiveViewExists)
            {
                toolStripButtonAddLib.Enabled = false; // Active transaction is required for Add
                toolStripButtonReplaceSelectedDeviceLib.Enabled = false;
            }
        }

        /// <summary>
        /// Project toolbar rules. The project buttons are shown and Add is hidden. Buttons are then
        /// enabled from the row count, the query's auto-replace attribute, the selection size and
        /// whether a project is active; the active-project check comes last and overrides the rest.
        /// </summary>
        private void SetProjectButtons(int numberOfSelectedRows, int numberOfGridRows)
        {
            
            toolStripButtonAddProjAndFav.Visible = false;
            toolStripButtonMoveProjAndFav.Visible = true;
            toolStripButtonReplaceProjAndFav.Visible = true;
            toolStripButtonSelectProjAndFav.Visible = true;
            toolStripButtonHideProjAndFav.Visible = true;
            toolStripButtonUnhideProjAndFav.Visible = true;
            toolStripButtonDeleteProjAndFav.Visible = true;
            toolStripButtonAddToFavoritesProjAndFav.Visible = true;
            // Export, Auto Replace and Last Query start enabled; the checks below can only turn
            // them off.
            toolStripButtonExportToExcelProjAndFav.Enabled = true;
            toolStripButtonAutoReplaceProjAndFav.Visible = true;
            toolStripButtonAutoReplaceProjAndFav.Enabled = true;
            toolStripButtonLastQueryProjFav.Enabled = true;

            if (numberOfGridRows == 0)
            {
                toolStripButtonExportToExcelProjAndFav.Enabled = false;
                toolStripButtonAutoReplaceProjAndFav.Enabled = false;
            }

            // Auto Replace needs the query to name an auto-replace attribute, since the auto
            // replace tables are built around that column.
            if (_queryObj == null || string.IsNullOrEmpty(_queryObj.AutoReplaceAttributeName))
            {
                toolStripButtonAutoReplaceProjAndFav.Enabled = false;
            }

            if (_queryObj == null || _queryObj.AdvancedOptions == null || _queryObj.AdvancedOptions.Count == 0)
            {
                toolStripButtonLastQueryProjFav.Enabled = false;
            }
            // No selection disables every device action, Auto Replace included.
            if (numberOfSelectedRows <= 0)
            {
                toolStripButtonConfigureProjAndFav.Enabled = false;
                toolStripButtonMoveProjAndFav.Enabled = false;
                toolStripButtonGoToProjAndFav.Enabled = false;
                toolStripButtonReplaceProjAndFav.Enabled = false;  // Active transaction is required for Replace
                toolStripButtonSelectProjAndFav.Enabled = false;
                toolStripButtonHideProjAndFav.Enabled = false;
                toolStripButtonUnhideProjAndFav.Enabled = false;
                toolStripButtonDeleteProjAndFav.Enabled = false;
                toolStripButtonAddToFavoritesProjAndFav.Enabled = false;
                toolStripButtonAutoReplaceProjAndFav.Enabled = false;
            }
            else if (numberOfSelectedRows == 1)
            {
                toolStripButtonConfigureProjAndFav.Enabled = true;
                toolStripButtonMoveProjAndFav.Enabled = true;
                toolStripButtonGoToProjAndFav.Enabled = true;
                toolStripButtonReplaceProjAndFav.Enabled = true;  // Active transaction is required for Replace
                toolStripButtonSelectProjAndFav.Enabled = true;
                toolStripButtonHideProjAndFav.Enabled = true;
                toolStripButtonUnhideProjAndFav.Enabled = true;
                toolStripButtonDeleteProjAndFav.Enabled = true;
                toolStripButtonAddToFavoritesProjAndFav.Enabled = true;
            }
            else
            {
                // With several rows selected, the single-device actions Configure and Go to are
                // off. Auto Replace keeps whatever state the earlier checks left.
                toolStripButtonConfigureProjAndFav.Enabled = false;
                toolStripButtonMoveProjAndFav.Enabled = true;
                toolStripButtonGoToProjAndFav.Enabled = false;
                toolStripButtonReplaceProjAndFav.Enabled = true;  // Active transaction is required for Replace
                toolStripButtonSelectProjAndFav.Enabled = true;
                toolStripButtonHideProjAndFav.Enabled = true;
                toolStripButtonUnhideProjAndFav.Enabled = true;
                toolStripButtonDeleteProjAndFav.Enabled = true;
                toolStripButtonAddToFavoritesProjAndFav.Enabled = true;
            }

            // Without an active project every drawing action is disabled. Configure and Export
            // keep the state set above.
            if (!IsActiveProject())
            {
                toolStripButtonMoveProjAndFav.Enabled = false;  // Active transaction is required for Move
                toolStripButtonGoToProjAndFav.Enabled = false;  // Active transaction is required for GoTo
                toolStripButtonReplaceProjAndFav.Enabled = false;  // Active transaction is required for Replace
                toolStripButtonSelectProjAndFav.Enabled = false;  // Active transaction is required for Select
                toolStripButtonHideProjAndFav.Enabled = false;  // Active transaction is required for Hide
                toolStripButtonUnhideProjAndFav.Enabled = false;  // Active transaction is required for Un-Hide
                toolStripButtonDeleteProjAndFav.Enabled = false;  // Active transaction is required for Delete
                toolStripButtonAddToFavoritesProjAndFav.Enabled = false;  // Active transaction is required for AddToFavorites
                toolStripButtonAutoReplaceProjAndFav.Enabled = false;  // Active transaction is required for RunAutoReplace
            }
        }

        /// <summary>
        /// True only when both the active application and its active project exist.
        /// </summary>
        private bool IsActiveProject()
        {
            if (DxAPI.Application.ActiveApplication == null || DxAPI.Application.ActiveApplication.ActiveProject == null)
                return false;

            return true;
        }

        /// <summary>
        /// Favorites and saved-find toolbar rules. It hides Move, Replace, Select, Hide, Un-hide,
        /// Delete and Add To Favorites, and shows Add, which SetProjectButtons hides. Go to and
        /// Configure need exactly one selected row. Add works for any selection but needs an active
        /// project.
        /// </summary>
        private void SetFavoritesButtons(int numberOfSelectedRows, int numberOfGridRows)
        {
            
            toolStripButtonAddProjAndFav.Visible = true;
            toolStripButtonExportToExcelProjAndFav.Enabled = true;
            toolStripButtonMoveProjAndFav.Visible = false;
            toolStripButtonReplaceProjAndFav.Visible = false;
            toolStripButtonSelectProjAndFav.Visible = false;
            toolStripButtonHideProjAndFav.Visible = false;
            toolStripButtonUnhideProjAndFav.Visible = false;
            toolStripButtonDeleteProjAndFav.Visible = false;
            toolStripButtonAddToFavoritesProjAndFav.Visible = false;
            toolStripButtonAutoReplaceProjAndFav.Enabled = true;

            // With no rows, Export and Auto Replace are off; Auto Replace also needs an
            // auto-replace attribute on the query.
            if (numberOfGridRows == 0)
            {
                toolStripButtonExportToExcelProjAndFav.Enabled = false;
                toolStripButtonAutoReplaceProjAndFav.Enabled = false;
            }

            if (_queryObj == null || string.IsNullOrEmpty(_queryObj.AutoReplaceAttributeName))
            {
                toolStripButtonAutoReplaceProjAndFav.Enabled = false;
            }

            if (numberOfSelectedRows <= 0)
            {
                toolStripButtonAddProjAndFav.Enabled = false;
                toolStripButtonConfigureProjAndFav.Enabled = false;
                toolStripButtonGoToProjAndFav.Enabled = false;  // Active transaction is required for GoTo
            }
            else if (numberOfSelectedRows == 1)
            {
                toolStripButtonAddProjAndFav.Enabled = true;
                toolStripButtonConfigureProjAndFav.Enabled = true;
                toolStripButtonGoToProjAndFav.Enabled = true;  // Active transaction is required for GoTo
            }
            else
            {
                toolStripButtonAddProjAndFav.Enabled = true;
                toolStripButtonConfigureProjAndFav.Enabled = false;
                toolStripButtonGoToProjAndFav.Enabled = false;  // Active transaction is required for GoTo
            }

            // No active project turns off Add, Go to and Auto Replace, along with the project-only
            // buttons hidden above.
            if (!IsActiveProject())
            {
                toolStripButtonAddProjAndFav.Enabled = false;  // Active transaction is required for Add
                toolStripButtonMoveProjAndFav.Enabled = false;  // Active transaction is required for Move
                toolStripButtonGoToProjAndFav.Enabled = false;  // Active transaction is required for GoTo
                toolStripButtonReplaceProjAndFav.Enabled = false;  // Active transaction is required for Replace
                toolStripButtonSelectProjAndFav.Enabled = false;  // Active transaction is required for Select
                toolStripButtonHideProjAndFav.Enabled = false;  // Active transaction is required for Hide
                toolStripButtonUnhideProjAndFav.Enabled = false;  // Active transaction is required for Un-Hide
                toolStripButtonDeleteProjAndFav.Enabled = false;  // Active transaction is required for Delete
                toolStripButtonAddToFavoritesProjAndFav.Enabled = false;  // Active transaction is required for AddToFavorites
                toolStripButtonAutoReplaceProjAndFav.Enabled = false;  // Active transaction is required for RunAutoReplace
            }
        }
        #endregion

        #region - Common functions -
        /// <summary>
        /// Returns null when no row is selected. Otherwise it returns the devices behind the
        /// selected rows, skipping rows whose device cannot be resolved, so the list can be empty
        /// or shorter than the selection. Callers therefore check for both null and count.
        /// </summary>
        private List<Device> GetSelectedDevices()
        {
            SelectedRowsCollection rows = ultraGridResults.Selected.Rows;
            if (rows == null || rows.Count <= 0)
                return null;

            List<Device> devices = new List<Device>();
            foreach (UltraGridRow row in rows)
            {
                Device device = GetRowDevice(row);
                if (device != null)
                    devices.Add(device);
            }
            return devices;
        }

        // return null if the device was deleted from library
        private Device GetRowDevice(UltraGridRow row)
        {
            // Column 0 holds the row's QueryResultsWrapper. Any other or missing value gives null,
            // which callers treat as a device that no longer exists.
            if (row == null || row.Cells == null || row.Cells.Count == 0)
                return null;
            // The Wrapper column is the first one
            UltraGridCell cell = row.Cells[0];
            if (cell == null || cell.Value == null)
                return null;
            if (cell.Value is DxAPI.QueryResultsWrapper)
                return (cell.Value as DxAPI.QueryResultsWrapper).GetDevice();
            return null;
        }

        /// <summary>
        /// Opens configuration through DxAPI only when exactly one device is selected; otherwise it
        /// does nothing.
        /// </summary>
        private void ConfigureDevice()
        {
            var devices = GetSelectedDevices();
            if (devices == null || devices.Count != 1)
                return;
            DxAPI.FindResultsWrapper.Configure(devices[0]);
        }

        /// <summary>
        /// The chosen cursor is set on this whole control, so it shows over the grid and the
        /// toolbars alike.
        /// </summary>
        private void SetReplaceModeCursor()
        {
            if (DxAPI.Application.ReplaceMode)
                this.Cursor = _replaceCursor;
            else
                this.Cursor = _previousCursor;
        }

        /// <summary>
        /// Called at the start of most button handlers, so any action other than Replace ends a
        /// pending replace and restores the cursor.
        /// </summary>
        private void CancleReplaceMode()
        {
            if (DxAPI.Application.ReplaceMode)
            {
                DxAPI.Application.ReplaceMode = false;
                SetReplaceModeCursor();
            }
        }
        #endregion

        #region - Export to Excel -
        /// <summary>
        /// Asks for a target path, exports the grid and reports success or failure in a message
        /// box. Cancelling the dialog returns without any message.
        /// </summary>
        private void ExportResultsToExcel()
        {
            try
            {
                string filePath = SaveFilePath();
                if (string.IsNullOrEmpty(filePath))
                    return;

                ElterixLogger.Instance.DefaultLogger.WriteInfo("Exporting search results to " + filePath);

                if (CreateExcel(filePath))
                {
                    MessageBox.Show(string.Format(Resource.IDS_FIND_RESULTS_EXPORT_SUCCESS_MSG, filePath), "Find", MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
                else
                {
                    MessageBox.Show(Resource.IDS_FIND_RESULTS_EXPORT_FAILED_MSG, "Find", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
            catch (Exception exp)
            {
                ElterixLogger.Instance.DefaultLogger.WriteError(exp);
                MessageBox.Show(Resource.IDS_FIND_RESULTS_EXPORT_FAILED_MSG, "Find", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Returns null when the dialog is cancelled or throws; a thrown error is logged first.
        /// </summary>
        private string SaveFilePath()
        {
            string filePath = null;
            try
            {
                SaveFileDialog SaveFile = new SaveFileDialog();
                SaveFile.Filter = Resource.IDS_FIND_RESULTS_EXPORT_EXCEL_FILTER;
                SaveFile.FileName = Resource.IDS_FIND_RESULTS_EXPORT_FILE_NAME;
                if (SaveFile.ShowDialog() == DialogResult.OK)
                    filePath = SaveFile.FileName;
            }
            catch (Exception exp)
            {
                ElterixLogger.Instance.DefaultLogger.WriteError(exp);
            }
            return filePath;
        }

        /// <summary>
        /// Exports the grid to the given file. Data that exceeds the file's limits is truncated
        /// instead of stopping the export. Any exception is logged and reported as false, which
        /// makes the caller show the failure message.
        /// </summary>
        private bool CreateExcel(string filePath)
        {
            try
            {
                if (string.IsNullOrEmpty(filePath))
                    return false;

                UltraGridExcelExporter exp = new UltraGridExcelExporter();
                exp.FileLimitBehaviour = Infragistics.Win.UltraWinGrid.ExcelExport.FileLimitBehaviour.TruncateData;
                exp.Export(this.ultraGridResults, filePath);
                return true;
            }
            catch (Exception exp)
            {
                ElterixLogger.Instance.DefaultLogger.WriteError(exp);
                return false;
            }
        }
        #endregion

        #region - CMS -
        /// <summary>
        /// Only acts in replace mode. The row under the pointer, or the single selected row when
        /// the pointer is over no row, is passed to ReplaceDevice, and this takes priority over
        /// ordinary row selection.
        /// </summary>
        private void ultraGridResults_MouseDown(object sender, MouseEventArgs e)
        {
            Type type = e.GetType();
            MouseEventArgs mouseEvent = e;

            if (mouseEvent == null)
                return;

            //lookup the element the mouse is over and then get the cell context
            UIElement elem = ((UIElement)this.ultraGridResults.DisplayLayout.UIElement).ElementFromPoint(new Point(mouseEvent.X, mouseEvent.Y));
            if (elem == null)
                return;

            UltraGridCell cell = (UltraGridCell)elem.GetContext(typeof(UltraGridCell));

            // Replace device in replace mode has higher priority than row selection
            if (DxAPI.Application.ReplaceMode)
            {
                // The row comes from the clicked cell, or otherwise from the element's row
                // context, for example a row selector.
                UltraGridRow row = cell != null ? cell.Row : elem.GetContext(typeof(UltraGridRow)) as UltraGridRow;
                if (row == null)
                {
                    // If cell and row are not found - check that only row is selected
                    var selectedRows = ultraGridResults.Selected.Rows;
                    // The fallback applies only when exactly one row is selected, so the
                    // replacement target is never ambiguous.
                    if (selectedRows != null && selectedRows.Count == 1)
                        row = selectedRows[0];
                }
                if (row != null)
                    ReplaceDevice(row);
            }
        }

        /// <summary>
        /// On a right click, builds a new context menu from what is under the pointer. It may offer
        /// Mark as Auto Replace on a header, Copy on the active cell and replacement lookups for a
        /// single selected device, and shows the menu only if at least one item was added.
        /// </summary>
        private void ultraGridResults_MouseUp(object sender, MouseEventArgs e)
        {
            // The position comes from the grid's UI element rather than from the event arguments;
            // it is used both for hit testing and for placing the menu.
            Point point = ultraGridResults.DisplayLayout.UIElement.CurrentMousePosition;
            if (e.Button == MouseButtons.Right)
            {
                ultraGridResults.ContextMenuStrip.Hide();
                UIElement elem = ((UIElement)this.ultraGridResults.DisplayLayout.UIElement).ElementFromPoint(point);
                if (elem == null)
                    return;
                // A new menu every time, so items from an earlier right click never carry over.
                ultraGridResults.ContextMenuStrip = new ContextMenuStrip();

                _activeColumn = (UltraGridColumn)elem.GetContext(typeof(UltraGridColumn));
                UltraGridCell cell = (UltraGridCell)elem.GetContext(typeof(UltraGridCell));

                bool isContextMenuState = false;

                int count = ultraGridResults.Rows.Count;
                // The Auto Replace item appears only for a click on a column header, that is a
                // column context without a cell. It also needs the Auto Replace button to be
                // visible and the grid to have rows.
                if (toolStripButtonAutoReplaceProjAndFav.Visible && _activeColumn != null && cell == null  && _activeColumn.Header != null && count > 0 && _DTbl.Columns[_activeColumn.Index] != null)
                {
                    var colName = _DTbl.Columns[_activeColumn.Index].ColumnName;
                    // Part number and name already have fixed places in the auto replace tables
                    // built below, so they cannot be chosen as the auto replace column.
                    if (Resource.IDS_PART_NUMBER != colName && Resource.IDS_COLL_NAME != colName)
                    { 
                        ultraGridResults.ContextMenuStrip.Items.Add("Mark as &Auto Replace", Resource.autoreplace, new EventHandler(this.edit_AutoReplace));
                        isContextMenuState = true;
                    }
                }
                if (cell != null)
                {
                    // Copy is offered only when the right click lands on the active cell.
                    if (cell != null && ultraGridResults.ActiveCell == cell)
                    {
                        ultraGridResults.ContextMenuStrip.Items.Add("&Copy", Resource.Copy, new EventHandler(this.edit_Copy));
                        isContextMenuState = true;
                    }
                    var devices = GetSelectedDevices();
                    // Replacement lookups need exactly one selected device and are not offered for
                    // library results.
                    if (devices != null && devices.Count == 1 && _findType != Find.FindType.FindInLibrary)
                    {
                        ultraGridResults.ContextMenuStrip.Items.Add("Find Replacement in Library", null, new EventHandler(this.find_Replacement_Library));
                        ultraGridResults.ContextMenuStrip.Items.Add("Find Replacement in Open Projects", null, new EventHandler(this.find_Replacement_Open_Projects));
                        ultraGridResults.ContextMenuStrip.Items.Add("Find Replacement in Favorites", null, new EventHandler(this.find_Replacement_Favorites));
                        isContextMenuState = true;
                    }
                }
                // An empty menu is never shown.
                if (isContextMenuState)
                {
                    ultraGridResults.ContextMenuStrip.Show(ultraGridResults, point);
                }
            }
        }

        /// <summary>
        /// Entering the grid applies the cursor for the current replace mode state, which may have
        /// changed while the pointer was elsewhere.
        /// </summary>
        private void ultraGridResults_MouseEnter(object sender, EventArgs e)
        {
            SetReplaceModeCursor();
        }

        /// <summary>
        /// Each cell's tooltip text is its value as text. A cell whose whole value is a URL also
        /// gets the URL style.
        /// </summary>
        private void ultraGridResults_InitializeRow(object sender, InitializeRowEventArgs e)
        {
            for (int i = 0; i < e.Row.Cells.Count; i++)
            {
                e.Row.Cells[i].ToolTipText = e.Row.Cells[i].Value.ToString();
                UltraGridCell cellItem = e.Row.Cells[i];
                MakeHyperLinkIfMatchesPattern(ref cellItem);
            }
        }

        /// <summary>
        /// Reopens the advanced find form loaded with the stored query and its find type, and shows
        /// it only if it is not already visible. It does nothing when the query has no advanced
        /// options.
        /// </summary>
        private void toolStripButtonLastQuery_Click(object sender, EventArgs e)
        {
            if (_queryObj == null || _queryObj.AdvancedOptions == null || _queryObj.AdvancedOptions.Count == 0)
                return;

            AdvancedFindForm form = AdvancedFindForm.InitAdvancedFind(_findType, true);
            form.LoadPredefinedQueryFromObject(_findType, _queryObj);

            if (!form.Visible)
            {
                form.Show(null);
            }
        }

        /// <summary>
        /// Runs the stored query again through the shared find control.
        /// </summary>
        private void toolStripButtonRerunQueryProjAndFav_Click(object sender, EventArgs e)
        {
            RerunQuery();
        }

        private void find_Replacement_Library(object sender, EventArgs e)
        {
            FindReplacement(FindType.FindInLibrary);
        }

        private void find_Replacement_Open_Projects(object sender, EventArgs e)
        {
            FindReplacement(FindType.FindInProject);
        }

        private void find_Replacement_Favorites(object sender, EventArgs e)
        {
            FindReplacement(FindType.FindInFavorites);
        }

        /// <summary>
        /// Asks the find control to search the given scope for a replacement of the single selected
        /// device, passing this TabID. It returns false when not exactly one device is selected or
        /// no find control exists.
        /// </summary>
        private bool FindReplacement(FindType type)
        {
            var devices = GetSelectedDevices();
            if (devices == null || devices.Count != 1)
                return false;

            FindCtrl ctrl = FindCtrl.GetFindCtrl();
            if (ctrl == null)
                return false;

            return ctrl.FindReplacement(devices[0], type, TabID);
        }

        private void edit_Copy(object sender, EventArgs e)
        {
            this.Copy();
        }

        /// <summary>
        /// Sends Ctrl+C as keystrokes to whatever has focus and waits for them to be processed, so
        /// the copied text is whatever the active cell or its editor copies.
        /// </summary>
        public void Copy()
        {
            System.Windows.Forms.SendKeys.SendWait("^(c)");
        }

        /// <summary>
        /// Does nothing when no find control exists. Otherwise the stored query is run again as it
        /// was last received.
        /// </summary>
        private void RerunQuery()
        {
            FindCtrl ctrl = FindCtrl.GetFindCtrl();
            if (ctrl != null)
                ctrl.RunFind(_queryObj);
        }
        #endregion

        #region - Link -
        /// <summary>
        /// A cell becomes a URL cell only when the first regex match is the entire text. Text with
        /// other words in front of a link keeps its style, because the match then covers only part
        /// of it. Returns whether the style was changed.
        /// </summary>
        protected bool MakeHyperLinkIfMatchesPattern(ref UltraGridCell cell)
        {
            if (cell == null || cell.Value == null || String.IsNullOrEmpty(cell.Value.ToString()))
            {
                return false;
            }

            string strUrl = ParseInputForUrl(cell.Value.ToString());
            if (String.IsNullOrEmpty(strUrl))
                return false;

            if (!cell.Value.ToString().Equals(strUrl))
                return false;

            cell.Style = ColumnStyle.URL;
            return true;
        }

        /// <summary>
        /// Returns the text of the first match, or an empty string when the input is empty or
        /// nothing matches.
        /// </summary>
        private string ParseInputForUrl(string input)
        {
            if (String.IsNullOrEmpty(input))
                return String.Empty;

            Match match = m_URL_Regex.Match(input);
            if (!match.Success)
                return String.Empty;
            else
                return match.Value;
        }
        #endregion

        #region - ToolTip -
        /// <summary>
        /// Hides the grid's own cell tips so only the custom tooltip shows, and sets a 100 ms delay
        /// before it appears.
        /// </summary>
        private void LoadToolTip()
        {
            ultraGridResults.DisplayLayout.Override.TipStyleCell = TipStyle.Hide;
            timer.Interval = 100;
            timer.Tick += new EventHandler(OnTimerTick);
        }

        /// <summary>
        /// Turns off the previous tooltip, creates a new one with the prepared text and stops the
        /// timer, so each element entry shows the tip at most once.
        /// </summary>
        private void OnTimerTick(object sender, EventArgs e)
        {
            if (tooltip != null)
                tooltip.Active = false;
            tooltip = new ToolTip();
            tooltip.SetToolTip(ultraGridResults, msgToolTip);
            timer.Stop();
        }

        /// <summary>
        /// Elements that are themselves cells are skipped. Elements inside cells, and headers,
        /// still resolve a cell or column through CreateToolTipMessage and restart the 100 ms
        /// delay, so the tip only appears once the pointer rests.
        /// </summary>
        private void ultraGridResults_MouseEnterElement(object sender, UIElementEventArgs e)
        {
            if (e.Element is CellUIElement && !(e.Element is HeaderUIElement))
                return;

            if (CreateToolTipMessage(e))
            {
                timer.Stop();
                timer.Start();
            }
        }

        /// <summary>
        /// Only leaving a cell element stops the pending tip and disposes the current tooltip.
        /// </summary>
        private void ultraGridResults_MouseLeaveElement(object sender, UIElementEventArgs e)
        {
            if (!(e.Element is CellUIElement))
                return;

            timer.Stop();
            if (tooltip != null)
            {
                tooltip.SetToolTip(this, string.Empty);
                tooltip.Dispose();
                tooltip = null;
            }
        }

        /// <summary>
        /// Prefers the cell's displayed text and falls back to the column header caption. It
        /// returns false when neither context exists, so no tip is scheduled.
        /// </summary>
        private bool CreateToolTipMessage(UIElementEventArgs e)
        {
            if (e == null)
                return false;

            UltraGridCell cell = e.Element.GetContext(typeof(UltraGridCell)) as UltraGridCell;
            if (cell != null)
            {
                msgToolTip = cell.Text;
                return true;
            }
            else
            {
                UltraGridColumn col = e.Element.GetContext(typeof(UltraGridColumn)) as UltraGridColumn;
                if (col != null)
                {
                    msgToolTip = col.Header.Caption;
                    return true;
                }
            }
            return false;
        }
        #endregion

        #region - Auto Replace -
        private void edit_FindReplacement(object sender, EventArgs e)
        {
            ultraGridResults.ContextMenuStrip = new ContextMenuStrip();
            ultraGridResults.ContextMenuStrip.Items.Add("&Testy", null, null);
        }

        /// <summary>
        /// Marks the right-clicked column as the auto replace column. The icon is cleared from
        /// every header and set on this one, then the matching attribute is flagged in the query.
        /// </summary>
        private void edit_AutoReplace(object sender, EventArgs e)
        {
            if (_activeColumn == null)
                return;
            foreach (var col in _activeColumn.Band.Columns)
            {
                col.Header.Appearance.Image = null;
            }
            _activeColumn.Header.Appearance.Image = Resource.autoreplace;

            // Attributes are compared by DisplayName with the header caption, which the layout
            // handler set from DisplayName. Every attribute that matches is flagged and all others
            // are cleared, then the set is written back to the query.
            Dictionary<string, AttributeProperty> dict = _queryObj.GetAttributes();

            foreach (KeyValuePair<string, AttributeProperty> entry in dict)
            {
                if (_activeColumn.Header.Caption == entry.Value.DisplayName)
                {
                    entry.Value.AutoReplace = true;
                }
                else
                {
                    entry.Value.AutoReplace = false;
                }
            }
            _queryObj.UpdateAttributes(dict);
        }

        /// <summary>
        /// Builds two tables for the auto replace dialog. The detail table has one row per selected
        /// device; the grouped table has one row per part number with the device count as quantity.
        /// Both keep only the columns auto replace needs, in a fixed order, and the dialog reruns
        /// the query after a replacement.
        /// </summary>
        private void toolStripButtonAutoReplaceProjAndFav_Click(object sender, EventArgs e)
        {
            if (_DTbl == null)
                return;

            SelectedRowsCollection selectedRows = ultraGridResults.Selected.Rows;
            if (selectedRows == null || selectedRows.Count == 0)
                return;

            if (String.IsNullOrEmpty(_queryObj.AutoReplaceAttributeName))
                return; //should not happen...

            // Clone contains the columns of table
            DataTable newTable = _DTbl.Clone();
            // The cloned schema gets a Selected flag, default false, and a Quantity column that
            // the dialog shows.
            newTable.Columns.Add(Resource.IDS_SELECTED, Type.GetType("System.Boolean"));
            newTable.Columns[Resource.IDS_SELECTED].DefaultValue = false;
            newTable.Columns.Add(Resource.IDS_QUANTITY, Type.GetType("System.Int32"));
            newTable.Columns[Resource.IDS_QUANTITY].DefaultValue = "1";

            foreach (UltraGridRow row in selectedRows)
            {
                Device device = GetRowDevice(row);
                // A selected row whose device cannot be resolved stops the whole operation with a
                // warning, before any dialog is shown.
                if (device == null)
                {
                    MessageBox.Show("The device '" + row.Cells[Resource.IDS_COLL_NAME].Text + "' doesn't exist in the library!\nPlease Rerun query.", "Auto Replace", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }

                foreach (DataRow detailsRow in _DTbl.Rows)
                {
                    var v = detailsRow.Field<object>(Resource.IDS_WRAPPER);
                    if (v is DxAPI.QueryResultsWrapper)
                    {
                        var wrap = v as DxAPI.QueryResultsWrapper;
                        if (wrap != null)
                        {
                            var wrappedDevice = wrap.GetDevice() as SelfManagedDevice;
                            // The matching table row is found by comparing device internal info.
                            // The loop stops at the first match, so each selected device adds at
                            // most one detail row.
                            if (wrappedDevice != null && wrappedDevice.CompareInternalInfo(device))
                            {
                                newTable.ImportRow(detailsRow);
                                break;
                            }
                        }
                    }
                }
            }
            foreach (DataColumn col in _DTbl.Columns)
            {
                // Every other column is dropped from the copy. The loop walks the bound table's
                // columns, so the copy's column collection is not changed while it is being
                // enumerated.
                if (col.ColumnName != Resource.IDS_SELECTED && col.ColumnName != Resource.IDS_WRAPPER && col.ColumnName != Resource.IDS_PART_NUMBER && col.ColumnName != _queryObj.AutoReplaceAttributeName && col.ColumnName != Resource.IDS_AUTOREPLACE_OPTIONS && col.ColumnName != Resource.IDS_COLL_NAME && col.ColumnName != Resource.IDS_QUANTITY)
                {
                    newTable.Columns.Remove(col.ColumnName);
                }
            }
            // The options column gets a copy of each row's auto replace attribute value.
            newTable.Columns.Add(Resource.IDS_AUTOREPLACE_OPTIONS, Type.GetType("System.String"));
            foreach (DataRow detailsRow in newTable.Rows)
            {
                detailsRow[Resource.IDS_AUTOREPLACE_OPTIONS] = detailsRow[_queryObj.AutoReplaceAttributeName];
            }

            // Fixed order: Selected at 1, part number at 2, name at 3, quantity at 4 and the auto
            // replace attribute at 5. The grouped rows below and the renaming of column 5 rely on
            // these positions.
            newTable.Columns[Resource.IDS_SELECTED].SetOrdinal(1);
            newTable.Columns[Resource.IDS_PART_NUMBER].SetOrdinal(2);
            newTable.Columns[Resource.IDS_COLL_NAME].SetOrdinal(3);
            newTable.Columns[Resource.IDS_QUANTITY].SetOrdinal(4);
            newTable.Columns[_queryObj.AutoReplaceAttributeName].SetOrdinal(5);

            newTable.Columns[Resource.IDS_SELECTED].ReadOnly = false;
            newTable.Columns[Resource.IDS_PART_NUMBER].ReadOnly = true;
            newTable.Columns[Resource.IDS_COLL_NAME].ReadOnly = true;
            newTable.Columns[Resource.IDS_QUANTITY].ReadOnly = true;
            newTable.Columns[_queryObj.AutoReplaceAttributeName].ReadOnly = false;

            // Detail rows that have a wrapper are grouped by part number. Example: three selected
            // devices with part numbers A, A and B give two groups.
            var grouppedRows = from row in newTable.Select("Wrapper IS NOT NULL")
                           group row by row.Field<string>(Resource.IDS_PART_NUMBER) into g
                           select g;

            var groupedTable = newTable.Clone();
            foreach (var item in grouppedRows)
            {
                // Values are positional. Column 0 gets the list of the group's column 0 values,
                // part number the group key, quantity the group size and the attribute the first
                // row's value; Selected and name stay null. In the example, group A gets quantity
                // 2 and group B quantity 1.
                groupedTable.LoadDataRow(new object[]
               {                   
                    item.Select(a => a[0]).ToList(),
                    null,
                    item.Key,
                    null,
                    item.Count(),
                    item.ElementAt(0).Field<string>(_queryObj.AutoReplaceAttributeName)                   
               }, true);
            }
            foreach (DataRow detailsRow in groupedTable.Rows)
            {
                detailsRow[Resource.IDS_AUTOREPLACE_OPTIONS] = detailsRow[_queryObj.AutoReplaceAttributeName];
            }
            // Column 5, the auto replace attribute, is renamed in both tables so the dialog finds
            // it under one fixed name.
            newTable.Columns[5].Caption = Resource.IDS_AUTO_REPLACE_COLUMN_NAME;
            groupedTable.Columns[5].Caption = Resource.IDS_AUTO_REPLACE_COLUMN_NAME;
            newTable.Columns[5].ColumnName = Resource.IDS_AUTO_REPLACE_COLUMN_NAME;
            groupedTable.Columns[5].ColumnName = Resource.IDS_AUTO_REPLACE_COLUMN_NAME;

            newTable.Columns[Resource.IDS_AUTOREPLACE_OPTIONS].ReadOnly = true;
            groupedTable.Columns[Resource.IDS_AUTOREPLACE_OPTIONS].ReadOnly = true;

            // The dialog is modal. Its Replaced event reruns this tab's query so the grid reflects
            // the replacement.
            AutoReplaceResolutionForm autoReplaceResolutionForm = AutoReplaceResolutionForm.CreateAutoReplaceResolutionForm(newTable, groupedTable);
            autoReplaceResolutionForm.Replaced += new ReplacedEventHandler(_autoReplaceResolutionForm_RerunQuery);
            autoReplaceResolutionForm.ShowDialog();
        }

        private void _autoReplaceResolutionForm_RerunQuery(object sender)
        {
            RerunQuery();
        }
        #endregion

        public void SetFocus()
        {
            this.Focus();
        }

        /// <summary>
        /// Turns a left-button-up notification with a position into a MouseClick on this control;
        /// flags is passed as the click count argument of MouseEventArgs.
        /// </summary>
        public void OnLButtonUp(int flags, Point point)
        {
            var click = new MouseEventArgs(MouseButtons.Left, flags, point.X, point.Y, 0);
            base.OnMouseClick(click);
        }

        private void tableLayoutPanel1_Paint(object sender, PaintEventArgs e)
        {
        }
    }
}
