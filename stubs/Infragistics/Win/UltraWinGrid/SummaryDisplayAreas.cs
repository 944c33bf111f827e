// Stand-in for Infragistics.Win.UltraWinGrid.SummaryDisplayAreas (Infragistics Windows Forms): where summaries show.
namespace Infragistics.Win.UltraWinGrid
{
    [System.Flags]
    public enum SummaryDisplayAreas
    {
        None = 0,
        Top = 1,
        Bottom = 2,
        TopFixed = 4,
        BottomFixed = 8,
        InGroupByRows = 16,
        GroupByRowsFooter = 32,
        Default = 64
    }
}
