/*
 * Wraps an IECM adapter, created from an assembly named in the system XML, and adds login retries,
 * metadata coercion and check-out rules on top of it. Init must run first: it stores the context,
 * loads the XML through the helper, builds the assembly path under BinPath and asks the connector
 * factory for the adapter. Most later methods call _ecm directly and expect it to be set.
 * Collaborators come from settable properties that fall back to singletons or lazily built
 * defaults. The ErrorActivateECMSystem flag is shared by Login and GetLoggedOnUser so that, after
 * a fatal activation error, further adapter calls are cut short.
 */
using SolreTo.interfaces.ecm;
using RenveRix.common;
using static RenveRix.common.Consts;
using RenveRix.common.interfaces;
using RenveRix.common.xml;
using static RenveRix.common.xml.DxToSystem;
using JalreTix;
using JalreTix.Analytics;
using JalreTix.Analytics.interfaces;
using JalreTix.interfaces;
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Xml;
using Consts = RenveRix.common.Consts;

namespace SolreTo.classes.ecm
{
    internal class ECMConnectorObjectInternal
    {
       
        #region members
        /// <summary>
        /// Adapter instance created by Init through the connector factory; it stays null until
        /// then, which is what IsConnectorInit reports.
        /// </summary>
        private IECM _ecm;
        /// <summary>
        /// Filled by the helper's InitECMXml, either in Init or lazily on the first read of the Xml
        /// property.
        /// </summary>
        private ECMXml _xml;
        /// <summary>
        /// Set when a login or user lookup fails with ErrorActivateECMSystem. While it is true,
        /// GetLoggedOnUser returns false without calling the adapter, and Login makes only one
        /// attempt before returning the fatal message.
        /// </summary>
        public bool ErrorActivateECMSystem = false;
        private IECMHelper _ecmHelper;
        private ISynchronizerDependencyHelper _syncDependecyHelper;
        private Context _context;
        private IECMConnectorFactory _ecmConnectorFactory;
        #endregion

        #region Dependency Injections
        private ECMStatusAttribute _ecmStatusAttribute;
        private IHelper _helper;

        [ExcludeFromCodeCoverage]
        public IHelper CommonHelperDependency
        {
            get
            {
                if (_helper == null)
                    _helper = Helper.Instance;
                return _helper;
            }
            set { this._helper = value; }
        }
        /// <summary>
        /// When set, it replaces the lazily built ECMStatusAttribute. That default is created from
        /// whatever _context holds at first access, so Init or DependencyContext should run before
        /// it is first read.
        /// </summary>
        public ECMStatusAttribute DependencyECMStatusAttribute { get; set; } = null;
        public ECMStatusAttribute ECMStatusAttribute
        {
            get
            {
                if (DependencyECMStatusAttribute != null) return DependencyECMStatusAttribute;
                if (_ecmStatusAttribute == null)
                    _ecmStatusAttribute = new ECMStatusAttribute(_context);
                return _ecmStatusAttribute;
            }
        }
        public IECMConnectorFactory ECMConnectorFactory
        {
            get
            {
                // Without an injected factory, each read builds a fresh ECMConnectorFactory;
                // nothing is cached.
                return _ecmConnectorFactory != null ? _ecmConnectorFactory : new ECMConnectorFactory();
            }
            set { _ecmConnectorFactory = value; }
        }

        public IECMHelper DependencyECMHelper
        {
            get
            {
                // The default helper is built once from the _context held at that moment, which is
                // null before Init or DependencyContext.
                if (this._ecmHelper == null)
                    _ecmHelper = new ECMHelper(this._context);
                return this._ecmHelper;
            }
            set { this._ecmHelper = value; }
        }

        [ExcludeFromCodeCoverage]
        public ILogger DependencyLogger { get; set; } = null;

        [ExcludeFromCodeCoverage]
        private ILogger Logger
        {
            get
            {
                if (DependencyLogger != null)
                    return DependencyLogger;

                return ElterixLogger.Instance.DefaultLogger;
            }
        }


