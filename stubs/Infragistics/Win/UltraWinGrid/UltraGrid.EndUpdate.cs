// Stand-in for Infragistics.Win.UltraWinGrid.UltraGrid (Infragistics Windows Forms): EndUpdate saying whether to
// redraw (the stand-in grid redraws when the last update ends either way).
namespace Infragistics.Win.UltraWinGrid
{
    public partial class UltraGrid
    {
        public void EndUpdate(bool invalidate)
        {
            EndUpdate();
        }
    }
}
