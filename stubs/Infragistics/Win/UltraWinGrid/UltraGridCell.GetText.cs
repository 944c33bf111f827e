// Stand-in for Infragistics.Win.UltraWinGrid.UltraGridCell (Infragistics Windows Forms): GetText(MaskMode), the
// cell's text. The stand-in grid edits no cell through a mask, so every mode gives the text as shown (or as typed,
// while the cell is in edit mode).
using Infragistics.Win.UltraWinMaskedEdit;

namespace Infragistics.Win.UltraWinGrid
{
    public partial class UltraGridCell
    {
        public string GetText(MaskMode maskMode)
        {
            return Text;
        }
    }
}
