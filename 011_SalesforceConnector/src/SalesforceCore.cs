/*
 * Acts as the single entry point of a Salesforce connector. It holds the login credentials and the
 * path of a Salesforce XML settings file, and it builds each helper manager lazily on first use,
 * handing this instance to it. Most operations are passed on to those managers. Login goes through
 * InnerLogin, which reuses a live session when the same credentials are supplied. Otherwise it
 * clears the caches and calls ServiceManager.Login. Exceptions from Salesforce calls are mapped by
 * HandleSalesforceError to a ReturnCode and a user-facing message. Reset and ClearCache set
 * managers to null so that the next property read builds fresh ones.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using RenveRix.common;
using JalreTix;
using System.Diagnostics.CodeAnalysis;
using System.Web.Services.Protocols;
using SalesforceConnector.attach;
using SalesforceConnector.interfaces;
using SalesforceConnector.SalesforceWebService;
using Consts = RenveRix.common.Consts;



namespace SalesforceConnector
{
  public class SalesforceCore : ISalesforceCore
  {
   #region Fields
    #region Private Fields

    /// <summary>
    /// Fallback timeout passed to SalesforceServiceManager when the Salesforce XML reports a
    /// Timeout of 0.
    /// </summary>
    private const int TimeoutDefault = 60000;
    private ISalesforceXml _sfXml;
    private ISalesforceActionManager _actionManager;
    private ISalesforceProxy _salesforceProxy;
    private ILineItemsManager _lineItemManager;
    private ISOQLQueryManager _queryManager;
    private IURLManager _urlManager;
    private IObjectsManager _objectsManager;
    private ISalesforceServiceManager _serviceManager;
    private RenveRix.common.interfaces.IHelper _helper;
    private JalreTix.interfaces.ILogger _logger;
    /// <summary>
    /// Credentials of the current session; empty strings mean no user is logged in. InnerLogin
    /// compares new credentials against these to decide whether a new login is needed.
    /// </summary>
    private string _userName = "";
    private string _password = "";
    private string _token = "";
    private string _targetUrl = "";
    private ISalesforceXmlFactory _salesforceXmlFactory;
    #endregion Private Fields

    #region Public Fields

    /// <summary>
    /// Set by Init and read lazily by SalesforceXml and TargetUrl, so it must hold a valid path
    /// before either property is first read.
    /// </summary>
    public string _sfXmlPath = "";
    /// <summary>
    /// Static, so the limit is shared by all instances; MakeAttachmentName checks against it and
    /// TruncateFileName uses it as its threshold.
    /// </summary>
    public static int MaxFileNameLength = 80;

    #endregion Public Fields

    #endregion Fields

    #region Constructors

    [ExcludeFromCodeCoverage]
    public SalesforceCore(string salesforceXmlPath)
    {
      Init(salesforceXmlPath);
    }

    #endregion Constructors
    #region Public Properties
    [ExcludeFromCodeCoverage]
    internal ISalesforceActionManager ActionManager
    {
      get
      {
        // Created on first read with this instance as owner; assigning null through the setter
        // makes the next read build a new one, which is how Reset and ClearCache drop state.
        if (_actionManager == null)
        {
          _actionManager = new SalesforceActionManager(this);
        }
        return _actionManager;
      }
      set
    {
        _actionManager = value;
      }
    }
    [ExcludeFromCodeCoverage]
    public ISalesforceProxy SalesforceProxy
    {
      get
      {
        if (_salesforceProxy == null)
        {
          _salesforceProxy = new SalesforceProxy();
        }
        return _salesforceProxy;
      }
      set
      {
        _salesforceProxy = value;
      }
    }
    [ExcludeFromCodeCoverage]
    public ILineItemsManager LineItemsManager
    {
      get
      {
        if (_lineItemManager == null)
        {
          _lineItemManager = new LineItemsManager(this);
        }
        return _lineItemManager;
      }
      set
      {
        _lineItemManager = value;
      }
    }
    [ExcludeFromCodeCoverage]
    public ISOQLQueryManager QueryManager
    {
      get
      {
        if (_queryManager == null)
        {
          _queryManager = new SOQLQueryManager(this);
        }
        return _queryManager;
      }
      set
      {
        _queryManager = value;
      }
    }
    [ExcludeFromCodeCoverage]
    public IURLManager URLManager
    {
      get
      {
        if (_urlManager == null)
        {
          // Unlike the managers built with a constructor argument, this one is wired to its owner
          // through Init after construction.
          _urlManager = new URLManager();
          _urlManager.Init(this);
        }

        return _urlManager;
      }
      set
      {
        _urlManager = value;
      }
    }
    [ExcludeFromCodeCoverage]
    public IObjectsManager ObjectsManager
    {
      get
      {
        if (_objectsManager == null)
        {
          // Built and wired the same way as URLManager; setting it to null discards whatever
          // object and field mapping it had gathered.
          _objectsManager = new ObjectsManager();
          _objectsManager.Init(this);
        }
        return _objectsManager;
      }
      set
      {
        _objectsManager = value;
      }
    }
    [ExcludeFromCodeCoverage]
    public ISalesforceServiceManager ServiceManager
    {
      get
      {
        if (_serviceManager == null)
        {
          // The timeout is read from the XML only when the service manager is first created, so a
          // later change to the XML's Timeout does not reach an existing service manager.
          int timeout = 0;
          if (this.SalesforceXml.Timeout == 0)
            timeout = TimeoutDefault;
          else
            timeout = this.SalesforceXml.Timeout;
          _serviceManager = new SalesforceServiceManager(this, timeout);
        }
        return _serviceManager;
      }
      set
      {
        _serviceManager = value;
      }
    }
    [ExcludeFromCodeCoverage]
    public RenveRix.common.interfaces.IHelper CommonHelper
    {
      get {
        // Falls back to the shared Helper singleton unless a replacement was injected through the
        // setter.
        if (_helper == null) 
          _helper = RenveRix.common.Helper.Instance;
        return _helper;
      }
      set {
        _helper = value;
      }
    }
    /// <summary>
        /// Salesforce xml full path
        /// </summary>
    [ExcludeFromCodeCoverage]
    public string SFXmlPath 
    {
      get
      {
        return _sfXmlPath;
      }
    }
    /// <summary>
        /// Current user name
        /// </summary>
    [ExcludeFromCodeCoverage]
    public string CurrentUser
    {
      get
      {
        return _userName;
      }
      set
      {
        _userName = value;
      }
    }
    [ExcludeFromCodeCoverage]
    internal string Password
    {
      get
      {
        return _password;
      }
    }
    [ExcludeFromCodeCoverage]
    internal string Token
    {
      get
      {
        return _token;
      }
    }

    public string NoteAndAttachment
    {
      get
      {
        // Fixed object name returned as a constant string.
        return "NoteAndAttachment";
      }
    }

    public string Salesforce
    {
      get
      {
        return "salesforce.com";
      }
    }
    [ExcludeFromCodeCoverage]
    public string TargetUrl
    {
      get
      {
        // Read from the XML at _sfXmlPath only while the cached value is null or empty; Reset
        // assigns "" so the next read reloads it from the file.
        if (String.IsNullOrEmpty(_targetUrl))
        {
          RenveRix.common.xml.CRMXml sfXml = new RenveRix.common.xml.CRMXml(_sfXmlPath);
          _targetUrl = sfXml.TargetUrl;
        }
        return _targetUrl;
      }
      set
      {
        _targetUrl=value;
      }
    }
    [ExcludeFromCodeCoverage]
    internal JalreTix.interfaces.ILogger Logger
    {
      get
      {
        // Falls back to the default logger of the shared ElterixLogger instance unless one was
        // injected.
        if (_logger == null)
          _logger = JalreTix.ElterixLogger.Instance.DefaultLogger;
        return _logger;
      }
      set
      {
        _logger = value;
      }
    }

    [ExcludeFromCodeCoverage]
    internal ISalesforceXmlFactory SalesforceXmlFactory
    {
      get
      {
        // Defaults to SalesforceXmlFactory; the setter lets another factory supply the
        // ISalesforceXml objects.
        if (_salesforceXmlFactory == null)
          _salesforceXmlFactory = new SalesforceXmlFactory();
        return _salesforceXmlFactory;
      }
      set
      {
        _salesforceXmlFactory = value;
      }
    }

    /// <summary>
    /// Check if username exist and still valid
    /// </summary>
    /// <param name="username"></param>
    /// <returns></returns>
    public bool IsLogin(string username)
    {

      // The conditions short-circuit in order, so SFService and its SessionHeaderValue are known
      // to be non-null before sessionId is read, and SessionIsValid is consulted only once a
      // session id exists. A null or empty username, or one that differs from the stored user,
      // yields false.
      if (!String.IsNullOrEmpty(username) &&
        username.Equals(_userName) &&
        ServiceManager.SFService != null &&
        ServiceManager.SFService.SessionHeaderValue != null &&
        ServiceManager.SFService.SessionHeaderValue.sessionId != null&&
        ServiceManager.SessionIsValid)
      {
        Logger.WriteInfo("User " + username + " is logged in");
        return true;
      }
      Logger.WriteInfo("User " + username + " is not logged in");
      return false;
    }

    #endregion Public Properties
    [ExcludeFromCodeCoverage]
    public ISalesforceXml SalesforceXml
    {
      get
      {
        if (_sfXml == null)
        {
          // The file's write time is recorded at creation so later reads can tell whether the file
          // has changed.
          _sfXml = SalesforceXmlFactory.CreateSalesforceXml(_sfXmlPath);
          _sfXml.LastTimeXmlWasUpdated = _sfXml.LastWriteTime;
        }
        else
        {
          // When the file's current write time differs from the recorded one, a new instance is
          // created from the factory at the same path.
          if (_sfXml.LastWriteTime != _sfXml.LastTimeXmlWasUpdated)
          {
            _sfXml.LastTimeXmlWasUpdated = _sfXml.LastWriteTime;
            _sfXml = SalesforceXmlFactory.CreateSalesforceXml(_sfXmlPath);
          }
        }
        return _sfXml;
      }
      set
      {
        _sfXml = value;
      }
    }

    #region Public Method

    #region Init
    /// <summary>
    /// Init the class with required path
    /// </summary>
    /// <param name="salesforceXmlPath"></param>
    [ExcludeFromCodeCoverage]
    public void Init(string salesforceXmlPath)
    {
      // Only stores the path; no file is opened until SalesforceXml or TargetUrl is read.
      _sfXmlPath = salesforceXmlPath;
    }
    #endregion Init

    /// <summary>
    /// Handle salesforce error and translate them to common error codes
    /// </summary>
    /// <param name="ex"></param>
    /// <param name="message"></param>
    /// <param name="rc"></param>
    /// <param name="optionalParam"></param>
    public void HandleSalesforceError(Exception ex, ref string message, ref Consts.ReturnCode rc, string optionalParam = "")
    {
      // A null exception means the caller only has a message: a non-empty message is reported as
      // ErrorUnknown, an empty one as Success.
      if (ex == null)
      {
        rc = Consts.ReturnCode.Success;
        if (!String.IsNullOrEmpty(message))
          rc = Consts.ReturnCode.ErrorUnknown;
        return;
      }
      // Network-level failures are matched by message text, so these checks depend on the
      // framework's English exception messages. Any of them maps to ErrorNoConnection.
      if ((ex.Message == "Unable to connect to the remote server") ||
          (ex.Message.IndexOf("The remote name could not be resolved") >= 0) ||
          (ex.Message.IndexOf("The underlying connection was closed") >= 0) ||
          (ex.Message.IndexOf("The remote server returned an error: (502) Bad Gateway") >= 0) ||
          (ex.Message.IndexOf("There is an error in XML document (") >= 0))
      {
        message = RenveRix.common.Helper.Instance.GetResourceKey("NO_INTERNET_CONNECTION_MESSAGE");
        rc = Consts.ReturnCode.ErrorNoConnection;
      }
      //"REQUEST_LIMIT_EXCEEDED: TotalRequests Limit exceeded."
      else if (ex.Message == "REQUEST_LIMIT_EXCEEDED: TotalRequests Limit exceeded.")
      {
        message = "TotalRequests Limit exceeded.";
        rc = Consts.ReturnCode.ErrorTotalRequestsLimitexceeded;
      }
      else if (ex.Message.Contains("LOGIN_MUST_USE_SECURITY_TOKEN:"))
      {
        rc = Consts.ReturnCode.ErrorIncorrectUsernameOrPassword;
        message = RenveRix.common.Helper.Instance.GetResourceKey("LOGIN_FAILED_TOKEN_IS_MANDATORY");
      }
      else if (ex.Message.Contains("INVALID_LOGIN:"))
      {
        rc = Consts.ReturnCode.ErrorIncorrectUsernameOrPassword;
        message = RenveRix.common.Helper.Instance.GetResourceKey("SF_LOGIN_FAILED_MESSAGE");
      }
      else if (ex.Message == "The operation has timed out")
      {
        rc = Consts.ReturnCode.ErrorTimeout;
      }
      else if(ex.Message.Contains("No such column"))
      {
        int noSuchColumnUpperBound = ex.Message.IndexOf("No such column");
        message = ex.Message.Substring(noSuchColumnUpperBound);
        message = message.Substring(0, message.IndexOf("."));
        message = message + ".\nCreate the field in salesforce.com, or regenerate the salesforce.com xml file to include valid data.";
        rc = Consts.ReturnCode.ErrorFieldNotDefinedForCRMObject;
      }
      else if (ex.Message.Contains("INVALID_OPERATION_WITH_EXPIRED_PASSWORD") || 
               ex.Message.Contains("ORG_LOCKED: org is locked"))
      {
        rc = Consts.ReturnCode.ErrorPasswordExpired;
        message = RenveRix.common.Helper.Instance.GetResourceKey("SF_LOGIN_FAILED_PASSWORD_EXPIRED_MESSAGE");
      }
      else if (!String.IsNullOrEmpty(optionalParam) && (ex.Message.IndexOf("INVALID_TYPE: sObject type '" + optionalParam + "' is not supported.") >= 0))
      { 
        rc = Consts.ReturnCode.ErrorCRMObjectTypeNotDefined;
        message = String.Format(RenveRix.common.Helper.Instance.GetResourceKey("SALESFORCE_OBJECT_NOT_DEFINED"), optionalParam);
      }
      else if(ex.Message.Contains("API_CURRENTLY_DISABLED") && ex.Message.Contains("Your trial has expired."))
      {
        rc = Consts.ReturnCode.ErrorAccountExpired;
        message = "Your trial account has expired. Please contact your adminstrator.";
      }
      else
      {
        rc = Consts.ReturnCode.ErrorUnknown;
        message = ex.Message;
      }
      // Every non-null exception ends here and is tracked with the translated message; the
      // null-exception path returns earlier without tracking.
      JalreTix.Analytics.UsageTracker.Instance.TrackLog("Error in salesforce.com adapter: " + message);
    }

    /// <summary>
    /// Checking if object instance id exist.
    /// </summary>
    /// <param name="objectInstanceId">object instance id</param>
    /// <param name="objectTypeName">object type(user account etc)</param>
    /// <returns>true or false</returns>
    public bool IsObjectInstanceExist(string objectInstanceId, string objectTypeName, ref Consts.ReturnCode rc, ref string message)
    {
      // Outputs are reset first, so a false result from the query leaves
      // ErrorCRMInstanceObjectNotExist with an empty message, while a thrown exception is logged
      // and translated instead.
      message = "";
      rc = Consts.ReturnCode.Success;
      try
      {
        if (QueryManager.IsObjectInstanceExist(objectInstanceId, objectTypeName))
          return true;
        else
        {
          rc = Consts.ReturnCode.ErrorCRMInstanceObjectNotExist;
          return false;
        }
      }
      catch (Exception ex)
      {
        Logger.WriteError(ex);
        HandleSalesforceError(ex, ref message, ref rc);
        return false;
      }
    }

    /// <summary>
    /// Logout from current user.
    /// </summary>
    public void Logout()
    {
        // Does nothing unless the stored user has a live session; in that case the stored
        // credentials are kept.
        if (ServiceManager.SFService != null && IsLogin(_userName))
        {
          SalesforceProxy.Logout(ServiceManager.SFService);
          Reset();
        }
    }
    [ExcludeFromCodeCoverage]
    private void Reset()
    {
      // Clearing TargetUrl forces a reload from the XML on next read, and the nulled managers are
      // rebuilt lazily. The session header is cleared before SFService is set to null, because
      // after that point SFService can no longer be reached.
      TargetUrl = "";
      _userName = "";
      _password = "";
      _token = "";
      ServiceManager.SFService.SessionHeaderValue = null;
      ServiceManager.SFService = null;
      ObjectsManager = null;
      URLManager = null;
    }
    /// <summary>
    /// Force looking for object mapping
    /// </summary>
    [ExcludeFromCodeCoverage]
    public void ClearAllObjectMapping()
    {
      // The next ObjectsManager read builds a new manager, so object mappings are looked up again.
      ObjectsManager = null;
    }
    /// <summary>
    /// Clear mapping cache
    /// </summary>
    [ExcludeFromCodeCoverage]
    public void ClearCache()
    {
      // Drops both the object and URL managers; InnerLogin calls this before logging in as a
      // different user.
      ObjectsManager = null;
      URLManager = null;
    }
    /// <summary>
    /// Login to Salesforce
    /// </summary>
    /// <param name="username"></param>
    /// <param name="password"></param>
    /// <param name="token"></param>
    /// <param name="message"></param>
    /// <param name="rc"></param>
    /// <returns></returns>
    [ExcludeFromCodeCoverage]
    public bool Login(string username, string password, string token, ref string message, ref RenveRix.common.Consts.ReturnCode rc)
    {
      message = "";
      // The message is handed on as an out argument, so InnerLogin always overwrites it.
      return InnerLogin(username, password, token, out message, ref rc);
    }
    /// <summary>
    /// Inner local login function for internal calls only
    /// </summary>
    /// <param name="username"></param>
    /// <param name="password"></param>
    /// <param name="token"></param>
    /// <param name="message"></param>
    /// <param name="rc"></param>
    /// <returns></returns>
    public bool InnerLogin(string username, string password, string token, out string message, ref RenveRix.common.Consts.ReturnCode rc)
    {
      message = "";
      rc = Consts.ReturnCode.Success;
      // Fast path: identical credentials with a live session return true without a network call.
      // Equals is called on username, password and token, so none of them may be null.
      if (username.Equals(_userName) && password.Equals(_password) && token.Equals(_token) && IsLogin(username))
      {
        return true;
      }
      // Stored credentials are cleared before the attempt, so a failed login leaves no user
      // recorded and later IsLogin calls return false.
      _userName = "";
      _password = "";
      _token = "";

      try
      {

        // Since _userName was just set to "", this holds for any non-empty username, so the caches
        // are cleared before nearly every login that reaches this point.
        if (username != _userName)
        {
          Logger.WriteDebug("Clear cache");
          ClearCache();
        }

        ServiceManager.Login(username, password, token);
        // Credentials are stored only after ServiceManager.Login returns without throwing.
        _userName = username;
        _password = password;
        _token = token;
      }
      catch (Exception ex)
      {
        // The error is translated first so the log records the translated message rather than the
        // raw one.
        HandleSalesforceError(ex, ref message, ref rc);
        Logger.WriteError("Failed to login.\n Message: " + message + "\nStack: " + ex.StackTrace);
        return false;
      }
      Logger.WriteInfo("User " + username + " logged in successfully");
      return true;
    }

    /// <summary>
    /// Returns false at the first failed result, carrying that result's first error message. If
    /// that result has no readable error, the catch leaves message empty. An empty array returns
    /// true.
    /// </summary>
    internal static bool CheckResults(SaveResult[] results, out string message)
    {
      message = "";
      for (int i = 0; i < results.Length; i++)
      {
        if (!results[i].success)
        {
          try
          {
            message = results[i].errors[0].message;
          }
          catch { }
          return false;
        }
      }
      return true;
    }

    /// <summary>
    /// Updating SF filed
    /// </summary>
    /// <param name="objectName">DX Object</param>
    /// <param name="fieldName">SF Field name</param>
    /// <param name="parentObjectId">Object id</param>
    /// <param name="value">New Value</param>
    /// <returns></returns>
    public bool UpdateField(string objectName, string fieldName, string parentObjectId, string value, string instanceName, ref string message, ref RenveRix.common.Consts.ReturnCode rc)
    {
      // A null or empty value is treated as success without calling Salesforce, and rc and message
      // are left untouched.
      if (String.IsNullOrEmpty(value)) return true;
      return ActionManager.UpdateObjectField(objectName, fieldName, parentObjectId, value, instanceName, ref message, ref rc);
    }


    /// <summary>
    /// Convert dynamicx field value to SF field type value
    /// </summary>
    /// <param name="targetObjectName"></param>
    /// <param name="objectInstanceId"></param>
    /// <param name="fieldName"></param>
    /// <param name="value"></param>
    /// <returns></returns>
    public void ConvertToFieldType(string targetObjectName, string objectInstanceId, string fieldName, ref string value)
    {
      Logger.WriteDebug("targetObjectName:" + targetObjectName + ".objectInstanceId:" + objectInstanceId + ". fileName:" + fieldName);
      string sfObjectType = targetObjectName;
      // A dotted name such as "Opportunity.Account" is a chain. It is resolved for this instance
      // to the type name of the last object in the chain.
      if (targetObjectName.Split('.').Length > 1)
      {
        List<ObjectInstnaceInfo> objectInstanceList = null;
        ObjectsManager.GetChainObjectsInfo(targetObjectName, objectInstanceId, ref objectInstanceList);
        if (objectInstanceList.Count > 0)
          sfObjectType = objectInstanceList.Last().TypeName;
        else
        {
          //we assume that inner object (e.g Opportunity.Account) is empty. in this case, we just exit
          Logger.WriteDebug("GetChainObjectsInfo returns nothing. Assume that inner object (e.g Opportunity.Account) is empty");
          sfObjectType = "";
        }

      }
      if (String.IsNullOrEmpty(sfObjectType))
      {
        Logger.WriteDebug("sfObjectType is empty");
        return;
      }
      // The Salesforce type of the field is taken from the ObjectsManager field map of the
      // resolved object type, and the value is rewritten in place to fit that type.
      string sfType = ObjectsManager.GetObjectFields(sfObjectType)[fieldName].Type;
      if (sfType == fieldType.date.ToString() || sfType == fieldType.datetime.ToString())
      {
        // Parsing uses the current culture, while the output is formatted with the invariant
        // culture. A datetime is converted to UTC before it is written with a Z suffix; a date
        // keeps its day.
        DateTime tempDate = DateTime.Parse(value);
        // Only datetime fields are shifted to UTC. A date field keeps its parsed clock time, so a
        // value parsed as local midnight is written as T00:00:00Z.
        if (sfType == fieldType.datetime.ToString())
          tempDate = tempDate.ToUniversalTime();
        string getrValueDT2 = tempDate.ToString("yyyy'-'MM'-'dd'T'HH':'mm':'ss'Z'", System.Globalization.DateTimeFormatInfo.InvariantInfo);
        value = getrValueDT2;
      }
      if (sfType == fieldType.boolean.ToString())
      {
        // Comparison ignores case: "True", "yes" and "1" become "true", and any other text,
        // including "no", becomes "false".
        if (value.ToUpper() == "TRUE" ||
            value.ToUpper() == "YES" ||
            value.ToUpper() == "1")
          value = "true";
        else
          value = "false";
      }
      if (sfType == fieldType.currency.ToString() ||
          sfType == fieldType.@double.ToString() ||
          sfType == fieldType.@int.ToString() ||
          sfType == fieldType.percent.ToString())
      {
        // Only a null numeric value is replaced by "0"; an empty string or other text is left as
        // it is.
        if (value == null)
          value = "0";
      }
    }

    /// <summary>
    /// Implementation of UpdateBulkFields interface function.
    /// </summary>
    /// <param name="targetChainObjectsTypeName"></param>
    /// <param name="objectInstanceName"></param>
    /// <param name="objectInstanceId"></param>
    /// <param name="fieldAttributePairs"></param>
    /// <param name="message"></param>
    /// <returns></returns>
    public bool UpdateBulkFields(string targetChainObjectsTypeName, string objectInstanceName, string objectInstanceId, Dictionary<string, string> fieldAttributePairs, ref string message, ref RenveRix.common.Consts.ReturnCode rc)
     {
      //figure out which is the object which need to get update fields
      System.Text.StringBuilder contentToLog = new System.Text.StringBuilder();
      contentToLog.AppendLine("Going to update bulk the following fields:");
      foreach (string fieldName in fieldAttributePairs.Keys)
      {
        contentToLog.AppendLine("SF Field: " + fieldName + ". DX Attribute: " + fieldAttributePairs[fieldName]);
      }

      string innerObjectType = "";
      string innerObjectInstanceId = "";

      // Get inner object info
      if (!ObjectsManager.GetInnerObjectInfo(targetChainObjectsTypeName, objectInstanceName, objectInstanceId, ref innerObjectType, ref innerObjectInstanceId, ref rc))
        return false; 

      // A non-success rc or an empty inner id is treated as nothing to update and returns true,
      // with rc left as the lookup set it.
      if (rc != Consts.ReturnCode.Success || string.IsNullOrEmpty(innerObjectInstanceId))
        return true;

      return ActionManager.UpdateBulkFields(targetChainObjectsTypeName, innerObjectType, objectInstanceName, innerObjectInstanceId, fieldAttributePairs, ref message, ref rc);
    }

    /// <summary>
    /// Make file name short
    /// </summary>
    /// <param name="fileName"></param>
    /// <returns></returns>
    public string TruncateFileName(string fileName)
    {
      // Names shorter than MaxFileNameLength are returned unchanged. Longer ones keep their first
      // 50 characters, then "__", then their last 20 characters. For example, a 100-character name
      // becomes characters 0–49, "__" and characters 80–99, giving 72 characters. Null or empty
      // input yields "".
      if (!String.IsNullOrEmpty(fileName))
      { 
        if (fileName.Length < MaxFileNameLength)
          return fileName;
        else
        {
          string name = fileName.Substring(0, fileName.Length - 20);
          string ending = fileName.Substring(fileName.Length - 20);
          return name.Substring(0, 50) + "__" + ending;
        }
      }
      return "";
    }

    /// <summary>
    /// Make attachment name according to helper flags
    /// </summary>
    /// <param name="data"></param>
    /// <param name="rc"></param>
    /// <param name="helper"></param>
    /// <returns></returns>
    public string MakeAttachmentName(SFAttachmentData data, ref RenveRix.common.Consts.ReturnCode rc, RenveRix.common.interfaces.IHelper helper = null)
    {
      // Falls back to the shared Helper singleton; the optional parameter lets a caller supply
      // another helper.
      if (helper == null) 
        helper =  RenveRix.common.Helper.Instance;

      string fileName = helper.GenerateAttachFileName(data.FilePath);

      //add project name
      if (!String.IsNullOrEmpty(data.ProjectName))
        if (!fileName.StartsWith(data.ProjectName))
          fileName = data.ProjectName + "." + fileName;

      //make file name shorter
      if (fileName.Length > MaxFileNameLength) 
      {
        if (data.TruncateFileName)
          fileName = TruncateFileName(fileName);
        else
        {
          rc = Consts.ReturnCode.ErrorFileNameLength;
          return "";
        }
      }
      return fileName;
    }

   
    public bool AttachSalesforceFile(string filePath, string attachFieldName, string parentObjectId, bool generateNewFileName, string projectName,
                   bool truncateFileName, ref RenveRix.common.Consts.ReturnCode rc, ref string message)
    {
      // Passes all arguments unchanged to the action manager, which reports the outcome through rc
      // and message.
      return ActionManager.AttachSalesforceFile(filePath, attachFieldName, parentObjectId ,  generateNewFileName,  projectName,
                    truncateFileName,  ref  rc,  ref  message);
    }

    /// <summary>
    /// send new attachment (post) in Chatter salesforce
    /// </summary>
    /// <param name="filePath"></param>
    /// <param name="attachFieldName"></param>
    /// <param name="parentObjectId"></param>
    /// <param name="generateNewFileName"></param>
    /// <param name="projectName"></param>
    /// <param name="truncateFileName"></param>
    /// <param name="rc"></param>
    /// <param name="message"></param>
    /// <returns></returns>
    public bool AttachFileToSalesforceChatter(string filePath, string attachFieldName, string parentObjectId, bool generateNewFileName, string projectName,
                    bool truncateFileName, ref RenveRix.common.Consts.ReturnCode rc, ref string message)
    {
      // The literal "FeedPost" is passed where the other attach methods pass attachFieldName.
      return ActionManager.AttachSalesforceChatter(filePath, "FeedPost", parentObjectId,  generateNewFileName,  projectName,truncateFileName,  ref  rc,  ref  message);
    }

    public bool AttachSalesforceNote(string title, string body, string attachFieldName, string parentObjectId, ref RenveRix.common.Consts.ReturnCode rc, ref string message)
    {
      // Passes the note title and body unchanged to the action manager.
      return ActionManager.AttachSalesforceNote(title, body, attachFieldName, parentObjectId, ref rc, ref message);
    }

    /// <summary>
    /// Return true if the object has an fields which started with "ENZ__"
    /// </summary>
    /// <param name="sfObjectType"></param>
    /// <returns></returns>
    [ExcludeFromCodeCoverage]
    public bool CheckIsLandevoObject(string sfObjectType)
    {
      // Works on the _serviceManager field rather than the lazily creating property, so the
      // service manager must already exist, for example from a login, before this is called.
      _serviceManager.CheckSessionIsValid();
      sfObjectType = ObjectsManager.GetObjectName(sfObjectType);
      // The type name is first mapped through ObjectsManager. The result is true as soon as any
      // described field name starts with "ENZ__", and false when there are no fields or none
      // match.
      DescribeSObjectResult res = _serviceManager.SFService.describeSObject(sfObjectType);
      if (res.fields != null)
      {
        foreach (Field fld in res.fields)
        {
          if(fld.name.StartsWith("ENZ__") )
            return true;
        }
      }
      return false;
    }

  #endregion Public Method
  }
}
