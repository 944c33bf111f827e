/*
 * Shows a report tab control in a dialog: the constructor builds the designer panel, then fills it
 * with a new tab control and applies its appearance.
 */
using System.Windows.Forms;
using Infragistics.Win;
using Infragistics.Win.UltraWinTabControl;

namespace EADGUI
{
    public partial class ReportsDialog : Form
    {
        private NDReportsTab _reportControl;

        #region constructors
        public ReportsDialog()
        {
            InitializeComponent();
            // Must run after InitializeComponent, because it adds to panel1, which is still null
            // before then.
            CustomizeForm();
        }

        private void CustomizeForm()
        {
            _reportControl = new NDReportsTab(true);
            panel1.Controls.Add(_reportControl);
            _reportControl.Dock = DockStyle.Fill;
            _reportControl.Show();
            _reportControl.InitializeAppearance();
        }

        public bool IsLoaded()
        {
            // Reads a static flag, so the result describes the tab class as a whole rather than
            // this dialog's own control.
            return NDReportsTab.IsLoaded;
        }

        #endregion constructors

    }
}
