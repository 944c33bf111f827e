// Stand-in for Infragistics.Win.UltraWinGrid.SortedColumnsCollection (Infragistics Windows Forms): the columns a
// band's rows are sorted by, first to last.
using System.Linq;

namespace Infragistics.Win.UltraWinGrid
{
    public partial class SortedColumnsCollection
    {
        private readonly UltraGridBand band;

        internal SortedColumnsCollection(UltraGridBand band)
        {
            this.band = band;
        }

        public int Count
        {
            get { return band.SortedColumnsInternal.Count; }
        }

        /// <summary>Sorts by the column after the ones sorted by already.</summary>
        public void Add(string key, bool descending)
        {
            band.Columns[key].SortIndicator = descending ? SortIndicator.Descending : SortIndicator.Ascending;
        }

        public void Clear()
        {
            foreach (UltraGridColumn column in band.SortedColumnsInternal.ToList()) column.SortIndicator = SortIndicator.None;
        }
    }
}
