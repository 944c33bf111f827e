using System.Text.RegularExpressions;
using System.Windows.Controls;
using System.Windows.Input;

namespace PelreVo.Views
{
    /// <summary>
    /// Interaction logic for XAASSubscriptionCtrl.xaml
    /// </summary>
    public partial class XAASSubscriptionCtrl : UserControl
    {
        
        /// <summary>
        /// Initializes a new instance of the <see cref="XAASSubscriptionCtrl"/> class.
        /// </summary>
        public XAASSubscriptionCtrl()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// Handles the PreviewTextInput event of the TextBox control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="TextCompositionEventArgs"/> instance containing the event data.</param>
        private void TextBox_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            e.Handled = true;
            var regex = new Regex("[^0-9]");

            // Any non-digit rejects the whole input; unlike the shared TextBox style, no length
            // cap applies here.
            e.Handled = regex.IsMatch(e.Text);    
        }

        /// <summary>
        /// Handles the KeyUp event of the TextBox control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="KeyEventArgs"/> instance containing the event data.</param>
        private void TextBox_KeyUp(object sender, KeyEventArgs e)
        {
            // Key.Return is the same value as Key.Enter; every other key leaves focus where it is.
            if (e.Key != Key.Return)
            {
                return; 
            }
            var txtBox = sender as TextBox;
            // Moves to the next control in tab order; a sender that is not a TextBox is ignored.
            txtBox?.MoveFocus(new TraversalRequest(FocusNavigationDirection.Next)); 
        }
    }
}
