using System;
using System.Runtime.CompilerServices;
using com.soldetro.drawing.geometry;
using IKVM.Runtime;

namespace com.soldetro.common {
	/// <summary>
	/// Uniform grid over rectangles. Each cell is as large as the largest rectangle given to the
	/// constructor, so any one of those rectangles spans at most 2 by 2 cells.
	/// </summary>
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
			double num = double.MaxValue;
			double num2 = double.MinValue;
			double num3 = double.MaxValue;
			double num4 = double.MinValue;
			global::java.util.Iterator iterator = l.iterator();
			while (true)
			{
				if (!iterator.hasNext())
				{
					break;
				}
				global::com.soldetro.drawing.geometry.TSConstRect tSConstRect = (global::com.soldetro.drawing.geometry.TSConstRect)(object)iterator.next();
				this.cellWidth = Math.Max(this.cellWidth, (double)tSConstRect.getWidth());
				this.cellHeight = Math.Max(this.cellHeight, (double)tSConstRect.getHeight());
				num = Math.Min(num, (double)tSConstRect.getLeft());
				num2 = Math.Max(num2, (double)tSConstRect.getRight());
				num3 = Math.Min(num3, (double)tSConstRect.getBottom());
				num4 = Math.Max(num4, (double)tSConstRect.getTop());
			}
			// With no rectangles, or only zero-size ones, the cell size falls back to 1 so that
			// the divisions below stay finite.
			if (this.cellWidth == 0.0)
			{
				this.cellWidth = 1.0;
			}
			if (this.cellHeight == 0.0)
			{
				this.cellHeight = 1.0;
			}
			// Doubles the cell size until the cell count fits in an int. A 1e10-wide extent with
			// cell width 1 ends at width 8, which gives about 1.25e9 columns.
			while ((num2 - num) / this.cellWidth > 2.147483647E+09)
			{
				this.cellWidth *= 2.0;
			}
			while ((num4 - num3) / this.cellHeight > 2.147483647E+09)
			{
				this.cellHeight *= 2.0;
			}
			this.columnCount = ByteCodeHelper.d2i((num2 - num) / this.cellWidth);
			this.rowCount = ByteCodeHelper.d2i((num4 - num3) / this.cellHeight);
			this.bounds = new global::com.soldetro.drawing.geometry.TSRect(num, num3, num2, num4);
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
				global::com.soldetro.drawing.geometry.TSConstRect tSConstRect = (global::com.soldetro.drawing.geometry.TSConstRect)(object)iterator.next();
				this.Insert(tSConstRect);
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
				global::com.soldetro.drawing.geometry.TSConstRect tSConstRect = (global::com.soldetro.drawing.geometry.TSConstRect)(object)iterator.next();
				this.Remove(tSConstRect);
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual global::java.util.List Query(global::com.soldetro.drawing.geometry.TSConstRect tsconstRect)
		{
			global::com.soldetro.common.NodeSet hashSet = new global::com.soldetro.common.NodeSet();
			int num = this.ColumnOf(tsconstRect.getLeft());
			while (num <= this.ColumnOf(tsconstRect.getRight()))
			{
				for (int num2 = this.RowOf(tsconstRect.getBottom()); num2 <= this.RowOf(tsconstRect.getTop()); num2++)
				{
					this.CollectFromCell((global::java.util.Set)hashSet, num, num2, tsconstRect);
				}
				num++;
			}
			return new global::com.soldetro.util.TSArrayList((global::java.util.Collection)hashSet);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private int ColumnOf(double value)
		{
			// Coordinates outside the bounds are clamped to the edge cells. The valid indices run
			// from 0 to columnCount inclusive.
			int num = ByteCodeHelper.d2i(((double)value - this.bounds.getLeft()) / this.cellWidth);
			num = Math.Max(num, 0);
			num = Math.Min(num, this.columnCount);
			return num;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void AddToCell(int m, int m1, global::com.soldetro.drawing.geometry.TSConstRect tsconstRect)
		{
			global::com.soldetro.common.RectGrid.CellKey cellKey = new global::com.soldetro.common.RectGrid.CellKey(this, m, m1);
			global::java.util.List list = (global::java.util.List)(object)this.cells.get((object)cellKey);
			if ((object)list == null)
			{
				list = new global::com.soldetro.common.NodeList();
				this.cells.put((object)cellKey, (object)list);
			}
			((global::java.util.List)list).add((object)tsconstRect);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void Insert(global::com.soldetro.drawing.geometry.TSConstRect tsconstRect)
		{
			// A rectangle that is already a member is not added again, so duplicate inserts do not
			// create duplicate cell entries.
			if (!this.members.contains((object)tsconstRect))
			{
				this.members.add((object)tsconstRect);
				int num = this.ColumnOf(tsconstRect.getLeft());
				while (num <= this.ColumnOf(tsconstRect.getRight()))
				{
					for (int num2 = this.RowOf(tsconstRect.getBottom()); num2 <= this.RowOf(tsconstRect.getTop()); num2++)
					{
						this.AddToCell(num, num2, tsconstRect);
					}
					num++;
				}
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void CollectFromCell(global::java.util.Set h, int j, int k, global::com.soldetro.drawing.geometry.TSConstRect o)
		{
			global::com.soldetro.common.RectGrid.CellKey cellKey = new global::com.soldetro.common.RectGrid.CellKey(this, j, k);
			global::java.util.List list = (global::java.util.List)(object)this.cells.get((object)cellKey);
			if ((object)list != null)
			{
				global::java.util.Iterator iterator = list.iterator();
				while (iterator.hasNext())
				{
					global::com.soldetro.drawing.geometry.TSConstRect tsconstRect1 = (global::com.soldetro.drawing.geometry.TSConstRect)(object)iterator.next();
					// Removal only drops a rectangle from members. Its stale cell entries are
					// deleted lazily here, when a query meets them.
					if (!this.members.contains((object)tsconstRect1))
					{
						iterator.remove();
					}
					else if (tsconstRect1.intersects(o))
					{
						h.add((object)tsconstRect1);
					}
				}
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private int RowOf(double value)
		{
			int num = ByteCodeHelper.d2i(((double)value - this.bounds.getBottom()) / this.cellHeight);
			num = Math.Max(num, 0);
			num = Math.Min(num, this.rowCount);
			return num;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void Remove(global::com.soldetro.drawing.geometry.TSConstRect tsconstRect)
		{
			// Cell lists are left unchanged; see CollectFromCell.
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
			internal CellKey(RectGrid rectGrid, int value, int value2)
			{
				this.grid = rectGrid;
				this.column = value;
				this.row = value2;
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			public override int hashCode()
			{
				// Unique per cell because columns run from 0 to columnCount, giving columnCount +
				// 1 slots per row. equals ignores grid, so keys from different grids with the same
				// column and row compare equal.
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
