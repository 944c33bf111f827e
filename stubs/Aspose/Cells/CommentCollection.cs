// Stand-in for Aspose.Cells.CommentCollection: the notes of a sheet, added by row and column or cell name.
using System.Collections.Generic;

namespace Aspose.Cells
{
    public class CommentCollection
    {
        private readonly Worksheet sheet;
        private readonly List<Comment> added = new List<Comment>();

        internal CommentCollection(Worksheet sheet) { this.sheet = sheet; }

        public Comment this[int index] => added[index];

        /// <summary>The note of a cell, or null.</summary>
        public Comment this[int row, int column]
        {
            get
            {
                var cell = sheet.Sheet.Cell(row + 1, column + 1);
                return cell.HasComment ? new Comment(cell) : null;
            }
        }

        /// <summary>Gives the cell a note (an empty one when it has none) and its index.</summary>
        public int Add(int row, int column)
        {
            var cell = sheet.Sheet.Cell(row + 1, column + 1);
            if (!cell.HasComment) cell.CreateComment();
            added.Add(new Comment(cell));
            return added.Count - 1;
        }

        public int Add(string cellName)
        {
            var c = CellArea.ParseCell(cellName);
            return Add(c.Row, c.Column);
        }

        public void RemoveAt(int row, int column)
        {
            var cell = sheet.Sheet.Cell(row + 1, column + 1);
            if (cell.HasComment) cell.GetComment().Delete();
        }
    }
}
