// Stand-in for Infragistics.Win.UltraWinGrid.UltraGridChildBand and ChildBandsCollection (Infragistics Windows
// Forms): the child rows of a row, by band. The stand-in grid shows one band, so a row has none (ChildBands null).
using System.Collections;
using System.Collections.Generic;

namespace Infragistics.Win.UltraWinGrid
{
    public class UltraGridChildBand
    {
        public RowsCollection Rows { get; internal set; }
    }

    public class ChildBandsCollection : IEnumerable
    {
        private readonly List<UltraGridChildBand> bands = new List<UltraGridChildBand>();

        public int Count
        {
            get { return bands.Count; }
        }

        public IEnumerator GetEnumerator()
        {
            return bands.GetEnumerator();
        }
    }
}
