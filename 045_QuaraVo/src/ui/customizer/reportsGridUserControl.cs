/*
 * Hosts an editable grid where each row describes a report template attachment: its path, output
 * name, description, repository and show mode, plus buttons to browse for the file and to open a
 * properties editor. A host builds it with a Context whose BinPath anchors browsing and relative
 * paths. It then calls Initialize to set column visibility, the storages source and the properties
 * callback, and fills the Repository choices through Refresh or InitStoragesComboBox. Rows arrive
 * through AddAttachment or user edits and leave through the Attachments property, which skips
 * incomplete rows; Validate is the separate check that highlights the first missing or bad cell
 * and warns the user. Cell back colors are shared state: Validate paints invalid cells, and the
 * click and value-change handlers paint them white again.
 */
using static RenveRix.common.Consts;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using RenveRix.common;
using System.Drawing;
using JalreTix;
using System.IO;
using System.Xml;

namespace QuaraVo.ui.customizer
{
    public class ReportsGridUserControl : UserControl
    {
        /// <summary>
        /// Read by InitializeComponent as the grid's height, so it must hold its value before the
        /// designer code runs.
        /// </summary>
        private int _controlHeight;
        /// <summary>
        /// define the columns that should be on the grid
        /// </summary>
        public enum AttachmentColumns
        {
            /// <summary>
            /// Members are matched to grid columns by name through ToString(), not by value. In the
            /// grid ReportPath is column 0 and Browse is column 1, while here Browse is 0. Only
            /// MetadataColumn's value is cast to an index, and it is 5 in both.
            /// </summary>
            Browse,
            ReportPath,
            ReportOutputName,
            Description,
            Storage,
            MetadataColumn,
            Mode
        } 

        /// <summary>
        /// whether the "Storage" and "Properties" columns are shown
        /// </summary>
        private bool _showStorageColumn = true;
        private bool _showMetadtaColumn = false;

        /// <summary>
        /// context menu for delete grid row
        /// </summary>
        private ContextMenu _contextMenuAttachments = new ContextMenu();
        /// <summary>
        /// Source of SelectedStorages for Refresh; stays null until Initialize assigns it.
        /// </summary>
        private RenveRix.common.Consts.CustomizerBase.IStorages _storages = null;

        /// <summary>
        /// The height is stored before InitializeComponent because the designer code sizes the grid
        /// from it; the default of 206 fits inside the 207-pixel control. The Delete Row item calls
        /// DeleteRow, which reads the row index that CellMouseClick stores in the menu's Tag.
        /// </summary>
        public ReportsGridUserControl(Context ctx,int controlHeight = 206)
        {
            _controlHeight = controlHeight;
            InitializeComponent();
            _context = ctx;
            
            _contextMenuAttachments.MenuItems.Add("Delete Row", new System.EventHandler(DeleteRow));

            //filter on column textbox
            dataGridViewReports.EditingControlShowing += new DataGridViewEditingControlShowingEventHandler(dataGridViewReports_EditingControlShowing);
        }

        /// <summary>
        /// Must run before Refresh, which dereferences _storages. Hidden Storage and Properties
        /// columns keep their cells; Attachments and Validate consult _showStorageColumn to decide
        /// whether storage is required.
        /// </summary>
        public void Initialize(bool showStorageColumn,
                                bool showMetadataColumn,
                                RenveRix.common.Consts.CustomizerBase.IStorages storages,
                                OpenMetadataFormDelegate openMetadataFormDelegate)
        {
            _showStorageColumn = showStorageColumn;
            _showMetadtaColumn = showMetadataColumn;
            _storages = storages;
            dataGridViewReports.Columns[AttachmentColumns.Storage.ToString()].Visible = _showStorageColumn;
            dataGridViewReports.Columns[AttachmentColumns.MetadataColumn.ToString()].Visible = _showMetadtaColumn;
            _openMetadataDelegate = openMetadataFormDelegate;

            // InitModeColumns appends without clearing, so each further call to Initialize adds
            // three more Mode entries.
            InitModeColumns();
        }

        /// <summary>
        /// The items are the ShowMode names, the same strings AddAttachment writes and Attachments
        /// parses back into the enum.
        /// </summary>
        private void InitModeColumns()
        {
            (dataGridViewReports.Columns[AttachmentColumns.Mode.ToString()] as DataGridViewComboBoxColumn).Items.Add(ShowMode.Mandatory.ToString());
            (dataGridViewReports.Columns[AttachmentColumns.Mode.ToString()] as DataGridViewComboBoxColumn).Items.Add(ShowMode.Optional.ToString());
            (dataGridViewReports.Columns[AttachmentColumns.Mode.ToString()] as DataGridViewComboBoxColumn).Items.Add(ShowMode.Default.ToString());
        }

