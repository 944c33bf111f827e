/*
 * Declares the login window a presenter works through: it fills the environment choices, then
 * reads and writes the selection, remember flag, caption, username, password and token fields.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace SalesforceConnectorDesktopUtils.Login
{
    public interface ILoginView
    {
        void Init();
        LoginPresenter Presenter { set; }

        /// <summary>
        /// The list can only be set, so which environment is selected is read back through
        /// SelectedEnvironment.
        /// </summary>
        List<String> Environments { set; }
        String SelectedEnvironment { get; set; }

        void ShowMessage(String msg, String caption, MessageBoxButtons buttons, MessageBoxIcon icon);
        bool CheckRemember { get; set; }        
        String Caption { get; set; }
        String UsernameTextbox { get; set; }
        String PasswordTextbox { get; set; }
        String TokenTextbox { get; set; }
        Cursor Cursor { set; get; }

        /// <summary>
        /// The dialog outcome can be set here, returned by ShowLoginDialog, or read back with
        /// GetDialogResult.
        /// </summary>
        void SetDialogResult(DialogResult dlgRes);
        DialogResult ShowLoginDialog();
        DialogResult GetDialogResult();
    }
}
