// Stand-in for Aspose.Cells.Row: a row of a sheet, known by its 0-based index.
namespace Aspose.Cells
{
    public class Row
    {
        internal Row(int index) { Index = index; }

        public int Index { get; }
    }
}
