namespace ExchangeRates
{
    partial class FrmRates
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Label lblCurrencyRates;
        private Infragistics.Win.UltraWinGrid.UltraGrid ultraGridRates;
        private System.Windows.Forms.Button btnSave;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Label lblExchangeRatesSetOn;
        private System.Windows.Forms.Button btnUpdateRates;
        private System.Windows.Forms.Label lblSelectedCurrency;
        private System.Windows.Forms.ComboBox comboBoxRateSource;
        private System.Windows.Forms.Label lblLastCurrencyUpdate;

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
            Infragistics.Win.Appearance appearance10 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinGrid.UltraGridBand ultraGridBand3 = new Infragistics.Win.UltraWinGrid.UltraGridBand("Band 0", -1);
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn17 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Currency", -1, null, 0, Infragistics.Win.UltraWinGrid.SortIndicator.Ascending, false);
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn18 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Rate");
            Infragistics.Win.Appearance appearance5 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance2 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance3 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance11 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance12 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance6 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance7 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance8 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance9 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance4 = new Infragistics.Win.Appearance();
            this.lblCurrencyRates = new System.Windows.Forms.Label();
            this.ultraGridRates = new Infragistics.Win.UltraWinGrid.UltraGrid();
            this.btnSave = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.lblExchangeRatesSetOn = new System.Windows.Forms.Label();
            this.btnUpdateRates = new System.Windows.Forms.Button();
            this.lblSelectedCurrency = new System.Windows.Forms.Label();
            this.comboBoxRateSource = new System.Windows.Forms.ComboBox();
            this.lblLastCurrencyUpdate = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.ultraGridRates)).BeginInit();
            this.SuspendLayout();
            // 
            // lblCurrencyRates
            // 
            this.lblCurrencyRates.AutoSize = true;
            this.lblCurrencyRates.Location = new System.Drawing.Point(6, 9);
            this.lblCurrencyRates.Name = "lblCurrencyRates";
            this.lblCurrencyRates.Size = new System.Drawing.Size(120, 13);
            this.lblCurrencyRates.TabIndex = 8;
            this.lblCurrencyRates.Text = "Currency Rates Source:";
            // 
            // ultraGridRates
            // 
            this.ultraGridRates.BlockAreaSelection = false;
            this.ultraGridRates.BlockMouseDown = false;
            appearance10.BackColor = System.Drawing.SystemColors.Window;
            appearance10.BorderColor = System.Drawing.SystemColors.InactiveCaption;
            this.ultraGridRates.DisplayLayout.Appearance = appearance10;
            this.ultraGridRates.DisplayLayout.AutoFitStyle = Infragistics.Win.UltraWinGrid.AutoFitStyle.ResizeAllColumns;
            ultraGridColumn17.AutoCompleteMode = Infragistics.Win.AutoCompleteMode.Append;
            ultraGridColumn17.Header.VisiblePosition = 0;
            ultraGridColumn17.Width = 131;
            ultraGridColumn18.AutoCompleteMode = Infragistics.Win.AutoCompleteMode.Append;
            ultraGridColumn18.Header.VisiblePosition = 1;
            ultraGridColumn18.Width = 151;
            ultraGridBand3.Columns.AddRange(new object[] {
            ultraGridColumn17,
            ultraGridColumn18});
            this.ultraGridRates.DisplayLayout.BandsSerializer.Add(ultraGridBand3);
            this.ultraGridRates.DisplayLayout.BorderStyle = Infragistics.Win.UIElementBorderStyle.Dotted;
            this.ultraGridRates.DisplayLayout.CaptionVisible = Infragistics.Win.DefaultableBoolean.False;
            this.ultraGridRates.DisplayLayout.EmptyRowSettings.Style = Infragistics.Win.UltraWinGrid.EmptyRowStyle.ExtendFirstCell;
            appearance5.BackColor = System.Drawing.SystemColors.ActiveBorder;
            appearance5.BackColor2 = System.Drawing.SystemColors.ControlDark;
            appearance5.BackGradientStyle = Infragistics.Win.GradientStyle.Horizontal;
            appearance5.BorderColor = System.Drawing.SystemColors.Window;
            this.ultraGridRates.DisplayLayout.GroupByBox.Appearance = appearance5;
            appearance2.ForeColor = System.Drawing.SystemColors.GrayText;
            this.ultraGridRates.DisplayLayout.GroupByBox.BandLabelAppearance = appearance2;
            this.ultraGridRates.DisplayLayout.GroupByBox.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
            appearance3.BackColor = System.Drawing.SystemColors.ControlLightLight;
            appearance3.BackColor2 = System.Drawing.SystemColors.Control;
            appearance3.BackGradientStyle = Infragistics.Win.GradientStyle.Vertical;
            appearance3.ForeColor = System.Drawing.SystemColors.GrayText;
            this.ultraGridRates.DisplayLayout.GroupByBox.PromptAppearance = appearance3;
            this.ultraGridRates.DisplayLayout.MaxColScrollRegions = 1;
            this.ultraGridRates.DisplayLayout.MaxRowScrollRegions = 1;
            appearance11.BackColor = System.Drawing.SystemColors.Window;
            appearance11.ForeColor = System.Drawing.SystemColors.WindowText;
            this.ultraGridRates.DisplayLayout.Override.ActiveCellAppearance = appearance11;
            this.ultraGridRates.DisplayLayout.Override.AllowAddNew = Infragistics.Win.UltraWinGrid.AllowAddNew.No;
            this.ultraGridRates.DisplayLayout.Override.AllowColMoving = Infragistics.Win.UltraWinGrid.AllowColMoving.NotAllowed;
            this.ultraGridRates.DisplayLayout.Override.AllowColSwapping = Infragistics.Win.UltraWinGrid.AllowColSwapping.NotAllowed;
            this.ultraGridRates.DisplayLayout.Override.AllowDelete = Infragistics.Win.DefaultableBoolean.False;
            this.ultraGridRates.DisplayLayout.Override.AllowRowFiltering = Infragistics.Win.DefaultableBoolean.True;
            this.ultraGridRates.DisplayLayout.Override.AllowRowSummaries = Infragistics.Win.UltraWinGrid.AllowRowSummaries.False;
            this.ultraGridRates.DisplayLayout.Override.AllowUpdate = Infragistics.Win.DefaultableBoolean.True;
            this.ultraGridRates.DisplayLayout.Override.BorderStyleCell = Infragistics.Win.UIElementBorderStyle.Dotted;
            this.ultraGridRates.DisplayLayout.Override.BorderStyleRow = Infragistics.Win.UIElementBorderStyle.Dotted;
            appearance12.BackColor = System.Drawing.SystemColors.Window;
            this.ultraGridRates.DisplayLayout.Override.CardAreaAppearance = appearance12;
            this.ultraGridRates.DisplayLayout.Override.CellClickAction = Infragistics.Win.UltraWinGrid.CellClickAction.EditAndSelectText;
            this.ultraGridRates.DisplayLayout.Override.CellPadding = 0;
            this.ultraGridRates.DisplayLayout.Override.FilterUIType = Infragistics.Win.UltraWinGrid.FilterUIType.HeaderIcons;
            this.ultraGridRates.DisplayLayout.Override.FixedRowIndicator = Infragistics.Win.UltraWinGrid.FixedRowIndicator.None;
            appearance6.BackColor = System.Drawing.SystemColors.Control;
            appearance6.BackColor2 = System.Drawing.SystemColors.ControlDark;
            appearance6.BackGradientAlignment = Infragistics.Win.GradientAlignment.Element;
            appearance6.BackGradientStyle = Infragistics.Win.GradientStyle.Vertical;
            appearance6.BorderColor = System.Drawing.SystemColors.Window;
            this.ultraGridRates.DisplayLayout.Override.GroupByRowAppearance = appearance6;
            appearance7.TextHAlignAsString = "Center";
            this.ultraGridRates.DisplayLayout.Override.HeaderAppearance = appearance7;
            this.ultraGridRates.DisplayLayout.Override.HeaderClickAction = Infragistics.Win.UltraWinGrid.HeaderClickAction.SortSingle;
            this.ultraGridRates.DisplayLayout.Override.HeaderStyle = Infragistics.Win.HeaderStyle.WindowsXPCommand;
            this.ultraGridRates.DisplayLayout.Override.MergedCellStyle = Infragistics.Win.UltraWinGrid.MergedCellStyle.Always;
            appearance8.BackColor = System.Drawing.SystemColors.Window;
            appearance8.BorderColor = System.Drawing.Color.Silver;
            this.ultraGridRates.DisplayLayout.Override.RowAppearance = appearance8;
            this.ultraGridRates.DisplayLayout.Override.RowSelectors = Infragistics.Win.DefaultableBoolean.False;
            this.ultraGridRates.DisplayLayout.Override.RowSizing = Infragistics.Win.UltraWinGrid.RowSizing.Fixed;
            appearance9.BackColor = System.Drawing.SystemColors.Window;
            appearance9.ForeColor = System.Drawing.SystemColors.WindowText;
            this.ultraGridRates.DisplayLayout.Override.SelectedCellAppearance = appearance9;
            this.ultraGridRates.DisplayLayout.Override.SelectTypeCell = Infragistics.Win.UltraWinGrid.SelectType.Single;
            this.ultraGridRates.DisplayLayout.Override.SelectTypeCol = Infragistics.Win.UltraWinGrid.SelectType.None;
            this.ultraGridRates.DisplayLayout.Override.SelectTypeRow = Infragistics.Win.UltraWinGrid.SelectType.None;
            this.ultraGridRates.DisplayLayout.Override.SummaryDisplayArea = Infragistics.Win.UltraWinGrid.SummaryDisplayAreas.None;
            appearance4.BackColor = System.Drawing.SystemColors.ControlLight;
            this.ultraGridRates.DisplayLayout.Override.TemplateAddRowAppearance = appearance4;
            this.ultraGridRates.DisplayLayout.ScrollBounds = Infragistics.Win.UltraWinGrid.ScrollBounds.ScrollToLastItem;
            this.ultraGridRates.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ultraGridRates.Location = new System.Drawing.Point(6, 48);
            this.ultraGridRates.Margin = new System.Windows.Forms.Padding(0, 3, 0, 0);
            this.ultraGridRates.Name = "ultraGridRates";
            this.ultraGridRates.Size = new System.Drawing.Size(284, 128);
            this.ultraGridRates.TabIndex = 2;
            this.ultraGridRates.Text = "ultraGridRates";
            this.ultraGridRates.InitializeLayout += new Infragistics.Win.UltraWinGrid.InitializeLayoutEventHandler(this.ultraGridRates_InitializeLayout);
            this.ultraGridRates.CellChange += new Infragistics.Win.UltraWinGrid.CellEventHandler(this.ultraGridRates_CellChange);
            this.ultraGridRates.BeforeEnterEditMode += new System.ComponentModel.CancelEventHandler(this.ultraGridRates_BeforeEnterEditMode);
            // 
            // btnSave
            // 
            this.btnSave.Location = new System.Drawing.Point(132, 240);
            this.btnSave.Name = "btnSave";
            this.btnSave.Size = new System.Drawing.Size(75, 23);
            this.btnSave.TabIndex = 8;
            this.btnSave.Text = "Save";
            this.btnSave.UseVisualStyleBackColor = true;
            this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Location = new System.Drawing.Point(216, 240);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 7;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // lblExchangeRatesSetOn
            // 
            this.lblExchangeRatesSetOn.AutoSize = true;
            this.lblExchangeRatesSetOn.Location = new System.Drawing.Point(6, 184);
            this.lblExchangeRatesSetOn.Name = "lblExchangeRatesSetOn";
            this.lblExchangeRatesSetOn.Size = new System.Drawing.Size(183, 13);
            this.lblExchangeRatesSetOn.TabIndex = 12;
            this.lblExchangeRatesSetOn.Text = "Exchange rates were last updated on";
            // 
            // btnUpdateRates
            // 
            this.btnUpdateRates.Location = new System.Drawing.Point(9, 240);
            this.btnUpdateRates.Name = "btnUpdateRates";
            this.btnUpdateRates.Size = new System.Drawing.Size(81, 23);
            this.btnUpdateRates.TabIndex = 13;
            this.btnUpdateRates.Text = "Update Rates";
            this.btnUpdateRates.UseVisualStyleBackColor = true;
            this.btnUpdateRates.Click += new System.EventHandler(this.btnUpdateRates_Click);
            // 
            // lblSelectedCurrency
            // 
            this.lblSelectedCurrency.AutoSize = true;
            this.lblSelectedCurrency.Location = new System.Drawing.Point(6, 28);
            this.lblSelectedCurrency.Name = "lblSelectedCurrency";
            this.lblSelectedCurrency.Size = new System.Drawing.Size(96, 13);
            this.lblSelectedCurrency.TabIndex = 14;
            this.lblSelectedCurrency.Text = "Exchange rates for";
            // 
            // comboBoxRateSource
            // 
            this.comboBoxRateSource.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxRateSource.FormattingEnabled = true;
            this.comboBoxRateSource.Location = new System.Drawing.Point(132, 6);
            this.comboBoxRateSource.Name = "comboBoxRateSource";
            this.comboBoxRateSource.Size = new System.Drawing.Size(130, 21);
            this.comboBoxRateSource.TabIndex = 15;
            // 
            // lblLastCurrencyUpdate
            // 
            this.lblLastCurrencyUpdate.AutoSize = true;
            this.lblLastCurrencyUpdate.Location = new System.Drawing.Point(6, 207);
            this.lblLastCurrencyUpdate.Name = "lblLastCurrencyUpdate";
            this.lblLastCurrencyUpdate.Size = new System.Drawing.Size(167, 13);
            this.lblLastCurrencyUpdate.TabIndex = 16;
            this.lblLastCurrencyUpdate.Text = "Last currency update occurred on";
            // 
            // FrmRates
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(303, 275);
            this.Controls.Add(this.lblLastCurrencyUpdate);
            this.Controls.Add(this.comboBoxRateSource);
            this.Controls.Add(this.lblSelectedCurrency);
            this.Controls.Add(this.ultraGridRates);
            this.Controls.Add(this.btnUpdateRates);
            this.Controls.Add(this.lblExchangeRatesSetOn);
            this.Controls.Add(this.btnSave);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.lblCurrencyRates);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.HelpButton = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FrmRates";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Update Currency Rates";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FrmRates_FormClosing);
            this.Load += new System.EventHandler(this.FrmRates_Load);
            this.HelpRequested += new System.Windows.Forms.HelpEventHandler(this.FrmRates_HelpRequested);
            ((System.ComponentModel.ISupportInitialize)(this.ultraGridRates)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
