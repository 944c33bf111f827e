using System.Windows;

namespace NDUIApp.WPF.Views
{
    /// <summary>The custom CLI commands of the plan (CliCommandsViewModel); OK closes it with a true result.</summary>
    public partial class CliCommandsView : Window
    {
        public CliCommandsView()
        {
            InitializeComponent();
        }

        private void OkButton_OnClick(object sender, RoutedEventArgs e)
        {
            DialogResult = true;
        }
    }
}
