// Stand-in for Aspose.Cells.CellArea: a block of cells by 0-based first and last row and column; and the A1
// names of cells.
using System.Globalization;
using System.Linq;

namespace Aspose.Cells
{
    public struct CellArea
    {
        public int StartRow;
        public int StartColumn;
        public int EndRow;
        public int EndColumn;

        internal bool Contains(int row, int column) =>
            row >= StartRow && row <= EndRow && column >= StartColumn && column <= EndColumn;

        /// <summary>"B12" or "$B$12" as a 0-based row and column.</summary>
        internal static (int Row, int Column) ParseCell(string name)
        {
            string s = name.Replace("$", string.Empty).Trim();
            string letters = new string(s.TakeWhile(char.IsLetter).ToArray());
            int column = letters.ToUpperInvariant().Aggregate(0, (n, ch) => n * 26 + ch - 'A' + 1) - 1;
            return (int.Parse(s.Substring(letters.Length), CultureInfo.InvariantCulture) - 1, column);
        }

        /// <summary>The letters of a 0-based column: 0 is A, 27 is AB.</summary>
        internal static string ColumnName(int column)
        {
            string name = "";
            for (int n = column + 1; n > 0; n = (n - 1) / 26) name = (char)('A' + (n - 1) % 26) + name;
            return name;
        }
    }
}
