/*
 * CellContentPresenter subclass that adds no members to the grid cell presenter.
 */
using DevExpress.Xpf.Grid;

namespace Solbetia.WpfControls.Base.Grids
{
    public class ElterixCellContentPresenter : CellContentPresenter
    {
    }
}
