/*
 * Runs the interactive link of the current project to a CRM object instance. Link checks the
 * connector, ensures a login, confirms that the object type exists in the CRM and saves the
 * project. It then lets the user pick an instance in the link dialog and hands that instance to a
 * link handler, starting over when the handler returns ReLink. Failure paths only fill errMsg and
 * caption; the finally block shows the message and resets the cursor. Collaborators come from the
 * constructor, and the settable properties override the handlers, logger and helper that would
 * otherwise be used.
 */
using System;
using ZenneLia.desktop.crm.interfaces;
using SolreTo.interfaces.crm;
using ZenneLia.desktop.interfaces;
using RenveRix.common;
using JalreTix.interfaces;
using System.Windows.Forms;
using JalreTix;

using Consts = RenveRix.common.Consts;

namespace ZenneLia.desktop.crm.classes
{
    class CRMLinkAction : ICRMLinkAction
    {
        private ICRMLinkGui _crmLinkGui = null;
        private ICommonGui _commonGui = null;
        private ICRMConnector _connector = null;
        private Context _context = null;
        private ICRMLoginAction _loginAction = null;
        private String _crmSystemName = null;
        /// <summary>
        /// When set, these are used instead of the handlers that the login handler would supply.
        /// </summary>
        public ICRMLinkHandler LinkHandler { get; set; }
        public ICRMUtilsHandler UtilsHandler { get; set; }
        public ILogger DependencyLogger { get; set; }
        /// <summary>
        /// Besides choosing the logger, a non-null DependencyLogger makes the ReLink branch in Link
        /// return true instead of calling Link again.
        /// </summary>
        private ILogger Logger { get { return DependencyLogger != null ? DependencyLogger : ElterixLogger.Instance.DefaultLogger; } }

