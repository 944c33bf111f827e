// Stand-in for Infragistics.Win.UltraWinGrid.ScrollStyle (Infragistics Windows Forms): when the rows move while the scroll thumb is dragged.
namespace Infragistics.Win.UltraWinGrid
{
    public enum ScrollStyle
    {
        Deferred,
        Immediate
    }
}
