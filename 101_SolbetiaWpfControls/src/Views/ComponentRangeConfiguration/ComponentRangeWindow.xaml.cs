/*
 * Dialog for entering a component quantity, with the view model serving as the DataContext. The
 * add button closes the window only after the view model reports a valid quantity.
 */
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Controls;
using Solbetia.WpfControls.Base;
using Solbetia.WpfControls.ViewModels.ComponentRangeConfiguration;

namespace Solbetia.WpfControls.Views.ComponentRangeConfiguration
{
    /// <summary>
    /// Interaction logic for ComponentRangeWindow.xaml
    /// </summary>
    public partial class ComponentRangeWindow : ElterixWindow
    {
        #region Constructor
        public ComponentRangeWindow(ComponentRangeVm vm, string title = null) : base(title)
        {
            InitializeComponent();
            DataContext = ViewModel = vm;
        }
        #endregion

        #region Properties

        private ComponentRangeVm ViewModel
        {
            get;
        }

        #endregion
        #region UI events
        private void AddButton_Click(object sender, RoutedEventArgs e)
        {
            // Cancelled is cleared only once the quantity is valid, so a window left open on an
            // invalid quantity is still treated as cancelled.
            if (ViewModel.IsValidQuantity())
            {
                ViewModel.Cancelled = false;
                CloseWindow();
            }
        }

        private void QuantityField_TextChanged(object sender, TextChangedEventArgs e)
        {
            // Any character outside 0-9 resets the quantity, so "12a" or "-5" trigger
            // ResetQuantity, while "12" and an empty field do not.
            if (Regex.IsMatch(QuantityField.Text, "[^0-9]"))
                ViewModel.ResetQuantity();
        }
        #endregion

        #region Private methods
        /// <summary>
        /// Being virtual, this can be overridden to change how the dialog closes; AddButton_Click
        /// calls it after clearing Cancelled.
        /// </summary>
        protected virtual void CloseWindow()
        {
            Window window = Window.GetWindow(this);
            window?.Close();
        }
        #endregion
    }
}
