/*
 * Presents a borderless form filled by a grid that acts as a multi-select drop-down, where each
 * row comes from a device's optional-values table and gains a leading checkbox column. The
 * constructor restyles the grid after the designer setup has created it. A caller then sets
 * Source, calls Initialize to bind the table, add the checkbox column and size the form, and reads
 * or writes the choice through SelectedValues or SetValue. Left clicks on checkbox cells flip
 * their value directly. Cell 0 of each row is the checkbox, and ValueColumn points at the cell
 * whose value is reported or matched.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Windows.Forms;
using Infragistics.Win;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win.UltraWinEditors;
using Infragistics.Shared;

namespace AlveRel	
{
	internal class ElmeTecDropDownList : System.Windows.Forms.Form
	{
		private Infragistics.Win.UltraWinGrid.UltraGrid  ultraGrid;
		/// <summary>
		/// Device that supplies OptionalValuesTable; Initialize returns without binding anything
		/// while it is null.
		/// </summary>
		private ElterixAPI.IDevice m_Source;
		private bool m_bPseudoClicked;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components;
		/// <summary>
		/// Separator that SetValue splits on; the constructor sets it to "; ".
		/// </summary>
		private string m_strDelimiter;
		/// <summary>
		/// Cell index counted after Initialize inserts the checkbox column at index 0, so the
		/// default 1 is the first column of the bound table.
		/// </summary>
		private int valueColumn = 1;

		public ElmeTecDropDownList()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			// InitializeComponent creates ultraGrid, so these settings must follow it; they
			// replace several designer choices on the same grid, for example CellClickAction
			// changes from EditAndSelectText to CellSelect.
			Infragistics.Win.Appearance globalAppearance = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance rowSelectorAppearance = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance headerAppearance = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance rowSelectorsHeaderAppearance = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance cellAppearance = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance rowAppearance = new Infragistics.Win.Appearance();

			globalAppearance.BackColor = System.Drawing.Color.White;

			rowSelectorAppearance.BackColor = System.Drawing.Color.Transparent;

			// COLUMN HEADER APPEARANCE
			headerAppearance.BackColor = System.Drawing.Color.FromArgb(223, 230, 255);
			headerAppearance.BackColor2 = System.Drawing.Color.FromArgb(174, 192, 255);
			headerAppearance.BackGradientStyle = GradientStyle.Vertical;
			headerAppearance.FontData.Name = "Arial";
			headerAppearance.FontData.SizeInPoints = 8;
			headerAppearance.ForeColor = System.Drawing.Color.Black;
			headerAppearance.ThemedElementAlpha = Alpha.Transparent;
			headerAppearance.BorderColor = System.Drawing.Color.FromArgb(156,182,205);
			headerAppearance.BorderColor2 = System.Drawing.Color.FromArgb(156,182,205);
			headerAppearance.BorderColor3DBase = System.Drawing.Color.FromArgb(156,182,205);

			// ROW SELECTOR HEADER APPEARANCE
			rowSelectorsHeaderAppearance.BackColor = headerAppearance.BackColor;
			rowSelectorsHeaderAppearance.BackColor2 = headerAppearance.BackColor2;
			rowSelectorsHeaderAppearance.BorderColor = System.Drawing.Color.FromArgb(156,182,205);
			rowSelectorsHeaderAppearance.BorderColor2 = System.Drawing.Color.FromArgb(156,182,205);
			rowSelectorsHeaderAppearance.BackGradientStyle = GradientStyle.Vertical;
			rowSelectorsHeaderAppearance.BorderColor3DBase = System.Drawing.Color.FromArgb(156,182,205);

			// DEFAULT CELL APPEARANCE
			cellAppearance.FontData.Name = "Arial";
			cellAppearance.FontData.SizeInPoints = 8;

			// SELECTED / ACTIVE ROW APPEARANCE
			rowAppearance.ForeColor = System.Drawing.Color.FromArgb(0,0,0);
			rowAppearance.BackColor = System.Drawing.Color.FromArgb(255,205,145);


			// SET THE RELEVANT PROPERTIES
			this.ultraGrid.DisplayLayout.Appearance = globalAppearance;

			this.ultraGrid.DisplayLayout.Override.CellAppearance = cellAppearance;

			this.ultraGrid.DisplayLayout.Override.ResetHeaderAppearance();
			this.ultraGrid.DisplayLayout.Override.HeaderAppearance = headerAppearance;
			this.ultraGrid.DisplayLayout.Override.BorderStyleHeader = Infragistics.Win.UIElementBorderStyle.Rounded1Etched;
			// CellAppearance is now cellAppearance, so this border color lands on that object,
			// while RowAppearance on the next line is still the designer's appearance.
			this.ultraGrid.DisplayLayout.Override.CellAppearance.BorderColor = System.Drawing.Color.FromArgb(214, 215, 231);
			this.ultraGrid.DisplayLayout.Override.RowAppearance.BorderColor = System.Drawing.Color.FromArgb(214, 215, 231);
			this.ultraGrid.DisplayLayout.BorderStyle = UIElementBorderStyle.Solid;
			this.ultraGrid.DisplayLayout.Appearance.BorderColor = System.Drawing.Color.FromArgb(156, 182, 205);

			this.ultraGrid.DisplayLayout.Override.RowSelectorAppearance = rowSelectorsHeaderAppearance;
			// One shared appearance gives selected and active rows and cells the same orange
			// background.
			this.ultraGrid.DisplayLayout.Override.SelectedRowAppearance = rowAppearance;
			this.ultraGrid.DisplayLayout.Override.SelectedCellAppearance = rowAppearance;
			this.ultraGrid.DisplayLayout.Override.ActiveCellAppearance = rowAppearance;
			this.ultraGrid.DisplayLayout.Override.ActiveRowAppearance = rowAppearance;

			this.ultraGrid.DisplayLayout.ScrollBounds = ScrollBounds.ScrollToFill;
			this.ultraGrid.DisplayLayout.AutoFitStyle = Infragistics.Win.UltraWinGrid.AutoFitStyle.ExtendLastColumn;

			// Set the default row height to accommodate a multiRow
			this.ultraGrid.DisplayLayout.Override.RowSizing = RowSizing.AutoFixed;
			this.ultraGrid.DisplayLayout.Override.ColumnAutoSizeMode = ColumnAutoSizeMode.VisibleRows;
			this.ultraGrid.DisplayLayout.Override.MinRowHeight = 10;

			// Set the CellMultiLine property.
			this.ultraGrid.DisplayLayout.Override.CellMultiLine = DefaultableBoolean.True;

			// Enable Wrapping header text.
			this.ultraGrid.DisplayLayout.Override.WrapHeaderText = DefaultableBoolean.True;

			// Disable column moving & sizing
			this.ultraGrid.DisplayLayout.Override.AllowColMoving = Infragistics.Win.UltraWinGrid.AllowColMoving.NotAllowed;
			this.ultraGrid.DisplayLayout.Override.AllowColSizing = Infragistics.Win.UltraWinGrid.AllowColSizing.None;

			// Hide GroupBy box
			this.ultraGrid.DisplayLayout.GroupByBox.Hidden = true;

			// Set Selection properties
			this.ultraGrid.DisplayLayout.Override.CellClickAction = Infragistics.Win.UltraWinGrid.CellClickAction.CellSelect;
			this.ultraGrid.DisplayLayout.Override.MergedCellStyle = Infragistics.Win.UltraWinGrid.MergedCellStyle.Always;
			this.ultraGrid.DisplayLayout.Override.MultiCellSelectionMode = Infragistics.Win.UltraWinGrid.MultiCellSelectionMode.Standard;
			this.ultraGrid.DisplayLayout.Override.SelectTypeCell = Infragistics.Win.UltraWinGrid.SelectType.Single;
			this.ultraGrid.DisplayLayout.Override.SelectTypeCol = Infragistics.Win.UltraWinGrid.SelectType.None;
			this.ultraGrid.DisplayLayout.Override.SelectTypeRow = Infragistics.Win.UltraWinGrid.SelectType.None;

			// Set Header properties
			this.ultraGrid.DisplayLayout.Override.WrapHeaderText = DefaultableBoolean.True;

			// Hide row selectors
			this.ultraGrid.DisplayLayout.Override.RowSelectors = DefaultableBoolean.False;

			// Set Hottrack style on cells
			this.ultraGrid.DisplayLayout.CellHottrackInvalidationStyle = CellHottrackInvalidationStyle.Always;


			m_strDelimiter = "; ";

		}

		#region MISCELLANEOUS GARBAGE COLLECTION CRUFT

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		private void InitializeComponent()
		{
			Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance7 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance3 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance9 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance11 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance13 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance15 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance17 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance19 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance21 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance23 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance25 = new Infragistics.Win.Appearance();
			this.ultraGrid = new Infragistics.Win.UltraWinGrid.UltraGrid();
			((System.ComponentModel.ISupportInitialize)(this.ultraGrid)).BeginInit();
			this.SuspendLayout();
			// 
			// ultraGrid
			// 
			this.ultraGrid.BlockAreaSelection = false;
			this.ultraGrid.BlockMouseDown = false;

			appearance1.BackColor = System.Drawing.SystemColors.Window;
			appearance1.BorderColor = System.Drawing.SystemColors.InactiveCaption;
			this.ultraGrid.DisplayLayout.Appearance = appearance1;
			this.ultraGrid.DisplayLayout.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
			this.ultraGrid.DisplayLayout.CaptionVisible = Infragistics.Win.DefaultableBoolean.False;

			appearance7.BackColor = System.Drawing.SystemColors.ActiveBorder;
			appearance7.BackColor2 = System.Drawing.SystemColors.ControlDark;
			appearance7.BackGradientStyle = Infragistics.Win.GradientStyle.Vertical;
			appearance7.BorderColor = System.Drawing.SystemColors.Window;
			this.ultraGrid.DisplayLayout.GroupByBox.Appearance = appearance7;
			appearance3.ForeColor = System.Drawing.SystemColors.GrayText;
			this.ultraGrid.DisplayLayout.GroupByBox.BandLabelAppearance = appearance3;
			this.ultraGrid.DisplayLayout.GroupByBox.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
			appearance9.BackColor = System.Drawing.SystemColors.ControlLightLight;
			appearance9.BackColor2 = System.Drawing.SystemColors.Control;
			appearance9.BackGradientStyle = Infragistics.Win.GradientStyle.Horizontal;
			appearance9.ForeColor = System.Drawing.SystemColors.GrayText;
			this.ultraGrid.DisplayLayout.GroupByBox.PromptAppearance = appearance9;
			this.ultraGrid.DisplayLayout.MaxColScrollRegions = 1;
			this.ultraGrid.DisplayLayout.MaxRowScrollRegions = 1;

			appearance11.BackColor = System.Drawing.SystemColors.Window;
			appearance11.ForeColor = System.Drawing.SystemColors.ControlText;
			this.ultraGrid.DisplayLayout.Override.ActiveCellAppearance = appearance11;
			appearance13.BackColor = System.Drawing.SystemColors.Highlight;
			appearance13.ForeColor = System.Drawing.SystemColors.HighlightText;

			this.ultraGrid.DisplayLayout.Override.BorderStyleCell = Infragistics.Win.UIElementBorderStyle.Dotted;
			this.ultraGrid.DisplayLayout.Override.BorderStyleRow = Infragistics.Win.UIElementBorderStyle.Dotted;

			appearance15.BackColor = System.Drawing.SystemColors.Window;
			this.ultraGrid.DisplayLayout.Override.CardAreaAppearance = appearance15;

			appearance17.BorderColor = System.Drawing.Color.Silver;
			appearance17.TextTrimming = Infragistics.Win.TextTrimming.EllipsisCharacter;
			this.ultraGrid.DisplayLayout.Override.CellAppearance = appearance17;

			this.ultraGrid.DisplayLayout.Override.CellClickAction = Infragistics.Win.UltraWinGrid.CellClickAction.EditAndSelectText;
			this.ultraGrid.DisplayLayout.Override.CellPadding = 0;
			appearance19.BackColor = System.Drawing.SystemColors.Control;
			appearance19.BackColor2 = System.Drawing.SystemColors.ControlDark;
			appearance19.BackGradientAlignment = Infragistics.Win.GradientAlignment.Element;
			appearance19.BackGradientStyle = Infragistics.Win.GradientStyle.Horizontal;
			appearance19.BorderColor = System.Drawing.SystemColors.Window;
			this.ultraGrid.DisplayLayout.Override.GroupByRowAppearance = appearance19;

			appearance21.TextHAlignAsString = "Left";
			this.ultraGrid.DisplayLayout.Override.HeaderAppearance = appearance21;

			this.ultraGrid.DisplayLayout.Override.HeaderClickAction = Infragistics.Win.UltraWinGrid.HeaderClickAction.SortMulti;
			this.ultraGrid.DisplayLayout.Override.HeaderStyle = Infragistics.Win.HeaderStyle.WindowsXPCommand;

			appearance23.BackColor = System.Drawing.SystemColors.Window;
			appearance23.BorderColor = System.Drawing.Color.Silver;
			this.ultraGrid.DisplayLayout.Override.RowAppearance = appearance23;
			this.ultraGrid.DisplayLayout.Override.RowSelectors = Infragistics.Win.DefaultableBoolean.False;

			appearance25.BackColor = System.Drawing.SystemColors.ControlLight;
			this.ultraGrid.DisplayLayout.Override.TemplateAddRowAppearance = appearance25;

			this.ultraGrid.DisplayLayout.ScrollBounds = Infragistics.Win.UltraWinGrid.ScrollBounds.ScrollToFill;
			this.ultraGrid.DisplayLayout.ScrollStyle = Infragistics.Win.UltraWinGrid.ScrollStyle.Immediate;
			this.ultraGrid.DisplayLayout.ViewStyleBand = Infragistics.Win.UltraWinGrid.ViewStyleBand.OutlookGroupBy;
			this.ultraGrid.Dock = System.Windows.Forms.DockStyle.Fill;
			this.ultraGrid.Location = new System.Drawing.Point(0, 0);
			this.ultraGrid.Name = "ultraGrid";
			this.ultraGrid.Size = new System.Drawing.Size(345, 250);
			this.ultraGrid.TabIndex = 0;
			this.ultraGrid.Text = "ultraGrid1";

			ultraGrid.MouseDown += new MouseEventHandler(ultraGrid_MouseDown);
			// 
			// ElmeTecDropDownList
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6, 13);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(345, 250);
			this.ControlBox = false;
			this.Controls.Add(this.ultraGrid);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "ElmeTecDropDownList";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
			this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
			this.Text = "ElmeTecDropDownList";
			((System.ComponentModel.ISupportInitialize)(this.ultraGrid)).EndInit();
			this.ResumeLayout(false);

		}

		#endregion
		#endregion
		
		public bool PseudoClicked
		{
			get { return m_bPseudoClicked; }
			set { m_bPseudoClicked = value; }
		}

		/// <summary>
		/// Must run after Source is set and before SelectedValues or SetValue are used, since those
		/// read cell 0 as the checkbox column that this method inserts.
		/// </summary>
		public void Initialize()
		{
			if (m_Source == null) return;

			DataTable dtValues = m_Source.OptionalValuesTable;
			if (dtValues == null) return;

			ultraGrid.DataSource = dtValues;

			// set up the header visibility
			bool bShowHeader = false;
			// SHOW_HEADER is stored as a string such as "true" or "False", which Convert.ToBoolean
			// parses without regard to case; without it the headers stay hidden.
			if (dtValues.ExtendedProperties["SHOW_HEADER"] != null)
				bShowHeader = Convert.ToBoolean((string)dtValues.ExtendedProperties["SHOW_HEADER"]);
			ultraGrid.DisplayLayout.Bands[0].ColHeadersVisible = bShowHeader;

			// get the current row selector widths in the grid and the columns
			int nRowSelectorWidth = ultraGrid.DisplayLayout.Override.RowSelectorWidth;
			ColumnsCollection colsCollection = ultraGrid.DisplayLayout.Bands[0].Columns;
			DataColumnCollection dtColumns = dtValues.Columns;
			// Starts with 15 pixels of margin, and each column then adds its width plus 2.
			// Example: table columns of 100 and 80 give 15 + 102 + 82 = 199 before the checkbox
			// column's width and 2 more are added.
			int nTotalGridWidth = 15;

			// now go through the collection of columns and get the width being set in the table provided
			if (colsCollection == null || dtColumns == null) return;
			int nIndex = 0;
			// Grid and table columns are paired by position, so their order must match. A WIDTH
			// extended property, parsed as base 10, overrides the grid's default width, while a
			// missing or "0" WIDTH keeps it.
			foreach (UltraGridColumn col in colsCollection)
			{
				DataColumn dtColTmp = dtColumns[nIndex];
				if (dtColTmp == null) return;

				// now get the width property if set
				int nWidth = 0;
				if (dtColTmp.ExtendedProperties["WIDTH"] != null)
					nWidth = Convert.ToInt32((string)dtColTmp.ExtendedProperties["WIDTH"],10);

				// if the width property wasn't set, use the defaults
				if (nWidth != 0) col.Width = nWidth;
				nTotalGridWidth += col.Width;
				nTotalGridWidth += 2;
				nIndex++;
			}

			// add an initial column for selection.
			UltraGridColumn ugcNew = ultraGrid.DisplayLayout.Bands[0].Columns.Insert(0,"");
			ugcNew.DataType = typeof(System.Boolean);
			nTotalGridWidth += ugcNew.Width;
			nTotalGridWidth += 2;	// Extra pixel each for Top and Bottom border of the Grid.

			// set the height of the control now.
			int nGridHeight = 0;
			// Columns[0] is now the checkbox column, and its header height counts once, and only
			// when headers are shown.
			if (bShowHeader)
				nGridHeight = ultraGrid.DisplayLayout.Bands[0].Columns[0].Header.Height;
			foreach (UltraGridRow ugr in ultraGrid.DisplayLayout.Rows)
				nGridHeight += ugr.Height;

			// Caps the height at 300 pixels; for example, 20 rows of 18 pixels plus a 20-pixel
			// header (380) become 300.
			nGridHeight = Math.Min(nGridHeight, 300);
			this.Size = new System.Drawing.Size(nTotalGridWidth, nGridHeight);
			this.PerformLayout();
		}

		/// <summary>
		/// Toggles checkbox cells on a single left click. It hit-tests the point, finds the cell
		/// under it, activates it and flips an editable checkbox cell, where a value that is false
		/// or not a bool becomes true.
		/// </summary>
		private void ultraGrid_MouseDown(object sender,MouseEventArgs e)
		{
			if ( e.Button == MouseButtons.Left )
			{
				UIElement uiElement;

				// Attempt to get the UIElement associated with the current mouse position
				uiElement = this.ultraGrid.DisplayLayout.UIElement.ElementFromPoint( e.Location );

				if ( uiElement == null )
					return;

				// Headers and empty space carry no cell context, so clicks there end at the null
				// check below.
				UltraGridCell cell = (UltraGridCell)uiElement.GetContext( typeof( UltraGridCell ) );

				// See if I am hitting a valid cell or not
				if ( cell == null )
					return;

				// See if the cell has to be activated or not
				cell.Activate();
				if (cell.CanEnterEditMode && cell.StyleResolved == Infragistics.Win.UltraWinGrid.ColumnStyle.CheckBox)
				{
					// Continue in edit mode
					if (cell.Value is bool && (bool)cell.Value == true)
						cell.Value = false;
					else
						cell.Value = true;
				}
			}
		}

		/// <summary>
		/// The getter returns the raw ValueColumn values of rows whose checkbox text is "True", in
		/// row order. The setter checks rows whose ValueColumn text is found in the list by Equals,
		/// so entries must be strings. Rows already checked stay checked, so it adds to the
		/// selection rather than replacing it.
		/// </summary>
		public ArrayList SelectedValues
		{
			get 
			{ 
				ArrayList lValues = new ArrayList();
				foreach (UltraGridRow ugr in ultraGrid.DisplayLayout.Rows)
				{
					if (ugr.Cells[0].Value.ToString() == "True")
						// the value column is the second column in the array and is offset by the checkbox column.
						lValues.Add(ugr.Cells[valueColumn].Value);
				}
				return lValues;
			}
			set
			{ 
				foreach (UltraGridRow ugr in ultraGrid.DisplayLayout.Rows)
				{
					string strTmp = ugr.Cells[valueColumn].Value.ToString();
					if (value.Contains(strTmp))
						ugr.Cells[0].Value = true;
				}
			}
		}

		/// <summary>
		/// Splits on Delimiter and hands the tokens to SelectedValues. Example with "; ": "a; b; c"
		/// yields "a" and "b" in the loop, then the remainder "c" after it. The loop needs the
		/// delimiter at a position above 0, so a string starting with the delimiter becomes one
		/// token holding the whole string, and an empty string yields one empty token.
		/// </summary>
		public void SetValue(string strValue)
		{
			// go through the string and separate out the it tokens
			if (strValue == null) return;
			ArrayList lTokens = new ArrayList();
			string strTmp = strValue;
			int nDelimPos = strTmp.IndexOf(m_strDelimiter);
			while (strValue.Length > 0 && nDelimPos > 0)
			{
				string strToken = strTmp.Substring(0,nDelimPos);
				// Drops the token and its delimiter so the next IndexOf searches only the rest.
				strTmp = strTmp.Remove(0,nDelimPos+m_strDelimiter.Length);
				nDelimPos = strTmp.IndexOf(m_strDelimiter);
				lTokens.Add(strToken);
			}
			// dump the last token value into the Tokens variable
			lTokens.Add(strTmp);
			SelectedValues = lTokens;
		}

		/// <summary>
		/// Set this before reading or setting selections; index 0 is always the checkbox column.
		/// </summary>
		public int ValueColumn 
		{
			get { return valueColumn; }
			set { valueColumn = value; }
		}

		public ElterixAPI.IDevice Source
		{
			get { return m_Source; }
			set { m_Source = value; }
		}

		public string Delimiter
		{
			get { return m_strDelimiter; }
			set { m_strDelimiter = value; }
		}
		

		/// <summary>
		/// Exposes the grid so callers can reach its rows and layout directly.
		/// </summary>
		public Infragistics.Win.UltraWinGrid.UltraGrid Grid
		{
			get { return ultraGrid; }
		}
	}
}
