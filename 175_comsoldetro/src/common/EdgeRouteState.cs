/*
 * Holds a LayeredGraph reference and an integer mode, and derives from the mode an orientation and
 * a flexibility flag.
 */
using System;
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using IKVM.Runtime;

namespace com.soldetro.common
{
	[SourceFile("com/soldetro/common/bi.java")]
	public class EdgeRouteState : java.lang.Object
	{
		private LayeredGraph model;

		private int mode;

		[MethodImpl(MethodImplOptions.NoInlining)]
		public EdgeRouteState()
		{
			model = null;
			mode = 3;
		}

		public virtual void SetModel(LayeredGraph layeredGraph)
		{
			model = layeredGraph;
		}

		public virtual LayeredGraph GetModel()
		{
			return model;
		}

		public virtual void SetMode(int value)
		{
			mode = value;
		}

		public virtual int GetMode()
		{
			return mode;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual Orientation GetStyle()
		{
			Orientation result = Orientation.Undefined;
			// Modes 3 and 1 give Horizontal, 0 and 2 give Vertical, and any other value gives
			// Undefined. The default mode 3 is horizontal and flexible.
			if (mode == 3 || mode == 1)
			{
				result = Orientation.Horizontal;
			}
			else if (mode == 0 || mode == 2)
			{
				result = Orientation.Vertical;
			}
			return result;
		}

		public virtual bool IsFlexible()
		{
			// True only for modes 3 and 2, one of each orientation.
			return ((mode == 3 || mode == 2) ? 1 : 0) != 0;
		}
	}
}
