// Stand-in for Infragistics.Win.UltraWinGrid.FilterUIType (Infragistics Windows Forms): where row filters are offered.
namespace Infragistics.Win.UltraWinGrid
{
    public enum FilterUIType
    {
        Default,
        HeaderIcons,
        FilterRow
    }
}
