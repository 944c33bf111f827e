/*
 * Edits a mapping from target list columns to value sources: each grid row pairs a target column
 * (and its data type) with a source kind (Static, RegularAttribute or CalcAttribute) and a source
 * value. Initialize stores the caller's dictionaries and lists, builds the controls, fills the
 * grid through ExchangeData(true), and in read-only mode locks everything. In edit mode,
 * EditingControlShowing captures the combo editors, and their selection handlers rebuild the row's
 * value cell to suit the chosen source or the target column's data type. OK validates the rows,
 * rejects duplicate target columns and then replaces RowMetadata with a dictionary rebuilt from
 * the grid. The two "WasSelected" flags are set by user-committed selections and read by the
 * SelectedIndexChanged handlers, so only user picks rebuild cells.
 */
using RenveRix.common;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;

namespace QuaraVo.ui
{   
    public partial class FormFileMetadata : Form
    {
        /// <summary>
        /// Passes straight through to the text box, which exists only after Initialize has run
        /// InitializeComponent; before that, both accessors dereference a null field.
        /// </summary>
        public string Comment { get { return textBoxComment.Text; } set { textBoxComment.Text = value; } }

        /// <summary>
        /// Holds the dictionary passed to Initialize until OK succeeds; SaveDataFromGrid then
        /// replaces it with a new dictionary, so callers must read this property after the dialog
        /// instead of reusing the one they passed in.
        /// </summary>
        public Dictionary<string, ProjectAttrToListColumnPair> RowMetadata { get { return _rowMetadata; } }
        private Dictionary<string, ProjectAttrToListColumnPair> _rowMetadata = null;
        
        /// <summary>
        /// Keyed by target column display name; each entry gives the column's Type and an
        /// AdditionalInfo whose shape depends on the type (a Min/Max dictionary for numbers, a
        /// string list for choices, a user list for people). Indexer lookups here throw if a name
        /// is not a key.
        /// </summary>
        private Dictionary<string, ListColumnMetadata> _listMetadata = null;

        private int _projectId = 0;

        /// <summary>
        /// The editing controls are captured in EditingControlShowing so that selection handlers
        /// can be attached to them; a null field means the next edit of that column captures the
        /// control again and attaches the handlers.
        /// </summary>
        private System.Windows.Forms.ComboBox _sourceCombo = null;
        private System.Windows.Forms.ComboBox _columnCombo = null;
        private System.Windows.Forms.ComboBox _valuesCombo = null;

        /// <summary>
        /// Row-header menu with a single "Delete Row" item; its Tag carries the index of the row
        /// that was clicked.
        /// </summary>
        private System.Windows.Forms.ContextMenu _contextMenu = new System.Windows.Forms.ContextMenu();

        /// <summary>
        /// Attribute names offered as source values; PopulateGrid also uses both lists to drop
        /// stored mappings whose value is no longer among them.
        /// </summary>
        private List<string> _regularAttibutes = null;
        private List<string> _calcAttibutes = null;

        /// <summary>
        /// Set by SelectionChangeCommitted and checked by the matching SelectedIndexChanged
        /// handler, so a cell is rebuilt only after a selection the user made, not after one set in
        /// code.
        /// </summary>
        private bool _columnNameWasSelected = false;
        private bool _sourceTypeWasSelected = false;

        private bool _readonlyMode = false;

        /// <summary>
        /// Tooltip and the time it was last shown, used by _valuesCombo_DrawItem to show the full
        /// text of the highlighted value item and to hide it after a while.
        /// </summary>
        private ToolTip _tooltip = new ToolTip();
        private DateTime _startShowTooltip = DateTime.Now;

        private static bool _wasTooltipDefined = false;

        public FormFileMetadata()
        {
        }

        /// <summary>
        /// Must be called before the form is shown, because the constructor creates no controls.
        /// Returns true on success; on any exception it logs the error, puts its message in errMsg
        /// and returns false. rc is not touched.
        /// </summary>
        public bool Initialize(Dictionary<string, ProjectAttrToListColumnPair> rowMetadata, Dictionary<string,
            ListColumnMetadata> listMetadata, long projectId, List<string> regularAttibutes,
            List<string> calcAttibutes, string comment, bool readonlyMode, out string errMsg, ref Consts.ReturnCode rc)
        {
            errMsg = "";
            try
            {
                // Fields are stored before InitializeComponent and InitGrid, because InitGrid
                // reads _listMetadata and PopulateGrid reads both attribute lists.
                _readonlyMode = readonlyMode;
                _rowMetadata = rowMetadata;
                _listMetadata = listMetadata;
                // Convert.ToInt32 throws OverflowException for an id outside the int range, which
                // ends in the catch below and a false return.
                _projectId = Convert.ToInt32(projectId);
                _regularAttibutes = regularAttibutes;
                _calcAttibutes = calcAttibutes;
                InitializeComponent();
                // InitGrid gives the name and source combo columns their item lists before
                // PopulateGrid writes values, so those values are among the combo items.
                InitGrid();
                ExchangeData(true);
                // The menu item is added here but the menu is only shown from CellMouseClick,
                // which returns early in read-only mode.
                _contextMenu.MenuItems.Add("Delete Row", new System.EventHandler(DeleteRow));
                Comment = comment;
               
                if (_readonlyMode)
                {
                    MakeFormReadOnly();

                }
                else
                {
                    // In edit mode the Source Value header no longer sorts the rows; the Target
                    // Column and Source columns keep the Automatic sort mode set in the designer.
                    dataGridViewMetadata.Columns[ColumnValue.Name].SortMode = DataGridViewColumnSortMode.NotSortable;
                }
                return true;
            }
            catch (Exception e)
            {
                JalreTix.ElterixLogger.Instance.DefaultLogger.WriteError(e);
                errMsg = e.Message;
                return false;
            }
            finally
            {
            }
        }

