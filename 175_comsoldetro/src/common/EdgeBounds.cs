/*
 * Holds a directed pair of nodes together with a weight and a three-part vector, which callers
 * change and read through setters and getters. Reverse builds a new pair whose start and end are
 * swapped, whose vector is negated and whose weight is copied. For example, reversing an instance
 * with vector (2, -1, 0) and weight 3 gives (-2, 1, 0) with weight 3.
 */
using System.Runtime.CompilerServices;
using java.lang;

namespace com.soldetro.common
{
	public class EdgeBounds : Object
	{
		private DetailedNode start;

		private DetailedNode end;

		private double weight;

		private double x;

		private double y;

		private double z;

		/// <summary>
		/// The vector and the weight stay at zero until SetCoords, SetX, SetY, SetZ or SetWeight
		/// assign them.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public EdgeBounds(DetailedNode h, DetailedNode l)
		{
			start = h;
			end = l;
		}

		public virtual void SetCoords(double index, double index2, double index3)
		{
			x = index;
			y = index2;
			z = index3;
		}

		public virtual void SetWeight(double f)
		{
			weight = f;
		}

		public virtual DetailedNode GetStart()
		{
			return start;
		}

		public virtual DetailedNode GetEnd()
		{
			return end;
		}

		public virtual void SetX(double f)
		{
			x = f;
		}

		public virtual void SetY(double f)
		{
			y = f;
		}

		public virtual void SetZ(double f)
		{
			z = f;
		}

		public virtual double GetX()
		{
			return x;
		}

		public virtual double GetY()
		{
			return y;
		}

		public virtual double GetZ()
		{
			return z;
		}

		public virtual double GetWeight()
		{
			return weight;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override string toString()
		{
			// The text shows only x and y after the base text; z and the weight are not included.
			return base.toString() + " x = " + Double.toString(x) + " y = " + Double.toString(y);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual EdgeBounds Reverse()
		{
			EdgeBounds reversed = new EdgeBounds(end, start);
			reversed.SetCoords(- x, - y, - z);
			reversed.SetWeight(weight);
			return reversed;
		}
	}
}
