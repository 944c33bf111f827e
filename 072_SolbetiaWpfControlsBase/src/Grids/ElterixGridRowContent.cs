/*
 * GridRowContent subclass with no members of its own and no overrides.
 */
using DevExpress.Xpf.Grid;

namespace Solbetia.WpfControls.Base.Grids
{
    public class ElterixGridRowContent : GridRowContent
    {
    }
}
