/*
 * Uniform-grid spatial index for rectangles. The constructor sizes the cells from a sample list,
 * Insert registers a rectangle in every cell its bounds touch, and Query returns the distinct
 * registered rectangles that intersect a search rectangle. Remove only drops a rectangle from the
 * members set; its cell entries stay until a Query visits those cells and purges them. Cells are
 * created lazily in a map keyed by column and row. Rectangles lying outside the constructor's
 * extent are clamped into the edge cells.
 */
using System;
using System.Runtime.CompilerServices;
using com.soldetro.drawing.geometry;
using IKVM.Runtime;

namespace com.soldetro.common {
	public class RectGrid : global::java.lang.Object {
		private global::java.util.Set members;
		private global::java.util.Map cells;
		private double cellWidth;
		private double cellHeight;
		private int columnCount;
		private int rowCount;
		private global::com.soldetro.drawing.geometry.TSRect bounds;

		[MethodImpl(MethodImplOptions.NoInlining)]
		public RectGrid(global::java.util.List l)
		{
			this.members = new global::com.soldetro.common.NodeSet();
			this.cells = new global::com.soldetro.util.TSHashMap();
			this.cellWidth = 0.0;
			this.cellHeight = 0.0;
			double minX = double.MaxValue;
			double maxX = double.MinValue;
			double minY = double.MaxValue;
			double maxY = double.MinValue;
			global::java.util.Iterator iterator = l.iterator();
			while (true)
			{
				if (!iterator.hasNext())
				{
					break;
				}
				global::com.soldetro.drawing.geometry.TSConstRect rect = (global::com.soldetro.drawing.geometry.TSConstRect)(object)iterator.next();
				// Each cell is as large as the widest and tallest rectangle seen, so any rectangle
				// from this list spans at most two columns and two rows.
				this.cellWidth = Math.Max(this.cellWidth, (double)rect.getWidth());
				this.cellHeight = Math.Max(this.cellHeight, (double)rect.getHeight());
				minX = Math.Min(minX, (double)rect.getLeft());
				maxX = Math.Max(maxX, (double)rect.getRight());
				minY = Math.Min(minY, (double)rect.getBottom());
				maxY = Math.Max(maxY, (double)rect.getTop());
			}
			// Zero-size rectangles, or an empty list, would otherwise leave a cell size of zero
			// and the divisions below would divide by zero, so 1.0 is used instead.
			if (this.cellWidth == 0.0)
			{
				this.cellWidth = 1.0;
			}
			if (this.cellHeight == 0.0)
			{
				this.cellHeight = 1.0;
			}
			// Doubling keeps span divided by cell size within int range, so the d2i conversions
			// give real counts. For example, a span of 1e10 with cell width 1 doubles to a width
			// of 8, giving a ratio of 1.25e9.
			while ((maxX - minX) / this.cellWidth > 2.147483647E+09)
			{
				this.cellWidth *= 2.0;
			}
			while ((maxY - minY) / this.cellHeight > 2.147483647E+09)
			{
				this.cellHeight *= 2.0;
			}
			// For example, rectangles spanning x from 0 to 20 with a widest width of 4 give
			// columnCount 5. Valid columns then run from 0 to 5 inclusive, because the right edge
			// itself maps to column 5.
			this.columnCount = ByteCodeHelper.d2i((maxX - minX) / this.cellWidth);
			this.rowCount = ByteCodeHelper.d2i((maxY - minY) / this.cellHeight);
			this.bounds = new global::com.soldetro.drawing.geometry.TSRect(minX, minY, maxX, maxY);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void InsertAll(global::java.util.List l)
		{
			global::java.util.Iterator iterator = l.iterator();
			while (true)
			{
				if (!iterator.hasNext())
				{
					break;
				}
				global::com.soldetro.drawing.geometry.TSConstRect rect = (global::com.soldetro.drawing.geometry.TSConstRect)(object)iterator.next();
				this.Insert(rect);
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void RemoveAll(global::java.util.List l)
		{
			global::java.util.Iterator iterator = l.iterator();
			while (true)
			{
				if (!iterator.hasNext())
				{
					break;
				}
				global::com.soldetro.drawing.geometry.TSConstRect rect = (global::com.soldetro.drawing.geometry.TSConstRect)(object)iterator.next();
				this.Remove(rect);
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual global::java.util.List Query(global::com.soldetro.drawing.geometry.TSConstRect tsconstRect)
		{
			global::com.soldetro.common.NodeSet found = new global::com.soldetro.common.NodeSet();
			// Visits every cell the query rectangle overlaps. A rectangle registered in several of
			// those cells is added only once, because found is a set.
			int column = this.ColumnOf(tsconstRect.getLeft());
			while (column <= this.ColumnOf(tsconstRect.getRight()))
			{
				for (int row = this.RowOf(tsconstRect.getBottom()); row <= this.RowOf(tsconstRect.getTop()); row++)
				{
					this.CollectFromCell((global::java.util.Set)found, column, row, tsconstRect);
				}
				column++;
			}
			return new global::com.soldetro.util.TSArrayList((global::java.util.Collection)found);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private int ColumnOf(double value)
		{
			// Truncates the offset from the grid's left edge divided by the cell width, then
			// clamps to 0..columnCount. With a left edge of 0 and a cell width of 4, x 9 gives
			// column 2 and x -3 gives column 0.
			int column = ByteCodeHelper.d2i(((double)value - this.bounds.getLeft()) / this.cellWidth);
			column = Math.Max(column, 0);
			column = Math.Min(column, this.columnCount);
			return column;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void AddToCell(int column, int row, global::com.soldetro.drawing.geometry.TSConstRect tsconstRect)
		{
			global::com.soldetro.common.RectGrid.CellKey cellKey = new global::com.soldetro.common.RectGrid.CellKey(this, column, row);
			global::java.util.List cell = (global::java.util.List)(object)this.cells.get((object)cellKey);
			if ((object)cell == null)
			{
				cell = new global::com.soldetro.common.NodeList();
				this.cells.put((object)cellKey, (object)cell);
			}
			((global::java.util.List)cell).add((object)tsconstRect);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void Insert(global::com.soldetro.drawing.geometry.TSConstRect tsconstRect)
		{
			// The members check makes a repeated Insert of a rectangle that is still present a
			// no-op.
			if (!this.members.contains((object)tsconstRect))
			{
				this.members.add((object)tsconstRect);
				int column = this.ColumnOf(tsconstRect.getLeft());
				while (column <= this.ColumnOf(tsconstRect.getRight()))
				{
					// Rows run from the bottom edge up to the top edge, so a rectangle whose
					// bottom lies above its top touches no rows here.
					for (int row = this.RowOf(tsconstRect.getBottom()); row <= this.RowOf(tsconstRect.getTop()); row++)
					{
						this.AddToCell(column, row, tsconstRect);
					}
					column++;
				}
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void CollectFromCell(global::java.util.Set found, int column, int row, global::com.soldetro.drawing.geometry.TSConstRect query)
		{
			global::com.soldetro.common.RectGrid.CellKey cellKey = new global::com.soldetro.common.RectGrid.CellKey(this, column, row);
			global::java.util.List cell = (global::java.util.List)(object)this.cells.get((object)cellKey);
			if ((object)cell != null)
			{
				global::java.util.Iterator iterator = cell.iterator();
				while (iterator.hasNext())
				{
					global::com.soldetro.drawing.geometry.TSConstRect rect = (global::com.soldetro.drawing.geometry.TSConstRect)(object)iterator.next();
					// Entries dropped by Remove are purged from this cell as they are met. The
					// iterator is used so that the list can be changed while it is being walked.
					if (!this.members.contains((object)rect))
					{
						iterator.remove();
					}
					else if (rect.intersects(query))
					{
						found.add((object)rect);
					}
				}
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private int RowOf(double value)
		{
			int row = ByteCodeHelper.d2i(((double)value - this.bounds.getBottom()) / this.cellHeight);
			row = Math.Max(row, 0);
			row = Math.Min(row, this.rowCount);
			return row;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void Remove(global::com.soldetro.drawing.geometry.TSConstRect tsconstRect)
		{
			// Cells keep the rectangle until a Query reaches them, and Insert may register it
			// again afterwards.
			this.members.remove((object)tsconstRect);
		}

		internal static int GetColumnCount(global::com.soldetro.common.RectGrid rectGrid)
		{
			return rectGrid.columnCount;
		}

		internal class CellKey : global::java.lang.Object {
			internal RectGrid grid;
			private int column;
			private int row;

			[MethodImpl(MethodImplOptions.NoInlining)]
			internal CellKey(RectGrid rectGrid, int column, int row)
			{
				this.grid = rectGrid;
				this.column = column;
				this.row = row;
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			public override int hashCode()
			{
				// Gives a row-major cell number. With columnCount 10, column 3 in row 2 hashes to
				// 3 + 2*11 = 25; the +1 covers column index columnCount, which ColumnOf can
				// return.
				return this.column + this.row * (RectGrid.GetColumnCount(this.grid) + 1);
			}

			public override sealed bool equals(object obj)
			{
				if (this.column != ((RectGrid.CellKey)obj).column || this.row != ((RectGrid.CellKey)obj).row)
				{
					return false;
				}
				return true;
			}
		}
	}
}
