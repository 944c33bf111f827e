/*
 * Fronts SharePoint document-management actions for a desktop project through one shared instance:
 * login, silent login, publish, check-out, check-in, discard, version history, status queries,
 * settings and XML upgrade. Most public methods resolve the SharePoint system XML path, falling
 * back to ECMServices.GetSystemXml when given an empty one. They then call the inherited
 * UpdateContext with a project id (or -1) and that path, and delegate to the lazily created
 * ECMServices object, logging exceptions and returning false, null or an empty value. State shared
 * across calls is the static instance, the cached services object, the inherited Context and a
 * project attribute that marks Local Edit mode. Mutating actions call PersistProject after the
 * service call, and Publish and Settings gate their service call on
 * CompleteMissingProjectAttributeFromXml.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using System.Windows.Forms;
using System.Reflection;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using RenveRix.common;
using SolreTo.interfaces.ecm;
using static RenveRix.common.Consts;
using RenveRix.common.xml;
using ZenneLia.desktop.utils;
using SolreTo.classes.ecm;
using QuaraVo.ui;
using System.Windows.Forms;

namespace ZenneLia.desktop.ecm
{
    /// <summary>
    /// Implements IDXSharePointConnectorAPI on top of DxConnectorApplicationBase; because Context
    /// is shared, most calls re-point it before touching the services object, so a maintainer must
    /// not assume the context left by a previous call is still current.
    /// </summary>
    public  class DxSharePointApplication : DxConnectorApplicationBase, IDXSharePointConnectorAPI
    {
        /// <summary>
        /// Guards creation of Me so that concurrent first calls to Instance cannot build two
        /// instances, each with its own cached services object.
        /// </summary>
        private static object _lock = new object();
        /// <summary>
        /// Typed as the interface, so callers going through Instance only reach the API members,
        /// not the internal ECMServices property.
        /// </summary>
        private static IDXSharePointConnectorAPI Me = null;
        /// <summary>
        /// Null until the ECMServices getter first runs or until the setter assigns a value;
        /// assigning null makes the next read build and initialise a fresh services object.
        /// </summary>
        private IECMServices _ecmServices = null;

        
        #region Singleton
        /// <summary>
        /// Private so that the only way to obtain an instance is the Instance property.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private DxSharePointApplication()
        {
        }
        
        [ExcludeFromCodeCoverage]
        public static IDXSharePointConnectorAPI Instance
        {
            get
            {
                // The null check and the creation sit inside one lock; without it two threads
                // could both see null and each construct an instance.
                lock (_lock)
                {
                    if (Me == null)
                        Me = new DxSharePointApplication();

                    return (Me);
                }
            }
        }

        #endregion

        #region Members

        [ExcludeFromCodeCoverage]
        internal IECMServices ECMServices
        {
            get
            {
                // The services object is built and initialised only on this first-creation path,
                // so Init receives whatever Context exists at that moment and is not re-run on
                // later reads.
                if (_ecmServices == null)
                {
                    _ecmServices = new ECMServices();

                    // With no context yet, one is built for project -1 from the default SharePoint
                    // XML so that Init below is given a context derived from that file rather than
                    // the missing one.
                    if (this.Context == null)
                    {
                        // GetSystemXml is called on the new object before Init runs.
                        string sharePointXmlPath = this._ecmServices.GetSystemXml(ECMSystemType.SharePoint);
                        UpdateContext(-1, sharePointXmlPath, Consts.ConnectorType.ECM);
                    }

                    _ecmServices.Init(this.Context);
                }
                
                return _ecmServices;
            }

            // Allows another IECMServices implementation to be injected in place of the lazily
            // built one.
            set
            {
                _ecmServices = value;
            }
        }

         /// <summary>
         /// Forwards to the services object; Publish calls it only after a successful publish,
         /// while CheckOut, DiscardCheckOut and CheckIn call it whatever the service result was.
         /// </summary>
         public void PersistProject()
        {
            this.ECMServices.PersistProject();
        }
        #endregion

        #region ECM Methods

        #region Login to ECM
        /// <summary>
        /// Returns true only when LoginInner hands back a login handler; exceptions are already
        /// logged there and surface here as false.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public bool Login(int projectId, string ecmXmlPath, long mainWindowHandle = 0)
        {
            // Resolved here as well so the debug line below shows the path actually used;
            // LoginInner repeats the same check, which then has no effect.
            if (string.IsNullOrEmpty(ecmXmlPath))
            {
                ecmXmlPath = this.ECMServices.GetSystemXml(ECMSystemType.SharePoint);
            }
            IECMLoginHandler loginHandler = LoginInner(projectId, ecmXmlPath, mainWindowHandle);

            Logger.WriteDebug("Call Login. ProjectID: " + projectId + ". XML:" + ecmXmlPath + ". Result:" + (loginHandler != null));

            if (loginHandler == null)
                return false;

            return true;
        }

        /// <summary>
        /// Shows the wait cursor, warns if the XML was edited by hand, points the context at the
        /// project and XML, records the window handle on the context, tracks usage and then calls
        /// the services login; any exception is logged and gives null.
        /// </summary>
        internal IECMLoginHandler LoginInner(int projectId, string ecmXmlPath, long mainWindowHandle = 0)
        {
            try
            {
                // The finally block restores the default cursor on success, on exception and on
                // the early null return alike.
                Cursor.Current = Cursors.WaitCursor;

                if (string.IsNullOrEmpty(ecmXmlPath))
                {
                    ecmXmlPath = ECMServices.GetSystemXml(ECMSystemType.SharePoint);
                }
                this.DxConnectorAppHelper.WarnIfXmlChangedManually(ecmXmlPath);

                UpdateContext(projectId, ecmXmlPath, Consts.ConnectorType.ECM);
                // Context can still be null after UpdateContext, so the handle is only stored when
                // there is a context to hold it.
                if (Context != null)
                    this.Context.Application.MainWindowHandle = mainWindowHandle;
                Logger.WriteDebug("After UpdateContext. Context is " + (Context != null ? "not null" : "null"));

                if (UsageTracker.IsUsageTrackerEnabled())
                {
                    UsageTracker.TrackOneTimeEvent("Collaboration", "Login to SharePoint");
                }

                // The handler returned here is the one DownloadProjectFile passes on to the
                // download when the silent attempt fails.
                return ECMServices.Login();
            }
            catch (Exception ex)
            {
                Logger.WriteError(ex);
                return null;
            }
            finally
            {
                Cursor.Current = Cursors.Default;
            }
        }
        #endregion

        #region Silent Login to ECM

        /// <summary>
        /// A returned handler is not enough: the result is true only when rc is also
        /// ReturnCode.Success, so a handler with any other code still counts as a failure and is
        /// logged with errMsg.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public bool SilentLogin(ref string errMsg, ref ReturnCode rc)
        {
            bool bRes = true;
            IECMLoginHandler loginHandler = SilentLoginInner(ref errMsg, ref rc);
            if (loginHandler == null || rc != ReturnCode.Success)
            {
                bRes = false;
                Logger.WriteError("Failed in SilentLogin. Error:" + errMsg);
            }

            return bRes;
        }

        /// <summary>
        /// Uses project -1 and the default SharePoint XML in every case; on an exception errMsg
        /// receives the exception text, rc keeps whatever value it had, and null is returned.
        /// </summary>
        internal IECMLoginHandler SilentLoginInner(ref string errMsg, ref ReturnCode rc)
        {
            try
            {
                string sharePointXmlPath = this.ECMServices.GetSystemXml(ECMSystemType.SharePoint);
                UpdateContext(-1, sharePointXmlPath, Consts.ConnectorType.ECM);
                Logger.WriteDebug("After UpdateContext. ProjectId is -1.  SharePointXmlPath:" + sharePointXmlPath + ". Context is " + (Context != null ? "not null" : "null"));

                return ECMServices.SilentLogin(ref errMsg, ref rc);
            }
            catch (Exception ex)
            {
                Logger.WriteError(ex);
                errMsg = ex.Message;
                return null;
            }
        }

        #endregion

        #region Get Real File Status
        /// <summary>
        /// Asks the services object for the file's state under a project -1 context; false with
        /// errMsg set is returned only when an exception escapes, otherwise the service result or
        /// the offline parse result is returned.
        /// </summary>
        public bool GetRealFileStatus(string fileUrl, ref ECMFileInfo realFileStatus,
                                        ref string errMsg, ref ReturnCode rc)
        {
            try
            {
                string sharePointXmlPath = this.ECMServices.GetSystemXml(ECMSystemType.SharePoint);
                UpdateContext(-1, sharePointXmlPath, Consts.ConnectorType.ECM);
                Logger.WriteDebug("After UpdateContext. ProjectId is -1.  SharePointXmlPath:" + sharePointXmlPath + ". Context is " + (Context != null ? "not null" : "null"));

                bool success = ECMServices.GetRealFileStatus(fileUrl, ref realFileStatus, ref errMsg, ref rc);
                // When offline, the status is rebuilt from the project's stored status attribute
                // instead of the server. rc stays ErrorNoConnection so callers can tell
                // the data is local, and errMsg is cleared because this is not a failure.
                if (rc == ReturnCode.ErrorNoConnection)
                {
                    success = ECMServices.ParseStatusAttribute(ref realFileStatus);
                    fileUrl = realFileStatus.FilePath;
                    errMsg = "";
                    rc = ReturnCode.ErrorNoConnection;
                }

                return success;
            }
            catch (Exception ex)
            {
                errMsg = ex.Message;
                Logger.WriteError(ex);

                return false;
            }
        }

        /// <summary>
        /// Returns the file URL kept in the project's status attribute, or "" when it cannot be
        /// read; DiscardCheckOut, CheckIn and ProjectSharePointStatus use this URL to query the
        /// server copy.
        /// </summary>
        public string GetSharePointFileUrlFromStatusAttribute()
        {
            try
            {
                string sharePointXmlPath = this.ECMServices.GetSystemXml(ECMSystemType.SharePoint);
                UpdateContext(-1, sharePointXmlPath, Consts.ConnectorType.ECM);
                Logger.WriteDebug("After UpdateContext. ProjectId is -1.  SharePointXmlPath:" + sharePointXmlPath + ". Context is " + (Context != null ? "not null" : "null"));

                return ECMServices.GetFileUrlFromFileStatusAttribute();
            }
            catch (Exception ex)
            {
                // Only an exception whose message is exactly this text is treated as the
                // not-yet-published case and logged as info; any other exception is logged as an
                // error, and both paths return "".
                if (ex.Message == "ECM Attribute is null")
                    Logger.WriteInfo("could not get SharePoint URL from hidden attribute since project was not published yet.");
                else
                    Logger.WriteError(ex);

                return "";
            }
        }

        #endregion

        #region Download project file from ECM

        /// <summary>
        /// Tries a silent login first and falls back to an interactive login only when silentMode
        /// is false, then downloads with whichever handler succeeded; openProjectAfterDownload is
        /// forwarded unchanged.
        /// </summary>
        public bool DownloadProjectFile(Form parent,string fileUrl, bool silentMode, bool editMode, ref long fileId, ref string downloadFilePath,
                                        ref string errMsg, ref ReturnCode rc, bool openProjectAfterDownload=true)
        {
            try
            {
                string sharePointXmlPath = ECMServices.GetSystemXml(ECMSystemType.SharePoint);
                UpdateContext(-1, sharePointXmlPath, Consts.ConnectorType.ECM);
                Logger.WriteDebug("After UpdateContext. ProjectId is -1.  SharePointXmlPath:" + sharePointXmlPath + ". Context is " + (Context != null ? "not null" : "null"));

                // Cleared before login so the caller never receives its own input values back;
                // SilentLoginInner may then fill errMsg with the silent-login failure.
                downloadFilePath = "";
                errMsg = "";

                IECMLoginHandler loginHandler = SilentLoginInner(ref errMsg, ref rc);
                if (loginHandler == null)
                {
                    // In silent mode no login UI is shown, and the caller sees the errMsg and rc
                    // left by the silent attempt.
                    if (silentMode)
                        return false;

                    // The interactive fallback uses project -1 and a window handle of 0, not a
                    // handle supplied by the caller.
                    loginHandler = LoginInner(-1, sharePointXmlPath, 0);
                    if (loginHandler == null)
                        return false;
                }
                
                // The service takes downloadFilePath before fileId, the reverse of this method's
                // own parameter order.
                return ECMServices.DownloadProjectFile(loginHandler, fileUrl, silentMode, editMode,
                                                        ref downloadFilePath, ref fileId,
                                                        ref errMsg, ref rc, null, null, openProjectAfterDownload);
            }
            catch (Exception ex)
            {
                errMsg = ex.Message;
                Logger.WriteError(ex);

                return false;
            }
        }

        #endregion

        #region Verify ECM Attribute Exists

        /// <summary>
        /// Points the context at the active project rather than -1; sysType is forwarded as given
        /// even though the XML path is always the SharePoint one, and an exception yields false,
        /// the same value as a missing attribute.
        /// </summary>
        public bool VerifyECMAttributeExist(string fileUrl, ECMSystemType sysType)
        {
            try
            {
                string sharePointXmlPath = ECMServices.GetSystemXml(ECMSystemType.SharePoint);
                UpdateContext(DxConnectorAppHelper.GetActiveProjectId(), sharePointXmlPath, Consts.ConnectorType.ECM);
                // GetActiveProjectId is called a second time here only to put the id in the log
                // line.
                Logger.WriteDebug("After UpdateContext. ProjectId is " + (DxConnectorAppHelper.GetActiveProjectId()) + ". SharePointXmlPath:" + sharePointXmlPath + ". Context is " + (Context != null ? "not null" : "null"));

                 return ECMServices.VerifyECMAttributeExist(fileUrl, sysType);
            }
            catch (Exception ex)
            {
                Logger.WriteError(ex);
                return false;
            }
        }

        #endregion

        #region Update Status Attribute
       
        /// <summary>
        /// Stores the file URL and id in the active project's status attribute with the SharePoint
        /// system type; any exception is logged and gives false.
        /// </summary>
        public bool UpdateStausAttribute(string fileUrl, long fileId)
        {
            try
            {
                string sharePointXmlPath = ECMServices.GetSystemXml(ECMSystemType.SharePoint);
                UpdateContext(DxConnectorAppHelper.GetActiveProjectId(), sharePointXmlPath, Consts.ConnectorType.ECM);
                Logger.WriteDebug("After UpdateContext. ProjectId is " + (DxConnectorAppHelper.GetActiveProjectId()) + ". SharePointXmlPath:" + sharePointXmlPath + ". Context is " + (Context != null ? "not null" : "null"));

                return ECMServices.UpdateStatusAttribute(fileUrl, fileId, ECMSystemType.SharePoint);
            }
            catch (Exception ex)
            {
                Logger.WriteError(ex);
                return false;
            }
        }
 
        #endregion

        #region Publish

        /// <summary>
        /// Steps run in this order: resolve the path, warn about manual edits, update the context,
        /// store the window handle, track usage, complete missing attributes, and only if that
        /// succeeds publish and then persist the project.
        /// </summary>
        public bool Publish(int projectId, string ecmXmlPath, long mainWindowHandle = 0, bool forceMode = false, bool preventCheckOutAfterPublish = false)
        {
            try
            {
                Logger.WriteDebug("** Publish action. ProjectId: " + projectId + ". Xml Path: " + ecmXmlPath + " **");

                if (string.IsNullOrEmpty(ecmXmlPath))
                {
                    ecmXmlPath = ECMServices.GetSystemXml(ECMSystemType.SharePoint);
                }
                this.DxConnectorAppHelper.WarnIfXmlChangedManually(ecmXmlPath);

                UpdateContext(projectId, ecmXmlPath, Consts.ConnectorType.ECM);
                if (Context != null)
                    this.Context.Application.MainWindowHandle = mainWindowHandle;

                Logger.WriteDebug("After UpdateContext. ProjectId is " + projectId + ". SharePointXmlPath:" + ecmXmlPath + ". Context is " + (Context != null ? "not null" : "null"));

                if (UsageTracker.IsUsageTrackerEnabled())
                {
                    UsageTracker.TrackOneTimeEvent("Collaboration", "Publish project on SharePoint");
                }

                // The helper re-points the context with project id -1 and this XML as its first
                // step, may add a DocumentPhysicalLibraryName element to the XML, and may add
                // attributes to the project; a false result stops the publish.
                bool completeMissingAttributesJobSucceed = CompleteMissingProjectAttributeFromXml(ecmXmlPath);

                if (completeMissingAttributesJobSucceed == true)
                {
                    // The eight leading nulls fill the service's other parameters; only forceMode
                    // and preventCheckOutAfterPublish come from the caller.
                    bool publishResult = ECMServices.Publish(null, null, null, null, null, null, null, null, forceMode, preventCheckOutAfterPublish);

                    if (publishResult == true)
                    {
                        PersistProject();
                    }

                    return publishResult;
                }
                else
                {
                    return false;
                }
            }
            catch (Exception ex)
            {
                Logger.WriteError(ex);
                return false;
            }
        }

        #endregion

        #region CheckOut

        /// <summary>
        /// Unlike Publish, attributes are completed before the manual-edit warning and the context
        /// update, and the result of that step is ignored; the project is persisted whether or not
        /// the check-out succeeded.
        /// </summary>
        public bool CheckOut(int projectId, string ecmXmlPath, long mainWindowHandle = 0)
        {
            try
            {
                if (string.IsNullOrEmpty(ecmXmlPath))
                {
                    ecmXmlPath = ECMServices.GetSystemXml(ECMSystemType.SharePoint);
                }

                // Force updating PhysicalLibraryName column  
                CompleteMissingProjectAttributeFromXml(ecmXmlPath);

                this.DxConnectorAppHelper.WarnIfXmlChangedManually(ecmXmlPath);

                UpdateContext(projectId, ecmXmlPath, Consts.ConnectorType.ECM);
                if (Context != null)
                    this.Context.Application.MainWindowHandle = mainWindowHandle;

                Logger.WriteDebug("After UpdateContext. ProjectId is " + projectId + ". SharePointXmlPath:" + ecmXmlPath + ". Context is " + (Context != null ? "not null" : "null"));

                if (UsageTracker.IsUsageTrackerEnabled())
                {
                    UsageTracker.TrackOneTimeEvent("Collaboration", "Check out project from SharePoint");
                }

                Logger.WriteDebug("Call ChecKOut");

                // When the user declines the Local Edit warning, the method returns false without
                // calling the service or persisting anything.
                if (!CheckToContinueIfInEditLocallyMode(EcmActions.CheckOut))
                {
                    return false;
                }

                // The final argument is true here, while CheckIn passes false when it checks out
                // again before checking in from Local Edit mode.
                bool checkOutResult = ECMServices.CheckOut(null,null,null,null,null,true);

                PersistProject();

                return checkOutResult;
            }
            catch (Exception ex)
            {
                Logger.WriteError(ex);
                return false;
            }
        }

        /// <summary>
        /// Outside Local Edit mode this returns true without any prompt; inside it, CheckOut and
        /// CheckIn each show a modal question, and any other action returns true without asking.
        /// </summary>
        private bool CheckToContinueIfInEditLocallyMode(EcmActions action)
        {
            if (IsEditLocallyMode())
            {
                if (action == EcmActions.CheckOut)
                {
                    CustomQuestionMessageBoxWithoutCloseButton confDlg = new CustomQuestionMessageBoxWithoutCloseButton(null,
                            "SharePoint Check-Out",
                            "Checking out a project from SharePoint may override changes made while in Local Edit mode, do you want to continue?" + Environment.NewLine +
                            "Select Check-out to continue, otherwise select Cancel, then open the local copy of the project and check it in." +
                            "To preserve the changes under a different file name select Cancel and use the Save As option.",
                            CustomQuestionMessageBoxWithoutCloseButton.Mode.Question,
                            "Check out",
                            "Cancel");

                    DialogResult ret = confDlg.ShowDialog();

                    // Only DialogResult.Yes continues; every other result, including the Cancel
                    // button, stops the action.
                    if (ret == DialogResult.Yes)
                        return true;
                    else
                        return false;
                }
                else if (action == EcmActions.CheckIn)
                {
                    CustomQuestionMessageBoxWithoutCloseButton confDlg = new CustomQuestionMessageBoxWithoutCloseButton(null,
                            "SharePoint Check-In",
                            "Checking in a project that was in Local Edit mode may override changes in the SharePoint copy of the project. Do you want to continue?" + Environment.NewLine +
                            "If so, select Check-in, otherwise select Cancel and then check in and save the file under a new name.",
                            CustomQuestionMessageBoxWithoutCloseButton.Mode.Question,
                            "Check in",
                            "Cancel");

                    DialogResult ret = confDlg.ShowDialog();

                    if (ret == DialogResult.Yes)
                        return true;
                    else
                        return false;
                }
            }

            return true;
        }

        #endregion

        #region DiscardCheckOut

        /// <summary>
        /// Fetches the server state through the services object directly, so this path has none of
        /// the offline fallback in this class's GetRealFileStatus; the status call's return value
        /// and message are not checked before the other-user test.
        /// </summary>
        public bool DiscardCheckOut(int projectId, string ecmXmlPath, long mainWindowHandle = 0)
        {
            try
            {
                if (string.IsNullOrEmpty(ecmXmlPath))
                {
                    ecmXmlPath = ECMServices.GetSystemXml(ECMSystemType.SharePoint);
                }
                this.DxConnectorAppHelper.WarnIfXmlChangedManually(ecmXmlPath);

                UpdateContext(projectId, ecmXmlPath, Consts.ConnectorType.ECM);
                if (Context != null)
                    this.Context.Application.MainWindowHandle = mainWindowHandle;

                Logger.WriteDebug("After UpdateContext. ProjectId is " + projectId + ". SharePointXmlPath:" + ecmXmlPath + ". Context is " + (Context != null ? "not null" : "null"));

                if (UsageTracker.IsUsageTrackerEnabled())
                {
                    // Uses TrackEvent, whereas login, publish, check-out and check-in use
                    // TrackOneTimeEvent.
                    UsageTracker.TrackEvent("Collaboration", "Discard check out on SharePoint");
                }

                Logger.WriteDebug("Call DiscardChecKOut");

                ECMFileInfo realFileStatus = null;
                string errorMsg = "";
                ReturnCode rc = ReturnCode.Success;
                // The URL helper re-points the context at project -1 and the default SharePoint
                // XML as a side effect before the status query runs.
                this.ECMServices.GetRealFileStatus(GetSharePointFileUrlFromStatusAttribute(), ref realFileStatus, ref errorMsg, ref rc);

                if (!CheckIfCheckoutByOtherUser(realFileStatus, "SharePoint"))
                {
                    return false;
                }

                // Reached only when the base-class CheckIfCheckoutByOtherUser test returns true
                // for the fetched status.
                bool discardCheckOutResult = ECMServices.DiscardCheckOut();

                PersistProject();

                return discardCheckOutResult;
            }
            catch (Exception ex)
            {
                Logger.WriteError(ex);
                return false;
            }
        }

        #endregion
        
        #region CheckIn

        /// <summary>
        /// Stops early when the site is unreachable or the file is checked out by another user or
        /// the user declines the Local Edit warning; otherwise it checks out again if in Local Edit
        /// mode, clears that mode, completes attributes, checks in and persists.
        /// </summary>
        public bool CheckIn(int projectId, string ecmXmlPath, long mainWindowHandle = 0)
        {
            try
            {
                if (string.IsNullOrEmpty(ecmXmlPath))
                {
                    ecmXmlPath = ECMServices.GetSystemXml(ECMSystemType.SharePoint);
                }
                this.DxConnectorAppHelper.WarnIfXmlChangedManually(ecmXmlPath);

                UpdateContext(projectId, ecmXmlPath, Consts.ConnectorType.ECM);
                if (Context != null)
                    this.Context.Application.MainWindowHandle = mainWindowHandle;

                // The reachability test comes before usage tracking, so an offline attempt shows
                // the no-connection error and is not tracked.
                if (!ECMServices.IsSharePointSiteAvailable())
                {
                    DxConnectorApplicationBase.ShowErrorMessage(EcmActions.CheckIn, "", ReturnCode.ErrorNoConnection, "SharePoint");
                    return false;
                }

                Logger.WriteDebug("After UpdateContext. ProjectId is " + projectId + ". SharePointXmlPath:" + ecmXmlPath + ". Context is " + (Context != null ? "not null" : "null"));
           
                if (UsageTracker.IsUsageTrackerEnabled())
                {
                    UsageTracker.TrackOneTimeEvent("Collaboration", "Check in project to SharePoint");
                }

                Logger.WriteDebug("Call CheckIn");

                // The library and root site are both derived from the stored file URL against the
                // context's system XML; selectedItem.Title becomes the library argument of the
                // final check-in call.
                EcmList selectedItem = ECMServices.ExtractPhysicalLibraryNameFromUrl(Context.SystemXmlPath, GetSharePointFileUrlFromStatusAttribute());

                // Get file current URL and  extract Root URL, Subsite URL and File URL
                string rootSite = ECMServices.GetRootSiteUrl(Context.SystemXmlPath, GetSharePointFileUrlFromStatusAttribute());

                ECMFileInfo realFileStatus = null;
                string errorMsg = "";
                ReturnCode rc = ReturnCode.Success;
                this.ECMServices.GetRealFileStatus(GetSharePointFileUrlFromStatusAttribute(), ref realFileStatus, ref errorMsg, ref rc);

                if (!CheckIfCheckoutByOtherUser(realFileStatus, "SharePoint"))
                {
                    return false;
                }

                if (!CheckToContinueIfInEditLocallyMode(EcmActions.CheckIn))
                {
                    return false;
                }


                // In Local Edit mode the server copy is checked out again first; if that fails the
                // method returns false and the Local Edit flag stays set.
                if (IsEditLocallyMode())
                {
                    if (!ECMServices.CheckOut(null, null, null, null, null, false))
                        return false;
                }

                // The flag is cleared before the check-in result is known, so a failed check-in
                // still leaves the project out of Local Edit mode.
                EditLocallyMode = false;

                // Force updating PhysicalLibraryName column  
                CompleteMissingProjectAttributeFromXml(ecmXmlPath);

      
                bool checkInResult = ECMServices.CheckIn(selectedItem.Title, rootSite, true);

                PersistProject();

                return checkInResult;
            }
            catch (Exception ex)
            {
                Logger.WriteError(ex);
                return false;
            }
        }
        #endregion

        #region Get ECM Logged On User

        /// <summary>
        /// On success the output joins the user's ID and username with ";#", for example ID 12 and
        /// username user1 give "12;#user1"; on failure or exception it is "".
        /// </summary>
        public bool GetECMLoggedOnUser(int projectId, string ecmXmlPath, out string loggedOnUser)
        {
            try
            {
                if (string.IsNullOrEmpty(ecmXmlPath))
                {
                    ecmXmlPath = ECMServices.GetSystemXml(ECMSystemType.SharePoint);
                }

                UserDetails userDetails = null;
                // The out parameter is assigned inside the try and again in the catch, so it has a
                // value on every path, including when resolving the path throws.
                loggedOnUser = "";
                UpdateContext(projectId, ecmXmlPath, Consts.ConnectorType.ECM);

                Logger.WriteDebug("After UpdateContext. ProjectId is " + projectId + ". SharePointXmlPath:" + ecmXmlPath + ". Context is " + (Context != null ? "not null" : "null"));

                bool success = ECMServices.GetLoggedOnUser(ref userDetails);

                if (success == true)
                {
                    loggedOnUser = userDetails.ID + ";#" + userDetails.Username;
                }

                return success;
            }
            catch (Exception ex)
            {
                loggedOnUser = "";
                Logger.WriteError(ex);

                return false;
            }
        }
        #endregion   

        #region UpgradeXml
        /// <summary>
        /// Upgrade XML file
        /// </summary>
        /// <param name="projectId">Project Id</param>
        /// <param name="ecmXmlPath">XML path</param>
        /// <returns>true if upgrade was successfull, otherwise false</returns>
        [ExcludeFromCodeCoverage]
        public bool UpgradeXml(int projectId, string ecmXmlPath)
        {
            // Returns false when the XML file is missing or any step throws, and true otherwise,
            // including when nothing needed upgrading.
            try
            {
                if (string.IsNullOrEmpty(ecmXmlPath))
                {
                    ecmXmlPath = ECMServices.GetSystemXml(ECMSystemType.SharePoint);
                }

                if (!File.Exists(ecmXmlPath))
                {
                    Logger.WriteWarning("cannot find SharePoint.xml file");
                    return false;
                }

                XmlDocument xmlDoc = new XmlDocument();
                xmlDoc.Load(ecmXmlPath);

                // Without an AssemblyPath node under ECMSystem none of the upgrade steps run, and
                // the method still returns true.
                XmlNode node = xmlDoc.DocumentElement.SelectSingleNode("ECMSystem//AssemblyPath");
                if (node != null)
                {
                    bool updateNeeded = false;
                    // Only an exact match of the old assembly name is rewritten; any other value
                    // is left as it is.
                    if (node.InnerText == "SharePointECMImpl.dll")
                    {
                        Logger.WriteInfo("Upgrade xml: " + ecmXmlPath);
                        node.InnerText = "SharePointConnector.dll";
                        updateNeeded = true;
                    }

                    // Each metadata item node is passed by ref to the helper, and any item it
                    // reports as changed marks the file for saving.
                    XmlNodeList itemsNodes = xmlDoc.DocumentElement.SelectNodes("DxToECM//DxFile//metadata//item");

                    for (int i = 0; i < itemsNodes.Count; i++)
                    {
                        XmlNode itemNode = itemsNodes[i];

                        if (Helper.Instance.UpgradeXmlNodeMetadata(ref itemNode))
                        {
                            updateNeeded = true; 
                        }
                    }

                    // A change reported by the file-mode upgrade of the whole document also marks
                    // the file for saving.
                    if (DxHelper.Instance.UpgradeXml(DxHelper.UpgradeXmlActions.UpgradeDXFileMode, ref xmlDoc))
                    {
                        updateNeeded = true;
                    }
                    
                    // The file is written only when at least one step changed it, so an already
                    // upgraded file is not rewritten.
                    if (updateNeeded)
                    {
                        xmlDoc.Save(ecmXmlPath);

                        // The XML has already been saved at this point, so a failure here is
                        // logged and the upgrade is still reported as successful.
                        try
                        {
                            Helper.Instance.UpdateProtectedContent(ecmXmlPath);
                        }
                        catch (Exception ex)
                        {

                            Logger.WriteError(ex);
                        }

                    }
                }
                

                return true;
            }
            catch (Exception ex)
            {
                Logger.WriteError(ex);
                return false;
            }
        }
        #endregion

        #region Customize

        /// <summary>
        /// Logs in when the site is unreachable, then completes attributes and opens the customise
        /// step, recording start and stop usage events with the result; a failed attribute
        /// completion returns true without customising.
        /// </summary>
        public bool Settings(int projectId, string ecmXmlPath, long mainWindowHandle = 0)
        {
            try
            {
                if (string.IsNullOrEmpty(ecmXmlPath))
                {
                    ecmXmlPath = ECMServices.GetSystemXml(ECMSystemType.SharePoint);
                }
                this.DxConnectorAppHelper.WarnIfXmlChangedManually(ecmXmlPath);

                UpdateContext(projectId, ecmXmlPath, Consts.ConnectorType.ECM);
                if (Context != null)
                    this.Context.Application.MainWindowHandle = mainWindowHandle;

                Logger.WriteDebug("After UpdateContext. ProjectId is " + projectId + ". SharePointXmlPath:" + ecmXmlPath + ". Context is " + (Context != null ? "not null" : "null"));
                
                Logger.WriteDebug("Call Settings");

                bool bIsUsageTrackerEnabled = UsageTracker.IsUsageTrackerEnabled();
                string startValues = "";
                if (bIsUsageTrackerEnabled)
                {
                    startValues = UsageTracker.TrackEventStart("Collaboration", "Customize SharePoint");
                }

                // Reading this property re-points the context at project -1 and the default
                // SharePoint XML as a side effect.
                if (!IsSharePointSiteAvailable)
                {
                    Logger.WriteDebug("SharePoint site is not available or wrong");
                    // The login result is not checked, so customisation goes ahead even when this
                    // login fails.
                    Login(projectId, ecmXmlPath, Context.Application.MainWindowHandle);
                }

                bool completeMissingAttributesJobSucceed = CompleteMissingProjectAttributeFromXml(ecmXmlPath);
                Logger.WriteInfo("User canceled save in settings");
                if (completeMissingAttributesJobSucceed == true)
                {
                    // Start and stop usage events are paired through startValues, and the stop
                    // event carries the customise result.
                    bool settingsResult = ECMServices.Customize();
                    if (bIsUsageTrackerEnabled)
                        UsageTracker.TrackEventStop("Collaboration", "Customize SharePoint", startValues, settingsResult);
                    return settingsResult;
                }
                else
                {
                    return true;
                }
            }
            catch (Exception ex)
            {
                Logger.WriteError(ex);
                return false;
            }
        }
        #endregion

        #region Complete Missing Project Attributes

        /// <summary>
        /// Complete Missing Project Attribute, if needed
        /// </summary>
        private bool CompleteMissingProjectAttributeFromXml(string ecmXmlPath)
        {
            // The XML gets its DocumentPhysicalLibraryName element before ECMXml reads it below,
            // so the reader sees the updated file.
            UpdatePhysicalLibraryNameToXML(ecmXmlPath);
            bool addMissingAttributesSucceed = false;

            ECMXml ecmXml = new ECMXml(ecmXmlPath);

            // Add the AddMissingAttributes property only if it exists
            if (ecmXml.AddMissingAttributes)
            {
                Logger.WriteDebug("Adding missing attributes ...");
                List<string> list = ecmXml.GetAllMetadataProjectAttributes();
                // Every metadata project attribute name from the XML is handed to the project, and
                // its success decides the result.
                addMissingAttributesSucceed = Context.Project.AddMissingAttributes(list);
            }
            else
            {
                // When the XML does not ask for missing attributes, this step counts as a success.
                addMissingAttributesSucceed = true;
            }
            return addMissingAttributesSucceed;
        }

        /// <summary>
        /// Adds a DocumentPhysicalLibraryName element under ECMSystem, filled with the list name
        /// resolved from the upload library name, when the document has none, then saves and
        /// refreshes the protected content; if the element exists nothing is changed.
        /// </summary>
        private void UpdatePhysicalLibraryNameToXML(string ecmXmlPath)
        {
            UpdateContext(-1, ecmXmlPath, Consts.ConnectorType.ECM);
            XmlDocument xmlDoc = new XmlDocument();

            // Validate ECM system XML
            xmlDoc.Load(this.Context.SystemXmlPath);

            ECMXml ecmXml = new ECMXml(ecmXmlPath);

            // GetElementsByTagName searches the whole document, so an element with this name
            // anywhere, not only under ECMSystem, skips the update.
            if (xmlDoc.DocumentElement.GetElementsByTagName("DocumentPhysicalLibraryName").Count == 0)
            {
                    string listUrl = this.ECMServices.GetListName(ecmXml.UploadDocumentLibraryName);
                    XmlNode ecmSystemNode = xmlDoc.DocumentElement.SelectSingleNode("ECMSystem");
                    XmlNode physicalLibraryNameNode = xmlDoc.CreateNode(XmlNodeType.Element, "DocumentPhysicalLibraryName", null);
                    physicalLibraryNameNode.InnerText = listUrl;

                    ecmSystemNode.AppendChild(physicalLibraryNameNode);
                    xmlDoc.Save(ecmXmlPath);

                // Runs only after a save, keeping the protected content in step with the file just
                // written.
                Helper.Instance.UpdateProtectedContent(ecmXmlPath);
            }
        }
        #endregion
        #endregion  // End ECM Methods

        /// <summary>
        /// A failure while checking is reported as true, so callers treat an error in the check
        /// itself as fatal.
        /// </summary>
        public bool HasFataLError
        {
            get
            {
                try
                {
                    string sharePointXmlPath = ECMServices.GetSystemXml(ECMSystemType.SharePoint);
                    UpdateContext(-1, sharePointXmlPath, Consts.ConnectorType.ECM);
                    Logger.WriteDebug("After UpdateContext. ProjectId is -1. SharePointXmlPath:" + sharePointXmlPath + ". Context is " + (Context != null ? "not null" : "null"));
                     
                    return this.ECMServices.HasFataLError;
                }
                catch (Exception ex)
                {
                    Logger.WriteError(ex);
                    return true;
                }
            }
        }

        /// <summary>
        /// Does not update the context, so the services object answers for whatever context the
        /// previous call left; rootDirectory is "" whenever an exception occurs.
        /// </summary>
        public bool GetSystemRootDirectory(out string rootDirectory)
        {
            try
            {
                rootDirectory="";
                return this.ECMServices.GetSystemRootDirectory(out rootDirectory);
            }
            catch (Exception ex)
            {
                Logger.WriteError(ex);
                rootDirectory="";
                return false;
            }
        }

        /// <summary>
        /// Follows the CheckOut order, completing attributes first and ignoring that result; usage
        /// is recorded with TrackEvent.
        /// </summary>
        public  bool VersionHistory(int projectId, string ecmXmlPath, long mainWindowHandle = 0)
        {
            try
            {
                if (string.IsNullOrEmpty(ecmXmlPath))
                {
                    ecmXmlPath = ECMServices.GetSystemXml(ECMSystemType.SharePoint);
                }

                // Force updating PhysicalLibraryName column  
                CompleteMissingProjectAttributeFromXml(ecmXmlPath);

                this.DxConnectorAppHelper.WarnIfXmlChangedManually(ecmXmlPath);

                Logger.WriteDebug("Call VersionHistory.");

                UpdateContext(projectId, ecmXmlPath, Consts.ConnectorType.ECM);
                if (Context != null)
                    this.Context.Application.MainWindowHandle = mainWindowHandle;

                Logger.WriteDebug("After UpdateContext. ProjectId is " + projectId + ". SharePointXmlPath:" + ecmXmlPath + ". Context is " + (Context != null ? "not null" : "null"));

                
                if (UsageTracker.IsUsageTrackerEnabled())
                {
                    UsageTracker.TrackEvent("Collaboration", "Version History");
                }

                return ECMServices.VersionHistory();
            }
            catch (Exception ex)
            {
                Logger.WriteError(ex);
                return false;
            }
        }

        /// <summary>
        /// Has no try/catch, so exceptions reach the caller; the project is saved only when
        /// initialisation succeeds.
        /// </summary>
        public bool InitStatusAttribute(int projectId)
        {
            Logger.WriteDebug("Call InitStatusAttribute.");

            string sharePointXmlPath = ECMServices.GetSystemXml(ECMSystemType.SharePoint);
            UpdateContext(projectId, sharePointXmlPath, Consts.ConnectorType.ECM);
            Logger.WriteDebug("After UpdateContext. ProjectId is " + projectId + ". SharePointXmlPath:" + sharePointXmlPath + ". Context is " + (Context != null ? "not null" : "null"));


            bool initResult = ECMServices.InitStatusAttribute();

            if (initResult == true)
            {
                Context.Project.SaveProject();
            }

            return initResult;
        }
        
        /// <summary>
        /// Delegates without updating the context, so the answer reflects the context left by the
        /// previous call.
        /// </summary>
        public bool IsPublish()
        {
            return ECMServices.IsPublish();
        }

        /// <summary>
        /// Explicit numeric values; ProjectSharePointStatus returns None both for a missing file
        /// and for any failure.
        /// </summary>
        public enum DxProjectStatus
        {
            None = 0,
            Publish = 1,
            CheckOut = 2,
            SharePointSiteUnAvailable = 3
        }
        
        /// <summary>
        /// Checks in order: unreachable site, failed status query, missing file, checked out, else
        /// published; for example a reachable site with an existing file checked out by anyone
        /// yields CheckOut.
        /// </summary>
        public DxProjectStatus ProjectSharePointStatus
        {
            get
            {
                try
                {
                    if (!IsSharePointSiteAvailable)
                    {
                        return DxProjectStatus.SharePointSiteUnAvailable;
                    }

                    string fileUrl = GetSharePointFileUrlFromStatusAttribute();

                    // There is a file in SharePoint matching to file that default path contain
                    ECMFileInfo realFileStatus = new ECMFileInfo(); ;

                    string errorMessage = "";
                    ReturnCode rc = ReturnCode.Success;

                    // This is the wrapper in this class, so a no-connection result is replaced by
                    // the status parsed from the project attribute.
                    if (!GetRealFileStatus(fileUrl, ref realFileStatus, ref errorMessage, ref rc))
                    {
                        Logger.WriteError("Failed to call to GetRealFileStatus");
                        return DxProjectStatus.None;
                    }

                    if (!realFileStatus.IsExist)  // Check if a file exist
                    {
                        Logger.WriteInfo("File " + fileUrl + " not exist in SharePoint. Status is None");
                        return DxProjectStatus.None;
                    }

                    if (realFileStatus.IsCheckOut)
                    {
                        Logger.WriteInfo("File " + fileUrl + " is checked out to " + realFileStatus.CheckoutUser + ". Status is CheckOut");
                        return DxProjectStatus.CheckOut;
                    }

                    Logger.WriteInfo("File " + fileUrl + " is published");
                    return DxProjectStatus.Publish;
                }
                catch (Exception ex)
                {
                    Logger.WriteError(ex);
                    return DxProjectStatus.None;
                }
            }
        }

        /// <summary>
        /// Re-points the context at project -1 with the supplied path rather than the default one;
        /// no try/catch, so exceptions reach the caller.
        /// </summary>
        public DialogResult BrowseProjectFile(Form parent, string sharePointXmlPath, ref string fileUrl)
        {
            UpdateContext(-1, sharePointXmlPath, Consts.ConnectorType.ECM);

            // This uses the ECMServices property, so the services object is created and
            // initialised on first use.
            return ECMServices.BrowseProjectFile(parent, sharePointXmlPath, ref fileUrl);
        }

        /// <summary>
        /// Starts as None, becomes NoInternetConnection when the site is unreachable, and is set
        /// only for a checked-out file; a file that is not checked out stays None, and an exception
        /// copies its message into ErrorMessage.
        /// </summary>
        public GetProjectCheckOutStatusResult GetDXProjectCheckOutStatus(string fileUrl)
        {
            GetProjectCheckOutStatusResult res = new GetProjectCheckOutStatusResult();
            res.CheckOutStatus = DxProjectCheckOutStatus.None;

            try
            {
            if (!ECMServices.IsSharePointSiteAvailable())
            {
                    res.CheckOutStatus = DxProjectCheckOutStatus.NoInternetConnection;
                    return res;
                }

                ECMFileInfo realFileStatus = null; ;
                string errorMessage = "";
                ReturnCode rc = ReturnCode.Success;
                GetRealFileStatus(fileUrl, ref realFileStatus, ref errorMessage, ref rc);

                if (realFileStatus.IsCheckOut)
                {
                    // String == is an ordinal, case-sensitive comparison, so names differing only
                    // in case are reported as another user.
                    if (realFileStatus.CheckoutUser == realFileStatus.LoggedOnUser)
                        res.CheckOutStatus = DxProjectCheckOutStatus.CheckOutByCurrentUser;
                    else
                        res.CheckOutStatus = DxProjectCheckOutStatus.CheckOutByOtherUser;

                    res.CheckOutUserName = realFileStatus.CheckoutUser;
                    res.LoggedOnUserName = realFileStatus.LoggedOnUser;
                }

                return res;
            }
            catch (Exception ex)
            {
                res.ErrorMessage = ex.Message;
                return res;
            }
        }

        /// <summary>
        /// Reads the Local Edit flag from the project; null or empty gives false, "true" in any
        /// letter case gives true, and any other text such as "yes" gives false.
        /// </summary>
        public bool IsEditLocallyMode()
        {
            string sharePointXmlPath = ECMServices.GetSystemXml(ECMSystemType.SharePoint);
            UpdateContext(-1, sharePointXmlPath, Consts.ConnectorType.ECM);

            string val = Context.Project.GetAttributeValue(".SharePointECM", ".SharePointEditLocally");

            if (string.IsNullOrEmpty(val))
                return false;
            else
            {
                if (val.ToLower() == "true")
                    return true;
                else
                    return false;
            }
        }


        /// <summary>
        /// Only sets the attribute on the context's project and returns true; it does not call
        /// PersistProject itself.
        /// </summary>
        public bool SetEditLocallyMode(int projectId, string ecmXmlPath)
        {
            UpdateContext(projectId, ecmXmlPath, Consts.ConnectorType.ECM);
            EditLocallyMode = true;

            return true; 
        }

        /// <summary>
        /// Write-only; stores the strings "true" or "false" that IsEditLocallyMode reads back, on
        /// whichever project Context currently holds, so callers point the context first.
        /// </summary>
        bool EditLocallyMode
        {
            set
            {
                Context.Project.SetAttributeValue(".SharePointECM", ".SharePointEditLocally", value == true ? "true" : "false");
            }
        }


        /// <summary>
        /// Reading this property re-points the context at project -1 and the default SharePoint
        /// XML, then asks the services object and logs an info line when the site is unreachable.
        /// </summary>
        public bool IsSharePointSiteAvailable
        {
            get
            {
                string sharePointXmlPath = ECMServices.GetSystemXml(ECMSystemType.SharePoint);
                UpdateContext(-1, sharePointXmlPath, Consts.ConnectorType.ECM);

                bool isSharePointSiteAvailable = this.ECMServices.IsSharePointSiteAvailable();
                
                if(!isSharePointSiteAvailable)
                {
                    Logger.WriteInfo("Found that SharePoint site unavailable"); 
                }


                return isSharePointSiteAvailable;
            }
        }
    }
}
