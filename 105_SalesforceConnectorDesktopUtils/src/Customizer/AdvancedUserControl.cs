/*
 * Implements step 4 of 5 of the customizer wizard, a grid where each row ties an Excel template
 * report to a selected base object and a target object picked through a mapping dialog. Refresh
 * rebuilds the Base Object choices and reloads rows from the CustomizerDataManager. The grid's
 * button cells open a file picker or the mapping dialog, and both validate the row and mark bad
 * cells with a highlight colour. Changing a report path or deleting a row removes the matching
 * mapping from the data manager. Validate rejects duplicate report, base and target triples before
 * the wizard moves on.
 */
using QuaraVo.ui.customizer;
using RenveRix.common;
using static RenveRix.common.Consts;
using static RenveRix.common.Consts.CustomizerBase;
using SalesforceConnector;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace SalesforceConnectorDesktopUtils.Customizer
{
    /// <summary>
    /// A wizard screen holding the Line Item grid and a mode combo. It finds its owning customizer
    /// through FormCustomizer.GetCustomizer(_sysXmlPath) whenever it needs a message owner, a data
    /// manager or drawing help.
    /// </summary>
    public class AdvancedUserControl : ScreenBaseUserControl, IUserControl
    {
        #region Designer Fields

        private IContainer components;
        private Label label1;
        private Label LabelCustomLineItem;
        private DataGridView dataGridViewReports;
        private DataGridViewComboBoxColumn ComboBoxBaseObject;
        private DataGridViewTextBoxColumn ReportPath;
        private DataGridViewButtonColumn Browse;
        private DataGridViewComboBoxColumn BaseObject;
        private DataGridViewButtonColumn Mapping;
        private DataGridViewTextBoxColumn CustomObject;
        private Label label8;
        private Label label2;
        private ComboBox comboBoxLineItemsMode;

        #endregion

        /// <summary>
        /// Recreated on each Mapping click, so it always refers to the dialog of the latest click.
        /// </summary>
        private FormCustomLineItemMapping _mappingDlg;
        /// <summary>
        /// Supplied by the constructor and used by Refresh to reload and read the line item
        /// mappings.
        /// </summary>
        private CustomizerDataManager _dataManager;
        /// <summary>
        /// Row header menu. Its Tag carries the clicked row index from
        /// dataGridViewReports_CellMouseClick to DeleteRow.
        /// </summary>
        private ContextMenu _contextMenuAdvanced = new ContextMenu();
        /// <summary>
        /// Key passed to FormCustomizer.GetCustomizer to reach the owning customizer form.
        /// </summary>
        private string _sysXmlPath = "";

        #region Component Designer generated code

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // components is never assigned in this class, so only the base disposal normally does
            // any work here.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Columns are added in the order ReportPath, Browse, BaseObject, Mapping, CustomObject, so
        /// the two button columns sit at positions 1 and 3, which CellContentClick tests for. Cells
        /// elsewhere are read by column Name, so each Name must stay equal to the matching
        /// CustomLineItemColumns member name. CustomObject is read-only and is filled only by the
        /// mapping dialog or by Refresh.
        /// </summary>
        private void InitializeComponent()
        {
            DataGridViewCellStyle columnHeadersCellStyle = new DataGridViewCellStyle();
            DataGridViewCellStyle defaultCellStyle = new DataGridViewCellStyle();
            DataGridViewCellStyle rowHeadersCellStyle = new DataGridViewCellStyle();
            DataGridViewCellStyle browseCellStyle = new DataGridViewCellStyle();
            DataGridViewCellStyle mappingCellStyle = new DataGridViewCellStyle();
            this.label1 = new Label();
            this.LabelCustomLineItem = new Label();
            this.dataGridViewReports = new DataGridView();
            this.ReportPath = new DataGridViewTextBoxColumn();
            this.Browse = new DataGridViewButtonColumn();
            this.BaseObject = new DataGridViewComboBoxColumn();
            this.Mapping = new DataGridViewButtonColumn();
            this.CustomObject = new DataGridViewTextBoxColumn();
            this.label8 = new Label();
            this.label2 = new Label();
            this.comboBoxLineItemsMode = new ComboBox();
            ((ISupportInitialize)(this.dataGridViewReports)).BeginInit();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new Font("Microsoft Sans Serif", 9.75F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(177)));
            this.label1.Location = new Point(4, 4);
            this.label1.Name = "label1";
            this.label1.Size = new Size(78, 16);
            this.label1.TabIndex = 1;
            this.label1.Text = "Advanced";
            // 
            // LabelCustomLineItem
            // 
            this.LabelCustomLineItem.AutoSize = true;
            this.LabelCustomLineItem.ForeColor = Color.Navy;
            this.LabelCustomLineItem.Location = new Point(7, 24);
            this.LabelCustomLineItem.Name = "LabelCustomLineItem";
            this.LabelCustomLineItem.Size = new Size(50, 13);
            this.LabelCustomLineItem.TabIndex = 2;
            this.LabelCustomLineItem.Text = "Line Item";
            // 
            // dataGridViewReports
            // 
            this.dataGridViewReports.AllowUserToResizeColumns = false;
            this.dataGridViewReports.AllowUserToResizeRows = false;
            this.dataGridViewReports.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
            this.dataGridViewReports.BackgroundColor = Color.White;
            columnHeadersCellStyle.Alignment = DataGridViewContentAlignment.MiddleLeft;
            columnHeadersCellStyle.BackColor = SystemColors.Control;
            columnHeadersCellStyle.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(177)));
            columnHeadersCellStyle.ForeColor = SystemColors.WindowText;
            columnHeadersCellStyle.SelectionBackColor = SystemColors.Highlight;
            columnHeadersCellStyle.SelectionForeColor = SystemColors.HighlightText;
            columnHeadersCellStyle.WrapMode = DataGridViewTriState.True;
            this.dataGridViewReports.ColumnHeadersDefaultCellStyle = columnHeadersCellStyle;
            this.dataGridViewReports.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridViewReports.Columns.AddRange(new DataGridViewColumn[] {
            this.ReportPath,
            this.Browse,
            this.BaseObject,
            this.Mapping,
            this.CustomObject});
            defaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleLeft;
            defaultCellStyle.BackColor = SystemColors.Window;
            defaultCellStyle.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(177)));
            defaultCellStyle.ForeColor = SystemColors.ControlText;
            defaultCellStyle.SelectionBackColor = SystemColors.Highlight;
            defaultCellStyle.SelectionForeColor = SystemColors.HighlightText;
            defaultCellStyle.WrapMode = DataGridViewTriState.False;
            this.dataGridViewReports.DefaultCellStyle = defaultCellStyle;
            this.dataGridViewReports.Location = new Point(3, 67);
            this.dataGridViewReports.Name = "dataGridViewReports";
            rowHeadersCellStyle.Alignment = DataGridViewContentAlignment.MiddleLeft;
            rowHeadersCellStyle.BackColor = SystemColors.Control;
            rowHeadersCellStyle.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(177)));
            rowHeadersCellStyle.ForeColor = SystemColors.WindowText;
            rowHeadersCellStyle.SelectionBackColor = SystemColors.Highlight;
            rowHeadersCellStyle.SelectionForeColor = SystemColors.HighlightText;
            rowHeadersCellStyle.WrapMode = DataGridViewTriState.True;
            this.dataGridViewReports.RowHeadersDefaultCellStyle = rowHeadersCellStyle;
            this.dataGridViewReports.RowHeadersWidthSizeMode = DataGridViewRowHeadersWidthSizeMode.DisableResizing;
            this.dataGridViewReports.ScrollBars = ScrollBars.Vertical;
            this.dataGridViewReports.Size = new Size(642, 206);
            this.dataGridViewReports.TabIndex = 3;
            this.dataGridViewReports.CellContentClick += new DataGridViewCellEventHandler(this.dataGridViewReports_CellContentClick);
            this.dataGridViewReports.CellMouseClick += new DataGridViewCellMouseEventHandler(this.dataGridViewReports_CellMouseClick);
            this.dataGridViewReports.EditingControlShowing += new DataGridViewEditingControlShowingEventHandler(this.dataGridViewReports_EditingControlShowing);
            this.dataGridViewReports.UserDeletingRow += new DataGridViewRowCancelEventHandler(this.dataGridViewReports_UserDeletingRow);
            // 
            // ReportPath
            // 
            this.ReportPath.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
            this.ReportPath.FillWeight = 119.6265F;
            this.ReportPath.Frozen = true;
            this.ReportPath.HeaderText = "Report Path";
            this.ReportPath.Name = "ReportPath";
            this.ReportPath.Width = 166;
            // 
            // Browse
            // 
            this.Browse.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
            browseCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
            browseCellStyle.ForeColor = Color.Black;
            browseCellStyle.NullValue = "...";
            browseCellStyle.Padding = new Padding(1);
            this.Browse.DefaultCellStyle = browseCellStyle;
            this.Browse.FillWeight = 32.81402F;
            this.Browse.Frozen = true;
            this.Browse.HeaderText = "";
            this.Browse.Name = "Browse";
            this.Browse.Text = "...";
            this.Browse.ToolTipText = "Browse...";
            this.Browse.Width = 30;
            // 
            // BaseObject
            // 
            this.BaseObject.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
            this.BaseObject.FillWeight = 123.7452F;
            this.BaseObject.Frozen = true;
            this.BaseObject.HeaderText = "Base Object";
            this.BaseObject.Name = "BaseObject";
            this.BaseObject.Resizable = DataGridViewTriState.True;
            this.BaseObject.Sorted = true;
            this.BaseObject.SortMode = DataGridViewColumnSortMode.Automatic;
            this.BaseObject.Width = 172;
            // 
            // Mapping
            // 
            this.Mapping.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
            mappingCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
            mappingCellStyle.ForeColor = Color.Black;
            mappingCellStyle.NullValue = "Mapping...";
            mappingCellStyle.Padding = new Padding(1);
            this.Mapping.DefaultCellStyle = mappingCellStyle;
            this.Mapping.FillWeight = 54.67776F;
            this.Mapping.Frozen = true;
            this.Mapping.HeaderText = "";
            this.Mapping.Name = "Mapping";
            this.Mapping.ReadOnly = true;
            this.Mapping.Resizable = DataGridViewTriState.False;
            this.Mapping.Text = "Mapping...";
            this.Mapping.ToolTipText = "Mapping...";
            this.Mapping.UseColumnTextForButtonValue = true;
            this.Mapping.Width = 76;
            // 
            // CustomObject
            // 
            this.CustomObject.HeaderText = "Target Object";
            this.CustomObject.Name = "CustomObject";
            this.CustomObject.ReadOnly = true;
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Font = new Font("Microsoft Sans Serif", 9.75F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(177)));
            this.label8.Location = new Point(554, 4);
            this.label8.Name = "label8";
            this.label8.Size = new Size(91, 16);
            this.label8.TabIndex = 21;
            this.label8.Text = "(Step 4 of 5)";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new Point(7, 44);
            this.label2.Name = "label2";
            this.label2.Size = new Size(37, 13);
            this.label2.TabIndex = 22;
            this.label2.Text = "Mode:";
            // 
            // comboBoxLineItemsMode
            // 
            this.comboBoxLineItemsMode.DropDownStyle = ComboBoxStyle.DropDownList;
            this.comboBoxLineItemsMode.FormattingEnabled = true;
            this.comboBoxLineItemsMode.Items.AddRange(new object[] {
            "Default",
            "Mandatory",
            "Optional"});
            this.comboBoxLineItemsMode.Location = new Point(50, 41);
            this.comboBoxLineItemsMode.Name = "comboBoxLineItemsMode";
            this.comboBoxLineItemsMode.Size = new Size(121, 21);
            this.comboBoxLineItemsMode.Sorted = true;
            this.comboBoxLineItemsMode.TabIndex = 23;
            // 
            // AdvancedUserControl
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.comboBoxLineItemsMode);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label8);
            this.Controls.Add(this.dataGridViewReports);
            this.Controls.Add(this.LabelCustomLineItem);
            this.Controls.Add(this.label1);
            this.Name = "AdvancedUserControl";
            this.Controls.SetChildIndex(this.label1, 0);
            this.Controls.SetChildIndex(this.LabelCustomLineItem, 0);
            this.Controls.SetChildIndex(this.dataGridViewReports, 0);
            this.Controls.SetChildIndex(this.label8, 0);
            this.Controls.SetChildIndex(this.label2, 0);
            this.Controls.SetChildIndex(this.comboBoxLineItemsMode, 0);
            ((ISupportInitialize)(this.dataGridViewReports)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        #region Events
        /// <summary>
        /// Sends clicks on the two button columns to their handlers. The Browse test uses the
        /// literal 1, its position in the grid, while the Mapping test uses the enum value 3, which
        /// also equals its position.
        /// </summary>
        private void dataGridViewReports_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {
            //Browse button
            if (e.ColumnIndex == 1)
            {
                OnBrowseButtonClick(sender, e);
                return;
            }

            //Mapping button
            if (e.ColumnIndex == (int)CustomLineItemColumns.Mapping)
            {
                OnMappingButtonClick(sender, e);
                return;
            }
        }

        /// <summary>
        /// Checks that the row has a report path, a base object and an existing file, then opens
        /// the mapping dialog and stores the chosen target object. Finally it removes any other row
        /// that now holds the same triple. The finally block restores the cursor on every early
        /// return.
        /// </summary>
        private void OnMappingButtonClick(object sender, DataGridViewCellEventArgs e)
        {
            try
            {
                Cursor.Current = Cursors.WaitCursor;

                //validation
                if (e.RowIndex < 0)
                {
                    // A negative row index means the header was clicked, so there is no row to
                    // map.
                    return;
                }

                if ((dataGridViewReports.Rows[e.RowIndex].Cells[CustomLineItemColumns.ReportPath.ToString()].Value == null)
                    || (string.IsNullOrEmpty(dataGridViewReports.Rows[e.RowIndex].Cells[CustomLineItemColumns.ReportPath.ToString()].Value.ToString())))
                {
                    MessageBox.Show(FormCustomizer.GetCustomizer(_sysXmlPath), string.Format(Helper.Instance.GetResourceKey("ADVANCED_CUSTOM_LINE_ITEM_EMPTY_COLUMN"), "Report Path"), "Missing Information", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    // Marks the empty cell. dataGridViewReports_CellMouseClick resets it to white
                    // once the user clicks the cell again.
                    dataGridViewReports.Rows[e.RowIndex].Cells[CustomLineItemColumns.ReportPath.ToString()].Style.BackColor = Helper.Instance.InvalidGridCellBackgroundColor;
                    return;
                }

                if ((dataGridViewReports.Rows[e.RowIndex].Cells[CustomLineItemColumns.BaseObject.ToString()].Value == null)
                    || (string.IsNullOrEmpty(dataGridViewReports.Rows[e.RowIndex].Cells[CustomLineItemColumns.BaseObject.ToString()].Value.ToString())))
                {
                    MessageBox.Show(FormCustomizer.GetCustomizer(_sysXmlPath), string.Format(Helper.Instance.GetResourceKey("ADVANCED_CUSTOM_LINE_ITEM_EMPTY_COLUMN"), "Base Object"), "Missing Information", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    dataGridViewReports.Rows[e.RowIndex].Cells[CustomLineItemColumns.BaseObject.ToString()].Style.BackColor = Helper.Instance.InvalidGridCellBackgroundColor;
                    return;
                }

                //check if path is valid
                string xltFilePath = dataGridViewReports.Rows[e.RowIndex].Cells[CustomLineItemColumns.ReportPath.ToString()].Value.ToString();
                // Paths saved in the grid can be relative to BinPath, as Browse and Refresh strip
                // that prefix. A value with no drive colon that is not found from the working
                // directory gets BinPath prefixed. For example, "rep\x.xlt" becomes BinPath +
                // "\rep\x.xlt".
                string realPath = xltFilePath;
                //use absolute path
                if (realPath.IndexOf(":") < 0 && !File.Exists(realPath))
                {
                    realPath = FormCustomizer.Context.BinPath + @"\" + realPath;
                }
                if (!File.Exists(realPath))
                {
                    // The message shows the path as typed in the grid, not the resolved realPath.
                    MessageBox.Show(FormCustomizer.GetCustomizer(_sysXmlPath), "File '" + xltFilePath + "' does not exist.\nPlease select another file.", "File Not Exist", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    dataGridViewReports.Rows[e.RowIndex].Cells[CustomLineItemColumns.ReportPath.ToString()].Style.BackColor = Helper.Instance.InvalidGridCellBackgroundColor;
                    return;
                }

                //create already exist list
                List<string> retKeyItemAlreadyExist = new List<string>();
                // Collects, without duplicates, the target objects that other rows already map for
                // the same base object. Rows missing either value are ignored. The list is passed
                // to InitMappingDialog as its last argument.
                string baseObj = dataGridViewReports.Rows[e.RowIndex].Cells[CustomLineItemColumns.BaseObject.ToString()].Value.ToString();
                foreach (DataGridViewRow grdRow in dataGridViewReports.Rows)
                {
                    //except current index
                    if (grdRow.Index == e.RowIndex)
                    {
                        continue;
                    }
                    //k&v should exist
                    if (!Helper.Instance.IsCellEmpty(grdRow.Cells[CustomLineItemColumns.BaseObject.ToString()])
                        && !Helper.Instance.IsCellEmpty(grdRow.Cells[CustomLineItemColumns.CustomObject.ToString()]))
                    {
                        if (baseObj == grdRow.Cells[CustomLineItemColumns.BaseObject.ToString()].Value.ToString()
                            && !retKeyItemAlreadyExist.Contains(grdRow.Cells[CustomLineItemColumns.CustomObject.ToString()].Value.ToString()))
                        {
                            retKeyItemAlreadyExist.Add(grdRow.Cells[CustomLineItemColumns.CustomObject.ToString()].Value.ToString());
                        }
                    }
                }

                //mapping form
                _mappingDlg = new FormCustomLineItemMapping();
                string baseObject = dataGridViewReports.Rows[e.RowIndex].Cells[CustomLineItemColumns.BaseObject.ToString()].Value.ToString();
                // The grid shows the selected display name. The dialog receives the name returned
                // by GetObjectName instead.
                string baseObjectId = ((FormCustomizer.CRM.CRMUnderlineObject as SalesforceCore).ObjectsManager.GetObjectName(baseObject));
                // The fourth argument is true when the target cell is non-null, even if it holds
                // an empty string.
                if (!_mappingDlg.InitMappingDialog(dataGridViewReports.Rows[e.RowIndex].Cells[CustomLineItemColumns.ReportPath.ToString()].Value.ToString(), baseObjectId,
                    dataGridViewReports.Rows[e.RowIndex].Cells[CustomLineItemColumns.CustomObject.ToString()].Value == null ? "" : dataGridViewReports.Rows[e.RowIndex].Cells[CustomLineItemColumns.CustomObject.ToString()].Value.ToString(),
                    dataGridViewReports.Rows[e.RowIndex].Cells[CustomLineItemColumns.CustomObject.ToString()].Value != null, retKeyItemAlreadyExist))
                {
                    // If the dialog cannot be initialised, the whole row is discarded. Its cells
                    // are blanked first and then the row is removed.
                    _mappingDlg.Close();
                    _mappingDlg.Dispose();
                    dataGridViewReports.Rows[e.RowIndex].Cells[CustomLineItemColumns.BaseObject.ToString()].Value = "";
                    dataGridViewReports.Rows[e.RowIndex].Cells[CustomLineItemColumns.CustomObject.ToString()].Value = "";
                    dataGridViewReports.Rows[e.RowIndex].Cells[CustomLineItemColumns.ReportPath.ToString()].Value = "";
                    dataGridViewReports.Rows.RemoveAt(e.RowIndex);

                    return;
                }
                // The dialog is shown modally, so the code below runs only after it closes.
                _mappingDlg.ShowDialog(this);

                //update
                if (_mappingDlg.DialogResult != DialogResult.Cancel)
                {
                    // Any result except Cancel, not only OK, overwrites the target object.
                    dataGridViewReports.Rows[e.RowIndex].Cells[CustomLineItemColumns.CustomObject.ToString()].Value = _mappingDlg.RelatedObjectName;
                }
                string per = dataGridViewReports.Rows[e.RowIndex].Cells[CustomLineItemColumns.ReportPath.ToString()].Value == null ? "" : dataGridViewReports.Rows[e.RowIndex].Cells[CustomLineItemColumns.ReportPath.ToString()].Value.ToString();
                string eper = per;
                string bper = dataGridViewReports.Rows[e.RowIndex].Cells[CustomLineItemColumns.BaseObject.ToString()].Value == null ? "" : dataGridViewReports.Rows[e.RowIndex].Cells[CustomLineItemColumns.BaseObject.ToString()].Value.ToString();
                string teper = bper;
                string pper = dataGridViewReports.Rows[e.RowIndex].Cells[CustomLineItemColumns.CustomObject.ToString()].Value == null ? "" : dataGridViewReports.Rows[e.RowIndex].Cells[CustomLineItemColumns.CustomObject.ToString()].Value.ToString();
                string geper = pper;
                // Normalises this row's report path in the same way as Browse and Refresh,
                // lowercasing it and stripping the "BinPath\" prefix. A full path and a relative
                // path to the same file then compare equal. Base and target objects are compared
                // exactly.
                eper = eper.ToLower().Replace(FormCustomizer.Context.BinPath.ToLower() + @"\", "");
                //for duplicate remove
                for (int i = dataGridViewReports.Rows.Count - 1; i >= 0; i--)
                {
                    DataGridViewRow row = dataGridViewReports.Rows[i];
                    if (row.Index == e.RowIndex)
                    {
                        continue;
                    }
                    string per1 = row.Cells[CustomLineItemColumns.ReportPath.ToString()].Value == null ? "" : row.Cells[CustomLineItemColumns.ReportPath.ToString()].Value.ToString();
                    string bper1 = row.Cells[CustomLineItemColumns.BaseObject.ToString()].Value == null ? "" : row.Cells[CustomLineItemColumns.BaseObject.ToString()].Value.ToString();
                    string pper1 = row.Cells[CustomLineItemColumns.CustomObject.ToString()].Value == null ? "" : row.Cells[CustomLineItemColumns.CustomObject.ToString()].Value.ToString();

                    per1 = per1.ToLower().Replace(FormCustomizer.Context.BinPath.ToLower() + @"\", "");
                    if (eper.ToLower() == per1.ToLower() && teper == bper1 && geper == pper1)
                    {
                        dataGridViewReports.Rows.Remove(row);
                    }
                }
            }
            finally
            {
                Cursor.Current = Cursors.Default;
            }
        }

        /// <summary>
        /// Opens a single-file picker for .xlt and .xltx templates, starting in BinPath. It stores
        /// the chosen path lowercased and relative to BinPath when it lies under that folder.
        /// </summary>
        private void OnBrowseButtonClick(object sender, DataGridViewCellEventArgs e)
        {
            if (e.ColumnIndex != 1)
            {
                return;
            }

            OpenFileDialog op = new OpenFileDialog();
            op.InitialDirectory = FormCustomizer.Context.BinPath;
            op.Filter = "Excel template files|*.xlt;*.xltx";
            op.Multiselect = false;

            if (op.ShowDialog(this) == DialogResult.OK)
            {
                string fileName = op.FileName;
                // For example, with BinPath "C:\App\Bin", picking "C:\App\Bin\Rep\A.xlt" stores
                // "rep\a.xlt". A file outside BinPath keeps its full path, but in lowercase.
                fileName = fileName.ToLower().Replace(FormCustomizer.Context.BinPath.ToLower() + @"\", "");

                DataGridViewRow row = this.dataGridViewReports.Rows[e.RowIndex];
                if (!Helper.Instance.IsCellEmpty(row.Cells[CustomLineItemColumns.ReportPath.ToString()]))
                {
                    // Choosing a different file invalidates the existing mapping. Its entry is
                    // removed from the data manager and the target object is cleared, so the user
                    // must map the row again.
                    if (row.Cells[CustomLineItemColumns.ReportPath.ToString()].Value.ToString() != fileName)
                    {
                        if (row.Cells[CustomLineItemColumns.BaseObject.ToString()].Value != null &&
                            row.Cells[CustomLineItemColumns.CustomObject.ToString()].Value != null)
                        {
                            string baseObject = row.Cells[CustomLineItemColumns.BaseObject.ToString()].Value.ToString();
                            string customObject = row.Cells[CustomLineItemColumns.CustomObject.ToString()].Value.ToString();
                            CustomizerDataManager dataManager = FormCustomizer.GetCustomizer(_sysXmlPath).DataManager as CustomizerDataManager;
                            dataManager.RemoveCustomLineItemMappingInfo(baseObject, customObject);

                            //reset custom object in the grid
                            row.Cells[CustomLineItemColumns.CustomObject.ToString()].Value = "";
                        }
                    }
                }

                row.Cells[CustomLineItemColumns.ReportPath.ToString()].Value = fileName;
                // Clears any invalid highlight left by OnMappingButtonClick.
                row.Cells[CustomLineItemColumns.ReportPath.ToString()].Style.BackColor = Color.White;
            }
        }

        /// <summary>
        /// Case-insensitive search for a report path among the grid rows. It returns true on the
        /// first match and false when no row has it.
        /// </summary>
        private bool IsFileExistInGrid(string file)
        {
            foreach (DataGridViewRow row in dataGridViewReports.Rows)
            {
                if (row.Cells[CustomLineItemColumns.ReportPath.ToString()] != null)
                {
                    if (row.Cells[CustomLineItemColumns.ReportPath.ToString()].Value != null)
                    {
                        if (row.Cells[CustomLineItemColumns.ReportPath.ToString()].Value.ToString().ToLower() == file.ToLower())
                        {
                            return true;
                        }
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Only the Base Object column is a combo column in the grid, so only its editor is hooked.
        /// Any exception from hooking the event is discarded.
        /// </summary>
        private void dataGridViewReports_EditingControlShowing(object sender, DataGridViewEditingControlShowingEventArgs e)
        {
            try
            {
                if (e.Control is ComboBox)
                {
                    (e.Control as ComboBox).SelectedIndexChanged += ComboBox_SelectedIndexChanged;
                }
            }
            catch (Exception)
            {

            }
        }

        /// <summary>
        /// Resets the Base Object highlight as soon as the user picks a value in the row being
        /// edited.
        /// </summary>
        private void ComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            var cbo = sender as DataGridViewComboBoxEditingControl;
            int rowIndex = cbo.EditingControlRowIndex;

            this.dataGridViewReports.Rows[rowIndex].Cells[CustomLineItemColumns.BaseObject.ToString()].Style.BackColor = Color.White;
        }
        #endregion

        /// <summary>
        /// Initializes a new instance of the <see cref="AdvancedUserControl"/> class.
        /// </summary>
        /// <param name="sysXmlPath">The system XML path.</param>
        /// <param name="dataManager">The data manager.</param>
        public AdvancedUserControl(string sysXmlPath, CustomizerDataManager dataManager)
        {
            //Managers:
            _sysXmlPath = sysXmlPath;
            // Both fields are set before InitializeComponent. The customizer lookup key is then
            // available to any handler raised during setup.
            _dataManager = dataManager;

            //Init components
            InitializeComponent();

            //Set work flow label
            Initialize("Advanced", "(Step 4 of 5)");

            // This must come after InitializeComponent, which creates the BaseObject column. It
            // reads FormCustomizer.SyncAttributesScreen, so that screen must already exist when
            // this control is built.
            InitBaseObjectCombo();

            #region Context menu

            // The menu item's handler reads the row index that CellMouseClick stores in the menu
            // Tag.
            _contextMenuAdvanced.MenuItems.Add("Delete Row", DeleteRow);

            #endregion
        }

        /// <summary>
        /// Handles the Click event of the delete row context menu.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        private void DeleteRow(object sender, EventArgs e)
        {
            // Tag was set to the row index in dataGridViewReports_CellMouseClick. It is reset to
            // "" afterwards, so it holds a number only between a header click and a delete.
            this.UserDeleteRow(int.Parse(_contextMenuAdvanced.Tag.ToString()));
            _contextMenuAdvanced.Tag = "";
        }

        private void dataGridViewReports_UserDeletingRow(object sender, DataGridViewRowCancelEventArgs e)
        {
            // Cancels the built-in Delete-key removal, since UserDeleteRow removes the row itself
            // on success.
            this.UserDeleteRow(e.Row.Index);
            e.Cancel = true;
        }

        /// <summary>
        /// Asks for confirmation, removes the row's mapping from the data manager, and then removes
        /// the row. It returns true only if the row was deleted. If the user says no, or an
        /// exception occurs, it returns false and the exception is logged.
        /// </summary>
        private bool UserDeleteRow(int rowIndex)
        {
            try
            {
                string msg = "Are you sure you want to delete?";
                if (MessageBox.Show(FormCustomizer.GetCustomizer(_sysXmlPath), msg, "Mapping", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                {
                    string baseObject = "";
                    if (!Helper.Instance.IsCellEmpty(dataGridViewReports.Rows[rowIndex].Cells[CustomLineItemColumns.BaseObject.ToString()]))
                    {
                        baseObject = dataGridViewReports.Rows[rowIndex].Cells[CustomLineItemColumns.BaseObject.ToString()].Value.ToString();
                    }
                    string custObject = "";
                    if (!Helper.Instance.IsCellEmpty(dataGridViewReports.Rows[rowIndex].Cells[CustomLineItemColumns.CustomObject.ToString()]))
                    {
                        custObject = dataGridViewReports.Rows[rowIndex].Cells[CustomLineItemColumns.CustomObject.ToString()].Value.ToString();
                    }

                    // The data manager holds mappings by base and target object, so a row lacking
                    // either value has nothing to remove there.
                    if (!string.IsNullOrEmpty(baseObject) && !string.IsNullOrEmpty(custObject))
                    {
                        CustomizerDataManager dataManager = FormCustomizer.GetCustomizer(_sysXmlPath).DataManager as CustomizerDataManager;
                        dataManager.RemoveCustomLineItemMappingInfo(baseObject, custObject);
                    }
                    dataGridViewReports.Rows.Remove(dataGridViewReports.Rows[rowIndex]);
                    dataGridViewReports.Refresh();

                    return true;
                }

                return false;
            }
            catch (Exception exc)
            {
                JalreTix.ElterixLogger.Instance.DefaultLogger.WriteError(exc);
                return false;
            }
        }

        /// <summary>
        /// Handles the CellMouseClick event of the dataGridViewReports control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.Windows.Forms.DataGridViewCellMouseEventArgs"/> instance containing the event data.</param>
        private void dataGridViewReports_CellMouseClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            // Clicks on the column header row are ignored.
            if (e.RowIndex < 0)
            {
                return;
            }
            else if (e.ColumnIndex == -1)
            {
                // Column -1 is the row header, which opens the Delete Row menu at the cursor. The
                // blank new row at the bottom gets no menu.
                if (dataGridViewReports.Rows[e.RowIndex].IsNewRow)
                {
                    return;
                }
                _contextMenuAdvanced.Tag = e.RowIndex;
                _contextMenuAdvanced.Show(dataGridViewReports, (sender as DataGridView).PointToClient(Cursor.Position));
            }
            else
            {
                // A click on any other cell clears the invalid highlight that the validation code
                // may have set.
                dataGridViewReports.Rows[e.RowIndex].Cells[e.ColumnIndex].Style.BackColor = Color.White;
            }
        }

        #region Interface

        /// <summary>
        /// Gets a value indicating whether [refresh on load].
        /// </summary>
        /// <value>
        /// <c>true</c> if [refresh on load]; otherwise, <c>false</c>.
        /// </value>
        public bool RefreshOnLoad
        {
            // Always true, so the wizard may reload this screen each time it is shown.
            get { return true; }
        }

        /// <summary>
        /// Gets a value indicating whether [show refresh button].
        /// </summary>
        /// <value>
        /// <c>true</c> if [show refresh button]; otherwise, <c>false</c>.
        /// </value>
        public bool ShowRefreshButton
        {
            get { return true; }
        }

        public int NumLineItemsConfigured
        {
            get
            {
                // Counts every grid row, including the blank new row that DataGridView adds by
                // default, since AllowUserToAddRows is not turned off here.
                return this.dataGridViewReports.Rows.Count;
            }
        }

        /// <summary>
        /// Saves this instance.
        /// </summary>
        /// <returns></returns>
        public bool Save()
        {
            // Persists nothing. Mappings reach the data manager through the mapping dialog and the
            // removal calls in this class.
            return true;
        }

        /// <summary>
        /// Refreshes this instance.
        /// </summary>
        /// <returns></returns>
        public bool Refresh()
        {
            // Rebuilds the screen from the data manager. The order matters: inner data is reloaded
            // first, then rows are cleared, then the combo items are rebuilt, and only then are
            // rows added. This keeps each Base Object value within the refreshed item list.
            try
            {
                Cursor.Current = Cursors.WaitCursor;

                //Refresh Inner Data
                _dataManager.RefreshCustomLineItemsInfo();

                dataGridViewReports.Rows.Clear();
                Init();

                foreach (string obj in FormCustomizer.SyncAttributesScreen.SelectedSfObjects)
                {
                    string obj_name = ((FormCustomizer.CRM.CRMUnderlineObject as SalesforceCore).ObjectsManager.GetObjectName(obj));
                    // Mappings are held by object name, while the row stores the display name from
                    // the selected list. Each key of the returned dictionary is a target object
                    // and becomes one row.
                    Dictionary<string, CustomizerDataManager.CustomLineItemInfo> customLineItemMapping = _dataManager.GetAllCustomLineItemInfo(obj_name);
                    if (customLineItemMapping != null)
                    {
                        foreach (string customObject in customLineItemMapping.Keys)
                        {
                            CustomizerDataManager.CustomLineItemInfo customMappingInfo = customLineItemMapping[customObject];
                            int rowIndex = dataGridViewReports.Rows.Add();
                            dataGridViewReports.Rows[rowIndex].Cells[CustomLineItemColumns.BaseObject.ToString()].Value = obj;
                            dataGridViewReports.Rows[rowIndex].Cells[CustomLineItemColumns.CustomObject.ToString()].Value = customObject;
                            // Stored paths are shown lowercased and relative to BinPath. For
                            // example, "C:\App\Bin\Rep\A.xlt" appears as "rep\a.xlt".
                            string r_path = customMappingInfo.ReportFilePath.ToLower();
                            r_path = r_path.Replace(FormCustomizer.Context.BinPath.ToLower() + @"\", "");
                            dataGridViewReports.Rows[rowIndex].Cells[CustomLineItemColumns.ReportPath.ToString()].Value = r_path;
                        }
                    }
                }
                return true;
            }
            finally
            {
                Cursor.Current = Cursors.Default;
            }
        }

        /// <summary>
        /// Shows this instance.
        /// </summary>
        /// <returns></returns>
        public bool Show()
        {
            // Always true. This screen needs no extra work when it is shown.
            return true;
        }

        /// <summary>
        /// Returns false and warns on the first duplicate of report path, base object and target
        /// object. The key is built by plain concatenation and compared case-sensitively. Rows
        /// missing any of the three values are not checked. For example, two rows holding
        /// "rep\a.xlt", "Account" and "Item__c" stop at the second one.
        /// </summary>
        public bool Validate()
        {
            Dictionary<string, string> keyValueExists = new Dictionary<string, string>();
            foreach (DataGridViewRow dgRow in dataGridViewReports.Rows)
            {
                if (!Helper.Instance.IsCellEmpty(dgRow.Cells[CustomLineItemColumns.ReportPath.ToString()]))
                {
                    if (!Helper.Instance.IsCellEmpty(dgRow.Cells[CustomLineItemColumns.BaseObject.ToString()]) &&
                        !Helper.Instance.IsCellEmpty(dgRow.Cells[CustomLineItemColumns.CustomObject.ToString()]))
                    {
                        var reportPath = dgRow.Cells[CustomLineItemColumns.ReportPath.ToString()].Value.ToString();
                        var baseObj = dgRow.Cells[CustomLineItemColumns.BaseObject.ToString()].Value.ToString();
                        var customObj = dgRow.Cells[CustomLineItemColumns.CustomObject.ToString()].Value.ToString();

                        if (keyValueExists.ContainsKey(reportPath + baseObj + customObj))
                        {
                            MessageBox.Show(Form.ActiveForm, "Report " + reportPath + " already selected for base object " + baseObj + " and target object " + customObj, "Warning", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                            return false;
                        }
                        else
                        {
                            keyValueExists.Add(reportPath + baseObj + customObj, reportPath + baseObj + customObj);
                        }

                    }
                }
            }

            return true;
        }

        /// <summary>
        /// Cells are looked up by ToString() of these members, so the names must match the grid
        /// column Names. Only Mapping's numeric value is used, in CellContentClick.
        /// </summary>
        public enum CustomLineItemColumns
        {
            Browse = 0,
            ReportPath = 1,
            BaseObject = 2,
            Mapping = 3,
            CustomObject = 4
        }

        public ShowMode LineItemsSyncMode 
        { 
            get
            {
                // Parses the selected text, one of "Default", "Mandatory" or "Optional", ignoring
                // case. Enum.Parse throws if the text is empty or names no ShowMode member.
                return ((ShowMode)Enum.Parse(typeof(ShowMode), comboBoxLineItemsMode.Text, true)); 
            }
            set
            {
                // The combo is a DropDownList, so setting Text selects the item with that name.
                comboBoxLineItemsMode.Text = value.ToString(); 
            }
        }

        #endregion Interface 
        #region Inner Methods

        /// <summary>
        /// This fills the Base Object column with the objects selected on the sync-attributes step
        /// that exist in the CRM. Objects reported as missing are skipped, but an
        /// ErrorCRMObjectTypeNotDefined return code aborts the fill with an exception.
        /// </summary>
        private void InitBaseObjectCombo()
        {
            if (BaseObject == null)
            {
                BaseObject = new DataGridViewComboBoxColumn();
            }

            // Cleared first so that repeated Refresh calls do not add the same items twice.
            BaseObject.Items.Clear();

            foreach (object obj in FormCustomizer.SyncAttributesScreen.SelectedSfObjects)
            {
                ReturnCode retCode = ReturnCode.Success;
                string retMessage = "";
                // Existence is checked by the name from GetObjectName, but the display name is
                // what gets added to the column.
                string objName = ((FormCustomizer.CRM.CRMUnderlineObject as SalesforceCore).ObjectsManager.GetObjectName(obj.ToString()));
                if (!(FormCustomizer.CRM.CRMUnderlineObject as SalesforceCore).ObjectsManager.IsObjectTypeExist(objName, ref retCode, ref retMessage))
                {
                    if (retCode == ReturnCode.ErrorCRMObjectTypeNotDefined)
                    {
                        throw new Exception(retMessage);
                    }

                }
                else
                {
                    BaseObject.Items.Add(obj.ToString());
                }
            }
        }

        /// <summary>
        /// Refresh calls this before it re-adds rows.
        /// </summary>
        private void Init()
        {
            #region Special Settings For Columns

            this.InitBaseObjectCombo();

            #endregion

        }
        #endregion Inner Methods  


        #region UI

        /// <summary>
        /// Draws the customizer's divider line beside the Line Item label on every repaint.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);

            Graphics g = e.Graphics;

            FormCustomizer customizer = FormCustomizer.GetCustomizer(_sysXmlPath);
            customizer.DrawLabelLine(g, LabelCustomLineItem);

        }

        #endregion
    }
}
