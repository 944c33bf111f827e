using System;
using System.Linq;
using System.Windows.Forms;
using SolreTo.interfaces.ecm;
using RenveRix.common;
using ZenneLia.desktop.ecm.interfaces;
using ZenneLia.desktop.interfaces;
using SolreTo.classes.ecm;
using JalreTix;
using Consts = RenveRix.common.Consts;
using QuaraVo.interfaces;

namespace ZenneLia.desktop.ecm.classes
{
    internal class ECMCheckOutAction : IECMCheckOutAction
    {
        IECMConnector _connector;
        Context _context;
        ICommonGui _commonGui;
        IECMDesktopUtils _ecmDesktopUtils;
        /// <summary>
        /// Used for login session.
        /// </summary>
        public IECMLoginAction DependencyLoginAction { get; set; }
        /// <summary>
        /// Used to check action validity.
        /// </summary>
        public SolreTo.interfaces.ecm.IECMPublishHandler PublishHandler { get; set; }
        /// <summary>
        /// Used to preform the check-out from file actions.
        /// </summary>
        public SolreTo.interfaces.ecm.IECMFileActionsHandler FileActionsHandler { get; set; }

        /// <summary>
        /// When true and if the file in SharePoint is higher version than the project, download the newest project file.
        /// When false always check out the file on the local project, even in the case that the file in SharePoint is higher.
        /// </summary>
        public bool ToDownloadLatestVersion { get; set; }

        /// <summary>
        /// Only stores the collaborators; PublishHandler and FileActionsHandler stay null here, so
        /// CheckOut gets them from the login handler unless a caller assigns them first.
        /// </summary>
        public ECMCheckOutAction(IECMConnector connector, Context context, ICommonGui commonGui, IECMLoginAction loginAction,
            bool toDownloadLatestVersion, IECMDesktopUtils ecmDesktopUtils)
        {
            _connector = connector;
            _context = context;
            _commonGui = commonGui;
            DependencyLoginAction = loginAction;
            ToDownloadLatestVersion = toDownloadLatestVersion;
            _ecmDesktopUtils = ecmDesktopUtils;
        }

        /// <summary>
        /// true - edit locally
        /// </summary>
        bool EditLocallyMode
        {
            get
            {
                // Reads the flag from the .SharePointECM attribute group. A missing or empty value
                // counts as false. The comparison ignores case, so 'TRUE' or 'True' also gives
                // true, and any other text gives false.
                string mode = _context.Project.GetAttributeValue(".SharePointECM", ".SharePointEditLocally");
                if (string.IsNullOrEmpty(mode))
                    return false;
                else if (mode.ToLower() == "true")
                    return true;
                else
                    return false;
            }
            set
            {
                // Writing the flag also sets the project's read-only state: turning local editing
                // on makes the project writable, and turning it off makes it read-only.
                _context.Project.SetAttributeValue(".SharePointECM", ".SharePointEditLocally", value ? "true" : "false");
                _context.Project.Readonly = !value;
            }
        }

        /// <summary>
        /// Maps the user's choice in the no-connection dialog to a result. Retry runs CheckOut
        /// again, which can show this dialog again if the site is still down. OK turns on local
        /// editing but still returns false because nothing was checked out. Cancel or any other
        /// answer returns false.
        /// </summary>
        private bool ShowCheckOutFailedConnectivityIssueMessage()
        {
            DialogResult dlgRes = _ecmDesktopUtils.ShowCheckOutNoConnectionErrorMessage(null);
            ElterixLogger.Instance.DefaultLogger.WriteInfo("Show message: 'Connection to SharePoint server failed.\nYou may check your network connection and Retry, Edit a local copy of the file and check it in later or Cancel\nUser select: " + dlgRes.ToString());
            if (dlgRes == DialogResult.Retry)
            {
                Cursor.Current = Cursors.WaitCursor;
                return CheckOut();
            }
            else if (dlgRes == DialogResult.Cancel)
                return false;
            else if (dlgRes == DialogResult.OK)
            {
                EditLocallyMode = true;
                return false;
            }
            return false;
        }

