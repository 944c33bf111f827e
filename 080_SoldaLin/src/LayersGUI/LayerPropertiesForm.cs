/*
 * Edits the active drawing's layer constraints in a modal dialog. On load, each layer's name,
 * shape count and visible/print/report/active flags are copied into a DataTable bound to the grid,
 * with the Constraint object kept in a hidden column. New, renamed, re-flagged and removed rows
 * stay only in that table until Apply, which OK also runs while Apply is enabled, replays them on
 * the drawing inside one undoable action and then reloads the table from the drawing. The Apply
 * button's Enabled state serves as the "unsaved changes" flag. The Yes/No answer to the first
 * remove prompt is kept in removeDlgResult and decides how every later removal treats the layer's
 * shapes.
 */
using System;

using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;
using DxAPI;
using Constraint = DxAPI.Constraint;

namespace LayersGUI
{
    public partial class LayerPropertiesForm : Form
    {
        /// <summary>
        /// Name held by the row before a Name cell edit; set in CellBeginEdit and written back in
        /// CellEndEdit when the new name is rejected.
        /// </summary>
        private string nameBeforeEdit;

        /// <summary>
        /// Stays Cancel until the user answers Yes or No to a remove prompt; that answer is then
        /// reused for the rest of the form's life without asking again, and internal_Apply passes
        /// it to RemoveConstraint.
        /// </summary>
        private System.Windows.Forms.DialogResult removeDlgResult = System.Windows.Forms.DialogResult.Cancel;

        public LayerPropertiesForm()
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();
        }

        /// <summary>
        /// Shows the dialog modally and returns its DialogResult as an int, e.g. OK gives 1 and
        /// Cancel gives 2.
        /// </summary>
        public static void Show(ref int dlgRes)
        {

            LayerPropertiesForm dlg = new LayerPropertiesForm();


            DialogResult res = dlg.ShowDialog();

            dlgRes = (int)res;

        }



        #region singel form methods

        /// <summary>
        /// Runs on Load. The grid is set up before the drawing check, so the form still opens with
        /// empty columns when no drawing is active.
        /// </summary>
        private void Init()
        {
            InitGrid();

            DxAPI.Drawing drawing = DxAPI.Project.ActiveDrawing;
            if(null == (PersistentObject)drawing)
            {
                return;
            }

            // With no layers yet, the user is asked for a first one at once; it exists only as a
            // grid row until Apply.
            if(0 == drawing.LayerConstraintsCount)
            {
                AddNewLayer();
            }


            FillData();
        }



        /// <summary>
        /// Builds the table behind the grid. The columns are added in the order Name, #, Visible,
        /// Print, Reports, Active, Constrain, and the cell handlers rely on those indices.
        /// </summary>
        private void InitGrid()
        {
            #region Init Data Tables

            //init data tables
            dataTable = new DataTable();
            dataSet = new DataSet();
            dataSet.Tables.Add(dataTable);


            DataColumn dc = new DataColumn("Name");
            dc.ReadOnly = false;
            dataTable.Columns.Add(dc);


            // Holds the layer's shape count and is filled from Shapes.Count.
            dc = new DataColumn("#");
            dataTable.Columns.Add(dc);
            dc.DataType = System.Type.GetType("System.Int16");
            dc.ReadOnly = false;

            dc = new DataColumn("Visible");
            dataTable.Columns.Add(dc);
            dc.DataType = System.Type.GetType("System.Boolean");
            dc.ReadOnly = false;

            dc = new DataColumn("Print");
            dataTable.Columns.Add(dc);
            dc.DataType = System.Type.GetType("System.Boolean");
            dc.ReadOnly = false;

            dc = new DataColumn("Reports");
            dataTable.Columns.Add(dc);
            dc.DataType = System.Type.GetType("System.Boolean");
            dc.ReadOnly = false;


            dc = new DataColumn("Active");
            dataTable.Columns.Add(dc);
            dc.DataType = System.Type.GetType("System.Boolean");
            dc.ReadOnly = false;

            // Holds the Constraint the row edits. DBNull marks a row that internal_Apply still has
            // to create in the drawing.
            dc = new DataColumn("Constrain");
            dataTable.Columns.Add(dc);
            dc.DataType = typeof(DxAPI.Constraint);

            #endregion END Init Data Tables

            // The grid generates its columns from the view in table order, which gives index 0
            // Name, 2 Visible and 5 Active as used in CellValueChanged.
            dataGridViewLayerProperties.DataSource = dataTable.DefaultView;

            dataGridViewLayerProperties.Columns["Constrain"].Visible = false;

            for (int i = 0; i < dataGridViewLayerProperties.Columns.Count; i++)
            {
                DataGridViewColumn col = dataGridViewLayerProperties.Columns[i];
                // Only the Name column stretches to fill the width; the other columns stay as
                // narrow as their headers and are centered.
                if (i == 0)
                {
                    col.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
                }
                else
                {
                    col.AutoSizeMode = DataGridViewAutoSizeColumnMode.ColumnHeader;
                    col.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;

                }

            }
        }

