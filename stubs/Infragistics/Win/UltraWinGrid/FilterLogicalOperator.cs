// Stand-in for Infragistics.Win.UltraWinGrid.FilterLogicalOperator (Infragistics Windows Forms): how the column filters of a band combine.
namespace Infragistics.Win.UltraWinGrid
{
    public enum FilterLogicalOperator
    {
        And,
        Or
    }
}
