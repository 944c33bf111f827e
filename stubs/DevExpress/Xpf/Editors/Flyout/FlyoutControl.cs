// Stands in for the DevExpress fly-out control (DevExpress.Xpf.Editors.Flyout.FlyoutControl): the fly-out base
// with its content, opened beside its placement target.
using DevExpress.Xpf.Controls.Primitives;

namespace DevExpress.Xpf.Editors.Flyout
{
    public class FlyoutControl : FlyoutBase
    {
    }
}
