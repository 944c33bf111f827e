/*
 * Guided-mode panel whose text boxes accept digits only and move focus to the next element when
 * Enter is released.
 */
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace PelreVo.Views
{
    /// <summary>
    /// Interaction logic for GuidedCtrl.xaml
    /// </summary>
    public partial class GuidedCtrl : UserControl
    {
        public GuidedCtrl()
        {
            InitializeComponent();
        }

        private void TextBox_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            e.Handled = true;
            var Regex = new Regex("[^0-9]");
            // Any character outside 0–9 matches, which marks the input handled so it never reaches
            // the box.
            e.Handled = Regex.IsMatch(e.Text);
        }

        private void TextBox_KeyUp(object sender, KeyEventArgs e)
        {
            if(e.Key != Key.Return)
            {
                return;
            }

            TextBox txb = sender as TextBox;
            if (txb == null)
            {
                return;
            }

            // Enter is acted on at key up, after the key is released.
            txb.MoveFocus(new TraversalRequest(FocusNavigationDirection.Next));
        }

        private void Button_Click(object sender, RoutedEventArgs e)
        {
        }
    }
}
