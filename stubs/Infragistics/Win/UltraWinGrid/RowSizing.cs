// Stand-in for Infragistics.Win.UltraWinGrid.RowSizing (Infragistics Windows Forms): how row heights are found.
namespace Infragistics.Win.UltraWinGrid
{
    public enum RowSizing
    {
        Default,
        Fixed,
        Free,
        Synchronized,
        AutoFixed,
        AutoFree
    }
}
