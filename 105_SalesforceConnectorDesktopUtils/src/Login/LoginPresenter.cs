/*
 * Creates its own LoginModel from the paths, target URL and mode it is given, copies the model's
 * saved values into the view and shows it. It then reacts to the view's OK and Cancel. On OK the
 * values the user typed go to the model's Login, and only a successful login closes the dialog
 * with OK. After the dialog returns, callers read the result and the final field values through
 * the internal properties, which read the view's controls rather than the model.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using RenveRix.common;
using RenveRix.common.interfaces;
using SalesforceConnector;

namespace SalesforceConnectorDesktopUtils.Login
{
    /// <summary>
    /// Drives the login dialog: fills it from the saved login and the system XML, and on OK checks
    /// the input and logs in (or only collects it) through the login model.
    /// </summary>
    public class LoginPresenter
    {
        private readonly ILoginView _view;
        private readonly LoginModel _model;

        internal LoginPresenter(ILoginView view, Context context, ICRM crm, string sfLoginXmlPath, string newTargetUrl,
            string salesforceXmlPath, LoginModel.LoginDialogMode mode)
        {
            _view = view;
            _model = new LoginModel(context, crm, sfLoginXmlPath, newTargetUrl, salesforceXmlPath, mode);
        }

        internal DialogResult ShowDialog()
        {
            // Clears any result left from an earlier showing before the fields are refilled.
            _view.Init();
            _view.Caption = _model.Caption;
            // The list must be filled before SelectedEnvironment is set, since the combo box can
            // select only an item it already holds.
            _view.Environments = new List<string> { SalesforceConsts.SfEnvironment.Production.ToString(), SalesforceConsts.SfEnvironment.Sandbox.ToString() };
            _view.SelectedEnvironment = _model.GetSelectedEnvironment();
            _view.UsernameTextbox = _model.Username;
            _view.PasswordTextbox = _model.Password;
            _view.TokenTextbox = _model.Token;
            _view.CheckRemember = _model.CheckRemember;
            return _view.ShowLoginDialog();
        }

        /// <summary>
        /// OK: a failed check or login is shown and the dialog stays open.
        /// </summary>
        public void OnOK()
        {
            // The wait cursor is restored in finally, so an exception from Login does not leave it
            // in place.
            Cursor previous = _view.Cursor;
            _view.Cursor = Cursors.WaitCursor;
            try
            {
                string errMsg = "";
                // A null token is sent as an empty string. When the login fails without a message
                // from the model, the SF_LOGIN_FAILED_MESSAGE resource text is shown instead.
                if (_model.Login(_view.UsernameTextbox, _view.PasswordTextbox, _view.TokenTextbox ?? "", _view.SelectedEnvironment, _view.CheckRemember, ref errMsg))
                    _view.SetDialogResult(DialogResult.OK);
                else
                    _view.ShowMessage(string.IsNullOrEmpty(errMsg) ? Helper.Instance.GetResourceKey("SF_LOGIN_FAILED_MESSAGE") : errMsg,
                        _model.Caption, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                _view.Cursor = previous;
            }
        }

        public void OnCancel()
        {
            _view.SetDialogResult(DialogResult.Cancel);
        }

        internal DialogResult DialogResult { get { return _view.GetDialogResult(); } }
        internal string UsernameTextbox { get { return _view.UsernameTextbox; } }
        internal string PasswordTextbox { get { return _view.PasswordTextbox; } }
        internal string TokenTextbox { get { return _view.TokenTextbox; } }
        internal bool RememberMeCheckBox { get { return _view.CheckRemember; } }
        /// <summary>
        /// Unlike the properties around it, this comes from the model and not from the view.
        /// </summary>
        internal bool LoginSuccess { get { return _model.LoginSuccess; } }
        internal string SelectedEnvironment { get { return _view.SelectedEnvironment; } }
    }
}
