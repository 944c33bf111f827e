/*
 * Hosts an UltraGrid whose rows come from an ElmetecActionDataSource, and exposes selection,
 * layout and redraw helpers over it. Bind must run first, because Populate, Clear, ClearContent,
 * SelectedItem and RecalcColumnLayout all go through m_DataSource, which is null until then.
 * OnDestroy clears and disposes both the data source and the grid and nulls their fields, so
 * members that touch them cannot be used afterward. DelayedRedraw shares one static timer among
 * all instances, and the timer's Tag decides which control is redrawn when it ticks.
 */
using System;
using System.Drawing;
using System.ComponentModel; // Required for Component
using System.Windows.Forms;
using ElterixAPI;
using WelveZo;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win;

namespace AlveRel
{
	/// <summary>
	/// Summary description for NnetActionGridControl.
	/// </summary>
	public class NnetActionGridControl : System.Windows.Forms.UserControl
	{
		/// <summary>
		/// These are field initializers, so the colours exist before the constructor calls
		/// InitializeComponent. That method uses them for the header and row-selector gradients.
		/// </summary>
		private System.Drawing.Color m_HeaderBackColor = Color.FromArgb(223, 230, 255);
		private System.Drawing.Color m_HeaderBackColor2 = Color.FromArgb(174, 192, 255);

		protected ElmetecActionDataSource m_DataSource;
		/// <summary>
		/// Shared by every instance. Each constructor sets it back to null, and DelayedRedraw
		/// creates a new timer on demand.
		/// </summary>
		private static System.Windows.Forms.Timer g_RedrawTimer;

		public NnetActionGridControl()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();

			m_DataSource = null;
			g_RedrawTimer = null;
		}

		/// <summary>
		/// A new data source is created on every call. If its Bind fails, m_DataSource still holds
		/// it but the grid is left unattached. Load-on-demand is set before the grid is given the
		/// DataSource.
		/// </summary>
		public bool Bind( int nBindingContext )
		{
			m_DataSource = new ElmetecActionDataSource();
			if( m_DataSource.Bind( nBindingContext ) == false )
				return false;

			ultraGridCtrl.DisplayLayout.LoadStyle = Infragistics.Win.UltraWinGrid.LoadStyle.LoadOnDemand;
			ultraGridCtrl.DisplayLayout.ScrollStyle = Infragistics.Win.UltraWinGrid.ScrollStyle.Immediate;
			ultraGridCtrl.DataSource = m_DataSource;
			return true;
		}
						
		/// <summary>
		/// The content is cleared, and the grid is detached before the source is disposed, so the
		/// grid never reads a disposed source. Because both fields are nulled at the end, later
		/// calls such as Populate or Redraw would hit a null reference.
		/// </summary>
		public void OnDestroy()
		{
			m_DataSource.ClearContent();
			ultraGridCtrl.DataSource = null;
			m_DataSource.Dispose();
			ultraGridCtrl.DrawFilter = null;
			ultraGridCtrl.Rows.DeallocateCells(true);
			ultraGridCtrl.Dispose();
			m_DataSource = null;
			ultraGridCtrl = null;
		}

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;
		public Infragistics.Win.UltraWinGrid.UltraGrid ultraGridCtrl;

		public void ClearContent()
		{
			m_DataSource.ClearContent();
		}

		/// <summary>
		/// Populates the Grid control with data from the specified collection.
		/// </summary>
		/// <param name="source">
		/// The data source to be used to populate the grid.
		/// </param>
		/// <returns>
		/// True on success, false on failure.
		/// </returns>
		public bool Populate( Collection source )
		{
			return m_DataSource.Populate( source );
		}

		/// <summary>
		/// Clears the Grid control of any data.
		/// </summary>
		public void Clear()
		{
			m_DataSource.Clear();
		}