        /// <summary>
        /// Column index 4 is the help column, fifth in the designer's column order. The Cancel
        /// button, relabeled "OK", becomes the only way to close, and it reports
        /// DialogResult.Cancel.
        /// </summary>
        void MakeFormReadOnly()
        {
            textBoxComment.ReadOnly = true;
            textBoxComment.BackColor = SystemColors.ControlLight;

            dataGridViewMetadata.AllowUserToAddRows = false;
            dataGridViewMetadata.AllowUserToDeleteRows = false;
            dataGridViewMetadata.BackgroundColor = SystemColors.ControlLight;
            Helper.Instance.DisallowGridSort(dataGridViewMetadata);
            foreach (DataGridViewColumn col in dataGridViewMetadata.Columns)
            {
                
                col.DefaultCellStyle.BackColor = SystemColors.ControlLight;
                col.DefaultCellStyle.SelectionBackColor = SystemColors.ControlLight;
                col.DefaultCellStyle.SelectionForeColor = System.Drawing.Color.Black;
            }
            dataGridViewMetadata.RowHeadersVisible = false;
            dataGridViewMetadata.Columns[4].Visible = false;
            buttonOK.Visible = false;
            buttonCancel.Text = "OK";
        }

        /// <summary>
        /// Cancelling the grid's own removal and calling UserDeleteRow makes the Delete key go
        /// through the same RemoveAt path as the context menu.
        /// </summary>
        private void dataGridViewMetadata_UserDeletingRow(object sender, DataGridViewRowCancelEventArgs e)
        {
            e.Cancel = true;
            UserDeleteRow(e.Row.Index);
        }

        /// <summary>
        /// The Tag holds the boxed row index set by CellMouseClick; ToString and int.Parse turn it
        /// back into an int. The Tag is cleared after use.
        /// </summary>
        private void DeleteRow(Object sender, EventArgs e)
        {
            UserDeleteRow(int.Parse(_contextMenu.Tag.ToString()));
            _contextMenu.Tag = "";
        }

        /// <summary>
        /// RemoveAt throws for an index out of range or for the uncommitted new row; such errors
        /// are logged and the grid is left as it was.
        /// </summary>
        private void UserDeleteRow(int rowIdx)
        {
            try
            {
                dataGridViewMetadata.Rows.RemoveAt(rowIdx);
                dataGridViewMetadata.Refresh();
            }
            catch (Exception e)
            {
                JalreTix.ElterixLogger.Instance.DefaultLogger.WriteError(e);
            }
        }

        /// <summary>
        /// A click on a column header (RowIndex -1) is ignored. A click on a row header
        /// (ColumnIndex -1) opens the delete menu at the cursor, converted to grid client
        /// coordinates, unless the row is the new-row placeholder, which cannot be removed. A click
        /// in any other cell resets that cell's back color to white.
        /// </summary>
        private void dataGridViewMetadata_CellMouseClick(object sender, System.Windows.Forms.DataGridViewCellMouseEventArgs e)
        {
            if (_readonlyMode) return;
            if (e.RowIndex < 0) return;
            if (e.ColumnIndex == -1)
            {
                if (dataGridViewMetadata.Rows[e.RowIndex].IsNewRow) return;
                
                _contextMenu.Tag = e.RowIndex;
                System.Drawing.Point p = System.Windows.Forms.Cursor.Position;
                _contextMenu.Show(dataGridViewMetadata, (sender as System.Windows.Forms.DataGridView).PointToClient(System.Windows.Forms.Cursor.Position));
            }
            else
            {
                dataGridViewMetadata.Rows[e.RowIndex].Cells[e.ColumnIndex].Style.BackColor = System.Drawing.Color.White;
            }
        }

        /// <summary>
        /// The Target Column combo lists every key of _listMetadata in the dictionary's enumeration
        /// order. The three source strings must equal the MetadataSourceType member names, because
        /// the handlers and SaveDataFromGrid compare against ToString() of those members.
        /// </summary>
        private void InitGrid()
        {
            //source
            List<string> listSource = new List<string>();
            
            foreach (string col in _listMetadata.Keys)
                listSource.Add(col);

            ColumnName.DataSource = listSource;
            List<string> sourceType = new List<string>() { "Static", "RegularAttribute", "CalcAttribute" };
            ColumnSource.DataSource = sourceType;

            HelpButton.Width = 22;
        }

