/*
 * Defines a rectangle centered on a point and sized to a label. It also carries the label, an
 * optional anchor point and anchor side, a ratio value and a creation index. Every constructor
 * leads to the centered bounds, and a static counter numbers boxes in construction order across
 * all instances. CalculateOverlap measures how much of the box another rectangle covers.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;

using ikvm.runtime;

using com.soldetro.common;
using com.soldetro.drawing.geometry;
using com.soldetro.drawing;

namespace com.soldetro.common
{
	[Serializable]
	public class LabelBox : global::com.soldetro.drawing.geometry.TSRect
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void EnsureLoaded()
		{
		}

		/// <summary>
		/// Centers the box on (x, y): a 40 by 20 label at (100, 50) gives x from 80 to 120 and y
		/// from 40 to 60. The label must be non-null because its size is read in the base call. A
		/// box built this way has no anchor and anchor side 8.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public LabelBox(double x, double y, global::com.soldetro.drawing.TSLabel label) : 
			base(x - label.getWidth() / 2.0, y - label.getHeight() / 2.0, x + label.getWidth() / 2.0, y + label.getHeight() / 2.0)
		{
            this.anchor = null;
            this.anchorSide = 8;
            this.label = label;
            this.ratio = 0f;
            this.index = nextIndex;
            nextIndex++;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public LabelBox(double x, double y, global::com.soldetro.drawing.TSLabel label, global::com.soldetro.drawing.geometry.TSConstPoint anchor, int anchorSide) : 
			base(x - label.getWidth() / 2.0, y - label.getHeight() / 2.0, x + label.getWidth() / 2.0, y + label.getHeight() / 2.0)
		{
            this.anchor = null;
			this.anchorSide = 8;
            this.label = label;
            this.ratio = 0f;
            this.anchor = anchor;
			this.anchorSide = anchorSide;
			this.index = nextIndex;
            nextIndex++;
		}
 
		[MethodImpl(MethodImplOptions.NoInlining)]
		public LabelBox(double x, double y, global::com.soldetro.drawing.TSLabel label, double anchorX, double anchorY, int anchorSide) : 
			this(x, y, label, new global::com.soldetro.drawing.geometry.TSConstPoint(anchorX, anchorY), anchorSide)
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
        public LabelBox(global::com.soldetro.drawing.geometry.TSConstPoint center, global::com.soldetro.drawing.TSLabel label) : 
			this(center.getX(), center.getY(), label)
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public LabelBox(global::com.soldetro.drawing.geometry.TSConstPoint center, global::com.soldetro.drawing.TSLabel label, global::com.soldetro.drawing.geometry.TSConstPoint anchor, int anchorSide) : 
			this(center.getX(), center.getY(), label, anchor, anchorSide)
		{
		}

		internal virtual double GetRatio()
		{
			return this.ratio;
		}

		internal virtual void SetRatio(double value)
		{
			this.ratio = (double)value;
		}

		internal virtual global::com.soldetro.drawing.TSLabel GetLabel()
		{
			return this.label;
		}

		internal virtual int GetIndex()
		{
			return this.index;
		}

		internal virtual global::com.soldetro.drawing.geometry.TSConstPoint GetAnchor()
		{
			return this.anchor;
		}

		internal virtual int GetAnchorSide()
		{
			return this.anchorSide;
		}

		/// <summary>
		/// Returns the overlap area as a fraction of this box's own area, so the result is relative
		/// to this box. A 10 by 10 box overlapped over 5 by 4 gives 20 / 100 = 0.2. No
		/// intersection, or a box with zero width or height, yields 0, which also avoids dividing
		/// by zero.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal virtual double CalculateOverlap(global::com.soldetro.drawing.geometry.TSConstRect rect)
		{
			global::com.soldetro.drawing.geometry.TSConstRect overlap = this.intersection(rect);
			double fraction = 0.0;
			if (overlap != null && this.getWidth() > 0.0 && this.getHeight() > 0.0)
			{
				fraction = overlap.getWidth() * overlap.getHeight() / (this.getWidth() * this.getHeight());
			}
			return fraction;
		}

		/// <summary>
		/// Runs TSRect.Initialize and starts the index counter at 0 before any LabelBox is created.
		/// </summary>
		static LabelBox()
		{
			global::com.soldetro.drawing.geometry.TSRect.Initialize();
			nextIndex = 0;
		}

        [global::IKVM.Attributes.HideFromJava]
        protected LabelBox(SerializationInfo info, StreamingContext context) : 
			base(info, context)
		{
		}

		private global::com.soldetro.drawing.TSLabel label;

		private double ratio;

		private int index;

		private const long SerialVersionUid = 1L;

		private global::com.soldetro.drawing.geometry.TSConstPoint anchor;

		private int anchorSide;

		/// <summary>
		/// Shared by all instances and increased by one on each construction through the coordinate
		/// constructors.
		/// </summary>
		private static int nextIndex;
	}
}
