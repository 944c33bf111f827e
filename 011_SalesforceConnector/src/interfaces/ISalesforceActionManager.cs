/*
 * Declares write actions on records: attaching a file as an attachment or a chatter post, adding a
 * note, updating one field or a batch of fields, and uploading line items. All methods return a
 * bool and pass a ReturnCode and message by ref.
 */
using RenveRix.common;

using System.Collections.Generic;
using System.Xml;

using ReturnCode = RenveRix.common.Consts.ReturnCode;
using static SalesforceConnector.Prices;
using static SalesforceConnector.SalesforceXml;
using SalesforceConnector.SalesforceWebService;

namespace SalesforceConnector.interfaces
{
    public interface ISalesforceActionManager
    {
        bool AttachSalesforceFile(string filePath, string attachFieldName, string parentObjectId, bool generateNewFileName, string projectName, bool truncateFileName, ref ReturnCode rc, ref string message);

        /// <summary>
        /// Takes the same parameters as AttachSalesforceFile, including the file-name generation
        /// and truncation flags.
        /// </summary>
        bool AttachSalesforceChatter(string filePath, string attachFieldName, string parentObjectId, bool generateNewFileName, string projectName, bool truncateFileName, ref ReturnCode rc, ref string message);

        bool AttachSalesforceNote(string title, string body, string attachFieldName, string parentObjectId, ref ReturnCode rc, ref string message);

        /// <summary>
        /// Takes both a target type name and an object type name, whereas
        /// ISalesforceCore.UpdateBulkFields takes only the target.
        /// </summary>
        bool UpdateBulkFields(string targetObjectTypeName, string objectTypeName, string objectInstanceName, string objectInstanceId,
            Dictionary<string, string> fieldAttributePairs, ref string message, ref ReturnCode rc);

        bool UpdateObjectField(string objectName, string fieldName, string parentObjectId, string value, string instanceName, ref string message, ref ReturnCode rc);

        /// <summary>
        /// Items arrive as already chosen XmlNodes, with the price-book dictionary and the custom
        /// object's field descriptions supplied by the caller rather than looked up here.
        /// </summary>
        bool UploadLineItems(List<XmlNode> items, SortedDictionary<string, PriceBookEntry> dicProducts,
            string baseObjectName, string objectName, string instanceName, CustomObjectBase customObject, string objectParentIdValue,
            Dictionary<string, Field> customObjectFields, ref string message, ref ReturnCode rc);
    }
}
