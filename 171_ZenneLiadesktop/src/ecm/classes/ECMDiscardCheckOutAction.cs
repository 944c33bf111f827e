/*
 * Discards the current check-out of the open project in the ECM system. DiscardCheckOut follows a
 * fixed chain. It confirms the connector is initialised, tries a silent login and falls back to
 * the interactive one, gets a publish handler and then its file-actions handler, verifies that
 * discarding is a valid action, and finally asks the handler to discard. A failed step shows a
 * dialog, or exits quietly when the user abandons login, and returns false. Exceptions are turned
 * into a message by the connector app helper.
 */
using System;
using System.Windows.Forms;
using SolreTo.interfaces.ecm;
using RenveRix.common;
using ZenneLia.desktop.ecm.interfaces;
using ZenneLia.desktop.interfaces;
using SolreTo.classes.ecm;
using JalreTix.interfaces;

namespace ZenneLia.desktop.ecm.classes
{
    internal class ECMDiscardCheckOutAction : IECMDiscardCheckOutAction
    {
        IECMConnector _connector;
        Context _context;
        ICommonGui _commonGui;
        string _systemName;
        private IDxConnectorAppHelper _IDxConnectorAppHelper;

        public IDxConnectorAppHelper DependencyDxConnectorAppHelper { get; set; }
        /// <summary>
        /// Created lazily on first use, so a DependencyDxConnectorAppHelper assigned any time
        /// before the first exception is honoured; after that the cached instance is kept.
        /// </summary>
        private IDxConnectorAppHelper DxConnectorAppHelper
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
        /// Handlers and logger are not supplied here. PublishHandler and FileActionsHandler, when
        /// assigned later, replace the ones DiscardCheckOut would otherwise obtain.
        /// DependencyLogger is optional and is checked for null before each use.
        /// </summary>
        public ECMDiscardCheckOutAction(IECMConnector connector, Context context, ICommonGui commonGui, IECMLoginAction loginAction, string systemName)
        {
            _connector = connector;
            _context = context;
            _commonGui = commonGui;
            DependencyLoginAction = loginAction;
            _systemName = systemName;
        }

        public IECMLoginHandler LoginHandler { get; set; }
        public IECMPublishHandler PublishHandler { get; set; }
        public IECMFileActionsHandler FileActionsHandler { get; set; }
        public ILogger DependencyLogger { get; set; }
        public IECMLoginAction DependencyLoginAction { get; set; }

        public bool DiscardCheckOut()
        {
            string errMsg = "";
            Consts.ReturnCode rc = 0;
            try
            {
                _commonGui.Cursor = Cursors.WaitCursor;

                if (!_connector.IsConnectorInit)
                {
                    string msg = "Discard Check-out failed.\nCould not create connector.";
                    _commonGui.ShowMessage(null, msg, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return false;
                }

                // Silent login comes first. Only if it fails is the interactive login for the
                // discard action shown, and declining it ends the method with false and no
                // message.
                bool bResult = DependencyLoginAction.LoginHandler.Login(ref errMsg, ref rc);
                if (!bResult)
                {
                    if (DependencyLogger != null)
                        DependencyLogger.WriteDebug("LoginHandler.VerifyLogin is false (silent login)");
                    if (!DependencyLoginAction.Login(EcmActions.DisacrdCheckOut))
                    {
                        if (DependencyLogger != null)
                            DependencyLogger.WriteDebug("_loginAction.Login is false");
                        return false; //exit
                    }//else - connect to ECM system
                }//else - session valid, continue

                #region Discard check-out

                //get publish handler
                IECMPublishHandler ePublishHandler = null;
                // An assigned PublishHandler wins; otherwise it is requested from the login
                // action's handler, and that call's errMsg is shown when the result is null.
                if (PublishHandler != null)
                    ePublishHandler = PublishHandler;
                else
                    ePublishHandler = DependencyLoginAction.LoginHandler.GetECMPublishHandler(ref errMsg, ref rc);
                if (ePublishHandler == null)
                {
                    _commonGui.ShowMessage(null, errMsg, "Discard Check-Out Failed", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return false;
                }
                //get file actions handler
                IECMFileActionsHandler eFileActionsHandler = null;
                if (FileActionsHandler != null)
                    eFileActionsHandler = FileActionsHandler;
                else
                    eFileActionsHandler = ePublishHandler.GetECMFileActionsHandler(ref errMsg, ref rc);
                if (eFileActionsHandler == null)
                {
                    _commonGui.ShowMessage(null, errMsg, "Discard Check-Out Failed", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return false;
                }
                // Asks the file-actions handler whether discarding is allowed before trying it; a
                // refusal shows the handler's errMsg.
                if (!eFileActionsHandler.CheckIsValidAction(EcmActions.DisacrdCheckOut, ref errMsg, ref rc))
                {
                    _commonGui.ShowMessage(null, errMsg, "Discard Check-Out Failed", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return false;
                }

                if (!eFileActionsHandler.DiscardCheckOut(ref errMsg, ref rc))
                {
                    // Codes whose enum name starts with 'Error' produce an error dialog, using the
                    // permission-denied resource text for insufficient access rights. Any other
                    // code shows errMsg as a warning under the connector's system name.
                    if (rc.ToString().StartsWith("Error"))
                    {
                        string msg = "Failed to discard check-out to " + _systemName + ".\n" + errMsg;
                        if (rc == Consts.ReturnCode.ErrorInsufficientAccessRights)
                            msg = string.Format(Helper.Instance.GetResourceKey("ECM_PERMISSION_DENIED_MESSAGE"), "discard check-out", "to " + _systemName);

                        _commonGui.ShowMessage(null, msg, "Discard Check-Out Failed", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                    else
                    {
                        _commonGui.ShowMessage(null, errMsg, "Solbetia adapter for " + _connector.SystemName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    }
                    return false;
                }
                #endregion
                return true;
            }
            catch (Exception e)
            {
                JalreTix.ElterixLogger.Instance.DefaultLogger.WriteError(e);
                // The helper turns the exception into errMsg and rc. A dialog appears only when
                // errMsg ends up non-empty, with a warning icon for ErrorVersioNotExist and an
                // error icon otherwise.
                DxConnectorAppHelper.ErrorHandler(e, ref errMsg, ref rc);

                if (!string.IsNullOrEmpty(errMsg))
                {
                    string msg = "Failed to discard check-out to " + _systemName + ".\n" + errMsg;

                    _commonGui.ShowMessage(null, msg, "Discard Check-Out Failed", MessageBoxButtons.OK, rc == Consts.ReturnCode.ErrorVersioNotExist ? MessageBoxIcon.Warning : MessageBoxIcon.Error);
                }
                return false;
            }
            finally
            {
                _commonGui.Cursor = Cursors.Default;
            }
        }
    }
}
