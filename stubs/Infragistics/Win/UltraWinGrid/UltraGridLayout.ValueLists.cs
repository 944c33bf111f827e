// Stand-in for Infragistics.Win.UltraWinGrid.UltraGridLayout (Infragistics Windows Forms): the layout's value lists.
namespace Infragistics.Win.UltraWinGrid
{
    public partial class UltraGridLayout
    {
        private ValueListsCollection valueLists;

        public ValueListsCollection ValueLists
        {
            get { return valueLists ?? (valueLists = new ValueListsCollection()); }
        }
    }
}
