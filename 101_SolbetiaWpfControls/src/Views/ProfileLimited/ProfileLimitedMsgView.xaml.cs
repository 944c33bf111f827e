/*
 * A window that shows a message and closes when its button is clicked.
 */
using System.Windows;

namespace Solbetia.WpfControls.Views.ProfileLimited
{
    /// <summary>
    /// Interaction logic for ProfileLimitedMsgView.xaml
    /// </summary>
    public partial class ProfileLimitedMsgView : Window
    {
        public ProfileLimitedMsgView()
        {
            InitializeComponent();
        }
        /// <summary>
        /// Closes the window and takes no other action.
        /// </summary>
        private void Button_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }
    }
}
