namespace SoldaLin.Find
{
    partial class ResultsGridCtrl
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

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance2 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance3 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance4 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance5 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance6 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance7 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance8 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance9 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance10 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance11 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance12 = new Infragistics.Win.Appearance();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ResultsGridCtrl));
            this.ultraGridResults = new Infragistics.Win.UltraWinGrid.UltraGrid();
            this.toolStripLibResults = new System.Windows.Forms.ToolStrip();
            this.toolStripLabelTotalFoundLib = new System.Windows.Forms.ToolStripLabel();
            this.toolStripButtonAddLib = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonConfigureLib = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonReplaceSelectedDeviceLib = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonLastQueryLib = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonExportToExcelLib = new System.Windows.Forms.ToolStripButton();
            this.toolStripLabelTotalFoundProjAndFav = new System.Windows.Forms.ToolStripLabel();
            this.toolStripProjAndFavResults = new System.Windows.Forms.ToolStrip();
            this.toolStripButtonAddProjAndFav = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonConfigureProjAndFav = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonMoveProjAndFav = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonGoToProjAndFav = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonReplaceProjAndFav = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonAutoReplaceProjAndFav = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonRerunQueryProjAndFav = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonLastQueryProjFav = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonSelectProjAndFav = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonHideProjAndFav = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonUnhideProjAndFav = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonDeleteProjAndFav = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonAddToFavoritesProjAndFav = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonExportToExcelProjAndFav = new System.Windows.Forms.ToolStripButton();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            ((System.ComponentModel.ISupportInitialize)(this.ultraGridResults)).BeginInit();
            this.toolStripLibResults.SuspendLayout();
            this.toolStripProjAndFavResults.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // ultraGridResults
            // 
            this.ultraGridResults.BlockAreaSelection = false;
            this.ultraGridResults.BlockMouseDown = false;
            appearance1.BackColor = System.Drawing.SystemColors.Window;
            appearance1.BorderColor = System.Drawing.SystemColors.InactiveCaption;
            this.ultraGridResults.DisplayLayout.Appearance = appearance1;
            this.ultraGridResults.DisplayLayout.AutoFitStyle = Infragistics.Win.UltraWinGrid.AutoFitStyle.ResizeAllColumns;
            this.ultraGridResults.DisplayLayout.CaptionVisible = Infragistics.Win.DefaultableBoolean.False;
            appearance2.BackColor = System.Drawing.SystemColors.ActiveBorder;
            appearance2.BackColor2 = System.Drawing.SystemColors.ControlDark;
            appearance2.BackGradientStyle = Infragistics.Win.GradientStyle.Vertical;
            appearance2.BorderColor = System.Drawing.SystemColors.Window;
            this.ultraGridResults.DisplayLayout.GroupByBox.Appearance = appearance2;
            appearance3.ForeColor = System.Drawing.SystemColors.GrayText;
            this.ultraGridResults.DisplayLayout.GroupByBox.BandLabelAppearance = appearance3;
            this.ultraGridResults.DisplayLayout.GroupByBox.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
            appearance4.BackColor = System.Drawing.SystemColors.ControlLightLight;
            appearance4.BackColor2 = System.Drawing.SystemColors.Control;
            appearance4.BackGradientStyle = Infragistics.Win.GradientStyle.Horizontal;
            appearance4.ForeColor = System.Drawing.SystemColors.GrayText;
            this.ultraGridResults.DisplayLayout.GroupByBox.PromptAppearance = appearance4;
            this.ultraGridResults.DisplayLayout.MaxColScrollRegions = 1;
            this.ultraGridResults.DisplayLayout.MaxRowScrollRegions = 1;
            appearance5.BackColor = System.Drawing.SystemColors.Window;
            appearance5.ForeColor = System.Drawing.SystemColors.ControlText;
            this.ultraGridResults.DisplayLayout.Override.ActiveCellAppearance = appearance5;
            appearance6.BackColor = System.Drawing.SystemColors.Highlight;
            appearance6.ForeColor = System.Drawing.SystemColors.HighlightText;
            this.ultraGridResults.DisplayLayout.Override.ActiveRowAppearance = appearance6;
            this.ultraGridResults.DisplayLayout.Override.AllowColMoving = Infragistics.Win.UltraWinGrid.AllowColMoving.NotAllowed;
            this.ultraGridResults.DisplayLayout.Override.AllowColSwapping = Infragistics.Win.UltraWinGrid.AllowColSwapping.NotAllowed;
            this.ultraGridResults.DisplayLayout.Override.AllowRowFiltering = Infragistics.Win.DefaultableBoolean.True;
            this.ultraGridResults.DisplayLayout.Override.BorderStyleHeader = Infragistics.Win.UIElementBorderStyle.Rounded1Etched;
            appearance7.BackColor = System.Drawing.SystemColors.Window;
            this.ultraGridResults.DisplayLayout.Override.CardAreaAppearance = appearance7;
            appearance8.BorderColor = System.Drawing.Color.LightGray;
            appearance8.TextTrimming = Infragistics.Win.TextTrimming.EllipsisCharacter;
            this.ultraGridResults.DisplayLayout.Override.CellAppearance = appearance8;
            this.ultraGridResults.DisplayLayout.Override.CellClickAction = Infragistics.Win.UltraWinGrid.CellClickAction.RowSelect;
            this.ultraGridResults.DisplayLayout.Override.CellPadding = 0;
            this.ultraGridResults.DisplayLayout.Override.ColumnSizingArea = Infragistics.Win.UltraWinGrid.ColumnSizingArea.EntireColumn;
            appearance9.BackColor = System.Drawing.SystemColors.Control;
            appearance9.BackColor2 = System.Drawing.SystemColors.ControlDark;
            appearance9.BackGradientAlignment = Infragistics.Win.GradientAlignment.Element;
            appearance9.BackGradientStyle = Infragistics.Win.GradientStyle.Horizontal;
            appearance9.BorderColor = System.Drawing.SystemColors.Window;
            this.ultraGridResults.DisplayLayout.Override.GroupByRowAppearance = appearance9;
            appearance10.TextHAlignAsString = "Left";
            appearance10.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(47)))), ((int)(((byte)(136)))), ((int)(((byte)(166)))));
            this.ultraGridResults.DisplayLayout.Override.HeaderAppearance = appearance10;
            this.ultraGridResults.DisplayLayout.Override.HeaderClickAction = Infragistics.Win.UltraWinGrid.HeaderClickAction.SortSingle;
            appearance11.BackColor = System.Drawing.SystemColors.Window;
            appearance11.BorderColor = System.Drawing.Color.LightGray;
            this.ultraGridResults.DisplayLayout.Override.RowAppearance = appearance11;
            this.ultraGridResults.DisplayLayout.Override.RowSelectors = Infragistics.Win.DefaultableBoolean.True;
            this.ultraGridResults.DisplayLayout.Override.SelectTypeCell = Infragistics.Win.UltraWinGrid.SelectType.None;
            this.ultraGridResults.DisplayLayout.Override.SelectTypeCol = Infragistics.Win.UltraWinGrid.SelectType.None;
            this.ultraGridResults.DisplayLayout.Override.SelectTypeRow = Infragistics.Win.UltraWinGrid.SelectType.Extended;
            appearance12.BackColor = System.Drawing.SystemColors.ControlLight;
            this.ultraGridResults.DisplayLayout.Override.TemplateAddRowAppearance = appearance12;
            this.ultraGridResults.DisplayLayout.ScrollBounds = Infragistics.Win.UltraWinGrid.ScrollBounds.ScrollToLastItem;
            this.ultraGridResults.DisplayLayout.ScrollStyle = Infragistics.Win.UltraWinGrid.ScrollStyle.Immediate;
            this.ultraGridResults.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ultraGridResults.Location = new System.Drawing.Point(0, 25);
            this.ultraGridResults.Margin = new System.Windows.Forms.Padding(0);
            this.ultraGridResults.Name = "ultraGridResults";
            this.ultraGridResults.Size = new System.Drawing.Size(725, 328);
            this.ultraGridResults.TabIndex = 0;
            this.ultraGridResults.Text = "ultraGridResults";
            this.ultraGridResults.InitializeLayout += new Infragistics.Win.UltraWinGrid.InitializeLayoutEventHandler(this.ultraGridResults_InitializeLayout);
            this.ultraGridResults.DoubleClickRow += new Infragistics.Win.UltraWinGrid.DoubleClickRowEventHandler(this.ultraGridResults_DoubleClickRow);
            this.ultraGridResults.Click += new System.EventHandler(this.ultraGrid_Click);
            this.ultraGridResults.DoubleClick += new System.EventHandler(this.ultraGridResults_DoubleClick);
            this.ultraGridResults.MouseDown += new System.Windows.Forms.MouseEventHandler(this.ultraGridResults_MouseDown);
            this.ultraGridResults.MouseEnter += new System.EventHandler(this.ultraGridResults_MouseEnter);
            this.ultraGridResults.MouseMove += new System.Windows.Forms.MouseEventHandler(this.ultraGridResults_MouseMove);
            this.ultraGridResults.MouseUp += new System.Windows.Forms.MouseEventHandler(this.ultraGridResults_MouseUp);
            // 
            // toolStripLibResults
            // 
            this.toolStripLibResults.AutoSize = false;
            this.toolStripLibResults.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(238)))), ((int)(((byte)(242)))), ((int)(((byte)(245)))));
            this.toolStripLibResults.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.toolStripLibResults.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripLabelTotalFoundLib,
            this.toolStripButtonAddLib,
            this.toolStripButtonConfigureLib,
            this.toolStripButtonReplaceSelectedDeviceLib,
            this.toolStripButtonLastQueryLib,
            this.toolStripButtonExportToExcelLib});
            this.toolStripLibResults.Location = new System.Drawing.Point(0, 0);
            this.toolStripLibResults.Name = "toolStripLibResults";
            this.toolStripLibResults.Size = new System.Drawing.Size(725, 25);
            this.toolStripLibResults.TabIndex = 1;
            this.toolStripLibResults.Text = "toolStrip1";
            // 
            // toolStripLabelTotalFoundLib
            // 
            this.toolStripLabelTotalFoundLib.Name = "toolStripLabelTotalFoundLib";
            this.toolStripLabelTotalFoundLib.Size = new System.Drawing.Size(148, 22);
            this.toolStripLabelTotalFoundLib.Text = "Devices Found in Library: 0";
            // 
            // toolStripButtonAddLib
            // 
            this.toolStripButtonAddLib.AutoSize = false;
            this.toolStripButtonAddLib.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonAddLib.Image = global::SoldaLin.Resource.Add;
            this.toolStripButtonAddLib.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonAddLib.Name = "toolStripButtonAddLib";
            this.toolStripButtonAddLib.Size = new System.Drawing.Size(30, 22);
            this.toolStripButtonAddLib.Text = "Add";
            this.toolStripButtonAddLib.ToolTipText = "Add selected device to drawing";
            this.toolStripButtonAddLib.Click += new System.EventHandler(this.ButtonAdd_Clicked);
            // 
            // toolStripButtonConfigureLib
            // 
            this.toolStripButtonConfigureLib.AutoSize = false;
            this.toolStripButtonConfigureLib.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonConfigureLib.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButtonConfigureLib.Image")));
            this.toolStripButtonConfigureLib.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonConfigureLib.Name = "toolStripButtonConfigureLib";
            this.toolStripButtonConfigureLib.Size = new System.Drawing.Size(30, 22);
            this.toolStripButtonConfigureLib.Text = "Configure";
            this.toolStripButtonConfigureLib.Click += new System.EventHandler(this.ButtonConfigure_Clicked);
            // 
            // toolStripButtonReplaceSelectedDeviceLib
            // 
            this.toolStripButtonReplaceSelectedDeviceLib.AutoSize = false;
            this.toolStripButtonReplaceSelectedDeviceLib.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonReplaceSelectedDeviceLib.Image = global::SoldaLin.Resource.Go_To;
            this.toolStripButtonReplaceSelectedDeviceLib.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonReplaceSelectedDeviceLib.Name = "toolStripButtonReplaceSelectedDeviceLib";
            this.toolStripButtonReplaceSelectedDeviceLib.Size = new System.Drawing.Size(30, 22);
            this.toolStripButtonReplaceSelectedDeviceLib.Text = "Replace Selected Device";
            this.toolStripButtonReplaceSelectedDeviceLib.ToolTipText = "Replace device selected in project";
            this.toolStripButtonReplaceSelectedDeviceLib.Click += new System.EventHandler(this.toolStripButtonReplaceSelectedDeviceLib_Clicked);
            // 
            // toolStripButtonLastQueryLib
            // 
            this.toolStripButtonLastQueryLib.AutoSize = false;
            this.toolStripButtonLastQueryLib.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonLastQueryLib.Image = global::SoldaLin.Resource.Last_Query;
            this.toolStripButtonLastQueryLib.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonLastQueryLib.Name = "toolStripButtonLastQueryLib";
            this.toolStripButtonLastQueryLib.Size = new System.Drawing.Size(23, 22);
            this.toolStripButtonLastQueryLib.Text = "Last Query";
            this.toolStripButtonLastQueryLib.Click += new System.EventHandler(this.toolStripButtonLastQuery_Click);
            // 
            // toolStripButtonExportToExcelLib
            // 
            this.toolStripButtonExportToExcelLib.AutoSize = false;
            this.toolStripButtonExportToExcelLib.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonExportToExcelLib.Image = global::SoldaLin.Resource.Excel;
            this.toolStripButtonExportToExcelLib.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonExportToExcelLib.Name = "toolStripButtonExportToExcelLib";
            this.toolStripButtonExportToExcelLib.Size = new System.Drawing.Size(30, 22);
            this.toolStripButtonExportToExcelLib.Text = "Export to Excel";
            this.toolStripButtonExportToExcelLib.Click += new System.EventHandler(this.toolStripButtonExportToExcel_Click);
            // 
            // toolStripLabelTotalFoundProjAndFav
            // 
            this.toolStripLabelTotalFoundProjAndFav.Name = "toolStripLabelTotalFoundProjAndFav";
            this.toolStripLabelTotalFoundProjAndFav.Size = new System.Drawing.Size(96, 22);
            this.toolStripLabelTotalFoundProjAndFav.Text = "Devices Found: 0";
            // 
            // toolStripProjAndFavResults
            // 
            this.toolStripProjAndFavResults.AutoSize = false;
            this.toolStripProjAndFavResults.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripLabelTotalFoundProjAndFav,
            this.toolStripButtonAddProjAndFav,
            this.toolStripButtonConfigureProjAndFav,
            this.toolStripButtonMoveProjAndFav,
            this.toolStripButtonGoToProjAndFav,
            this.toolStripButtonReplaceProjAndFav,
            this.toolStripButtonAutoReplaceProjAndFav,
            this.toolStripButtonRerunQueryProjAndFav,
            this.toolStripButtonLastQueryProjFav,
            this.toolStripButtonSelectProjAndFav,
            this.toolStripButtonHideProjAndFav,
            this.toolStripButtonUnhideProjAndFav,
            this.toolStripButtonDeleteProjAndFav,
            this.toolStripButtonAddToFavoritesProjAndFav,
            this.toolStripButtonExportToExcelProjAndFav});
            this.toolStripProjAndFavResults.Location = new System.Drawing.Point(0, 0);
            this.toolStripProjAndFavResults.Name = "toolStripProjAndFavResults";
            this.toolStripProjAndFavResults.Size = new System.Drawing.Size(725, 25);
            this.toolStripProjAndFavResults.TabIndex = 1;
            this.toolStripProjAndFavResults.Text = "toolStrip2";
            this.toolStripProjAndFavResults.Visible = false;
            // 
            // toolStripButtonAddProjAndFav
            // 
            this.toolStripButtonAddProjAndFav.AutoSize = false;
            this.toolStripButtonAddProjAndFav.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonAddProjAndFav.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButtonAddProjAndFav.Image")));
            this.toolStripButtonAddProjAndFav.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonAddProjAndFav.Name = "toolStripButtonAddProjAndFav";
            this.toolStripButtonAddProjAndFav.Size = new System.Drawing.Size(30, 22);
            this.toolStripButtonAddProjAndFav.Text = "Add";
            this.toolStripButtonAddProjAndFav.Click += new System.EventHandler(this.ButtonAdd_Clicked);
            // 
            // toolStripButtonConfigureProjAndFav
            // 
            this.toolStripButtonConfigureProjAndFav.AutoSize = false;
            this.toolStripButtonConfigureProjAndFav.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonConfigureProjAndFav.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButtonConfigureProjAndFav.Image")));
            this.toolStripButtonConfigureProjAndFav.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonConfigureProjAndFav.Name = "toolStripButtonConfigureProjAndFav";
            this.toolStripButtonConfigureProjAndFav.Size = new System.Drawing.Size(30, 22);
            this.toolStripButtonConfigureProjAndFav.Text = "Configure";
            this.toolStripButtonConfigureProjAndFav.Click += new System.EventHandler(this.ButtonConfigure_Clicked);
            // 
            // toolStripButtonMoveProjAndFav
            // 
            this.toolStripButtonMoveProjAndFav.AutoSize = false;
            this.toolStripButtonMoveProjAndFav.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonMoveProjAndFav.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButtonMoveProjAndFav.Image")));
            this.toolStripButtonMoveProjAndFav.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonMoveProjAndFav.Name = "toolStripButtonMoveProjAndFav";
            this.toolStripButtonMoveProjAndFav.Size = new System.Drawing.Size(30, 22);
            this.toolStripButtonMoveProjAndFav.Text = "Move";
            this.toolStripButtonMoveProjAndFav.ToolTipText = "Move to new drawing";
            this.toolStripButtonMoveProjAndFav.Click += new System.EventHandler(this.toolStripButtonMoveProjAndFav_Click);
            // 
            // toolStripButtonGoToProjAndFav
            // 
            this.toolStripButtonGoToProjAndFav.AutoSize = false;
            this.toolStripButtonGoToProjAndFav.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonGoToProjAndFav.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButtonGoToProjAndFav.Image")));
            this.toolStripButtonGoToProjAndFav.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonGoToProjAndFav.Name = "toolStripButtonGoToProjAndFav";
            this.toolStripButtonGoToProjAndFav.Size = new System.Drawing.Size(30, 22);
            this.toolStripButtonGoToProjAndFav.Text = "Go to";
            this.toolStripButtonGoToProjAndFav.Click += new System.EventHandler(this.toolStripButtonGoToProjAndFav_Click);
            // 
            // toolStripButtonReplaceProjAndFav
            // 
            this.toolStripButtonReplaceProjAndFav.AutoSize = false;
            this.toolStripButtonReplaceProjAndFav.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonReplaceProjAndFav.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButtonReplaceProjAndFav.Image")));
            this.toolStripButtonReplaceProjAndFav.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonReplaceProjAndFav.Name = "toolStripButtonReplaceProjAndFav";
            this.toolStripButtonReplaceProjAndFav.Size = new System.Drawing.Size(30, 22);
            this.toolStripButtonReplaceProjAndFav.Text = "Replace";
            this.toolStripButtonReplaceProjAndFav.Click += new System.EventHandler(this.toolStripButtonReplaceProjAndFav_Click);
            // 
            // toolStripButtonAutoReplaceProjAndFav
            // 
            this.toolStripButtonAutoReplaceProjAndFav.AutoSize = false;
            this.toolStripButtonAutoReplaceProjAndFav.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonAutoReplaceProjAndFav.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButtonAutoReplaceProjAndFav.Image")));
            this.toolStripButtonAutoReplaceProjAndFav.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonAutoReplaceProjAndFav.Name = "toolStripButtonAutoReplaceProjAndFav";
            this.toolStripButtonAutoReplaceProjAndFav.Size = new System.Drawing.Size(23, 22);
            this.toolStripButtonAutoReplaceProjAndFav.Text = "Auto Replace";
            this.toolStripButtonAutoReplaceProjAndFav.Click += new System.EventHandler(this.toolStripButtonAutoReplaceProjAndFav_Click);
            // 
            // toolStripButtonRerunQueryProjAndFav
            // 
            this.toolStripButtonRerunQueryProjAndFav.AutoSize = false;
            this.toolStripButtonRerunQueryProjAndFav.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonRerunQueryProjAndFav.Image = global::SoldaLin.Resource.refresh;
            this.toolStripButtonRerunQueryProjAndFav.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonRerunQueryProjAndFav.Name = "toolStripButtonRerunQueryProjAndFav";
            this.toolStripButtonRerunQueryProjAndFav.Size = new System.Drawing.Size(23, 22);
            this.toolStripButtonRerunQueryProjAndFav.Text = "Rerun Query";
            this.toolStripButtonRerunQueryProjAndFav.Click += new System.EventHandler(this.toolStripButtonRerunQueryProjAndFav_Click);
            // 
            // toolStripButtonLastQueryProjFav
            // 
            this.toolStripButtonLastQueryProjFav.AutoSize = false;
            this.toolStripButtonLastQueryProjFav.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonLastQueryProjFav.Image = global::SoldaLin.Resource.lastquery;
            this.toolStripButtonLastQueryProjFav.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonLastQueryProjFav.Name = "toolStripButtonLastQueryProjFav";
            this.toolStripButtonLastQueryProjFav.Size = new System.Drawing.Size(23, 22);
            this.toolStripButtonLastQueryProjFav.Text = "Last Query";
            this.toolStripButtonLastQueryProjFav.Click += new System.EventHandler(this.toolStripButtonLastQuery_Click);
            // 
            // toolStripButtonSelectProjAndFav
            // 
            this.toolStripButtonSelectProjAndFav.AutoSize = false;
            this.toolStripButtonSelectProjAndFav.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonSelectProjAndFav.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButtonSelectProjAndFav.Image")));
            this.toolStripButtonSelectProjAndFav.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonSelectProjAndFav.Name = "toolStripButtonSelectProjAndFav";
            this.toolStripButtonSelectProjAndFav.Size = new System.Drawing.Size(30, 22);
            this.toolStripButtonSelectProjAndFav.Text = "Select";
            this.toolStripButtonSelectProjAndFav.ToolTipText = "Select from active drawing";
            this.toolStripButtonSelectProjAndFav.Click += new System.EventHandler(this.toolStripButtonSelectProjAndFav_Click);
            // 
            // toolStripButtonHideProjAndFav
            // 
            this.toolStripButtonHideProjAndFav.AutoSize = false;
            this.toolStripButtonHideProjAndFav.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonHideProjAndFav.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButtonHideProjAndFav.Image")));
            this.toolStripButtonHideProjAndFav.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonHideProjAndFav.Name = "toolStripButtonHideProjAndFav";
            this.toolStripButtonHideProjAndFav.Size = new System.Drawing.Size(30, 22);
            this.toolStripButtonHideProjAndFav.Text = "Hide";
            this.toolStripButtonHideProjAndFav.Click += new System.EventHandler(this.toolStripButtonHide_Click);
            // 
            // toolStripButtonUnhideProjAndFav
            // 
            this.toolStripButtonUnhideProjAndFav.AutoSize = false;
            this.toolStripButtonUnhideProjAndFav.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonUnhideProjAndFav.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButtonUnhideProjAndFav.Image")));
            this.toolStripButtonUnhideProjAndFav.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonUnhideProjAndFav.Name = "toolStripButtonUnhideProjAndFav";
            this.toolStripButtonUnhideProjAndFav.Size = new System.Drawing.Size(30, 22);
            this.toolStripButtonUnhideProjAndFav.Text = "Un-hide";
            this.toolStripButtonUnhideProjAndFav.Click += new System.EventHandler(this.toolStripButtonUnhide_Click);
            // 
            // toolStripButtonDeleteProjAndFav
            // 
            this.toolStripButtonDeleteProjAndFav.AutoSize = false;
            this.toolStripButtonDeleteProjAndFav.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonDeleteProjAndFav.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButtonDeleteProjAndFav.Image")));
            this.toolStripButtonDeleteProjAndFav.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonDeleteProjAndFav.Name = "toolStripButtonDeleteProjAndFav";
            this.toolStripButtonDeleteProjAndFav.Size = new System.Drawing.Size(30, 22);
            this.toolStripButtonDeleteProjAndFav.Text = "Delete";
            this.toolStripButtonDeleteProjAndFav.Click += new System.EventHandler(this.toolStripButtonDelete_Click);
            // 
            // toolStripButtonAddToFavoritesProjAndFav
            // 
            this.toolStripButtonAddToFavoritesProjAndFav.AutoSize = false;
            this.toolStripButtonAddToFavoritesProjAndFav.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonAddToFavoritesProjAndFav.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButtonAddToFavoritesProjAndFav.Image")));
            this.toolStripButtonAddToFavoritesProjAndFav.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonAddToFavoritesProjAndFav.Name = "toolStripButtonAddToFavoritesProjAndFav";
            this.toolStripButtonAddToFavoritesProjAndFav.Size = new System.Drawing.Size(30, 22);
            this.toolStripButtonAddToFavoritesProjAndFav.Text = "Add To Favorites";
            this.toolStripButtonAddToFavoritesProjAndFav.Click += new System.EventHandler(this.toolStripButtonAddToFavorites_Click);
            // 
            // toolStripButtonExportToExcelProjAndFav
            // 
            this.toolStripButtonExportToExcelProjAndFav.AutoSize = false;
            this.toolStripButtonExportToExcelProjAndFav.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonExportToExcelProjAndFav.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButtonExportToExcelProjAndFav.Image")));
            this.toolStripButtonExportToExcelProjAndFav.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonExportToExcelProjAndFav.Name = "toolStripButtonExportToExcelProjAndFav";
            this.toolStripButtonExportToExcelProjAndFav.Size = new System.Drawing.Size(30, 22);
            this.toolStripButtonExportToExcelProjAndFav.Text = "Export to Excel";
            this.toolStripButtonExportToExcelProjAndFav.ToolTipText = "Export to Excel";
            this.toolStripButtonExportToExcelProjAndFav.Click += new System.EventHandler(this.toolStripButtonExportToExcelProjAndFav_Click);
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnCount = 1;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.Controls.Add(this.toolStripLibResults, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.toolStripProjAndFavResults, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.ultraGridResults, 0, 1);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel1.Margin = new System.Windows.Forms.Padding(0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 2;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 25F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(725, 353);
            this.tableLayoutPanel1.TabIndex = 2;
            // 
            // ResultsGridCtrl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Controls.Add(this.tableLayoutPanel1);
            this.Margin = new System.Windows.Forms.Padding(0);
            this.Name = "ResultsGridCtrl";
            this.Size = new System.Drawing.Size(725, 353);
            this.Load += new System.EventHandler(this.ResultsGridCtrl_Load);
            ((System.ComponentModel.ISupportInitialize)(this.ultraGridResults)).EndInit();
            this.toolStripLibResults.ResumeLayout(false);
            this.toolStripLibResults.PerformLayout();
            this.toolStripProjAndFavResults.ResumeLayout(false);
            this.toolStripProjAndFavResults.PerformLayout();
            this.tableLayoutPanel1.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion

        private Infragistics.Win.UltraWinGrid.UltraGrid ultraGridResults;
        private System.Windows.Forms.ToolStrip toolStripLibResults;
        private System.Windows.Forms.ToolStrip toolStripProjAndFavResults;
        private System.Windows.Forms.ToolStripLabel toolStripLabelTotalFoundLib;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.ToolStripButton toolStripButtonAddLib;
        private System.Windows.Forms.ToolStripButton toolStripButtonConfigureLib;
        private System.Windows.Forms.ToolStripButton toolStripButtonReplaceSelectedDeviceLib;
        private System.Windows.Forms.ToolStripLabel toolStripLabelTotalFoundProjAndFav;
        private System.Windows.Forms.ToolStripButton toolStripButtonAddProjAndFav;
        private System.Windows.Forms.ToolStripButton toolStripButtonConfigureProjAndFav;
        private System.Windows.Forms.ToolStripButton toolStripButtonMoveProjAndFav;
        private System.Windows.Forms.ToolStripButton toolStripButtonGoToProjAndFav;
        private System.Windows.Forms.ToolStripButton toolStripButtonReplaceProjAndFav;
        private System.Windows.Forms.ToolStripButton toolStripButtonSelectProjAndFav;
        private System.Windows.Forms.ToolStripButton toolStripButtonHideProjAndFav;
        private System.Windows.Forms.ToolStripButton toolStripButtonUnhideProjAndFav;
        private System.Windows.Forms.ToolStripButton toolStripButtonDeleteProjAndFav;
        private System.Windows.Forms.ToolStripButton toolStripButtonAddToFavoritesProjAndFav;
        private System.Windows.Forms.ToolStripButton toolStripButtonExportToExcelLib;
        private System.Windows.Forms.ToolStripButton toolStripButtonExportToExcelProjAndFav;
        private System.Windows.Forms.ToolStripButton toolStripButtonAutoReplaceProjAndFav;
        private System.Windows.Forms.ToolStripButton toolStripButtonRerunQueryProjAndFav;
        private System.Windows.Forms.ToolStripButton toolStripButtonLastQueryLib;
        private System.Windows.Forms.ToolStripButton toolStripButtonLastQueryProjFav;
    }
}
