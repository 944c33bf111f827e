// Stand-in for Infragistics.Win.UltraWinGrid.UltraGridColumn (Infragistics Windows Forms): a designer column made
// by key and position; the longest text its cells take (0: no limit), the value list its drop-down offers, and how
// much of an editor its cells draw (the stand-in grid draws plainly, so that one is kept and not acted on).
namespace Infragistics.Win.UltraWinGrid
{
    public partial class UltraGridColumn
    {
        public UltraGridColumn(string key, int index) : this(key)
        {
        }

        public int MaxLength { get; set; }

        public ValueList ValueList { get; set; }

        public CellDisplayStyle CellDisplayStyle { get; set; }
    }
}
