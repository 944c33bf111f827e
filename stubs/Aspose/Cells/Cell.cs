// Stand-in for Aspose.Cells.Cell: one cell's value, read as text or as a whole number.
using System;
using System.Globalization;

namespace Aspose.Cells
{
    public class Cell
    {
        private readonly Cells cells;
        private readonly int row, column;

        internal Cell(Cells cells, int row, int column)
        {
            this.cells = cells; this.row = row; this.column = column;
        }

        private object Value => cells.Values.TryGetValue((row, column), out object v) ? v : null;

        /// <summary>The value as text; empty for a cell with no value.</summary>
        public string StringValue => Convert.ToString(Value, CultureInfo.InvariantCulture) ?? string.Empty;

        /// <summary>The value as an integer; as in Aspose, a cell that holds no number throws.</summary>
        public int IntValue
        {
            get
            {
                object v = Value;
                if (v is double d) return (int)d;
                throw new InvalidOperationException("Cell " + row + "," + column + " does not hold a number.");
            }
        }
    }
}
