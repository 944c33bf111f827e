/*
 * Shows the active drawing's layout constraints in a grid backed by a DataTable sorted by
 * priority, and shows a detail control for the selected row. UpdateData with the All hint clears
 * the table and refills it from the drawing through UpdateConstraintsGrid.
 * UpdateSelectedConstraint then reads the selected row's constraint and UpdateActiveConstraint
 * shows the matching group, fixed point or alignment control. Checkbox, name, priority and delete
 * edits are written back to the constraint between BeginAction and EndAction calls.
 * ConstraintFulfillmentCallBack, attached by SubscribeToCallbacks, colors layout cells by validity
 * and fulfillment. The hidden SafePtr column holds each constraint's LookupKey and is the table's
 * primary key, linking grid rows, DataRows and constraints.
 */
using DxAPI;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using Constraint = DxAPI.Constraint;

namespace SynoFen
{
    /// <summary>
    /// This control allows the user to modify layout constraints, associated to the active drawing.\n
    /// The control in addition provides tools to inspect the state of the active layout and
    /// the fulfillment of layout constraints associated to the active drawing.
    /// \see<seealso type="SynoFenControl"/>
    /// \ingroup synofen
    /// </summary>
    public class LayoutConstraintsControl : System.Windows.Forms.UserControl
    {
        #region LayoutConstraintsControl Members

        #region Constructor
        /// <summary>
        /// Constructor.
        /// </summary>
        public LayoutConstraintsControl()
        {
            // InitializeComponent must come first, because Init configures the grid and the detail
            // controls that it creates.
            InitializeComponent();
            // In the designer the control is only drawn, so it skips Init and the subscription,
            // which need the running application.
            if (System.ComponentModel.LicenseManager.UsageMode == LicenseUsageMode.Designtime)
            {
                return;
            }

            Init();
            // Registers this control with the shared LayoutManagerInvoker instance; this happens
            // only at run time, never in the designer.
            LayoutManagerInvoker.Instance.Subscribe(this, true);
        }
        #endregion

        #region Public methods
        /// <summary>
        /// Delete selected constraint.
        /// </summary>
        public void Delete()
        {
            // Simulates the Delete key on whichever control has focus; when that is the grid, its
            // UserDeletingRow handler asks for confirmation and removes the constraint.
            SendKeys.SendWait("{DELETE}");
        }
        #endregion

        #region Private methods
        #region Initialization
        /// <summary>
        /// Initialize active and constraintSelected object references to null.\n
        /// Set the size for all controls.
        /// </summary>
        private void Init()
        {
            // Clears the type and name labels and hides all three detail controls, so nothing
            // shows until a row is selected.
            InitSelectedConstraint();
            this.dataGridViewConstraints.RowHeadersVisible = false;
            this.dataGridViewConstraints.AllowUserToAddRows = false;
            // set up the data source
            this._dataSet = new DataSet();
            // Columns are added in the exact order of the ColumnsIndices constants (0 to 8). The
            // grid builds its columns from the view in that order, so every index used in this
            // class depends on it.
            this._dataTable = new DataTable();
            // first column. active
            DataColumn isActiveColumn = new DataColumn("Active");
            isActiveColumn.ReadOnly = false;
            // A Boolean column makes the bound grid show a checkbox, which CellContentClick and
            // CellEndEdit turn into the constraint's active state.
            isActiveColumn.DataType = typeof(System.Boolean);
            this._dataTable.Columns.Add(isActiveColumn);
            // second column: constraint name. Editable
            DataColumn nameColumn = new DataColumn("Constraint Name");
            // No DataType is set, so the column holds strings; code reaches these cells by
            // ColumnsIndices.NAME, not by the column name.
            this._dataTable.Columns.Add(nameColumn);
            nameColumn.ReadOnly = false;
            // third column: symmetric
            DataColumn isSymmetricColumn = new DataColumn("Symmetric");
            // The four layout columns hold "+" or "-" from FillSupportedLayout; CellPainting draws
            // an image in their headers instead of text.
            this._dataTable.Columns.Add(isSymmetricColumn);
            isSymmetricColumn.ReadOnly = true;
            // fourth column: circular
            DataColumn isCircularColumn = new DataColumn("Circular");
            this._dataTable.Columns.Add(isCircularColumn);
            isCircularColumn.ReadOnly = true;
            // fifth column: hierarchical
            DataColumn isHierarchicalColumn = new DataColumn("Hierarchical");
            this._dataTable.Columns.Add(isHierarchicalColumn);
            isHierarchicalColumn.ReadOnly = true;
            // sixth column: orthogonal
            DataColumn isOrthogonalColumn = new DataColumn("Orthogonal");
            this._dataTable.Columns.Add(isOrthogonalColumn);
            isOrthogonalColumn.ReadOnly = true;
            // Seventh column: priority. Not shown
            DataColumn priorityColumn = new DataColumn("Priority");
            this._dataTable.Columns.Add(priorityColumn);
            // An int type makes the DefaultView sort numeric, so priority 10 sorts after 9 rather
            // than after 1.
            priorityColumn.DataType = typeof(int);
            // Eigth column: nativeConstraint. Points to the actual TS constraint
            DataColumn nativeConstraintColumn = new DataColumn("Constraint");
            this._dataTable.Columns.Add(nativeConstraintColumn);
            // Holds the constraint object itself so handlers can act on it without asking the
            // drawing again; the grid hides this column.
            nativeConstraintColumn.DataType = typeof(Constraint);
            // column for safe pointer
            DataColumn safePointerColumn = new DataColumn("SafePtr");
            this._dataTable.Columns.Add(safePointerColumn);
            // Holds the constraint's LookupKey as a string; it becomes the primary key below and
            // is the value used to find a row.
            safePointerColumn.DataType = typeof(string);
            // add the table to the data set
            this._dataSet.Tables.Add(this._dataTable);
            // create and setup a DataView and set the sort order.
            this._dataTable.DefaultView.Sort = ColumnsNames.PRIORITY;
            // setup the bindingsource that handles how our dataview is represented to the datagrid.
            this._gridBindingSource = new BindingSource();
            // The grid is bound to the priority-sorted DefaultView through this BindingSource, so
            // a position from _gridBindingSource.Find is also a grid row index.
            this._gridBindingSource.DataSource = this._dataTable.DefaultView;
            // Setting DataSource makes the grid generate one column per DataTable column, which
            // the loop below then configures.
            this.dataGridViewConstraints.DataSource = this._gridBindingSource;
            // All columns are made not sortable, so the displayed order is always the priority
            // order. Every column except Name gets a fixed, centered, DPI-scaled width.
            for (int i = 0; i < this.dataGridViewConstraints.Columns.Count; i++)
            {
                DataGridViewColumn col = this.dataGridViewConstraints.Columns[i];
                if (i == ColumnsIndices.NAME)
                {
                    col.SortMode = DataGridViewColumnSortMode.NotSortable;
                    col.Resizable = DataGridViewTriState.False;
                }
                else
                {
                    // Requests a 24-unit width converted through AlignUnitsToScaleX for this
                    // control's window handle; reading Handle creates the handle if it does not
                    // exist yet.
                    col.Width = DxAPI.Application.AlignUnitsToScaleX(Handle, 24);
                    col.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
                    col.Resizable = DataGridViewTriState.False;
                    col.SortMode = DataGridViewColumnSortMode.NotSortable;
                    col.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
                }
            }
            // set up data grid view
            // the columns priority, nativeConstraint and safePointer are hidden
            this.dataGridViewConstraints.Columns[ColumnsIndices.PRIORITY].Visible = false;
            // Priority, the constraint object and the lookup key stay in the table for sorting and
            // lookups but are hidden from the user.
            this.dataGridViewConstraints.Columns[ColumnsIndices.CONSTRAINT].Visible = false;
            this.dataGridViewConstraints.Columns[ColumnsIndices.SAFE_PTR].Visible = false;

            // Adjust column header sizes
            this.dataGridViewConstraints.Columns[ColumnsIndices.ACTIVE].HeaderText = "";
            // The checkbox column has an empty header, so its narrow width does not cut off a
            // caption.
            this.dataGridViewConstraints.Columns[ColumnsIndices.ACTIVE].Resizable = DataGridViewTriState.False;
            // Fill lets the name column take whatever width the fixed columns leave.
            this.dataGridViewConstraints.Columns[ColumnsIndices.NAME].AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;

            // Ensure the height of the column headers is scaled correctly
            this.dataGridViewConstraints.ColumnHeadersHeight = DxAPI.Application.AlignUnitsToScaleY(this.Handle, this.dataGridViewConstraints.ColumnHeadersHeight);

            // With SafePtr as primary key, Rows.Find(lookupKey) works, and a second row with the
            // same key or a null key is rejected when added.
            DataColumn[] key = { safePointerColumn };
            this._dataTable.PrimaryKey = key;

            // Row heights are recalculated only for the rows currently on screen.
            this.dataGridViewConstraints.AutoSizeRowsMode = DataGridViewAutoSizeRowsMode.DisplayedCells;

            // The alignment and group detail controls get a reference back to this control.
            this.alignmentConstraintControl.SetParentConstraintsControl(this);
            this.groupConstraintControl.SetParentConstraintsControl(this);

            // The highlight button shows only an image, so a tooltip names its action.
            var tooltip = new ToolTip();
            tooltip.SetToolTip(this.buttonHighlight, "Highlight Devices");
        }
        #endregion

