// Stand-in for Infragistics.Win.UltraWinGrid.UltraGridBand (Infragistics Windows Forms): the band's header, the
// columns it is sorted by (SortedColumns), and its column filters (the stand-in grid has no filter row, so there
// are none to clear).
namespace Infragistics.Win.UltraWinGrid
{
    public partial class UltraGridBand
    {
        private BandHeader header;

        public BandHeader Header
        {
            get { return header ?? (header = new BandHeader()); }
        }

        public SortedColumnsCollection SortedColumns
        {
            get { return new SortedColumnsCollection(this); }
        }

        public ColumnFiltersCollection ColumnFilters
        {
            get { return new ColumnFiltersCollection(); }
        }
    }
}
