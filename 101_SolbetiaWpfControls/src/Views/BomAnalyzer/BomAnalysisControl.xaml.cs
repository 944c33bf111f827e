/*
 * Hosts an analysis tree control and a details control, and wires both to view models that are
 * supplied after construction.
 */
using System.Windows.Controls;
using Solbetia.WpfControls.ViewModels.BomAnalyzer;

namespace Solbetia.WpfControls.Views.BomAnalyzer
{
    /// <summary>
    /// Interaction logic for BomAnalysisControl.xaml
    /// </summary>
    public partial class BomAnalysisControl : UserControl
    {
        public BomAnalysisControl()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The device view model is shared: it is both the details control's data context and the
        /// tree control's DevicesViewModel.
        /// </summary>
        public void SetDataContext(BomAnalysisTreeVm analsisTreeVm, BomAnalyzerDeviceVm analysisDataVm)
        {
            AnalsisTreeControl.DataContext = analsisTreeVm;
            AnalsisTreeControl.DevicesViewModel = analysisDataVm;

            AnalsisDetailsControl.DataContext = analysisDataVm;
        }
    }
}
