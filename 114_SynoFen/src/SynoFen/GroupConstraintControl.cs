/*
 * Lists the shapes of a group layout constraint and lets the user add the drawing's selected
 * shapes, remove list entries with the Delete key, and highlight selected entries from a
 * right-click menu. Each list item keeps the shape's LookupKey in its Name, and Shape.GetShape
 * uses that key to find the shape again when removing or highlighting. Changes to the constraint
 * go inside BeginAction/EndAction pairs on the active application. Adding does nothing until
 * FillData has been given a constraint. When the selection covers every item, removal goes to the
 * parent control set through SetParentConstraintsControl.
 */
using DxAPI;
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace SynoFen
{
	internal class GroupConstraintControl : System.Windows.Forms.UserControl
	{
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.TableLayoutPanel tableLayoutPanelGroupConstraint;
		private System.Windows.Forms.Button buttonAddObject;
		private System.Windows.Forms.ListView listViewShapes;

		public GroupConstraintControl()
		{
			InitializeComponent();
			// Init runs after InitializeComponent because it configures listViewShapes, which
			// InitializeComponent creates.
			Init();
		}

		public void SetParentConstraintsControl(LayoutConstraintsControl control)
		{
			_parentConstraintsControl = control;
		}

		private void Init()
		{
			_constraint = null;
			listViewShapes.FullRowSelect = true;
			listViewShapes.MultiSelect = true;
			listViewShapes.View = View.Details;
			listViewShapes.Sorting = SortOrder.Ascending;

			// Add the column header for the device names
			ColumnHeader ColumnHeaderShape = new ColumnHeader();
			ColumnHeaderShape.Text = "Devices";
			ColumnHeaderShape.TextAlign = HorizontalAlignment.Left;
			// The width is taken once, from the list's size at the time Init runs.
			ColumnHeaderShape.Width = listViewShapes.Width;
			listViewShapes.Columns.Add(ColumnHeaderShape);

			listViewShapes.HeaderStyle = ColumnHeaderStyle.Nonclickable;

			ToolTip lToolTip = new ToolTip();
			lToolTip.SetToolTip(buttonAddObject, "Add Selected Devices");
		}

		public void FillData(DxAPI.Constraint constraint)
		{
			_constraint = constraint;

			// The list is cleared first, so a null constraint leaves an empty list and also turns
			// adding off.
			listViewShapes.Items.Clear();

			if (_constraint == null)
				return;

			foreach (DxAPI.Shape lShape in constraint.Shapes)
			{
				AddShapeToListView(lShape);
			}
		}

		private void AddShapeToListView(DxAPI.Shape shape)
		{
			string lName = shape.Name;

			// Shapes with a null or empty name are left out, so the list can hold fewer items than
			// the constraint has shapes.
			if ((lName != null) && (lName.Length > 0))
			{
				ListViewItem lShapeLVI = new ListViewItem(lName);
				lShapeLVI.Name = shape.LookupKey;
				listViewShapes.Items.Add(lShapeLVI);
			}
		}

		private void buttonAddObject_Click(object sender, EventArgs e)
		{
			AddSelectedShapes();
		}

		private void AddSelectedShapes()
		{
			DxAPI.Application lApp = DxAPI.Application.ActiveApplication;
			if (lApp == null)
				return;

			if (_constraint == null)
				return;

			Drawing lDrawing = _constraint.DrawingContainer;
			if (lDrawing == null)
				return;

			// Only selections on the drawing's active layer are picked up.
			List<Shape> lSelectedShapes = lDrawing.GetSelectedShapes(lDrawing.ActiveLayer);

			if (lSelectedShapes == null)
				return;

			// The undo action is opened at the first shape actually added, so clicking with
			// nothing new selected records no action; EndAction runs only if BeginAction did.
			bool lActionStarted = false;

			foreach (DxAPI.Shape lShape in lSelectedShapes)
			{
				if (lShape.CanBeLayoutConstrainted)
				{
					ListViewItem lShapeLVI = new ListViewItem(lShape.Name);
					lShapeLVI.Name = lShape.LookupKey;

					if (listViewShapes.Items != null)
					{
						// Shapes already in the constraint are skipped, so adding the same
						// selection twice creates no duplicates.
						if (!_constraint.ContainsShape(lShape))
						{
							if (!lActionStarted)
							{
								lActionStarted = true;
								lApp.BeginAction("Add Shapes to Constraint");
							}

							// Add the shape in DxAPI:
							_constraint.AddShape(lShape);
							AddShapeToListView(lShape);
						}
					}
				}
			}

			if (lActionStarted)
				lApp.EndAction("Add Shapes to Constraint");
		}

		protected Constraint _constraint
		{
			get;
			set;
		}

		/// <summary>
		/// While this is null, removing every item does nothing.
		/// </summary>
		protected LayoutConstraintsControl _parentConstraintsControl
		{
			get;
			set;
		}

		private void listViewShapes_KeyUp(object sender, KeyEventArgs e)
		{
			// KeyData includes modifiers, so only a plain Delete triggers removal; Shift+Delete
			// does not.
			if (e.KeyData == Keys.Delete)
				RemoveSelectedShapesFromConstraint();
		}

		private void listViewShapes_KeyDown(object sender, KeyEventArgs e)
		{

		}

		private void RemoveSelectedShapesFromConstraint()
		{
			// Also true when the list is empty and nothing is selected (0 == 0), so Delete on an
			// empty list goes to the parent as well.
			if (listViewShapes.SelectedItems.Count == listViewShapes.Items.Count)
			{
				// Unless we remove those constraints, the constraint will
				// now return 0 children and layout will crash
				// to fix that problem, we remove that predefined constraint 
				// so no problems with layout any more

				if (_parentConstraintsControl != null)
					_parentConstraintsControl.RemoveSelectedConstraintRow();

				return;
			}

			DxAPI.Application lApp = DxAPI.Application.ActiveApplication;
			if (lApp == null)
				return;

			lApp.BeginAction("Delete Shapes from Constraint");

			// You cannot iterate over a collection while removing a 
			// member of that collection
			for (int i = (listViewShapes.SelectedItems.Count - 1); i >= 0; i--)
			{
				ListViewItem lShape = listViewShapes.SelectedItems[i];
				listViewShapes.Items.Remove(lShape);

				// The item's Name holds the LookupKey, so unresolvable keys drop from the list but
				// leave the constraint unchanged.
				DxAPI.Shape lShapeToRemove = DxAPI.Shape.GetShape(lShape.Name);

				// Remove the shape in DxAPI:
				if (lShapeToRemove != null)
					_constraint.RemoveShape(lShapeToRemove);
			}

			lApp.EndAction("Delete Shapes from Constraint");
		}

		private void listViewShapes_MouseClick(object sender, MouseEventArgs e)
		{
			if (e.Button == MouseButtons.Right)
			{
				// A new menu is built on each right click and shown at the click point.
				ContextMenuStrip lMenu = CreateContextMenu();
				lMenu.Show(listViewShapes, e.X, e.Y);
			}
		}
		
		private ContextMenuStrip CreateContextMenu()
		{
			ContextMenuStrip lMenuStrip = new ContextMenuStrip()
			{
				Items = {
						{ "&Highlight", Properties.Resources.bulb, OnFlicker }
					  }
			};

			return lMenuStrip;
		}

		private void listViewShapes_SizeChanged(object sender, EventArgs e)
		{
		}

		protected void OnFlicker(object sender, EventArgs e)
		{
			List<DxAPI.Shape> lShapes = new List<Shape>();

			// Entries whose key no longer resolves to a shape are skipped, so only existing shapes
			// are highlighted.
			for (int i = 0; i < listViewShapes.SelectedItems.Count; i++)
			{
				DxAPI.Shape lShape = DxAPI.Shape.GetShape(listViewShapes.SelectedItems[i].Name);
				if (lShape != null)
					lShapes.Add(lShape);
			}

			DxAPI.Constraint.HighLightShapes(lShapes);
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(GroupConstraintControl));
			this.tableLayoutPanelGroupConstraint = new System.Windows.Forms.TableLayoutPanel();
			this.buttonAddObject = new System.Windows.Forms.Button();
			this.listViewShapes = new System.Windows.Forms.ListView();
			this.tableLayoutPanelGroupConstraint.SuspendLayout();
			this.SuspendLayout();
			// 
			// tableLayoutPanelGroupConstraint
			// 
			this.tableLayoutPanelGroupConstraint.BackColor = System.Drawing.SystemColors.Window;
			this.tableLayoutPanelGroupConstraint.ColumnCount = 2;
			this.tableLayoutPanelGroupConstraint.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this.tableLayoutPanelGroupConstraint.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 24F));
			this.tableLayoutPanelGroupConstraint.Controls.Add(this.buttonAddObject, 1, 0);
			this.tableLayoutPanelGroupConstraint.Controls.Add(this.listViewShapes, 0, 0);
			this.tableLayoutPanelGroupConstraint.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tableLayoutPanelGroupConstraint.Location = new System.Drawing.Point(0, 0);
			this.tableLayoutPanelGroupConstraint.Margin = new System.Windows.Forms.Padding(0);
			this.tableLayoutPanelGroupConstraint.Name = "tableLayoutPanelGroupConstraint";
			this.tableLayoutPanelGroupConstraint.RowCount = 1;
			this.tableLayoutPanelGroupConstraint.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this.tableLayoutPanelGroupConstraint.Size = new System.Drawing.Size(302, 191);
			this.tableLayoutPanelGroupConstraint.TabIndex = 0;
			// 
			// buttonAddObject
			// 
			this.buttonAddObject.BackColor = System.Drawing.SystemColors.Control;
			this.buttonAddObject.Dock = System.Windows.Forms.DockStyle.Top;
			this.buttonAddObject.Image = Properties.Resources.Add_Device;
			this.buttonAddObject.Location = new System.Drawing.Point(278, 0);
			this.buttonAddObject.Margin = new System.Windows.Forms.Padding(0);
			this.buttonAddObject.Name = "buttonAddObject";
			this.buttonAddObject.Size = new System.Drawing.Size(24, 24);
			this.buttonAddObject.TabIndex = 0;
			this.buttonAddObject.UseVisualStyleBackColor = false;
			this.buttonAddObject.Click += new System.EventHandler(this.buttonAddObject_Click);
			// 
			// listViewShapes
			// 
			this.listViewShapes.BackColor = System.Drawing.SystemColors.Window;
			this.listViewShapes.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.listViewShapes.Dock = System.Windows.Forms.DockStyle.Fill;
			this.listViewShapes.Location = new System.Drawing.Point(0, 0);
			this.listViewShapes.Margin = new System.Windows.Forms.Padding(0);
			this.listViewShapes.Name = "listViewShapes";
			this.listViewShapes.Size = new System.Drawing.Size(278, 191);
			this.listViewShapes.TabIndex = 1;
			this.listViewShapes.UseCompatibleStateImageBehavior = false;
			this.listViewShapes.View = System.Windows.Forms.View.Details;
			this.listViewShapes.SizeChanged += new System.EventHandler(this.listViewShapes_SizeChanged);
			this.listViewShapes.KeyUp += new System.Windows.Forms.KeyEventHandler(this.listViewShapes_KeyUp);
			this.listViewShapes.MouseClick += new System.Windows.Forms.MouseEventHandler(this.listViewShapes_MouseClick);
			// 
			// GroupConstraintControl
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.tableLayoutPanelGroupConstraint);
			this.Margin = new System.Windows.Forms.Padding(0);
			this.Name = "GroupConstraintControl";
			this.Size = new System.Drawing.Size(302, 191);
			this.tableLayoutPanelGroupConstraint.ResumeLayout(false);
			this.ResumeLayout(false);
		}
	}
}
