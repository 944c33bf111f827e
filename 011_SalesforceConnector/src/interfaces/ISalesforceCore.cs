/*
 * Declares the hub that holds the service manager, objects, query, line-item and URL managers, the
 * XML settings and the SOAP proxy as properties. It also offers login, logout, attachment and
 * field-update operations. Init takes the path of the Salesforce XML settings. Most operations
 * return a bool and pass a ReturnCode and message by ref. HandleSalesforceError converts an
 * exception into that same message and code pair.
 */
using RenveRix.common;
using RenveRix.common.interfaces;

using System.Collections.Generic;

using System;
using SalesforceConnector.attach;
using ReturnCode = RenveRix.common.Consts.ReturnCode;

namespace SalesforceConnector.interfaces
{
    public interface ISalesforceCore
    {
        bool AttachSalesforceFile(string filePath, string attachFieldName, string parentObjectId, bool generateNewFileName, string projectName, bool truncateFileName, ref ReturnCode rc, ref string message);

        bool AttachFileToSalesforceChatter(string filePath, string attachFieldName, string parentObjectId, bool generateNewFileName, string projectName, bool truncateFileName, ref ReturnCode rc, ref string message);

        bool AttachSalesforceNote(string title, string body, string attachFieldName, string parentObjectId, ref ReturnCode rc, ref string message);

        bool CheckIsLandevoObject(string sfObjectType);

        void ClearAllObjectMapping();

        void ClearCache();

        IHelper CommonHelper { get; set; }

        /// <summary>
        /// Rewrites value in place through ref, based on the named field of the given object
        /// instance.
        /// </summary>
        void ConvertToFieldType(string targetObjectName, string objectInstanceId, string fieldName, ref string value);

        string CurrentUser { get; set; }

        void Init(string salesforceXmlPath);

        /// <summary>
        /// Differs from Login in returning the message through out, so it is always assigned on a
        /// normal return.
        /// </summary>
        bool InnerLogin(string username, string password, string token, out string message, ref ReturnCode rc);

        bool IsLogin(string username);

        bool IsObjectInstanceExist(string objectInstanceId, string objectTypeName, ref ReturnCode rc, ref string message);

        bool Login(string username, string password, string token, ref string message, ref ReturnCode rc);

        void Logout();

        string SFXmlPath { get; }

        string TargetUrl { get; set; }

        /// <summary>
        /// Lacks the separate object type name that ISalesforceActionManager.UpdateBulkFields
        /// takes.
        /// </summary>
        bool UpdateBulkFields(string targetChainObjectsTypeName, string objectInstanceName, string objectInstanceId, Dictionary<string, string> fieldAttributePairs, ref string message, ref ReturnCode rc);

        bool UpdateField(string objectName, string fieldName, string parentObjectId, string value, string instanceName, ref string message, ref ReturnCode rc);

        ISalesforceServiceManager ServiceManager { get; set; }

        string TruncateFileName(string fileName);

        /// <summary>
        /// The helper parameter is optional and defaults to null.
        /// </summary>
        string MakeAttachmentName(SFAttachmentData data, ref ReturnCode rc, IHelper helper = null);

        /// <summary>
        /// optionalParam defaults to an empty string when omitted.
        /// </summary>
        void HandleSalesforceError(Exception ex, ref string message, ref ReturnCode rc, string optionalParam = "");

        ILineItemsManager LineItemsManager { get; set; }

        string NoteAndAttachment { get; }

        IObjectsManager ObjectsManager { get; set; }

        ISOQLQueryManager QueryManager { get; set; }

        IURLManager URLManager { get; set; }

        /// <summary>
        /// The property setters let the parts be replaced after construction.
        /// </summary>
        ISalesforceXml SalesforceXml { get; set; }

        string Salesforce { get; }

        ISalesforceProxy SalesforceProxy { get; set; }
    }
}
