/*
 * A node-list constraint holding an integer orientation code and a distance. setDistance rejects
 * values that are not positive and, like setOrientation, fires a constraint-changed event only
 * when the value differs from the stored one. checkValidity requires at least two nodes, and copy
 * and cloneWithAttributes transfer both settings.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;
using IKVM.Attributes;

namespace com.soldetro.service.layout
{
	[Implements(new string[] { "com.soldetro.service.layout.TSHasDistanceConstraint", "com.soldetro.service.layout.TSHasOrientationConstraint" })]
	[SourceFile(null)]
	[Serializable]
	public class TSBandFloatingRegionConstraint : TSNodeListConstraint, TSHasOrientationConstraint, TSHasDistanceConstraint
	{
		private int orientation;

		private double distance;

		public virtual double getDistance()
		{
			return distance;
		}

		public virtual int getOrientation()
		{
			return orientation;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public TSBandFloatingRegionConstraint()
			: this(-1, 0, 0)
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void setDistance(double value)
		{
			ValidateDistance(value);
			double num = distance;
			distance = value;
			if (num != value)
			{
				fireConstraintChangedEvent();
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void setOrientation(int value)
		{
			int num = orientation;
			orientation = value;
			if (num != value)
			{
				fireConstraintChangedEvent();
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public TSBandFloatingRegionConstraint(int style, int priority, int orientation)
			: base(style, priority)
		{
			this.orientation = 0;
			// Distance is not a constructor argument and starts at 100.0; the orientation argument
			// must be 0 or 1, or error code 28 is thrown.
			distance = 100.0;
			ValidateOrientation(orientation);
			this.orientation = orientation;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void ValidateDistance(double value)
		{
			// Zero is rejected as well as negatives: 0.0 and -5.0 both throw with error code 31,
			// while 0.001 passes.
			if (value <= 0.0)
			{
				int errorCode = 31;
				string text = "Invalid distance specified!";
				throw new TSServiceException(errorCode, text);
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void ValidateOrientation(int value)
		{
			if (value != 0 && value != 1)
			{
				int errorCode = 28;
				string text = "Invalid orientation specified!";
				throw new TSServiceException(errorCode, text);
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override bool checkValidity()
		{
			// Fewer than two nodes fails before the base checks run.
			return (getNodeList().size() >= 2 && base.checkValidity()) ? true : false;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override TSConstraint cloneWithAttributes()
		{
			TSBandFloatingRegionConstraint tSBandFloatingRegionConstraint = new TSBandFloatingRegionConstraint(getStyle(), getPriority(), getOrientation());
			// Distance goes through setDistance, so it is validated again on the clone.
			tSBandFloatingRegionConstraint.setDistance(getDistance());
			return tSBandFloatingRegionConstraint;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		protected internal override void copy(TSConstraint constraint)
		{
			// Direct assignment, with no validation and no change event; a constraint of another
			// type only receives the base part.
			base.copy(constraint);
			if (constraint is TSBandFloatingRegionConstraint)
			{
				orientation = ((TSBandFloatingRegionConstraint)constraint).getOrientation();
				distance = ((TSBandFloatingRegionConstraint)constraint).getDistance();
			}
		}

		[HideFromJava]
		protected TSBandFloatingRegionConstraint(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}
	}
}
