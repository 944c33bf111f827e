using System;
using System.Drawing;
using System.Windows.Forms;
using WelveZo;
using ElterixAPI;
using NnetGEventSink;
using Infragistics.Win.UltraWinEditors;

namespace AlveRel
{
	/// <summary>
	/// Summary description for NnetDateControl.
	/// </summary>
 	public class NnetDateControl : System.Windows.Forms.UserControl
	{
		//
		private IDevice					m_Source;			// The IDataSource from which the options are tken (a field)

		private NnetEventSink	m_EventSink;	// The Event receiver object
		private Infragistics.Win.UltraWinEditors.UltraDateTimeEditor ultraDateTimeEditor;
		private System.ComponentModel.IContainer components;
		//
		public NnetDateControl() // class constructor
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();

			// Initialize Public properties we added
			m_Source = null;
			m_EventSink = null;
		} // end of class constructor
		//
		public IDevice Source // property
		{
			get 
			{
				return m_Source;
			}
			set
			{
				m_Source = value;
			}
		}			// end of property Source
		//
		public NnetEventSink EventSink // property
		{
			get 
			{
				return m_EventSink;
			}
			set
			{
				m_EventSink = value;
			}
		}			// end of property EventSink

		/// <summary>
		/// The date goes in and out as the decimal string of DateTime.ToBinary, which keeps the
		/// Kind along with the ticks. An empty editor gives an empty string.
		/// </summary>
		public String Value // property
		{
			get
			{
				if(ultraDateTimeEditor.Value == null)
				{
					return "";
				}
				return ((DateTime)ultraDateTimeEditor.Value).ToBinary().ToString();
			}
			set
			{
				// An empty or null string leaves the current date as it is, so it cannot clear the
				// editor.
				if(value == null || value.Length == 0)
				{
					return;
				}
				// Int64.Parse throws on any text that is not a whole number.
				DateTime actDate = DateTime.FromBinary(Int64.Parse(value));
				ultraDateTimeEditor.Value = actDate;
			}
		}
        //

		private void ultraDateTimeEditor_AfterCloseUp(object sender, System.EventArgs e)
		{
			// A choice made from the drop-down is reported as a selection change.
			if(m_EventSink != null)
			{
				m_EventSink.OnSelChanged();
			}
		}

		private void ultraDateTimeEditor_GotFocus(object sender, System.EventArgs e)
		{
			if(m_EventSink != null)	// user implemented events
			{
				m_EventSink.EventFieldEnter(false);	// notify user that the field got focus
			}
		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if(disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.ultraDateTimeEditor = new Infragistics.Win.UltraWinEditors.UltraDateTimeEditor();
			((System.ComponentModel.ISupportInitialize)(this.ultraDateTimeEditor)).BeginInit();
			this.SuspendLayout();
			// 
			// ultraDateTimeEditor
			// 
			this.ultraDateTimeEditor.BlockAreaSelection = false;
			this.ultraDateTimeEditor.BlockMouseDown = false;
			this.ultraDateTimeEditor.Dock = System.Windows.Forms.DockStyle.Fill;
			this.ultraDateTimeEditor.Location = new System.Drawing.Point(0, 0);
			this.ultraDateTimeEditor.Name = "ultraDateTimeEditor";
			this.ultraDateTimeEditor.Size = new System.Drawing.Size(148, 21);
			this.ultraDateTimeEditor.TabIndex = 0;
			this.ultraDateTimeEditor.AfterCloseUp += new System.EventHandler(this.ultraDateTimeEditor_AfterCloseUp);
			this.ultraDateTimeEditor.GotFocus += new System.EventHandler(this.ultraDateTimeEditor_GotFocus);
			// 
			// NnetDateControl
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.ultraDateTimeEditor);
			this.Name = "NnetDateControl";
			this.Size = new System.Drawing.Size(148, 26);
			((System.ComponentModel.ISupportInitialize)(this.ultraDateTimeEditor)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion
	} // end of class NnetDateControl
} // end of file