        [ExcludeFromCodeCoverage]
        public IUsageTracker DependencyUsageTracker { get; set; }

        [ExcludeFromCodeCoverage]
        public IUsageTracker UsageTracker
        {
            get
            {
                if (DependencyUsageTracker != null)
                    return DependencyUsageTracker;

                return JalreTix.Analytics.UsageTracker.Instance;
            }
        }
        public ISynchronizerDependencyHelper DependencySynchronizerHelper
        {
            get
            {
                if (this._syncDependecyHelper == null)
                    _syncDependecyHelper = new SynchronizerDependencyHelper();
                return this._syncDependecyHelper;
            }
            set { this._syncDependecyHelper = value; }
        }



        public IECM ECM
        {
            get { return _ecm; }
            set
            {
                _ecm = value;
            }
        }
        /// <summary>
        /// Write-only; sets the context without Init's file checks or adapter creation.
        /// </summary>
        public Context DependencyContext
        {
            set { _context = value; }
        }
        #endregion

        public string GenerateErrorFatalMessage()
        {
            // The result is a two-line message split by \n, naming the helper's system name and
            // the host application's name.
            return "Failed to activate " +  DependencyECMHelper.SystemName + " adapter.\nPlease restart your " + _context.Application.Name + " and try again.";
        }
        #region Properties
        internal string XmlStatusAttributeFormat { get { return this.ECMStatusAttribute.XmlStatusAttributeFormat; } }
        internal IECM IECM { get { return _ecm; } }
        internal bool IsConnectorInit
        {
            get
            {
                if (_ecm != null)
                    return true;
                return false;
            }
        }
        internal ECMXml Xml
        {
            get
            {
                if (_xml != null)
                    return _xml;

                // Lazy fallback for when Init has not yet loaded the XML.
                DependencyECMHelper.InitECMXml(ref _xml);
                return _xml;
            }
        }
        #endregion

        #region Methods

        /// <summary>
        /// Returns false with rc set and never throws, because the catch turns any exception into
        /// ErrorUnknown. errMsg is left untouched when a file is missing, so callers should branch
        /// on rc.
        /// </summary>
        internal bool Init(Context ctx, ref string errMsg, ref Consts.ReturnCode rc)

        {
            rc = Consts.ReturnCode.Success;

            try
            {   
                if (ctx == null)
                {
                    Logger.WriteWarning("Context is null");
                    rc = Consts.ReturnCode.ErrorNullContext;
                    errMsg = "Context is null";
                    return false;
                }

                // The context must be stored before the checks below, because the file paths and
                // the lazily built helper read _context.
                _context = ctx;

                if (!CommonHelperDependency.IsFileExist(_context.SystemXmlPath))
                {
                    Logger.WriteWarning("Configuration file '" + _context.SystemXmlPath + "' does not exist");
                    rc = Consts.ReturnCode.ErrorFileNotFound;
                    return false;
                }

                // Loads the system XML into _xml. Its AssemblyImplemetationPath is relative to
                // BinPath: BinPath "C:\app" with "Adapter.dll" gives "C:\app\Adapter.dll".
                DependencyECMHelper.InitECMXml(ref _xml);

                if (!CommonHelperDependency.IsFileExist(_context.BinPath + "\\" +  this._xml.AssemblyImplemetationPath))
                {
                    Logger.WriteWarning("Assembly file '" + _context.BinPath + "\\" + this._xml.AssemblyImplemetationPath + "' does not exist");
                    rc = Consts.ReturnCode.ErrorFileNotFound;
                    return false;
                }

                string filepath = _context.BinPath + "\\" + _xml.AssemblyImplemetationPath;
                _ecm = this.ECMConnectorFactory.CreateECMConnector(filepath, _context);
                // A null result from the factory is reported as ErrorCreateConnector with its own
                // message, apart from exceptions, which become ErrorUnknown below.
                if (_ecm == null)
                {
                    Logger.WriteError("Failed to create CRM connector " + _context.BinPath + "\\" + _xml.AssemblyImplemetationPath);
                    rc = Consts.ReturnCode.ErrorCreateConnector;
                    errMsg = "Could not create connector";
                    return false;
                }

                return true;
            }
            catch (Exception e)
            {
                Logger.WriteError(e);
                rc = Consts.ReturnCode.ErrorUnknown;
                errMsg = "Fail to initialize the connector. Error: " + e.Message;
                return false;
            }
        }



