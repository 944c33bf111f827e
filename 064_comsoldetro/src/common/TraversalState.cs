/*
 * Holds the working state of one traversal over a graph: marked and fixed flags, a current node,
 * start and end nodes, depth, counter and phase, plus maps keyed by node or edge. Callers store
 * and read every value through the paired getters and setters; the class itself walks no graph.
 * The map lookups answer null or a default when a key was never set, except GetEdgeValue. ClearAll
 * lets one instance be reused for a new run.
 */
using System.Runtime.CompilerServices;
using com.soldetro.graph;
using IKVM.Attributes;
using java.lang;

namespace com.soldetro.common
{
	[SourceFile(null)]
	public class TraversalState : DescribedBase
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		public TraversalState(int nodeCount, int edgeCount)
		{
			edgeByNode = (new com.soldetro.util.TSHashMap(edgeCount));
			objectSet = new ObjectHashSet(edgeCount);
			edgeIndices = (new com.soldetro.util.TSHashMap(nodeCount + edgeCount));
			edgeValues = (new com.soldetro.util.TSHashMap(edgeCount));
			nodeEdges = (new com.soldetro.util.TSHashMap(nodeCount));
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public TraversalState()
			: this(16, 16)
		{
		}

		public virtual bool IsMarked()
		{
			return marked;
		}

		public virtual void SetMarked(bool b)
		{
			sbyte b2 = checked(b ? ((sbyte)1) : ((sbyte)0));
			marked = (b2 != 0);
		}

		public virtual PrinoVan GetGraph4()
		{
			return graph;
		}

		public virtual void SetGraph(PrinoVan tsg)
		{
			graph = tsg;
		}

		public virtual TSNode GetNode()
		{
			return node;
		}

		public virtual void SetNode(TSNode tsn)
		{
			node = tsn;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual TSEdge GetEdgeByNode(TSNode tsn)
		{
			return (TSEdge)edgeByNode.get(tsn);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void SetEdgeByNode(TSNode tsn, TSEdge tse)
		{
			edgeByNode.put(tsn, tse);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual int GetEdgeIndex(TSEdge tse)
		{
			// A missing entry yields 0, so an edge that was never set cannot be told apart from
			// one stored at index 0.
			Integer integer = (Integer)edgeIndices.get(tse);
			if (integer != null)
			{
				return integer.intValue();
			}
			return 0;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void SetEdgeIndex(TSEdge tse, int i)
		{
			// Boxed as java.lang.Integer because the map holds Java objects; GetEdgeIndex unboxes
			// it again.
			edgeIndices.put(tse, new Integer(i));
		}

		public virtual int GetDepth()
		{
			return depth;
		}

		public virtual void SetDepth(int i)
		{
			depth = i;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual TSEdge GetNodeEdge(TSNode tsn)
		{
			return (TSEdge)nodeEdges.get(tsn);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void SetNodeEdge(TSNode tsn, TSEdge tse)
		{
			nodeEdges.put(tsn, tse);
		}

		public virtual TSNode GetStartNode()
		{
			return startNode;
		}

		public virtual void SetStartNode(TSNode tsn)
		{
			startNode = tsn;
		}

		public virtual TSNode GetEndNode()
		{
			return endNode;
		}

		public virtual void SetEndNode(TSNode tsn)
		{
			endNode = tsn;
		}

		public virtual int GetCounter()
		{
			return counter;
		}

		public virtual void SetCounter(int i)
		{
			counter = i;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual int GetEdgeValue(TSEdge tse)
		{
			// Requires an earlier SetEdgeValue for this edge: with no entry the cast gives null
			// and intValue() fails, unlike GetEdgeIndex, which falls back to 0.
			return ((Integer)edgeValues.get(tse)).intValue();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void SetEdgeValue(TSEdge tse, int i)
		{
			edgeValues.put(tse, new Integer(i));
		}

		public virtual int GetPhase()
		{
			return phase;
		}

		public virtual void SetPhase(int i)
		{
			phase = i;
		}

		public virtual bool IsFixed()
		{
			return fixedFlag;
		}

		public virtual void SetFixed(bool b)
		{
			sbyte b2 = checked(b ? ((sbyte)1) : ((sbyte)0));
			fixedFlag = (b2 != 0);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		protected internal virtual void ClearAll()
		{
			// Resets the node and edge lookups and the scalar traversal fields; edgeValues, phase
			// and fixedFlag keep their values across this reset.
			edgeByNode.clear();
			objectSet.clear();
			edgeIndices.clear();
			nodeEdges.clear();
			marked = false;
			graph = null;
			node = null;
			depth = 0;
			startNode = null;
			endNode = null;
			counter = 0;
		}

		private bool marked;

		private PrinoVan graph;

		private TSNode node;

		/// <summary>
		/// Edge recorded per node by SetEdgeByNode; a separate map from nodeEdges, though both use
		/// the same key and value types.
		/// </summary>
		private java.util.Map edgeByNode;

		private java.util.Set objectSet;

		private java.util.Map edgeIndices;

		private java.util.Map edgeValues;

		private java.util.Map nodeEdges;

		private int depth;

		private TSNode startNode;

		private TSNode endNode;

		private int counter;

		private int phase;

		private bool fixedFlag;
	}
}
