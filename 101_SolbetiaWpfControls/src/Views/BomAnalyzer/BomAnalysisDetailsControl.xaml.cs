using System.ComponentModel;
using System.Diagnostics;
using System.Windows.Controls;
using System.Windows.Navigation;
using JalreTix;
using Solbetia.WpfControls.Resources;

namespace Solbetia.WpfControls.Views.BomAnalyzer
{
    /// <summary>
    /// Interaction logic for BomAnalysisDetailsControl.xaml
    /// </summary>
    public partial class BomAnalysisDetailsControl : UserControl
    {
        #region Constructor
        public BomAnalysisDetailsControl()
        {
            InitializeComponent();
        }
        #endregion

        #region event handlers
        private void Hyperlink_RequestNavigate(object sender, RequestNavigateEventArgs e)
        {
            // The Process.Start methods will fail w/ InvalidOperationException if called at design time.
            if (DesignerProperties.GetIsInDesignMode(this))
                return;

            // The whole launch is wrapped so that a link that cannot be opened is logged instead
            // of crashing the UI.
            try
            {
                // Process.Start methods will fail w/ InvalidOperationException if called at design time.
                if (DesignerProperties.GetIsInDesignMode(this))
                    return;

                Process.Start(new ProcessStartInfo(e.Uri.AbsoluteUri));
                // Marked handled only after a successful launch, so the event is not handled a
                // second time.
                e.Handled = true;
            }
            catch
            {
                // Any exception is logged with the failing address and then ignored.
                ElterixLogger.Instance.DefaultLogger.WriteError(nameof(BomAnalyzer) + "." + nameof(Hyperlink_RequestNavigate) + " - " + string.Format(Resource.IDS_BOM_ANALYZER_HYPERLINK_FAILED, e.Uri.AbsoluteUri));
            }
        }
        #endregion
    }
}