        private IDxConnectorAppHelper _IDxConnectorAppHelper = null;
        public IDxConnectorAppHelper DependencyDxConnectorAppHelper { get; set; }
        private IDxConnectorAppHelper DxConnectorAppHelper
        {
            get
            {
                // The helper is cached on first use, so later changes to
                // DependencyDxConnectorAppHelper are ignored.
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
        /// With this constructor, all the private collaborators stay null.
        /// </summary>
        public CRMLinkAction() { ; }
        
        public CRMLinkAction(ICRMLinkGui crmLinkGui, ICommonGui commonGui, ICRMConnector connector, Context context, ICRMLoginAction loginAction, string crmSystemName)
        {
            _crmLinkGui = crmLinkGui;
            _commonGui  = commonGui;
            _connector  = connector;
            _context    = context;
            _loginAction = loginAction;
            _crmSystemName = crmSystemName;
        }

        public virtual bool Link(string objectTypeName)
		{
            string                  errMsg      = "";
            Consts.ReturnCode rc        = Consts.ReturnCode.Success;
            string                  caption     = "";

            try
            {
                _commonGui.Cursor = Cursors.WaitCursor;

                // An uninitialised connector gives false with no message, whereas CRMDetachAction
                // returns true in that case.
                if (_connector.IsConnectorInit)
                {
                    ICRMLoginHandler loginHandler = null;

                    if (_loginAction.LoginHandler != null)
                        loginHandler = _loginAction.LoginHandler;

                    // If a handler existed but was not logged in, the same handler object is kept
                    // after Login. Only a missing handler is read again from _loginAction.
                    if (loginHandler == null || !loginHandler.IsLogin(_context, ref errMsg, ref rc))
                    {
                        if (!_loginAction.Login())
                            return false;

                        if(loginHandler == null)
                            loginHandler = _loginAction.LoginHandler;    
                    }
                    _commonGui.Cursor = Cursors.WaitCursor;

                    ICRMUtilsHandler crmUtilsHandler = null;
                    if (UtilsHandler != null)
                        crmUtilsHandler = UtilsHandler;
                    else
                        crmUtilsHandler = loginHandler.GetCRMUtilsHandler(ref errMsg, ref rc);

                    // Only caption is set here, so a message appears only if GetCRMUtilsHandler
                    // put text in errMsg.
                    if (crmUtilsHandler == null)
                    {
                        caption = String.Format("Solbetia adapter for {0}", _crmSystemName);
                        return false;
                    }

                    if (!crmUtilsHandler.IsObjectTypeExist(objectTypeName, ref errMsg, ref rc))
                    {
                        caption = String.Format("Solbetia adapter for {0}", _crmSystemName);
                        // The message has three lines. Example: for type 'Invoice', they say that
                        // the link to the CRM failed, that the 'Invoice' object is undefined, and
                        // how to fix it.
                        errMsg = "The link to " + _crmSystemName + " failed." + "\n"
                            + Helper.Instance.MakeFirstLetterUpper(_crmSystemName) + " object '" + objectTypeName + "' is undefined." + "\n"
                            + "Create the object in " + _crmSystemName + ", or regenerate the " + _crmSystemName + " xml file to include valid data.";
                        return false;
                    }
                    // Any result other than OK stops the link without a message.
                    if(_context.Project.SaveProject() != Consts.SaveProjectResult.OK)
                        return false;
                    string              crmInstId       = ""; 
                    if (_crmLinkGui.GetDataFromLinkDialog(_connector, _context, objectTypeName, ref crmInstId, ref errMsg, ref rc))
                    {
                        // The dialog can succeed without a selection; that case is only logged.
                        if (String.IsNullOrEmpty(crmInstId))
                        {
                            Logger.WriteInfo("No object was select to link");
                            return false;
                        }

                        ICRMLinkHandler     linkHandler = null;
                        if (LinkHandler != null)
                            linkHandler = LinkHandler;
                        else
                            linkHandler = loginHandler.GetCRMLinkHandler(ref errMsg, ref rc);

                        if (linkHandler == null)
                        {
                            caption = String.Format("Solbetia adapter for {0}", _crmSystemName);
                            string MessageToUser = "The link to " + _crmSystemName + " failed.";
                            if (!string.IsNullOrEmpty(errMsg))
                                MessageToUser += "\n" + errMsg;
                            errMsg = MessageToUser;

                            return false;
                        }
                        
                        // ConfitmLink is passed as a callback so the handler can ask the user. The
                        // handler's return value and rc decide which branch runs below.
                        bool ret = linkHandler.Link(objectTypeName, crmInstId, _crmLinkGui.ConfitmLink, ref errMsg, ref rc);
                        if (!ret)
                        {
                            // ReLink starts the whole flow again by calling Link, including the
                            // login check, the type check and the save. Each nested call's finally
                            // shows its own message and resets the cursor.
                            if (rc == Consts.ReturnCode.ReLink)
                            {
                                if (DependencyLogger != null)
                                {
                                    DependencyLogger.WriteDebug("Unit testing - Link was called again.");
                                    return true;
                                }
                                return Link(objectTypeName);
                            }
                            else if (rc != Consts.ReturnCode.Cancel)
                            {
                                caption = String.Format("Solbetia adapter for {0}", _crmSystemName);
                                string MessageToUser = "The link to " + _crmSystemName + " failed.";
                                if (!string.IsNullOrEmpty(errMsg))
                                    MessageToUser += "\n" + errMsg;
                                errMsg = MessageToUser;
                                return false;
                            }
                            else if (rc == Consts.ReturnCode.Cancel)
                            {
                                // Cancel returns false without adding text. Any errMsg the handler
                                // left is still shown by finally, with an empty caption.
                                return false;
                            }
                        }
                        return true;
                    }
                    else
                    {
                        caption = String.Format("Solbetia adapter for {0}", _crmSystemName);
                        string MessageToUser = "The link to " + _crmSystemName + " failed.";
                        if (!string.IsNullOrEmpty(errMsg))
                            MessageToUser += "\n" + errMsg;
                        errMsg = MessageToUser;
                        return false;
                    }
                }
                return false;
            }
            catch (Exception e)
            {
                Logger.WriteError(e);
                // Called after logging, ErrorHandler converts the exception into errMsg and rc.
                DxConnectorAppHelper.ErrorHandler(e, ref errMsg, ref rc);

                if (!string.IsNullOrEmpty(errMsg))
                {
                    caption = String.Format("Solbetia adapter for {0}", _crmSystemName);
                    errMsg = "The link to " + _crmSystemName + " failed." + "\n" + errMsg;
                }
                return false;
            }
            finally
            {
                // This is where messages reach the user. A non-empty errMsg is shown with the
                // current caption, as a warning for ErrorLoginRequired and as an error otherwise.
                if (!string.IsNullOrEmpty(errMsg))
                {
                    _commonGui.ShowMessage(null, errMsg, caption, MessageBoxButtons.OK,
                        rc != Consts.ReturnCode.ErrorLoginRequired ? MessageBoxIcon.Error : MessageBoxIcon.Warning);
                }
                _commonGui.Cursor = Cursors.Default;
        }
    }
    }
}
