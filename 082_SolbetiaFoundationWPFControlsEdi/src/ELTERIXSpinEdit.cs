/*
 * Derives from DevExpress SpinEdit with an empty body, inheriting its behaviour.
 */
using DevExpress.Xpf.Editors;

namespace Solbetia.Foundation.WPF.Controls.Editors
{
    public class ELTERIXSpinEdit : SpinEdit
    {
    }
}
