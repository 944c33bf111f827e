/*
 * Collects and checks the settings for storing attachments on an FTP or SFTP server. The
 * constructor builds a two-column form of captions and inputs, and the string properties read and
 * write those inputs directly. Validate is the only IUserControl member here that does any work:
 * it checks the required fields first and the password match second, and shows one message for
 * whichever fails.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using QuaraVo.ui.customizer;
using RenveRix.common;
using static RenveRix.common.Consts.CustomizerBase;

namespace SalesforceConnectorDesktopUtils.Customizer
{
    /// <summary>
    /// Settings of the FTP storage for attachments: server, credentials (entered twice), folder,
    /// FTP or SFTP, and the address the attachments are downloaded from.
    /// </summary>
    public class FTPUserControl : UserControl, IUserControl
    {
        /// <summary>
        /// Path passed to FormCustomizer.GetCustomizer when the validation message is shown.
        /// </summary>
        private readonly string _sysXmlPath;
        private readonly TextBox textBoxHost = new TextBox(), textBoxUsername = new TextBox(), textBoxPassword = new TextBox(),
            textBoxReEnteredPassword = new TextBox(), textBoxFolder = new TextBox(), textBoxDownloadURL = new TextBox(),
            textBoxAlternativeAliasPath = new TextBox();
        private readonly ComboBox comboBoxFtpType = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList };

        public FTPUserControl(string sysXmlPath)
        {
            _sysXmlPath = sysXmlPath;
            Size = new Size(380, 240);
            // The items are the names of the two Consts.FtpType values, so FtpType reads and
            // writes those names as strings. Index 0 makes FTP the starting choice.
            comboBoxFtpType.Items.AddRange(new object[] { Consts.FtpType.FTP.ToString(), Consts.FtpType.SFTP.ToString() });
            comboBoxFtpType.SelectedIndex = 0;
            // captions and boxes are parallel arrays of equal length. Row i sits 28 pixels below
            // row i-1. For example, Username (i = 2) gets its label at y 62 and its box at y 59.
            string[] captions = { "Type:", "Host:", "Username:", "Password:", "Re-enter password:", "Folder:", "Download URL:", "Alias path:" };
            Control[] boxes = { comboBoxFtpType, textBoxHost, textBoxUsername, textBoxPassword, textBoxReEnteredPassword, textBoxFolder, textBoxDownloadURL, textBoxAlternativeAliasPath };
            for (int i = 0; i < boxes.Length; i++)
            {
                Controls.Add(new Label { Text = captions[i], Location = new Point(3, 6 + 28 * i), AutoSize = true });
                boxes[i].Location = new Point(120, 3 + 28 * i);
                boxes[i].Width = 250;
                Controls.Add(boxes[i]);
            }
            textBoxPassword.UseSystemPasswordChar = textBoxReEnteredPassword.UseSystemPasswordChar = true;
        }

        /// <summary>
        /// The getter gives null when no item is selected.
        /// </summary>
        public string FtpType { get { return (string)comboBoxFtpType.SelectedItem; } set { comboBoxFtpType.SelectedItem = value; } }
        public string Host { get { return textBoxHost.Text; } set { textBoxHost.Text = value; } }
        public string Username { get { return textBoxUsername.Text; } set { textBoxUsername.Text = value; } }
        public string Password { get { return textBoxPassword.Text; } set { textBoxPassword.Text = value; } }
        public string ReEnteredPassword { get { return textBoxReEnteredPassword.Text; } set { textBoxReEnteredPassword.Text = value; } }
        public string Folder { get { return textBoxFolder.Text; } set { textBoxFolder.Text = value; } }
        public string DownloadURL { get { return textBoxDownloadURL.Text; } set { textBoxDownloadURL.Text = value; } }
        public string AlternativeAliasPath { get { return textBoxAlternativeAliasPath.Text; } set { textBoxAlternativeAliasPath.Text = value; } }

        /// <summary>
        /// Host, user name and password are required, and the two passwords must match.
        /// </summary>
        public bool Validate()
        {
            bool valid = true;
            // The loop does not stop at the first empty box, so the check runs on all three before
            // the single message is shown.
            foreach (TextBox box in new[] { textBoxHost, textBoxUsername, textBoxPassword })
                if (!FormCustomizerBase.ValidteControlTextNotEmpty(box))
                    valid = false;
            if (!valid)
            {
                FormCustomizer.GetCustomizer(_sysXmlPath).ShowValidateMessage();
                return false;
            }
            // Reached only when all three fields are filled. The comparison is ordinal, so case
            // and spaces count.
            if (Password != ReEnteredPassword)
            {
                textBoxReEnteredPassword.BackColor = Helper.Instance.InvalidGridCellBackgroundColor;
                MessageBox.Show(this, "The passwords do not match.", "FTP", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return false;
            }
            return true;
        }

        /// <summary>
        /// These members do no work here and report success. No refresh button is offered.
        /// </summary>
        public bool Refresh() { return true; }
        public bool Show() { return true; }
        public bool Save() { return true; }
        public bool ShowRefreshButton { get { return false; } }
        public bool RefreshOnLoad { get { return false; } }
    }
}
