using DevExpress.Xpf.Editors;
using System.Windows;

namespace Solbetia.Client.Controls
{
    public class ELTERIXTextEdit : TextEdit
    {
        static ELTERIXTextEdit()
        {
            // Points the default style key at this type so the theme's style for ELTERIXTextEdit
            // is used.
            DefaultStyleKeyProperty.OverrideMetadata(typeof(ELTERIXTextEdit), 
                new FrameworkPropertyMetadata(typeof(ELTERIXTextEdit)));
        }
    }
}
