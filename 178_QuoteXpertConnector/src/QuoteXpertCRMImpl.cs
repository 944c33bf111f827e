/*
 * Adapts the host's ICRM contract to a remote design-bucket service. Most members return fixed
 * defaults or empty collections. Login, bucket lookup, the link confirmation question and BOM
 * upload are passed to the shared QuoteXpertInfra singleton. Login state is held per instance in
 * _loginInfo: every Login call replaces it with the infrastructure's result, IsLogin reads it, and
 * GenerateObjectURL hands out its redirect address. The system XML path given at construction goes
 * to each infrastructure call so that service addresses come from that file. HandleQuoteXpertError
 * turns service exceptions into resource messages and return codes, for this class and for the
 * infrastructure alike.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.IdentityModel.Protocols.WSTrust;

namespace QuoteXpertConnector
{
    public class QuoteXpertCRMImpl : RenveRix.common.interfaces.ICRM
    {
        /// <summary>
        /// Outcome of one login attempt: the credentials that were used, whether it succeeded, and
        /// the redirect address the service returned. A failed attempt yields empty strings and
        /// IsLogin false, which leaves LoginSilent nothing to retry with.
        /// </summary>
        public class QuoteXpertLoginInfo
        {
            public bool IsLogin;
            public string Username = "";
            public string Password = "";
            public string BomUploadRedirectUri = "";

            public QuoteXpertLoginInfo( string username , string password , bool isLogin , string bomUploadRedirectUri )
            {
                Username = username;
                Password = password;
                IsLogin = isLogin;
                BomUploadRedirectUri = bomUploadRedirectUri;
            }
        }

        #region VARIABLES
        private string _systemXmlPath = "";
        /// <summary>
        /// Starts as a logged-out value so IsLogin and GenerateObjectURL can read it before any
        /// Login. Each Login call replaces it, so a failed attempt also wipes the credentials saved
        /// by an earlier success.
        /// </summary>
        private QuoteXpertLoginInfo _loginInfo = new QuoteXpertLoginInfo("", "", false, "");
        /// <summary>
        /// Empty stands for "use the default"; the property getter below supplies that default.
        /// </summary>
        private string _dependencyDefaultGroupAttributeName = "";
        
        /// <summary>
        /// Member names are turned into strings with ToString() and used as service names in the
        /// system XML, so renaming a member changes which XML entry is read.
        /// </summary>
        public enum QuoteXpertServices { Login, DesignBuckets, BomUploadService };
        #endregion

        #region ICRM IMPLEMENTATION

        #region ICRM - FIELDS

        /// <summary>
        /// Returns ".QX" until a non-empty value is set; setting null or "" brings the ".QX"
        /// fallback back.
        /// </summary>
        public string DefaultGroupAttributeName
        {
            get
            {
                if (string.IsNullOrEmpty(_dependencyDefaultGroupAttributeName))
                    return ".QX";
                else
                    return _dependencyDefaultGroupAttributeName;
            }
            set { _dependencyDefaultGroupAttributeName = value; }
        }

        /// <summary>
        /// No storages are offered, which matches IsStorageExist, GetAvailableStorages and
        /// GetValidStoragesForSpecificObject.
        /// </summary>
        public string DefaultStorage
        {
            get
            {
                return "";
            }
        }

        public bool AllowUserSelectMetadataSynchDirection
        {
            get { return false; }
        }

        /// <summary>
        /// Gets whether Storage features is exist by the CRM
        /// </summary>
        public bool IsStorageExist
        {
            get { return false; }
        }
        
        /// <summary>
        /// Gets whether CRM able to upload auxiliary files.
        /// </summary>
        public bool CanUploadAuxiliaryFiles
        {
            get { return false; }
        }

        /// <summary>
        /// GetMandatoryFields
        /// </summary>
        /// <returns></returns>
        public Dictionary<string, string> GetMandatoryFields( RenveRix.common.Context ctx , string baseObjectName )
        {
            // No field is mandatory for any base object; each call gets a new empty dictionary.
            return new Dictionary<string, string>();
        }

        /// <summary>
        /// GetLoginXmlPath
        /// </summary>
        /// <param name="ctx"></param>
        /// <returns></returns>
        public string GetLoginXmlPath( RenveRix.common.Context ctx )
        {
            // Plain concatenation with a backslash, so BinPath is expected without a trailing
            // separator; for example a BinPath of "bin" gives "bin\QuoteXpertLogin.xml".
            return ctx.BinPath + "\\QuoteXpertLogin.xml"; 
        }

        /// <summary>
        /// Gets the login failed message according to CRM's login error message.
        /// </summary>
        public string LoginFailedMessage
        {
            get { return RenveRix.common.Helper.Instance.GetResourceKey("QX_LOGIN_FAILED_MESSAGE"); }
        }

        #endregion

        #region ICRM - METHODS

        /// <summary>
        /// New constructor
        /// </summary>
        public QuoteXpertCRMImpl( string systemXmlPath )
        {
            // Kept for every later infrastructure call and for the CRM XML read in
            // GenerateDetachQuestion.
            _systemXmlPath = systemXmlPath;
        }

        /// <summary>
        /// Uses the credentials stored on the context. Checks run in this order: null context, null
        /// application, empty username or password. Each sets its own rc and returns false without
        /// contacting the service. Otherwise the infrastructure result replaces _loginInfo and its
        /// IsLogin flag is returned. A successful login can still leave a warning in rc, for a
        /// forced upgrade or an inactive user.
        /// </summary>
        public bool Login( RenveRix.common.Context ctx , ref string errorMessage , ref RenveRix.common.Consts.ReturnCode rc )
        {
            if (ctx == null)
            {
                rc = RenveRix.common.Consts.ReturnCode.ErrorNullContext;
                return false;
            }

            if (ctx.Application == null)
            {
                rc = RenveRix.common.Consts.ReturnCode.ErrorNullApplication;
                return false;
            }
            
            if (string.IsNullOrEmpty(ctx.Credentials.Username) || string.IsNullOrEmpty(ctx.Credentials.Password))
            {
                JalreTix.ElterixLogger.Instance.DefaultLogger.WriteError("[QuoteXpert Adapter] - Login failed. Username or Password is empty.");
                rc = RenveRix.common.Consts.ReturnCode.ErrorIncorrectUsernameOrPassword;
                return false;
            }

            _loginInfo = QuoteXpertInfra.Instance.Login( ctx , _systemXmlPath , ctx.Credentials.Username , ctx.Credentials.Password , ctx.Application.Version , ref errorMessage , ref rc );

            return _loginInfo.IsLogin;
        }

        /// <summary>
        /// Same checks and flow as the overload above, but the username and password come from the
        /// arguments. The info log is written before the null checks, so a rejected call is still
        /// logged.
        /// </summary>
        public bool Login( RenveRix.common.Context ctx , string username , string password , string token , ref string errorMessage , ref RenveRix.common.Consts.ReturnCode rc )
        {
            JalreTix.ElterixLogger.Instance.DefaultLogger.WriteInfo("[QuoteXpert Adapter] - Login to QuoteXpert. Username: " + username);
            if (ctx == null)
            {
                rc = RenveRix.common.Consts.ReturnCode.ErrorNullContext;
                return false;
            }

            if (ctx.Application == null)
            {
                rc = RenveRix.common.Consts.ReturnCode.ErrorNullApplication;
                return false;
            }
            
            if (string.IsNullOrEmpty(username) || string.IsNullOrEmpty(password))
            {
                JalreTix.ElterixLogger.Instance.DefaultLogger.WriteError("[QuoteXpert Adapter] - Login failed. Username or Password is empty.");
                rc = RenveRix.common.Consts.ReturnCode.ErrorIncorrectUsernameOrPassword;
                return false;
            }

            _loginInfo = QuoteXpertInfra.Instance.Login( ctx , _systemXmlPath , username , password , ctx.Application.Version , ref errorMessage , ref rc );
            
            return _loginInfo.IsLogin;
        }

        /// <summary>
        /// Leaves _loginInfo as it is, so IsLogin still returns true after this call if the last
        /// login succeeded.
        /// </summary>
        public void Logout()
        {
            
        }

        public bool IsLogin( RenveRix.common.Context ctx , ref string errorMessage , ref RenveRix.common.Consts.ReturnCode rc )
        {
            // Answers true at once, with no service call, when the last Login succeeded. Otherwise
            // it tries LoginSilent, which may overwrite ctx.Credentials.
            return (_loginInfo.IsLogin ? true : LoginSilent( ctx , ref errorMessage , ref rc ) );
        }

        public bool IsObjectTypeExist( string objectTypeName , ref string errorMessage , ref RenveRix.common.Consts.ReturnCode rc )
        {
            // Any object type name is accepted without asking the service.
            return true;
        }
        
        /// <summary>
        /// Check if the given Bucket ID is exists in XQ.
        /// </summary>
        /// <param name="objectTypeName">The design bucket type name.</param>
        /// <param name="objectInstanceId">The given Bucket ID.</param>
        /// <returns></returns>
        public bool IsObjectInstanceExist( string objectInstanceId , string objectTypeName , ref RenveRix.common.Consts.ReturnCode rc , ref string errMsg )
        {
            // Read in the finally block, so it must be set before the return for the log line to
            // match the result.
            bool isObjectExist = false;

            try
            {
                List<Solbetia.Online.Services.DXQX.Contracts.Data.DesignBucket> listBuckets = null;
                // True only when the query succeeds and at least one bucket comes back. An empty
                // objectInstanceId means no filter, so in that case any existing bucket makes the
                // answer true.
                if (QuoteXpertInfra.Instance.GetDesignBuckets( _systemXmlPath , objectInstanceId , ref listBuckets , ref errMsg , ref rc ))
                {
                    if ((listBuckets != null) && (listBuckets.Count() > 0))
                    {
                        isObjectExist = true;
                        return isObjectExist;
                    }
                    else
                        return isObjectExist;
                }
                else
                    return isObjectExist;
            }
            finally
            {
                // Runs on every exit, so each call logs its outcome once: debug when found,
                // warning when not.
                if (isObjectExist)
                    JalreTix.ElterixLogger.Instance.DefaultLogger.WriteDebug("[QuoteXpert Adapter] - Found that object " + objectTypeName + " with id " + objectInstanceId + " exist");
                else
                    JalreTix.ElterixLogger.Instance.DefaultLogger.WriteWarning("[QuoteXpert Adapter] - Found that object " + objectTypeName + " with id " + objectInstanceId + " not exist.");
            }
        }

        /// <summary>
        /// Query items from CRM object.
        /// </summary>
        /// <param name="ctx">The context.</param>
        /// <param name="csvFields">The requested CRM list fields</param>
        /// <param name="objectInstanceId">The Bucket id.</param>
        /// <param name="objectTypeName">The design bucket type name.</param>
        /// <param name="results">The return results from the query.</param>
        /// <param name="rc">The rc of the method.</param>
        /// <param name="message">The message of the method.</param>
        /// <returns></returns>
        public bool SelectFromCRM( RenveRix.common.Context ctx , string csvFields , string objectInstanceId , string objectTypeName , ref Dictionary<int, string> results , ref RenveRix.common.Consts.ReturnCode rc , ref string message , ref string confirmationQuestion )
        {
            JalreTix.ElterixLogger.Instance.DefaultLogger.WriteDebug("[QuoteXpert Adapter] - Make confirmation question for object type: " + objectTypeName + " id: " + objectInstanceId + "fields: " + csvFields);
            List<Solbetia.Online.Services.DXQX.Contracts.Data.DesignBucket> listBuckets = null;
            bool isSucceeded = false;

            try
            {
                // Succeeds only when exactly one bucket matches. With zero matches, or several
                // (possible only when objectInstanceId is empty), it returns false and leaves
                // results and confirmationQuestion unchanged.
                if (QuoteXpertInfra.Instance.GetDesignBuckets( _systemXmlPath , objectInstanceId , ref listBuckets , ref message , ref  rc ))
                {
                    if ((listBuckets != null) && (listBuckets.Count() == 1))
                    {
                        Solbetia.Online.Services.DXQX.Contracts.Data.DesignBucket designBucket = listBuckets[0];
                        // Key 0 holds the bucket id as a Guid string and key 1 holds its name.
                        // results must be non-null and must not already contain these keys,
                        // because Dictionary.Add throws on a duplicate key.
                        results.Add( 0 , designBucket.Id.ToString() );
                        results.Add( 1 , designBucket.Name );

                        // Puts the project name in {0} and the bucket name in {1}; for example
                        // "Link {0} to {1}?" with project P and bucket B becomes "Link P to B?".
                        // confirmationQuestion and ctx.Project must be non-null here.
                        confirmationQuestion = confirmationQuestion.Replace( "{0}" , ctx.Project.ProjectName );
                        confirmationQuestion = confirmationQuestion.Replace( "{1}" , designBucket.Name );

                        isSucceeded = true;
                        return isSucceeded;
                    }
                    else
                        return isSucceeded;
                }
                else
                    return isSucceeded;
            }
            finally
                {
                // Runs on every exit; on success it logs the final question text.
                if (!isSucceeded)
                    JalreTix.ElterixLogger.Instance.DefaultLogger.WriteDebug("[QuoteXpert Adapter] - failed to make confirmaiton question");
                else
                    JalreTix.ElterixLogger.Instance.DefaultLogger.WriteDebug("[QuoteXpert Adapter] - Confirmtaion Question is: " + confirmationQuestion);
            }
        }

        public bool UploadFile( string filePath, RenveRix.common.Context ctx , string baseObjectName , string targetObjectName , string storage , bool truncateFileNameIfExceed , string systemApiName , ref RenveRix.common.Consts.ReturnCode rc , ref string errMsg )
        {
            // Ordinal, case-sensitive match on the QuoteXpertServices.BomUploadService member
            // name. Any other API name reports success without sending anything.
            if (systemApiName == "BomUploadService")
            {
                return( QuoteXpertInfra.Instance.UploadBOM( filePath , baseObjectName , ctx , ref errMsg , ref rc ) );
            }
            else
            {
                return true;
            }
        }

        public bool GetAvailableStorages( ref Dictionary<string, string> storages )
        {
            // Always an empty dictionary, replacing whatever the caller passed in.
            storages = new Dictionary<string, string>();
            return true;
        }

        /// <summary>
        /// GetValidStoragesForSpecificObject
        /// </summary>
        /// <param name="objectName"></param>
        /// <param name="validRepositories"></param>
        /// <returns></returns>
        public bool GetValidStoragesForSpecificObject( string objectName , ref List<string> validRepositories )
        {
            // Always an empty list, whatever the object name; the caller's list is replaced.
            validRepositories = new List<string>();
            return true;
        }

        public bool GenerateObjectURL( string objectInstanceId , string objectTypeName , ref string objectURL , ref string errMsg , ref RenveRix.common.Consts.ReturnCode rc )
        {
            // Returns the address from the last login whatever the object id or type. Before a
            // successful login, or after a failed one, it is the empty string.
            objectURL = _loginInfo.BomUploadRedirectUri;

            return true;
        }

        /// <summary>
        /// Builds the question and caption shown before detaching the project from its CRM object.
        /// </summary>
        public bool GenerateDetachQuestion( RenveRix.common.Context ctx , string baseObjectName , ref string message , ref string caption , ref string errMsg , ref RenveRix.common.Consts.ReturnCode rc )
        {
            // A null context or null project is rejected with its own return code. The explanation
            // goes into message, not errMsg.
            if (ctx == null)
            {
                rc = RenveRix.common.Consts.ReturnCode.ErrorNullContext;
                message = "Context is null";
                return false;
            }

            if (ctx.Project == null)
            {
                rc = RenveRix.common.Consts.ReturnCode.ErrorNullProject;
                message = "Project is null";
                return false;
            }

            // Cleared here, so the outputs are reset only once both checks have passed.
            message = caption = "";
            string objectValue = "";
            // The CRM XML at the system path describes the base object. Its object-name mapping is
            // preferred and its object-id mapping is the fallback, to choose which project
            // attribute names the linked object in the question.
            RenveRix.common.xml.CRMXml crmXml = new RenveRix.common.xml.CRMXml( _systemXmlPath );
            RenveRix.common.xml.CRMXml.BaseObject baseObject = crmXml.GetBaseObject( baseObjectName );

            var objectName = baseObject.RepositoryToDX.GetObjectName( baseObjectName );
            if (objectName != null)
                objectValue = ctx.Project.GetAttributeValue( objectName.TargetAttrGroup , objectName.TargetAttributeName );
            else
                objectValue = ctx.Project.GetAttributeValue( baseObject.RepositoryToDX.ObjectId.TargetAttrGroup , baseObject.RepositoryToDX.ObjectId.TargetAttributeName );

            // CLEAR_ITEM_MSG takes four arguments in order: service name, project name, base
            // object label and the attribute value found above. The caption format takes only the
            // service name.
            message = string.Format( RenveRix.common.Helper.Instance.GetResourceKey("CLEAR_ITEM_MSG") , "QuoteXpert" , ctx.Project.ProjectName , baseObject.Label , objectValue );
            caption = string.Format( RenveRix.common.Helper.Instance.GetResourceKey("CLEAR_ITEM_MSG_CAPTION") , "QuoteXpert" );

            JalreTix.ElterixLogger.Instance.DefaultLogger.WriteDebug("[QuoteXpert Adapter] - Message: " + message + "Caption: " + caption);
            return true;
        }

        public bool GetAvailablePriceBooks( ref List<string> listPriceBooks , ref string errMsg , ref RenveRix.common.Consts.ReturnCode rc )
        {
            // Price books are not used: the list is always replaced with an empty one.
            listPriceBooks = new List<string>();
            return true;
        }

        public bool GetCurrentPriceBook( string objectName , string objectId , ref string priceBook , bool createDefaultPriceBookIfNotExist , ref string errMsg , ref RenveRix.common.Consts.ReturnCode rc )
        {
            // priceBook is left as passed and success is reported, whether or not
            // createDefaultPriceBookIfNotExist is set.
            return true;
        }

        public bool IsXmlContainsNativeLineItems( string objectName )
        {
            // Reports no native line items for any object name.
            return false;
        }

        /// <summary>
        /// The QuoteXpert address the host last set; the service addresses themselves come from the system XML.
        /// </summary>
        public string CRMSystemURL { get; set; }

        public object CRMUnderlineObject
        {
            // The adapter itself is returned; there is no separate client object to expose.
            get { return this; }
        }

        /// <summary>
        /// QuoteXpert takes the BOM as a file (UploadFile), not as native line items, so there is nothing to send.
        /// </summary>
        public bool UploadLineItems( string objectTypeName , string objectInstanceId , string objectInstanceName , string lineItemObjectName , string priceBookName , string xmlSource , ref string message , ref RenveRix.common.Consts.ReturnCode rc , ref string messageToOutputWindow )
        {
            return true;
        }

        /// <summary>
        /// Design buckets have no typed fields: values are sent as they are.
        /// </summary>
        public void ConvertToFieldType( string targetObjectName , string objectInstanceId , string fieldName , ref string value )
        {
        }

        /// <summary>
        /// Design buckets have no fields to update; the project's attributes travel with the BOM (UploadBOM).
        /// </summary>
        public bool UpdateBulkFields( string targetObjectName , string objectInstanceId , string objectInstanceName , Dictionary<string, string> fields , ref string message , ref RenveRix.common.Consts.ReturnCode rc )
        {
            return true;
        }
        #endregion

        #region ADDITIONAL METHODS (NOT REQUIRED BY ICRM, BUT USED INTERNALLY)

        /// <summary>
        /// Parse QuoteXpert specific exceptions to general messages and return codes.
        /// </summary>
        /// <param name="ex">QuoteXpert exception.</param>
        /// <param name="message">The resulting message.</param>
        /// <param name="rc">The resulting rc.</param>
        public static void HandleQuoteXpertError( Exception ex , ref string message , ref RenveRix.common.Consts.ReturnCode rc )
        {
            // Checks the exception's type and message text, and the first matching branch wins.
            // The branches are: credential errors; a security exception whose second-level inner
            // message carries the token-authentication text; address or request-scope errors; an
            // unreachable endpoint or a 503; a duplicate design name. If nothing matches, message
            // and rc keep their incoming values. A MessageSecurityException without that inner
            // text also leaves them unchanged, because its branch stops the later checks. The
            // debug log is written in every case, and ex must be non-null.
            if ((ex.Message == "Invalid username and/or password") || ex.Message.Contains("Could not load user "))
            {
                message = RenveRix.common.Helper.Instance.GetResourceKey("QX_LOGIN_FAILED_MESSAGE");
                rc = RenveRix.common.Consts.ReturnCode.ErrorIncorrectUsernameOrPassword;
            }
            else if (ex is System.ServiceModel.Security.MessageSecurityException)
            {
                System.ServiceModel.Security.MessageSecurityException messageSecurityException = (ex as System.ServiceModel.Security.MessageSecurityException);
                if ((messageSecurityException.InnerException != null) && (messageSecurityException.InnerException.InnerException != null) && messageSecurityException.InnerException.InnerException.Message.Contains("ID3242: The security token could not be authenticated or authorized."))
                {
                    message = RenveRix.common.Helper.Instance.GetResourceKey("QX_LOGIN_FAILED_MESSAGE");
                    rc = RenveRix.common.Consts.ReturnCode.ErrorIncorrectUsernameOrPassword;
                }
            }
            else if (ex.Message.Contains("that could accept the message. This is often caused by an incorrect address or SOAP action. See InnerException, if present, for more details") ||
                ex.Message.Contains("ID3082: The request scope is not valid or is unsupported."))
            {
                message = RenveRix.common.Helper.Instance.GetResourceKey("QX_GENERAL_ERROR_MESSAGE");
                rc = RenveRix.common.Consts.ReturnCode.ErrorQXGeneralError;
            }
            else if (ex.Message.StartsWith("There was no endpoint listening at") ||
                (ex.InnerException != null && ex.InnerException.Message == "The remote server returned an error: (503) Server Unavailable."))
            {
                // Whether a local internet connection is available decides between "service
                // unreachable" and "no connection".
                if (RenveRix.common.Helper.Instance.AvailableInternetConnection)
                {
                    message = RenveRix.common.Helper.Instance.GetResourceKey("NO_INTERNET_OR_WCF_UNAVAILABLE");
                    rc = RenveRix.common.Consts.ReturnCode.ErrorNoConnectionOrWcfEndPointNotAvailable;
                }
                else
                {
                    message = RenveRix.common.Helper.Instance.GetResourceKey("NO_INTERNET_CONNECTION_MESSAGE");
                    rc = RenveRix.common.Consts.ReturnCode.ErrorNoConnection;
                }
            }
            else if (ex.InnerException != null && ex.InnerException.Message.Contains("Design") && ex.InnerException.Message.Contains("already exists"))
            {
                message = RenveRix.common.Helper.Instance.GetResourceKey("DESIGN_BUCKET_NAME_ALREADY_EXIST");
                rc = RenveRix.common.Consts.ReturnCode.ErrorDesignBucketNameAlreadyExist;
            }

            JalreTix.ElterixLogger.Instance.DefaultLogger.WriteDebug("Exception Message: " + ex.Message + "\nException Inner: " + ex.InnerException + "\nMessage: " + message + ". RC: " + rc.ToString());
        }

        /// <summary>
        /// Login silently.
        /// </summary>
        /// <param name="errMsg">New Erro Message.</param>
        /// <param name="rc">New RC.</param>
        /// <returns></returns>
        private bool LoginSilent( RenveRix.common.Context ctx , ref string errMsg , ref RenveRix.common.Consts.ReturnCode rc )
        {
            // First choice is the credentials from the last successful login. They are copied into
            // ctx.Credentials so that Login(ctx, ...) uses them, which overwrites what the context
            // held.
            if (!string.IsNullOrEmpty( _loginInfo.Username ) && !string.IsNullOrEmpty( _loginInfo.Password )) // Re-Query the user in case still have username & password.
            {
                ctx.Credentials = new RenveRix.common.Credentials( _loginInfo.Username , _loginInfo.Password , "" , "" , true );
                return Login( ctx , ref errMsg , ref rc );
            }

            // Otherwise it uses the context's own credentials if both are non-empty. If either is
            // missing it returns false and leaves errMsg and rc untouched.
            return (!string.IsNullOrEmpty( ctx.Credentials.Username ) && !string.IsNullOrEmpty( ctx.Credentials.Password ) ? Login( ctx , ref errMsg , ref rc ) : false);
        }
        #endregion

        #endregion
    }
}
