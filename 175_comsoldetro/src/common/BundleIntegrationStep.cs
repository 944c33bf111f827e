/*
 * Prepares bundled groups of segments in a constraint system, then reconciles pairs of opposed
 * segments inside each group. The constructor keeps the group list. Supports sorts each group and
 * adds it to the system as a component. It then runs a ClusterLayout over every child of the
 * system's nodes together with those groups, and revisits each group that has more than one item.
 * Within such a group, two segments with equal endpoint pair and cross coordinate but different
 * orientations get one neighbouring segment flipped.
 */
using System;
using System.Runtime.CompilerServices;
using com.soldetro.util;
using java.util;
namespace com.soldetro.common
{
	public class BundleIntegrationStep : java.lang.Object, ILayoutOption
	{
		private java.util.List groups;

		[MethodImpl(MethodImplOptions.NoInlining)]
		public BundleIntegrationStep(java.util.List groupList)
		{
			groups = groupList;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal java.util.List CollectItems(ConstraintSystem system)
		{
			// Flattens the children of every system node, in node order, into one list; each node
			// must be a PathShape or the cast throws.
			com.soldetro.util.TSArrayList items = new com.soldetro.util.TSArrayList();
			java.util.Iterator iterator = system.Nodes().iterator();

			while (true)
			{
				if (!iterator.hasNext())
				{
					break;
				}

				PathShape shape = (PathShape)iterator.next();
				items.addAll(shape.GetChildren());
			}

			return (java.util.List)items;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual bool Supports(ConstraintSystem system)
		{
			// Starts at 1 and is never changed, so the method reports true.
			int result = 1;
			system.EnsureUpdated();
			java.util.Iterator iterator = groups.iterator();

			while (true)
			{
				SortedGroup group;

				if (!iterator.hasNext())
				{
					break;
				}

				group = (SortedGroup)iterator.next();
				group.SortItems();
				system.AddComponent(group, true);
			}

			ClusterLayout layout = new ClusterLayout();
			layout.SetNodes(CollectItems(system));
			layout.SetGroups(groups);
			layout.Compute();
			java.util.Iterator groupIterator = groups.iterator();

			while (true)
			{
				SortedGroup current;

				if (!groupIterator.hasNext())
				{
					break;
				}

				current = (SortedGroup)groupIterator.next();
				if (current.GetItems().size() > 1)
				{
					// Sorted again after Compute, so the pair scan below works on the order the
					// layout leaves.
					current.SortItems();
					java.util.Iterator itemIterator = current.GetItems().iterator();

					while (true)
					{
						OrientedSegment segment;

						if (!itemIterator.hasNext())
						{
							break;
						}

						segment = (OrientedSegment)itemIterator.next();
						// Each segment before the current one in the group is compared with it,
						// so each pair is reconciled once.
						java.util.Iterator otherIterator = current.GetItems().iterator();

						while (otherIterator.hasNext())
						{
						OrientedSegment other = (OrientedSegment)otherIterator.next();
						if (other == segment)
						{
							break;
						}

						if (other.GetEndpointPair() == segment.GetEndpointPair() && other.GetOrientation() != segment.GetOrientation() && other.GetCrossCoord() == segment.GetCrossCoord())
						{
							// Only the segment shared by the two chains is flipped: other's
							// successor when it is segment's predecessor and negative, otherwise
							// other's predecessor when it is segment's successor and positive.
							if (other.GetNextSegment() == segment.GetPreviousSegment() && other.GetNextSegment().GetOrientation().IsNegative())
							{
								((EditableSegment)other.GetNextSegment()).FlipOrientation();
							}
							else if (other.GetPreviousSegment() == segment.GetNextSegment() && other.GetPreviousSegment().GetOrientation().IsPositive())
							{
								((EditableSegment)other.GetPreviousSegment()).FlipOrientation();
							}
						}
						}
					}
				}
			}

			return result != 0;
		}

		public virtual string GetName()
		{
			return "Bundle integration";
		}
	}
}
