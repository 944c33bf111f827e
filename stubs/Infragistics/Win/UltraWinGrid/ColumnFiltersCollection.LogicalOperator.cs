// Stand-in for Infragistics.Win.UltraWinGrid.ColumnFiltersCollection (Infragistics Windows Forms): how the filters
// combine, and taking another band's filters (the stand-in grid has no filter row, so there are none to copy).
namespace Infragistics.Win.UltraWinGrid
{
    public partial class ColumnFiltersCollection
    {
        public FilterLogicalOperator LogicalOperator { get; set; }

        public void CopyFrom(ColumnFiltersCollection source)
        {
            LogicalOperator = source.LogicalOperator;
        }
    }
}
