/*
 * Declares price-book work: listing available books, reading or setting the book on a record, and
 * checking XML product nodes against a book's entries. Every method returns a bool and passes a
 * ReturnCode and message by ref.
 */
using RenveRix.common;

using System.Collections.Generic;
using System.Xml;
using ReturnCode = RenveRix.common.Consts.ReturnCode;

namespace SalesforceConnector.interfaces
{
    public interface IPrices
    {
        bool GetAvailablePriceBook(ref List<string> priceBooks, ref string errMsg, ref ReturnCode rc);

        bool GetCurrentPriceBook(string objectName, string objectId, ref string priceBook, ref string errMsg, ref ReturnCode rc);

        /// <summary>
        /// Matched entries go into dicResults and unmatched products into missingProducts. Both
        /// dictionaries are passed by ref.
        /// </summary>
        bool GetProductsFromPricebook(XmlNodeList nodes, string baseObjectName, string baseObjectId,
            string priceBookName, ref SortedDictionary<string, Prices.PriceBookEntry> dicResults,
            ref SortedDictionary<string, string> missingProducts,
            ref string message, ref ReturnCode rc);

        bool SetPricebookId(string objId, string objectName, string priceBookName, ref string message, ref ReturnCode rc);

        /// <summary>
        /// Also returns separate output-window text through an out string.
        /// </summary>
        bool ValidateAllProductsExistInPricebook(XmlNodeList xmlSource, string baseObjectName, string baseObjectId, string priceBookName, ref SortedDictionary<string, Prices.PriceBookEntry> dicResults,
            ref string errMsg, ref ReturnCode rc, out string messageToOutputWindow);
    }
}
