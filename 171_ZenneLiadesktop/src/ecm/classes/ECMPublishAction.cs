/*
 * Publishes the open project to the ECM system and can then check it out again. Publish runs a
 * fixed sequence: connector and availability checks, login verification through the shared login
 * action, saving the project, and a check for an earlier publish. Next come the publish handler's
 * step A (initialize), step B (default URL, automatic mode only) and step C (upload), with the
 * user accepting or browsing for a location before step C. Helpers return false with errMsg and rc
 * filled. The finally block turns a false actionResult with a non-empty errMsg into one error box,
 * and always restores the cursor.
 */
using System;
using System.Windows.Forms;
using RenveRix.common;
using SolreTo.interfaces.ecm;
using SolreTo.classes.ecm;
using RenveRix.common.xml;
using RenveRix.common.interfaces;
using ZenneLia.desktop.interfaces;
using ZenneLia.desktop.ecm.interfaces;
using JalreTix.interfaces;
using JalreTix;
using Consts = RenveRix.common.Consts;

namespace ZenneLia.desktop.ecm.classes
{
    class ECMPublishAction : IECMPublishAction
    {
        IECMConnector _connector;
        Context _context;
        ICommonGui _commonGui;
        IECMStatusAttributeHelper _ecmStatusAttributeHelper;
        IECMPublishGui _ecmPublishGui;
        string _systemName;

        /// <summary>
        /// Copied from Publish's arguments on each call, so the location helper can read the mode
        /// without extra parameters.
        /// </summary>
        bool _forceMode = false;
        bool _preventCheckOutAfterPublish = false;

        IECMLoginAction _loginAction;
        public ECMPublishAction(IECMConnector connector, Context context,
            ICommonGui commonGui,
            IECMStatusAttributeHelper ecmStatusAttributeHelper,
            IECMPublishGui publishGui,
            string systemName,
            IECMLoginAction loginAction
        )
        {
            _connector = connector;
            _commonGui = commonGui;
            _context = context;
            _ecmStatusAttributeHelper = ecmStatusAttributeHelper;
            _ecmPublishGui = publishGui;
            _systemName = systemName;
            _loginAction = loginAction;
        }

        public IECMLoginAction LoginAction
        {
            get
            {
                return _loginAction;
            }
        }

        public IECMPublishHandler PublishHandler { get; set; }

        public IECMFileActionsHandler FileActionsHandler { get; set; }

        public ILogger DependencyLogger { get; set; }

        /// <summary>
        /// Not cached: each read returns DependencyLogger when set, otherwise the default logger.
        /// </summary>
        ILogger Logger
        {
            get
            {
                if (DependencyLogger != null)
                    return 
                        DependencyLogger;
                return 
                    ElterixLogger.Instance.DefaultLogger;
            }
        }


        public IDxConnectorAppHelper DependencyDxConnectorAppHelper { get; set; }

        IDxConnectorAppHelper _IDxConnectorAppHelper = null;
        /// <summary>
        /// Created once on first use, from DependencyDxConnectorAppHelper when set and otherwise as
        /// a new DxConnectorAppHelper, then reused.
        /// </summary>
        IDxConnectorAppHelper DxConnectorAppHelper
        {
            get
            {
                if (_IDxConnectorAppHelper == null)
                {
                    if (DependencyDxConnectorAppHelper != null)
                        _IDxConnectorAppHelper = DependencyDxConnectorAppHelper;
                    else
                        _IDxConnectorAppHelper = new DxConnectorAppHelper();
                }
                return _IDxConnectorAppHelper;
            }
        }

        /// <summary>
        /// Each of these settings opens a new ECMXml on the Context's SystemXmlPath per read, so a
        /// change to that file shows on the next access. They are virtual so a derived class can
        /// override them.
        /// </summary>
        internal virtual bool BlockSharePointRemoteInterfaces
        {
            get
            {
                ECMXml ecmXml = new ECMXml(_context.SystemXmlPath);
                return ecmXml.BlockSharePointRemoteInterfaces;
            }
        }

        internal virtual bool IsPublishLocationAutomaticMode
        {
            get
            {
                ECMXml ecmXml = new ECMXml(_context.SystemXmlPath);
                return ecmXml.PublishLocationMode == Consts.ECMPublishLocationMode.Automatic;
            }
        }

        internal virtual bool AlwaysCheckOutUponOpeningProject
        {
            get
            {
                ECMXml ecmXml = new ECMXml(_context.SystemXmlPath);
                return ecmXml.AlwaysCheckOutUponOpenProject;
            }
        }

