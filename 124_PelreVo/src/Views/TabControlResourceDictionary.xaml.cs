using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media.Effects;

namespace PelreVo.Views
{
    public partial class TabControlResourceDictionary : ResourceDictionary
    {
        /// <summary>
        /// Eight digits (at most 99,999,999) always fit in an Int32.
        /// </summary>
        private const int NumericMaxLength = 8;
        public TabControlResourceDictionary()
        {
            InitializeComponent();
        }

        public void TextBox_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            e.Handled = true;
            var regex = new Regex("[^0-9]");

            // Any non-digit character rejects the whole composition.
            e.Handled = regex.IsMatch(e.Text);

            // This runs before the typed character is inserted, so input that would exceed the limit is rejected
            // and text that is already too long is trimmed as it stands.
            if (((System.Windows.Controls.TextBox)sender).Text.Length - ((System.Windows.Controls.TextBox)sender).SelectionLength + e.Text.Length > NumericMaxLength)
            {
                e.Handled = true;
            }
            if (((System.Windows.Controls.TextBox)sender).Text.Length > NumericMaxLength)
            {
                ((System.Windows.Controls.TextBox)sender).Text = ((System.Windows.Controls.TextBox)sender).Text.Substring(0, NumericMaxLength);
            }
        }
    }
}
