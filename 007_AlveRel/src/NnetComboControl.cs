/*
 * Shows the options of a source device as a read-only drop-down, using an Infragistics UltraCombo
 * that fills the whole control. The constructor styles the drop-down and hooks the focus and
 * close-up events. After Source is set, Initialize binds the device's OptionalValuesTable to the
 * combo and sizes the columns from extended properties on that table. GetSelectedValue, CheckValue
 * and SetText all work on the text of the first column. Gaining focus and closing the list are
 * both reported to the sink that is stored in m_EventSink.
 */
using System;
using System.Windows.Forms;
using System.Data;
using Infragistics.Win.UltraWinGrid;
using ElterixAPI;
using NnetGEventSink;

namespace AlveRel
{
	/// <summary>
	/// Summary description for NnetComboControl.
	/// </summary>
	public class NnetComboControl : System.Windows.Forms.UserControl
	{
		// The DataTable containing the options
		private System.Data.DataTable	m_fieldDT;
		// The IDataSource from which the options are tken (a field)
		private IDevice	m_Source;			
		// The Event receiver object
		private NnetEventSink m_EventSink;	
		private System.ComponentModel.IContainer components;
		//
		public Infragistics.Win.UltraWinGrid.UltraCombo ultraCombo;
		//
		public NnetComboControl()	// class constructor
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();

			// Initialize Public properties we added
			m_Source = null;
			// Both ElterixEventSink and EventSink read and write this one field, so setting either
			// replaces the other.
			m_EventSink = null;
			m_EventSink = null;

			//Set appearance specific settings for the control
			//
			ultraCombo.DropDownStyle = Infragistics.Win.UltraWinGrid.UltraComboStyle.DropDownList;
			ultraCombo.UseFlatMode = Infragistics.Win.DefaultableBoolean.True;
			// Headers start hidden; Initialize shows them again when the table's SHOW_HEADER
			// property is true.
			ultraCombo.DisplayLayout.Bands[0].ColHeadersVisible = false;
			ultraCombo.DisplayLayout.AutoFitStyle = Infragistics.Win.UltraWinGrid.AutoFitStyle.ExtendLastColumn;
			ultraCombo.DisplayLayout.Override.RowSizing = Infragistics.Win.UltraWinGrid.RowSizing.AutoFixed;
			ultraCombo.DisplayLayout.Override.ColumnAutoSizeMode = Infragistics.Win.UltraWinGrid.ColumnAutoSizeMode.VisibleRows;
			ultraCombo.DisplayLayout.Override.MinRowHeight     = 10;

			ultraCombo.DisplayLayout.Override.CellMultiLine = Infragistics.Win.DefaultableBoolean.True;
			ultraCombo.DisplayLayout.Override.WrapHeaderText = Infragistics.Win.DefaultableBoolean.True;

			ultraCombo.DisplayLayout.Override.AllowColMoving = Infragistics.Win.UltraWinGrid.AllowColMoving.NotAllowed;
			ultraCombo.DisplayLayout.Override.AllowColSizing = Infragistics.Win.UltraWinGrid.AllowColSizing.None;

			//create and set the appearance of the control
			//
			Infragistics.Win.Appearance mainAppearance = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance backAppearance = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance hdrAppearance  = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance rowAppearance  = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance fontAppearance = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance selAppearance  = new Infragistics.Win.Appearance();
			mainAppearance.BackColor = System.Drawing.Color.White;
			backAppearance.BackColor = System.Drawing.Color.Transparent;
			
			// Headers fade vertically between these two colors, and the row selectors below reuse
			// the same pair so the two look alike.
			hdrAppearance.BackColor     = System.Drawing.Color.FromArgb(223, 230, 255);
			hdrAppearance.BackColor2    = System.Drawing.Color.FromArgb(174, 192, 255);
			hdrAppearance.BackGradientStyle = Infragistics.Win.GradientStyle.Vertical;

			hdrAppearance.FontData.Name = "Arial";
			hdrAppearance.FontData.SizeInPoints = 8;
			hdrAppearance.ForeColor             = System.Drawing.Color.Black;
			hdrAppearance.ThemedElementAlpha    = Infragistics.Win.Alpha.Opaque;
			hdrAppearance.BorderColor           = System.Drawing.Color.FromArgb(156, 182, 205);
			hdrAppearance.BorderColor2          = System.Drawing.Color.FromArgb(156, 182, 205);
			hdrAppearance.BorderColor3DBase     = System.Drawing.Color.FromArgb(156, 182, 205);

