namespace SoldaLin
{
    partial class DrawingAttrsControl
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
           this.components = new System.ComponentModel.Container();
           Infragistics.Win.Appearance appearance7 = new Infragistics.Win.Appearance();
           Infragistics.Win.Appearance appearance8 = new Infragistics.Win.Appearance();
           Infragistics.Win.Appearance appearance9 = new Infragistics.Win.Appearance();
           Infragistics.Win.Appearance appearance10 = new Infragistics.Win.Appearance();
           Infragistics.Win.Appearance appearance11 = new Infragistics.Win.Appearance();
           Infragistics.Win.Appearance appearance12 = new Infragistics.Win.Appearance();
           Infragistics.Win.Appearance appearance13 = new Infragistics.Win.Appearance();
           Infragistics.Win.Appearance appearance14 = new Infragistics.Win.Appearance();
           Infragistics.Win.Appearance appearance15 = new Infragistics.Win.Appearance();
           Infragistics.Win.Appearance appearance16 = new Infragistics.Win.Appearance();
           this.label1 = new System.Windows.Forms.Label();
           this.buttonAddAttr = new System.Windows.Forms.Button();
           this.buttonRemoveAttr = new System.Windows.Forms.Button();
           this.ultraGridDrawingAttrs = new Infragistics.Win.UltraWinGrid.UltraGrid();
           this.panelDrawingAttrs = new System.Windows.Forms.Panel();
           this.roComboBoxAttrGroups = new ZenviNo.RoComboBox( this.components );
           this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
           this.tableLayoutPanel2 = new System.Windows.Forms.TableLayoutPanel();
           this.panel1 = new System.Windows.Forms.Panel();
           ((System.ComponentModel.ISupportInitialize)(this.ultraGridDrawingAttrs)).BeginInit();
           this.tableLayoutPanel1.SuspendLayout();
           this.tableLayoutPanel2.SuspendLayout();
           this.panel1.SuspendLayout();
           this.SuspendLayout();
           // 
           // label1
           // 
           this.label1.AutoSize = true;
           this.label1.Location = new System.Drawing.Point( 3, 10 );
           this.label1.Name = "label1";
           this.label1.Size = new System.Drawing.Size( 79, 13 );
           this.label1.TabIndex = 0;
           this.label1.Text = "Attribute group:";
           // 
           // buttonAddAttr
           // 
           this.buttonAddAttr.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
           this.buttonAddAttr.Location = new System.Drawing.Point( 232, 3 );
           this.buttonAddAttr.Name = "buttonAddAttr";
           this.buttonAddAttr.Size = new System.Drawing.Size( 90, 23 );
           this.buttonAddAttr.TabIndex = 3;
           this.buttonAddAttr.Text = "Add Attribute...";
           this.buttonAddAttr.UseVisualStyleBackColor = true;
           this.buttonAddAttr.Click += new System.EventHandler( this.buttonAddAttr_Click );
           // 
           // buttonRemoveAttr
           // 
           this.buttonRemoveAttr.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
           this.buttonRemoveAttr.Enabled = false;
           this.buttonRemoveAttr.Location = new System.Drawing.Point( 332, 3 );
           this.buttonRemoveAttr.Name = "buttonRemoveAttr";
           this.buttonRemoveAttr.Size = new System.Drawing.Size( 90, 23 );
           this.buttonRemoveAttr.TabIndex = 4;
           this.buttonRemoveAttr.Text = "Remove";
           this.buttonRemoveAttr.UseVisualStyleBackColor = true;
           this.buttonRemoveAttr.Click += new System.EventHandler( this.buttonRemoveAttr_Click );
           // 
           // ultraGridDrawingAttrs
           // 
           this.ultraGridDrawingAttrs.BlockAreaSelection = false;
           this.ultraGridDrawingAttrs.BlockMouseDown = false;
           appearance7.BackColor = System.Drawing.SystemColors.Control;
           appearance7.BorderColor = System.Drawing.SystemColors.ControlDarkDark;
           this.ultraGridDrawingAttrs.DisplayLayout.Appearance = appearance7;
           this.ultraGridDrawingAttrs.DisplayLayout.AutoFitStyle = Infragistics.Win.UltraWinGrid.AutoFitStyle.ResizeAllColumns;
           this.ultraGridDrawingAttrs.DisplayLayout.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
           this.ultraGridDrawingAttrs.DisplayLayout.CaptionVisible = Infragistics.Win.DefaultableBoolean.False;
           this.ultraGridDrawingAttrs.DisplayLayout.EmptyRowSettings.Style = Infragistics.Win.UltraWinGrid.EmptyRowStyle.ExtendFirstCell;
           appearance8.BackColor = System.Drawing.SystemColors.ActiveBorder;
           appearance8.BackColor2 = System.Drawing.SystemColors.ControlDark;
           appearance8.BackGradientStyle = Infragistics.Win.GradientStyle.Vertical;
           appearance8.BorderColor = System.Drawing.SystemColors.Window;
           this.ultraGridDrawingAttrs.DisplayLayout.GroupByBox.Appearance = appearance8;
           appearance9.ForeColor = System.Drawing.SystemColors.GrayText;
           this.ultraGridDrawingAttrs.DisplayLayout.GroupByBox.BandLabelAppearance = appearance9;
           this.ultraGridDrawingAttrs.DisplayLayout.GroupByBox.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
           appearance10.BackColor = System.Drawing.SystemColors.ControlLightLight;
           appearance10.BackColor2 = System.Drawing.SystemColors.Control;
           appearance10.BackGradientStyle = Infragistics.Win.GradientStyle.Horizontal;
           appearance10.ForeColor = System.Drawing.SystemColors.GrayText;
           this.ultraGridDrawingAttrs.DisplayLayout.GroupByBox.PromptAppearance = appearance10;
           this.ultraGridDrawingAttrs.DisplayLayout.MaxColScrollRegions = 1;
           this.ultraGridDrawingAttrs.DisplayLayout.MaxRowScrollRegions = 1;
           appearance11.BackColor = System.Drawing.SystemColors.Window;
           appearance11.BorderColor = System.Drawing.SystemColors.ControlDarkDark;
           this.ultraGridDrawingAttrs.DisplayLayout.Override.ActiveCellAppearance = appearance11;
           this.ultraGridDrawingAttrs.DisplayLayout.Override.AllowAddNew = Infragistics.Win.UltraWinGrid.AllowAddNew.No;
           this.ultraGridDrawingAttrs.DisplayLayout.Override.AllowColMoving = Infragistics.Win.UltraWinGrid.AllowColMoving.NotAllowed;
           this.ultraGridDrawingAttrs.DisplayLayout.Override.AllowColSwapping = Infragistics.Win.UltraWinGrid.AllowColSwapping.NotAllowed;
           this.ultraGridDrawingAttrs.DisplayLayout.Override.AllowDelete = Infragistics.Win.DefaultableBoolean.False;
           this.ultraGridDrawingAttrs.DisplayLayout.Override.AllowRowFiltering = Infragistics.Win.DefaultableBoolean.False;
           this.ultraGridDrawingAttrs.DisplayLayout.Override.AllowRowSummaries = Infragistics.Win.UltraWinGrid.AllowRowSummaries.False;
           this.ultraGridDrawingAttrs.DisplayLayout.Override.AllowUpdate = Infragistics.Win.DefaultableBoolean.True;
           this.ultraGridDrawingAttrs.DisplayLayout.Override.BorderStyleCell = Infragistics.Win.UIElementBorderStyle.Solid;
           this.ultraGridDrawingAttrs.DisplayLayout.Override.BorderStyleRow = Infragistics.Win.UIElementBorderStyle.Solid;
           appearance12.BackColor = System.Drawing.SystemColors.Window;
           this.ultraGridDrawingAttrs.DisplayLayout.Override.CardAreaAppearance = appearance12;
           this.ultraGridDrawingAttrs.DisplayLayout.Override.CellClickAction = Infragistics.Win.UltraWinGrid.CellClickAction.Edit;
           this.ultraGridDrawingAttrs.DisplayLayout.Override.CellPadding = 0;
           this.ultraGridDrawingAttrs.DisplayLayout.Override.FilterUIType = Infragistics.Win.UltraWinGrid.FilterUIType.FilterRow;
           this.ultraGridDrawingAttrs.DisplayLayout.Override.FixedRowIndicator = Infragistics.Win.UltraWinGrid.FixedRowIndicator.None;
           appearance13.BackColor = System.Drawing.SystemColors.Control;
           appearance13.BackColor2 = System.Drawing.SystemColors.ControlDark;
           appearance13.BackGradientAlignment = Infragistics.Win.GradientAlignment.Element;
           appearance13.BackGradientStyle = Infragistics.Win.GradientStyle.Horizontal;
           appearance13.BorderColor = System.Drawing.SystemColors.Window;
           this.ultraGridDrawingAttrs.DisplayLayout.Override.GroupByRowAppearance = appearance13;
           appearance14.TextHAlignAsString = "Center";
           this.ultraGridDrawingAttrs.DisplayLayout.Override.HeaderAppearance = appearance14;
           this.ultraGridDrawingAttrs.DisplayLayout.Override.HeaderClickAction = Infragistics.Win.UltraWinGrid.HeaderClickAction.SortSingle;
           this.ultraGridDrawingAttrs.DisplayLayout.Override.HeaderStyle = Infragistics.Win.HeaderStyle.WindowsXPCommand;
           this.ultraGridDrawingAttrs.DisplayLayout.Override.MergedCellStyle = Infragistics.Win.UltraWinGrid.MergedCellStyle.Always;
           appearance15.BackColor = System.Drawing.SystemColors.Window;
           appearance15.BorderColor = System.Drawing.SystemColors.ControlDarkDark;
           this.ultraGridDrawingAttrs.DisplayLayout.Override.RowAppearance = appearance15;
           this.ultraGridDrawingAttrs.DisplayLayout.Override.CellAppearance = appearance15;
           this.ultraGridDrawingAttrs.DisplayLayout.Override.RowSelectors = Infragistics.Win.DefaultableBoolean.True;
           this.ultraGridDrawingAttrs.DisplayLayout.Override.RowSizing = Infragistics.Win.UltraWinGrid.RowSizing.Fixed;
           this.ultraGridDrawingAttrs.DisplayLayout.Override.SelectTypeCell = Infragistics.Win.UltraWinGrid.SelectType.Single;
           this.ultraGridDrawingAttrs.DisplayLayout.Override.SelectTypeCol = Infragistics.Win.UltraWinGrid.SelectType.None;
           this.ultraGridDrawingAttrs.DisplayLayout.Override.SelectTypeRow = Infragistics.Win.UltraWinGrid.SelectType.Single;
           this.ultraGridDrawingAttrs.DisplayLayout.Override.SummaryDisplayArea = Infragistics.Win.UltraWinGrid.SummaryDisplayAreas.None;
           appearance16.BackColor = System.Drawing.SystemColors.ControlLight;
           this.ultraGridDrawingAttrs.DisplayLayout.Override.TemplateAddRowAppearance = appearance16;
           this.ultraGridDrawingAttrs.DisplayLayout.ScrollBounds = Infragistics.Win.UltraWinGrid.ScrollBounds.ScrollToFill;
           this.ultraGridDrawingAttrs.Dock = System.Windows.Forms.DockStyle.Top;
           this.ultraGridDrawingAttrs.Font = new System.Drawing.Font( "Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)) );
           this.ultraGridDrawingAttrs.Location = new System.Drawing.Point( 0, 0 );
           this.ultraGridDrawingAttrs.Margin = new System.Windows.Forms.Padding( 0 );
           this.ultraGridDrawingAttrs.Name = "ultraGridDrawingAttrs";
           this.ultraGridDrawingAttrs.Size = new System.Drawing.Size( 417, 242 );
           this.ultraGridDrawingAttrs.TabIndex = 0;
           this.ultraGridDrawingAttrs.AfterSelectChange += new Infragistics.Win.UltraWinGrid.AfterSelectChangeEventHandler( this.ultraGridDrawingAttrs_AfterSelectChange );
           this.ultraGridDrawingAttrs.BeforeCellDeactivate += new System.ComponentModel.CancelEventHandler( this.ultraGridDrawingAttrs_BeforeCellDeactivate );
           this.ultraGridDrawingAttrs.BeforeRowsDeleted += new Infragistics.Win.UltraWinGrid.BeforeRowsDeletedEventHandler( this.ultraGridDrawingAttrs_BeforeRowsDeleted );
           // 
           // panelDrawingAttrs
           // 
           this.panelDrawingAttrs.Dock = System.Windows.Forms.DockStyle.Fill;
           this.panelDrawingAttrs.Location = new System.Drawing.Point( 7, 44 );
           this.panelDrawingAttrs.Margin = new System.Windows.Forms.Padding( 7, 3, 7, 3 );
           this.panelDrawingAttrs.Name = "panelDrawingAttrs";
           this.panelDrawingAttrs.Size = new System.Drawing.Size( 417, 242 );
           this.panelDrawingAttrs.TabIndex = 5;
           // 
           // roComboBoxAttrGroups
           // 
           this.roComboBoxAttrGroups.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
           this.roComboBoxAttrGroups.FormattingEnabled = true;
           this.roComboBoxAttrGroups.Location = new System.Drawing.Point( 88, 7 );
           this.roComboBoxAttrGroups.Name = "roComboBoxAttrGroups";
           this.roComboBoxAttrGroups.Size = new System.Drawing.Size( 165, 21 );
           this.roComboBoxAttrGroups.TabIndex = 6;
           this.roComboBoxAttrGroups.SelectedIndexChanged += new System.EventHandler( this.roComboBoxAttrGroups_SelectedIndexChanged );
           // 
           // tableLayoutPanel1
           // 
           this.tableLayoutPanel1.ColumnCount = 1;
           this.tableLayoutPanel1.ColumnStyles.Add( new System.Windows.Forms.ColumnStyle( System.Windows.Forms.SizeType.Percent, 100F ) );
           this.tableLayoutPanel1.ColumnStyles.Add( new System.Windows.Forms.ColumnStyle( System.Windows.Forms.SizeType.Absolute, 20F ) );
           this.tableLayoutPanel1.ColumnStyles.Add( new System.Windows.Forms.ColumnStyle( System.Windows.Forms.SizeType.Absolute, 20F ) );
           this.tableLayoutPanel1.Controls.Add( this.tableLayoutPanel2, 0, 2 );
           this.tableLayoutPanel1.Controls.Add( this.panel1, 0, 0 );
           this.tableLayoutPanel1.Controls.Add( this.panelDrawingAttrs, 0, 1 );
           this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
           this.tableLayoutPanel1.Location = new System.Drawing.Point( 0, 0 );
           this.tableLayoutPanel1.Name = "tableLayoutPanel1";
           this.tableLayoutPanel1.RowCount = 3;
           this.tableLayoutPanel1.RowStyles.Add( new System.Windows.Forms.RowStyle( System.Windows.Forms.SizeType.Absolute, 41F ) );
           this.tableLayoutPanel1.RowStyles.Add( new System.Windows.Forms.RowStyle( System.Windows.Forms.SizeType.Percent, 100F ) );
           this.tableLayoutPanel1.RowStyles.Add( new System.Windows.Forms.RowStyle( System.Windows.Forms.SizeType.Absolute, 35F ) );
           this.tableLayoutPanel1.Size = new System.Drawing.Size( 431, 324 );
           this.tableLayoutPanel1.TabIndex = 7;
           // 
           // tableLayoutPanel2
           // 
           this.tableLayoutPanel2.ColumnCount = 3;
           this.tableLayoutPanel2.ColumnStyles.Add( new System.Windows.Forms.ColumnStyle( System.Windows.Forms.SizeType.Percent, 100F ) );
           this.tableLayoutPanel2.ColumnStyles.Add( new System.Windows.Forms.ColumnStyle( System.Windows.Forms.SizeType.Absolute, 100F ) );
           this.tableLayoutPanel2.ColumnStyles.Add( new System.Windows.Forms.ColumnStyle( System.Windows.Forms.SizeType.Absolute, 100F ) );
           this.tableLayoutPanel2.Controls.Add( this.buttonRemoveAttr, 2, 0 );
           this.tableLayoutPanel2.Controls.Add( this.buttonAddAttr, 1, 0 );
           this.tableLayoutPanel2.Dock = System.Windows.Forms.DockStyle.Fill;
           this.tableLayoutPanel2.Location = new System.Drawing.Point( 3, 292 );
           this.tableLayoutPanel2.Name = "tableLayoutPanel2";
           this.tableLayoutPanel2.RowCount = 1;
           this.tableLayoutPanel2.RowStyles.Add( new System.Windows.Forms.RowStyle( System.Windows.Forms.SizeType.Percent, 100F ) );
           this.tableLayoutPanel2.Size = new System.Drawing.Size( 425, 29 );
           this.tableLayoutPanel2.TabIndex = 0;
           // 
           // panel1
           // 
           this.panel1.Controls.Add( this.label1 );
           this.panel1.Controls.Add( this.roComboBoxAttrGroups );
           this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
           this.panel1.Location = new System.Drawing.Point( 3, 3 );
           this.panel1.Name = "panel1";
           this.panel1.Size = new System.Drawing.Size( 425, 35 );
           this.panel1.TabIndex = 0;
           // 
           // DrawingAttrsControl
           // 
           this.AutoScaleDimensions = new System.Drawing.SizeF( 6F, 13F );
           this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
           this.AutoSize = true;
           this.BackColor = System.Drawing.SystemColors.Control;
           this.Controls.Add( this.tableLayoutPanel1 );
           this.Name = "DrawingAttrsControl";
           this.Size = new System.Drawing.Size( 431, 324 );
           ((System.ComponentModel.ISupportInitialize)(this.ultraGridDrawingAttrs)).EndInit();
           this.tableLayoutPanel1.ResumeLayout( false );
           this.tableLayoutPanel2.ResumeLayout( false );
           this.panel1.ResumeLayout( false );
           this.panel1.PerformLayout();
           this.ResumeLayout( false );

        }

       #endregion
       
       private System.Windows.Forms.Label label1;
       private System.Windows.Forms.Button buttonAddAttr;
       private System.Windows.Forms.Button buttonRemoveAttr;
       private Infragistics.Win.UltraWinGrid.UltraGrid ultraGridDrawingAttrs;
       private System.Windows.Forms.Panel panelDrawingAttrs;
       private ZenviNo.RoComboBox roComboBoxAttrGroups;
       private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
       private System.Windows.Forms.Panel panel1;
       private System.Windows.Forms.TableLayoutPanel tableLayoutPanel2;
    }
}