        #region Methods responding to events

        /// <summary>
        /// Draw layout images in column headers.
        /// </summary>
        private void dataGridViewConstraints_CellPainting(object sender, DataGridViewCellPaintingEventArgs e)
        {
            // Only header cells (RowIndex -1) of the Symmetric column and later columns are drawn
            // here. Data cells and the Active and Name headers are painted by the grid as usual.
            if (e.ColumnIndex < ColumnsIndices.SYMMETRIC || e.RowIndex != -1)
            {
                return;
            }
            // The header background is painted first, so the image is drawn on a normal header
            // surface.
            e.PaintBackground(e.ClipBounds, false);

            Image headerImage = null;
            switch (e.ColumnIndex)
            {
                case ColumnsIndices.SYMMETRIC:
                    {
                        headerImage = Resource.symmetric;
                        break;
                    }
                case ColumnsIndices.CIRCULAR:
                    {
                        headerImage = Resource.circular;
                        break;
                    }
                case ColumnsIndices.HIERARCHICAL:
                    {
                        headerImage = Resource.hierarchical;
                        break;
                    }
                case ColumnsIndices.ORTHOGONAL:
                    {
                        headerImage = Resource.orthogonal;
                        break;
                    }
                default:
                    {
                        // Columns after Orthogonal are hidden and keep their default painting,
                        // because Handled stays false.
                        return;
                    }
            }

            Point location = e.CellBounds.Location;
            // Centers the image in the header cell; for example a 24-wide cell and a 16-wide image
            // give an offset of (24 - 16) / 2 = 4.
            int xOffset = (e.CellBounds.Width - headerImage.Size.Width) / 2;
            int yOffset = (e.CellBounds.Height - headerImage.Size.Height) / 2;
            location.X += xOffset;
            location.Y += yOffset;
            e.Graphics.DrawImage(headerImage, location);
            // Handled stops the grid from drawing the header text over the image.
            e.Handled = true;
        }

        private void LayoutConstraintsControl_Paint(object sender, PaintEventArgs e)
        {
        }

        /// <summary>
        /// Fill in the datasource of the constraints grid.\n
        /// Fill in the constraints of the active constraint grid.\n
        /// Call to UpdateSelectedConstraint() to recover the current selected constraint and
        /// to set its info on the selected constraint grid.
        /// </summary>
        public void UpdateData(int nHint)
        {
            // The integer hint from the host is interpreted as a DxAPIUpdateHint.
            DxAPIUpdateHint uh = (DxAPIUpdateHint)nHint;
            DxAPI.Application app = DxAPI.Application.ActiveApplication;
            if (app == null)
            {
                return;
            }

            // The drawing is cached for UpdateConstraintsGrid and RemoveConstraint. It is
            // refreshed on every hint, even when the grid is not rebuilt.
            this._activeDrawing = app.ActiveDrawing;
            if (this._activeDrawing == null)
            {
                return; // no active drawing, nothing to do;
            }

            // Only a full update (a tool switch) rebuilds the grid; other hints leave the rows as they are.
            if (uh == DxAPIUpdateHint.All)
            {
                // Order matters: detail views are reset, all rows are cleared, the table is
                // refilled from the drawing, and only then is the grid's selection read back.
                InitSelectedConstraint();
                this._dataSet.Clear();
                this.UpdateConstraintsGrid();
                this.UpdateSelectedConstraint();
            }
        }

        /// <summary>
        /// Fill in the constraint grid.
        /// </summary>
        private void UpdateConstraintsGrid()
        {
            DataRow row = null;
            // A null list leaves the table as it is (already cleared by UpdateData) and skips the
            // button update.
            List<DxAPI.Constraint> layoutConstraints = this._activeDrawing.GetLayoutConstraints();
            if (layoutConstraints == null)
            {
                return;
            }

            foreach (DxAPI.Constraint constraint in layoutConstraints)
            {
                // Tables[0] is _dataTable, the only table in the set.
                row = this._dataSet.Tables[0].NewRow();
                row[ColumnsIndices.NAME] = constraint.Name;
                row[ColumnsIndices.PRIORITY] = constraint.Priority;
                // Sets the Active checkbox and the four "+"/"-" layout columns; the constraint
                // object and key follow.
                this.FillSupportedLayout(row, constraint);
                row[ColumnsIndices.CONSTRAINT] = constraint;
                row[ColumnsIndices.SAFE_PTR] = constraint.LookupKey;

                // Rows.Add throws when the key is already present or null. Such a constraint is
                // left out of the grid and the loop goes on.
                try
                {
                    this._dataSet.Tables[0].Rows.Add(row);
                }
                catch (Exception)
                {
                    // Ignore it
                }
            }

            // Buttons are updated after the rows exist, because the Down test compares against the
            // row count.
            UpdateButtons();
        }