        /// <summary>
        /// Replaces the Repository choices with the dictionary's keys; the values are ignored.
        /// Clearing can leave existing cell values outside the item list, which is why Refresh
        /// saves and restores them around this call.
        /// </summary>
        public void InitStoragesComboBox(Dictionary<string, string> selectedStorages)
        {
            (dataGridViewReports.Columns[AttachmentColumns.Storage.ToString()] as DataGridViewComboBoxColumn).Items.Clear();
            foreach (string key in selectedStorages.Keys)
            {
                (dataGridViewReports.Columns[AttachmentColumns.Storage.ToString()] as DataGridViewComboBoxColumn).Items.Add(key.ToString());
            }
        }

        /// <summary>
        /// An index outside Rows raises an exception that is caught here, so callers get null
        /// instead of an exception.
        /// </summary>
        public DataGridViewRow GetRow(int index)
        {
            try
            {
                return dataGridViewReports.Rows[index];
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// Case-insensitive match of file against every ReportPath cell. Rows with no path, such as
        /// the empty new row, are skipped, and an empty grid returns false.
        /// </summary>
        bool IsFileExistInGrid(string file)
        {
            foreach (DataGridViewRow row in dataGridViewReports.Rows)
            {
                if (row.Cells[AttachmentColumns.ReportPath.ToString()] != null && row.Cells[AttachmentColumns.ReportPath.ToString()].Value != null)
                {
                    if (row.Cells[AttachmentColumns.ReportPath.ToString()].Value.ToString().ToLower() == file.ToLower())
                        return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Index 1 is the Browse button column by its position in the designer's AddRange. The wait
        /// cursor is reset in finally even if a dialog or the metadata callback throws.
        /// </summary>
        private void dataGridViewReports_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {
            try
            {
                System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
                if (e.ColumnIndex == 1)
                    OnBrowse(e);

                if (e.ColumnIndex == (int)AttachmentColumns.MetadataColumn)
                    OnEditMetadata(e);
            }
            finally
            {
                System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
            }
        }

        public delegate void OpenMetadataFormDelegate(int rowIndex);
        private OpenMetadataFormDelegate _openMetadataDelegate = null;
        /// <summary>
        /// Does nothing when Initialize received no callback; otherwise it hands the clicked row
        /// index to the host, which owns the properties form.
        /// </summary>
        private void OnEditMetadata(DataGridViewCellEventArgs e)
        {
            if (_openMetadataDelegate != null)
                _openMetadataDelegate.DynamicInvoke(e.RowIndex);
        }

        /// <summary>
        /// Column 3 is Description, whose editing text box is limited to 30 characters.
        /// ReportOutputName's 20-character limit comes from MaxInputLength in the designer instead.
        /// </summary>
        private void dataGridViewReports_EditingControlShowing(object sender, DataGridViewEditingControlShowingEventArgs e)
        {
            if (e.Control is System.Windows.Forms.TextBox)
            {
                if ((sender as System.Windows.Forms.DataGridView).CurrentCell.ColumnIndex == 3)
                {
                    ((System.Windows.Forms.TextBox)e.Control).MaxLength = 30;
                }
            }
        }

        private RenveRix.common.Context _context = null;
        /// <summary>
        /// Maps an empty id or "-1" to "DEFAULT". For example, "-1" gives "DEFAULT" and "DEV" stays
        /// "DEV". Any exception is logged and yields an empty string, so the caller then builds a
        /// path with an empty folder segment.
        /// </summary>
        private string GetRuntimeId(string binPath)
        {
            try
            {
                string result = String.Empty;
                Solbetia.DesignXpert.Common.Utils.DBLibNlrHelper helper = new Solbetia.DesignXpert.Common.Utils.DBLibNlrHelper();
                // The process-wide runtime id stays empty until the host sets it; an empty id is
                // mapped to "DEFAULT" below.
                result = helper.RuntimeId ?? String.Empty;
                if (result != null)
                {
                    if (result.ToString() == "" || result.ToString() == "-1")
                        result = "DEFAULT";

                    return result.ToString();
                }

                return "DEFAULT";
            }
            catch (Exception ex)
            {
                ElterixLogger.Instance.DefaultLogger.WriteError(ex);
                return "";
            }
            finally
            {

            }
        }

        /// <summary>
        /// Sets infoLogPath to BinPath\db\files\favorites\&lt;runtime id&gt;\infolog.xml. Returns
        /// true only when that file exists and its root has at least one
        /// customizedMenus/customizeMenu child; in every other case the path is cleared and false
        /// is returned. Load throws on a file that is not well-formed XML, and nothing here catches
        /// it.
        /// </summary>
        private bool IsInfoLogContainsReports(ref string infoLogPath)
        {
            infoLogPath = "";
            //infolog path is in the runtime directory - for example bin\db\files\favorites\DEV_ENV\infolog.xml
            string runtimeId = GetRuntimeId(_context.BinPath);
            infoLogPath = _context.BinPath + "\\db\\files\\favorites\\" + runtimeId + "\\infolog.xml";
            if (File.Exists(infoLogPath))
            {
                XmlDocument xmlDoc = new XmlDocument();
                xmlDoc.Load(infoLogPath);
                XmlNodeList menues = xmlDoc.DocumentElement.SelectNodes("customizedMenus/customizeMenu");
                if (menues != null && menues.Count > 0)
                    return true;
                else
                {
                    infoLogPath = "";
                    return false;
                }
            }
            else
            {
                infoLogPath = "";
                return false;
            }
        }

        /// <summary>
        /// Browse clicks go straight to the file dialog.
        /// </summary>
        private void OnBrowse(DataGridViewCellEventArgs e)
        {
            OnBrowseWithOpenFileDialog(e);
        }

        /// <summary>
        /// Shows the reports tree modally, reopening it for as long as it returns
        /// DialogResult.None, and treats an empty selection as a cancel.
        /// </summary>
        private void OnBrowseWithLogicalReportsTree(string infoLogPath,DataGridViewCellEventArgs e)
        {
            InfoLogReportsTreeView treeView = new InfoLogReportsTreeView(infoLogPath);
            while (treeView.ShowDialog(this) == System.Windows.Forms.DialogResult.None);

            if (string.IsNullOrEmpty(treeView.SelectedReport))
                return;

            string report = treeView.SelectedReport;
            // A selection without a drive colon is taken as relative to BinPath. Example with
            // BinPath C:\App: "Reports\A.xlt" becomes "C:\App\Reports\A.xlt" for the duplicate
            // check. The cell then stores "reports\a.xlt" after lowercasing and stripping
            // "c:\app\".
            if (!report.Contains(":"))
            {
                report = _context.BinPath + "\\" + report;
            }

            if (!IsFileExistInGrid(report))
            {
                string reportName = report.ToLower();
                reportName = reportName.Replace(_context.BinPath.ToLower() + @"\", "");
                DataGridViewRow rowToEdit = dataGridViewReports.Rows[e.RowIndex];
                rowToEdit.Cells[AttachmentColumns.ReportPath.ToString()].Value = reportName;
                // White clears any invalid-cell color that Validate left on the path cell.
                rowToEdit.Cells[AttachmentColumns.ReportPath.ToString()].Style.BackColor = Color.White;
            }
            else
            {
                System.Windows.Forms.MessageBox.Show(this,
                                "Report '" + report + "' already selected",
                                "Duplicate Information",
                                MessageBoxButtons.OK,
                                MessageBoxIcon.Warning);
            }
        }

        /// <summary>
        /// Lets the user pick one Excel or Word template, starting in BinPath. A file under BinPath
        /// is stored lowercased and relative, so C:\App\T\R.xltx becomes t\r.xltx. A file elsewhere
        /// keeps its full path, lowercased. Cancelling leaves the row unchanged.
        /// </summary>
        private void OnBrowseWithOpenFileDialog( DataGridViewCellEventArgs e)
        {
            System.Windows.Forms.OpenFileDialog dialog = new System.Windows.Forms.OpenFileDialog();
            dialog.InitialDirectory = _context.BinPath;
            dialog.Filter = "Excel template files|*.xlt;*.xltx|Word template files|*.dot;*.dotx";
            dialog.Multiselect = false;
            if (dialog.ShowDialog(this) == System.Windows.Forms.DialogResult.OK)
            {
                string report = dialog.FileName;
                DataGridViewRow rowToEdit = dataGridViewReports.Rows[e.RowIndex];
                // The dialog's full path is compared case-insensitively with the values already
                // stored in the grid.
                if (!IsFileExistInGrid(report))
                {
                    string reportName = report.ToLower();
                    reportName = reportName.Replace(_context.BinPath.ToLower() + @"\", "");
                    rowToEdit.Cells[AttachmentColumns.ReportPath.ToString()].Value = reportName;
                    rowToEdit.Cells[AttachmentColumns.ReportPath.ToString()].Style.BackColor = Color.White;
                }
                else
                {
                    System.Windows.Forms.MessageBox.Show(this,
                                    "Report '" + report + "' already selected",
                                    "Duplicate Information",
                                    MessageBoxButtons.OK,
                                    MessageBoxIcon.Warning);
                }
            }
        }

        /// <summary>
        /// Appends a committed row holding all five values. The Mode cell gets the enum name so
        /// that it matches the combo items added by InitModeColumns.
        /// </summary>
        public void AddAttachment(string reportPath,
                                            string reportOutputName,
                                            string description,
                                            string storage,
                                            ShowMode mode)
        {
            int newIndex = dataGridViewReports.Rows.Add();
            dataGridViewReports.Rows[newIndex].Cells[AttachmentColumns.ReportPath.ToString()].Value = reportPath;
            dataGridViewReports.Rows[newIndex].Cells[AttachmentColumns.ReportOutputName.ToString()].Value = reportOutputName;
            dataGridViewReports.Rows[newIndex].Cells[AttachmentColumns.Description.ToString()].Value = description;
            dataGridViewReports.Rows[newIndex].Cells[AttachmentColumns.Storage.ToString()].Value = storage;
            dataGridViewReports.Rows[newIndex].Cells[AttachmentColumns.Mode.ToString()].Value = mode.ToString();
        }

        /// <summary>
        /// Builds a new list on each read. A row is included only when path, output name and
        /// description are non-null and, with the Repository column shown, storage is non-null too.
        /// Other rows, including the empty new row, are skipped silently. Storage stays unset when
        /// the column is hidden.
        /// </summary>
        public List<CustomizerBase.AttachmentItem> Attachments
        {
            get
            {
                List<CustomizerBase.AttachmentItem> itemList = new List<CustomizerBase.AttachmentItem>(dataGridViewReports.Rows.Count);
                foreach (DataGridViewRow row in dataGridViewReports.Rows)
                {
                    CustomizerBase.AttachmentItem attachmentItem = new CustomizerBase.AttachmentItem();
                    if (row.Cells[AttachmentColumns.ReportPath.ToString()].Value != null &&
                        row.Cells[AttachmentColumns.ReportOutputName.ToString()].Value != null &&
                        row.Cells[AttachmentColumns.Description.ToString()].Value != null)
                    {
                        if (_showStorageColumn)
                        {
                            if (row.Cells[AttachmentColumns.Storage.ToString()].Value == null)
                            {
                                continue;
                            }
                        }
                        attachmentItem.ReportPath = row.Cells[AttachmentColumns.ReportPath.ToString()].Value.ToString();
                        attachmentItem.ReportOutputName = row.Cells[AttachmentColumns.ReportOutputName.ToString()].Value.ToString();
                        if (_showStorageColumn)
                            attachmentItem.Storage = row.Cells[AttachmentColumns.Storage.ToString()].Value.ToString();
                        attachmentItem.Description = row.Cells[AttachmentColumns.Description.ToString()].Value.ToString();

                        // A row with no mode selected is returned as Default. Mode text is matched
                        // against the ShowMode names added in InitModeColumns.
                        if(row.Cells[AttachmentColumns.Mode.ToString()].Value != null)
                        {
                            string mode = row.Cells[AttachmentColumns.Mode.ToString()].Value.ToString();
                            // A mode text that matches none of the three names leaves Mode as the
                            // AttachmentItem constructor set it.
                            if (mode == ShowMode.Mandatory.ToString())
                                attachmentItem.Mode =  ShowMode.Mandatory;
                            if (mode == ShowMode.Default.ToString())
                                attachmentItem.Mode = ShowMode.Default;
                            if (mode == ShowMode.Optional.ToString())
                                attachmentItem.Mode = ShowMode.Optional;
                        }
                        else
                            attachmentItem.Mode = ShowMode.Default;

                        itemList.Add(attachmentItem);
                    }
                }

                return itemList;
            }
        }

        /// <summary>
        /// The row index comes from the menu's Tag, set by CellMouseClick, and both the log call
        /// and RemoveAt parse it. A failure, such as a Tag that does not parse, is logged and
        /// rethrown. The Tag is reset to an empty string either way, so a stale index is not
        /// reused.
        /// </summary>
        private void DeleteRow(object sender, EventArgs e)
        {
            try
            {
                ElterixLogger.Instance.DefaultLogger.WriteInfo("[Customizer] - Delete from Attachment row # " + int.Parse(_contextMenuAttachments.Tag.ToString()));
                dataGridViewReports.Rows.RemoveAt(int.Parse(_contextMenuAttachments.Tag.ToString()));
            }
            catch (Exception exception)
            {
                ElterixLogger.Instance.DefaultLogger.WriteError(exception);
                throw;
            }
            finally
            {
                _contextMenuAttachments.Tag = "";
            }
        }


        /// <summary>
        /// RowIndex -1 is the column header row and ColumnIndex -1 is the row header. The new row
        /// is excluded because the grid does not allow removing it. The menu opens at the cursor
        /// position, translated into grid client coordinates.
        /// </summary>
        private void dataGridViewReports_CellMouseClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            if (e.RowIndex < 0)
                return;

            //show menu on grid row header
            if (e.ColumnIndex == -1)
            {
                if (dataGridViewReports.Rows[e.RowIndex].IsNewRow) return;

                _contextMenuAttachments.Tag = e.RowIndex;
                Point point = Cursor.Position;
                _contextMenuAttachments.Show(dataGridViewReports, (sender as DataGridView).PointToClient(Cursor.Position));
            }
            else
            {
                // Clicking any data cell clears the invalid highlight on that cell.
                dataGridViewReports.Rows[e.RowIndex].Cells[e.ColumnIndex].Style.BackColor = Color.White;
            }
        }

        /// <summary>
        /// The color is reset only while an editing control holds non-empty text. A value changed
        /// while no editing control is active keeps its color.
        /// </summary>
        private void dataGridViewReports_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            if ((sender as DataGridView).EditingControl != null && !String.IsNullOrEmpty((sender as DataGridView).EditingControl.Text))
            {
                dataGridViewReports.Rows[e.RowIndex].Cells[e.ColumnIndex].Style.BackColor = Color.White;
            }
        }

        /// <summary>
        /// Null or empty names pass. A name with any listed character fails and is logged: "Q1/Q2"
        /// fails on '/', while "Q1-Q2" passes.
        /// </summary>
        private bool IsReportNameContainsIllegalCharacters(string reportName)
        {
            if (String.IsNullOrEmpty(reportName))
                return false;

            if (reportName.IndexOfAny(new char[] { '&', '"', ':', '*', '?', '<', '>', '#', '{', '}', '%', '~', '/', '\\' }) >= 0)
            {
                ElterixLogger.Instance.DefaultLogger.WriteError("Report " + reportName + " contains illegal characters");
                return true;
            }

            return false;
        }

        /// <summary>
        /// Runs three passes over all rows. Pass one looks for missing values, pass two for illegal
        /// output-name characters and pass three for repeated report paths. The cursor is restored
        /// in finally on every exit.
        /// </summary>
        public bool Validate()
        {
            try
            {
                System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
                bool valid = true;
                DataGridViewRow rowWithError = null;
                string errorLocation = "";

                foreach (DataGridViewRow row in dataGridViewReports.Rows)
                {
                    // Holds the current row so that after a break it still points at the row with
                    // the missing value.
                    rowWithError = row;

                    // A row with all five cells empty is skipped, so the trailing new row never
                    // fails. Otherwise the cells are checked in the order ReportPath,
                    // ReportOutputName, Description, Mode, then Storage only when shown. The first
                    // missing cell in the grid stops the pass.
                    if (Helper.Instance.IsCellEmpty(row.Cells[AttachmentColumns.ReportPath.ToString()]) &&
                        Helper.Instance.IsCellEmpty(row.Cells[AttachmentColumns.ReportOutputName.ToString()]) &&
                        Helper.Instance.IsCellEmpty(row.Cells[AttachmentColumns.Description.ToString()]) &&
                        Helper.Instance.IsCellEmpty(row.Cells[AttachmentColumns.Storage.ToString()]) &&
                        Helper.Instance.IsCellEmpty(row.Cells[AttachmentColumns.Mode.ToString()]))
                        continue;
                    else
                    {
                        if (Helper.Instance.IsCellEmpty(row.Cells[AttachmentColumns.ReportPath.ToString()]))
                        {
                            row.Cells[AttachmentColumns.ReportPath.ToString()].Style.BackColor = Helper.Instance.InvalidGridCellBackgroundColor;
                            valid = false;
                            errorLocation = AttachmentColumns.ReportPath.ToString();
                            break;
                        }

                        if (Helper.Instance.IsCellEmpty(row.Cells[AttachmentColumns.ReportOutputName.ToString()]))
                        {
                            row.Cells[AttachmentColumns.ReportOutputName.ToString()].Style.BackColor = Helper.Instance.InvalidGridCellBackgroundColor;
                            valid = false;
                            errorLocation = AttachmentColumns.ReportOutputName.ToString();
                            break;
                        }

                        if (Helper.Instance.IsCellEmpty(row.Cells[AttachmentColumns.Description.ToString()]))
                        {
                            row.Cells[AttachmentColumns.Description.ToString()].Style.BackColor = Helper.Instance.InvalidGridCellBackgroundColor;
                            valid = false;
                            errorLocation = AttachmentColumns.Description.ToString();
                            break;
                        }

                        if (Helper.Instance.IsCellEmpty(row.Cells[AttachmentColumns.Mode.ToString()]))
                        {
                            row.Cells[AttachmentColumns.Mode.ToString()].Style.BackColor = Helper.Instance.InvalidGridCellBackgroundColor;
                            valid = false;
                            errorLocation = AttachmentColumns.Mode.ToString();
                            break;
                        }

                        if (Helper.Instance.IsCellEmpty(row.Cells[AttachmentColumns.Storage.ToString()]))
                        {
                            if (_showStorageColumn)
                            {
                                row.Cells[AttachmentColumns.Storage.ToString()].Style.BackColor = Helper.Instance.InvalidGridCellBackgroundColor;
                                valid = false;
                                errorLocation = AttachmentColumns.Storage.ToString();
                                break;
                            }
                        }
                    }
                }

                if (!valid)
                {
                    ElterixLogger.Instance.DefaultLogger.WriteInfo("[Customizer] - Attachment screen data is not valid");
                    string msg = "";

                    // Storage and Mode get dropdown wording. Other columns use their header text,
                    // for example "Report Output Name".
                    if (errorLocation == AttachmentColumns.Storage.ToString())
                        msg = "A value must be selected from the \"Repository\" dropdown list.";
                    else if (errorLocation == AttachmentColumns.Mode.ToString())
                        msg = "A value must be selected from the \"Mode\" dropdown list.";
                    else
                        msg = "A value must be entered for the \"" + dataGridViewReports.Columns[errorLocation].HeaderText + "\" column.";
                        
                    rowWithError.Cells[errorLocation].Style.BackColor = Helper.Instance.InvalidGridCellBackgroundColor;
                    MessageBox.Show(this, msg, "Missing Information", MessageBoxButtons.OK, MessageBoxIcon.Warning);

                    return false;
                }

                // Rows reaching this pass with a description also passed the output-name emptiness
                // check in pass one.
                valid = true;
                //check that there's no illegal characters on report output name
                foreach (DataGridViewRow row in dataGridViewReports.Rows)
                {
                    if (!Helper.Instance.IsCellEmpty(row.Cells[AttachmentColumns.Description.ToString()]))
                    {
                        if (IsReportNameContainsIllegalCharacters(row.Cells[AttachmentColumns.ReportOutputName.ToString()].Value.ToString()))
                        {
                            row.Cells[AttachmentColumns.ReportOutputName.ToString()].Style.BackColor = Helper.Instance.InvalidGridCellBackgroundColor;
                            valid = false;
                            break;
                        }
                    }
                }

                // An illegal character does not return early. The duplicate pass still runs, and
                // the false held in valid is returned unless a duplicate returns first.
                if (!valid)
                {
                    MessageBox.Show(this, "Report output name contains invalid characters.", "Invalid Characters", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }

                // Paths are compared exactly and case-sensitively here. Paths set through browsing
                // are already lowercased. The first repeat shows a warning and returns false.
                Dictionary<string, string> reportsDictionary = new Dictionary<string, string>();
                foreach (DataGridViewRow row in dataGridViewReports.Rows)
                {
                    if (row.Cells[AttachmentColumns.ReportPath.ToString()] != null &&
                        row.Cells[AttachmentColumns.ReportPath.ToString()].Value != null)
                    {
                        if (!reportsDictionary.ContainsKey(row.Cells[AttachmentColumns.ReportPath.ToString()].Value.ToString()))
                        {
                            reportsDictionary.Add(row.Cells[AttachmentColumns.ReportPath.ToString()].Value.ToString(), row.Cells[AttachmentColumns.ReportPath.ToString()].Value.ToString());
                        }
                        else
                        {
                            MessageBox.Show(this, "Report " + row.Cells[AttachmentColumns.ReportPath.ToString()].Value.ToString() + " already selected!",
                                "Duplicate Information", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                            return false;
                        }
                    }
                }

                return valid;
            }
            finally
            {
                System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
            }
        }

        /// <summary>
        /// Re-syncs the Repository list with _storages.SelectedStorages while keeping each row's
        /// choice if it is still offered. Example: rows 0 and 2 hold "A" and "B" and the new keys
        /// are A and C. Row 0 keeps "A", row 2 becomes "" and row 1, with no value, is untouched.
        /// Always returns true.
        /// </summary>
        public bool Refresh()
        {
            try
            {
                System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;

                // Values are copied out by row index before InitStoragesComboBox clears the items.
                Dictionary<int, string> usedStorages = new Dictionary<int, string>();
                for (int i = 0; i < dataGridViewReports.Rows.Count; i++)
                {
                    if (dataGridViewReports.Rows[i].Cells[AttachmentColumns.Storage.ToString()].Value != null)
                        usedStorages.Add(i, dataGridViewReports.Rows[i].Cells[AttachmentColumns.Storage.ToString()].Value.ToString());
                }

                //initialize the storage combobox and make sure the combobox has the proper storages
                InitStoragesComboBox(_storages.SelectedStorages);

                for (int i = 0; i < dataGridViewReports.Rows.Count; i++)
                {
                    if (!usedStorages.ContainsKey(i))
                        continue;

                    string selectedStorage = usedStorages[i];
                    if (_storages.SelectedStorages.ContainsKey(selectedStorage))
                    {
                        dataGridViewReports.Rows[i].Cells[AttachmentColumns.Storage.ToString()].Value = selectedStorage;
                    }
                    else
                    {
                        dataGridViewReports.Rows[i].Cells[AttachmentColumns.Storage.ToString()].Value = "";
                    }
                }

                return true;
            }
            finally
            {
                System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// The AddRange order fixes the column indexes that the click and editing handlers test by
        /// number. The Browse and Properties buttons show "..." and "Edit..." through NullValue
        /// while their cells are empty.
        /// </summary>
        private void InitializeComponent()
        {
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle11 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle12 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle13 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle14 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle15 = new System.Windows.Forms.DataGridViewCellStyle();
            this.dataGridViewReports = new System.Windows.Forms.DataGridView();
            this.dataGridViewTextBoxColumn1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn2 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn3 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewCheckBoxColumn1 = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.ReportPath = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Browse = new System.Windows.Forms.DataGridViewButtonColumn();
            this.ReportOutputName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Description = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Storage = new System.Windows.Forms.DataGridViewComboBoxColumn();
            this.MetadataColumn = new System.Windows.Forms.DataGridViewButtonColumn();
            this.Mode = new System.Windows.Forms.DataGridViewComboBoxColumn();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewReports)).BeginInit();
            this.SuspendLayout();
            // 
            // dataGridViewReports
            // 
            this.dataGridViewReports.AllowUserToResizeColumns = false;
            this.dataGridViewReports.AllowUserToResizeRows = false;
            this.dataGridViewReports.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.dataGridViewReports.BackgroundColor = System.Drawing.Color.White;
            dataGridViewCellStyle11.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle11.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle11.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(177)));
            dataGridViewCellStyle11.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle11.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle11.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle11.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dataGridViewReports.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle11;
            this.dataGridViewReports.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridViewReports.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.ReportPath,
            this.Browse,
            this.ReportOutputName,
            this.Description,
            this.Storage,
            this.MetadataColumn,
            this.Mode});
            dataGridViewCellStyle12.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle12.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle12.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(177)));
            dataGridViewCellStyle12.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle12.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle12.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle12.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.dataGridViewReports.DefaultCellStyle = dataGridViewCellStyle12;
            this.dataGridViewReports.Location = new System.Drawing.Point(0, 0);
            this.dataGridViewReports.Name = "dataGridViewReports";
            dataGridViewCellStyle13.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle13.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle13.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(177)));
            dataGridViewCellStyle13.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle13.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle13.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle13.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dataGridViewReports.RowHeadersDefaultCellStyle = dataGridViewCellStyle13;
            this.dataGridViewReports.RowHeadersWidthSizeMode = System.Windows.Forms.DataGridViewRowHeadersWidthSizeMode.DisableResizing;
            this.dataGridViewReports.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.dataGridViewReports.Size = new System.Drawing.Size(637, this._controlHeight);
            this.dataGridViewReports.TabIndex = 1;
            this.dataGridViewReports.CellContentClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataGridViewReports_CellContentClick);
            this.dataGridViewReports.CellMouseClick += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.dataGridViewReports_CellMouseClick);
            this.dataGridViewReports.CellValueChanged += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataGridViewReports_CellValueChanged);
            // 
            // dataGridViewTextBoxColumn1
            // 
            this.dataGridViewTextBoxColumn1.FillWeight = 116.0084F;
            this.dataGridViewTextBoxColumn1.HeaderText = "Report Path";
            this.dataGridViewTextBoxColumn1.Name = "dataGridViewTextBoxColumn1";
            this.dataGridViewTextBoxColumn1.Width = 145;
            // 
            // dataGridViewTextBoxColumn2
            // 
            this.dataGridViewTextBoxColumn2.FillWeight = 120.0026F;
            this.dataGridViewTextBoxColumn2.HeaderText = "Report Output Name";
            this.dataGridViewTextBoxColumn2.MaxInputLength = 20;
            this.dataGridViewTextBoxColumn2.Name = "dataGridViewTextBoxColumn2";
            this.dataGridViewTextBoxColumn2.Width = 150;
            // 
            // dataGridViewTextBoxColumn3
            // 
            this.dataGridViewTextBoxColumn3.FillWeight = 97.06668F;
            this.dataGridViewTextBoxColumn3.HeaderText = "Description";
            this.dataGridViewTextBoxColumn3.Name = "dataGridViewTextBoxColumn3";
            this.dataGridViewTextBoxColumn3.Width = 121;
            // 
            // dataGridViewCheckBoxColumn1
            // 
            this.dataGridViewCheckBoxColumn1.FillWeight = 48.69576F;
            this.dataGridViewCheckBoxColumn1.HeaderText = "Mandatory";
            this.dataGridViewCheckBoxColumn1.Name = "dataGridViewCheckBoxColumn1";
            this.dataGridViewCheckBoxColumn1.Width = 61;
            // 
            // ReportPath
            // 
            this.ReportPath.FillWeight = 121.0149F;
            this.ReportPath.HeaderText = "Report Path";
            this.ReportPath.Name = "ReportPath";
            // 
            // Browse
            // 
            dataGridViewCellStyle14.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle14.ForeColor = System.Drawing.Color.Black;
            dataGridViewCellStyle14.NullValue = "...";
            dataGridViewCellStyle14.Padding = new System.Windows.Forms.Padding(1);
            this.Browse.DefaultCellStyle = dataGridViewCellStyle14;
            this.Browse.FillWeight = 24.93102F;
            this.Browse.HeaderText = "";
            this.Browse.Name = "Browse";
            this.Browse.Text = "...";
            this.Browse.ToolTipText = "Browse...";
            // 
            // ReportOutputName
            // 
            this.ReportOutputName.FillWeight = 125.1814F;
            this.ReportOutputName.HeaderText = "Report Output Name";
            this.ReportOutputName.MaxInputLength = 20;
            this.ReportOutputName.Name = "ReportOutputName";
            // 
            // Description
            // 
            this.Description.FillWeight = 101.2557F;
            this.Description.HeaderText = "Description";
            this.Description.Name = "Description";
            // 
            // Storage
            // 
            this.Storage.FillWeight = 140F;
            this.Storage.HeaderText = "Repository";
            this.Storage.Name = "Storage";
            // 
            // MetadataColumn
            // 
            dataGridViewCellStyle15.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle15.NullValue = "Edit...";
            this.MetadataColumn.DefaultCellStyle = dataGridViewCellStyle15;
            this.MetadataColumn.FillWeight = 56.53711F;
            this.MetadataColumn.HeaderText = "Properties:";
            this.MetadataColumn.Name = "MetadataColumn";
            // 
            // Mode
            // 
            this.Mode.FillWeight = 73.56004F;
            this.Mode.HeaderText = "Mode";
            this.Mode.Name = "Mode";
            this.Mode.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            // 
            // ReportsGridUserControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.dataGridViewReports);
            this.Name = "ReportsGridUserControl";
            this.Size = new System.Drawing.Size(644, 207);
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewReports)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.DataGridView dataGridViewReports;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn1;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn2;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn3;
        private System.Windows.Forms.DataGridViewCheckBoxColumn dataGridViewCheckBoxColumn1;
        private System.Windows.Forms.DataGridViewTextBoxColumn ReportPath;
        private System.Windows.Forms.DataGridViewButtonColumn Browse;
        private System.Windows.Forms.DataGridViewTextBoxColumn ReportOutputName;
        private System.Windows.Forms.DataGridViewTextBoxColumn Description;
        private System.Windows.Forms.DataGridViewComboBoxColumn Storage;
        private System.Windows.Forms.DataGridViewButtonColumn MetadataColumn;
        private System.Windows.Forms.DataGridViewComboBoxColumn Mode;
    }
}