        /// <summary>
        /// Empties the table so a following FillData does not duplicate rows.
        /// </summary>
        private void ClearData()
        {
            dataSet.Tables[0].Rows.Clear();
        }


        /// <summary>
        /// Fill the grid with all layers
        /// </summary>
        private bool FillData()
        {
            DxAPI.Drawing drawing = DxAPI.Project.ActiveDrawing;
            if (null == (PersistentObject)drawing)
            {
                return false;
            }


            // Rows are only appended here, never cleared, so a reload must call ClearData first. A
            // missing drawing or list returns false and leaves the grid as it was.
            List<Constraint> layerConstraints = drawing.GetLayerConstraints();
            if(null == layerConstraints)
            {
                return false;
            }
            
            foreach(Constraint layer in layerConstraints)
            {
                AddLayerToGrid(layer);
            }
            return true;
           
        }

        /// <summary>
        /// Copies one existing layer into a new row and keeps the Constraint itself in the hidden
        /// column, so Apply can tell existing layers from new ones. It returns false and adds
        /// nothing when the layer, its shape list or the table is missing.
        /// </summary>
        private bool AddLayerToGrid(Constraint layer)
        {
            if( (null == (PersistentObject)layer) || (null == layer.Shapes) ||
                (null == dataSet) || (null == dataSet.Tables[0]) || (null == dataSet.Tables[0].Rows))
            {
                return false;
            }

            DataRow dataRow = dataSet.Tables[0].NewRow();

            if(null == dataRow)
            {
                return false;
            }
            dataRow["Name"] = layer.Name;
            dataRow["#"] = layer.Shapes.Count;
            dataRow["Visible"] =layer.Visible;
            dataRow["Print"] = layer.Printable;
            dataRow["Reports"] = layer.Reportable;
            dataRow["Active"] = layer.Active;
            dataRow["Constrain"] = layer;


            dataSet.Tables[0].Rows.Add(dataRow);
            return true;


        }

        /// <summary>
        /// Adds a row for a layer that does not exist in the drawing yet, with no shapes, visible,
        /// printable, reportable and not active.
        /// </summary>
        private bool AddNewLayerToGrid(string layerName)
        {
            // An empty name adds nothing and returns false, which also ends AddNewLayer's prompt
            // loop with false.
            if(string.Empty == layerName)
            {
                return false;
            }

            DataRow dataRow = dataSet.Tables[0].NewRow();
            dataRow["Name"] = layerName;
            dataRow["#"] = 0;
            dataRow["Visible"] = true;
            dataRow["Print"] = true;
            dataRow["Reports"] = true;
            dataRow["Active"] = false;
            dataRow["Constrain"] = DBNull.Value;


            dataSet.Tables[0].Rows.Add(dataRow);
            buttonApply.Enabled = true;

            // Makes Enter press Apply now that there is something to apply; the other edit paths
            // do the same.
            this.AcceptButton = buttonApply;
            return true;

        }

