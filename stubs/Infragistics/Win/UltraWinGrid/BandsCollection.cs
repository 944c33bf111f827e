// Stand-in for Infragistics.Win.UltraWinGrid.BandsCollection (Infragistics Windows Forms): the bands
// of a layout. The grids here show one band (a flat list of rows); a hierarchy is drawn by indenting.
using System.Collections;
using System.Collections.Generic;

namespace Infragistics.Win.UltraWinGrid
{
    public class BandsCollection : IEnumerable
    {
        private readonly List<UltraGridBand> bands = new List<UltraGridBand>();

        internal BandsCollection(UltraGridLayout layout)
        {
            bands.Add(new UltraGridBand(layout, 0));
        }

        public int Count
        {
            get { return bands.Count; }
        }

        public UltraGridBand this[int index]
        {
            get { return bands[index]; }
        }

        public IEnumerator GetEnumerator()
        {
            return bands.GetEnumerator();
        }
    }
}
