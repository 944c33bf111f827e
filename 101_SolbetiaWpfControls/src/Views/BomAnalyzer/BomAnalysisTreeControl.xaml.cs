/*
 * A tree control that, once loaded at runtime, hands its DevicesViewModel property to the
 * BomAnalysisTreeVm in its DataContext.
 */
using Solbetia.WpfControls.Base.Grids;
using Solbetia.WpfControls.ViewModels.BomAnalyzer;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;

namespace Solbetia.WpfControls.Views.BomAnalyzer
{
  /// <summary>
  /// Interaction logic for BomAnalysisTreeControl.xaml
  /// </summary>
  public partial class BomAnalysisTreeControl : UserControl
    {
        public BomAnalysisTreeControl()
        {
            InitializeComponent();
        }
        /// <summary>
        /// Read only in UserControl_Loaded, so it must be set before the control loads.
        /// </summary>
        public BomAnalyzerDeviceVm DevicesViewModel { get; set; }

        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
      // Skipped in the designer, where no real view model exists.
      if (DesignerProperties.GetIsInDesignMode(this)) return;

      var vm = DataContext as BomAnalysisTreeVm;
      if (vm == null) return;

            vm.DevicesViewModel = DevicesViewModel;

        }
    }
}
