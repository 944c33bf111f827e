/*
 * Project and template lists for the open dialog. On load and on a browse mouse event, the control
 * registers itself as the view model's Control. Releasing the left button on either list forwards
 * the current selection to SelectProjectEvent.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Solbetia.WpfControls.ViewModels.DxOpenWindow;
using DevExpress.Xpf.Grid;
using Solbetia.WpfControls.Base.Grids;

namespace Solbetia.WpfControls.Views.DxOpenWindow
{
    /// <summary>
    /// Interaction logic for DxOpenDataControl.xaml
    /// </summary>
    public partial class DxOpenDataControl : UserControl
    {
        public DxOpenDataControl()
        {
            InitializeComponent();
        }

        public DxOpenProjectVm DxOpenViewModel { get; set; }
        /// <summary>
        /// DxOpenViewModel must be assigned before Loaded fires, because it is dereferenced here
        /// without a null check; DxOpenWindow sets it in its constructor.
        /// </summary>
        private void FrameworkElement_OnLoaded(object sender, RoutedEventArgs e)
        {
            DxOpenViewModel.Control = this;
        }

        private void SelectProjectBrowseEvent(object sender, MouseButtonEventArgs e)
        {
            DxOpenViewModel.Control = this;
        }

        private void SelectProject_OnMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            if (DxOpenViewModel?.SelectedProject != null)
                DxOpenViewModel.SelectProjectEvent(DxOpenViewModel.SelectedProject, false);
        }

        /// <summary>
        /// This follows the same path as the project list, but the template selection is passed
        /// with true instead of false; nothing is sent when no item is selected or no view model is
        /// set.
        /// </summary>
        private void SelectTemplate_OnMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            if (DxOpenViewModel?.SelectedTemplate != null)
                DxOpenViewModel.SelectProjectEvent(DxOpenViewModel.SelectedTemplate, true);
        }
    }
}
