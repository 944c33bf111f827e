using System.Diagnostics.CodeAnalysis;
using System.Windows;
using Solbetia.WpfControls.ViewModels.ValidateConfiguration;
using Solbetia.WpfControls.Base.Utils;
using Solbetia.WpfControls.Resources;

namespace Solbetia.WpfControls.Views.ValidateConfiguration
{
    /// <summary>
    /// Interaction logic for ValidateControl.xaml
    /// </summary>
    public partial class ValidateControl
    {
        /// <summary>
        /// Gets or sets the validate configuration view model.
        /// </summary>
        /// <value>
        /// The validate configuration view model.
        /// </value>
        public ValidateConfigurationVm ValidateConfigurationViewModel { get; set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="ValidateControl"/> class.
        /// </summary>
        public ValidateControl()
        {
            InitializeComponent();
            // The caption comes from the part's resources, whose class is internal and so is not
            // reachable from XAML's x:Static.
            ValidateAllButton.Content = Resource.IDS_VALIDATE_CAPTION;
            // Restores the saved column layout of the device grid when the control is built.
            GridSerializerUtils.LoadGridSerializationFromXml(ValidateDevicesGrid);
        }

        /// <summary>
        /// Stores the grid layout first, because CloseWindow disposes the grid. The view model is
        /// disposed last, after the window has closed.
        /// </summary>
        private void ButtonClose_OnClick(object sender, RoutedEventArgs e)
        {
            GridSerializerUtils.SaveGridSerializationToXml(ValidateDevicesGrid);
            CloseWindow();
            ValidateConfigurationViewModel.Dispose();
        }

        private void CloseWindow()
        {
            // Looks up the window from Parent rather than from this control.
            var window = Window.GetWindow(this.Parent);
            window?.Close();
            ValidateDevicesGrid.Dispose();
        }

        /// <summary>
        /// Lets the view model react after a single row's checkbox changes.
        /// </summary>
        private void SelectValidateDevice_OnClick(object sender, RoutedEventArgs e)
        {
            ValidateConfigurationViewModel.RefreshDeviceSelection();
        }

        /// <summary>
        /// The header checkbox is bound one way, so this click handler is what flips SelectAll on
        /// the view model.
        /// </summary>
        private void SelectAll_OnClick(object sender, RoutedEventArgs e)
        {
            ValidateConfigurationViewModel.SelectAll = !ValidateConfigurationViewModel.SelectAll;
        }
    }
}
