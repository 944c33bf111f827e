/*
 * Builds a fixed-size sign-in dialog in code, with four labelled text boxes in rows 30 pixels
 * apart, a remember check box, and OK and Cancel buttons. The constructor fills the site box from
 * the given address and the user and domain boxes from the context's stored credentials, and
 * leaves the password empty. OK closes the dialog only when the site box holds non-blank text, and
 * the caller then reads the boxes back through the properties.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using RenveRix.common;

namespace SharePointConnector
{
    /// <summary>
    /// The SharePoint sign-in dialog: site address, user name, password and domain, and whether
    /// to remember them. Empty user, password and domain mean the Windows credentials.
    /// </summary>
    public class FormLogin : Form
    {
        private readonly TextBox _textSite = new TextBox();
        private readonly TextBox _textUser = new TextBox();
        private readonly TextBox _textPassword = new TextBox();
        private readonly TextBox _textDomain = new TextBox();
        private readonly CheckBox _checkRemember = new CheckBox();

        public FormLogin(Context ctx, string sharePointUrl)
        {
            Text = "Solbetia adapter for SharePoint - Login";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = MinimizeBox = false;
            StartPosition = FormStartPosition.CenterScreen;
            ClientSize = new Size(400, 210);

            string[] labels = { "SharePoint site:", "Username:", "Password:", "Domain:" };
            TextBox[] boxes = { _textSite, _textUser, _textPassword, _textDomain };
            for (int i = 0; i < boxes.Length; i++)
            {
                // Each label sits 3 pixels lower than its box so the text lines up. For example,
                // the domain row (i = 3) puts its label at y 105 and its box at y 102.
                Controls.Add(new Label { Text = labels[i], Location = new Point(12, 15 + 30 * i), AutoSize = true });
                boxes[i].Location = new Point(120, 12 + 30 * i);
                boxes[i].Width = 268;
                Controls.Add(boxes[i]);
            }
            _textPassword.UseSystemPasswordChar = true;
            _textSite.Text = sharePointUrl ?? "";
            if (ctx != null && ctx.Credentials != null)
            {
                _textUser.Text = ctx.Credentials.Username ?? "";
                _textDomain.Text = ctx.Credentials.Domain ?? "";
            }
            _checkRemember.Text = "Remember me";
            // At y 132 the check box sits in the row just below the domain box.
            _checkRemember.Location = new Point(120, 132);
            _checkRemember.AutoSize = true;
            Controls.Add(_checkRemember);

            Button ok = new Button { Text = "OK", Location = new Point(232, 172) };
            Button cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel, Location = new Point(313, 172) };
            // OK has no DialogResult of its own, so it closes the dialog only when this handler
            // sets one. A blank site shows a warning and leaves the dialog open.
            ok.Click += (s, e) =>
            {
                if (string.IsNullOrEmpty(_textSite.Text.Trim()))
                {
                    MessageBox.Show(this, "Please enter the SharePoint site address.", Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }
                DialogResult = DialogResult.OK;
            };
            // Enter runs OK's click, including the site check. Escape closes the dialog through
            // Cancel's preset DialogResult.
            AcceptButton = ok;
            CancelButton = cancel;
            Controls.Add(ok);
            Controls.Add(cancel);
        }

        /// <summary>
        /// Only the site is trimmed, so spaces around the address are dropped on read. The setter
        /// stores the value as given.
        /// </summary>
        public string SharePointSiteURL { get { return _textSite.Text.Trim(); } set { _textSite.Text = value; } }
        public string Username { get { return _textUser.Text; } set { _textUser.Text = value; } }
        public string Password { get { return _textPassword.Text; } set { _textPassword.Text = value; } }
        public string Domain { get { return _textDomain.Text; } set { _textDomain.Text = value; } }
        public bool RememberMe { get { return _checkRemember.Checked; } set { _checkRemember.Checked = value; } }

        /// <summary>
        /// True unless user name, password and domain are all given: the Windows credentials are used
        /// </summary>
        public bool IsDefaultCredentials
        {
            // These values are not trimmed, so a field holding only spaces counts as given.
            get { return string.IsNullOrEmpty(Username) || string.IsNullOrEmpty(Password) || string.IsNullOrEmpty(Domain); }
        }
    }
}
