/*
 * A modal plain-text editor: callers fill the RichTextBox named EditBox with SetText, optionally
 * lock it with SetIsReadOnly, show the window, then read IsOK and GetText after it closes. The
 * rich document is flattened back to a plain string, and the single line break that the document
 * adds at the end is stripped.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;

namespace Solbetia.WpfControls.Views.Attributes
{
  /// <summary>
  /// Interaction logic for AttributeValueEditor.xaml
  /// </summary>
  public partial class AttributeValueEditor : Window
    {
        public AttributeValueEditor()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Becomes true only through Button_Click and false through Button_Click1, so callers read
        /// it after ShowDialog returns to tell confirm from cancel.
        /// </summary>
        public bool IsOK { get; private set; }

        public void SetText(string text)
        {
            var editBox = FindName("EditBox") as RichTextBox;
            if (editBox != null)
            {
                // Clearing first makes repeated calls replace the text instead of appending to it,
                // and a null text leaves the box empty.
                editBox.Document.Blocks.Clear();
                if (text!=null)
                    editBox.Document.Blocks.Add(new Paragraph(new Run(text)));
            }
        }
        public string GetText()
        {
            var editBox = FindName("EditBox") as RichTextBox;
            if (editBox == null)
                return null;

            // The range spans the whole document, so its Text ends with a line break after the
            // last paragraph, which RemoveExtraRow takes off.
            var textRange = new TextRange(editBox.Document.ContentStart, editBox.Document.ContentEnd);
            var ret = textRange.Text;
            RemoveExtraRow(ref ret);
            return ret;
        }

        public void SetIsReadOnly(bool flag)
        {
            var editBox = FindName("EditBox") as RichTextBox;
            if (editBox != null)
            {
                editBox.IsReadOnly = flag;
            }

        }

        /// <summary>
        /// Removes at most one trailing break, for example "abc\r\n" becomes "abc" and "abc\n"
        /// becomes "abc", but "abc\r\n\r\n" only becomes "abc\r\n".
        /// </summary>
        private static void RemoveExtraRow(ref string ret)
        {
            if (ret == null) return;
            var len = ret.Length;
            if (len >= 2 && (ret.LastIndexOf("\r\n") == len - 2 || ret.LastIndexOf("\n\r") == len - 2))
            {
                ret = ret.Substring(0, ret.Length - 2);
            }
            else if(ret!=null && len>=1 && (ret[len - 1]=='\n'|| ret[len - 1] == '\r'))
            {
                ret = ret.Substring(0, len - 1);
            }
        }

        private void Button_Click(object sender, RoutedEventArgs e)
        {
            IsOK = true;
            Close();
        }


        private void Button_Click1(object sender, RoutedEventArgs e)
        {
            IsOK = false;
            Close();
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            // The caret moves to the end only when editing is allowed, but focus is given in both
            // cases.
            if (!EditBox.IsReadOnly) EditBox.CaretPosition = EditBox.CaretPosition.DocumentEnd;
            EditBox.Focus();
        }
    }
}
