/*
 * Reads and sets CRM price books through the core's SOQL proxy, using SOQLQueryManager to quote
 * literals and read fields. Each public method passes any exception to the core's
 * HandleSalesforceError, which fills the message and return code, and then returns false. A lookup
 * that only finds nothing also returns false but leaves them untouched. GetProductsFromPricebook
 * prices the product codes of report nodes in one query. ValidateAllProductsExistInPricebook runs
 * it and turns every unpriced code into an error.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Xml;
using SalesforceConnector.interfaces;
using SalesforceConnector.SalesforceWebService;
using ReturnCode = RenveRix.common.Consts.ReturnCode;

namespace SalesforceConnector
{
    /// <summary>
    /// Price books of the CRM: the active ones, the one a record uses, and the entries that price
    /// the products of a line-items report (matched by product code).
    /// </summary>
    public class Prices : IPrices
    {
        /// <summary>
        /// One product's entry in a price book
        /// </summary>
        public class PriceBookEntry
        {
            public string Id { get; set; }
            public string ProductCode { get; set; }
            /// <summary>
            /// Parsed with the invariant culture, and 0 when the service's text does not parse.
            /// </summary>
            public decimal UnitPrice { get; set; }
        }

        private readonly ISalesforceCore _core;
        private readonly string _sfXmlPath;

        public Prices(ISalesforceCore core, string sfXmlPath)
        {
            _core = core;
            _sfXmlPath = sfXmlPath;
        }

        private QueryResult Query(string soql)
        {
            return _core.SalesforceProxy.RunQuery(_core.ServiceManager.SFService, soql);
        }

        /// <summary>
        /// Every query goes to the core's current SFService through its proxy. A result with no
        /// records gives an empty sequence, so callers can chain Select or FirstOrDefault without a
        /// null check.
        /// </summary>
        private IEnumerable<sObject> Records(string soql)
        {
            return Query(soql).records ?? new sObject[0];
        }

        public bool GetAvailablePriceBook(ref List<string> priceBooks, ref string errMsg, ref ReturnCode rc)
        {
            try
            {
                // Only active books are listed, by name. On failure priceBooks keeps the value it
                // came in with.
                priceBooks = Records("SELECT Id, Name FROM Pricebook2 WHERE IsActive = true")
                    .Select(r => SOQLQueryManager.GetFieldValue(r, "Name")).ToList();
                return true;
            }
            catch (Exception ex)
            {
                _core.HandleSalesforceError(ex, ref errMsg, ref rc, "Pricebook2");
                return false;
            }
        }

        public bool GetCurrentPriceBook(string objectName, string objectId, ref string priceBook, ref string errMsg, ref ReturnCode rc)
        {
            try
            {
                // objectName goes in as the object type and the Id as a quoted literal. A missing
                // record and a record without a book both give an empty Id, because GetFieldValue
                // returns "" for absent fields.
                sObject record = Records("SELECT Pricebook2Id FROM " + objectName + " WHERE Id = " + SOQLQueryManager.Quote(objectId)).FirstOrDefault();
                string priceBookId = record == null ? "" : SOQLQueryManager.GetFieldValue(record, "Pricebook2Id");
                if (priceBookId == "")
                    return false;
                sObject book = Records("SELECT Name FROM Pricebook2 WHERE Id = " + SOQLQueryManager.Quote(priceBookId)).FirstOrDefault();
                if (book == null)
                    return false;
                priceBook = SOQLQueryManager.GetFieldValue(book, "Name");
                return true;
            }
            catch (Exception ex)
            {
                _core.HandleSalesforceError(ex, ref errMsg, ref rc, objectName);
                return false;
            }
        }

        public bool SetPricebookId(string objId, string objectName, string priceBookName, ref string message, ref ReturnCode rc)
        {
            try
            {
                // Books are matched by name, and if several share it the first record's Id is
                // used.
                sObject book = Records("SELECT Id FROM Pricebook2 WHERE Name = " + SOQLQueryManager.Quote(priceBookName)).FirstOrDefault();
                if (book == null)
                {
                    rc = ReturnCode.ErrorMissingInfo;
                    message = "Price book '" + priceBookName + "' does not exist.";
                    return false;
                }
                // The partner API carries fields as XML elements in Any. Only a Pricebook2Id
                // element and the record Id are sent, so other fields stay as they are.
                XmlDocument doc = new XmlDocument();
                XmlElement field = doc.CreateElement("Pricebook2Id");
                field.InnerText = SOQLQueryManager.GetFieldValue(book, "Id");
                sObject update = new sObject { type = objectName, Id = objId, Any = new[] { field } };
                return SalesforceCore.CheckResults(_core.SalesforceProxy.Update(_core.ServiceManager.SFService, new[] { update }), out message);
            }
            catch (Exception ex)
            {
                _core.HandleSalesforceError(ex, ref message, ref rc, objectName);
                return false;
            }
        }

        public bool GetProductsFromPricebook(XmlNodeList nodes, string baseObjectName, string baseObjectId, string priceBookName,
            ref SortedDictionary<string, PriceBookEntry> dicResults, ref SortedDictionary<string, string> missingProducts,
            ref string message, ref ReturnCode rc)
        {
            // ref parameters cannot be captured in a lambda, so found aliases the same dictionary
            // for the filter below. Entries already in dicResults count as found.
            SortedDictionary<string, PriceBookEntry> found = dicResults = dicResults ?? new SortedDictionary<string, PriceBookEntry>();
            missingProducts = missingProducts ?? new SortedDictionary<string, string>();
            try
            {
                SalesforceXml.CustomObject lineItem = _core.SalesforceXml.GetCustomObject(baseObjectName, baseObjectName + "LineItem");
                // With no line-item definition the tag is empty and no node has that attribute.
                // The code list is then empty, and the method returns true having priced nothing.
                string tag = lineItem == null ? "" : lineItem.CatalogNumberTagName;
                List<string> codes = nodes.Cast<XmlNode>().Where(n => n.Attributes[tag] != null)
                    .Select(n => n.Attributes[tag].Value).Distinct().ToList();
                // Returning here keeps the query from being built with an empty IN list.
                if (codes.Count == 0)
                    return true;
                // For codes A1 and B2 in book Standard, the filter reads Pricebook2.Name =
                // 'Standard' AND ProductCode IN ('A1','B2').
                string soql = "SELECT Id, ProductCode, UnitPrice FROM PricebookEntry WHERE Pricebook2.Name = " + SOQLQueryManager.Quote(priceBookName)
                    + " AND ProductCode IN (" + string.Join(",", codes.Select(SOQLQueryManager.Quote)) + ")";
                foreach (sObject entry in Records(soql))
                {
                    string code = SOQLQueryManager.GetFieldValue(entry, "ProductCode");
                    decimal price;
                    decimal.TryParse(SOQLQueryManager.GetFieldValue(entry, "UnitPrice"), NumberStyles.Any, CultureInfo.InvariantCulture, out price);
                    // If the book holds two entries with one code, the later record overwrites the
                    // earlier.
                    dicResults[code] = new PriceBookEntry { Id = SOQLQueryManager.GetFieldValue(entry, "Id"), ProductCode = code, UnitPrice = price };
                }
                // Each requested code without an entry is recorded with itself as both key and
                // value.
                foreach (string code in codes.Where(c => !found.ContainsKey(c)))
                    missingProducts[code] = code;
                return true;
            }
            catch (Exception ex)
            {
                _core.HandleSalesforceError(ex, ref message, ref rc, "PricebookEntry");
                return false;
            }
        }

        public bool ValidateAllProductsExistInPricebook(XmlNodeList xmlSource, string baseObjectName, string baseObjectId, string priceBookName,
            ref SortedDictionary<string, PriceBookEntry> dicResults, ref string errMsg, ref ReturnCode rc, out string messageToOutputWindow)
        {
            messageToOutputWindow = "";
            // Starts null, but GetProductsFromPricebook replaces it before its try, so Count is
            // safe below.
            SortedDictionary<string, string> missing = null;
            if (!GetProductsFromPricebook(xmlSource, baseObjectName, baseObjectId, priceBookName, ref dicResults, ref missing, ref errMsg, ref rc))
                return false;
            if (missing.Count == 0)
                return true;
            // For unpriced codes A1 and B2 in Standard, errMsg reads "2 product(s) are not in the
            // price book 'Standard'." and the output text lists A1, B2 in key order. Prices
            // already found stay in dicResults.
            rc = ReturnCode.ErrorMissingInfo;
            errMsg = string.Format("{0} product(s) are not in the price book '{1}'.", missing.Count, priceBookName);
            messageToOutputWindow = "Products missing from price book '" + priceBookName + "': " + string.Join(", ", missing.Keys);
            return false;
        }
    }
}
