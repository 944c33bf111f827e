/*
 * Tracks a pair of X and Y values. The Lower methods shrink them toward a minimum, and the Add
 * methods grow them by summing.
 */
using System.Runtime.CompilerServices;

namespace com.soldetro.common
{
	public sealed class ExtentAccumulator : java.lang.Object
	{
		internal double MinX;

		internal double MinY;

		/// <summary>
		/// Positive infinity lets the first Lower call with finite values take them. Adding to
		/// infinity stays infinite, so ClearToZero must run before any summing.
		/// </summary>
		public void Reset()
		{
			this.MinX = double.PositiveInfinity;
			this.MinY = double.PositiveInfinity;
		}

		public void AddX(double value)
		{
			this.MinX += value;
		}

		public void ClearToZero()
		{
			this.MinX = 0.0;
			this.MinY = 0.0;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public ExtentAccumulator()
		{
			this.Reset();
		}

		public void Add(double x, double y)
		{
			this.MinX += x;
			this.MinY += y;
		}

		public void AddAll(ExtentAccumulator other)
		{
			this.MinX += other.MinX;
			this.MinY += other.MinY;
		}

		public void LowerX(double value)
		{
			if (this.MinX > value)
			{
				this.MinX = value;
			}
		}

		public void LowerY(double value)
		{
			if (this.MinY > value)
			{
				this.MinY = value;
			}
		}

		public void Lower(double x, double y)
		{
			if (this.MinX > x)
			{
				this.MinX = x;
			}

			if (this.MinY > y)
			{
				this.MinY = y;
			}
		}
	}
}