			rowAppearance.BackColor             = hdrAppearance.BackColor;
			rowAppearance.BackColor2            = hdrAppearance.BackColor2;
			rowAppearance.BorderColor           = System.Drawing.Color.FromArgb(156, 182, 205);
			rowAppearance.BorderColor2          = System.Drawing.Color.FromArgb(156, 182, 205);
			rowAppearance.BackGradientStyle     = Infragistics.Win.GradientStyle.Vertical;
			rowAppearance.BorderColor3DBase     = System.Drawing.Color.FromArgb(156, 182, 205);

			fontAppearance.FontData.Name        = "Arial";
			fontAppearance.FontData.SizeInPoints=8;

			//ActiveCell & Selected Colors
			selAppearance.ForeColor = System.Drawing.Color.FromArgb(0, 0, 0);
			selAppearance.BackColor = System.Drawing.Color.FromArgb(255,205,145);

			ultraCombo.DisplayLayout.Appearance = mainAppearance;

			//Cell Appearance and Colors
			ultraCombo.DisplayLayout.Override.CellAppearance    = fontAppearance;

			//Column Header Appearance and colors
			ultraCombo.DisplayLayout.Override.ResetHeaderAppearance();
			ultraCombo.DisplayLayout.Override.HeaderAppearance = hdrAppearance;

			ultraCombo.DisplayLayout.Override.BorderStyleHeader = Infragistics.Win.UIElementBorderStyle.Rounded4;

			//Define border colors
			ultraCombo.DisplayLayout.Override.CellAppearance.BorderColor  = System.Drawing.Color.FromArgb(214, 215, 231);
			ultraCombo.DisplayLayout.Override.RowAppearance.BorderColor   = System.Drawing.Color.FromArgb(214, 215, 231);
			ultraCombo.DisplayLayout.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
			ultraCombo.DisplayLayout.Appearance.BorderColor = System.Drawing.Color.FromArgb(156, 182, 205);

			ultraCombo.DisplayLayout.Override.RowSelectorAppearance = rowAppearance; 

			//Active and Selection Appearance
			ultraCombo.DisplayLayout.Override.SelectedRowAppearance = selAppearance;
			// One appearance object serves both selected rows and selected cells, so they
			// highlight in the same colors.
			ultraCombo.DisplayLayout.Override.SelectedCellAppearance = selAppearance; 

			ultraCombo.DisplayLayout.ScrollBounds = Infragistics.Win.UltraWinGrid.ScrollBounds.ScrollToLastItem;
			//
			ultraCombo.AfterCloseUp += new System.EventHandler(this.ultraCombo_AfterCloseUp);
			// The BeforeDropDown handler is empty, so opening the list is never cancelled.
			ultraCombo.BeforeDropDown += new System.ComponentModel.CancelEventHandler(this.ultraCombo_BeforeDropDown);
			ultraCombo.GotFocus += new System.EventHandler(this.ultraCombo_GotFocus);
		}		// end of class constructor
		//
		private void ultraCombo_GotFocus(object sender, System.EventArgs e)
		{
			// The sink is optional; with none set, focus changes are not reported.
			if(m_EventSink != null)	// user implemented events
			{
				m_EventSink.EventFieldEnter(false);	// notify user that the field got focus
			}
		}
		//
		private void ultraCombo_BeforeDropDown(object sender, System.ComponentModel.CancelEventArgs e)
		{
		}
		//
		public DataTable DataTable // property
		{
			get 
			{
				return m_fieldDT;
			}
			set
			{
				m_fieldDT = value;
			}
		}			// end of property DataTable
		//
		public int Initialize()
		{
			// A zero return covers every early exit here, so callers cannot tell a failed setup
			// from a first column of width zero.
			if(m_Source == null)
			{
				return 0;
			}
			//
			m_fieldDT = m_Source.OptionalValuesTable;
			if(m_fieldDT == null)
			{
				return 0;
			}
			//
			ultraCombo.SetDataBinding(m_fieldDT, null);

			bool	showHeader = false;
			//
			object		oVal = m_fieldDT.ExtendedProperties["SHOW_HEADER"];
			if(oVal != null)
			{
				// The value is cast to string and then parsed: Convert.ToBoolean accepts "True" or
				// "false" in any letter case and throws FormatException on any other text.
				showHeader = Convert.ToBoolean((string)oVal);
			}

			ultraCombo.DisplayLayout.Bands[0].ColHeadersVisible = showHeader;

			// Get (extra) column width specification

			DataColumn	dFirst = m_fieldDT.Columns[0];
			// On a table with no columns, Columns[0] throws instead of giving null.
			if(dFirst != null)
			{
				// The first column supplies the text shown in the closed combo.
				ultraCombo.DisplayMember = dFirst.ColumnName;
			}
			//
			ColumnsCollection			cols = ultraCombo.DisplayLayout.Bands[0].Columns;
			DataColumnCollection		dCols = m_fieldDT.Columns;
			if(cols == null || dCols == null)
			{
				return 0;
			}
			
			// Each grid column is matched to a data column by position, which assumes both
			// collections list the columns in the same order.
			int		i = 0;
			foreach(UltraGridColumn cGrid in cols)
			{
				DataColumn	c = dCols[i];
				if(c == null)
				{
					return 0;
				}

				int		iExtraWidth = 0;
				object		oWidth = c.ExtendedProperties["WIDTH"];
				if(oWidth != null)
				{
					// WIDTH is stored as decimal text, so "120" sets the column to 120.
					iExtraWidth = Convert.ToInt32((string)oWidth, 10);
				}

				// With no WIDTH, or a WIDTH of zero, the first column spans the whole combo and
				// each later column gets 60. For example, a combo 201 wide with two such columns
				// gets widths 201 and 60, and the method returns 201.
				if(iExtraWidth == 0)
				{
					if(i==0)
					{
						cGrid.Width = ultraCombo.Width;
					}
					else
					{
						cGrid.Width = 60;
					}
				}
				else
				{
					cGrid.Width = iExtraWidth;
				}

				i++;
			}

			//
			if(cols == null)
			{
				return 0;
			}
			//
			UltraGridColumn	ugcSource = cols[0];
			if(ugcSource == null) return 0;
			// The caller gets the width of the first column after sizing.
			return ugcSource.Width;
		}
        //
		private void ultraCombo_AfterCloseUp(object sender, System.EventArgs e)
		{
			// Notify the user
			if(ElterixEventSink != null)
			{
				// This runs whenever the list closes, whether or not a different row was chosen.
				ElterixEventSink.OnSelChanged();
			}
		}

