/*
 * A weighted pair of objects that also carries a cost and a flag saying whether the constraint is
 * enforced or relaxed; IsRelaxed is always the negation of IsEnforced.
 */
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using com.soldetro.util;
using java.lang;

namespace com.soldetro.common
{
	[SourceFile]
	public class RoutingConstraint : WeightedPair3
	{
		internal double cost;

		internal bool enforced;

		
		[MethodImpl(MethodImplOptions.NoInlining)]
		public RoutingConstraint(object obj1, object obj2, double d1, double d2, bool b) : base(obj1, obj2, d2)
		{
			this.cost = d1;
			this.enforced = b;
		}

		
		[MethodImpl(MethodImplOptions.NoInlining)]
		public RoutingConstraint(OrientedSegment first, OrientedSegment second, double d1, double d2) : base(first, second, d2)
		{
			this.cost = d1;
			// Enforcement follows the first segment's orientation: defined means enforced,
			// otherwise relaxed.
			this.enforced = first.GetOrientation().IsDefined();
		}
		

		public double GetCost()
		{
			return this.cost;
		}
		

		public bool IsEnforced()
		{
			return this.enforced;
		}
		

		public bool IsRelaxed()
		{
			return !this.enforced;
		}

		
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void PrintConstraint(bool newLine, int level)
		{
			TSSystem.print("TSRoutingConstraint::", level);
			if (newLine)
			{
				TSSystem.println("", level);
				return;
			}
		}
	}
}