        /// <summary>
        /// Fills in the supported layouts columns of the constraint grid.
        /// </summary>
        /// <param name="row"></param>
        /// <param name="constraint"></param>
        private void FillSupportedLayout(DataRow row, DxAPI.Constraint constraint)
        {
            // The factory wraps the constraint so that supported layouts and the active Style can
            // be read.
            LayoutConstraint layoutConstraint = LayoutConstraintFactory.CreateLayoutConstraint(constraint);
            // Each layout column gets "+" when the constraint supports that SynoFenType, otherwise
            // "-".
            if (layoutConstraint.isSupported((int)SynoFenType.symmetricLayout))
            {
                row[ColumnsIndices.SYMMETRIC] = "+";
            }
            else
            {
                row[ColumnsIndices.SYMMETRIC] = "-";
            }
            if (layoutConstraint.isSupported((int)SynoFenType.circularLayout))
            {
                row[ColumnsIndices.CIRCULAR] = "+";
            }
            else
            {
                row[ColumnsIndices.CIRCULAR] = "-";
            }
            if (layoutConstraint.isSupported((int)SynoFenType.hierarchicalLayout))
            {
                row[ColumnsIndices.HIERARCHICAL] = "+";
            }
            else
            {
                row[ColumnsIndices.HIERARCHICAL] = "-";
            }
            if (layoutConstraint.isSupported((int)SynoFenType.orthogonalLayout))
            {
                row[ColumnsIndices.ORTHOGONAL] = "+";
            }
            else
            {
                row[ColumnsIndices.ORTHOGONAL] = "-";
            }
            // Any nonzero Style counts as active; CommitConstraintActiveState writes -1 for active
            // and 0 for inactive, so both methods read the flag the same way.
            if (layoutConstraint.Style != 0)
            {
                row[ColumnsIndices.ACTIVE] = true;
            }
            else
            {
                row[ColumnsIndices.ACTIVE] = false;
            }
        }

        /// <summary>
        /// Update de button availability.\n
        /// Call to UpdateSelectedConstraint() to update the grid for the selected constraint.
        /// </summary>
        private void dataGridViewConstraints_SelectionChanged(object sender, System.EventArgs e)
        {
            // Button states are set before the detail panel, and both follow the new selection.
            UpdateButtons();
            UpdateSelectedConstraint();
        }

        /// <summary>
        /// Show or hide the buttons Up and Down depending upon the row selected.
        /// </summary>
        private void UpdateButtons()
        {
            DataGridViewSelectedRowCollection selectedRows = this.dataGridViewConstraints.SelectedRows;
            if (selectedRows != null)
            {
                // Up needs a row above and Down a row below. For example, with three rows and row
                // 2 selected, Up is enabled and Down is disabled (2 < 2 is false).
                this.buttonUp.Enabled = (selectedRows.Count == 1 && selectedRows[0].Index > 0);
                this.buttonDown.Enabled = (selectedRows.Count == 1 && selectedRows[0].Index < this.dataGridViewConstraints.Rows.Count - 1);
                // Highlight needs any selected row; the designer turns off MultiSelect, so at most
                // one row can be selected.
                this.buttonHighlight.Enabled = selectedRows.Count >= 1;
            }
        }

        /// <summary>
        /// Increase constraint priority.
        /// </summary>
        private void buttonUp_Click(object sender, System.EventArgs e)
        {
            ChangeSelectedConstraintPriority(true);
        }

        /// <summary>
        /// Decrease constraint priority.
        /// </summary>
        private void buttonDown_Click(object sender, System.EventArgs e)
        {
            ChangeSelectedConstraintPriority(false);
        }

        /// <summary>
        /// Change priority of the selected constraint.
        /// </summary>
        private void ChangeSelectedConstraintPriority(bool bIncrease)
        {
            DataGridViewSelectedRowCollection selectedRows = this.dataGridViewConstraints.SelectedRows;
            if (selectedRows == null || selectedRows.Count != 1)
            {
                return;
            }

            DataGridViewRow selectedRow = selectedRows[0];
            DataGridViewRow changedRow = null;
            // The neighbor is the row above when raising priority and the row below when lowering
            // it; at the top or bottom edge there is none, and nothing changes.
            if (bIncrease && selectedRow.Index > 0)
            {
                changedRow = this.dataGridViewConstraints.Rows[selectedRow.Index - 1];
            }
            else if (!bIncrease && this.dataGridViewConstraints.Rows.Count > selectedRow.Index + 1)
            {
                changedRow = this.dataGridViewConstraints.Rows[selectedRow.Index + 1];
            }

            if (changedRow == null)
            {
                return;
            }

            DxAPI.Application app = DxAPI.Application.ActiveApplication;
            if (app == null)
            {
                return;
            }

            string undoMessage = "Change Constraint Priority";
            // Both priority changes happen inside one BeginAction/EndAction pair with the same
            // message. The early returns above all happen before BeginAction.
            app.BeginAction(undoMessage);

            // Both keys are read before any priority changes, because changing the sort column
            // reorders the view and the rows at these indices may then show other constraints.
            string selectedLookupKey = (string)selectedRow.Cells[ColumnsIndices.SAFE_PTR].Value;
            string changedLookupKey = (string)changedRow.Cells[ColumnsIndices.SAFE_PTR].Value;
            // Update constraints in table and inside TS
            this.ChangeConstraintPriority(selectedLookupKey, bIncrease);
            this.ChangeConstraintPriority(changedLookupKey, !bIncrease);
            this.dataGridViewConstraints.Refresh();

            app.EndAction(undoMessage);
        }

        /// <summary>
        /// Change constraint priority.
        /// </summary>
        /// <param name="lookupKey"></param>
        /// <param name="bIncrease"></param>
        private void ChangeConstraintPriority(string lookupKey, bool bIncrease)
        {
            // Update table
            DataRow row = this._dataTable.Rows.Find(lookupKey);
            // Priority is read from the table, not from the constraint; table and constraint are
            // kept equal by writing both below.
            int priority = (int)row[ColumnsIndices.PRIORITY];
            if (bIncrease)
            {
                // A smaller number sorts higher in the ascending view, so raising priority
                // subtracts one.
                priority = priority - 1;
            }
            else
            {
                priority = priority + 1;
            }

            row[ColumnsIndices.PRIORITY] = priority;
            // Update TS
            Constraint constraint = (Constraint)(row[ColumnsIndices.CONSTRAINT]);
            // The same value goes to the constraint in the drawing, so a later rebuild from the
            // drawing gives the same order.
            constraint.SetPriority(priority, true);

            this.dataGridViewConstraints.Refresh();
        }

        /// <summary>
        /// Remove selected constraint from the active drawing.
        /// </summary>
        private void dataGridViewConstraints_UserDeletingRow(object sender, DataGridViewRowCancelEventArgs e)
        {
            // If the user confirms, the constraint is removed from the drawing and the grid then
            // deletes the bound row itself. Cancel sets e.Cancel and keeps the row.
            DialogResult dialogRes = MessageBox.Show(Properties.Resources.IDS_CONSTRAINT_REMOVE, Properties.Resources.IDS_SOLBETIA_DESIGN_XPERT, MessageBoxButtons.OKCancel, MessageBoxIcon.Warning);
            if (dialogRes == DialogResult.OK)
            {
                // _selectedConstraint is the constraint of the row most recently picked up through
                // SelectionChanged.
                this.RemoveConstraint(this._selectedConstraint);
            }
            else
            {
                e.Cancel = true;
            }

            // Focus goes back to the grid after the message box closes.
            this.dataGridViewConstraints.Focus();
        }