        /// <summary>
        /// Shows and handles the new layer dialog
        /// </summary>
        private bool AddNewLayer()
        {
            DxAPI.Drawing drawing = DxAPI.Project.ActiveDrawing;

            if (null == (PersistentObject)drawing)
            {
                return false;
            }

            NewLayerForm dlg;

            // Keeps asking until the user cancels or gives a name that IsLayerExist does not find,
            // showing a warning after each taken name.
            while (true)
            {
                dlg = new NewLayerForm();

                DialogResult dlgRes = dlg.ShowDialog();

                if (DialogResult.OK != dlgRes)
                {
                    break;
                }
                if (!IsLayerExist(drawing, dlg.LayerName))
                {
                    return AddNewLayerToGrid(dlg.LayerName);
                }
                else
                {
                    MessageBox.Show("The name '" + dlg.LayerName + "' already in use. Choose another name.",
                                    "New Layer", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                }

            }

            // Cancelling the prompt counts as success even though nothing was added.
            return true;
        }

        /// <summary>
        /// Checks if the given layer name already exists,
        /// either in the drawing or in the grid
        /// </summary>
        private bool IsLayerExist(Drawing drawing, string newLayerName)
        {
            // The drawing lookup also finds layers whose rows were removed but not yet applied, so
            // their names still count as taken.
            Constraint constrain = drawing.GetLayerConstraintByName(newLayerName);

            bool bIsExist = (null != (PersistentObject)constrain);

            //check if exist yet a grid (list before apply!)
            if(!bIsExist)
            {
                foreach (DataRow dr in this.dataSet.Tables[0].Rows)
                {
                    string name = dr["Name"] as string;

                    // The grid rows are compared ignoring case, so "Wall" is taken when a row is
                    // named "wall".
                    if (bIsExist = (0 == string.Compare(name, newLayerName, true)))
                        break;
                }
            }



            return bIsExist;
        }



        /// <summary>
        /// Import the properties wizard perfomr all the actions required
        /// to perform the command:
        ///		Create new layer
        ///		Remove Layers
        ///		Rename
        ///		Visibility/Printability/Reportability / Active
        /// </summary>
        private bool Apply()
        {
            DxAPI.Application dxApp = null;
            bool bActionOpen = false;
            try
            {
                dxApp = DxAPI.Application.ActiveApplication;
                // Begin and End with the same name wrap every change as one undoable action. If
                // internal_Apply throws, the action is still ended, the error is shown and false
                // is returned.
                dxApp.BeginAction("GLayerProperties");
                bActionOpen = true;

                //let the function do the action
                internal_Apply();

                // The flag is cleared before EndAction so that, if EndAction itself throws, the
                // catch block does not end the action a second time.
                bActionOpen = false;
                dxApp.EndAction("GLayerProperties");
            }
            catch (Exception ex)
            {
                if (bActionOpen)
                {
                    dxApp.EndAction("GLayerProperties");
                }
                MessageBox.Show("The layer changes could not be applied.\n" + ex.Message, "Layer Properties",
                                MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }

            return true;
        }



        /// <summary>
        /// Do the apply action
        /// </summary>
        private bool internal_Apply()
        {
            // Its first pass brings each row into the drawing; its second pass removes drawing
            // layers that no row names any more. A false return skips the reload and leaves Apply
            // enabled, although changes made to earlier rows stay in the drawing.
            DxAPI.Drawing drawing = DxAPI.Project.ActiveDrawing;

            if (null == (PersistentObject)drawing)
            {
                return false;
            }

            //rename/add/set visibility/set reportability/set printbility/set Active
            foreach (DataRow row in this.dataSet.Tables[0].Rows)
            {
                string strEditingName = row["Name"] as string;
                DxAPI.Constraint constraint = null;

                if (DBNull.Value != row["Constrain"])
                {
                    constraint = (DxAPI.Constraint)row["Constrain"];

                }
                //add
                if (null == (PersistentObject)constraint)
                {
                    // The row has no Constraint yet, so the layer is created under the row's
                    // current name; the rename step then finds matching names and does nothing.
                    constraint = drawing.AddLayerConstraint(strEditingName);
                    if (null == (PersistentObject)constraint)
                    {
                        return false;
                    }

                }

                //rename
                if (strEditingName != constraint.Name)
                {
                    // For an existing layer the grid name is the only record of a rename, so any
                    // difference from the drawing's name is written back.
                    constraint.SetName(strEditingName, true);
                }

                if (null != (PersistentObject)constraint)
                {
                    bool bVisible = (bool)row["Visible"];
                    constraint.SetVisibility(bVisible, true);

                    bool bPrint = (bool)row["Print"];
                    constraint.SetPrintability(bPrint, true);

                    bool bReport = (bool)row["Reports"];
                    constraint.SetReportability(bReport, true);

                    bool bActive = (bool)row["Active"];
                    constraint.SetActive(bActive, true);

                }

            }



            // Each drawing layer is looked for by exact name among the rows, case-sensitive,
            // unlike the case-insensitive check in IsLayerExist. The list is walked from the end.
            List<DxAPI.Constraint> constraintArr = drawing.GetLayerConstraints();

            for (int i = constraintArr.Count - 1; i >= 0; i--)
            {
                Constraint constraint = constraintArr[i];

                if (null == (PersistentObject)constraint)
                {
                    continue;
                }

                string strConstraintName = constraint.Name;
                bool bFoundConstarin = false;

                foreach (DataRow dr in this.dataSet.Tables[0].Rows)
                {
                    string name = dr["Name"] as string;

                    if (name == strConstraintName)
                    {
                        //found the constraint inside the new data , continue withe next constraint
                        bFoundConstarin = true;
                        break;
                    }
                }

                //value was not found
                if (!bFoundConstarin)
                {
                    // A layer is only removed after the user has answered Yes or No, and the
                    // answer sets the second RemoveConstraint argument (Yes passes true, No passes
                    // false); while the answer is still Cancel, unmatched layers are kept.
                    if (removeDlgResult == DialogResult.No)
                    {
                        drawing.RemoveConstraint(constraint, false);
                    }
                    else if (removeDlgResult == DialogResult.Yes)
                    {
                        drawing.RemoveConstraint(constraint, true);
                    }
                }

                // With the checkbox set, every layer reported as empty is removed as well, whether
                // or not it still has a row.
                if (checkBoxRemoveEmptyLayers.Checked && constraint.IsEmpty)
                {
                    drawing.RemoveConstraint(constraint, false);
                }

            }


            // Reloads from the drawing, so new rows now carry their Constraint and the shape
            // counts are fresh.
            ClearData();
            FillData();


            // Unchecking fires CheckedChanged, which enables Apply, so Apply must be disabled
            // after this line for the dialog to read as clean.
            this.checkBoxRemoveEmptyLayers.Checked = false;
            this.buttonApply.Enabled = false;


            drawing.Invalidate();
            return true;
        }
        #endregion END signel form methods

        #region properties

        /// <summary>
        /// Set once in InitGrid; dataTable is the same object as dataSet.Tables[0], which the other
        /// methods use.
        /// </summary>
        private DataSet dataSet
        {
            get;
            set;
        }

        private DataTable dataTable
        {
            get;
            set;

        }

        #endregion properties

        #region button handlers
        /// <summary>
        /// Closes without applying, so rows edited since the last Apply are dropped.
        /// </summary>
        private void buttonCancel_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
            Close();
        }

        /// <summary>
        /// Pending changes are applied first; if Apply fails the dialog stays open so the user can
        /// see the error and retry or cancel.
        /// </summary>
        private void buttonOK_Click(object sender, EventArgs e)
        {
            if (buttonApply.Enabled)
            {
                if (!Apply())
                {
                    return;
                }
            }

            DialogResult = DialogResult.OK;
            Close();
        }

        private void buttonNewLayer_Click(object sender, EventArgs e)
        {
            AddNewLayer();
        }


        private void buttonApply_Click(object sender, EventArgs e)
        {
            Apply();
        }

        private void buttonRemoveLayer_Click(object sender, EventArgs e)
        {
            RemoveLayer();
        }



        #endregion END button handlers

        #region dataGridViewLayerProperties handlers


        /// <summary>
        /// Removes the selected row from the grid only; internal_Apply later removes the layer from
        /// the drawing because its name no longer appears in the table.
        /// </summary>
        private void RemoveLayer()
        {
            int nIndex = dataGridViewLayerProperties.Rows.GetFirstRow(DataGridViewElementStates.Selected);

            if (-1 == nIndex)
            {
                return;
            }


            // The prompt is shown only while no Yes/No answer is stored; if the user cancels it,
            // nothing is removed and removeDlgResult stays Cancel, so the next removal asks again.
            if (DialogResult.Cancel != removeDlgResult || (removeDlgResult =
                MessageBox.Show("Removing this layer could delete all shapes\n belonging to it. Remove the layer with shapes ?", "Layer Properties",
                                      MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question)) != DialogResult.Cancel)
            {
                // MultiSelect is off, so at most one row is selected and this loop normally
                // removes a single row.
                while (nIndex <= dataGridViewLayerProperties.Rows.GetLastRow(DataGridViewElementStates.Selected) &&
                       nIndex > -1)
                {
                    dataGridViewLayerProperties.Rows.RemoveAt(nIndex);

                    nIndex = dataGridViewLayerProperties.Rows.GetNextRow(nIndex, DataGridViewElementStates.Selected);
                }
            }
            else
            {
                return;
            }

            buttonApply.Enabled = true;

            this.AcceptButton = buttonApply;


        }




        /// <summary>
        /// Any toggle counts as a pending change, including a box that was checked and then
        /// unchecked again.
        /// </summary>
        private void checkBoxRemoveEmptyLayers_CheckedChanged(object sender, EventArgs e)
        {
            buttonApply.Enabled = true;
        }


        /// <summary>
        /// Handles the Delete key in the grid with the same stored-answer rule as RemoveLayer: the
        /// delete is cancelled only when the prompt is shown and answered Cancel.
        /// </summary>
        private void dataGridViewLayerProperties_UserDeletingRow(object sender, DataGridViewRowCancelEventArgs e)
        {

            if (DialogResult.Cancel == removeDlgResult && (removeDlgResult = MessageBox.Show("Removing this layer could delete all shapes\n belonging to it. Remove the layer with shapes ?", "Layer Properties", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question)) == DialogResult.Cancel)
            {
                e.Cancel = true;
                return;
            }

            e.Cancel = false;
            buttonApply.Enabled = true;

            this.AcceptButton = buttonApply;
        }


        #endregion END dataGridViewLayerProperties handlers

        private void LayerPropertiesForm_Load(object sender, EventArgs e)
        {
            Init();
        }

        /// <summary>
        /// Only Name and # sort on a header click. The other columns are set to Programmatic
        /// sorting with no branch here, so clicking their headers does nothing.
        /// </summary>
        private void dataGridViewLayerProperties_ColumnHeaderMouseClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            DataGridViewColumn column = dataGridViewLayerProperties.Columns[e.ColumnIndex];

            if (dataGridViewLayerProperties.Columns["Name"] == column ||
                 dataGridViewLayerProperties.Columns["#"] == column)
            {
                DataGridViewColumn newColumn = dataGridViewLayerProperties.SortedColumn;
                ListSortDirection direction;


                if (newColumn != null)
                {
                    // Clicking the same column while it is ascending turns it to descending; any
                    // other case sorts ascending. Example: Name, Name, Name gives ascending,
                    // descending, ascending, and clicking # afterwards clears the glyph on Name
                    // and sorts # ascending.
                    if ((newColumn == column) &&
                        (dataGridViewLayerProperties.SortOrder == System.Windows.Forms.SortOrder.Ascending))
                    {
                        direction = ListSortDirection.Descending;
                    }
                    else
                    {
                        direction = ListSortDirection.Ascending;
                        newColumn.HeaderCell.SortGlyphDirection = SortOrder.None;
                    }
                }
                else
                {
                    direction = ListSortDirection.Ascending;
                }

                dataGridViewLayerProperties.Sort(column, direction);
                column.HeaderCell.SortGlyphDirection =
                    direction == ListSortDirection.Ascending ?
                    SortOrder.Ascending : SortOrder.Descending;
            }

        }

