/*
 * Holds an ordered run of route bundles joined end to end and lays it out as one unit.
 * AppendBundle and PrependBundle add bundles at either end and record their ports in Groups.
 * RouteChain threads one slot sequence through every bundle and stores each bundle's start and end
 * slot, which Apply later passes to the solver before reattaching the bundle. Partition and
 * HasCycle inspect the clusters at bundle ends, and CompareTo ranks chains.
 */
using System;
using System.Runtime.CompilerServices;
using IKVM.Attributes;

namespace com.soldetro.common
{
	[SourceFile(null)]
	public sealed partial class BundleChain : LayoutModel
	{
		/// <summary>
		/// Bundles in chain order; First, Last, GetStartPort and GetEndPort read its two ends.
		/// </summary>
		private NodeList Bundles;

		/// <summary>
		/// Ports of every added bundle, checked by WouldFormCycle before each add.
		/// </summary>
		private NodeSet Groups;


		/// <summary>
		/// Splits the bundles into runs in which no end cluster repeats one already met in that
		/// run. On a repeat a new run starts, seeded with that end cluster and the bundle's start
		/// cluster, and the new run takes the bundle. Example: A→B, B→C, C→A give [A→B, B→C] and
		/// [C→A]. With no bundles the result still holds one empty chain.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public java.util.List Partition()
		{
			NodeList parts = new NodeList();
			NodeSet clusters = new NodeSet();
			BundleChain part = new BundleChain();
			((java.util.List)parts).add(part);
			java.util.Iterator iterator = Bundles.iterator();
			while (iterator.hasNext())
			{
				RouteBundle bundle = (RouteBundle)iterator.next();
				RouteCluster cluster = bundle.StartPort().GetCluster();
				if (cluster != null)
				{
					((java.util.Set)clusters).add(cluster);
				}
				cluster = bundle.EndPort().GetCluster();
				if (cluster != null)
				{
					if (((java.util.Set)clusters).contains(cluster))
					{
						part = new BundleChain();
						((java.util.List)parts).add(part);
						((java.util.Set)clusters).clear();
						((java.util.Set)clusters).add(cluster);
						cluster = bundle.StartPort().GetCluster();
						if (cluster != null)
						{
							((java.util.Set)clusters).add(cluster);
						}
					}
					else
					{
						((java.util.Set)clusters).add(cluster);
					}
				}
				part.AppendBundle(bundle);
			}
			return parts;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public sealed override void Accept(FlowRouter router)
		{
			RouteChain(router, true);
		}

		/// <summary>
		/// Needs at least one bundle. Each bundle is routed from the previous bundle's last slot,
		/// so neighbouring bundles share the junction slot. Per bundle, PrimaryByKey keeps its
		/// start slot and SecondaryByKey its end slot, while ByElement maps slots to ports. Only
		/// the two outer slots go to AddForward and AddBackward.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void RouteChain(FlowRouter router, bool includeNodeBounds)
		{
			java.util.Iterator iterator = Bundles.iterator();
			RouteBundle bundle = (RouteBundle)iterator.next();
			PrimaryByKey.clear();
			SecondaryByKey.clear();
			ByElement.clear();
			LayoutSlot startSlot = bundle.FindStartLane(router);
			LayoutSlot slot = startSlot;
			ByElement.put(startSlot, bundle.StartPort());
			EdgeList slots;
			do
			{
				slots = bundle.RouteSlots(slot, router, includeNodeBounds);
				LayoutSlot endSlot = (LayoutSlot)slots.getLast();
				SecondaryByKey.put(bundle, endSlot);
				PrimaryByKey.put(bundle, slot);
				ByElement.put(endSlot, bundle.EndPort());
				slot = endSlot;
				bundle = (iterator.hasNext() ? ((RouteBundle)iterator.next()) : null);
			}
			while (bundle != null);
			router.AddForward(startSlot);
			router.AddBackward((LayoutSlot)slots.getLast());
		}

		/// <summary>
		/// The slot pairs looked up here are the ones RouteChain stores per bundle.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public sealed override void Apply(SpacingSolver solver)
		{
			java.util.Iterator iterator = Bundles.iterator();
			while (iterator.hasNext())
			{
				RouteBundle bundle = (RouteBundle)iterator.next();
				bundle.Reattach(solver.BuildSegmentPath(GetPrimary(bundle), GetSecondary(bundle)));
			}
		}

		/// <summary>
		/// True when an end cluster was already seen as a start or end of this bundle or an earlier
		/// one; null end clusters never count. Example: A→B then B→A gives true. A chain of one
		/// bundle always gives false.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public bool HasCycle()
		{
			if (Bundles.size() > 1)
			{
				NodeSet clusters = new NodeSet(Bundles.size());
				java.util.Iterator iterator = Bundles.iterator();
				while (iterator.hasNext())
				{
					RouteBundle bundle = (RouteBundle)iterator.next();
					RouteCluster cluster = bundle.StartPort().GetCluster();
					((java.util.Set)clusters).add(cluster);
					cluster = bundle.EndPort().GetCluster();
					if (cluster != null && ((java.util.Set)clusters).contains(cluster))
					{
						return true;
					}
					((java.util.Set)clusters).add(cluster);
				}
				return false;
			}
			return false;
		}

		public sealed override RouteProfile GetOwner()
		{
			return Shape;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public BundleChain()
		{
			Bundles = new NodeList();
			Groups = new NodeSet();
			Shape = new EdgeRoutingParams();
			GC.KeepAlive(this);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void AppendBundle(RouteBundle bundle)
		{
			if (!WouldFormCycle(bundle))
			{
				string message = "adding this bundle would form a cycle.";
				throw new java.lang.IllegalArgumentException(message);
			}
			Shape.MergeFrom(bundle.GetOwner());
			Bundles.addLast(bundle);
			Groups.add(bundle.StartPort());
			Groups.add(bundle.EndPort());
		}

		/// <summary>
		/// True unless both ports are already in Groups, so the add methods proceed only when at
		/// least one port is new and throw otherwise.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public bool WouldFormCycle(RouteBundle bundle)
		{
			return ((!Groups.contains(bundle.StartPort())) || (!Groups.contains(bundle.EndPort()))) ? true : false;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public RouteBundle First()
		{
			RouteBundle result = null;
			if (!((java.util.List)Bundles).isEmpty())
			{
				result = (RouteBundle)Bundles.getFirst();
			}
			return result;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public RouteBundle Last()
		{
			RouteBundle result = null;
			if (!((java.util.List)Bundles).isEmpty())
			{
				result = (RouteBundle)Bundles.getLast();
			}
			return result;
		}

		/// <summary>
		/// Unlike AppendBundle, the bundle's profile is not merged into Shape.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void PrependBundle(RouteBundle bundle)
		{
			if (!WouldFormCycle(bundle))
			{
				string message = "adding this bundle would form a cycle.";
				throw new java.lang.IllegalArgumentException(message);
			}
			Bundles.addFirst(bundle);
			Groups.add(bundle.StartPort());
			Groups.add(bundle.EndPort());
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public sealed override TBox GetStartPort()
		{
			return ((RouteBundle)Bundles.getFirst()).GetStartPort();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public sealed override TBox GetEndPort()
		{
			return ((RouteBundle)Bundles.getLast()).GetEndPort();
		}

		/// <summary>
		/// Unmatched slots over total slots, summed from each bundle's LastIndex and its count
		/// cached by RecountUnmatched. Example: totals of 5 and 1 give 0.2; a zero total gives NaN
		/// or infinity.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private double UnmatchedRatio()
		{
			int slotCount = 0;
			int unmatchedCount = 0;
			java.util.Iterator iterator = Bundles.iterator();
			while (iterator.hasNext())
			{
				RouteBundle bundle = (RouteBundle)iterator.next();
				slotCount += bundle.LastIndex();
				unmatchedCount += bundle.Order();
			}
			return (double)unmatchedCount / (double)slotCount;
		}

		/// <summary>
		/// Closed chains, whose first start port is the same object as their last end port, sort
		/// after open ones. Otherwise the higher maximum bundle GetOrder sorts later, and on a tie
		/// the least bundles decide by RouteBundle.CompareTo.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public sealed override int CompareTo(object obj)
		{
			BundleChain other = (BundleChain)obj;
			int closed = (((object)First().StartPort() == (object)Last().EndPort()) ? 1 : 0);
			int otherClosed = (((object)other.First().StartPort() == (object)other.Last().EndPort()) ? 1 : 0);
			int result;
			if (closed != 0 && otherClosed == 0)
			{
				result = 1;
			}
			else if (closed == 0 && otherClosed != 0)
			{
				result = -1;
			}
			else
			{
				RouteBundle highest = null;
				RouteBundle otherHighest = null;
				java.util.Iterator iterator = Bundles.iterator();
				while (iterator.hasNext())
				{
					RouteBundle bundle = (RouteBundle)iterator.next();
					if (highest == null || highest.GetOrder() < bundle.GetOrder())
					{
						highest = bundle;
					}
				}
				iterator = other.Bundles.iterator();
				while (iterator.hasNext())
				{
					RouteBundle bundle = (RouteBundle)iterator.next();
					if (otherHighest == null || otherHighest.GetOrder() < bundle.GetOrder())
					{
						otherHighest = bundle;
					}
				}
				if (highest.GetOrder() < otherHighest.GetOrder())
				{
					result = -1;
				}
				else if (highest.GetOrder() > otherHighest.GetOrder())
				{
					result = 1;
				}
				else
				{
					RouteBundle least = null;
					RouteBundle otherLeast = null;
					java.util.Iterator bundles = Bundles.iterator();
					RouteBundle candidate;
					while (bundles.hasNext())
					{
						candidate = (RouteBundle)bundles.next();
						if (least == null || least.CompareTo(candidate) > 0)
						{
							least = candidate;
						}
					}
					bundles = other.Bundles.iterator();
					while (bundles.hasNext())
					{
						candidate = (RouteBundle)bundles.next();
						if (otherLeast == null || otherLeast.CompareTo(candidate) > 0)
						{
							otherLeast = candidate;
						}
					}
					if (least == null)
					{
						result = -1;
					}
					else if (otherLeast == null)
					{
						result = 1;
					}
					else
					{
						result = least.CompareTo(otherLeast);
					}
				}
			}
			return result;
		}
	}
}
