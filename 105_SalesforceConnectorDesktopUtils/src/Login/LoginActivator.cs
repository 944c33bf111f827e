using System.Windows.Forms;
using RenveRix.common;
using RenveRix.common.interfaces;

namespace SalesforceConnectorDesktopUtils.Login
{
    /// <summary>
    /// Wires the login view and presenter together and exposes the values the user entered once the
    /// dialog closes.
    /// </summary>
    internal class LoginActivator
    {
        private ILoginView _loginView;
        private Context _context;
        private ICRM _crm;
        private string _sfLoginXmlPath;
        private string _newTargetUrl;
        private string _salesforceXmlPath;
        private LoginModel.LoginDialogMode _mode;
        private LoginPresenter _presenter;
        private LoginModel _model;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="loginView">Login view</param>
        /// <param name="context">Context</param>
        /// <param name="crm">CRM instance</param>
        /// <param name="sfLoginXmlPath">Full path to the login XML file</param>
        /// <param name="mode">Whether the dialog performs the login or only collects the data</param>
        internal LoginActivator(ILoginView loginView, Context context, ICRM crm, string sfLoginXmlPath, string newTargetUrl, string salesforceXmlPath, LoginModel.LoginDialogMode mode)
        {
            Initialize(loginView, context, crm, sfLoginXmlPath, newTargetUrl, salesforceXmlPath, mode);
        }

        /// <summary>
        /// Initializes the login dialog's MVP
	    /// </summary>
	    /// <param name="context"> Execution context</param>
        /// <param name="crm"> Instance of the crm</param>
        /// <param name="sfLoginXmlPath"> Full path of the Login File</param>
        /// <param name="newTargetUrl"> Target URl(path passed in Url File/Modified in BladePath)</param>
        /// <param name="salesforceXmlPath"> Full path of Salesforce file</param>
        /// <param name="loginView"> Optional dependency of login dialog. Used for testing</param>
        /// <param name="mode"> Whether the dialog performs the login or only collects the data</param>
        internal void Initialize(ILoginView loginView, Context context, ICRM crm, string sfLoginXmlPath,
            string newTargetUrl, string salesforceXmlPath, LoginModel.LoginDialogMode mode)
        {
            _loginView = loginView;
            _context = context;
            _crm = crm;
            _sfLoginXmlPath = sfLoginXmlPath;
            _newTargetUrl = newTargetUrl;
            _salesforceXmlPath = salesforceXmlPath;
            _mode = mode;

            // A null view falls back to the real form, so callers may pass null outside tests.
            if (_loginView == null)
            {
                _loginView = new SalesforceConnectorDesktopUtils.Login.FormLogin();
            }
            _presenter = new LoginPresenter
                (_loginView, _context, _crm, _sfLoginXmlPath, _newTargetUrl, _salesforceXmlPath, _mode);
            // The view needs a reference back to its presenter before the dialog is shown.
            _loginView.Presenter = _presenter;
        }

        /// <summary>
        /// Shows a login form.
        /// </summary>
        internal DialogResult ShowLoginDialog()
        {
            return _presenter.ShowDialog();
        }

        #region Properties

        /// <summary>
        /// These read from the presenter, so they hold the user's input only after ShowLoginDialog
        /// has returned.
        /// </summary>
        internal DialogResult DialogResult
        {
            get { return _presenter.DialogResult; }
        }

        internal string UsernameTextbox
        {
            get { return _presenter.UsernameTextbox; }
        }

        internal string PasswordTextbox
        {
            get { return _presenter.PasswordTextbox; }
        }

        internal string TokenTextbox
        {
            get { return _presenter.TokenTextbox; }
        }

        internal bool RememberMeCheckbox
        {
            get { return _presenter.RememberMeCheckBox; }
        }

        internal bool LoginSuccess
        {
            get { return _presenter.LoginSuccess; }
        }

        internal string SelectedEnvironment
        {
            get { return _presenter.SelectedEnvironment; }
        }

        #endregion Properties
    }
}
