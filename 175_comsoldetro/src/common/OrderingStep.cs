/*
 * Adds an ordering between each pair of neighbouring constraints in the system's sorted list that
 * share the same X dominance, and always reports support.
 */
using System;
using System.Runtime.CompilerServices;
namespace com.soldetro.common
{
	public class OrderingStep : java.lang.Object, ILayoutOption
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		public OrderingStep()
		{
		}

		public virtual string GetName()
		{
			return "Ordering";
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual bool Supports(ConstraintSystem system)
		{
			java.util.List constraints = system.CollectSortedConstraints(true, true);
			OrientedSegment previous = null;
			java.util.Iterator iterator = constraints.iterator();

			while (true)
			{
				OrientedSegment current;

				if (!iterator.hasNext())
				{
					break;
				}

				current = (OrientedSegment)iterator.next();
				if (previous != null && previous.IsXDominant() == current.IsXDominant())
				{
					system.AddOrdering(previous, current);
				}

				// previous advances on every item, so a segment of the other dominance breaks the
				// chain: for A(x), B(y), C(x), no ordering links A and C.
				previous = current;
			}

			return true;
		}
	}
}