        /// <summary>
        /// Remove <c>constraint</c> from the active drawing.\n
        /// Update data in controls.
        /// </summary>
        /// <param name="constraint">
        /// Constraint to remove.
        /// </param>
        /// <returns>
        /// <c>true</c> if the remove operation is successfully perfomed.
        /// </returns>
        private bool RemoveConstraint(DxAPI.Constraint constraint)
        {
            DxAPI.Application app = DxAPI.Application.ActiveApplication;
            if (app == null)
            {
                return false;
            }

            string undoMessage = "Delete Constraint";
            app.BeginAction(undoMessage);
            // Removal runs inside its own undo action; the DataTable row is not touched here, and
            // the caller removes it.
            this._activeDrawing.RemoveConstraint(constraint, false);
            app.EndAction(undoMessage);

            // The detail panel is synchronized with the grid's selection after the removal.
            this.UpdateSelectedConstraint();

            // The current cell moves to the name cell of the remaining selected row, or is cleared
            // when there is none. Returns false only when there is no active application.
            DataGridViewSelectedRowCollection selectedRows = this.dataGridViewConstraints.SelectedRows;
            if (selectedRows != null && selectedRows.Count == 1)
            {
                DataGridViewRow selectedRow = selectedRows[0];
                this.dataGridViewConstraints.CurrentCell = selectedRow.Cells[ColumnsIndices.NAME];
            }
            else
            {
                this.dataGridViewConstraints.CurrentCell = null;
            }

            return true;
        }

        /// <summary>
        /// Removes the selected constraint without a grid key event: it asks for confirmation,
        /// removes the constraint from the drawing, then deletes its DataRow directly.
        /// </summary>
        public void RemoveSelectedConstraintRow()
        {
            // A local copy is kept because RemoveConstraint calls UpdateSelectedConstraint, which
            // can replace _selectedConstraint.
            DxAPI.Constraint selectedConstraint = _selectedConstraint;
            if (selectedConstraint == null)
            {
                return;
            }

            DialogResult dialogRes = MessageBox.Show(Properties.Resources.IDS_CONSTRAINT_REMOVE, Properties.Resources.IDS_SOLBETIA_DESIGN_XPERT, MessageBoxButtons.OKCancel, MessageBoxIcon.Warning);
            if (dialogRes == DialogResult.OK)
            {
                if (RemoveConstraint(selectedConstraint))
                {
                    // The row is found by its primary key; if it is no longer in the table, there
                    // is nothing left to remove.
                    DataRow row = this._dataTable.Rows.Find(selectedConstraint.LookupKey);

                    if (row == null)
                    {
                        return;
                    }

                    this._dataTable.Rows.Remove(row);
                    // After the row is gone the selection may point at another row, so the detail
                    // panel is updated again.
                    this.UpdateSelectedConstraint();
                }
            }

            this.dataGridViewConstraints.Focus();
        }

        /// <summary>
        /// If the user clicks in the cell with column ActiveColumn,
        /// call EndEdit() to commit the changes.
        /// </summary>
        private void dataGridViewConstraints_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {

            if (e.RowIndex < 0)
            {
                return;
            }

            // A checkbox click ends the edit at once, so CellEndEdit commits the active state
            // without the user leaving the cell.
            if (e.ColumnIndex == ColumnsIndices.ACTIVE)
            {
                this.dataGridViewConstraints.EndEdit();
            }
        }

        /// <summary>
        /// Commit everything after editing.
        /// </summary>
        private void dataGridViewConstraints_CellEndEdit(object sender, DataGridViewCellEventArgs e)
        {
            if (e.RowIndex < 0)
            {
                return;
            }

            // The edited row's lookup key comes from the hidden SafePtr cell. Only Active and Name
            // edits are committed, because the other visible columns are read-only.
            string safePtr = this.dataGridViewConstraints.Rows[e.RowIndex].Cells[ColumnsIndices.SAFE_PTR].Value.ToString();
            switch (e.ColumnIndex)
            {
                case ColumnsIndices.ACTIVE:
                    {
                        CommitConstraintActiveState(safePtr);
                        break;
                    }
                case ColumnsIndices.NAME:
                    {
                        CommitConstraintName(safePtr);
                        break;
                    }
            }
        }

        /// <summary>
        /// Commit constraint name update.
        /// </summary>
        /// <param name="safePtr"></param>
        private bool CommitConstraintName(string safePtr)
        {
            DxAPI.Application app = DxAPI.Application.ActiveApplication;
            if (app == null)
            {
                return false;
            }

            // Find the corrresponding row
            DataRow row = this._dataTable.Rows.Find(safePtr);
            if (row == null)
            {
                return false;
            }

            if (row[ColumnsIndices.NAME] == null)
            {
                return false;
            }

            Constraint constraint = (Constraint)row[ColumnsIndices.CONSTRAINT];
            if (constraint == null)
            {
                return false;
            }

            // An empty name (DBNull in the cell, for example after clearing the text) is replaced
            // by the constraint's current name and not committed.
            if (row[ColumnsIndices.NAME] is DBNull)
            {
                row[ColumnsIndices.NAME] = constraint.Name;
                return false;
            }

            string newName = (string)row[ColumnsIndices.NAME];

            // A name equal to the current one creates no undo step. The method returns true both
            // when it renames and when nothing changed.
            if (constraint.Name != newName)
            {
                string undoMessage = "Change Constraint Name";
                app.BeginAction(undoMessage);
                constraint.SetName(newName, true);
                // The detail header label follows the new name right away.
                this.labelConstraintInstanceName.Text = newName;
                app.EndAction(undoMessage);
            }

            return true;
        }

        /// <summary>
        /// Commit constraint active state.
        /// </summary>
        /// <param name="safePtr"></param>
        private void CommitConstraintActiveState(string safePtr)
        {
            DxAPI.Application app = DxAPI.Application.ActiveApplication;
            if (app == null)
            {
                return;
            }

            string undoMessage = "Activate Constraint";
            app.BeginAction(undoMessage);

            // Find the corrresponding row
            DataRow row = this._dataTable.Rows.Find(safePtr);
            if (row == null)
            {
                return;
            }

            // The checkbox value, already changed by the edit, decides the new Style.
            bool isActive = (bool)row[ColumnsIndices.ACTIVE];
            Constraint constraint = (Constraint)row[ColumnsIndices.CONSTRAINT];
            LayoutConstraint layoutConstraint = LayoutConstraintFactory.CreateLayoutConstraint(constraint);
            if (isActive)
            {
                // -1 marks the constraint active and 0 inactive, the convention
                // FillSupportedLayout reads back.
                layoutConstraint.Style = -1;
            }
            else
            {
                layoutConstraint.Style = 0;
            }

            // The wrapper writes its attributes, including the new Style, into the xml string,
            // which SetXML stores on the constraint.
            string xml = "";
            layoutConstraint.attrsToXml(ref xml);
            constraint.SetXML(xml, true);

            app.EndAction(undoMessage);
        }