        /// <summary>
        /// Runs each time a cell editor opens. Column 0 is Target Column, 2 is Source and 3 is
        /// Source Value. Editing column 3 clears the name and source captures, so the next edit of
        /// those columns captures the then-current editor and attaches handlers to it. The value
        /// editor is captured once and only when it is a combo, since a Static value cell can be a
        /// numeric, date or text cell. Any exception here is swallowed.
        /// </summary>
        private void dataGridViewMetadata_EditingControlShowing(Object sender, DataGridViewEditingControlShowingEventArgs e)
        {
            try
            {
                if (_readonlyMode) return;

                if ((sender as DataGridView).CurrentCell.ColumnIndex == 3)
                {
                    _sourceCombo = null;
                    _columnCombo = null;
                }
                if (_valuesCombo == null)
                {
                    if ((sender as DataGridView).CurrentCell.ColumnIndex == 3 && e.Control is System.Windows.Forms.ComboBox)
                    {
                        _valuesCombo = (e.Control as System.Windows.Forms.ComboBox);
                        // Owner drawing lets _valuesCombo_DrawItem paint each item itself and show
                        // the highlighted item's text as a tooltip.
                        _valuesCombo.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
                        _valuesCombo.DrawItem += _valuesCombo_DrawItem;
                    }
                }
                if (_sourceCombo == null)
                {
                    if ((sender as DataGridView).CurrentCell.ColumnIndex == 2)
                    {
                        _sourceCombo = (e.Control as System.Windows.Forms.ComboBox);
                        _sourceCombo.SelectedIndexChanged += _sourceComboBox_SelectIndexChanged;
                        _sourceCombo.SelectionChangeCommitted += _sourceCombo_SelectionChangeCommitted; ;
                    }
                }
                if (_columnCombo == null)
                {
                    if ((sender as DataGridView).CurrentCell.ColumnIndex == 0)
                    {
                        _columnCombo = (e.Control as System.Windows.Forms.ComboBox);
                        _columnCombo.SelectedIndexChanged += _columnComboBox_SelectIndexChanged; ;
                        _columnCombo.SelectionChangeCommitted += _columnCombo_SelectionChangeCommitted; ;
                    }
                    
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// SelectionChangeCommitted is raised only for a selection made by the user; the flag lets
        /// the next SelectedIndexChanged rebuild the row's value cell.
        /// </summary>
        private void _sourceCombo_SelectionChangeCommitted(object sender, EventArgs e)
        {
            _sourceTypeWasSelected = true;
        }

        private void _columnCombo_SelectionChangeCommitted(object sender, EventArgs e)
        {
            _columnNameWasSelected = true;
        }

        /// <summary>
        /// Rebuilds the value cell of the row being edited after the user picks a source kind. The
        /// new kind comes from the editor's formatted value, which already holds the new text
        /// before it is committed to the cell. Static delegates to InitStaticValueCell with an
        /// empty value, which picks a cell type from the row's data type; RegularAttribute and any
        /// other non-empty text (in practice CalcAttribute) get a combo cell bound to the matching
        /// attribute list.
        /// </summary>
        private void _sourceComboBox_SelectIndexChanged(object sender, EventArgs e)
        {
            if (!_sourceTypeWasSelected) return;
            // The editor can also be active while the current cell is in another column; this
            // check limits the rebuild to the Source column.
            if ((sender as DataGridViewComboBoxEditingControl).EditingControlDataGridView.CurrentCell.ColumnIndex != 2)
                return;


            string sourceType = (sender as DataGridViewComboBoxEditingControl).EditingControlFormattedValue.ToString();
            

            if (string.IsNullOrEmpty(sourceType))
                return;

            int curRow = (sender as DataGridViewComboBoxEditingControl).EditingControlRowIndex;

            if (sourceType == ListColumnMetadata.MetadataSourceType.Static.ToString())
            {
                InitStaticValueCell(curRow, "");//reset
            }
            else if (sourceType == ListColumnMetadata.MetadataSourceType.RegularAttribute.ToString())
            {
                // Attribute sources need no date button, so the help cell is blanked first.
                HideHelpButton(curRow);
                dataGridViewMetadata.Rows[curRow].Cells[ColumnValue.Name].ReadOnly = false;
                dataGridViewMetadata.Rows[curRow].Cells[ColumnValue.Name].Style.SelectionBackColor = Color.White;
                dataGridViewMetadata.Rows[curRow].Cells[ColumnValue.Name].Style.SelectionForeColor = Color.White;

                //set the value column for regular attrubutes
                dataGridViewMetadata.Rows[curRow].Cells[3] = new DataGridViewComboBoxCell();
                (dataGridViewMetadata.Rows[curRow].Cells[3] as DataGridViewComboBoxCell).DataSource = _regularAttibutes;
            }
            else
            {
                HideHelpButton(curRow);
                dataGridViewMetadata.Rows[curRow].Cells[ColumnValue.Name].ReadOnly = false;
                dataGridViewMetadata.Rows[curRow].Cells[ColumnValue.Name].Style.SelectionBackColor = Color.White;
                dataGridViewMetadata.Rows[curRow].Cells[ColumnValue.Name].Style.SelectionForeColor = Color.White;

                dataGridViewMetadata.Rows[curRow].Cells[3] = new DataGridViewComboBoxCell();
                (dataGridViewMetadata.Rows[curRow].Cells[3] as DataGridViewComboBoxCell).DataSource = _calcAttibutes;


            }
            _sourceTypeWasSelected = false;

        }
        /// <summary>
        /// Paints each value item as plain text, and when the highlighted item changes shows its
        /// text in a tooltip at the item's bottom-right corner for 1000 ms. The tooltip's Tag
        /// remembers the text last shown; if the same item is still highlighted when it is drawn
        /// again and the Seconds component of the elapsed time is over 2 (for example 3), the
        /// tooltip is hidden. Drawing errors are swallowed.
        /// </summary>
        private void _valuesCombo_DrawItem(object sender, DrawItemEventArgs e)
        {
            try
            {
                // Index is -1 when the combo draws its edit area with no item, so there is no item
                // text to paint.
                if (e.Index < 0)
                    return;

                string message = _valuesCombo.GetItemText(_valuesCombo.Items[e.Index]);

                e.DrawBackground();
                using (System.Drawing.SolidBrush sb = new System.Drawing.SolidBrush(e.ForeColor))
                {
                    e.Graphics.DrawString(message, e.Font, sb, e.Bounds);
                }
                if ((e.State & DrawItemState.Selected) == DrawItemState.Selected)
                {
                    if (_tooltip.Tag == null)
                    {
                        _tooltip.Tag = message;
                        _startShowTooltip = DateTime.Now;
                        _tooltip.Show(message, _valuesCombo, e.Bounds.Right, e.Bounds.Bottom, 1000);
                    }
                    // On the first tooltip the Tag was just set to this message, so this test is
                    // true with almost no elapsed time and nothing is hidden.
                    if (_tooltip.Tag.ToString() == message)
                    {
                        if ((System.DateTime.Now - _startShowTooltip).Seconds > 2)
                        {
                            _tooltip.Hide(_valuesCombo);
                        }
                    }
                    else
                    {
                        _tooltip.Tag = message;
                        _startShowTooltip = DateTime.Now;
                        _tooltip.Show(message, _valuesCombo, e.Bounds.Right, e.Bounds.Bottom, 1000);
                    }
                }
                e.DrawFocusRectangle();
            }
            catch
            {
            }
        }
        /// <summary>
        /// After the user picks a target column, writes that column's data type into the Type cell
        /// and stores the name in the row's Tag. If the row's source is already Static, the value
        /// cell is rebuilt with an empty value for the new data type; attribute sources keep their
        /// value. The name is always a key of _listMetadata because the combo lists only those
        /// keys. The finally block clears the flag on every exit, early returns included.
        /// </summary>
        private void _columnComboBox_SelectIndexChanged(object sender, EventArgs e)
        {
            
            if (!_columnNameWasSelected)
                return;

            try
            {
                if ((sender as DataGridViewComboBoxEditingControl).EditingControlDataGridView.CurrentCell.ColumnIndex != 0)
                    return;

                string name = (sender as DataGridViewComboBoxEditingControl).EditingControlFormattedValue.ToString();

                if (string.IsNullOrEmpty(name))
                    return;

                int curRow = (sender as DataGridViewComboBoxEditingControl).EditingControlRowIndex;

                // The Type cell holds the DataType value itself; InitStaticValueCell reads it back
                // through ToString and compares it with the DataType member names.
                dataGridViewMetadata.Rows[curRow].Cells[1].Value = _listMetadata[name].Type;

                dataGridViewMetadata.Rows[curRow].Tag = name;

                if (dataGridViewMetadata.Rows[curRow].Cells[2].Value != null && !string.IsNullOrEmpty(dataGridViewMetadata.Rows[curRow].Cells[2].Value.ToString()))
                {
                    string sourceType = dataGridViewMetadata.Rows[curRow].Cells[2].Value.ToString();

                    if (sourceType == ListColumnMetadata.MetadataSourceType.Static.ToString())
                    {
                        InitStaticValueCell(curRow, "");//reset
                    }
                   
                }
            }
            finally
            {
                _columnNameWasSelected = false;
            }
        }


        /// <summary>
        /// true fills the grid from _rowMetadata; false replaces _rowMetadata with a dictionary
        /// built from the grid.
        /// </summary>
        void ExchangeData(bool direction)
        {
            if (direction)
                PopulateGrid();
            else
                SaveDataFromGrid(ref _rowMetadata);

        }

        /// <summary>
        /// Builds a new dictionary keyed by target column name and assigns it to the ref argument.
        /// Rows whose name or source cell Helper reports as empty are skipped, which includes the
        /// new-row placeholder; an empty value cell gives "". Add throws on a repeated name, so
        /// buttonOK rejects duplicates before calling this.
        /// </summary>
        public void SaveDataFromGrid(ref Dictionary<string, ProjectAttrToListColumnPair> rowMetadata)
        {
            rowMetadata = new Dictionary<string, ProjectAttrToListColumnPair>();
            foreach (DataGridViewRow row in dataGridViewMetadata.Rows)
            {
                if (Helper.Instance.IsCellEmpty(row.Cells[ColumnName.Name]) || //User can leave this out -throw him out
                     Helper.Instance.IsCellEmpty(row.Cells[ColumnSource.Name]))//User can leave this out -throw him out
                    continue;

                string name = row.Cells[ColumnName.Name].Value.ToString();
                string source = row.Cells[ColumnSource.Name].Value.ToString();
                string value = "";
                if (!Helper.Instance.IsCellEmpty(row.Cells[ColumnValue.Name]))
                    value = row.Cells[ColumnValue.Name].Value.ToString();

                //check which source we have
                ListColumnMetadata.MetadataSourceType type = ListColumnMetadata.MetadataSourceType.Static;
                // Source strings map back to the enum by name; any text other than CalcAttribute
                // or RegularAttribute is saved as Static.
                if (source == ListColumnMetadata.MetadataSourceType.CalcAttribute.ToString())
                {
                    type = ListColumnMetadata.MetadataSourceType.CalcAttribute;
                }
                else if (source == ListColumnMetadata.MetadataSourceType.RegularAttribute.ToString())
                {
                    type = ListColumnMetadata.MetadataSourceType.RegularAttribute;
                }
                else
                    type = ListColumnMetadata.MetadataSourceType.Static;

                // For people columns a static value is shown as a login name but saved as the
                // user's ID, found by exact login match. If no user matches, or AdditionalInfo is
                // not a user list, the text is saved as it is.
                if (_listMetadata[name].Type == ListColumnMetadata.DataType.PersonOrGroup)
                {
                    List<Consts.UserDetails> resList = _listMetadata[name].AdditionalInfo as List<Consts.UserDetails>;

                    if (type == ListColumnMetadata.MetadataSourceType.Static && resList != null)
                    {
                        Consts.UserDetails userDetails = resList.Find(s => s.Loginname == value);
                        if (userDetails != null)
                            value = userDetails.ID;
                    }
                }

                rowMetadata.Add(name, new ProjectAttrToListColumnPair(name, type, value));
            }
        }

        /// <summary>
        /// Adds one row per stored mapping. A mapping with an attribute source is skipped when its
        /// value is not in the current attribute list, and since saving rebuilds from the grid,
        /// such a mapping is dropped once OK is pressed. A mapping whose column is not a key of
        /// _listMetadata throws here, and Initialize then returns false.
        /// </summary>
        private void PopulateGrid()
        {
            if (_readonlyMode)
            {
                PopulateGridReadOnlyMode();
                return;
            }

            foreach (ProjectAttrToListColumnPair attrMetadata in _rowMetadata.Values)
            {
                if (attrMetadata.SourceType == ListColumnMetadata.MetadataSourceType.RegularAttribute)
                {
                    if (!_regularAttibutes.Exists(s => s == attrMetadata.Value))
                        continue;
                   
                }
                if (attrMetadata.SourceType == ListColumnMetadata.MetadataSourceType.CalcAttribute)
                {
                    if (!_calcAttibutes.Exists(s => s == attrMetadata.Value))
                        continue;
                   
                }
                

                // Rows.Add raises RowsAdded, which blanks the new row's help cell before the cells
                // below are filled.
                int idx = dataGridViewMetadata.Rows.Add();
                ListColumnMetadata listColumnData = _listMetadata[attrMetadata.ColumnDisplayName];

                //column name
                dataGridViewMetadata.Rows[idx].Cells[ColumnName.Name].Value = attrMetadata.ColumnDisplayName;
                

                //column type
                dataGridViewMetadata.Rows[idx].Cells[ColumnType.Name].Value = listColumnData.Type;
                

                //source
                dataGridViewMetadata.Rows[idx].Cells[2].Value = attrMetadata.SourceType.ToString();
                
                //value
                if (attrMetadata.SourceType == ListColumnMetadata.MetadataSourceType.Static)
                {
                    // InitStaticValueCell reads the Type and Target Column cells, so both must be
                    // filled before this call.
                    InitStaticValueCell(idx, attrMetadata.Value);
                }
                else if (attrMetadata.SourceType == ListColumnMetadata.MetadataSourceType.RegularAttribute)
                {
                    // The value cell becomes a combo bound to the attribute list; the value
                    // assigned next is among its items, because rows with unknown attribute values
                    // were skipped above.
                    dataGridViewMetadata.Rows[idx].Cells[ColumnValue.Name] = new DataGridViewComboBoxCell();
                    (dataGridViewMetadata.Rows[idx].Cells[ColumnValue.Name] as DataGridViewComboBoxCell).DataSource = _regularAttibutes;

                    dataGridViewMetadata.Rows[idx].Cells[ColumnValue.Name].Value = attrMetadata.Value;
                }
                else
                {
                    dataGridViewMetadata.Rows[idx].Cells[ColumnValue.Name] = new DataGridViewComboBoxCell();
                    (dataGridViewMetadata.Rows[idx].Cells[ColumnValue.Name] as DataGridViewComboBoxCell).DataSource = _calcAttibutes;
                    dataGridViewMetadata.Rows[idx].Cells[ColumnValue.Name].Value = attrMetadata.Value;
                }
                    

                // The Tag keeps the target column name, as _columnComboBox_SelectIndexChanged also
                // does for user edits.
                dataGridViewMetadata.Rows[idx].Tag = attrMetadata.ColumnDisplayName;
            }
        }
        /// <summary>
        /// Uses the same skipping rules as PopulateGrid, but replaces every cell with a read-only
        /// text cell, so no combo or special editor ever opens. The value is shown as stored, with
        /// no login lookup, so a people value appears as the saved ID. Row Tags are not set here.
        /// </summary>
        private void PopulateGridReadOnlyMode()
        {
            foreach (ProjectAttrToListColumnPair attrMetadata in _rowMetadata.Values)
            {
                if (attrMetadata.SourceType == ListColumnMetadata.MetadataSourceType.RegularAttribute)
                {
                    if (!_regularAttibutes.Exists(s => s == attrMetadata.Value))
                        continue;
                }
                if (attrMetadata.SourceType == ListColumnMetadata.MetadataSourceType.CalcAttribute)
                {
                    if (!_calcAttibutes.Exists(s => s == attrMetadata.Value))
                        continue;

                }

                int idx = dataGridViewMetadata.Rows.Add();
                ListColumnMetadata listColumnData = _listMetadata[attrMetadata.ColumnDisplayName];

                //column name
                dataGridViewMetadata.Rows[idx].Cells[ColumnName.Name] = new DataGridViewTextBoxCell();
                dataGridViewMetadata.Rows[idx].Cells[ColumnName.Name].ReadOnly = true;
                dataGridViewMetadata.Rows[idx].Cells[ColumnName.Name].Value = attrMetadata.ColumnDisplayName;

                //column type
                dataGridViewMetadata.Rows[idx].Cells[ColumnType.Name] = new DataGridViewTextBoxCell();
                dataGridViewMetadata.Rows[idx].Cells[ColumnType.Name].Value = listColumnData.Type;
                dataGridViewMetadata.Rows[idx].Cells[ColumnType.Name].ReadOnly = true;

                //source
                dataGridViewMetadata.Rows[idx].Cells[2] = new DataGridViewTextBoxCell();
                dataGridViewMetadata.Rows[idx].Cells[2].Value = attrMetadata.SourceType.ToString();
                dataGridViewMetadata.Rows[idx].Cells[2].ReadOnly = true;

                //value
                dataGridViewMetadata.Rows[idx].Cells[3] = new DataGridViewTextBoxCell();
                dataGridViewMetadata.Rows[idx].Cells[3].Value = attrMetadata.Value.ToString();
                dataGridViewMetadata.Rows[idx].Cells[3].ReadOnly = true;
            }
        }
        
        /// <summary>
        /// Puts an empty, read-only text cell in the help column and paints it white on white,
        /// selection included, so nothing shows. CellContentClick acts only on DateTime rows, so a
        /// blanked cell does nothing when clicked.
        /// </summary>
        private void HideHelpButton(int rowIndex)
        {
            dataGridViewMetadata.Rows[rowIndex].Cells[HelpButton.Name] = new DataGridViewTextBoxCell();
            dataGridViewMetadata.Rows[rowIndex].Cells[HelpButton.Name].ToolTipText = "";
            dataGridViewMetadata.Rows[rowIndex].Cells[HelpButton.Name].Value = "";
            dataGridViewMetadata.Rows[rowIndex].Cells[HelpButton.Name].ReadOnly = true;
            dataGridViewMetadata.Rows[rowIndex].Cells[HelpButton.Name].Style.BackColor = Color.White;
            dataGridViewMetadata.Rows[rowIndex].Cells[HelpButton.Name].Style.ForeColor = Color.White;
            dataGridViewMetadata.Rows[rowIndex].Cells[HelpButton.Name].Style.SelectionBackColor = Color.White;
            dataGridViewMetadata.Rows[rowIndex].Cells[HelpButton.Name].Style.SelectionForeColor = Color.White;
        }

        /// <summary>
        /// Chooses the value cell type from the text of the row's Type cell and puts value into it.
        /// Number and Currency get a numeric cell limited by AdditionalInfo's "Min" and "Max"; a
        /// missing key stays 0, and a null AdditionalInfo gives 0 and 0. DateTime gets a read-only
        /// date cell plus a "..." button in the help column, so dates are entered only through the
        /// picker. Choice and PersonOrGroup get combos filled from AdditionalInfo; any other type
        /// gets a text cell.
        /// </summary>
        private void InitStaticValueCell(int rowIndex, string value)
        {

            try
            {

                // A null Type cell makes ToString throw, which lands in the catch and leaves a
                // plain text cell.
                string type = dataGridViewMetadata.Rows[rowIndex].Cells[ColumnType.Name].Value.ToString();

                dataGridViewMetadata.Rows[rowIndex].Cells[ColumnValue.Name].ReadOnly = false;
                
                // Blanking the help cell first removes a "..." button left over from an earlier
                // DateTime type; only the DateTime branch puts it back.
                HideHelpButton(rowIndex);
                

                //certain controls
                if (type == ListColumnMetadata.DataType.Number.ToString() ||
                    type == ListColumnMetadata.DataType.Currency.ToString())
                {
                    string colName = dataGridViewMetadata.Rows[rowIndex].Cells[ColumnName.Name].Value.ToString();
                    double maxNumber = 0;
                    double minNumber = 0;
                    if (_listMetadata[colName].AdditionalInfo != null)
                    {
                        // The as cast gives null when AdditionalInfo has another type, and
                        // ContainsKey then throws, ending in the text-cell fallback.
                        Dictionary<string, double> maxMin = _listMetadata[colName].AdditionalInfo as Dictionary<string, double>;
                        if (maxMin.ContainsKey("Min"))
                            minNumber = maxMin["Min"];
                        if (maxMin.ContainsKey("Max"))
                            maxNumber = maxMin["Max"];
                    }
                    dataGridViewMetadata.Rows[rowIndex].Cells[ColumnValue.Name] = new DataGridViewNumericTextBoxCell(minNumber, maxNumber);
                    

                    dataGridViewMetadata.Rows[rowIndex].Cells[ColumnValue.Name].Value = value;
                }
                else if (type == ListColumnMetadata.DataType.Boolean.ToString())
                {
                    dataGridViewMetadata.Rows[rowIndex].Cells[ColumnValue.Name] = new DataGridViewBooleanCell();
                    dataGridViewMetadata.Rows[rowIndex].Cells[ColumnValue.Name].Value = value;

                }
                else if (type == ListColumnMetadata.DataType.DateTime.ToString())
                {
                    dataGridViewMetadata.Rows[rowIndex].Cells[HelpButton.Name] = new System.Windows.Forms.DataGridViewButtonCell();
                    dataGridViewMetadata.Rows[rowIndex].Cells[HelpButton.Name].Value = "...";
                    dataGridViewMetadata.Rows[rowIndex].Cells[HelpButton.Name].Style.Alignment = DataGridViewContentAlignment.MiddleCenter;
                    dataGridViewMetadata.Rows[rowIndex].Cells[HelpButton.Name].ToolTipText = "Click to chose a date.";
                    dataGridViewMetadata.Rows[rowIndex].Cells[ColumnValue.Name] = new DataGridViewDateCell();
                    dataGridViewMetadata.Rows[rowIndex].Cells[ColumnValue.Name].Value = value;
                    dataGridViewMetadata.Rows[rowIndex].Cells[ColumnValue.Name].ReadOnly = true;
                    dataGridViewMetadata.Rows[rowIndex].Cells[ColumnValue.Name].Style.SelectionBackColor = Color.White;
                    dataGridViewMetadata.Rows[rowIndex].Cells[ColumnValue.Name].Style.SelectionForeColor = Color.Black;
                }
                else if (type == ListColumnMetadata.DataType.Choice.ToString())
                {
                    string colName = dataGridViewMetadata.Rows[rowIndex].Cells[ColumnName.Name].Value.ToString();
                    List<string> valuesList = _listMetadata[colName].AdditionalInfo as List<string>;
                    DataGridViewComboBoxCell ctl = new DataGridViewComboBoxCell();
                    foreach (string val in valuesList)
                        ctl.Items.Add(val);

                    dataGridViewMetadata.Rows[rowIndex].Cells[ColumnValue.Name] = ctl;

                    // A value that is not one of the choices leaves the cell empty; the "" passed
                    // when resetting has the same effect.
                    if (valuesList.Exists(s => s == value))
                        dataGridViewMetadata.Rows[rowIndex].Cells[ColumnValue.Name].Value = value;

                }
                else if (type == ListColumnMetadata.DataType.PersonOrGroup.ToString())
                {
                    string colName = dataGridViewMetadata.Rows[rowIndex].Cells[ColumnName.Name].Value.ToString();
                    List<Consts.UserDetails> list = _listMetadata[colName].AdditionalInfo as List<Consts.UserDetails>;
                    DataGridViewComboBoxCell ctl = new DataGridViewComboBoxCell();

                    foreach (Consts.UserDetails user in list)
                    {
                        ctl.Items.Add(user.Loginname);
                    }
                    dataGridViewMetadata.Rows[rowIndex].Cells[ColumnValue.Name] = ctl;
                    bool found = false;
                    bool found1 = false;
                    // A value containing a backslash is treated as a login name and looked up by
                    // Loginname; any other value is treated as a user ID, and found1 records that
                    // the ID path was taken. Both lookups ignore case.
                    if (value.IndexOf("\\") >= 0)
                        found = list.Exists(s => s.Loginname.ToLower() == value.ToLower());
                    else
                    {
                        found = list.Exists(s => s.ID.ToLower() == value.ToLower());
                        found1 = true;
                    }
                    if (found)
                    {
                        string valueName = "";
                        foreach (string userVal in ctl.Items)
                        {
                            if (found1)
                            {
                                // On the ID path the last user with that ID supplies the login
                                // name to look for among the combo items.
                                Consts.UserDetails user = list.FindLast(s => s.ID.ToLower() == value.ToLower());

                                if (userVal.ToLower() == user.Loginname.ToLower())
                                {
                                    valueName = userVal;
                                    break;
                                }
                            }
                            else
                            {
                                if (userVal.ToLower() == value.ToLower())
                                {
                                    valueName = userVal;
                                    break;
                                }
                            }
                        }

                        // Assigning the combo item itself, rather than value, gives the cell the
                        // item's exact casing, so a login typed in another case still matches an
                        // item.
                        dataGridViewMetadata.Rows[rowIndex].Cells[ColumnValue.Name].Value = valueName;
                    }

                }
                else
                {
                    dataGridViewMetadata.Rows[rowIndex].Cells[ColumnValue.Name] = new DataGridViewTextBoxCell();
                    dataGridViewMetadata.Rows[rowIndex].Cells[ColumnValue.Name].Value = value;

                }
            }
            catch (Exception)
            {
                // Any failure above, such as a null list in a Choice or people branch, falls back
                // to a plain text cell holding the original value.
                dataGridViewMetadata.Rows[rowIndex].Cells[ColumnValue.Name] = new DataGridViewTextBoxCell();
                dataGridViewMetadata.Rows[rowIndex].Cells[ColumnValue.Name].Value = value;
            }
        }

        /// <summary>
        /// RowMetadata is left as passed to Initialize.
        /// </summary>
        private void buttonCancel_Click(object sender, EventArgs e)
        {
            this.Close();
            DialogResult = DialogResult.Cancel;
        }

        /// <summary>
        /// The first row that breaks a rule stops the scan and shows one warning: code 0 means a
        /// source without a target column, 2 a target column without a source, and 3 a target
        /// column without a value. Rows with neither name nor source pass, the new-row placeholder
        /// among them. After that, a second row naming the same target column is rejected. Only if
        /// every check passes does the grid replace RowMetadata.
        /// </summary>
        private void buttonOK_Click(object sender, EventArgs e)
        {
            int errorType = -1;
            //validation
            foreach (DataGridViewRow row in dataGridViewMetadata.Rows)
            {
                if (row.Cells[0].Value == null || string.IsNullOrEmpty(row.Cells[0].Value.ToString()))
                {
                    if (row.Cells[2].Value != null && !string.IsNullOrEmpty(row.Cells[2].Value.ToString()))
                    {
                        errorType = 0;
                        break;
                    }
                }
                else
                {
                    if (row.Cells[2].Value == null || string.IsNullOrEmpty(row.Cells[2].Value.ToString()))
                    {
                        errorType = 2;
                        break;
                    }
                    if (row.Cells[3].Value == null || string.IsNullOrEmpty(row.Cells[3].Value.ToString()))
                    {
                        errorType = 3;
                        break;
                    }
                }
            }

            if (errorType == 0)
            {
                MessageBox.Show(this, "A value must be entered for the \"column Name\" column.", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }
            if (errorType == 2)
            {
                MessageBox.Show(this, "A value must be entered for the \"Source Type\" column.", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }
            if (errorType == 3)
            {
                MessageBox.Show(this, "A value must be entered for the \"Source Value\" column.", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }

            // Used only as a set of the names seen so far; the stored value is never read.
            Dictionary<string, string> columns = new Dictionary<string, string>();

            foreach (DataGridViewRow row in dataGridViewMetadata.Rows)
            {
                if (row.Cells[0].Value == null || string.IsNullOrEmpty(row.Cells[0].Value.ToString()))
                   continue;

                string colName = row.Cells[0].Value.ToString();

                if (!columns.ContainsKey(colName))
                    columns.Add(colName, colName);
                else
                {
                    string msg = "Column '" + colName + "' has multiple definitions.\nPlease remove the duplicate and try again.";
                    MessageBox.Show(this, msg, "Warning", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    return;
                }
            }

            // Saving runs before Close, so RowMetadata is already updated when the caller sees
            // DialogResult.OK.
            ExchangeData(false);
            this.Close();
            DialogResult = DialogResult.OK;
        }

        /// <summary>
        /// e.RowIndex is the first added row, so this blanks the help cell of each row PopulateGrid
        /// adds and of the new-row placeholder.
        /// </summary>
        private void dataGridViewMetadata_RowsAdded(object sender, DataGridViewRowsAddedEventArgs e)
        {
            HideHelpButton(e.RowIndex);
        }

        /// <summary>
        /// Column 4 is the help column; its button opens the date picker only on rows whose Type
        /// cell holds DateTime. On other rows that cell is blank text.
        /// </summary>
        private void dataGridViewMetadata_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {
            if (_readonlyMode) return;

            if (e.ColumnIndex == 4)//HelpButton
            {
                if (dataGridViewMetadata.Rows[e.RowIndex].Cells[ColumnType.Name].Value != null)
                {
                    if (dataGridViewMetadata.Rows[e.RowIndex].Cells[ColumnType.Name].Value.ToString() == ListColumnMetadata.DataType.DateTime.ToString())
                    {
                        OpenDatePicker(sender, e);
                    }
                }
            }
        }

        /// <summary>
        /// The value cell sits just left of the help column, so ColumnIndex - 1 addresses it. An
        /// existing value is parsed as month/day/year, separated by '/' or by the current
        /// culture's date separator as it is stored, falling back to DateTime.Parse under the
        /// current culture, to preselect the date; otherwise today is used.
        /// </summary>
        private void OpenDatePicker(object sender, DataGridViewCellEventArgs e)
        {
            // Today is the preselection when the value cell is empty.
            DateTime currentSelectedDate = DateTime.Now;


            if (!Helper.Instance.IsCellEmpty((sender as DataGridView).Rows[e.RowIndex].Cells[e.ColumnIndex - 1]))
            {
                string dateText = (sender as DataGridView).Rows[e.RowIndex].Cells[e.ColumnIndex - 1].Value.ToString();
                if (!DateTime.TryParseExact(dateText, "MM/dd/yyyy", CultureInfo.InvariantCulture, DateTimeStyles.None, out currentSelectedDate) &&
                    !DateTime.TryParseExact(dateText, "MM/dd/yyyy", CultureInfo.CurrentCulture, DateTimeStyles.None, out currentSelectedDate))
                    currentSelectedDate = DateTime.Parse(dateText);
            }

            FormDatePicker frm = new FormDatePicker(currentSelectedDate);
            while (frm.ShowDialog(this) == DialogResult.None)
            {
                //there is something wrong with the ShowDialog blocking the call until its closed when calling from Excel AddIn
            }
            DialogResult result = frm.DialogResult;

            if (result == DialogResult.OK)
            {
                // The '/' in the custom format is replaced by the current culture's date
                // separator, which is the second form the parsing above accepts.
                dataGridViewMetadata.Rows[e.RowIndex].Cells[ColumnValue.Name].Value = frm.SelectedDate.ToString("MM/dd/yyyy");
            }
        }
    }
}
