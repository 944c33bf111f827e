using DevExpress.Xpf.Grid;
using Solbetia.WpfControls.Base.Interfaces;

namespace Solbetia.WpfControls.Base.Grids
{
    /// <summary>
    /// Tree-list view that exposes a group-options flag through IElterixView.
    /// </summary>
    public class ElterixTreeListView : TreeListView, IElterixView
    {
        public bool ElterixShowGroupOptions { get; set; }

        public ElterixTreeListView()
        {
            // Group options are on by default; markup can turn them off.
            ElterixShowGroupOptions = true;
        }
    }
}
