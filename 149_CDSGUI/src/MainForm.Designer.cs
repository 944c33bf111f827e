namespace CDSGUI
{
	partial class MainForm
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
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainForm));
			Infragistics.Win.UltraWinGrid.UltraGridBand ultraGridBand1 = new Infragistics.Win.UltraWinGrid.UltraGridBand("", -1);
			this.toolStripStandard = new System.Windows.Forms.ToolStrip();
			this.toolStripButtonRefresh = new System.Windows.Forms.ToolStripButton();
			this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
			this.toolStripButtonDelete = new System.Windows.Forms.ToolStripButton();
			this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
			this.toolStripButtonDownloadResults = new System.Windows.Forms.ToolStripButton();
			this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
			this.toolStripButtonReprofile = new System.Windows.Forms.ToolStripButton();
			this.toolStripButtonCheckDevices = new System.Windows.Forms.ToolStripButton();
			this.ultraGridTransactId = new Infragistics.Win.UltraWinGrid.UltraGrid();
			this.CDSTrayIcon = new System.Windows.Forms.NotifyIcon(this.components);
			this.contextMenuTrayIcon = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.toolStripMenuItemShowStatusForm = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItemClose = new System.Windows.Forms.ToolStripMenuItem();
			this.statusStripTransactionStatus = new System.Windows.Forms.StatusStrip();
			this.toolStripStatusLabelLastAction = new System.Windows.Forms.ToolStripStatusLabel();
			this.toolStripStatusLabelCurAction = new System.Windows.Forms.ToolStripStatusLabel();
			this.buttonProgressCancel = new System.Windows.Forms.ToolStripSplitButton();
			this.toolStripStatusProgressBar = new System.Windows.Forms.ToolStripProgressBar();
			this.splitContainer1 = new System.Windows.Forms.SplitContainer();
			this.buttonSplitControl = new System.Windows.Forms.Button();
			this.listBoxTransactionDetails = new System.Windows.Forms.ListBox();
			this.timerElapsed = new System.Windows.Forms.Timer(this.components);
			this.checkBoxRefresh = new System.Windows.Forms.CheckBox();
			this.numericUpDownRefreshDelay = new System.Windows.Forms.NumericUpDown();
			this.label1 = new System.Windows.Forms.Label();
			this.labelElapsedTime = new System.Windows.Forms.Label();
			this.timerRefresh = new System.Windows.Forms.Timer(this.components);
			this.toolStripStandard.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.ultraGridTransactId)).BeginInit();
			this.contextMenuTrayIcon.SuspendLayout();
			this.statusStripTransactionStatus.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).BeginInit();
			this.splitContainer1.Panel1.SuspendLayout();
			this.splitContainer1.Panel2.SuspendLayout();
			this.splitContainer1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDownRefreshDelay)).BeginInit();
			this.SuspendLayout();
			// 
			// toolStripStandard
			// 
            this.toolStripStandard.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripButtonRefresh,
            this.toolStripSeparator1,
            this.toolStripButtonDelete,
            this.toolStripSeparator2,
            this.toolStripButtonDownloadResults,
            this.toolStripSeparator3,
            this.toolStripButtonReprofile,
            this.toolStripButtonCheckDevices});
			this.toolStripStandard.Location = new System.Drawing.Point(0, 0);
			this.toolStripStandard.Name = "toolStripStandard";
			this.toolStripStandard.Size = new System.Drawing.Size(985, 25);
			this.toolStripStandard.TabIndex = 0;
			this.toolStripStandard.Text = "toolStripStandard";
			// 
			// toolStripButtonRefresh
			// 
			this.toolStripButtonRefresh.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.toolStripButtonRefresh.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButtonRefresh.Image")));
			this.toolStripButtonRefresh.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.toolStripButtonRefresh.Name = "toolStripButtonRefresh";
			this.toolStripButtonRefresh.Size = new System.Drawing.Size(23, 22);
			this.toolStripButtonRefresh.Text = "Refresh";
			this.toolStripButtonRefresh.ToolTipText = "Refresh Table";
			this.toolStripButtonRefresh.Click += new System.EventHandler(this.toolStripButtonRefresh_Click);
			// 
			// toolStripSeparator1
			// 
			this.toolStripSeparator1.Name = "toolStripSeparator1";
			this.toolStripSeparator1.Size = new System.Drawing.Size(6, 25);
			// 
			// toolStripButtonDelete
			// 
			this.toolStripButtonDelete.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.toolStripButtonDelete.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButtonDelete.Image")));
			this.toolStripButtonDelete.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.toolStripButtonDelete.Name = "toolStripButtonDelete";
			this.toolStripButtonDelete.Size = new System.Drawing.Size(23, 22);
			this.toolStripButtonDelete.Text = "Delete transaction";
			this.toolStripButtonDelete.ToolTipText = "Purge transaction data from Calranex database";
			this.toolStripButtonDelete.Click += new System.EventHandler(this.toolStripButtonDelete_Click);
			// 
			// toolStripSeparator2
			// 
			this.toolStripSeparator2.Name = "toolStripSeparator2";
			this.toolStripSeparator2.Size = new System.Drawing.Size(6, 25);
			// 
			// toolStripButtonDownloadResults
			// 
			this.toolStripButtonDownloadResults.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.toolStripButtonDownloadResults.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButtonDownloadResults.Image")));
			this.toolStripButtonDownloadResults.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.toolStripButtonDownloadResults.Name = "toolStripButtonDownloadResults";
			this.toolStripButtonDownloadResults.Size = new System.Drawing.Size(23, 22);
			this.toolStripButtonDownloadResults.Text = "Download and merge transaction results";
			this.toolStripButtonDownloadResults.ToolTipText = "Download transaction results";
			this.toolStripButtonDownloadResults.Click += new System.EventHandler(this.toolStripButtonDownload_Click);
			// 
			// toolStripSeparator3
			// 
			this.toolStripSeparator3.Name = "toolStripSeparator3";
			this.toolStripSeparator3.Size = new System.Drawing.Size(6, 25);
			// 
			// toolStripButtonReprofile
			// 
			this.toolStripButtonReprofile.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.toolStripButtonReprofile.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButtonReprofile.Image")));
			this.toolStripButtonReprofile.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.toolStripButtonReprofile.Name = "toolStripButtonReprofile";
			this.toolStripButtonReprofile.Size = new System.Drawing.Size(23, 22);
			this.toolStripButtonReprofile.Text = "Reprofile Transaction";
			this.toolStripButtonReprofile.Click += new System.EventHandler(this.toolStripButtonReprofile_Click);
			// 
			// toolStripButtonCheckDevices
			// 
			this.toolStripButtonCheckDevices.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.toolStripButtonCheckDevices.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButtonCheckDevices.Image")));
			this.toolStripButtonCheckDevices.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.toolStripButtonCheckDevices.Name = "toolStripButtonCheckDevices";
			this.toolStripButtonCheckDevices.Size = new System.Drawing.Size(23, 22);
			this.toolStripButtonCheckDevices.Text = "Check Transaction Status";
			this.toolStripButtonCheckDevices.Visible = false;
			// 
			// ultraGridTransactId
			// 
			this.ultraGridTransactId.DisplayLayout.AutoFitStyle = Infragistics.Win.UltraWinGrid.AutoFitStyle.ResizeAllColumns;
			ultraGridBand1.Override.CellClickAction = Infragistics.Win.UltraWinGrid.CellClickAction.RowSelect;
			this.ultraGridTransactId.DisplayLayout.BandsSerializer.Add(ultraGridBand1);
			this.ultraGridTransactId.DisplayLayout.Override.AllowColMoving = Infragistics.Win.UltraWinGrid.AllowColMoving.NotAllowed;
			this.ultraGridTransactId.DisplayLayout.Override.AllowColSwapping = Infragistics.Win.UltraWinGrid.AllowColSwapping.NotAllowed;
			this.ultraGridTransactId.DisplayLayout.Override.AllowRowFiltering = Infragistics.Win.DefaultableBoolean.True;
			this.ultraGridTransactId.DisplayLayout.Override.ColumnSizingArea = Infragistics.Win.UltraWinGrid.ColumnSizingArea.EntireColumn;
			this.ultraGridTransactId.DisplayLayout.Override.FixedRowIndicator = Infragistics.Win.UltraWinGrid.FixedRowIndicator.None;
			this.ultraGridTransactId.DisplayLayout.Override.FixedRowSortOrder = Infragistics.Win.UltraWinGrid.FixedRowSortOrder.Sorted;
			this.ultraGridTransactId.DisplayLayout.Override.RowFilterAction = Infragistics.Win.UltraWinGrid.RowFilterAction.HideFilteredOutRows;
			this.ultraGridTransactId.DisplayLayout.Override.RowSelectorHeaderStyle = Infragistics.Win.UltraWinGrid.RowSelectorHeaderStyle.SeparateElement;
			this.ultraGridTransactId.DisplayLayout.Override.RowSelectors = Infragistics.Win.DefaultableBoolean.False;
			this.ultraGridTransactId.DisplayLayout.Override.RowSizing = Infragistics.Win.UltraWinGrid.RowSizing.Fixed;
			this.ultraGridTransactId.DisplayLayout.Override.SelectTypeCell = Infragistics.Win.UltraWinGrid.SelectType.Single;
			this.ultraGridTransactId.DisplayLayout.Override.SelectTypeCol = Infragistics.Win.UltraWinGrid.SelectType.None;
			this.ultraGridTransactId.DisplayLayout.Override.SelectTypeRow = Infragistics.Win.UltraWinGrid.SelectType.Extended;
			this.ultraGridTransactId.Dock = System.Windows.Forms.DockStyle.Fill;
			this.ultraGridTransactId.Location = new System.Drawing.Point(0, 0);
			this.ultraGridTransactId.Name = "ultraGridTransactId";
			this.ultraGridTransactId.Size = new System.Drawing.Size(985, 275);
			this.ultraGridTransactId.TabIndex = 0;
			this.ultraGridTransactId.AfterSelectChange += new Infragistics.Win.UltraWinGrid.AfterSelectChangeEventHandler(this.ultraGridTransactId_AfterSelectChange);
			this.ultraGridTransactId.BeforeEnterEditMode += new System.ComponentModel.CancelEventHandler(this.ultraGridTransactId_BeforeEnterEditMode);
			this.ultraGridTransactId.BeforeRowsDeleted += new Infragistics.Win.UltraWinGrid.BeforeRowsDeletedEventHandler(this.ultraGridTransactId_BeforeRowsDeleted);
			this.ultraGridTransactId.FilterRow += new Infragistics.Win.UltraWinGrid.FilterRowEventHandler(this.ultraGridTransactId_FilterRow);
			this.ultraGridTransactId.FilterCellValueChanged += new Infragistics.Win.UltraWinGrid.FilterCellValueChangedEventHandler(this.ultraGridTransactId_FilterCellValueChanged);
			// 
			// CDSTrayIcon
			// 
			this.CDSTrayIcon.ContextMenuStrip = this.contextMenuTrayIcon;
			this.CDSTrayIcon.Icon = ((System.Drawing.Icon)(resources.GetObject("CDSTrayIcon.Icon")));
			this.CDSTrayIcon.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.CDSTrayIcon_MouseDoubleClick);
			// 
			// contextMenuTrayIcon
			// 
			this.contextMenuTrayIcon.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMenuItemShowStatusForm,
            this.toolStripMenuItemClose});
			this.contextMenuTrayIcon.Name = "contextMenuTrayIcon";
			this.contextMenuTrayIcon.Size = new System.Drawing.Size(174, 48);
			// 
			// toolStripMenuItemShowStatusForm
			// 
			this.toolStripMenuItemShowStatusForm.Name = "toolStripMenuItemShowStatusForm";
			this.toolStripMenuItemShowStatusForm.Size = new System.Drawing.Size(173, 22);
			this.toolStripMenuItemShowStatusForm.Text = "Show status dialog";
			this.toolStripMenuItemShowStatusForm.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.toolStripMenuItemShowStatusForm.Click += new System.EventHandler(this.toolStripMenuItemShowStatusForm_Click);
			// 
			// toolStripMenuItemClose
			// 
			this.toolStripMenuItemClose.Name = "toolStripMenuItemClose";
			this.toolStripMenuItemClose.Size = new System.Drawing.Size(173, 22);
			this.toolStripMenuItemClose.Text = "Close analyze tool";
			this.toolStripMenuItemClose.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.toolStripMenuItemClose.Click += new System.EventHandler(this.toolStripMenuItemClose_Click);
			// 
			// statusStripTransactionStatus
			// 
			this.statusStripTransactionStatus.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripStatusLabelLastAction});
			this.statusStripTransactionStatus.Location = new System.Drawing.Point(0, 461);
			this.statusStripTransactionStatus.Name = "statusStripTransactionStatus";
			this.statusStripTransactionStatus.Size = new System.Drawing.Size(985, 22);
			this.statusStripTransactionStatus.TabIndex = 2;
			this.statusStripTransactionStatus.Text = "statusStripTransactionStatus";
			// 
			// toolStripStatusLabelLastAction
			// 
			this.toolStripStatusLabelLastAction.Name = "toolStripStatusLabelLastAction";
			this.toolStripStatusLabelLastAction.Size = new System.Drawing.Size(0, 17);
			// 
			// toolStripStatusLabelCurAction
			// 
			this.toolStripStatusLabelCurAction.Name = "toolStripStatusLabelCurAction";
			this.toolStripStatusLabelCurAction.Size = new System.Drawing.Size(0, 17);
			// 
			// buttonProgressCancel
			// 
			this.buttonProgressCancel.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
			this.buttonProgressCancel.DropDownButtonWidth = 0;
			this.buttonProgressCancel.Name = "buttonProgressCancel";
			this.buttonProgressCancel.Size = new System.Drawing.Size(32, 20);
			this.buttonProgressCancel.Text = "Cancel";
			// 
			// toolStripStatusProgressBar
			// 
			this.toolStripStatusProgressBar.Name = "toolStripStatusProgressBar";
			this.toolStripStatusProgressBar.Size = new System.Drawing.Size(120, 16);
			// 
			// splitContainer1
			// 
			this.splitContainer1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.splitContainer1.IsSplitterFixed = true;
			this.splitContainer1.Location = new System.Drawing.Point(0, 25);
			this.splitContainer1.Name = "splitContainer1";
			this.splitContainer1.Orientation = System.Windows.Forms.Orientation.Horizontal;
			// 
			// splitContainer1.Panel1
			// 
			this.splitContainer1.Panel1.Controls.Add(this.ultraGridTransactId);
			// 
			// splitContainer1.Panel2
			// 
			this.splitContainer1.Panel2.Controls.Add(this.buttonSplitControl);
			this.splitContainer1.Panel2.Controls.Add(this.listBoxTransactionDetails);
			this.splitContainer1.Size = new System.Drawing.Size(985, 406);
			this.splitContainer1.SplitterDistance = 275;
			this.splitContainer1.SplitterWidth = 1;
			this.splitContainer1.TabIndex = 3;
			// 
			// buttonSplitControl
			// 
			this.buttonSplitControl.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(200)))), ((int)(((byte)(200)))), ((int)(((byte)(200)))));
			this.buttonSplitControl.Dock = System.Windows.Forms.DockStyle.Top;
			this.buttonSplitControl.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.buttonSplitControl.Location = new System.Drawing.Point(0, 0);
			this.buttonSplitControl.Name = "buttonSplitControl";
			this.buttonSplitControl.Size = new System.Drawing.Size(985, 23);
			this.buttonSplitControl.TabIndex = 1;
			this.buttonSplitControl.Text = "<<<";
			this.buttonSplitControl.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.buttonSplitControl.UseVisualStyleBackColor = false;
			this.buttonSplitControl.Click += new System.EventHandler(this.button1_Click);
			// 
			// listBoxTransactionDetails
			// 
			this.listBoxTransactionDetails.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.listBoxTransactionDetails.FormattingEnabled = true;
			this.listBoxTransactionDetails.IntegralHeight = false;
			this.listBoxTransactionDetails.Location = new System.Drawing.Point(1, 22);
			this.listBoxTransactionDetails.Name = "listBoxTransactionDetails";
			this.listBoxTransactionDetails.Size = new System.Drawing.Size(1601, 129);
			this.listBoxTransactionDetails.TabIndex = 0;
			// 
			// timerElapsed
			// 
			this.timerElapsed.Interval = 1000;
			this.timerElapsed.Tick += new System.EventHandler(this.timerElapsed_Tick);
			// 
			// checkBoxRefresh
			// 
			this.checkBoxRefresh.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.checkBoxRefresh.AutoSize = true;
			this.checkBoxRefresh.Checked = true;
			this.checkBoxRefresh.CheckState = System.Windows.Forms.CheckState.Checked;
			this.checkBoxRefresh.Location = new System.Drawing.Point(779, 438);
			this.checkBoxRefresh.Name = "checkBoxRefresh";
			this.checkBoxRefresh.Size = new System.Drawing.Size(92, 17);
			this.checkBoxRefresh.TabIndex = 4;
			this.checkBoxRefresh.Text = "Refresh every";
			this.checkBoxRefresh.UseVisualStyleBackColor = true;
			this.checkBoxRefresh.CheckedChanged += new System.EventHandler(this.checkBoxRefresh_CheckedChanged);
			// 
			// numericUpDownRefreshDelay
			// 
			this.numericUpDownRefreshDelay.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.numericUpDownRefreshDelay.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.numericUpDownRefreshDelay.Location = new System.Drawing.Point(877, 437);
			this.numericUpDownRefreshDelay.Maximum = new decimal(new int[] {
            60,
            0,
            0,
            0});
            this.numericUpDownRefreshDelay.Minimum = new decimal(new int[] {
            2,
            0,
            0,
            0});
			this.numericUpDownRefreshDelay.Name = "numericUpDownRefreshDelay";
			this.numericUpDownRefreshDelay.Size = new System.Drawing.Size(43, 20);
			this.numericUpDownRefreshDelay.TabIndex = 5;
            this.numericUpDownRefreshDelay.Value = new decimal(new int[] {
            5,
            0,
            0,
            0});
			this.numericUpDownRefreshDelay.ValueChanged += new System.EventHandler(this.numericUpDownRefreshDelay_ValueChanged);
			// 
			// label1
			// 
			this.label1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(926, 439);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(43, 13);
			this.label1.TabIndex = 6;
			this.label1.Text = "minutes";
			// 
			// labelElapsedTime
			// 
			this.labelElapsedTime.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.labelElapsedTime.AutoSize = true;
			this.labelElapsedTime.Location = new System.Drawing.Point(12, 439);
			this.labelElapsedTime.Name = "labelElapsedTime";
			this.labelElapsedTime.Size = new System.Drawing.Size(119, 13);
			this.labelElapsedTime.TabIndex = 7;
			this.labelElapsedTime.Text = "Elapsed Time: 00:00:00";
			this.labelElapsedTime.Visible = false;
			// 
			// timerRefresh
			// 
			this.timerRefresh.Tick += new System.EventHandler(this.timerRefresh_Tick);
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.ClientSize = new System.Drawing.Size(985, 483);
			this.Controls.Add(this.labelElapsedTime);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.numericUpDownRefreshDelay);
			this.Controls.Add(this.checkBoxRefresh);
			this.Controls.Add(this.splitContainer1);
			this.Controls.Add(this.toolStripStandard);
			this.Controls.Add(this.statusStripTransactionStatus);
			this.HelpButton = true;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.MinimumSize = new System.Drawing.Size(439, 297);
			this.Name = "MainForm";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Network Assessment Requests Status";
			this.HelpButtonClicked += new System.ComponentModel.CancelEventHandler(this.MainForm_HelpButtonClicked);
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.MainFormClosing);
			this.Load += new System.EventHandler(this.MainForm_Load);
			this.VisibleChanged += new System.EventHandler(this.MainForm_VisibleChanged);
			this.HelpRequested += new System.Windows.Forms.HelpEventHandler(this.MainForm_HelpRequested);
			this.toolStripStandard.ResumeLayout(false);
			this.toolStripStandard.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.ultraGridTransactId)).EndInit();
			this.contextMenuTrayIcon.ResumeLayout(false);
			this.statusStripTransactionStatus.ResumeLayout(false);
			this.statusStripTransactionStatus.PerformLayout();
			this.splitContainer1.Panel1.ResumeLayout(false);
			this.splitContainer1.Panel2.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).EndInit();
			this.splitContainer1.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.numericUpDownRefreshDelay)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

		}

		#endregion

	}
}
