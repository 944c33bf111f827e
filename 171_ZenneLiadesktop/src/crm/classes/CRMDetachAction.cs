/*
 * Runs the user-facing detach flow for a CRM-linked object. With an initialised connector, it
 * first makes sure a login exists, logging in if needed, and asks the login handler for a detach
 * handler. That handler composes a question, the user is asked, and the detach runs only if the
 * answer is not No. Errors are shown through commonGui and reported as false, and the cursor is
 * reset to default in every case. The helper and the logger can be supplied through the Dependency
 * properties; otherwise defaults are used.
 */
using System;
using RenveRix.common;
using SolreTo.interfaces.crm;
using ZenneLia.desktop.crm.interfaces;
using ZenneLia.desktop.interfaces;
using System.Windows.Forms;
using static RenveRix.common.xml.CRMXml;
using JalreTix.interfaces;
using JalreTix;
using Consts = RenveRix.common.Consts;
using RenveRix.common.xml;
using static RenveRix.common.Consts;

namespace ZenneLia.desktop.crm.classes
{
    class CRMDetachAction : ICRMDetachAction
    {
        private IDxConnectorAppHelper _IDxConnectorAppHelper = null;
        public IDxConnectorAppHelper DependencyDxConnectorAppHelper { get; set; }
        private IDxConnectorAppHelper DxConnectorAppHelper
        {
            get
            {
                // The helper is chosen on first use and then cached, so setting
                // DependencyDxConnectorAppHelper afterwards has no effect.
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
        public ILogger DependencyLogger { get; set; }
        /// <summary>
        /// Unlike the helper, the logger is resolved on every access, so a later assignment takes
        /// effect.
        /// </summary>
        private ILogger Logger { get { return DependencyLogger != null ? DependencyLogger : ElterixLogger.Instance.DefaultLogger;} }

        public virtual bool Detach(ICRMConnector connector, Context context, ICRMDetachGui detachGui, ICommonGui commonGui, ICRMLoginAction loginAction, BaseObject baseObject)
        {
            try
            {
                commonGui.Cursor = Cursors.WaitCursor;

                string          errMsg      = "";
                Consts.ReturnCode rc        = Consts.ReturnCode.Success;
                // If the connector is not initialised, nothing is done and true is returned.
                if (connector.IsConnectorInit)
                {
                    ICRMLoginHandler loginHandler = loginAction.LoginHandler;

                    // The login is checked against the context returned by
                    // PopulateContextFromLoginXml. A missing handler or a failed check triggers an
                    // interactive login, and a failed login ends with false and no message.
                    if (loginHandler == null || !loginHandler.IsLogin(loginAction.PopulateContextFromLoginXml(), ref errMsg, ref rc))
                    {
                        if (!loginAction.Login())
                            return false;
                    }

                    // Read again because Login may have created or replaced the handler.
                    loginHandler = loginAction.LoginHandler;
                    string              sObjLabel      = "";
                    string              sObjInst       = "";

                    ICRMDetachHandler detachHandler = loginHandler.GetCRMDetachHandler(ref errMsg, ref rc);

                    if (detachHandler == null)
                    {
                        // ErrorProjectNotLinked means the project was never linked, so it gets its own
                        // message.
                        if (rc == Consts.ReturnCode.ErrorProjectNotLinked)
                        {
                            commonGui.ShowMessage(null, "Failed to detach, project was not linked.", "Faile to Detach", MessageBoxButtons.OK, MessageBoxIcon.Error);
                            return false;
                        }

                        string MessageToUser = "Failed to detach.";
                        if (!string.IsNullOrEmpty(errMsg))
                            MessageToUser += "\n" + errMsg;
                        commonGui.ShowMessage(null, MessageToUser, "Failed to Detach", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return false;
                    }
   
                    // On success the handler fills sObjLabel and sObjInst, which become the
                    // dialog's text and caption. On failure, errMsg is shown as it stands.
                    if(!detachHandler.GenerateDetachQuestion(baseObject.Name, ref sObjLabel, ref sObjInst, ref errMsg, ref rc))
                    {
                        commonGui.ShowMessage(null, errMsg, "Detach", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return false;
                    }
                    DialogResult res = detachGui.AskUserIfToDetach(Helper.Instance.MainWindowHandle, sObjLabel, sObjInst, MessageBoxButtons.YesNo, MessageBoxIcon.Warning); 
                    // Only No stops the flow; any other result goes on to the detach.
                    if (res == DialogResult.No)
                    {
                        Logger.WriteInfo("Ask the user if to clear attribute. User press on No");
                        return false;
                    }
                    // If this detach fails, false is returned and errMsg is not shown.
                    return detachHandler.Detach(ref errMsg, ref rc);
                }

                return true;

            }
            catch (Exception e)
            {
                string          errMsg      = "";
                Consts.ReturnCode rc        = Consts.ReturnCode.Success;

                // ErrorHandler turns the exception into errMsg and rc. If it leaves errMsg empty,
                // the user sees nothing.
                DxConnectorAppHelper.ErrorHandler(e, ref errMsg, ref rc);

                if (!string.IsNullOrEmpty(errMsg))
                {
                    string MessageToUser = "Failed to detach.";
                    if (!string.IsNullOrEmpty(errMsg))
                        MessageToUser += "\n" + errMsg;
                    // A login-required code is shown as a warning, and any other code as an error.
                    commonGui.ShowMessage(null, MessageToUser, "Failed to Detach", MessageBoxButtons.OK, 
                        rc != Consts.ReturnCode.ErrorLoginRequired ? MessageBoxIcon.Error : MessageBoxIcon.Warning);
                }
                return false;
            }
            finally
            {
                commonGui.Cursor = Cursors.Default;
            }
        }
    }
}
