namespace CDSGUI
{
    partial class SearchForm
    {
        private System.ComponentModel.IContainer components = null;
        
        #region Windows Form Designer generated code
        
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
            Infragistics.Win.UltraWinGrid.UltraGridBand ultraGridBand1 = new Infragistics.Win.UltraWinGrid.UltraGridBand("", -1);
            this.dataGridViewSearchResult = new Infragistics.Win.UltraWinGrid.UltraGrid();
            this.pnlGrid = new System.Windows.Forms.Panel();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.buttonOK = new System.Windows.Forms.Button();
            this.pnlBottom = new System.Windows.Forms.Panel();
            this.btnSearch = new System.Windows.Forms.Button();
            this.pnlSearchInput = new System.Windows.Forms.Panel();
            this.tbCity = new System.Windows.Forms.TextBox();
            this.lblCity = new System.Windows.Forms.Label();
            this.tbAddressLine = new System.Windows.Forms.TextBox();
            this.tbPartyName = new System.Windows.Forms.TextBox();
            this.tbPostalCode = new System.Windows.Forms.TextBox();
            this.cbState = new System.Windows.Forms.ComboBox();
            this.cbCountry = new System.Windows.Forms.ComboBox();
            this.lblPostalCode = new System.Windows.Forms.Label();
            this.lblState = new System.Windows.Forms.Label();
            this.lblCountry = new System.Windows.Forms.Label();
            this.lblAddressLine = new System.Windows.Forms.Label();
            this.lblCustomerName = new System.Windows.Forms.Label();
            this.m_newCustomerButton = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewSearchResult)).BeginInit();
            this.pnlGrid.SuspendLayout();
            this.pnlBottom.SuspendLayout();
            this.pnlSearchInput.SuspendLayout();
            this.SuspendLayout();
            // 
            // dataGridViewSearchResult
            // 
            this.dataGridViewSearchResult.DisplayLayout.AutoFitStyle = Infragistics.Win.UltraWinGrid.AutoFitStyle.ResizeAllColumns;
            ultraGridBand1.Override.CellClickAction = Infragistics.Win.UltraWinGrid.CellClickAction.RowSelect;
            this.dataGridViewSearchResult.DisplayLayout.BandsSerializer.Add(ultraGridBand1);
            this.dataGridViewSearchResult.DisplayLayout.Override.AllowColMoving = Infragistics.Win.UltraWinGrid.AllowColMoving.NotAllowed;
            this.dataGridViewSearchResult.DisplayLayout.Override.AllowColSwapping = Infragistics.Win.UltraWinGrid.AllowColSwapping.NotAllowed;
            this.dataGridViewSearchResult.DisplayLayout.Override.ColumnSizingArea = Infragistics.Win.UltraWinGrid.ColumnSizingArea.EntireColumn;
            this.dataGridViewSearchResult.DisplayLayout.Override.RowSelectors = Infragistics.Win.DefaultableBoolean.False;
            this.dataGridViewSearchResult.DisplayLayout.Override.RowSizing = Infragistics.Win.UltraWinGrid.RowSizing.Fixed;
            this.dataGridViewSearchResult.DisplayLayout.Override.SelectTypeCell = Infragistics.Win.UltraWinGrid.SelectType.None;
            this.dataGridViewSearchResult.DisplayLayout.Override.SelectTypeCol = Infragistics.Win.UltraWinGrid.SelectType.None;
            this.dataGridViewSearchResult.DisplayLayout.Override.SelectTypeRow = Infragistics.Win.UltraWinGrid.SelectType.Single;
            this.dataGridViewSearchResult.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dataGridViewSearchResult.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.dataGridViewSearchResult.Location = new System.Drawing.Point(0, 0);
            this.dataGridViewSearchResult.Name = "dataGridViewSearchResult";
            this.dataGridViewSearchResult.Size = new System.Drawing.Size(570, 219);
            this.dataGridViewSearchResult.TabIndex = 0;
            this.dataGridViewSearchResult.InitializeLayout += new Infragistics.Win.UltraWinGrid.InitializeLayoutEventHandler(this.dataGridViewSearchResult_InitializeLayout);
            this.dataGridViewSearchResult.MouseClick += new System.Windows.Forms.MouseEventHandler(this.dataGridViewSearchResult_MouseClick);
            // 
            // pnlGrid
            // 
            this.pnlGrid.Controls.Add(this.dataGridViewSearchResult);
            this.pnlGrid.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlGrid.Location = new System.Drawing.Point(0, 120);
            this.pnlGrid.Name = "pnlGrid";
            this.pnlGrid.Size = new System.Drawing.Size(570, 219);
            this.pnlGrid.TabIndex = 1;
            // 
            // buttonCancel
            // 
            this.buttonCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonCancel.Location = new System.Drawing.Point(488, 7);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(75, 23);
            this.buttonCancel.TabIndex = 1;
            this.buttonCancel.Text = "Cancel";
            this.buttonCancel.UseVisualStyleBackColor = true;
            this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
            // 
            // buttonOK
            // 
            this.buttonOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonOK.Location = new System.Drawing.Point(407, 7);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new System.Drawing.Size(75, 23);
            this.buttonOK.TabIndex = 0;
            this.buttonOK.Text = "OK";
            this.buttonOK.UseVisualStyleBackColor = true;
            this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
            // 
            // pnlBottom
            // 
            this.pnlBottom.Controls.Add(this.m_newCustomerButton);
            this.pnlBottom.Controls.Add(this.buttonOK);
            this.pnlBottom.Controls.Add(this.buttonCancel);
            this.pnlBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.pnlBottom.Location = new System.Drawing.Point(0, 339);
            this.pnlBottom.Name = "pnlBottom";
            this.pnlBottom.Size = new System.Drawing.Size(570, 38);
            this.pnlBottom.TabIndex = 2;
            // 
            // btnSearch
            // 
            this.btnSearch.Location = new System.Drawing.Point(483, 91);
            this.btnSearch.Name = "btnSearch";
            this.btnSearch.Size = new System.Drawing.Size(75, 23);
            this.btnSearch.TabIndex = 6;
            this.btnSearch.Text = "Search";
            this.btnSearch.UseVisualStyleBackColor = true;
            this.btnSearch.Click += new System.EventHandler(this.btnSearch_Click);
            // 
            // pnlSearchInput
            // 
            this.pnlSearchInput.Controls.Add(this.tbCity);
            this.pnlSearchInput.Controls.Add(this.lblCity);
            this.pnlSearchInput.Controls.Add(this.btnSearch);
            this.pnlSearchInput.Controls.Add(this.tbAddressLine);
            this.pnlSearchInput.Controls.Add(this.tbPartyName);
            this.pnlSearchInput.Controls.Add(this.tbPostalCode);
            this.pnlSearchInput.Controls.Add(this.cbState);
            this.pnlSearchInput.Controls.Add(this.cbCountry);
            this.pnlSearchInput.Controls.Add(this.lblPostalCode);
            this.pnlSearchInput.Controls.Add(this.lblState);
            this.pnlSearchInput.Controls.Add(this.lblCountry);
            this.pnlSearchInput.Controls.Add(this.lblAddressLine);
            this.pnlSearchInput.Controls.Add(this.lblCustomerName);
            this.pnlSearchInput.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlSearchInput.Location = new System.Drawing.Point(0, 0);
            this.pnlSearchInput.Name = "pnlSearchInput";
            this.pnlSearchInput.Size = new System.Drawing.Size(570, 120);
            this.pnlSearchInput.TabIndex = 0;
            // 
            // tbCity
            // 
            this.tbCity.Location = new System.Drawing.Point(360, 7);
            this.tbCity.Name = "tbCity";
            this.tbCity.Size = new System.Drawing.Size(197, 20);
            this.tbCity.TabIndex = 3;
            // 
            // lblCity
            // 
            this.lblCity.AutoSize = true;
            this.lblCity.Location = new System.Drawing.Point(307, 10);
            this.lblCity.Name = "lblCity";
            this.lblCity.Size = new System.Drawing.Size(27, 13);
            this.lblCity.TabIndex = 22;
            this.lblCity.Text = "City:";
            // 
            // tbAddressLine
            // 
            this.tbAddressLine.Location = new System.Drawing.Point(103, 33);
            this.tbAddressLine.Name = "tbAddressLine";
            this.tbAddressLine.Size = new System.Drawing.Size(182, 20);
            this.tbAddressLine.TabIndex = 1;
            // 
            // tbPartyName
            // 
            this.tbPartyName.Location = new System.Drawing.Point(103, 7);
            this.tbPartyName.Name = "tbPartyName";
            this.tbPartyName.Size = new System.Drawing.Size(182, 20);
            this.tbPartyName.TabIndex = 0;
            // 
            // tbPostalCode
            // 
            this.tbPostalCode.Location = new System.Drawing.Point(103, 60);
            this.tbPostalCode.Name = "tbPostalCode";
            this.tbPostalCode.Size = new System.Drawing.Size(182, 20);
            this.tbPostalCode.TabIndex = 2;
            // 
            // cbState
            // 
            this.cbState.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.SuggestAppend;
            this.cbState.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.ListItems;
            this.cbState.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbState.FormattingEnabled = true;
            this.cbState.Location = new System.Drawing.Point(360, 60);
            this.cbState.Name = "cbState";
            this.cbState.Size = new System.Drawing.Size(197, 21);
            this.cbState.Sorted = true;
            this.cbState.TabIndex = 5;
            // 
            // cbCountry
            // 
            this.cbCountry.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.SuggestAppend;
            this.cbCountry.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.ListItems;
            this.cbCountry.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbCountry.DropDownWidth = 320;
            this.cbCountry.FormattingEnabled = true;
            this.cbCountry.Location = new System.Drawing.Point(360, 33);
            this.cbCountry.Name = "cbCountry";
            this.cbCountry.Size = new System.Drawing.Size(197, 21);
            this.cbCountry.Sorted = true;
            this.cbCountry.TabIndex = 4;
            this.cbCountry.SelectedIndexChanged += new System.EventHandler(this.cbCountry_SelectedIndexChanged);
            // 
            // lblPostalCode
            // 
            this.lblPostalCode.AutoSize = true;
            this.lblPostalCode.Location = new System.Drawing.Point(12, 63);
            this.lblPostalCode.Name = "lblPostalCode";
            this.lblPostalCode.Size = new System.Drawing.Size(67, 13);
            this.lblPostalCode.TabIndex = 4;
            this.lblPostalCode.Text = "Postal Code:";
            // 
            // lblState
            // 
            this.lblState.AutoSize = true;
            this.lblState.Location = new System.Drawing.Point(307, 63);
            this.lblState.Name = "lblState";
            this.lblState.Size = new System.Drawing.Size(35, 13);
            this.lblState.TabIndex = 3;
            this.lblState.Text = "State:";
            // 
            // lblCountry
            // 
            this.lblCountry.AutoSize = true;
            this.lblCountry.Location = new System.Drawing.Point(307, 36);
            this.lblCountry.Name = "lblCountry";
            this.lblCountry.Size = new System.Drawing.Size(46, 13);
            this.lblCountry.TabIndex = 2;
            this.lblCountry.Text = "Country:";
            // 
            // lblAddressLine
            // 
            this.lblAddressLine.AutoSize = true;
            this.lblAddressLine.Location = new System.Drawing.Point(12, 36);
            this.lblAddressLine.Name = "lblAddressLine";
            this.lblAddressLine.Size = new System.Drawing.Size(71, 13);
            this.lblAddressLine.TabIndex = 1;
            this.lblAddressLine.Text = "Address Line:";
            // 
            // lblCustomerName
            // 
            this.lblCustomerName.AutoSize = true;
            this.lblCustomerName.Location = new System.Drawing.Point(12, 10);
            this.lblCustomerName.Name = "lblCustomerName";
            this.lblCustomerName.Size = new System.Drawing.Size(85, 13);
            this.lblCustomerName.TabIndex = 0;
            this.lblCustomerName.Text = "Customer Name:";
            // 
            // m_newCustomerButton
            // 
            this.m_newCustomerButton.Location = new System.Drawing.Point(12, 7);
            this.m_newCustomerButton.Name = "m_newCustomerButton";
            this.m_newCustomerButton.Size = new System.Drawing.Size(96, 23);
            this.m_newCustomerButton.TabIndex = 23;
            this.m_newCustomerButton.Text = "New Customer";
            this.m_newCustomerButton.UseVisualStyleBackColor = true;
            this.m_newCustomerButton.Click += new System.EventHandler(this.m_newCustomerButton_Click);
            // 
            // SearchForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(570, 377);
            this.Controls.Add(this.pnlGrid);
            this.Controls.Add(this.pnlSearchInput);
            this.Controls.Add(this.pnlBottom);
            this.HelpButton = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(586, 415);
            this.Name = "SearchForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Search";
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewSearchResult)).EndInit();
            this.pnlGrid.ResumeLayout(false);
            this.pnlBottom.ResumeLayout(false);
            this.pnlSearchInput.ResumeLayout(false);
            this.pnlSearchInput.PerformLayout();
            this.ResumeLayout(false);

        }
        #endregion
        private Infragistics.Win.UltraWinGrid.UltraGrid dataGridViewSearchResult;
        private System.Windows.Forms.Panel pnlGrid;
        private System.Windows.Forms.Button buttonCancel;
        private System.Windows.Forms.Button buttonOK;
        private System.Windows.Forms.Panel pnlBottom;
        private System.Windows.Forms.Panel pnlSearchInput;

    #endregion

        private System.Windows.Forms.Label lblPostalCode;
        private System.Windows.Forms.Label lblState;
        private System.Windows.Forms.Label lblCountry;
        private System.Windows.Forms.Label lblAddressLine;
        private System.Windows.Forms.Label lblCustomerName;
        private System.Windows.Forms.TextBox tbAddressLine;
        private System.Windows.Forms.TextBox tbPartyName;
        private System.Windows.Forms.TextBox tbPostalCode;
        private System.Windows.Forms.ComboBox cbState;
        private System.Windows.Forms.ComboBox cbCountry;
        private System.Windows.Forms.Button btnSearch;
        private System.Windows.Forms.TextBox tbCity;
        private System.Windows.Forms.Label lblCity;
        private System.Windows.Forms.Button m_newCustomerButton;
    }
}
