/*
 * Shows a single tool window listing the active application's protocols for a layer chosen in a
 * combo box, each row holding boolean View and Edit cells. The static methods manage that one
 * instance: InitProtocolFilter works as a toggle, and the others forward to the window only while
 * it exists. Loading asks the application for a DataTable for the selected combo position, binds
 * it to the grid and greys Edit cells whose View is false. A left click on a boolean cell flips it
 * and tells the application to invert that protocol's state. A right click on the View or Edit
 * header opens a Check All or Uncheck All menu, whose handler finds the column through
 * m_nColIndex.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using DxAPI;
using Infragistics.Win.UltraWinGrid;
using JalreTix;
using Application = DxAPI.Application;

namespace SoldaLin
{
    /// <summary>
    /// Summary description for Protocol Filter.
    /// </summary>
    public class ProtocolFilter : System.Windows.Forms.Form
    {
		/// <summary>
		/// Index of the View or Edit column last right-clicked, stored before the context menu
		/// opens and read later by CheckAll and AllChecked; it stays -1 until the first right
		/// click.
		/// </summary>
		private int m_nColIndex = -1;

        /// <summary>
        /// The one open window, or null when none is open; FormClosing resets it to null.
        /// </summary>
        private static ProtocolFilter s_ProtocolFilterForm;
        /// <summary>
        /// Table bound to the grid; BeforeEnterEditMode reads the View values from it by row
        /// ListIndex.
        /// </summary>
        private System.Data.DataTable m_TblGrid;
        private System.ComponentModel.IContainer components;

        private Infragistics.Win.UltraWinGrid.UltraGrid ultraGridProtocols;
        private GroupBox groupBoxGrid;
        private GroupBox groupBoxCombo;
        private Label label1;
        private ComboBox comboBoxLayer;

        /// <summary>
        /// A second call closes the open window instead of opening another, and FormClosing then
        /// clears the static reference.
        /// </summary>
        public static bool InitProtocolFilter()
        {
            if(s_ProtocolFilterForm != null)
            {
                s_ProtocolFilterForm.Close();
                return true;
            }

            s_ProtocolFilterForm = new ProtocolFilter();
            if (s_ProtocolFilterForm == null)
            {
                return false;
            }
            // Show raises Load, and ProtocolFilter_Load then fills the grid.
            s_ProtocolFilterForm.Show(null);

            return true;
        }

        /// <summary>
        /// Returns false when no window is open; otherwise it reloads through
        /// InitializeProtocolFilter, which resets the combo to position 1.
        /// </summary>
        public static bool ReloadProtocolFilter()
        {
            if (s_ProtocolFilterForm == null)
            {
                return false;
            }

            s_ProtocolFilterForm.LoadProtocolFilter();

            return true;
        }

		public static bool EnableWindow(bool bEnable)
        {
            if(s_ProtocolFilterForm == null)
            {
                return false;
            }

            s_ProtocolFilterForm.ProtocolFilterEnabled = bEnable;
            return true;
        }

        /// <summary>
        /// Unlike EnableWindow, this returns true even when no window exists, and it switches the
        /// two group boxes rather than the controls inside them.
        /// </summary>
        public static bool UpdateUI( bool bActivate )
        {
            if (null == s_ProtocolFilterForm)
                return true;

            s_ProtocolFilterForm.OnUpdateUI(bActivate);
            
			return true;
        }

        public static bool CloseProtocolFilter()
        {
            if(s_ProtocolFilterForm != null)
            {
                s_ProtocolFilterForm.Close();
            }
			return true;
        }

		/// <summary>
		/// Reloads for the layer currently selected in the combo, whereas ReloadProtocolFilter
		/// first resets the selection.
		/// </summary>
		public static bool UpdateGrid()
		{
			if (s_ProtocolFilterForm != null)
			{
				s_ProtocolFilterForm.LoadProtocols();
			}
			return true;
		}
      #region ProtocolFilter Initialization / Closing

        private void OnUpdateUI(bool bActivate)
		{
            this.groupBoxCombo.Enabled = bActivate;
			this.groupBoxGrid.Enabled = bActivate; 
			 	        
		}

        /// <summary>
        /// Returns false when there is no active application, which makes LoadProtocolFilter close
        /// the window.
        /// </summary>
        private bool InitializeProtocolFilter()
        {
            Application app = Application.ActiveApplication;
            if (app == null) return false;
            // If this changes the selection, SelectedIndexChanged has already loaded the grid
            // through LoadProtocols before the next line fetches layer 1 again.
            comboBoxLayer.SelectedIndex = 1;
            m_TblGrid = app.GetProtocols(1); // Physical
			return true;
        }

        private ProtocolFilter()
        {
            InitializeComponent();
        }

        private void ProtocolFilter_Load(object sender, System.EventArgs e)
        {
            LoadProtocolFilter();            
        }
		
		public void LoadProtocolFilter()
		{
			if(!InitializeProtocolFilter())
			{
				Close();
				return;
			}
			
			ultraGridProtocols.DataSource = m_TblGrid;
            
			SetGridSize();
			RefreshGrid();
            
		}

        /// <summary>
        /// Write-only: switches the grid and combo themselves, not their group boxes.
        /// </summary>
        public bool ProtocolFilterEnabled
        {
            set
            {

                this.ultraGridProtocols.Enabled = value;
                this.comboBoxLayer.Enabled = value;
            }
        }

        /// <summary>
        /// Only rows whose View parses as false are changed; rows where View is true or unparsable
        /// keep their Edit colour.
        /// </summary>
        private void RefreshGrid()
        {
            // Painting is suspended until EndUpdate so that every row is recoloured in a single
            // repaint.
            this.ultraGridProtocols.BeginUpdate();
     
            foreach (Infragistics.Win.UltraWinGrid.UltraGridRow row in this.ultraGridProtocols.Rows)
            {
                
                bool bVal = false;
                if (bool.TryParse(row.Cells["View"].Value.ToString(), out bVal) &&
                    !bVal)
                {
                    row.Cells["Edit"].Appearance.BackColor = Color.LightGray;
                    
                }
               
            }

            this.ultraGridProtocols.EndUpdate();
        }

      #endregion

      #region Events

        private void ProtocolFilter_FormClosing(object sender, System.Windows.Forms.FormClosingEventArgs e)
        {
            Application app = Application.ActiveApplication;
            if (app != null)
                app.ProtocolFilterClosed();
            
			// Cleared so the next InitProtocolFilter call creates a new window, also when there is
			// no active application.
			s_ProtocolFilterForm = null;
        }

        private void ProtocolFilter_Resize(object sender, System.EventArgs e)
        {
            SetGridSize();
        }

		/// <summary>
		/// Set grid's columns sizes and other options.
		/// </summary>
		private void SetGridSize()
		{
            // Only a band with exactly three columns is sized: columns 1 and 2 get 50 pixels each,
            // and any other column count leaves all widths to the grid.
            if (this.ultraGridProtocols.DisplayLayout.Bands[0].Columns.Count != 3)
                return;

            int nGridWidth = this.ultraGridProtocols.Width;

            this.ultraGridProtocols.DisplayLayout.Bands[0].Columns[1].Width = 50;
            this.ultraGridProtocols.DisplayLayout.Bands[0].Columns[2].Width = 50;
 
		}
        /// <summary>
        /// A value Convert.ToBoolean cannot handle, such as DBNull, is logged and read as false, so
        /// a toggle at the click handler turns it into true.
        /// </summary>
        private bool SafeConvertToBoolean(object value)
        {
            try
            {
                return Convert.ToBoolean(value);
            }
            catch (Exception e)
            {
                ElterixLogger.Instance.DefaultLogger.WriteError(e);
                string error_message = e.Message;
                return false;
            }
        }
        #endregion

        #region CheckBox functionality
        /// <summary>
		/// Select or deselect checkbox depending on current state.        
		/// </summary>
		private void ultraGridProtocols_MouseClick(object sender, System.Windows.Forms.MouseEventArgs e)
		{
            // Without an active application, clicks are ignored altogether.
            Application app = Application.ActiveApplication;
            if (app == null) return;
			
			//If left click.
			try
            {
                if (e.Button == System.Windows.Forms.MouseButtons.Left)
                {
                    Infragistics.Win.UltraWinGrid.UltraGrid ultraGrid = (Infragistics.Win.UltraWinGrid.UltraGrid)sender;
                    if (ultraGrid == null) return;

                    Infragistics.Win.UIElement uiElement = ultraGrid.DisplayLayout.UIElement.ElementFromPoint(e.Location);
                    if (uiElement == null) return;

                    // The clicked cell only decides whether the column is boolean; the value
                    // actually toggled below is the grid's active cell.
                    Infragistics.Win.UltraWinGrid.UltraGridCell cell = (Infragistics.Win.UltraWinGrid.UltraGridCell)uiElement.GetContext(typeof(Infragistics.Win.UltraWinGrid.UltraGridCell));
                    if (cell == null || cell.Column == null || ultraGrid.ActiveCell == null) return;

                    // Type.GetType("System.Boolean") is the same type as typeof(bool).
                    if (cell.Column.DataType.Equals(Type.GetType("System.Boolean")))
                    {
                        ultraGrid.ActiveCell.Value = !SafeConvertToBoolean(ultraGrid.ActiveCell.Value);

                        bool bView = ultraGrid.ActiveCell.Column.Key.Equals("View");
                        string strProtocol = ultraGrid.ActiveCell.Row.Cells["Protocol"].Value.ToString();
                        bool bChecked = false;
                        // Example: clicking Edit in a row whose View is false flips the value here
                        // and flips it back in the else branch, so it ends unchanged and the
                        // application is not told. A click on View always reaches the application.
                        if (bView || (bool.TryParse(ultraGrid.ActiveCell.Row.Cells["View"].Value.ToString(), out bChecked) && bChecked))
                        {

                            // The protocol name from the row's Protocol cell and whether the View
                            // or the Edit state is meant go to the application, followed by a
                            // refresh of that view.
                            app.InvertProtocolState(bView, strProtocol);
                            app.ProtocolFilterRefreshView(bView);
                        }
                        else
                        {
                            bool bCellVal = false;
                            if (bool.TryParse(ultraGrid.ActiveCell.Value.ToString(), out bCellVal))
                                ultraGrid.ActiveCell.Value = !bCellVal;
                        }

                        bool bCheck = false;
                        // After a View toggle, the row's Edit cell turns white if View is now true
                        // and light grey if it is now false.
                        if (bView && bool.TryParse(ultraGrid.ActiveCell.Value.ToString(), out bCheck))
                            CellEnable(ultraGrid.ActiveCell.Row.Cells["Edit"], bCheck);
                    }
                }
                
				// Right click: offers bulk checking, but only on the View or Edit column.
				if (e.Button == System.Windows.Forms.MouseButtons.Right)
				{
                    Infragistics.Win.UltraWinGrid.UltraGrid ultraGrid = (Infragistics.Win.UltraWinGrid.UltraGrid)sender;
                    if (ultraGrid == null) return;


                    Infragistics.Win.UIElement uiElement = ultraGrid.DisplayLayout.UIElement.ElementFromPoint(e.Location);
                    if (uiElement == null) return;

                    Infragistics.Win.UltraWinGrid.ColumnHeader columnHeader = (Infragistics.Win.UltraWinGrid.ColumnHeader)uiElement.GetContext(typeof(Infragistics.Win.UltraWinGrid.ColumnHeader));
                    Infragistics.Win.UltraWinGrid.UltraGridColumn cell = (Infragistics.Win.UltraWinGrid.UltraGridColumn)uiElement.GetContext(typeof(Infragistics.Win.UltraWinGrid.UltraGridColumn));
                    if (cell == null && columnHeader == null) return;

                    if (cell.Key.Equals("View") == false && cell.Key.Equals("Edit") == false)
                        return;

                    // Stored for the menu handlers, which run later and no longer have the click's
                    // context.
                    m_nColIndex = cell.Index;
                    bool bCheckAll = true;
                    // AllChecked returns false only when there are no rows or the first row has no
                    // cell at this index; then no menu appears.
                    if (AllChecked(ref bCheckAll) == false)
                    {
                        return;
                    }

                    // For Edit, the column one position to the left is tested, e.g. Edit at index
                    // 2 tests index 1; when no row there is true, no menu appears.
                    if (cell.Key.Equals("Edit"))
                    {
                        int nViewInd = cell.Index;
                        bool bAllUnchecked = true;
                        if (AllUnchecked(nViewInd - 1, ref bAllUnchecked) && bAllUnchecked == true)
                        {
                            return;
                        }
                    }

                    // When everything is already checked, only Uncheck All is offered; otherwise
                    // only Check All.
                    this.CreateContextMenu(bCheckAll).Show(this, e.X, e.Y);
				}
            }
            catch (ReadOnlyException exp)
            {
                // Errors from writing a read-only cell are caught here and reported to the log and
                // the application's output window.
                ElterixLogger.Instance.DefaultLogger.WriteError(exp);
                Application.SendOutputData(exp.Message, OutputDestination.OutputWindow);
            }


		}
        
		#region Context Menu 
		
		#region CreateContextMenu

		/// <summary>
		/// Builds a new menu on each right click and shows just one of its two items, chosen by
		/// bCheck.
		/// </summary>
		public System.Windows.Forms.ContextMenuStrip CreateContextMenu(bool bCheck)
		{		
            ContextMenuStrip cm = new ContextMenuStrip();
            cm.Closed += new ToolStripDropDownClosedEventHandler(contextMenu_Closed);
            
			ToolStripItem mnuCheckAll = cm.Items.Add("&Check All", null, new EventHandler(OnCheckAll));

            ToolStripItem mnuUncheckAll = cm.Items.Add("&Uncheck All", null, new EventHandler(OnUncheckAll));

            if (bCheck == false)
            {
                mnuUncheckAll.Visible = false;
            }
            else
            {
                mnuCheckAll.Visible = false;
            }
			return cm;
		}
		#endregion
        
		private void contextMenu_Closed(object sender, ToolStripDropDownClosedEventArgs e)
		{
		}

        private void OnCheckAll(object sender, EventArgs e) 
		{
            CheckAll(true);
		}

        private void OnUncheckAll(object sender, EventArgs e)
		{
            CheckAll(false);
		}

		/// <summary>
		/// Sets every visible row in the stored column to bCheck, asking the application to invert
		/// only the rows whose current value differs; it refreshes the application's view once at
		/// the end.
		/// </summary>
		private void CheckAll(bool bCheck)
		{
            Application app = Application.ActiveApplication;
            if (app == null) return;

            if (this.ultraGridProtocols.Rows.Count == 0 ||
                this.ultraGridProtocols.Rows[0].Cells[m_nColIndex] == null) return;

			// invert current state
            this.ultraGridProtocols.BeginUpdate();

            // The column key at the stored index decides whether View or Edit states are inverted.
            bool bView = this.ultraGridProtocols.Rows[0].Cells[m_nColIndex].Column.Key.Equals("View");
            string strKey = bView ? "View" : "Edit";

			foreach(Infragistics.Win.UltraWinGrid.UltraGridRow gridRow in this.ultraGridProtocols.Rows)
			{
                // Rows with VisibleIndex -1 are skipped and keep their values.
                if (gridRow.VisibleIndex == -1)  //make_incicator_case
                { 
                    continue;
                }

                bool bVal = false;
                if (bool.TryParse(gridRow.Cells[strKey].Value.ToString(), out bVal) && bVal != bCheck)
                {
                    bool bChecked;
                    // In Edit mode, a row whose View is false is skipped whole: not inverted, not
                    // assigned and not recoloured.
                    if (!bView && bool.TryParse(gridRow.Cells["View"].Value.ToString(), out bChecked) && !bChecked)
                    {
                        continue;
                    }

                    string strProtocol = gridRow.Cells["Protocol"].Value.ToString();
                    app.InvertProtocolState( bView, strProtocol);
                
                }


                // Rows whose value already equals bCheck, or does not parse, are still assigned
                // here without an application call.
                gridRow.Cells[strKey].Value = bCheck;
				gridRow.Cells[m_nColIndex].Value = bCheck;   

                if (bView)
                    CellEnable(gridRow.Cells["Edit"], bCheck);
            }

			this.ultraGridProtocols.EndUpdate();

            app.ProtocolFilterRefreshView(bView);
		}
        

        /// <summary>
        /// Because &amp;&amp; binds tighter than ||, an empty grid passes the check and returns
        /// true with bAllChecked true. Values that do not parse count as checked.
        /// </summary>
        private bool AllChecked(ref bool bAllChecked)
        {
            if (this.ultraGridProtocols.Rows == null ||
                this.ultraGridProtocols.Rows.Count > 0 &&
                this.ultraGridProtocols.Rows[0].Cells[m_nColIndex] == null)
                return false;

            bAllChecked = true;
            foreach (Infragistics.Win.UltraWinGrid.UltraGridRow gridRow in this.ultraGridProtocols.Rows)
            {
                bool bVal = false;
                if( bool.TryParse(gridRow.Cells[m_nColIndex].Value.ToString(), out bVal) && !bVal )
                {
                    bAllChecked = false;
                    return true;
                }
            }
            return true;
        }

   

        /// <summary>
        /// Same scan as AllChecked but looking for true; values that do not parse count as
        /// unchecked, so a column of nulls reports all unchecked.
        /// </summary>
        private bool AllUnchecked(int nColInd, ref bool bAllUnchecked)
        {
            if (this.ultraGridProtocols.Rows == null ||
                this.ultraGridProtocols.Rows.Count > 0 &&
                this.ultraGridProtocols.Rows[0].Cells[nColInd] == null)
                return false;

            bAllUnchecked = true;
            foreach (Infragistics.Win.UltraWinGrid.UltraGridRow gridRow in this.ultraGridProtocols.Rows)
            {
                bool bVal = false;
                if( bool.TryParse(gridRow.Cells[nColInd].Value.ToString(), out bVal) )
                {
                    if (bVal )           
                    {
                        bAllUnchecked = false;
                        return true;
                    }
                }
            }
            return true;
        }
		#endregion

        #region CheckBox Cell Functionality

        /// <summary>
        /// Changes only the colour; whether Edit may be edited is decided in BeforeEnterEditMode.
        /// </summary>
        private void CellEnable(Infragistics.Win.UltraWinGrid.UltraGridCell cell, bool bVal)
        {
            cell.Appearance.BackColor = bVal ? Color.White : Color.LightGray;
                   
        }

        #endregion

        #region CellEditing

        /// <summary>
        /// Selecting the Row whose cell element the user is trying to edit.
        /// </summary>
        private void ultraGridProtocols_BeforeEnterEditMode(object sender, CancelEventArgs e)
        {
            Infragistics.Win.UltraWinGrid.UltraGrid grid = (Infragistics.Win.UltraWinGrid.UltraGrid)sender;

            Infragistics.Win.UltraWinGrid.UltraGridCell cell = grid.ActiveCell;
            if (cell == null) return;
            if (cell.Column.Key.Equals("Edit"))
            {
                // ListIndex is the row's position in m_TblGrid; a negative value means the grid
                // row has no table row behind it.
                int nRowInd = grid.ActiveCell.Row.ListIndex;
                bool bValue;
                if (nRowInd < 0) return; // make-indicator row  -does not have m_TblGrid row!

                // Edit may not be changed while View is not checked.
                if (nRowInd >= 0 &&
                    bool.TryParse(m_TblGrid.Rows[nRowInd]["View"].ToString(), out bValue))
                {
                    // Editing Edit is cancelled when the table's View is false; an unparsable View
                    // leaves the edit allowed.
                    e.Cancel = bValue ? false : true;
                }
            }
        }

        #endregion

      #endregion

        private void comboBoxLayer_SelectedIndexChanged(object sender, EventArgs e)
        {
            LoadProtocols();
      
        }

        /// <summary>
        /// The combo position itself is the layer number passed to the application, e.g. "Network"
        /// at position 3 gives GetProtocols(3).
        /// </summary>
        public void LoadProtocols()
        { Application app = Application.ActiveApplication;
            if (app == null) return;
            int nCurrLayer = comboBoxLayer.SelectedIndex;
            
            m_TblGrid = app.GetProtocols(nCurrLayer);

            ultraGridProtocols.DataSource = m_TblGrid;

            SetGridSize();
            
            RefreshGrid();

        }

        private void ProtocolFilter_HelpRequested(object sender, HelpEventArgs hlpevent)
        {
            // F1 opens the help topic named "Protocol Filter".
            DaldeTix.HelpManager.RunHelp("Protocol Filter");
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// The order of the combo items sets the layer numbers passed to GetProtocols, and the
        /// grid's edit and click handlers and the form's Load, FormClosing, Resize and
        /// HelpRequested events are connected here.
        /// </summary>
        private void InitializeComponent()
        {
            this.ultraGridProtocols = new Infragistics.Win.UltraWinGrid.UltraGrid();
            this.groupBoxGrid = new System.Windows.Forms.GroupBox();
            this.groupBoxCombo = new System.Windows.Forms.GroupBox();
            this.label1 = new System.Windows.Forms.Label();
            this.comboBoxLayer = new System.Windows.Forms.ComboBox();
            ((System.ComponentModel.ISupportInitialize)(this.ultraGridProtocols)).BeginInit();
            this.groupBoxGrid.SuspendLayout();
            this.groupBoxCombo.SuspendLayout();
            this.SuspendLayout();
            // 
            // ultraGridProtocols
            // 
            this.ultraGridProtocols.BlockAreaSelection = false;
            this.ultraGridProtocols.BlockMouseDown = false;
            this.ultraGridProtocols.DisplayLayout.AutoFitStyle = Infragistics.Win.UltraWinGrid.AutoFitStyle.ResizeAllColumns;
            this.ultraGridProtocols.DisplayLayout.MaxRowScrollRegions = 1;
            this.ultraGridProtocols.DisplayLayout.ScrollBounds = Infragistics.Win.UltraWinGrid.ScrollBounds.Scroll;
            this.ultraGridProtocols.DisplayLayout.Override.AllowAddNew = Infragistics.Win.UltraWinGrid.AllowAddNew.Yes;
            this.ultraGridProtocols.DisplayLayout.Override.AllowColMoving = Infragistics.Win.UltraWinGrid.AllowColMoving.NotAllowed;
            this.ultraGridProtocols.DisplayLayout.Override.AllowColSizing = Infragistics.Win.UltraWinGrid.AllowColSizing.None;
            this.ultraGridProtocols.DisplayLayout.Override.AllowColSwapping = Infragistics.Win.UltraWinGrid.AllowColSwapping.NotAllowed;
            this.ultraGridProtocols.DisplayLayout.Override.AllowDelete = Infragistics.Win.DefaultableBoolean.False;
            this.ultraGridProtocols.DisplayLayout.Override.AllowRowFiltering = Infragistics.Win.DefaultableBoolean.True;
            this.ultraGridProtocols.DisplayLayout.Override.AllowRowSummaries = Infragistics.Win.UltraWinGrid.AllowRowSummaries.True;
            this.ultraGridProtocols.DisplayLayout.Override.AllowUpdate = Infragistics.Win.DefaultableBoolean.False;
            this.ultraGridProtocols.DisplayLayout.Override.FilterUIType = Infragistics.Win.UltraWinGrid.FilterUIType.HeaderIcons;
            this.ultraGridProtocols.DisplayLayout.Override.HeaderClickAction = Infragistics.Win.UltraWinGrid.HeaderClickAction.SortSingle;
            this.ultraGridProtocols.DisplayLayout.Override.MergedCellStyle = Infragistics.Win.UltraWinGrid.MergedCellStyle.Always;
            this.ultraGridProtocols.DisplayLayout.Override.RowFilterAction = Infragistics.Win.UltraWinGrid.RowFilterAction.AppearancesOnly;
            this.ultraGridProtocols.DisplayLayout.Override.RowFilterMode = Infragistics.Win.UltraWinGrid.RowFilterMode.AllRowsInBand;
            this.ultraGridProtocols.DisplayLayout.Override.RowSelectors = Infragistics.Win.DefaultableBoolean.False;
            this.ultraGridProtocols.DisplayLayout.Override.RowSizing = Infragistics.Win.UltraWinGrid.RowSizing.Fixed;
            this.ultraGridProtocols.DisplayLayout.Override.SelectTypeCell = Infragistics.Win.UltraWinGrid.SelectType.None;
            this.ultraGridProtocols.DisplayLayout.Override.SelectTypeCol = Infragistics.Win.UltraWinGrid.SelectType.None;
            this.ultraGridProtocols.DisplayLayout.Override.SelectTypeRow = Infragistics.Win.UltraWinGrid.SelectType.None;
            this.ultraGridProtocols.DisplayLayout.Override.SummaryDisplayArea = Infragistics.Win.UltraWinGrid.SummaryDisplayAreas.None;
            this.ultraGridProtocols.DisplayLayout.Override.ActiveCellAppearance = ZenviNo.GridUniqueAppearance.ActiveCellAppearance;
            this.ultraGridProtocols.DisplayLayout.Override.SelectedCellAppearance = ZenviNo.GridUniqueAppearance.SelectedCellAppearance;
            this.ultraGridProtocols.DisplayLayout.Override.ResetHeaderAppearance();
            this.ultraGridProtocols.DisplayLayout.Override.HeaderAppearance = ZenviNo.GridUniqueAppearance.HeaderAppearance;
            this.ultraGridProtocols.DisplayLayout.Override.BorderStyleHeader = Infragistics.Win.UIElementBorderStyle.Rounded3;
            this.ultraGridProtocols.DisplayLayout.Override.CellAppearance.BorderColor = ZenviNo.ElterixColors.LightLightViolet;
            this.ultraGridProtocols.DisplayLayout.Override.RowAppearance.BorderColor = ZenviNo.ElterixColors.LightLightViolet;
            this.ultraGridProtocols.DisplayLayout.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
            this.ultraGridProtocols.DisplayLayout.Appearance.BorderColor = ZenviNo.ElterixColors.LightBlue;
            this.ultraGridProtocols.DisplayLayout.Override.MergedCellStyle = Infragistics.Win.UltraWinGrid.MergedCellStyle.Always;
            this.ultraGridProtocols.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ultraGridProtocols.Location = new System.Drawing.Point(3, 16);
            this.ultraGridProtocols.Name = "ultraGridProtocols";
            this.ultraGridProtocols.Size = new System.Drawing.Size(210, 223);
            this.ultraGridProtocols.TabIndex = 0;
            this.ultraGridProtocols.BeforeEnterEditMode += new System.ComponentModel.CancelEventHandler(this.ultraGridProtocols_BeforeEnterEditMode);
            this.ultraGridProtocols.MouseClick += new System.Windows.Forms.MouseEventHandler(this.ultraGridProtocols_MouseClick);
            // 
            // groupBoxGrid
            // 
            this.groupBoxGrid.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBoxGrid.Controls.Add(this.ultraGridProtocols);
            this.groupBoxGrid.Location = new System.Drawing.Point(-2, 17);
            this.groupBoxGrid.Name = "groupBoxGrid";
            this.groupBoxGrid.Size = new System.Drawing.Size(216, 242);
            this.groupBoxGrid.TabIndex = 1;
            this.groupBoxGrid.TabStop = false;
            // 
            // groupBoxCombo
            // 
            this.groupBoxCombo.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBoxCombo.Controls.Add(this.label1);
            this.groupBoxCombo.Controls.Add(this.comboBoxLayer);
            this.groupBoxCombo.Location = new System.Drawing.Point(-2, -6);
            this.groupBoxCombo.Name = "groupBoxCombo";
            this.groupBoxCombo.Size = new System.Drawing.Size(216, 42);
            this.groupBoxCombo.TabIndex = 2;
            this.groupBoxCombo.TabStop = false;
            // 
            // label1
            // 
            this.label1.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(2, 16);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(84, 13);
            this.label1.TabIndex = 1;
            this.label1.Text = "Show Protocols:";
            // 
            // comboBoxLayer
            // 
            this.comboBoxLayer.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.comboBoxLayer.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxLayer.Items.AddRange(new object[] {
            "Draft",
            "Physical",
            "Data Link",
            "Network",
            "Application",
            "Protocol Palette"});
            this.comboBoxLayer.Location = new System.Drawing.Point(92, 11);
            this.comboBoxLayer.Name = "comboBoxLayer";
            this.comboBoxLayer.Size = new System.Drawing.Size(120, 21);
            this.comboBoxLayer.TabIndex = 0;
            this.comboBoxLayer.SelectedIndexChanged += new System.EventHandler(this.comboBoxLayer_SelectedIndexChanged);
            // 
            // ProtocolFilter
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(212, 254);
            this.Controls.Add(this.groupBoxCombo);
            this.Controls.Add(this.groupBoxGrid);
            this.DoubleBuffered = true;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.SizableToolWindow;
            this.MaximizeBox = false;
            this.MaximumSize = new System.Drawing.Size(500, 2000);
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(220, 270);
            this.Name = "ProtocolFilter";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.Text = "Protocol Filter";
            this.Load += new System.EventHandler(this.ProtocolFilter_Load);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.ProtocolFilter_FormClosing);
            this.Resize += new System.EventHandler(this.ProtocolFilter_Resize);
            this.HelpRequested += new System.Windows.Forms.HelpEventHandler(this.ProtocolFilter_HelpRequested);
            ((System.ComponentModel.ISupportInitialize)(this.ultraGridProtocols)).EndInit();
            this.groupBoxGrid.ResumeLayout(false);
            this.groupBoxCombo.ResumeLayout(false);
            this.groupBoxCombo.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

    }
}
