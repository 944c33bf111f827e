// Stand-in for Infragistics.Win.UltraWinGrid.UltraGridOverride (Infragistics Windows Forms): the settings for
// adding, deleting, updating, filtering and summing rows.
namespace Infragistics.Win.UltraWinGrid
{
    public partial class UltraGridOverride
    {
        public AllowAddNew AllowAddNew { get; set; }
        public DefaultableBoolean AllowDelete { get; set; }
        public DefaultableBoolean AllowUpdate { get; set; }
        public AllowRowSummaries AllowRowSummaries { get; set; }
        public FilterUIType FilterUIType { get; set; }
        public FixedRowIndicator FixedRowIndicator { get; set; }
        public SummaryDisplayAreas SummaryDisplayArea { get; set; }
    }
}
