/*
 * Constraint that pins a single node to a center point. Each setter stores the new coordinate and
 * fires a constraint-changed event only when the value changes. cloneWithAttributes creates a
 * fresh instance with the same style, priority and center. copy takes the center silently from
 * another point constraint.
 */
using System;
using System.Runtime.Serialization;
using System.Runtime.CompilerServices;
using com.soldetro.service;
using IKVM.Attributes;

namespace com.soldetro.service.layout
{
	[Serializable]
	[SourceFile(null)]
	[Implements(new string[]
	{
		"com.soldetro.service.layout.TSHasXConstraint",
		"com.soldetro.service.layout.TSHasYConstraint"
	})]
	public class TSPointFixedRegionConstraint : TSSingleNodeConstraint, TSHasXConstraint, TSHasYConstraint
	{
		private double centerX;

		private double centerY;

		// Uses style -1 and priority 0, with the center starting at (0, 0).
		[MethodImpl(MethodImplOptions.NoInlining)]
		public TSPointFixedRegionConstraint()
			: this(-1, 0)
		{
		}

		// Assigns both coordinates first and then fires at most one event if either one changed.
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void setCenter(double x, double y)
		{
			double num = centerX;
			double num2 = centerY;
			centerX = x;
			centerY = y;
			if (num != x || num2 != y)
			{
				((TSConstraint)this).fireConstraintChangedEvent();
			}
		}

		public virtual double getX()
		{
			return centerX;
		}

		public virtual double getY()
		{
			return centerY;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public TSPointFixedRegionConstraint(int style, int priority)
			: base(style, priority)
		{
			centerX = 0f;
			centerY = 0f;
		}

		// Changes only x; setting the same value again fires nothing.
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void setX(double x)
		{
			double num = centerX;
			centerX = x;
			if (num != x)
			{
				((TSConstraint)this).fireConstraintChangedEvent();
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void setY(double y)
		{
			double num = centerY;
			centerY = y;
			if (num != y)
			{
				((TSConstraint)this).fireConstraintChangedEvent();
			}
		}

		// Copies style, priority and center, but not the node. setCenter fires an event on the
		// clone when the center is not (0, 0).
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override TSConstraint cloneWithAttributes()
		{
			TSPointFixedRegionConstraint tSPointFixedRegionConstraint = new TSPointFixedRegionConstraint(getStyle(), ((TSConstraint)this).getPriority());
			tSPointFixedRegionConstraint.setCenter(getX(), getY());
			return tSPointFixedRegionConstraint;
		}

		// Writes the fields directly with no events, and only when the source is also a point
		// constraint; the base class copies everything else.
		[MethodImpl(MethodImplOptions.NoInlining)]
		protected internal override void copy(TSConstraint tsc)
		{
			base.copy(tsc);
			if (tsc is TSPointFixedRegionConstraint)
			{
				centerX = ((TSPointFixedRegionConstraint)tsc).getX();
				centerY = ((TSPointFixedRegionConstraint)tsc).getY();
			}
		}

		[HideFromJava]
		protected TSPointFixedRegionConstraint(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context)
			: base(info, context)
		{
		}
	}
}