        /// <summary>
        /// Programmatic mode stops the grid from sorting on header clicks by itself, so the header
        /// handler alone decides the sort and the glyph.
        /// </summary>
        private void dataGridViewLayerProperties_DataBindingComplete(object sender, DataGridViewBindingCompleteEventArgs e)
        {
            dataGridViewLayerProperties.Columns["Name"].SortMode = DataGridViewColumnSortMode.Programmatic;
            dataGridViewLayerProperties.Columns["#"].SortMode = DataGridViewColumnSortMode.Programmatic;
            dataGridViewLayerProperties.Columns["Visible"].SortMode = DataGridViewColumnSortMode.Programmatic;
            dataGridViewLayerProperties.Columns["Print"].SortMode = DataGridViewColumnSortMode.Programmatic;
            dataGridViewLayerProperties.Columns["Reports"].SortMode = DataGridViewColumnSortMode.Programmatic;
            dataGridViewLayerProperties.Columns["Active"].SortMode = DataGridViewColumnSortMode.Programmatic;
            dataGridViewLayerProperties.Columns["Constrain"].SortMode = DataGridViewColumnSortMode.NotSortable;
        }

        /// <summary>
        /// Name edits are handled in CellEndEdit, so column 0 and the header row are skipped here;
        /// any other value change marks the dialog as having pending changes.
        /// </summary>
        private void dataGridViewLayerProperties_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            if ((e.RowIndex == -1) || (e.ColumnIndex == 0))
            {
                return;
            }

