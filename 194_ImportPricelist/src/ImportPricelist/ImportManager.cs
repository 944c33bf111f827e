/*
 * Starts price-list imports against one database path. Activate runs the interactive import
 * dialog. ImportCustomerPricelist writes an XML string to CustomerPricelist.xml beside the
 * database, imports it through XmlWrapper and reports the outcome in a message box listing the
 * imported price lists by currency.
 */
using JalreTix;
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Windows.Forms;
using System.Xml;

namespace ImportPricelist
{
    public class ImportManager
    {
        private string _mdbFilePath;

        public ImportManager(string mdbFilePath)
        {
            this._mdbFilePath = mdbFilePath;
        }

        /// <summary>
        /// In silent mode nothing is shown, the ref arguments stay as passed and the result is
        /// true. Otherwise importCompleted is true for OK or Yes, and the method returns true for
        /// Cancel or a completed import, false for any other result such as No.
        /// </summary>
        public bool Activate(bool silentMode, string mainCurrency, ref string importedFileName, ref bool importCompleted)
        {
            if (!silentMode)
            {
                var frmImport = new FrmImport(this._mdbFilePath, mainCurrency);
                var result = frmImport.ShowDialog();
                importedFileName = frmImport.ImportedExcelFile;
                importCompleted = result == DialogResult.OK || result == DialogResult.Yes;
                return result == DialogResult.Cancel || importCompleted;
            }

            return true;
        }

        public bool ImportCustomerPricelist(string onlineXmlFile)
        {
            var xmlWrapper = new XmlWrapper(this._mdbFilePath);

            // The file lands in the database's folder, for example D:\data\Prices.mdb gives
            // D:\data\CustomerPricelist.xml, replacing any earlier copy.
            var filePath = Path.Combine(this.GetDatabaseFolder(), "CustomerPricelist.xml");

            var resultSave = this.SaveXml(onlineXmlFile, filePath);

            var result = false;
            if (resultSave)
            {
                result = xmlWrapper.ImportCustomerXmlFile(filePath);
            }

            if (result)
            {
                MessageBox.Show(this.GetSuccessMessage(xmlWrapper.ImportedPricelistByCurrency), "Update Price List", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return true;
            }

            MessageBox.Show(ImportPricelist.ImportResource.UPDATE_PRICELIST_RESULT_FAIL, "Update Price List", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            return false;
        }

        /// <summary>
        /// Only the outer keys (currencies) and inner keys (price-list names) are printed; for
        /// {EUR: {Retail, Trade}} the text is the success message, a blank line, "EUR Currency:",
        /// Retail and Trade, one per line.
        /// </summary>
        private string GetSuccessMessage(Dictionary<string, Dictionary<string, string>> importedPricelists)
        {
            var message = ImportPricelist.ImportResource.UPDATE_PRICELIST_RESULT_SUCCESS;

            if (importedPricelists == null || importedPricelists.Count == 0)
                return message;

            StringBuilder builder = new StringBuilder();
            builder.AppendLine(message);
            builder.AppendLine();
            foreach (var currency in importedPricelists)
            {
                builder.AppendLine(currency.Key + " Currency:");
                foreach (var plName in currency.Value)
                {
                    builder.AppendLine(plName.Key);
                }
            }
            return builder.ToString();
        }

        public string GetDatabaseFolder()
        {
            if (String.IsNullOrEmpty(this._mdbFilePath))
                return null;

            return Path.GetDirectoryName(this._mdbFilePath);
        }

        private bool SaveXml(string xmlString, string filePath)
        {
            try
            {
                var xml = new XmlDocument();
                // Parsing before saving means malformed XML is logged and reported as false
                // without writing the file.
                xml.LoadXml(xmlString);
                xml.Save(filePath);
                return true;
            }
            catch (Exception ex)
            {
                ElterixLogger.Instance.DefaultLogger.WriteError(ex);
                return false;
            }
        }
    }
}
