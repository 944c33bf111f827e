/*
 * Declares record-level query operations: deleting an attachment file or child records, finding a
 * custom object's id under a parent, checking that a record exists, and selecting fields of one
 * record.
 */
using RenveRix.common;

using System.Collections.Generic;

using ReturnCode = RenveRix.common.Consts.ReturnCode;

namespace SalesforceConnector.interfaces
{
    public interface ISOQLQueryManager
    {
        /// <summary>
        /// The message is an out parameter, so every normal return assigns it.
        /// </summary>
        bool DeleteFileFromAttachment(string parentId, string fileName, out string message, ref ReturnCode rc);

        bool DeleteRecordsFromObject(string baseObjectName, string objectName, string recordIdName, string objectParentIdName, string objectParentIdValue, ref string message, ref ReturnCode rc);

        string GetCustomObjectIdFromBaseObject(string baseObjectName, string customObjectName, string parentObjectId);

        bool IsObjectInstanceExist(string objectInstanceId, string objectTypeName);

        /// <summary>
        /// Results fill a caller-supplied dictionary keyed by int, with DictionaryEntry values.
        /// </summary>
        bool SelectObject(string fieldList, string objectId, string baseObjectName, ref Dictionary<int, System.Collections.DictionaryEntry> results, ref string message, ref ReturnCode rc);
    }
}
