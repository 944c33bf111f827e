/*
 * Groups Chain objects into DequePair sets and later merges each set's chains through a
 * PartitionForest. The constructor links two chains: Link joins their sets, then for each pending
 * edge of the first chain picks the candidate of the second whose balance is largest in size, and
 * links recursively in the direction given by its sign. ResetSets merges every set's forward
 * chains into its first chain, records leads and merged chains, and clears the set bookkeeping.
 * Start and end items are only stored for callers.
 */
using System;
using System.Runtime.CompilerServices;
namespace com.soldetro.common
{
	public class DisjointNodeSets : java.lang.Object
	{
		/// <summary>
		/// Maps each chain to its current set; Union repoints chains so both halves of a join share
		/// one set.
		/// </summary>
		private java.util.Map setByChain;
		private com.soldetro.util.TSNoDuplicateList sets;
		private java.util.List mergedNodes;
		private java.util.List startItems;
		private java.util.List leadNodes;
		private java.util.List endItems;
		private PartitionForest forest;

		[MethodImpl(MethodImplOptions.NoInlining)]
		public DisjointNodeSets(PartitionForest partitionForest, Chain first, Chain second)
		{
			forest = partitionForest;
			setByChain = new com.soldetro.util.TSHashMap();
			startItems = new com.soldetro.util.TSArrayList();
			mergedNodes = new com.soldetro.util.TSArrayList();
			endItems = new com.soldetro.util.TSArrayList();
			leadNodes = new com.soldetro.util.TSArrayList();
			sets = new com.soldetro.util.TSNoDuplicateList();
			Link(first, second);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void ResetSets()
		{
			java.util.Iterator iterator = ((java.util.AbstractSequentialList)sets).iterator();

			while (true)
			{
				if (!iterator.hasNext())
				{
					break;
				}

				DequePair set = (DequePair)iterator.next();
				MergeSet(set, false);
			}

			// Cleared only after the merges, so a later Link starts from fresh singleton sets; the
			// merged and lead lists are kept.
			setByChain.clear();
			sets.clear();
		}

		public virtual java.util.List GetStartItems()
		{
			return startItems;
		}

		public virtual java.util.List GetEndItems()
		{
			return endItems;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void AddStartItem(NodeGroup item)
		{
			startItems.add(item);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void AddEndItem(NodeGroup item)
		{
			endItems.add(item);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private bool MergeSet(DequePair set, bool useBackward)
		{
			EdgeList chains = set.Forward;

			if (useBackward)
			{
				chains = set.Backward;
			}

			// A set with fewer than two chains has nothing to merge and returns false. For forward
			// chains A, B, C, A is the lead: Merge(A,B) and Merge(A,C) run, B and C go to
			// mergedNodes and A to leadNodes.
			int merged = (chains.size() >= 2) ? 1 : 0;

			if (merged != 0)
			{
				java.util.Iterator iterator = chains.iterator();
				Chain lead = (Chain)iterator.next();

				while (true)
				{
					if (!iterator.hasNext())
					{
						break;
					}

					Chain other = (Chain)iterator.next();
					forest.Merge(lead, other, this);
					mergedNodes.add(other);
				}

				leadNodes.add(lead);
			}

			return merged != 0;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void Link(Chain first, Chain second)
		{
			// Recursion only follows a successful union, so chains already in one set end that
			// branch.
			if (Union(first, second))
			{
				java.util.Iterator pending = first.GetPending().iterator();

				while (true)
				{
					if (!pending.hasNext())
					{
						break;
					}

					ClusterEdge edge = (ClusterEdge)pending.next();
					Chain neighbor = edge.OtherEnd(first);
					java.util.Iterator groups = second.GetGroupIterator(neighbor);
					Chain candidate = second.FindOwner(groups);
					Chain best = null;
					int bestBalance = 0;

					while (true)
					{
						if (candidate == null)
						{
							break;
						}

						ClusterEdge connection = second.GetConnection(candidate);
						int balance = ComputeBalance(first, second, edge, connection);

						// The strict comparison keeps the first of equally large balances; if
						// every balance is 0, best stays null and no link is made.
						if (java.lang.Math.abs(balance) > java.lang.Math.abs(bestBalance))
						{
							bestBalance = balance;
							best = candidate;
						}

						candidate = second.FindOwner(groups);
					}

					// A positive balance links neighbor before best, a negative one best before
					// neighbor.
					if (bestBalance > 0)
					{
						Link(neighbor, best);
					}
					else if (bestBalance < 0)
					{
						Link(best, neighbor);
					}
				}
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private int ComputeBalance(Chain first, Chain second, ClusterEdge firstEdge, ClusterEdge secondEdge)
		{
			Chain firstEnd = firstEdge.OtherEnd(first);
			Chain secondEnd = secondEdge.OtherEnd(second);
			int firstValue = firstEdge.SideValue(firstEnd);
			int secondValue = -secondEdge.SideValue(secondEnd);
			// For side values 1 on the first edge and 2 on the second, the result is -2 - 1 = -3.
			return secondValue - firstValue;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private bool Union(Chain first, Chain second)
		{
			DequePair firstSet = GetSet(first);
			DequePair secondSet = GetSet(second);
			int distinct = (firstSet != secondSet) ? 1 : 0;

			if (distinct != 0)
			{
				// Only chains in the second set's Forward list are repointed to the first set
				// before it absorbs the second.
				java.util.Iterator iterator = secondSet.Forward.iterator();

				while (true)
				{
					if (!iterator.hasNext())
					{
						break;
					}

					Chain chain = (Chain)iterator.next();
					setByChain.put(chain, firstSet);
				}

				firstSet.MergeFrom(secondSet);
			}

			return distinct != 0;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private DequePair GetSet(Chain chain)
		{
			DequePair set = (DequePair)setByChain.get(chain);

			// An unseen chain gets a new singleton set, registered both in the map and in the list
			// that ResetSets walks.
			if (set == null)
			{
				set = new DequePair(chain);
				setByChain.put(chain, set);
				sets.add(set);
			}

			return set;
		}

		public virtual java.util.List GetMergedNodes()
		{
			return mergedNodes;
		}

		public virtual java.util.List GetLeadNodes()
		{
			return leadNodes;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void AddMergedNode(Chain node)
		{
			mergedNodes.add(node);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void AddLeadNode(Chain node)
		{
			leadNodes.add(node);
		}
	}
}
