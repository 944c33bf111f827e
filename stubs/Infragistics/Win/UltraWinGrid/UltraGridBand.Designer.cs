// Stand-in for Infragistics.Win.UltraWinGrid.UltraGridBand (Infragistics Windows Forms): a band the designer
// makes, with no layout until a grid takes it.
using System.Collections.Generic;

namespace Infragistics.Win.UltraWinGrid
{
    public partial class UltraGridBand
    {
        public UltraGridBand(string key, int parentIndex)
        {
            Key = key;
            columns = new ColumnsCollection(this);
            ColHeadersVisible = true;
            SortedColumnsInternal = new List<UltraGridColumn>();
        }
    }
}
