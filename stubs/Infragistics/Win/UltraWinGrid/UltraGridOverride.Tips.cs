// Stand-in for Infragistics.Win.UltraWinGrid.UltraGridOverride (Infragistics Windows Forms): whether tooltips show
// a cell's full text and the row while scrolling (the stand-in grid shows no tooltips of its own, so these are
// kept and not acted on).
namespace Infragistics.Win.UltraWinGrid
{
    public partial class UltraGridOverride
    {
        public TipStyle TipStyleCell { get; set; }
        public TipStyle TipStyleScroll { get; set; }
    }
}
