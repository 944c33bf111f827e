using System.Drawing;
using System.Windows.Forms;

namespace SalesforceConnectorDesktopUtils.Customizer
{
    /// <summary>
    /// The borderless window that follows the mouse while a report column is dragged onto a
    /// Salesforce field in the custom line-item mapping.
    /// </summary>
    public class FormFlyingColumn : Form
    {
        public Label LabelColumn = new Label { Dock = DockStyle.Fill, TextAlign = ContentAlignment.MiddleCenter };

        public FormFlyingColumn()
        {
            FormBorderStyle = FormBorderStyle.None;
            ShowInTaskbar = false;
            TopMost = true;
            StartPosition = FormStartPosition.Manual;
            Size = new Size(150, 24);
            BackColor = SystemColors.Info;
            Controls.Add(LabelColumn);
        }
    }
}
