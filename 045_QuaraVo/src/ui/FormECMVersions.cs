using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

using RenveRix.common;
using RenveRix.common.interfaces;
using static RenveRix.common.Consts;
using RenveRix.common.xml;

using JalreTix;

namespace QuaraVo.ui
{
    public partial class FormECMVersions : Form
    {
        //define columns in the grid
        enum VersionGridColumns
        {
            ColumnVersion,
            ColumnModified,
            ColumnComments,
            ColumnRestore
        }

        private RenveRix.common.Context _context = null;
        private IECMVersionsHelper _iVersions = null;
        private List<ECMVersionInfo> _listVersions = null;
        private string _listName = "";
        private string _filePath = "";
        private string _systemName = "";
        private ContextMenu _contextMenu = new ContextMenu();
        private MenuItem _mi = null;
        private string _ecmProjectsFolder = "";

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="ctx">App level context object</param>
        /// <param name="listVersions">List of versions to display</param>
        public FormECMVersions(Context ctx, List<ECMVersionInfo> listVersions, IECMVersionsHelper iVersions,
            string systemName, string libraryName, string filePath, string ecmProjectsFolder)
        {
            InitializeComponent();

            _context = ctx;
            _iVersions = iVersions;
            _listVersions = listVersions;
            _ecmProjectsFolder = ecmProjectsFolder;

            //get file name for the form text
            string fileName = filePath.Substring(filePath.LastIndexOf("/") + 1);
            this.Text = "Versions saved for '" + fileName + "' on " + systemName;

            _listName = libraryName;
            _filePath = filePath;
            _systemName = systemName;

            //create context menu item for "Delete Version"
            _mi = new MenuItem("Delete Version", new EventHandler(DeleteVersionContextMenu));
            _contextMenu.MenuItems.Add(_mi);

            //populate grid
            string errMsg = "";
            ReturnCode rc = ReturnCode.Success;
            // The result is ignored here. On lost access, the form has already closed itself
            // inside PopulateVersionsGrid.
            PopulateVersionsGrid(ref errMsg, ref rc);
        }

        /// <summary>
        /// Gets the versions from the server and populates them into the versions' grid object
        /// </summary>
        /// <param name="errMsg">Error message</param>
        /// <returns>True, if success, False otherwise</returns>
        private bool PopulateVersionsGrid(ref string errMsg, ref ReturnCode rc)
        {
            // The list is cleared before the fetch, so after a failed call the grid may still show
            // old rows while _listVersions is empty.
            _listVersions.Clear();
            errMsg = "";
            rc = ReturnCode.Success;

            //get versions from server
            if (!_iVersions.GetVersions(_filePath, _listName, ref _listVersions, ref errMsg, ref rc))
            {
                //close form if user has lost access
                if (rc == ReturnCode.ErrorAuthorization)
                {
                    DialogResult = DialogResult.Cancel;
                    Close();
                }

                return false;
            }
            else
            {
                //order _listVersions descending
                _listVersions.Sort((x, y) =>
                {
                    // Newest first: a later ModifiedDate sorts higher, and on equal dates the
                    // greater VersionNumber wins. VersionNumber is a string, so the tie-break is
                    // an ordinal string compare, not a numeric one.
                    if (y.ModifiedDate == x.ModifiedDate)
                        return y.VersionNumber.CompareTo(x.VersionNumber);
                    else
                        return y.ModifiedDate.CompareTo(x.ModifiedDate);
                });

                // The grid is only cleared when the fetch succeeds, so a failed refresh leaves the
                // previous rows visible.
                dataGridViewVersions.Rows.Clear();
            
                foreach (ECMVersionInfo vi in _listVersions)
                {
                    //add to the grid
                    int rowIndex = dataGridViewVersions.Rows.Add();
                    //set the tag property to refer to current ECMVersionInfo object
                    dataGridViewVersions.Rows[rowIndex].Tag = vi;
                    dataGridViewVersions.Rows[rowIndex].Cells[VersionGridColumns.ColumnVersion.ToString()].Value = vi.VersionNumber;
                    dataGridViewVersions.Rows[rowIndex].Cells[VersionGridColumns.ColumnModified.ToString()].Value = vi.ModifiedDate;
                    dataGridViewVersions.Rows[rowIndex].Cells[VersionGridColumns.ColumnComments.ToString()].Value = vi.Comments;
                }

                return true;
            }
        }

        /// <summary>
        /// Click event handler for "Close" button
        /// </summary>
        /// <param name="sender">source of the event</param>
        /// <param name="e">event arguments</param>
        private void buttonClose_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.OK;
            Close();
        }

