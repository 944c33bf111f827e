/*
 * A node-list constraint holding a direction code and a spacing. setDirection accepts only 0 to 3
 * and setSpacing only values of 0.0 or more; each throws TSServiceException otherwise and fires a
 * constraint-changed event only on a real change. checkValidity also requires at least two nodes.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;
using IKVM.Attributes;

namespace com.soldetro.service.layout
{
	[Implements(new string[] { "com.soldetro.service.layout.TSHasDirectionConstraint", "com.soldetro.service.layout.TSHasSpacingConstraint" })]
	[SourceFile(null)]
	[Serializable]
	public class TSSequenceConstraint : TSNodeListConstraint, TSHasDirectionConstraint, TSHasSpacingConstraint
	{
		private int direction;

		private double spacing;

		public virtual int getDirection()
		{
			return direction;
		}

		public virtual double getSpacing()
		{
			return spacing;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public TSSequenceConstraint()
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
		public TSSequenceConstraint(int style, int priority, int direction)
			: base(style, priority)
		{
			// Spacing starts at 40.0; the direction argument is checked before it is stored, so an
			// invalid code ends construction with an exception.
			spacing = 40.0;
			ValidateDirection(direction);
			this.direction = direction;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void ValidateSpacing(double value)
		{
			// Zero is allowed; a value such as -0.5 throws with error code 32.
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
			if (value != 0 && value != 2 && value != 1 && value != 3)
			{
				int errorCode = 29;
				string text = "Invalid direction specified!";
				throw new TSServiceException(errorCode, text);
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override bool checkValidity()
		{
			// One node, or none, makes the constraint invalid without consulting the base class.
			return (getNodeList().size() >= 2 && base.checkValidity()) ? true : false;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override TSConstraint cloneWithAttributes()
		{
			TSSequenceConstraint tSSequenceConstraint = new TSSequenceConstraint(getStyle(), getPriority(), getDirection());
			// Direction is passed to the constructor and spacing is set afterwards, so both are
			// validated on the clone.
			tSSequenceConstraint.setSpacing(getSpacing());
			return tSSequenceConstraint;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		protected internal override void copy(TSConstraint constraint)
		{
			// Copies the fields directly, without validation or change events.
			base.copy(constraint);
			if (constraint is TSSequenceConstraint)
			{
				direction = ((TSSequenceConstraint)constraint).getDirection();
				spacing = ((TSSequenceConstraint)constraint).getSpacing();
			}
		}

		[HideFromJava]
		protected TSSequenceConstraint(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}
	}
}
