/*
 * Groups several layout nodes under one node that stands in for them. Position, index, rank,
 * bounds, degree, weight and orientation queries all answer from the first item in the list. The
 * constructor copies the given list and makes the group the parent of each item. GroupEqualItems
 * sorts the items by endpoint and turns each run of equal edges into a new child group, giving
 * consecutive depths along the way. ReindexReversed sorts by rank and assigns a contiguous depth
 * range, upward or downward. Both comparers are static and shared, created in the type
 * initializer.
 */
using System.Runtime.CompilerServices;
using IKVM.Attributes;

using com.soldetro.util;

namespace com.soldetro.common
{
	
	[SourceFile(null)]
	public sealed class EdgeGroup : LayoutNode3
	{
		private java.util.List items;

		[Modifiers(Modifiers.Private | Modifiers.Static | Modifiers.Final)]
		private static java.util.Comparator endpointComparer;

		[Modifiers(Modifiers.Private | Modifiers.Static | Modifiers.Final)]
		private static java.util.Comparator rankComparer;

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static new void StaticInit()
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public EdgeGroup(java.util.List list)
		{
			// Copying leaves the caller's list untouched and lets AddItem append later. This
			// matters when GroupEqualItems passes in the immutable empty list.
			items = new TSArrayList((java.util.Collection)(object)list);
			java.util.Iterator iterator = items.iterator();
			while (true)
			{
				if (!iterator.hasNext())
				{
					break;
				}
				LayoutNode3 node = (LayoutNode3)iterator.next();
				node.SetParent(this);
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void AddItem(LinkedEdge edge)
		{
			// Edges placed in a subgroup get the minimum int depth as a placeholder, while the
			// subgroup itself carries the real depth.
			items.add(edge);
			edge.SetParent(this);
			((HierarchyNode)edge).SetDepth(int.MinValue);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[Modifiers(Modifiers.Private | Modifiers.Final)]
		private LayoutNode3 GetFirst()
		{
			LayoutNode3 result = (LayoutNode3)null;
			// An empty group yields null, so every getter below that delegates to the first item
			// needs at least one item.
			if (items.size() > 0)
			{
				result = (LayoutNode3)items.get(0);
			}
			return result;
		}

		public java.util.List GetItems()
		{
			return items;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public sealed override double GetCenterX()
		{
			return GetFirst().GetCenterX();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public sealed override double GetCenterY()
		{
			return GetFirst().GetCenterY();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public sealed override int GetIndex()
		{
			return GetFirst().GetIndex();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public sealed override int GetRank()
		{
			return GetFirst().GetRank();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override LinkedEdge GetBoundsX()
		{
			return GetFirst().GetBoundsX();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override LinkedEdge GetBoundsY()
		{
			return GetFirst().GetBoundsY();
		}

		public sealed override void Reset()
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override int GetDegree()
		{
			return GetFirst().GetDegree();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		protected internal sealed override double GetWeight()
		{
			return GetFirst().GetWeight();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		protected internal sealed override Orientation GetGroup()
		{
			return GetFirst().GetGroup();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public java.util.List GroupEqualItems()
		{
			TSArrayList result = new TSArrayList();
			TSSort.sort(items, endpointComparer);
			java.util.Iterator iterator = items.iterator();
			LinkedEdge next = (LinkedEdge)iterator.next();
			// Once the items are sorted, a first item equal to the last means every item shares
			// one endpoint, and the method then returns null instead of a list. The list must be
			// non-empty, since next() is called unconditionally.
			if (endpointComparer.compare((object)next, items.get(items.size() - 1)) == 0)
			{
				result = null;
			}
			else
			{
				// Depths run one per edge from this group's depth, and a subgroup takes the depth
				// of its first edge. For example, sorted A, B, B, C at depth 5 give A depth 5, a
				// group of both Bs depth 6, and C depth 8.
				int depth = GetDepth();
				while (true)
				{
					if (next == null)
					{
						break;
					}
					LinkedEdge current = next;
					if (iterator.hasNext())
					{
						next = (LinkedEdge)iterator.next();
					}
					else
					{
						next = null;
					}
					if (next != null && endpointComparer.compare((object)current, (object)next) == 0)
					{
						EdgeGroup group = new EdgeGroup((java.util.List)(object)java.util.Collections.EMPTY_LIST);
						result.add(group);
						// The new subgroup has no parent, unlike the edges it receives through
						// AddItem.
						group.SetParent(null);
						((HierarchyNode)group).SetDepth(depth);
						group.AddItem(current);
						depth++;
						while (true)
						{
							// Each candidate is compared with current, the first edge of the run,
							// so the run ends at the first edge with a different endpoint.
							if (next == null || endpointComparer.compare((object)current, (object)next) != 0)
							{
								break;
							}
							group.AddItem(next);
							depth++;
							if (iterator.hasNext())
							{
								next = (LinkedEdge)iterator.next();
							}
							else
							{
								next = null;
							}
						}
					}
					else
					{
						result.add(current);
						((HierarchyNode)current).SetDepth(depth);
						depth++;
					}
				}
			}
			return (java.util.List)(object)result;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public java.util.List ReindexReversed()
		{
			NodeList result = new NodeList();
			TSSort.sort(items, rankComparer);
			LinkedEdge first = (LinkedEdge)items.get(0);
			// ascending is 1 when the vertical test and the node-base flag disagree, and then depths
			// ascend; otherwise they descend.
			int ascending = (!((object)first.GetGroup() == (object)Orientation.Vertical == first.GetNodeBase().IsForward()) ? 1 : 0);
			int depth = GetDepth();
			if (ascending == 0)
			{
				// A descending order starts at the top so both directions cover the same span. At
				// depth 5 with three items, the depths are 7, 6, 5.
				depth += items.size() - 1;
			}
			java.util.Iterator iterator = items.iterator();
			while (true)
			{
				if (!iterator.hasNext())
				{
					break;
				}
				LinkedEdge edge = (LinkedEdge)iterator.next();
				edge.SetParent(this);
				((HierarchyNode)edge).SetDepth(depth);
				result.add(edge);
				if (ascending != 0)
				{
					depth++;
				}
				else
				{
					depth--;
				}
			}
			return (java.util.List)(object)result;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void ClearItems()
		{
			// The group is emptied and detached from its parent.
			items = java.util.Collections.EMPTY_LIST;
			((HierarchyNode)this).parent = null;
		}

		static EdgeGroup()
		{
			// The comparers are built once here and shared by every instance.
			LayoutNode3.ResetCounters();
			endpointComparer = (java.util.Comparator)new EndpointComparer();
			rankComparer = (java.util.Comparator)new RankComparer();
		}
	}
}
