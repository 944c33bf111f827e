// Stand-in for Aspose.Cells.Column: a column of a sheet, known by its 0-based index: width and hidden state.
namespace Aspose.Cells
{
    public class Column
    {
        private readonly Cells cells;

        internal Column(Cells cells, int index) { this.cells = cells; Index = index; }

        public int Index { get; }

        public double Width
        {
            get { return cells.Sheet.Column(Index + 1).Width; }
            set { cells.Sheet.Column(Index + 1).Width = value; }
        }

        public bool IsHidden => cells.Sheet.Column(Index + 1).IsHidden;
    }
}
