/*
 * A dialog for a CustomerInfoVm that edits it through bindings, where Save and Cancel set
 * DialogResult, so ShowDialog returns true or false. Typed text is filtered by a shared number
 * check.
 */
using Solbetia.WpfControls.Base;
using Solbetia.WpfControls.Utils;
using Solbetia.WpfControls.ViewModels.BomAnalyzer;
using System.Windows;
using System.Windows.Input;

namespace Solbetia.WpfControls.Views.BomAnalyzer
{
    public partial class CustomerInfoWindow : ElterixWindow
    {
        public CustomerInfoWindow(CustomerInfoVm customerInfoVm, string title = null) : base(title)
        {
            InitializeComponent();
            DataContext = customerInfoVm;
        }

        private void SaveBtn_Click(object sender, RoutedEventArgs e)
        {
            // DialogResult can only be set on a window opened with ShowDialog.
            DialogResult = true;
            Close();
        }

        private void CancelBtn_Click(object sender, RoutedEventArgs e)
        {
            DialogResult = false;
            Close();
        }

        private void NumberValidationTextBox(object sender, TextCompositionEventArgs e)
        {
            // Setting Handled to true drops the typed text, and the shared helper decides which
            // input is rejected.
            e.Handled = WpfControls.Utils.Utils.NumberValidationTextBox(sender, e);
        }
    }
}
