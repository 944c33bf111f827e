// Stand-in for Infragistics.Win.UltraWinGrid.AllowRowSummaries (Infragistics Windows Forms): whether the user may add summaries.
namespace Infragistics.Win.UltraWinGrid
{
    public enum AllowRowSummaries
    {
        Default,
        False,
        True,
        SingleSummary,
        BasedOnDataType,
        SingleSummaryBasedOnDataType
    }
}
