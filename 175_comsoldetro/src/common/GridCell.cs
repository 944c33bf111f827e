/*
 * Holds a mutable column and row pair, with equality and hash built from both values.
 */
namespace com.soldetro.common
{
	/// <summary>A cell of a grid: its column (GetColumn) and row (GetRow).</summary>
	public class GridCell : java.lang.Object
	{
		private int column;

		private int row;

		public GridCell()
		{
		}

		public GridCell(int column, int row)
		{
			this.column = column;
			this.row = row;
		}

		public virtual int GetColumn()
		{
			return this.column;
		}

		public virtual int GetRow()
		{
			return this.row;
		}

		public virtual void SetColumn(int value)
		{
			this.column = value;
		}

		public virtual void SetRow(int value)
		{
			this.row = value;
		}

		/// <summary>
		/// Equal exactly when both column and row match, so a cell used as a hashed key must keep
		/// them unchanged while stored.
		/// </summary>
		public override bool equals(object obj)
		{
			return obj is GridCell other && other.column == this.column && other.row == this.row;
		}

		/// <summary>
		/// Column 2, row 3 hashes to 2 * 31 + 3 = 65.
		/// </summary>
		public override int hashCode()
		{
			return this.column * 31 + this.row;
		}
	}
}
