/*
 * Window that lists replacement candidates. The given view model becomes the window's data
 * context, and the elements named source and target get its Source and Target parts. The button
 * closes the window.
 */
using System.Windows;
using Solbetia.WpfControls.ViewModels.RFReplacement;

namespace Solbetia.WpfControls.Views.RFReplacement
{
    /// <summary>
    /// Interaction logic for RFReplacementCandidates.xaml
    /// </summary>
    public partial class RFReplacementCandidates : Window
    {
        public RFReplacementCandidates()
        {
            InitializeComponent();
        }

        public RFReplacementCandidates(RFRepacementVM dc)
        {
            InitializeComponent();
            DataContext = dc;
            source.DataContext = dc.Source;
            target.DataContext = dc.Target;
        }

        private void Button_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }
    }
}
