/*
 * Wraps a field device as a text box whose OnTextChanged enforces an optional length limit.
 */
using System.Windows.Forms;
using ElterixAPI;
using NreAPI;

namespace ELTERIX.GARNOVEX.Foundation.ExtensionMethods
{
    public static class TextBoxExtensions
    {
        public static TextBox AsTextBox(this Device textBox)
        {
            return new TextBox(textBox);
        }
        public static TextBox AsTextBox(this DeviceDecorator textBox)
        {
            return new TextBox(textBox);
        }
    }

    public class TextBox : Field
    {
        internal TextBox(Device textBox) : base(textBox) { }
        internal TextBox(DeviceDecorator textBox) : this(textBox.TheDevice) { }

        private enum ErrorType { NoError, AboveMaximum }

        /// <summary>
        /// Example: maxCharacters 5 with the text "abcdefgh" stores "abcde", shows a modal error
        /// dialog and returns false. When maxCharacters is null nothing is checked and true is
        /// returned. An empty or whitespace message is replaced by a default text that includes the
        /// limit.
        /// </summary>
        public bool OnTextChanged(int? maxCharacters = null, string maxErrorMessage = "")
        {
            bool isValid = true;
            ErrorType type = ErrorType.NoError;

            if (maxCharacters.HasValue && Value.ToString().Length > maxCharacters.Value)
            {
                isValid = false;
                type = ErrorType.AboveMaximum;
                Value = Value.ToString().Substring(0, maxCharacters.Value);
            }

            if (type == ErrorType.AboveMaximum)
            {
                MessageBox.Show(string.IsNullOrWhiteSpace(maxErrorMessage) ? "Number of entered characters is above the maximum: " + maxCharacters.Value : maxErrorMessage, "String Data Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }

            return isValid;
        }
    }
}
