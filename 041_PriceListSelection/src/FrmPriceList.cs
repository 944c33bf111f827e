/*
 * Builds a dialog where the user picks a main currency and, for each vendor, a currency and one of
 * that vendor's price lists in it. Load reads currencies, vendors and saved choices from the logic
 * manager and adds one grid row per vendor. Changing a row's currency refills that row's price
 * list choices. OK, or Cancel followed by a Yes answer, writes every row back through the logic
 * manager. Each row's Tag holds its vendor id, and _changed records whether anything was edited.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using PriceListSelectionLogic;

namespace PriceListSelection
{
    /// <summary>
    /// The "Choose Price List" dialog: the main currency, and for each vendor the currency and the
    /// price list its prices come from. OK writes the choices to the settings XML; Cancel after a
    /// change asks whether to save them.
    /// </summary>
    internal class FrmPriceList : Form
    {
        private readonly ILogicManager _logicManager;
        /// <summary>
        /// Load resets this at its end, because filling the cells there raises CellValueChanged,
        /// which sets it.
        /// </summary>
        private bool _changed;

        private Label labelSelectedCurrency;
        private ComboBox comboBoxMainCurrency;
        private DataGridView gridPricelists;
        private DataGridViewTextBoxColumn columnVendor;
        private DataGridViewComboBoxColumn columnCurrency;
        private DataGridViewComboBoxColumn columnPricelist;
        private DataGridViewTextBoxColumn columnLastUpdate;
        private Button buttonOk;
        private Button buttonCancel;

        public FrmPriceList(string reportMdbPath, string pricelistXmlPath, List<int> singleVendors)
        {
            _logicManager = new LogicManager(reportMdbPath, pricelistXmlPath, singleVendors);
            InitializeComponent();
        }

        private void FrmPriceList_Load(object sender, EventArgs e)
        {
            List<string> currencies = _logicManager.CurrenciesDataTable.Rows.Cast<DataRow>()
                .Select(row => row[_logicManager.NameColumnIndex].ToString()).ToList();
            comboBoxMainCurrency.Items.AddRange(currencies.ToArray());
            comboBoxMainCurrency.SelectedItem = _logicManager.PricelistSettings.MainCurrency ?? _logicManager.DefaultCurrencyName;

            foreach (DataRow vendor in _logicManager.VendorsDataTable.Rows)
            {
                string vendorName = vendor[_logicManager.NameColumnIndex].ToString();
                int vendorId = Convert.ToInt32(vendor[_logicManager.IdColumnIndex]);
                VendorPricelist vendorPricelist = _logicManager.GetVendorPricelist(vendorId);
                // A vendor missing from the settings is added and then read again, so
                // vendorPricelist is not null past this block.
                if (vendorPricelist == null)
                {
                    _logicManager.AddNewVendorToPricelist(vendorId, vendorName);
                    vendorPricelist = _logicManager.GetVendorPricelist(vendorId);
                }

                // A vendor is offered the currencies it has price lists in.
                List<string> vendorCurrencies = currencies.Where(c => _logicManager.GetPricelistList(vendorName, c) != null).ToList();
                // A vendor with no price list in any currency gets no row, so SaveSelections never
                // updates it.
                if (vendorCurrencies.Count == 0)
                {
                    continue;
                }

                int index = gridPricelists.Rows.Add();
                DataGridViewRow row = gridPricelists.Rows[index];
                // SaveSelections casts this Tag back to int to find the vendor.
                row.Tag = vendorId;
                row.Cells[columnVendor.Index].Value = vendorName;
                DataGridViewComboBoxCell currencyCell = (DataGridViewComboBoxCell)row.Cells[columnCurrency.Index];
                currencyCell.Items.AddRange(vendorCurrencies.ToArray());
                // A vendor with no price list chosen yet is shown in the main currency when it has lists in it.
                string currency = vendorPricelist.CurrencyName ?? _logicManager.PricelistSettings.MainCurrency;
                // For example, a vendor with lists only in EUR and USD, no saved currency and a
                // main currency of GBP starts on EUR, the first of its currencies.
                currencyCell.Value = vendorCurrencies.Contains(currency) ? currency : vendorCurrencies[0];
                // Setting the currency above raises CellValueChanged, which refills the lists with
                // no choice, so this call must come after it to restore the saved price list.
                FillPricelists(row, vendorPricelist.PricelistDescription);
                row.Cells[columnLastUpdate.Index].Value = vendorPricelist.LastUpdate;
            }
            _changed = false;
        }

        /// <summary>
        /// Offers the price lists of the row's vendor in the row's currency, choosing the given one
        /// if it is among them, else the first.
        /// </summary>
        private void FillPricelists(DataGridViewRow row, string selected)
        {
            // A currency with no lists gives an empty list, which leaves the cell blank.
            List<string> pricelists = _logicManager.GetPricelistList(row.Cells[columnVendor.Index].Value.ToString(), row.Cells[columnCurrency.Index].Value.ToString()) ?? new List<string>();
            DataGridViewComboBoxCell pricelistCell = (DataGridViewComboBoxCell)row.Cells[columnPricelist.Index];
            // The value is cleared before the items are replaced, so the cell never holds a value
            // missing from its items.
            pricelistCell.Value = null;
            pricelistCell.Items.Clear();
            pricelistCell.Items.AddRange(pricelists.ToArray());
            pricelistCell.Value = pricelists.Contains(selected) ? selected : pricelists.FirstOrDefault();
        }

        private void gridPricelists_CurrentCellDirtyStateChanged(object sender, EventArgs e)
        {
            if (gridPricelists.IsCurrentCellDirty)
            {
                // Committing right away makes a combo choice raise CellValueChanged at once, not
                // only when the user leaves the cell.
                gridPricelists.CommitEdit(DataGridViewDataErrorContexts.Commit);
            }
        }

        private void gridPricelists_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            // Header cells report row index -1.
            if (e.RowIndex < 0)
            {
                return;
            }
            if (e.ColumnIndex == columnCurrency.Index)
            {
                // Passing null selects the first price list of the newly chosen currency.
                FillPricelists(gridPricelists.Rows[e.RowIndex], null);
            }
            _changed = true;
        }

        private void comboBoxMainCurrency_SelectionChangeCommitted(object sender, EventArgs e)
        {
            _changed = true;
        }

        private void SaveSelections()
        {
            _logicManager.UpdateMainCurrency(comboBoxMainCurrency.Text);
            foreach (DataGridViewRow row in gridPricelists.Rows)
            {
                string vendorName = row.Cells[columnVendor.Index].Value.ToString();
                // Convert.ToString turns an empty cell into an empty string rather than throwing.
                string currencyName = Convert.ToString(row.Cells[columnCurrency.Index].Value);
                string pricelist = Convert.ToString(row.Cells[columnPricelist.Index].Value);
                _logicManager.UpdateVendorPricelist((int)row.Tag, _logicManager.GetPricelistId(vendorName, currencyName, pricelist));
            }
            _logicManager.SaveSettings();
        }

        private void buttonOk_Click(object sender, EventArgs e)
        {
            SaveSelections();
            DialogResult = DialogResult.OK;
        }

        private void buttonCancel_Click(object sender, EventArgs e)
        {
            // Saving from Cancel closes with Yes, so the caller can tell it apart from OK and from
            // a plain cancel.
            if (_changed && GuiManager.Instance.ShowMessageBox(GuiResource.MESSAGE_SAVE_CHANGES, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
            {
                SaveSelections();
                DialogResult = DialogResult.Yes;
                return;
            }
            DialogResult = DialogResult.Cancel;
        }

        private void FrmPriceList_HelpRequested(object sender, HelpEventArgs hlpevent)
        {
            _logicManager.RunHelp(this);
        }

        private void InitializeComponent()
        {
            this.labelSelectedCurrency = new Label();
            this.comboBoxMainCurrency = new ComboBox();
            this.gridPricelists = new DataGridView();
            this.columnVendor = new DataGridViewTextBoxColumn();
            this.columnCurrency = new DataGridViewComboBoxColumn();
            this.columnPricelist = new DataGridViewComboBoxColumn();
            this.columnLastUpdate = new DataGridViewTextBoxColumn();
            this.buttonOk = new Button();
            this.buttonCancel = new Button();
            ((System.ComponentModel.ISupportInitialize)(this.gridPricelists)).BeginInit();
            this.SuspendLayout();
            // 
            // labelSelectedCurrency
            // 
            this.labelSelectedCurrency.AutoSize = true;
            this.labelSelectedCurrency.Location = new System.Drawing.Point(12, 15);
            this.labelSelectedCurrency.Name = "labelSelectedCurrency";
            this.labelSelectedCurrency.Text = GuiResource.SELECTED_CURRENCY_LABEL;
            // 
            // comboBoxMainCurrency
            // 
            this.comboBoxMainCurrency.DropDownStyle = ComboBoxStyle.DropDownList;
            this.comboBoxMainCurrency.Location = new System.Drawing.Point(150, 12);
            this.comboBoxMainCurrency.Name = "comboBoxMainCurrency";
            this.comboBoxMainCurrency.Size = new System.Drawing.Size(150, 21);
            this.comboBoxMainCurrency.SelectionChangeCommitted += new EventHandler(this.comboBoxMainCurrency_SelectionChangeCommitted);
            // 
            // columns
            // 
            this.columnVendor.HeaderText = GuiResource.VENDOR_COLUMN_NAME;
            this.columnVendor.Name = "columnVendor";
            this.columnVendor.ReadOnly = true;
            this.columnVendor.Width = 180;
            this.columnCurrency.HeaderText = GuiResource.CURRENCY_COLUMN_NAME;
            this.columnCurrency.Name = "columnCurrency";
            this.columnCurrency.Width = 90;
            this.columnPricelist.HeaderText = GuiResource.PRICELIST_COLUMN_NAME;
            this.columnPricelist.Name = "columnPricelist";
            this.columnPricelist.Width = 200;
            this.columnLastUpdate.HeaderText = GuiResource.LAST_UPDATE_COLUMN_NAME;
            this.columnLastUpdate.Name = "columnLastUpdate";
            this.columnLastUpdate.ReadOnly = true;
            this.columnLastUpdate.Width = 140;
            // 
            // gridPricelists
            // 
            this.gridPricelists.AllowUserToAddRows = false;
            this.gridPricelists.AllowUserToDeleteRows = false;
            this.gridPricelists.RowHeadersVisible = false;
            this.gridPricelists.Columns.AddRange(new DataGridViewColumn[] { this.columnVendor, this.columnCurrency, this.columnPricelist, this.columnLastUpdate });
            this.gridPricelists.Location = new System.Drawing.Point(12, 45);
            this.gridPricelists.Name = "gridPricelists";
            this.gridPricelists.Size = new System.Drawing.Size(630, 250);
            this.gridPricelists.CurrentCellDirtyStateChanged += new EventHandler(this.gridPricelists_CurrentCellDirtyStateChanged);
            this.gridPricelists.CellValueChanged += new DataGridViewCellEventHandler(this.gridPricelists_CellValueChanged);
            // 
            // buttonOk
            // 
            this.buttonOk.Location = new System.Drawing.Point(486, 305);
            this.buttonOk.Name = "buttonOk";
            this.buttonOk.Size = new System.Drawing.Size(75, 23);
            this.buttonOk.Text = "OK";
            this.buttonOk.Click += new EventHandler(this.buttonOk_Click);
            // 
            // buttonCancel
            // 
            this.buttonCancel.Location = new System.Drawing.Point(567, 305);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(75, 23);
            this.buttonCancel.Text = "Cancel";
            this.buttonCancel.Click += new EventHandler(this.buttonCancel_Click);
            // 
            // FrmPriceList
            // 
            this.AcceptButton = this.buttonOk;
            this.ClientSize = new System.Drawing.Size(654, 340);
            this.Controls.Add(this.labelSelectedCurrency);
            this.Controls.Add(this.comboBoxMainCurrency);
            this.Controls.Add(this.gridPricelists);
            this.Controls.Add(this.buttonOk);
            this.Controls.Add(this.buttonCancel);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FrmPriceList";
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Choose Price List";
            this.Load += new EventHandler(this.FrmPriceList_Load);
            this.HelpRequested += new HelpEventHandler(this.FrmPriceList_HelpRequested);
            ((System.ComponentModel.ISupportInitialize)(this.gridPricelists)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