        /// <summary>
        /// Update selected constraint and grid for the selected constraint.
        /// </summary>
        private void UpdateSelectedConstraint()
        {
            // deselect case. Reset everthing.
            if (this.dataGridViewConstraints.SelectedRows == null)
            {
                InitSelectedConstraint();
                return;
            }

            // current is null when no row or more than one row is selected.
            Constraint current = this.GetSelectedConstraint();
            // If the selected row still holds the same constraint (same LookupKey), the detail
            // controls are left as they are.
            if (this._selectedConstraint != null
            && current != null
            && this._selectedConstraint.LookupKey == current.LookupKey)
            {
                return; // the new selected row corresponds to the one already managed, so nothing to do
            }

            // The new constraint is stored, and the detail area is reset before a matching control
            // is filled. A null selection leaves the area empty.
            this._selectedConstraint = current;
            InitSelectedConstraint();
            if (this._selectedConstraint != null)
            {
                this.UpdateActiveConstraint(this._selectedConstraint);
            }
        }

        /// <summary>
        /// Update the active constraint with the new selected constraint.\n
        /// Show the associated grid, depending upon the constraint subType.\n
        /// Fill in the grid data.
        /// </summary>
        /// <param name="constraint">
        /// The active constraint.
        /// </param>
        private void UpdateActiveConstraint(DxAPI.Constraint constraint)
        {
            // Show constraint type name
            string constraintTypeName = "";
            // Picks the type caption from the layout subtype; an unknown subtype leaves the
            // caption empty, so the label shows only ":".
            switch (constraint.LayoutSubType)
            {
                case DxAPILayoutConstraintType.ClosedGroup:
                    {
                        constraintTypeName = "Closed Group Constraint";
                        break;
                    }
                case DxAPILayoutConstraintType.OpenGroup:
                    {
                        constraintTypeName = "Open Group Constraint";
                        break;
                    }
                case DxAPILayoutConstraintType.SeparateGroup:
                    {
                        constraintTypeName = "Separate Group Constraint";
                        break;
                    }
                case DxAPILayoutConstraintType.FixedPoint:
                    {
                        constraintTypeName = "Relative Position Constraint";
                        break;
                    }
                case DxAPILayoutConstraintType.Alignment:
                    {
                        constraintTypeName = "Alignment Constraint";
                        break;
                    }
            }
            this.labelSelectedConstraint.Text = constraintTypeName + ":";
            this.labelConstraintInstanceName.Text = constraint.Name;

            // InitSelectedConstraint has hidden all three controls before this call, so only the
            // one chosen here is visible and fills the panel. The default case leaves all three
            // hidden.
            switch (constraint.LayoutSubType)
            {
                case DxAPILayoutConstraintType.ClosedGroup:
                case DxAPILayoutConstraintType.OpenGroup:
                case DxAPILayoutConstraintType.SeparateGroup:
                    {
                        // Use the group grid
                        this.groupConstraintControl.Visible = true;
                        this.groupConstraintControl.Dock = DockStyle.Fill;
                        this.groupConstraintControl.FillData(constraint);
                        break;
                    }
                case DxAPILayoutConstraintType.FixedPoint:
                    {
                        // Use the fixed point grid
                        this.fixedPointConstraintControl.Visible = true;
                        this.fixedPointConstraintControl.Dock = DockStyle.Fill;
                        this.fixedPointConstraintControl.FillData(constraint);
                        break;
                    }
                case DxAPILayoutConstraintType.Alignment:
                    {
                        // Use the alignment grid
                        this.alignmentConstraintControl.Visible = true;
                        this.alignmentConstraintControl.Dock = DockStyle.Fill;
                        this.alignmentConstraintControl.FillData(constraint);
                        break;
                    }
                default:
                    {
                        // Hide all constraint views
                        break;
                    }
            }
        }

        /// <summary>
        /// Reset constraints grid and grids visualization.
        /// </summary>
        private void InitSelectedConstraint()
        {
            // Clears the captions, including the designer placeholder text, and hides and undocks
            // every detail control.
            this.labelSelectedConstraint.Text = "";
            this.labelConstraintInstanceName.Text = "";
            this.fixedPointConstraintControl.Visible = false;
            this.fixedPointConstraintControl.Dock = DockStyle.None;
            this.groupConstraintControl.Visible = false;
            this.groupConstraintControl.Dock = DockStyle.None;
            this.alignmentConstraintControl.Visible = false;
            this.alignmentConstraintControl.Dock = DockStyle.None;
        }

        /// <summary>
        /// Return the selected constraint.
        /// </summary>
        /// <returns>
        /// Selected constraint.
        /// </returns>
        private DxAPI.Constraint GetSelectedConstraint()
        {
            DataGridViewSelectedRowCollection selectedRows = this.dataGridViewConstraints.SelectedRows;
            if (selectedRows == null || selectedRows.Count != 1)
            {
                return null;
            }

            DataGridViewRow selectedRow = selectedRows[0];
            // The constraint comes from the hidden Constraint column of the single selected row.
            DxAPI.Constraint constraint = (DxAPI.Constraint)(selectedRow.Cells[ColumnsIndices.CONSTRAINT].Value);
            return constraint;
        }

        /// <summary>
        /// Respond the LayoutConstraintsEvent. Check the fulfillment of the constraints listed in the event parameters and update
        /// <see>dataGridViewConstraints</see> accordingly.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="args"></param>
        private void ConstraintFulfillmentCallBack(object sender, LayoutConstraintsEventArgs args)
        {
            // A hidden control is not updated, and the colors from the last visible update stay as
            // they were.
            if (!this.Visible)
            {
                return;
            }

            if (args.constraints == null)
            {
                return;
            }

            // Old colors are cleared first, so rows not listed in this event, or not active, show
            // neutral cells.
            this.ClearLayoutColumnsStyle();
            foreach (LayoutConstraint layoutConstraint in args.constraints)
            {
                // The event's layout style is converted to the SynoFenType value that isSupported
                // and GetColumnIndex expect.
                int layoutStyle = LayoutManagerConfig.ToSynoFenType(args.layoutStyle);
                // Only active constraints (Style != 0) that support the current layout get a
                // color.
                if (layoutConstraint.isSupported(layoutStyle) && layoutConstraint.Style != 0)
                {
                    try
                    {
                        // The search runs on the sorted binding source, so the position matches
                        // the grid row. A key not in the grid gives -1, and the row lookup throws;
                        // the empty catch absorbs it so the loop continues.
                        int findIndex = this._gridBindingSource.Find(ColumnsNames.SAFE_PTR, layoutConstraint.LookupKey);
                        DataGridViewRow dataGridRow = this.dataGridViewConstraints.Rows[findIndex];
                        // A layout style with no grid column gives -1, and that constraint is
                        // skipped.
                        int layoutColumnIndex = this.GetColumnIndex(layoutStyle);
                        if (layoutColumnIndex < 0)
                        {
                            continue;
                        }

                        // Validity is checked before fulfillment: orange means invalid, light
                        // green fulfilled, light pink not fulfilled, and each comes with a
                        // matching tooltip.
                        if (!layoutConstraint.checkValidity())
                        {
                            dataGridRow.Cells[layoutColumnIndex].Style.BackColor = System.Drawing.Color.Orange;
                            dataGridRow.Cells[layoutColumnIndex].ToolTipText = "Invalid";
                        }
                        else if (layoutConstraint.isFulfilled())
                        {
                            dataGridRow.Cells[layoutColumnIndex].Style.BackColor = System.Drawing.Color.LightGreen;
                            dataGridRow.Cells[layoutColumnIndex].ToolTipText = "Fulfilled";
                        }
                        else
                        {
                            dataGridRow.Cells[layoutColumnIndex].Style.BackColor = System.Drawing.Color.LightPink;
                            dataGridRow.Cells[layoutColumnIndex].ToolTipText = "Not Fulfilled";
                        }
                    }
                    catch
                    {
                    }
                }
            }

            // The grid is repainted once, after all rows are colored.
            this.dataGridViewConstraints.Refresh();
        }