        internal virtual string LandingPageUrl
        {
            get
            {
                ECMXml ecmXml = new ECMXml(_context.SystemXmlPath);
                return ecmXml.LandingPageUrl;
            }
        }


        public bool Publish(bool forceMode = false, bool preventCheckOutAfterPublish = false)
        {
            string errMsg = "";
            Consts.ReturnCode rc = Consts.ReturnCode.Success;
            // Decides in the finally block whether an error box appears. Paths that return false
            // without clearing it either only log or show their own message.
            bool actionResult = true;
            string tempPublishUrlPath = "";
            string downloadPath = "";
            Consts.ECMFileInfo fileStatus = null;
            _forceMode = forceMode;
            _preventCheckOutAfterPublish = preventCheckOutAfterPublish;

            try
            {
                _commonGui.Cursor = Cursors.WaitCursor;


                // Verify that connector initialized correctly
                if (!_connector.IsConnectorInit)
                {
                    // Shown here directly because actionResult is still true, so the finally block
                    // adds nothing.
                    var msg = @"Publish failed." + "\nCould not create connector.";
                    _commonGui.ShowMessage(null, msg, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return false;
                }

                // is cloud available
                if (!_connector.ECM.CheckIsCloudAvailable(_context, ref errMsg, ref rc))
                {
                    // The probe's own errMsg is replaced by the no-internet text and rc by
                    // ErrorNetworkConectivity; these are what the finally block displays.
                    errMsg = Helper.Instance.GetResourceKey("NO_INTERNET_CONNECTION_MESSAGE");
                    rc = Consts.ReturnCode.ErrorNetworkConectivity;
                    actionResult = false;
                    return false;
                }

                // May open the login dialog through the login action. A refused login ends
                // publishing with whatever errMsg and rc VerifyLogin left.
                if (!LoginAction.VerifyLogin(EcmActions.Publish, ref errMsg, ref rc))
                {
                    actionResult = false;
                    return false;
                }
                
                // Any save result other than OK is treated as a user cancel and reported as
                // success, so no error is shown.
                if (_context.Project.SaveProject() != Consts.SaveProjectResult.OK)
                {
                    Logger.WriteInfo("User cancel publish (did not save the project). Exit...");
                    return true;
                }

                _commonGui.Cursor = Cursors.WaitCursor;
                // Check if project is already published
                if (CheckIfProjectAlreadyPublished())
                    return true;


                _commonGui.Cursor = Cursors.WaitCursor;
                // Init publish handler
                IECMPublishHandler publishHandler = null;
                // The publish handler comes from the login action's handler unless PublishHandler
                // is injected.
                if (!InitPublishHandler(LoginAction.LoginHandler, ref publishHandler, ref errMsg, ref rc))
                {
                    actionResult = false;
                    return actionResult;
                }

                string publishLocationUrlPath = "";
                
                // Automatic mode proposes a computed default location and lets the user accept,
                // browse or cancel. Manual mode goes straight to the browse dialog, starting at
                // the landing page URL.
                if (IsPublishLocationAutomaticMode)
                {
                    _commonGui.Cursor = Cursors.WaitCursor;
                    if (!CreateDefaultUrlPublishPath(publishHandler, ref tempPublishUrlPath, ref errMsg, ref rc))
                    {
                        actionResult = false;
                        return actionResult;
                    }

                    bool actionCancelled = false;

                    _commonGui.Cursor = Cursors.WaitCursor;
                    if (!GetlUrlPublishPathFromUser(publishHandler, tempPublishUrlPath, ref publishLocationUrlPath, ref errMsg, ref rc, ref actionCancelled))
                    {
                        actionResult = false;
                        return actionResult;
                    }


                    // If user cancel manual publish
                    if (actionCancelled)
                        return true;

                    // Cancelling the browse dialog yields true with an empty path, so an empty
                    // path is treated as a cancel, not an error.
                    if (String.IsNullOrEmpty(publishLocationUrlPath))
                    {
                        Logger.WriteDebug("Selected Publish Path is empty");
                        return true;
                    }
                    Logger.WriteDebug("Selected Publish Path is " + publishLocationUrlPath);
                }
                else
                {
                    // A false result here returns without clearing actionResult, so the finally
                    // block shows no message for it.
                    if (!_ecmPublishGui.GetPublishPathFromDialog(_connector, LandingPageUrl, ref publishLocationUrlPath, ref errMsg, ref rc))
                        return false;

                    if (String.IsNullOrEmpty(publishLocationUrlPath))
                    {
                        Logger.WriteDebug("Selected Publish Path is empty");
                        return true;
                    }
                }

                _commonGui.Cursor = Cursors.WaitCursor;
                // Publish project
                if (!PublishProjectFile(publishHandler, publishLocationUrlPath, ref downloadPath, ref fileStatus, ref errMsg, ref rc))
                {
                    actionResult = false;
                    return actionResult;
                }


                _commonGui.Cursor = Cursors.WaitCursor;
                // Check out file
                var checkOutChoice = DialogResult.No;
                // Force mode skips the question and always checks out. preventCheckOutAfterPublish
                // skips check-out entirely, and Publish still returns true.
                if (!_preventCheckOutAfterPublish)
                {
                    if (!_forceMode)
                        checkOutChoice = _ecmPublishGui.AskIfToCheckOut(_context.Project.ProjectName, _systemName);
                    else
                    {
                        checkOutChoice = DialogResult.Yes;
                        Logger.WriteInfo("Force mode is true");
                    }

                    if (checkOutChoice == DialogResult.Yes)
                    {
                        IECMFileActionsHandler fileActionsHandler = null;
                        // FileActionsHandler is used when injected; otherwise the publish handler
                        // is asked for one.
                        if (FileActionsHandler != null)
                            fileActionsHandler = FileActionsHandler;
                        else
                            fileActionsHandler = publishHandler.GetECMFileActionsHandler(ref errMsg, ref rc);

                        if (fileActionsHandler == null)
                        {
                            Logger.WriteError("failed to get fileActionHandler");
                            return false;
                        }

                        // Reuses the downloadPath and fileStatus filled by step C. Failures here
                        // are only logged and leave actionResult true, so no message box appears.
                        if (!fileActionsHandler.CheckOut(true, ref downloadPath, ref fileStatus, ref errMsg, ref rc))
                        {
                            Logger.WriteError("check out failed. Error message: " + errMsg);
                            return false;
                        }
                    }
                    else
                    {
                        Logger.WriteDebug("User chose not to check out");
                    }
                }
                return true;
            }
            catch (Exception ex)
            {
                Logger.WriteError(ex);
                // ErrorHandler fills errMsg and rc from the exception, so the finally block can
                // show them.
                DxConnectorAppHelper.ErrorHandler(ex, ref errMsg, ref rc);
                actionResult = false;
                return actionResult;
            }
            finally
            {
                // Runs on every exit path, including early returns and caught exceptions.
                if (!actionResult && !String.IsNullOrEmpty(errMsg))
                {
                    var msg = String.Concat("Failed to publish the project to ", _systemName, ".\n", errMsg);
                    bool toShowMessage = true;
                    // For this insufficient-permission case, the site name is cut from between the
                    // first and last single quote. For example, "Folder 'Sales' cannot be created
                    // due to insufficient permission" gives IndexOf 7, LastIndexOf 13 and
                    // Substring(8, 5) = "Sales". The API gets the main window as owner and may
                    // clear toShowMessage to suppress the generic box.
                    if (rc == Consts.ReturnCode.ErrorInsufficientAccessRights && errMsg.Contains("cannot be created due to insufficient permission"))
                    {
                        // Try to get more infomation about the site
                        IECMGarnovexApi ecmGarnovexApi = ECMGarnovexApiInvoker.GetECMGarnovexApi(_context);
                        if (ecmGarnovexApi != null)
                        {
                            var siteName = errMsg.Substring(errMsg.IndexOf("'") + 1, errMsg.LastIndexOf("'") - errMsg.IndexOf("'") - 1);
                            System.Windows.Forms.NativeWindow wind = new System.Windows.Forms.NativeWindow();
                            wind.AssignHandle(new System.IntPtr(_context.Application.MainWindowHandle));
                            ecmGarnovexApi.ShowFolderCreationErrorMessage(siteName, wind, ref toShowMessage);
                        }
                    }
                    // ErrorSiteNotFound is shown with a warning icon; every other code gets an
                    // error icon.
                    if(toShowMessage)
                        _commonGui.ShowMessage(null, msg, String.Concat("Solbetia adapter for ", _connector.SystemName), MessageBoxButtons.OK, (rc == Consts.ReturnCode.ErrorSiteNotFound) ? MessageBoxIcon.Warning : MessageBoxIcon.Error);
                }
                _commonGui.Cursor = Cursors.Default;
            }
        }

        /// <summary>
        /// A non-empty status attribute value marks the project as already published. The warning
        /// is shown and Publish stops with true.
        /// </summary>
        private bool CheckIfProjectAlreadyPublished()
        {
            if (!String.IsNullOrEmpty(_ecmStatusAttributeHelper.StatusAttributeValue))
            {
                Logger.WriteWarning("Found that project is already published in " + _systemName);
                _commonGui.ShowMessage(null, "Your project is already published to " + _systemName, "Warning"
                    , MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return true;
            }
            return false;
        }


        /// <summary>
        /// Returns false with errMsg and rc as left by GetECMPublishHandler or step A. A handler is
        /// passed back as usable only after its step A succeeds.
        /// </summary>
        private bool InitPublishHandler(
            IECMLoginHandler loginHandler,
            ref IECMPublishHandler publishHandler,
            ref string errMsg, ref Consts.ReturnCode rc)
        {
            publishHandler = null;

            if (PublishHandler != null)
                publishHandler = PublishHandler;
            else
                publishHandler = loginHandler.GetECMPublishHandler(ref errMsg, ref rc);

            if (publishHandler == null)
            {              
                return false;
            }

            if (!publishHandler.Publish_StepA_Initialize(ref errMsg, ref rc))
            {
                return false;
            }

            Logger.WriteDebug("Publish Step A compelete successfully");
            return true;
        }


        /// <summary>
        /// Step B fills url with the default publish location, using the ECMGarnovexApi for the
        /// Context; that API can be null.
        /// </summary>
        private bool CreateDefaultUrlPublishPath(
            IECMPublishHandler publishHandler,
            ref string url,
            ref string errMsg, ref Consts.ReturnCode rc)
        {
            if (!publishHandler.Publish_StepB_CreateURLPublishPath(ECMGarnovexApiInvoker.GetECMGarnovexApi(_context), ref url, ref errMsg, ref rc))
            {
                return false;
            }

            Logger.WriteDebug("Publish Step B compelete successfully");            
            return true;
        }


        /// <summary>
        /// Force mode uses the force-mode prompt with the project name; both prompts' results are
        /// read the same way below.
        /// </summary>
        private bool GetlUrlPublishPathFromUser(
            IECMPublishHandler publishHandler,
            string publishUrlPath, 
            ref string selectedPath,
            ref string errMsg, ref Consts.ReturnCode rc, ref bool actionCancelled)
        {
            actionCancelled = false;
            DialogResult dr = DialogResult.None;
            if (!_forceMode)
                dr = _ecmPublishGui.AskWhereToPublish(_context, publishUrlPath, _systemName);
            else
                dr = _ecmPublishGui.AskWhereToPublishForceMode(_context, _context.Project.ProjectName, publishUrlPath, _systemName);
            
            // Cancel sets actionCancelled and returns true, so the caller exits quietly.
            if (dr == DialogResult.Cancel)
            {
                Logger.WriteInfo("User cancel Publish");
                actionCancelled = true;
                return true;
            }

            selectedPath = "";
            // No means browse: the dialog starts at a path computed with stopOnProjectAttribute
            // true, and an empty selection returns true with selectedPath empty. Any other result
            // keeps the default path unchanged.
            if (dr == DialogResult.No)
            {
                var url = publishHandler.CalculatePublishPath(ECMGarnovexApiInvoker.GetECMGarnovexApi(_context), stopOnProjectAttribute: true);
                if (!_ecmPublishGui.GetPublishPathFromDialog(_connector, url,
                        ref selectedPath, ref errMsg, ref rc))
                    return false;

                // User cancel publish
                if (String.IsNullOrEmpty(selectedPath))
                    return true;
            }
            else
            {
                selectedPath = publishUrlPath;
                Logger.WriteDebug("User select to publish on default path: " + selectedPath);
            }
            return true;
        }

        /// <summary>
        /// Clears downloadPath and fileStatus before step C fills them for the check-out that may
        /// follow.
        /// </summary>
        private bool PublishProjectFile(IECMPublishHandler publishHandler, string publishPath,
            ref string downloadPath, ref Consts.ECMFileInfo fileStatus,
            ref string errMsg, ref Consts.ReturnCode rc)
        {
            downloadPath = "";
            fileStatus = null;
            
            return publishHandler.Publish_StepC_PublishProjectFile(publishPath, ref downloadPath, ref fileStatus, ref errMsg, ref rc);
        }
    }
}
