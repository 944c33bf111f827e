/*
 * Holds a range with minimum no greater than maximum. Each instance also gets a sequence number
 * from a static counter, in creation order.
 */
namespace com.soldetro.common
{
	using System;

	public class Interval2:java.lang.Object
	{
		private double minimum;
		private double maximum;
		
		public virtual double GetMaximum()
		{
			return maximum;
		}

		internal virtual int GetSequenceId()
		{
			return sequenceId;
		}

		public virtual double GetMinimum()
		{
			return minimum;
		}

		private static int nextSequenceId;
		private int sequenceId;
		public Interval2(double d1, double d2)
		{

			// Equal bounds are accepted. A reversed pair throws before any field or the counter
			// changes.
			if (d1 > d2)
				throw new java.lang.IllegalArgumentException("Minimal bound greater than maximal bound");
			minimum = d1;
			maximum = d2;
			sequenceId = nextSequenceId++;
		}

		static Interval2()
		{
			nextSequenceId = 0;
		}
	}
}
