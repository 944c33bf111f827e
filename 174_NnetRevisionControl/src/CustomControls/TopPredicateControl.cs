/*
 * Lets the user choose how many latest versions to show in an editable combo box listing 10 to 50
 * or "All", and exposes the choice as a TopPredicate through Value. Typing is limited to digits
 * and backspace. Leaving the box turns zero or unparsable entries into 10 and caps larger ones at
 * 50. Choosing "All" asks for confirmation before raising SelectAllApplyFiltersClick. The getter
 * copies the box text into the stored predicate on every read, so the text is the live state.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using NnetRevisionControl.CustomControls.Misc;

namespace NnetRevisionControl.CustomControls
{
	public class TopPredicateControl : TopOrDatePredicateControlBase
	{
		private const Int32 MAX_TOP_ROWS = 50;
		private const Int32 DEFAULT_VALUE = 10;

		private TopPredicate _value;
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.Label lblShow;
		private System.Windows.Forms.Label lblLatestVersions;
		private System.Windows.Forms.ToolTip ttpRowsTextBox;
		private System.Windows.Forms.ComboBox cmbValues;

		public TopPredicateControl()
		{
			InitializeComponent();
			this.Value = new TopPredicate();
		}

		[
			Browsable(true),
			Description("Get or sets number of rows to display (0-99999).")
		]
		public override ITopOrDatePredicate Value
		{
			get
			{
				// The box text is the source of truth: text that does not parse, such as "All", is
				// stored as Top = -1.
				Int32 vTop =  - 1;
				if (!(Int32.TryParse(cmbValues.Text, out vTop)))
				{
					//this shouldn't happen
					vTop =  - 1;
				}
				_value.Top = vTop;
				return _value;
			}
			set
			{
				_value = value as TopPredicate;
				RenderData();
			}
		}

		#region Private "Utility" Methods

		private void RenderData()
		{
			//number of rows
			cmbValues.Text = _value.Top.ToString();
		}

		#endregion

		#region Control Events

		private void cmbValues_KeyPress(System.Object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
			//legal characters are numeric and backspace
			if (e.KeyChar < '0' || e.KeyChar > '9')
			{
				// Char 8 is backspace; any other non-digit is swallowed by setting Handled.
				if (e.KeyChar != 8)
				{
					e.Handled = true;
					return;
				}
			}

			//hide the tooltip on the textbox
			ttpRowsTextBox.Hide(cmbValues);
			return;
		}

		private void ShowError(String title, String message)
		{
			ttpRowsTextBox.ToolTipTitle = title;
			// Shows the error just below the box for 2.5 seconds; the next accepted key hides it.
			ttpRowsTextBox.Show(message, cmbValues, 0, 25, 2500);
		}
		#endregion
		#region - Top Rows -
		/// <summary>
		/// Example: typing 75 shows the tooltip and becomes 50, and an empty or 0 entry becomes 10.
		/// "All" is left for the selection handler.
		/// </summary>
		private void cmbValues_Leave(object sender, System.EventArgs e)
		{
			if (cmbValues.Text.ToLower() == "all")
				return;

			Int32 vTop;
			Int32.TryParse(cmbValues.Text, out vTop);
			if (vTop <= 0)
				vTop = DEFAULT_VALUE;
			if (vTop > MAX_TOP_ROWS)
			{
				this.ShowError("Too many rows", "You can choose to show up to " + MAX_TOP_ROWS + " rows.");
				vTop = MAX_TOP_ROWS;
			}
			cmbValues.Text = vTop.ToString();
			return ;
		}
		#endregion

		public event EventHandler SelectAllApplyFiltersClick;

		private void cmbValues_SelectedIndexChanged(object sender, EventArgs e)
		{
			// Declining the warning resets the box to the default count instead of leaving "All"
			// selected.
			if (cmbValues.Text.ToLower() == "all")
			{
				DialogResult result;
				result = MessageBox.Show("Selecting this option, may take\nconsiderable time and is not recommended.\nDo you want to apply the filter with this option selected?", "Warning", MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation);
				if( result == DialogResult.Yes)
					SelectAllApplyFiltersClick(this, e);
				else
					cmbValues.Text = DEFAULT_VALUE.ToString();//default to 10.
			}
		}

		#region Dispose/Component Code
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
			this.components = new System.ComponentModel.Container();
			this.lblShow = new System.Windows.Forms.Label();
			this.lblLatestVersions = new System.Windows.Forms.Label();
			this.ttpRowsTextBox = new System.Windows.Forms.ToolTip(this.components);
			this.cmbValues = new System.Windows.Forms.ComboBox();
			this.SuspendLayout();
			// 
			// lblShow
			// 
			this.lblShow.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
						| System.Windows.Forms.AnchorStyles.Left)));
			this.lblShow.Location = new System.Drawing.Point(7, 0);
			this.lblShow.Name = "lblShow";
			this.lblShow.Size = new System.Drawing.Size(37, 25);
			this.lblShow.TabIndex = 0;
			this.lblShow.Text = "Show ";
			this.lblShow.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// lblLatestVersions
			// 
			this.lblLatestVersions.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
						| System.Windows.Forms.AnchorStyles.Left)));
			this.lblLatestVersions.Location = new System.Drawing.Point(134, 0);
			this.lblLatestVersions.Name = "lblLatestVersions";
			this.lblLatestVersions.Size = new System.Drawing.Size(84, 25);
			this.lblLatestVersions.TabIndex = 2;
			this.lblLatestVersions.Text = "latest versions.";
			this.lblLatestVersions.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// ttpRowsTextBox
			// 
			this.ttpRowsTextBox.AutoPopDelay = 5000;
			this.ttpRowsTextBox.InitialDelay = 500;
			this.ttpRowsTextBox.ReshowDelay = 1500;
			this.ttpRowsTextBox.ToolTipIcon = System.Windows.Forms.ToolTipIcon.Error;
			// 
			// cmbValues
			// 
			this.cmbValues.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
						| System.Windows.Forms.AnchorStyles.Left)));
			this.cmbValues.FormattingEnabled = true;
			this.cmbValues.Items.AddRange(new object[] {
            "10",
            "20",
            "30",
            "40",
            "50",
            "All"});
			this.cmbValues.Location = new System.Drawing.Point(43, 2);
			this.cmbValues.MaxLength = 2;
			this.cmbValues.Name = "cmbValues";
			this.cmbValues.Size = new System.Drawing.Size(85, 21);
			this.cmbValues.TabIndex = 3;
			this.cmbValues.SelectedIndexChanged += new System.EventHandler(this.cmbValues_SelectedIndexChanged);
			this.cmbValues.Leave += new System.EventHandler(this.cmbValues_Leave);
			this.cmbValues.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.cmbValues_KeyPress);
			// 
			// TopPredicateControl
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.cmbValues);
			this.Controls.Add(this.lblLatestVersions);
			this.Controls.Add(this.lblShow);
			this.Name = "TopPredicateControl";
			this.Size = new System.Drawing.Size(246, 25);
			this.ResumeLayout(false);

		}
		#endregion
		#endregion
	}

	public enum TopOrDatePredicateControlMode
	{
		TopMode = 0,
		DateMode = 1
	}
}