		/// <summary>
		/// Runs when the grid builds its layout for a bound source. It turns on auto-sized
		/// multi-line rows and alternate-row shading, then sizes the columns.
		/// </summary>
		private void ultraGridCtrl_InitializeLayout(object sender, Infragistics.Win.UltraWinGrid.InitializeLayoutEventArgs e)
		{
			Infragistics.Win.UltraWinGrid.UltraGrid grid = (Infragistics.Win.UltraWinGrid.UltraGrid)sender;

			e.Layout.CellHottrackInvalidationStyle = CellHottrackInvalidationStyle.Always;
			e.Layout.Override.RowSizing = Infragistics.Win.UltraWinGrid.RowSizing.AutoFree;
			e.Layout.Override.CellMultiLine = Infragistics.Win.DefaultableBoolean.True;

			ultraGridCtrl.DisplayLayout.AutoFitStyle = Infragistics.Win.UltraWinGrid.AutoFitStyle.ExtendLastColumn;
			e.Layout.Override.RowAlternateAppearance.BackColor = Color.LightYellow;

			RecalcColumnLayout();
		}

		/// <summary>
		/// Columns whose data-column text contains '|' get CalculateColumnWidth for the header font
		/// plus 20 pixels of padding. The columns titled Name, Description and Price get 8/20,
		/// 12/20 and 4/20 of the grid width, and any other column keeps its width. Multiplying
		/// before dividing limits integer truncation: at the designer width of 712, Name gets
		/// 5696/20 = 284.
		/// </summary>
		public void RecalcColumnLayout()
		{
			// Get the size of the grid
			Font gridFont = ultraGridCtrl.Font;
			ColumnsCollection columns = ultraGridCtrl.DisplayLayout.Bands[0].Columns;
			int nOffset = 20;

			for( int i = 0; i < columns.Count; i++ )
			{
				UltraGridColumn column = columns[i];
				Font headerFont = column.Header.Appearance.CreateFont( gridFont );
				ElmetecDataColumn dataColumn = m_DataSource.GetDataColumn( column.Index );

				if( dataColumn.Text.LastIndexOf('|') != -1 )
				{
					int nRawWidth = dataColumn.CalculateColumnWidth( headerFont );
					column.Width = nRawWidth + nOffset;
				}
				else
				{
					if( dataColumn.Text == "Name" )
						column.Width = 8 * ultraGridCtrl.Width / 20;
					else if( dataColumn.Text == "Description" )
						column.Width = 12 * ultraGridCtrl.Width / 20;
					else if( dataColumn.Text == "Price" )
						column.Width = 4 * ultraGridCtrl.Width / 20;
				}
			}		
		}

		/// <summary>
		/// Hit-tests the press point, and only a press on a cell has any effect. A cell that is not
		/// already selected clears the cell selection first. The cell's row is then made active and
		/// selected.
		/// </summary>
		private void ultraGridCtrl_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			Point ptElement = new Point( e.X, e.Y );
			UIElement uiEmenent = ultraGridCtrl.DisplayLayout.UIElement.ElementFromPoint( ptElement );