        /// <summary>
        /// Click event handler for "Refresh" button
        /// </summary>
        /// <param name="sender">source of the event</param>
        /// <param name="e">event arguments</param>
        private void buttonRefresh_Click(object sender, EventArgs e)
        {
            try
            {
                Cursor.Current = Cursors.WaitCursor;
                string errMsg = "";
                ReturnCode rc = ReturnCode.Success;

                // A null sender and null e mean an internal call from delete, restore or download.
                // In that case no error box is shown here, because the caller reports its own
                // error.
                if (!PopulateVersionsGrid(ref errMsg, ref rc))
                {
                    //When this function gets called from other methods we don't want to mark the adapter session as error
                    //If there is a true error, the other methods will be alerted from return value of PopulateVersionsGrid
                    //and will report their own errors
                    if (sender != null && e != null)
                        MessageBox.Show(errMsg, "Refresh Versions", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
            finally
            {
                Cursor.Current = Cursors.Default;
            }
        }

        /// <summary>
        /// Event handler for the "Delete Version" item of the context menu opened on a row header of the versions grid
        /// </summary>
        /// <param name="sender">source of the event</param>
        /// <param name="e">event arguments</param>
        void DeleteVersionContextMenu(object sender, EventArgs e)
        {
            try
            {
                // Tag holds the row index stored by the right-click on a row header. It is null
                // when no menu was opened from a row, or after a previous menu action was handled.
                if (_contextMenu.Tag == null || string.IsNullOrEmpty(_contextMenu.Tag.ToString())) return;
                if (!CanDeleteRow(Convert.ToInt32(_contextMenu.Tag)))
                {
                    return;
                }
                UserDeleteRow(Convert.ToInt32(_contextMenu.Tag));
            }
            catch (Exception)
            {
                //ignore the exception because context menu will be still up even if the window is closed
            }
            finally
            {
                // Clearing Tag in finally means a stale row index can never be reused by a later
                // menu click, even if the delete threw.
                _contextMenu.Tag = null;
            }
        }

        /// <summary>
        /// Event handler for CellMouseClick event of the versions grid object
        /// </summary>
        /// <param name="sender">source of the event</param>
        /// <param name="e">event arguments</param>
        private void dataGridViewVersions_CellMouseClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            // Only non-left clicks continue. A right-click on a row header opens the delete menu,
            // and a click on a cell resets that cell's back colour.
            if (e.Button.ToString() == "Left") return;
            if (e.RowIndex < 0) return; //on column header
            
            // ColumnIndex -1 is the row header area, which is where the delete context menu is
            // anchored.
            if (e.ColumnIndex == -1) //not on cell, on row
            {
                if (dataGridViewVersions.Rows[e.RowIndex].IsNewRow) return;
                _contextMenu.Tag = e.RowIndex;
                _contextMenu.Show(dataGridViewVersions, (sender as DataGridView).PointToClient(Cursor.Position));
            }
            else //on cell
            {
                dataGridViewVersions.Rows[e.RowIndex].Cells[e.ColumnIndex].Style.BackColor = Color.White;
            }
        }

        /// <summary>
        /// Event handler for UserDeletingRow event of the versions grid object
        /// </summary>
        /// <param name="sender">source of the event</param>
        /// <param name="e">event arguments</param>
        private void dataGridViewVersions_UserDeletingRow(object sender, DataGridViewRowCancelEventArgs e)
        {
            // This handles the Delete key on a selected row. If the deletion is allowed, the
            // server delete runs here and the grid is then rebuilt by the refresh.
            if (!CanDeleteRow(e.Row.Index))
            {
                e.Cancel = true;
                return;
            }

            UserDeleteRow(e.Row.Index);
            //the grid has already been rebuilt by the refresh, so the stale row must not be removed
            e.Cancel = true;
        }

        /// <summary>
        /// Asks the user to confirm whether he wants to delete the specified row
        /// </summary>
        /// <param name="rowIndex"></param>
        /// <returns></returns>
        bool CanDeleteRow(int rowIndex)
        {
            //cannot delete the current version
            if (rowIndex == 0)
            {
                MessageBox.Show(this, "Current version cannot be deleted.", "Delete Version", MessageBoxButtons.OK,
                    MessageBoxIcon.Warning);
                return false;
            }

            // Row 0 is always the newest version, because PopulateVersionsGrid sorts descending
            // before it adds rows. The "current version" checks in CanDeleteRow, RestoreVersion
            // and DownloadVersion all depend on that order.
            string versionNum = (dataGridViewVersions.Rows[rowIndex].Tag as ECMVersionInfo).VersionNumber;
            string message = "Are you sure you want to delete version '" + versionNum + "' of file '" + _filePath +
                "' from " + _systemName + "?";

            DialogResult result = MessageBox.Show(this, message, "Delete Version",
                MessageBoxButtons.YesNo, MessageBoxIcon.Question);
            if (result == DialogResult.Yes)
            {
                ElterixLogger.Instance.DefaultLogger.WriteInfo("Ask the user: " + message + "\nUser click on Yes");
                return true;
            }

            ElterixLogger.Instance.DefaultLogger.WriteInfo("Ask the user: " + message + "\nUser click on No");
            return false;
        }

        /// <summary>
        /// Deletes version row specified by rowIndex on the server.
        /// </summary>
        /// <param name="rowIndex"></param>
        void UserDeleteRow(int rowIndex)
        {
            try
            {
                Cursor.Current = Cursors.WaitCursor;

                string verionNumber = (dataGridViewVersions.Rows[rowIndex].Tag as ECMVersionInfo).VersionNumber;

                ElterixLogger.Instance.DefaultLogger.WriteInfo("Going to delet version " + verionNumber + " of " + _filePath);

                // go and delete the version depending on the seelcted row index of the version
                string errMsg = "";
                ReturnCode rc = ReturnCode.Success;
                if (!_iVersions.DeleteVersion(_filePath, _listName, verionNumber, ref errMsg, ref rc))
                {
                    //if version is Published
                    if (rc == ReturnCode.ErrorCannotDeleteCurrentPublishMajorVersion)
                    {
                        errMsg = String.Format(Helper.Instance.GetResourceKey("PUBLISHED_VERSION_COULD_NOT_DELETE"), 
                            verionNumber, _filePath);
                    }
                    //if user has no write permissions to delete the version
                    if (rc == ReturnCode.ErrorInsufficientAccessRights)
                    {
                        ECMXml ecmXml = new ECMXml(_context.SystemXmlPath);
                        errMsg = string.Format(Helper.Instance.GetResourceKey("ECM_PERMISSION_DENIED_MESSAGE"),
                            "delete version", "from " + ecmXml.SystemName);
                    }

                    MessageBox.Show(this, errMsg, "Delete Version", MessageBoxButtons.OK, MessageBoxIcon.Error);
                
                    //if user has lost access because admin deleted the adapter
                    if (rc == ReturnCode.ErrorAuthorization)
                    {
                        // This closes the dialog after lost access. The refresh below still runs
                        // on the closed form.
                        Close();
                    }
                }

                //refresh the grid
                buttonRefresh_Click(null, null);
            }
            finally
            {
                Cursor.Current = Cursors.Default;
            }
        }

        /// <summary>
        /// Event handler for CellContentClick event of the versions grid object. 
        /// Handles versions hyperlink and "Restore" button's click events
        /// </summary>
        /// <param name="sender">source of the event</param>
        /// <param name="e">event arguments</param>
        private void dataGridViewVersions_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {
            //user clicked on header
            if (e.RowIndex < 0) return;

            // These comparisons use the enum's ordinal as the grid column index.
            // VersionGridColumns must stay in the same order as the columns added in the designer,
            // and the column Names must match the enum member names used at lines 116-118.
            if (e.ColumnIndex == (int)VersionGridColumns.ColumnModified)
                DownloadVersion(e.RowIndex);

            if (e.ColumnIndex == (int)VersionGridColumns.ColumnRestore)
                RestoreVersion(e.RowIndex);
        }

        /// <summary>
        /// Restores the version specified by rowIndex
        /// </summary>
        /// <param name="rowIndex"></param>
        void RestoreVersion(int rowIndex)
        {
            try
            {
                Cursor.Current = Cursors.WaitCursor;

                //this is current version. cannot be restored
                if (rowIndex == 0)
                {
                    MessageBox.Show(this, "Current version cannot be restored.", "Restore Version", MessageBoxButtons.OK,
                        MessageBoxIcon.Warning);
                    return;
                }

                string message = "You are about to replace the current version with the selected version.\nAre you sure?";
                DialogResult result = MessageBox.Show(this, message, "Restore Version",
                    MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                // Only an explicit No cancels. Any other result, such as closing the box, counts
                // as confirmation.
                if (result == DialogResult.No)
                    return;

                ECMVersionInfo vi = dataGridViewVersions.Rows[rowIndex].Tag as ECMVersionInfo;
                string newVersionNum = "";

                //restore version to server
                string errMsg = "";
                ReturnCode rc = ReturnCode.Success;
                if (!_iVersions.RestoreVersion(_filePath, _listName, vi.VersionNumber, ref newVersionNum, ref errMsg, ref rc))
                {
                    //if user has no write permissions to restore the version
                    if (rc == ReturnCode.ErrorInsufficientAccessRights)
                    {
                        ECMXml ecmXml = new ECMXml(_context.SystemXmlPath);
                        errMsg = string.Format(Helper.Instance.GetResourceKey("ECM_PERMISSION_DENIED_MESSAGE"),
                            "restore version", "to " + ecmXml.SystemName);
                    }

                    // The box is skipped when the helper returned no message, apart from the
                    // permission case, which always supplies one.
                    if (!string.IsNullOrEmpty(errMsg))
                        MessageBox.Show(this, errMsg, "Restore Version", MessageBoxButtons.OK, MessageBoxIcon.Error);

                    //if user has lost access because admin deleted the adapter
                    if (rc == ReturnCode.ErrorAuthorization)
                    {
                        Close();
                    }
                }
                else
                {
                    message = "Version '" + vi.VersionNumber + "' restored successfully. Current version is '" + 
                        newVersionNum + "'";
                    MessageBox.Show(this, message, "Restore Version", MessageBoxButtons.OK, MessageBoxIcon.Information);
                }

                //refresh the grid
                buttonRefresh_Click(null, null);
            }
            finally
            {
                Cursor.Current = Cursors.Default;
            }
        }

        /// <summary>
        /// Downloads the version specified by rowIndex
        /// </summary>
        /// <param name="rowIndex"></param>
        void DownloadVersion(int rowIndex)
        {
            OpenECMFileDialog openECMFileDialog = null;

            try
            {
                Cursor.Current = Cursors.WaitCursor;
                DialogResult result = DialogResult.None;

                //if it is the latest version, show the dialog to let the user open the file in edit mode or view mode
                if (rowIndex == 0)
                {
                    openECMFileDialog = new OpenECMFileDialog(_filePath, _systemName);
                    result = openECMFileDialog.ShowDialog();
                    if (result == DialogResult.Cancel)
                        return;
                }

                string destination = "";
                // This is the view path: either an older version, or the latest version opened
                // without edit mode.
                if (openECMFileDialog == null || !openECMFileDialog.OpenInEditMode)
                {
                    ECMVersionInfo vi = dataGridViewVersions.Rows[rowIndex].Tag as ECMVersionInfo;
                    string errMsg = "";
                    ReturnCode rc = ReturnCode.Success;

                    //create destination to save the file
                    destination = _ecmProjectsFolder + "\\" + _filePath.Substring(_filePath.LastIndexOf("/") + 1);

                    //download version from server
                    if (!_iVersions.DownloadVersion(_filePath, _listName, vi.VersionNumber, destination, ref errMsg, ref rc))
                    {
                        MessageBox.Show(this, errMsg, "Download Version", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        //refresh the grid
                        buttonRefresh_Click(null, null);
                    }
                    else
                    {
                        //close version
                        Close();
                        //open file
                        _context.Project.OpenProject(destination);
                        _iVersions.InitStatusAttribute();
                    }
                }
                else
                {
                    string errMsg = "";
                    ReturnCode rc = ReturnCode.Success;
                    ECMFileInfo fileInfo = new ECMFileInfo();

                    //check out file first (mark file readonly in editor)
                    if (_iVersions.CheckOut(true, ref destination, ref fileInfo, ref errMsg, ref rc))
                    {
                        //close version
                        Close();
                        //close current session by closing current project
                        _context.Project.CloseCurrentProject();
                        //open file
                        _context.Project.OpenProject(destination);
                        _iVersions.SetStatusAttribute(fileInfo);
                    }
                    else
                    {
                        ECMXml ecmXml = new ECMXml(_context.SystemXmlPath);

                        //if pre-publish version is found, inform the user
                        if (rc == ReturnCode.WarningPrePublishVersionFound)
                        {
                            MessageBox.Show(this, errMsg, string.Format("Solbetia adapter for {0}", ecmXml.SystemName), MessageBoxButtons.OK, MessageBoxIcon.Information);
                        }
                        else
                        {
                            MessageBox.Show(this, errMsg, string.Format("Solbetia adapter for {0}", ecmXml.SystemName), MessageBoxButtons.OK, MessageBoxIcon.Error);
                        }

                        //refresh the grid
                        buttonRefresh_Click(null, null);
                    }
                }
            }
            finally
            {
                if (openECMFileDialog != null)
                {
                    openECMFileDialog.Dispose();
                    openECMFileDialog.Close();
                }
                Cursor.Current = Cursors.Default;
            }
        }
    }
}
