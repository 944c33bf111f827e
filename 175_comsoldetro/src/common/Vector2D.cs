/*
 * A mutable pair of horizontal and vertical components, both -1.0 on construction, read and
 * written directly or by an axis index where 1 selects the vertical component and any other value
 * the horizontal.
 */
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using IKVM.Runtime;

namespace com.soldetro.common
{
	public sealed class Vector2D : java.lang.Object
	{
		protected internal double Horizontal;

		protected internal double Vertical;

		[MethodImpl(MethodImplOptions.NoInlining)]
		public Vector2D()
		{
			this.Horizontal = -1.0;
			this.Vertical = -1.0;
		}

		public double GetComponent(int coordinate)
		{
			double result;
			if (coordinate == 1)
			{
				result = this.Vertical;
			}
			else
			{
				result = this.Horizontal;
			}
			return result;
		}

		public void CopyFrom(Vector2D point)
		{
			this.Horizontal = (double)point.Horizontal;
			this.Vertical = (double)point.Vertical;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public Vector2D Clone()
		{
			Vector2D copy = new Vector2D();
			copy.CopyFrom(this);
			return copy;
		}

		/// <summary>
		/// Reads the component for the axis LayoutMath.ToggleAxis returns for the port's
		/// orientation: 1 gives the vertical value, anything else the horizontal.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public double SpanOf(Port level)
		{
			return this.GetComponent(LayoutMath.ToggleAxis(level.orientation));
		}

		/// <summary>
		/// Adds component-wise in place, so a fresh vector's -1.0 values enter the sum. Example:
		/// (-1, -1) plus (3, 5) gives (2, 4).
		/// </summary>
		public void Add(Vector2D point)
		{
			this.Horizontal = (double)((double)this.Horizontal + (double)point.Horizontal);
			this.Vertical = (double)((double)this.Vertical + (double)point.Vertical);
		}

		public void SetComponent(double value, int coordinate)
		{
			if (coordinate == 1)
			{
				this.Vertical = (double)value;
			}
			else
			{
				this.Horizontal = (double)value;
			}
		}

		public double GetVertical()
		{
			return this.Vertical;
		}

		public double GetHorizontal()
		{
			return this.Horizontal;
		}
	}
}
