// Stand-in for Infragistics.Win.UltraWinGrid.UltraGridBand (Infragistics Windows Forms): the number of text lines
// its column headers take. The stand-in grid draws headers of one height; the value is kept as set.
namespace Infragistics.Win.UltraWinGrid
{
    public partial class UltraGridBand
    {
        public int ColHeaderLines { get; set; }
    }
}
