/*
 * A node-list constraint that stores an orientation and an alignment as small integer codes. Its
 * setters validate the value, throwing TSServiceException for anything outside the accepted codes,
 * and fire a constraint-changed event only when the stored value changes. checkValidity adds a
 * minimum of two nodes to the base checks.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;
using IKVM.Attributes;

namespace com.soldetro.service.layout
{
	[Implements(new string[] { "com.soldetro.service.layout.TSHasAlignmentConstraint", "com.soldetro.service.layout.TSHasOrientationConstraint" })]
	[SourceFile(null)]
	[Serializable]
	public class TSAlignmentConstraint : TSNodeListConstraint, TSHasAlignmentConstraint, TSHasOrientationConstraint
	{
		private int orientation;

		private int alignment;

		public virtual int getAlignment()
		{
			return alignment;
		}

		public virtual int getOrientation()
		{
			return orientation;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public TSAlignmentConstraint(int style, int priority, int orientation)
			: base(style, priority)
		{
			// Alignment starts at 0 and is not a constructor argument; only the orientation
			// argument is validated, and a bad one throws with error code 28.
			alignment = 0;
			ValidateOrientation(orientation);
			this.orientation = orientation;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void ValidateAlignment(int value)
		{
			// Accepted codes are 0, 1 and 2; anything else, such as 3 or -1, throws with error
			// code 30.
			if (value != 0 && value != 1 && value != 2 && value != 2 && value != 1)
			{
				int errorCode = 30;
				string text = "Invalid alignment specified!";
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
		public virtual void setAlignment(int value)
		{
			ValidateAlignment(value);
			int num = alignment;
			alignment = value;
			// Comparing with the old value means setting the current alignment again raises no
			// event.
			if (num != value)
			{
				fireConstraintChangedEvent();
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public TSAlignmentConstraint()
			: this(-1, 0, 0)
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void setOrientation(int value)
		{
			ValidateOrientation(value);
			int num = orientation;
			orientation = value;
			if (num != value)
			{
				fireConstraintChangedEvent();
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override bool checkValidity()
		{
			// Zero or one node makes the constraint invalid; base.checkValidity runs only when the
			// size test passes.
			return (getNodeList().size() >= 2 && base.checkValidity()) ? true : false;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override TSConstraint cloneWithAttributes()
		{
			// Only style, priority, orientation and alignment are carried over; no nodes are
			// passed to the clone here.
			TSAlignmentConstraint tSAlignmentConstraint = new TSAlignmentConstraint(getStyle(), getPriority(), getOrientation());
			tSAlignmentConstraint.setAlignment(getAlignment());
			return tSAlignmentConstraint;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		protected internal override void copy(TSConstraint constraint)
		{
			// Fields are assigned directly, so there is no validation and no change event; a
			// constraint of another type only gets the base part.
			base.copy(constraint);
			if (constraint is TSAlignmentConstraint)
			{
				alignment = ((TSAlignmentConstraint)constraint).getAlignment();
				orientation = ((TSAlignmentConstraint)constraint).getOrientation();
			}
		}

		[HideFromJava]
		protected TSAlignmentConstraint(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}
	}
}
