/*
 * DockLayoutManager subclass with no members of its own; all behaviour is inherited.
 */
using DevExpress.Xpf.Docking;

namespace Solbetia.WpfControls.Base.Docking
{
    public class ElterixDockLayoutManager : DockLayoutManager
    {
    }
}