        public void CreateStatusAttribute(long itemId, string destinationPath)
        {
            ECMStatusAttribute.CreateStatusAttribute(itemId, destinationPath, _ecm, DependencyECMHelper);
        }


        /// <summary>
        /// On a normal call the adapter gets up to two login attempts, and the second starts with
        /// errMsg and rc reset. When the fatal flag is still set from an earlier failure, only one
        /// attempt is made. Success clears the flag and returns true. Failure returns
        /// ErrorActivateECMSystem with the fatal message.
        /// </summary>
        internal virtual bool Login(ref string errMsg, ref Consts.ReturnCode rc)
        {
            errMsg = "";
            rc = Consts.ReturnCode.Success;

            // Without a connector no attempt is made and errMsg stays empty.
            if (_ecm == null)
            {
                rc = Consts.ReturnCode.ErrorCreateConnector;
                return false;
            }


            bool retval = false;
            if (ErrorActivateECMSystem)
            {
                retval = _ecm.Login(DependencyECMHelper.TargetUrl, ref errMsg, ref rc);
                if (retval)
                {
                    ErrorActivateECMSystem = false;
                }
                else
                {
                    rc = Consts.ReturnCode.ErrorActivateECMSystem;
                    errMsg = GenerateErrorFatalMessage();
                    return false;
                }
            }

            if (!retval)
            {
                retval = _ecm.Login(DependencyECMHelper.TargetUrl, ref errMsg, ref rc);
            }
            if (!retval)
            {
                // The retry starts from a clean errMsg and rc, so only the second attempt's
                // outcome reaches the caller.
                errMsg = "";
                rc = Consts.ReturnCode.Success;
                retval = _ecm.Login(DependencyECMHelper.TargetUrl, ref errMsg, ref rc);
            }

            // Only the final attempt's rc decides whether the flag is set. Once set, the next
            // Login makes a single attempt and GetLoggedOnUser returns false at once.
            if (!retval && rc == Consts.ReturnCode.ErrorActivateECMSystem)
            {
                ErrorActivateECMSystem = true;
            }
            return retval;
        }
        
        internal virtual void InitStatusAttribute()
        {
            ECMStatusAttribute.InitStatusAttribute(DependencyECMHelper);
        }

        internal bool GetListMetadata(string ecmRootUrl, string listName, ref string errMsg, ref Consts.ReturnCode rc, 
            ref Dictionary<string, ListColumnMetadata> listMetadata)
        {
            return _ecm.GetListMetadata(ecmRootUrl, listName, ref errMsg, ref listMetadata, ref rc);
        }

        internal bool GetCheckInTypes(string rootUrl, string listName, ref List<Consts.CheckInType> checkInTypes, ref string errMsg, 
            ref Consts.ReturnCode rc)
        {
            return _ecm.GetCheckInTypes(rootUrl, listName, ref checkInTypes, ref errMsg, ref rc);
        }

