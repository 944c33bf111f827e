/*
 * ContentDetailDescriptor subclass with no members; detail handling is inherited unchanged.
 */
using DevExpress.Xpf.Grid;

namespace Solbetia.WpfControls.Base.Grids
{
    public class ElterixContentDetailDescriptor : ContentDetailDescriptor
    {
    }
}
