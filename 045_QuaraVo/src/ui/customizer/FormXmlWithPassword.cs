/*
 * Both boxes start with the current password, so pressing OK without typing keeps it. The dialog
 * closes with OK only when the two texts are equal; otherwise it warns and stays open. The caller
 * reads Password after OK.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace QuaraVo.ui.customizer
{
    /// <summary>
    /// Asks for the password that protects the generated system XML, entered twice. An empty
    /// password removes the protection.
    /// </summary>
    public class FormXmlWithPassword : Form
    {
        private readonly TextBox _textPassword = new TextBox();
        private readonly TextBox _textConfirm = new TextBox();

        public FormXmlWithPassword(string password)
        {
            Text = "Protect with password";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = MinimizeBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new Size(320, 120);
            _textPassword.UseSystemPasswordChar = _textConfirm.UseSystemPasswordChar = true;
            // Null becomes empty text, so both boxes start equal.
            _textPassword.Text = _textConfirm.Text = password ?? "";
            _textPassword.Location = new Point(120, 12);
            _textConfirm.Location = new Point(120, 42);
            _textPassword.Width = _textConfirm.Width = 188;
            Label l1 = new Label { Text = "Password:", Location = new Point(12, 15), AutoSize = true };
            Label l2 = new Label { Text = "Confirm password:", Location = new Point(12, 45), AutoSize = true };
            // OK has no DialogResult of its own, so the form stays open until the match check sets
            // one.
            Button ok = new Button { Text = "OK", Location = new Point(152, 84) };
            Button cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel, Location = new Point(233, 84) };
            ok.Click += (s, e) =>
            {
                // The comparison is exact and case-sensitive; two empty boxes match.
                if (_textPassword.Text != _textConfirm.Text)
                {
                    MessageBox.Show(this, "The passwords do not match.", Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }
                DialogResult = DialogResult.OK;
            };
            AcceptButton = ok;
            CancelButton = cancel;
            Controls.AddRange(new Control[] { l1, _textPassword, l2, _textConfirm, ok, cancel });
        }

        /// <summary>
        /// After OK this equals the confirmation text as well.
        /// </summary>
        public string Password
        {
            get { return _textPassword.Text; }
        }
    }
}
