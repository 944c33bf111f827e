using System.Windows;
using DevExpress.Xpf.Editors;

namespace Solbetia.Client.Controls
{
    public class ELTERIXComboBox : ComboBoxEdit
    {
        static ELTERIXComboBox()
        {
            // Points the default style key at this type so the theme's style for ELTERIXComboBox
            // is used.
            DefaultStyleKeyProperty.OverrideMetadata(typeof(ELTERIXComboBox),
                new FrameworkPropertyMetadata(typeof(ELTERIXComboBox)));
        }
    }
}
