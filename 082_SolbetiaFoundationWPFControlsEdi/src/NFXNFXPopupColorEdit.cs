/*
 * Derives empty subclasses of DevExpress PasswordBoxEdit and PopupColorEdit.
 */
using DevExpress.Xpf.Editors;

namespace Solbetia.Foundation.WPF.Controls.Editors
{
    public class ELTERIXPasswordBoxEdit : PasswordBoxEdit
    {
    }
    public class ELTERIXPopupColorEdit : PopupColorEdit
    {
    }
}