            bool bShouldEnableApply = true;

            // Hiding a layer (column 2, Visible) also clears Active, so a hidden layer is never
            // left active.
            if (e.ColumnIndex == 2)
            {
                DataRow dataRow = ((DataRowView)dataGridViewLayerProperties.Rows[e.RowIndex].DataBoundItem).Row;

                bool? visible = dataRow["Visible"] as bool?;

                if (false == visible)
                {
                    dataRow["Active"] = false;
                }
            }


            // Setting Active (column 5) on a hidden layer is undone at once, and the Apply state
            // is left as it was because nothing really changed.
            if (e.ColumnIndex == 5)
            {
                DataRow dataRow = ((DataRowView)dataGridViewLayerProperties.Rows[e.RowIndex].DataBoundItem).Row;

                bool? visible = dataRow["Visible"] as bool?;
                bool? active = dataRow["Active"] as bool?;

                if (false == visible && true == active)
                {
                    dataRow["Active"] = false;
                    bShouldEnableApply = buttonApply.Enabled;
                }
            }
            // This is an assignment inside the condition: Apply becomes enabled or disabled, and
            // the Enter key is bound to Apply only when it is enabled.
            if (buttonApply.Enabled = bShouldEnableApply)
            {
                this.AcceptButton = buttonApply;
            }

        }

        private void dataGridViewLayerProperties_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {
            // Commits a checkbox click right away, so CellValueChanged fires on the click instead
            // of when the cell loses focus.
            dataGridViewLayerProperties.CommitEdit(DataGridViewDataErrorContexts.Commit);

        }

        /// <summary>
        /// Only Name edits are tracked, so only the old name is stored.
        /// </summary>
        private void dataGridViewLayerProperties_CellBeginEdit(object sender, DataGridViewCellCancelEventArgs e)
        {
            if (e.ColumnIndex != 0)
            {
                return;
            }

            DataRow dataRow = ((DataRowView)dataGridViewLayerProperties.Rows[e.RowIndex].DataBoundItem).Row;
            nameBeforeEdit = dataRow["Name"] as string;

        }

        /// <summary>
        /// Checks a finished Name edit against the drawing and the other rows; a taken name is
        /// rolled back to the stored one and leaves the Apply state unchanged.
        /// </summary>
        private void dataGridViewLayerProperties_CellEndEdit(object sender, DataGridViewCellEventArgs e)
        {
            if (e.ColumnIndex != 0)
            {
                return;
            }

            bool bShouldEnableApply = true;

            Drawing drawing = DxAPI.Project.ActiveDrawing;

            if (null == (PersistentObject)drawing)
            {
                return;
            }

            DataRow dataRow = ((DataRowView)dataGridViewLayerProperties.Rows[e.RowIndex].DataBoundItem).Row;
            string newName = dataRow["Name"] as string;
            // The old name is put back before the check so that the row does not match its own new
            // value during IsLayerExist's grid scan.
            dataRow["Name"] = nameBeforeEdit;

            if (IsLayerExist(drawing, newName))
            {
                MessageBox.Show("The name '" + newName + "' is already in use. Choose another name.",
                                "New Layer", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);

                dataRow["Name"] = nameBeforeEdit;
                bShouldEnableApply = buttonApply.Enabled;
            }
            else
            {
                dataRow["Name"] = newName;
            }

            if (buttonApply.Enabled = bShouldEnableApply)
            {
                this.AcceptButton = buttonApply;
            }


        }
        #region helps functions

        private void LayerPropertiesForm_HelpButtonClicked(object sender, CancelEventArgs e)
        {
            RunHelp();
        }

        private void LayerPropertiesForm_HelpRequested(object sender, HelpEventArgs hlpevent)
        {
            RunHelp();
        }
        
        /// <summary>
        /// The title-bar help button and F1 both open the same "Layer Properties" help topic.
        /// </summary>
        private void RunHelp()
        {
            DaldeTix.HelpManager.RunHelp("Layer Properties");
        }

        #endregion
    }
}
