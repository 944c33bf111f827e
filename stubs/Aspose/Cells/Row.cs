// Stand-in for Aspose.Cells.Row: a row of a sheet, known by its 0-based index: height and hidden state.
namespace Aspose.Cells
{
    public class Row
    {
        private readonly Cells cells;

        internal Row(Cells cells, int index) { this.cells = cells; Index = index; }

        public int Index { get; }

        public double Height
        {
            get { return cells.Sheet.Row(Index + 1).Height; }
            set { cells.Sheet.Row(Index + 1).Height = value; }
        }

        public bool IsHidden
        {
            get { return cells.Sheet.Row(Index + 1).IsHidden; }
            set { if (value) cells.Sheet.Row(Index + 1).Hide(); else cells.Sheet.Row(Index + 1).Unhide(); }
        }
    }
}
