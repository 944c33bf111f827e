/*
 * Orders geometric objects for a SweepLine2 by the end coordinate the host reports for each. Ties
 * are broken by object ID, so distinct objects with equal ends still get a fixed order.
 */
using System.Runtime.CompilerServices;
using java.lang;
using java.util;
using IKVM.Attributes;
using IKVM.Internal;
using ikvm.@internal;

namespace com.soldetro.common
{
	[EnclosingMethod("com.soldetro.common.SweepLine2", null, null)]
	[SourceFile(null)]
	[Implements(new string[] { "java.util.Comparator" })]
	[InnerClass(null, default(Modifiers))]
	internal class GeometricObjectComparer : Object, Comparator
	{
		[Modifiers(Modifiers.Final | Modifiers.Synthetic)]
		internal SweepLine2 MeasureSortHost;

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal GeometricObjectComparer(SweepLine2 host)
			: base()
		{
			this.MeasureSortHost = host;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual int compare(object first, object second)
		{
			com.soldetro.drawing.TSGeometricObject val = (com.soldetro.drawing.TSGeometricObject)first;
			com.soldetro.drawing.TSGeometricObject val2 = (com.soldetro.drawing.TSGeometricObject)second;
			// Both arguments must be TSGeometricObject or the casts above throw; ends 3.0 and 5.0
			// give -1 without the IDs being read.
			double firstEnd = this.MeasureSortHost.GetEndCoordinate(val);
			double secondEnd = this.MeasureSortHost.GetEndCoordinate(val2);
			if (firstEnd < secondEnd)
			{
				return -1;
			}
			if (firstEnd > secondEnd)
			{
				return 1;
			}
			// Reached when the ends are equal or either one is NaN, since NaN is neither less nor
			// greater; IDs then decide, and 0 comes only when both tests tie.
			if (val.getID() < val2.getID())
			{
				return -1;
			}
			if (val.getID() > val2.getID())
			{
				return 1;
			}
			return 0;
		}

		[HideFromJava]
		bool java.util.Comparator.equals(object other)
		{
			return java.lang.Object.instancehelper_equals(this, other);
		}
	}
}
