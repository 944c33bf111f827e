/*
 * Constraint that holds a node list together with a circle, given as a center and a non-negative
 * radius. Every setter stores the new value and fires a constraint-changed event only when the
 * value actually differs. cloneWithAttributes builds a fresh instance from style, priority and
 * geometry. copy overwrites this instance's geometry silently from another circle constraint.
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
		"com.soldetro.service.layout.TSHasRadiusConstraint",
		"com.soldetro.service.layout.TSHasXConstraint",
		"com.soldetro.service.layout.TSHasYConstraint"
	})]
	public class TSCircleFixedRegionConstraint : TSNodeListConstraint, TSHasRadiusConstraint, TSHasXConstraint, TSHasYConstraint
	{
		private double centerX;

		private double centerY;

		private double circleRadius;

		// Uses style -1 and priority 0, with the center and radius starting at zero.
		[MethodImpl(MethodImplOptions.NoInlining)]
		public TSCircleFixedRegionConstraint()
			: this(-1, 0)
		{
		}

		// Validates before assigning, so a negative radius throws and leaves the old radius and
		// listeners untouched.
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void setRadius(double radius)
		{
			validateRadius(radius);
			double num = circleRadius;
			circleRadius = radius;
			if (num != radius)
			{
				((TSConstraint)this).fireConstraintChangedEvent();
			}
		}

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

		public virtual double getRadius()
		{
			return circleRadius;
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
		public TSCircleFixedRegionConstraint(int style, int priority)
			: base(style, priority)
		{
			centerX = 0f;
			centerY = 0f;
			circleRadius = 0f;
		}

		// Rejects only values below zero, raising TSServiceException with code 33. A radius of
		// zero is accepted.
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void validateRadius(double d)
		{
			if (d < 0f)
			{
				int num = 33;
				string text = "Invalid radius specified!";
				throw new TSServiceException(num, text);
			}
		}

		// Updates both coordinates before a single comparison, so moving both x and y fires one
		// event rather than two.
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

		// The clone gets style, priority, center and radius but no nodes from this instance.
		// Because it goes through the setters, it fires change events when the values differ from
		// its zero defaults.
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override TSConstraint cloneWithAttributes()
		{
			TSCircleFixedRegionConstraint tSCircleFixedRegionConstraint = new TSCircleFixedRegionConstraint(getStyle(), ((TSConstraint)this).getPriority());
			tSCircleFixedRegionConstraint.setCenter(getX(), getY());
			tSCircleFixedRegionConstraint.setRadius(circleRadius);
			return tSCircleFixedRegionConstraint;
		}

		// Assigns fields directly, so unlike the setters it fires no events. Geometry is copied
		// only when the source is also a circle constraint, and the base class handles the rest.
		[MethodImpl(MethodImplOptions.NoInlining)]
		protected internal override void copy(TSConstraint tsc)
		{
			base.copy(tsc);
			if (tsc is TSCircleFixedRegionConstraint)
			{
				centerX = ((TSCircleFixedRegionConstraint)tsc).getX();
				centerY = ((TSCircleFixedRegionConstraint)tsc).getY();
				circleRadius = ((TSCircleFixedRegionConstraint)tsc).getRadius();
			}
		}

		[HideFromJava]
		protected TSCircleFixedRegionConstraint(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context)
			: base(info, context)
		{
		}
	}
}
