// Stand-in for Aspose.Cells.HorizontalPageBreakCollection: page breaks above a row, in the ClosedXML page setup.
namespace Aspose.Cells
{
    public class HorizontalPageBreakCollection
    {
        private readonly Worksheet sheet;

        internal HorizontalPageBreakCollection(Worksheet sheet) { this.sheet = sheet; }

        public int Count => sheet.Sheet.PageSetup.RowBreaks.Count;

        /// <summary>A break above the 0-based row, i.e. after the row before it; the columns are not kept.</summary>
        public int Add(int row, int startColumn, int endColumn)
        {
            if (row > 0) sheet.Sheet.PageSetup.AddHorizontalPageBreak(row);
            return Count - 1;
        }
    }
}
