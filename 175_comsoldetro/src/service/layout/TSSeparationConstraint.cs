/*
 * A two-node-list constraint holding a direction code and a spacing. The direction must be 0 to 3
 * and the spacing non-negative, or TSServiceException is thrown. Each setter fires a
 * constraint-changed event only when the value changes. Validity is decided by
 * TSTwoNodeListsConstraint.checkValidity.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;
using IKVM.Attributes;

namespace com.soldetro.service.layout
{
	[SourceFile(null)]
	[Serializable]
	[Implements(new string[] { "com.soldetro.service.layout.TSHasDirectionConstraint", "com.soldetro.service.layout.TSHasSpacingConstraint" })]
	public class TSSeparationConstraint : TSTwoNodeListsConstraint, TSHasDirectionConstraint, TSHasSpacingConstraint
	{
		private int direction;

		private double spacing;

		private new const long serialVersionUID = 1L;

		public virtual int getDirection()
		{
			return direction;
		}

		public virtual double getSpacing()
		{
			return spacing;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public TSSeparationConstraint()
			: this(-1, 0, 0)
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void setDirection(int value)
		{
			ValidateDirection(value);
			int num = direction;
			direction = value;
			if (num != value)
			{
				fireConstraintChangedEvent();
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void setSpacing(double value)
		{
			ValidateSpacing(value);
			double num = spacing;
			spacing = value;
			if (num != value)
			{
				fireConstraintChangedEvent();
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public TSSeparationConstraint(int style, int priority, int direction)
			: base(style, priority)
		{
			this.direction = 0;
			// Spacing is not a constructor argument and starts at 40.0.
			spacing = 40.0;
			ValidateDirection(direction);
			this.direction = direction;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void ValidateSpacing(double value)
		{
			// Zero spacing is accepted; only values below 0.0, such as -1.0, throw with error code
			// 32.
			if (value < 0.0)
			{
				int errorCode = 32;
				string text = "Invalid spacing specified!";
				throw new TSServiceException(errorCode, text);
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void ValidateDirection(int value)
		{
			// Accepts exactly 0, 1, 2 and 3; 4 or -1 throws with error code 29.
			if (value != 0 && value != 2 && value != 1 && value != 3)
			{
				int errorCode = 29;
				string text = "Invalid direction specified!";
				throw new TSServiceException(errorCode, text);
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override TSConstraint cloneWithAttributes()
		{
			TSSeparationConstraint tSSeparationConstraint = new TSSeparationConstraint(getStyle(), getPriority(), getDirection());
			// Spacing is set through setSpacing, which validates it again on the clone; no node
			// lists are passed here.
			tSSeparationConstraint.setSpacing(getSpacing());
			return tSSeparationConstraint;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		protected internal override void copy(TSConstraint constraint)
		{
			// base.copy runs first and rebuilds the two node lists; both fields are then assigned
			// directly, without validation or events.
			base.copy(constraint);
			if (constraint is TSSeparationConstraint)
			{
				direction = ((TSSeparationConstraint)constraint).getDirection();
				spacing = ((TSSeparationConstraint)constraint).getSpacing();
			}
		}

		[HideFromJava]
		protected TSSeparationConstraint(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}
	}
}
