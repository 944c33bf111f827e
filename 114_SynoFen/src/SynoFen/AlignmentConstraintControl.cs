/*
 * Shows an alignment constraint's orientation and alignment as the selected indexes of two
 * drop-down lists and writes them back. FillData rebuilds an AlignmentConstraint from the given
 * constraint through LayoutConstraintFactory; when that yields none, both lists are cleared and
 * disabled. A change in either list copies both indexes into it and serializes it with attrsToXml.
 * Only when that succeeds is the XML stored on the constraint with SetXML.
 */
using DxAPI;
using System;
using System.Windows.Forms;

namespace SynoFen
{
	/// <summary>
	/// Detail view of an alignment constraint: its orientation and alignment, written back to the
	/// constraint's XML when the user changes them.
	/// </summary>
	internal class AlignmentConstraintControl : System.Windows.Forms.UserControl
	{
		private System.Windows.Forms.ComboBox comboBoxOrientation;
		private System.Windows.Forms.ComboBox comboBoxAlignment;
		private DxAPI.Constraint _constraint;
		private AlignmentConstraint _alignment;
		/// <summary>
		/// Set while FillData selects indexes, because each assignment raises SelectedIndexChanged.
		/// Without it, setting the orientation first would write the new orientation with the old
		/// alignment back to the constraint.
		/// </summary>
		private bool _filling;

		public AlignmentConstraintControl()
		{
			InitializeComponent();
		}

		public void SetParentConstraintsControl(LayoutConstraintsControl control)
		{
			_parentConstraintsControl = control;
		}

		protected LayoutConstraintsControl _parentConstraintsControl { get; set; }

		public void FillData(DxAPI.Constraint constraint)
		{
			_constraint = constraint;
			_alignment = LayoutConstraintFactory.CreateLayoutConstraint(constraint) as AlignmentConstraint;
			_filling = true;
			// Orientation items: 0 vertical, 1 horizontal; alignment items: 0 center, 1 left/top,
			// 2 right/bottom (TSConstants).
			comboBoxOrientation.SelectedIndex = _alignment == null ? -1 : _alignment.Orientation;
			comboBoxAlignment.SelectedIndex = _alignment == null ? -1 : _alignment.Alignment;
			comboBoxOrientation.Enabled = comboBoxAlignment.Enabled = _alignment != null;
			_filling = false;
		}

		private void comboBox_SelectedIndexChanged(object sender, EventArgs e)
		{
			if (_filling || _alignment == null || comboBoxOrientation.SelectedIndex < 0 || comboBoxAlignment.SelectedIndex < 0)
				return;

			_alignment.Orientation = comboBoxOrientation.SelectedIndex;
			_alignment.Alignment = comboBoxAlignment.SelectedIndex;
			string xml = "";
			if (_alignment.attrsToXml(ref xml))
				_constraint.SetXML(xml, true);
		}

		private void InitializeComponent()
		{
			System.Windows.Forms.Label labelOrientation = new System.Windows.Forms.Label();
			System.Windows.Forms.Label labelAlignment = new System.Windows.Forms.Label();
			this.comboBoxOrientation = new System.Windows.Forms.ComboBox();
			this.comboBoxAlignment = new System.Windows.Forms.ComboBox();
			this.SuspendLayout();
			labelOrientation.AutoSize = true;
			labelOrientation.Location = new System.Drawing.Point(3, 9);
			labelOrientation.Text = "Orientation:";
			labelAlignment.AutoSize = true;
			labelAlignment.Location = new System.Drawing.Point(3, 36);
			labelAlignment.Text = "Alignment:";
			this.comboBoxOrientation.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBoxOrientation.Items.AddRange(new object[] { "Vertical", "Horizontal" });
			this.comboBoxOrientation.Location = new System.Drawing.Point(70, 6);
			this.comboBoxOrientation.Name = "comboBoxOrientation";
			this.comboBoxOrientation.Size = new System.Drawing.Size(94, 21);
			this.comboBoxOrientation.SelectedIndexChanged += new System.EventHandler(this.comboBox_SelectedIndexChanged);
			this.comboBoxAlignment.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBoxAlignment.Items.AddRange(new object[] { "Center", "Left / Top", "Right / Bottom" });
			this.comboBoxAlignment.Location = new System.Drawing.Point(70, 33);
			this.comboBoxAlignment.Name = "comboBoxAlignment";
			this.comboBoxAlignment.Size = new System.Drawing.Size(94, 21);
			this.comboBoxAlignment.SelectedIndexChanged += new System.EventHandler(this.comboBox_SelectedIndexChanged);
			this.Controls.Add(labelOrientation);
			this.Controls.Add(labelAlignment);
			this.Controls.Add(this.comboBoxOrientation);
			this.Controls.Add(this.comboBoxAlignment);
			this.Name = "AlignmentConstraintControl";
			this.Size = new System.Drawing.Size(167, 82);
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
