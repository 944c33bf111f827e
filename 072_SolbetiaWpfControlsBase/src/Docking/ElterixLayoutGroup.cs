/*
 * LayoutGroup subclass that adds no members to the DevExpress docking group.
 */
using DevExpress.Xpf.Docking;

namespace Solbetia.WpfControls.Base.Docking
{
    public class ElterixLayoutGroup : LayoutGroup
    {
    }
}