        /// <summary>
        /// Adds an empty value for each of the file's mapped destination columns that exists in the
        /// list, is not required and has no entry in metaInfo yet. Those columns are then sent
        /// blank, and existing entries are left as they are.
        /// </summary>
        internal virtual bool AddRemovedMetadata(string siteUrl, string listName, DXFile dxFile, ref Dictionary<string, object> metaInfo,
           ref string errMsg, ref Consts.ReturnCode rc)
        {
            Dictionary<string, ListColumnMetadata> listMetadataInfo = null;//list column structure in ECM

            //Get structure of the list that contains the uploaded file.
            if (!_ecm.GetListMetadata(siteUrl, listName, ref errMsg, ref listMetadataInfo, ref rc))
            {
                Logger.WriteError("Fail on GetListMetadata. Error: " + errMsg);
                return false;
            }

            foreach (DXFile.MetadataInfo itrMeta in dxFile.Metadata)
            {
                // Destinations the list lacks are logged and skipped rather than failing the call.
                if (!listMetadataInfo.Keys.Contains(itrMeta.Destination))
                {
                    Logger.WriteDebug("Column '" + itrMeta.Destination + "' is missing.");
                    continue;
                }
                // Required columns are never added as blanks, so a mapped required column with no
                // value stays absent from metaInfo.
                if (listMetadataInfo[itrMeta.Destination].Required)
                {
                    Logger.WriteDebug("Column '" + itrMeta.Destination + "' is required. cannot set it to blank");
                    continue;
                }
                if (!metaInfo.Keys.Contains(itrMeta.Destination))
                {
                    metaInfo.Add(itrMeta.Destination, "");
                }
            }
            return true;
        }

        /// <summary>
        /// Builds a new dictionary holding only keys that exist as list columns, each value
        /// converted to a string suited to its column type. Keys with no matching column are
        /// dropped. metaInfo is replaced only on success; when GetListMetadata fails it is left
        /// untouched.
        /// </summary>
        internal virtual bool ValidateMetadata(string rootUrl, string listName, ref Dictionary<string, object> metaInfo, ref string errMsg, ref Consts.ReturnCode rc)
        {
            errMsg = "";
            rc = Consts.ReturnCode.Success;
            Dictionary<string, object> updatedMetaInfo = new Dictionary<string, object>(); 

            //Get structure of the list that contains the uploaded file.
            Dictionary<string, ListColumnMetadata> listMetadataInfo = null;
            if (!_ecm.GetListMetadata(rootUrl, listName, ref errMsg, ref listMetadataInfo, ref rc))
            {
                Logger.WriteError("Fail on GetListMetadata. Error: " + errMsg);
                return false;
            }
            foreach (string itr1 in  metaInfo.Keys)
            {
                if (!listMetadataInfo.ContainsKey(itr1))
                {
                    Logger.WriteWarning("Found that field '" + itr1 + "' is missing");
                    continue;
                }

                ListColumnMetadata colMeta = listMetadataInfo[itr1];

                string value = "";
                // A null value is treated as an empty string before conversion.
                if (metaInfo[itr1] != null)
                    value = metaInfo[itr1].ToString();

                switch (colMeta.Type)
                {
                    case ListColumnMetadata.DataType.PersonOrGroup:
                        {
                            if (!String.IsNullOrEmpty(value))
                            {
                                // If the adapter finds a person for the entered value, that
                                // person's ID replaces it; otherwise the value passes through
                                // unchanged.
                                Consts.UserDetails userDetails = _ecm.FindPerson(value);
                                if (userDetails != null)
                                    value = userDetails.ID; // the case the email was entered we want to put user name.
                            }
                        }
                        break;
                    case ListColumnMetadata.DataType.Currency:
                    case ListColumnMetadata.DataType.Number:
                        {
                            double dValue = 0;
                            // Parsing uses the current culture. Example: "12.5" stays "12.5",
                            // while "abc" or "" becomes "0"; a valid number keeps its original
                            // text.
                            if (!double.TryParse(value, out dValue))
                                value = "0";
                        }
                        break;
                    case ListColumnMetadata.DataType.DateTime:
                        {
                            DateTime dtValue;
                            // Parsed dates are rewritten in the adapter's DateFormat, and text
                            // that does not parse becomes empty.
                            if (DateTime.TryParse(value.ToString(), out dtValue))
                                value = dtValue.ToString(_ecm.DateFormat);
                            else
                                value = "";
                        }
                        break;
                    case ListColumnMetadata.DataType.Boolean:
                        {
                            if (value != null && !String.IsNullOrEmpty(value.ToString()))
                            {
                                // "1", "true" or "yes" in any letter case become "1"; any other
                                // text, or an empty one, becomes "0". Example: "Yes" gives "1",
                                // "no" gives "0".
                                if (value.ToString().ToLower() == "1" || value.ToString().ToLower() == "true" ||
                                    value.ToString().ToLower() == "yes")
                                    value = "1";
                                else
                                    value = "0";
                            }
                            else
                                value = "0";
                        }
                        break;
                    case ListColumnMetadata.DataType.Choice:
                        {
                            //for choice should check value is in optional list of values.
                            List<string> choicesList = (colMeta.AdditionalInfo as List<string>);
                            // The comparison is exact and case-sensitive, so "red" does not match
                            // a choice "Red" and is cleared.
                            if (!choicesList.Exists(s => value == s))
                                value = "";
                        }
                        break;
                    case ListColumnMetadata.DataType.Text:
                    case ListColumnMetadata.DataType.None:
                        break;
                }
                if (!updatedMetaInfo.ContainsKey(itr1))
                    updatedMetaInfo.Add(itr1, value);
                else
                    updatedMetaInfo[itr1] = value;
            }

            metaInfo = updatedMetaInfo;
            return true;
        }


