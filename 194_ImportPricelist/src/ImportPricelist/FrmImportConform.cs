/*
 * Shows a confirmation dialog listing a price-list name, extract date and currency. The designer
 * gives Yes and No their DialogResult values, and each button's handler disposes the form.
 */
using System;
using System.Windows.Forms;

namespace ImportPricelist
{
    public partial class FrmImportConform : Form
    {
        public FrmImportConform(string PlName, DateTime extractDate, string _customerCurrency)
        {
            InitializeComponent();
            lablePriceListValue.Text = PlName;
            // Formatted with the current culture's short date pattern.
            labelExtractDateValue.Text = extractDate.ToShortDateString();
            labellabelCurrencyValue.Text = _customerCurrency;
        }
        private void FrmImportConform_Load(object sender, EventArgs e)
        {
        }

        private void CloseForm()
        {
            this.Dispose();
        }

        private void buttonNo_Click(object sender, EventArgs e)
        {
            CloseForm();
        }

        private void buttonYes_Click(object sender, EventArgs e)
        {
            CloseForm();
        }
    }
}
