/*
 * Declares a broad CRM contract: login and logout, object type and instance checks, field
 * selection and bulk updates, line-item and file uploads, storages, price books and object URLs.
 * Most members report through a bool with ref rc and a message or errMsg, and several take a
 * Context.
 */
using System.Collections.Generic;
using RenveRix.common;

namespace SolreTo.interfaces.crm
{
    public interface ICRM_deprecated
    {
        bool Login(Context ctx, ref string errorMessage, ref Consts.ReturnCode rc);

        /// <summary>
        /// This overload takes a username, password and token in addition to ctx.
        /// </summary>
        bool Login(Context ctx, string username, string password, string token, ref string errorMessage, ref Consts.ReturnCode rc);

        void Logout();

        bool IsLogin(Context ctx, ref string errorMessage, ref Consts.ReturnCode rc);

        bool IsObjectTypeExist(string objectTypeName, ref string errorMessage, ref Consts.ReturnCode rc);

        /// <summary>
        /// Here rc comes before message, the reverse of IsObjectTypeExist, so positional callers
        /// must match each signature.
        /// </summary>
        bool IsObjectInstanceExist(string objectInstanceId, string objectTypeName, ref Consts.ReturnCode rc, ref string message);

        /// <summary>
        /// Selects csvFields for one object instance into results keyed by int, and can return a
        /// confirmationQuestion through its ref parameter.
        /// </summary>
        bool SelectFromCRM(Context ctx, string csvFields, string objectInstanceId, string objectTypeName
                            , ref Dictionary<int, string> results, ref Consts.ReturnCode rc, ref string message, ref string confirmationQuestion);

        string DefaultGroupAttributeName { get; set; }

        bool UploadLineItems(string objectTypeName, string objectInstanceId, string objectInstanceName
                            , string lineItemObjectName, string priceBookName, string xmlSource 
                            , ref string message,ref Consts.ReturnCode rc, ref string messageToOutputWindow);

        /// <summary>
        /// Rewrites value in place through ref, given the object and field it belongs to.
        /// </summary>
        void ConvertToFieldType(string objectName, string fieldName, ref string value);

        /// <summary>
        /// Writes several fields for one object instance in a single call from the fields
        /// dictionary.
        /// </summary>
        bool UpdateBulkFields(string targetObjectName, string objectInstanceId, string objectInstanceName
                            , Dictionary<string,string> fields, ref string message
                            , ref Consts.ReturnCode rc);

        string DefaultStorage { get; }

        bool AllowUserSelectMetadataSynchDirection { get; }

        bool UploadFile(string filePath, Context ctx, string baseObjectName
                       , string targetObjectName
                       , string storage
                       , bool truncateFileNameIfExceed, string systemApiName
                       , ref Consts.ReturnCode rc, ref string message);


        bool GetAvailableStorages(ref Dictionary<string, string> storages);


        bool GetValidStoragesForSpecificObject(string objectName, ref List<string> validRepositories);


        bool GenerateObjectURL(string objectInstanceId, string objectTypeName
                                      , ref string objectURL
                                      , ref string errMsg, ref Consts.ReturnCode rc);

        
        /// <summary>
        /// Returns its dictionary directly rather than through ref parameters.
        /// </summary>
        Dictionary<string, string> GetMandatoryFields(Context ctx, string baseObjectName);
        bool GenerateDetachQuestion(Context ctx, string baseObjectName, ref string message, ref string caption ,ref string errMsg, ref Consts.ReturnCode rc);

        string LoginFailedMessage { get; }

        string CRMSystemURL { get; set; }
        

        bool IsStorageExist { get; }
        bool CanUploadAuxiliaryFiles { get; }
        bool GetAvailablePriceBooks(ref List<string> listPriceBooks, ref string errMsg, ref Consts.ReturnCode rc);
        /// <summary>
        /// Unlike the utils handler's version, this also needs the objectId.
        /// </summary>
        bool GetCurrentPriceBook(string objectName, string objectId, ref string priceBook, bool createDefaultPriceBookIfNotExist, ref string errMsg, ref Consts.ReturnCode rc);
        bool IsXmlContainsNativeLineItems(string objectName);
    }
}
