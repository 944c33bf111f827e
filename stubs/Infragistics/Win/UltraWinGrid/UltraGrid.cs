// Stand-in for Infragistics.Win.UltraWinGrid.UltraGrid (Infragistics Windows Forms): the grid control.
// It shows the rows of its data source through its layout (drawn and hit-tested by GridView), keeps
// the active cell and row and the selection, edits a cell in a text box, a date picker or the
// column's UltraCombo, converts the typed text to the column's type, and raises the grid's events
// around activation, selection, editing, updating, sorting and scrolling.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinGrid
{
    public partial class UltraGrid : UltraGridBase, ISupportInitialize, IGridHost
    {
        private readonly UltraGridLayout layout;
        private readonly Selected selected;
        private object dataSource;
        private UltraGridCell activeCell;
        private UltraGridRow activeRow;
        private UltraGridCell editCell;
        private Control editor;
        private string editStartText;
        private int updateDepth;
        private int suspendSync;
        private List<UltraGridRow> pendingInitialize;

        public UltraGrid()
        {
            SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.UserPaint
                | ControlStyles.ResizeRedraw | ControlStyles.Selectable, true);
            BackColor = System.Drawing.SystemColors.Window;
            selected = new Selected(Changed);
            layout = new UltraGridLayout(this);
            View = new GridView(this);
            layout.UIElement = View.Element;
            ActiveRowScrollRegion = new RowScrollRegion(this);
            ActiveColScrollRegion = new ColScrollRegion(this);
            ExitEditModeOnLeave = true;
            UpdateMode = UpdateMode.OnRowChangeOrLostFocus;
        }

        internal GridView View { get; private set; }

        public override UltraGridLayout DisplayLayout
        {
            get { return layout; }
        }

        /// <summary>Binding raises InitializeLayout, then InitializeRow for each row.</summary>
        public override object DataSource
        {
            get { return dataSource; }
            set
            {
                ExitEditMode(true);
                activeCell = null;
                activeRow = null;
                selected.Cells.Clear();
                selected.Rows.Clear();
                dataSource = value;
                pendingInitialize = new List<UltraGridRow>();
                try
                {
                    layout.Bind(value);
                }
                finally
                {
                    List<UltraGridRow> rows = pendingInitialize;
                    pendingInitialize = null;
                    if (value != null && InitializeLayout != null) InitializeLayout(this, new InitializeLayoutEventArgs(layout));
                    InitializeRows(rows, false);
                }
                Changed();
            }
        }

        /// <summary>
        /// dataMember is ignored here, unlike Infragistics, where it names the member of the data
        /// source to bind, such as a table of a DataSet.
        /// </summary>
        public void SetDataBinding(object dataSource, string dataMember)
        {
            DataSource = dataSource;
        }

        public Selected Selected
        {
            get { return selected; }
        }

        public RowScrollRegion ActiveRowScrollRegion { get; private set; }
        public ColScrollRegion ActiveColScrollRegion { get; private set; }
        public ImageList ImageList { get; set; }
        public IUIElementDrawFilter DrawFilter { get; set; }
        public UpdateMode UpdateMode { get; set; }
        public bool ExitEditModeOnLeave { get; set; }
        /// <summary>While true, dragging the mouse does not select a range of cells.</summary>
        public bool BlockAreaSelection { get; set; }
        /// <summary>While true, a mouse press does not select or activate.</summary>
        public bool BlockMouseDown { get; set; }

        // ---- events

        public event EventHandler AfterCellActivate;
        public event CellEventHandler AfterCellUpdate;
        public event BeforeCellUpdateEventHandler BeforeCellUpdate;
        public event InitializeLayoutEventHandler InitializeLayout;
        public event InitializeRowEventHandler InitializeRow;
        public event CancelEventHandler BeforeEnterEditMode;
        public event EventHandler AfterEnterEditMode;
        public event EventHandler AfterExitEditMode;
        public event EventHandler AfterRowActivate;
        public event EventHandler AfterRowsDeleted;
        public event ColScrollRegionEventHandler AfterColRegionScroll;
        public event RowScrollRegionEventHandler AfterRowRegionScroll;
        public event BeforeColRegionScrollEventHandler BeforeColRegionScroll;
        public event BeforeRowRegionScrollEventHandler BeforeRowRegionScroll;
        public event CellEventHandler AfterCellListCloseUp;
        public event AfterSelectChangeEventHandler AfterSelectChange;
        public event BeforeSelectChangeEventHandler BeforeSelectChange;
        public event ErrorEventHandler Error;
        public event CellDataErrorEventHandler CellDataError;
        public event AfterUltraGridPerformActionEventHandler AfterPerformAction;
        public event BeforeSortChangeEventHandler BeforeSortChange;
        public event BandEventHandler AfterSortChange;
        public event AfterRowFilterChangedEventHandler AfterRowFilterChanged;

        // ---- activation

        public UltraGridCell ActiveCell
        {
            get { return activeCell; }
            set
            {
                if (value == activeCell) return;
                if (!ExitEditMode(false)) return;
                if (value != null && !OnCellDeactivating()) return;
                bool rowChanged = value != null && value.Row != activeRow;
                if (rowChanged && !OnRowActivating(value.Row)) return;
                activeCell = value;
                if (rowChanged) activeRow = value.Row;
                Changed();
                if (value != null && AfterCellActivate != null) AfterCellActivate(this, EventArgs.Empty);
                if (rowChanged && AfterRowActivate != null) AfterRowActivate(this, EventArgs.Empty);
            }
        }

        public UltraGridRow ActiveRow
        {
            get { return activeRow; }
            set
            {
                if (value == activeRow) return;
                if (!ExitEditMode(false)) return;
                if (!OnRowActivating(value)) return;
                if (activeCell != null && activeCell.Row != value) activeCell = null;
                activeRow = value;
                Changed();
                if (value != null && AfterRowActivate != null) AfterRowActivate(this, EventArgs.Empty);
            }
        }

        // ---- updates

        public void BeginUpdate()
        {
            updateDepth++;
        }

        public void EndUpdate()
        {
            if (updateDepth > 0 && --updateDepth == 0) Invalidate();
        }

        internal bool Updating
        {
            get { return updateDepth > 0 || suspendSync > 0; }
        }

        /// <summary>While suspended, changes of the data source are not drawn; resuming redraws.</summary>
        public void SuspendRowSynchronization()
        {
            suspendSync++;
        }

        public void ResumeRowSynchronization()
        {
            if (suspendSync > 0 && --suspendSync == 0) layout.Invalidate();
        }

        public override void Refresh()
        {
            layout.EnsureSynced();
            base.Refresh();
        }

        // ---- IGridHost

        Control IGridHost.Control
        {
            get { return this; }
        }

        UltraGridBase IGridHost.Grid
        {
            get { return this; }
        }

        UltraGridCell IGridHost.EditCell
        {
            get { return editCell; }
        }

        string IGridHost.EditText
        {
            get { return EditText; }
        }

        internal UltraGridCell EditCell
        {
            get { return editCell; }
        }

        private string EditText
        {
            get
            {
                if (editor == null) return null;
                DateTimePicker picker = editor as DateTimePicker;
                if (picker != null) return picker.Value.ToString(CultureInfo.CurrentCulture);
                return editor.Text;
            }
        }

        bool IGridHost.UpdateCell(UltraGridCell cell, object value)
        {
            return UpdateCell(cell, value);
        }

        /// <summary>Gives a cell a value: BeforeCellUpdate may refuse it; AfterCellUpdate follows the write.</summary>
        internal bool UpdateCell(UltraGridCell cell, object value)
        {
            BeforeCellUpdateEventArgs before = new BeforeCellUpdateEventArgs(cell, value ?? DBNull.Value);
            if (BeforeCellUpdate != null) BeforeCellUpdate(this, before);
            if (before.Cancel) return false;
            if (UpdateMode == UpdateMode.OnUpdate && !cell.Edited) { cell.ValueBeforeEdit = cell.Value; cell.Edited = true; }
            try
            {
                cell.Store(value == DBNull.Value ? null : value);
            }
            catch (Exception e)
            {
                ErrorEventArgs error = new ErrorEventArgs(ErrorType.Data, e.Message, new DataErrorInfo(DataErrorSource.CellUpdate, cell, value));
                if (Error != null) Error(this, error);
                return false;
            }
            Changed();
            if (AfterCellUpdate != null) AfterCellUpdate(this, new CellEventArgs(cell));
            return true;
        }

        void IGridHost.InitializeRows(IList<UltraGridRow> rows, bool reInitialize)
        {
            InitializeRows(rows, reInitialize);
        }

        private void InitializeRows(IList<UltraGridRow> rows, bool reInitialize)
        {
            if (pendingInitialize != null && !reInitialize)
            {
                pendingInitialize.AddRange(rows);
                return;
            }
            if (InitializeRow == null) return;
            foreach (UltraGridRow row in rows.ToList())
                if (!row.Deleted) InitializeRow(this, new InitializeRowEventArgs(row, reInitialize));
        }

        UIElement IGridHost.CellElement(UltraGridCell cell)
        {
            return View.CellElement(cell);
        }

        void IGridHost.Changed()
        {
            Changed();
        }

        private void Changed()
        {
            if (!Updating) Invalidate();
        }

        // ---- editing

        /// <summary>Puts the active cell in edit mode; a check box cell is toggled instead. True when editing.</summary>
        internal bool EnterEditMode(string startText = null)
        {
            UltraGridCell cell = activeCell;
            if (cell == null || editCell != null || !cell.CanEnterEditMode) return false;
            CancelEventArgs e = new CancelEventArgs();
            if (BeforeEnterEditMode != null) BeforeEnterEditMode(this, e);
            if (e.Cancel) return false;
            ColumnStyle style = cell.StyleResolved;
            if (style == ColumnStyle.CheckBox || style == ColumnStyle.TriStateCheckBox)
            {
                object v = cell.Value;
                UpdateCell(cell, !(v is bool && (bool)v));
                return false;
            }
            // Cells are edited here in a plain TextBox, a DateTimePicker or the column's
            // UltraCombo, whereas Infragistics edits them with its own embeddable editors.
            editStartText = cell.Text;
            UltraCombo combo = cell.Column.EditorControl as UltraCombo;
            if (combo != null && (style == ColumnStyle.DropDown || style == ColumnStyle.DropDownList || style == ColumnStyle.DropDownValidate))
            {
                if (!combo.OpenFromGrid()) return false;
                if (activeCell != cell || combo.Items.Count == 0) return false;
                editor = combo;
                combo.Text = editStartText;
            }
            else if (style == ColumnStyle.Date || style == ColumnStyle.DateTime || style == ColumnStyle.DropDownCalendar)
            {
                DateTimePicker picker = new DateTimePicker();
                DateTime date;
                if (DateTime.TryParse(editStartText, out date)) picker.Value = date;
                editor = picker;
            }
            else
            {
                TextBox box = new TextBox { BorderStyle = BorderStyle.None, Text = startText ?? editStartText, Multiline = false };
                box.KeyDown += EditorKeyDown;
                box.TextChanged += (s, e) => OnCellChange(cell);
                editor = box;
            }
            editCell = cell;
            editor.LostFocus += EditorLostFocus;
            View.PlaceEditor(editor, cell);
            if (editor is TextBox)
            {
                TextBox box = (TextBox)editor;
                if (startText != null) box.SelectionStart = box.Text.Length; else box.SelectAll();
            }
            if (combo != null && editor == combo)
            {
                combo.DropDownClosed += ComboClosed;
                combo.DroppedDown = true;
            }
            if (AfterEnterEditMode != null) AfterEnterEditMode(this, EventArgs.Empty);
            return true;
        }

        /// <summary>Leaves edit mode, writing the typed value (unless cancel); false when the value is bad and the cell stays in edit mode.</summary>
        internal bool ExitEditMode(bool cancel)
        {
            if (editCell == null) return true;
            if (!OnBeforeExitEditMode(cancel)) return false;
            UltraGridCell cell = editCell;
            string text = EditText;
            object value = null;
            if (!cancel && text != editStartText)
            {
                if (!TryConvert(text, cell.Column.DataType, out value))
                {
                    CellDataErrorEventArgs dataError = new CellDataErrorEventArgs(cell);
                    if (CellDataError != null) CellDataError(this, dataError);
                    if (dataError.RaiseErrorEvent && Error != null)
                        Error(this, new ErrorEventArgs(ErrorType.Data, "'" + text + "' is not a valid " + cell.Column.DataType.Name,
                            new DataErrorInfo(DataErrorSource.CellUpdate, cell, text)));
                    if (dataError.StayInEditMode && !dataError.ForceExit) return false;
                    cancel = true;
                }
            }
            else
                cancel = true;
            CloseEditor();
            if (!cancel) UpdateCell(cell, value);
            if (AfterExitEditMode != null) AfterExitEditMode(this, EventArgs.Empty);
            return true;
        }

        private void CloseEditor()
        {
            Control closing = editor;
            editor = null;
            editCell = null;
            if (closing == null) return;
            closing.LostFocus -= EditorLostFocus;
            UltraCombo combo = closing as UltraCombo;
            if (combo != null)
            {
                combo.DropDownClosed -= ComboClosed;
                combo.Visible = false;
                if (combo.Parent == this) Controls.Remove(combo);
            }
            else
            {
                Controls.Remove(closing);
                closing.Dispose();
            }
            if (!IsDisposed && CanFocus) Focus();
            Changed();
        }

        private static bool TryConvert(string text, Type type, out object value)
        {
            value = text;
            if (type == typeof(string) || type == typeof(object)) return true;
            if (string.IsNullOrEmpty(text))
            {
                value = DBNull.Value;
                return true;
            }
            try
            {
                if (type == typeof(bool))
                    value = text == "1" || text == "-1" || bool.Parse(text);
                else
                    value = Convert.ChangeType(text, type, CultureInfo.CurrentCulture);
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        private void EditorKeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter)
            {
                e.Handled = true;
                e.SuppressKeyPress = true;
                ExitEditMode(false);
            }
            else if (e.KeyCode == Keys.Escape)
            {
                e.Handled = true;
                e.SuppressKeyPress = true;
                ExitEditMode(true);
            }
        }

        private void EditorLostFocus(object sender, EventArgs e)
        {
            if (!ExitEditModeOnLeave || sender != editor || IsDisposed || !IsHandleCreated) return;
            BeginInvoke((MethodInvoker)delegate
            {
                if (editor != null && sender == editor && !editor.ContainsFocus && !(editor is UltraCombo && ((UltraCombo)editor).DroppedDown))
                    ExitEditMode(false);
            });
        }

        private void ComboClosed(object sender, EventArgs e)
        {
            UltraGridCell cell = editCell ?? activeCell;
            if (editCell != null) ExitEditMode(false);
            if (cell != null && AfterCellListCloseUp != null) AfterCellListCloseUp(this, new CellEventArgs(cell));
        }

        // ---- actions

        public bool PerformAction(UltraGridAction action)
        {
            bool done;
            switch (action)
            {
                // CommitRow only leaves edit mode in this stub, whereas in Infragistics it also
                // commits the active row's pending changes to the data source.
                case UltraGridAction.CommitRow:
                case UltraGridAction.ExitEditMode:
                    done = ExitEditMode(false);
                    break;
                case UltraGridAction.UndoCell:
                    done = ExitEditMode(true);
                    break;
                case UltraGridAction.DeactivateCell:
                    done = ExitEditMode(false);
                    if (done) ActiveCell = null;
                    break;
                case UltraGridAction.EnterEditMode:
                    done = EnterEditMode();
                    break;
                case UltraGridAction.CellCopy:
                    done = CopyCells();
                    break;
                case UltraGridAction.NextCell:
                case UltraGridAction.PrevCell:
                case UltraGridAction.AboveCell:
                case UltraGridAction.BelowCell:
                case UltraGridAction.FirstCellInRow:
                case UltraGridAction.LastCellInRow:
                    done = MoveActive(action);
                    break;
                // Any action not listed does nothing here and returns false, whereas Infragistics
                // carries out the whole range of UltraGridAction values, such as moving between
                // rows.
                default:
                    done = false;
                    break;
            }
            if (AfterPerformAction != null) AfterPerformAction(this, new AfterUltraGridPerformActionEventArgs(action));
            return done;
        }

        /// <summary>Copies the selected cells (else the active one) as text: cells split by tabs, rows by line ends.</summary>
        private bool CopyCells()
        {
            List<UltraGridCell> cells = selected.Cells.Cast<UltraGridCell>().ToList();
            if (cells.Count == 0)
                cells = selected.Rows.Cast<UltraGridRow>().SelectMany(r => r.Cells.Cast<UltraGridCell>()).ToList();
            if (cells.Count == 0 && activeCell != null) cells.Add(activeCell);
            if (cells.Count == 0) return false;
            StringBuilder text = new StringBuilder();
            foreach (IGrouping<UltraGridRow, UltraGridCell> row in cells.Where(c => !c.Column.Hidden)
                .OrderBy(c => c.Row.Index).ThenBy(c => c.Column.Index).GroupBy(c => c.Row))
            {
                if (text.Length > 0) text.Append("\r\n");
                text.Append(string.Join("\t", row.Select(c => c.Text)));
            }
            try
            {
                Clipboard.SetText(text.ToString());
            }
            catch (Exception)
            {
                return false;
            }
            return true;
        }

        private bool MoveActive(UltraGridAction action)
        {
            UltraGridCell cell = activeCell;
            if (cell == null) return false;
            UltraGridCell next = View.Neighbour(cell, action);
            if (next == null) return false;
            if (!ExitEditMode(false)) return false;
            selected.Cells.Clear();
            ActiveCell = next;
            next.Selected = true;
            View.ScrollIntoView(next);
            return true;
        }

        // ---- user actions (from GridView)

        /// <summary>A click selects a cell: BeforeSelectChange may refuse it; ctrl adds it, shift a range.</summary>
        internal void SelectByUser(UltraGridCell cell, Keys modifiers)
        {
            Selected wanted = new Selected();
            wanted.Cells.Add(cell);
            BeforeSelectChangeEventArgs before = new BeforeSelectChangeEventArgs(typeof(UltraGridCell), wanted);
            if (BeforeSelectChange != null) BeforeSelectChange(this, before);
            if (before.Cancel) return;
            UltraGridCell anchor = activeCell;
            if ((modifiers & Keys.Control) == Keys.Control && !BlockAreaSelection)
                cell.Selected = !cell.Selected;
            else if ((modifiers & Keys.Shift) == Keys.Shift && anchor != null && !BlockAreaSelection)
            {
                selected.Cells.Clear();
                int r0 = Math.Min(anchor.Row.Index, cell.Row.Index), r1 = Math.Max(anchor.Row.Index, cell.Row.Index);
                int c0 = Math.Min(anchor.Column.Index, cell.Column.Index), c1 = Math.Max(anchor.Column.Index, cell.Column.Index);
                for (int r = r0; r <= r1; r++)
                    if (!Rows[r].Hidden)
                        for (int c = c0; c <= c1; c++) selected.Cells.Add(Rows[r].Cells[c]);
            }
            else
            {
                selected.Rows.Clear();
                selected.Cells.Clear();
                selected.Cells.Add(cell);
            }
            if ((modifiers & Keys.Shift) != Keys.Shift || anchor == null) ActiveCell = cell;
            if (AfterSelectChange != null) AfterSelectChange(this, new AfterSelectChangeEventArgs(typeof(UltraGridCell)));
        }

        /// <summary>A click on a row selector selects the whole row.</summary>
        internal void SelectRowByUser(UltraGridRow row)
        {
            Selected wanted = new Selected();
            wanted.Rows.Add(row);
            BeforeSelectChangeEventArgs before = new BeforeSelectChangeEventArgs(typeof(UltraGridRow), wanted);
            if (BeforeSelectChange != null) BeforeSelectChange(this, before);
            if (before.Cancel) return;
            selected.Cells.Clear();
            selected.Rows.Clear();
            selected.Rows.Add(row);
            ActiveRow = row;
            if (AfterSelectChange != null) AfterSelectChange(this, new AfterSelectChangeEventArgs(typeof(UltraGridRow)));
        }

        /// <summary>A click on a header sorts by the column (ascending first, then the other way).</summary>
        internal void HeaderClicked(UltraGridColumn column, Keys modifiers)
        {
            HeaderClickAction action = layout.Override.HeaderClickAction;
            if (action != HeaderClickAction.SortSingle && action != HeaderClickAction.SortMulti && action != HeaderClickAction.Default) return;
            BeforeSortChangeEventArgs before = new BeforeSortChangeEventArgs(column.Band, column);
            if (BeforeSortChange != null) BeforeSortChange(this, before);
            if (before.Cancel) return;
            if (!ExitEditMode(false)) return;
            SortIndicator next = column.SortIndicator == SortIndicator.Ascending ? SortIndicator.Descending : SortIndicator.Ascending;
            if (action != HeaderClickAction.SortMulti || (modifiers & Keys.Control) != Keys.Control)
                foreach (UltraGridColumn c in column.Band.Columns)
                    if (c != column && c.SortIndicator != SortIndicator.Disabled) c.SortIndicator = SortIndicator.None;
            column.SortIndicator = next;
            layout.EnsureSynced();
            if (AfterSortChange != null) AfterSortChange(this, new BandEventArgs(column.Band));
        }

        /// <summary>The rows scrolled: BeforeRowRegionScroll may refuse it (false).</summary>
        internal bool RowsScrolling()
        {
            BeforeRowRegionScrollEventArgs before = new BeforeRowRegionScrollEventArgs(ActiveRowScrollRegion, ActiveRowScrollRegion);
            if (BeforeRowRegionScroll != null) BeforeRowRegionScroll(this, before);
            return !before.Cancel;
        }

        internal void RowsScrolled()
        {
            if (AfterRowRegionScroll != null) AfterRowRegionScroll(this, new RowScrollRegionEventArgs(ActiveRowScrollRegion));
        }

        internal bool ColumnsScrolling()
        {
            BeforeColRegionScrollEventArgs before = new BeforeColRegionScrollEventArgs(ActiveColScrollRegion, ActiveColScrollRegion);
            if (BeforeColRegionScroll != null) BeforeColRegionScroll(this, before);
            return !before.Cancel;
        }

        internal void ColumnsScrolled()
        {
            if (AfterColRegionScroll != null) AfterColRegionScroll(this, new ColScrollRegionEventArgs(ActiveColScrollRegion));
        }

        internal void RaiseRowsDeleted()
        {
            if (AfterRowsDeleted != null) AfterRowsDeleted(this, EventArgs.Empty);
        }

        internal void RaiseRowFilterChanged(UltraGridColumn column)
        {
            if (AfterRowFilterChanged != null) AfterRowFilterChanged(this, new AfterRowFilterChangedEventArgs(column));
        }

        // ---- Windows Forms

        protected override void OnPaint(PaintEventArgs e)
        {
            layout.EnsureSynced();
            View.Paint(e.Graphics, e.ClipRectangle);
            base.OnPaint(e);
        }

        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            View.Arrange();
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            if (CanFocus && !ContainsFocus) Focus();
            View.MouseDown(e);
            base.OnMouseDown(e);
        }

        protected override void OnMouseDoubleClick(MouseEventArgs e)
        {
            View.MouseDoubleClick(e);
            base.OnMouseDoubleClick(e);
        }

        protected override void OnMouseWheel(MouseEventArgs e)
        {
            View.Wheel(e.Delta);
            base.OnMouseWheel(e);
        }

        protected override bool IsInputKey(Keys keyData)
        {
            switch (keyData & Keys.KeyCode)
            {
                case Keys.Up:
                case Keys.Down:
                case Keys.Left:
                case Keys.Right:
                case Keys.Enter:
                case Keys.Escape:
                    return true;
            }
            return base.IsInputKey(keyData);
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);
            if (e.Handled || editCell != null) return;
            // Keys go to actions through this fixed switch, whereas Infragistics looks them up in
            // the grid's KeyActionMappings, which an application can change.
            switch (e.KeyCode)
            {
                case Keys.Up: PerformAction(UltraGridAction.AboveCell); break;
                case Keys.Down: PerformAction(UltraGridAction.BelowCell); break;
                case Keys.Left: PerformAction(UltraGridAction.PrevCell); break;
                case Keys.Right: PerformAction(UltraGridAction.NextCell); break;
                case Keys.F2: EnterEditMode(); break;
                case Keys.Space:
                    if (activeCell != null && activeCell.StyleResolved == ColumnStyle.CheckBox) EnterEditMode();
                    break;
                case Keys.C:
                    if (e.Control) PerformAction(UltraGridAction.CellCopy);
                    break;
                default:
                    return;
            }
            e.Handled = true;
        }

        protected override void OnKeyPress(KeyPressEventArgs e)
        {
            base.OnKeyPress(e);
            if (e.Handled || editCell != null || activeCell == null || char.IsControl(e.KeyChar)) return;
            ColumnStyle style = activeCell.StyleResolved;
            if (style == ColumnStyle.Edit || style == ColumnStyle.Default)
                e.Handled = EnterEditMode(e.KeyChar.ToString());
        }

        void ISupportInitialize.BeginInit()
        {
            BeginUpdate();
        }

        void ISupportInitialize.EndInit()
        {
            EndUpdate();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                CloseEditor();
                View.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
