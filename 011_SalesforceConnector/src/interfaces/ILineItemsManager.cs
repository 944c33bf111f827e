/*
 * Declares deletion and insertion of line-item records tied to a parent value. Both return a bool
 * and pass a ReturnCode and message by ref; inserts read their rows from an XmlNodeList.
 */
using RenveRix.common;

using System.Xml;
using ReturnCode = RenveRix.common.Consts.ReturnCode;

namespace SalesforceConnector.interfaces
{
    public interface ILineItemsManager
    {
        bool DeleteLineItemsFromObject(string baseObjectName, string objectName, string recordIdName, string objectParentIdName, string objectParentIdValue, ref string message, ref ReturnCode rc);

        bool InsertLineItems(XmlNodeList xmlSource, string instanceName, string objectName, string baseObjectName, string priceBookName, SalesforceXml.CustomObjectBase customObject, string objectParentIdValue, ref string errMsg, ref ReturnCode rc, ref string messageToOutputWindow);
    }
}
