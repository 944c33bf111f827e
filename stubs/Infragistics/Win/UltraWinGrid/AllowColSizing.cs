// Stand-in for Infragistics.Win.UltraWinGrid.AllowColSizing (Infragistics Windows Forms): whether the user may size columns.
namespace Infragistics.Win.UltraWinGrid
{
    public enum AllowColSizing
    {
        Default,
        None,
        Free,
        Synchronized
    }
}