        public bool CheckOut()
        {
            string errMsg = "";
            // rc starts at the enum's zero value and is filled by each ref call; its enum name is
            // later tested for an 'Error' prefix to choose the dialog type.
            Consts.ReturnCode rc = 0;
            try
            {
                _commonGui.Cursor = Cursors.WaitCursor;

                // Stops before any network work when the connector never initialised, because the
                // cloud check below goes through _connector.ECM.
                if (!_connector.IsConnectorInit)
                {
                    string msg = "Check-out failed.\nCould not create connector.";
                    _commonGui.ShowMessage(null, msg, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return false;
                }

                //check if cloud site available
                bool bResult = _connector.ECM.CheckIsCloudAvailable(_context, ref errMsg, ref rc);
                // An unreachable site skips login entirely and hands control to the connectivity
                // dialog, whose result becomes this method's result.
                if (!bResult)
                {
                    ElterixLogger.Instance.DefaultLogger.WriteInfo("[CheckOut] SharePoint site is not available");
                    return ShowCheckOutFailedConnectivityIssueMessage();
                }
                ElterixLogger.Instance.DefaultLogger.WriteInfo("SharePoint site is available");

                //login
                bResult = DependencyLoginAction.LoginHandler.Login(ref errMsg, ref rc);
                // A silent login is tried first; the interactive login for CheckOut runs only if
                // that fails, and a refusal there ends the check-out quietly.
                if (!bResult)
                {
                    ElterixLogger.Instance.DefaultLogger.WriteDebug("LoginHandler.VerifyLogin is false (silent login)");
                    bResult = DependencyLoginAction.Login(EcmActions.CheckOut);
                    if (!bResult)
                    {
                        ElterixLogger.Instance.DefaultLogger.WriteDebug("_loginAction.Login is false");
                        return false; //exit
                    }//else - connect to ECM system
                }//else - session valid, continue

                // Check-out current project

                string command = "";
                Consts.ECMFileInfo realFileStatus = null;

                //get publish handler
                IECMPublishHandler ePublishHandler = null;
                // An assigned PublishHandler takes precedence; otherwise one is requested from the
                // login handler, which also fills the errMsg that is shown if it returns null.
                if (PublishHandler != null)
                    ePublishHandler = PublishHandler;
                else
                    ePublishHandler = DependencyLoginAction.LoginHandler.GetECMPublishHandler(ref errMsg, ref rc);
                if (ePublishHandler == null)
                {
                    _commonGui.ShowMessage(null, errMsg, "Check-Out Failed", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return false;
                }
                //get file actions handler
                IECMFileActionsHandler eFileActionsHandler = null;
                // Same precedence for the file-actions handler: an assigned one wins, otherwise it
                // comes from the publish handler just obtained.
                if (FileActionsHandler != null)
                    eFileActionsHandler = FileActionsHandler;
                else
                    eFileActionsHandler = ePublishHandler.GetECMFileActionsHandler(ref errMsg, ref rc);
                if (eFileActionsHandler == null)
                {
                    _commonGui.ShowMessage(null, errMsg, "Check-Out Failed", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return false;
                }
                //check CheckOut action validity
                if (!eFileActionsHandler.CheckIsValidAction(EcmActions.CheckOut, ref errMsg, ref rc))
                {
                    _commonGui.ShowMessage(null, errMsg, "Check-Out Failed", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return false;
                }
                //checkout

                if (!eFileActionsHandler.CheckOut(ToDownloadLatestVersion, ref command, ref realFileStatus, ref errMsg, ref rc))
                {
                    // Return codes whose enum name begins with 'Error' get an error dialog naming
                    // the system; any other code shows the handler's errMsg as a warning titled
                    // with the adapter name.
                    if (rc.ToString().StartsWith("Error"))
                    {
                        string msg = "Failed to check-out to " + _connector.SystemName + ".\n" + errMsg;
                        // For insufficient access rights, the generic text is replaced by the
                        // ECM_PERMISSION_DENIED_MESSAGE resource text, filled with 'check out' and
                        // 'to ' plus the system name.
                        if (rc == Consts.ReturnCode.ErrorInsufficientAccessRights) {
                            msg = string.Format(Helper.Instance.GetResourceKey("ECM_PERMISSION_DENIED_MESSAGE"), "check out", "to " + _connector.SystemName);

                        }

                            _commonGui.ShowMessage(null, msg, "Check-Out Failed", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                    else
                    {
                        _commonGui.ShowMessage(null, errMsg, "Solbetia adapter for " + _connector.SystemName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    }
                    return false;
                }
                return true;
            }
            catch (Exception e)
            {
                // Exceptions are only logged; no message is shown, and the caller just sees false.
                ElterixLogger.Instance.DefaultLogger.WriteError(e);
                return false;
            }
            finally
            {
                // Restores the default cursor on every exit, including the early returns and the
                // retry path.
                _commonGui.Cursor = Cursors.Default;
            }
        }
    }
}
