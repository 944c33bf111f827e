using System.Drawing;
using System.Windows.Forms;

namespace SharePointConnectorDesktopUtils.ui.customizer
{
    /// <summary>
    /// Read-only summary of the manual publish mode: the landing page the user browses from. The
    /// value label is public so the summary screen can fill it.
    /// </summary>
    public class ManualPublishLocationSummaryUserControl : UserControl
    {
        public Label labelLandingPageValue = new Label();

        public ManualPublishLocationSummaryUserControl()
        {
            Size = new Size(560, 60);
            Controls.Add(new Label { Text = "Publish location:", Location = new Point(3, 6), AutoSize = true });
            Controls.Add(new Label { Text = "Manual", Location = new Point(120, 6), AutoSize = true });
            Controls.Add(new Label { Text = "Landing page:", Location = new Point(3, 28), AutoSize = true });
            labelLandingPageValue.Name = "labelLandingPageValue";
            labelLandingPageValue.Location = new Point(120, 28);
            labelLandingPageValue.AutoSize = true;
            Controls.Add(labelLandingPageValue);
        }
    }
}
