/*
 * Hosts a BomMainControl and hands it the summary, tree and device view models during
 * construction.
 */
using Solbetia.WpfControls.Base;
using Solbetia.WpfControls.ViewModels.BomAnalyzer;

namespace Solbetia.WpfControls.Views.BomAnalyzer
{
  /// <summary>
  /// Interaction logic for BomAnalyzerWindow.xaml
  /// </summary>
  public partial class BomAnalyzerWindow : ElterixWindow
    {
        /// <summary>
        /// This constructor does not call InitializeComponent, so the XAML content, including
        /// BomMainControl, is not loaded.
        /// </summary>
        public BomAnalyzerWindow()
        {

        }
        public BomAnalyzerWindow(BomSummaryVm summaryVm, BomAnalysisTreeVm AnalysisTreeVm, BomAnalyzerDeviceVm AnalysisDataVm, string title = null) : base(title)
        {
            InitializeComponent();
            BomMainControl.SetVm(summaryVm, AnalysisTreeVm, AnalysisDataVm);
        }
    }
}
