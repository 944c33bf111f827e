/*
 * Derives from the WPF Button without adding or overriding members.
 */
using System.Windows;

namespace Solbetia.Foundation.WPF.Controls.Editors
{
    public class ELTERIXButton : System.Windows.Controls.Button
    {
    }
}
