using System;
using System.Drawing;
using System.Windows.Forms;
using RenveRix.common;

namespace QuaraVo.ui
{
    /// <summary>
    /// Asks for the password that protects a connector's system XML before its settings are
    /// opened. The XML keeps the password encrypted. A wrong password closes the dialog with
    /// Retry, so the caller can ask again.
    /// </summary>
    public class FormEnterPassword : Form
    {
        private readonly string _encryptedPassword;
        private readonly TextBox _textPassword = new TextBox();

        public FormEnterPassword(string encryptedPassword)
        {
            _encryptedPassword = encryptedPassword ?? "";
            Text = "Enter password";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = MinimizeBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new Size(320, 90);
            Controls.Add(new Label { Text = "The settings are protected. Password:", Location = new Point(12, 12), AutoSize = true });
            _textPassword.UseSystemPasswordChar = true;
            _textPassword.Location = new Point(12, 32);
            _textPassword.Width = 296;
            Button ok = new Button { Text = "OK", Location = new Point(152, 60) };
            Button cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel, Location = new Point(233, 60) };
            ok.Click += (s, e) =>
            {
                if (Check(_textPassword.Text))
                {
                    DialogResult = DialogResult.OK;
                    return;
                }
                MessageBox.Show(this, "The password is incorrect.", Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
                DialogResult = DialogResult.Retry;
            };
            AcceptButton = ok;
            CancelButton = cancel;
            Controls.AddRange(new Control[] { _textPassword, ok, cancel });
        }

        /// <summary>
        /// True once the entered password matched the stored one
        /// </summary>
        public bool PasswordsMatch { get; private set; }

        /// <summary>
        /// Compares a typed password with the stored one
        /// </summary>
        public bool Check(string password)
        {
            PasswordsMatch = !string.IsNullOrEmpty(password) && password == Helper.Instance.Decrypt(_encryptedPassword);
            return PasswordsMatch;
        }
    }
}
