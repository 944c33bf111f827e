// Stand-in for Infragistics.Win.UltraWinGrid.UltraGridColumn (Infragistics Windows Forms): a designer column made
// by key and position; the longest text its cells take (0: no limit), the value list its drop-down offers (an
// UltraCombo given as one becomes its editor), and how much of an editor its cells draw (the stand-in grid draws
// plainly, so that one is kept and not acted on).
namespace Infragistics.Win.UltraWinGrid
{
    public partial class UltraGridColumn
    {
        public UltraGridColumn(string key, int index) : this(key)
        {
        }

        public int MaxLength { get; set; }

        private ValueList valueList;

        /// <summary>An UltraCombo given as the value list becomes the column's drop-down editor.</summary>
        public ValueList ValueList
        {
            get { return valueList; }
            set
            {
                valueList = value;
                ComboValueList combo = value as ComboValueList;
                if (combo != null) EditorControl = combo.Combo;
            }
        }

        public CellDisplayStyle CellDisplayStyle { get; set; }
    }
}