        /// <summary>
        /// Clear preexistent fulfillment check styles in constraints grid.
        /// </summary>
        private void ClearLayoutColumnsStyle()
        {
            if (this.dataGridViewConstraints.Rows == null)
            {
                return;
            }

            foreach (DataGridViewRow dataGridRow in this.dataGridViewConstraints.Rows)
            {
                // The four layout cells of every row go back to ControlLightLight with no tooltip.
                dataGridRow.Cells[ColumnsIndices.SYMMETRIC].Style.BackColor = SystemColors.ControlLightLight;
                dataGridRow.Cells[ColumnsIndices.SYMMETRIC].ToolTipText = "";
                dataGridRow.Cells[ColumnsIndices.CIRCULAR].Style.BackColor = SystemColors.ControlLightLight;
                dataGridRow.Cells[ColumnsIndices.CIRCULAR].ToolTipText = "";
                dataGridRow.Cells[ColumnsIndices.HIERARCHICAL].Style.BackColor = SystemColors.ControlLightLight;
                dataGridRow.Cells[ColumnsIndices.HIERARCHICAL].ToolTipText = "";
                dataGridRow.Cells[ColumnsIndices.ORTHOGONAL].Style.BackColor = SystemColors.ControlLightLight;
                dataGridRow.Cells[ColumnsIndices.ORTHOGONAL].ToolTipText = "";
            }
        }

        /// <summary>
        /// Get grid index column that corresponds to <c>layoutStyle</c>.
        /// </summary>
        /// <param name="layoutStyle"></param>
        /// <returns>
        /// The index of the column.
        /// </returns>
        private int GetColumnIndex(int layoutStyle)
        {
            // -1 is returned for any style other than the four layout types.
            int index = -1;
            switch (layoutStyle)
            {
                case (int)SynoFenType.symmetricLayout:
                    {
                        // The literals 2 to 5 equal ColumnsIndices.SYMMETRIC to ORTHOGONAL and
                        // must change together with them.
                        index = 2;
                        break;
                    }
                case (int)SynoFenType.circularLayout:
                    {
                        index = 3;
                        break;
                    }
                case (int)SynoFenType.hierarchicalLayout:
                    {
                        index = 4;
                        break;
                    }
                case (int)SynoFenType.orthogonalLayout:
                    {
                        index = 5;
                        break;
                    }
            }
            return index;
        }

        /// <summary>
        /// Subscribe to LayoutConstraintsEvent sent by the manager.
        /// </summary>
        /// <param name="manager"></param>
        public void SubscribeToCallbacks(LayoutManager manager)
        {
            // Each call adds the handler again, so subscribing twice runs
            // ConstraintFulfillmentCallBack twice per event.
            manager.constraintFulfillmentCallBacks += ConstraintFulfillmentCallBack;
        }

        public ContextMenuStrip CreateContextMenu()
        {
            ContextMenuStrip contextMenu = new ContextMenuStrip();
            // A new menu is built on each call with a single Highlight entry; the ampersand makes
            // H its access key, and the entry runs OnFlicker.
            contextMenu.Items.Add("&Highlight", Properties.Resources.bulb, OnFlicker);
            return contextMenu;
        }
        private void buttonHighlight_Click(object sender, EventArgs e)
        {
            this.Flicker();
        }
        private void OnFlicker(object sender, EventArgs e)
        {
            this.Flicker();
        }

        private void Flicker()
        {
            // Highlights the selected constraint's shapes in the drawing; with no selection it
            // does nothing.
            if (this._selectedConstraint != null)
            {
                this._selectedConstraint.HighLightShapes();
            }
        }

        private void dataGridViewConstraints_MouseClick(object sender, MouseEventArgs e)
        {
            // Only a right click opens the menu. It needs exactly one selected row, and the click
            // point must lie inside that row's visible rectangle.
            if (e.Button == MouseButtons.Right)
            {
                DataGridViewSelectedRowCollection selectedRows = this.dataGridViewConstraints.SelectedRows;
                if (selectedRows == null || selectedRows.Count != 1)
                {
                    return;
                }
                DataGridViewRow removedRow = selectedRows[0];
                var grid = this.dataGridViewConstraints;
                // true clips the rectangle to the part of the row on screen, so a click outside
                // the visible row shows no menu.
                Rectangle rect = grid.GetRowDisplayRectangle(removedRow.Index, true);
                if (rect.Contains(new Point(e.X, e.Y)))
                {
                    ContextMenuStrip contextMenu = CreateContextMenu();
                    contextMenu.Show(grid, e.X, e.Y);
                }
            }
        }

        #endregion
        #endregion

        #region Private classes
        /// <summary>
        /// Must match the order in which Init adds the DataTable columns, because the grid columns
        /// are generated in that order.
        /// </summary>
        protected class ColumnsIndices
        {
            public const int ACTIVE = 0;
            public const int NAME = 1;
            public const int SYMMETRIC = 2;
            public const int CIRCULAR = 3;
            public const int HIERARCHICAL = 4;
            public const int ORTHOGONAL = 5;
            public const int PRIORITY = 6;
            public const int CONSTRAINT = 7;
            public const int SAFE_PTR = 8;
        }

        /// <summary>
        /// PRIORITY is the sort column of the view and SAFE_PTR is the column searched by
        /// BindingSource.Find; both must equal the DataColumn names in Init.
        /// </summary>
        protected class ColumnsNames
        {
            public const string ACTIVE = "Active";
            public const string NAME = "Name";
            public const string SYMMETRIC = "Symmetric";
            public const string CIRCULAR = "Circular";
            public const string HIERARCHICAL = "Hierarchical";
            public const string ORTHOGONAL = "Orthogonal";
            public const string PRIORITY = "Priority";
            public const string CONSTRAINT = "Constraint";
            public const string SAFE_PTR = "SafePtr";
        }
        #endregion

        #region Variable members and properties

        #region Controls
        private System.ComponentModel.IContainer components;
        TableLayoutPanel tableLayoutPanelConstraints;
        /// <summary>
        /// Bound through _gridBindingSource to the priority-sorted view of _dataTable.
        /// </summary>
        DataGridView dataGridViewConstraints;
        Button buttonDown;
        Button buttonUp;
        GroupConstraintControl groupConstraintControl;
        FixedPointConstraintControl fixedPointConstraintControl;
        AlignmentConstraintControl alignmentConstraintControl;
        SplitContainer splitContainer;
        TableLayoutPanel tableLayoutPanelSelectedConstraint;
        Label labelSelectedConstraint;
        Panel panelSelectedConstraint;
        Panel panelLabels;
        Label labelConstraintInstanceName;
        Button buttonHighlight;
        #endregion
        #region Variables

