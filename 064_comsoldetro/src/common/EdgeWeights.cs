/*
 * Holds the inputs for a graph computation over one graph: a start node, a finish node, integer
 * values for nodes and edges, per-edge limits, a set of flagged edges, an undirected switch, and
 * four tuning integers. The constructor hands the graph to the base class first, and then
 * InitializeDefaults sizes the collections from that graph's node and edge counts. The getters
 * give a default when nothing was stored: 1 for an edge value, 1 for an edge limit and 0 for a
 * node value. ReleaseResources empties all three collections before the base class releases its
 * own.
 */
using System.Runtime.CompilerServices;
using com.soldetro.graph;
using com.soldetro.util;
using IKVM.Attributes;

namespace com.soldetro.common
{
	[SourceFile(null)]
	public class EdgeWeights : AbstractGraphObject
	{
		private TSNode startNode;

		private TSNode finishNode;

		/// <summary>
		/// Node values and edge values share this one map, keyed by the TSNode or TSEdge object
		/// itself.
		/// </summary>
		private java.util.Map values;

		private java.util.Map edgeLimits;

		/// <summary>
		/// Membership in this set is the edge flag; an edge not in the set reads as false.
		/// </summary>
		private java.util.Set flaggedEdges;

		private bool undirected;

		private int maxRounds;

		private int stepLimit;

		private int threshold;

		private int minCost;

		public virtual int GetStepLimit()
		{
			return this.stepLimit;
		}

		public virtual int GetThreshold()
		{
			return this.threshold;
		}

		public virtual int GetMinCost()
		{
			return this.minCost;
		}

		internal override bool IsUndirected()
		{
			return this.undirected;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal override bool GetEdgeFlag(TSEdge tse)
		{
			return this.flaggedEdges.contains(tse);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal override int GetEdgeValue(TSEdge tse)
		{
			// The value is boxed as java.lang.Integer, so a missing key comes back as null rather
			// than 0.
			java.lang.Integer integer = (java.lang.Integer)this.values.get(tse);
			int result;
			if (integer != null)
			{
				result = integer.intValue();
			}
			else
			{
				// An edge with no stored value counts as 1. For example, an edge set to 5 returns
				// 5, and an untouched edge returns 1.
				result = 1;
			}
			return result;
		}

		internal override TSNode GetStartNode()
		{
			return this.startNode;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual int GetEdgeLimit(TSEdge tse)
		{
			java.lang.Integer integer = (java.lang.Integer)this.edgeLimits.get(tse);
			int result;
			if (integer != null)
			{
				result = integer.intValue();
			}
			else
			{
				// An edge with no stored limit also defaults to 1.
				result = 1;
			}
			return result;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal override int GetNodeValue(TSNode tsn)
		{
			java.lang.Integer integer = (java.lang.Integer)this.values.get(tsn);
			int result;
			if (integer != null)
			{
				result = integer.intValue();
			}
			else
			{
				// Nodes default to 0, unlike edges, which default to 1.
				result = 0;
			}
			return result;
		}

		internal override TSNode GetFinishNode()
		{
			return this.finishNode;
		}

		public virtual int GetMaxRounds()
		{
			return this.maxRounds;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void InitializeDefaults()
		{
			// Starting values for the tuning settings; the public setters below can overwrite each
			// one.
			this.maxRounds = 5;
			this.stepLimit = 8;
			this.threshold = 20;
			this.minCost = 1;
			// GetGraph() is already usable here because base(tsg) runs before this method. The
			// edge and node counts only set the starting capacity.
			this.edgeLimits = new TSHashMap(this.GetGraph().numberOfEdges());
			this.values = new TSHashMap(this.GetGraph().numberOfNodes());
			ObjectHashSet.InitializeClass();
			this.flaggedEdges = new ObjectHashSet(this.GetGraph().numberOfEdges());
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public EdgeWeights(PrinoVan tsg) : base(tsg)
		{
			this.InitializeDefaults();
		}

		/// <summary>
		/// Each Has* override in this class returns true, so callers treat every property here as
		/// supported.
		/// </summary>
		internal override bool HasStartNode()
		{
			return true;
		}

		internal override void SetStartNode(TSNode tsn)
		{
			this.startNode = tsn;
		}

		internal override bool HasFinishNode()
		{
			return true;
		}

		internal override void SetFinishNode(TSNode tsn)
		{
			this.finishNode = tsn;
		}

		internal override bool HasNodeValue()
		{
			return true;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal override void SetNodeValue(TSNode tsn, int num)
		{
			this.values.put(tsn, new java.lang.Integer(num));
		}

		internal override bool HasEdgeValue()
		{
			return true;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal override void SetEdgeValue(TSEdge tse, int num)
		{
			// Edge values go into the same map as node values.
			this.values.put(tse, new java.lang.Integer(num));
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void SetEdgeLimit(TSEdge tse, int num)
		{
			this.edgeLimits.put(tse, new java.lang.Integer(num));
		}

		internal override bool HasUndirected()
		{
			return true;
		}

		internal override void SetUndirected(bool flag)
		{
			int num;
			if (flag)
			{
				num = 1;
			}
			else
			{
				num = 0;
			}
			// Both true and false are accepted and stored as given.
			this.undirected = (num != 0);
		}

		internal override bool HasEdgeFlag()
		{
			return true;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal override void SetEdgeFlag(TSEdge tse, bool flag)
		{
			int num;
			if (flag)
			{
				num = 1;
			}
			else
			{
				num = 0;
			}
			// True adds the edge to the set and false removes it, so flagging an edge twice still
			// leaves a single entry.
			if (num != 0)
			{
				this.flaggedEdges.add(tse);
			}
			else
			{
				this.flaggedEdges.remove(tse);
			}
		}

		public virtual void SetMaxRounds(int num)
		{
			this.maxRounds = num;
		}

		public virtual void SetStepLimit(int num)
		{
			this.stepLimit = num;
		}

		public virtual void SetThreshold(int num)
		{
			this.threshold = num;
		}

		public virtual void SetMinCost(int num)
		{
			this.minCost = num;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[Throws(new string[]
		{
			"java.lang.Throwable"
		})]
		protected internal override void ReleaseResources()
		{
			// Each collection is checked for null before it is cleared.
			if (this.values != null)
			{
				this.values.clear();
			}
			if (this.edgeLimits != null)
			{
				this.edgeLimits.clear();
			}
			if (this.flaggedEdges != null)
			{
				this.flaggedEdges.clear();
			}
			// The base class is released only after this class's own collections are emptied.
			base.ReleaseResources();
		}
	}
}
