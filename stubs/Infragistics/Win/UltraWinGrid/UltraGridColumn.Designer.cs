// Stand-in for Infragistics.Win.UltraWinGrid.UltraGridColumn (Infragistics Windows Forms): a column the designer
// makes by key, before it joins a band; and how its editor completes typed text.
namespace Infragistics.Win.UltraWinGrid
{
    public partial class UltraGridColumn
    {
        public UltraGridColumn(string key) : this(null, key, key, null)
        {
        }

        public UltraGridColumn(string key, int index, object valueList, int sortIndex, SortIndicator sortIndicator, bool hidden) : this(key)
        {
            this.sortIndicator = sortIndicator;
            this.hidden = hidden;
        }

        public AutoCompleteMode AutoCompleteMode { get; set; }
    }
}
