/*
 * A caller of ShowDialog gets one of three results from the buttons: Retry, OK for editing a local
 * copy, or Cancel. The label explains these three choices to the user.
 */
using System.Drawing;
using System.Windows.Forms;

namespace SharePointConnectorDesktopUtils.ui
{
    /// <summary>
    /// Shown when a check-out cannot reach SharePoint: Retry tries again, Edit Locally (OK) opens
    /// a local copy to be checked in later, Cancel gives up.
    /// </summary>
    public class SharePointCheckOutNoConnectionErrorMessage : Form
    {
        public SharePointCheckOutNoConnectionErrorMessage()
        {
            Text = "Solbetia adapter for SharePoint";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = MinimizeBox = false;
            StartPosition = FormStartPosition.CenterScreen;
            ClientSize = new Size(420, 110);
            Controls.Add(new Label
            {
                AutoSize = false, Location = new Point(12, 12), Size = new Size(396, 52),
                Text = "Connection to SharePoint server failed.\nYou may check your network connection and Retry, Edit a local copy of the file and check it in later or Cancel."
            });
            Button retry = new Button { Text = "Retry", DialogResult = DialogResult.Retry, Location = new Point(171, 76) };
            // Edit Locally reports DialogResult.OK rather than a value of its own, so an OK result
            // means the user chose the local copy.
            Button local = new Button { Text = "Edit Locally", DialogResult = DialogResult.OK, Location = new Point(252, 76) };
            Button cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel, Location = new Point(333, 76) };
            // Enter triggers Retry, not Edit Locally, so the default action is to try the
            // connection again.
            AcceptButton = retry;
            // Escape ends the dialog with Cancel.
            CancelButton = cancel;
            Controls.AddRange(new Control[] { retry, local, cancel });
        }
    }
}
