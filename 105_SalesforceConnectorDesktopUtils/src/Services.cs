using System;
using System.Linq;
using System.Windows.Forms;
using QuaraVo.interfaces;
using QuaraVo.ui;
using RenveRix.common;
using RenveRix.common.interfaces;
using RenveRix.common.xml;
using JalreTix.Analytics;
using SalesforceConnector;
using SalesforceConnectorDesktopUtils.Customizer;
using SalesforceConnectorDesktopUtils.Link;
using SalesforceConnectorDesktopUtils.Login;
using Consts = RenveRix.common.Consts;

namespace SalesforceConnectorDesktopUtils
{
    /// <summary>
    /// This class implements the interfaces exposed by the desktop utils DLL.
    /// </summary>
    public class Services : ICRMDesktopUtils
    {
        internal ICRM CRM { get; set; }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="crm">CRM interface</param>
        public Services(ICRM crm)
        {
            CRM = crm;
        }

        /// <summary>
        /// Receives the directory path and returns the XML file path of the login
        /// </summary>
        internal string GetSFLoginXmlPath(string binPath)
        {
            return binPath + "\\salesforce.comlogin.xml";
        }
        
        /// <summary>
        /// Setter for the login dialog dependency. Made internal for unit testing.
        /// </summary>
        internal ILoginView LoginViewDependency { get; set; }

        /// <summary>
        /// Gets data from the login dialog
        /// </summary>
        /// <param name="ctx">Execution context</param>
        /// <param name="username">User name</param>
        /// <param name="password">Password</param>
        /// <param name="rememberMe">Remember me value</param>
        /// <param name="errMsg">Returns an error message in case of a problem</param>
        /// <param name="rc">Return code</param>
        /// <returns>Dialog result</returns>
        public DialogResult GetDataFromLoginDialog(RenveRix.common.Context ctx, ref string username, ref string password, ref string token, ref bool rememberMe, ref string errMsg, ref Consts.ReturnCode rc)
        {
            try
            {
                Cursor.Current = Cursors.WaitCursor;
                ILoginView loginFormDependency;

                // An injected view wins so tests can supply a fake dialog; otherwise a real
                // FormLogin is created on every call.
                if (LoginViewDependency != null)
                {
                    loginFormDependency = LoginViewDependency;
                }
                else
                {
                    loginFormDependency = new SalesforceConnectorDesktopUtils.Login.FormLogin();
                }

                // CollectDataOnly means the dialog gathers credentials and switches environment
                // but never calls CRM Login; the caller logs in with the returned values.
                LoginActivator loginActivator =
                    new LoginActivator(loginFormDependency, ctx, CRM, GetSFLoginXmlPath(ctx.BinPath),
                        "", ctx.SystemXmlPath, LoginModel.LoginDialogMode.CollectDataOnly);

                if (loginActivator.ShowLoginDialog() == DialogResult.OK)
                {
                    //Returns the username, password and rememberMe values to Solbetia
                    username = loginActivator.UsernameTextbox;
                    password = loginActivator.PasswordTextbox;
                    // An empty token leaves the caller's token unchanged instead of clearing it.
                    if (!string.IsNullOrEmpty(loginActivator.TokenTextbox))
                    {
                        token = loginActivator.TokenTextbox;
                    }
                    rememberMe = loginActivator.RememberMeCheckbox;
                    return loginActivator.DialogResult;
                }
                else
                {
                    return loginActivator.DialogResult;
                }
            }
            catch (Exception err)
            {
                JalreTix.ElterixLogger.Instance.DefaultLogger.WriteError(err);
                (SalesforceConnectorDesktopUtils.Customizer.FormCustomizer.CRM.CRMUnderlineObject as SalesforceCore).HandleSalesforceError(null, ref errMsg, ref rc, "");
                // Abort tells the caller the dialog failed, as distinct from OK or Cancel chosen
                // by the user.
                return DialogResult.Abort;
            }
            finally
            {
                // Restores the cursor on every path, including the exception path.
                Cursor.Current = Cursors.Default;
            }
        }

        /// <summary>
        /// Procedure used to link or create a new Salesforce object. This is usually linked to a Solbetia item.
        /// </summary>
        /// <param name="ctx">Context</param>
        /// <param name="objectTypeName">Object type name. This is usually same as the Solbetia item (Opportunity, Account, Lead, etc.)</param>
        /// <param name="objectInstanceId">Returns the Object instance ID for the CRM</param>
        /// <param name="errMsg">Returns an error message in case of an error</param>
        /// <param name="rc">Return code</param>
        /// <returns>TRUE if succeeded, FALSE if it didn't</returns>
        public bool GetDataFromLinkDialog(Context ctx, string objectTypeName, ref string objectInstanceId, ref string errMsg, ref Consts.ReturnCode rc)
        {
            LinkActivator linkActivator = new LinkActivator();
            return linkActivator.GetDataFromLinkDialog(CRM, ctx, objectTypeName, ref objectInstanceId, ref errMsg, ref rc, null);
        }

        /// <summary>
        /// Provides an option to customize the XML.
        /// Here we display a dialog or form to display the current unprotected fields.
        /// The user may make changes and this procedure need to restore the system.xml to the state.
        /// </summary>
        /// <param name="ctx">Context</param>
        /// <param name="errMsg">Returns an error message in case of an error</param>
        /// <param name="rc">Return code</param>
        /// <returns>TRUE if succeeded (either no changes or OK button). FALSE otherwise (cancel or error)</returns>
        public bool CustomizeXml(Context ctx, ref string errMsg, ref Consts.ReturnCode rc)
        {
            FormEnterPassword passwordForm = null;
            // Wraps the host's main window handle so the dialogs open modal to it; the handle is
            // only borrowed and is released in finally, never destroyed.
            NativeWindow windowHandleForParent = new NativeWindow();
            try
            {
                var crmXml = new CRMXml(ctx.SystemXmlPath);
                windowHandleForParent.AssignHandle(new IntPtr(ctx.Application.MainWindowHandle));
                string enteredPassword = crmXml.Password;
                // The password prompt appears only when system.xml holds a password; with none the
                // customizer opens directly.
                if (!string.IsNullOrEmpty(enteredPassword))
                {
                    // Retry rebuilds the form and asks again; only the last instance is kept and
                    // disposed, earlier ones are left to the garbage collector.
                    do
                    {
                        passwordForm = new FormEnterPassword(enteredPassword);
                    }
                    while (passwordForm.ShowDialog(windowHandleForParent) == DialogResult.Retry);

                    // Any non-Retry close without a match, Cancel included, ends here with false.
                    if (!passwordForm.PasswordsMatch) 
                    { 
                        return false; 
                    }
                }

                // Must run before GetCustomizer, which relies on the static CRM and context set
                // here.
                FormCustomizer.Init(CRM, ref ctx);

                FormCustomizer formCustomize = FormCustomizer.GetCustomizer(ctx.SystemXmlPath);
                if (formCustomize == null)
                {
                    return false;
                }
                formCustomize.ShowDialog(windowHandleForParent);

                // Tracked whenever the dialog has been shown, whatever the outcome.
                if (UsageTracker.Instance.IsUsageTrackerEnabled())
                {
                    UsageTracker.Instance.TrackOneTimeEvent("Collaboration", "Change salesforce.com settings");
                }

                return formCustomize.WasCustomizeSuccess;
            }
            finally
            {
                if (passwordForm != null)
                {
                    passwordForm.Dispose();
                }
                if (windowHandleForParent != null)
                {
                    windowHandleForParent.ReleaseHandle();
                }
            }
        }
    }
}
