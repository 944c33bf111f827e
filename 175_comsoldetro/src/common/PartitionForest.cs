/*
 * Holds the chains built from segments and a sorted set of groups of chains, and keeps the
 * ClusterEdge links between chains up to date as chains merge. Connect registers an edge on both
 * ends, and CreateGroup adds a group and informs chains linked to its members. Merge folds one
 * chain into another, moving its segments, group memberships and edges. A group left with one
 * chain after a merge is dropped and can be reported to a DisjointNodeSets.
 */
using System.Runtime.CompilerServices;
using java.lang;
using java.util;
namespace com.soldetro.common
{
	public class PartitionForest : object
	{
		private com.soldetro.util.TSNoDuplicateList chains;
		private com.soldetro.util.TSTreeSet groups;
		[MethodImpl(MethodImplOptions.NoInlining)]
		public PartitionForest(int capacity)
		{
			this.chains = new com.soldetro.util.TSNoDuplicateList(capacity);
			this.groups = this.CreateGroupSet();
		}
		public virtual com.soldetro.util.TSNoDuplicateList GetNodes()
		{
			return this.chains;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual Chain AddNode(OrientedSegment segment)
		{
			Chain chain = new Chain(segment);
			this.chains.add(chain);
			return chain;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual ClusterEdge Connect(Chain first, Chain second)
		{
			ClusterEdge edge = new ClusterEdge(first, second);
			edge.EndH.Pending.add(edge);
			edge.EndG.Pending.add(edge);
			edge.EndH.Connections.put(edge.EndG, edge);
			edge.EndG.Connections.put(edge.EndH, edge);
			edge.EndH.SetOwners(edge.EndG.Groups, edge.EndG);
			edge.EndG.SetOwners(edge.EndH.Groups, edge.EndH);
			return edge;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual NodeGroup CreateGroup(Collection members)
		{
			NodeGroup group = null;
			if (members.size() > 1)
			{
				group = new NodeGroup(0);
				group.SetIndex(this.groups.size());
				Iterator iterator = members.iterator();
				while (iterator.hasNext())
				{
					Chain chain = (Chain)iterator.next();
					group.AddChain(chain);
					chain.AddGroup(group);
					Iterator edgeIterator = chain.GetPending().iterator();
					while (edgeIterator.hasNext())
					{
						ClusterEdge edge = (ClusterEdge)edgeIterator.next();
						edge.OtherEnd(chain).SetOwner(group, chain);
					}
				}
				this.groups.add(group);
			}
			return group;
		}
		public virtual com.soldetro.util.TSTreeSet GetGroups()
		{
			return this.groups;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual bool Merge(Chain target, Chain source, DisjointNodeSets sets)
		{
			while (!source.NodeSequence.isEmpty())
			{
				OrientedSegment segment = (OrientedSegment)source.NodeSequence.removeFirst();
				target.NodeSequence.addLast(segment);
			}
			Iterator iterator = source.Groups.iterator();
			while (iterator.hasNext())
			{
				NodeGroup group = (NodeGroup)iterator.next();
				// The group is taken out of the sorted set while its chains change and added back
				// afterwards, so its position is computed from the changed group.
				this.groups.remove(group);
				group.RemoveChain(source);
				group.AddChain(target);
				this.groups.add(group);
				// A group reduced to one chain is dropped from the set and from target and
				// reported as a start item; otherwise target joins it and it is reported as an end
				// item.
				if (group.GetChains().size() == 1)
				{
					this.groups.remove(group);
					group.RemoveChain(target);
					target.RemoveGroup(group);
					if (sets != null)
					{
						sets.AddStartItem(group);
					}
				}
				else
				{
					target.AddGroup(group);
					if (sets != null)
					{
						sets.AddEndItem(group);
					}
				}
			}
			iterator = source.Pending.iterator();
			while (iterator.hasNext())
			{
				ClusterEdge edge = (ClusterEdge)iterator.next();
				Chain other = edge.OtherEnd(source);
				// Removed through the iterator before ReattachEdge edits source.Pending. If target
				// already links to the other end, the two edges' counts are combined; otherwise
				// the edge moves onto target.
				iterator.remove();
				ClusterEdge existing = (ClusterEdge)target.Connections.get(other);
				if (existing == null)
				{
					this.ReattachEdge(edge, source, target);
				}
				else
				{
					this.MergeEdges(edge, existing);
				}
			}
			source.Pending.clear();
			source.Groups.clear();
			source.Connections.clear();
			this.chains.remove(source);
			return true;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void ReattachEdge(ClusterEdge edge, Chain oldEnd, Chain newEnd)
		{
			if (oldEnd == edge.EndH)
			{
				oldEnd.Pending.remove(edge);
				oldEnd.Connections.remove(edge.EndG);
				edge.EndH = newEnd;
				newEnd.Pending.add(edge);
				newEnd.Connections.put(edge.EndG, edge);
				edge.EndG.Connections.remove(oldEnd);
				edge.EndG.Connections.put(newEnd, edge);
				edge.EndG.RemoveOwners(oldEnd.Groups);
				edge.EndG.SetOwners(newEnd.Groups, newEnd);
				newEnd.SetOwners(edge.EndG.Groups, edge.EndG);
			}
			else if (oldEnd == edge.EndG)
			{
				oldEnd.Pending.remove(edge);
				oldEnd.Connections.remove(edge.EndH);
				edge.EndG = newEnd;
				newEnd.Pending.add(edge);
				newEnd.Connections.put(edge.EndH, edge);
				edge.EndH.Connections.remove(oldEnd);
				edge.EndH.Connections.put(newEnd, edge);
				edge.EndH.RemoveOwners(oldEnd.Groups);
				edge.EndH.SetOwners(newEnd.Groups, newEnd);
				newEnd.SetOwners(edge.EndH.Groups, edge.EndH);
			}
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void MergeEdges(ClusterEdge source, ClusterEdge target)
		{
			target.LeftOnlyCount += source.LeftOnlyCount;
			target.BothCount += source.BothCount;
			target.EmptyCount += source.EmptyCount;
			target.FirstOnlyCount += source.FirstOnlyCount;
			if (target.EndH == source.EndH)
			{
				target.MinimumH += source.MinimumH;
				source.EndG.Pending.remove(source);
				source.EndG.Connections.remove(source.EndH);
				source.EndH.Pending.remove(source);
				source.EndH.Connections.remove(source.EndG);
				target.EndH.SetOwners(source.EndG.Groups, target.EndG);
			}
			else
			{
				target.MinimumH = System.Math.Min(target.MinimumH, source.MinimumH);
			}
			if (target.EndG == source.EndG)
			{
				target.MinimumG += source.MinimumG;
				source.EndH.Pending.remove(source);
				source.EndH.Connections.remove(source.EndG);
				source.EndG.Pending.remove(source);
				source.EndG.Connections.remove(source.EndH);
				target.EndG.SetOwners(source.EndH.Groups, target.EndH);
				return;
			}
			target.MinimumG = System.Math.Min(target.MinimumG, source.MinimumG);
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		private com.soldetro.util.TSTreeSet CreateGroupSet()
		{
			return new com.soldetro.util.TSTreeSet(new ItemOrderComparator(this));
		}
		[MethodImpl(MethodImplOptions.NoInlining), System.Obsolete]
		public PartitionForest()
			: this(32)
		{
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual bool MergeNodes(Chain target, Chain source)
		{
			return this.Merge(target, source, null);
		}
	}
}
