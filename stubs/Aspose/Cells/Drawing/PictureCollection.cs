// Stand-in for Aspose.Cells.Drawing.PictureCollection: pictures put on the ClosedXML sheet at a cell.
namespace Aspose.Cells.Drawing
{
    public class PictureCollection
    {
        private readonly Worksheet sheet;

        internal PictureCollection(Worksheet sheet) { this.sheet = sheet; }

        public int Count { get; private set; }

        public int Add(int upperLeftRow, int upperLeftColumn, string fileName)
        {
            sheet.Sheet.AddPicture(fileName).MoveTo(sheet.Sheet.Cell(upperLeftRow + 1, upperLeftColumn + 1));
            return Count++;
        }
    }
}