        /// <summary>
        /// Adds one entry per mapping, keyed by column display name. Static mappings use the stored
        /// value, RegularAttribute reads the project attribute named by Value, and any other source
        /// type reads a calculated attribute. Keys already in metaInfo are kept, so values supplied
        /// by the caller take precedence.
        /// </summary>
        internal void CalcFileMetadata(Dictionary<string, ProjectAttrToListColumnPair> metaData, ref Dictionary<string, object> metaInfo)
        {
            // metaInfo is never null on return, even when the mapping dictionary is null.
            if (metaInfo == null)
                metaInfo = new Dictionary<string, object>();

            if (metaData == null || metaData.Values == null)
                return;

            foreach (ProjectAttrToListColumnPair itrMeta in metaData.Values)
            {
                if (metaInfo.ContainsKey(itrMeta.ColumnDisplayName))
                    continue;

                // Source types are matched by their ToString names, so a mapping counts as Static
                // or RegularAttribute only when the member names are identical.
                if (itrMeta.SourceType.ToString() == ListColumnMetadata.MetadataSourceType.Static.ToString())
                    metaInfo.Add(itrMeta.ColumnDisplayName, itrMeta.Value);
                else 
                    if (itrMeta.SourceType.ToString() == ListColumnMetadata.MetadataSourceType.RegularAttribute.ToString())
                    {
                        string attValue = _context.Project.GetAttributeValue("", itrMeta.Value);
                        metaInfo.Add(itrMeta.ColumnDisplayName, attValue);
                    }
                    else
                    {
                        string attValue = _context.Project.GetCalculatedAttribute("", itrMeta.Value, true);
                        metaInfo.Add(itrMeta.ColumnDisplayName, attValue);
                    }
            }
        }

        /// <summary>
        /// On failure the adapter's errMsg is replaced by a localized message naming the system,
        /// while the rc set by the adapter is kept.
        /// </summary>
        public virtual bool CheckRootLibraryExist(string rootUrl, string listName, ref string errMsg, ref Consts.ReturnCode rc)
        {
            bool bRetVal = _ecm.CheckRootLibraryExist(rootUrl, listName, ref errMsg, ref rc);
            if (!bRetVal)
            {
                errMsg = String.Format(Helper.Instance.GetResourceKey("ROOT_DIRECTORY_NOT_EXIST_ON_SYSTEM"), Xml.SystemName);
                Logger.WriteError(errMsg);
                return false;
            }
            return true;
        }

