namespace EADGUI
{
    partial class SeedRouterControl
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            this.seedDataGridView = new System.Windows.Forms.DataGridView();
            this.contextMenuSripSeedRouter = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.deleteToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.copyToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.pasteToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.selectAllToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.SeedColumnIPAddress = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.SeedColumnHops = new System.Windows.Forms.DataGridViewTextBoxColumn();
            ((System.ComponentModel.ISupportInitialize)(this.seedDataGridView)).BeginInit();
            this.contextMenuSripSeedRouter.SuspendLayout();
            this.SuspendLayout();
            // 
            // seedDataGridView
            // 
            this.seedDataGridView.AllowUserToDeleteRows = false;
            this.seedDataGridView.AllowUserToResizeColumns = false;
            this.seedDataGridView.AllowUserToResizeRows = false;
            this.seedDataGridView.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(177)));
            dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.seedDataGridView.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
            this.seedDataGridView.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.seedDataGridView.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.SeedColumnIPAddress,
            this.SeedColumnHops});
            this.seedDataGridView.ContextMenuStrip = this.contextMenuSripSeedRouter;
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle2.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(177)));
            dataGridViewCellStyle2.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle2.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle2.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.seedDataGridView.DefaultCellStyle = dataGridViewCellStyle2;
            this.seedDataGridView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.seedDataGridView.Location = new System.Drawing.Point(0, 0);
            this.seedDataGridView.Name = "seedDataGridView";
            dataGridViewCellStyle3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle3.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle3.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(177)));
            dataGridViewCellStyle3.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle3.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle3.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle3.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.seedDataGridView.RowHeadersDefaultCellStyle = dataGridViewCellStyle3;
            this.seedDataGridView.RowHeadersWidth = 25;
            this.seedDataGridView.RowHeadersWidthSizeMode = System.Windows.Forms.DataGridViewRowHeadersWidthSizeMode.DisableResizing;
            this.seedDataGridView.Size = new System.Drawing.Size(231, 192);
            this.seedDataGridView.TabIndex = 0;
            this.seedDataGridView.KeyDown += new System.Windows.Forms.KeyEventHandler(this.seedDataGridView_KeyDown);
            this.seedDataGridView.SortCompare += new System.Windows.Forms.DataGridViewSortCompareEventHandler(this.seedDataGridView_SortCompare_1);
            this.seedDataGridView.CellEndEdit += new System.Windows.Forms.DataGridViewCellEventHandler(this.seedDataGridView_CellEndEdit);
            // 
            // contextMenuSripSeedRouter
            // 
            this.contextMenuSripSeedRouter.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.deleteToolStripMenuItem,
            this.copyToolStripMenuItem,
            this.pasteToolStripMenuItem,
            this.selectAllToolStripMenuItem});
            this.contextMenuSripSeedRouter.Name = "contextMenuSripSeedRouter";
            this.contextMenuSripSeedRouter.Size = new System.Drawing.Size(118, 92);
            this.contextMenuSripSeedRouter.Opening += new System.ComponentModel.CancelEventHandler(this.contextMenuSripSeedRouter_Opening);
            // 
            // deleteToolStripMenuItem
            // 
            this.deleteToolStripMenuItem.Name = "deleteToolStripMenuItem";
            this.deleteToolStripMenuItem.Size = new System.Drawing.Size(117, 22);
            this.deleteToolStripMenuItem.Text = "Delete";
            this.deleteToolStripMenuItem.Click += new System.EventHandler(this.deleteToolStripMenuItem_Click);
            // 
            // copyToolStripMenuItem
            // 
            this.copyToolStripMenuItem.Name = "copyToolStripMenuItem";
            this.copyToolStripMenuItem.Size = new System.Drawing.Size(117, 22);
            this.copyToolStripMenuItem.Text = "Copy";
            this.copyToolStripMenuItem.Click += new System.EventHandler(this.copyToolStripMenuItem_Click);
            // 
            // pasteToolStripMenuItem
            // 
            this.pasteToolStripMenuItem.Name = "pasteToolStripMenuItem";
            this.pasteToolStripMenuItem.Size = new System.Drawing.Size(117, 22);
            this.pasteToolStripMenuItem.Text = "Paste";
            this.pasteToolStripMenuItem.Click += new System.EventHandler(this.pasteToolStripMenuItem_Click);
            // 
            // selectAllToolStripMenuItem
            // 
            this.selectAllToolStripMenuItem.Name = "selectAllToolStripMenuItem";
            this.selectAllToolStripMenuItem.Size = new System.Drawing.Size(117, 22);
            this.selectAllToolStripMenuItem.Text = "Select All";
            this.selectAllToolStripMenuItem.Click += new System.EventHandler(this.selectAllToolStripMenuItem_Click);
            // 
            // SeedColumnIPAddress
            // 
            this.SeedColumnIPAddress.FillWeight = 142.132F;
            this.SeedColumnIPAddress.HeaderText = "IP Address";
            this.SeedColumnIPAddress.Name = "SeedColumnIPAddress";
            // 
            // SeedColumnHops
            // 
            this.SeedColumnHops.FillWeight = 57.86803F;
            this.SeedColumnHops.HeaderText = "Hops";
            this.SeedColumnHops.Name = "SeedColumnHops";
            // 
            // SeedRouterControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.seedDataGridView);
            this.Name = "SeedRouterControl";
            this.Size = new System.Drawing.Size(231, 192);
            ((System.ComponentModel.ISupportInitialize)(this.seedDataGridView)).EndInit();
            this.contextMenuSripSeedRouter.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.DataGridView seedDataGridView;
        private System.Windows.Forms.ContextMenuStrip contextMenuSripSeedRouter;
        private System.Windows.Forms.ToolStripMenuItem pasteToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem deleteToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem copyToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem selectAllToolStripMenuItem;
        private System.Windows.Forms.DataGridViewTextBoxColumn SeedColumnIPAddress;
        private System.Windows.Forms.DataGridViewTextBoxColumn SeedColumnHops;
    }
}
