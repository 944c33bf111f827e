/*
 * A license notice window that closes itself when its OK button is clicked, and it passes an
 * optional title to the ElterixWindow base.
 */
using Solbetia.WpfControls.Base;
using System.Windows;

namespace Solbetia.WpfControls.Views.BomAnalyzer
{
    /// <summary>
    /// Interaction logic for BomAnalyzerLicenseWindow.xaml
    /// </summary>
    public partial class BomAnalyzerLicenseWindow : ElterixWindow
    {
        public BomAnalyzerLicenseWindow(string title = null) : base(title)
        {
            InitializeComponent();
        }

        private void ElterixOkButton_Click(object sender, RoutedEventArgs e)
        {
            // GetWindow returns the window that contains this element, and the null check avoids
            // closing nothing.
            var window = GetWindow(this);
            if (window != null) window.Close();
        }
    }
}