        internal virtual void ParseStatusAttributeInfo(ref Consts.ECMFileInfo fileInfo)
        {
            ECMStatusAttribute.ParseStatusAttributeInfo(DependencyECMHelper, ref fileInfo);
        }


        internal virtual void SetStatusAttribute(Consts.ECMFileInfo fileInfo)
        {
            ECMStatusAttribute.SetStatusAttribute(_ecm, fileInfo, DependencyECMHelper);
        }


        /// <summary>
        /// The steps run in order: read the status attribute stored in the project, confirm the
        /// root library exists, check the real file status, and, if the project records a checkout,
        /// confirm it belongs to the logged-on user. After that the file is either downloaded or
        /// checked out. Any exception is logged and gives false, with rc left as the last step set
        /// it.
        /// </summary>
        internal virtual bool CheckOut(bool toDownloadLatestVersion, ref string downloadFilePath, ref Consts.ECMFileInfo fileStatus,
            ref string errMsg, ref Consts.ReturnCode rc)
        {
            try
            {
                Consts.ECMFileInfo statusInfo = null;
                ParseStatusAttributeInfo(ref statusInfo);

                Consts.ECMFileInfo newStatusInfo = new Consts.ECMFileInfo();
                string rootSiteUrl = _ecm.GetRootSiteUrl(_context.SystemXmlPath, statusInfo.FilePath);
                EcmList physicalList = _ecm.ExtractPhysicalLibraryNameFromUrl(_context.SystemXmlPath, statusInfo.FilePath);

                if (!CheckRootLibraryExist(rootSiteUrl, physicalList.Title, ref errMsg, ref rc))
                    return false;

                if (!ECMStatusAttribute.CheckRealFileStatus(_ecmHelper, _ecm, EcmActions.CheckOut,
                    ref errMsg, ref rc))
                    return false;

                if (statusInfo.IsCheckOut)
                {
                    Consts.UserDetails userDetail = null;
                    if (!GetLoggedOnUser(ref userDetail, ref errMsg, ref rc))
                    {
                        return false;
                    }

                    // The stored checkout user has the form "ID;#Username", so the logged-on user
                    // is rebuilt the same way: ID "12" and username "user1" give "12;#user1".
                    if (userDetail.ID + ";#" + userDetail.Username != statusInfo.CheckoutUser)
                    {
                        rc = Consts.ReturnCode.ErrorFileCheckOutByOtherUser;
                        // The message shows the file name after the last "/" and the user after
                        // the first "#", so "12;#user1" is shown as "user1".
                        errMsg = "File '" + statusInfo.FilePath.Substring(statusInfo.FilePath.LastIndexOf("/") + 1)
                              + "' is checked out or locked for editing by " + statusInfo.CheckoutUser.Substring(statusInfo.CheckoutUser.IndexOf("#") + 1) + ".";
                        return false;
                    }
                }

                // Outputs are reset so the caller sees only what the adapter fills in.
                downloadFilePath = "";
                long fileSize = 0;
                fileStatus = null;
                bool bRetVal = true;

                if (toDownloadLatestVersion)
                {
                    bRetVal = _ecm.DownloadProjectFile(statusInfo.FilePath, false, true, ref downloadFilePath, ref fileSize,
                        ref fileStatus, ref errMsg, ref rc, true);
                    if (bRetVal)
                    {
                        // The downloaded project is opened first, then stamped with the returned
                        // status and made writable. The save stores both changes.
                        _context.Project.OpenProject(downloadFilePath);
                        SetStatusAttribute(fileStatus);
                        _context.Project.Readonly = false;
                        _context.Project.SaveProject();
                        if (UsageTracker.IsUsageTrackerEnabled())
                            UsageTracker.TrackEvent("Collaboration",
                                                string.Format("Check out older version from {0}", DependencyECMHelper.SystemName));
                    }
                    else
                    {
                        Logger.WriteDebug("_ecm.DownloadProjectFile return false");
                    }
                }
                else
                {

                    // Without a download, the adapter's checkout fills fileSize and fileStatus but
                    // does not open or save the project here.
                    bRetVal = _ecm.CheckOutProjectFile(statusInfo.FilePath, ref fileSize, ref fileStatus, ref errMsg, ref rc);
                }
                if (!bRetVal)
                    return false;

                return true;
            }
            catch (Exception ex)
            {
                Logger.WriteError(ex);
                return false;
            }
        }

