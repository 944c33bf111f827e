// Stand-in for the designer's band collection of Infragistics.Win.UltraWinGrid.UltraGridLayout (BandsSerializer):
// the bands and columns the designer saved. They are kept; the grid shows the columns of its data source.
using System.Collections.Generic;

namespace Infragistics.Win.UltraWinGrid
{
    public class BandsSerializer
    {
        private readonly List<UltraGridBand> bands = new List<UltraGridBand>();

        public int Count
        {
            get { return bands.Count; }
        }

        public void Add(UltraGridBand band)
        {
            bands.Add(band);
        }
    }
}
