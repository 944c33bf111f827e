/*
 * Shows the shape name and the X/Y position of a fixed-point layout constraint in read-only
 * labels. FillData returns early and leaves the labels as they were if the constraint is not
 * fixed-point or the factory gives no PointFixedRegionConstraint.
 */
using DxAPI;
using System;
using System.Windows.Forms;

namespace SynoFen
{
	internal class FixedPointConstraintControl : System.Windows.Forms.UserControl
	{
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.Label labelY;
		private System.Windows.Forms.Label labelObjectName;
		private System.Windows.Forms.Label labelX;

		public FixedPointConstraintControl()
		{
			InitializeComponent();
		}

		public void FillData(DxAPI.Constraint constraint)
		{
			if (constraint.LayoutSubType != DxAPI.DxAPILayoutConstraintType.FixedPoint)
				return;

			PointFixedRegionConstraint lConstraint = LayoutConstraintFactory.CreateLayoutConstraint(constraint) as PointFixedRegionConstraint;
			if (lConstraint == null)
				return;

			DxAPI.Shape lShape = lConstraint.getShape();
			if (lShape != null)
			{
				labelObjectName.Text = lShape.Name;
			}
			else
			{
				// A constraint without a shape clears the name so an earlier shape's name is not
				// left showing.
				labelObjectName.Text = "";
			}

			// "0.##" prints at most two decimals and drops trailing zeros, so 3.5 shows "3.5" and
			// 7.0 shows "7".
			labelX.Text = String.Format("{0:0.##}", lConstraint.X);
			labelY.Text = String.Format("{0:0.##}", lConstraint.Y);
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
			this.labelY = new System.Windows.Forms.Label();
			this.labelObjectName = new System.Windows.Forms.Label();
			this.labelX = new System.Windows.Forms.Label();
			System.Windows.Forms.Label label3 = new System.Windows.Forms.Label();
			System.Windows.Forms.Label label1 = new System.Windows.Forms.Label();
			System.Windows.Forms.Label label2 = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// label3
			// 
			label3.AutoSize = true;
			label3.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			label3.Location = new System.Drawing.Point(7, 9);
			label3.Name = "label3";
			label3.Size = new System.Drawing.Size(47, 13);
			label3.TabIndex = 6;
			label3.Text = "Name: ";
			// 
			// label1
			// 
			label1.AutoSize = true;
			label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			label1.Location = new System.Drawing.Point(31, 33);
			label1.Name = "label1";
			label1.Size = new System.Drawing.Size(19, 13);
			label1.TabIndex = 4;
			label1.Text = "X:";
			// 
			// label2
			// 
			label2.AutoSize = true;
			label2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			label2.Location = new System.Drawing.Point(31, 52);
			label2.Name = "label2";
			label2.Size = new System.Drawing.Size(19, 13);
			label2.TabIndex = 5;
			label2.Text = "Y:";
			// 
			// labelY
			// 
			this.labelY.AutoSize = true;
			this.labelY.Location = new System.Drawing.Point(55, 52);
			this.labelY.Name = "labelY";
			this.labelY.Size = new System.Drawing.Size(0, 13);
			this.labelY.TabIndex = 8;
			// 
			// labelObjectName
			// 
			this.labelObjectName.AutoSize = true;
			this.labelObjectName.Location = new System.Drawing.Point(55, 9);
			this.labelObjectName.Name = "labelObjectName";
			this.labelObjectName.Size = new System.Drawing.Size(0, 13);
			this.labelObjectName.TabIndex = 7;
			// 
			// labelX
			// 
			this.labelX.AutoSize = true;
			this.labelX.Location = new System.Drawing.Point(55, 33);
			this.labelX.Name = "labelX";
			this.labelX.Size = new System.Drawing.Size(0, 13);
			this.labelX.TabIndex = 9;
			// 
			// FixedPointConstraintControl
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.labelY);
			this.Controls.Add(this.labelX);
			this.Controls.Add(this.labelObjectName);
			this.Controls.Add(label3);
			this.Controls.Add(label1);
			this.Controls.Add(label2);
			this.Name = "FixedPointConstraintControl";
			this.Size = new System.Drawing.Size(205, 77);
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
