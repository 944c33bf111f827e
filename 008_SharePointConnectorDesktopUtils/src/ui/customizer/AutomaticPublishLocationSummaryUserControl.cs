/*
 * Builds a read-only summary panel, exposing its value labels as public fields so callers can set
 * them.
 */
using System.Windows.Forms;

namespace SharePointConnectorDesktopUtils.ui.customizer
{
    public partial class AutomaticPublishLocationSummaryUserControl : UserControl
    {
        public AutomaticPublishLocationSummaryUserControl()
        {
            InitializeComponent();
        }
    }
}
