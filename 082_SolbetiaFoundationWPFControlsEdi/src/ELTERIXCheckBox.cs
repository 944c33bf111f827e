/*
 * Derives from DevExpress CheckEdit with an empty body, inheriting its behaviour.
 */
using DevExpress.Xpf.Editors;
using System.Windows;

namespace Solbetia.Foundation.WPF.Controls.Editors
{
    public class ELTERIXCheckBox :CheckEdit
    {
    }
}
