// Stand-in for Infragistics.Win.UltraWinGrid.LoadStyle (Infragistics Windows Forms): when rows are made from the data source.
namespace Infragistics.Win.UltraWinGrid
{
    public enum LoadStyle
    {
        PreloadRows,
        LoadOnDemand
    }
}
