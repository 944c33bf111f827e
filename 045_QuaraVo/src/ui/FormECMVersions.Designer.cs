namespace QuaraVo.ui
{
    partial class FormECMVersions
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

        private void InitializeComponent()
        {
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            this.dataGridViewVersions = new System.Windows.Forms.DataGridView();
            this.ColumnVersion = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColumnModified = new System.Windows.Forms.DataGridViewLinkColumn();
            this.ColumnComments = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColumnRestore = new System.Windows.Forms.DataGridViewButtonColumn();
            this.buttonClose = new System.Windows.Forms.Button();
            this.buttonRefresh = new System.Windows.Forms.Button();
            this.dataGridViewTextBoxColumn1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn2 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewVersions)).BeginInit();
            this.SuspendLayout();
            // 
            // dataGridViewVersions
            // 
            this.dataGridViewVersions.AllowUserToAddRows = false;
            this.dataGridViewVersions.AllowUserToResizeColumns = false;
            this.dataGridViewVersions.AllowUserToResizeRows = false;
            this.dataGridViewVersions.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.dataGridViewVersions.BackgroundColor = System.Drawing.Color.White;
            this.dataGridViewVersions.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridViewVersions.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.ColumnVersion,
            this.ColumnModified,
            this.ColumnComments,
            this.ColumnRestore});
            this.dataGridViewVersions.Location = new System.Drawing.Point(12, 12);
            this.dataGridViewVersions.MultiSelect = false;
            this.dataGridViewVersions.Name = "dataGridViewVersions";
            this.dataGridViewVersions.RowHeadersWidthSizeMode = System.Windows.Forms.DataGridViewRowHeadersWidthSizeMode.DisableResizing;
            this.dataGridViewVersions.Size = new System.Drawing.Size(490, 224);
            this.dataGridViewVersions.TabIndex = 0;
            this.dataGridViewVersions.CellContentClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataGridViewVersions_CellContentClick);
            this.dataGridViewVersions.CellMouseClick += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.dataGridViewVersions_CellMouseClick);
            this.dataGridViewVersions.UserDeletingRow += new System.Windows.Forms.DataGridViewRowCancelEventHandler(this.dataGridViewVersions_UserDeletingRow);
            // 
            // ColumnVersion
            // 
            this.ColumnVersion.FillWeight = 81.21828F;
            this.ColumnVersion.HeaderText = "Version #";
            this.ColumnVersion.Name = "ColumnVersion";
            this.ColumnVersion.ReadOnly = true;
            this.ColumnVersion.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // ColumnModified
            // 
            this.ColumnModified.FillWeight = 117.8801F;
            this.ColumnModified.HeaderText = "Modified Date";
            this.ColumnModified.Name = "ColumnModified";
            this.ColumnModified.ReadOnly = true;
            // 
            // ColumnComments
            // 
            this.ColumnComments.FillWeight = 117.8801F;
            this.ColumnComments.HeaderText = "Comments";
            this.ColumnComments.Name = "ColumnComments";
            this.ColumnComments.ReadOnly = true;
            this.ColumnComments.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // ColumnRestore
            // 
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle1.NullValue = "Restore...";
            this.ColumnRestore.DefaultCellStyle = dataGridViewCellStyle1;
            this.ColumnRestore.FillWeight = 83.02156F;
            this.ColumnRestore.HeaderText = "";
            this.ColumnRestore.Name = "ColumnRestore";
            this.ColumnRestore.Text = "";
            // 
            // buttonClose
            // 
            this.buttonClose.Location = new System.Drawing.Point(426, 243);
            this.buttonClose.Name = "buttonClose";
            this.buttonClose.Size = new System.Drawing.Size(75, 23);
            this.buttonClose.TabIndex = 1;
            this.buttonClose.Text = "Close";
            this.buttonClose.UseVisualStyleBackColor = true;
            this.buttonClose.Click += new System.EventHandler(this.buttonClose_Click);
            // 
            // buttonRefresh
            // 
            this.buttonRefresh.Location = new System.Drawing.Point(345, 242);
            this.buttonRefresh.Name = "buttonRefresh";
            this.buttonRefresh.Size = new System.Drawing.Size(75, 23);
            this.buttonRefresh.TabIndex = 2;
            this.buttonRefresh.Text = "Refresh...";
            this.buttonRefresh.UseVisualStyleBackColor = true;
            this.buttonRefresh.Click += new System.EventHandler(this.buttonRefresh_Click);
            // 
            // dataGridViewTextBoxColumn1
            // 
            this.dataGridViewTextBoxColumn1.FillWeight = 88.14242F;
            this.dataGridViewTextBoxColumn1.HeaderText = "Version";
            this.dataGridViewTextBoxColumn1.Name = "dataGridViewTextBoxColumn1";
            this.dataGridViewTextBoxColumn1.ReadOnly = true;
            this.dataGridViewTextBoxColumn1.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.dataGridViewTextBoxColumn1.Width = 112;
            // 
            // dataGridViewTextBoxColumn2
            // 
            this.dataGridViewTextBoxColumn2.FillWeight = 115.3197F;
            this.dataGridViewTextBoxColumn2.HeaderText = "Comments";
            this.dataGridViewTextBoxColumn2.Name = "dataGridViewTextBoxColumn2";
            this.dataGridViewTextBoxColumn2.ReadOnly = true;
            this.dataGridViewTextBoxColumn2.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.dataGridViewTextBoxColumn2.Width = 111;
            // 
            // FormECMVersions
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(514, 274);
            this.Controls.Add(this.buttonRefresh);
            this.Controls.Add(this.buttonClose);
            this.Controls.Add(this.dataGridViewVersions);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormECMVersions";
            this.ShowIcon = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "FormECMVersions";
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewVersions)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.DataGridView dataGridViewVersions;
        private System.Windows.Forms.Button buttonClose;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn1;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn2;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColumnVersion;
        private System.Windows.Forms.DataGridViewLinkColumn ColumnModified;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColumnComments;
        private System.Windows.Forms.DataGridViewButtonColumn ColumnRestore;
        private System.Windows.Forms.Button buttonRefresh;
    }
}