		//@property IDataSource Source 
		public IDevice Source
		{
			get	// value: must be an IDataSource set by the field
			{
				return m_Source;
			}
			set
			{
				// Setting Source does not rebind anything; Initialize must be called afterwards to
				// load the new options.
				m_Source = value;
			}
		}

		//@property NnetEventSink EventSink 
		public NnetEventSink EventSink
		{
			get
			{
				return m_EventSink;
			}
			set
			{
				m_EventSink = value;
			}
		}

		public String GetSelectedValue()
		{
			// With no row selected the method returns null rather than an empty string.
			UltraGridRow ugr = ultraCombo.SelectedRow;
			if(ugr == null) return null;
			UltraGridCell ugc = ugr.Cells[0];
			if(ugc == null) return null;
			return ugc.Text;
		}

		public bool CheckValue(String value)
		{
			// Matching uses string ==, so it is case-sensitive and a null value matches only a
			// null cell text.
			foreach(UltraGridRow ugr in ultraCombo.Rows)
			{
				if(ugr == null) return false;
				UltraGridCell ugc = ugr.Cells[0];
				if(ugc == null) return false;
				if(ugc.Text == value) return true;
			}
			return false;
		}

		public void SetText(String text)
		{
			// The text is set without checking it against the rows; call CheckValue first if it
			// must be one of the options.
			ultraCombo.Text = text;
		}

		//@property NnetEventSink ElterixEventSink 
		public NnetEventSink ElterixEventSink
		{
			get
			{
				return m_EventSink;
			}
			set
			{
				m_EventSink = value;
			}
		}

		/// <summary>
		/// Only the designer container is disposed here; the bound DataTable and the event sink are
		/// left to their owners.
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

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.ultraCombo = new Infragistics.Win.UltraWinGrid.UltraCombo();
			((System.ComponentModel.ISupportInitialize)(this.ultraCombo)).BeginInit();
			this.SuspendLayout();
			// 
			// ultraCombo
			// 
			this.ultraCombo.BlockAreaSelection = false;
			this.ultraCombo.BlockMouseDown = false;
			this.ultraCombo.CharacterCasing = System.Windows.Forms.CharacterCasing.Normal;
			this.ultraCombo.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Default;
			this.ultraCombo.Dock = System.Windows.Forms.DockStyle.Fill;
			this.ultraCombo.Location = new System.Drawing.Point(0, 0);
			this.ultraCombo.Name = "ultraCombo";
			this.ultraCombo.Size = new System.Drawing.Size(201, 22);
			// 
			// NnetComboControl
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.ultraCombo);
			this.Name = "NnetComboControl";
			this.Size = new System.Drawing.Size(201, 25);
			((System.ComponentModel.ISupportInitialize)(this.ultraCombo)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion
	}
}
