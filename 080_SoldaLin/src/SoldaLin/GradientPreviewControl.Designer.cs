namespace SoldaLin
{
	partial class GradientPreviewControl
	{
		private System.ComponentModel.IContainer components = null;
		private System.Windows.Forms.TableLayoutPanel tableLayoutPanel;
		private System.Windows.Forms.PictureBox pictureBox1_2;
		private System.Windows.Forms.PictureBox pictureBox1_1;
		private System.Windows.Forms.PictureBox pictureBox2_1;
		private System.Windows.Forms.PictureBox pictureBox2_2;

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
			this.tableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
			this.pictureBox1_2 = new System.Windows.Forms.PictureBox();
			this.pictureBox1_1 = new System.Windows.Forms.PictureBox();
			this.pictureBox2_1 = new System.Windows.Forms.PictureBox();
			this.pictureBox2_2 = new System.Windows.Forms.PictureBox();
			this.tableLayoutPanel.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox1_2)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox1_1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox2_1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox2_2)).BeginInit();
			this.SuspendLayout();
			// 
			// tableLayoutPanel
			// 
			this.tableLayoutPanel.CellBorderStyle = System.Windows.Forms.TableLayoutPanelCellBorderStyle.Inset;
			this.tableLayoutPanel.ColumnCount = 2;
			this.tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
			this.tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
			this.tableLayoutPanel.Controls.Add(this.pictureBox1_2, 1, 0);
			this.tableLayoutPanel.Controls.Add(this.pictureBox1_1, 0, 0);
			this.tableLayoutPanel.Controls.Add(this.pictureBox2_1, 0, 1);
			this.tableLayoutPanel.Controls.Add(this.pictureBox2_2, 1, 1);
			this.tableLayoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tableLayoutPanel.Location = new System.Drawing.Point(0, 0);
			this.tableLayoutPanel.Name = "tableLayoutPanel";
			this.tableLayoutPanel.RowCount = 2;
			this.tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
			this.tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
			this.tableLayoutPanel.Size = new System.Drawing.Size(208, 197);
			this.tableLayoutPanel.TabIndex = 0;
			// 
			// pictureBox1_2
			// 
			this.pictureBox1_2.Dock = System.Windows.Forms.DockStyle.Fill;
			this.pictureBox1_2.Location = new System.Drawing.Point(108, 5);
			this.pictureBox1_2.Name = "pictureBox1_2";
			this.pictureBox1_2.Size = new System.Drawing.Size(95, 89);
			this.pictureBox1_2.TabIndex = 0;
			this.pictureBox1_2.TabStop = false;
			this.pictureBox1_2.Click += new System.EventHandler(this.pictureBox1_2_Click);
			this.pictureBox1_2.Paint += new System.Windows.Forms.PaintEventHandler(this.pictureBox1_2_Paint);
			// 
			// pictureBox1_1
			// 
			this.pictureBox1_1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.pictureBox1_1.Location = new System.Drawing.Point(5, 5);
			this.pictureBox1_1.Name = "pictureBox1_1";
			this.pictureBox1_1.Size = new System.Drawing.Size(95, 89);
			this.pictureBox1_1.TabIndex = 0;
			this.pictureBox1_1.TabStop = false;
			this.pictureBox1_1.Click += new System.EventHandler(this.pictureBox1_1_Click);
			this.pictureBox1_1.Paint += new System.Windows.Forms.PaintEventHandler(this.pictureBox1_1_Paint);
			// 
			// pictureBox2_1
			// 
			this.pictureBox2_1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.pictureBox2_1.Location = new System.Drawing.Point(5, 102);
			this.pictureBox2_1.Name = "pictureBox2_1";
			this.pictureBox2_1.Size = new System.Drawing.Size(95, 90);
			this.pictureBox2_1.TabIndex = 0;
			this.pictureBox2_1.TabStop = false;
			this.pictureBox2_1.Click += new System.EventHandler(this.pictureBox2_1_Click);
			this.pictureBox2_1.Paint += new System.Windows.Forms.PaintEventHandler(this.pictureBox2_1_Paint);
			// 
			// pictureBox2_2
			// 
			this.pictureBox2_2.Dock = System.Windows.Forms.DockStyle.Fill;
			this.pictureBox2_2.Location = new System.Drawing.Point(108, 102);
			this.pictureBox2_2.Name = "pictureBox2_2";
			this.pictureBox2_2.Size = new System.Drawing.Size(95, 90);
			this.pictureBox2_2.TabIndex = 0;
			this.pictureBox2_2.TabStop = false;
			this.pictureBox2_2.Click += new System.EventHandler(this.pictureBox2_2_Click);
			this.pictureBox2_2.Paint += new System.Windows.Forms.PaintEventHandler(this.pictureBox2_2_Paint);
			// 
			// GradientPreviewControl
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.tableLayoutPanel);
			this.Name = "GradientPreviewControl";
			this.Size = new System.Drawing.Size(208, 197);
			this.tableLayoutPanel.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.pictureBox1_2)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox1_1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox2_1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox2_2)).EndInit();
			this.ResumeLayout(false);
		}
	}
}
