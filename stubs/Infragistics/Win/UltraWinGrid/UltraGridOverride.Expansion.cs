// Stand-in for Infragistics.Win.UltraWinGrid.UltraGridOverride (Infragistics Windows Forms): the expansion
// indicator (the stand-in grid shows one band, so rows have no child rows to expand) and the appearance of
// read-only cells (the stand-in grid draws plainly, so it is kept and not acted on).
namespace Infragistics.Win.UltraWinGrid
{
    public partial class UltraGridOverride
    {
        private Appearance readOnlyCellAppearance;

        public ShowExpansionIndicator ExpansionIndicator { get; set; }

        public Appearance ReadOnlyCellAppearance
        {
            get { return readOnlyCellAppearance ?? (readOnlyCellAppearance = new Appearance()); }
            set { readOnlyCellAppearance = value; }
        }
    }
}