        /// <summary>
        /// While the fatal flag is set, this returns false with user null and errMsg and rc
        /// untouched. A success clears the flag; a failure sets it only when rc is
        /// ErrorActivateECMSystem.
        /// </summary>
        internal bool GetLoggedOnUser(ref Consts.UserDetails user, ref string errMsg, ref Consts.ReturnCode rc)
        {
            user = null;
            if (ErrorActivateECMSystem)
                return false;

            bool bRetVal = _ecm.GetLoggedOnUser(ref user, ref errMsg, ref rc);
            if (!bRetVal)
            {
                if (rc == Consts.ReturnCode.ErrorActivateECMSystem)
                {
                    ErrorActivateECMSystem = true;
                    return bRetVal;
                }
            }
            else
            {
                ErrorActivateECMSystem = false;
            }

            return bRetVal;
        }
        internal virtual bool CheckRealFileStatus(EcmActions action, ref string errMsg, ref Consts.ReturnCode rc)
        {
            return ECMStatusAttribute.CheckRealFileStatus(_ecmHelper, _ecm, action, ref errMsg, ref rc);
        }

        internal virtual void UpdateStatusAttribute(bool checkout, string checkoutUser, long fileId, string loggedOnUser)
        {
            ECMStatusAttribute.UpdateStatusAttribute(DependencyECMHelper, checkout, checkoutUser, fileId, loggedOnUser);
        }

        internal bool HasFataLError
        { get { return ErrorActivateECMSystem; } }


        internal bool VerifyECMAttributeExist(string fileUrl, string sysType)
        {
            return ECMStatusAttribute.VerifyStatusAttributeExist(DependencyECMHelper, _ecm, fileUrl, sysType );
        }
        internal bool UpdateStatusAttribute(string fileUrl, long fileId, string sysType)
        {
            return ECMStatusAttribute.InitAndCreateStatusAttribute(DependencyECMHelper, _ecm, fileUrl, fileId, sysType );
        }
        internal bool GetSystemRootDirectory(out string rootDirectory)
        {
            return _ecm.GetRootDirectory(out rootDirectory);
        }
        #endregion
        /// <summary>
        /// bEnabled starts true, so an adapter call that succeeds without writing it counts as
        /// enabled. Versioning that is turned off gives false with a warning code and a localized
        /// message. An adapter failure gives false with the adapter's own rc.
        /// </summary>
        internal bool CheckVersioningEnabled(string rootUrl, string listName, ref string errMsg, ref Consts.ReturnCode rc)
        {
            bool bEnabled = true;
            if (!_ecm.CheckVersioningEnabled(rootUrl, listName, ref bEnabled, ref errMsg, ref rc))
                return false;

            if (!bEnabled)
            {
                rc = Consts.ReturnCode.WarningVersioningNotEnabled;
                errMsg = String.Format(Helper.Instance.GetResourceKey("VERSIONING_NOT_ENABLED"), DependencyECMHelper.SystemName, listName);
                return false;
            }
            return true;
        }

        /// <summary>
        /// A non-empty project status attribute counts as published; an empty one, or any
        /// exception, which is logged, counts as not published.
        /// </summary>
        internal virtual bool IsPublish()
        {
            try
            {
                string bstrECMprojectStatusAttr = _context.Project.GetAttributeValue("", DependencyECMHelper.ECMProjectStatusAttr);
                if (String.IsNullOrEmpty(bstrECMprojectStatusAttr))
                    return false;

                return true;
            }
            catch (Exception ex)
            {
                Logger.WriteError(ex);
                return false;
            }
        }

    }
}
