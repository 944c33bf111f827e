/*
 * Lets the user build an upload path from ordered parts in a three-column grid: number, source and
 * value. Each part is a DesignXpert attribute, a static text or a system attribute. Initialize
 * loads the existing parts and the attribute list. After that, every committed cell edit, row
 * deletion or OnInfoChanged call rebuilds the read-only result text from the system url, the base
 * directory and the parts. When a row's source changes, its value cell is swapped between a combo
 * box bound to an attribute list and a plain text box. ToXml serialises the rows for saving,
 * Validate checks for missing values, AddAttribute extends the attribute list, and Initialize must
 * run before these because it creates the lists.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Text;
using System.Windows.Forms;

using RenveRix.common;
using JalreTix;
using RenveRix.common.xml;
using Consts = RenveRix.common.Consts;

namespace QuaraVo.ui.customizer
{
    /// <summary>
    /// User control
    /// </summary>
    public class UploadPathBuilderUserControl : System.Windows.Forms.UserControl
    {
        /// <summary>
        /// Display texts of the Source column. Rows are told apart by comparing column 1 with these
        /// texts, both when the value cell is swapped and when the result path and the XML are
        /// built.
        /// </summary>
        private const string DesignXpertAttributeSource = "DesignXpert Attribute";
        private const string StaticSource = "Static";
        private const string SystemAttributeSource = "System Attribute";

        private System.Windows.Forms.DataGridView dataGridViewPathParts;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox textBoxResult;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn1;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColumnIndex;
        private System.Windows.Forms.DataGridViewComboBoxColumn ColumnSource;
        private System.Windows.Forms.DataGridViewComboBoxColumn ColumnValue;

        /// <summary>
        /// Optional callback that SafeFileName uses to clean static parts; while it is null, static
        /// text is used unchanged.
        /// </summary>
        private HandleSafeFileNameDelegate _handleSafeMethod = null;
        /// <summary>
        /// DesignXpert attribute names, kept sorted; this is the list that the attribute value
        /// combo cells are bound to.
        /// </summary>
        private List<string> _dxAttributes = null;
        private List<string> _sysAttributes = null;
        /// <summary>
        /// The result path is built from the part of this url after its first colon; a null url
        /// leaves the result text as it was.
        /// </summary>
        private string _systemUrl = "";
        private string _baseDirectory = "";
        /// <summary>
        /// Row-header menu with a Delete Row item. Its Tag holds the index of the clicked row and
        /// is cleared after each delete attempt.
        /// </summary>
        private readonly ContextMenu _contextMenu = new ContextMenu();
        private MenuItem _mi = null;
        private ComboBox _attributesCombo = null;
        private ComboBox _sourceCombo = null;
        /// <summary>
        /// Both flags are set by the SelectionChangeCommitted handlers and cleared after use. This
        /// makes the SelectedIndexChanged handlers act only on a selection the user committed, not
        /// on index changes that occur without one.
        /// </summary>
        private bool _sourceTypeWasSelected = false;
        private bool _attributeWasSelected = false;
        private TextBox _textBox = null;
        private System.ComponentModel.IContainer components = null;

        #region constructor
        public UploadPathBuilderUserControl()
        {
            InitializeComponent();
        }
        #endregion

        #region HandleSafeFileNameDelegate
        /// <summary>
        /// Something to pass the panel delegate for handling safe file names.
        /// </summary>
        /// <param name="text">The text value to be made safe to pass to the file system.</param>
        /// <returns>the safe name.</returns>
        public delegate string HandleSafeFileNameDelegate(string text);
        #endregion

        #region Initialize
        /// <summary>
        /// Fill the grid with the path parts and remember the attributes, url and base directory.
        /// </summary>
        /// <param name="safeFileNameDelegate">Method that makes a value safe for the file system.</param>
        /// <param name="items">The path parts to show.</param>
        /// <param name="dxAttributes">The attributes offered in the value column.</param>
        /// <param name="systemUrl">The system url the result path starts with.</param>
        /// <param name="baseDirectory">The base directory added after the url.</param>
        public void Initialize(
                                HandleSafeFileNameDelegate safeFileNameDelegate, 
                                List<ECMXml.FileLocationElement> items, 
                                SortedList<string, string> dxAttributes, 
                                string systemUrl,
                                string baseDirectory)
        {
            _handleSafeMethod = safeFileNameDelegate;
            // copy the dx Attributes for use in our context menu's
            _dxAttributes = new List<string>();
            // The keys of a SortedList come out sorted and unique, so _dxAttributes starts sorted
            // and free of duplicates, which AddAttribute relies on.
            foreach (string item in dxAttributes.Keys)
                _dxAttributes.Add(item);

            // there are only 4 so hard code them
            InitSystemAttributes();

            this._systemUrl = systemUrl;
            this._baseDirectory = baseDirectory;

            // don't allow sorting of the grid
            Helper.Instance.DisallowGridSort(dataGridViewPathParts);

            // the combobox in the grid for the attributes
            DataGridViewComboBoxColumn comboxSourceCol = dataGridViewPathParts.Columns[1] as DataGridViewComboBoxColumn;
            // Clearing first keeps repeated calls from adding the three source texts twice.
            comboxSourceCol.Items.Clear();
            comboxSourceCol.Items.Add(DesignXpertAttributeSource);
            comboxSourceCol.Items.Add(StaticSource);
            comboxSourceCol.Items.Add(SystemAttributeSource);

            // add a delete context menu to the grid
            _mi = new MenuItem("Delete Row", new EventHandler(DeleteRowContextMenu));
            _contextMenu.MenuItems.Add(_mi);

            // x numbers the rows from 1 in the order of items, so the first item shows 1 in column
            // 0.
            int x = 0;
            if (items != null)
            {
                foreach (ECMXml.FileLocationElement item in items)
                {
                    x++;
                    int rowIndex = dataGridViewPathParts.Rows.Add();
                    // Tag keeps the index the row had when it was loaded; later renumbering
                    // changes only column 0.
                    dataGridViewPathParts.Rows[rowIndex].Tag = rowIndex;
                    dataGridViewPathParts.Rows[rowIndex].Cells[0].Value = x;
                    // The source also decides the kind of cell in column 2: a combo cell on
                    // _dxAttributes, a text cell, or a combo cell on _sysAttributes. The new cell
                    // is put in place before its value is set. An item matching none of the three
                    // sources still gets a numbered row, with empty source and value.
                    if (item.Source == ECMXml.FileLocationElement.SourceType.DesignXpertAttribute)
                    {
                        dataGridViewPathParts.Rows[rowIndex].Cells[1].Value = DesignXpertAttributeSource;

                        DataGridViewComboBoxCell cboCell = new DataGridViewComboBoxCell();
                        cboCell.DataSource = _dxAttributes;
                        dataGridViewPathParts.Rows[rowIndex].Cells[2] = cboCell;
                        dataGridViewPathParts.Rows[rowIndex].Cells[2].Value = item.Value;
                    }
                    else if (item.Source == ECMXml.FileLocationElement.SourceType.Static)
                    {
                        dataGridViewPathParts.Rows[rowIndex].Cells[1].Value = StaticSource;

                        // change the combobox to a textbox
                        DataGridViewTextBoxCell txtCell = new DataGridViewTextBoxCell();
                        dataGridViewPathParts.Rows[rowIndex].Cells[2] = txtCell;
                        dataGridViewPathParts.Rows[rowIndex].Cells[2].Value = item.Value;
                    }
                    else if (item.Source == ECMXml.FileLocationElement.SourceType.SystemAttribute)
                    {
                        dataGridViewPathParts.Rows[rowIndex].Cells[1].Value = SystemAttributeSource;

                        DataGridViewComboBoxCell cboCell = new DataGridViewComboBoxCell();
                        cboCell.DataSource = _sysAttributes;
                        dataGridViewPathParts.Rows[rowIndex].Cells[2] = cboCell;
                        dataGridViewPathParts.Rows[rowIndex].Cells[2].Value = item.Value;
                    }
                }
            }

            // Shows the path for the loaded parts at once.
            UpdateResultTextBox();
        }

        private void InitSystemAttributes()
        {
            // The list is rebuilt on each call, with the four entries in the order date, month,
            // Windows user name, year.
            _sysAttributes = new List<string>();
            _sysAttributes.Add(Consts.SystemAttributes.Date);
            _sysAttributes.Add(Consts.SystemAttributes.Month);
            _sysAttributes.Add(Consts.SystemAttributes.WindowsUsername);
            _sysAttributes.Add(Consts.SystemAttributes.Year);
        }
        #endregion

        #region dataGridViewPathParts_EditingControlShowing
        private void dataGridViewPathParts_EditingControlShowing(object sender, DataGridViewEditingControlShowingEventArgs e)
        {
            // The grid hands over its editing control whenever a cell enters edit mode. This hooks
            // the control for the value column (2) or the source column (1), so the handlers below
            // see the user's changes.
            if ((sender as DataGridView).CurrentCell.ColumnIndex == 2)
            {
                _sourceCombo = null;
                _attributesCombo = null;
                // Column 2 holds a text cell for static parts and a combo cell for attribute
                // parts, so the type of the editing control tells which one to hook. Text changes
                // refresh the result on every keystroke.
                if (e.Control is DataGridViewTextBoxEditingControl)
                {
                    _textBox = (TextBox)e.Control;
                    _textBox.TextChanged += new EventHandler(_textBox_TextChanged);
                }
                else if (e.Control is DataGridViewComboBoxEditingControl)
                {
                    _attributesCombo = (ComboBox)e.Control;

                    _attributesCombo.SelectedIndexChanged += new System.EventHandler(_attributesCombo_SelectIndexChanged);
                    _attributesCombo.SelectionChangeCommitted += new System.EventHandler(_attributesCombo_SelectionChangeCommitted);
                }
            }

            // The source combo is hooked only while _sourceCombo is null, and it is reset to null
            // when a value cell is edited.
            if (_sourceCombo == null)
            {
                if ((sender as DataGridView).CurrentCell.ColumnIndex == 1)
                {
                    _sourceCombo = (ComboBox)e.Control;
                    _sourceCombo.SelectedIndexChanged += new System.EventHandler(_sourceComboBox_SelectIndexChanged);
                    _sourceCombo.SelectionChangeCommitted += new System.EventHandler(_sourceCombo_SelectionChangeCommitted);
                }
            }
        }
        #endregion

        #region OnInfoChanged
        /// <summary>
        /// Handle any changes in the system url & directory name.
        /// </summary>
        /// <param name="systemUrl"></param>
        /// <param name="newDirectory"></param>
        public void OnInfoChanged(string systemUrl, string newDirectory)
        {
            this._baseDirectory = newDirectory;
            this._systemUrl = systemUrl;
            UpdateResultTextBox();
        }
        #endregion

        #region _attributesCombo_SelectIndexChanged/_attributesCombo_SelectionChangeCommitted
        private void _textBox_TextChanged(object sender, EventArgs e)
        {
            UpdateResultTextBox();
        }
        private void _sourceCombo_SelectionChangeCommitted(object sender, EventArgs e)
        {
            this._sourceTypeWasSelected = true;
        }
        private void _attributesCombo_SelectionChangeCommitted(object sender, EventArgs e)
        {
            this._attributeWasSelected = true;
        }

        /// <summary>
        /// Copies a committed attribute choice straight into the value cell and refreshes the
        /// result, without waiting for the edit to end.
        /// </summary>
        private void _attributesCombo_SelectIndexChanged(object sender, EventArgs e)
        {
            if (_attributeWasSelected == false)
                return;

            DataGridViewComboBoxEditingControl combo = sender as DataGridViewComboBoxEditingControl;
            // Both combo columns can hand out the same editing control, so the handler acts only
            // while column 2 is the column being edited.
            if (combo.EditingControlDataGridView.CurrentCell.ColumnIndex != 2)
                return;

            int rowIndex = combo.EditingControlRowIndex;
            string text = combo.EditingControlFormattedValue.ToString();
            dataGridViewPathParts.Rows[rowIndex].Cells[2].Value = text;
            UpdateResultTextBox();
            _attributeWasSelected = false;
        }
        #endregion

        #region _sourceComboBox_SelectIndexChanged
        /// <summary>
        /// Swaps the value cell to match the chosen source and drops any earlier value. For
        /// example, choosing Static puts an empty text cell in column 2, and choosing System
        /// Attribute puts an empty combo cell that lists the four system attributes.
        /// </summary>
        private void _sourceComboBox_SelectIndexChanged(object sender, EventArgs e)
        {
            if (_sourceTypeWasSelected == false)
                return;

            DataGridViewComboBoxEditingControl combo = sender as DataGridViewComboBoxEditingControl;
            if (combo.EditingControlDataGridView.CurrentCell.ColumnIndex != 1)
                return;

            int rowIndex = combo.EditingControlRowIndex;
            string text = combo.EditingControlFormattedValue.ToString();
            // Each new cell is placed before its value is set to empty, so the value lands in the
            // new cell.
            if (text == DesignXpertAttributeSource) // change of dropdown type only happens on column 1.
            {
                //change the second column to a combobox
                DataGridViewComboBoxCell cboCell = new DataGridViewComboBoxCell();
                cboCell.DataSource = this._dxAttributes;
                dataGridViewPathParts.Rows[rowIndex].Cells[2] = cboCell;
                dataGridViewPathParts.Rows[rowIndex].Cells[2].Value = "";
            }
            else if (text == StaticSource)
            {
                dataGridViewPathParts.Rows[rowIndex].Cells[1].Value = "Static";

                // change the combobox to a textbox
                DataGridViewTextBoxCell txtCell = new DataGridViewTextBoxCell();
                dataGridViewPathParts.Rows[rowIndex].Cells[2] = txtCell;
                dataGridViewPathParts.Rows[rowIndex].Cells[2].Value = "";
            }
            else
            {
                DataGridViewComboBoxCell cboCell = new DataGridViewComboBoxCell();
                cboCell.DataSource = _sysAttributes;
                dataGridViewPathParts.Rows[rowIndex].Cells[2] = cboCell;
                dataGridViewPathParts.Rows[rowIndex].Cells[2].Value = "";
            }


            // A row started on the new-row line gets its number here; for example, row index 3
            // shows 4.
            dataGridViewPathParts.Rows[rowIndex].Cells[0].Value = rowIndex + 1;
            _sourceTypeWasSelected = false;
        }
        #endregion

        #region dataGridViewPathParts_UserDeletedRow
        private void dataGridViewPathParts_UserDeletedRow(object sender, DataGridViewRowEventArgs e)
        {
            // Rows with a negative index are skipped. Otherwise the row at that index is removed,
            // the rows are renumbered and the result is refreshed.
            if (e.Row.Index < 0)
                return;
            UserDeleteRow(e.Row.Index);
        }
        #endregion

        #region dataGridViewPathParts_CellMouseClick
        private void dataGridViewPathParts_CellMouseClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            if (e.RowIndex < 0)
                return;
            // Column index -1 is the row header. A click there opens the Delete Row menu, except
            // on the new-row line.
            if (e.ColumnIndex == -1)
            {
                // clicked on the row selector
                if (dataGridViewPathParts.Rows[e.RowIndex].IsNewRow)
                    return;
                // Remembers the target row, because the menu's click event carries no row.
                _contextMenu.Tag = e.RowIndex;
                Point p = Cursor.Position;
                // Cursor.Position is in screen coordinates; PointToClient converts it to grid
                // coordinates for Show.
                _contextMenu.Show(dataGridViewPathParts, (sender as DataGridView).PointToClient(Cursor.Position));
            }
            else
            {
                // A click on an ordinary cell sets that cell's background back to white.
                dataGridViewPathParts.Rows[e.RowIndex].Cells[e.ColumnIndex].Style.BackColor = Color.White;
            }
        }
        #endregion

        #region UserDeleteRow
        private void UserDeleteRow(int rowIndex)
        {
            dataGridViewPathParts.Rows.RemoveAt(rowIndex);
            // Renumbers column 0 from 1 so the numbers stay consecutive; for example, deleting row
            // 2 of 1, 2, 3 leaves 1, 2.
            for (int i = 0; i < dataGridViewPathParts.Rows.Count; i++)
            {
                dataGridViewPathParts.Rows[i].Cells[0].Value = i + 1;
            }
            UpdateResultTextBox();
        }
        #endregion

        #region DeleteRowContextMenu
        private void DeleteRowContextMenu(object sender, EventArgs e)
        {
            try
            {
                if (_contextMenu.Tag == null)
                    return; // we clicked on it without showing.huh?
                if (string.IsNullOrEmpty(_contextMenu.Tag.ToString()))
                    return; // reset it to null & we don't want to do anything

                // Removal and renumbering work as in UserDeleteRow. Any exception thrown here is
                // caught and ignored.
                dataGridViewPathParts.Rows.RemoveAt(Convert.ToInt32(_contextMenu.Tag));
                for (int i = 0; i < dataGridViewPathParts.Rows.Count; i++)
                {
                    dataGridViewPathParts.Rows[i].Cells[0].Value = i + 1;
                }
                UpdateResultTextBox();
            }
            catch (Exception)
            {
            }
            finally
            {
                // Clearing the Tag in finally means that a failed or empty delete cannot reuse a
                // stale index later.
                _contextMenu.Tag = null; // we got it dammit.
            }
        }
        #endregion

        #region ToXml
        /// <summary>
        /// Serialises the rows in grid order into a FileUploadLocation element with one element
        /// child per row. The child's type attribute is attribute, static or systemAttribute, and
        /// an inner type element holds the value in a CDATA section. For example, a static row with
        /// Reports yields type static and the value Reports after SafeFileName.
        /// </summary>
        public string ToXml()
        {
            StringBuilder master = new StringBuilder(1000);
            master.Append("<FileUploadLocation>");
            // check each row for values
            foreach (DataGridViewRow row in dataGridViewPathParts.Rows)
            {
                // Rows with no source, such as an untouched new-row line, are left out.
                if (row.Cells[1].Value == null)
                    continue; // skip this row
                else
                {
                    StringBuilder sb = new StringBuilder();
                    sb.Append("<element ");

                    if (row.Cells[1].Value.ToString() == DesignXpertAttributeSource)
                        sb.Append("type=\"attribute\">");
                    else if (row.Cells[1].Value.ToString() == StaticSource)
                        sb.Append("type=\"static\">");
                    else
                        sb.Append("type=\"systemAttribute\">");
                    sb.Append("<type>");
                    // Only static text passes through SafeFileName; attribute names are written
                    // exactly as chosen.
                    if (row.Cells[1].Value.ToString() == StaticSource)
                        sb.Append("<![CDATA[" + SafeFileName(row.Cells[2].Value.ToString()) + "]]>");
                    else
                        sb.Append("<![CDATA[" + row.Cells[2].Value.ToString() + "]]>");
                    sb.Append("</type>");

                    sb.Append("</element>");
                    master.AppendLine(sb.ToString());
                }
            }

            master.Append("</FileUploadLocation>");
            return master.ToString();
        }
        #endregion

        #region dataGridViewPathParts_RowsAdded
        private void dataGridViewPathParts_RowsAdded(object sender, DataGridViewRowsAddedEventArgs e)
        {
        }
        #endregion

        #region SafeFileName
        /// <summary>
        /// Return the file system safe value of the passed string.
        /// </summary>
        /// <param name="text"></param>
        /// <returns></returns>
        private string SafeFileName(string text)
        {
            // DynamicInvoke calls the callback with text as its single argument. If the callback
            // throws or returns null, the error is logged and the input is returned unchanged, so
            // the path and the XML are still built.
            try
            {
                if (_handleSafeMethod == null)
                    return text;
                Delegate method = _handleSafeMethod;
                object[] data = new object[] { text };
                object obj = method.DynamicInvoke(data);

                return obj.ToString();


            }
            catch (Exception ex)
            {
                ElterixLogger.Instance.DefaultLogger.WriteError(ex);
                return text;
            }

        }
        #endregion

        #region UpdatePathResultDelegate
        public string UploadPathResult
        {
            get
            {
                // Recomputes the result first, so callers get the path for the current grid, url
                // and directory.
                UpdateResultTextBox();
                return this.textBoxResult.Text;
            }
        }
        #endregion

        #region UpdateResultTextBox
        /// <summary>
        /// Update the _result_ textbox with each change in the grid.
        /// </summary>
        private void UpdateResultTextBox()
        {
            if (this._systemUrl == null)
                return;

            string current = "";

            current = this._systemUrl.Substring(_systemUrl.IndexOf(":") + 1);
            current = current.Replace("/", @"\");
            current = current + @"\" + this._baseDirectory;

            foreach (DataGridViewRow row in dataGridViewPathParts.Rows)
            {
                if (row.Cells[1].Value == null)
                    continue;
                else if (row.Cells[1].Value.ToString() == DesignXpertAttributeSource || row.Cells[1].Value.ToString() == SystemAttributeSource)
                {
                    // An attribute part adds a backslash and the name wrapped as @'name'; for
                    // example, Author adds \@'Author'. Rows with no chosen attribute add nothing.
                    if (row.Cells[2].Value != null && !string.IsNullOrEmpty(row.Cells[2].Value.ToString()))
                        current += @"\@'" + row.Cells[2].Value + "'";
                }
                else
                {
                    if (row.Cells[2].Value == null || string.IsNullOrEmpty(row.Cells[2].Value.ToString()))
                    {
                        continue;
                    }
                    else
                    {
                        // A static part is cleaned first and is skipped if the cleaned text is
                        // empty.
                        string part = SafeFileName(row.Cells[2].Value.ToString());
                        if (!string.IsNullOrEmpty(part.ToString()))
                            current += @"\" + part.ToString();
                    }
                }
            }
            textBoxResult.Text = current;
        }
        #endregion

        #region dataGridViewPathParts_CellValueChanged
        private void dataGridViewPathParts_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            // Every committed cell value change rebuilds the result.
            UpdateResultTextBox();
        }
        #endregion

        #region Validate
        /// <summary>
        /// Walks the rows with x as the row number shown to the user. The first row whose number
        /// and source are filled but whose value is empty gets a warning box, stops the check and
        /// makes the method return false. Rows whose number or source is empty are not flagged.
        /// </summary>
        public bool Validate()
        {
            bool success = true;
            int x = 1;
            foreach (DataGridViewRow row in dataGridViewPathParts.Rows)
            {
                if ( !Helper.Instance.IsCellEmpty(row.Cells[0]) 
                    && !Helper.Instance.IsCellEmpty(row.Cells[1])                    
                    && Helper.Instance.IsCellEmpty(row.Cells[2]))
                {
                    string message = "Value is missing in row # " + x.ToString() + ".";
                    System.Windows.Forms.MessageBox.Show(this, message, "Missing Information", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    success = false;
                    break;
                }
                x++;
            }
            return success;
        }
        #endregion

        #region AddAttribute
        /// <summary>
        /// Adds a DesignXpert attribute name unless it is already present, keeps the list sorted,
        /// and rebinds every attribute row's value cell to the list while keeping that row's chosen
        /// value. Initialize must have run first, since it creates _dxAttributes.
        /// </summary>
        public void AddAttribute(string attr)
        {
            if (!this._dxAttributes.Contains(attr))
            {
                // get a sorted list
                _dxAttributes.Add(attr);
                // The list is rebuilt through a SortedList to sort it by key. The list holds no
                // duplicates at this point, which SortedList.Add requires.
                System.Collections.Generic.SortedList<string, string> sortedlist = new SortedList<string, string>();
                foreach (string item in this._dxAttributes)
                    sortedlist.Add(item, item);

                // copy it to back to the proper variable
                _dxAttributes.Clear();
                foreach (string item in sortedlist.Keys)
                    _dxAttributes.Add(item);

                // go through the grid
                foreach (DataGridViewRow row in dataGridViewPathParts.Rows)
                {
                    if ( !Helper.Instance.IsCellEmpty(row.Cells[1]) 
                        && row.Cells[2] != null  
                        && row.Cells[1].Value.ToString() == DesignXpertAttributeSource)
                    {
                        string item = "";
                        if (!Helper.Instance.IsCellEmpty(row.Cells[2]))
                            item = row.Cells[2].Value.ToString();

                        //change the second column to a combobox
                        DataGridViewComboBoxCell cboCell = new DataGridViewComboBoxCell();
                        cboCell.DataSource = this._dxAttributes;
                        // A fresh cell bound to the re-sorted list replaces the old cell, and the
                        // saved value is put back into it.
                        row.Cells[2] = cboCell;
                        row.Cells[2].Value = item;
                    }
                }
            }
        }
        #endregion

        #region Dispose
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion

        #region Component Designer generated code
        /// <summary>
        /// Column 2 starts as a combo column. Initialize and the source handler then replace single
        /// cells in it with text or combo cells, row by row.
        /// </summary>
        private void InitializeComponent()
        {
            this.dataGridViewPathParts = new System.Windows.Forms.DataGridView();
            this.ColumnIndex = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColumnSource = new System.Windows.Forms.DataGridViewComboBoxColumn();
            this.ColumnValue = new System.Windows.Forms.DataGridViewComboBoxColumn();
            this.label1 = new System.Windows.Forms.Label();
            this.textBoxResult = new System.Windows.Forms.TextBox();
            this.dataGridViewTextBoxColumn1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewPathParts)).BeginInit();
            this.SuspendLayout();
            // 
            // dataGridViewPathParts
            // 
            this.dataGridViewPathParts.AllowUserToResizeColumns = false;
            this.dataGridViewPathParts.AllowUserToResizeRows = false;
            this.dataGridViewPathParts.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.dataGridViewPathParts.BackgroundColor = System.Drawing.Color.White;
            this.dataGridViewPathParts.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridViewPathParts.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.ColumnIndex,
            this.ColumnSource,
            this.ColumnValue});
            this.dataGridViewPathParts.Location = new System.Drawing.Point(4, 3);
            this.dataGridViewPathParts.MultiSelect = false;
            this.dataGridViewPathParts.Name = "dataGridViewPathParts";
            this.dataGridViewPathParts.RowHeadersWidthSizeMode = System.Windows.Forms.DataGridViewRowHeadersWidthSizeMode.DisableResizing;
            this.dataGridViewPathParts.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.dataGridViewPathParts.Size = new System.Drawing.Size(608, 129);
            this.dataGridViewPathParts.TabIndex = 0;
            this.dataGridViewPathParts.CellMouseClick += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.dataGridViewPathParts_CellMouseClick);
            this.dataGridViewPathParts.CellValueChanged += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataGridViewPathParts_CellValueChanged);
            this.dataGridViewPathParts.EditingControlShowing += new System.Windows.Forms.DataGridViewEditingControlShowingEventHandler(this.dataGridViewPathParts_EditingControlShowing);
            this.dataGridViewPathParts.RowsAdded += new System.Windows.Forms.DataGridViewRowsAddedEventHandler(this.dataGridViewPathParts_RowsAdded);
            this.dataGridViewPathParts.UserDeletedRow += new System.Windows.Forms.DataGridViewRowEventHandler(this.dataGridViewPathParts_UserDeletedRow);
            // 
            // ColumnIndex
            // 
            this.ColumnIndex.FillWeight = 22.84264F;
            this.ColumnIndex.HeaderText = "#";
            this.ColumnIndex.Name = "ColumnIndex";
            this.ColumnIndex.ReadOnly = true;
            // 
            // ColumnSource
            // 
            this.ColumnSource.FillWeight = 138.5787F;
            this.ColumnSource.HeaderText = "Source";
            this.ColumnSource.Name = "ColumnSource";
            // 
            // ColumnValue
            // 
            this.ColumnValue.FillWeight = 138.5787F;
            this.ColumnValue.HeaderText = "Value";
            this.ColumnValue.Name = "ColumnValue";
            this.ColumnValue.Sorted = true;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(3, 140);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(40, 13);
            this.label1.TabIndex = 1;
            this.label1.Text = "Result:";
            // 
            // textBoxResult
            // 
            this.textBoxResult.Location = new System.Drawing.Point(49, 137);
            this.textBoxResult.Name = "textBoxResult";
            this.textBoxResult.ReadOnly = true;
            this.textBoxResult.Size = new System.Drawing.Size(563, 20);
            this.textBoxResult.TabIndex = 2;
            // 
            // dataGridViewTextBoxColumn1
            // 
            this.dataGridViewTextBoxColumn1.FillWeight = 30.45685F;
            this.dataGridViewTextBoxColumn1.HeaderText = "#";
            this.dataGridViewTextBoxColumn1.Name = "dataGridViewTextBoxColumn1";
            this.dataGridViewTextBoxColumn1.ReadOnly = true;
            this.dataGridViewTextBoxColumn1.Width = 52;
            // 
            // UploadPathBuilderUserControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.textBoxResult);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.dataGridViewPathParts);
            this.Name = "UploadPathBuilderUserControl";
            this.Size = new System.Drawing.Size(615, 163);
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewPathParts)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion
    
    }
}
