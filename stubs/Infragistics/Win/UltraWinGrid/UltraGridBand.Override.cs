// Stand-in for Infragistics.Win.UltraWinGrid.UltraGridBand (Infragistics Windows Forms): the band's own
// Override. The stand-in grid reads the layout's Override; the band's is kept as set.
namespace Infragistics.Win.UltraWinGrid
{
    public partial class UltraGridBand
    {
        private UltraGridOverride _override;

        public UltraGridOverride Override
        {
            get { return _override ?? (_override = new UltraGridOverride()); }
        }
    }
}
