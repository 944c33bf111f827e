/*
 * Builds the About dialog entirely in code: a fixed, non-resizable box centred on its owner,
 * showing the bold program title, the engine version passed in, and one OK button.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace EADGUI
{
    /// <summary>
    /// Help > About: the program's name and the discovery engine's version.
    /// </summary>
    public class AboutWindow : Form
    {
        public AboutWindow(string version)
        {
            Text = "About " + Main.DISCOVERY_TITLE;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new Size(320, 130);

            // The bold font is derived from the form's own font, so it keeps the same face and
            // size.
            Label title = new Label { Text = Main.DISCOVERY_TITLE, Font = new Font(Font, FontStyle.Bold), AutoSize = true, Location = new Point(16, 16) };
            Label versionLabel = new Label { Name = "versionLabel", Text = "Engine version " + version, AutoSize = true, Location = new Point(16, 44) };
            Button ok = new Button { Text = "OK", DialogResult = DialogResult.OK, Location = new Point(228, 90), Size = new Size(75, 23) };
            Controls.AddRange(new Control[] { title, versionLabel, ok });
            // Since OK is both the accept and the cancel button, Enter and Esc each close the
            // dialog with DialogResult.OK.
            AcceptButton = ok;
            CancelButton = ok;
        }
    }
}
