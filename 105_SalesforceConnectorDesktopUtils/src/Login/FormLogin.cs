/*
 * Lays out four labelled input rows, a remember-me box and OK and Cancel buttons, and hands both
 * button clicks to the LoginPresenter set through Presenter. The presenter fills the fields
 * through the view properties and then calls ShowLoginDialog. That call blocks until
 * SetDialogResult assigns DialogResult, which closes the modal form. The result the caller sees is
 * kept in a separate field, so closing the window any other way reports Cancel.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace SalesforceConnectorDesktopUtils.Login
{
    /// <summary>
    /// The salesforce.com login dialog: environment, user name, password, security token and
    /// remember me. Its presenter checks the input and closes it.
    /// </summary>
    public class FormLogin : Form, ILoginView
    {
        /// <summary>
        /// DropDownList lets the user pick only from the Environments items and never type free
        /// text.
        /// </summary>
        private readonly ComboBox comboBoxEnvironment = new ComboBox { Name = "comboBoxEnvironment", DropDownStyle = ComboBoxStyle.DropDownList };
        private readonly TextBox textBoxUsername = new TextBox { Name = "textBoxUsername" };
        private readonly TextBox textBoxPassword = new TextBox { Name = "textBoxPassword", UseSystemPasswordChar = true };
        private readonly TextBox textBoxToken = new TextBox { Name = "textBoxToken" };
        private readonly CheckBox checkBoxRemember = new CheckBox { Name = "checkBoxRemember", Text = "Remember me", AutoSize = true };
        private readonly Button buttonOK = new Button { Name = "buttonOK", Text = "OK" };
        private LoginPresenter _presenter;
        /// <summary>
        /// Holds the result set through SetDialogResult; it stays None when the form is closed any
        /// other way.
        /// </summary>
        private DialogResult _result = DialogResult.None;

        public FormLogin()
        {
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = MinimizeBox = false;
            StartPosition = FormStartPosition.CenterScreen;
            ClientSize = new Size(380, 200);
            string[] captions = { "Environment:", "Username:", "Password:", "Security token:" };
            Control[] boxes = { comboBoxEnvironment, textBoxUsername, textBoxPassword, textBoxToken };
            // Rows are 30 pixels apart, and each label sits 3 pixels below its box so the text
            // lines up. For example, the password row (i = 2) puts its label at y 75 and its box
            // at y 72.
            for (int i = 0; i < boxes.Length; i++)
            {
                Controls.Add(new Label { Text = captions[i], Location = new Point(12, 15 + 30 * i), AutoSize = true });
                boxes[i].Location = new Point(120, 12 + 30 * i);
                boxes[i].Width = 248;
                Controls.Add(boxes[i]);
            }
            checkBoxRemember.Location = new Point(120, 132);
            buttonOK.Location = new Point(212, 164);
            Button cancel = new Button { Name = "buttonCancel", Text = "Cancel", Location = new Point(293, 164) };
            buttonOK.Click += (s, e) => _presenter.OnOK();
            cancel.Click += (s, e) => _presenter.OnCancel();
            // Pressing Enter runs the presenter's OK handler just as a click would.
            AcceptButton = buttonOK;
            Controls.AddRange(new Control[] { checkBoxRemember, buttonOK, cancel });
        }

        /// <summary>
        /// Resets the stored result so a reused form does not report the outcome of its previous
        /// showing.
        /// </summary>
        public void Init() { _result = DialogResult.None; }
        public LoginPresenter Presenter { set { _presenter = value; } }
        /// <summary>
        /// Replaces the whole list; a null list throws on ToArray.
        /// </summary>
        public List<string> Environments { set { comboBoxEnvironment.Items.Clear(); comboBoxEnvironment.Items.AddRange(value.ToArray()); } }
        /// <summary>
        /// Gives null when nothing is selected, since SelectedItem is then null.
        /// </summary>
        public string SelectedEnvironment { get { return comboBoxEnvironment.SelectedItem as string; } set { comboBoxEnvironment.SelectedItem = value; } }
        public bool CheckRemember { get { return checkBoxRemember.Checked; } set { checkBoxRemember.Checked = value; } }
        public string Caption { get { return Text; } set { Text = value; } }
        public string UsernameTextbox { get { return textBoxUsername.Text; } set { textBoxUsername.Text = value; } }
        public string PasswordTextbox { get { return textBoxPassword.Text; } set { textBoxPassword.Text = value; } }
        public string TokenTextbox { get { return textBoxToken.Text; } set { textBoxToken.Text = value; } }

        public void ShowMessage(string msg, string caption, MessageBoxButtons buttons, MessageBoxIcon icon)
        {
            MessageBox.Show(this, msg, caption, buttons, icon);
        }

        public void SetDialogResult(DialogResult dlgRes)
        {
            _result = dlgRes;
            // Assigning DialogResult on a modal form closes it, so this both records the result
            // and ends the dialog.
            DialogResult = dlgRes;
        }

        public DialogResult ShowLoginDialog()
        {
            ShowDialog();
            // Only the stored result counts. If nothing set it, as when the window is closed from
            // its title bar, it becomes Cancel.
            if (_result == DialogResult.None) _result = DialogResult.Cancel;
            return _result;
        }

        public DialogResult GetDialogResult() { return _result; }
    }
}