			if( uiEmenent != null )
			{
				UltraGridCell cell = (UltraGridCell)uiEmenent.GetContext( typeof(UltraGridCell) );
				if( cell != null )
				{
					SelectedCellsCollection selection = ultraGridCtrl.Selected.Cells; 
					if( selection != null && cell.Selected == false )
						selection.Clear();

					cell.Row.Activate();
					cell.Row.Selected = true;
				}
			}
		}

		/// <summary>
		/// Returns the Action object corresponding to the action selected in the table.
		/// </summary>
		/// <returns>
		/// A ElterixAPI.Action object representing the selected action.
		/// </returns>
		public ElterixAPI.Action SelectedItem
		{
			// Falls back in this order: the first selected row, the first selected cell's row, the
			// active cell's row, then the first row. It returns null only when the grid has no
			// rows. ListIndex maps the row to the data source's list position, so sorting in the
			// grid does not change which object is returned.
			get
			{
				UltraGridRow row = null;
				SelectedRowsCollection selection = ultraGridCtrl.Selected.Rows;

				if( selection.Count > 0 )
					row = selection[0];
				else
				{
					SelectedCellsCollection selectedCells = ultraGridCtrl.Selected.Cells;

					if( selectedCells != null && selectedCells.Count > 0 )
						row = selectedCells[0].Row;
					else
					{
						UltraGridCell activeCell = ultraGridCtrl.ActiveCell;
						if( activeCell == null )
						{
							if( ultraGridCtrl.Rows.Count > 0 )
								row = ultraGridCtrl.Rows[0];
							else
								return null;
						}
						else
							row = activeCell.Row;
					}
				}

				if( row == null )
					return null;

				return m_DataSource.GetDataObject( row.ListIndex );
			}
		}

		/// <summary>
		/// Acts only when there are visible rows and no row is selected. It then activates the
		/// first visible row and its first cell and adds that row to the selection.
		/// </summary>
		public void Activate()
		{
			// If there is no list of rows in the table, exit
			if( ultraGridCtrl.Rows == null )
				return;
			
			// If the list of rows in the table is empty, exit
			if( ultraGridCtrl.Rows.VisibleRowCount == 0 )
				return;

			// Check if there are selected items in the table. If so, exit
			if( ultraGridCtrl.Selected.Rows.Count > 0 )
				return;

			// Nothing is selected. Set the first item as the selected item
			UltraGridRow row = ultraGridCtrl.Rows.GetRowAtVisibleIndex(0);
			if( row == null )
				return;

			// Cause the first row to be the active row
			ultraGridCtrl.ActiveRow = row;

			if( row.Cells.Count == 0 )
				return;

			UltraGridCell cell = row.Cells[0];
			if( cell == null )
				return;

			ultraGridCtrl.ActiveCell = cell;
			ultraGridCtrl.Selected.Rows.Add( row );
		}

		/// <summary>
		/// Removing the handler before adding it keeps a single Tick subscription across repeated
		/// calls. Setting Tag to this means the most recent caller is the one redrawn.
		/// </summary>
		public void DelayedRedraw( int delay )
		{
			if( g_RedrawTimer == null )
				g_RedrawTimer = new System.Windows.Forms.Timer();

			g_RedrawTimer.Tag = this;
			g_RedrawTimer.Tick -= new System.EventHandler( DelayedRedrawImpl );
			g_RedrawTimer.Tick += new System.EventHandler( DelayedRedrawImpl );
			g_RedrawTimer.Interval = delay;
			g_RedrawTimer.Start();
		}
		
		/// <summary>
		/// Works as a one-shot timer: it stops the ticking timer, which arrives as state. That
		/// timer is disposed when it is no longer the shared one, for example after a constructor
		/// reset the shared field. The redraw is skipped once OnDestroy has nulled the grid.
		/// </summary>
		private static void DelayedRedrawImpl( Object state, EventArgs eventArgs )
		{
			if( g_RedrawTimer != null )
				g_RedrawTimer.Stop();

			System.Windows.Forms.Timer stateTimer = (System.Windows.Forms.Timer)state;
			stateTimer.Stop();
			NnetActionGridControl grid = (NnetActionGridControl)stateTimer.Tag;
			if( stateTimer != g_RedrawTimer )
				stateTimer.Dispose();
			if( grid.ultraGridCtrl != null )
				grid.Redraw();
		}
		
		/// <summary>
		/// Invalidate marks the grid dirty, and Update paints it synchronously instead of waiting
		/// for the next paint message.
		/// </summary>
		public void Redraw()
		{
			ultraGridCtrl.Invalidate();
			ultraGridCtrl.Update();
		}

		/// <summary>
		/// Marks Delete as handled so the grid takes no further action on that key.
		/// </summary>
		private void ultraGridCtrl_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			if( e.KeyCode == System.Windows.Forms.Keys.Delete )
				e.Handled = true;
		}
		#region Table Runtime Manipulation
		
		

		/// <summary>
		/// Returns the text of the specified cell in the Actions table.
		/// </summary>
		/// <returns>
		/// The cell value as a string, or null if the cell does not exist or holds no string.
		/// </returns>
		public string GetActTableCellValue( Int32 column, Int32 row ) 
		{   
			// Only the upper bounds of the indexes are checked. Because of the as cast, a cell
			// holding a non-string value also yields null.
			if( row >= ultraGridCtrl.Rows.Count )
				return null;
			if( column >= ultraGridCtrl.Rows[row].Cells.Count )
				return null;
			if( ultraGridCtrl.Rows[row].Cells[column] == null )
				return null;

			return ultraGridCtrl.Rows[row].Cells[column].Value as string;
		} 
		
		/// <summary>
		/// Selects the specified row/cell in the Actions table.
		/// </summary>
		/// <returns>
		/// True on success, false on failure.
		/// </returns>
		/// <remarks>
		///	Call this function to programmatically set the selected row/cell
		/// in the table.
		/// </remarks>
		public bool SelectActTableCell( Int32 column, Int32 row )
		{   
			// Sets only this cell's Selected flag and leaves any other selection in place.
			if( row >= ultraGridCtrl.Rows.Count )
				return false;
			if( column >= ultraGridCtrl.Rows[row].Cells.Count )
				return false;
			if( ultraGridCtrl.Rows[row].Cells[column] == null )
				return false;

			ultraGridCtrl.Rows[row].Cells[column].Selected = true;
			return true;
		}

		/// <summary>
		/// Returns the number of rows in the Actions table.
		/// </summary>
		/// <returns>
		/// Returns an integer, representing the number of rows in the table.
		/// </returns>
		public int GetActTableRowsCount()
		{
			return ultraGridCtrl.Rows.Count;
		}
		#endregion
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		/// <summary>
		/// Grid clicks select whole rows, and one orange appearance is shared by selected rows and
		/// selected cells.
		/// </summary>
		private void InitializeComponent()
		{
			Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance2 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance3 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance4 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance5 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance7 = new Infragistics.Win.Appearance();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AlveRelControl));
			this.ultraGridCtrl = new Infragistics.Win.UltraWinGrid.UltraGrid();
			((System.ComponentModel.ISupportInitialize)(this.ultraGridCtrl)).BeginInit();
			this.SuspendLayout();
			// 
			// ultraGridCtrl
			// 
			appearance1.BackColor = System.Drawing.Color.White;
			this.ultraGridCtrl.DisplayLayout.Appearance = appearance1;
			appearance5.FontData.Name = "Arial";
			appearance5.FontData.SizeInPoints = 8F;
			this.ultraGridCtrl.DisplayLayout.Override.CellAppearance = appearance5;
			this.ultraGridCtrl.DisplayLayout.MaxColScrollRegions = 1;
			this.ultraGridCtrl.DisplayLayout.MaxRowScrollRegions = 1;
			this.ultraGridCtrl.DisplayLayout.Override.AllowColMoving = Infragistics.Win.UltraWinGrid.AllowColMoving.NotAllowed;
			this.ultraGridCtrl.DisplayLayout.Override.AllowColSwapping = Infragistics.Win.UltraWinGrid.AllowColSwapping.NotAllowed;
			this.ultraGridCtrl.DisplayLayout.Override.AllowGroupBy = Infragistics.Win.DefaultableBoolean.False;
			this.ultraGridCtrl.DisplayLayout.Override.AllowMultiCellOperations = Infragistics.Win.UltraWinGrid.AllowMultiCellOperation.All 
            & ~(Infragistics.Win.UltraWinGrid.AllowMultiCellOperation.None 
            | Infragistics.Win.UltraWinGrid.AllowMultiCellOperation.CopyWithHeaders);
			appearance2.BackColor = System.Drawing.Color.Transparent;
			this.ultraGridCtrl.DisplayLayout.Override.CardAreaAppearance = appearance2;
			this.ultraGridCtrl.DisplayLayout.Override.CellClickAction = Infragistics.Win.UltraWinGrid.CellClickAction.RowSelect;
			appearance3.BackColor = this.m_HeaderBackColor;
			appearance3.BackColor2 = this.m_HeaderBackColor2;
			appearance3.BackGradientStyle = Infragistics.Win.GradientStyle.Vertical;
			appearance3.FontData.Name = "Arial";
			appearance3.FontData.SizeInPoints = 8F;
			appearance3.ForeColor = System.Drawing.Color.Black;
			appearance3.ThemedElementAlpha = Infragistics.Win.Alpha.UseAlphaLevel;
			appearance3.BorderColor = Color.FromArgb(156, 182, 205);
			appearance3.BorderColor2 = Color.FromArgb(156, 182, 205);
			appearance3.BorderColor3DBase = Color.FromArgb(156, 182, 205);
			this.ultraGridCtrl.DisplayLayout.Override.ResetHeaderAppearance();
			this.ultraGridCtrl.DisplayLayout.Override.HeaderAppearance = appearance3;
			this.ultraGridCtrl.DisplayLayout.Override.BorderStyleHeader = Infragistics.Win.UIElementBorderStyle.Rounded1Etched;
			this.ultraGridCtrl.DisplayLayout.Override.CellAppearance.BorderColor = Color.FromArgb(214, 215, 231);
			this.ultraGridCtrl.DisplayLayout.Override.RowAppearance.BorderColor = Color.FromArgb(214, 215, 231);
			this.ultraGridCtrl.DisplayLayout.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
			this.ultraGridCtrl.DisplayLayout.Appearance.BorderColor = Color.FromArgb(156, 182, 205);
			this.ultraGridCtrl.DisplayLayout.Override.HeaderClickAction = Infragistics.Win.UltraWinGrid.HeaderClickAction.SortSingle;
			this.ultraGridCtrl.DisplayLayout.Override.MergedCellStyle = Infragistics.Win.UltraWinGrid.MergedCellStyle.Always;
			this.ultraGridCtrl.DisplayLayout.Override.MultiCellSelectionMode = Infragistics.Win.UltraWinGrid.MultiCellSelectionMode.Standard;
			appearance4.BackColor = this.m_HeaderBackColor;
			appearance4.BackColor2 = this.m_HeaderBackColor2;			
			appearance4.BorderColor = Color.FromArgb(156, 182, 205);
			appearance4.BorderColor2 = Color.FromArgb(156, 182, 205);			
			appearance4.BackGradientStyle = Infragistics.Win.GradientStyle.Vertical;
			appearance4.BorderColor3DBase = Color.FromArgb(156, 182, 205);		
			this.ultraGridCtrl.DisplayLayout.Override.RowSelectorAppearance = appearance4;
			this.ultraGridCtrl.DisplayLayout.Override.SelectTypeCell = Infragistics.Win.UltraWinGrid.SelectType.SingleAutoDrag;
			this.ultraGridCtrl.DisplayLayout.Override.SelectTypeCol = Infragistics.Win.UltraWinGrid.SelectType.SingleAutoDrag;
			this.ultraGridCtrl.DisplayLayout.Override.SelectTypeRow = Infragistics.Win.UltraWinGrid.SelectType.SingleAutoDrag;
			this.ultraGridCtrl.DisplayLayout.Override.WrapHeaderText = Infragistics.Win.DefaultableBoolean.True;
			this.ultraGridCtrl.DisplayLayout.ScrollBounds = Infragistics.Win.UltraWinGrid.ScrollBounds.ScrollToLastItem;
			this.ultraGridCtrl.DisplayLayout.ScrollStyle = Infragistics.Win.UltraWinGrid.ScrollStyle.Immediate;
			appearance7.ForeColor = Color.FromArgb(0, 0, 0);
			appearance7.BackColor = Color.FromArgb(255, 205, 145);
			this.ultraGridCtrl.DisplayLayout.Override.SelectedRowAppearance = appearance7;
			this.ultraGridCtrl.DisplayLayout.Override.SelectedCellAppearance = appearance7;

			this.ultraGridCtrl.Size = new System.Drawing.Size(712, 401);
			this.ultraGridCtrl.InitializeLayout += new Infragistics.Win.UltraWinGrid.InitializeLayoutEventHandler(this.ultraGridCtrl_InitializeLayout);
			this.ultraGridCtrl.MouseDown += new System.Windows.Forms.MouseEventHandler(this.ultraGridCtrl_MouseDown);

			this.AllowDrop = true;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.ultraGridCtrl);
			this.Name = "ElterixGridControl";
			this.Size = new System.Drawing.Size(431, 299);
			this.ultraGridCtrl.KeyDown += new System.Windows.Forms.KeyEventHandler(this.ultraGridCtrl_KeyDown);
			((System.ComponentModel.ISupportInitialize)(this.ultraGridCtrl)).EndInit();
			this.ResumeLayout(false);

		}
	}
}
