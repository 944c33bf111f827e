/*
 * Extension methods that place text on the clipboard under the "Text" format from either a user
 * control or a window; null or empty text leaves the clipboard unchanged.
 */
using System.Windows.Controls;
using System.Windows;
namespace Solbetia.WpfControls.Views
{
    public static class SolbetiaUserControl
    {
        public static void Copy(this UserControl control, string copiedText)
        {
            if (string.IsNullOrEmpty(copiedText)) return;
            Clipboard.SetData("Text", copiedText);
        }

        public static void Copy(this Window control, string copiedText)
        {
            if (string.IsNullOrEmpty(copiedText)) return;
            Clipboard.SetData("Text", copiedText);
        }
    }
}
