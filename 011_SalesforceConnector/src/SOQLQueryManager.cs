/*
 * Builds SOQL text from caller values, runs it through the core's proxy and reads fields from the
 * partner API's loosely typed records. Quote and GetFieldValue are static and are also used by
 * Prices. Both delete methods go through DeleteFound, which queries the Ids and then deletes them
 * in one call. Methods with a catch pass the exception to the core's HandleSalesforceError and
 * return false. GetCustomObjectIdFromBaseObject and IsObjectInstanceExist have no catch, so
 * exceptions reach their caller.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using SalesforceConnector.interfaces;
using SalesforceConnector.SalesforceWebService;
using ReturnCode = RenveRix.common.Consts.ReturnCode;

namespace SalesforceConnector
{
    /// <summary>
    /// Runs SOQL queries, and deletes the records a query finds, through the core's proxy. Values
    /// are quoted as SOQL string literals.
    /// </summary>
    public class SOQLQueryManager : ISOQLQueryManager
    {
        private readonly ISalesforceCore _core;

        public SOQLQueryManager(ISalesforceCore core)
        {
            _core = core;
        }

        /// <summary>
        /// A SOQL string literal: backslashes and quotes escaped, in single quotes
        /// </summary>
        internal static string Quote(string value)
        {
            // Backslashes are doubled first, so the backslashes added before quotes are not
            // doubled again. For example, O'Brien becomes 'O\'Brien', and null becomes ''.
            return "'" + (value ?? "").Replace("\\", "\\\\").Replace("'", "\\'") + "'";
        }

        private QueryResult Query(string soql)
        {
            return _core.SalesforceProxy.RunQuery(_core.ServiceManager.SFService, soql);
        }

        /// <summary>
        /// The value of a field of a record; a dotted name (Account.Name) reads the related record.
        /// </summary>
        internal static string GetFieldValue(sObject record, string fieldName)
        {
            // The first name part is looked up among the record's field elements, and each later
            // part among the children of the element found. Local names are matched without regard
            // to case.
            XmlElement[] elements = record.Any ?? new XmlElement[0];
            string[] path = fieldName.Split('.');
            XmlElement current = null;
            foreach (string part in path)
            {
                IEnumerable<XmlElement> children = current == null ? elements : current.ChildNodes.OfType<XmlElement>();
                current = children.FirstOrDefault(e => string.Equals(e.LocalName, part, StringComparison.OrdinalIgnoreCase));
                // A missing part yields "", except that a plain Id field falls back to the
                // record's Id member. For Account.Name, the Account element is found, then its
                // Name child, whose text is returned.
                if (current == null)
                    return string.Equals(fieldName, "Id", StringComparison.OrdinalIgnoreCase) ? record.Id ?? "" : "";
            }
            return current.InnerText;
        }

        private bool DeleteFound(string soql, string idField, ref string message, ref ReturnCode rc)
        {
            QueryResult qr = Query(soql);
            // Records whose id field is empty are skipped. If none are left, no delete call is
            // made and the result is true.
            string[] ids = (qr.records ?? new sObject[0]).Select(r => GetFieldValue(r, idField)).Where(id => id != "").ToArray();
            if (ids.Length == 0)
                return true;
            DeleteResult[] results = _core.SalesforceProxy.Delete(_core.ServiceManager.SFService, ids);
            // Only the first failed result is reported, with ErrorUnknown and either its first
            // error message or a text naming its id.
            DeleteResult failed = results.FirstOrDefault(r => !r.success);
            if (failed != null)
            {
                message = failed.errors != null && failed.errors.Length > 0 ? failed.errors[0].message : "Failed to delete " + failed.id;
                rc = ReturnCode.ErrorUnknown;
                return false;
            }
            return true;
        }

        public bool DeleteFileFromAttachment(string parentId, string fileName, out string message, ref ReturnCode rc)
        {
            // message is an out parameter, so it is set before the try to stay assigned on every
            // path.
            message = "";
            try
            {
                return DeleteFound("SELECT Id FROM Attachment WHERE ParentId = " + Quote(parentId) + " AND Name = " + Quote(fileName), "Id", ref message, ref rc);
            }
            catch (Exception ex)
            {
                _core.HandleSalesforceError(ex, ref message, ref rc);
                return false;
            }
        }

        public bool DeleteRecordsFromObject(string baseObjectName, string objectName, string recordIdName, string objectParentIdName,
            string objectParentIdValue, ref string message, ref ReturnCode rc)
        {
            try
            {
                // recordIdName is both selected and read back as the id to delete. Only the parent
                // value is quoted.
                return DeleteFound("SELECT " + recordIdName + " FROM " + objectName + " WHERE " + objectParentIdName + " = " + Quote(objectParentIdValue),
                    recordIdName, ref message, ref rc);
            }
            catch (Exception ex)
            {
                _core.HandleSalesforceError(ex, ref message, ref rc, objectName);
                return false;
            }
        }

        public string GetCustomObjectIdFromBaseObject(string baseObjectName, string customObjectName, string parentObjectId)
        {
            // The core's ObjectsManager resolves the object and its lookup field to the base
            // object. The first match's Id is returned, or "" when there is none.
            string objectName = _core.ObjectsManager.GetObjectName(customObjectName);
            string lookup = _core.ObjectsManager.GetReferenceObjectApiName(objectName, baseObjectName);
            QueryResult qr = Query("SELECT Id FROM " + objectName + " WHERE " + lookup + " = " + Quote(parentObjectId));
            return qr.size > 0 && qr.records != null ? GetFieldValue(qr.records[0], "Id") : "";
        }

        public bool IsObjectInstanceExist(string objectInstanceId, string objectTypeName)
        {
            // A null or empty Id answers false without a query.
            if (string.IsNullOrEmpty(objectInstanceId))
                return false;
            return Query("SELECT Id FROM " + objectTypeName + " WHERE Id = " + Quote(objectInstanceId)).size > 0;
        }

        /// <summary>
        /// Reads one record; results holds each field of fieldList, by its position, as (field name,
        /// value).
        /// </summary>
        public bool SelectObject(string fieldList, string objectId, string baseObjectName,
            ref Dictionary<int, DictionaryEntry> results, ref string message, ref ReturnCode rc)
        {
            try
            {
                QueryResult qr = Query("SELECT " + fieldList + " FROM " + baseObjectName + " WHERE Id = " + Quote(objectId));
                // When no record is found, rc is set to ErrorCRMInstanceObjectNotExist and the
                // message names the object, the Id and the core's Salesforce value.
                if (qr.size == 0 || qr.records == null || qr.records.Length == 0)
                {
                    rc = ReturnCode.ErrorCRMInstanceObjectNotExist;
                    message = string.Format("{0} '{1}' does not exist in {2}.", baseObjectName, objectId, _core.Salesforce);
                    return false;
                }
                // results must already exist. For "Name, Account.Name" it gets 0 → (Name, value)
                // and 1 → (Account.Name, value), and keys beyond the list keep their earlier
                // values.
                string[] fields = fieldList.Split(',').Select(f => f.Trim()).ToArray();
                for (int i = 0; i < fields.Length; i++)
                    results[i] = new DictionaryEntry(fields[i], GetFieldValue(qr.records[0], fields[i]));
                return true;
            }
            catch (Exception ex)
            {
                _core.HandleSalesforceError(ex, ref message, ref rc, baseObjectName);
                return false;
            }
        }
    }
}
