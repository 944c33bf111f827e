/*
 * Carries horizontal and vertical constraint lists and a spacing value for each direction, all as
 * plain settable properties. The list getters create an empty NodeList on first read when no list
 * is set, so callers can add to the returned list directly. The setters store the given list
 * reference.
 */
using System;

namespace com.soldetro.common
{
	public class ConstraintData : GraphObjectBase
	{
		private java.util.List horizontalConstraints;

		private java.util.List verticalConstraints;

		/// <summary>
		/// Both spacings stay 0.0 until set.
		/// </summary>
		private double horizontalSpacing;

		private double verticalSpacing;

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public ConstraintData()
		{
			System.GC.KeepAlive(this);
		}

		public virtual void SetHorizontalSpacing(double spacing)
		{
			this.horizontalSpacing = spacing;
		}

		public virtual void SetHorizontalConstraints(java.util.List constraints)
		{
			this.horizontalConstraints = constraints;
		}

		public virtual void SetVerticalSpacing(double spacing)
		{
			this.verticalSpacing = spacing;
		}

		public virtual void SetVerticalConstraints(java.util.List constraints)
		{
			this.verticalConstraints = constraints;
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public virtual java.util.List HorizontalConstraints()
		{
			// This also replaces a list that was explicitly set to null.
			if (this.horizontalConstraints == null)
			{
				this.horizontalConstraints = new NodeList();
			}
			return this.horizontalConstraints;
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public virtual java.util.List VerticalConstraints()
		{
			if (this.verticalConstraints == null)
			{
				this.verticalConstraints = new NodeList();
			}
			return this.verticalConstraints;
		}

		public virtual double HorizontalSpacing()
		{
			return this.horizontalSpacing;
		}

		public virtual double VerticalSpacing()
		{
			return this.verticalSpacing;
		}
	}
}
