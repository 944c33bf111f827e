/*
 * Reads sorted paths output: the path count, the acyclic flag, and an iterator that yields one
 * WeightedEntry per path. The iterator keeps entries in a TSTreeSet ordered by CostComparer. Each
 * entry it returns is expanded along its node's out-edges, so successors are created lazily as
 * next is called. WeightedEntry.GetItems rebuilds an entry's edges from the same output data.
 */
namespace com.soldetro.dotnet
{
	using com.soldetro.graph;
	using com.soldetro.service;
	using com.soldetro.util;

	using java.util;

	public class SortedPathsResult : ServiceResultBase
	{
		public SortedPathsResult(TSServiceOutputData tssod)
			: base(tssod)
		{
		}

		/// <summary>
		/// Every call creates a new iterator that starts again from the root entry; separate
		/// iterators do not share a queue.
		/// </summary>
		public virtual Iterator PathIterator()
		{
			return new SortedPathsResult.GraphLayoutContext(this);
		}

		public virtual int GetNumberOfPaths()
		{
			return this.GetOutputData().getValueAsInteger(null, "sortedPaths:none:numberOfPaths");
		}

		public virtual bool IsAcyclic()
		{
			return this.GetOutputData().getValueAsBoolean(null, "sortedPaths:none:acyclic");
		}

		/// <summary>
		/// The queue holds entries that have not yet been returned. Pending holds at most one
		/// entry, set aside until no queued entry beats it.
		/// </summary>
		internal class GraphLayoutContext : object, Iterator
		{
			internal SortedPathsResult owner;
			private TSTreeSet queue;
			private TSServiceOutputData outputData;
			/// <summary>
			/// Subtracted from each queued entry's path length to give the count that next
			/// compares.
			/// </summary>
			private int finishNodeCost;
			/// <summary>
			/// Set only in the constructor, when the start and finish nodes are the same; it then
			/// holds the root entry.
			/// </summary>
			private WeightedEntry pending;

			public GraphLayoutContext(SortedPathsResult rthis)
			{
				this.owner = rthis;
				this.queue = new TSTreeSet(new CostComparer(this));
				this.finishNodeCost = 0;
				this.pending = null;
				this.outputData = rthis.GetOutputData();
				this.finishNodeCost = this.outputData.getValueAsInteger(null, "sortedPaths:none:finishNodeCost");
				// Without pathExists the queue stays empty and pending stays null, so hasNext is
				// false from the start.
				if (this.outputData.getValueAsBoolean(null, "sortedPaths:none:pathExists"))
				{
					WeightedEntry rootEntry = new WeightedEntry(this.outputData, (TSNode)this.outputData.getValue(null, "sortedPaths:none:rootNode"), this.outputData.getValueAsInteger(null, "sortedPaths:none:shortestPathLength"), null);
					this.queue.add(rootEntry);
					TSNode startNode = (TSNode)this.outputData.getValue(null, "sortedPaths:none:startNode");
					TSNode finishNode = (TSNode)this.outputData.getValue(null, "sortedPaths:none:finishNode");
					// When the start is the finish, the root is already a path. It is parked in
					// pending with its full length as count, without subtracting finishNodeCost,
					// and its successors are queued at once.
					if (startNode == finishNode)
					{
						rootEntry.SetCount(rootEntry.GetPathLength());
						this.pending = rootEntry;
						this.queue.remove(rootEntry);
						this.ExpandEntry(rootEntry);
						return;
					}
					// Otherwise the root stays in the queue; next recomputes this same count
					// before comparing.
					rootEntry.SetCount(rootEntry.GetPathLength() - this.finishNodeCost);
				}
			}

			private void ExpandEntry(WeightedEntry entry)
			{
				Iterator iterator = entry.GetNode().outEdges().iterator();
				while (iterator.hasNext())
				{
					TSEdge tSEdge = (TSEdge)iterator.next();
					// A successor's length is the parent entry's length plus this edge's cost; for
					// example, 7 plus an edge cost of 3 gives 10.
					int num = entry.GetPathLength() + this.outputData.getValueAsInteger(tSEdge, "sortedPaths:edge:cost");
					WeightedEntry parentEntry = entry;
					// For an edge of type 1, the new entry hangs from this entry's parent, so
					// GetItems never collects this entry's node for it.
					if (this.outputData.getValueAsInteger(tSEdge, "sortedPaths:edge:type") == 1)
					{
						parentEntry = entry.GetParent();
					}
					this.queue.add(new WeightedEntry(this.outputData, tSEdge.getTargetNode(), num, parentEntry));
				}
			}

			public virtual bool hasNext()
			{
				return !(this.queue.isEmpty() && this.pending == null);
			}

			public virtual object next()
			{
				if (!this.hasNext())
				{
					throw new NoSuchElementException();
				}
				WeightedEntry entry;
				// With the queue empty, only pending is left to return.
				if (this.queue.isEmpty())
				{
					entry = this.pending;
					this.pending = null;
				}
				else
				{
					entry = (WeightedEntry)this.queue.first();
					entry.SetCount(entry.GetPathLength() - this.finishNodeCost);
					// The queued entry is returned only if its count is strictly smaller, so
					// pending wins ties. Example: pending has count 5; a queued length of 8 with
					// finishNodeCost 2 gives count 6, so pending goes out and the queued entry
					// waits.
					if (this.pending == null || this.pending.GetCount() > entry.GetCount())
					{
						// Removing the entry before expanding it keeps it from being returned
						// twice; its successors join the queue for later calls.
						this.queue.remove(entry);
						this.ExpandEntry(entry);
					}
					else
					{
						entry = this.pending;
						this.pending = null;
					}
				}
				return entry;
			}

			public virtual void remove()
			{
				// Paths cannot be removed through this iterator.
				throw new java.lang.UnsupportedOperationException();
			}
		}
	}
}
