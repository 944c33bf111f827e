/*
 * Adds pair constraints that hold locked node boxes in place, as a layout option named "Lock
 * nodes". For each locked vertex, the per-node flag bits decide which sides are tied to the
 * enclosing frame's guides. Selected or locked nodes also get their opposite sides paired.
 * Supports returns true in every case.
 */
using System;
using IKVM.Attributes;

namespace com.soldetro.common
{
	[Implements(new String[] {"com.soldetro.common.ILayoutOption"})]
	[SourceFile(null)]
	public class NodeLocker : java.lang.Object, ILayoutOption
	{
		private LayoutSettings4 settings;

		public NodeLocker(LayoutSettings4 settings)
		{
			this.settings = settings;
		}

		public virtual String GetName()
		{
			return "Lock nodes";
		}

		public virtual bool Supports(ConstraintSystem constraints)
		{
			com.soldetro.util.TSServiceInterruptHelper.isInterrupted();
			java.util.Iterator iterator = constraints.Vertices().iterator();
			while (iterator.hasNext())
			{
				// Every vertex must implement IStateHolder; a locked one must also be an
				// ExpandableNodeBounds whose owner is a MarginFrameNode, or the cast throws.
				IStateHolder holder = (IStateHolder)iterator.next();
				if (holder.IsLocked())
				{
					ExpandableNodeBounds bounds = (ExpandableNodeBounds)holder;
					com.soldetro.drawing.TSDNode node = bounds.GetNode();
					MarginFrameNode frame = (MarginFrameNode)bounds.GetOwner2();
					int flags = settings.GetNodeFlags(node);
					// Bits 4 and 8 tie the fourth and second sides to the frame's YGuide, and bits
					// 1 and 2 tie the first and third sides to its XGuide. The bits are checked
					// separately, so any mix can apply.
					if ((flags & 4) != 0)
						constraints.AddPairConstraint(bounds.GetFourthSide(), frame.YGuide);
					if ((flags & 8) != 0)
						constraints.AddPairConstraint(bounds.GetSecondSide(), frame.YGuide);
					if ((flags & 1) != 0)
						constraints.AddPairConstraint(bounds.GetFirstSide(), frame.XGuide);
					if ((flags & 2) != 0)
						constraints.AddPairConstraint(bounds.GetThirdSide(), frame.XGuide);
					// Selection pairs the first and third sides, and locking pairs the second and
					// fourth, separate from the frame flags.
					if (settings.IsNodeSelected(node))
						constraints.AddPairConstraint(bounds.GetFirstSide(), bounds.GetThirdSide());
					if (settings.IsNodeLocked(node))
						constraints.AddPairConstraint(bounds.GetSecondSide(), bounds.GetFourthSide());
				}
			}
			return true;
		}
	}
}
