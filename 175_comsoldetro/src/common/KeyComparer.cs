/*
 * Compares entries of a sorted set keyed by doubles. An entry is either a pair whose first object
 * is the Double key or a bare Double, so stored pairs and plain lookup keys can be compared
 * against each other. The sweep line's segment grouping builds its tree set with this comparer.
 */
namespace com.soldetro.common
{
	public class KeyComparer : object, global::java.util.Comparator
	{
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public KeyComparer()
		{
		}
		
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public virtual int compare(object obj1, object obj2)
		{
			double a;
			// A pair is unwrapped to its first object. Anything else must itself be a Double, or
			// the cast throws.
			if (obj1 is global::com.soldetro.util.TSPair)
			{
				a = ((global::java.lang.Double)((global::com.soldetro.util.TSConstPair)(global::com.soldetro.util.TSPair)obj1).getFirstObject()).doubleValue();
			}
			else
			{
				a = ((global::java.lang.Double)obj1).doubleValue();
			}
			double b;
			if (obj2 is global::com.soldetro.util.TSPair)
			{
				b = ((global::java.lang.Double)((global::com.soldetro.util.TSConstPair)(global::com.soldetro.util.TSPair)obj2).getFirstObject()).doubleValue();
			}
			else
			{
				b = ((global::java.lang.Double)obj2).doubleValue();
			}
			// Equal keys return 0, and so does a NaN on either side, since neither test passes.
			if (a < b)
			{
				return -1;
			}
			if (a > b)
			{
				return 1;
			}
			return 0;
		}
		
		bool global::java.util.Comparator.equals(object a)
		{
			return ((object)this).Equals(a);
		}
	}
}
