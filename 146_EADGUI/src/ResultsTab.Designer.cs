using Infragistics.Win.UltraWinGrid;

namespace EADGUI
{
    partial class ResultsTab
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        private System.Windows.Forms.SplitContainer resultsTabSlitContainer;
        private UltraGrid resultsGrid;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.NumericUpDown refreshInterval;
        private System.Windows.Forms.Label label24;
        private System.Windows.Forms.CheckBox checkBoxRefresh;
        private System.Windows.Forms.Label lblDevices;


        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            var resultsBand = new UltraGridBand("Band", -1);
            var hdrDiscoveredVendorName = new UltraGridColumn("Vendor");
            var hdrDiscoveredType = new UltraGridColumn(TYPE_COL_NAME, -1, null, 0, SortIndicator.Ascending, false);
            var hdrDiscoveredIpAddress = new UltraGridColumn(ADDRESS_COL_NAME);
            var hdrDiscoveredHostname = new UltraGridColumn("Name");
            var hdrDiscoveredDesc = new UltraGridColumn("Description");
            var hdrDiscoveredSerial = new UltraGridColumn("Serial Number");
            var hdrDiscoveredCatalog = new UltraGridColumn("Catalog");
            var hdrDiscoveredInterfaces = new UltraGridColumn("Interfaces");
            var hdrDiscoveredNeighbors = new UltraGridColumn("Neighbors");
            var hdrDiscoveredError = new UltraGridColumn(ERR_COL_NAME);
            var hdrDiscoveredOID = new UltraGridColumn(OID_COL_NAME);
            var hdrDiscoveredFlagsPersistent = new UltraGridColumn("FlagsPersistentValue", 0);
            var hdrDiscoveredImport = new UltraGridColumn("Import", 1);
            var appearance17 = new Infragistics.Win.Appearance();
            this.resultsTabSlitContainer = new System.Windows.Forms.SplitContainer();
            this.resultsGrid = new Infragistics.Win.UltraWinGrid.UltraGrid();
            this.label2 = new System.Windows.Forms.Label();
            this.refreshInterval = new System.Windows.Forms.NumericUpDown();
            this.label24 = new System.Windows.Forms.Label();
            this.checkBoxRefresh = new System.Windows.Forms.CheckBox();
            this.lblDevices = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.resultsTabSlitContainer)).BeginInit();
            this.resultsTabSlitContainer.Panel1.SuspendLayout();
            this.resultsTabSlitContainer.Panel2.SuspendLayout();
            this.resultsTabSlitContainer.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.resultsGrid)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.refreshInterval)).BeginInit();
            this.SuspendLayout();
            // 
            // resultsTabSlitContainer
            // 
            this.resultsTabSlitContainer.Dock = System.Windows.Forms.DockStyle.Fill;
            this.resultsTabSlitContainer.Location = new System.Drawing.Point(0, 0);
            this.resultsTabSlitContainer.Name = "resultsTabSlitContainer";
            this.resultsTabSlitContainer.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // resultsTabSlitContainer.Panel1
            // 
            this.resultsTabSlitContainer.Panel1.Controls.Add(this.resultsGrid);
            // 
            // resultsTabSlitContainer.Panel2
            // 
            this.resultsTabSlitContainer.Panel2.Controls.Add(this.label2);
            this.resultsTabSlitContainer.Panel2.Controls.Add(this.refreshInterval);
            this.resultsTabSlitContainer.Panel2.Controls.Add(this.label24);
            this.resultsTabSlitContainer.Panel2.Controls.Add(this.checkBoxRefresh);
            this.resultsTabSlitContainer.Panel2.Controls.Add(this.lblDevices);
            this.resultsTabSlitContainer.Size = new System.Drawing.Size(813, 481);
            this.resultsTabSlitContainer.SplitterDistance = 449;
            this.resultsTabSlitContainer.TabIndex = 0;
            // 
            // resultsGrid
            // 
            this.resultsGrid.BlockAreaSelection = false;
            this.resultsGrid.BlockMouseDown = false;
            hdrDiscoveredVendorName.Header.VisiblePosition = 1;
            hdrDiscoveredVendorName.Width = 60;
            hdrDiscoveredType.Header.VisiblePosition = 2;
            hdrDiscoveredType.Width = 75;
            hdrDiscoveredIpAddress.Header.VisiblePosition = 3;
            hdrDiscoveredIpAddress.Width = 85;
            hdrDiscoveredHostname.Header.VisiblePosition = 4;
            hdrDiscoveredHostname.Width = 100;
            hdrDiscoveredDesc.Header.VisiblePosition = 5;
            hdrDiscoveredDesc.Width = 150;
            hdrDiscoveredSerial.Header.VisiblePosition = 6;
            hdrDiscoveredSerial.Width = 110;
            hdrDiscoveredCatalog.Header.VisiblePosition = 7;
            hdrDiscoveredCatalog.Width = 100;
            hdrDiscoveredInterfaces.Header.VisiblePosition = 8;
            hdrDiscoveredInterfaces.Width = 70;
            hdrDiscoveredNeighbors.Header.VisiblePosition = 11;
            hdrDiscoveredNeighbors.Hidden = true;
            hdrDiscoveredNeighbors.Width = 100;
            hdrDiscoveredError.Header.VisiblePosition = 9;
            hdrDiscoveredError.Width = 60;
            hdrDiscoveredOID.Header.VisiblePosition = 10;
            hdrDiscoveredOID.Hidden = true;
            hdrDiscoveredOID.Width = 110;
            hdrDiscoveredFlagsPersistent.DataType = typeof(int);
            hdrDiscoveredFlagsPersistent.Header.VisiblePosition = 12;
            hdrDiscoveredImport.CellDisplayStyle = Infragistics.Win.UltraWinGrid.CellDisplayStyle.FullEditorDisplay;
            hdrDiscoveredImport.DataType = typeof(bool);
            hdrDiscoveredImport.Header.VisiblePosition = 0;
            hdrDiscoveredImport.Style = Infragistics.Win.UltraWinGrid.ColumnStyle.CheckBox;
            resultsBand.Columns.AddRange(new object[] {
            hdrDiscoveredVendorName,
            hdrDiscoveredType,
            hdrDiscoveredIpAddress,
            hdrDiscoveredHostname,
            hdrDiscoveredDesc,
            hdrDiscoveredSerial,
            hdrDiscoveredCatalog,
            hdrDiscoveredInterfaces,
            hdrDiscoveredNeighbors,
            hdrDiscoveredError,
            hdrDiscoveredOID,
            hdrDiscoveredFlagsPersistent,
            hdrDiscoveredImport});
            this.resultsGrid.DisplayLayout.BandsSerializer.Add(resultsBand);
            appearance17.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(244)))), ((int)(((byte)(243)))), ((int)(((byte)(238)))));
            this.resultsGrid.DisplayLayout.GroupByBox.Appearance = appearance17;
            this.resultsGrid.DisplayLayout.Override.AllowColSizing = Infragistics.Win.UltraWinGrid.AllowColSizing.Free;
            this.resultsGrid.DisplayLayout.Override.AllowRowFiltering = Infragistics.Win.DefaultableBoolean.True;
            this.resultsGrid.DisplayLayout.Override.ExpansionIndicator = Infragistics.Win.UltraWinGrid.ShowExpansionIndicator.CheckOnDisplay;
            this.resultsGrid.DisplayLayout.Override.FilterUIType = Infragistics.Win.UltraWinGrid.FilterUIType.FilterRow;
            this.resultsGrid.DisplayLayout.Override.RowFilterAction = Infragistics.Win.UltraWinGrid.RowFilterAction.HideFilteredOutRows;
            this.resultsGrid.DisplayLayout.ViewStyleBand = Infragistics.Win.UltraWinGrid.ViewStyleBand.OutlookGroupBy;
            this.resultsGrid.Dock = System.Windows.Forms.DockStyle.Fill;
            this.resultsGrid.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.resultsGrid.Location = new System.Drawing.Point(0, 0);
            this.resultsGrid.Name = "resultsGrid";
            this.resultsGrid.Size = new System.Drawing.Size(813, 449);
            this.resultsGrid.TabIndex = 1;
            this.resultsGrid.InitializeRow += new Infragistics.Win.UltraWinGrid.InitializeRowEventHandler(this.resultsGrid_InitializeRow);
            this.resultsGrid.DoubleClickCell += new Infragistics.Win.UltraWinGrid.DoubleClickCellEventHandler(this.resultsGrid_DoubleClickCell);
            this.resultsGrid.AfterRowFilterChanged += new Infragistics.Win.UltraWinGrid.AfterRowFilterChangedEventHandler(this.resultsGrid_AfterRowFilterChanged);
            this.resultsGrid.KeyDown += new System.Windows.Forms.KeyEventHandler(this.resultsGrid_KeyDown);
            this.resultsGrid.MouseClick += new System.Windows.Forms.MouseEventHandler(this.resultsGrid_MouseClick);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(777, 7);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(24, 13);
            this.label2.TabIndex = 52;
            this.label2.Text = "sec";
            // 
            // refreshInterval
            // 
            this.refreshInterval.AllowDrop = true;
            this.refreshInterval.Location = new System.Drawing.Point(727, 5);
            this.refreshInterval.Minimum = new decimal(new int[] {
            2,
            0,
            0,
            0});
            this.refreshInterval.Name = "refreshInterval";
            this.refreshInterval.Size = new System.Drawing.Size(44, 20);
            this.refreshInterval.TabIndex = 51;
            this.refreshInterval.Value = new decimal(new int[] {
            30,
            0,
            0,
            0});
            this.refreshInterval.ValueChanged += new System.EventHandler(this.refreshInterval_ValueChanged);
            // 
            // label24
            // 
            this.label24.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.label24.AutoSize = true;
            this.label24.Location = new System.Drawing.Point(3, 7);
            this.label24.Name = "label24";
            this.label24.Size = new System.Drawing.Size(34, 13);
            this.label24.TabIndex = 48;
            this.label24.Text = "Total:";
            // 
            // checkBoxRefresh
            // 
            this.checkBoxRefresh.AllowDrop = true;
            this.checkBoxRefresh.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.checkBoxRefresh.AutoSize = true;
            this.checkBoxRefresh.Checked = true;
            this.checkBoxRefresh.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBoxRefresh.Location = new System.Drawing.Point(629, 8);
            this.checkBoxRefresh.Name = "checkBoxRefresh";
            this.checkBoxRefresh.Size = new System.Drawing.Size(92, 17);
            this.checkBoxRefresh.TabIndex = 50;
            this.checkBoxRefresh.Text = "Refresh every";
            this.checkBoxRefresh.UseVisualStyleBackColor = true;
            this.checkBoxRefresh.CheckedChanged += new System.EventHandler(this.checkBoxRefresh_CheckedChanged);
            // 
            // lblDevices
            // 
            this.lblDevices.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.lblDevices.BackColor = System.Drawing.SystemColors.Control;
            this.lblDevices.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.lblDevices.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.lblDevices.Location = new System.Drawing.Point(56, 6);
            this.lblDevices.Name = "lblDevices";
            this.lblDevices.Size = new System.Drawing.Size(81, 16);
            this.lblDevices.TabIndex = 49;
            this.lblDevices.Text = "0";
            // 
            // ResultsTab
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.resultsTabSlitContainer);
            this.Name = "ResultsTab";
            this.Size = new System.Drawing.Size(813, 481);
            this.resultsTabSlitContainer.Panel1.ResumeLayout(false);
            this.resultsTabSlitContainer.Panel2.ResumeLayout(false);
            this.resultsTabSlitContainer.Panel2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.resultsTabSlitContainer)).EndInit();
            this.resultsTabSlitContainer.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.resultsGrid)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.refreshInterval)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion

    }
}