        /// <summary>
        /// Holds _dataTable as its only table, so Tables[0] elsewhere refers to the same table.
        /// </summary>
        private DataSet _dataSet
        {
            get;
            set;
        }
        private DataTable _dataTable
        {
            get;
            set;
        }
        /// <summary>
        /// Set by UpdateData; UpdateConstraintsGrid reads its constraints and RemoveConstraint
        /// removes from it.
        /// </summary>
        private DxAPI.Drawing _activeDrawing
        {
            get;
            set;
        }
        /// <summary>
        /// Set up in Init over _dataTable.DefaultView; ConstraintFulfillmentCallBack uses its Find
        /// to map lookup keys to grid rows.
        /// </summary>
        private BindingSource _gridBindingSource
        {
            get;
            set;
        }
        /// <summary>
        /// Assigned only in UpdateSelectedConstraint; Delete, RemoveSelectedConstraintRow and
        /// Flicker all act on it.
        /// </summary>
        private DxAPI.Constraint _selectedConstraint
        {
            get;
            set;
        }
        #endregion
        #endregion

        protected override void Dispose(bool disposing)
        {
            // Disposes the component container only when called through Dispose(), not from a
            // finalizer.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Designer generated code


        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.tableLayoutPanelConstraints = new System.Windows.Forms.TableLayoutPanel();
            this.dataGridViewConstraints = new System.Windows.Forms.DataGridView();
            this.buttonDown = new System.Windows.Forms.Button();
            this.buttonUp = new System.Windows.Forms.Button();
            this.buttonHighlight = new System.Windows.Forms.Button();
            this.splitContainer = new System.Windows.Forms.SplitContainer();
            this.tableLayoutPanelSelectedConstraint = new System.Windows.Forms.TableLayoutPanel();
            this.panelSelectedConstraint = new System.Windows.Forms.Panel();
            this.groupConstraintControl = new SynoFen.GroupConstraintControl();
            this.alignmentConstraintControl = new SynoFen.AlignmentConstraintControl();
            this.fixedPointConstraintControl = new SynoFen.FixedPointConstraintControl();
            this.panelLabels = new System.Windows.Forms.Panel();
            this.labelConstraintInstanceName = new System.Windows.Forms.Label();
            this.labelSelectedConstraint = new System.Windows.Forms.Label();
            this.tableLayoutPanelConstraints.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewConstraints)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer)).BeginInit();
            this.splitContainer.Panel1.SuspendLayout();
            this.splitContainer.Panel2.SuspendLayout();
            this.splitContainer.SuspendLayout();
            this.tableLayoutPanelSelectedConstraint.SuspendLayout();
            this.panelSelectedConstraint.SuspendLayout();
            this.panelLabels.SuspendLayout();
            this.SuspendLayout();
            // 
            // tableLayoutPanelConstraints
            // 
            this.tableLayoutPanelConstraints.BackColor = System.Drawing.SystemColors.Window;
            this.tableLayoutPanelConstraints.ColumnCount = 2;
            this.tableLayoutPanelConstraints.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanelConstraints.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 24F));
            this.tableLayoutPanelConstraints.Controls.Add(this.dataGridViewConstraints, 0, 0);
            this.tableLayoutPanelConstraints.Controls.Add(this.buttonDown, 1, 2);
            this.tableLayoutPanelConstraints.Controls.Add(this.buttonUp, 1, 1);
            this.tableLayoutPanelConstraints.Controls.Add(this.buttonHighlight, 1, 0);
            this.tableLayoutPanelConstraints.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanelConstraints.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanelConstraints.Margin = new System.Windows.Forms.Padding(0);
            this.tableLayoutPanelConstraints.Name = "tableLayoutPanelConstraints";
            this.tableLayoutPanelConstraints.RowCount = 3;
            this.tableLayoutPanelConstraints.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 40F));
            this.tableLayoutPanelConstraints.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 28F));
            this.tableLayoutPanelConstraints.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 28F));
            this.tableLayoutPanelConstraints.Size = new System.Drawing.Size(326, 201);
            this.tableLayoutPanelConstraints.TabIndex = 19;
            // 
            // dataGridViewConstraints
            // 
            this.dataGridViewConstraints.BackgroundColor = System.Drawing.SystemColors.Window;
            this.dataGridViewConstraints.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.dataGridViewConstraints.ColumnHeadersHeight = 24;
            this.dataGridViewConstraints.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dataGridViewConstraints.Location = new System.Drawing.Point(0, 0);
            this.dataGridViewConstraints.Margin = new System.Windows.Forms.Padding(0);
            this.dataGridViewConstraints.MultiSelect = false;
            this.dataGridViewConstraints.Name = "dataGridViewConstraints";
            this.dataGridViewConstraints.RowHeadersWidthSizeMode = System.Windows.Forms.DataGridViewRowHeadersWidthSizeMode.DisableResizing;
            this.tableLayoutPanelConstraints.SetRowSpan(this.dataGridViewConstraints, 3);
            this.dataGridViewConstraints.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dataGridViewConstraints.Size = new System.Drawing.Size(302, 201);
            this.dataGridViewConstraints.TabIndex = 7;
            this.dataGridViewConstraints.CellContentClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataGridViewConstraints_CellContentClick);
            this.dataGridViewConstraints.CellEndEdit += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataGridViewConstraints_CellEndEdit);
            this.dataGridViewConstraints.CellPainting += new System.Windows.Forms.DataGridViewCellPaintingEventHandler(this.dataGridViewConstraints_CellPainting);
            this.dataGridViewConstraints.SelectionChanged += new System.EventHandler(this.dataGridViewConstraints_SelectionChanged);
            this.dataGridViewConstraints.UserDeletingRow += new System.Windows.Forms.DataGridViewRowCancelEventHandler(this.dataGridViewConstraints_UserDeletingRow);
            this.dataGridViewConstraints.MouseClick += new MouseEventHandler(this.dataGridViewConstraints_MouseClick);
            // 
            // buttonDown
            // 
            this.buttonDown.BackColor = System.Drawing.SystemColors.Control;
            this.buttonDown.Image = SynoFen.Properties.Resources.Down;
            this.buttonDown.Location = new System.Drawing.Point(302, 68);
            this.buttonDown.Margin = new System.Windows.Forms.Padding(0);
            this.buttonDown.Name = "buttonDown";
            this.buttonDown.Size = new System.Drawing.Size(24, 24);
            this.buttonDown.TabIndex = 19;
            this.buttonDown.UseVisualStyleBackColor = false;
            this.buttonDown.Click += new System.EventHandler(this.buttonDown_Click);
            // 
            // buttonUp
            // 
            this.buttonUp.BackColor = System.Drawing.SystemColors.Control;
            this.buttonUp.Image = SynoFen.Properties.Resources.Up;
            this.buttonUp.Location = new System.Drawing.Point(302, 40);
            this.buttonUp.Margin = new System.Windows.Forms.Padding(0);
            this.buttonUp.Name = "buttonUp";
            this.buttonUp.Size = new System.Drawing.Size(24, 24);
            this.buttonUp.TabIndex = 8;
            this.buttonUp.UseVisualStyleBackColor = false;
            this.buttonUp.Click += new System.EventHandler(this.buttonUp_Click);
            // 
            // buttonHighlight
            // 
            this.buttonHighlight.Image = SynoFen.Resource.Lightning;
            this.buttonHighlight.Location = new System.Drawing.Point(302, 0);
            this.buttonHighlight.Margin = new System.Windows.Forms.Padding(0);
            this.buttonHighlight.Name = "buttonHighlight";
            this.buttonHighlight.Size = new System.Drawing.Size(24, 24);
            this.buttonHighlight.TabIndex = 20;
            this.buttonHighlight.UseVisualStyleBackColor = true;
            this.buttonHighlight.Click += new System.EventHandler(this.buttonHighlight_Click);
            // 
            // splitContainer
            // 
            this.splitContainer.BackColor = System.Drawing.Color.Transparent;
            this.splitContainer.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer.Location = new System.Drawing.Point(0, 0);
            this.splitContainer.Margin = new System.Windows.Forms.Padding(0);
            this.splitContainer.Name = "splitContainer";
            this.splitContainer.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // splitContainer.Panel1
            // 
            this.splitContainer.Panel1.Controls.Add(this.tableLayoutPanelConstraints);
            // 
            // splitContainer.Panel2
            // 
            this.splitContainer.Panel2.Controls.Add(this.tableLayoutPanelSelectedConstraint);
            this.splitContainer.Size = new System.Drawing.Size(326, 466);
            this.splitContainer.SplitterDistance = 201;
            this.splitContainer.TabIndex = 3;
            // 
            // tableLayoutPanelSelectedConstraint
            // 
            this.tableLayoutPanelSelectedConstraint.ColumnCount = 1;
            this.tableLayoutPanelSelectedConstraint.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanelSelectedConstraint.Controls.Add(this.panelSelectedConstraint, 0, 1);
            this.tableLayoutPanelSelectedConstraint.Controls.Add(this.panelLabels, 0, 0);
            this.tableLayoutPanelSelectedConstraint.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanelSelectedConstraint.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanelSelectedConstraint.Name = "tableLayoutPanelSelectedConstraint";
            this.tableLayoutPanelSelectedConstraint.RowCount = 2;
            this.tableLayoutPanelSelectedConstraint.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tableLayoutPanelSelectedConstraint.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanelSelectedConstraint.Size = new System.Drawing.Size(326, 261);
            this.tableLayoutPanelSelectedConstraint.TabIndex = 3;
            // 
            // panelSelectedConstraint
            // 
            this.panelSelectedConstraint.BackColor = System.Drawing.SystemColors.Window;
            this.panelSelectedConstraint.Controls.Add(this.groupConstraintControl);
            this.panelSelectedConstraint.Controls.Add(this.alignmentConstraintControl);
            this.panelSelectedConstraint.Controls.Add(this.fixedPointConstraintControl);
            this.panelSelectedConstraint.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelSelectedConstraint.Location = new System.Drawing.Point(0, 20);
            this.panelSelectedConstraint.Margin = new System.Windows.Forms.Padding(0);
            this.panelSelectedConstraint.Name = "panelSelectedConstraint";
            this.panelSelectedConstraint.Size = new System.Drawing.Size(326, 241);
            this.panelSelectedConstraint.TabIndex = 1;
            // 
            // groupConstraintControl
            // 
            this.groupConstraintControl.Location = new System.Drawing.Point(45, 21);
            this.groupConstraintControl.Margin = new System.Windows.Forms.Padding(0);
            this.groupConstraintControl.Name = "groupConstraintControl";
            this.groupConstraintControl.Size = new System.Drawing.Size(195, 70);
            this.groupConstraintControl.TabIndex = 0;
            // 
            // alignmentConstraintControl
            // 
            this.alignmentConstraintControl.Location = new System.Drawing.Point(45, 21);
            this.alignmentConstraintControl.Name = "alignmentConstraintControl";
            this.alignmentConstraintControl.Size = new System.Drawing.Size(167, 82);
            this.alignmentConstraintControl.TabIndex = 2;
            // 
            // fixedPointConstraintControl
            // 
            this.fixedPointConstraintControl.Location = new System.Drawing.Point(16, 3);
            this.fixedPointConstraintControl.Name = "fixedPointConstraintControl";
            this.fixedPointConstraintControl.Size = new System.Drawing.Size(205, 77);
            this.fixedPointConstraintControl.TabIndex = 1;
            // 
            // panelLabels
            // 
            this.panelLabels.BackColor = System.Drawing.SystemColors.Window;
            this.panelLabels.Controls.Add(this.labelConstraintInstanceName);
            this.panelLabels.Controls.Add(this.labelSelectedConstraint);
            this.panelLabels.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelLabels.Location = new System.Drawing.Point(3, 1);
            this.panelLabels.Margin = new System.Windows.Forms.Padding(3, 1, 0, 0);
            this.panelLabels.Name = "panelLabels";
            this.panelLabels.Size = new System.Drawing.Size(323, 19);
            this.panelLabels.TabIndex = 2;
            // 
            // labelConstraintInstanceName
            // 
            this.labelConstraintInstanceName.AutoSize = true;
            this.labelConstraintInstanceName.Dock = System.Windows.Forms.DockStyle.Left;
            this.labelConstraintInstanceName.Font = new System.Drawing.Font("Segoe UI", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelConstraintInstanceName.ForeColor = System.Drawing.SystemColors.ControlText;
            this.labelConstraintInstanceName.Location = new System.Drawing.Point(144, 0);
            this.labelConstraintInstanceName.Margin = new System.Windows.Forms.Padding(0);
            this.labelConstraintInstanceName.Name = "labelConstraintInstanceName";
            this.labelConstraintInstanceName.Size = new System.Drawing.Size(82, 17);
            this.labelConstraintInstanceName.TabIndex = 3;
            this.labelConstraintInstanceName.Text = "Actual Name";
            this.labelConstraintInstanceName.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // labelSelectedConstraint
            // 
            this.labelSelectedConstraint.AutoSize = true;
            this.labelSelectedConstraint.Dock = System.Windows.Forms.DockStyle.Left;
            this.labelSelectedConstraint.Font = new System.Drawing.Font("Segoe UI", 9.75F, System.Drawing.FontStyle.Underline, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelSelectedConstraint.ForeColor = System.Drawing.SystemColors.ControlText;
            this.labelSelectedConstraint.Location = new System.Drawing.Point(0, 0);
            this.labelSelectedConstraint.Margin = new System.Windows.Forms.Padding(0);
            this.labelSelectedConstraint.Name = "labelSelectedConstraint";
            this.labelSelectedConstraint.Size = new System.Drawing.Size(144, 17);
            this.labelSelectedConstraint.TabIndex = 0;
            this.labelSelectedConstraint.Text = "Constraint Type Name: ";
            this.labelSelectedConstraint.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // LayoutConstraintsControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Controls.Add(this.splitContainer);
            this.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Margin = new System.Windows.Forms.Padding(0);
            this.Name = "LayoutConstraintsControl";
            this.Size = new System.Drawing.Size(326, 466);
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.LayoutConstraintsControl_Paint);
            this.tableLayoutPanelConstraints.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewConstraints)).EndInit();
            this.splitContainer.Panel1.ResumeLayout(false);
            this.splitContainer.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer)).EndInit();
            this.splitContainer.ResumeLayout(false);
            this.tableLayoutPanelSelectedConstraint.ResumeLayout(false);
            this.panelSelectedConstraint.ResumeLayout(false);
            this.panelLabels.ResumeLayout(false);
            this.panelLabels.PerformLayout();
            this.ResumeLayout(false);
        }
        #endregion

        #endregion

    }
}
