using System.Windows;

namespace NDUIApp.WPF.Views
{
    /// <summary>A yes/no question (CustomMessageBoxViewModel.Message); Yes closes it with a true result.</summary>
    public partial class CustomMessageBoxView : Window
    {
        public CustomMessageBoxView()
        {
            InitializeComponent();
        }

        private void YesButton_OnClick(object sender, RoutedEventArgs e)
        {
            DialogResult = true;
        }
    }
}
