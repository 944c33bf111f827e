/*
 * Derives from DevExpress TextEdit with an empty body, inheriting its behaviour.
 */
using DevExpress.Xpf.Editors;

namespace Solbetia.Foundation.WPF.Controls.Editors
{
    public class ELTERIXTextEdit :TextEdit
    {
    }
}
