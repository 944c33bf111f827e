/*
 * Builds a fixed-size question dialog entirely in code: a message label, an optional question icon
 * that pushes the label right, and two or three buttons lined up from the right edge. Each button
 * carries a DialogResult, so clicking one closes the form with that result.
 */
using System.Drawing;
using System.Windows.Forms;

namespace QuaraVo.ui
{
    /// <summary>
    /// A question box with its own button texts and no close box, so the user has to pick one of
    /// the buttons: the first answers Yes, the second No, the third (Yes_No_Cancel only) Cancel.
    /// </summary>
    public class CustomQuestionMessageBoxWithoutCloseButton : Form
    {
        public enum Mode { Yes_No, Yes_No_Cancel, Question }

        public CustomQuestionMessageBoxWithoutCloseButton(Form owner, string caption, string message, Mode mode,
            string yesText = "Yes", string noText = "No", string cancelText = "Cancel", bool topMost = false)
        {
            Owner = owner;
            TopMost = topMost;
            Text = caption;
            ControlBox = false;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            ShowInTaskbar = false;
            StartPosition = owner == null ? FormStartPosition.CenterScreen : FormStartPosition.CenterParent;
            ClientSize = new Size(460, 170);

            // The icon sits at x 12 and is 32 wide, so in Question mode the label starts at 56.
            // Its width of 448 minus left keeps its right edge 12 px inside the 460 client width.
            int left = 12;
            if (mode == Mode.Question)
            {
                Controls.Add(new PictureBox { Image = SystemIcons.Question.ToBitmap(), Location = new Point(12, 12), Size = new Size(32, 32) });
                left = 56;
            }
            Controls.Add(new Label { Text = message, Location = new Point(left, 12), Size = new Size(448 - left, 110) });

            var buttons = new System.Collections.Generic.List<Button>
            {
                new Button { Text = yesText, DialogResult = DialogResult.Yes, AutoSize = true },
                new Button { Text = noText, DialogResult = DialogResult.No, AutoSize = true }
            };
            if (mode == Mode.Yes_No_Cancel)
                buttons.Add(new Button { Text = cancelText, DialogResult = DialogResult.Cancel, AutoSize = true });
            // Buttons are placed right to left, starting at 448 and stepping 90 each. With three
            // buttons, Cancel lands at 358, No at 268 and Yes at 178; with two, No is at 358 and
            // Yes at 268.
            int x = ClientSize.Width - 12;
            for (int i = buttons.Count - 1; i >= 0; i--)
            {
                x -= 90;
                buttons[i].Location = new Point(x, 132);
                Controls.Add(buttons[i]);
            }
            // Enter picks the first button, which answers Yes.
            AcceptButton = buttons[0];
        }
    }
}
