/*
 * Declares what a CRM connector offers the rest of the program: logging in and out, checking
 * object types and instances, reading and bulk-updating fields, uploading line items and files,
 * and querying storages and price books. Most operations return a bool and report detail through
 * ref message and ReturnCode arguments, so callers must pass variables for the implementation to
 * fill. Instances come from ICRMCreator.CreateCRM. CRMUnderlineObject is typed as object, so
 * callers must cast it to use it.
 */
using Solbetia.Common;
using System.Collections.Generic;
using static RenveRix.common.Consts;

namespace RenveRix.common.interfaces
{
    public interface ICRM
    {
        bool Login(Context ctx, ref string errorMessage, ref ReturnCode rc);

        /// <summary>
        /// Unlike the overload above, this one takes the username, password and token explicitly
        /// alongside the Context.
        /// </summary>
        bool Login(Context ctx, string username, string password, string token, ref string errorMessage, ref ReturnCode rc);

        void Logout();

        bool IsLogin(Context ctx, ref string errorMessage, ref ReturnCode rc);

        bool IsObjectTypeExist(string objectTypeName, ref string errorMessage, ref ReturnCode rc);

        bool IsObjectInstanceExist(string objectInstanceId, string objectTypeName, ref ReturnCode rc, ref string message);

        /// <summary>
        /// Results arrive in a caller-supplied dictionary keyed by int; because it is passed by
        /// ref, the implementation may replace the caller's instance rather than fill it.
        /// </summary>
        bool SelectFromCRM(Context ctx, string csvFields, string objectInstanceId, string objectTypeName, ref Dictionary<int, string> results, ref ReturnCode rc, ref string message, ref string confirmationQuestion);

        string DefaultGroupAttributeName { get; set; }

        string CRMSystemURL { get; set; }

        bool UploadLineItems(string objectTypeName, string objectInstanceId, string objectInstanceName, string lineItemObjectName, string priceBookName, string xmlSource, ref string message, ref ReturnCode rc, ref string messageToOutputWindow);

        /// <summary>
        /// The value is passed by ref, so the converted result replaces the caller's string in
        /// place, and no success flag or error comes back.
        /// </summary>
        void ConvertToFieldType(string targetObjectName, string objectInstanceId, string fieldName, ref string value);

        bool UpdateBulkFields(string targetObjectName, string objectInstanceId, string objectInstanceName, Dictionary<string, string> fields, ref string message, ref ReturnCode rc);

        string DefaultStorage { get; }

        bool AllowUserSelectMetadataSynchDirection { get; }

        bool UploadFile(string filePath, Context ctx, string baseObjectName, string targetObjectName, string storage, bool truncateFileNameIfExceed, string systemApiName, ref ReturnCode rc, ref string message);

        bool GetAvailableStorages(ref Dictionary<string, string> storages);

        bool GetValidStoragesForSpecificObject(string objectName, ref List<string> validRepositories);

        bool GenerateObjectURL(string objectInstanceId, string objectTypeName, ref string objectURL, ref string errMsg, ref ReturnCode rc);

        /// <summary>
        /// Returns its dictionary directly and has no message or ReturnCode channel, unlike most
        /// members here.
        /// </summary>
        Dictionary<string, string> GetMandatoryFields(Context ctx, string baseObjectName);

        bool GenerateDetachQuestion(Context ctx, string baseObjectName, ref string message, ref string caption, ref string errMsg, ref ReturnCode rc);

        string LoginFailedMessage { get; }

        bool IsStorageExist { get; }

        bool CanUploadAuxiliaryFiles { get; }

        bool GetAvailablePriceBooks(ref List<string> listPriceBooks, ref string errMsg, ref ReturnCode rc);

        bool GetCurrentPriceBook(string objectName, string objectId, ref string priceBook, bool createDefaultPriceBookIfNotExist, ref string errMsg, ref ReturnCode rc);

        bool IsXmlContainsNativeLineItems(string objectName);

        object CRMUnderlineObject { get; }
    }
}
