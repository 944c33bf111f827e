/*
 * Gives every segment in the node list a new order by joining linked segments into chains and
 * grouping chains that share a cross coordinate. Callers set nodes and groups first. Compute then
 * runs BuildForest, ResolveGroups and AssignOrders in that order, each working on the forest the
 * previous step left. ResolveGroups passes pairs of chains from shared groups to DisjointNodeSets
 * until the forest has no groups left, and AssignOrders numbers all nodes from 0.
 */
using System.Runtime.CompilerServices;
using java.lang;
using java.util;
namespace com.soldetro.common
{
	public class ClusterLayout : object
	{
		private global::java.util.List groups;
		private global::java.util.List nodes;
		/// <summary>
		/// Subset of nodes whose endpoint pair reports IsValid2; only these get chains.
		/// </summary>
		private global::java.util.List activeNodes;
		private global::com.soldetro.common.PartitionForest forest;
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static double AverageOf(ClusterLayout layout, Chain chain)
		{
			return layout.AverageOrder(chain);
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		private double AverageOrder(Chain chain)
		{
			double sum = 0.0;
			Iterator iterator = chain.GetNodeSequence().iterator();
			while (iterator.hasNext())
			{
				OrientedSegment segment = (OrientedSegment)iterator.next();
				sum += (double)segment.GetOrder();
			}
			return sum / (double)chain.NodeCount();
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void BuildForest()
		{
			this.activeNodes = new com.soldetro.util.TSArrayList();
			Iterator iterator = this.nodes.iterator();
			while (iterator.hasNext())
			{
				EditableSegment editable = (EditableSegment)iterator.next();
				if (((IStateHolder)editable.GetEndpointPair()).IsValid2())
				{
					this.activeNodes.add(editable);
				}
			}
			com.soldetro.util.TSHashMap chainBySegment = new com.soldetro.util.TSHashMap(this.activeNodes.size());
			this.forest = new global::com.soldetro.common.PartitionForest(this.activeNodes.size());
			iterator = this.activeNodes.iterator();
			while (iterator.hasNext())
			{
				OrientedSegment key = (OrientedSegment)iterator.next();
				Chain value = this.forest.AddNode(key);
				((Map)chainBySegment).put(key, value);
			}
			// Runs only after every active segment has a chain, so the lookup for a previous
			// segment can find chains created later in the list.
			iterator = this.activeNodes.iterator();
			while (iterator.hasNext())
			{
				OrientedSegment segment = (OrientedSegment)iterator.next();
				Chain chain = (Chain)((Map)chainBySegment).get(segment);
				OrientedSegment previous = segment.GetPrevious();
				if (previous != null)
				{
					Chain previousChain = (Chain)((Map)chainBySegment).get(previous);
					this.forest.Connect(chain, previousChain);
				}
			}
			iterator = this.groups.iterator();
			while (iterator.hasNext())
			{
				SortedGroup group = (SortedGroup)iterator.next();
				com.soldetro.util.TSArrayList buckets = new com.soldetro.util.TSArrayList();
				// Keyed by boxed Double, so only exactly equal cross coordinates share a bucket;
				// buckets keeps the order in which coordinates are first seen.
				com.soldetro.util.TSHashMap bucketByCoord = new com.soldetro.util.TSHashMap();
				Iterator itemIterator = group.GetItems().iterator();
				while (itemIterator.hasNext())
				{
					OrientedSegment item = (OrientedSegment)itemIterator.next();
					Chain itemChain = (Chain)((Map)chainBySegment).get(item);
					Double coord = new Double(item.GetCrossCoord());
					List bucket = (List)((Map)bucketByCoord).get(coord);
					if (bucket == null)
					{
						bucket = new com.soldetro.util.TSArrayList();
						((Map)bucketByCoord).put(coord, bucket);
						buckets.add(bucket);
					}
					bucket.add(itemChain);
				}
				itemIterator = buckets.iterator();
				while (itemIterator.hasNext())
				{
					List bucket = (List)itemIterator.next();
					this.forest.CreateGroup(bucket);
				}
			}
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		private NodeGroup FindSmallestGroup(global::java.util.List candidates)
		{
			int smallest = int.MaxValue;
			NodeGroup result = null;
			Iterator iterator = candidates.iterator();
			while (iterator.hasNext())
			{
				NodeGroup group = (NodeGroup)iterator.next();
				if (group.ChainCount() < smallest)
				{
					smallest = group.ChainCount();
					result = group;
				}
			}
			return result;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void ResolveGroups()
		{
			Iterator iterator = this.forest.GetGroups().iterator();
			while (iterator.hasNext())
			{
				NodeGroup group = (NodeGroup)iterator.next();
				List sorted = new com.soldetro.util.TSArrayList(group.GetChains());
				com.soldetro.util.TSSort.sort(sorted, new ValueComparer3(this));
				group.GetChains().clear();
				group.GetChains().addAll(sorted);
			}
			// Repeats until the forest's sorted group set is empty; each round starts from its
			// first group and works through a pending list.
			while (!this.forest.GetGroups().isEmpty())
			{
				com.soldetro.util.TSNoDuplicateList pending = new com.soldetro.util.TSNoDuplicateList();
				NodeGroup first = (NodeGroup)this.forest.GetGroups().first();
				pending.add(first);
				NodeGroup current = first;
				while (!pending.isEmpty())
				{
					// A group with at most one chain has nothing to pair, so it leaves pending and
					// the smallest pending group is taken next; current changes only here.
					if (current.ChainCount() <= 1)
					{
						pending.remove(current);
						current = this.FindSmallestGroup(pending);
					}
					else
					{
						Chain firstChain = (Chain)current.GetChains().get(0);
						Chain secondChain = (Chain)current.GetChains().get(1);
						// Groups that DisjointNodeSets reports as end items and that still hold
						// several chains are queued, and its start items are dropped from pending.
						DisjointNodeSets sets = new DisjointNodeSets(this.forest, firstChain, secondChain);
						sets.ResetSets();
						Iterator setIterator = sets.GetEndItems().iterator();
						while (setIterator.hasNext())
						{
							NodeGroup endGroup = (NodeGroup)setIterator.next();
							if (endGroup.ChainCount() > 1)
							{
								pending.add(endGroup);
							}
						}
						setIterator = sets.GetStartItems().iterator();
						while (setIterator.hasNext())
						{
							NodeGroup startGroup = (NodeGroup)setIterator.next();
							pending.remove(startGroup);
						}
					}
				}
			}
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void AssignOrders()
		{
			List ordered = new com.soldetro.util.TSArrayList(this.nodes);
			com.soldetro.util.TSHashMap chainBySegment = new com.soldetro.util.TSHashMap(this.forest.GetNodes().size());
			com.soldetro.util.TSHashMap indexBySegment = new com.soldetro.util.TSHashMap(this.forest.GetNodes().size());
			com.soldetro.util.TSHashMap weightByChain = new com.soldetro.util.TSHashMap(this.forest.GetNodes().size());
			Iterator iterator = this.forest.GetNodes().iterator();
			while (iterator.hasNext())
			{
				Chain chain = (Chain)iterator.next();
				int index = 0;
				int minimumOrder = int.MaxValue;
				Iterator segmentIterator = chain.GetNodeSequence().iterator();
				while (segmentIterator.hasNext())
				{
					OrientedSegment segment = (OrientedSegment)segmentIterator.next();
					((Map)chainBySegment).put(segment, chain);
					((Map)indexBySegment).put(segment, new Integer(index));
					index++;
					minimumOrder = System.Math.Min(minimumOrder, segment.GetOrder());
				}
				((Map)weightByChain).put(chain, new Integer(minimumOrder));
			}
			// Sorting must finish before renumbering, because the comparer reads GetOrder for
			// nodes that have no chain.
			com.soldetro.util.TSSort.sort(ordered, new GroupOrderComparer2(this, chainBySegment, indexBySegment, weightByChain));
			int order = 0;
			iterator = ordered.iterator();
			while (iterator.hasNext())
			{
				EditableSegment editable = (EditableSegment)iterator.next();
				editable.SetOrder(order);
				order++;
			}
			// Orientation is updated in a separate pass, so every node already carries its new
			// order when UpdateOrientationByOrder runs.
			iterator = ordered.iterator();
			while (iterator.hasNext())
			{
				EditableSegment editable = (EditableSegment)iterator.next();
				editable.UpdateOrientationByOrder();
			}
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		public ClusterLayout()
		{
			this.forest = null;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void Compute()
		{
			this.BuildForest();
			this.ResolveGroups();
			this.AssignOrders();
		}
		public virtual void SetGroups(global::java.util.List groups)
		{
			this.groups = groups;
		}
		public virtual global::java.util.List GetNodes()
		{
			return this.nodes;
		}
		public virtual void SetNodes(global::java.util.List nodes)
		{
			this.nodes = nodes;
		}
	}
}
