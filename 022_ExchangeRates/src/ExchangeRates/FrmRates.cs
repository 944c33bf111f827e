/*
 * Windows Forms implementation of the rates view. Presenter must be set before the form is shown,
 * because the Load, combo, grid, help, closing and button handlers all call straight into it. The
 * presenter drives the form through setters for data sources, labels and button state, and through
 * ShowMessage, which shows message boxes owned by this form. The grid's BeforeEnterEditMode
 * handler always blocks the currency column and blocks the rate column while the presenter reports
 * read-only mode.
 */
using JalreTix;
using System;
using System.Windows.Forms;
using Infragistics.Win.UltraWinGrid;
using PriceListSelectionLogic;

namespace ExchangeRates
{
    public partial class FrmRates : Form, IExchangeRatesView
    {
        public void Init()
        {
            this.InitializeComponent();
            // The handler is attached after InitializeComponent. SelectionChangeCommitted fires
            // only for user-made selections, so setting the DataSource or SelectedItem from code
            // does not call back into the presenter.
            this.comboBoxRateSource.SelectionChangeCommitted += new System.EventHandler(this.comboBoxRateSource_SelectionChangeCommitted);
        }

        public ExchangeRatesPresenter Presenter { get; set; }

        public DialogResult ShowExchangeRatesDialog()
        {
            return this.ShowDialog();
        }

        private void FrmRates_Load(object sender, EventArgs e)
        {
            this.Presenter.Load();
        }

        public Object ComboBoxRateDataSource
        {
            set { 
                this.comboBoxRateSource.DataSource = value;
            }
        }

        public Object GridRateDataSource
        {
            set {
                this.ultraGridRates.DataSource = value;
            }
        }

        /// <summary>
        /// The getter returns the combo's displayed text, and the setter selects by item.
        /// </summary>
        public string ComboBoxRateSelectedItem
        {
            get
            {
                return this.comboBoxRateSource.Text;
            }
            set
            {
                this.comboBoxRateSource.SelectedItem = value;
            }
        }

        public string SelectedCurrencyLabel
        {
            get
            {
                return this.lblSelectedCurrency.Text;
            }
            set
            {
                this.lblSelectedCurrency.Text = value;
            }
        }

        private void comboBoxRateSource_SelectionChangeCommitted(object sender, EventArgs e)
        {
            this.Presenter.OnSelectionChangeCommitted();
        }


        public DialogResult ShowMessage(string msg, string caption, MessageBoxButtons buttons, MessageBoxIcon icon)
        {
            return MessageBox.Show(this, msg, caption, buttons, icon);
        }

        /// <summary>
        /// Columns are matched by their header captions against resource strings, so renaming a
        /// caption without changing the resource lets that column be edited.
        /// </summary>
        private void ultraGridRates_BeforeEnterEditMode(object sender, System.ComponentModel.CancelEventArgs e)
        {
            if (this.ultraGridRates.ActiveCell.Column.Header.Caption.Equals(RateResource.COLUMN_NAME_CURRNECY))
            {
                e.Cancel = true;
            }
            else if (this.ultraGridRates.ActiveCell.Column.Header.Caption.Equals(RateResource.COLUMN_NAME_RATE) && this.Presenter.IsGridInReadonlyMode)
            {
                e.Cancel = true;
            }

        }

        private void ultraGridRates_InitializeLayout(object sender, InitializeLayoutEventArgs e)
        {
            ZenviNo.GridUniqueAppearance.SetGridCellAppearance(this.ultraGridRates);
            ZenviNo.GridUniqueAppearance.SetGridHeaderAppearance(this.ultraGridRates);
        }

        private void FrmRates_HelpRequested(object sender, HelpEventArgs hlpevent)
        {
            this.Presenter.LogicManager.RunHelp(this);
        }

        /// <summary>
        /// Closes for any reason other than UserClosing skip the presenter notification.
        /// </summary>
        private void FrmRates_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (e.CloseReason != CloseReason.UserClosing)
            {
                return;
            }

            this.Presenter.OnClose();
        }

        private void ultraGridRates_CellChange(object sender, CellEventArgs e)
        {
            ElterixLogger.Instance.DefaultLogger.WriteDebug(string.Format(RateResource.INFO_SELECTION_MADE_MESSAGE, this.ultraGridRates.Name));
            // The caption, the current display text and the original value are all passed as
            // strings, and the presenter checks the caption before anything else.
            this.Presenter.CellChange(e.Cell.Column.Header.Caption.ToString(), e.Cell.Text, e.Cell.OriginalValue.ToString());
        }

        public string LabelExchangeRatesSetOn
        {
            get { return this.lblExchangeRatesSetOn.Text; }
            set { this.lblExchangeRatesSetOn.Text = value; }
        }

        public string LabelLastCurrencyUpdate
        {
            get { return this.lblLastCurrencyUpdate.Text; }
            set { this.lblLastCurrencyUpdate.Text = value; }
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            ElterixLogger.Instance.DefaultLogger.WriteDebug(string.Format(RateResource.INFO_BUTTON_CLICK_MESSAGE, this.btnCancel.Text));
            this.Presenter.OnCancel();
        }
  
        /// <summary>
        /// The form is shown through ShowDialog, so closing it ends the modal loop and
        /// ShowExchangeRatesDialog returns.
        /// </summary>
        public void CloseRatesDialog()
        {
            this.Close();
        }

        private void btnSave_Click(object sender, EventArgs e)
        {
            ElterixLogger.Instance.DefaultLogger.WriteDebug(string.Format(RateResource.INFO_BUTTON_CLICK_MESSAGE, this.btnSave.Text));
            this.Presenter.OnSave();
        }

        private void btnUpdateRates_Click(object sender, EventArgs e)
        {
            ElterixLogger.Instance.DefaultLogger.WriteDebug(string.Format(RateResource.INFO_BUTTON_CLICK_MESSAGE, this.btnUpdateRates.Text));
            this.Presenter.OnUpdate();
        }

        /// <summary>
        /// The presenter reads and writes the Update Rates button's Enabled state through this
        /// property.
        /// </summary>
        public bool BtnUpdateRatesState
        {
            get { return this.btnUpdateRates.Enabled; }
            set { this.btnUpdateRates.Enabled = value; }
        }


    }
}
