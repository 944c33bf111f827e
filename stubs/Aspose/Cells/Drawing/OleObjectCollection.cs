// Stand-in for Aspose.Cells.Drawing.OleObjectCollection: an embedded object shows its icon image on the sheet;
// ClosedXML writes no OLE objects, so the embedded file itself stays with the stand-in.
using System.Collections.Generic;
using System.IO;

namespace Aspose.Cells.Drawing
{
    public class OleObjectCollection
    {
        private readonly Worksheet sheet;
        private readonly List<OleObject> items = new List<OleObject>();

        internal OleObjectCollection(Worksheet sheet) { this.sheet = sheet; }

        public OleObject this[int index] => items[index];

        public int Count => items.Count;

        public int Add(int upperLeftRow, int upperLeftColumn, int height, int width, byte[] imageData)
        {
            var picture = sheet.Sheet.AddPicture(new MemoryStream(imageData));
            picture.MoveTo(sheet.Sheet.Cell(upperLeftRow + 1, upperLeftColumn + 1));
            picture.WithSize(width, height);
            items.Add(new OleObject());
            return items.Count - 1;
        }
    }
}
