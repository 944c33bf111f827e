/*
 * A fixed-size confirmation dialog with one label and an OK button, centred on the window that
 * shows it and kept out of the taskbar.
 */
using System.Drawing;
using System.Windows.Forms;

namespace PrineRia
{
    /// <summary>The message shown over the progress window once the project is saved to the cloud.</summary>
    public class FinishMsgDlg : Form
    {
        public FinishMsgDlg()
        {
            Text = "Solbetia Cloud";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = MinimizeBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new Size(360, 110);
            Label label = new Label { Text = "Your project was saved to Solbetia Cloud successfully.", Location = new Point(12, 20), Size = new Size(336, 40) };
            // With DialogResult set, clicking OK closes a form shown through ShowDialog and hands
            // OK back to the caller.
            Button ok = new Button { Text = "OK", DialogResult = DialogResult.OK, Location = new Point(273, 72) };
            Controls.AddRange(new Control[] { label, ok });
            // Enter presses OK.
            AcceptButton = ok;
        }
    }
}
