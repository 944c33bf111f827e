using DevExpress.Xpf.Grid;
using Solbetia.WpfControls.Base.Interfaces;

namespace Solbetia.WpfControls.Base.Grids
{
    /// <summary>
    /// Table view that exposes a group-options flag through IElterixView.
    /// </summary>
    public class ElterixTableView : TableView, IElterixView
    {
        public bool ElterixShowGroupOptions { get; set; }

        public ElterixTableView()
        {
            // Group options are on by default; markup can turn them off.
            ElterixShowGroupOptions = true;
        }
    }
}
