/*
 * Shows the engine's transaction requests in a grid and lets the user refresh, purge, download,
 * reprofile and watch progress for them. One instance lives in s_MainForm: StartCDSDialog creates
 * it as a window owned by a native window handle, and DestroyCDSDialog is the only path that
 * really closes it, because closing otherwise just hides the form. Engine events refresh the grid,
 * set the status label and update the details list. RefreshGrid rebinds the data, sizes the
 * columns, hides extra columns and caches per-transaction details, which UpdateSelection then uses
 * to enable buttons and fill the list. CreateProgressControls must run before StepProgressBar or
 * DisposeProgressControls, because it creates the stopwatch and subscribes the handlers they rely
 * on.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using System.Collections;
using CDSAPI;
using System.ComponentModel;
using System.Diagnostics;
using Infragistics.Win.UltraWinGrid;
using JalreTix.interfaces;
using System.Runtime.InteropServices;
namespace CDSGUI
{
	public partial class MainForm : System.Windows.Forms.Form
	{
        /// <summary>
        /// Static logger shared by every instance; it writes debug traces from the download and
        /// progress code.
        /// </summary>
        private static JalreTix.interfaces.ILogger _log = JalreTix.ElterixLogger.Instance.DefaultLogger;
        #region Variables declaration

        /// <summary>
        /// Holds the single live form. StartCDSDialog sets it, DestroyCDSDialog clears it, and
        /// MainFormRef and StopPressed read it.
        /// </summary>
        public static MainForm s_MainForm = null;

		/// <summary>
		/// While false, MainFormClosing cancels the close and hides the form; DestroyCDSDialog sets
		/// it through CloseDlg before closing.
		/// </summary>
		private bool _bClose = false;
		/// <summary>
		/// When true, the next SetGridWidth call applies column widths and appearance and then
		/// clears it; hiding the form sets it again.
		/// </summary>
		private bool _bResizeGrid = true;
		/// <summary>
		/// SetGridWidth and UpdateVisibleColumns act only when the band has at least this many
		/// columns; columns from this index onward are hidden.
		/// </summary>
		private const int _numOfColumns = 8;
		private System.Windows.Forms.ToolStrip toolStripStandard;
		private System.Windows.Forms.ToolStripButton toolStripButtonDelete;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripButton toolStripButtonRefresh;
		private Infragistics.Win.UltraWinGrid.UltraGrid ultraGridTransactId;
		private System.Windows.Forms.NotifyIcon CDSTrayIcon;
		private System.Windows.Forms.ContextMenuStrip contextMenuTrayIcon;
		private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemShowStatusForm;
		private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemClose;
		private string m_PendingTransactionId = string.Empty;    // unique ID for the transaction that waits for download
		private string m_PendingProjectPath   = string.Empty;    // full path to the project that waits for download
		private System.Windows.Forms.StatusStrip statusStripTransactionStatus;
		private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabelLastAction;
		private System.Windows.Forms.ToolStripButton toolStripButtonDownloadResults;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
        private System.Windows.Forms.ToolStripButton toolStripButtonReprofile;
        private System.Windows.Forms.ToolStripButton toolStripButtonCheckDevices;
        private System.Windows.Forms.SplitContainer splitContainer1;
        private System.Windows.Forms.ListBox listBoxTransactionDetails;
        private System.Windows.Forms.Button buttonSplitControl;
		/// <summary>
		/// Tracks whether the details panel is collapsed; button1_Click flips it after each resize.
		/// </summary>
		private bool _bSplitControlButtonPressed;
		/// <summary>
		/// TransactionDetails keyed by request ID string. InitTransactionDetailsMap adds only IDs
		/// not yet present, so cached entries survive refreshes until the delete handler removes
		/// them.
		/// </summary>
		private System.Collections.Hashtable _transactionDetailsHash;

        /// <summary>
        /// Signature of UpdateListBoxData, used to marshal it onto the UI thread with BeginInvoke.
        /// </summary>
        public delegate void UpdateListBox(UltraGridRow rows, params int[] param);

        private System.Windows.Forms.ToolStripSplitButton buttonProgressCancel;
	    private ToolStripProgressBar toolStripStatusProgressBar;
		private ToolStripStatusLabel toolStripStatusLabelCurAction;
		private System.Windows.Forms.Timer timerElapsed;
		/// <summary>
		/// Created and started in CreateProgressControls; the elapsed-time label and
		/// StepProgressBar read it.
		/// </summary>
		private Stopwatch _StopWatch;
		/// <summary>
		/// Total progress count; the displayed device count is capped at this value.
		/// </summary>
		private int _nMaxCount;
		/// <summary>
		/// Device count shown in the progress label; reset to 0 for each operation.
		/// </summary>
		private int _nDevCount;
		/// <summary>
		/// Elapsed time at the last label update; StepProgressBar updates the label only when time
		/// has advanced past it.
		/// </summary>
		private TimeSpan _PrevTs;
		private Label labelElapsedTime;
		private System.Windows.Forms.CheckBox checkBoxRefresh;
		private System.Windows.Forms.NumericUpDown numericUpDownRefreshDelay;
		private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Timer timerRefresh;

        /// <summary>
        /// Win32 wininet call that reports whether the system considers itself connected; the
        /// delete handler checks it before purging.
        /// </summary>
        [DllImport("wininet.dll")]
        private extern static bool InternetGetConnectedState(out int Description, int ReservedValue);
        /// <summary>
        /// Amount added to the displayed device count per label update; taken from the step
        /// argument of CreateProgressControls.
        /// </summary>
        private int _nNextDevInterval = 1;
        /// <summary>
        /// Selects the "Downloading" or "Uploading" prefix for the progress label.
        /// </summary>
        private bool _bDownload = true;
        /// <summary>
        /// Colors filled in by InitializeAppearance each time it runs.
        /// </summary>
        private System.Drawing.Color m_BackColorDisabled;
		private System.Drawing.Color m_HeaderBackColor;
		private System.Drawing.Color m_HeaderBackColor2;
		#endregion

        /// <summary>
        /// Static accessor to the live form; null while no dialog exists.
        /// </summary>
        public static MainForm MainFormRef
        {
            get
            {
                return s_MainForm;
            }
        }

		/// <summary>
		/// constructor
		/// </summary>
		public MainForm()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

            // With no engine or DB manager, the constructor stops after building controls, so the
            // request manager is not started and no engine events are subscribed.
            CDSEngine engine = CDSEngine.CurrentEngine;
            if (engine == null)
                return;

            CDSAPI.CDSDBManager manager = engine.DBManager;
            if (manager == null)
                return;

            // Created before the engine handlers are attached, because those handlers and
            // RefreshGrid read and fill it.
            _transactionDetailsHash = new Hashtable();

            toolStripButtonDelete.Enabled  = true;

            // Starts the engine's request manager; DestroyCDSDialog and the delete handler stop
            // it.
            engine.StartRequestMngr();
            manager.CDSGUIRefresh += new CDSAPI.CDSRequests.CDSGUIRefreshEventHandler(this.manager_CDSGUIRefresh);
            engine.StatusChanges += new CDSAPI.StatusChangesEventHandler(this.engine_StatusChanges);
            engine.DeviceUploaded += new CDSAPI.StatusDevicesUploadedEventHandler(this.engine_StatusDevicesUploaded);

            CancelPressed = false;
        }

        private void engine_StatusChanges(object sender, CDSAPI.StatusChangesEventArgs e)
        {
            // Looks up the last-action label by name and shows the engine's message;
            // CleanStatusBar empties the same label.
            statusStripTransactionStatus.Items["toolStripStatusLabelLastAction"].Text = e.Message;
        }

        private void engine_StatusDevicesUploaded(object sender, params int[] nDevicesCompleted)
        {
            // The completed-devices count is applied to the details of the one selected row, so it
            // is ignored when zero or several rows are selected or no count is given.
            SelectedRowsCollection rows = ultraGridTransactId.Selected.Rows;
            if (rows.Count != 1 || nDevicesCompleted.Length < 1)
                return;

            if (InvokeRequired)
            {
                // BeginInvoke posts the call without waiting; the int array fills the params
                // parameter of UpdateListBoxData.
                BeginInvoke(new UpdateListBox(UpdateListBoxData), rows[0], nDevicesCompleted);
            }
            else
            {
                UpdateListBoxData(rows[0], nDevicesCompleted);
            }
        }


		/// <summary>
		/// Sizes the columns as fixed fractions of the current grid width. For a width of 1000:
		/// column 0 gets 270, column 1 gets 140, column 2 gets 80, column 3 gets 120, column 4 is
		/// hidden at 0, and columns 5 and 6 get 130 each. This runs only while _bResizeGrid is set,
		/// so it runs once per showing of the form.
		/// </summary>
		private void SetGridWidth()
		{
			int nWidth = this.ultraGridTransactId.Width;

			// Column indexes below are fixed positions, so the data source must supply at least
			// _numOfColumns columns in this order.
			if (_bResizeGrid == true  && this.ultraGridTransactId.DisplayLayout.Bands[0] != null 
				&& this.ultraGridTransactId.DisplayLayout.Bands[0].Columns != null 
				&& this.ultraGridTransactId.DisplayLayout.Bands[0].Columns.Count >= _numOfColumns)
			{
				// Name
				this.ultraGridTransactId.DisplayLayout.Bands[0].Columns[0].Width  = (int) (nWidth * 0.27);
				// Status
				this.ultraGridTransactId.DisplayLayout.Bands[0].Columns[1].Width  = (int) (nWidth * 0.14);
				// Devices 
				this.ultraGridTransactId.DisplayLayout.Bands[0].Columns[2].Width  = (int) (nWidth * 0.08);
				//  Time created
				this.ultraGridTransactId.DisplayLayout.Bands[0].Columns[3].Width  = (int) (nWidth * 0.12);
				//  Imported
				this.ultraGridTransactId.DisplayLayout.Bands[0].Columns[4].Width = 0;
				// A zero width alone would still leave a header sliver, so the column is also
				// hidden.
				this.ultraGridTransactId.DisplayLayout.Bands[0].Columns[4].Hidden = true;
				//  StartDate
				this.ultraGridTransactId.DisplayLayout.Bands[0].Columns[5].Width  = (int) (nWidth * 0.13);
				//  EndDate
				this.ultraGridTransactId.DisplayLayout.Bands[0].Columns[6].Width  = (int) (nWidth * 0.13);
				this.ultraGridTransactId.DisplayLayout.Bands[0].Columns[6].Width = (int)(nWidth * 0.13);

				// Appearance is reapplied in the same one-time pass, so it runs again after each
				// time the form is hidden and shown.
				InitializeAppearance();
				_bResizeGrid = false;
			}
		}

        /// <summary>
        /// This function starts the dialog corresponding to the main window,
        /// the main window is passed via the handle to this function
        /// </summary>
        /// <param name="mainWindowHandle">handle to the main window</param>
        /// <returns>true = success</returns>
        static public bool StartCDSDialog(long mainWindowHandle)
        {
            // A new form is created only when none exists and the handle is nonzero. An existing
            // form is just made visible, which fires VisibleChanged and refreshes it. The method
            // returns false only for a zero handle with no form.
            if (s_MainForm == null)
            {
                if (mainWindowHandle != 0)
                {
                    // Wraps the foreign window handle so it can serve as the owner window passed
                    // to Show.
                    NativeWindow window = new NativeWindow();
                    window.AssignHandle( new IntPtr(mainWindowHandle) );
                    s_MainForm = new MainForm();
                    s_MainForm.Show(window);
                    // Releasing the handle detaches the wrapper; the owner relationship set up by
                    // Show does not depend on the wrapper after this.
                    window.ReleaseHandle();
                    return true;
                }
            }
            else
            {
                s_MainForm.Visible = true;
                return true;
            }

            return false;
        }


		/// <summary>
		/// Tray icon notifications are not used; always returns false.
		/// </summary>
		/// <param name="mainWindowHandle">handle to the main window</param>
		/// <returns>always false</returns>
		static public bool PutTrayIcon(long mainWindowHandle, int nRemindMeIn, string transactionId, string projectPath)
		{
			return false;
		}

        /// <summary>
        /// This function destroys the dialog
        /// </summary>
        /// <returns>true = success</returns>
        static public bool DestroyCDSDialog()
        {
            // Without an engine it returns false and leaves the form alive. Otherwise it stops the
            // request manager and sets CloseDlg before Close, so MainFormClosing lets the close
            // proceed, and then drops the static reference.
            if (s_MainForm != null)
            {
                CDSEngine engine = CDSEngine.CurrentEngine;
                if (engine == null)
                    return false;

                engine.StopRequestMngr();

                s_MainForm.CloseDlg = true;
                s_MainForm.Close();
                s_MainForm = null;
            }

            return true;
        }

		/// <summary>
		/// Description:  Catch the close call, and just hide instead
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
        private void MainFormClosing(object sender, System.Windows.Forms.FormClosingEventArgs e)
		{
			// Every close not started by DestroyCDSDialog, such as the title-bar X, only hides the
			// form, so the engine and its handlers stay alive.
			if (!CloseDlg)
			{
				// cancel it
				e.Cancel = true;	// Don't really close the form.

				s_MainForm.Visible = false;
			}
		}

		/// <summary>
		/// refreshes the status grid
		/// </summary>
		private void RefreshGrid()
		{
            // Asks the manager to reload, rebinds the grid, and then sizes, hides and caches in
            // that order, because each later step reads columns or rows created by the rebinding.
            CDSEngine engine = CDSEngine.CurrentEngine;
            if (engine == null)
                return;

            CDSAPI.CDSDBManager manager = engine.DBManager;
            if (manager == null)
                return;
            manager.UpdateTransactionData();

			this.ultraGridTransactId.DataSource = manager.TransactionData;
			SetGridWidth();
            UpdateVisibleColumns();
			InitTransactionDetailsMap();
		}

		private void UpdateVisibleColumns()
		{
			// Hides every column beyond the first _numOfColumns, so extra data columns such as the
			// KTN, FN and IPv6 flags stay readable by code but unseen.
			if (this.ultraGridTransactId.DisplayLayout.Bands[0] != null 
				&& this.ultraGridTransactId.DisplayLayout.Bands[0].Columns != null 
				&& this.ultraGridTransactId.DisplayLayout.Bands[0].Columns.Count >= _numOfColumns)
			{
				for (int i = _numOfColumns; i < this.ultraGridTransactId.DisplayLayout.Bands[0].Columns.Count; ++i)
				{
					this.ultraGridTransactId.DisplayLayout.Bands[0].Columns[i].Hidden = true;
				}
			}
		}


		/// <summary>
		/// Description:  Called when the GUI changes occur.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void manager_CDSGUIRefresh(object sender, CDSAPI.CDSRequests.CDSGUIEventArgs e)
		{
			// Events arriving while the form is hidden are dropped; MainForm_VisibleChanged
			// reloads the grid once the form is shown again.
			if (this.Visible) 
			{
				RefreshGrid();
				// Rebinding can change the selected rows, so button state and the details list are
				// recomputed.
				UpdateSelection();
			}
		}

		/// <summary>
		/// Access to the close source.
		/// </summary>
		public bool CloseDlg
		{
			get
			{
				return _bClose;
			}
			set
			{
				_bClose = value;
			}
		}

        
        public void StopTimer()
        {
            timerRefresh.Stop();
        }

        public void StartTimer()
        {
            timerRefresh.Start();
        }

		/// <summary>
		/// Description:   Refresh button handler, refreshes the table.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void toolStripButtonRefresh_Click(object sender, System.EventArgs e)
		{
			// Stopping and restarting the timer makes the next automatic refresh come a full
			// interval after this manual one.
			timerRefresh.Stop();
			timerRefresh.Start();
			RefreshStatus();
		}

		private void RefreshStatus()
		{
			// Shared by the refresh button and the refresh timer: it clears the last message, has
			// the engine send its requests, then reloads the grid.
			CleanStatusBar();

			CDSAPI.CDSEngine engine = CDSAPI.CDSEngine.CurrentEngine;
			if (engine != null)
			{
				engine.SendRequests();
			}

			RefreshGrid();
		}

        /// <summary>
        /// Description: (Event) Mainform Visible Status changed handler.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void MainForm_VisibleChanged(object sender, System.EventArgs e)
        {
            // Buttons are disabled first and UpdateSelection re-enables them according to the
            // selection after the reload.
            if (this.Visible)
            {
                // Added New button state 
                toolStripButtonDownloadResults.Enabled = false;
                toolStripButtonReprofile.Enabled = false;
                toolStripButtonCheckDevices.Enabled = false;
                CDSTrayIcon.Visible = false;
                RefreshGrid();
                UpdateSelection();
            }
            else
            {
                // Makes the next refresh re-apply column widths and appearance, since the grid
                // size may differ when the form reappears.
                _bResizeGrid = true;
            }
        }

		/// <summary>
		/// loops over all transactions to look for a full transaction --> to intialize the download button
		/// returns true - full transaction exist, false otherwise
		/// </summary>
		/// <returns></returns>
		private bool TransactionCompleteExist
		{
			get
			{
				// Returns true as soon as any row's status equals the complete or partial status
				// text; no manager or no data gives false.
				CDSAPI.CDSDBManager manager = CDSAPI.CDSEngine.CurrentEngine == null ? null :
					CDSAPI.CDSEngine.CurrentEngine.DBManager;
				if (manager != null && manager.TransactionData != null)
				{
					foreach (DataRow row in manager.TransactionData.Rows)
					{
                        if (row[Resource.IDS_STATUS].ToString().Equals(Resource.IDS_STATUS_COMPLETE) ||
							(row[Resource.IDS_STATUS].ToString().Equals(Resource.IDS_STATUS_PARTIAL)))
                            return true;
					}
				}
				return false;
			}
		} // private bool TransactionCompleteExist


		/// <summary>
		/// Description:	Double click on the tray icon
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void CDSTrayIcon_MouseDoubleClick(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			// Only a left-button double-click restores the dialog; the right button opens the tray
			// context menu.
			if (e.Button == System.Windows.Forms.MouseButtons.Left)
			{
				RestoreStatusDialog();
			}
		}

        private void ultraGridTransactId_BeforeEnterEditMode(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // Cancelling every edit makes the grid read-only; all changes go through the toolbar
            // actions.
            e.Cancel = true;
        }



		/// <summary>
		/// Description:  (Event) Delete button Clicked event.  Delete transaction that is selected in grid.
		/// Time Complexity: O(n) where is the number of selected rows
		/// </summary>
		/// <param name="sender"> Event sender </param>
		/// <param name="e"> EventArgs e passed to event.</param>
		private void toolStripButtonDelete_Click(object sender, System.EventArgs e)
		{
			// When offline it shows a warning and returns before clearing the status bar or
			// touching the engine.
			if (!IsConnectedToInternet())
			{
				System.Windows.Forms.MessageBox.Show(
					Resource.IDS_CONNECTION_ERR_MSG,
					Resource.IDS_CONNECTION_ERR_CAPTION,
					System.Windows.Forms.MessageBoxButtons.OK, 
					System.Windows.Forms.MessageBoxIcon.Exclamation);

				return;	// Exit if no connection
			}

			CleanStatusBar();

			SelectedRowsCollection rows = this.ultraGridTransactId.Selected.Rows;

			CDSAPI.CDSEngine engine = CDSAPI.CDSEngine.CurrentEngine;
			if (engine == null)
			{
				return;
			}

			// The request manager stays stopped while the purges run and is restarted after the
			// loop.
			engine.StopRequestMngr();
			// Request IDs and statuses are copied before any purge so that the loop does not read
			// grid rows while they change. Selected rows that share an ID keep one entry, with the
			// status of the last such row.
			Hashtable hashTrans = new Hashtable();

			// Copy the necessary information to the hash table to avoid dependency on the grid
			foreach (Infragistics.Win.UltraWinGrid.UltraGridRow row in rows) 
			{
				// A missing cell or null value gives an empty ID, which the purge loop skips.
				string sRequestID = row.Cells[Resource.IDS_REQUEST_ID] != null &&
					row.Cells[Resource.IDS_REQUEST_ID].Value != null ? 
					row.Cells[Resource.IDS_REQUEST_ID].Value.ToString() : string.Empty;

				string sStatus = row.Cells[Resource.IDS_STATUS] != null &&
					row.Cells[Resource.IDS_STATUS].Value != null ? 
					row.Cells[Resource.IDS_STATUS].Value.ToString() : string.Empty;

				hashTrans[sRequestID] = sStatus;
			}

			// Use the wait cursor and disable the UI.
			this.Enabled = false;
			System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
			this.UseWaitCursor = true;

			// Now delete the transactions.
			foreach (string sTransID in hashTrans.Keys)
			{
				if (!sTransID.Equals(string.Empty))
				{
					// The details list is cleared for each purged ID because it may show a
					// transaction being removed.
					this.listBoxTransactionDetails.Items.Clear();

					// Drops the cached details so a later refresh rebuilds them if the ID comes
					// back.
					if (this._transactionDetailsHash != null && this._transactionDetailsHash.ContainsKey(sTransID))
					{
						this._transactionDetailsHash.Remove(sTransID);
					}

					string sStatus = string.Empty;
					if (hashTrans.ContainsKey(sTransID))
					{
						sStatus = hashTrans[sTransID].ToString();
					}
					// A transaction whose status is the processing status is purged with the
					// processing flag set; the second argument is always false here.
					bool bIsProcessing = sStatus.Equals(Resource.IDS_STATUS_PROCESS);

					engine.PurgeTransaction(sTransID, false, bIsProcessing);
				}
			} // foreach (string sTransID in hashTrans.Keys)

			engine.StartRequestMngr();

			if (this.ultraGridTransactId.Rows.Count > 0)
			{
				this.ultraGridTransactId.DeleteSelectedRows(false);
			}

			// Disable the buttons
			this.toolStripButtonDownloadResults.Enabled = false;
			this.toolStripButtonReprofile.Enabled       = false;

			// Re-enable the UI
			this.Enabled             = true;
			this.UseWaitCursor       = false;
			System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
		} // private void toolStripButtonDelete_Click(object sender, System.EventArgs e)


		/// <summary>
		/// Description:  Used to handle the Download Button state, handle multi-selection, etc.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void ultraGridTransactId_AfterSelectChange(object sender, Infragistics.Win.UltraWinGrid.AfterSelectChangeEventArgs e)
		{
			// Only row selection changes affect the buttons; cell or column selection events are
			// ignored.
			if (e.Type == typeof(Infragistics.Win.UltraWinGrid.UltraGridRow ))
			{
				UpdateSelection();
			}
		}

		/// <summary>
		/// Sets button state from the selection. With one row: a "process" status turns download
		/// and reprofile off and check-devices on; a KTN-pending status turns download and
		/// check-devices on and reprofile off; a complete status turns download and reprofile on
		/// and check-devices off; an error status turns all three off. Several selected rows turn
		/// download and reprofile off and leave check-devices unchanged.
		/// </summary>
		private void UpdateSelection()
		{
			this.listBoxTransactionDetails.Items.Clear();

			if (ultraGridTransactId.Selected.Rows.Count == 0)
			{
				toolStripButtonDownloadResults.Enabled = false;
				toolStripButtonReprofile.Enabled = false;
				toolStripButtonCheckDevices.Enabled = false;
			}
			else if (ultraGridTransactId.Selected.Rows.Count == 1)
			{
				// The selected row becomes the active row so the status read and details lookup
				// below use it.
				ultraGridTransactId.ActiveRow = ultraGridTransactId.Selected.Rows[0];

				// The status cell and its value must be present here; a null value would throw.
				string strStatus = ultraGridTransactId.ActiveRow.Cells[Resource.IDS_STATUS].Value.ToString();
				
				if (CanBeDownloaded(strStatus, true))
				{
					toolStripButtonDownloadResults.Enabled = true;
					toolStripButtonCheckDevices.Enabled = false;
					if (WaitForKtn(strStatus))
					{
						toolStripButtonCheckDevices.Enabled = true;
					}
				}
				else 
				{
					toolStripButtonDownloadResults.Enabled = false;
					toolStripButtonCheckDevices.Enabled = strStatus.Equals(Resource.IDS_STATUS_PROCESS);
				}

				toolStripButtonReprofile.Enabled = !strStatus.Equals(Resource.IDS_STATUS_PROCESS) && !WaitForKtn(strStatus)
					&& !strStatus.Equals(Resource.IDS_STATUS_ERROR);
				

				// Fills the details list from the cached entry, with no device count passed.
				UpdateListBoxData(ultraGridTransactId.ActiveRow);
			}
			else
			{
				// Mulitple, turn off Download button for now ---- later turn on if they all qualify 
				toolStripButtonDownloadResults.Enabled = false;
				toolStripButtonReprofile.Enabled       = false;
			}
		}

        /// <summary>
        /// Builds new Appearance objects on every call and assigns them to the grid layout: white
        /// background, 8-point Arial cells, gradient headers with a shared border color, an orange
        /// selection color, word-ellipsis trimming and single-column sorting on header click.
        /// </summary>
        public void InitializeAppearance()
		{
			Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance2 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance3 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance4 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance5 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance6 = new Infragistics.Win.Appearance();

			m_BackColorDisabled = Color.FromArgb(224, 224, 224);
            m_HeaderBackColor   = Color.FromArgb(223, 230, 255);
			m_HeaderBackColor2  = Color.FromArgb(174, 192, 255);

            #region General (for entire grid)
			//Colors and Font
				
			appearance1.BackColor = Color.White;
			this.ultraGridTransactId.DisplayLayout.Appearance = appearance1;

			//Font size for grids should be set globally to be 8 pt
			appearance5.FontData.Name = "Arial";
			appearance5.FontData.SizeInPoints = (float) 8;
			this.ultraGridTransactId.DisplayLayout.Override.CellAppearance = appearance5;
					
			// Limits the grid to a single column and row scroll region, so the user cannot split
			// the view.
			this.ultraGridTransactId.DisplayLayout.MaxColScrollRegions = 1;
			this.ultraGridTransactId.DisplayLayout.MaxRowScrollRegions = 1;

			//card area (info area box behind all rows)
			appearance2.BackColor = Color.Transparent;
			this.ultraGridTransactId.DisplayLayout.Override.CardAreaAppearance = appearance2;
			#endregion

			#region Headers
			appearance3.BackColor       = m_HeaderBackColor;
			appearance3.BackColor2      = m_HeaderBackColor2;
			appearance3.BackGradientStyle = Infragistics.Win.GradientStyle.Vertical; 
			appearance3.FontData.Name = "Arial";
			appearance3.FontData.SizeInPoints = (float) 8;
			appearance3.ForeColor = Color.Black;
			appearance3.ThemedElementAlpha = Infragistics.Win.Alpha.Transparent;
			// One border color is used for the header, row selector and grid outline so their
			// edges match.
			Color borderColor = Color.FromArgb(156, 182, 205);;
			appearance3.BorderColor = borderColor;
			appearance3.BorderColor2 = borderColor;
			appearance3.BorderColor3DBase = borderColor;
			this.ultraGridTransactId.DisplayLayout.Override.HeaderAppearance = appearance3;
			// if header didn't have borderstyle, would lose left,right,and bottom border above header
			this.ultraGridTransactId.DisplayLayout.Override.BorderStyleHeader = Infragistics.Win.UIElementBorderStyle.Rounded3; 
				
			//cellStyle is a gray, light border around each cell, that makes transparent area look more attrative
			this.ultraGridTransactId.DisplayLayout.Override.CellAppearance.BorderColor = Color.FromArgb(214, 215, 231);
			this.ultraGridTransactId.DisplayLayout.Override.RowAppearance.BorderColor = Color.FromArgb(214, 215, 231);

			this.ultraGridTransactId.DisplayLayout.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
            this.ultraGridTransactId.DisplayLayout.Appearance.BorderColor = borderColor;
			appearance4.BackColor       = m_HeaderBackColor;
			appearance4.BackColor2      = m_HeaderBackColor2;
			appearance4.BorderColor		= borderColor;
			appearance4.BorderColor2	= borderColor;
			appearance4.BackGradientStyle = Infragistics.Win.GradientStyle.Vertical; 
			appearance4.BorderColor3DBase = borderColor;
			this.ultraGridTransactId.DisplayLayout.Override.RowSelectorAppearance = appearance4;
			//wordwrap set to true
			this.ultraGridTransactId.DisplayLayout.Override.WrapHeaderText = Infragistics.Win.DefaultableBoolean.True; 

			this.ultraGridTransactId.DisplayLayout.ScrollBounds = Infragistics.Win.UltraWinGrid.ScrollBounds.ScrollToLastItem; 
			this.ultraGridTransactId.DisplayLayout.ScrollStyle = Infragistics.Win.UltraWinGrid.ScrollStyle.Immediate;
			#endregion


			#region Selection Style & Rules are given here.
			appearance6.ForeColor      = Color.Black;
			appearance6.BackColor      = Color.FromArgb(255, 205, 145);

			this.ultraGridTransactId.DisplayLayout.Override.SelectedRowAppearance = appearance6;
			this.ultraGridTransactId.DisplayLayout.Override.SelectedCellAppearance = appearance6;
			this.ultraGridTransactId.DisplayLayout.Override.SelectTypeRow = Infragistics.Win.UltraWinGrid.SelectType.Extended;
			#endregion
			this.ultraGridTransactId.DisplayLayout.Override.CellAppearance.TextTrimming = 
				Infragistics.Win.TextTrimming.EllipsisWord;
			// Replaces the Fixed row sizing set in the designer, so rows can be resized one at a
			// time.
			this.ultraGridTransactId.DisplayLayout.Override.RowSizing						= RowSizing.AutoFree;
			// Set HeaderClickAction
			this.ultraGridTransactId.DisplayLayout.Override.HeaderClickAction				= Infragistics.Win.UltraWinGrid.HeaderClickAction.SortSingle;
		}

		/// <summary>
		/// Description:  Used to restore the state after they have been minimized.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void toolStripMenuItemShowStatusForm_Click(object sender, System.EventArgs e)
		{
			RestoreStatusDialog();
		}

		/// <summary>
		/// Description:  Used to show the application.
		/// </summary>
		private void RestoreStatusDialog()
		{
			// Show before setting WindowState so a hidden form is visible again and not left
			// minimized; the tray icon is then hidden.
			Show();
			WindowState = System.Windows.Forms.FormWindowState.Normal;
			CDSTrayIcon.Visible = false;
		}
		
		/// <summary>
		/// Description:  When the user hits the close button.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void toolStripMenuItemClose_Click(object sender, System.EventArgs e)
		{
			// Unlike the X button, this menu item really closes the form and stops the request
			// manager through DestroyCDSDialog.
			DestroyCDSDialog();
		}


		/// <summary>
		/// Description:  Called when the user wants to download a transaction from the Calranex Server.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void toolStripButtonDownload_Click(object sender, System.EventArgs e)
		{
            _log.WriteDebug("Enter to ButtonDownload_Click ");
			DownloadProjectData();
		}

		/// <summary>
		/// Description:  Called when the user wants to download a transaction from the Calranex Server.
		/// </summary>
		public void DownloadProjectData()
		{
			// Walks the selected rows and fires one download event per row that has both a request
			// ID and a project path. The first such row whose status fails CanBeDownloaded ends
			// the method, so later rows are skipped while earlier rows have already fired.
			CleanStatusBar();

            CDSEngine engine = CDSEngine.CurrentEngine;
            if (engine == null)
                return;

			SelectedRowsCollection rows = this.ultraGridTransactId.Selected.Rows;
			foreach (Infragistics.Win.UltraWinGrid.UltraGridRow row in rows) 
			{
				string strID    = row.Cells[Resource.IDS_REQUEST_ID] != null &&
					row.Cells[Resource.IDS_REQUEST_ID].Value != null ? 
					row.Cells[Resource.IDS_REQUEST_ID].Value.ToString() : string.Empty;

				if (!strID.Equals(string.Empty))
				{
					string strPath  = row.Cells[Resource.IDS_PROJECT] != null &&
						row.Cells[Resource.IDS_PROJECT].Value != null ? 
						row.Cells[Resource.IDS_PROJECT].Value.ToString() : string.Empty;
					if (!strPath.Equals(string.Empty))
					{
						string strStatus  = row.Cells[Resource.IDS_STATUS] != null &&
							row.Cells[Resource.IDS_STATUS].Value != null ? 
							row.Cells[Resource.IDS_STATUS].Value.ToString() : string.Empty;
						
						// Added IPV6 status.
						string strIPv6Status = row.Cells[Resource.IDS_IPV6_STATUS] != null &&
							row.Cells[Resource.IDS_IPV6_STATUS].Value != null ? 
							row.Cells[Resource.IDS_IPV6_STATUS].Value.ToString() : string.Empty;

						if (!CanBeDownloaded(strStatus, true))
                        {
                            _log.WriteDebug("CanBeDownloaded is false return from DownloadProjectData ,can not start download ");
                            return;
                        }

						// The project name is the part after the last backslash; Split always
						// returns at least one element, so a path with no backslash gives the
						// whole string. For example "dir\sub\name" gives "name".
						string[] split = strPath.Split('\\');
						string strProjectName = string.Empty;
                        if ((split != null) && (split.Length > 0))
                        {
                            strProjectName = split[split.Length - 1];
                        }
						CDSTransaction trans = new CDSTransaction(strProjectName, strPath);
						trans.TransactionId = strID;
						// Each feature flag is on only when its cell text is exactly "1"; these
						// cells must hold values, or ToString throws.
						trans.EnableKTN = row.Cells[Resource.IDS_KTN].Value.ToString().Equals("1");
						trans.EnableFN = row.Cells[Resource.IDS_FN].Value.ToString().Equals("1");
						trans.EnablePSIRTs = row.Cells[Resource.IDS_PSIRTS].Value.ToString().Equals("1");
						trans.EnableIpv6 = row.Cells[Resource.IDS_IPV6].Value.ToString().Equals("1");

						// Marks the transaction as waiting only when KTN is enabled and the status
						// is one of the two KTN-pending states.
						if (trans.EnableKTN && this.WaitForKtn(strStatus))
						{
							trans.WaitForKtn = true;
						}

						// Set Ipv6 if strIPv6Status is Process.
						if (trans.EnableIpv6 && strIPv6Status.Equals(Resource.IDS_STATUS_PROCESS)) // Checking for "Process" specifically here.
						{
							trans.WaitForIPv6 = true;
						}
                        _log.WriteDebug(" call to FireDownloadTransactionEvent from MainForm class DownloadProjectData method");

						// The engine performs the actual download; the second argument is always
						// true from this form.
						engine.FireDownloadTransactionEvent(trans, true);
					}
				}
			}
		}

		/// <summary>
		/// True only for the complete-KTN-pending and partial-KTN-pending status texts; any other
		/// text, including empty, gives false.
		/// </summary>
		private bool WaitForKtn(string transactionStatus)
		{
			return transactionStatus.Equals(Resource.IDS_STATUS_COMPLETE_KTN_PENDING)
				|| transactionStatus.Equals(Resource.IDS_STATUS_PARTIAL_KTN_PENDING);
		}




		/// <summary>
		/// Description:  Shows the logging window.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void toolStripButtonLogWindow_Click(object sender, System.EventArgs e)
		{
			CDSAPI.CDSEngine engine = CDSAPI.CDSEngine.CurrentEngine;
			if (engine != null)
			{
				// Opens the engine's log window only when an engine exists.
				engine.ActivateLogWindow();
			}
		}

        /// <summary>
        /// Description:  Filtering functionality
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ultraGridTransactId_FilterCellValueChanged(object sender, Infragistics.Win.UltraWinGrid.FilterCellValueChangedEventArgs e)
        {
            // Clearing the selection keeps rows hidden by the new filter from staying selected,
            // since delete, download and reprofile act on every selected row.
            ultraGridTransactId.Selected.Rows.Clear();
        }

        private void ultraGridTransactId_FilterRow(object sender, Infragistics.Win.UltraWinGrid.FilterRowEventArgs e)
        {
        }


		/// <summary>
		/// Compares the status text against fixed status lists. The button list is the general list
		/// plus the two KTN-pending states, so with bForButton set a complete-KTN-pending status
		/// qualifies and without it the same status does not.
		/// </summary>
		private static bool CanBeDownloaded(string transactionStatus, bool bForButton)
		{
			// added "downloaded_completed" , when a user deletes that transaction the staus should be changed to complete the USer can reprofile 
			bool bCanBeDownloaded = transactionStatus.Equals(Resource.IDS_STATUS_PARTIAL)
				|| transactionStatus.Equals(Resource.IDS_STATUS_COMPLETE)
				|| transactionStatus.Equals(Resource.IDS_STATUS_WAITING_FOR_DOWNLOAD)	//"waiting_for_download"
				|| transactionStatus.Equals(Resource.IDS_STATUS_DOWNLOAD_COMPLETED)		//"downloaded_completed"
				|| transactionStatus.Equals(Resource.IDS_STATUS_PARTIALLY_DOWNLOADED)	//"partially_downloaded"
				|| transactionStatus.Equals(Resource.IDS_STATUS_COMPLETE_KTN_ERROR)
				|| transactionStatus.Equals(Resource.IDS_STATUS_PARTIAL_KTN_ERROR);

			bool bCanBeDownloadedForButton = transactionStatus.Equals(Resource.IDS_STATUS_PARTIAL)
				|| transactionStatus.Equals(Resource.IDS_STATUS_COMPLETE)
				|| transactionStatus.Equals(Resource.IDS_STATUS_WAITING_FOR_DOWNLOAD)	//"waiting_for_download"
				|| transactionStatus.Equals(Resource.IDS_STATUS_DOWNLOAD_COMPLETED)		//"downloaded_completed"
				|| transactionStatus.Equals(Resource.IDS_STATUS_PARTIALLY_DOWNLOADED)	//"partially_downloaded"
				|| transactionStatus.Equals(Resource.IDS_STATUS_COMPLETE_KTN_PENDING)
				|| transactionStatus.Equals(Resource.IDS_STATUS_COMPLETE_KTN_ERROR)
				|| transactionStatus.Equals(Resource.IDS_STATUS_PARTIAL_KTN_PENDING)
				|| transactionStatus.Equals(Resource.IDS_STATUS_PARTIAL_KTN_ERROR);

			return bForButton? bCanBeDownloadedForButton: bCanBeDownloaded;
		} // private static bool CanBeDownloaded(string transactionStatus)


		/// <summary>
		/// Description:  Cleans the tooltip.
		/// </summary>
		private void CleanStatusBar()
		{
			// Empties the same named label that engine_StatusChanges fills.
			statusStripTransactionStatus.Items["toolStripStatusLabelLastAction"].Text = "";
		}


		/// <summary>
		/// Description:  Allows the tool to reprofile a transaction.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void toolStripButtonReprofile_Click(object sender, System.EventArgs e)
		{
			CDSEngine engine = CDSAPI.CDSEngine.CurrentEngine == null ? null : CDSAPI.CDSEngine.CurrentEngine;
			if (engine == null)
				return;

			// The form is disabled while each qualifying selected row is sent to the engine for
			// reprofiling.
			this.Enabled = false;

			SelectedRowsCollection rows = this.ultraGridTransactId.Selected.Rows;
			foreach (Infragistics.Win.UltraWinGrid.UltraGridRow row in rows) 
			{
				string           strID    = row.Cells[Resource.IDS_REQUEST_ID] != null && 
									row.Cells[Resource.IDS_REQUEST_ID].Value != null  ? 
									row.Cells[Resource.IDS_REQUEST_ID].Value.ToString() : string.Empty;
				
				// Reuses the download test, so a row is reprofiled only when its status would also
				// allow a download.
				if (!strID.Equals(string.Empty) && CanBeDownloaded(row.Cells[Resource.IDS_STATUS].Value.ToString(), true))
				{
					engine.ReprofileTransaction(strID);
				}
			}
			this.Enabled = true;
		}

		private void ultraGridTransactId_BeforeRowsDeleted(object sender, Infragistics.Win.UltraWinGrid.BeforeRowsDeletedEventArgs e)
		{
			// Cancels every grid-initiated row deletion, which covers both the Delete key and
			// programmatic calls such as DeleteSelectedRows.
			e.Cancel = true;
		}

		private void MainForm_HelpButtonClicked(object sender, System.ComponentModel.CancelEventArgs e)
		{
			HelpMe();
		}

		private void MainForm_HelpRequested(object sender, System.Windows.Forms.HelpEventArgs hlpevent)
		{
			HelpMe();
		}

		private void HelpMe()
		{
            // Both the title-bar help button and F1 open the same help topic.
            DaldeTix.HelpManager.RunHelp("Network Assesment Requests Status");
		}
		/// <summary>
		/// This method will initialize the transaction details map.
		/// It will get the relevent information for each transaction 
		/// and put it into the hashmap.  This is done when the windows 
		/// is refreshed.  The updateListBoxData will only need to 
		/// fill the box depending on information that is in this
		/// hashmap.
		/// </summary>
		private void InitTransactionDetailsMap()
		{
			// Adds a details entry for each grid row whose request ID is not cached yet; existing
			// entries are left as they are.
			foreach(Infragistics.Win.UltraWinGrid.UltraGridRow row in this.ultraGridTransactId.Rows)
			{
				string sTransactId = row.Cells[Resource.IDS_REQUEST_ID] != null &&
					row.Cells[Resource.IDS_REQUEST_ID].Value != null ? 
					row.Cells[Resource.IDS_REQUEST_ID].Value.ToString() : string.Empty;

				if (!string.IsNullOrEmpty(sTransactId) && !(_transactionDetailsHash.ContainsKey(sTransactId)))
				{
					string sTransName = row.Cells[Resource.IDS_REQUEST_NAME] != null &&
						row.Cells[Resource.IDS_REQUEST_NAME].Value != null ? 
						row.Cells[Resource.IDS_REQUEST_NAME].Value.ToString() : string.Empty;

					string sTimeCreated = row.Cells[Resource.IDS_TIME_CREATED] != null &&
						row.Cells[Resource.IDS_TIME_CREATED].Value != null ? 
						row.Cells[Resource.IDS_TIME_CREATED].Value.ToString() : string.Empty;
					

					string sProjectName = row.Cells[Resource.IDS_PROJECT] != null &&
						row.Cells[Resource.IDS_PROJECT].Value != null ? 
						row.Cells[Resource.IDS_PROJECT].Value.ToString() : string.Empty;

					if (!sProjectName.Equals(string.Empty))
					{
						string[] sSplit = sProjectName.Split('\\');
						if ((sSplit != null) && (sSplit.Length > 0))
						{
							sProjectName = sSplit[sSplit.Length - 1];
						}
					}

					// The status cell must hold a value here; it decides the completed-device
					// count below.
					string sTransStatus = row.Cells[Resource.IDS_STATUS].Value.ToString();
					int nNumDevices = 0;
					try
					{
						// A value that cannot be converted leaves the device count at 0 and is
						// otherwise ignored.
						nNumDevices = System.Convert.ToInt32(row.Cells[Resource.IDS_NUM_OF_DEVICES].Value);
					}
					catch{}
					// Only a fully complete transaction starts with all devices counted as done;
					// any other status starts at 0.
					int nNumDevicesCompleted = (sTransStatus.Equals(Resource.IDS_STATUS_COMPLETE))? nNumDevices : 0;

					_transactionDetailsHash[sTransactId] = new TransactionDetails(sProjectName, sTransName, nNumDevices, nNumDevicesCompleted, sTimeCreated);
				}
			}
		}

		/// <summary>
		/// With a device count from the upload event, the cached in-process count is updated only
		/// while it is below the device total. A value of -1 stands for all devices: with 10
		/// devices and 3 in process, -1 sets 10, and later events are ignored because 10 is not
		/// below 10. The list then shows four lines built from the cache.
		/// </summary>
		private void UpdateListBoxData(UltraGridRow rowsSelected, params int[] devicesStatus)
		{
			bool bUpdateProcessedDevicesOnly = (devicesStatus != null && devicesStatus.Length > 0);
			string sTransactId = rowsSelected.Cells[Resource.IDS_REQUEST_ID] != null && 
				rowsSelected.Cells[Resource.IDS_REQUEST_ID].Value != null ? 
				rowsSelected.Cells[Resource.IDS_REQUEST_ID].Value.ToString() : string.Empty;
			// Rows without an ID or without a cache entry leave the list as it was.
			if (string.IsNullOrEmpty(sTransactId) || !_transactionDetailsHash.ContainsKey(sTransactId))
			{
				return;
			}

			TransactionDetails transDetails = (TransactionDetails)_transactionDetailsHash[sTransactId];
			if (bUpdateProcessedDevicesOnly && transDetails.DevicesInProcess < transDetails.DeviceInTransaction)
			{
				if (devicesStatus[0] == -1)
				{
					devicesStatus[0] = transDetails.DeviceInTransaction;
				}
				transDetails.DevicesInProcess = devicesStatus[0];
				// Stores the changed details back under the same key so the next lookup sees the
				// new count.
				_transactionDetailsHash[sTransactId] = transDetails;
			}

			this.listBoxTransactionDetails.Items.Clear();
			this.listBoxTransactionDetails.Items.Add(Resource.IDS_TDETAILS_PROJECT_NAME + transDetails.ProjectName);
			this.listBoxTransactionDetails.Items.Add(Resource.IDS_TDETAILS_TRANSACTION_NAME + transDetails.TransactionName);
			this.listBoxTransactionDetails.Items.Add(Resource.IDS_TDETAILS_TIME_CREATED + transDetails.TimeCreated);
			this.listBoxTransactionDetails.Items.Add(Resource.IDS_TDETAILS_NUM_OF_DEVICES + transDetails.DeviceInTransaction.ToString());
		}

		private void button1_Click(object sender, System.EventArgs e)
		{
			if(!_bSplitControlButtonPressed)
			{
				// Moves the splitter down so the lower panel shows only the toggle button: a
				// 406-pixel container with a 23-pixel button gives 383.
				this.splitContainer1.SplitterDistance = (this.splitContainer1.Size.Height - this.buttonSplitControl.Size.Height);
			}
			else
			{
				// The expanded position is a fixed 230 pixels, not the designer's starting value
				// of 275.
				this.splitContainer1.SplitterDistance = 230;
			}

			_bSplitControlButtonPressed = !_bSplitControlButtonPressed;
		}

		private void timerRefresh_Tick(object sender, System.EventArgs e)
		{
			RefreshStatus();
		}

		private void MainForm_Load(object sender, System.EventArgs e)
		{
            int minutesPerInterval = (int)numericUpDownRefreshDelay.Value;
            // The up-down value is in minutes and the timer needs milliseconds: the default of 5
            // gives 300000. The designer range of 2 to 60 keeps this within int range.
            timerRefresh.Interval = minutesPerInterval * 60 * 1000;
            timerRefresh.Start();
		}

		private void checkBoxRefresh_CheckedChanged(object sender, System.EventArgs e)
		{
            if (checkBoxRefresh.Checked)
            {
                // Re-reads the current minutes so turning the checkbox back on uses any value
                // changed while refresh was off.
                timerRefresh.Interval = (int)(numericUpDownRefreshDelay.Value * 60000);
                timerRefresh.Start();
            }
            else
                timerRefresh.Stop();
		}

		private void numericUpDownRefreshDelay_ValueChanged(object sender, System.EventArgs e)
		{
			// Compares whole minutes: with a running interval of 300000 (5 minutes), changing the
			// value to 3 restarts the timer so the shorter wait starts now, while changing it to 7
			// only sets the new interval.
			if ((int)numericUpDownRefreshDelay.Value < (timerRefresh.Interval /60000)) 
			{
                // We need to reload the timer
                timerRefresh.Stop();
                timerRefresh.Interval = (int)numericUpDownRefreshDelay.Value * 60000;
                timerRefresh.Start();
			}
			else 
			{
                timerRefresh.Interval = (int)numericUpDownRefreshDelay.Value * 60000;
			}
		}

		private void timerElapsed_Tick(object sender, System.EventArgs e)
		{
			UpdateElapsedTimer();
		}


		private void UpdateElapsedTimer()
		{
			// Days are not shown, so the hours part restarts after 24 hours; 1 hour 5 minutes 9
			// seconds shows as "01:05:09".
			TimeSpan ts = _StopWatch.Elapsed;
			string txt = String.Format("Elapsed time:   {0:00}:{1:00}:{2:00}", ts.Hours, ts.Minutes, ts.Seconds);

			if (labelElapsedTime.InvokeRequired)
			{
				// Invoke waits until the UI thread has set the text before continuing.
				labelElapsedTime.Invoke(new System.Windows.Forms.MethodInvoker(() => labelElapsedTime.Text = txt));
			}
			else
			{
				labelElapsedTime.Text = txt;
			}

			// Repaints and pumps the message queue so the label updates and the Cancel button can
			// be clicked while the UI thread is busy.
			this.Refresh();
			System.Windows.Forms.Application.DoEvents();

		}

		/// <summary>
		/// Resets the counters, starts the stopwatch and elapsed timer, puts Cancel, the progress
		/// bar and the action label at the front of the status strip, and subscribes to the cancel
		/// click and the engine's step event. DisposeProgressControls undoes each of these steps,
		/// so each call here must be paired with one call to it.
		/// </summary>
		public bool CreateProgressControls(bool bDownload, int maxSize, int step)
		{
            _bDownload    = bDownload;
			_nMaxCount    = maxSize;
			_nNextDevInterval = step;
			_nDevCount    = 0;
			_PrevTs       = new TimeSpan();
			_StopWatch    = new Stopwatch();
			_StopWatch.Start();
			timerElapsed.Start();


			// Cancel button
			statusStripTransactionStatus.Items.Insert(0, buttonProgressCancel);
			// Progress bar
			statusStripTransactionStatus.Items.Insert(1, toolStripStatusProgressBar);
			// Add the cancel action label
			statusStripTransactionStatus.Items.Insert(2, toolStripStatusLabelCurAction);

			buttonProgressCancel.Click += new System.EventHandler(this.buttonProgressCancel_Click);

			// The engine fires an event to update the device uploaded count.
			CDSEngine engine = CDSEngine.CurrentEngine;
			if (engine != null)
			{
				engine.StepStatusProgressbar += new StepProgressbarEventHandler(engine_StepStatusProgressbar);
			}

			// Initialize the progress    
			// Set ProgressBar properties:
			toolStripStatusProgressBar.Maximum = maxSize;
			toolStripStatusProgressBar.Minimum = 0;
			toolStripStatusProgressBar.Value   = 0;
			toolStripStatusProgressBar.Step    = step;
            System.Diagnostics.Trace.WriteLine(string.Format("\n_bDownload = {0}, Step = {1}\n", _bDownload, step));
            _log.WriteDebug( string.Format("\n_bDownload = {0}, Step = {1}\n", _bDownload, step) );

            toolStripStatusLabelCurAction.Text = (_bDownload) ? "Downloading...  " : "Uploading...   ";
            // Clears any cancel left from an earlier operation so StopPressed reports false for
            // this one.
            CancelPressed = false;
			this.UseWaitCursor = false;
			toolStripStatusLabelCurAction.Text = string.Empty;
			buttonProgressCancel.Enabled       = true;
			labelElapsedTime.Visible = true;
			// The toolbar stays disabled until DisposeProgressControlsInternal re-enables it.
			toolStripStandard.Enabled          = false;

			return true;
		}

		void engine_StepStatusProgressbar()
		{
			if (this.InvokeRequired)
			{
				// The step event may arrive off the UI thread, so the progress bar is stepped
				// through a synchronous Invoke.
				this.Invoke(new System.Windows.Forms.MethodInvoker(() => StepProgressBar()));
			}
			else
			{
				this.StepProgressBar();
			}
		}

		public void DisposeProgressControls()
		{
			if (this.InvokeRequired)
			{
				// Invoke is synchronous, so the controls are gone and the handlers detached by the
				// time this returns.
				this.Invoke(new System.Windows.Forms.MethodInvoker(() => DisposeProgressControlsInternal()));
			}
			else
			{
				DisposeProgressControlsInternal();

			}
		}

		private void DisposeProgressControlsInternal()
		{
			// Remove the controls from the status bar if they are present
			if (_StopWatch != null)
			{
				_StopWatch.Stop();
			}

			if (timerElapsed != null)
			{
				timerElapsed.Stop();
			}

			// Cancel button
			statusStripTransactionStatus.Items.Remove(buttonProgressCancel);
			// Progress bar
			statusStripTransactionStatus.Items.Remove(toolStripStatusProgressBar);
			// Cancel action label
			statusStripTransactionStatus.Items.Remove(toolStripStatusLabelCurAction);

			// A new delegate for the same method and target compares equal, so this removes the
			// handler added in CreateProgressControls.
			buttonProgressCancel.Click -= new System.EventHandler(this.buttonProgressCancel_Click);
			CDSEngine engine = CDSEngine.CurrentEngine;
			if (engine != null)
			{
				engine.StepStatusProgressbar -= new StepProgressbarEventHandler(engine_StepStatusProgressbar);
			}
			toolStripStatusLabelCurAction.Text = string.Empty;
			labelElapsedTime.Visible = false;
			labelElapsedTime.Text = "Elapsed time:   00:00:00";
			toolStripStandard.Enabled = true;
		}

		/// <summary>
		/// The bar always advances by its Step. The label counter advances only when the operation
		/// is not cancelled, the count is below the maximum, and time has passed since the last
		/// update. With a maximum of 10 and a step of 3 the label shows 3, 6, 9 and then 10,
		/// because Math.Min caps it.
		/// </summary>
		public void StepProgressBar()
		{
			// Increment the progress bar
			toolStripStatusProgressBar.PerformStep();

			// Calculate the numbers to display in the label
			TimeSpan ts = _StopWatch.Elapsed;
			if (!CancelPressed && _nDevCount < _nMaxCount && ts.TotalSeconds - _PrevTs.TotalSeconds > 0)
			{
				_PrevTs = ts;

				// Increase the count only after specified number of devices are complete.
				_nDevCount += _nNextDevInterval;
				_nDevCount = Math.Min(_nDevCount, _nMaxCount);

				string strDevCount = (_bDownload) ? "Downloading...  " : "Uploading...   ";
				strDevCount += String.Format("Completed devices:   {0}/{1}", _nDevCount, _nMaxCount);
				toolStripStatusLabelCurAction.Text = strDevCount;
			}

			this.Refresh();
			UpdateElapsedTimer();
			System.Windows.Forms.Application.DoEvents();
		}

		private void buttonProgressCancel_Click(object sender, System.EventArgs e)
		{
			// Automatic refresh is stopped so the grid is not reloaded while the operation is
			// being cancelled.
			timerRefresh.Stop();

			// Set before the engine is told so StopPressed already returns true when the engine
			// checks it.
			CancelPressed = true;
			buttonProgressCancel.Enabled = false;
            CDSEngine.CurrentEngine.FireStopPressedEvent();
		}

		/// <summary>
		/// Reset to false in the constructor and in CreateProgressControls; only the Cancel button
		/// sets it to true.
		/// </summary>
		public bool CancelPressed { get; private set; } 

		/// <summary>
		/// Check both a stop flag and if the mainframe is the case
		/// </summary>
		public static bool StopPressed
		{
			get
			{
				// With no form open there is nothing to cancel, so this reports false.
				if (s_MainForm != null)
					return s_MainForm.CancelPressed;
				return false;
			}
		}

		private static bool IsConnectedToInternet()
		{
			int Desc;
			// Only the return value matters; the connection description flags are discarded.
			return InternetGetConnectedState(out Desc, 0);
		}

        private void MainForm_Activated(object sender, System.EventArgs e)
        {
            // Re-evaluates button state and the details list for the current selection.
            UpdateSelection();
        }

	} // public class MainForm : System.Windows.Forms.Form
} // namespace CDSGUI
